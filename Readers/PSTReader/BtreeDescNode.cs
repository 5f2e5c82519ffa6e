/*
 * Holds one descriptor B-tree node with the same fields as BTreeIndexNode. As a struct, copies
 * share the same Childs list and Data array references.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    struct BtreeDescNode
    {
        internal Int64 FileOffset;                                             //File Offset
        internal int Level;                                                    //Level
        internal int NodeCRC;                                                  //Node CRC
        internal int ItemCount;                                                //Index item Count
        internal ArrayList Childs;                                             //Child Nodes
        /// <summary>
        /// SizeConst 512 only affects marshalling and is not enforced on managed assignment.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        internal byte[] Data;                                                  //Page Data
    }
}

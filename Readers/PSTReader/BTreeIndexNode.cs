/*
 * Holds one index B-tree node: its file offset, level, CRC, item count, child list and page bytes.
 * As a struct, copies share the same Childs list and Data array references, so changing one copy's
 * children changes them for all.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    struct BTreeIndexNode
    {
        internal Int64 FileOffset;                                             //File Offset
        internal int Level;                                                    //Level
        internal int NodeCRC;                                                  //Node CRC
        internal int ItemCount;                                                //Index item count
        internal ArrayList Childs;                                             //ChildNodes
        /// <summary>
        /// SizeConst 512 applies only when the struct is marshalled; managed code may assign a Data
        /// array of any length.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        internal byte[] Data;                                                  //Page Data
    }
}

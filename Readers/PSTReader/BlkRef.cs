/*
 * Three packed Int64 fields, 24 bytes in sequence: an id, a block id and a block offset.
 */
using System;
using System.Runtime.InteropServices;

namespace PrinoVex.Recovery.Email
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    [Serializable]
    struct BLKREF
    {
        internal Int64 Id;
        internal Int64 iBlockId;
        internal Int64 iBlockOffset;
    };          
}

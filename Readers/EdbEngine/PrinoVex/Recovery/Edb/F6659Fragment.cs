/*
 * Pairs an unsigned 64-bit size with an offset for one fragment.
 */
using System;

namespace PrinoVex.Recovery.Edb
{
    struct F6659Fragment
    {
        internal UInt64 ui64FragmentSize;
        internal UInt64 ui64FragmentOffset;
    }
}

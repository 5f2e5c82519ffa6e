/*
 * Serializable plain value type pairing a file offset with two long identifiers, with no behavior.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    internal struct SubnodeIntermediateEntry
    {
        internal long FileOffset;

        internal long Id;
        internal long DescID;
    }
}

/*
 * Serializable plain value type holding a file offset and three long identifiers, with no
 * behavior.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    internal struct SubnodeLeafEntry
    {
        internal long FileOffset;
        internal long Id;
        internal long DescID;
        internal long ListID;
    }
}

/*
 * Index kinds take odd values 1, 3, 5, descriptor kinds even values 2, 4, 6, and Table is 7.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum BtreeNodeType
    {
        IndexNode = 0x0001,
        IndexLeafNode = 0x0003,
        IndexBranchNode = 0x0005,

        DescNode = 0x0002,
        DescLeafNode = 0x0004,
        DescBranchNode = 0x0006,
        Table = 0x0007
    }
}

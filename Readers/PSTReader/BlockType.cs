/*
 * Numbers fourteen block kinds contiguously from 0x0001 to 0x000E. Each kind has a MarkerType
 * member of the matching name.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum BlockType
    {
        BBTType = 0x0001,
        NBTType = 0x0002,
        PMapType = 0x0003,
        AMapType = 0x0004,
        BCNorType = 0x0005,
        BCCompType = 0x0006,
        BCHighType = 0x0007,
        _7CNorType = 0x0008,
        _7CCompType = 0x0009,
        _7CHighType = 0x000A,
        XBlockType = 0x000B,
        XXBlockType = 0x000C,
        SLBlockType = 0x000D,

        /// <summary>
        /// Old Blcok format
        /// </summary>
        SIBlockType = 0x000E,
    }
}

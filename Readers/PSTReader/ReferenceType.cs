/*
 * Each array member is its scalar member plus 0x1000; for example, TypeInt32 0x0003 becomes
 * TypeArrayInt32 0x1003 and TypeBinary 0x0102 becomes 0x1102.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum ReferenceType
    {
        TypeInt16 = 0x0002,
        TypeInt32 = 0x0003,
        TypeFloatSingle = 0x0004,
        TypeFloatDouble = 0x0005,
        TypeInt64 = 0x0006,
        TypeTimeApp = 0x0007,
        TypeInt32Error = 0x000A,
        TypeBool = 0x000B,
        TypeEmbedded = 0x000D,
        TypeUInt64 = 0x0014,
        TypeString8 = 0x001E,
        TypeString16 = 0x001F,

        /// <summary>
        /// TypeTimeSys, TypeGUID and TypeBinary jump past 0x001F to 0x0040, 0x0048 and 0x0102.
        /// </summary>
        TypeTimeSys = 0x0040,
        TypeGUID = 0x0048,
        TypeBinary = 0x0102,

        TypeArrayInt16 = 0x1002,
        TypeArrayInt32 = 0x1003,
        TypeArrayFloatSingle = 0x1004,
        TypeArrayFloatDouble = 0x1005,
        TypeArrayInt64 = 0x1006,
        TypeArrayTimeApp = 0x1007,
        TypeArrayInt32Error = 0x100A,
        TypeArrayBool = 0x100B,
        TypeArrayEmbedded = 0x100D,
        TypeArrayUInt64 = 0x1014,
        TypeArrayString8 = 0x101E,
        TypeArrayString16 = 0x101F,
        TypeArrayTimeSys = 0x1040,
        TypeArrayGUID = 0x1048,
        TypeArrayBinary = 0x1102
    }
}

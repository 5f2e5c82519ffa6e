/*
 * Three small codes, then four values equal to HeaderFileType ANSI_1, ANSI_2, UNICODE_1 and
 * UNICODE_2.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum FileFormat
    {
        _32BitFormat = 0x0001,
        _64BitFormat = 0x0002,
        _2013BitFormat = 0x0003,
        Format32_0e = 0x0E,
        Format32_0f = 0x0F,
        Format64_15 = 0x15,
        Format64_17 = 0x17
    }
}

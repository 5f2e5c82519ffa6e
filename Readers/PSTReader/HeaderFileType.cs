/*
 * The two ANSI codes start at 0x0E and the Unicode codes start at 0x15; UNICODE_4 (0x23) is below
 * UNICODE_3 (0x24).
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    public enum HeaderFileType
    {
        ANSI_1 = 0x0E,  //start at 14
        ANSI_2 = 0x0F,
        UNICODE_1 = 0x15,  //start at 21
        UNICODE_2 = 0x17,
        UNICODE_3 = 0x24,
        UNICODE_4 = 0x23
    }
}

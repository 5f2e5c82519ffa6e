/*
 * Codes 1 to 4 name four file kinds; the three ...FileType members are separate 16-bit values,
 * with none for WAB.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum FileType
    {
        PSTFile = 0x0001,
        PABFile = 0x0002,
        OSTFile = 0x0003,
        WABFile = 0x0004,
        PSTFileType = 0x4D53,
        PABFileType = 0x4241,
        OSTFileType = 0x4F53
    }
}

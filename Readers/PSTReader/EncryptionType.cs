/*
 * The thirteen members fill 0x00 through 0x0C with no gaps. The No, Compressible and High 7C
 * values are their BC values plus 8.
 */
using System;

namespace PrinoVex.Recovery.Email
{
    [Serializable]
    enum EncryptionType
    {
        EncryptNoBC = 0x00,
        EncryptCompressibleBC = 0x01,
        EncryptHighBC = 0x02,
        /// <summary>
        /// Unlike the other pairs, the Deflate pair is 0x0B for BC and 0x0C for 7C.
        /// </summary>
        EncryptDeflateBC = 0x0B,

        EncryptNo7C = 0x08,
        EncryptCompressible7C = 0x09,
        EncryptHigh7C = 0x0A,
        EncryptDeflate7C = 0x0C,

        XBlock = 0x03,
        XXBlock = 0x04,
        SLBlock = 0x05,
        SIBlock = 0x06,
        Invalid = 0x07
    }
}

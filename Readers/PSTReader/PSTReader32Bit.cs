/*
 * Supplies the ANSI variant of PSTReaderManager: 4-byte identifiers, 512-byte pages and 12-byte
 * block trailers as property overrides. A header parser reads the file end, both B-tree root
 * offsets and the encryption method from fixed offsets. A page-metadata reader takes the trailer
 * fields at the end of each 512-byte page.
 */
using System;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Reader of ANSI stores (header version 14 or 15): 32-bit BIDs, NIDs and offsets, 512-byte
    /// pages with a 12-byte trailer, 12-byte block trailers.
    /// </summary>
    public class PSTReader32Bit : PSTReaderManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader32Bit(bool p_bIsReadersInstance, string p_strDestFolderPath, string p_strkey)
            : base(p_bIsReadersInstance, p_strDestFolderPath, p_strkey)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader32Bit(bool p_bIsReadersInstance, string p_strkey)
            : base(p_bIsReadersInstance, string.Empty, p_strkey)
        {
        }

        internal override int IdSize { get { return 4; } }
        internal override int PageSize { get { return 512; } }
        internal override int BlockTrailerSize { get { return 12; } }

        /// <summary>
        /// For any version other than the two ANSI ones it returns false before reading, so the
        /// offset and crypt fields keep their earlier values.
        /// </summary>
        internal override bool ReadHeader(byte[] p_arrHeader)
        {
            if (m_iFileVersion != (int)HeaderFileType.ANSI_1 && m_iFileVersion != (int)HeaderFileType.ANSI_2)
                return false;
            // Each offset is read as a 4-byte unsigned value, so nothing at or beyond 4 GB can be
            // addressed.
            m_lFileEof = BitConverter.ToUInt32(p_arrHeader, 0xA8);
            m_lNBTRootOffset = BitConverter.ToUInt32(p_arrHeader, 0xBC);
            m_lBBTRootOffset = BitConverter.ToUInt32(p_arrHeader, 0xC4);
            m_bCryptMethod = p_arrHeader[0x1CD];
            return true;
        }

        internal override void ReadPageInfo(byte[] p_arrPage, out int p_iEntryCount, out int p_iEntrySize, out int p_iLevel,
            out byte p_bPageType, out byte p_bPageTypeRepeat, out uint p_uiCRC, out int p_iCRCLength)
        {
            // A single-byte count limits a page to at most 255 entries, and byte 497 is not read.
            p_iEntryCount = p_arrPage[496];
            p_iEntrySize = p_arrPage[498];
            p_iLevel = p_arrPage[499];
            p_bPageType = p_arrPage[500];
            p_bPageTypeRepeat = p_arrPage[501];
            p_uiCRC = BitConverter.ToUInt32(p_arrPage, 508);
            // The checksum covers bytes 0 through 499, all of the page before the page type at
            // 500.
            p_iCRCLength = 500;
        }

        public override string GetReaderSubType()
        {
            return OSTReaderFactory.STR_FILE_TYPE_ANSI;
        }
    }
}

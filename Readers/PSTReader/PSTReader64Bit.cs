/*
 * Reads the Unicode store layout. It declares 8-byte IDs, 512-byte pages and 16-byte block
 * trailers, and the shared reading code in PSTReaderManager uses these sizes for every offset it
 * computes. OpenFile stores the header version and then calls ReadHeader, which rejects other
 * versions and fills the root offsets, end of file and encryption method. ReadPageInfo is called
 * for each B-tree page and takes its counters and trailer fields from fixed positions.
 */
using System;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Reader of Unicode stores (header version 21 or 23): 64-bit BIDs and offsets, 512-byte
    /// pages with a 16-byte trailer, 16-byte block trailers.
    /// </summary>
    public class PSTReader64Bit : PSTReaderManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader64Bit(bool p_bIsReadersInstance, string p_strDestFolderPath, string p_strkey)
            : base(p_bIsReadersInstance, p_strDestFolderPath, p_strkey)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader64Bit(bool p_bIsReadersInstance, string p_strkey)
            : base(p_bIsReadersInstance, string.Empty, p_strkey)
        {
        }

        internal override int IdSize { get { return 8; } }
        internal override int PageSize { get { return 512; } }
        internal override int BlockTrailerSize { get { return 16; } }

        internal override bool ReadHeader(byte[] p_arrHeader)
        {
            // m_iFileVersion must already hold the header version word. Any other version returns
            // false, so the file is reported as not matching this reader rather than raising an
            // error.
            if (m_iFileVersion != (int)HeaderFileType.UNICODE_1 && m_iFileVersion != (int)HeaderFileType.UNICODE_2)
                return false;
            ReadUnicodeHeader(this, p_arrHeader);
            return true;
        }

        /// <summary>Root BREFs, end of file and encryption of the Unicode header.</summary>
        internal static void ReadUnicodeHeader(PSTReaderManager p_objReader, byte[] p_arrHeader)
        {
            // Fills the reader passed in rather than this instance, so any PSTReaderManager whose
            // header uses these positions can be filled by it.
            p_objReader.m_lFileEof = BitConverter.ToInt64(p_arrHeader, 0xB8);
            p_objReader.m_lNBTRootOffset = BitConverter.ToInt64(p_arrHeader, 0xE0);
            p_objReader.m_lBBTRootOffset = BitConverter.ToInt64(p_arrHeader, 0xF0);
            p_objReader.m_bCryptMethod = p_arrHeader[0x201];
        }

        internal override void ReadPageInfo(byte[] p_arrPage, out int p_iEntryCount, out int p_iEntrySize, out int p_iLevel,
            out byte p_bPageType, out byte p_bPageTypeRepeat, out uint p_uiCRC, out int p_iCRCLength)
        {
            // The counters sit just before the 16-byte trailer: entry count at 488, entry size at
            // 490 and level at 491. The page type and its repeat start the trailer at 496, and the
            // CRC is at 500.
            p_iEntryCount = p_arrPage[488];
            p_iEntrySize = p_arrPage[490];
            p_iLevel = p_arrPage[491];
            p_bPageType = p_arrPage[496];
            p_bPageTypeRepeat = p_arrPage[497];
            p_uiCRC = BitConverter.ToUInt32(p_arrPage, 500);
            // The CRC covers the 496 bytes before the trailer. ReadBTreePage also uses this length
            // as the limit that all entries must fit within.
            p_iCRCLength = 496;
        }

        public override string GetReaderSubType()
        {
            return OSTReaderFactory.STR_FILE_TYPE_UNICODE;
        }
    }
}

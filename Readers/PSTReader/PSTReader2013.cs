/*
 * Supplies the 4096-byte-page Unicode variant of PSTReaderManager. Fixed sizes come from property
 * overrides. ReadHeader accepts only two Unicode header versions and hands parsing to
 * PSTReader64Bit.ReadUnicodeHeader. ReadPageInfo pulls B-tree page metadata from fixed offsets
 * near each page's end.
 */
using System;
using System.Runtime.CompilerServices;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Reader of Unicode stores with 4 KB pages (header version 35 or 36, the OST of Outlook
    /// 2013): the Unicode header, 4096-byte B-tree pages with 2-byte entry counts, blocks padded
    /// to 512 bytes.
    /// </summary>
    public class PSTReader2013 : PSTReaderManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader2013(bool p_bIsReadersInstance, string p_strDestFolderPath, string p_strkey)
            : base(p_bIsReadersInstance, p_strDestFolderPath, p_strkey)
        {
        }

        /// <summary>
        /// Same as the three-argument overload, but with an empty destination folder path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PSTReader2013(bool p_bIsReadersInstance, string p_strkey)
            : base(p_bIsReadersInstance, string.Empty, p_strkey)
        {
        }

        internal override int IdSize { get { return 8; } }
        internal override int PageSize { get { return 4096; } }
        internal override int BlockTrailerSize { get { return 16; } }
        internal override int BlockAlignment { get { return 512; } }

        /// <summary>
        /// Returns false when m_iFileVersion is neither Unicode version, and then reads no header
        /// field.
        /// </summary>
        internal override bool ReadHeader(byte[] p_arrHeader)
        {
            if (m_iFileVersion != (int)HeaderFileType.UNICODE_3 && m_iFileVersion != (int)HeaderFileType.UNICODE_4)
                return false;
            PSTReader64Bit.ReadUnicodeHeader(this, p_arrHeader);
            return true;
        }

        /// <summary>
        /// All fields sit in the last 40 bytes of the page (4056 to 4095), and the entry count is
        /// two bytes wide.
        /// </summary>
        internal override void ReadPageInfo(byte[] p_arrPage, out int p_iEntryCount, out int p_iEntrySize, out int p_iLevel,
            out byte p_bPageType, out byte p_bPageTypeRepeat, out uint p_uiCRC, out int p_iCRCLength)
        {
            p_iEntryCount = BitConverter.ToUInt16(p_arrPage, 4056);
            p_iEntrySize = p_arrPage[4060];
            p_iLevel = p_arrPage[4061];
            p_bPageType = p_arrPage[4080];
            p_bPageTypeRepeat = p_arrPage[4081];
            p_uiCRC = BitConverter.ToUInt32(p_arrPage, 4084);
            // The checksum covers bytes 0 through 4079, everything before the page type byte at
            // 4080.
            p_iCRCLength = 4080;
        }

        public override string GetReaderSubType()
        {
            return OSTReaderFactory.STR_FILE_TYPE_UNICODE_2013;
        }
    }
}

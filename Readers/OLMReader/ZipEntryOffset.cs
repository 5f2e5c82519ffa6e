/*
 * A serializable record of a named entry's start and end byte offsets.
 */
using System;

namespace TORTEZA.OLMReader
{
    [Serializable]
    public class ZipEntryOffset
    {
        public long StartOffset;
        public long EndOffset;
        public string FileName;
        /// <summary>
        /// This constructor leaves FileName null.
        /// </summary>
        public ZipEntryOffset(long p_oStartOffset, long p_oEndOffset)
        {
            StartOffset = p_oStartOffset;
            EndOffset = p_oEndOffset;
        }

        /// <summary>
        /// Offsets are stored as given, with no check on their order or range.
        /// </summary>
        public ZipEntryOffset(string p_sfileName,long p_oStartOffset,long p_oEndOffset)
        {
            FileName = p_sfileName;
            StartOffset = p_oStartOffset;
            EndOffset = p_oEndOffset;
        }

    }
}

namespace PrinoVex.Recovery.Email
{
    struct lzfuheader
    {
        public uint cbSize;         // Size of data that follow the header
        /// <summary>
        /// Four 32-bit fields read in this order form the header; reordering breaks reading.
        /// </summary>
        public uint cbRawSize;      // Uncompressed size of text that follows enclosing. The ABSOLUTE max size is 32K - 512so this field could be a WORD.
        public uint dwMagic;        // Compression type
        public uint dwCRC;          // Currently unused (always zero);
    }
}

/*
 * Reads a personal-store file from raw bytes up to properties and tables. OpenFile validates the
 * header and lets the subclass fill the root offsets and encryption method. ReadBTrees then fills
 * the two lookup dictionaries that every later read depends on. ReadBlock resolves a BID through
 * the block dictionary, and ReadDataTree and ReadSubnodes assemble a node's blocks and subnodes.
 * HeapOnNode wraps those, and ReadBTH, ReadPropertyContext and ReadTableContext decode records
 * whose raw values ConvertValue turns into .NET objects. All file access goes through ReadBytes on
 * one shared stream, which must be open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// The node database and lists-tables-properties layers of the PST/OST file ([MS-PST] 2.2 and
    /// 2.3): header, node and block B-trees, blocks and their trailers, data trees, subnodes, the
    /// heap-on-node, BTH, property contexts and table contexts. The subclasses give the widths of
    /// the ANSI, Unicode and 4K-page forms.
    /// </summary>
    public abstract partial class PSTReaderManager
    {
        #region Format geometry (set by each subclass)
        /// <summary>Width of BIDs, NIDs in entries and file offsets: 4 (ANSI) or 8 (Unicode).</summary>
        internal abstract int IdSize { get; }
        /// <summary>Size of a B-tree page.</summary>
        internal abstract int PageSize { get; }
        /// <summary>Size of a block trailer: 12 (ANSI) or 16 (Unicode).</summary>
        internal abstract int BlockTrailerSize { get; }
        /// <summary>Largest data part of one block.</summary>
        internal virtual int MaxBlockDataSize { get { return 8192 - BlockTrailerSize; } }
        /// <summary>Blocks are padded to a multiple of this size, trailer included.</summary>
        internal virtual int BlockAlignment { get { return 64; } }
        /// <summary>Reads the root BREFs, the end of file and the encryption method from the header.</summary>
        internal abstract bool ReadHeader(byte[] p_arrHeader);
        /// <summary>Reads the counters and the trailer of one B-tree page.</summary>
        internal abstract void ReadPageInfo(byte[] p_arrPage, out int p_iEntryCount, out int p_iEntrySize, out int p_iLevel,
            out byte p_bPageType, out byte p_bPageTypeRepeat, out uint p_uiCRC, out int p_iCRCLength);
        #endregion

        #region NDB state
        /// <summary>
        /// Each B-tree page carries its page type twice in its trailer. ReadBTreePage throws when
        /// either copy differs from the tree being walked.
        /// </summary>
        internal const byte PTYPE_BBT = 0x80;
        internal const byte PTYPE_NBT = 0x81;
        /// <summary>
        /// These are the values of m_bCryptMethod. ReadBlock undoes only NDB_CRYPT_PERMUTE; any
        /// other value leaves block data as stored.
        /// </summary>
        internal const byte NDB_CRYPT_NONE = 0x00;
        internal const byte NDB_CRYPT_PERMUTE = 0x01;
        /// <summary>
        /// OpenFile reads this many bytes from offset 0. Shorter files are rejected before any
        /// header field is read.
        /// </summary>
        internal const int HEADER_SIZE = 564;

        /// <summary>
        /// Shared by all reads and locked in ReadBytes, so one caller's Seek cannot be separated
        /// from its Read by another caller.
        /// </summary>
        [NonSerialized]
        internal FileStream m_fsPSTFile;
        /// <summary>
        /// Filled by the subclass's ReadHeader. ReadBTrees checks that a whole page fits at each
        /// root offset.
        /// </summary>
        internal long m_lNBTRootOffset;
        internal long m_lBBTRootOffset;
        /// <summary>
        /// Taken from the header. The bounds checks in this code use fileSize, the stream's actual
        /// length, instead.
        /// </summary>
        internal long m_lFileEof;
        internal byte m_bCryptMethod;
        /// <summary>
        /// Holds the header version word read at offset 10. Each subclass's ReadHeader accepts only
        /// its own versions.
        /// </summary>
        internal int m_iFileVersion;
        /// <summary>Node B-tree: NID to node (DescID = data BID, ListID = subnode BID, ParentID = parent NID).</summary>
        internal LeafNodeDictionary<long, BTreeDescLeafNode> m_uniqueDescDictList;
        /// <summary>Block B-tree: BID to file offset and byte count.</summary>
        internal LeafNodeDictionary<long, BTreeIndexLeafNode> m_uniqueIndexDictList;

        /// <summary>
        /// First 256 bytes of mpbbCrypt from [MS-PST] 5.1 (the encoding table mpbbR); decoding uses
        /// its inverse.
        /// </summary>
        private static readonly byte[] s_arrPermuteEncode = {
             65,  54,  19,  98, 168,  33, 110, 187, 244,  22, 204,   4, 127, 100, 232,  93,
             30, 242, 203,  42, 116, 197,  94,  53, 210, 149,  71, 158, 150,  45, 154, 136,
             76, 125, 132,  63, 219, 172,  49, 182,  72,  95, 246, 196, 216,  57, 139, 231,
             35,  59,  56, 142, 200, 193, 223,  37, 177,  32, 165,  70,  96,  78, 156, 251,
            170, 211,  86,  81,  69, 124,  85,   0,   7, 201,  43, 157, 133, 155,   9, 160,
            143, 173, 179,  15,  99, 171, 137,  75, 215, 167,  21,  90, 113, 102,  66, 191,
             38,  74, 107, 152, 250, 234, 119,  83, 178, 112,   5,  44, 253,  89,  58, 134,
            126, 206,   6, 235, 130, 120,  87, 199, 141,  67, 175, 180,  28, 212,  91, 205,
            226, 233,  39,  79, 195,   8, 114, 128, 207, 176, 239, 245,  40, 109, 190,  48,
             77,  52, 146, 213,  14,  60,  34,  50, 229, 228, 249, 159, 194, 209,  10, 129,
             18, 225, 238, 145, 131, 118, 227, 151, 230,  97, 138,  23, 121, 164, 183, 220,
            144, 122,  92, 140,   2, 166, 202, 105, 222,  80,  26,  17, 147, 185,  82, 135,
             88, 252, 237,  29,  55,  73,  27, 106, 224,  41,  51, 153, 189, 108, 217, 148,
            243,  64,  84, 111, 240, 198, 115, 184, 214,  62, 101,  24,  68,  31, 221, 103,
             16, 241,  12,  25, 236, 174,   3, 161,  20, 123, 169,  11, 255, 248, 163, 192,
            162,   1, 247,  46, 188,  36, 104, 117,  13, 254, 186,  47, 181, 208, 218,  61 };
        /// <summary>
        /// Built by DecodePermute on first use as the inverse of s_arrPermuteEncode.
        /// </summary>
        private static byte[] s_arrPermuteDecode;
        /// <summary>
        /// Filled by ComputeCRC on first use. Two callers racing here each build an identical
        /// table, and the later assignment replaces the reference.
        /// </summary>
        private static uint[] s_arrCRCTable;
        #endregion

        #region Checksums
        /// <summary>
        /// The CRC of pages and blocks ([MS-PST] 5.3): the reflected 0xEDB88320 table, starting
        /// from 0 with no final inversion.
        /// </summary>
        internal static uint ComputeCRC(byte[] p_arrData, int p_iOffset, int p_iLength)
        {
            // The table is built once. For each byte value, eight shift-and-xor rounds with the
            // reflected polynomial give the CRC contribution of that byte.
            if (s_arrCRCTable == null)
            {
                uint[] arrTable = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint c = i;
                    for (int k = 0; k < 8; k++)
                        c = ((c & 1) != 0) ? (0xEDB88320 ^ (c >> 1)) : (c >> 1);
                    arrTable[i] = c;
                }
                s_arrCRCTable = arrTable;
            }
            // Because the CRC starts at 0 and has no final xor, a zero-length range returns 0.
            // Each step folds one byte in through the table.
            uint uiCRC = 0;
            for (int i = p_iOffset; i < p_iOffset + p_iLength; i++)
                uiCRC = s_arrCRCTable[(uiCRC ^ p_arrData[i]) & 0xFF] ^ (uiCRC >> 8);
            return uiCRC;
        }

        /// <summary>Block and page signature ([MS-PST] 5.5).</summary>
        internal static ushort ComputeSig(long p_lOffset, long p_lBid)
        {
            // Example: offset 0x1000 and BID 0x24 xor to 0x1024. The high 16 bits are 0, so the
            // signature is 0x1024. Only bits 0-31 of the xor affect the result.
            ulong ulValue = (ulong)p_lOffset ^ (ulong)p_lBid;
            return (ushort)((ushort)(ulValue >> 16) ^ (ushort)ulValue);
        }

        /// <summary>Undoes NDB_CRYPT_PERMUTE in place.</summary>
        internal static void DecodePermute(byte[] p_arrData)
        {
            // The inverse maps each encoded byte back to its position, so decoding byte b yields
            // the i for which s_arrPermuteEncode[i] equals b.
            if (s_arrPermuteDecode == null)
            {
                byte[] arrDecode = new byte[256];
                for (int i = 0; i < 256; i++)
                    arrDecode[s_arrPermuteEncode[i]] = (byte)i;
                s_arrPermuteDecode = arrDecode;
            }
            // Decodes the whole array in place, so callers must pass an array holding exactly the
            // block data and no trailer bytes.
            for (int i = 0; i < p_arrData.Length; i++)
                p_arrData[i] = s_arrPermuteDecode[p_arrData[i]];
        }
        #endregion

        #region Raw reading
        internal long ReadId(byte[] p_arrData, int p_iOffset)
        {
            // ANSI IDs are read unsigned, so a 32-bit value with its top bit set stays positive in
            // the long.
            return (IdSize == 8) ? BitConverter.ToInt64(p_arrData, p_iOffset) : (long)BitConverter.ToUInt32(p_arrData, p_iOffset);
        }

        internal byte[] ReadBytes(long p_lOffset, int p_iCount, string p_strError)
        {
            // Any range outside the file is rejected before the stream is touched. Corrupt offsets
            // therefore surface as InvalidDataException with the caller's message.
            if (p_lOffset < 0 || p_iCount < 0 || p_lOffset + p_iCount > fileSize)
                throw new InvalidDataException(p_strError);
            byte[] arrData = new byte[p_iCount];
            lock (m_fsPSTFile)
            {
                m_fsPSTFile.Seek(p_lOffset, SeekOrigin.Begin);
                int iRead = 0;
                // FileStream.Read may return fewer bytes than requested, so the loop reads until
                // the count is met. A return of zero means the file ended early, and that throws.
                while (iRead < p_iCount)
                {
                    int n = m_fsPSTFile.Read(arrData, iRead, p_iCount - iRead);
                    if (n <= 0)
                        throw new InvalidDataException(p_strError);
                    iRead += n;
                }
            }
            return arrData;
        }

        /// <summary>
        /// Opens the source file and checks its header. Returns false when the file is not a
        /// personal store of this reader's format.
        /// </summary>
        internal bool OpenFile()
        {
            // Any stream from an earlier open is closed first, so calling OpenFile again does not
            // leave the old handle open.
            CloseFile();
            // FileShare.ReadWrite allows the open to succeed while another process still holds the
            // file open for writing.
            m_fsPSTFile = new FileStream(m_StrFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            fileSize = m_fsPSTFile.Length;
            // A too-short file returns false instead of throwing, so it is reported as a format
            // mismatch.
            if (fileSize < HEADER_SIZE)
                return false;
            byte[] arrHeader = ReadBytes(0, HEADER_SIZE, ExceptionMessages.CRITIAL_ERROR);
            // The first four bytes must equal this fixed magic value; anything else is not treated
            // as a store.
            if (arrHeader[0] != 0x21 || arrHeader[1] != 0x42 || arrHeader[2] != 0x44 || arrHeader[3] != 0x4E)
                return false;
            // The version is stored before ReadHeader runs, because the subclass decides from it
            // whether it can read the file.
            m_iFileVersion = BitConverter.ToUInt16(arrHeader, 10);
            return ReadHeader(arrHeader);
        }

        internal void CloseFile()
        {
            if (m_fsPSTFile != null)
            {
                m_fsPSTFile.Close();
                m_fsPSTFile = null;
            }
        }
        #endregion

        #region B-trees
        /// <summary>
        /// Loads the node and block B-trees from the roots named in the header.
        /// </summary>
        internal void ReadBTrees()
        {
            // Both roots must leave room for a full page. A negative offset passes this check but
            // is then rejected by ReadBytes.
            if (m_lNBTRootOffset + PageSize > fileSize || m_lBBTRootOffset + PageSize > fileSize)
                throw new InvalidDataException(ExceptionMessages.ROOT_PG_OFFSET_INVALID);
            // Fresh dictionaries are created on each call, so reloading discards entries from an
            // earlier load instead of mixing them.
            m_uniqueDescDictList = new LeafNodeDictionary<long, BTreeDescLeafNode>();
            m_uniqueIndexDictList = new LeafNodeDictionary<long, BTreeIndexLeafNode>();
            // Both walks start at depth 0 with the expected page type, and every page below must
            // repeat that type.
            ReadBTreePage(m_lBBTRootOffset, PTYPE_BBT, 0);
            ReadBTreePage(m_lNBTRootOffset, PTYPE_NBT, 0);
        }

        private void ReadBTreePage(long p_lOffset, byte p_bPageType, int p_iDepth)
        {
            // Limits recursion to 17 levels, so a page that points back at itself ends in an
            // exception rather than a stack overflow.
            if (p_iDepth > 16)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            byte[] arrPage = ReadBytes(p_lOffset, PageSize, ExceptionMessages.ROOT_PG_OFFSET_INVALID);
            int iCount, iEntrySize, iLevel, iCRCLength;
            byte bType, bTypeRepeat;
            uint uiCRC;
            ReadPageInfo(arrPage, out iCount, out iEntrySize, out iLevel, out bType, out bTypeRepeat, out uiCRC, out iCRCLength);
            // Both trailer copies must match the tree being walked. This also catches a child
            // pointer that leads into the other tree.
            if (bType != p_bPageType || bTypeRepeat != p_bPageType)
                throw new InvalidDataException(ExceptionMessages.NBT_MARK_INVALID);
            // A CRC mismatch is only logged, and the page is still parsed.
            if (ComputeCRC(arrPage, 0, iCRCLength) != uiCRC)
                m_objLogFile.Error(ExceptionMessages.CRITIAL_ERROR);
            // All entries must fit before the trailer, and iCRCLength serves as that limit.
            // Unicode example: 20 entries of 24 bytes take 480 of 496 bytes and pass.
            if (iEntrySize <= 0 || iCount * iEntrySize > iCRCLength)
                throw new InvalidDataException(ExceptionMessages.NBT_MARK_INVALID);

            for (int i = 0; i < iCount; i++)
            {
                int iPos = i * iEntrySize;
                // An intermediate entry holds a key, then the child's BID, then its file offset at
                // 2*IdSize. Only that offset is used to descend, e.g. byte 16 in Unicode and byte
                // 8 in ANSI.
                if (iLevel > 0)
                {
                    ReadBTreePage(ReadId(arrPage, iPos + 2 * IdSize), p_bPageType, p_iDepth + 1);
                }
                else if (p_bPageType == PTYPE_NBT)
                {
                    BTreeDescLeafNode objNode = new BTreeDescLeafNode();
                    // The NID is kept to its low 32 bits. The data BID, subnode BID and 32-bit
                    // parent NID follow in IdSize steps, at offsets 8, 16 and 24 in Unicode.
                    objNode.Id = ReadId(arrPage, iPos) & 0xFFFFFFFF;
                    objNode.DescID = ReadId(arrPage, iPos + IdSize);
                    objNode.ListID = ReadId(arrPage, iPos + 2 * IdSize);
                    objNode.ParentID = BitConverter.ToInt32(arrPage, iPos + 3 * IdSize);
                    m_uniqueDescDictList.Add(objNode.Id, objNode);
                }
                else
                {
                    BTreeIndexLeafNode objBlock = new BTreeIndexLeafNode();
                    // Bit 0 of the BID is cleared for the key. ReadBlock clears it in its lookup
                    // too, so both forms of a BID find the same entry.
                    objBlock.Id = ReadId(arrPage, iPos) & ~1L;
                    objBlock.Offset = ReadId(arrPage, iPos + IdSize);
                    // Size counts only the block's data bytes, without trailer or padding.
                    // ReadBlock derives the padded length from it.
                    objBlock.Size = BitConverter.ToUInt16(arrPage, iPos + 2 * IdSize);
                    m_uniqueIndexDictList.Add(objBlock.Id, objBlock);
                }
            }
        }
        #endregion

        #region Blocks, data trees and subnodes
        /// <summary>
        /// Reads one block's data, checks its trailer and undoes the encoding of external blocks.
        /// </summary>
        internal byte[] ReadBlock(long p_lBid)
        {
            BTreeIndexLeafNode objBlock;
            // The lookup masks bit 0 in the same way the block dictionary keys were built.
            if (!m_uniqueIndexDictList.TryGetValue(p_lBid & ~1L, out objBlock))
                throw new InvalidDataException(ExceptionMessages.DIRECT_DATA_ABSENT + p_lBid.ToString());
            // Unicode example: 100 data bytes plus the 16-byte trailer make 116, rounded up to
            // 128. The trailer then starts at 112.
            int iTotal = ((objBlock.Size + BlockTrailerSize + BlockAlignment - 1) / BlockAlignment) * BlockAlignment;
            if (objBlock.Offset < 0 || objBlock.Offset + iTotal > fileSize)
                throw new InvalidDataException(ExceptionMessages.BLK_OFFSET_INVALID);
            byte[] arrRaw = ReadBytes(objBlock.Offset, iTotal, ExceptionMessages.BLK_OFFSET_INVALID);
            int iTrailer = iTotal - BlockTrailerSize;
            ushort usCount = BitConverter.ToUInt16(arrRaw, iTrailer);
            // Trailer field order depends on width. Unicode keeps the CRC at +4 and the BID at +8,
            // while ANSI has the BID at +4 and the CRC at +8. The byte count is at +0 in both.
            uint uiCRC = (IdSize == 8) ? BitConverter.ToUInt32(arrRaw, iTrailer + 4) : BitConverter.ToUInt32(arrRaw, iTrailer + 8);
            long lTrailerBid = (IdSize == 8) ? BitConverter.ToInt64(arrRaw, iTrailer + 8) : BitConverter.ToUInt32(arrRaw, iTrailer + 4);
            // A wrong count, BID or CRC is logged but is not fatal, and the data is still
            // returned.
            if (usCount != objBlock.Size || (lTrailerBid & ~1L) != (p_lBid & ~1L) || ComputeCRC(arrRaw, 0, objBlock.Size) != uiCRC)
                m_objLogFile.Error(ExceptionMessages.CRITIAL_ERROR + " BID " + p_lBid.ToString());

            byte[] arrData = new byte[objBlock.Size];
            Array.Copy(arrRaw, 0, arrData, 0, arrData.Length);
            // Bit 1 of the BID marks an internal block such as an XBLOCK or SLBLOCK. Only blocks
            // without that bit are decoded, and only when the header method is NDB_CRYPT_PERMUTE.
            if ((p_lBid & 0x02) == 0 && m_bCryptMethod == NDB_CRYPT_PERMUTE)
                DecodePermute(arrData);
            return arrData;
        }

        /// <summary>
        /// Returns the data blocks of a node in order, following XBLOCKs and XXBLOCKs.
        /// </summary>
        internal List<byte[]> ReadDataTree(long p_lBid)
        {
            List<byte[]> lstBlocks = new List<byte[]>();
            // BID 0 means the node has no data and yields an empty list rather than an error.
            if (p_lBid == 0)
                return lstBlocks;
            byte[] arrBlock = ReadBlock(p_lBid);
            // A BID without bit 1 is a plain data block, and that block is the whole tree.
            if ((p_lBid & 0x02) == 0)
            {
                lstBlocks.Add(arrBlock);
                return lstBlocks;
            }
            // An internal data-tree block starts with a type byte that must be 1, then a level
            // byte and a 16-bit child count. Child BIDs begin at byte 8.
            if (arrBlock.Length < 8 || arrBlock[0] != 0x01)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            int iLevel = arrBlock[1];
            int iCount = BitConverter.ToUInt16(arrBlock, 2);
            for (int i = 0; i < iCount; i++)
            {
                long lChild = ReadId(arrBlock, 8 + i * IdSize);
                // Children at level 1 are data blocks and are read directly. Higher levels
                // recurse, so blocks are appended depth-first and keep the node's data order.
                if (iLevel == 1)
                    lstBlocks.Add(ReadBlock(lChild));
                else
                    lstBlocks.AddRange(ReadDataTree(lChild));
            }
            return lstBlocks;
        }

        /// <summary>All data of a node joined into one array.</summary>
        internal byte[] ReadNodeData(long p_lBid)
        {
            // An empty tree (BID 0) yields an empty array.
            List<byte[]> lstBlocks = ReadDataTree(p_lBid);
            MemoryStream ms = new MemoryStream();
            foreach (byte[] arrBlock in lstBlocks)
                ms.Write(arrBlock, 0, arrBlock.Length);
            return ms.ToArray();
        }

        /// <summary>
        /// Reads the subnode tree of a node (SLBLOCKs, under SIBLOCKs when it has two levels).
        /// </summary>
        internal Dictionary<long, SubnodeLeafEntry> ReadSubnodes(long p_lBid)
        {
            Dictionary<long, SubnodeLeafEntry> dictSubnodes = new Dictionary<long, SubnodeLeafEntry>();
            // BID 0 means the node has no subnodes and yields an empty dictionary, not an error.
            if (p_lBid == 0)
                return dictSubnodes;
            byte[] arrBlock = ReadBlock(p_lBid);
            // Subnode blocks carry type byte 2, so a data block passed here is rejected.
            if (arrBlock.Length < 4 || arrBlock[0] != 0x02)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            int iLevel = arrBlock[1];
            int iCount = BitConverter.ToUInt16(arrBlock, 2);
            // Entries start after 8 header bytes in Unicode and after 4 in ANSI.
            int iStart = (IdSize == 8) ? 8 : 4;
            for (int i = 0; i < iCount; i++)
            {
                if (iLevel == 0)
                {
                    // A leaf entry is a NID, data BID and subnode BID, each IdSize wide. In
                    // Unicode that is 24 bytes, so entry 2 starts at 8 + 48 = 56.
                    int iPos = iStart + i * 3 * IdSize;
                    SubnodeLeafEntry objEntry = new SubnodeLeafEntry();
                    objEntry.Id = ReadId(arrBlock, iPos) & 0xFFFFFFFF;
                    objEntry.DescID = ReadId(arrBlock, iPos + IdSize);
                    objEntry.ListID = ReadId(arrBlock, iPos + 2 * IdSize);
                    // Indexer assignment lets a repeated NID replace the earlier entry instead of
                    // throwing.
                    dictSubnodes[objEntry.Id] = objEntry;
                }
                else
                {
                    // An upper-level entry is a key and a child BID. Only the child BID is read;
                    // its whole subtree is merged in, and later duplicates win.
                    int iPos = iStart + i * 2 * IdSize;
                    foreach (KeyValuePair<long, SubnodeLeafEntry> objPair in ReadSubnodes(ReadId(arrBlock, iPos + IdSize)))
                        dictSubnodes[objPair.Key] = objPair.Value;
                }
            }
            return dictSubnodes;
        }
        #endregion

        #region Heap-on-node, BTH, PC and TC
        /// <summary>
        /// A heap-on-node over the data blocks of one node or subnode ([MS-PST] 2.3.1).
        /// </summary>
        internal class HeapOnNode
        {
            /// <summary>
            /// Holds every data block of the node in order. The block index inside a HID selects
            /// one of them.
            /// </summary>
            internal List<byte[]> m_lstBlocks;
            internal byte m_bClientSig;
            internal uint m_uiUserRoot;
            /// <summary>
            /// The subnodes of the same node. They are used to resolve HNIDs that name a subnode
            /// rather than a heap item.
            /// </summary>
            internal Dictionary<long, SubnodeLeafEntry> m_dictSubnodes;

            internal HeapOnNode(List<byte[]> p_lstBlocks, Dictionary<long, SubnodeLeafEntry> p_dictSubnodes)
            {
                // The first block must be at least 12 bytes long and carry the heap signature at
                // byte 2. Byte 3 is the client signature, and bytes 4-7 hold the user root HID.
                if (p_lstBlocks.Count == 0 || p_lstBlocks[0].Length < 12 || p_lstBlocks[0][2] != 0xEC)
                    throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
                m_lstBlocks = p_lstBlocks;
                m_bClientSig = p_lstBlocks[0][3];
                m_uiUserRoot = BitConverter.ToUInt32(p_lstBlocks[0], 4);
                m_dictSubnodes = p_dictSubnodes;
            }

            internal byte[] GetItem(uint p_uiHid)
            {
                if (p_uiHid == 0)
                    return new byte[0];
                // Example: HID 0x00010040 has zero type bits, so it is a heap item. Its index is
                // 0x40 >> 5 = 2, and its block is 1.
                int iIndex = (int)((p_uiHid >> 5) & 0x7FF);
                int iBlock = (int)(p_uiHid >> 16);
                if ((p_uiHid & 0x1F) != 0 || iBlock >= m_lstBlocks.Count)
                    throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
                byte[] arrBlock = m_lstBlocks[iBlock];
                // Every block starts with the offset of its page map. The map holds the allocation
                // count, then at +4 a table of item start offsets with one extra entry that closes
                // the last item.
                int iPageMap = BitConverter.ToUInt16(arrBlock, 0);
                int iAllocCount = BitConverter.ToUInt16(arrBlock, iPageMap);
                if (iIndex < 1 || iIndex > iAllocCount)
                    throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
                // Item n spans table entries n-1 to n, so index 2 runs from the second offset to
                // the third.
                int iStart = BitConverter.ToUInt16(arrBlock, iPageMap + 4 + (iIndex - 1) * 2);
                int iEnd = BitConverter.ToUInt16(arrBlock, iPageMap + 4 + iIndex * 2);
                // An inverted range, or one that runs past the block, throws instead of copying.
                if (iEnd < iStart || iEnd > arrBlock.Length)
                    throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
                byte[] arrItem = new byte[iEnd - iStart];
                Array.Copy(arrBlock, iStart, arrItem, 0, arrItem.Length);
                return arrItem;
            }
        }

        /// <summary>
        /// Reads one node's data tree and subnode tree into a heap. Either BID may be 0, but an
        /// empty data tree makes the HeapOnNode constructor throw.
        /// </summary>
        internal HeapOnNode ReadHeapOnNode(long p_lDataBid, long p_lSubBid)
        {
            return new HeapOnNode(ReadDataTree(p_lDataBid), ReadSubnodes(p_lSubBid));
        }

        /// <summary>Records of a BTH as key/data pairs in key order ([MS-PST] 2.3.2).</summary>
        internal List<KeyValuePair<byte[], byte[]>> ReadBTH(HeapOnNode p_objHeap, uint p_uiHidHeader)
        {
            List<KeyValuePair<byte[], byte[]>> lstRecords = new List<KeyValuePair<byte[], byte[]>>();
            // The header item holds a fixed type byte, then the key size, entry size, number of
            // index levels and the root HID at byte 4.
            byte[] arrHeader = p_objHeap.GetItem(p_uiHidHeader);
            if (arrHeader.Length < 8 || arrHeader[0] != 0xB5)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            int iKey = arrHeader[1], iEntry = arrHeader[2], iLevels = arrHeader[3];
            uint uiRoot = BitConverter.ToUInt32(arrHeader, 4);
            // A root HID of 0 means the BTH is empty, and no records are returned.
            if (uiRoot != 0)
                ReadBTHLevel(p_objHeap, uiRoot, iLevels, iKey, iEntry, lstRecords);
            return lstRecords;
        }

        private void ReadBTHLevel(HeapOnNode p_objHeap, uint p_uiHid, int p_iLevel, int p_iKey, int p_iEntry, List<KeyValuePair<byte[], byte[]>> p_lstRecords)
        {
            byte[] arrData = p_objHeap.GetItem(p_uiHid);
            // A leaf record is a key plus data, while an upper-level record is a key plus a 4-byte
            // child HID. Example: a 2-byte key with 6 data bytes gives 8-byte leaf records.
            int iRecord = p_iKey + ((p_iLevel == 0) ? p_iEntry : 4);
            // Trailing bytes shorter than a full record are ignored.
            for (int iPos = 0; iPos + iRecord <= arrData.Length; iPos += iRecord)
            {
                byte[] arrKey = new byte[p_iKey];
                Array.Copy(arrData, iPos, arrKey, 0, p_iKey);
                // Each call descends one level, so leaf records come out in the order the
                // upper-level entries list their children.
                if (p_iLevel == 0)
                {
                    byte[] arrEntry = new byte[p_iEntry];
                    Array.Copy(arrData, iPos + p_iKey, arrEntry, 0, p_iEntry);
                    p_lstRecords.Add(new KeyValuePair<byte[], byte[]>(arrKey, arrEntry));
                }
                else
                    ReadBTHLevel(p_objHeap, BitConverter.ToUInt32(arrData, iPos + p_iKey), p_iLevel - 1, p_iKey, p_iEntry, p_lstRecords);
            }
        }

        /// <summary>Byte count of fixed-size property types, 0 for variable-size ones.</summary>
        internal static int FixedTypeSize(int p_iType)
        {
            // Types not listed here, such as strings, binary and GUID, return 0, and callers read
            // them through an HNID.
            switch (p_iType)
            {
                case (int)ReferenceType.TypeBool: return 1;
                case (int)ReferenceType.TypeInt16: return 2;
                case (int)ReferenceType.TypeInt32:
                case (int)ReferenceType.TypeFloatSingle:
                case (int)ReferenceType.TypeInt32Error: return 4;
                case (int)ReferenceType.TypeFloatDouble:
                case (int)ReferenceType.TypeInt64:
                case (int)ReferenceType.TypeTimeApp:
                case (int)ReferenceType.TypeUInt64:
                case (int)ReferenceType.TypeTimeSys: return 8;
            }
            return 0;
        }

        /// <summary>
        /// Resolves an HNID: a heap item when its type bits are 0, else the data of a subnode.
        /// </summary>
        internal byte[] ReadHnid(HeapOnNode p_objHeap, uint p_uiHnid)
        {
            // HNID 0 stands for an empty value.
            if (p_uiHnid == 0)
                return new byte[0];
            // When the low five bits are zero the value is a HID into this heap. Otherwise it is a
            // subnode NID, and that subnode's data is read.
            if ((p_uiHnid & 0x1F) == 0)
                return p_objHeap.GetItem(p_uiHnid);
            SubnodeLeafEntry objEntry;
            // A missing subnode table or NID throws. Both callers catch this, log it and skip the
            // value.
            if (p_objHeap.m_dictSubnodes == null || !p_objHeap.m_dictSubnodes.TryGetValue(p_uiHnid, out objEntry))
                throw new InvalidDataException(ExceptionMessages.DIRECT_DATA_ABSENT + p_uiHnid.ToString());
            return ReadNodeData(objEntry.DescID);
        }

        /// <summary>
        /// Reads a property context: property ID to (type, raw value) ([MS-PST] 2.3.3).
        /// </summary>
        internal Dictionary<int, KeyValuePair<int, byte[]>> ReadPropertyContext(HeapOnNode p_objHeap)
        {
            // The heap's client signature must be the property-context value.
            if (p_objHeap.m_bClientSig != 0xBC)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            Dictionary<int, KeyValuePair<int, byte[]>> dictProps = new Dictionary<int, KeyValuePair<int, byte[]>>();
            foreach (KeyValuePair<byte[], byte[]> objRecord in ReadBTH(p_objHeap, p_objHeap.m_uiUserRoot))
            {
                // Each record has a 2-byte property ID key and a 6-byte value: the type, then 4
                // bytes that hold either the value itself or an HNID.
                int iPropId = BitConverter.ToUInt16(objRecord.Key, 0);
                int iType = BitConverter.ToUInt16(objRecord.Value, 0);
                uint uiValue = BitConverter.ToUInt32(objRecord.Value, 2);
                byte[] arrValue;
                int iFixed = FixedTypeSize(iType);
                // Fixed values of up to 4 bytes are copied straight from the record, e.g. a bool
                // copies 1 byte from offset 2. Eight-byte fixed types and variable types are
                // fetched through their HNID.
                if (iFixed > 0 && iFixed <= 4)
                {
                    arrValue = new byte[iFixed];
                    Array.Copy(objRecord.Value, 2, arrValue, 0, iFixed);
                }
                else
                {
                    try
                    {
                        arrValue = ReadHnid(p_objHeap, uiValue);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.Error(ex.Message);
                        // A property whose value cannot be read is logged and skipped, so the rest
                        // of the context still loads.
                        continue;
                    }
                }
                // If an ID repeats, the last record is kept.
                dictProps[iPropId] = new KeyValuePair<int, byte[]>(iType, arrValue);
            }
            return dictProps;
        }

        /// <summary>
        /// Reads a table context into rows of property tag to (type, raw value), in row-index
        /// order ([MS-PST] 2.3.4).
        /// </summary>
        internal List<Dictionary<int, KeyValuePair<int, byte[]>>> ReadTableContext(HeapOnNode p_objHeap)
        {
            List<Dictionary<int, KeyValuePair<int, byte[]>>> lstRows = new List<Dictionary<int, KeyValuePair<int, byte[]>>>();
            // Both the heap client signature and the first byte of the info item must be the
            // table-context value. The info item must also reach the column array at byte 22.
            if (p_objHeap.m_bClientSig != 0x7C)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            byte[] arrInfo = p_objHeap.GetItem(p_objHeap.m_uiUserRoot);
            if (arrInfo.Length < 22 || arrInfo[0] != 0x7C)
                throw new InvalidDataException(ExceptionMessages.CRITIAL_ERROR);
            int iColumns = arrInfo[1];
            // The rgib ushorts start at byte 2. RgibSize values index them to find the offset of
            // the cell-existence bitmap and the total row size.
            int iCEBOffset = BitConverter.ToUInt16(arrInfo, 2 + 2 * (int)RgibSize.TCI_1b);
            int iRowSize = BitConverter.ToUInt16(arrInfo, 2 + 2 * (int)RgibSize.TCI_bm);
            // The row-index BTH HID is at byte 10, and the HNID of the row matrix is at byte 14.
            uint uiRowIndex = BitConverter.ToUInt32(arrInfo, 10);
            uint uiRows = BitConverter.ToUInt32(arrInfo, 14);
            MessageItem._7CCol_Or_TCOLDESC[] arrCols = new MessageItem._7CCol_Or_TCOLDESC[iColumns];
            for (int i = 0; i < iColumns; i++)
            {
                // Each column descriptor is 8 bytes: type, the field stored as RefType, data
                // offset, size, and the cell's bit in the bitmap.
                int iPos = 22 + i * 8;
                arrCols[i].ItemType = (short)BitConverter.ToUInt16(arrInfo, iPos);
                arrCols[i].RefType = (short)BitConverter.ToUInt16(arrInfo, iPos + 2);
                arrCols[i].DataOffset = (short)BitConverter.ToUInt16(arrInfo, iPos + 4);
                arrCols[i].Size = arrInfo[iPos + 6];
                arrCols[i].CEB = arrInfo[iPos + 7];
            }
            // With no row matrix or zero-width rows, no rows are returned, though the columns have
            // already been parsed and checked.
            if (uiRows == 0 || iRowSize == 0)
                return lstRows;

            List<byte[]> lstRowBlocks;
            // When its low five bits are zero, the row matrix is a heap item. Otherwise it is a
            // subnode, and its data blocks are read.
            if ((uiRows & 0x1F) == 0)
            {
                lstRowBlocks = new List<byte[]>();
                lstRowBlocks.Add(p_objHeap.GetItem(uiRows));
            }
            else
            {
                SubnodeLeafEntry objEntry;
                if (!p_objHeap.m_dictSubnodes.TryGetValue(uiRows, out objEntry))
                    throw new InvalidDataException(ExceptionMessages.DIRECT_DATA_ABSENT + uiRows.ToString());
                lstRowBlocks = ReadDataTree(objEntry.DescID);
            }
            // Rows do not cross blocks, so each block holds MaxBlockDataSize / iRowSize whole
            // rows. Unicode example: 8176 / 100 gives 81 rows, so row 200 is in block 2 at byte 38
            // * 100 = 3800. A heap-item matrix uses int.MaxValue, so every row falls in block 0.
            int iRowsPerBlock = ((uiRows & 0x1F) == 0) ? int.MaxValue : MaxBlockDataSize / iRowSize;

            List<KeyValuePair<byte[], byte[]>> lstIndex = ReadBTH(p_objHeap, uiRowIndex);
            SortedDictionary<long, uint> dictOrder = new SortedDictionary<long, uint>();
            foreach (KeyValuePair<byte[], byte[]> objRecord in lstIndex)
            {
                // Row index values are 4 bytes in Unicode and 2 in ANSI. The SortedDictionary
                // orders rows by that index, and a repeated index keeps the last key.
                long lIndex = (objRecord.Value.Length >= 4) ? BitConverter.ToUInt32(objRecord.Value, 0) : BitConverter.ToUInt16(objRecord.Value, 0);
                dictOrder[lIndex] = BitConverter.ToUInt32(objRecord.Key, 0);
            }
            foreach (KeyValuePair<long, uint> objOrder in dictOrder)
            {
                // For a heap-item matrix, dividing by long.MaxValue gives block 0, and the row
                // index itself becomes the position.
                int iBlock = (int)(objOrder.Key / (iRowsPerBlock == int.MaxValue ? long.MaxValue : iRowsPerBlock));
                int iStart = (int)((objOrder.Key % (iRowsPerBlock == int.MaxValue ? long.MaxValue : iRowsPerBlock)) * iRowSize);
                // A row that lies beyond the loaded blocks is logged and skipped.
                if (iBlock >= lstRowBlocks.Count || iStart + iRowSize > lstRowBlocks[iBlock].Length)
                {
                    m_objLogFile.Error(ExceptionMessages.CRITIAL_ERROR);
                    continue;
                }
                byte[] arrRow = lstRowBlocks[iBlock];
                Dictionary<int, KeyValuePair<int, byte[]>> dictRow = new Dictionary<int, KeyValuePair<int, byte[]>>();
                foreach (MessageItem._7CCol_Or_TCOLDESC objCol in arrCols)
                {
                    int iBit = objCol.CEB;
                    // The bitmap counts bits from the most significant end of each byte, so bit 10
                    // tests byte 1 against mask 0x20. An unset bit means the cell is absent, and
                    // the column is left out of the row.
                    if ((arrRow[iStart + iCEBOffset + iBit / 8] & (1 << (7 - iBit % 8))) == 0)
                        continue;
                    int iType = (ushort)objCol.ItemType;
                    // Row keys put RefType in the high 16 bits and the type in the low 16 bits.
                    int iTag = ((ushort)objCol.RefType << 16) | iType;
                    byte[] arrCell = new byte[objCol.Size];
                    Array.Copy(arrRow, iStart + objCol.DataOffset, arrCell, 0, objCol.Size);
                    int iFixed = FixedTypeSize(iType);
                    // Cells of fixed types, including 8-byte ones, are the column's bytes as
                    // stored. Cells of other types hold a 4-byte HNID, which is resolved here
                    // against the same heap.
                    if (iFixed == 0)
                    {
                        try
                        {
                            arrCell = ReadHnid(p_objHeap, BitConverter.ToUInt32(arrCell, 0));
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.Error(ex.Message);
                            // A cell that cannot be read is logged and dropped, and the rest of
                            // the row is kept.
                            continue;
                        }
                    }
                    dictRow[iTag] = new KeyValuePair<int, byte[]>(iType, arrCell);
                }
                lstRows.Add(dictRow);
            }
            return lstRows;
        }

        /// <summary>
        /// Turns a raw property value into a .NET value: numbers, bool, DateTime (UTC), string,
        /// Guid, or the bytes themselves for binary and unknown types.
        /// </summary>
        internal static object ConvertValue(int p_iType, byte[] p_arrValue)
        {
            try
            {
                // Each case reads from offset 0. An array that is too short throws; the error is
                // logged below and the raw bytes are returned instead.
                switch (p_iType)
                {
                    case (int)ReferenceType.TypeInt16: return BitConverter.ToInt16(p_arrValue, 0);
                    case (int)ReferenceType.TypeInt32:
                    case (int)ReferenceType.TypeInt32Error: return BitConverter.ToInt32(p_arrValue, 0);
                    case (int)ReferenceType.TypeFloatSingle: return BitConverter.ToSingle(p_arrValue, 0);
                    case (int)ReferenceType.TypeFloatDouble: return BitConverter.ToDouble(p_arrValue, 0);
                    case (int)ReferenceType.TypeInt64:
                    case (int)ReferenceType.TypeUInt64: return BitConverter.ToInt64(p_arrValue, 0);
                    // TimeApp is read as an OLE Automation date double, and TimeSys as a FILETIME
                    // in UTC.
                    case (int)ReferenceType.TypeTimeApp: return DateTime.FromOADate(BitConverter.ToDouble(p_arrValue, 0));
                    case (int)ReferenceType.TypeBool: return p_arrValue[0] != 0;
                    case (int)ReferenceType.TypeTimeSys: return DateTime.FromFileTimeUtc(BitConverter.ToInt64(p_arrValue, 0));
                    case (int)ReferenceType.TypeGUID: return new Guid(p_arrValue);
                    // String16 is decoded as UTF-16 little-endian, and String8 with the platform
                    // default encoding. Trailing NULs are trimmed from both.
                    case (int)ReferenceType.TypeString16: return Encoding.Unicode.GetString(p_arrValue).TrimEnd('\0');
                    case (int)ReferenceType.TypeString8: return Encoding.Default.GetString(p_arrValue).TrimEnd('\0');
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error(ex.Message);
            }
            // Types with no case here, such as binary, fall through and return the original bytes.
            return p_arrValue;
        }
        #endregion
    }
}

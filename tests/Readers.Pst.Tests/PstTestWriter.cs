// Test helper: writes a small PST ([MS-PST] NDB/LTP/messaging layers, no encryption) in the Unicode or ANSI form.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Readers.Pst.Tests
{
    /// <summary>A property: ID, type and the value bytes as the file stores them.</summary>
    internal class PstProp
    {
        /// <summary>
        /// Property ID; BuildPC sorts its records by this value.
        /// </summary>
        public ushort Id;
        public ushort Type;
        /// <summary>
        /// Raw little-endian value: types that Fixed4 accepts keep at most their first four bytes
        /// inline, and every other type, including eight-byte ones, goes to the heap or, when
        /// large, to a subnode.
        /// </summary>
        public byte[] Value;
        public PstProp(ushort id, ushort type, byte[] value) { Id = id; Type = type; Value = value; }
    }

    /// <summary>
    /// Input for one message. AddMail passes every string field through Str without null checks,
    /// and To also through ToLowerInvariant, so they must be set; Date must be a date ToFileTimeUtc
    /// accepts.
    /// </summary>
    internal class PstTestMail
    {
        public string Subject, SenderName, SenderAddress, To, Body;
        public string MessageClass = "IPM.Note";
        public DateTime Date;
        /// <summary>
        /// When set, stored as the HTML body with code page 65001 added beside it; Rtf is stored
        /// unchanged as the compressed RTF property, for which CompressRtfLiterals can produce the
        /// bytes.
        /// </summary>
        public byte[] Html;
        public byte[] Rtf;
        /// <summary>
        /// Each pair is a file name and its content; every attachment becomes its own property
        /// context subnode and a row of the attachment table.
        /// </summary>
        public List<KeyValuePair<string, byte[]>> Attachments = new List<KeyValuePair<string, byte[]>>();
    }

    /// <summary>
    /// Writes one store with the root folder, the IPM subtree and the given folders (each with
    /// its hierarchy and contents tables) and their mails (property context, recipient table,
    /// attachment table and attachment objects as subnodes).
    /// </summary>
    internal class PstTestWriter
    {
        private readonly bool m_bUnicode;
        /// <summary>
        /// Width in bytes of a block or node ID in the chosen form, 8 in Unicode and 4 in ANSI;
        /// WriteTree uses it to size index entries.
        /// </summary>
        private readonly int m_iId;
        /// <summary>
        /// Blocks in the order they are created; WriteFile writes them to the file in this order
        /// and indexes them by ID.
        /// </summary>
        private readonly List<KeyValuePair<long, byte[]>> m_lstBlocks = new List<KeyValuePair<long, byte[]>>();
        /// <summary>
        /// Nodes are kept unsorted here; WriteFile sorts them by node ID for the node tree.
        /// </summary>
        private readonly List<long[]> m_lstNodes = new List<long[]>(); // nid, bidData, bidSub, nidParent
        /// <summary>
        /// Block IDs step by 4 from 4, with 2 added for internal blocks; page IDs start at 1 and
        /// also step by 4, so the two sequences never meet (blocks 4, 8, 10 versus pages 1, 5, 9).
        /// </summary>
        private long m_lNextBid = 4;
        private long m_lNextPageBid = 1;
        public string StoreName = "Test Store";
        /// <summary>
        /// Folders under the IPM subtree, in list order; Build gives the n-th one the node ID
        /// FirstFolderNid + 0x20 * n.
        /// </summary>
        public List<KeyValuePair<string, List<PstTestMail>>> Folders = new List<KeyValuePair<string, List<PstTestMail>>>();

        public PstTestWriter(bool unicode)
        {
            m_bUnicode = unicode;
            m_iId = unicode ? 8 : 4;
        }

        /// <summary>
        /// String property type: 0x001F (UTF-16) for Unicode files and 0x001E (8-bit) for ANSI
        /// files; Str encodes to match.
        /// </summary>
        private ushort StrType { get { return (ushort)(m_bUnicode ? 0x001F : 0x001E); } }
        /// <summary>
        /// No terminator or byte order mark is added; in ANSI form any character outside ASCII
        /// becomes '?'.
        /// </summary>
        private byte[] Str(string s) { return m_bUnicode ? Encoding.Unicode.GetBytes(s) : Encoding.ASCII.GetBytes(s); }
        private static byte[] I32(int v) { return BitConverter.GetBytes(v); }
        /// <summary>
        /// FILETIME value: ToFileTimeUtc converts only Local dates, so Unspecified ones are written
        /// as if they were UTC, and dates before 1601 throw.
        /// </summary>
        private static byte[] Time(DateTime d) { return BitConverter.GetBytes(d.ToFileTimeUtc()); }

        #region blocks, heaps, BTH, PC, TC
        /// <summary>
        /// Reserves the next block ID and queues the bytes; nothing is written until WriteFile.
        /// Example: a fresh writer returns 4 for a data block, then 10 (8 plus the internal flag 2)
        /// for an internal one.
        /// </summary>
        private long AddBlock(byte[] data, bool isInternal)
        {
            long bid = m_lNextBid | (isInternal ? 2L : 0L);
            m_lNextBid += 4;
            m_lstBlocks.Add(new KeyValuePair<long, byte[]>(bid, data));
            return bid;
        }

        /// <summary>Heap-on-node in one block: items are numbered from 1 in the order added.</summary>
        private class Heap
        {
            /// <summary>
            /// Client signature stored at byte 3 of the heap header: 0xBC for a property context,
            /// 0x7C for a table context.
            /// </summary>
            public byte Sig;
            /// <summary>
            /// Heap ID of the client's root structure, stored at byte 4 of the header.
            /// </summary>
            public uint UserRoot;
            public List<byte[]> Items = new List<byte[]>();
            /// <summary>
            /// Returns the item's heap ID, which is its 1-based index shifted left 5 with block
            /// index 0; the first item is 0x20 and the third 0x60.
            /// </summary>
            public uint Add(byte[] item) { Items.Add(item); return (uint)(Items.Count << 5); }
            /// <summary>
            /// Lays out a 12-byte header placeholder, the items back to back, padding to an even
            /// offset, then the page map (item count, a zero free count and the offsets). It then
            /// fills the header with the map offset, the 0xEC signature, Sig and UserRoot.
            /// Everything sits in one block, and nothing checks that the items fit.
            /// </summary>
            public byte[] Build()
            {
                MemoryStream ms = new MemoryStream();
                ms.Write(new byte[12], 0, 12);
                List<int> offsets = new List<int>();
                foreach (byte[] item in Items) { offsets.Add((int)ms.Length); ms.Write(item, 0, item.Length); }
                // One more offset than there are items marks the end of the last item, so each
                // item's size is the next offset minus its own.
                offsets.Add((int)ms.Length);
                // The page map must start at an even offset.
                if (ms.Length % 2 != 0) ms.WriteByte(0);
                int map = (int)ms.Length;
                BinaryWriter bw = new BinaryWriter(ms);
                bw.Write((ushort)Items.Count); bw.Write((ushort)0);
                foreach (int o in offsets) bw.Write((ushort)o);
                byte[] data = ms.ToArray();
                BitConverter.GetBytes((ushort)map).CopyTo(data, 0);
                data[2] = 0xEC; data[3] = Sig;
                BitConverter.GetBytes(UserRoot).CopyTo(data, 4);
                return data;
            }
        }

        /// <summary>
        /// Builds a B-tree-on-heap with all records in one leaf item and no index levels (byte 3 is
        /// 0), and returns the heap ID of its header. Records are written in the order given, so
        /// callers sort them by key first. Each key needs at least cbKey bytes and each value at
        /// least cbEnt. With no records the root is 0 and only the header is added.
        /// </summary>
        private static uint AddBTH(Heap heap, int cbKey, int cbEnt, List<KeyValuePair<byte[], byte[]>> records)
        {
            uint root = 0;
            if (records.Count > 0)
            {
                MemoryStream ms = new MemoryStream();
                foreach (KeyValuePair<byte[], byte[]> r in records) { ms.Write(r.Key, 0, cbKey); ms.Write(r.Value, 0, cbEnt); }
                root = heap.Add(ms.ToArray());
            }
            byte[] hdr = new byte[8];
            hdr[0] = 0xB5; hdr[1] = (byte)cbKey; hdr[2] = (byte)cbEnt; hdr[3] = 0;
            BitConverter.GetBytes(root).CopyTo(hdr, 4);
            return heap.Add(hdr);
        }

        /// <summary>
        /// Types stored in four bytes or fewer, including the 2-byte and boolean types, which a
        /// property context keeps inline.
        /// </summary>
        private static bool Fixed4(ushort type) { return type == 0x0002 || type == 0x0003 || type == 0x000B || type == 0x0004 || type == 0x000A; }
        /// <summary>
        /// Eight-byte types; a table context gives them 8-byte cells, while a property context
        /// sends them to the heap like variable-size values.
        /// </summary>
        private static bool Fixed8(ushort type) { return type == 0x0005 || type == 0x0006 || type == 0x0007 || type == 0x0014 || type == 0x0040; }

        /// <summary>Data of a node: one block, or data blocks under an XBLOCK when it is larger.</summary>
        private long AddDataTree(byte[] data)
        {
            // Block payload limit is 8192 minus the trailer: 8176 bytes in Unicode and 8180 in
            // ANSI.
            int max = 8192 - (m_bUnicode ? 16 : 12);
            if (data.Length <= max)
                return AddBlock(data, false);
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Example: 20000 bytes in Unicode need (20000 + 8175) / 8176 = 3 data blocks, of 8176,
            // 8176 and 1648 bytes.
            int count = (data.Length + max - 1) / max;
            // XBLOCK header: type 0x01, level 1, the entry count and the total data size, followed
            // by the data block IDs in order.
            bw.Write((byte)0x01); bw.Write((byte)1); bw.Write((ushort)count); bw.Write((uint)data.Length);
            for (int i = 0; i < count; i++)
                WriteId(bw, AddBlock(data.Skip(i * max).Take(max).ToArray(), false));
            // The data blocks are created first, so they get lower IDs than the XBLOCK that lists
            // them.
            return AddBlock(ms.ToArray(), true);
        }

        /// <summary>Property context; values over 3580 bytes go to subnodes of their own when subnodes are given.</summary>
        private byte[] BuildPC(List<PstProp> props, List<long[]> subnodes = null)
        {
            Heap heap = new Heap { Sig = 0xBC };
            List<KeyValuePair<byte[], byte[]>> records = new List<KeyValuePair<byte[], byte[]>>();
            // Each record is a 2-byte property ID key and a 6-byte entry: the type, then either
            // the inline value, a subnode ID or a heap ID.
            foreach (PstProp p in props.OrderBy(x => x.Id))
            {
                byte[] entry = new byte[6];
                BitConverter.GetBytes(p.Type).CopyTo(entry, 0);
                if (Fixed4(p.Type))
                    Array.Copy(p.Value, 0, entry, 2, Math.Min(4, p.Value.Length));
                else if (subnodes != null && p.Value.Length > 3580)
                {
                    // Subnode IDs take type 0x1F in the low 5 bits and an index of 0x100 plus the
                    // entries already listed. Example: with only the recipient table listed, the
                    // first large value gets 0x1F + 0x20 * 0x101 = 0x203F.
                    long nid = 0x1F + 0x20 * (subnodes.Count + 0x100);
                    // The new subnode has no subnodes of its own; its data may span an XBLOCK.
                    subnodes.Add(new long[] { nid, AddDataTree(p.Value), 0 });
                    BitConverter.GetBytes((uint)nid).CopyTo(entry, 2);
                }
                else
                    BitConverter.GetBytes(heap.Add(p.Value)).CopyTo(entry, 2);
                records.Add(new KeyValuePair<byte[], byte[]>(BitConverter.GetBytes(p.Id), entry));
            }
            // The value items are added to the heap before the BTH, and the BTH header becomes the
            // heap's root.
            heap.UserRoot = AddBTH(heap, 2, 6, records);
            return heap.Build();
        }

        /// <summary>Table context: rows keyed by row ID; every row gets LtpRowId and LtpRowVer.</summary>
        private byte[] BuildTC(List<uint> tags, List<KeyValuePair<uint, Dictionary<uint, byte[]>>> rows)
        {
            Heap heap = new Heap { Sig = 0x7C };
            // LtpRowId and LtpRowVer are always the first two columns, ahead of the caller's tags.
            List<uint> all = new List<uint> { 0x67F20003, 0x67F30003 };
            all.AddRange(tags);
            // layout: 8/4-byte cells first (row ID and version at 0 and 4), then 2-byte, then 1-byte, then the CEB
            Dictionary<uint, int> offset = new Dictionary<uint, int>(), size = new Dictionary<uint, int>();
            int pos = 0;
            foreach (int want in new[] { 8, 4, 2, 1 })
                foreach (uint tag in all)
                {
                    ushort type = (ushort)tag;
                    // Cell size by type: eight-byte types take 8, 0x0002 takes 2, boolean takes 1,
                    // and every other type takes 4, which for strings and binary holds a heap ID.
                    int cb = Fixed8(type) ? 8 : (type == 0x0002 ? 2 : (type == 0x000B ? 1 : 4));
                    if (cb != want || offset.ContainsKey(tag)) continue;
                    // The row ID must sit at offset 0; because 8-byte columns are placed first,
                    // passing any eight-byte tag makes this throw.
                    if (tag == 0x67F20003 && pos != 0) throw new InvalidOperationException();
                    offset[tag] = pos; size[tag] = cb; pos += cb;
                }
            // These are the end offsets of the 8/4-byte, 2-byte and 1-byte groups, then the row
            // size, which adds one cell-existence bit per column. Example: the hierarchy table
            // (row ID, version, one string) gives 12, 12, 12 and a row of 12 + (3 + 7) / 8 = 13
            // bytes.
            int end4 = all.Where(t => size[t] >= 4).Sum(t => size[t]);
            int end2 = end4 + all.Where(t => size[t] == 2).Sum(t => size[t]);
            int end1 = end2 + all.Where(t => size[t] == 1).Sum(t => size[t]);
            int rowSize = end1 + (all.Count + 7) / 8;

            MemoryStream matrix = new MemoryStream();
            List<KeyValuePair<byte[], byte[]>> index = new List<KeyValuePair<byte[], byte[]>>();
            int rowIndex = 0;
            foreach (KeyValuePair<uint, Dictionary<uint, byte[]>> row in rows.OrderBy(r => r.Key))
            {
                byte[] r = new byte[rowSize];
                // The caller's dictionary is copied. Row ID and version are then set from the key
                // and 1, overriding any values the caller gave for those tags.
                Dictionary<uint, byte[]> cells = new Dictionary<uint, byte[]>(row.Value);
                cells[0x67F20003] = I32((int)row.Key);
                cells[0x67F30003] = I32(1);
                for (int i = 0; i < all.Count; i++)
                {
                    byte[] v;
                    if (!cells.TryGetValue(all[i], out v)) continue;
                    ushort type = (ushort)all[i];
                    // Fixed values are copied as given, so an 8-byte column needs 8 value bytes;
                    // other values go to the heap and the cell holds their heap ID.
                    byte[] cell = (Fixed4(type) || Fixed8(type)) ? v : BitConverter.GetBytes(heap.Add(v));
                    Array.Copy(cell, 0, r, offset[all[i]], size[all[i]]);
                    // Cell-existence bits run from the high bit, so column 2 sets 0x20 in the
                    // first byte; columns absent from a row keep a zero cell and a clear bit.
                    r[end1 + i / 8] |= (byte)(1 << (7 - i % 8));
                }
                matrix.Write(r, 0, r.Length);
                // Row index entry: the row ID mapped to its position in the matrix, 4 bytes in
                // Unicode and 2 in ANSI.
                index.Add(new KeyValuePair<byte[], byte[]>(I32((int)row.Key), m_bUnicode ? I32(rowIndex) : BitConverter.GetBytes((ushort)rowIndex)));
                rowIndex++;
            }
            uint hidIndex = AddBTH(heap, 4, m_bUnicode ? 4 : 2, index);
            // All rows share one heap item; with no rows the row matrix reference is 0.
            uint hnidRows = rows.Count > 0 ? heap.Add(matrix.ToArray()) : 0;
            MemoryStream info = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(info);
            // Table info holds the signature, column count, the four group ends, the row index and
            // row matrix references and a zero field. Then, per column, come its tag, offset, size
            // and bit index.
            bw.Write((byte)0x7C); bw.Write((byte)all.Count);
            bw.Write((ushort)end4); bw.Write((ushort)end2); bw.Write((ushort)end1); bw.Write((ushort)rowSize);
            bw.Write(hidIndex); bw.Write(hnidRows); bw.Write((uint)0);
            for (int i = 0; i < all.Count; i++)
            {
                bw.Write(all[i]); bw.Write((ushort)offset[all[i]]); bw.Write((byte)size[all[i]]); bw.Write((byte)i);
            }
            heap.UserRoot = heap.Add(info.ToArray());
            return heap.Build();
        }

        /// <summary>
        /// Builds an internal subnode block at level 0: type 0x02, the count and 4 padding bytes in
        /// Unicode. Then come each entry's three values written as IDs, sorted by subnode ID.
        /// </summary>
        private long AddSubnodes(List<long[]> entries) // nid, bidData, bidSub
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((byte)0x02); bw.Write((byte)0); bw.Write((ushort)entries.Count);
            if (m_bUnicode) bw.Write((uint)0);
            foreach (long[] e in entries.OrderBy(e => e[0]))
                foreach (long v in e) WriteId(bw, v);
            return AddBlock(ms.ToArray(), true);
        }

        /// <summary>
        /// IDs are 8 bytes in Unicode and are truncated to 4 in ANSI.
        /// </summary>
        private void WriteId(BinaryWriter bw, long v) { if (m_bUnicode) bw.Write(v); else bw.Write((uint)v); }

        /// <summary>
        /// Node data goes into a single block through AddBlock, not AddDataTree, so every node's
        /// data must fit within one block.
        /// </summary>
        private void AddNode(long nid, byte[] data, long bidSub, long parent)
        {
            m_lstNodes.Add(new long[] { nid, AddBlock(data, false), bidSub, parent });
        }
        #endregion

        #region messaging layer
        /// <summary>
        /// The low 5 bits of a node ID give its type, 0x02 for folders and 0x04 for messages;
        /// adding 0x20 moves to the next index with the same type.
        /// </summary>
        private const long NID_ROOT = 0x122, NID_IPM = 0x8022;
        public const long FirstFolderNid = 0x8082, FirstMessageNid = 0x200004;

        public byte[] Build()
        {
            // Message store node 0x21 holds only the store's display name.
            AddNode(0x21, BuildPC(new List<PstProp> { new PstProp(0x3001, StrType, Str(StoreName)) }), 0, 0);
            // The root folder is its own parent and lists only the IPM subtree.
            AddFolder(NID_ROOT, NID_ROOT, "", new List<KeyValuePair<long, string>> { new KeyValuePair<long, string>(NID_IPM, "Top of Personal Folders") }, new List<long>());
            List<KeyValuePair<long, string>> subFolders = new List<KeyValuePair<long, string>>();
            long folderNid = FirstFolderNid, messageNid = FirstMessageNid;
            // This first pass only assigns folder IDs for the IPM hierarchy table; the second pass
            // restarts from FirstFolderNid so the folder nodes get the same IDs.
            foreach (KeyValuePair<string, List<PstTestMail>> f in Folders) { subFolders.Add(new KeyValuePair<long, string>(folderNid, f.Key)); folderNid += 0x20; }
            AddFolder(NID_IPM, NID_ROOT, "Top of Personal Folders", subFolders, new List<long>());
            folderNid = FirstFolderNid;
            foreach (KeyValuePair<string, List<PstTestMail>> f in Folders)
            {
                List<long> mails = new List<long>();
                // Message IDs keep counting across folders, so the first mail of the second folder
                // follows the last mail of the first.
                foreach (PstTestMail m in f.Value) { AddMail(messageNid, folderNid, m); mails.Add(messageNid); messageNid += 0x20; }
                AddFolder(folderNid, NID_IPM, f.Key, new List<KeyValuePair<long, string>>(), mails, f.Value);
                folderNid += 0x20;
            }
            // The block and node lists are never cleared, so a second Build call would add every
            // node again.
            return WriteFile();
        }

        private void AddFolder(long nid, long parent, string name, List<KeyValuePair<long, string>> children, List<long> mails, List<PstTestMail> mailData = null)
        {
            // Folder properties: display name, content count, unread count 0, a has-subfolders
            // flag set when children exist, and container class IPF.Note.
            AddNode(nid, BuildPC(new List<PstProp> {
                new PstProp(0x3001, StrType, Str(name)), new PstProp(0x3602, 0x0003, I32(mails.Count)),
                new PstProp(0x3603, 0x0003, I32(0)), new PstProp(0x360A, 0x000B, new byte[] { (byte)(children.Count > 0 ? 1 : 0) }),
                new PstProp(0x3613, StrType, Str("IPF.Note")) }), 0, parent);
            // Hierarchy rows are keyed by child folder ID and hold that child's display name.
            List<KeyValuePair<uint, Dictionary<uint, byte[]>>> hier = children.Select(c => new KeyValuePair<uint, Dictionary<uint, byte[]>>((uint)c.Key,
                new Dictionary<uint, byte[]> { { (uint)(0x3001 << 16) | StrType, Str(c.Value) } })).ToList();
            // The hierarchy table keeps the folder's index with type 0x0D and the contents table
            // uses type 0x0E, both with the folder as parent. Example: folder 0x8082 gives 0x808D
            // and 0x808E.
            AddNode((nid & ~0x1FL) | 0x0D, BuildTC(new List<uint> { (uint)(0x3001 << 16) | StrType }, hier), 0, nid);
            List<KeyValuePair<uint, Dictionary<uint, byte[]>>> contents = new List<KeyValuePair<uint, Dictionary<uint, byte[]>>>();
            // mailData is read only when mails is non-empty, so it may be null for the root and
            // IPM folders; otherwise it must match mails index by index.
            for (int i = 0; i < mails.Count; i++)
                contents.Add(new KeyValuePair<uint, Dictionary<uint, byte[]>>((uint)mails[i], new Dictionary<uint, byte[]> { { (uint)(0x0037 << 16) | StrType, Str(mailData[i].Subject) } }));
            AddNode((nid & ~0x1FL) | 0x0E, BuildTC(new List<uint> { (uint)(0x0037 << 16) | StrType }, contents), 0, nid);
        }

        private void AddMail(long nid, long folder, PstTestMail m)
        {
            // Message class, subject, delivery and submit times (both from Date), sender name,
            // address and address type, display-to, plain body, message flags 1 and importance 1.
            List<PstProp> props = new List<PstProp> {
                new PstProp(0x001A, StrType, Str(m.MessageClass)), new PstProp(0x0037, StrType, Str(m.Subject)),
                new PstProp(0x0E06, 0x0040, Time(m.Date)), new PstProp(0x0039, 0x0040, Time(m.Date)),
                new PstProp(0x0C1A, StrType, Str(m.SenderName)), new PstProp(0x0C1F, StrType, Str(m.SenderAddress)),
                new PstProp(0x0C1E, StrType, Str("SMTP")), new PstProp(0x0E04, StrType, Str(m.To)),
                new PstProp(0x1000, StrType, Str(m.Body)), new PstProp(0x0E07, 0x0003, I32(1)),
                new PstProp(0x0017, 0x0003, I32(1)) };
            // HTML body with internet code page 65001 beside it.
            if (m.Html != null) { props.Add(new PstProp(0x1013, 0x0102, m.Html)); props.Add(new PstProp(0x3FDE, 0x0003, I32(65001))); }
            if (m.Rtf != null) props.Add(new PstProp(0x1009, 0x0102, m.Rtf));
            List<long[]> subnodes = new List<long[]>();
            uint recipTags = 0;
            // Recipient columns: recipient type, display name, address type and e-mail address.
            List<uint> rtags = new List<uint> { 0x0C150003, (uint)(0x3001 << 16) | StrType, (uint)(0x3002 << 16) | StrType, (uint)(0x3003 << 16) | StrType };
            // One recipient of type 1, named To, whose address is To in lower case with
            // @example.com appended.
            List<KeyValuePair<uint, Dictionary<uint, byte[]>>> recips = new List<KeyValuePair<uint, Dictionary<uint, byte[]>>> {
                new KeyValuePair<uint, Dictionary<uint, byte[]>>(0, new Dictionary<uint, byte[]> { { 0x0C150003, I32(1) }, { rtags[1], Str(m.To) }, { rtags[2], Str("SMTP") }, { rtags[3], Str(m.To.ToLowerInvariant() + "@example.com") } }) };
            // The recipient table subnode 0x692 is listed first, so it counts toward the IDs of
            // any large property subnodes.
            subnodes.Add(new long[] { 0x692, AddBlock(BuildTC(rtags, recips), false), 0 });
            if (m.Attachments.Count > 0)
            {
                List<uint> atags = new List<uint> { 0x0E200003, (uint)(0x3704 << 16) | StrType };
                List<KeyValuePair<uint, Dictionary<uint, byte[]>>> arows = new List<KeyValuePair<uint, Dictionary<uint, byte[]>>>();
                // Attachment subnode IDs start at 0x8025 and step by 0x20; each ID is also the
                // attachment's row ID in the attachment table.
                long attachNid = 0x8025;
                for (int i = 0; i < m.Attachments.Count; i++, attachNid += 0x20)
                {
                    KeyValuePair<string, byte[]> a = m.Attachments[i];
                    arows.Add(new KeyValuePair<uint, Dictionary<uint, byte[]>>((uint)attachNid, new Dictionary<uint, byte[]> { { 0x0E200003, I32(a.Value.Length) }, { atags[1], Str(a.Key) } }));
                    // The attachment object is built without a subnode list, so its content stays
                    // in the heap and the whole object must fit in one block.
                    subnodes.Add(new long[] { attachNid, AddBlock(BuildPC(new List<PstProp> {
                        new PstProp(0x0E20, 0x0003, I32(a.Value.Length)), new PstProp(0x0E21, 0x0003, I32(i)),
                        new PstProp(0x3704, StrType, Str(a.Key)), new PstProp(0x3707, StrType, Str(a.Key)),
                        new PstProp(0x3705, 0x0003, I32(1)), new PstProp(0x3701, 0x0102, a.Value) }), false), 0 });
                }
                // Attachment table subnode 0x671 is added after the attachment objects.
                subnodes.Add(new long[] { 0x671, AddBlock(BuildTC(atags, arows), false), 0 });
            }
            // Built last, so large values get subnode IDs after the recipient and attachment
            // entries. Example: with two attachments, four entries are already listed and the
            // first large value gets 0x1F + 0x20 * 0x104 = 0x209F.
            byte[] pc = BuildPC(props, subnodes);
            AddNode(nid, pc, AddSubnodes(subnodes), folder);
        }
        #endregion

        #region file layout
        private byte[] WriteFile()
        {
            MemoryStream file = new MemoryStream();
            // The header is written over the start of a 4096-byte zero area once every offset is
            // known.
            int headerSize = m_bUnicode ? 564 : 512;
            file.Write(new byte[4096], 0, 4096);
            int trailer = m_bUnicode ? 16 : 12;
            List<long[]> bbt = new List<long[]>(); // bid, ib, cb
            foreach (KeyValuePair<long, byte[]> b in m_lstBlocks)
            {
                long ib = file.Length;
                // Each block is padded to a multiple of 64 bytes, trailer included. Example: 100
                // bytes in Unicode take (100 + 16 + 63) / 64 * 64 = 128 bytes, with the trailer at
                // 112.
                int total = (b.Value.Length + trailer + 63) / 64 * 64;
                byte[] raw = new byte[total];
                b.Value.CopyTo(raw, 0);
                int t = total - trailer;
                // Trailer layout: data size and signature, then CRC and ID in Unicode, or ID and
                // CRC in ANSI.
                BitConverter.GetBytes((ushort)b.Value.Length).CopyTo(raw, t);
                BitConverter.GetBytes(Sig(ib, b.Key)).CopyTo(raw, t + 2);
                uint crc = Crc(b.Value, 0, b.Value.Length);
                if (m_bUnicode) { BitConverter.GetBytes(crc).CopyTo(raw, t + 4); BitConverter.GetBytes(b.Key).CopyTo(raw, t + 8); }
                else { BitConverter.GetBytes((uint)b.Key).CopyTo(raw, t + 4); BitConverter.GetBytes(crc).CopyTo(raw, t + 8); }
                file.Write(raw, 0, raw.Length);
                // Block tree entry: ID, file offset and unpadded size.
                bbt.Add(new long[] { b.Key, ib, b.Value.Length });
            }
            while (file.Length % 512 != 0) file.WriteByte(0);
            // Node tree entries are sorted by node ID. Each holds the node, data block and subnode
            // block IDs, the parent as 4 bytes and, in Unicode, 4 padding bytes: 32 or 16 bytes in
            // all.
            long[] nbtRoot = WriteTree(file, 0x81, m_lstNodes.OrderBy(n => n[0]).ToList(), m_bUnicode ? 32 : 16, (bw, n) => { WriteId(bw, n[0]); WriteId(bw, n[1]); WriteId(bw, n[2]); bw.Write((uint)n[3]); if (m_bUnicode) bw.Write((uint)0); });
            // Block tree entries are sorted by block ID. Each holds ID, offset, size and a
            // reference count of 2, plus 4 padding bytes in Unicode: 24 or 12 bytes in all.
            long[] bbtRoot = WriteTree(file, 0x80, bbt.OrderBy(n => n[0]).ToList(), m_bUnicode ? 24 : 12, (bw, n) => { WriteId(bw, n[0]); WriteId(bw, n[1]); bw.Write((ushort)n[2]); bw.Write((ushort)2); if (m_bUnicode) bw.Write((uint)0); });

            byte[] data = file.ToArray();
            byte[] h = new byte[headerSize];
            // File magic, client magic, file version (23 for Unicode, 14 for ANSI), client version
            // 19 and the two platform bytes.
            Encoding.ASCII.GetBytes("!BDN").CopyTo(h, 0);
            BitConverter.GetBytes((ushort)0x4D53).CopyTo(h, 8);
            BitConverter.GetBytes((ushort)(m_bUnicode ? 23 : 14)).CopyTo(h, 10);
            BitConverter.GetBytes((ushort)19).CopyTo(h, 12);
            h[14] = 1; h[15] = 1;
            if (m_bUnicode)
            {
                // Unicode header fields: next page ID, file size, node and block tree roots (each
                // as ID and offset), sentinel 0x80 with encryption 0, and the next block ID.
                BitConverter.GetBytes(m_lNextPageBid).CopyTo(h, 32);
                BitConverter.GetBytes((long)data.Length).CopyTo(h, 184);
                BitConverter.GetBytes(nbtRoot[0]).CopyTo(h, 216); BitConverter.GetBytes(nbtRoot[1]).CopyTo(h, 224);
                BitConverter.GetBytes(bbtRoot[0]).CopyTo(h, 232); BitConverter.GetBytes(bbtRoot[1]).CopyTo(h, 240);
                h[512] = 0x80; h[513] = 0;
                BitConverter.GetBytes(m_lNextBid).CopyTo(h, 516);
                // The partial CRC over 471 bytes from offset 8 is stored at 4. The full CRC over
                // 516 bytes from 8 ends just before its own field at 524. Both are computed after
                // every other field is set.
                BitConverter.GetBytes(Crc(h, 8, 471)).CopyTo(h, 4);
                BitConverter.GetBytes(Crc(h, 8, 516)).CopyTo(h, 524);
            }
            else
            {
                // ANSI header: the same fields at their 4-byte-ID offsets, with only the partial
                // CRC.
                BitConverter.GetBytes((uint)m_lNextBid).CopyTo(h, 24); BitConverter.GetBytes((uint)m_lNextPageBid).CopyTo(h, 28);
                BitConverter.GetBytes((uint)data.Length).CopyTo(h, 168);
                BitConverter.GetBytes((uint)nbtRoot[0]).CopyTo(h, 184); BitConverter.GetBytes((uint)nbtRoot[1]).CopyTo(h, 188);
                BitConverter.GetBytes((uint)bbtRoot[0]).CopyTo(h, 192); BitConverter.GetBytes((uint)bbtRoot[1]).CopyTo(h, 196);
                h[460] = 0x80; h[461] = 0;
                BitConverter.GetBytes(Crc(h, 8, 471)).CopyTo(h, 4);
            }
            h.CopyTo(data, 0);
            return data;
        }

        /// <summary>Writes leaf pages, then index levels above them; returns the root's (bid, ib).</summary>
        private long[] WriteTree(MemoryStream file, byte ptype, List<long[]> entries, int cbEnt, Action<BinaryWriter, long[]> writeEntry)
        {
            // Space for entries before the page metadata: 488 bytes in Unicode, 496 in ANSI.
            int area = m_bUnicode ? 488 : 496;
            int level = 0;
            List<long[]> pages = new List<long[]>(); // key, bid, ib
            List<long[]> items = entries;
            while (true)
            {
                pages = new List<long[]>();
                // Entries per page: in Unicode, 488 / 32 = 15 node entries and 488 / 24 = 20 block
                // entries; in ANSI, 496 / 16 = 31 and 496 / 12 = 41.
                int per = area / cbEnt;
                // An empty list still yields one empty page, which becomes the root.
                for (int start = 0; start < Math.Max(1, items.Count); start += per)
                {
                    List<long[]> chunk = items.Skip(start).Take(per).ToList();
                    byte[] page = new byte[512];
                    MemoryStream ms = new MemoryStream(page);
                    BinaryWriter bw = new BinaryWriter(ms);
                    foreach (long[] e in chunk) writeEntry(bw, e);
                    int c = m_bUnicode ? 488 : 496;
                    // Page metadata: entry count, maximum entries, entry size and level, where 0
                    // means a leaf.
                    page[c] = (byte)chunk.Count; page[c + 1] = (byte)per; page[c + 2] = (byte)cbEnt; page[c + 3] = (byte)level;
                    // Pages are appended at the current end of the file. The file is 512-aligned
                    // before the first tree and each page is 512 bytes, so every page stays
                    // aligned.
                    long ib = file.Length, bid = m_lNextPageBid; m_lNextPageBid += 4;
                    int t = m_bUnicode ? 496 : 500;
                    page[t] = ptype; page[t + 1] = ptype;
                    BitConverter.GetBytes(Sig(ib, bid)).CopyTo(page, t + 2);
                    uint crc = Crc(page, 0, t);
                    if (m_bUnicode) { BitConverter.GetBytes(crc).CopyTo(page, t + 4); BitConverter.GetBytes(bid).CopyTo(page, t + 8); }
                    else { BitConverter.GetBytes((uint)bid).CopyTo(page, t + 4); BitConverter.GetBytes(crc).CopyTo(page, t + 8); }
                    file.Write(page, 0, 512);
                    // Each page is remembered by its first key (0 when empty), its ID and its
                    // offset, for use in the level above.
                    pages.Add(new long[] { chunk.Count > 0 ? chunk[0][0] : 0, bid, ib });
                }
                // A single page is the root; otherwise the pages become the entries of the level
                // above.
                if (pages.Count == 1)
                    return new long[] { pages[0][1], pages[0][2] };
                items = pages;
                // Index entries are key, page ID and page offset, each written as an ID: 24 bytes
                // in Unicode and 12 in ANSI. Each level has fewer entries than the one below, so
                // the loop ends.
                cbEnt = 3 * m_iId;
                writeEntry = (bw, n) => { WriteId(bw, n[0]); WriteId(bw, n[1]); WriteId(bw, n[2]); };
                level++;
            }
        }

        /// <summary>
        /// Folds the XOR of offset and ID into 16 bits: bits 16 to 31 XOR bits 0 to 15, and higher
        /// bits drop out. Example: offset 0x1000 and ID 4 give 0x1004.
        /// </summary>
        internal static ushort Sig(long ib, long bid) { ulong v = (ulong)ib ^ (ulong)bid; return (ushort)((ushort)(v >> 16) ^ (ushort)v); }

        /// <summary>
        /// Reflected CRC-32 with polynomial 0xEDB88320, started at 0 and not inverted at the end;
        /// an empty range gives 0.
        /// </summary>
        internal static uint Crc(byte[] data, int off, int len)
        {
            uint crc = 0;
            for (int i = off; i < off + len; i++)
            {
                uint c = (crc ^ data[i]) & 0xFF;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                crc = c ^ (crc >> 8);
            }
            return crc;
        }

        /// <summary>Compressed RTF ([MS-OXRTFCP]) holding the text as literals only.</summary>
        internal static byte[] CompressRtfLiterals(string rtf)
        {
            // Non-ASCII characters become '?'.
            byte[] raw = Encoding.ASCII.GetBytes(rtf);
            MemoryStream body = new MemoryStream();
            // Every group of up to 8 bytes follows a control byte of 0, which marks all of them as
            // literals; three zero bytes follow the last group.
            for (int i = 0; i < raw.Length; i += 8)
            {
                body.WriteByte(0);
                body.Write(raw, i, Math.Min(8, raw.Length - i));
            }
            body.Write(new byte[3], 0, 3);
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Header fields: the compressed size counted from after this field (body plus 12), the
            // raw size, the compressed-type value and a CRC left at 0. Example: "abc" gives a
            // 7-byte body and a size field of 19.
            bw.Write((uint)(body.Length + 12)); bw.Write((uint)raw.Length); bw.Write(0x75465A4Cu); bw.Write(0u);
            bw.Write(body.ToArray());
            return ms.ToArray();
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Readers.Edb.Tests
{
    /// <summary>
    /// Writes a small database in the 2010 layout the reader parses: a file header and its shadow
    /// copy, then 32K pages (page n at file offset (n + 1) * 32768) with an 80-byte page header
    /// and the page tags (size, offset) at the end of the page body.
    /// </summary>
    internal class EdbTestWriter
    {
        internal const int PAGE = 32768, HEAD = 80, BODY = PAGE - HEAD;
        internal const int ROOT = 1, LEAF = 2, BRANCH = 4, NEW_RECORD_FORMAT = 0x800;
        internal const int COL_BIT = 1, COL_LONG = 4, COL_DOUBLE = 7, COL_DATETIME = 8, COL_BINARY = 9, COL_TEXT = 10, COL_LONGBINARY = 11, COL_LONGTEXT = 12, COL_LONGLONG = 15;

        private readonly SortedDictionary<int, byte[]> m_pages = new SortedDictionary<int, byte[]>();
        private readonly int m_iRevision;

        internal EdbTestWriter(int p_iRevision)
        {
            m_iRevision = p_iRevision;
        }

        /// <summary>A page of the tree of object p_iObjId (2: the catalog) holding the given records as tags 1..n.</summary>
        internal void Page(int p_iPage, int p_iFlags, IList<byte[]> p_lstRecords, int p_iPrev = 0, int p_iNext = 0, int p_iObjId = 2)
        {
            byte[] arrPage = new byte[PAGE];
            Put32(arrPage, 4, p_iPage);
            Put32(arrPage, 16, p_iPrev);
            Put32(arrPage, 20, p_iNext);
            Put32(arrPage, 24, p_iObjId);
            Put16(arrPage, 34, p_lstRecords.Count + 1);
            Put32(arrPage, 36, p_iFlags | NEW_RECORD_FORMAT);
            // Tag 0 holds the page's (empty) external header, so records start after it.
            Put16(arrPage, HEAD + BODY - 4, 4);
            int iOffset = 4;
            for (int i = 0; i < p_lstRecords.Count; i++)
            {
                Buffer.BlockCopy(p_lstRecords[i], 0, arrPage, HEAD + iOffset, p_lstRecords[i].Length);
                int iTag = HEAD + BODY - 4 * (i + 2);
                Put16(arrPage, iTag, p_lstRecords[i].Length);
                Put16(arrPage, iTag + 2, iOffset);
                iOffset += p_lstRecords[i].Length;
            }
            m_pages[p_iPage] = arrPage;
        }

        internal byte[] Bytes()
        {
            int iLast = 0;
            foreach (int iPage in m_pages.Keys)
                iLast = Math.Max(iLast, iPage);
            byte[] arrFile = new byte[(iLast + 2) * PAGE];
            for (int iCopy = 0; iCopy < 2; iCopy++)
            {
                int iBase = iCopy * PAGE;
                Put32(arrFile, iBase + 4, unchecked((int)0x89ABCDEF));
                Put32(arrFile, iBase + 232, m_iRevision);
                Put32(arrFile, iBase + 236, PAGE);
            }
            foreach (KeyValuePair<int, byte[]> objPage in m_pages)
                Buffer.BlockCopy(objPage.Value, 0, arrFile, (objPage.Key + 1) * PAGE, PAGE);
            return arrFile;
        }

        internal void Save(string p_strPath)
        {
            File.WriteAllBytes(p_strPath, Bytes());
        }

        /// <summary>A leaf record: key size, key, then the column data.</summary>
        internal static byte[] Leaf(byte[] p_arrKey, byte[] p_arrData)
        {
            return Concat(U16(p_arrKey.Length), p_arrKey, p_arrData);
        }

        /// <summary>A branch record: key size, key, child page number.</summary>
        internal static byte[] Branch(byte[] p_arrKey, int p_iChild)
        {
            return Concat(U16(p_arrKey.Length), p_arrKey, BitConverter.GetBytes(p_iChild));
        }

        /// <summary>
        /// Column data: last fixed id, last variable id, offset of the variable-offset array, the
        /// fixed values, the variable offsets and values, then the tagged columns (id, offset,
        /// each value led by its flag byte).
        /// </summary>
        internal static byte[] Data(int p_iLastFixed, byte[] p_arrFixed, IList<byte[]> p_lstVar, IList<KeyValuePair<int, byte[]>> p_lstTagged = null)
        {
            MemoryStream objData = new MemoryStream();
            objData.WriteByte((byte)p_iLastFixed);
            objData.WriteByte((byte)(127 + p_lstVar.Count));
            Write(objData, U16(4 + p_arrFixed.Length));
            Write(objData, p_arrFixed);
            int iEnd = 0;
            foreach (byte[] arrVar in p_lstVar)
                Write(objData, U16(iEnd += arrVar.Length));
            foreach (byte[] arrVar in p_lstVar)
                Write(objData, arrVar);
            if (p_lstTagged != null && p_lstTagged.Count > 0)
            {
                int iOffset = 4 * p_lstTagged.Count;
                foreach (KeyValuePair<int, byte[]> objTag in p_lstTagged)
                {
                    Write(objData, U16(objTag.Key));
                    Write(objData, U16(iOffset));
                    iOffset += objTag.Value.Length;
                }
                foreach (KeyValuePair<int, byte[]> objTag in p_lstTagged)
                    Write(objData, objTag.Value);
            }
            return objData.ToArray();
        }

        /// <summary>A catalog row (MSysObjects): object id, type, id, type-or-root page, length, flags, code page; name.</summary>
        internal static byte[] CatalogRow(int p_iKey, int p_iObjId, short p_sType, int p_iId, int p_iTypeOrRoot, int p_iLength, string p_strName)
        {
            byte[] arrFixed = Concat(BitConverter.GetBytes(p_iObjId), BitConverter.GetBytes(p_sType), BitConverter.GetBytes(p_iId),
                BitConverter.GetBytes(p_iTypeOrRoot), BitConverter.GetBytes(p_iLength), new byte[4], BitConverter.GetBytes(1200));
            return Leaf(BitConverter.GetBytes(p_iKey), Data(7, arrFixed, new[] { Encoding.ASCII.GetBytes(p_strName) }));
        }

        internal static byte[] Tagged(byte p_bFlag, byte[] p_arrValue)
        {
            return Concat(new[] { p_bFlag }, p_arrValue);
        }

        internal static byte[] U16(int p_iValue)
        {
            return BitConverter.GetBytes((ushort)p_iValue);
        }

        internal static byte[] Concat(params byte[][] p_arrParts)
        {
            MemoryStream objStream = new MemoryStream();
            foreach (byte[] arrPart in p_arrParts)
                Write(objStream, arrPart);
            return objStream.ToArray();
        }

        private static void Write(Stream p_objStream, byte[] p_arrBytes)
        {
            p_objStream.Write(p_arrBytes, 0, p_arrBytes.Length);
        }

        private static void Put16(byte[] p_arr, int p_iAt, int p_iValue)
        {
            Buffer.BlockCopy(BitConverter.GetBytes((ushort)p_iValue), 0, p_arr, p_iAt, 2);
        }

        private static void Put32(byte[] p_arr, int p_iAt, int p_iValue)
        {
            Buffer.BlockCopy(BitConverter.GetBytes(p_iValue), 0, p_arr, p_iAt, 4);
        }
    }
}

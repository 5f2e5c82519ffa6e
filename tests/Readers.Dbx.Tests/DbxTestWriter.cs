using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Readers.Dbx.Tests
{
    /// <summary>
    /// Writes a small Outlook Express message folder (.dbx): the 0x24BC-byte file header, the folder
    /// info, one index tree node pointing at one message info record per message (index 0x04 = first
    /// data block, 0x08 = subject), then each message's text in 0x200-byte data blocks, each with its
    /// 16-byte header (own offset, 0x200, bytes used, offset of the next block or 0).
    /// </summary>
    internal class DbxTestWriter
    {
        internal const uint MAGIC = 0xFE12ADCF, MESSAGES = 0x6F74FDC5, FOLDERS = 0x6F74FDC6;
        private const int HEADER_SIZE = 0x24BC, FILE_INFO_LENGTH = 0x618, TREE_NODE_SIZE = 0x27C;
        private const int BLOCK_BODY = 0x200, BLOCK_SIZE = 0x210;
        // Message data lives past the first segments; the reader takes no block below 0xEB74.
        private const int DATA_START = 0x10000;

        internal readonly List<string> Messages = new List<string>();
        /// <summary>Lay the blocks of all messages out in turns (A1 B1 A2 B2 …) instead of one message after the other.</summary>
        internal bool Interleave;
        internal uint Kind = MESSAGES;
        /// <summary>Where the first message block goes.</summary>
        internal int DataStart = DATA_START;
        /// <summary>Where each message's blocks were put, in chain order.</summary>
        internal readonly List<List<int>> BlockOffsets = new List<List<int>>();

        internal byte[] Build(string p_strFolderName)
        {
            List<byte[]> lstTexts = Messages.ConvertAll(m => Encoding.UTF8.GetBytes(m.Replace("\r\n", "\n").Replace("\n", "\r\n")));
            // Place the blocks.
            BlockOffsets.Clear();
            int iNext = DataStart, iMost = 0;
            foreach (byte[] arrText in lstTexts)
            {
                BlockOffsets.Add(new List<int>());
                iMost = Math.Max(iMost, (arrText.Length + BLOCK_BODY - 1) / BLOCK_BODY);
            }
            for (int iRound = 0; iRound < (Interleave ? iMost : 1); iRound++)
            {
                for (int m = 0; m < lstTexts.Count; m++)
                {
                    int iBlocks = (lstTexts[m].Length + BLOCK_BODY - 1) / BLOCK_BODY;
                    for (int b = Interleave ? iRound : 0; b < (Interleave ? Math.Min(iRound + 1, iBlocks) : iBlocks); b++, iNext += BLOCK_SIZE)
                    {
                        BlockOffsets[m].Add(iNext);
                    }
                }
            }
            byte[] arrFile = new byte[iNext];

            // File header and folder info.
            Put(arrFile, 0x00, MAGIC);
            Put(arrFile, 0x04, Kind);
            Put(arrFile, 0x08, 0x11D1E366);
            Put(arrFile, 0x0C, 0xC0004E9A);
            Put(arrFile, 0x07 * 4, FILE_INFO_LENGTH);
            Put(arrFile, 0x31 * 4, (uint)lstTexts.Count);
            byte[] arrName = Encoding.ASCII.GetBytes(p_strFolderName);
            Array.Copy(arrName, 0, arrFile, HEADER_SIZE + 0x105, arrName.Length);

            // Index tree: one node; its entries point at the message info records that follow it.
            int iNode = HEADER_SIZE + FILE_INFO_LENGTH;
            int iInfo = iNode + TREE_NODE_SIZE;
            if (lstTexts.Count > 0)
            {
                Put(arrFile, 0x39 * 4, (uint)iNode);
                Put(arrFile, iNode, (uint)iNode);
                Put(arrFile, iNode + 0x10, (uint)lstTexts.Count << 8);
            }
            for (int m = 0; m < lstTexts.Count; m++)
            {
                Put(arrFile, iNode + 0x18 + m * 12, (uint)iInfo);
                byte[] arrSubject = Encoding.UTF8.GetBytes(Subject(Messages[m]) + "\0");
                int iBody = 4 * 4 + arrSubject.Length;
                Put(arrFile, iInfo, (uint)iInfo);
                Put(arrFile, iInfo + 4, (uint)iBody);
                Put(arrFile, iInfo + 8, (uint)(iBody + 12) | (4u << 16) | (1u << 24));
                Put(arrFile, iInfo + 12, 0x80u | ((uint)(m + 1) << 8));            // 0x00 message index
                Put(arrFile, iInfo + 16, 0x81u);                                   // 0x01 flags
                Put(arrFile, iInfo + 20, 0x84u | ((uint)BlockOffsets[m][0] << 8));  // 0x04 message address
                Put(arrFile, iInfo + 24, 0x08u);                                   // 0x08 subject, at data offset 0
                Array.Copy(arrSubject, 0, arrFile, iInfo + 28, arrSubject.Length);
                iInfo += 12 + iBody;
            }

            // Message data blocks, chained.
            for (int m = 0; m < lstTexts.Count; m++)
            {
                for (int b = 0; b < BlockOffsets[m].Count; b++)
                {
                    int iAt = BlockOffsets[m][b];
                    int iUsed = Math.Min(BLOCK_BODY, lstTexts[m].Length - b * BLOCK_BODY);
                    Put(arrFile, iAt, (uint)iAt);
                    Put(arrFile, iAt + 4, BLOCK_BODY);
                    Put(arrFile, iAt + 8, (uint)iUsed);
                    Put(arrFile, iAt + 12, b + 1 < BlockOffsets[m].Count ? (uint)BlockOffsets[m][b + 1] : 0u);
                    Array.Copy(lstTexts[m], b * BLOCK_BODY, arrFile, iAt + 16, iUsed);
                }
            }
            return arrFile;
        }

        internal string Write(string p_strPath)
        {
            File.WriteAllBytes(p_strPath, Build(Path.GetFileNameWithoutExtension(p_strPath)));
            return p_strPath;
        }

        private static string Subject(string p_strMessage)
        {
            foreach (string strLine in p_strMessage.Split('\n'))
            {
                if (strLine.StartsWith("Subject: ", StringComparison.OrdinalIgnoreCase))
                {
                    return strLine.Substring(9).Trim();
                }
            }
            return string.Empty;
        }

        private static void Put(byte[] p_arrFile, int p_iAt, uint p_uiValue)
        {
            BitConverter.GetBytes(p_uiValue).CopyTo(p_arrFile, p_iAt);
        }
    }
}

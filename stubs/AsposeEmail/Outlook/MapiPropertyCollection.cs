// Stand-in for Aspose.Email.Outlook.MapiPropertyCollection: the MAPI properties of one MSG storage, read with OpenMcdf.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using OpenMcdf;

namespace Aspose.Email.Outlook
{
    public class MapiPropertyCollection
    {
        private const string PROPERTIES_STREAM = "__properties_version1.0";
        private const string SUBSTG_PREFIX = "__substg1.0_";

        private readonly Storage m_objStorage;
        private Encoding m_objString8Encoding;
        // Tag -> the 8 value bytes of its entry in the property stream (fixed-size types keep the value there).
        private readonly Dictionary<long, byte[]> m_dicFixed = new Dictionary<long, byte[]>();
        private readonly HashSet<long> m_setTags = new HashSet<long>();

        /// <param name="p_objStorage">The message, attachment or recipient storage.</param>
        /// <param name="p_iHeaderSize">Bytes before the first entry of its property stream: 32 for a message file,
        /// 24 for an embedded message, 8 for an attachment or recipient.</param>
        internal MapiPropertyCollection(Storage p_objStorage, int p_iHeaderSize, Encoding p_objString8Encoding)
        {
            m_objStorage = p_objStorage;
            m_objString8Encoding = p_objString8Encoding;
            foreach (EntryInfo objEntry in p_objStorage.EnumerateEntries())
            {
                if (objEntry.Type != EntryType.Stream)
                    continue;
                // Variable-size values (strings, binaries) have their own stream named after the tag;
                // multi-valued items ("...-00000001") belong to a tag already listed.
                if (objEntry.Name.StartsWith(SUBSTG_PREFIX, StringComparison.Ordinal) && objEntry.Name.Length == SUBSTG_PREFIX.Length + 8)
                {
                    long lTag;
                    if (long.TryParse(objEntry.Name.Substring(SUBSTG_PREFIX.Length), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out lTag))
                        m_setTags.Add(lTag);
                }
            }
            byte[] arrProps = ReadStream(PROPERTIES_STREAM);
            if (arrProps == null)
                return;
            for (int iPos = p_iHeaderSize; iPos + 16 <= arrProps.Length; iPos += 16)
            {
                long lTag = BitConverter.ToUInt32(arrProps, iPos);
                byte[] arrValue = new byte[8];
                Buffer.BlockCopy(arrProps, iPos + 8, arrValue, 0, 8);
                m_dicFixed[lTag] = arrValue;
                m_setTags.Add(lTag);
            }
        }

        /// <summary>True when the storage holds a property with exactly this tag (id and type).</summary>
        public bool Contains(long p_lTag)
        {
            return m_setTags.Contains(p_lTag);
        }

        /// <summary>The code page of 8-bit string values (the message's PR_MESSAGE_CODEPAGE).</summary>
        internal Encoding String8Encoding
        {
            get { return m_objString8Encoding; }
            set { m_objString8Encoding = value; }
        }

        internal string GetString(long p_lTag)
        {
            byte[] arrData = ReadStream(SUBSTG_PREFIX + p_lTag.ToString("X8", CultureInfo.InvariantCulture));
            if (arrData == null)
                return null;
            string strValue = (p_lTag & 0xFFFF) == 0x001F ? Encoding.Unicode.GetString(arrData) : m_objString8Encoding.GetString(arrData);
            return strValue.TrimEnd('\0');
        }

        /// <summary>A string property in its Unicode form, else its 8-bit form.</summary>
        internal string GetStringAnyType(int p_iPropertyId)
        {
            long lTag = (long)p_iPropertyId << 16;
            return Contains(lTag | 0x001F) ? GetString(lTag | 0x001F) : GetString(lTag | 0x001E);
        }

        internal byte[] GetBytes(long p_lTag)
        {
            return ReadStream(SUBSTG_PREFIX + p_lTag.ToString("X8", CultureInfo.InvariantCulture));
        }

        internal long? GetLong(long p_lTag)
        {
            byte[] arrValue;
            if (!m_dicFixed.TryGetValue(p_lTag, out arrValue))
                return null;
            switch (p_lTag & 0xFFFF)
            {
                case 0x0002:
                    return BitConverter.ToInt16(arrValue, 0);
                case 0x0003:
                    return BitConverter.ToInt32(arrValue, 0);
                case 0x000B:
                    return arrValue[0];
                default:
                    return BitConverter.ToInt64(arrValue, 0);
            }
        }

        private byte[] ReadStream(string p_strName)
        {
            CfbStream objStream;
            if (!m_objStorage.TryOpenStream(p_strName, out objStream))
                return null;
            using (objStream)
            using (MemoryStream objBuffer = new MemoryStream())
            {
                objStream.CopyTo(objBuffer);
                return objBuffer.ToArray();
            }
        }
    }
}

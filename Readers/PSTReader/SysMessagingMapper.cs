/*
 * Turns rows of System.Data tables into message item objects. Column names carry a property code
 * and, for attachments, a base type after a comma. SysMessagingMapper's helpers add recipient
 * entries and attachments to a GenericMessageItem. readAttachments builds each attachment with one
 * SysMessagingAttachmentMapper per row: the mapper's constructor fills a new Attachment through
 * its ref parameter, then readAttachments sets a missing size and the row ID. LzfuDecoderVersion2
 * expands compressed RTF, or copies uncompressed RTF, into a UTF-8 string, and PrinoVexDictEnum
 * walks an array of dictionaries as one sequence. Many failures are caught and dropped, so bad
 * input often yields a partly filled object rather than an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Collections;
using System.Text;
using log4net;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{

    /// <summary>
    /// Enumerates the entries of several dictionaries, in array order, as one sequence. Errors are
    /// logged at Debug level rather than rethrown, and callers see false instead.
    /// </summary>
    [Serializable]
    internal class PrinoVexDictEnum<TKey, TValue> : System.Collections.IEnumerator
    {


        /// <summary>
        /// Last pair found by a successful MoveNext. It is the default pair before the first call
        /// and keeps its old value once MoveNext returns false.
        /// </summary>
        internal System.Collections.Generic.KeyValuePair<TKey, TValue> m_CurrentElement;
        /// <summary>
        /// Enumerator of the dictionary at m_iCurrentdict. It stays null until MoveNext or Reset
        /// creates one.
        /// </summary>
        internal System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<TKey, TValue>> m_IEnum;
        /// <summary>
        /// The caller's array itself, not a copy. A null slot marks the end of the used part for
        /// Reset, Clear and Remove, and stops MoveNext from advancing.
        /// </summary>
        internal System.Collections.Generic.Dictionary<TKey, TValue>[] m_DictArrList;
        /// <summary>
        /// Index of the dictionary being walked. MoveNext only moves it forward, and Reset puts it
        /// back to 0.
        /// </summary>
        internal int m_iCurrentdict;
        private static ILog m_objLogFile = LogManager.GetLogger("PrinoVexDictEnum");

        /// <summary>
        /// No enumerator is created here, so dictionaries filled after construction but before the
        /// first MoveNext are still walked from their start.
        /// </summary>
        public PrinoVexDictEnum(System.Collections.Generic.Dictionary<TKey, TValue>[] p_dictArray)
        {
            m_DictArrList = p_dictArray;
            m_iCurrentdict = 0;
        }

        #region IEnumerator Members

        /// <summary>
        /// Returns the pair boxed as object, so callers must cast back to KeyValuePair&lt;TKey,
        /// TValue&gt;.
        /// </summary>
        public object Current
        {
            get
            {
                return this.m_CurrentElement;
            }
        }

        /// <summary>
        /// Moves across into following dictionaries until one yields an element, so an empty
        /// dictionary in the middle is skipped. Indexing past the last dictionary throws;
        /// that exception is logged and the call returns false, which ends enumeration.
        /// </summary>
        public bool MoveNext()
        {
            bool result = false;
            try
            {
                // With an empty array no enumerator is made; the call on the next line then
                // throws, and the catch returns false.
                if (m_IEnum == null && m_DictArrList.Length > 0)
                    m_IEnum = m_DictArrList[m_iCurrentdict].GetEnumerator();

                result = m_IEnum.MoveNext();
                // Example with dictionaries holding 2, 0 and 1 entries: after the first two pairs
                // the first enumerator fails, index 1 yields nothing, and index 2 yields its pair,
                // so the caller sees three pairs in total.
                while ((!result) && (null != m_DictArrList[m_iCurrentdict + 1]) && (m_DictArrList.Length - m_iCurrentdict > 1))
                {
                    m_IEnum = m_DictArrList[++m_iCurrentdict].GetEnumerator();
                    result = m_IEnum.MoveNext();
                }
                // Only a successful move updates Current, so after the end Current still holds the
                // final pair.
                if (result)
                    m_CurrentElement = m_IEnum.Current;
            }
            catch (Exception oEx)
            {
                m_objLogFile.Debug(oEx.Message);
                m_objLogFile.Debug(oEx.StackTrace);
            }
            return result;
        }

        /// <summary>
        /// Goes back to the first dictionary, index included, so a MoveNext after a Reset starts
        /// again from the first entry.
        /// </summary>
        public void Reset()
        {
            try
            {
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (null == m_DictArrList[i])
                        break;

                    if (0 < m_DictArrList[i].Count)
                    {
                        m_IEnum = m_DictArrList[i].GetEnumerator();
                        m_IEnum.Reset();
                    }
                }
                // Rewinding both the index and the enumerator to the first dictionary makes the
                // next MoveNext start at its first entry. If that dictionary is empty, MoveNext
                // moves on as usual.
                m_iCurrentdict = 0;
                if (m_DictArrList.Length > 0)
                    m_IEnum = m_DictArrList[0].GetEnumerator();
            }
            catch (Exception oEx)
            {
                m_objLogFile.Debug(oEx.Message);
                m_objLogFile.Debug(oEx.StackTrace);
            }
        }

        /// <summary>
        /// Empties each dictionary up to the first null slot. Because the array is shared, the
        /// caller's dictionaries are emptied too. The enumeration position is left untouched.
        /// </summary>
        public void Clear()
        {
            try
            {
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (null == m_DictArrList[i])
                        break;

                    m_DictArrList[i].Clear();
                }

            }
            catch (Exception oEx)
            {
                m_objLogFile.Debug(oEx.Message);
                m_objLogFile.Debug(oEx.StackTrace);
            }

        }
        /// <summary>
        /// Removes the key only from the first dictionary, in array order, that holds it, so the
        /// same key in a later dictionary stays. A null key makes Dictionary.Remove throw, which
        /// the catch reports as false.
        /// </summary>
        public bool Remove(TKey key)
        {
            bool result = false;
            try
            {
                for (int i = 0; i < m_DictArrList.Length; i++)
                {
                    if (m_DictArrList[i] == null)
                    {
                        break;
                    }
                    result = m_DictArrList[i].Remove(key);
                    if (result) break;
                }
            }
            catch (Exception oEx)
            {
                m_objLogFile.Debug(oEx.Message);
                m_objLogFile.Debug(oEx.StackTrace);
                return false;
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Bundles one item's data row with its attachment and recipient tables. The constructor sets
    /// only the row and the two tables; the typed item fields keep null until assigned elsewhere.
    /// </summary>
    [Serializable]
    internal class SysItemMapperParams
    {
        internal Mail m_objMail;
        internal TORTEZA.SysMessagingItems.ContactItem m_objContact;
        internal TORTEZA.SysMessagingItems.AppointmentItem m_objCalendar;
        internal TORTEZA.SysMessagingItems.TaskItem m_objTask;
        internal TORTEZA.SysMessagingItems.NoteItem m_objNote;
        internal TORTEZA.SysMessagingItems.JournalItem m_objJournal;
        internal TORTEZA.SysMessagingItems.DistListItem m_objDistList;
        internal DataRow m_objDataRow;
        internal System.Data.DataTable m_Attachments;
        internal System.Data.DataTable m_Recipients;

        /// <summary>
        /// Stores the three references as given, without copying the row or the tables.
        /// </summary>
        internal SysItemMapperParams(System.Data.DataRow p_objDataRow, System.Data.DataTable p_Attachments, System.Data.DataTable p_Recipients)
        {
            m_objMail = null;

            m_objDataRow = p_objDataRow;
            m_Attachments = p_Attachments;
            m_Recipients = p_Recipients;
        }

    }

    /// <summary>
    /// Holds helpers shared by derived mappers, which fill item objects from table rows and decode
    /// RTF bodies.
    /// </summary>
    [Serializable]
    public class SysMessagingMapper
    {


        /// <summary>
        /// Returns false, leaving the item as it is, when the item or the table is null or the
        /// table has no rows. Otherwise it replaces Recipients with a new list, adds one
        /// DistListEntry per row in row order, and returns true.
        /// </summary>
        protected bool readRecipients(TORTEZA.SysMessagingItems.GenericMessageItem p_objGenericMsgItem, System.Data.DataTable p_Recipients)
        {
            if (((p_objGenericMsgItem == null) || (p_Recipients == null)) || (p_Recipients.Rows.Count == 0))
            {
                return false;
            }
            try
            {
                p_objGenericMsgItem.Recipients = new ArrayList();
            }
            catch (Exception) { }
            foreach (DataRow recriptRow in p_Recipients.Rows)
            {
                DistListEntry entry = new DistListEntry();
                // Each field is set only when its column exists and is not DBNull, so a missing
                // column leaves that entry field as DistListEntry's constructor made it. Values
                // are cast straight to string, so these columns must hold strings.
                if (recriptRow.Table.Columns.Contains("3001") && recriptRow["3001"] != DBNull.Value)
                {
                    entry.Name = (string)recriptRow["3001"];
                }
                if (recriptRow.Table.Columns.Contains("5FFD") && recriptRow["5FFD"] != DBNull.Value)
                {
                    entry.flags = (string)recriptRow["5FFD"];
                }
                if (recriptRow.Table.Columns.Contains("3002") && recriptRow["3002"] != DBNull.Value)
                {
                    entry.Type = (string)recriptRow["3002"];
                }
                if (recriptRow.Table.Columns.Contains("3003") && recriptRow["3003"] != DBNull.Value)
                {
                    entry.EmailID = (string)recriptRow["3003"];
                }
                if (recriptRow.Table.Columns.Contains("FFF") && recriptRow["FFF"] != DBNull.Value)
                {
                    entry.EntryID = (string)recriptRow["FFF"];
                }
                p_objGenericMsgItem.Recipients.Add(entry);
            }
            return true;
        }

        /// <summary>
        /// Returns false only for a null or empty table. Otherwise it returns true even if no row
        /// produced an attachment. An exception while handling a row skips just that row.
        /// </summary>
        protected bool readAttachments(TORTEZA.SysMessagingItems.GenericMessageItem p_objGenericMsgItem, System.Data.DataTable p_Attachments)
        {
            if ((p_Attachments == null) || (p_Attachments.Rows.Count == 0))
            {
                return false;
            }
            foreach (DataRow attachRow in p_Attachments.Rows)
            {
                TORTEZA.SysMessagingItems.Attachment attachment = null;
                // The constructor assigns a new Attachment to the ref variable and fills it from
                // the row's columns, so attachment is set once this line returns.
                SysMessagingAttachmentMapper attachMapper = new SysMessagingAttachmentMapper(ref attachment, attachRow);
                try
                {
                    if (p_objGenericMsgItem.Attachments == null)
                    {
                        p_objGenericMsgItem.Attachments = new ArrayList();
                    }
                    // A row is kept only when its attachment has raw bytes or an embedded message.
                    // Rows with neither are dropped from the list.
                    if (((attachment != null) && (attachment.AsArray != null)) || (attachment.EmbeddedMessage != null))
                    {
                        // An embedded item whose row gave no size takes the Size of the item
                        // itself; for example, an embedded Mail with Size 2048 gives FileSize
                        // 2048. The match uses the lower-cased full type name, so an embedded type
                        // not listed keeps FileSize 0.
                        if ((attachment.FileSize == 0) && (attachment.EmbeddedMessage != null))
                        {
                            string sTypeOfObject = attachment.EmbeddedMessage.GetType().ToString().ToLower();
                                        switch (sTypeOfObject.ToLower())
                                        {
                                            case ("torteza.sysmessagingitems.contactitem"):
                                                {
                                                TORTEZA.SysMessagingItems.ContactItem msgItem = (TORTEZA.SysMessagingItems.ContactItem)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                            case ("torteza.sysmessagingitems.appointmentitem"):
                                                {
                                                TORTEZA.SysMessagingItems.AppointmentItem msgItem = (TORTEZA.SysMessagingItems.AppointmentItem)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                            case ("torteza.sysmessagingitems.noteitem"):
                                                {
                                                TORTEZA.SysMessagingItems.NoteItem msgItem = (TORTEZA.SysMessagingItems.NoteItem)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                            case ("torteza.sysmessagingitems.journalitem"):
                                                {
                                                TORTEZA.SysMessagingItems.JournalItem msgItem = (TORTEZA.SysMessagingItems.JournalItem)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                            case ("torteza.sysmessagingitems.taskitem"):
                                                {
                                                TORTEZA.SysMessagingItems.TaskItem msgItem = (TORTEZA.SysMessagingItems.TaskItem)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                            case ("torteza.sysmessagingitems.mail"):
                                                {
                                                Mail msgItem = (Mail)(attachment.EmbeddedMessage);
                                                attachment.FileSize = msgItem.Size;
                                                }
                                            break;
                                        }
                        }
                                    // The row's ID value becomes the attachment ID as text. A
                                    // table without an ID column makes the indexer throw here, and
                                    // the catch skips the whole row, which is then not added.
                                    AttachmentID id = new AttachmentID();
                        id.m_strAttachmentID = attachRow["ID"].ToString();
                        attachment.Attachment_ID = id;
                        p_objGenericMsgItem.Attachments.Add(attachment);
                    }
                }
                catch (Exception) { }
            }
            return true;
        }

        /// <summary>
        /// Strips leading control characters only; trailing ones stay. The remaining characters are
        /// shifted to the front of the char array, and a string of the shortened length is built.
        /// Example: two control characters followed by Hi give startPos 2; Hi is copied to
        /// positions 0 and 1, and the result is Hi. A string made only of control characters gives
        /// an empty string, and null comes back as null.
        /// </summary>
        internal string TrimString(string p_strToTrim)
        {
            int startPos = 0;
            char[] arrChr = null;
            try
            {
                if (p_strToTrim != null)
                {
                    arrChr = p_strToTrim.ToCharArray();

                    for (; startPos < arrChr.Length; startPos++)
                    {
                        if (!Char.IsControl(arrChr[startPos]))
                            break;
                    }
                    if (startPos < arrChr.Length)
                    {
                        Array.Copy(arrChr, startPos, arrChr, 0, (arrChr.Length - startPos));
                    }
                    return new System.String(arrChr, 0, (arrChr.Length - startPos));
                }
                else
                    return p_strToTrim;
            }
            catch (Exception)
            { }
            return p_strToTrim;
        }

        /// <summary>
        /// Splits a semicolon-separated list of display names and rebuilds it. A name that matches
        /// a recipient's trimmed Name, where that recipient's EmailID contains an @, becomes Name
        /// &lt;EmailID&gt;; — or just Name; when the name itself already holds an @. Unmatched
        /// names are written back trimmed with a semicolon, and the first matching recipient wins.
        /// Recipients must already be filled, for instance by readRecipients.
        /// </summary>
        protected string getEmailAddrFrmRecipientNames(TORTEZA.SysMessagingItems.GenericMessageItem p_objGeneric, string p_strToUpdate)
        {
            string toNames = p_strToUpdate;
            string[] arrTo = toNames.Split(new char[] { ';' });
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            for (int i = 0; i < arrTo.Length; i++)
            {
                string displayName = arrTo[i].Trim();
                bool displayNameAdded = false;

                for (int j = 0; j < p_objGeneric.Recipients.Count; j++)
                {
                    string name = ((DistListEntry)p_objGeneric.Recipients[j]).Name.Trim();
                    string emailId = ((DistListEntry)p_objGeneric.Recipients[j]).EmailID;

                    // The match is exact after trimming, case included, so a name differing only
                    // in case stays unmatched.
                    if (name == displayName && -1 != emailId.IndexOf("@"))
                    {
                        sb.Append(displayName);
                        if (-1 == displayName.IndexOf("@"))
                            sb.Append(" <" + ((DistListEntry)p_objGeneric.Recipients[j]).EmailID + ">;");
                        else
                            sb.Append(";");
                        displayNameAdded = true;
                        break;
                    }
                }
                if (!displayNameAdded)
                {
                    sb.Append(displayName + ";");
                }
            }
            // The rebuilt text is used only when it is longer than the input. Example: with no
            // matches, Ann; Bob rebuilds as Ann;Bob;, which has the same 8 characters, so the
            // input is returned unchanged; a match adds the bracketed address and makes it longer.
            if (sb.Length > p_strToUpdate.Length)
                p_strToUpdate = sb.ToString();

            return p_strToUpdate;
        }

        /// <summary>
        /// Decoder to convert Compressed RTf into UTF.
        /// </summary>
        /// <param name="p_InBufferArr"></param>
        /// <param name="p_StrValue"></param>
        protected bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
        {
            // Returns true with the text for either recognised header code. Any other code returns
            // false with p_StrValue left null. A buffer shorter than the 16-byte header makes
            // BinaryReader throw EndOfStreamException, which this method does not catch.
            p_StrValue = null;
            // These bytes preload the 4096-byte dictionary, and writing resumes right after them,
            // so back-references in the data can point into this text. Changing any character
            // changes the decoded output.
            const string PREBUF = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript " +
              "\\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\n\r\\par \\pard\\plain\\f0" +
              "\\fs20\\b\\i\\u\\tab\\tx";
            /*
             *  This function opens up set of bytes & converst the contents into string & sends
             *  back to the calling method.
             *  Compressed or UnCompressed RTF is handled here.
             */
            MemoryStream ms = new MemoryStream(p_InBufferArr);
            BinaryReader br = new BinaryReader(ms);
            // Read Header
            br.ReadInt32();
            // rawSize sets the output buffer size, within the cap below; the first and fourth
            // header fields are read only to move past them.
            UInt32 rawSize = br.ReadUInt32();
            UInt32 code = br.ReadUInt32();
            br.ReadUInt32();

            // The header code alone selects between expanding the data and copying it unchanged.
            if (code == 0x75465a4c)
            { //code is decompression algorithm

                // every flag byte with its eight 2-byte references yields at most 8 * 17 bytes,
                // so the output can never exceed eight times the input length
                long maxDecodedSize = (long)p_InBufferArr.Length * 8;
                // Example: a rawSize of 100000 from a 1000-byte buffer allocates only 8000 bytes,
                // so a false size in the header cannot force a large allocation.
                byte[] decomRTF = new byte[(int)Math.Min((long)rawSize, maxDecodedSize)];

                // we will fill destBuf while reading srcBuf
                int destCurIdx = 0;

                // dictionary
                byte[] ascii;
                byte[] dict = new byte[4096];
                try
                {
                    ascii = Encoding.UTF8.GetBytes(PREBUF);
                    // The copy length is PREBUF.Length, which equals its UTF-8 byte count because
                    // the text is plain ASCII. If the copy fails, the dictionary stays zeroed and
                    // decoding still proceeds.
                    Array.Copy(ascii, 0, dict, 0, PREBUF.Length);
                }
                catch (Exception) { }
                // The dictionary write position starts just past the preloaded text and wraps at
                // 4096.
                int dictTail = PREBUF.Length;

                // main decompression loop
                // loop on flag bytes
                int actDatPos = 16;
                // A new flag byte is read only while at least three input bytes remain and the
                // output is not full.
                while (actDatPos < (p_InBufferArr.Length - 2) && destCurIdx < decomRTF.Length)
                {
                    int flagsByte = (p_InBufferArr[actDatPos++] & 0xFF);

                    // for each bit in a flag byte starting by the least significant
                    for (int i = 0; i < 8 && destCurIdx < decomRTF.Length; i++)
                    {
                        // if the bit is a 1
                        // (note: this is not the same as != 0, due to the tinyness of the byte)
                        if ((flagsByte & 1) == 1)
                        {
                            // read the dictionary reference
                            int offset1 = p_InBufferArr[actDatPos++] & 0xFF;
                            int offset2 = p_InBufferArr[actDatPos++] & 0xFF;
                            // A 12-bit position reaches anywhere in the 4096-byte dictionary, and
                            // a 4-bit length gives 2 to 17 bytes. Example: bytes 0x12 and 0x34
                            // give dictPos 0x123 (291) and length 4 + 2 = 6.
                            int dictPos = (offset1 << 4) | (offset2 >> 4);
                            int length = (offset2 & 0xF) + 2;

                            // copy the dictionary entry and write out the bytes
                            try
                            {
                                // Bytes are copied one at a time and written back at dictTail as
                                // they go, so a reference can overlap the bytes it is producing
                                // and repeat a short run. Both positions wrap at 4096.
                                int step = dictPos;
                                for (int k = 0; k < length && destCurIdx < decomRTF.Length; k++)
                                {
                                    decomRTF[destCurIdx++] = dict[step];
                                    // update dictionary
                                    dict[dictTail] = dict[step];
                                    dictTail++;
                                    dictTail %= 4096;
                                    step++;
                                    step %= 4096;
                                }
                            }
                            catch (Exception) { }

                        }
                        else
                        {
                            // write out the byte litterally and add it to the dictionary
                            dict[dictTail] = p_InBufferArr[actDatPos];
                            dictTail++;
                            dictTail %= 4096;
                            decomRTF[destCurIdx++] = p_InBufferArr[actDatPos++];
                        }

                        // move to next flag bit
                        flagsByte = flagsByte >> 1;
                    }
                }
                // convert to uncompressed RTF
                p_StrValue = Encoding.UTF8.GetString(decomRTF);
                return true;
            }
            else if (code == 0x414c454d)
            {//code is MELA : compression not applied
                // Uncompressed content is everything after the 16-byte header; rawSize is not used
                // on this path.
                byte[] OutArr = new byte[p_InBufferArr.Length - 16];
                Array.Copy(p_InBufferArr, 16, OutArr, 0, p_InBufferArr.Length - 16);
                // convert result to a Unicode string
                p_StrValue = Encoding.UTF8.GetString(OutArr);
                return true;
            }

            return false;
        }

    }

    /// <summary>
    /// Builds one Attachment from one attachment row. The result is handed back through the
    /// constructor's ref parameter, and the mapper keeps no state of its own.
    /// </summary>
    [Serializable]
    public class SysMessagingAttachmentMapper
    {

        /// <summary>
        /// Column names have the form code,baseType. The code chooses the property, with both
        /// letter cases accepted where the code has letters, and baseType decides how the 3701
        /// value is read. Each column is handled on its own, so a bad value or a name without a
        /// comma skips only that column.
        /// </summary>
        internal SysMessagingAttachmentMapper(ref TORTEZA.SysMessagingItems.Attachment p_objAttach, DataRow p_attach)
        {
            p_objAttach = new TORTEZA.SysMessagingItems.Attachment();
            initialize(p_objAttach);
            foreach (DataColumn currColumn in p_attach.Table.Columns)
            {
                string columnName = currColumn.ColumnName;
                string[] columnTypeArr = null;
                string typeId = null, baseDataType = null;

                // DBNull values are skipped, leaving the defaults set by initialize.
                if (p_attach[columnName] != DBNull.Value)
                {
                    try
                    {
                        //As we required exact Guid/Namid it is passed with ',' along with baseDataType
                        columnTypeArr = columnName.Split(',');
                        typeId = columnTypeArr[0];
                        baseDataType = columnTypeArr[1];
                        switch (typeId)
                        {
                            case "0e20":
                            case "0E20":
                                // Numbers and dates arrive as strings and are converted here. A
                                // value stored as another type fails the cast, and only this
                                // column is ignored.
                                p_objAttach.FileSize = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "0e21":
                            case "0E21":
                                p_objAttach.AttachmentNo = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "3001":
                                p_objAttach.DisplayName = ((string)p_attach[currColumn]);
                                break;
                            case "3007":
                                p_objAttach.CreationTime = Convert.ToDateTime((string)p_attach[currColumn]);
                                break;
                            case "3008":
                                p_objAttach.LastModificationTime = Convert.ToDateTime((string)p_attach[currColumn]);
                                break;
                            case "3701":
                                // 0102 and 000d values are cast to byte arrays, and 000d also
                                // marks the attachment as an OLE object. The two string types are
                                // turned into bytes with ASCII encoding, which replaces non-ASCII
                                // characters with a question mark. Any other base type leaves
                                // AsArray null.
                                if (baseDataType == "0102")
                                    p_objAttach.IsOLEObject = false;

                                if (baseDataType == "000d" || baseDataType == "000D")
                                    p_objAttach.IsOLEObject = true;

                                if (baseDataType == "0102" || baseDataType == "000d" || baseDataType == "000D")
                                    p_objAttach.AsArray = (byte[])p_attach[currColumn];
                                else if (baseDataType == "001f" || baseDataType == "001F" ||
                                    baseDataType == "001e" || baseDataType == "001E")
                                    p_objAttach.AsArray = System.Text.Encoding.ASCII.GetBytes((string)p_attach[currColumn]);

                                break;
                            case "3703":
                                p_objAttach.Extension = ((string)p_attach[currColumn]);
                                break;
                            case "3704":
                                p_objAttach.FileName = ((string)p_attach[currColumn]);
                                break;
                            case "3705":
                                p_objAttach.Type = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "3707":
                                // This also sets FileName. Columns are visited in table order, so
                                // whichever of 3704 and 3707 comes later decides FileName.
                                p_objAttach.FileName = ((string)p_attach[currColumn]);
                                p_objAttach.FileNameLong = ((string)p_attach[currColumn]);
                                break;
                            case "370b":
                            case "370B":
                                p_objAttach.Position = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "370d":
                            case "370D":
                                p_objAttach.PathNameLong = ((string)p_attach[currColumn]);
                                break;
                            case "370e":
                            case "370E":
                                p_objAttach.MIMEEncoding = ((string)p_attach[currColumn]);
                                break;
                            case "370f":
                            case "370F":
                                p_objAttach.AdditionalInfo = ((byte[])p_attach[currColumn]);
                                break;
                            case "3710":
                                p_objAttach.MIMESeq = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "3711":
                                p_objAttach.ContentBase = ((string)p_attach[currColumn]);
                                break;
                            case "3712":
                                p_objAttach.ContentID = ((string)p_attach[currColumn]);
                                break;
                            case "3713":
                                p_objAttach.ContentLocation = ((string)p_attach[currColumn]);
                                break;
                            case "3714":
                                // Any nonzero number means hidden. The 7ffe column read after the
                                // loop can still override this value.
                                p_objAttach.Hidden = Convert.ToInt32((string)p_attach[currColumn]) == 0 ? false : true;
                                break;
                            case "7ffa":
                            case "7FFA":
                                p_objAttach.AttachmentLinkID = Convert.ToInt32((string)p_attach[currColumn]);
                                break;
                            case "7ffb":
                            case "7FFB":
                                p_objAttach.ExceptionStartTime = Convert.ToDateTime((string)p_attach[currColumn]);
                                break;
                            case "7ffc":
                            case "7FFC":
                                p_objAttach.ExceptionEndTime = Convert.ToDateTime((string)p_attach[currColumn]);
                                break;
                            case "7ffd":
                            case "7FFD":
                                p_objAttach.Flags = Convert.ToInt64((string)p_attach[currColumn]);
                                break;
                            case "7fff":
                            case "7FFF":
                                p_objAttach.AttachmentContactPhoto = Convert.ToInt32((string)p_attach[currColumn]) == 0 ? false : true;
                                break;
                            case "Embedded":
                                // These embedded values are stored as objects and cast directly to
                                // bool, Int32 and the item itself, with no string conversion.
                                p_objAttach.IsEmbeded = (bool)p_attach[currColumn];
                                break;
                            case "EmbeddedMessageType":
                                p_objAttach.EmbeddedMessageType = ((Int32)p_attach[currColumn]);
                                break;
                            case "EmbeddedMessageObj":
                                p_objAttach.EmbeddedMessage = p_attach[currColumn]; 
                                break;
                                
                            default: break;
                        }
                    }
                    catch (Exception) { }
                }
            }

            // 7ffe has no case in the switch, so it is applied here, after all columns. The
            // lower-case name is tried first, and the upper-case name only when that column is
            // absent or DBNull.
            try
            {
                string strText = "7ffe,000b";
                if (p_attach.Table.Columns.Contains(strText) && p_attach[strText] != DBNull.Value)
                {
                    p_objAttach.Hidden = ((Int32.Parse((string)p_attach[strText]) == 0) ? (false) : (true));
                }
                else
                {
                    strText = "7FFE,000B";
                    if (p_attach.Table.Columns.Contains(strText) && p_attach[strText] != DBNull.Value)
                    {
                        p_objAttach.Hidden = ((Int32.Parse((string)p_attach[strText]) == 0) ? (false) : (true));
                    }
                }

                strText = "EmbeddedMessageObj,object";
                // EmbeddedMessageType, set in the loop, chooses the type the embedded object is
                // cast to. That object's Subject, passed through PSTReaderManager.TrimString,
                // becomes FileName, or Untitled when the subject is empty. Only a mail item gets
                // the .msg extension. A failed cast ends this block, leaving FileName as the loop
                // set it.
                switch (p_objAttach.EmbeddedMessageType)
                {
                    case Constants.ITEM_MAIL:
                        Mail msgMail = (Mail)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgMail.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgMail.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        p_objAttach.Extension = ".msg";
                        break;
                    case Constants.ITEM_CONTACT:
                        TORTEZA.SysMessagingItems.ContactItem msgContact = (TORTEZA.SysMessagingItems.ContactItem)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgContact.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgContact.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        break;
                    case Constants.ITEM_APPOINTMENT:
                        TORTEZA.SysMessagingItems.AppointmentItem msgAppointment = (TORTEZA.SysMessagingItems.AppointmentItem)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgAppointment.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgAppointment.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        break;
                    case Constants.ITEM_NOTE:
                        TORTEZA.SysMessagingItems.NoteItem msgNote = (TORTEZA.SysMessagingItems.NoteItem)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgNote.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgNote.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        break;
                    case Constants.ITEM_TASK:
                        TORTEZA.SysMessagingItems.TaskItem msgTask = (TORTEZA.SysMessagingItems.TaskItem)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgTask.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgTask.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        break;
                    case Constants.ITEM_JOURNAL:
                        TORTEZA.SysMessagingItems.JournalItem msgJournal = (TORTEZA.SysMessagingItems.JournalItem)p_attach[strText];
                        if (p_attach.Table.Columns.Contains(strText))
                        {
                            if (!string.IsNullOrEmpty(msgJournal.Subject))
                                p_objAttach.FileName = PSTReaderManager.TrimString(msgJournal.Subject);
                            else
                                p_objAttach.FileName = "Untitled";
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception) { }
            // DisplayName falls back to FileName, which may by now come from 3704, 3707 or an
            // embedded subject.
            if (String.IsNullOrEmpty(p_objAttach.DisplayName) && !String.IsNullOrEmpty(p_objAttach.FileName))
                p_objAttach.DisplayName = p_objAttach.FileName;

            // When neither 3703 nor the mail case gave an extension, the text from the last dot of
            // FileName is used, dot included. Example: report.v2.pdf gives .pdf. A name without a
            // dot leaves Extension null.
            if (String.IsNullOrEmpty(p_objAttach.Extension))
            {

                int pos = -1;
                if (!String.IsNullOrEmpty(p_objAttach.FileName))
                {
                    if (-1 != (pos = p_objAttach.FileName.LastIndexOf(".")))
                        p_objAttach.Extension = p_objAttach.FileName.Substring(pos);
                }

            }
        }

        /// <summary>
        /// Gives the new attachment zero, false, null or DateTime.MinValue for its fields before
        /// any column is read, so a column the row lacks leaves that default.
        /// </summary>
        private void initialize(TORTEZA.SysMessagingItems.Attachment p_objAttach)
        {
            p_objAttach.IsEmbeded = false;
            p_objAttach.EmbeddedMessage = null;
            p_objAttach.FileSize = 0;
            p_objAttach.Position = 0;
            p_objAttach.Type = 0;
            p_objAttach.AttachmentNo = 0;
            p_objAttach.MIMESeq = 0;
            p_objAttach.AttachmentLinkID = 0;
            p_objAttach.Flags = 0;
            p_objAttach.Hidden = false;
            p_objAttach.AttachmentContactPhoto = false; ;
            p_objAttach.IsOLEObject = false;
            p_objAttach.AsArray = null;
            p_objAttach.AdditionalInfo = null;
            p_objAttach.DisplayName = null;
            p_objAttach.FileName = null;
            p_objAttach.FileNameLong = null;
            p_objAttach.MIMEEncoding = null;
            p_objAttach.PathName = null;
            p_objAttach.PathNameLong = null;
            p_objAttach.ContentID = null;
            p_objAttach.ContentBase = null;
            p_objAttach.ContentLocation = null;
            p_objAttach.Extension = null;
            p_objAttach.CreationTime = DateTime.MinValue;
            p_objAttach.LastModificationTime = DateTime.MinValue;
            p_objAttach.ExceptionEndTime = DateTime.MinValue;
            p_objAttach.ExceptionStartTime = DateTime.MinValue;

        }

    }
}

/*
 * Builds one mail item record from per-item column dictionaries and files it as a row in tables
 * held on the shared ApplicationVariables object. In each dictionary the key is a column name and
 * the first element of its ArrayList is the value. A caller fills the fields through SetFields, or
 * SetFields_2013 for the newer layout, and only then calls AddItemToGlobalHash or
 * AddItemToGlobalHash_2013. Those find or create the target table, add its columns on first use
 * and append a row through SetValues or SetValues_2013. Two decoders expand compressed RTF bodies
 * through a 4096-byte ring dictionary preloaded with an RTF prefix, and ConvertEmlToEdbMsgObj
 * writes raw EML bytes to a file through CreateEml and reads them back with Chilkat.Email.
 */
namespace PrinoVex.Recovery.Edb
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;
    using log4net;

    public class EdbMessage
    {
        /// <summary>
        /// Shared engine state that this record reads and writes: the helper used for record
        /// indexes, hex and path work, the format version, the stop flag, the folder-id table map
        /// and the mailbox map. It is the record's only link to the tables its row lands in.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Static log4net logger created once in the static constructor. Only the per-column catch
        /// in SetFields writes to it; the other methods that log use
        /// EdbEngine.ObjectHolder.m_objLogFile.
        /// </summary>
        internal static ILog m_objLogFile;
        private bool f_boolReturn;
        /// <summary>
        /// Item size kept as the column's text, taken from C17 or Le08 and copied as is into the
        /// Size column by SetValues.
        /// </summary>
        private string m_Size;

        /// <summary>
        /// Subject text. The constructor starts it empty. SetFields builds it from one appended and
        /// one prepended column, while SetContactFields_2013 and ConvertEmlToEdbMsgObj overwrite it
        /// whole.
        /// </summary>
        private string m_strSubject;
        /// <summary>
        /// Code page from the L3fde column. It stays -1 until that column parses as an integer.
        /// </summary>
        private int m_intInternetCodePageID;
        private bool m_boolIsPartial;
        private string m_strSenderDisplayName;
        /// <summary>
        /// Folder id. AddItemToGlobalHash files the row in hshFidDatatableMap under this key, and
        /// SetValues_2013 needs it to be non-empty. It is set from Q6748 in SetFields or from
        /// FolderId in SetFields_2013.
        /// </summary>
        private string m_strFolderId;
        /// <summary>
        /// The To, CC and BCC arrays are filled only by ConvertEmlToEdbMsgObj, with one recipient
        /// per address and only the address set.
        /// </summary>
        private EdbRecipient[] m_objTo;
        private EdbRecipient[] m_objCC;
        private EdbRecipient[] m_objBCC;
        /// <summary>
        /// Sender recipient, created by ConvertEmlToEdbMsgObj only when the parsed EML has a From
        /// value.
        /// </summary>
        private EdbRecipient m_objFrom;
        /// <summary>
        /// Row id. SetFields takes it from C23, C24 or N67b0 and turns it into a record index for
        /// Ex15; SetFields_2013 takes it raw from MessageId.
        /// </summary>
        private string m_strMessageIndexId;
        /// <summary>
        /// Record index of the document id, set only by SetFields_2013. SetValues_2013 adds no row
        /// while it is empty.
        /// </summary>
        private string m_strLocalPageKey;
        private string m_strSenderEmail;
        /// <summary>
        /// Message id written to the MessageID column. It is set by SetFields from S1035 and can be
        /// overwritten by SetPropertiesFromViewTable.
        /// </summary>
        private string m_strMessageID;
        private string m_strTransportHeader;
        /// <summary>
        /// Item class text from S1a. SetValues trims trailing NULs from it, replaces unknown or
        /// empty values with IPM.Note, and stores the result back here.
        /// </summary>
        private string m_strType;
        private bool m_boolHasAttachment;
        /// <summary>
        /// Stays DateTime.MinValue until a time column sets it. SetFields tests for that default to
        /// decide whether a later time column may still fill it.
        /// </summary>
        private DateTime m_SentOn;
        /// <summary>
        /// Receive time from T6709. SetFields copies it into SentOn when the sent year is out of
        /// range.
        /// </summary>
        private DateTime m_ReceivedTime;
        /// <summary>
        /// Body text from the EML path; ConvertEmlToEdbMsgObj stores the plain text body here.
        /// </summary>
        private string m_strRTFBody;
        /// <summary>
        /// Text from S8027. SetValues writes it to the FollowUp column only when it is not null.
        /// </summary>
        private string m_strFlagRequest;
        private string m_strSensitivity;
        private int m_iImportance;
        private int m_iFlagStatus;
        /// <summary>
        /// Read state from the lowest bit of Le07, written to the Read column as "True" or "False".
        /// </summary>
        private bool m_boolRead;
        internal byte[] m_btMessageBody;
        internal string m_strMessageBody;
        /// <summary>
        /// Attachment array sized to the EML's attachment count by ConvertEmlToEdbMsgObj. Each
        /// entry holds the file name, data and content id.
        /// </summary>
        internal EdbAttachment[] objAttachment;

        /// <summary>
        /// Every accessor in this class carries MethodImplOptions.NoInlining, so each get and set
        /// stays a separate call that the JIT does not inline. Most setters are internal. SentOn,
        /// ReceivedTime, RTFBody, strSensitivity, Importance and FlagStatus have public setters,
        /// and IsPartial is internal as a whole.
        /// </summary>
        public string Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_Size;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_Size = value;
        }
        // Properties

        public string strSubject
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strSubject;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strSubject = value;
        }

        public int InternetCodePageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_intInternetCodePageID;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_intInternetCodePageID = value;
        }

        internal bool IsPartial
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_boolIsPartial;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_boolIsPartial = value;
        }

        public string strSenderDisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strSenderDisplayName;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strSenderDisplayName = value;
        }

        public string strFolderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strFolderId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strFolderId = value;
        }

        public EdbRecipient[] To
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_objTo;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_objTo = value;
        }

        public EdbRecipient[] CC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_objCC;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_objCC = value;
        }

        public EdbRecipient[] BCC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_objBCC;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_objBCC = value;
        }

        public EdbRecipient From
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_objFrom;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_objFrom = value;
        }

        public string strMessageIndexId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strMessageIndexId;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strMessageIndexId = value;
        }

        public string strLocalPageKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strLocalPageKey;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strLocalPageKey = value;
        }

        public string strSenderEmail
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strSenderEmail;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strSenderEmail = value;
        }

        public string strMessageID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strMessageID;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strMessageID = value;
        }

        public string strTransportHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strTransportHeader;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strTransportHeader = value;
        }

        public string strType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strType = value;
        }

        public bool boolHasAttachment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_boolHasAttachment;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_boolHasAttachment = value;
        }

        /// <summary>
        /// Code outside the assembly can replace the date SetFields chose. Setting a date other
        /// than MinValue before SetFields runs stops T39 and Te06 from filling it.
        /// </summary>
        public DateTime SentOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_SentOn;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_SentOn = value;
        }

        public DateTime ReceivedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_ReceivedTime;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_ReceivedTime = value;
        }

        public string RTFBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strRTFBody;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_strRTFBody = value;
        }

        public string FlagRequest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strFlagRequest;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strFlagRequest = value;
        }

        public string strSensitivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strSensitivity;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_strSensitivity = value;
        }

        /// <summary>
        /// SetFields fills this from no column, so it keeps the constructor's 1 unless a caller
        /// sets it.
        /// </summary>
        public int Importance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_iImportance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_iImportance = value;
        }

        /// <summary>
        /// SetValues does not write this value to the folder table.
        /// </summary>
        public int FlagStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_iFlagStatus;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => m_iFlagStatus = value;
        }

        public bool boolRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_boolRead;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_boolRead = value;
        }

        /// <summary>
        /// The backing field m_btMessageBody is internal, so code in the same assembly can also
        /// reach it directly without this property.
        /// </summary>
        public byte[] bytArrMessageBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_btMessageBody;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_btMessageBody = value;
        }

        /// <summary>
        /// HTML body from ConvertEmlToEdbMsgObj, wrapped in html tags when they are missing.
        /// </summary>
        public string MessageBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => m_strMessageBody;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => m_strMessageBody = value;
        }

        public EdbAttachment[] Attachments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => objAttachment;
            [MethodImpl(MethodImplOptions.NoInlining)]
            internal set => objAttachment = value;
        }

        // Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        static EdbMessage()
            {
                // Runs once before the type is first used, so m_objLogFile is ready before any
                // instance logs.
                m_objLogFile = LogManager.GetLogger("EDB Engine");
            }


        /// <summary>
        /// Only the strings used as keys or row values get empty defaults. strType, strMessageID,
        /// FlagRequest, strSensitivity and Size stay null, and SetValues checks the first four for
        /// null before writing their cells. Recipients, bodies and attachments stay null until
        /// ConvertEmlToEdbMsgObj fills them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EdbMessage(EdbEngine.ApplicationVariables p_appVariables)
            {
                this.f_boolReturn = true;
                this.m_appVariables = p_appVariables;
                this.strSubject = "";
                this.strSenderDisplayName = "";
                this.strFolderId = "";
                this.strMessageIndexId = "";
                this.InternetCodePageID = -1;
                // Importance starts at 1 and is written to the folder table as text.
                this.Importance = 1;
                this.IsPartial = false;
            }


        /// <summary>
        /// Fills the sent date and message id from one row of a view table. Any exception, such as
        /// a missing column or a date that does not parse, ends the method silently. A bad date
        /// therefore also stops the message id in the same row from being read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetPropertiesFromViewTable(DataRow p_dtRow)
            {
                try
                {
                    if (p_dtRow != null)
                    {
                        // The date from the view table is used only when the sent time is still
                        // before 1950. A date already set from the item columns is kept.
                        if ((this.SentOn.Year < 0x79e) && (p_dtRow["Date"] != null))
                        {
                            // DateTime.Parse reads the cell's text in the current culture's date
                            // format.
                            this.SentOn = DateTime.Parse(p_dtRow["Date"].ToString());
                        }
                        if (p_dtRow["MessageID"] != null)
                        {
                            // This replaces any message id that SetFields already set.
                            this.strMessageID = p_dtRow["MessageID"].ToString();
                        }
                    }
                }
                catch
                {
                }
            }
        /// <summary>
        /// Reads contact columns for the 2013 layout and uses only C4, as the subject. Each column
        /// has its own try block, so an empty list, which makes list[0] throw, is logged and the
        /// scan goes on. The result is false only when the dictionary itself cannot be enumerated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetContactFields_2013(ref Dictionary<string, ArrayList> p_dictColVal)
            {
                bool blRetVal = false;
                try
                {
                    ArrayList list;
                    foreach (string str in p_dictColVal.Keys)
                    {
                        list = p_dictColVal[str];
                        try
                        {
                            if ((list != null) && (list[0] != null))
                            {
                                if (str == "C4")
                                {
                                    this.strSubject = list[0].ToString();
                                }
                                
                            }
                            continue;
                        }
                        catch (Exception exception)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                            continue;
                        }
                    }
                    blRetVal = true;
                }
                catch (Exception exception2)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception2.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception2.StackTrace);
                }
                return blRetVal;
            }


        /// <summary>
        /// Reads the three named columns of the 2013 layout: MessageDocumentId gives the local page
        /// key, FolderId the folder id and MessageId the index id. One try block covers all three,
        /// unlike the per-column handling in SetFields. A failure in an earlier column therefore
        /// leaves the later ones unread and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields_2013(ref Dictionary<string, ArrayList> p_dictColVal)
            {
                bool blRetVal = false;
                ArrayList list = null;
                try
                {
                    if (p_dictColVal.ContainsKey("MessageDocumentId"))
                    {
                        list = p_dictColVal["MessageDocumentId"];
                        if ((list != null) && (list[0] != null))
                        {
                            // Values containing "M" and the value "0" give no local page key.
                            // Otherwise the decimal id is formatted as hexadecimal before the
                            // record index lookup, so 255 is passed as "FF".
                            if (!list[0].ToString().Contains("M") && list[0].ToString() != "0")
                            {
                                // Convert.ToInt32 throws on text that is not a decimal integer,
                                // which ends the method through the outer catch. For example, 26
                                // becomes "1A" before GetEdb2013RecordIndex is called.
                                strLocalPageKey = m_appVariables.m_objHelper.GetEdb2013RecordIndex(Convert.ToInt32(list[0].ToString()).ToString("X"),
                                                                      false);
                            }
                        }
                     }
                    if (p_dictColVal.ContainsKey("FolderId"))
                    {
                        list = p_dictColVal["FolderId"];
                        if ((list != null) && (list[0] != null))
                        {
                            this.strFolderId = list[0].ToString();
                        }
                     }
                    if (p_dictColVal.ContainsKey("MessageId"))
                    {
                        list = p_dictColVal["MessageId"];
                        if ((list != null) && (list[0] != null))
                        {
                            //This is not a record key
                            this.strMessageIndexId = list[0].ToString();
                        }
                    }
                   // Reached only when none of the three columns threw. A missing key is not
                   // treated as an error.
                   blRetVal = true;
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                }
                return blRetVal;
            }
        /// <summary>
        /// Maps each column of one item onto this record's fields by key name, in the dictionary's
        /// key order, and ignores keys that match no branch. The subject parts and the sent time
        /// depend on values left by earlier keys, so calling this twice on one record appends and
        /// prepends the subject parts again. After the loop, an out-of-range sent year is replaced
        /// by the received time. The result is true unless the dictionary itself throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SetFields(ref Dictionary<string, ArrayList> p_dictColVal)
        {
            bool blRetVal = false;
            try
            {
                ArrayList list;
                // Each key is handled inside its own try block, so one bad column is logged and
                // skipped without losing the columns that follow.
                foreach (string str in p_dictColVal.Keys)
                {
                    try
                    {
                        list = p_dictColVal[str];
                        // A column whose first value is null is passed over. An empty list throws
                        // on list[0] and is logged by the catch below.
                        if ((list != null) && (list[0] != null))
                        {
                            string str2;
                            // Dictionary keys cannot be null, so each branch is decided by its
                            // string comparison alone. The first match ends the column with
                            // continue.
                            if (((str2 = str) != null) && (str2 == "L3fde"))
                            {
                                // Non-numeric text makes int.Parse throw. The catch logs it and
                                // the code page keeps its earlier value.
                                this.InternetCodePageID = int.Parse(list[0].ToString());
                                continue;
                            }
                            if ((str2 == "S1a") && (str2 != null))
                            {
                                this.strType = list[0].ToString();
                                continue;
                            }
                            if ((str2 == "S42") && (str2 != null))
                            {
                                this.strSenderDisplayName = list[0].ToString();
                                continue;
                            }
                            if ((str2 == "S4031") && (str2 != null))
                            {
                                this.strSenderEmail = list[0].ToString();
                                continue;
                            }
                            if ((str2 == "S1035") && (str2 != null))
                            {
                                // The raw text is set first, so it remains if any conversion below
                                // throws.
                                this.strMessageID = list[0].ToString();
                                // The message id is re-encoded as UTF-16 bytes and passed through
                                // a hex string. This lets the helper decide whether the text was
                                // really Unicode or single-byte data held in a string.
                                string hexString = BitConverter.ToString(Encoding.Unicode.GetBytes(list[0].ToString())).Replace("-", "");
                                // For example, "A" gives the UTF-16 bytes 41 00, the hex string
                                // "4100", and back the two bytes 0x41 and 0x00.
                                byte[] bytes = this.m_appVariables.m_objHelper.HexStringToByteArray(hexString);
                                if (m_appVariables.m_formatVersion == EdbEngine.FormatVersion.Ex15)
                                {
                                    // For Ex15 the value must be a decimal integer, which is
                                    // turned into a record index through its hexadecimal form. A
                                    // non-numeric value throws and leaves the raw text set above.
                                    this.strMessageID = m_appVariables.m_objHelper.GetEdb2013RecordIndex(Convert.ToInt32(list[0].ToString()).ToString("X"), false);
                                    continue;
                                }
                                // When the helper reports the bytes as not Unicode, they are
                                // decoded as UTF-8 instead; otherwise the original text is kept.
                                if (!this.m_appVariables.m_objHelper.IsUnicode(ref bytes))
                                {
                                    this.strMessageID = Encoding.UTF8.GetString(bytes);
                                    continue;
                                }
                                this.strMessageID = list[0].ToString();
                                continue;
                            }
                            if ((str2 == "Se1d") && (str2 != null))
                            {
                                // The subject is built in two parts: this column is appended and
                                // the prefix column below is prepended. The result is the same
                                // whatever order the dictionary yields the keys in.
                                this.strSubject += list[0].ToString();
                                continue;
                            }
                            if ((str2 == "Le07") && (str2 != null))
                            {
                                // If any entry in the list is null, the column is skipped, and the
                                // field keeps its constructor or earlier value.
                                if (list.Contains(null))
                                {
                                    continue;
                                }
                                try
                                {
                                    // Non-numeric text makes Convert.ToInt32 throw. The inner
                                    // catch skips the column without logging, so boolRead keeps
                                    // its earlier value.
                                    int num = Convert.ToInt32(list[0].ToString());
                                    // Only the lowest bit of the flags column decides the read
                                    // state.
                                    if ((num & 1) == 1)
                                    {
                                        // For example, 5 (binary 101) marks the item read, and 4
                                        // (binary 100) marks it unread.
                                        this.boolRead = true;
                                    }
                                    else
                                    {
                                        this.boolRead = false;
                                    }
                                    continue;
                                }
                                catch
                                {
                                    continue;
                                }
                            }
                            if ((str2 == "S8027") && (str2 != null))
                            {
                                // A null anywhere in the list leaves FlagRequest null, and
                                // SetValues then leaves the FollowUp cell unset.
                                if (list.Contains(null))
                                {
                                    continue;
                                }
                                this.FlagRequest = list[0].ToString();
                                continue;
                            }
                            if ((str2 == "Q6748") && (str2 != null))
                            {
                                this.strFolderId = list[0].ToString();
                                continue;
                            }
                            if ((((str2 == "C23")
                                || (str2 == "C24"))
                                || (str2 == "N67b0"))
                                && (str2 != null))
                            {
                                // For this format the index column gets the same treatment as the
                                // document id in SetFields_2013. Values containing "M" and the
                                // value "0" are skipped, and the rest are turned into a record
                                // index through their hexadecimal form.
                                if (m_appVariables.m_formatVersion == EdbEngine.FormatVersion.Ex15)
                                {
                                    if (list[0].ToString().Contains("M") || list[0].ToString() == "0")
                                    { continue; }
                                    // For example, "300" becomes "12C" before the record index
                                    // lookup.
                                    strMessageIndexId = m_appVariables.m_objHelper.GetEdb2013RecordIndex(Convert.ToInt32(list[0].ToString()).ToString("X"),
                                        false);
                                }
                                else
                                    strMessageIndexId = list[0].ToString();
                                continue;
                            }

                            // Any text other than "true", in any letter case, clears the flag. A
                            // later false from the other column therefore overwrites an earlier
                            // true.
                            if ((str2 == "C12")
                                || (str2 == "Be1b"))
                            {
                                // A fixed bit column reads as "true", a tagged one as "True".
                                if (list[0].ToString().ToLower() == "true")
                                {
                                    boolHasAttachment = true;
                                }
                                else
                                    boolHasAttachment = false;
                                continue;
                            }

							// ReceivedTime is set whenever this column parses, with no check on
							// its earlier value.
							if ((str2 == "T6709") && (str2 != null))
                            {
                                try
                                {
                                    string sRecTime = list[0].ToString();
                                    // Time columns hold Windows file times, which count
                                    // 100-nanosecond ticks since 1601 in UTC. FromFileTime
                                    // converts them to local time, and a value that fails to parse
                                    // leaves the field unchanged.
                                    this.ReceivedTime = DateTime.FromFileTime(long.Parse(sRecTime));
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                                continue;
                            }
                            if ((str2 == "T39") && (str2 != null))
                            {
                                try
                                {
                                    // The sent time is taken only while it is still unset. The
                                    // first of the two candidate time columns met in dictionary
                                    // order therefore wins, and later ones are ignored.
                                    if (DateTime.MinValue == this.SentOn)
                                    {
                                        // A negative or too large file time makes FromFileTime
                                        // throw. The catch leaves SentOn unset, so the other time
                                        // column can still fill it.
                                        string s = list[0].ToString();
                                        this.SentOn = DateTime.FromFileTime(long.Parse(s));
                                    }
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                                continue;
                            }
                            if ((str2 == "Te06") && (str2 != null))
                            {
                                try
                                {
                                    if (DateTime.MinValue == this.SentOn)
                                    {
                                        string str4 = list[0].ToString();
                                        this.SentOn = DateTime.FromFileTime(long.Parse(str4));
                                    }
                                }
                                catch (Exception)
                                {
                                    continue;
                                }
                                continue;
                            }
                            // For example, a prefix of "RE: " and a subject part of "Hello" give
                            // "RE: Hello" in either key order.
                            if (((str2 == "C8") || (str2 == "S3d")) && (str2 != null))
                            {
                                // Prepending keeps the prefix in front of any subject text already
                                // appended from the other column.
                                this.strSubject = list[0].ToString() + this.strSubject;
                                continue;
                            }
                            if (((str2 == "C17") || (str2 == "Le08")) && (str2 != null))
                            {
                                if (list[0] != null)
                                {
                                    // The size is stored as text and not parsed. A later C17 or
                                    // Le08 key replaces an earlier one.
                                    Size = list[0].ToString();
                                }
                                continue;
                            }
                        }
                        continue;
                    }
                    catch (Exception exception4)
                    {
                        // Per-column errors go to this class's logger, and the loop then moves on
                        // to the next column.
                        m_objLogFile.Error(exception4.Message);
                        m_objLogFile.Error(exception4.StackTrace);
                        continue;
                    }
                }
                
                // After all columns are read, a sent year outside 1900 to 2030 is replaced by the
                // received time. This covers a missing or out-of-range sent date, since
                // DateTime.MinValue has year 1.
                try
                {
                    int year = int.Parse(this.SentOn.Year.ToString());
                    // For example, a sent year of 2031 or of 1 is replaced by ReceivedTime. If
                    // ReceivedTime was never set either, SentOn becomes DateTime.MinValue.
                    if ((year < 0x76c) || (year > 0x7ee))
                    {
                        this.SentOn = this.ReceivedTime;
                    }
                }
                catch (Exception)
                {
                }
                // True even when some columns failed, since those errors were caught inside the
                // loop.
                blRetVal = true;
            }
            catch (Exception exception5)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception5.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception5.StackTrace);
            }
            return blRetVal;
        }
        /// <summary>
        /// Loads a raw EML byte array into this record. CreateEml writes it to a file,
        /// Chilkat.Email parses that file, and attachments, Bcc, CC and To recipients, sender,
        /// date, subject and bodies are copied into the fields before the file is deleted. Every
        /// exception is swallowed, so a failure part way leaves the fields that were set up to that
        /// point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]

        private string ConvertEmlToEdbMsgObj(object p_objEmldata)
        {
            string str = null;
            int index = 0;
            int count = 0;
            try
            {
                // p_objEmldata must be a byte array or null. Any other type fails the cast in
                // CreateEml, which then returns an empty path.
                str = this.CreateEml(p_objEmldata, true);
                Chilkat.Email email = new Chilkat.Email();
                // The copying and the file deletion both sit inside this test. When loading fails,
                // no field changes and the file stays on disk.
                if (email.LoadEml(str))
                {
                    
                    count = email.NumAttachments;
                    if (count > 0)
                    {
                        // Each array is replaced, not merged, and only when its count is above
                        // zero. With no items of a kind, the earlier array, null by default,
                        // stays.
                        this.Attachments = new EdbAttachment[count];
                        for (index = 0; index < count; index++)
                        {
                            this.Attachments[index] = new EdbAttachment(this.m_appVariables);
                            this.Attachments[index].m_strAttachmentFileName = email.GetAttachmentFilename(index);
                            this.Attachments[index].m_btAttachmentData = email.GetAttachmentData(index);
                            this.Attachments[index].m_strContentId = email.GetAttachmentContentID(index); 
                        }
                    }
                    count = email.NumBcc;
                    if (count > 0)
                    {
                        this.BCC = new EdbRecipient[count];
                        for (index = 0; index < count; index++)
                        {
                            this.BCC[index] = new EdbRecipient();
                            // Only the address is set for Bcc, CC and To entries; no display name
                            // is taken.
                            this.BCC[index].strEmail = email.GetBcc(index);
                        }
                    }
                    count = email.NumCC;
                    if (count > 0)
                    {
                        this.CC = new EdbRecipient[count];
                        for (index = 0; index < count; index++)
                        {
                            this.CC[index] = new EdbRecipient();
                            this.CC[index].strEmail = email.GetCC(index);
                        }
                    }
                    count = email.NumTo;
                    if (count > 0)
                    {
                        this.To = new EdbRecipient[count];
                        for (index = 0; index < count; index++)
                        {
                            this.To[index] = new EdbRecipient();
                            this.To[index].strEmail = email.GetTo(index);
                        }
                    }
                    if (!string.IsNullOrEmpty(email.From))
                    {
                        this.From = new EdbRecipient();
                        // The chained assignment gives strSenderEmail and From.strEmail the same
                        // FromAddress value.
                        this.strSenderEmail = this.From.strEmail = email.FromAddress;
                        this.From.strName = email.FromName;
                    }
                    if (p_objEmldata != null)
                    {
                        // The date is taken only when data was passed in.
                        this.SentOn = email.EmailDate;
                    }
                    // The subject is replaced outright, which discards anything SetFields
                    // assembled.
                    this.strSubject = email.Subject;
                    if (email.HasPlainTextBody())
                    {
                        // The plain text body is stored in RTFBody, not in a separate plain text
                        // field.
                        this.RTFBody = email.GetPlainTextBody();
                    }
                    if (email.HasHtmlBody())
                    {
                        this.MessageBody = email.GetHtmlBody();
                        if (this.MessageBody != null)
                        {
                            // The HTML body is wrapped in html tags when they are missing, so
                            // later consumers always see an enclosing html element.
                            if (!this.MessageBody.Contains("<html>"))
                            {
                                this.MessageBody = "<html>" + this.MessageBody;
                            }
                            if (!this.MessageBody.Contains("</html>"))
                            {
                                this.MessageBody = this.MessageBody + "</html>";
                            }
                        }
                    }
                    // The file is removed once its contents are copied, while str keeps the path
                    // for the return value.
                    if (File.Exists(str))
                    {
                        File.Delete(str);
                    }
                }
            }
            catch (Exception)
            {
            }
            // The EML path is returned even though the file may already have been deleted. An
            // empty string means the file could not be written.
            return str;
        }


        /// <summary>
        /// Expands a compressed RTF body using a 4096-byte ring dictionary preloaded with a fixed
        /// RTF prefix. The third header integer picks the case: one signature decodes the
        /// compressed stream, and another copies the payload as is. Any other value returns false
        /// with a null string. An exception outside the per-reference catch also returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
            {
                p_StrValue = null;
                string str = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript \\fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\\colortbl\\red0\\green0\\blue0\n\r\\par \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
                byte[] buffer = null;
                // Ring dictionary of 4096 bytes. References and literals both write into it, so
                // later references can reach earlier output.
                byte[] buffer2 = new byte[0x1000];
                byte[] s = null;
                MemoryStream input = new MemoryStream(p_InBufferArr);
                BinaryReader reader = new BinaryReader(input);
                try
                {
                    reader.ReadInt32();
                    int num = reader.ReadInt32();
                    int num2 = reader.ReadInt32();
                    reader.ReadInt32();
                    if (num2 == 0x75465a4c)
                    {
                        // Each compressed byte expands to at most eight output bytes.
                        buffer = new byte[(int)Math.Min((long)num, (long)(p_InBufferArr.Length - 0x10) * 8)];
                        // Count of output bytes. Every write checks it against buffer.Length, so
                        // the decoded text never exceeds the capped size. For example, a raw size
                        // of 10000 with 500 bytes after the header is capped at 4000 bytes.
                        int num7 = 0;
                        try
                        {
                            // The prefix holds only ASCII characters, so UTF-8 gives one byte per
                            // character and str.Length equals the number of bytes copied.
                            s = Encoding.UTF8.GetBytes(str);
                            // The ring dictionary is preloaded with a fixed RTF prefix before
                            // decoding. References in the compressed stream index into this prefix
                            // as well as into earlier output.
                            Array.Copy(s, 0, buffer2, 0, str.Length);
                        }
                        catch (Exception exception)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                        }
                        // The dictionary write position starts right after the preloaded prefix.
                        // It must stay in step with the prefix length, or every back-reference
                        // resolves to the wrong bytes.
                        int num8 = str.Length;
                        // Decoding starts at offset 16. The four header integers are the
                        // compressed size, the raw size, the signature and a checksum, and only
                        // the raw size and signature are used.
                        int index = 0x10;
                        // The outer loop needs a control byte and at least one more byte, and it
                        // stops once the output is full.
                        while ((index < (p_InBufferArr.Length - 2)) && (num7 < buffer.Length))
                        {
                            // Each control byte carries eight flags, read lowest bit first. A set
                            // bit means a two-byte dictionary reference follows, and a clear bit
                            // means one literal byte follows.
                            int num10 = p_InBufferArr[index++] & 0xff;
                            // The inner loop also stops when the output fills, which ignores the
                            // rest of the control byte.
                            for (int j = 0; (j < 8) && (num7 < buffer.Length); j++)
                            {
                                // For example, a control byte of 0x05 means a reference, a
                                // literal, a reference and then five literals.
                                bool flag = (num10 & 1) == 1;
                                num10 = num10 >> 1;
                                if (flag)
                                {
                                    // A reference needs two more bytes. If the input ends first,
                                    // the control group stops here instead of reading past the
                                    // array.
                                    if ((index + 1) >= p_InBufferArr.Length)
                                    {
                                        break;
                                    }
                                    int num12 = p_InBufferArr[index++] & 0xff;
                                    int num13 = p_InBufferArr[index++] & 0xff;
                                    // A reference is two bytes: a 12-bit dictionary offset
                                    // followed by a 4-bit length, to which 2 is added. For
                                    // example, 0xAB 0xCD gives offset 0xABC and 15 bytes to copy.
                                    int num14 = (num12 << 4) | (num13 >> 4);
                                    int num15 = (num13 & 15) + 2;
                                    try
                                    {
                                        // num14 has 12 bits, so it is at most 0xFFF and the first
                                        // read lies inside the dictionary.
                                        int num16 = num14;
                                        for (int k = 0; (k < num15) && (num7 < buffer.Length); k++)
                                        {
                                            buffer[num7++] = buffer2[num16];
                                            // Every byte copied out is also written back into the
                                            // 4096-byte ring dictionary, and both positions wrap
                                            // modulo 4096. Later references can then point at text
                                            // produced by earlier ones, including overlapping
                                            // runs.
                                            buffer2[num8] = buffer2[num16];
                                            num8++;
                                            num8 = num8 % 0x1000;
                                            num16++;
                                            num16 = num16 % 0x1000;
                                        }
                                        continue;
                                    }
                                    catch (Exception exception6)
                                    {
                                        // An error while copying a reference is logged, and
                                        // decoding moves on to the next flag bit.
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(exception6.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(exception6.StackTrace);
                                        continue;
                                    }
                                }
                                // A literal flag with no input byte left ends the control group.
                                if (index >= p_InBufferArr.Length)
                                {
                                    break;
                                }
                                // A literal is written to both the dictionary and the output, and
                                // both positions advance by one.
                                buffer2[num8] = p_InBufferArr[index];
                                num8++;
                                num8 = num8 % 0x1000;
                                buffer[num7++] = p_InBufferArr[index++];
                            }
                        }
                        // A size mismatch is only logged. The partly decoded buffer is still
                        // returned as the body with a result of true.
                        if (num7 != num)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + num.ToString() + " bytes, got " + num7.ToString() + "bytes");
                        }
                        p_StrValue = Encoding.UTF8.GetString(buffer);
                        return true;
                    }
                    // For this signature the payload after the 16-byte header is stored as is and
                    // is returned without decompression.
                    if (num2 == 0x414c454d)
                    {
                        // An input shorter than 16 bytes already made ReadInt32 throw, so this
                        // length is never negative.
                        buffer = new byte[p_InBufferArr.Length - 0x10];
                        Array.Copy(p_InBufferArr, 0x10, buffer, 0, p_InBufferArr.Length - 0x10);
                        p_StrValue = Encoding.UTF8.GetString(buffer);
                        return true;
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // This block runs on every path, including both early returns, so the reader
                    // and the stream are always closed.
                    if (reader != null)
                    {
                        reader.Close();
                        reader = null;
                    }
                    if (input != null)
                    {
                        input.Close();
                        input = null;
                    }
                    buffer = null;
                    s = null;
                    buffer2 = null;
                }
                return false;
            }
        /// <summary>
        /// Expands a compressed RTF body using the same reference layout as LzfuDecoderVersion2: a
        /// 12-bit offset and a 4-bit length into a 4096-byte ring dictionary preloaded with an RTF
        /// prefix. It reads the four header integers and caps the output at a size derived from the
        /// header and the input length. It then appends two closing braces and a NUL and converts
        /// the bytes to text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool lzfuDecoder(byte[] p_InBufferArr, out string p_StrValue)
            {
                p_StrValue = null;
                byte[] buffer = new byte[0x1000];
                // writePosition is the next dictionary slot, and num is the count of bytes in
                // bufferOut.
                uint writePosition = 0;
                uint num = 0;
                lzfuheader header = new lzfuheader();
                string str = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}";
                str = str + "{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscrip";
                str = str + "t \\fdecor MS Sans SerifSymbolArialTimes New Rom";
                str = str + "anCourier{\\colortbl\\red0\\green0\\blue0\r\n\\p";
                str = str + "ar \\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";
                // Each char is cast to a byte, which keeps its low 8 bits. The prefix is ASCII, so
                // every character fits.
                for (int i = 0; i < str.Length; i++)
                {
                    buffer[i] = (byte)str[i];
                }
                // A null or short input returns true with a null value, so callers cannot tell it
                // apart from an empty body by the return value alone.
                if ((p_InBufferArr == null) || (p_InBufferArr.Length < 0x10))
                {
                    return true;
                }
                // BitConverter reads these integers in the machine's byte order.
                header.cbSize = BitConverter.ToUInt32(p_InBufferArr, 0);
                header.cbRawSize = BitConverter.ToUInt32(p_InBufferArr, 4);
                header.dwMagic = BitConverter.ToUInt32(p_InBufferArr, 8);
                header.dwCRC = BitConverter.ToUInt32(p_InBufferArr, 12);
                // Reading the dictionary starts at the position just past the preloaded RTF
                // prefix, so the first back-references resolve into that prefix. Changing the
                // prefix string means this start offset no longer matches it.
                uint readPosition = 0xcf;
                try
                {
                    writePosition = readPosition;
                    // The header size is used only up to the array length. For example, a header
                    // size of 5000 on a 300-byte array stops reading at 300.
                    uint compressedEnd = Math.Min(header.cbSize, (uint)p_InBufferArr.Length);
                    // Each compressed byte expands to at most eight output bytes.
                    long rawSize = Math.Min((long)header.cbRawSize, Math.Max(0L, (long)compressedEnd - 0x10) * 8);
                    // Twenty spare bytes stay past the capped raw size. The output limit below
                    // keeps three of them free, so the two closing braces and the terminating zero
                    // written after the loop always fit.
                    byte[] bufferOut = new byte[rawSize + 20];
                    // For example, a cbRawSize of 1000 with compressedEnd 100 gives min(1000, 84 ×
                    // 8) = 672. That makes a 692-byte buffer and a limit of 689, leaving indexes
                    // 689 to 691 for the trailing bytes.
                    uint outputLimit = (uint)(bufferOut.Length - 3);
                    uint index = 0;
                    while ((index + 0x11) < compressedEnd)
                    {
                        // The control byte sits 16 bytes past the loop index, because the index
                        // counts from the end of the header. The loop stops 17 bytes before the
                        // compressed end so that a two-byte reference can still be read.
                        byte num5 = p_InBufferArr[index + 0x10];
                        // index now points at the first item after the control byte.
                        index++;
                        // num6 is a one-bit mask shifted left on each pass. After 0x80 the byte
                        // cast makes it 0, which ends the group after eight flags.
                        for (byte num6 = 1; (num6 != 0) && ((index + 0x11) < compressedEnd); num6 = (byte)(num6 << 1))
                        {
                            if ((num6 & num5) == num6)
                            {
                                // The loop condition keeps index + 17 below compressedEnd, so both
                                // bytes at index + 16 and index + 17 exist.
                                ushort num7 = BitConverter.ToUInt16(p_InBufferArr, (int)(index + 0x10));
                                index += 2;
                                // The stored reference is big-endian, so the two bytes are swapped
                                // before splitting. The top 12 bits are the dictionary offset and
                                // the low 4 bits plus 2 are the run length. For example, bytes
                                // 0x12 0x34 give offset 0x123 and length 6.
                                num7 = (ushort)((((num7 & 0xff00) >> 8) + ((num7 & 0xff) << 8)));
                                ushort num8 = (ushort)((num7 & 0xfff0) >> 4);
                                ushort num9 = (ushort)((num7 & 15) + 2);
                                for (uint j = 0; j < num9; j++)
                                {
                                    // Reads wrap modulo 4096, and num8 is at most 0xFFF because of
                                    // the 12-bit mask.
                                    byte num10 = buffer[(num8 + j) % 0x1000];
                                    buffer[writePosition] = num10;
                                    writePosition = (writePosition + 1) % 0x1000;
                                    // Past the limit, bytes still go into the dictionary but not
                                    // into the output, so later references still resolve.
                                    if (num < outputLimit)
                                    {
                                        bufferOut[num] = num10;
                                        num++;
                                    }
                                }
                            }
                            else
                            {
                                // A literal byte is read from the same offset and added to the
                                // dictionary, and to the output under the same limit.
                                byte num11 = p_InBufferArr[index + 0x10];
                                index++;
                                buffer[writePosition] = num11;
                                writePosition = (writePosition + 1) % 0x1000;
                                if (num < outputLimit)
                                {
                                    bufferOut[num] = num11;
                                    num++;
                                }
                            }
                        }
                    }
                     // Two closing braces and a zero byte are appended after the decoded text.
                     // There is always room for them because the output limit left the last three
                     // bytes free.
                     bufferOut[num] = 0x7d;
                     num++;
                     bufferOut[num] = 0x7d;
                     num++;
                     bufferOut[num] = 0;
                     num++;
                     // The decoded bytes are treated as ISO-8859-1 and re-encoded as UTF-8. The
                     // trailing zero written above is then trimmed off the string.
                     p_StrValue = Encoding.UTF8.GetString(Encoding.Convert(Encoding.GetEncoding("iso-8859-1"), Encoding.UTF8, bufferOut));
                    p_StrValue = p_StrValue.TrimEnd(new char[] { '\0' });
                }
                catch (Exception)
                {
                }
                // The result is true even when an exception was swallowed. In that case the value
                // stays null or holds only a partial result.
                return true;
            }
        /// <summary>
        /// Adds this record as a row of its folder's table in hshFidDatatableMap, keyed by
        /// strFolderId. For a folder not yet in the map, a new table gets its columns from
        /// InitializeDatatable. That table is stored only when both that step and SetValues
        /// succeed, so a stop request or a failure leaves no table behind. A record whose folder id
        /// was never set is filed under the empty string from the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddItemToGlobalHash()
            {
                bool flag = false;
                DataTable hashtable = null;
                try
                {
                    if (this.m_appVariables.hshFidDatatableMap.Contains(this.strFolderId))
                    {
                        hashtable = (DataTable)this.m_appVariables.hshFidDatatableMap[this.strFolderId];
                        flag = this.SetValues(ref hashtable);
                        if (flag)
                        {
                            // The table from the map is the same object SetValues added the row
                            // to, so this store puts back the same reference.
                            this.m_appVariables.hshFidDatatableMap[this.strFolderId] = hashtable;
                        }
                    }
                    else
                    {
                        hashtable = new DataTable();
                        flag = this.InitializeDatatable(ref hashtable);
                        if (flag)
                        {
                            flag = this.SetValues(ref hashtable);
                        }
                        if (flag)
                        {
                            this.m_appVariables.hshFidDatatableMap[this.strFolderId] = hashtable;
                        }
                    }
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
                }
                return flag;
            }
        /// <summary>
        /// Records one pair of property number and dispatch id in the mailbox's
        /// m_extendedPropertyNameMapping, creating that table on first use. The values come from
        /// the PropNumber and PropDispId columns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddPropertyMappingToGlobalHash_2013(ref Dictionary<string, ArrayList> p_dictColVal, string f_strMailboxId)
            {
                bool flag = false;
                ArrayList list = null;
                string str = null;
                string str2 = null;
                Hashtable hashtable = null;
                try
                {
                    // A missing or null column leaves its value null, which blocks the mapping
                    // below.
                    if (p_dictColVal.ContainsKey("PropNumber"))
                    {
                        list = p_dictColVal["PropNumber"];
                        if ((list != null) && (list[0] != null))
                        {
                            str = list[0].ToString();
                        }
                    }
                    if (p_dictColVal.ContainsKey("PropDispId"))
                    {
                        list = p_dictColVal["PropDispId"];
                        if ((list != null) && (list[0] != null))
                        {
                            str2 = list[0].ToString();
                        }
                    }
                    // A mapping is recorded only when the mailbox id, property number and dispatch
                    // id are all present, and the dispatch id is not the text "NULL".
                    if (((!string.IsNullOrEmpty(f_strMailboxId)) && (!string.IsNullOrEmpty(str))) && ((!string.IsNullOrEmpty(str2)) && (str2.ToUpper() != "NULL")))
                    {
                        // When the mailbox already has a mapping table, the pair goes into it and
                        // the method returns at once.
                        if (((m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox) != null) && ((m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_extendedPropertyNameMapping != null))
                        {
                            hashtable = (m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_extendedPropertyNameMapping;
                            // The first dispatch id seen for a property number is kept, and later
                            // duplicates are ignored.
                            if ((hashtable != null) && !hashtable.ContainsKey(str))
                            {
                                hashtable.Add(str, str2);
                            }
                            return flag;
                        }
                        // Otherwise a new table holding only this pair becomes the mailbox's
                        // mapping.
                        hashtable = new Hashtable();
                        hashtable.Add(str, str2);
                        (m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_extendedPropertyNameMapping = hashtable;
                    }
                    // Every path returns false, even after a mapping is added.
                    return flag;
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
                }
                return flag;
            }
        /// <summary>
        /// Adds this record's id, local page key and folder id as a row of the mailbox's
        /// m_dtabItems, creating a three-column table on first use. An empty mailbox id does
        /// nothing and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddItemToGlobalHash_2013(string f_strMailboxId)
            {
                bool flag = false;
                DataTable p_dtabFolderItems = null;
                try
                {
                    if (!string.IsNullOrEmpty(f_strMailboxId))
                    {
                        if ((m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox) != null && 
                            (m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_dtabItems != null)
                        {
                            p_dtabFolderItems = (m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_dtabItems;
                            // An existing table is filled in place, so it is not stored again.
                            flag = this.SetValues_2013(ref p_dtabFolderItems, f_strMailboxId);
                        }
                        else
                        {
                            p_dtabFolderItems = new DataTable();
                            flag = this.InitializeDatatable_2013(ref p_dtabFolderItems);
                            if (flag)
                            {
                                flag = this.SetValues_2013(ref p_dtabFolderItems, f_strMailboxId);
                            }
                            // A new table is attached to the mailbox only after SetValues_2013
                            // succeeds, so a stop request leaves m_dtabItems unset.
                            if (flag)
                            {
                                (m_appVariables.hshMailbox[f_strMailboxId] as EdbMailbox).m_dtabItems = p_dtabFolderItems;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace.ToString());
                }
                return flag;
            }
        /// <summary>
        /// Fills one new row of the 13-column folder table from this record and appends it,
        /// normalising strType on the way. Booleans and Importance are written as text, such as
        /// "True" and "1".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetValues(ref DataTable p_dtabFolderItems)
        {
            bool flag = false;
            try
            {
                // When a stop has been requested, no row is added and false is returned, so the
                // caller does not store the table.
                if (m_appVariables.isStopEventRaised)
                    return false;
                DataRow row;
                if (p_dtabFolderItems != null)
                {
                    // NewRow only creates a row with the table's schema. Nothing is in the table
                    // until Rows.Add below.
                    row = p_dtabFolderItems.NewRow();
                    // Size, Id, From, Subject, Date, FolderID, Has Attachment, Read and Importance
                    // are always written. Type, FollowUp, Sensitivity and MessageID are written
                    // only when their field is not null, though Type is also filled below for
                    // unknown or empty types.
                    row["Size"] = this.Size;
                    row["Id"] = this.strMessageIndexId;
                    row["From"] = this.strSenderDisplayName;
                    row["Subject"] = this.strSubject;
                    if (this.strType != null)
                    {
                        row["Type"] = this.strType;
                    }
                    row["Date"] = this.SentOn;
                    row["FolderID"] = this.strFolderId;
                    row["Has Attachment"] = this.boolHasAttachment.ToString();
                    row["Read"] = this.boolRead.ToString();
                    if (this.FlagRequest != null)
                    {
                        row["FollowUp"] = this.FlagRequest;
                    }
                    row["Importance"] = this.Importance.ToString();
                    if (this.strSensitivity != null)
                    {
                        row["Sensitivity"] = this.strSensitivity.ToString();
                    }
                    if (this.strMessageID != null)
                    {
                        row["MessageID"] = this.strMessageID;
                    }
                    if (!string.IsNullOrEmpty(this.strType))
                    {
                        // A one-element char array holds '\0', so trailing NUL characters are
                        // trimmed from the type before it is compared.
                        this.strType = this.strType.Trim(new char[1]);
                        // Known item classes are kept as they are, and the document and sticky
                        // note classes match by substring. Any other class, or an empty one, is
                        // stored as "IPM.Note".
                        if (((((((this.strType == "IPM.Note") || (this.strType == "IPM.Appointment")) || ((this.strType == "IPM.Post") || (this.strType == "IPM.Activity"))) || (((this.strType == "IPM.Contact") || (this.strType == "IPM.Task")) || ((this.strType == "IPM.Journal") || (this.strType == "IPM.Sharing")))) || this.strType.Contains("IPM.Document")) || this.strType.Contains("IPM.StickyNote")))
                        {
                            p_dtabFolderItems.Rows.Add(row);
                        }
                        else
                        {
                            // For example, "IPM.Note.Custom" matches no exact name and becomes
                            // "IPM.Note", while "IPM.Document.Word" is kept through the substring
                            // test.
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Type different : " + this.strType);
                            this.strType = "IPM.Note";
                            row["Type"] = this.strType;
                            p_dtabFolderItems.Rows.Add(row);
                        }
                    }
                    else
                    {
                        // Reached when strType is null or empty, and the row gets "IPM.Note".
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Type null : " + this.strType);
                        this.strType = "IPM.Note";
                        row["Type"] = this.strType;
                        p_dtabFolderItems.Rows.Add(row);
                    }
                }
                // True also when the table is null, although no row was added.
                flag = true;
            }
            catch (Exception exception)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
            }
            return flag;
        }
        /// <summary>
        /// Adds one three-value row to the mailbox items table unless a stop has been requested.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetValues_2013(ref DataTable p_dtabFolderItems, string p_strMailboxId)
            {
                bool flag = false;
                try
                {
                    // A stop request returns false, so AddItemToGlobalHash_2013 does not attach a
                    // new table.
                    if (m_appVariables.isStopEventRaised)
                        return false;
                    // A row is added only when the index id, folder id and local page key are all
                    // non-empty. Otherwise nothing is added, but the method still reports success.
                    if (((p_dtabFolderItems != null) && !string.IsNullOrEmpty(this.strMessageIndexId)) && (!string.IsNullOrEmpty(this.strFolderId) && !string.IsNullOrEmpty(this.strLocalPageKey)))
                    {
                        // The value order must match the column order set in
                        // InitializeDatatable_2013: Id, LocalPageKey, FolderID.
                        p_dtabFolderItems.Rows.Add(new object[] { this.strMessageIndexId, this.strLocalPageKey, this.strFolderId });
                    }
                    flag = true;
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                }
                return flag;
            }
        /// <summary>
        /// Adds the 13 columns that SetValues writes by name. Columns.Add with only a name makes
        /// string columns. Adding them twice to one table throws on the duplicate name, which is
        /// logged and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitializeDatatable(ref DataTable p_dtabFolderItems)
            {
                bool flag = false;
                try
                {
                    p_dtabFolderItems.Columns.Add("Id");
                    p_dtabFolderItems.Columns.Add("From");
                    p_dtabFolderItems.Columns.Add("Subject");
                    p_dtabFolderItems.Columns.Add("Type");
                    p_dtabFolderItems.Columns.Add("Date");
                    p_dtabFolderItems.Columns.Add("FolderID");
                    p_dtabFolderItems.Columns.Add("Has Attachment");
                    p_dtabFolderItems.Columns.Add("Read");
                    p_dtabFolderItems.Columns.Add("Importance");
                    p_dtabFolderItems.Columns.Add("FollowUp");
                    p_dtabFolderItems.Columns.Add("Sensitivity");
                    p_dtabFolderItems.Columns.Add("MessageID");
                    p_dtabFolderItems.Columns.Add("Size");
                    flag = true;
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                }
                return flag;
            }
        /// <summary>
        /// Creates the three string columns whose order the positional Rows.Add in SetValues_2013
        /// relies on. Adding them to a table that already has them fails and returns false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitializeDatatable_2013(ref DataTable p_dtabFolderItems)
            {
                bool flag = false;
                try
                {
                    p_dtabFolderItems.Columns.Add("Id");
                    p_dtabFolderItems.Columns.Add("LocalPageKey");
                    p_dtabFolderItems.Columns.Add("FolderID");
                    flag = true;
                }
                catch (Exception exception)
                {
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                    EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                }
                return flag;
            }
        /// <summary>
        /// Writes raw EML bytes to a new file at a path from the helper and returns that path. Only
        /// the raw mode writes anything. With p_boolIsRaw false, or on any error, the result is the
        /// empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateEml(object p_objEmlData, bool p_boolIsRaw)
        {
            string str = "";
            try
            {
                if (p_boolIsRaw)
                {
                    // The cast throws for data that is not a byte array, and the catch then logs
                    // it and returns the empty string.
                    byte[] bytes = (byte[])p_objEmlData;
                    str = this.m_appVariables.m_objHelper.GenerateEmlPath();
                    // A null byte array still produces an empty file at the generated path.
                    BinaryWriter writer = new BinaryWriter(new FileStream(str, FileMode.Create));
                    // FileMode.Create replaces any file already at the path.
                    if (bytes != null)
                    {
                        writer.Write(bytes);
                    }
                    // Closing the writer also closes the FileStream it wraps, so the bytes are on
                    // disk before the path is returned.
                    writer.Close();
                    return str;
                }
            }
            catch (Exception exception)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exception.StackTrace);
                return "";
            }
            return str;
        }
    }
}

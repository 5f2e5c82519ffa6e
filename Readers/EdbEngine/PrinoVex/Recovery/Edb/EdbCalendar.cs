/*
 * Builds an appointment item in m_oCalendar from one recovered calendar row, given as a dictionary
 * from column name to a list of values. Each store format has its own entry point. The 2003, 2007
 * and 2010 methods read the recurrence type, then switch on column keys to fill bodies, dates,
 * attachments and an attendee blob, which GetAttendees, TraverseRecord and searchSpecifiedChars
 * parse. The 2013 method first walks property blobs through SetProperties_2013 and then reads
 * named columns. Every entry point creates a new m_oCalendar and ends with the same start and end
 * date repair, and m_messageID must be set before a parse so attachment offsets and message ids
 * carry it. AddItemToGlobalHash runs after a parse and adds a summary row to a per-folder table
 * shared through m_appVariables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using TORTEZA;
using System.Data;
using TORTEZA.SysReader2Helper;
using System.Globalization;

namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// Class to handle messages
    /// </summary>
    public class EdbCalendar
    {
        // variable to store application parameters
        #region class variables

        private EdbEngine.ApplicationVariables m_appVariables;
        /// <summary>
        /// Object holding Item Information
        /// </summary>
        public TORTEZA.SysMessagingItems.AppointmentItem m_oCalendar;
        // Object to store message location offset
        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;
        // stores message Id
        internal string m_messageID;
        // to store attachment offsets
        internal ArrayList m_attachOffsetList;

        /// <summary>
        /// Dictionary containing messages
        /// </summary>
        internal static Hashtable m_hshCalendarMap = new Hashtable();

        /// <include file='PrinoVexLib.xml' path='class[@name="Utility.EdbCalendarAttachment"]'/>
        public EdbAttachment[] objCalenderAttachments;
        // message appointment id
        string m_strAppointmentId = null;
        // message mailbox id
        string m_mailBoxID = null;
        // folder id
        string m_strFolderId = null;
        // message subject
        string m_strSubject = null;
        // message location
        string m_strLocation = null;
        // message attendees
        string m_strAllAttendees = null;
        // message senders email address
        string m_strFrom = null;
        // message start date
        DateTime m_StartDate;
        // message end date
        DateTime m_EndDate;
        // message type (IPM appointment)
        string m_strType = null;

        /// <summary>
        /// Backs the Body property of this wrapper. The parse methods write decoded bodies to
        /// m_oCalendar instead.
        /// </summary>
        string m_strBody;
        /// <summary>
        /// Backs RTFBody. The older parse methods set it to null before each RTF decode, while the
        /// decoded text goes to m_oCalendar.RTFBody.
        /// </summary>
        string m_strRtfBody;
        /// <summary>
        /// Received time as text. SetDatatableValues copies it to the Date column only when it is
        /// not null.
        /// </summary>
        string m_strDate;

        /// <summary>
        /// Recipient arrays behind To, CC and BCC. The 2013 parser puts recipient text on
        /// m_oCalendar as strings instead.
        /// </summary>
        EdbRecipient[] m_objTo;
        EdbRecipient[] m_objCC;
        EdbRecipient[] m_objBCC;

        /// <summary>
        /// Backs Categories. Only the 2010 parser's MS8003 case writes it, as a working copy that
        /// is decoded and then copied to m_oCalendar.Categories.
        /// </summary>
        string m_strCategories;
        /// <summary>
        /// Importance of this wrapper, set to 1 by the constructor. The parsers set
        /// m_oCalendar.Importance separately, and the older formats shift it by one.
        /// </summary>
        int m_iImportance;
        /// <summary>
        /// Recurrence type on this wrapper: 1 to 4 after a valid older-format recurrence column,
        /// otherwise -1. It is copied to m_oCalendar.RecurrenceType before the column loop.
        /// </summary>
        int m_iRecurrType;
        /// <summary>
        /// Raw recurrence pattern text from the pattern column. The same text also goes to
        /// m_oCalendar.RecurrenceString.
        /// </summary>
        string m_strRecurrPattern;
        /// <summary>
        /// Backs RecurrenceState. The parsers write the recurrence state to
        /// m_oCalendar.RecurrenceState, not here.
        /// </summary>
        string m_strRecurrState;
        string m_strTimeZone;
        DateTime m_patternStartDate;
        DateTime m_patternEndDate;
        DateTime m_StartTime;
        DateTime m_EndTime;

        /// <summary>
        /// Attendee list built by GetAttendees or, in the 2010 format, by the S8058 fallback. The
        /// attendee column handler sets it to null first, so it stays null when the blob is
        /// skipped, fails to parse or has a record count that is not positive.
        /// </summary>
        ArrayList m_arrAttendees;

        #endregion

        #region class properties
        /// <summary>
        /// Attachments of an Appointment
        /// </summary>
        public EdbAttachment[] Attachments
        {
            // Returns the same array as the public field objCalenderAttachments. The parse methods
            // here put attachments on m_oCalendar.Attachments instead.
            get
            {
                return objCalenderAttachments;
            }
            internal set
            {
                objCalenderAttachments = value;
            }
        }

        /// <summary>
        /// To get Appointment ID
        /// </summary>
        public string strAppointmentId
        {
            // Filled from the N67b0 column by the 2003, 2007 and 2010 parsers. SetDatatableValues
            // writes it to the Id column.
            get
            {
                return m_strAppointmentId;
            }
            internal set
            {
                m_strAppointmentId = value;
            }
        }

        /// <summary>
        /// To get mail box id
        /// </summary>
        public string strMailBoxID
        {
            // The 2013 parser takes the mailbox id as a parameter rather than reading this
            // property.
            get
            {
                return m_mailBoxID;
            }
            internal set
            {
                m_mailBoxID = value;
            }
        }

        /// <summary>
        /// To get Folder ID
        /// </summary>
        public string strFolderId
        {
            // Filled from the Q6748 column in the older formats. AddItemToGlobalHash uses it as
            // the key of the per-folder table and returns false when it is null.
            get
            {
                return m_strFolderId;
            }
            internal set
            {
                m_strFolderId = value;
            }
        }

        /// <summary>
        /// To get the Subject of an Appointment
        /// </summary>
        public string Subject
        {
            // The parse methods and SetDatatableValues use m_oCalendar.Subject, so this value is
            // separate from the subject shown in the folder table.
            get
            {
                return m_strSubject;
            }
            set
            {
                m_strSubject = value;
            }
        }


        /// <summary>
        /// Location of Appointment
        /// </summary>
        public string Location
        {
            get
            {
                return m_strLocation;
            }
            internal set
            {
                m_strLocation = value;
            }
        }

        /// <summary>
        /// All Attendee of an Appointment
        /// </summary>
        public string AllAttendees
        {
            // Raw attendee text from the S8186 column, stored as given and not split into
            // addresses.
            get
            {
                return m_strAllAttendees;
            }
            internal set
            {
                m_strAllAttendees = value;
            }
        }

        /// <summary>
        /// To get Senders Email Id
        /// </summary>
        public string From
        {
            get
            {
                return m_strFrom;
            }
            internal set
            {
                m_strFrom = value;
            }
        }

        /// <summary>
        /// To get the Start Date of an Appointment
        /// </summary>
        public DateTime StartDate
        {
            // Separate from m_oCalendar.Start. SetDatatableValues writes the item's Start to the
            // table whatever this holds.
            get
            {
                return m_StartDate;
            }
            set
            {
                m_StartDate = value;
            }
        }

        /// <summary>
        /// To get the End Date of an Appointment
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return m_EndDate;
            }
            set
            {
                m_EndDate = value;
            }
        }

        /// <summary>
        /// To get the type of an Appintment
        /// </summary>
        public string strType
        {
            // Message class from the S1a column in the older formats. SetDatatableValues strips
            // NUL characters from it and adds a row only for two class names.
            get
            {
                return m_strType;
            }
            internal set
            {
                m_strType = value;
            }
        }
        /// <summary>
        /// Text Body of Appointment
        /// </summary>
        public string Body
        {
            get
            {
                return m_strBody;
            }
            internal set
            {
                m_strBody = value;
            }
        }
        /// <summary>
        /// RTF Body of Appointment
        /// </summary>
        public string RTFBody
        {
            get
            {
                return m_strRtfBody;
            }
            internal set
            {
                m_strRtfBody = value;
            }
        }

        /// <summary>
        /// Received time of appointment
        /// </summary>
        public string strDate
        {
            get
            {
                return m_strDate;
            }
            internal set
            {
                m_strDate = value;
            }
        }

        /// <summary>
        /// Email ids who were the recipients of the Appointment
        /// </summary>
        public EdbRecipient[] To
        {
            get
            {
                return m_objTo;
            }
            internal set
            {
                m_objTo = value;
            }
        }
        /// <summary>
        /// Email ids who stayed under the CC feild of the  Appointment
        /// </summary>
        public EdbRecipient[] CC
        {
            get
            {
                return m_objCC;
            }
            internal set
            {
                m_objCC = value;
            }
        }
        /// <summary>
        /// Email ids who stayed under the BCC feild of the Appointment
        /// </summary>
        public EdbRecipient[] BCC
        {
            get
            {
                return m_objBCC;
            }
            internal set
            {
                m_objBCC = value;
            }
        }

        /// <summary>
        /// Catergories the Appointment belongs to
        /// </summary>
        public string Categories
        {
            get
            {
                return m_strCategories;
            }
            internal set
            {
                m_strCategories = value;
            }
        }

        /// <summary>
        /// Importance of an Appointment
        /// </summary>
        public int Importance
        {
            get
            {
                return m_iImportance;
            }
            set
            {
                m_iImportance = value;
            }
        }

        /// <summary>
        /// Contains Recurrence type value for calendar msgs , this is used as flag to indicate that 
        /// whether to apply given date range or to fetch whole details in case of recurrence appointments.
        /// </summary>
        public int RecurrenceType
        {
            // The older parsers set this to 1 to 4 from their recurrence column, or to -1. The
            // 2013 parser sets m_oCalendar.RecurrenceType from the blob instead.
            get
            {
                return m_iRecurrType;
            }
            internal set
            {
                m_iRecurrType = value;
            }
        }

        /// <summary>
        /// Contains Reocurrence Pattern
        /// </summary>
        public string RecurrencePattern
        {
            get
            {
                return m_strRecurrPattern;
            }
            internal set
            {
                m_strRecurrPattern = value;
            }
        }

        /// <summary>
        /// Contains Recurrence state value
        /// </summary>
        public string RecurrenceState
        {
            get
            {
                return m_strRecurrState;
            }
            internal set
            {
                m_strRecurrState = value;
            }
        }

        /// <summary>
        /// Time zone of appointment
        /// </summary>
        public string TimeZone
        {
            get
            {
                return m_strTimeZone;
            }
            internal set
            {
                m_strTimeZone = value;
            }
        }

        /// <summary>
        /// Pattern start Date of an appointment 
        /// </summary>
        public DateTime PatternStartDate
        {
            get
            {
                return m_patternStartDate;
            }
            internal set
            {
                m_patternStartDate = value;
            }

        }

        /// <summary>
        /// Pattern end Date of an appointment
        /// </summary>
        public DateTime PatternEndDate
        {
            get
            {
                return m_patternEndDate;
            }
            internal set
            {
                m_patternEndDate = value;
            }
        }

        /// <summary>
        /// Specifies the appointment start time in file format
        /// </summary>
        public DateTime StartTime
        {
            get
            {
                return m_StartTime;
            }
            set
            {
                m_StartTime = value;
            }
        }
        /// <summary>
        /// Specifies the appointment end time in file format
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;
            }
        }

        /// <summary>
        /// Read-only list of Attendee objects, each with only Name set by the code here. It is null
        /// when neither the attendee blob nor the fallback produced a list.
        /// </summary>
        public ArrayList Attendees
        {
            get
            {
                return m_arrAttendees;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the shared application variables, which supply the helper, the mailbox map and the
        /// per-folder table map to the other methods. m_oCalendar is not created here. A
        /// SetMessageTableFields method must run first, before AddItemToGlobalHash or
        /// SetPropertiesFromViewTable uses the item.
        /// </summary>
        internal EdbCalendar(EdbEngine.ApplicationVariables p_appVariables)
        {
            // set reference to application parameters
            m_appVariables = p_appVariables;
            // inherited from generic message pkgs.. but not used in edb calendar item
            this.Importance = 1;
        }

        /// <summary>
        /// Returns true when the UTF-16 encoding of the text has a zero high byte in its first one
        /// or two chars. For example, "AB" encodes to 41 00 42 00, which gives true. Empty text
        /// returns false.
        /// </summary>
        private bool IsUnicodeEncodingAlternate(String p_strText)
        {
            bool m_bResult = false;
            // UnicodeEncoding with default settings is little-endian and GetBytes adds no
            // byte-order mark, so byte 1 is the high byte of the first char and byte 3 the high
            // byte of the second.
            UnicodeEncoding m_objUniCodeEncoding = new UnicodeEncoding();
            try
            {
                byte[] m_Bytes = m_objUniCodeEncoding.GetBytes(p_strText);

                if (m_Bytes.Length >= 4)
                {
                    if (m_Bytes[1] == 0 && m_Bytes[3] == 0)
                        return true;
                }
                else if (m_Bytes.Length < 4 && m_Bytes.Length >= 1)
                {
                    // UTF-16 output has an even length, so this branch sees exactly one char, two
                    // bytes. For example, "A" gives 41 00 and returns true.
                    if (m_Bytes[1] == 0)
                        return true;
                }
            }
            catch (Exception exp)
            {
                // GetBytes throws ArgumentNullException for a null string. The error is logged and
                // false is returned, so a null text counts as not UTF-16.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return m_bResult;
        }

        /// <summary>
        /// Decodes the UTF-16 bytes of the text as ASCII, so each char becomes its low byte
        /// followed by its high byte. For example, "AB" becomes "A\0B\0". Bytes above 0x7F become
        /// '?'.
        /// </summary>
        private String ConvertAssciStringFromUnicode(string strUnicode)
        {
            // Stays empty if the conversion throws, so callers get an empty string, not null, on
            // failure.
            string m_AcssiiString = "";
            UnicodeEncoding m_UniCodeEncoding = new UnicodeEncoding();
            ASCIIEncoding m_asciiEncoding = new ASCIIEncoding();
            try
            {
                byte[] m_Bytes = m_UniCodeEncoding.GetBytes(strUnicode);
                m_AcssiiString = m_asciiEncoding.GetString(m_Bytes);
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return m_AcssiiString;
        }

        /// <summary>
        /// Converts a hex string, with or without a "0x" prefix, to bytes. For example, "0x0A1B"
        /// gives { 0x0A, 0x1B }. An odd trailing digit is dropped, and a non-hex pair throws a
        /// FormatException to the caller.
        /// </summary>
        static void ParseHexString(string text, out Byte[] byteArray)
        {
            // Set first so the out value is null if the prefix test throws, for example on null
            // text. The exception still reaches the caller.
            byteArray = null;
            // The prefix test ignores case, so "0X0A" is handled the same as "0x0A".
            if (text.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
            {
                text = text.Substring(2);
            }

            int numChars = text.Length;
            int numBytes = numChars / 2;
            // An empty string, or "0x" alone, gives an empty array rather than null. Callers that
            // check only for null still go on with zero bytes.
            byteArray = new byte[numBytes];
            for (int i = 0; i < numBytes; ++i)
            {
                // Each pair starts at an even offset in the unprefixed text. For example, for
                // "0A1B" byte 0 comes from "0A" at offset 0 and byte 1 from "1B" at offset 2.
                // NumberStyles.HexNumber also allows surrounding white space, so " A" parses as
                // 0x0A.
                byteArray[i] = byte.Parse(text.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
        }

        /// <summary>
        /// to check string contains only ascii char or with unicode
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool IsASCII(string value)
        {
            // UTF-8 uses one byte per char only for chars below 0x80, so equal counts mean the
            // text is pure ASCII.
            return Encoding.UTF8.GetByteCount(value) == value.Length;
        }

        /// <summary>
        ///  search for the given strings in specified strings is serach  should be done front or reverse direction
        /// </summary>
        /// <param name="p_memStrm"></param>
        /// <param name="p_binRead"></param>
        /// <param name="p_searchParam"></param>
        /// <returns></returns>
        private static bool searchSpecifiedChars(ref Stream p_memStrm, ref BinaryReader p_binRead, ref SearchCriteria p_searchParam)
        {
            // The criteria arrays are read in parallel by index: the value to find, whether it is
            // a 2-byte value, whether to reset the position, and the direction, where true means
            // forward. Each value is searched for from where the previous match left the stream.
            // The method returns true only once the last value matches.
            bool retVal = false;

            if (p_memStrm == null && p_binRead == null && p_searchParam.bResetPos == null &&
               p_searchParam.i16charsTosearch == null && p_searchParam.bsearchDir == null &&
               p_searchParam.bIsUnicodeChar == null && p_searchParam.i16charsTosearch.Length != p_searchParam.bsearchDir.Length &&
               p_searchParam.bsearchDir.Length != p_searchParam.bIsUnicodeChar.Length && p_searchParam.bIsUnicodeChar.Length != p_searchParam.bResetPos.Length)
            {
                return retVal;
            }
            // index is the criteria entry being searched for. It starts at 0, which also serves as
            // the starting stream position below.
            int index = 0;
            int readBytes = 0;

            Int16 ch;
            // Set once a backward reset has moved to the stream end, so later reads for the same
            // entry keep going backward instead of jumping to the end again. A match clears it so
            // the next entry may reset.
            bool poschanged = false;

            // lPosfound is replaced on every call, so results from an earlier search with the same
            // criteria are lost.
            p_searchParam.lPosfound = new long[p_searchParam.i16charsTosearch.Length];

            // The search always begins at offset 0 unless a reset entry moves it.
            p_memStrm.Position = index;
            // The loop ends when the last entry matches, when the stream has too few bytes for the
            // next read, or when a backward search reaches the first bytes.
            while (index < p_searchParam.i16charsTosearch.Length)
            {
                // A reset with forward direction restarts the search for this character at the
                // start of the stream.
                if (p_searchParam.bResetPos[index] && p_searchParam.bsearchDir[index])
                {
                    p_memStrm.Position = 0;
                }
                else if (p_searchParam.bResetPos[index] && !p_searchParam.bsearchDir[index] && !poschanged)
                {
                    // A backward search starts with the last two bytes of the stream. For example,
                    // in a 20-byte stream the first 2-byte read covers bytes 18 and 19.
                    p_memStrm.Seek(-2, SeekOrigin.End);
                    poschanged = true;
                }
                // A 2-byte read needs two bytes left. At the end of the stream the loop stops and
                // reports no match.
                if (p_searchParam.bIsUnicodeChar[index] && p_memStrm.Position + 2 <= p_memStrm.Length)
                {
                    // The two bytes are read little-endian, so bytes 40 00 give 0x0040.
                    ch = (Int16)p_binRead.ReadUInt16();
                    readBytes += 2;
                }
                else
                {
                    // A single-byte read also requires one further byte to remain after it, so the
                    // last byte of the stream is never compared.
                    if (!p_searchParam.bIsUnicodeChar[index] && p_memStrm.Position + 1 < p_memStrm.Length)
                    {
                        // The byte is widened to a value from 0 to 255, so a single-byte search
                        // for a value above 0xFF cannot match.
                        ch = p_binRead.ReadByte();
                        readBytes += 1;
                    }
                    else
                    {
                        // The break leaves lPosfound for this entry as the last comparison set it,
                        // or at its default of 0 if no read was made for it.
                        retVal = false;
                        break;
                    }
                }
                if (ch == p_searchParam.i16charsTosearch[index])
                {
                    if (p_searchParam.bIsUnicodeChar[index])
                    {
                        // Records where the matched character begins, not where the reader now
                        // stands.
                        p_searchParam.lPosfound[index] = p_memStrm.Position - 2;
                    }
                    else
                    {
                        p_searchParam.lPosfound[index] = p_memStrm.Position - 1;
                    }
                    // Cleared so the next entry may do its own backward reset to the end.
                    poschanged = false;
                    // With one entry, as in each call in this file, the first match ends the
                    // search.
                    if ((index + 1) == p_searchParam.i16charsTosearch.Length)
                    {
                        retVal = true;
                        break;
                    }
                    else
                    {
                        // The next entry is sought from the current position, just past the match.
                        // The checks below already use the new entry's direction and size, so
                        // after a 2-byte forward match on bytes 10 and 11, a following 2-byte
                        // forward entry starts reading at 11.
                        index++;
                    }
                }
                else
                {
                    // -1 marks a miss for this character. Callers test lPosfound against -1, so a
                    // non-matching last read leaves -1.
                    p_searchParam.lPosfound[index] = -1;
                }

                // A backward search stops near the start rather than seeking before position 0.
                if (!p_searchParam.bsearchDir[index] && p_memStrm.Position <= 3)
                {
                    // With a backward direction, the loop ends without a match once a read leaves
                    // the position at 3 or less.
                    break;
                }

                // After a 2-byte read, a forward search steps back one byte so the next read
                // starts one byte further on. This finds 16-bit values at odd offsets too. For
                // example, reads start at 0, 1, 2 and so on.
                if (p_searchParam.bIsUnicodeChar[index] && p_searchParam.bsearchDir[index])
                {
                    // For example, a read of bytes 10 and 11 leaves the position at 12. Stepping
                    // back to 11 makes the next read cover bytes 11 and 12.
                    p_memStrm.Position = p_memStrm.Position - 1;
                }
                else if(p_searchParam.bIsUnicodeChar[index] && !p_searchParam.bsearchDir[index] && (p_memStrm.Position-3)>0)
                {
                    // A backward 2-byte search moves its start one byte earlier each time. For
                    // example, after reading bytes 100 and 101 the position is 102, and stepping
                    // back 3 gives 99, so the next read covers 99 and 100.
                    p_memStrm.Position = p_memStrm.Position - 3;
                }
            }
            // Only the return value says whether every entry matched. Per-entry offsets stay in
            // p_searchParam.lPosfound for the caller to test against -1.
            return retVal;
        }

        /// <summary>
        /// To travel in the record entries one by one to read the value
        /// </summary>
        /// <param name="p_btRec"></param>
        /// <param name="p_intFlag"></param>
        /// <param name="p_strName"></param>
        /// <param name="p_strEmail"></param>
        /// <returns></returns>
        private static bool TraverseRecord(ref byte[] p_btRec, ref byte p_intFlag, out string p_strName, out string p_strEmail)
        {
            // Stays false for a flag outside the two known groups, so the caller drops that
            // record.
            bool bResult = false;
            // The out strings start empty so they hold a defined value even when the buffer fails
            // to parse.
            p_strName = "";
            p_strEmail = "";
            try
            {
                // The stream wraps only this record's bytes, so positions below are offsets within
                // the record. An empty buffer makes the first read throw, and the outer handler
                // returns false.
                Stream memStrm = new MemoryStream(p_btRec);
                BinaryReader binMemoryReader = new BinaryReader(memStrm);

                // These flags select the layout with a name first and an address after it.
                if (p_intFlag == 0xD1 || p_intFlag == 0xB1 || p_intFlag == 0x91)
                {
                    //to read name
                    //start

                    StringBuilder strNameBuilder = new StringBuilder();
                    // The name is first read as single-byte characters up to a zero byte.
                    byte cNh = binMemoryReader.ReadByte();
                    // The loop exits without appending the byte that brought the position to the
                    // end, so the last byte of the buffer is never part of the name.
                    while (cNh != 0 && memStrm.Position < memStrm.Length)
                    {
                        // Each byte becomes the char with the same code. For example, 0x41 gives
                        // "A" and 0xE9 gives "é".
                        strNameBuilder.Append(char.ConvertFromUtf32(cNh));
                        cNh = binMemoryReader.ReadByte();
                    }
                    p_strName = strNameBuilder.ToString();

                    // The builder is cleared and reused for the UTF-16 copy of the name.
                    strNameBuilder.Length = 0;
                    // A UTF-16 copy of the name follows. It replaces the single-byte one only if
                    // every char is in the ASCII range; otherwise the single-byte name stands.
                    Int16 ch = binMemoryReader.ReadInt16();
                    // If fewer than two bytes remain after the single-byte name, the read above
                    // throws and the outer handler returns false, although p_strName already holds
                    // the name. A 16-bit value that ends exactly at the buffer end is read but not
                    // appended.
                    while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                    {
                        strNameBuilder.Append((char)ch);
                        ch = binMemoryReader.ReadInt16();
                    }
                    string tempName = strNameBuilder.ToString();

                    // An empty UTF-16 copy passes IsASCII, because zero bytes equal zero chars. A
                    // copy that starts with 00 00 therefore replaces the single-byte name with an
                    // empty string.
                    if (IsASCII(tempName))
                    {
                        p_strName = tempName;
                    }
                    // The record counts as read once the name is parsed, even if no address is
                    // found below.
                    bResult = true;
                    //end
                    //to read email address
                    //start

                    try
                    {
                        #region RecvAll
                        // Errors from here on are caught by the inner handler, so a failure while
                        // looking for the address leaves the name and the true result in place.
                        // lrecvPos is kept for the fallback read further down.
                        long lrecvPos = binMemoryReader.BaseStream.Position;
                        ch = binMemoryReader.ReadInt16();
                        // 0x0C marks the address block. If the next value is not 0x0C, the reader
                        // skips one more zero-terminated UTF-16 string and tests the value after
                        // it.
                        if (ch != 0x0C)
                        {
                            // Skips the rest of a UTF-16 string. The value that ends the loop is
                            // its zero terminator.
                            while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                            {
                                ch = binMemoryReader.ReadInt16();
                            }
                            // The value after that terminator is the one tested against 0x0C next.
                            ch = binMemoryReader.ReadInt16();
                        }

                        // At least two bytes must also remain after the marker, or the address
                        // read is skipped and only the fallback can supply one.
                        if (ch == 0x0C && memStrm.Position + 2 <= memStrm.Length)
                        {
                            // 9 bytes sit between the 0x0C marker and the address string; they are
                            // skipped, not read.
                            binMemoryReader.BaseStream.Seek(9, SeekOrigin.Current);
                            strNameBuilder.Length = 0;
                            ch = binMemoryReader.ReadInt16();
                            // Reads the candidate address up to a zero value or until fewer than
                            // two bytes remain.
                            while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                            {
                                strNameBuilder.Append((char)ch);
                                ch = binMemoryReader.ReadInt16();
                            }
                            p_strEmail = strNameBuilder.ToString();
                            // A string without '@' is taken as not being an address, and the next
                            // UTF-16 string is tried once.
                            if (!p_strEmail.Contains("@"))
                            {
                                strNameBuilder.Length = 0;
                                ch = binMemoryReader.ReadInt16();
                                while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                                {
                                    strNameBuilder.Append((char)ch);
                                    ch = binMemoryReader.ReadInt16();
                                }
                                p_strEmail = strNameBuilder.ToString();
                            }
                            // ToLower uses the current culture.
                            p_strEmail = p_strEmail.ToLower();
                            // The address is returned lower-cased, or empty if it still lacks '@'.
                            if (!p_strEmail.Contains("@"))
                                p_strEmail = "";
                        }

                        // Fallback: from the saved position, skip 7 bytes, read a 16-bit length,
                        // skip that many bytes and read one UTF-16 string as the address.
                        if (p_strEmail == "" && memStrm.Position + 2 <= memStrm.Length)
                        {
                            // reader1 is the same reader object, not a copy, so the position
                            // changes below also move binMemoryReader.
                            BinaryReader reader1 = binMemoryReader;
                            reader1.BaseStream.Position = lrecvPos;
                            reader1.BaseStream.Position += 7;
                            // The length is a signed 16-bit value read at lrecvPos + 7. For
                            // example, with lrecvPos 20 the length is read from bytes 27 and 28,
                            // leaving the position at 29.
                            int reclen = reader1.ReadInt16();
                            // Continuing the example, a length of 10 gives 29 + 10 - 2 = 37. If
                            // the record is at least 37 bytes long, the reader jumps to 39 and
                            // reads the address there.
                            if (memStrm.Position + reclen - 2 <= memStrm.Length)
                            {
                                reader1.BaseStream.Position += reclen;
                                ch = binMemoryReader.ReadInt16();

                                strNameBuilder.Length = 0;
                                while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                                {
                                    strNameBuilder.Append((char)ch);
                                    ch = binMemoryReader.ReadInt16();
                                }
                                p_strEmail = strNameBuilder.ToString();
                                // A fallback string without '@' is dropped too, so the address
                                // stays empty.
                                if (!p_strEmail.Contains("@"))
                                {
                                    p_strEmail = "";
                                }
                            }
                        }
                        #endregion
                    }
                    catch (Exception objException) { }
                }
                else if (p_intFlag == 0x18 || p_intFlag == 0xBB || p_intFlag == 0xDB || p_intFlag == 0x10 || p_intFlag == 0x9B)
                {
                    // For these flags the record holds only an address, with no name, so p_strName
                    // stays empty.
                    StringBuilder strEmaiBuilder = new StringBuilder();

                    // Kept so the record can be reread as single-byte text if the UTF-16 read
                    // gives no address.
                    long lInitPos = binMemoryReader.BaseStream.Position;

                    Int16 ch = binMemoryReader.ReadInt16();
                    while (ch != 0 && memStrm.Position + 2 <= memStrm.Length)
                    {
                        strEmaiBuilder.Append((char)ch);
                        ch = binMemoryReader.ReadInt16();
                    }
                    p_strEmail = strEmaiBuilder.ToString();
                    p_strEmail = p_strEmail.ToLower();

                    //If Email string does not contain @, search for '@' as a unicode char and as a single byte char
                    //and read the email id as single byte chars.

                    SearchCriteria objSearchCriteria = new SearchCriteria();
                    // 0x40 is '@'. Both searches start at offset 0, one as a 2-byte value and one
                    // as a single byte.
                    objSearchCriteria.i16charsTosearch = new Int16[] { 0x40 };
                    objSearchCriteria.bIsUnicodeChar = new bool[] { true };
                    objSearchCriteria.bResetPos = new bool[] { false };
                    objSearchCriteria.bsearchDir = new bool[] { true };
                    objSearchCriteria.lPosfound = null;
                    // Each search sets the stream position back to 0 before it starts, so this
                    // search does not change where the next one begins.
                    searchSpecifiedChars(ref memStrm, ref binMemoryReader, ref objSearchCriteria);

                    SearchCriteria objSearchCriteria2 = new SearchCriteria();
                    objSearchCriteria2.i16charsTosearch = new Int16[] { 0x40 };
                    objSearchCriteria2.bIsUnicodeChar = new bool[] { false };
                    objSearchCriteria2.bResetPos = new bool[] { false };
                    objSearchCriteria2.bsearchDir = new bool[] { true };
                    objSearchCriteria2.lPosfound = null;
                    // After these searches the reader stands wherever the second search stopped.
                    // The reread below sets the position itself.
                    searchSpecifiedChars(ref memStrm, ref binMemoryReader, ref objSearchCriteria2);

                    // The single-byte reread happens only when the UTF-16 read had no '@' and both
                    // searches found one.
                    if (!p_strEmail.Contains("@"))
                        if ((objSearchCriteria.lPosfound[0] != -1) && (objSearchCriteria2.lPosfound[0] != -1))
                        {
                            // Read record value normal
                            binMemoryReader.BaseStream.Position = lInitPos;
                            // lInitPos is 0 here, since nothing was read before it was saved, so
                            // the reread starts at the record's first byte.
                            strEmaiBuilder.Length = 0;

                            // One Byte
                            byte byCh = binMemoryReader.ReadByte();
                            // As with the name, the byte that brings the position to the end of
                            // the buffer is not appended.
                            while (byCh != 0 && memStrm.Position < memStrm.Length)
                            {
                                // Each byte is taken as the char with the same code, so bytes
                                // above 0x7F become Latin-1 characters.
                                strEmaiBuilder.Append(Convert.ToChar(byCh));
                                byCh = binMemoryReader.ReadByte();
                            }
                            p_strEmail = strEmaiBuilder.ToString();
                            p_strEmail = p_strEmail.ToLower();
                        }

                    // The record counts as read even when no address was found, so the caller
                    // still adds an attendee and an empty address slot.
                    bResult = true;
                }
            }
            catch (Exception objException)
            { }
            // False also when a read outside the inner handler threw. The out strings then keep
            // whatever was assigned before the error.
            return bResult;
        }

        /// <summary>
        /// GetAttendees
        /// </summary>
        /// <param name="p_btData"></param>
        /// <returns></returns>
        private bool GetAttendees(ref byte[] p_btData)
        {
            // True once at least one record is parsed. The N67b4 handlers do not use this result;
            // the 2010 one tests m_arrAttendees for null instead.
            bool bRetVal = false;
            try
            {
                // The stream wraps the whole attendee blob, whose header holds a 16-bit record
                // count and then another 16-bit value.
                Stream memStrm = new MemoryStream(p_btData);
                BinaryReader binMemoryReader = new BinaryReader(memStrm);

                // Read little-endian. For example, bytes 03 00 give 3 records.
                Int16 iTotalCount = binMemoryReader.ReadInt16();
                Int16 unKnownflag = binMemoryReader.ReadInt16();
                SearchCriteria objSearchCriteria = new SearchCriteria();
                // The marker is searched as a 2-byte value at every byte offset from 0, so the
                // four header bytes just read are searched too.
                objSearchCriteria.i16charsTosearch = new Int16[] { 0x04E4 };
                objSearchCriteria.bIsUnicodeChar = new bool[] { true };
                objSearchCriteria.bResetPos = new bool[] { false };
                objSearchCriteria.bsearchDir = new bool[] { true };
                objSearchCriteria.lPosfound = null;
                searchSpecifiedChars(ref memStrm, ref binMemoryReader, ref objSearchCriteria);
                int lpos = 0;
                if ((objSearchCriteria.lPosfound != null) && (objSearchCriteria.lPosfound[0] != -1))
                {
                    // Starts one byte before the marker, because each record below begins with a
                    // byte that is read and discarded.
                    lpos = (int)objSearchCriteria.lPosfound[0] - 1;
                    // Seeks from the beginning, so the reader now stands one byte before the
                    // marker.
                    binMemoryReader.BaseStream.Seek(lpos, SeekOrigin.Begin);
                }
                else if ((objSearchCriteria.lPosfound != null) && (objSearchCriteria.lPosfound[0] == -1))
                {
                    // Without the marker, the Int16 at offset 4 counts 4-byte entries to skip. For
                    // example, a value of 3 skips 12 bytes from offset 6, to offset 18.
                    memStrm.Position = 4;
                    lpos = binMemoryReader.ReadInt16() * 4;
                    binMemoryReader.BaseStream.Seek(lpos, SeekOrigin.Current);
                }

                // m_arrAttendees is created only for a positive count; with zero or a negative
                // count it stays null. Each record read below is added to it.
                if (iTotalCount > 0)
                {
                    m_arrAttendees = new ArrayList();
                }

                // Collects each record's address followed by ';'.
                string strinfo = "";
                // A zero or negative count skips the loop, leaving strinfo empty and the attendee
                // list null.
                for (int i = 0; i < iTotalCount; i++)
                {
                    // Record header: one byte, two skipped bytes, a 16-bit record length, then the
                    // flag byte that selects the layout.
                    binMemoryReader.ReadByte();
                    binMemoryReader.BaseStream.Seek(2, SeekOrigin.Current); //01 00 02 00
                    // The record length counts bytes from the flag on. Each branch below subtracts
                    // the flag and the header bytes that follow it, so the next record starts
                    // right after the body.
                    Int16 int16Length = binMemoryReader.ReadInt16();
                    // The flag chooses both the header size here and the record layout in
                    // TraverseRecord.
                    byte flag = binMemoryReader.ReadByte();
                    byte[] recBuffer = null;
                    if (flag == 0xD1 || flag == 0xB1)
                    {
                        // For these flags, 3 more header bytes come after the flag. The body is
                        // length − 3 − 1 bytes. For example, length 40 gives 36 bytes.
                        binMemoryReader.BaseStream.Seek(3, SeekOrigin.Current);
                        recBuffer = binMemoryReader.ReadBytes(int16Length - 3 - 1); ;
                    }
                    else if (flag == 0xBB || flag == 0xDB || flag == 0x10 || flag == 0x9B)
                    {
                        // These flags have one more header byte after the flag, so the body is
                        // length - 2 bytes. For example, length 40 gives 38 bytes.
                        binMemoryReader.BaseStream.Seek(1, SeekOrigin.Current);
                        recBuffer = binMemoryReader.ReadBytes(int16Length - 1 - 1);
                    }
                    else if (flag == 0x18)
                    {
                        // For 0x18, a zero-terminated run of bytes follows the flag. Its size,
                        // including the zero, is taken off the record length.
                        byte bt = binMemoryReader.ReadByte();
                        // length counts the run including its zero. For example, bytes 41 42 00
                        // give length 3, so a record length of 40 leaves 36 body bytes.
                        int length = 1;
                        while (bt != 0x00)
                        {
                            bt = binMemoryReader.ReadByte();
                            length++;
                        }
                        // ReadBytes returns fewer bytes at the end of the blob without throwing. A
                        // record length smaller than the header makes the count negative;
                        // ReadBytes then throws ArgumentOutOfRangeException, and the outer handler
                        // ends the method before m_oCalendar.To is set.
                        recBuffer = binMemoryReader.ReadBytes(int16Length - length - 1);
                    }
                    else if (flag == 0x91)
                    {
                        // Flag 0x91 has two header bytes after the flag, so the body is length - 3
                        // bytes, for example 37 bytes for length 40.
                        memStrm.Position += 2;
                        recBuffer = binMemoryReader.ReadBytes(int16Length - 3);
                    }
                    else
                    {
                        // An unknown flag stops the loop. Records after it are not read, because
                        // their start cannot be found without the layout.
                        break;
                    }
                    string strNm = "";
                    string strMailAddress = "";
                    // The flag is passed so TraverseRecord uses the same layout. A record it
                    // rejects adds neither an address nor an attendee.
                    if (TraverseRecord(ref recBuffer, ref flag, out strNm, out strMailAddress))
                    {
                        // An address is appended even when empty, so a record without an address
                        // gives an empty slot between separators.
                        strinfo += strMailAddress + ";";
                        Attendee objAttendee = new Attendee();
                        objAttendee.Name = strNm;
                        // m_arrAttendees is not null here, because the loop only runs for a
                        // positive count, and the list was created in that case.
                        m_arrAttendees.Add(objAttendee);
                        bRetVal = true;

                    }
                }
                // TrimEnd removes every trailing ';', so empty address slots at the end vanish but
                // leading ones stay. For example, ";a@x;;" becomes ";a@x".
                if (!string.IsNullOrEmpty(strinfo))
                {
                    strinfo = strinfo.TrimEnd(';');
                }
                // To is always overwritten here, with an empty string when no record gave an
                // address.
                m_oCalendar.To = strinfo;
            }
            catch (Exception objException)
            {

            }
            // Exceptions in the blob handling are swallowed, so the result reflects only records
            // parsed before any error.
            return bRetVal;
        }

        /// <summary>
        /// To set calendar message feilds for EXCHANGE2003
        /// </summary>
        /// <param name="p_dictColVal">Column name and Value</param>
        /// <param name="p_strTableName">Table to be used for operations</param>
        /// <returns></returns>
        internal bool SetMessageTableFields_2003(ref System.Collections.Generic.Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // True when the column loop and the final date checks ran. Errors in single columns
            // are logged and do not make it false.
            bool blnResult = false;
            ArrayList arrRecurrence = null;
            // A new item replaces any from an earlier call, so each parse starts from the item's
            // default values.
            m_oCalendar = new TORTEZA.SysMessagingItems.AppointmentItem();
            m_oCalendar.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENT;

            // The first key present wins, in this order. A key that exists with an empty list
            // leaves RecurrenceType as it was on this object.
            if (p_dictColVal.TryGetValue("L81ea", out arrRecurrence)
                || p_dictColVal.TryGetValue("L81eb", out arrRecurrence)
                || p_dictColVal.TryGetValue("L8109", out arrRecurrence)
                || p_dictColVal.TryGetValue("L81e8", out arrRecurrence))
            {
                //if value available set it, other wise set it error one so that its not reconsidered for same 
                //column again for same message
                if (arrRecurrence != null && arrRecurrence.Count > 0)
                {
                    try
                    {
                        // int.Parse rejects text such as "2.0" or an empty string, and the handler
                        // below then stores -1.
                        int intRecurType = int.Parse(arrRecurrence[0].ToString());
                        // Only 1 to 4 are kept as recurrence types; anything else, or text that
                        // does not parse, becomes -1.
                        if (intRecurType >= 1 && intRecurType <= 4)
                        {
                            RecurrenceType = intRecurType;
                        }
                        else
                        {
                            RecurrenceType = -1;
                        }
                    }
                    catch (Exception exp)
                    {
                        RecurrenceType = -1;
                    }
                }
            }
            else
            {
                // A row with none of the four recurrence columns also gets -1.
                RecurrenceType = -1;
            }


            try
            {
                string strTemp;

                // Copied before the loop. No column case below changes RecurrenceType.
                m_oCalendar.RecurrenceType = RecurrenceType;
                // Columns are applied in dictionary order. Where two keys set the same field, such
                // as the start or end time, the later key in that order wins.
                foreach (string strKey in p_dictColVal.Keys)
                {
                    // Only element 0 of each column's list is used. An empty list makes arrRow[0]
                    // throw, and the per-column handler logs it.
                    ArrayList arrRow = p_dictColVal[strKey];
                    try
                    {
                        //if the Column name is either Location, Subject, Called, SentOn, Body or RTFBody
                        // Copy the value into the item object 
                        if (arrRow != null && arrRow[0] != null)
                        {
                            // Keys with no case here reach the default and are ignored.
                            switch (strKey)
                            {
                                case "B80fa":
                                    {
                                        // Compared as text ignoring case, so "True" and "TRUE"
                                        // give true, and anything else, including "1", gives
                                        // false.
                                        if (((string)arrRow[0].ToString()).ToUpper() == "TRUE")
                                        {
                                            m_oCalendar.AllDayEvent = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.AllDayEvent = false;
                                        }
                                        break;
                                    }
                                case "L26":
                                    {
                                        try
                                        {
                                            m_oCalendar.Importance = int.Parse(arrRow[0].ToString());
                                            // The stored importance is shifted by one. For
                                            // example, a stored 0 becomes 1 and a stored 2 becomes
                                            // 3.
                                            m_oCalendar.Importance = m_oCalendar.Importance + 1;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "MS80db":
                                    {
                                        try
                                        {
                                            // Stored as the raw text of the value, without any
                                            // decoding.
                                            m_oCalendar.Categories = (arrRow[0].ToString());
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N1009":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        string lzfucompstr = null;
                                        try
                                        {
                                            // This test tells a byte array apart from text,
                                            // because the full type name of a byte array is
                                            // "System.Byte[]".
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];
                                                if (data != null)
                                                {
                                                    // A byte value is first turned into a hex string so
                                                    // both stored forms go through ParseHexString.
                                                    strbody = BitConverter.ToString(data).Replace("-", "");
                                                }
                                            }
                                            else
                                                strbody = arrRow[0].ToString();
                                            lzfucompstr = null;
                                            data = null;
                                            // Clears only this wrapper's RTFBody. The decoded text
                                            // goes to m_oCalendar.RTFBody.
                                            RTFBody = null;
                                            if (!string.IsNullOrEmpty(strbody))
                                            {
                                                // Byte values were turned into hex text above, so
                                                // both stored forms are parsed here the same way.
                                                ParseHexString(strbody, out data);
                                                if (data != null)
                                                {
                                                    // The compressed RTF is decoded by the helper. If
                                                    // the hex parse fails, the catch leaves RTFBody as
                                                    // it was.
                                                    m_appVariables.m_objHelper.LzfuDecoderVersion2(data, out lzfucompstr);
                                                }
                                                // lzfucompstr starts as null, so the item's RTFBody
                                                // gets whatever the helper put out, or null if the
                                                // helper was not called.
                                                m_oCalendar.RTFBody = lzfucompstr;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        break;
                                    }
                                case "N1013":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        try
                                        {
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];
                                            }
                                            else
                                            {
                                                strbody = arrRow[0].ToString();
                                                // Text values go through the helper's hex conversion
                                                // instead of ParseHexString.
                                                data = m_appVariables.m_objHelper.HexStringToByteArray(strbody);
                                            }
                                            ASCIIEncoding ascii = new ASCIIEncoding();


                                            // The HTML bytes are decoded as ASCII, so bytes above
                                            // 0x7F become '?'.
                                            m_oCalendar.HTMLBody = ascii.GetString(data);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }

                                //appoinment id
                                case "N67b0":
                                    {
                                        // Written to the field directly. The strAppointmentId
                                        // property returns the same value.
                                        m_strAppointmentId = arrRow[0].ToString();
                                        break;
                                    }
                                //Attachment Info
                                case "N67b3":
                                    {
                                        ArrayList arrAttchmentIdCollum = null;
                                        string strAttchmentId2Count = null;
                                        string[] strAttchmentIds = null;
                                        try
                                        {
                                            // This is the same list as arrRow, read again by its
                                            // key.
                                            arrAttchmentIdCollum = p_dictColVal["N67b3"];
                                            if (arrAttchmentIdCollum[0] != null)
                                            {
                                                strAttchmentId2Count = arrAttchmentIdCollum[0].ToString();
                                                strAttchmentIds = null;
                                                // determine attachment ids 
                                                if (EdbAttachment.GetAttachmentIds(strAttchmentId2Count, out strAttchmentIds))
                                                {
                                                    if (strAttchmentIds != null)
                                                    {
                                                        // Both lists are replaced together, so the offset
                                                        // list lines up one to one with the attachments
                                                        // added to the item.
                                                        m_oCalendar.Attachments = new ArrayList();
                                                        m_attachOffsetList = new ArrayList();

                                                        for (int i = 0; i < strAttchmentIds.Length; i++)
                                                        {
                                                            TORTEZA.SysMessagingItems.Attachment objTempAttachment = null;

                                                            // Each id is looked up in the table named by
                                                            // p_strTableName. A null result is only logged.
                                                            EdbAttachment.GetAttachment(strAttchmentIds[i], false, p_strTableName, out objTempAttachment, m_appVariables);

                                                            if (objTempAttachment != null)
                                                            {
                                                                bool isAttachmentNull = false;

                                                                // An attachment with no data, name, extension, size
                                                                // or embedded flag is treated as empty and dropped,
                                                                // and no offset is recorded for it.
                                                                if (objTempAttachment.AsArray == null && string.IsNullOrEmpty(objTempAttachment.FileName)
                                                                    && string.IsNullOrEmpty(objTempAttachment.Extension) && objTempAttachment.FileSize == 0 && objTempAttachment.IsEmbeded == false)
                                                                {
                                                                    isAttachmentNull = true;
                                                                }

                                                                if (!isAttachmentNull)
                                                                {
                                                                    // Only the last part of the attachment id is filled,
                                                                    // with the id taken from the column.
                                                                    objTempAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strAttchmentIds[i]);
                                                                    m_oCalendar.Attachments.Add(objTempAttachment);

                                                                    // store attachment info in offset object
                                                                    EdbEngine.AttachmentOffset attachmentOffset = new EdbEngine.AttachmentOffset(p_strTableName, strAttchmentIds[i], m_messageID, objTempAttachment.FileName);
                                                                    // store attachment offset objects into collection
                                                                    m_attachOffsetList.Add(attachmentOffset);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        // Any exception in the attachment loop is swallowed, so
                                        // attachments added before it stay on the item.
                                        break;
                                    }
                                case "N67b4":
                                    {
                                        byte[] btData = null;
                                        string attendeeData = null;
                                        try
                                        {
                                            // A byte-array value gives the text "System.Byte[]",
                                            // which fails the hex parse below and is logged. This
                                            // column is therefore parsed only as hex text.
                                            attendeeData = arrRow[0].ToString();
                                            // Cleared first so Attendees reflects only this
                                            // column.
                                            m_arrAttendees = null;
                                            // A value starting with "0000" is taken as an empty
                                            // attendee list and not parsed.
                                            if (!attendeeData.StartsWith("0000"))
                                            {
                                                btData = null;
                                                ParseHexString(attendeeData, out btData);

                                                if (btData != null && btData.Length > 0)
                                                {
                                                    // GetAttendees normally also replaces m_oCalendar.To
                                                    // with the addresses it reads.
                                                    GetAttendees(ref btData);
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N8136":
                                    {
                                        try
                                        {
                                            // N8136, N818d and N818b all write RecurrenceState, so
                                            // the one met last in dictionary order is kept.
                                            strTemp = arrRow[0].ToString();

                                            if (strTemp != null)
                                            {
                                                m_oCalendar.RecurrenceState = strTemp;
                                                strTemp = null;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N818d":
                                    {
                                        try
                                        {
                                            strTemp = arrRow[0].ToString();

                                            if (strTemp != null)
                                            {
                                                m_oCalendar.RecurrenceState = strTemp;
                                                strTemp = null;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N818b":
                                    {
                                        try
                                        {
                                            strTemp = arrRow[0].ToString();

                                            if (strTemp != null)
                                            {
                                                m_oCalendar.RecurrenceState = strTemp;
                                                strTemp = null;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "Q6748":
                                    {
                                        //folder id
                                        m_strFolderId = arrRow[0].ToString();
                                        break;
                                    }
                                case "S1a":
                                    {
                                        //message class
                                        m_strType = arrRow[0].ToString();
                                        // m_strType, set just above, is what SetDatatableValues
                                        // tests to decide whether a row is added.
                                        m_oCalendar.MessageClass = arrRow[0].ToString();
                                        break;
                                    }
                                case "S1000":
                                    {
                                        if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] data = (byte[])arrRow[0];
                                            if (data != null)
                                            {
                                                // A byte body is stored as its hex text, not
                                                // decoded.
                                                m_oCalendar.Body = BitConverter.ToString(data).Replace("-", "");
                                            }
                                        }
                                        else
                                        {
                                            // A text body is stored as it is.
                                            m_oCalendar.Body = arrRow[0].ToString();
                                        }
                                        break;
                                    }
                                // Se1d and S70 both set the subject, and the one met last in
                                // dictionary order wins. Only S70 goes through the encoding test.
                                case "Se1d":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        break;
                                    }
                                case "S70":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        // When the subject does not look like UTF-16 text, it is
                                        // rewritten through the byte-wise ASCII conversion.
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Subject))
                                            m_oCalendar.Subject = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                case "S8068":
                                    {
                                        // from email address
                                        m_oCalendar.SenderEmailAddress = (arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S810c":
                                    {
                                        // Same encoding test as the subject. S810c and S8208 both
                                        // set the location, so the later key in dictionary order
                                        // wins.
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S8208":
                                    {
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }

                                case "S8186":
                                    {
                                        // Stored on this wrapper only. m_oCalendar gets its
                                        // attendee addresses from the attendee blob.
                                        AllAttendees = (arrRow[0].ToString());
                                        break;
                                    }
                                // Both pattern keys write the same two fields, so the later key in
                                // dictionary order wins.
                                case "S81e6":
                                case "S81e9":
                                    {
                                        //recurring pattern
                                        try
                                        {
                                            RecurrencePattern = arrRow[0].ToString();
                                            m_oCalendar.RecurrenceString = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //timezone info
                                case "S8201":
                                    {
                                        try
                                        {
                                            // Stored as raw text. The date conversions below use
                                            // the machine's local zone, not this value.
                                            m_oCalendar.TimeZone = (arrRow[0].ToString()); ;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start date
                                case "T10c3":
                                    {
                                        try
                                        {
                                            // Convert.ToInt64 accepts only whole-number text.
                                            // Other text throws, and the handler logs it, leaving
                                            // Start as it was.
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            // The value is a file time (100 ns ticks since 1601
                                            // UTC), converted to local time.
                                            m_oCalendar.Start = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start date
                                case "T814e":
                                    {
                                        try
                                        {
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            // Same conversion as T10c3. If both columns exist, the
                                            // later one in dictionary order sets Start.
                                            m_oCalendar.Start = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end date
                                case "T10c4":
                                    {
                                        try
                                        {
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            // A negative file time makes FromFileTime throw, and
                                            // End keeps its earlier value.
                                            m_oCalendar.End = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end date
                                case "T814d":
                                    {
                                        try
                                        {
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            // Same as T10c4. The later of the two keys in
                                            // dictionary order wins.
                                            m_oCalendar.End = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //received time
                                case "T6709":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            // T6709 and T39 both set SentOn, and the later key in
                                            // dictionary order wins.
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //received time
                                case "T39":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start time
                                case "T818a":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            // Int64.Parse throws on non-numeric text, like
                                            // Convert.ToInt64 above. T818a is a third source of
                                            // Start, with T10c3 and T814e.
                                            m_oCalendar.Start = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }

                                        break;
                                    }
                                //end time
                                case "T818f":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            // A third source of End, with T10c4 and T814d.
                                            m_oCalendar.End = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipstart
                                case "T8197":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            // ClipStart and ClipEnd are set only from their own
                                            // columns and take no part in the start and end check
                                            // below.
                                            m_oCalendar.ClipStart = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipend
                                case "T8196":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.ClipEnd = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        // One bad column is logged here, and the loop goes on with the next key.
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }

                #region Check for Right Calender Entries

                if (m_oCalendar != null)
                {
                    // A year of 9999 marks a value that is not a real date. It is replaced by the
                    // other bound. The test against MinValue.Year can never be true, because no
                    // DateTime has a year below 1.
                    if (m_oCalendar.Start.Year < DateTime.MinValue.Year || m_oCalendar.Start.Year >= DateTime.MaxValue.Year)
                    {
                        // For example, if Start is in year 9999 and End is a normal date, Start
                        // takes End's value; the End test then sees a normal year and leaves it.
                        // If both are in 9999, both stay as they are.
                        m_oCalendar.Start = m_oCalendar.End;
                    }
                    if (m_oCalendar.End.Year < DateTime.MinValue.Year || m_oCalendar.End.Year >= DateTime.MaxValue.Year)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }
                // An unset bound stays DateTime.MinValue and is left alone. Otherwise an end
                // before the start is raised to the start, so the duration is never negative.
                if (m_oCalendar != null && m_oCalendar.Start != DateTime.MinValue && m_oCalendar.End != DateTime.MinValue)
                {
                    if (m_oCalendar.End.CompareTo(m_oCalendar.Start) < 0)
                    {
                        // For example, Start 10:00 and End 09:00 on the same day give End 10:00, a
                        // zero-length appointment.
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }

                #endregion

                blnResult = true;
            }
            catch (Exception exp)
            {
                // Reached only by errors outside the per-column handlers, such as in the date
                // checks. The result then stays false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return blnResult;
        }

        /// <summary>
        /// To set calendar message feilds for EXCHANGE2007
        /// </summary>
        /// <param name="p_dictColVal">Column name and Value</param>
        /// <param name="p_strTableName">Table to be used for operations</param>
        /// <returns></returns>
        internal bool SetMessageTableFields_2007(ref System.Collections.Generic.Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // Same flow as the 2003 method, with this format's column keys.
            bool blnResult = false;
            ArrayList arrRecurrence = null;
            m_oCalendar = new TORTEZA.SysMessagingItems.AppointmentItem();
            m_oCalendar.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENT;
            // The first of the two keys present is used. A present key with an empty list leaves
            // RecurrenceType unchanged.
            if (p_dictColVal.TryGetValue("L8200", out arrRecurrence) || p_dictColVal.TryGetValue("L8208", out arrRecurrence))
            {
                //if value available set it, other wise set it error one so that its not reconsidered for same 
                //column again for same message
                if (arrRecurrence != null && arrRecurrence.Count > 0)
                {
                    try
                    {
                        // Same rule as the 2003 method: 1 to 4 are kept, and any other number or
                        // unparsable text gives -1.
                        int intRecurType = int.Parse(arrRecurrence[0].ToString());
                        if (intRecurType >= 1 && intRecurType <= 4)
                        {
                            RecurrenceType = intRecurType;
                        }
                        else
                        {
                            RecurrenceType = -1;
                        }
                    }
                    catch (Exception exp)
                    {
                        RecurrenceType = -1;
                    }
                }
            }
            else
            {
                RecurrenceType = -1;
            }
            try
            {
                string strTemp;
                m_oCalendar.RecurrenceType = RecurrenceType;
                foreach (string colName in p_dictColVal.Keys)
                {
                    ArrayList arrRow = p_dictColVal[colName];
                    try
                    {
                        //if the Column name is either Location, Subject, Called, SentOn, Body or RTFBody
                        // Copy the value into the item object 
                        if (arrRow != null && arrRow[0] != null)
                        {
                            switch (colName)
                            {
                                // All-day flag for this format, compared as text ignoring case
                                // against "TRUE".
                                case "B8121":
                                    {
                                        if (((string)arrRow[0].ToString()).ToUpper() == "TRUE")
                                        {
                                            m_oCalendar.AllDayEvent = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.AllDayEvent = false;
                                        }
                                        break;
                                    }
                                case "L26":
                                    {
                                        try
                                        {
                                            // Stored value plus one, as in the 2003 method. For
                                            // example, 1 becomes 2.
                                            m_oCalendar.Importance = int.Parse(arrRow[0].ToString());
                                            m_oCalendar.Importance = m_oCalendar.Importance + 1;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                // Either key sets the categories. With both present, the later in
                                // dictionary order wins.
                                case "MS8003":
                                case "MS8025":
                                    {
                                        try
                                        {
                                            m_oCalendar.Categories = (arrRow[0].ToString());
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N1009":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        string lzfucompstr = null;
                                        try
                                        {
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];
                                                if (data != null)
                                                {
                                                    strbody = BitConverter.ToString(data).Replace("-", "");
                                                }
                                            }
                                            else
                                                strbody = arrRow[0].ToString();
                                            lzfucompstr = null;
                                            data = null;
                                            // Clears only the wrapper's RTFBody. The decoded
                                            // result goes to m_oCalendar.RTFBody.
                                            RTFBody = null;
                                            if (!string.IsNullOrEmpty(strbody))
                                            {
                                                // Non-hex text throws here, and the empty handler
                                                // below leaves m_oCalendar.RTFBody unchanged.
                                                ParseHexString(strbody, out data);
                                                if (data != null)
                                                {
                                                    m_appVariables.m_objHelper.LzfuDecoderVersion2(data, out lzfucompstr);
                                                }
                                                m_oCalendar.RTFBody = lzfucompstr;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        break;
                                    }
                                case "N1013":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        try
                                        {
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];
                                            }
                                            else
                                            {
                                                strbody = arrRow[0].ToString();
                                                // Text is converted by the helper, and the resulting
                                                // bytes are decoded as ASCII below.
                                                data = m_appVariables.m_objHelper.HexStringToByteArray(strbody);
                                            }

                                            ASCIIEncoding ascii = new ASCIIEncoding();


                                            m_oCalendar.HTMLBody = ascii.GetString(data);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N67b0":
                                    {
                                        //appoinment id
                                        m_strAppointmentId = arrRow[0].ToString();
                                        break;
                                    }
                                case "N67b3":
                                    {
                                        ArrayList arrAttchmentIdCollum = null;
                                        string strAttchmentId2Count = null;
                                        string[] strAttchmentIds = null;
                                        try
                                        {
                                            //Attachment Info
                                            arrAttchmentIdCollum = p_dictColVal["N67b3"];
                                            // arrAttchmentIdCollum is the same list as arrRow.
                                            if (arrAttchmentIdCollum[0] != null)
                                            {
                                                strAttchmentId2Count = arrAttchmentIdCollum[0].ToString();
                                                strAttchmentIds = null;
                                                // determine attachment ids 
                                                if (EdbAttachment.GetAttachmentIds(strAttchmentId2Count, out strAttchmentIds))
                                                {
                                                    if (strAttchmentIds != null)
                                                    {
                                                        // A fresh pair of lists kept in step: each
                                                        // attachment added gets one offset entry.
                                                        m_oCalendar.Attachments = new ArrayList();
                                                        m_attachOffsetList = new ArrayList();

                                                        for (int i = 0; i < strAttchmentIds.Length; i++)
                                                        {
                                                            TORTEZA.SysMessagingItems.Attachment objTempAttachment = null;

                                                            // Looked up in the table passed in by the caller.
                                                            EdbAttachment.GetAttachment(strAttchmentIds[i], false, p_strTableName, out objTempAttachment, m_appVariables);

                                                            if (objTempAttachment != null)
                                                            {
                                                                bool isAttachmentNull = false;

                                                                if (objTempAttachment.AsArray == null && string.IsNullOrEmpty(objTempAttachment.FileName)
                                                                    && string.IsNullOrEmpty(objTempAttachment.Extension) && objTempAttachment.FileSize == 0 && objTempAttachment.IsEmbeded == false)
                                                                {
                                                                    isAttachmentNull = true;
                                                                }

                                                                if (!isAttachmentNull)
                                                                {
                                                                    objTempAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strAttchmentIds[i]);
                                                                    m_oCalendar.Attachments.Add(objTempAttachment);

                                                                    // store attachment info in offset object
                                                                    EdbEngine.AttachmentOffset attachmentOffset = new EdbEngine.AttachmentOffset(p_strTableName, strAttchmentIds[i], m_messageID, objTempAttachment.FileName);
                                                                    // store attachment offset objects into collection
                                                                    m_attachOffsetList.Add(attachmentOffset);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        // Exceptions in the attachment loop are swallowed, and
                                        // attachments already added are kept.
                                        break;
                                    }
                                case "N67b4":
                                    {
                                        byte[] btData = null;
                                        string attendeeData = null;
                                        try
                                        {
                                            attendeeData = arrRow[0].ToString();
                                            // Reset so Attendees reflects only this column.
                                            m_arrAttendees = null;
                                            // A value starting with "0000" would give a record
                                            // count of 0 in GetAttendees, so parsing is skipped.
                                            if (!attendeeData.StartsWith("0000"))
                                            {
                                                btData = null;
                                                ParseHexString(attendeeData, out btData);

                                                if (btData != null && btData.Length > 0)
                                                {
                                                    // Normally also overwrites m_oCalendar.To with the
                                                    // parsed addresses.
                                                    GetAttendees(ref btData);
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                // N81ae, N8017 and N8172 all set RecurrenceState, and the last in
                                // dictionary order wins.
                                case "N81ae":
                                    {
                                        try
                                        {
                                            m_oCalendar.RecurrenceState = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N8017":
                                    {
                                        try
                                        {
                                            m_oCalendar.RecurrenceState = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N8172":
                                    {
                                        try
                                        {
                                            m_oCalendar.RecurrenceState = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "Q6748":
                                    {
                                        //folder id
                                        m_strFolderId = arrRow[0].ToString();
                                        break;
                                    }
                                case "S1a":
                                    {
                                        //message class
                                        m_strType = arrRow[0].ToString();
                                        // The wrapper's type and the item's message class get the
                                        // same text.
                                        m_oCalendar.MessageClass = m_strType;
                                        break;
                                    }
                                case "S1000":
                                    {
                                        if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] data = (byte[])arrRow[0];
                                            if (data != null)
                                            {
                                                // A byte-array body is kept as hex text. For
                                                // example, bytes 48 49 become "4849".
                                                m_oCalendar.Body = BitConverter.ToString(data).Replace("-", "");
                                            }
                                        }
                                        else
                                        {
                                            m_oCalendar.Body = arrRow[0].ToString();
                                        }
                                        break;
                                    }
                                case "Se1d":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        break;
                                    }
                                // Subject with the encoding test. Se1d sets it without that test,
                                // and the later key in dictionary order wins.
                                case "S70":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Subject))
                                            m_oCalendar.Subject = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S8009":
                                    {
                                        // S8009 and S8019 both set the location through the same
                                        // encoding test, so the later key in dictionary order
                                        // wins.
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S8019":
                                    {
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                case "S8068":
                                    {
                                        m_oCalendar.SenderEmailAddress = (arrRow[0].ToString());
                                        break;
                                    }
                                case "S8186":
                                    {
                                        AllAttendees = (arrRow[0].ToString());
                                        break;
                                    }
                                case "S81fe":
                                    {
                                        //recurring pattern
                                        try
                                        {
                                            // S81fe is this format's recurrence pattern column.
                                            // The text goes to both the wrapper and the item.
                                            RecurrencePattern = arrRow[0].ToString();
                                            m_oCalendar.RecurrenceString = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //timezone info
                                case "S8215":
                                    {
                                        try
                                        {
                                            m_oCalendar.TimeZone = (arrRow[0].ToString());
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start date
                                case "T10c3":
                                    {
                                        try
                                        {
                                            // In this format T10c3, T814e and T81b4 set Start, and
                                            // T10c4, T814d and T81ad set End. For each, the one
                                            // met last in dictionary order wins.
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.Start = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start date
                                case "T814e":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.Start = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end date
                                case "T10c4":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.End = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end date
                                case "T814d":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.End = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //received time
                                case "T6709":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //received time
                                case "T39":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //start time
                                case "T81b4":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.Start = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;

                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end time
                                case "T81ad":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.End = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipstart
                                case "T81bd":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            // Clip times come only from T81bd and T81bb in this
                                            // format.
                                            m_oCalendar.ClipStart = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipend
                                case "T81bb":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.ClipEnd = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }

                #region Check for Right Calender Entries

                if (m_oCalendar != null)
                {
                    if (m_oCalendar.Start.Year < DateTime.MinValue.Year || m_oCalendar.Start.Year >= DateTime.MaxValue.Year)
                    {
                        // Same date repair as in the 2003 method.
                        m_oCalendar.Start = m_oCalendar.End;
                    }
                    if (m_oCalendar.End.Year < DateTime.MinValue.Year || m_oCalendar.End.Year >= DateTime.MaxValue.Year)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }
                if (m_oCalendar != null && m_oCalendar.Start != DateTime.MinValue && m_oCalendar.End != DateTime.MinValue)
                {
                    if (m_oCalendar.End.CompareTo(m_oCalendar.Start) < 0)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }

                #endregion

                blnResult = true;
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return blnResult;
        }

        /// <summary>
        /// Writes the file-time value of one column, as local date text after an empty line, to a
        /// CSV file named after the column in a fixed folder. The file is first created empty when
        /// absent. A missing or null value adds nothing. There is no error handling here, so a
        /// non-numeric value or a missing folder throws to the caller.
        /// </summary>
        private void addColValues(string colName, ref Dictionary<string, ArrayList> p_dictColVal)
        {
            ArrayList arrRow = null;

            if (!File.Exists("D:\\Column  Information\\" + colName + ".csv"))
            {
                StreamWriter s1 = File.CreateText("D:\\Column  Information\\" + colName + ".csv");
                s1.Close();
            }

            // AppendText opens the file for appending, and the using block closes it.
            using (StreamWriter sw = File.AppendText("D:\\Column  Information\\" + colName + ".csv"))
            {
                if (p_dictColVal.TryGetValue(colName, out arrRow))
                {
                    if (arrRow[0] != null)
                    {
                        // The empty line comes before each value, so values in the file are
                        // separated by blank lines.
                        sw.WriteLine("");
                        string temp = arrRow[0].ToString();
                        // Int64.Parse throws on non-numeric text and FromFileTime on negative
                        // values. Neither is caught in this method.
                        DateTime dt = DateTime.FromFileTime(Int64.Parse(temp));
                        sw.WriteLine(dt.ToString());
                    }
                }
                sw.Close();
            }
        }

        /// <summary>
        /// To set calendar message feilds for EXCHANGE2010
        /// </summary>
        /// <param name="p_dictColVal">Column name and Value</param>
        /// <param name="p_strTableName">Table to be used for operations</param>
        /// <returns></returns>
        internal bool SetMessageTableFields_2010(ref System.Collections.Generic.Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName)
        {
            // Same outline as the 2003 and 2007 methods. This format differs in its column keys,
            // the categories decode, the attendee fallback from S8058 and the extra keys for start
            // and end.
            bool blnResult = false;
            ArrayList arrRecurrence = null;
            m_oCalendar = new TORTEZA.SysMessagingItems.AppointmentItem();
            m_oCalendar.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENT;

            // L8043 is tried before L8042, and the first key present is used.
            if (p_dictColVal.TryGetValue("L8043", out arrRecurrence) || p_dictColVal.TryGetValue("L8042", out arrRecurrence))
            {
                //if value available set it, other wise set it error one so that its not reconsidered for same 
                //column again for same message
                if (arrRecurrence != null && arrRecurrence.Count > 0)
                {
                    try
                    {
                        int intRecurType = int.Parse(arrRecurrence[0].ToString());
                        if (intRecurType >= 1 && intRecurType <= 4)
                        {
                            RecurrenceType = intRecurType;
                        }
                        else
                        {
                            RecurrenceType = -1;
                        }
                    }
                    catch (Exception exp)
                    {
                        RecurrenceType = -1;
                    }
                }
            }
            else
            {
                RecurrenceType = -1;
            }

            try
            {
                string strTemp;
                m_oCalendar.RecurrenceType = RecurrenceType;
                foreach (string colName in p_dictColVal.Keys)
                {
                    ArrayList arrRow = p_dictColVal[colName];
                    try
                    {
                        //if the Column name is either Location, Subject, Called, SentOn, Body or RTFBody
                        // Copy the value into the item object 
                        if (arrRow != null && arrRow[0] != null)
                        {
                            switch (colName)
                            {
                                // All-day flag column for this format. Only the text "TRUE", in
                                // any case, gives true.
                                case "B8045":
                                    {
                                        if (((string)arrRow[0].ToString()).ToUpper() == "TRUE")
                                        {
                                            m_oCalendar.AllDayEvent = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.AllDayEvent = false;
                                        }
                                        break;
                                    }
                                case "L26":
                                    {
                                        try
                                        {
                                            // Stored value plus one, as in the older formats.
                                            m_oCalendar.Importance = int.Parse(arrRow[0].ToString());
                                            m_oCalendar.Importance = m_oCalendar.Importance + 1;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                // Categories are first stored as the raw text. If the text's UTF-8
                                // bytes start with 04 00 or with 28 00 30 00, the value is decoded
                                // again from the header length on.
                                case "MS8003":
                                    {
                                        byte[] btCategories;
                                        string strCategories;
                                        BinaryReader binMemoryReader;
                                        System.IO.Stream memStrm;

                                        try
                                        {
                                            // The text is re-encoded to UTF-8 bytes so its leading
                                            // bytes can be tested as hex.
                                            Categories = arrRow[0].ToString();
                                            // UTF-8 keeps chars below 0x80 as single bytes, so
                                            // text whose first chars are U+0004 and U+0000 gives
                                            // bytes 04 00.
                                            btCategories = System.Text.Encoding.UTF8.GetBytes(Categories);
                                            strCategories = System.BitConverter.ToString(btCategories);
                                            strCategories = strCategories.Replace("-", "");

                                            // Only these two leading byte patterns start the
                                            // header decode. Other text is kept as read.
                                            if (strCategories.StartsWith("0400") || strCategories.StartsWith("28003000"))
                                            {
                                                try
                                                {
                                                    memStrm = new MemoryStream(btCategories);
                                                    binMemoryReader = new BinaryReader(memStrm);
                                                    // The byte at offset 2 gives the header length. The
                                                    // rest, from that offset on, is decoded as UTF-16.
                                                    // For example, a length of 6 decodes bytes 6 to the
                                                    // end.
                                                    binMemoryReader.BaseStream.Position = binMemoryReader.BaseStream.Position + 2;
                                                    Byte tagLen = binMemoryReader.ReadByte();
                                                    binMemoryReader.BaseStream.Position = 0;
                                                    // Reset to 0 and then to tagLen, so the net effect
                                                    // is position tagLen.
                                                    binMemoryReader.BaseStream.Position = tagLen;
                                                    // ReadBytes returns fewer bytes if the stream is
                                                    // shorter. A tagLen beyond the length makes the
                                                    // count negative, which throws and is logged below.
                                                    byte[] temp = binMemoryReader.ReadBytes(btCategories.Length - tagLen);
                                                    // Unicode here is UTF-16 little-endian, so each pair
                                                    // of bytes becomes one char. For example, 41 00 42
                                                    // 00 gives "AB".
                                                    Categories = System.Text.Encoding.Unicode.GetString(temp);
                                                }
                                                catch (Exception exp)
                                                {
                                                    EdbEngine.ObjectHolder.m_objLogFile.Error("Error while reading categories with 0400 entry");
                                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                                                    EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                                                }
                                            }
                                            // The decoded text replaces the raw one only when the
                                            // header decode succeeded. After an error Categories
                                            // still holds the raw text, and that is what the item
                                            // gets.
                                            m_oCalendar.Categories = Categories;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N1009":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        string lzfucompstr = null;
                                        try
                                        {
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];
                                                if (data != null)
                                                {
                                                    strbody = BitConverter.ToString(data).Replace("-", "");
                                                }
                                            }
                                            else
                                                strbody = arrRow[0].ToString();
                                            lzfucompstr = null;
                                            data = null;
                                            // Clears only the wrapper's RTFBody.
                                            RTFBody = null;

                                            if (!string.IsNullOrEmpty(strbody))
                                            {
                                                ParseHexString(strbody, out data);
                                                if (data != null)
                                                {
                                                    m_appVariables.m_objHelper.LzfuDecoderVersion2(data, out lzfucompstr);
                                                }
                                                m_oCalendar.RTFBody = lzfucompstr;
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        break;
                                    }
                                case "N1013":
                                    {
                                        string strbody = null;
                                        byte[] data = null;
                                        try
                                        {
                                            if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                data = (byte[])arrRow[0];

                                            }
                                            else
                                            {
                                                strbody = arrRow[0].ToString();
                                                data = m_appVariables.m_objHelper.HexStringToByteArray(strbody);
                                            }
                                            ASCIIEncoding ascii = new ASCIIEncoding();


                                            m_oCalendar.HTMLBody = ascii.GetString(data);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //appoinment id
                                case "N67b0":
                                    {
                                        // Set through the property, which writes the same field
                                        // the older methods write directly.
                                        strAppointmentId = arrRow[0].ToString();
                                        break;
                                    }
                                //Attachment Info
                                case "N67b3":
                                    {
                                        ArrayList arrAttchmentIdCollum = null;
                                        string strAttchmentId2Count = null;
                                        string[] strAttchmentIds = null;
                                        try
                                        {
                                            //Attachment Info
                                            arrAttchmentIdCollum = p_dictColVal["N67b3"];
                                            if (arrAttchmentIdCollum[0] != null)
                                            {
                                                strAttchmentId2Count = arrAttchmentIdCollum[0].ToString();
                                                strAttchmentIds = null;
                                                // determine attachment ids 
                                                if (EdbAttachment.GetAttachmentIds(strAttchmentId2Count, out strAttchmentIds))
                                                {
                                                    if (strAttchmentIds != null)
                                                    {
                                                        m_oCalendar.Attachments = new ArrayList();
                                                        m_attachOffsetList = new ArrayList();

                                                        for (int i = 0; i < strAttchmentIds.Length; i++)
                                                        {
                                                            TORTEZA.SysMessagingItems.Attachment objTempAttachment = null;

                                                            EdbAttachment.GetAttachment(strAttchmentIds[i], false, p_strTableName, out objTempAttachment, m_appVariables);

                                                            if (objTempAttachment != null)
                                                            {
                                                                bool isAttachmentNull = false;

                                                                if (objTempAttachment.AsArray == null && string.IsNullOrEmpty(objTempAttachment.FileName)
                                                                    && string.IsNullOrEmpty(objTempAttachment.Extension) && objTempAttachment.FileSize == 0 && objTempAttachment.IsEmbeded == false)
                                                                {
                                                                    isAttachmentNull = true;
                                                                }

                                                                if (!isAttachmentNull)
                                                                {
                                                                    objTempAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strAttchmentIds[i]);
                                                                    m_oCalendar.Attachments.Add(objTempAttachment);

                                                                    // store attachment info in offset object
                                                                    EdbEngine.AttachmentOffset attachmentOffset = new EdbEngine.AttachmentOffset(p_strTableName, strAttchmentIds[i], m_messageID, objTempAttachment.FileName);
                                                                    // store attachment offset objects into collection
                                                                    m_attachOffsetList.Add(attachmentOffset);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                        }
                                        break;
                                    }
                                case "N67b4":
                                    {
                                        byte[] btData = null;
                                        string attendeeData = null;
                                        ArrayList arrColValues = null;
                                        string strDisplayTo = null;
                                        string strDisplayToData = null;
                                        int lPos = -1;
                                        try
                                        {
                                            attendeeData = arrRow[0].ToString();
                                            m_arrAttendees = null;
                                            if (!attendeeData.StartsWith("0000"))
                                            {
                                                btData = null;
                                                ParseHexString(attendeeData, out btData);

                                                if (btData != null && btData.Length > 0)
                                                {
                                                    GetAttendees(ref btData);
                                                }
                                            }

                                            // When the attendee blob gives no list, the text after
                                            // the last '=' in the S8058 column becomes the single
                                            // attendee's name.
                                            if (m_arrAttendees == null)
                                            {
                                                arrColValues = null;
                                                // The S8058 text is read straight from the
                                                // dictionary, so the fallback works whichever order
                                                // the keys come in. It runs only when an N67b4
                                                // column is present.
                                                if (p_dictColVal.TryGetValue("S8058", out arrColValues) && arrColValues[0] != null)
                                                {
                                                    strDisplayTo = null;
                                                    strDisplayToData = arrColValues[0].ToString();
                                                    lPos = -1;
                                                    // Only the text after the last '=' is used. For
                                                    // example, "a=b=Room1" gives "Room1". Text with no
                                                    // '=' adds no attendee.
                                                    lPos = strDisplayToData.LastIndexOf("=");
                                                    if (lPos != -1)
                                                    {
                                                        // A trailing '=' gives a single attendee with an
                                                        // empty name.
                                                        strDisplayTo = strDisplayToData.Substring(lPos + 1);
                                                        m_arrAttendees = new ArrayList();
                                                        Attendee objAttendee = new Attendee();
                                                        objAttendee.Name = strDisplayTo;
                                                        m_arrAttendees.Add(objAttendee);
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N8048":
                                    {
                                        try
                                        {
                                            // N8048 and N8047 both set RecurrenceState, and the
                                            // later key in dictionary order wins.
                                            m_oCalendar.RecurrenceState = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "N8047":
                                    {
                                        try
                                        {
                                            m_oCalendar.RecurrenceState = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "Q6748":
                                    {
                                        //folder id
                                        m_strFolderId = arrRow[0].ToString();
                                        break;
                                    }
                                case "S1a":
                                    {
                                        //message class
                                        m_strType = arrRow[0].ToString();
                                        m_oCalendar.MessageClass = m_strType;
                                        break;
                                    }
                                case "S1000":
                                    {
                                        if (arrRow[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            byte[] data = (byte[])arrRow[0];
                                            if (data != null)
                                            {
                                                m_oCalendar.Body = BitConverter.ToString(data).Replace("-", "");
                                            }
                                        }
                                        else
                                        {
                                            m_oCalendar.Body = arrRow[0].ToString();
                                        }
                                        break;
                                    }
                                case "Se1d":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        break;
                                    }
                                case "S70":
                                    {
                                        // message subject
                                        m_oCalendar.Subject = arrRow[0].ToString();
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Subject))
                                            m_oCalendar.Subject = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S8004":
                                    {
                                        // S8004 and S8048 both set the location through the
                                        // encoding test, and the later key in dictionary order
                                        // wins.
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                //Location
                                case "S8048":
                                    {
                                        m_oCalendar.Location = (arrRow[0].ToString());
                                        if (!IsUnicodeEncodingAlternate(m_oCalendar.Location))
                                            m_oCalendar.Location = ConvertAssciStringFromUnicode(arrRow[0].ToString());
                                        break;
                                    }
                                case "S8042":
                                    {
                                        //recurring pattern
                                        try
                                        {
                                            // S8042 is this format's recurrence pattern column.
                                            RecurrencePattern = arrRow[0].ToString();
                                            m_oCalendar.RecurrenceString = arrRow[0].ToString();
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "S8051":
                                    {
                                        try
                                        {
                                            // Stored as text. The date conversions use the local
                                            // zone, not this value.
                                            m_oCalendar.TimeZone = (arrRow[0].ToString());
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "S8068":
                                    {
                                        m_oCalendar.SenderEmailAddress = (arrRow[0].ToString());
                                        break;
                                    }
                                case "S8186":
                                    {
                                        AllAttendees = (arrRow[0].ToString());
                                        break;
                                    }
                                //start date
                                case "T803d":
                                    {
                                        try
                                        {
                                            // T803d is one of four Start sources in this format,
                                            // with T8032, T800b and T3007. The one met last in
                                            // dictionary order wins.
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            m_oCalendar.Start = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end date
                                case "T803e":
                                    {
                                        try
                                        {
                                            Int64 intTotalMin = Convert.ToInt64(arrRow[0].ToString());
                                            // T803e is one of four End sources, with T808a, T803c
                                            // and T3008.
                                            m_oCalendar.End = DateTime.FromFileTime(intTotalMin);
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "T6709":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //received time
                                case "T39":
                                    {
                                        try
                                        {
                                            long lstTime = Convert.ToInt64(arrRow[0].ToString());
                                            DateTime stTime = DateTime.FromFileTime(lstTime);
                                            m_oCalendar.SentOn = stTime;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }

                                //start time
                                case "T8032":
                                // Several keys carry the start time; the one met last in
                                // dictionary order wins.
                                case "T800b":
                                case "T3007":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.Start = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //end time
                                case "T808a":
                                case "T803c":
                                case "T3008":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.End = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipstart
                                case "T8040":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            // Clip times come only from T8040 and T8041 in this
                                            // format.
                                            m_oCalendar.ClipStart = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                //clipend
                                case "T8041":
                                    {
                                        try
                                        {
                                            strTemp = null;
                                            strTemp = arrRow[0].ToString();
                                            m_oCalendar.ClipEnd = DateTime.FromFileTime(Int64.Parse(strTemp));
                                            strTemp = null;
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(exp.StackTrace);
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }

                #region Check for Right Calender Entries

                if (m_oCalendar != null)
                {
                    if (m_oCalendar.Start.Year < DateTime.MinValue.Year || m_oCalendar.Start.Year >= DateTime.MaxValue.Year)
                    {
                        m_oCalendar.Start = m_oCalendar.End;
                    }
                    if (m_oCalendar.End.Year < DateTime.MinValue.Year || m_oCalendar.End.Year >= DateTime.MaxValue.Year)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }
                if (m_oCalendar != null && m_oCalendar.Start != DateTime.MinValue && m_oCalendar.End != DateTime.MinValue)
                {
                    if (m_oCalendar.End.CompareTo(m_oCalendar.Start) < 0)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }

                #endregion

                blnResult = true;
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return blnResult;
        }

        /// <summary>
        /// To add the current item to the global hash table
        /// </summary>
        internal bool AddItemToGlobalHash()
        {
            // True when a row was added or the item was filtered out by type. False when the
            // folder id is null or a step failed.
            bool bRetVal = false;
            DataTable dtabFolderItems = null;
            try
            {
                // folder id shud not be null
                if (strFolderId != null)
                {
                    // if current hash table does not contain the above list put a datatable in place.
                    if (m_appVariables.hshFidDatatableMap.Contains(strFolderId))
                    {
                        // The shared table for this folder is updated in place, so every item with
                        // the same folder id adds to the same table.
                        dtabFolderItems = (DataTable)m_appVariables.hshFidDatatableMap[strFolderId];
                        // add a row to the datatable
                        bRetVal = SetDatatableValues(ref dtabFolderItems);
                        // put back the modified / created data table
                        if (bRetVal)
                        {
                            // The table is held by reference, so this store only writes back the
                            // same object.
                            m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
                        }
                    }
                    else
                    {
                        // First item of a folder: a new table with the fixed column set.
                        dtabFolderItems = new DataTable();
                        // initialize the data table with columns
                        bRetVal = InitializeDatatable(ref dtabFolderItems);
                        // SetDatatableValues also returns true when the item's type is filtered
                        // out, so a new table can be registered with its columns but no rows.
                        if (bRetVal)
                        {
                            // add a row to the datatable
                            bRetVal = SetDatatableValues(ref dtabFolderItems);
                        }
                        if (bRetVal)
                        {
                            // A new table is registered only after its columns and first row
                            // succeeded, so a failed item leaves no empty table behind.
                            m_appVariables.hshFidDatatableMap[strFolderId] = dtabFolderItems;
                        }
                    }
                }

            }
            catch (Exception objException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.StackTrace.ToString());
            }
            return bRetVal;
        }

        /// <summary>
        /// To initialize the passed /called and appointmentdate object value with the content from edb /eml msg
        /// </summary>
        /// <param name="p_dtabFolderItems"></param>
        internal bool InitializeDatatable(ref DataTable p_dtabFolderItems)
        {
            bool bRetVal = false;
            try
            {
                // string arrColumns that will be used as headers in the datagrid
                p_dtabFolderItems.Columns.Add("Id");
                // Columns added by name only have the string type, so values stored in them, such
                // as the start and end times, are converted to text.
                p_dtabFolderItems.Columns.Add("Date");
                p_dtabFolderItems.Columns.Add("Type");
                p_dtabFolderItems.Columns.Add("Folder Id");
                p_dtabFolderItems.Columns.Add("Subject");
                p_dtabFolderItems.Columns.Add("Start Time");
                // These names must match the keys SetDatatableValues writes. A missing one makes
                // that method throw, and no row is added.
                p_dtabFolderItems.Columns.Add("End Time");
                bRetVal = true;
            }
            catch (Exception objException)
            {
                // Adding a column that already exists throws DuplicateNameException. It is logged
                // here, and the method returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.StackTrace);
            }
            return bRetVal;
        }

        /// <summary>
        /// To set the passed /called and appointmentdate object value with the content from edb /eml msg
        /// </summary>
        /// <param name="p_dtabFolderItems"></param>
        private bool SetDatatableValues(ref DataTable p_dtabFolderItems)
        {
            bool bRetVal = false;

            try
            {
                // Embedded NUL chars are removed, and the cleaned text is written back to strType,
                // so "IPM.Appointment\0" matches. A null strType throws here, and the method
                // returns false without adding a row.
                strType = strType.Replace("\0", "");
                // The test is exact and case-sensitive after trimming. For example,
                // "IPM.Appointment.Custom" and "ipm.appointment" add no row, yet the method still
                // returns true.
                if ((strType.Trim() == "IPM.Calendar") || (strType.Trim() == "IPM.Appointment"))
                {
                    // feed values into the datatable rows
                    DataRow dtrItem = p_dtabFolderItems.NewRow();
                    // The row uses m_oCalendar's subject, not this wrapper's Subject property.
                    dtrItem["Subject"] = m_oCalendar.Subject;
                    if (strDate != null)
                    {
                        dtrItem["Date"] = strDate;
                    }
                    dtrItem["Type"] = this.strType;
                    dtrItem["Folder Id"] = this.m_strFolderId;
                    // Id and Folder Id come from the wrapper's fields, which the older parsers
                    // fill from their columns.
                    dtrItem["Id"] = this.strAppointmentId;

                    // DateTime is a value type, so these null checks always pass and the start and
                    // end are always written.
                    if (StartDate != null)
                    {
                        dtrItem["Start Time"] = m_oCalendar.Start;
                    }

                    if (EndDate != null)
                    {
                        dtrItem["End Time"] = m_oCalendar.End;
                    }

                    p_dtabFolderItems.Rows.Add(dtrItem);
                }
                // True also when the type test failed and no row was added.
                bRetVal = true;
            }
            catch (Exception objException)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.StackTrace);
            }
            return bRetVal;
        }

        /// <summary>
        /// For formats other than EXCHANGE2010, the view row's times replace the start, end and
        /// clip times. The subject is replaced only by a non-empty one.
        /// </summary>
        internal void SetPropertiesFromViewTable(ViewTableCalendarProperties p_Row)
        {
            try
            {
                // GetHashCode of an enum value returns its underlying integer, so this compares
                // the format number.
                if (m_appVariables.m_formatVersion != EdbEngine.FormatVersion.EXCHANGE2010.GetHashCode())
                {
                    // ClipStart and ClipEnd take the same view times as Start and End.
                    m_oCalendar.Start = p_Row.StartTime;
                    m_oCalendar.ClipStart = p_Row.StartTime;
                    m_oCalendar.End = p_Row.EndTime;
                    m_oCalendar.ClipEnd = p_Row.EndTime;
                }
                if (!string.IsNullOrEmpty(p_Row.Subject))
                {
                    // An empty or null view subject leaves the parsed subject in place.
                    m_oCalendar.Subject = p_Row.Subject;
                }
            }
            catch (Exception exp)
            {
                // A null m_oCalendar, as when no parse ran before this call, throws and is logged
                // here.
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
        }

        /// <summary>
        /// Builds the item from the newer format: code page and body type first, then the property
        /// blobs, then the other columns. The body decode below uses the code page and body type,
        /// so these must be set first.
        /// </summary>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, string p_strMailBoxID)
        {
            bool blnResult = false;

            // Filled from the MessageId and FolderId columns in the loop, and attached to the item
            // after it.
            TORTEZA.SysMessagingItems.AppointmentID objVmMessageId = new TORTEZA.SysMessagingItems.AppointmentID();
            TORTEZA.SysMessagingItems.FolderID objVmFolderId = new TORTEZA.SysMessagingItems.FolderID();
            // 1252 is the default when no code page column is present or its value does not parse.
            int intMessageCodePage = 1252;
            // internetcodepage is the code page used for body text. The main property blob walk
            // sets it from the blob.
            int internetcodepage = 1252;
            // Body type defaults to 3, which the body switch below treats as HTML.
            int bodytype = 3;
            byte[] propertyBlobData = null;
            try
            {
                m_oCalendar = new TORTEZA.SysMessagingItems.AppointmentItem();
                m_oCalendar.m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.APPOINTMENT;

                ArrayList arrTempValues = null;

                // Each lookup below tests its key first and leaves arrTempValues alone when the
                // key is missing.
                if (p_dictColVal.ContainsKey("CodePage"))
                {
                    arrTempValues = (ArrayList)p_dictColVal["CodePage"];
                }
                // arrTempValues is not cleared between lookups, so a missing key reuses the
                // previous column's list.
                if (arrTempValues != null)
                {
                    try
                    {
                        // For example, "65001" gives code page 65001. Text that fails to parse
                        // falls back to 1252.
                        intMessageCodePage = Convert.ToInt32(arrTempValues[0].ToString());
                    }
                    catch (Exception exp)
                    {
                        intMessageCodePage = 1252;
                    }
                    // Stored on the item so SetProperties_2013 starts its string reads with this
                    // code page.
                    m_oCalendar.InternetCodepage = intMessageCodePage;
                    internetcodepage = intMessageCodePage;
                }


                if (p_dictColVal.ContainsKey("BodyType"))
                {
                    arrTempValues = (ArrayList)p_dictColVal["BodyType"];
                }
                // For example, with a CodePage column of 1252 and no BodyType column, bodytype
                // becomes 1252 and is capped to 3.
                if (arrTempValues != null)
                {
                    try
                    {
                        bodytype = Convert.ToInt32(arrTempValues[0].ToString());
                        // Body types above 3 are capped at 3. Negative values pass through and
                        // reach the HTML default below.
                        if (bodytype > 3)
                        {
                            bodytype = 3;
                        }
                    }
                    catch (Exception exp)
                    {
                        bodytype = 3;
                    }

                    // BodyFormat is set only when a list was found. Otherwise the item keeps the
                    // value it had, and the body switch uses that.
                    m_oCalendar.BodyFormat = bodytype;
                }

                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    arrTempValues = p_dictColVal["PropertyBlob"];
                    // A null value leaves propertyBlobData null, and no blob is walked.
                    if (arrTempValues[0] != null)
                    {
                        // ToString of a byte array returns its type name, so this test tells a
                        // byte value apart from hex text.
                        if (arrTempValues[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            propertyBlobData = (byte[])arrTempValues[0];
                        }
                        else
                        {
                            propertyBlobData = m_appVariables.m_objHelper.HexStringToByteArray(arrTempValues[0].ToString());
                        }
                    }
                    if (propertyBlobData != null)
                    {
                        // The code page found in the blob replaces the column's value for the body
                        // decode.
                        SetProperties_2013(ref propertyBlobData, p_strMailBoxID, out internetcodepage);
                    }
                }

                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    arrTempValues = p_dictColVal["OffPagePropertyBlob"];
                    if (arrTempValues[0] != null)
                    {
                        if (arrTempValues[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            propertyBlobData = (byte[])arrTempValues[0];
                        }
                        else
                        {
                            propertyBlobData = m_appVariables.m_objHelper.HexStringToByteArray(arrTempValues[0].ToString());
                        }
                    }
                    int x32PidTagInternetCodepage = 0;
                    if (propertyBlobData != null)
                    {
                        // The off-page blob's code page goes to a discarded local, so only the
                        // main blob's code page is used for the body.
                        SetProperties_2013(ref propertyBlobData, p_strMailBoxID, out x32PidTagInternetCodepage);
                    }
                }

                // Columns are handled after both blobs, so a column value here replaces what a
                // blob set for the same field.
                foreach (string strKey in p_dictColVal.Keys)
                {
                    arrTempValues = p_dictColVal[strKey];
                    try
                    {
                        //if the Column name is either Location, Subject, Called, SentOn, Body or RTFBody
                        // Copy the value into the item object 
                        if (arrTempValues != null && arrTempValues.Count > 0 && arrTempValues[0] != null && arrTempValues[0].ToString().ToUpper() != "NULL" && !string.IsNullOrEmpty(arrTempValues[0].ToString()))
                        {
                            switch (strKey)
                            {
                                case "DateSent":
                                    {
                                        // DateTime.Parse uses the current culture, and text it
                                        // cannot read throws and is logged by the per-column
                                        // handler. A DateSent value replaces any sent time the
                                        // blob set.
                                        m_oCalendar.SentOn = DateTime.Parse(arrTempValues[0].ToString());
                                        break;
                                    }
                                case "DateReceived":
                                    {
                                        // Replaces any received time the blob set.
                                        m_oCalendar.ReceivedTime = DateTime.Parse(arrTempValues[0].ToString());
                                        break;
                                    }
                                case "IsRead":
                                    {
                                        // Only the text "true", in any case, marks the item read.
                                        // For example, "1" leaves it unread.
                                        if (arrTempValues[0].ToString().ToLower().Equals("true"))
                                        {
                                            m_oCalendar.UnRead = false;
                                        }
                                        else
                                        {
                                            m_oCalendar.UnRead = true;
                                        }
                                        break;
                                    }
                                case "MessageId":
                                    {
                                        // The id comes from m_messageID, which must be set before
                                        // this call; the column's own value is not used.
                                        objVmMessageId.strCalendarID = m_messageID;
                                        break;
                                    }
                                case "FolderId":
                                    {
                                        // The folder id is also linked into the message id object.
                                        objVmFolderId.m_strFolderID = arrTempValues[0].ToString();
                                        objVmMessageId.m_objFolderID = objVmFolderId;
                                        break;
                                    }
                                case "Size":
                                    {
                                        // int.Parse throws on non-numeric text or values above
                                        // Int32.MaxValue, and the column is then logged and
                                        // skipped.
                                        m_oCalendar.Size = int.Parse(arrTempValues[0].ToString());
                                        break;
                                    }
                                case "Importance":
                                    {
                                        // Stored as read, without the plus one the older formats
                                        // add.
                                        m_oCalendar.Importance = int.Parse(arrTempValues[0].ToString());
                                        break;
                                    }
                                case "MessageClass":
                                    {
                                        // Set on the item only. This method does not set the
                                        // wrapper's strType, which SetDatatableValues tests.
                                        m_oCalendar.MessageClass = arrTempValues[0].ToString();
                                        break;
                                    }
                                // Content and NativeBody are decoded the same way. With both
                                // present, the later key in dictionary order sets the body field.
                                case "Content":
                                case "NativeBody":
                                    {
                                        string strTempBody = "";
                                        // Cleared so the property blob read earlier is not taken
                                        // as the body when this value is null.
                                        propertyBlobData = null;
                                        if (arrTempValues[0] != null)
                                        {
                                            if (arrTempValues[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                propertyBlobData = (byte[])arrTempValues[0];
                                            }
                                            else
                                            {
                                                propertyBlobData = m_appVariables.m_objHelper.HexStringToByteArray(arrTempValues[0].ToString());
                                            }
                                        }

                                        if (propertyBlobData != null)
                                        {
                                            // Decode order: compressed RTF first, then data
                                            // starting with 0x18 decompressed and kept as hex,
                                            // else plain text in the internet code page.
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(propertyBlobData))
                                            {
                                                // The compressed form is decoded with the internet
                                                // code page found above.
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(propertyBlobData, internetcodepage, out strTempBody);
                                            }
                                            else if (propertyBlobData[0] == (byte)0x18)
                                            {
                                                Byte[] btData = null;
                                                // The decompressed bytes are kept as hex text. For
                                                // example, bytes 7B 5C become "7B5C".
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref propertyBlobData, out btData);
                                                if (btData != null)
                                                {
                                                    strTempBody = System.BitConverter.ToString(btData).Replace("-", "");
                                                }
                                            }
                                            else
                                            {
                                                // GetEncoding throws for a code page the runtime
                                                // does not know. The body is then skipped, and the
                                                // error is logged.
                                                System.Text.Encoding encode = System.Text.Encoding.GetEncoding(internetcodepage);
                                                if (encode != null)
                                                {
                                                    strTempBody = encode.GetString(propertyBlobData);
                                                }
                                            }
                                        }
                                        // BodyFormat picks the field: 0 means RTF if the text
                                        // holds "{\rtf", else HTML; 1 means plain; 2 means RTF;
                                        // anything else means HTML.
                                        switch (m_oCalendar.BodyFormat)
                                        {
                                            case 0:
                                                {
                                                    // The test ignores case. For example, "{\Rtf1"
                                                    // counts as RTF.
                                                    if (strTempBody.ToUpper().Contains("{\\RTF"))
                                                    {
                                                        m_oCalendar.RTFBody = strTempBody;
                                                    }
                                                    else
                                                    {
                                                        m_oCalendar.HTMLBody = strTempBody;
                                                    }
                                                    break;
                                                }
                                            case 1:
                                                {
                                                    m_oCalendar.Body = strTempBody;
                                                    break;
                                                }
                                            case 2:
                                                {
                                                    m_oCalendar.RTFBody = strTempBody;
                                                    break;
                                                }
                                            default:
                                                {
                                                    m_oCalendar.HTMLBody = strTempBody;
                                                    break;
                                                }
                                        }
                                        break;
                                    }
                                case "SubobjectsBlob":
                                    {
                                        ArrayList arrAttchmentIdCollum = null;
                                        string strAttchmentId2Count = null;
                                        string[] strAttchmentIds = null;
                                        try
                                        {                                           
                                            arrAttchmentIdCollum = p_dictColVal["SubobjectsBlob"];
                                            if (arrAttchmentIdCollum[0] != null)
                                            {
                                                strAttchmentId2Count = string.Empty;
                                                // A byte value is turned into hex text for the id
                                                // parser, and text is used as it is.
                                                if (arrAttchmentIdCollum[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    strAttchmentId2Count = System.BitConverter.ToString((byte[])arrAttchmentIdCollum[0]).Replace("-", "");
                                                }
                                                else
                                                {
                                                    strAttchmentId2Count = arrAttchmentIdCollum[0].ToString();
                                                }
                                                strAttchmentIds = null;
                                                // determine attachment ids 
                                                if (!string.IsNullOrEmpty(strAttchmentId2Count))
                                                {
                                                    // The return value is not tested. Only a non-null id
                                                    // array leads to attachments.
                                                    EdbAttachment.GetAttachmentIds_2013(strAttchmentId2Count, out strAttchmentIds,m_appVariables);
                                                }
                                                if (strAttchmentIds != null)
                                                {
                                                    m_oCalendar.Attachments = new ArrayList();
                                                    m_attachOffsetList = new ArrayList();

                                                    for (int i = 0; i < strAttchmentIds.Length; i++)
                                                    {
                                                        TORTEZA.SysMessagingItems.Attachment objTempAttachment = null;
                                                        // Attachments of this format are read from the
                                                        // mailbox's own table, named "Attachment_" followed
                                                        // by the mailbox id.
                                                        String tableName = "Attachment_" + p_strMailBoxID;
                                                        EdbAttachment.GetAttachment_2013(strAttchmentIds[i], p_strMailBoxID, false, tableName, out objTempAttachment, m_appVariables);

                                                        if (objTempAttachment != null)
                                                        {
                                                            bool isAttachmentNull = false;

                                                            if (objTempAttachment.AsArray == null && string.IsNullOrEmpty(objTempAttachment.FileName)
                                                                && string.IsNullOrEmpty(objTempAttachment.Extension) && objTempAttachment.FileSize == 0 && objTempAttachment.IsEmbeded == false)
                                                            {
                                                                isAttachmentNull = true;
                                                            }

                                                            if (!isAttachmentNull)
                                                            {
                                                                objTempAttachment.Attachment_ID = new TORTEZA.SysMessagingItems.AttachmentID("", "", "", "", strAttchmentIds[i]);
                                                                m_oCalendar.Attachments.Add(objTempAttachment);

                                                                // store attachment info in offset object
                                                                EdbEngine.AttachmentOffset attachmentOffset = new EdbEngine.AttachmentOffset(tableName, strAttchmentIds[i], m_messageID, objTempAttachment.FileName);
                                                                // store attachment offset objects into collection
                                                                m_attachOffsetList.Add(attachmentOffset);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        catch (Exception exp)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                                        }
                                        break;
                                    }
                                case "RecipientList":
                                    {
                                        try
                                        {
                                            byte[] btData = null;
                                            string strData = null;
                                            string s_to = null;
                                            string s_cc = null;
                                            string s_bcc = null;
                                            if (arrTempValues[0] != null)
                                            {
                                                // A byte value is turned into hex text, as for the
                                                // attachment blob.
                                                if (arrTempValues[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                                {
                                                    strData = System.BitConverter.ToString((byte[])arrTempValues[0]).Replace("-", "");                                                   
                                                }
                                                else
                                                {
                                                    strData = arrTempValues[0].ToString();

                                                }
                                            }
                                            if (strData != null)
                                            {
                                                // GetRecepients fills the three strings through ref,
                                                // and any it leaves null are stored as null.
                                                EdbRecipient.GetRecepients(strData, ref s_to, ref s_cc, ref s_bcc, m_appVariables);
                                            }
                                            // To, CC and BCC are always overwritten, with null
                                            // when the list is absent or not parsed.
                                            m_oCalendar.To = s_to;
                                            m_oCalendar.CC = s_cc;
                                            m_oCalendar.BCC = s_bcc;
                                            strData = null;
                                            s_to = null;
                                            s_cc = null;
                                            s_bcc = null;
                                        }
                                        catch (Exception ex)
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.StackTrace);
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        break;
                                    }
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
                    }
                }
                // Set after the loop so that the folder and message ids from any column order are
                // included.
                m_oCalendar.Appointment_ID = objVmMessageId;
                #region Check for Right Calender Entries

                if (m_oCalendar != null)
                {
                    if (m_oCalendar.Start.Year < DateTime.MinValue.Year || m_oCalendar.Start.Year >= DateTime.MaxValue.Year)
                    {
                        // Same date repair as in the older formats.
                        m_oCalendar.Start = m_oCalendar.End;
                    }
                    if (m_oCalendar.End.Year < DateTime.MinValue.Year || m_oCalendar.End.Year >= DateTime.MaxValue.Year)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }
                if (m_oCalendar != null && m_oCalendar.Start != DateTime.MinValue && m_oCalendar.End != DateTime.MinValue)
                {
                    if (m_oCalendar.End.CompareTo(m_oCalendar.Start) < 0)
                    {
                        m_oCalendar.End = m_oCalendar.Start;
                    }
                }

                #endregion

                blnResult = true;
            }
            catch (Exception exp)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(exp.StackTrace);
            }
            return blnResult;
        }

        /// <summary>
        /// Walks one property blob of the newer store format and copies known tags onto
        /// m_oCalendar. m_oCalendar must already exist. The return value stays false in all paths,
        /// so callers cannot use it to detect success.
        /// </summary>
        internal bool SetProperties_2013(ref byte[] p_btData, string p_strMailboxId, out int p_PidTagInternetCodepage)
        {
            Boolean isSuccess = false;
            // The stream covers the whole blob, so the value offsets in the entries are positions
            // in p_btData too.
            Stream memStrm = new MemoryStream(p_btData);
            BinaryReader binMemoryReader = new BinaryReader(memStrm);
            UInt16 numEntries = 0;
            UInt32 lvalue = 0;
            UInt16 proptype = 0;
            UInt16 proptag = 0;
            UInt16 recordPos;
            // dateValue, strVal and dt are not reset per entry, so a tag case reads whatever the
            // last entry of the matching type left in them.
            UInt32 dateValue = 0;
            UInt64 ustime = 0;
            DateTime dt = DateTime.MinValue;
            TORTEZA.SysMessagingItems.Recurrence recReader = new TORTEZA.SysMessagingItems.Recurrence();
            SysReader2CommanMethods methRef = null;
            TORTEZA.SysMessagingItems.Weekly tmpWeekly = new TORTEZA.SysMessagingItems.Weekly();
            TORTEZA.SysMessagingItems.Daily tmpDaily = new TORTEZA.SysMessagingItems.Daily();
            TORTEZA.SysMessagingItems.Yearly tmpyear = new TORTEZA.SysMessagingItems.Yearly();
            string strVal = "";
            byte[] strStringValue = null;
            // Starts from the code page already on the item, so string reads before a code page
            // entry use it. The out value returns the code page found in the blob.
            p_PidTagInternetCodepage = m_oCalendar.InternetCodepage;
            try
            {
                // Named-property remapping needs the mailbox; with no mailbox registered under
                // this id, nothing is read.
                EdbMailbox objMailBoxInstance = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;
                if (objMailBoxInstance != null)
                {
                    //move to index= 6
                    memStrm.Position += 6;
                    numEntries = binMemoryReader.ReadUInt16();
                    // Each entry is 8 bytes: a UInt16 property type, a UInt16 tag and a UInt32
                    // value. The loop stops when the declared count is used up or when fewer than
                    // 8 bytes remain, so a count larger than the blob holds ends at the blob's
                    // end.
                    while ((numEntries > 0) && ((binMemoryReader.BaseStream.Length - binMemoryReader.BaseStream.Position) >= 8))
                    {
                        try
                        {
                            // All three fields are read little-endian.
                            proptype = binMemoryReader.ReadUInt16();
                            proptag = binMemoryReader.ReadUInt16();
                            lvalue = binMemoryReader.ReadUInt32();
                            // For these two types the 32-bit value is the property value itself
                            // (flag, status, count or code page), kept in dateValue for the tag
                            // switch below.
                            if ((proptype == 6168) || (proptype == 2056))
                            {
                                dateValue = lvalue;
                            }
                            else if (proptype == 51400)
                            {
                                // The multivalued reader fills strVal from the data at the offset.
                                m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, lvalue, out strVal);
                            }
                            else if (proptype == 14392)
                            {
                                // For this type the 32-bit value is an offset into the blob, not
                                // the value. The reader jumps there and must come back to the next
                                // entry, so the current position is saved first.
                                recordPos = (UInt16)binMemoryReader.BaseStream.Position;

                                dt = DateTime.MinValue;
                                // The 8-byte file time starts one byte past the stored offset. For
                                // example, offset 0x40 means the time is read from 0x41 to 0x48.
                                binMemoryReader.BaseStream.Position = lvalue + 1;
                                if ((binMemoryReader.BaseStream.Length - binMemoryReader.BaseStream.Position) >= 8)
                                {
                                    ustime = binMemoryReader.ReadUInt64();
                                    try
                                    {
                                        // A raw value outside the range FromFileTime accepts
                                        // throws. dt then stays DateTime.MinValue, and that is
                                        // what the tag cases assign.
                                        dt = DateTime.FromFileTime((Int64)ustime);
                                    }
                                    catch (Exception exp)
                                    {
                                    }
                                }
                                // Restores the position so the next 8-byte entry is read from
                                // where this one ended, not from inside the data area.
                                binMemoryReader.BaseStream.Position = recordPos;
                            }
                            else if (proptype == 0x4828)
                            {
                                // Strings are read with the code page known so far, so a code page
                                // entry earlier in the blob changes it for later strings.
                                m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, p_PidTagInternetCodepage, out strVal);
                            }
                            else if (proptype == 0x5048)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, p_PidTagInternetCodepage, out strVal);
                            }
                            // The mailbox can map a stored tag number to another tag. When it
                            // does, the switch below runs on the mapped tag, so the case labels
                            // are the mapped values, not the raw ones.
                            if (objMailBoxInstance.m_extendedPropertyNameMapping != null && objMailBoxInstance.m_extendedPropertyNameMapping.ContainsKey(proptag.ToString()))
                            {
                                try
                                {
                                    // The mapping is keyed by the tag's decimal text. For example,
                                    // tag 0x8208 is looked up as "33288", and a mapped value must
                                    // also be decimal text.
                                    string extedpropnamemap = objMailBoxInstance.m_extendedPropertyNameMapping[proptag.ToString()] as string;
                                    if (!string.IsNullOrEmpty(extedpropnamemap))
                                    {
                                        // Text that is not a number, or is above 65535, throws,
                                        // and the handler leaves the tag unmapped.
                                        proptag = Convert.ToUInt16(extedpropnamemap);
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                            }
                            switch (proptag)
                            {
                                //Subject
                                case (0x0037):
                                    {
                                        // The subject is read again from the offset with UTF-8,
                                        // whatever code page the blob gives.
                                        m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, System.Text.Encoding.UTF8.CodePage, out strVal);
                                        m_oCalendar.Subject = strVal;
                                        break;
                                    }
                                case (0x0E1D):
                                    {
                                        // The subject from the other tag, if already set, wins;
                                        // this tag only fills an empty subject. The result
                                        // therefore depends on which entry comes first in the
                                        // blob.
                                        if (!string.IsNullOrEmpty(m_oCalendar.Subject))
                                        {
                                            break;
                                        }
                                        m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, System.Text.Encoding.UTF8.CodePage, out strVal);
                                        m_oCalendar.Subject = strVal;
                                        break;
                                    }
                                case (0x8208):
                                    {
                                        // Location comes from strVal, the last string read.
                                        m_oCalendar.Location = strVal;
                                        break;
                                    }
                                case (0x0063):
                                    {
                                        // Only the value 1 gives true. Any other number, including
                                        // 2, gives false.
                                        if (dateValue == 1)
                                        {
                                            m_oCalendar.ResponseRequested = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.ResponseRequested = false;
                                        }
                                        break;
                                    }
                                case (0x0060):
                                    {
                                        // dt is DateTime.MinValue when the stored time could not
                                        // be read.
                                        m_oCalendar.Start = dt;
                                        break;
                                    }
                                case (0x0061):
                                    {
                                        m_oCalendar.End = dt;
                                        break;
                                    }
                                case (0x8235):
                                    {
                                        m_oCalendar.ClipStart = dt;
                                        break;
                                    }
                                case (0x8236):
                                    {
                                        m_oCalendar.ClipEnd = dt;
                                        break;
                                    }
                                case (0x0C1A):
                                    {
                                        m_oCalendar.SenderName = strVal;
                                        break;
                                    }
                                case (0x0C1E):
                                    {
                                        m_oCalendar.SenderEmailType = strVal;
                                        break;
                                    }
                                case (0x0C1F):
                                    {
                                        m_oCalendar.SenderEmailAddress = strVal;
                                        break;
                                    }
                                case (0x3FF8):
                                    {
                                        m_oCalendar.Organizer = strVal;
                                        break;
                                    }
                                case (0x4019):
                                    {
                                        //flags                                  
                                        m_oCalendar.Flags = (int)dateValue;

                                        break;
                                    }
                                case (0x8002):
                                    {
                                        m_oCalendar.Categories = strVal;
                                        break;
                                    }
                                case (0x8205):
                                    {
                                        m_oCalendar.BusyStatus = (int)dateValue;
                                        break;
                                    }
                                case (0x8217):
                                    {
                                        m_oCalendar.MeetingStatus = (int)dateValue;
                                        break;
                                    }
                                case (0x8218):
                                    {
                                        m_oCalendar.ResponseStatus = (int)dateValue;
                                        break;
                                    }
                                case (0x8213):
                                    {
                                        m_oCalendar.Duration = (int)dateValue;
                                        break;
                                    }
                                case (0x8223):
                                    {
                                        if (dateValue == 1)
                                        {
                                            m_oCalendar.IsRecurring = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.IsRecurring = false;
                                        }
                                        break;
                                    }
                                case (0x8215):
                                    {
                                        if (dateValue == 1)
                                        {
                                            m_oCalendar.AllDayEvent = true;
                                        }
                                        else
                                        {
                                            m_oCalendar.AllDayEvent = false;
                                        }
                                        break;
                                    }
                                case (0x3fde):
                                    {
                                        // Also updates the out value, so strings read later in
                                        // this walk use the new code page.
                                        p_PidTagInternetCodepage = (int)dateValue;
                                        m_oCalendar.InternetCodepage = p_PidTagInternetCodepage;
                                        break;

                                    }
                                case (0x0E06):
                                    {
                                        // Fills the received time only when it is still unset. A
                                        // value taken from a column earlier in the caller has
                                        // already set it, so the blob does not overwrite it.
                                        if (System.DateTime.MinValue == m_oCalendar.ReceivedTime)
                                            m_oCalendar.ReceivedTime = dt;
                                        break;
                                    }
                                case (0x0039):
                                    {
                                        // Same rule as the received time: a sent time that is
                                        // already set is kept.
                                        if (System.DateTime.MinValue == m_oCalendar.SentOn)
                                            m_oCalendar.SentOn = dt;
                                        break;
                                    }

                                //recurrence type
                                case (0x8231):
                                    recReader.RecurreneType = dateValue.ToString();
                                    // The raw number is copied even when it is outside 1 to 4.
                                    m_oCalendar.RecurrenceType = (int)dateValue;

                                    // Only 1 to 4 map to a pattern; any other value leaves the
                                    // pattern unset, but the numeric type is still copied above.
                                    switch ((uint)dateValue)
                                    {
                                        case 1:
                                            recReader.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.Daily;
                                            break;
                                        case 2:
                                            recReader.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.Weekly;
                                            break;
                                        case 3:
                                            recReader.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.Monthly;
                                            break;
                                        case 4:
                                            recReader.RecurrencePattern = TORTEZA.SysMessagingItems.RecType.Yearly;
                                            break;
                                        default:
                                            break;
                                    }

                                    //set the recurrence pattern
                                    if (dateValue != 0)
                                    {
                                        // Any non-zero type marks the item recurring. For example,
                                        // a type of 5 sets IsRecurring with no pattern.
                                        m_oCalendar.IsRecurring = true;
                                    }
                                    break;

                                case (0x8021):
                                    // The recurrence start is kept on recReader, and the item is
                                    // marked recurring.
                                    recReader.RecurrenceStartDate = dt;
                                    m_oCalendar.IsRecurring = true;
                                    break;

                                case (0x8075):
                                    recReader.RecurrenceEndDate = dt;
                                    m_oCalendar.IsRecurring = true;
                                    break;
                                case (0x8216):
                                    strStringValue = null;
                                    // This overload returns the raw bytes at the offset, and null
                                    // means nothing was read.
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, out strStringValue);
                                    if (strStringValue == null)
                                    {
                                        break;
                                    }

                                    // The recurrence blob is kept as a hex string without
                                    // separators. For example, bytes 04 30 become "0430". After
                                    // the loop, a non-null value triggers setRecuurence.
                                    m_oCalendar.RecurrenceState = BitConverter.ToString(strStringValue).Replace("-", "");
                                    m_oCalendar.IsRecurring = true;
                                    break;
                                case (0x8232):
                                    // The recurrence text is taken only if an earlier entry has
                                    // already marked the item recurring, so entry order in the
                                    // blob decides whether it is kept.
                                    if (m_oCalendar.IsRecurring)
                                    {
                                        m_oCalendar.RecurrenceString = strVal;
                                    }
                                    break;
                                case (0x8234):
                                    // 0x8234 and 0x8066 both set the time zone text, so the later
                                    // entry in the blob wins.
                                    m_oCalendar.TimeZone = strVal;
                                    break;
                                case (0x8066):
                                    m_oCalendar.TimeZone = strVal;
                                    break;
                                case (0x8081):
                                    // Unlike tag 0x0039, this sets SentOn whether or not it is
                                    // already set.
                                    m_oCalendar.SentOn = dt;
                                    break;
                                case (0x825E):
                                    strStringValue = null;
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, out strStringValue);
                                    if (strStringValue == null)
                                    {
                                        break;
                                    }
                                    // Kept as hex text. For example, bytes 02 01 give "0201".
                                    m_oCalendar.StartTimeZone = BitConverter.ToString(strStringValue).Replace("-", "");
                                    break;
                                case (0x825F):
                                    strStringValue = null;
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, lvalue, out strStringValue);
                                    if (strStringValue == null)
                                    {
                                        break;
                                    }
                                    m_oCalendar.EndTimeZone = BitConverter.ToString(strStringValue).Replace("-", "");
                                    break;
                                case (0x8502):
                                    // Either reminder entry marks the reminder as set.
                                    m_oCalendar.ReminderTime = dt;
                                    m_oCalendar.ReminderSet = true;
                                    break;
                                case (0x8501):
                                    m_oCalendar.ReminderMinutesBeforeStart = (int)dateValue;
                                    m_oCalendar.ReminderSet = true;
                                    break;
                                case (0x8516):
                                    m_oCalendar.CommonStart = dt;
                                    break;
                                case (0x8517):
                                    m_oCalendar.CommonEnd = dt;
                                    break;
                                default:
                                    {
                                        break;
                                    }

                            }
                            // The count is decremented only when the entry is processed without an
                            // exception. An entry that throws is not counted, but its 8 bytes have
                            // been read, so the loop still moves forward.
                            --numEntries;
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                        }
                    }
                    methRef = new SysReader2CommanMethods();
                    // Recurrence details are expanded only when the recurrence blob was found;
                    // without it the item keeps just the flags set above.
                    if (m_oCalendar.RecurrenceState != null)
                    {
                        // The helper builds the item's recurrence details from its
                        // RecurrenceState.
                        methRef.setRecuurence(m_oCalendar);
                    }
                }
            }
            catch (Exception objException)
            {
                // Errors outside the entry loop, such as a blob too short for its header, end up
                // here. Fields set before the error stay on the item.
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.StackTrace);
            }
            return isSuccess;
        }

        /// <summary>
        /// Reads the start of an exception record at the given offset. A 0x51 byte is followed by a
        /// count byte, and when the count is positive, two 32-bit values are read past skipped
        /// fields. The values are read but not stored.
        /// </summary>
        private void SetRecurrence(ref TORTEZA.SysMessagingItems.Recurrence p_objRecurrence, byte[] p_btData, UInt16 p_intRecordLocation)
        {
            short recordSetCount = 0;
            short lastexception = 0;
            MemoryStream memStrm = new MemoryStream(p_btData);
            BinaryReader binMemoryReader = new BinaryReader(memStrm);
            try
            {

                // For example, a record at offset 100 has the marker at 100 and the count at 101.
                memStrm.Position = p_intRecordLocation;
                lastexception = binMemoryReader.ReadByte();
                if (lastexception == 0x51)
                {
                    // A byte read into a short is 0 to 255, so any non-zero count passes the test.
                    recordSetCount = binMemoryReader.ReadByte();
                    if (recordSetCount > 0)
                    {
                        // Continuing the example, the position moves from 102 to 124, and the
                        // first value is read from 124 to 127. After 4 more skipped bytes, the
                        // second is read from 132 to 135.
                        memStrm.Position += 22;
                        binMemoryReader.ReadUInt32();
                        memStrm.Position += 4;
                        binMemoryReader.ReadUInt32();
                    }
                }
            }
            catch (Exception objException)
            {
                // Reads past the end of the data throw and are logged here.
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(objException.StackTrace);
            }
        }
    }
}

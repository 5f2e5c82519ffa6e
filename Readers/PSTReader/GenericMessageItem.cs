using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Data;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// This object is passed in the event MailFound to the caller.
    /// Application is to fill this object and return it.
    /// </summary>
    public class MailFoundParams
    {
        /// <summary>
        /// To tell SysMessagingItem to raise events on attachnent found.
        /// EmailMessageFound event is raised when an attachment has a valid mail item
        /// True if need to raise the attachment found for attachment inside an email
        /// </summary>
        internal bool m_bRaiseEvents;

        internal TORTEZA.SysMessagingItems.Mail m_objMail; //Mail item if not null
        /// <summary>
        /// Zero is the folder ID used for stores that are not PST.
        /// </summary>
        internal long m_lFolderID; //Not in case of PST ID of the folder containing the mail in Other case put zero
        internal int m_iFolderType;
        internal string m_strAbsolutePath;
        internal object m_objGeneric;
        internal int m_iMsgCnt;
        internal string m_strAttachID;
        internal TORTEZA.SysMessagingItems.Attachment m_objAttachToReturn;
        internal TORTEZA.SysMessagingItems.GenericItemID m_objGenericID;
        /// <summary>
        /// Email messages are formed in this class.
        /// We handle this one until building a TORTEZA Mail Object out of this.
        /// </summary>
        internal EmailItem m_objEmailItem = null;
        internal bool m_bCreateEML;
        internal TORTEZA.MailExaminerCommon.GetParams m_objGetParams;
        internal object m_objID;
        internal MailItemType m_objItemType;
        internal object m_objItemObject;

        internal TORTEZA.SysMessagingItems.AppointmentItem m_objCalendar;
        internal TORTEZA.SysMessagingItems.ContactItem m_objContact;
        internal TORTEZA.SysMessagingItems.TaskItem m_objTask;
        internal TORTEZA.SysMessagingItems.NoteItem m_objNote;
        internal TORTEZA.SysMessagingItems.JournalItem m_objJournal;
        internal TORTEZA.SysMessagingItems.DistListItem m_objDistList; 

        internal MailFoundParams()
        {
            // Events are raised by default, so attachments found inside a mail are reported unless
            // the caller turns this off.
            m_bRaiseEvents = true;
            m_bCreateEML = false;
            m_objMail = null;
            m_lFolderID = 0;
            m_strAbsolutePath = string.Empty;
            m_objGeneric = null;
            m_iMsgCnt = 0;
            m_strAttachID = null;
            m_iFolderType = 0;
            m_objAttachToReturn = null;
            m_objGenericID = null;
            m_objEmailItem = null;

            m_objCalendar = null;
            m_objContact = null;
            m_objTask = null;
            m_objNote = null;
            m_objJournal = null;
        }

        /// <summary>
        /// The item objects for calendar, contact, task, note and journal are not assigned here and
        /// keep their default of null.
        /// </summary>
        internal MailFoundParams( bool p_RaiseEvents , long p_lFolderID 
            , string p_strAbsPath, object p_objGeneric, int p_iMsgCnt, int p_FolderType )
        {
            m_bRaiseEvents = p_RaiseEvents;
            m_lFolderID = p_lFolderID;
            m_strAbsolutePath = p_strAbsPath;
            m_objGeneric = p_objGeneric;
            m_objMail = null;
            m_iMsgCnt = p_iMsgCnt;
            m_strAttachID = null;
            m_objAttachToReturn = null;
            m_objGenericID = null;
            m_objEmailItem = null;
            m_iFolderType = p_FolderType;
            m_bCreateEML = false;  

        }
    }
    /// <summary>
    /// This object is passed to the Application when Attachment recovery is done
    /// Application fils the TORTEZA Mail object and to return when needed.
    /// </summary>
    public class AttachFoundParams
    {

        //To tell SysMessagingItem to raise events on attachnent found.
        //EmailMessageFound event is raised when an attachment has a valid mail item
        //True if need to raise the attachment found for attachment inside an email
        internal bool m_bRaiseEvents;
        internal TORTEZA.SysMessagingItems.Mail m_objDestEmail;
        internal int m_iAttchIndexOrID;
        internal Attachment m_attach;
        internal TORTEZA.SysMessagingItems.Attachment m_objdestAttach;
        internal string m_strAttachmentID;
        internal TORTEZA.SysMessagingItems.GenericItemID m_objGenericID;
        /// <summary>
        /// Email messages are formed in this class.
        /// We handle this one until building a TORTEZA Mail Object out of this.
        /// </summary>
        internal EmailItem m_objEmailItem = null;
        internal AttachFoundParams()
        {
            m_bRaiseEvents = true;
            m_objDestEmail = null;
            m_iAttchIndexOrID = 0;
            m_attach = null;
            m_objdestAttach = null;
            // This starts as an empty string rather than null, unlike the attachment ID in
            // MailFoundParams.
            m_strAttachmentID = string.Empty;
            m_objGenericID = null;
            m_objEmailItem = null;
        }

        /// <summary>
        /// The item to fill in and the generic ID start empty. Only the source attachment and its
        /// index or ID are taken from the arguments.
        /// </summary>
        internal AttachFoundParams(bool p_bRaiseEvents, Attachment p_objAttach, int p_iAttchIndexOrID)
        {
            m_bRaiseEvents = true;
            m_attach = p_objAttach;
            m_iAttchIndexOrID = p_iAttchIndexOrID;
            m_objDestEmail = null;
            m_objdestAttach = null;
            m_strAttachmentID = string.Empty;
            m_objGenericID = null;
            m_objEmailItem = null;
        }
    }
    /// <summary>
    /// Represents some generic concept of a message that's contained in an (offline) Outlook email store.
    /// </summary>
    [Serializable]
    public abstract class GenericMessageItem
    {
        protected long m_msgID;
        protected DataTable m_msgAttachments;
        protected DataTable m_msgRecipients;
        protected string m_IPMClass;
        /// <summary>
        /// This has no public setter. Only derived types can mark an item as deleted.
        /// </summary>
        protected bool m_IsDeleted;
        protected ArrayList m_Attachments;
        protected ArrayList m_Recipients;

        public string IPMClass
        {
            get
            {
                return m_IPMClass;
            }
            set
            {
                m_IPMClass = value;
            }
        }

        public bool IsDeleted
        {
            get
            {
                return m_IsDeleted;
            }
        }

        public ArrayList Attachments
        {
            get
            {
                return m_Attachments;
            }
        }

        #region Protected methods

        protected bool readAttachments(DataTable p_Attachments)
        {
            if (p_Attachments != null && p_Attachments.Rows.Count > 0)
            {
                Attachment attachment;
                foreach (DataRow attachmentRow in p_Attachments.Rows)
                {
                    attachment = new Attachment(attachmentRow);
                    // The list is created lazily on the first row and added to on later calls. A
                    // null or empty table leaves it untouched, even null.
                    if (m_Attachments == null)
                    {
                        m_Attachments = new ArrayList();
                    }
                    // A row only becomes an attachment when it yields either data bytes or an
                    // embedded message. Rows with neither are dropped, so the list can have fewer
                    // entries than the table.
                    if (attachment.AsArray != null || attachment.EmbeddedMessage != null)
                    {
                        m_Attachments.Add(attachment);
                    }
                }  // foreach attachment
                // True means the table had rows, not that any attachment was kept.
                return true;
            }  // if we have mapi data

            return false;
        }

        /// <summary>
        /// This explicitly knows the column names we are expecting to find in the datatable.
        /// </summary>
        protected bool readRecipients( DataTable p_Recipients )
        {
            if (p_Recipients != null && p_Recipients.Rows.Count > 0)
            {
                // Each call that finds rows replaces the earlier recipient list. A null or empty
                // table keeps the old one and returns false.
                m_Recipients = new ArrayList();
                DistListEntry value;
                foreach (DataRow recipientRow in p_Recipients.Rows)
                {
                    value = new DistListEntry();
                    // Columns are looked up by the hex property tags shown. A missing column or a
                    // DBNull value leaves that field of the entry unset instead of failing.
                    if (recipientRow.Table.Columns.Contains("3001")
                        && recipientRow["3001"] != System.DBNull.Value )
                    {
                        value.Name = (String)recipientRow["3001"];
                    }
                    if (recipientRow.Table.Columns.Contains("5FFD")
                        && recipientRow["5FFD"] != System.DBNull.Value)
                    {
                        value.flags = (String)recipientRow["5FFD"];
                    }

                    if (recipientRow.Table.Columns.Contains("3002")
                        && recipientRow["3002"] != System.DBNull.Value)
                    {
                        value.Type = (String)recipientRow["3002"];
                    }
                    if (recipientRow.Table.Columns.Contains("3003")
                        && recipientRow["3003"] != System.DBNull.Value)
                    {
                        value.EmailID = (String)recipientRow["3003"];
                    }
                    if (recipientRow.Table.Columns.Contains("FFF")
                        && recipientRow["FFF"] != System.DBNull.Value)
                    {
                        value.EntryID = (String)recipientRow["FFF"];
                    }

                    // An entry is added for every row, even when none of the known columns were
                    // present.
                    m_Recipients.Add(value);
                } // foreach recipient
                return true;
            }  // if we have mapi data
            return false;
        }

        /// <summary>
        /// Will attempt to decode an LZ-Fu compressed buffer.
        /// </summary>
        /// <param name="p_InBufferArr">Input to be decoded.</param>
        /// <param name="p_StrValue">RTF string.</param>
        /// <returns>True if we were able to decode the input buffer, false otherwise.</returns>
        internal static bool LzfuDecoderVersion2( byte[] p_InBufferArr, out string p_StrValue )
        {
            p_StrValue = null;
            string psFixDict = "{\\rtf1\\ansi\\mac\\deff0\\deftab720{\\fonttbl;}" +
                    "{\\f0\\fnil \\froman \\fswiss \\fmodern \\fscript " +
                    "\\fdecor MS Sans SerifSymbolArialTimes New RomanCourier" +
                    "{\\colortbl\\red0\\green0\\blue0\r\n\\par " +
                    "\\pard\\plain\\f0\\fs20\\b\\i\\u\\tab\\tx";

            MemoryStream mstrMain = new MemoryStream(p_InBufferArr);
            BinaryReader oInBufferReader = new BinaryReader(mstrMain);
            // The 16-byte header holds four little-endian Int32 fields. Only the second (the
            // uncompressed size) and the third (which selects the decoding branch) are used.
            oInBufferReader.ReadInt32();
            int ulcbUncomp = oInBufferReader.ReadInt32();
            int ulcbComp = oInBufferReader.ReadInt32();
            oInBufferReader.ReadInt32();
            if (ulcbComp == 0x75465a4c)
            {
                // A negative declared size cannot size a buffer, so the input is rejected.
                if (ulcbUncomp < 0)
                {
                    return false;
                }
                // Each input byte can expand to at most 17/2 output bytes, so the
                // declared size never needs to exceed what the input can produce.
                long lMaxUncomp = (long)(p_InBufferArr.Length - 16) * 9L;
                // The output buffer is sized from the header, capped by what the remaining input
                // could expand to. The decoded string is built from the whole buffer, so any part
                // left unfilled stays as zero bytes.
                byte[] asDecompBuff = new byte[(int)Math.Min((long)ulcbUncomp, lMaxUncomp)];
                int ulResultSize = 0;
                byte[] aWindow = new byte[4096];
                byte[] aByte = null;
                try
                {
                    // The window starts out preloaded with the fixed RTF prefix. Token offsets
                    // below its length resolve to this text rather than to decoded output.
                    aByte = System.Text.Encoding.UTF8.GetBytes(psFixDict);
                    Array.Copy(aByte, 0, aWindow, 0, psFixDict.Length);
                }
                catch (Exception)
                { }
                // New output enters the window right after the preset dictionary text, so early
                // tokens can refer back into that text.
                int ulCurWndPos = psFixDict.Length;
                int ulInPos = 16;
                  // Stopping two bytes short of the end leaves room for a token's two bytes.
                  // Output also stops once the size taken from the header has been filled.
                  while( ulInPos < ( p_InBufferArr.Length - 2 )
                    && ulResultSize < asDecompBuff.Length )
                  {
                    // Each flag byte governs the next eight items, lowest bit first. A set bit
                    // marks a two-byte back reference and a clear bit marks one literal byte.
                    int ulFlags = p_InBufferArr[ulInPos++] & 0x00ff;
                    for( int i=0; i < 8 && ulResultSize < asDecompBuff.Length; ++i )
                    {
                        bool bToken = (ulFlags & 1) == 1 ? true : false;
                        ulFlags >>= 1;

                        if( bToken )
                        {
                          if (ulInPos + 1 >= p_InBufferArr.Length)
                          {
                              return false;
                          }
                          int ulLen = p_InBufferArr[ ulInPos++ ] & 0x00ff;
                          int ulOffset = p_InBufferArr[ ulInPos++ ] & 0x00ff;
                          // Each token is two bytes holding a 12-bit window position and a 4-bit
                          // length. For bytes 0x12 and 0x34 the position is 0x123 (291) and the
                          // copy length is 4 + 2 = 6, so a match always copies 2 to 17 bytes.
                          int ulReference = (ulLen << 4 ) | (ulOffset >> 4);
                          int ulMatchLen = (ulOffset & 0xF) + 2;
                          try
                          {
                              int ulSrcPos = ulReference;
                              for (int j = 0; j < ulMatchLen && ulResultSize < asDecompBuff.Length; ++j)
                              {
                                  asDecompBuff[ulResultSize++] = aWindow[ulSrcPos];
                                  // Copied bytes are written back into the window as they are
                                  // produced. A match that starts just behind the write position
                                  // can therefore repeat bytes it has only just emitted.
                                  aWindow[ulCurWndPos] = aWindow[ulSrcPos];
                                  ++ulCurWndPos;
                                  // Both window positions wrap at 4096. Offsets refer to a
                                  // circular history, not to absolute output positions.
                                  ulCurWndPos %= 4096;
                                  ++ulSrcPos;
                                  ulSrcPos %= 4096;
                              }
                          }
                          catch (Exception)
                          { }

                        }
                        else
                        {
                            if (ulInPos >= p_InBufferArr.Length)
                            {
                                return false;
                            }
                            aWindow[ulCurWndPos] = p_InBufferArr[ulInPos];
                            ++ulCurWndPos;
                            ulCurWndPos %= 4096;

                            asDecompBuff[ulResultSize++] = p_InBufferArr[ulInPos++];
                        }
                    }
                }

                    // The output is read as UTF-8, whatever encoding the RTF text itself declares.
                    p_StrValue = System.Text.Encoding.UTF8.GetString(asDecompBuff);
                    return true;
                
            }
            else if (ulcbComp == 0x414c454d)
            {
                // Under this marker the bytes after the 16-byte header are taken as they are, with
                // no decoding.
                byte[] sOldBuff = new byte[p_InBufferArr.Length - 16];
                Array.Copy(p_InBufferArr, 16, sOldBuff, 0, p_InBufferArr.Length - 16);
                
                p_StrValue = System.Text.Encoding.UTF8.GetString(sOldBuff);
                
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The encoding of the row's "HTML Email Body" bytes: the code page in its "Internet Code Page"
        /// column when that names a usable one, else ISO-8859-1, where each byte becomes the character
        /// with the same code point (0xE9 becomes 'é').
        /// </summary>
        internal static Encoding GetHtmlEncoding(DataRow p_objDataRow)
        {
            try
            {
                if (p_objDataRow.Table.Columns.Contains("Internet Code Page"))
                {
                    Int32 lintCodePage = Int32.Parse(p_objDataRow["Internet Code Page"].ToString());
                    if (lintCodePage > 0)
                        return Encoding.GetEncoding(lintCodePage);
                }
            }
            catch (Exception)
            {
            }
            return Encoding.GetEncoding("iso-8859-1");
        }
        
        #endregion
    }
}

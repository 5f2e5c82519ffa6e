/*
 * Turns one stored mail message from an Exchange database into a Mail object, either by rebuilding
 * it from its raw EML bytes or by reading column values from a dictionary keyed by column name.
 * For older rows, SetMessageTableFields either extracts the EML from the STM file and passes it
 * through CreateEml and ConvertEmlToEdbMsgObj, or reads the body, subject, flags, attachments,
 * dates, recipients and sender column by column, using LzfuDecoderVersion2 for compressed RTF. For
 * 2013-style rows, SetMessageTableFields_2013 reads the code page and body type first, then parses
 * the property blobs with SetProperties_2013, then walks the remaining columns. The 2013 path and
 * SetPropertiesFromViewTable write into the shared m_oMail field rather than the mail passed in,
 * so the caller must assign m_oMail first. Attachment offsets gathered along the way go into
 * m_attachOffsetList, and m_messageID must be set beforehand because both the offsets and the 2013
 * mail ID copy it.
 */
#region Using Directives
using TORTEZA.SysMessagingItems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
#endregion Using Directives



namespace PrinoVex.Recovery.Edb
{
    /// <summary>
    /// 
    /// </summary>
    public class EmailItemWorker
    {
        #region Variables
        /// <summary>
        /// Shared application state given to the constructor. The methods below read the STM path,
        /// the stop flag, the mailbox table and the helper used for hex conversion, decompression
        /// and record reading from it.
        /// </summary>
        private EdbEngine.ApplicationVariables m_appVariables;

        internal static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("");

        internal GenericMessageItem m_embededMsgOtherThanMail = null;

        /// <summary>
        /// Target of SetMessageTableFields_2013, SetProperties_2013 and SetPropertiesFromViewTable.
        /// It starts null, and nothing in this class assigns it, so the caller must set it before
        /// any of those methods runs.
        /// </summary>
        internal Mail m_oMail = null ;

        internal EdbEngine.EdbMessageOffset m_edbMessageOffset;

        /// <summary>
        /// Holds one AttachmentOffset per kept attachment, added in the same order as the mail's
        /// Attachments list, so index i of both lists refers to the same attachment. A new list is
        /// created only when a message turns out to have attachments. Otherwise the list from the
        /// previous use of this worker is left as it was.
        /// </summary>
        internal ArrayList m_attachOffsetList;

        /// <summary>
        /// ID of the message being read. It is copied into every AttachmentOffset, and in the 2013
        /// path it also becomes the MailID. Nothing in this class assigns it, so the caller sets it
        /// before reading.
        /// </summary>
        internal string m_messageID;

        #region "Properties"

        string m_Subject;
        /// <summary>
        /// SetMessageTableFields reads this value only through its emptiness. A caller that sets it
        /// to non-empty text keeps that method from taking the subject (S70) and size (Le08) from
        /// the row.
        /// </summary>
        public string strSubject
        {
            get { return m_Subject; }
            internal set { m_Subject = value; }
        }
        EdbRecipient[] m_objTo;
        public EdbRecipient[] To
        {
            get { return m_objTo; }
            internal set { m_objTo = value; }
        }

        EdbRecipient[] m_objCC;
        public EdbRecipient[] CC
        {
            get { return m_objCC; }
            internal set { m_objCC = value; }
        }

        EdbRecipient[] m_objBCC;
        public EdbRecipient[] BCC
        {
            get { return m_objBCC; }
            internal set { m_objBCC = value; }
        }
        EdbRecipient m_objFrom;
        /// <summary>
        /// When a caller sets this before SetMessageTableFields, its name and address are copied to
        /// the mail first. A decoded N67b6 or N67b5 column value may then replace them.
        /// </summary>
        public EdbRecipient From
        {
            get { return m_objFrom; }
            internal set { m_objFrom = value; }
        }
        string m_strSenderEmail;
        public string strSenderEmail
        {
            get { return m_strSenderEmail; }
            internal set { m_strSenderEmail = value; }
        }
        string m_mailBoxID;
        /// <summary>
        /// In the 2013 path this value, not the mailbox id passed to the method, names the
        /// attachment table ("Attachment_" followed by this text). That method fails to find
        /// attachments unless the value is set first.
        /// </summary>
        public string strMailBoxID
        {
            get { return m_mailBoxID; }
            internal set { m_mailBoxID = value; }
        }
        DateTime m_SentOn;
        /// <summary>
        /// Only written to the log when a date or transport-header column fails to parse. Dates
        /// read from rows go to the Mail object, not to this property.
        /// </summary>
        public DateTime SentOn
        {
            get { return m_SentOn; }
            set { m_SentOn = value; }
        }
        string m_RTFBody;
        public string RTFBody
        {
            get { return m_RTFBody; }
            set { m_RTFBody = value; }
        }

        int m_Importance;

        /// <summary>
        /// SetMessageTableFields uses this as scratch space. It holds the parsed L26 value plus
        /// one, and the mail takes it only if the result lies in 0..2.
        /// </summary>
        public int Importance
        {
            get { return m_Importance; }
            set { m_Importance = value; }
        }
        internal string m_Body;
        public string MessageBody
        {
            get { return m_Body; }
            internal set { m_Body = value; }
        }

        internal EdbAttachment[] objAttachment;
        public EdbAttachment[] Attachments
        {
            get { return objAttachment; }
            internal set { objAttachment = value; }
        }
        #endregion "Properties"
        #endregion Variables

        #region Functions

        /// <summary>
        /// 
        /// </summary>
        /// <param name="p_appVariables"></param>
        public EmailItemWorker( EdbEngine.ApplicationVariables p_appVariables )
        {
            // Only the shared variables are stored here. The mail, the message ID, the mailbox ID
            // and the From recipient are assigned separately before the reading methods run.
            m_appVariables = p_appVariables;
        }

        string m_strMessageID;
        public string strMessageID
        {
            get { return m_strMessageID; }
            internal set { m_strMessageID = value; }
        }

        string m_strTransportHeader;
        public string strTransportHeader
        {
            get { return m_strTransportHeader; }
            internal set { m_strTransportHeader = value; }
        }

        #region Function For Exchange Server 2003 only

        /// <summary>
        /// Writes the raw EML bytes to a temporary file and loads them with Chilkat to fill
        /// attachments, recipients, sender, dates, subject, bodies and headers. Every error is
        /// swallowed. The returned path refers to a file that has already been deleted if loading
        /// succeeded.
        /// </summary>
        private string ConvertEmlToEdbMsgObj(object p_objEmldata, ref TORTEZA.SysMessagingItems.Mail p_emailItem)
        {
            // Stays null only if CreateEml itself throws out. Otherwise it takes CreateEml's
            // result, which is an empty string when writing failed.
            string strEmlPath = null;
            int itr = 0;
            int itrount = 0;
            try
            {
                // CreateEml casts the data to a byte array. A non-array argument makes it return
                // an empty path, LoadEml then fails, and no field of p_emailItem is changed.
                strEmlPath = CreateEml(p_objEmldata, true );

                Chilkat.Email objMessage = new Chilkat.Email();
                // When loading fails, the whole success branch is skipped. The temporary file is
                // then neither read nor deleted, and its path is still returned.
                bool success = objMessage.LoadEml(strEmlPath);

                if (success)
                {
                    // itr and itrount are reused for the attachment, BCC, CC and To loops in turn.
                    // Each loop sets its own count before it runs.
                    itrount = objMessage.NumAttachments;
                    
                    if (itrount > 0)
                    {
                        ((GenericMessageItem)p_emailItem).Attachments = new ArrayList();
                        // Both lists are replaced only when the EML has at least one attachment. A
                        // message without attachments leaves the mail's Attachments and the offset
                        // list untouched.
                        m_attachOffsetList = new ArrayList();
                        for (itr = 0; itr < itrount; itr++)
                        {
                            Attachment objAttachMent = new Attachment();
                            // The attachment's position in the EML, starting at zero, is the index
                            // used for every Chilkat getter here and for the generated ID.
                            objAttachMent.FileName = objMessage.GetAttachmentFilename(itr);
                            try
                            {
                                if (!string.IsNullOrEmpty(objAttachMent.FileName))
                                {
                                    // GetExtension keeps the leading dot, so "report.pdf" gives
                                    // ".pdf". A name with characters the path API rejects throws,
                                    // and the empty catch leaves Extension unset.
                                    objAttachMent.Extension = Path.GetExtension(objAttachMent.FileName);
                                }
                            }
                            catch { }
                            // FileSize comes from the length of the returned data. When the data
                            // is null, the size keeps its default value of zero.
                            objAttachMent.AsArray = objMessage.GetAttachmentData(itr);
                            if (objAttachMent.AsArray != null)
                            {
                                objAttachMent.FileSize = objAttachMent.AsArray.Length;
                            }
                            // The content ID is copied as Chilkat returns it, with no checking,
                            // and may be empty for ordinary attachments.
                            objAttachMent.ContentID = objMessage.GetAttachmentContentID(itr);

                            if (objAttachMent != null)
                            {
                                // An entry is dropped as empty only when all five tests hold at
                                // once: no data, no name, no extension, zero size and not
                                // embedded. Such an entry gets no ID and no offset.
                                bool isNullAttachment = false;
                                if (objAttachMent.AsArray == null &&
                                    string.IsNullOrEmpty(objAttachMent.FileName) &&
                                    string.IsNullOrEmpty(objAttachMent.Extension) &&
                                    objAttachMent.FileSize == 0 && objAttachMent.IsEmbeded == false)
                                {
                                    isNullAttachment = true;
                                }
                                if (isNullAttachment == false)
                                {
                                    // STM attachments have no table row, so their ID is generated
                                    // from their position in the EML.
                                    objAttachMent.Attachment_ID = new AttachmentID("", "", "", "", EdbEngine.ObjectHolder.generateSTMAttachmentID(itr));
                                    ((GenericMessageItem)p_emailItem).Attachments.Add(objAttachMent);
                                    // The offset records an empty table name, an ID generated
                                    // again from the same position, the message ID and the file
                                    // name. A later reader can find the STM attachment through
                                    // this offset even though no table row exists.
                                    EdbEngine.AttachmentOffset objAttachMentOffset = new EdbEngine.AttachmentOffset("", EdbEngine.ObjectHolder.generateSTMAttachmentID(itr), m_messageID, objAttachMent.FileName);
                                    m_attachOffsetList.Add(objAttachMentOffset);
                                }
                            }
                            else
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                            }
                        }

                    }

                    // Each recipient address is taken from Chilkat's parsed list one at a time and
                    // joined into the single string field that Mail keeps for BCC.
                    itrount = objMessage.NumBcc;
                    if (itrount > 0)
                    {
                        for (itr = 0; itr < itrount; itr++)
                        {
                            // Recipients are joined with ';' and the trailing separator is
                            // trimmed. The text is appended to any existing value.
                            p_emailItem.BCC += (objMessage.GetBcc(itr) + ";");
                        }
                        if (!string.IsNullOrEmpty(p_emailItem.BCC))
                        {
                            // TrimEnd removes every trailing ';', so "a;b;" becomes "a;b". The
                            // IsNullOrEmpty check only guards the call when nothing was appended.
                            p_emailItem.BCC = p_emailItem.BCC.TrimEnd(';');
                        }
                    }

                    // CC is built the same way as BCC: the addresses are joined with ';' and the
                    // trailing separator is removed.
                    itrount = objMessage.NumCC;
                    if (itrount > 0)
                    {
                        for (itr = 0; itr < itrount; itr++)
                        {
                            p_emailItem.CC += (objMessage.GetCC(itr) + ";");
                        }
                        if (!string.IsNullOrEmpty(p_emailItem.CC))
                        {
                            p_emailItem.CC = p_emailItem.CC.TrimEnd(';');
                        }
                    }

                    // To is built the same way as BCC and CC.
                    itrount = objMessage.NumTo;
                    if (itrount > 0)
                    {
                        for (itr = 0; itr < itrount; itr++)
                        {
                            p_emailItem.To += (objMessage.GetTo(itr) + ";");
                        }
                        if (!string.IsNullOrEmpty(p_emailItem.To))
                        {
                            p_emailItem.To = p_emailItem.To.TrimEnd(';');
                        }
                    }


                    // The sender is only set when Chilkat reports a non-empty From header. The
                    // address and the display name come from Chilkat's split of that header.
                    if (!string.IsNullOrEmpty(objMessage.From))
                    {
                        p_emailItem.SenderEmailAddress = objMessage.FromAddress;
                        p_emailItem.SenderName = objMessage.FromName;
                    }

                    // The date comes from the EML's Date header. The received time is given the
                    // same value, so both fields match for messages read from the STM file.
                    if (p_objEmldata != null)
                    {
                        p_emailItem.SentOn = objMessage.EmailDate;
                        p_emailItem.ReceivedDateTime = p_emailItem.SentOn;
                    }

                    // NUL characters are replaced by spaces so the subject does not end early when
                    // it is later stored or shown.
                    p_emailItem.Subject = objMessage.Subject.Replace('\0',' ');
                    try
                    {
                        // Size sits in its own try block, so a failure here does not stop the
                        // bodies and headers from being read.
                        p_emailItem.Size = objMessage.Size;
                    }
                    catch (Exception) { }
                    if (objMessage.HasPlainTextBody())
                    {
                        // When the EML carries both a plain-text and an HTML part, both are kept:
                        // the text in Body and the HTML as bytes.
                        p_emailItem.Body = objMessage.GetPlainTextBody();
                    }
                    if (objMessage.HasHtmlBody())
                    {
                        string strBody=null;
                        strBody = null;
                        // The double assignment to null has no effect. strBody ends up holding
                        // Chilkat's HTML part text.
                        strBody = objMessage.GetHtmlBody();
                        if (!string.IsNullOrEmpty(strBody))
                        {
                            // The HTML is wrapped in html tags when either tag is missing, so it
                            // can be stored as a full document.
                            if (!strBody.Contains("<html>"))
                            {
                                strBody = "<html>" + strBody;
                            }
                            if (!strBody.Contains("</html>"))
                            {
                                strBody += "</html>";
                            }
                            // The HTML text is stored as UTF-8 bytes. GetBytes adds no byte-order
                            // mark.
                            p_emailItem.ByteArrHtmlBody = (new UTF8Encoding()).GetBytes(strBody);
                        }
                    }

                    // The complete header block of the EML is kept as the transport header, in the
                    // form Chilkat returns it.
                    p_emailItem.TransportMessageHeader = objMessage.Header;

                    // The temporary file is removed only here, after every field has been read,
                    // because Chilkat loads it from disk by path.
                    if (File.Exists(strEmlPath))
                    {
                        File.Delete(strEmlPath);
                    }
                }
            }
            catch (Exception)
            {
            }
            // After a successful load the returned path names a file that no longer exists.
            // Callers should treat it as informational and not open it.
            return strEmlPath;
        }
        #endregion

        /// <summary>
        /// Fills p_emailItem from an older-format message row. When a message id (F6659) and a STM
        /// path are both present, the message is rebuilt from the STM file. Otherwise each column
        /// is read on its own, and a failure in one column does not stop the rest.
        /// </summary>
        internal bool SetMessageTableFields(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, out string p_strEmlPath, ref TORTEZA.SysMessagingItems.Mail p_emailItem)
        {
            // Becomes true only when the body runs to its end without an exception escaping the
            // per-column handlers. A null dictionary or a stop request returns false at once.
            bool bRetVal = false;
            string strSubject = "";
            // Stays empty unless the message is rebuilt from the STM file, in which case it
            // receives the temporary EML path.
            p_strEmlPath = "";

            // Used only to turn the N827b body bytes into text. Every byte above 0x7F becomes '?'.
            ASCIIEncoding ascii = new ASCIIEncoding();
            UnicodeEncoding unicode = new UnicodeEncoding();

            ArrayList arrVal = null;

            EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");

            // A null dictionary is logged and returns false before any field of the mail is
            // touched, including the IPM class.
            if (null == p_dictColVal)
            {
                //Write in log as no value available
                EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields()");
                return false;
            }
            try
            {
                ((GenericMessageItem)p_emailItem).m_objIPMClassType = IPMClassType.ipmClassTypeNote;

                // A byte-array value becomes uppercase hex with no dashes, so bytes 0x0A and 0x1B
                // give "0A1B". Any other value uses its ToString text. The local named strSubject
                // holds this column's text, not a subject.
                if (p_dictColVal.ContainsKey("F6659"))//stmid
                {
                    arrVal = p_dictColVal["F6659"];
                    if (arrVal != null && arrVal[0] != null)
                    {
                        // Type names are compared in upper case, so only a real byte array takes
                        // the hex branch. Strings and numbers use ToString.
                        if (arrVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            strSubject = BitConverter.ToString((Byte[])arrVal[0]).Replace("-", "");
                        }
                        else
                        {
                            strSubject = arrVal[0].ToString();
                        }
                    }
                }

                // Messages held in the STM file take all their fields from the extracted EML, and
                // none of the column-based branch below runs.
                if (!string.IsNullOrEmpty(strSubject) &&
                    !string.IsNullOrEmpty(m_appVariables.strStmPath))
                {
                    // The F6659 object is built from the hex or text id and passed by reference to
                    // the extractor. How it locates the message is not visible here.
                    F6659 obj6659 = new F6659();
                    obj6659.Init(strSubject, m_appVariables);

                    // Stays null if extraction yields nothing. CreateEml then writes an empty
                    // file, and Chilkat loads that file instead of message data.
                    byte[] bytemsg = null;


                    p_dictColVal.TryGetValue("T836e", out arrVal);
                    // Stop requests are checked before and after the extraction, which can take a
                    // long time.
                    if (m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    // Stm is used through static members, so its shared variables are assigned on
                    // every call just before the extraction.
                    Stm.m_appVariables = m_appVariables;
                    Stm.ExtractEml(ref obj6659, out bytemsg, m_appVariables.strStmPath);
                    if (m_appVariables.isStopEventRaised)
                    {
                        return false;
                    }
                    // The path returned to the caller is the temporary EML. The converter has
                    // already deleted it when loading succeeded.
                    p_strEmlPath = ConvertEmlToEdbMsgObj(bytemsg, ref p_emailItem);

                    EdbEngine.ObjectHolder.m_objLogFile.Info("Message In Stm!!!");
                }
                else
                {
                    // A scratch string shared by the column blocks below. Each block overwrites it
                    // before use, so no value carries over from one column to the next.
                    string fieldValue = "";

                    try
                    {
                        // N1013 holds the HTML body. A raw byte array is used as is, and any other
                        // value is treated as hex text and converted through the helper.
                        if (p_dictColVal.ContainsKey("N1013"))//Html Body bytes
                        {
                            arrVal = null;
                            arrVal = p_dictColVal["N1013"];
                            // Only the first element of each column's list is read, throughout
                            // this method. A missing or empty list throws inside the try, and that
                            // column is skipped.
                            if (arrVal[0] != null)
                            {
                                if (arrVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    p_emailItem.ByteArrHtmlBody = (byte[])arrVal[0];
                                }
                                else
                                {
                                    p_emailItem.ByteArrHtmlBody = m_appVariables.m_objHelper.HexStringToByteArray(arrVal[0].ToString());
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        // The body is tried in order: HTML bytes, ASCII HTML, plain body, then
                        // compressed RTF. Each later source is only used while the earlier ones
                        // are still empty.
                        if (p_emailItem.ByteArrHtmlBody == null)//Html Body ascii
                        {
                            arrVal = null;
                            if (p_dictColVal.ContainsKey("S1000"))
                            {
                                arrVal = p_dictColVal["S1000"];
                                if (arrVal[0] != null)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("Ascii Html");
                                    EdbEngine.ObjectHolder.m_objLogFile.Info(arrVal[0].ToString());
                                    if (arrVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                    {
                                        // A byte-array S1000 value is stored in Body as hex text,
                                        // not as decoded characters. Only a string value gives
                                        // readable HTML.
                                        p_emailItem.Body = BitConverter.ToString((Byte[])arrVal[0]).Replace("-", "");
                                    }
                                    else
                                    {
                                        p_emailItem.Body = arrVal[0].ToString();
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception) { }
                    try
                    {
                        if (p_emailItem.ByteArrHtmlBody == null)
                        {
                            // Both null and "" count as empty here. An S1000 value that was read
                            // as an empty string therefore still lets N827b fill the body.
                            if (p_emailItem.Body == null || p_emailItem.Body == "")//Body
                            {
                                arrVal = null;
                                if (p_dictColVal.ContainsKey("N827b"))
                                {
                                    arrVal = p_dictColVal["N827b"];
                                    if (arrVal[0] != null)
                                    {
                                        try
                                        {
                                            byte[] rawbody = null;
                                            if (arrVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                rawbody = (byte[])arrVal[0];
                                            }
                                            else
                                            {
                                                // Hex text is converted to bytes through the helper
                                                // before ASCII decoding. A null result leaves Body
                                                // unchanged.
                                                rawbody = m_appVariables.m_objHelper.HexStringToByteArray(arrVal[0].ToString());
                                            }
                                            if (rawbody != null)
                                            {
                                                // ASCII decoding keeps bytes 0..0x7F as they are and
                                                // turns any higher byte into '?'. Non-English body
                                                // text is therefore lost in this branch.
                                                p_emailItem.Body = ascii.GetString(rawbody);
                                            }
                                            rawbody = null;
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception) { }

                    try
                    {
                        if (p_emailItem.ByteArrHtmlBody == null)
                        {
                            if (p_emailItem.Body == null || p_emailItem.Body == "")//RTFBody
                            {
                                // A separate list variable is used so the shared arrVal is not
                                // overwritten while the RTF column is read.
                                ArrayList arrValrtf = null;

                                if (p_dictColVal.ContainsKey("N1009"))
                                {
                                    arrValrtf = p_dictColVal["N1009"];
                                    if (arrValrtf[0] != null)
                                    {
                                        try
                                        {
                                            EdbEngine.ObjectHolder.m_objLogFile.Info("RTF");
                                            byte[] rawbody = null;
                                            if (arrValrtf[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                rawbody = (byte[])arrValrtf[0];
                                            }
                                            else
                                            {
                                                rawbody = m_appVariables.m_objHelper.HexStringToByteArray(arrValrtf[0].ToString());
                                            }
                                            string description = null;
                                            // This is the class's own decoder, which always turns
                                            // the decoded bytes into text as UTF-8. The result
                                            // goes to RTFBody, and Body stays empty.
                                            if (LzfuDecoderVersion2(rawbody, out description))
                                            {
                                                p_emailItem.RTFBody = description;
                                            }
                                        }
                                        catch (Exception) { }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        if (p_dictColVal.ContainsKey("S70"))//Subject
                        {
                            // S70 provides the subject text. The value is converted with ToString,
                            // so a byte-array value would produce the type name rather than text.
                            arrVal = p_dictColVal["S70"];
                            // Subject and size are only taken while this worker's own strSubject
                            // property is empty.
                            if (arrVal[0] != null && string.IsNullOrEmpty(this.strSubject))
                            {
                                fieldValue = arrVal[0].ToString();
                                p_emailItem.Subject = fieldValue;
                                // NUL characters become spaces, as in the EML path, so both
                                // sources give the same kind of subject text.
                                p_emailItem.Subject = p_emailItem.Subject.Replace('\0', ' ');
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        if (p_dictColVal.ContainsKey("Le08"))//Size
                        {
                            arrVal = p_dictColVal["Le08"];
                            if(arrVal[0]!=null && string.IsNullOrEmpty(this.strSubject))
                            {
                                fieldValue = arrVal[0].ToString();
                                // Convert.ToInt32 throws on non-numeric or out-of-range text. The
                                // catch then leaves Size as it was.
                                p_emailItem.Size = System.Convert.ToInt32(fieldValue);
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        ArrayList val = null;
                        // Importance is set to 1 when the L26 column is missing or its first value
                        // is null. An empty value, a parse failure or a shifted value outside 0..2
                        // leaves the mail's importance unchanged.
                        if (p_dictColVal.TryGetValue("L26", out val))
                        {
                            if (val[0] != null)
                            {
                                string inImportance = val[0].ToString();
                                if (inImportance != null && inImportance != "")
                                {
                                    // Int32.Parse throws on text such as "high". The block's catch
                                    // then skips the importance entirely, and the worker's
                                    // Importance is not updated.
                                    this.Importance = Int32.Parse(inImportance);
                                    // The stored value is shifted up by one and kept only if the
                                    // result is 0 to 2. For example, a stored 1 becomes 2; a
                                    // stored 5 becomes 6 and is dropped.
                                    this.Importance += 1;
                                    if (this.Importance >= 0 && this.Importance <= 2)
                                        p_emailItem.Importance = this.Importance;
                                }
                                    
                            }
                            else
                                p_emailItem.Importance = 1;
                        }
                        else
                            p_emailItem.Importance = 1;
                    }
                    catch (Exception) { }


                    try
                    {
                        ArrayList val = null;
                        // Several flag-status columns are read in turn, and the last one present
                        // wins.
                        if (p_dictColVal.TryGetValue("L8076", out val))//FlagStatus
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                if (!string.IsNullOrEmpty(fieldValue))
                                {
                                    // Int32.Parse throws on non-numeric text. The catch then keeps
                                    // whatever an earlier flag-status column stored.
                                    p_emailItem.FlagStatus = Int32.Parse(fieldValue);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        ArrayList val = null;
                        // This column is read after L8076, so when both are present its value
                        // replaces the one set above.
                        if (p_dictColVal.TryGetValue("L80cb", out val))//FlagStatus
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                if (!string.IsNullOrEmpty(fieldValue))
                                {
                                    p_emailItem.FlagStatus = Int32.Parse(fieldValue);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        ArrayList val = null;
                        // L8120 is read after L8076 and L80cb, so it replaces either of them when
                        // present.
                        if (p_dictColVal.TryGetValue("L8120", out val))//FlagStatus
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                if (!string.IsNullOrEmpty(fieldValue))
                                {
                                    p_emailItem.FlagStatus = Int32.Parse(fieldValue);
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        ArrayList val = null;
                        // L8146 is the last flag-status column read, so its value is the one kept
                        // whenever it parses.
                        if (p_dictColVal.TryGetValue("L8146", out val))//FlagStatus
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                if (!string.IsNullOrEmpty(fieldValue))
                                {
                                    p_emailItem.FlagStatus = Int32.Parse(fieldValue);
                                }
                            }
                        }
                    }
                    catch (Exception) { }

                    try
                    {
                        ArrayList val = null;
                        // Any other request text, such as a custom flag label, is ignored, and
                        // FlagRequest keeps its earlier value.
                        if (p_dictColVal.TryGetValue("S8027", out val))//FlagRequest
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                // Only a "Follow up" request text, in any letter case, is kept.
                                if (!string.IsNullOrEmpty(fieldValue) && fieldValue.ToUpper() == "FOLLOW UP")
                                {
                                    p_emailItem.FlagRequest = fieldValue;
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        ArrayList val = null;
                        // S802a is read after S8027, so a "Follow up" value here replaces the one
                        // stored from S8027.
                        if (p_dictColVal.TryGetValue("S802a", out val))//FlagRequest
                        {
                            if (val[0] != null)
                            {
                                fieldValue = val[0].ToString();
                                if (!string.IsNullOrEmpty(fieldValue) && fieldValue.ToUpper() == "FOLLOW UP")
                                {
                                    p_emailItem.FlagRequest = fieldValue;
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                    try
                    {
                        // N67b3 lists the ids of the message's attachments. GetAttachmentIds
                        // splits the text into separate ids and reports false when it cannot.
                        if (p_dictColVal.ContainsKey("N67b3"))//AttachmentList
                        {
                            ArrayList arrValAttachmentList = null;
                            arrValAttachmentList = p_dictColVal["N67b3"];
                            if (arrValAttachmentList[0] != null)
                            {
                                EdbEngine.ObjectHolder.m_objLogFile.Info("N67b3 attachments");
                                fieldValue = arrValAttachmentList[0].ToString();
                                string[] strstmfilenames = null;
                                if (EdbAttachment.GetAttachmentIds(fieldValue, out strstmfilenames))
                                {
                                    if (strstmfilenames != null && strstmfilenames != null && strstmfilenames.Length > 0)
                                    {
                                        // Both lists are replaced only when at least one id was
                                        // found. A message without ids keeps the mail's earlier
                                        // attachment list.
                                        m_attachOffsetList = new ArrayList();
                                        ((GenericMessageItem)p_emailItem).Attachments = new ArrayList();
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment cnt " + strstmfilenames.Length.ToString());
                                        for (int itratt = 0; itratt < strstmfilenames.Length; itratt++)
                                        {
                                            // A stop request ends the method with false in the
                                            // middle of the attachment loop. The attachments read
                                            // so far stay on the mail.
                                            if (m_appVariables.isStopEventRaised)
                                            {
                                                return false;
                                            }
                                            Attachment objMailAttachment = null;


                                            // Attachments of messages from the "Msg" table are
                                            // looked up in table "1-23".
                                            if(p_strTableName=="Msg")
                                                EdbAttachment.GetAttachment(strstmfilenames[itratt], false, "1-23", out objMailAttachment, m_appVariables);
                                            else
                                                EdbAttachment.GetAttachment(strstmfilenames[itratt], false, p_strTableName, out objMailAttachment, m_appVariables);

                                            
                                            // A null attachment is logged and skipped. The loop
                                            // goes on with the next id.
                                            if (objMailAttachment != null)
                                            {
                                                bool isNullAttachment = false;
                                                if (objMailAttachment.AsArray == null && 
                                                    string.IsNullOrEmpty(objMailAttachment.FileName) && 
                                                    string.IsNullOrEmpty(objMailAttachment.Extension) && 
                                                    objMailAttachment.FileSize==0 && objMailAttachment.IsEmbeded==false)
                                                {
                                                    isNullAttachment = true;
                                                }
                                                if (isNullAttachment == false)
                                                {
                                                    // Here the attachment ID is the id from N67b3
                                                    // itself. The offset records p_strTableName as
                                                    // given, so for "Msg" rows it holds "Msg" rather
                                                    // than "1-23", the table the attachment was read
                                                    // from.
                                                    objMailAttachment.Attachment_ID = new AttachmentID("", "", "", "", strstmfilenames[itratt]);
                                                    ((GenericMessageItem)p_emailItem).Attachments.Add(objMailAttachment);
                                                    EdbEngine.AttachmentOffset objAttachMentOffset = new EdbEngine.AttachmentOffset(p_strTableName, strstmfilenames[itratt], m_messageID, objMailAttachment.FileName);
                                                    m_attachOffsetList.Add(objAttachMentOffset);
                                                }
                                            }
                                            else
                                            {
                                                EdbEngine.ObjectHolder.m_objLogFile.Info("Attachment object null");
                                            }

                                        }
                                        EdbEngine.ObjectHolder.m_objLogFile.Info("Return from attachment");
                                    }
                                }
                            }
                        }

                    }
                    catch (Exception) { }

                    // T836e holds a Windows file time, a count of 100-nanosecond ticks.
                    // FromFileTime turns it into a local DateTime.
                    if (p_dictColVal.TryGetValue("T836e", out arrVal))// receive date time
                    {
                        try
                        {
                            if (arrVal[0] != null)
                            {
                                string strDateVal = arrVal[0].ToString();
                                // Int64.Parse rejects non-numeric text, and FromFileTime rejects
                                // negative values. Either failure is logged together with the
                                // worker's SentOn, and the mail's dates stay as they were.
                                p_emailItem.SentOn = System.DateTime.FromFileTime(Int64.Parse(strDateVal));
                                // The received time is copied from the sent time, because this row
                                // supplies only one date.
                                p_emailItem.ReceivedDateTime = p_emailItem.SentOn;
                                // A year starting with 8 is only logged; the date is still kept.
                                if (p_emailItem.SentOn.Year.ToString().StartsWith("8"))
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("wrong date");
                                }
                                else
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Info("date");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("Sent on " + SentOn.ToString());
                        }
                    }

                    // N67b4 carries the recipient data. A byte array is turned into hex text
                    // before the parser sees it, so both kinds of value reach GetRecepients as
                    // hex.
                    if (p_dictColVal.ContainsKey("N67b4"))//Recipients
                    {
                        try
                        {
                            ArrayList arrValRCP = null;
                            arrValRCP = p_dictColVal["N67b4"];
                            if (arrValRCP[0] != null)
                            {
                                if (arrValRCP[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    fieldValue = BitConverter.ToString((Byte[])arrValRCP[0]).Replace("-", "");
                                }
                                else
                                {
                                    fieldValue = arrValRCP[0].ToString();
                                }

                                // A recipient value starting with four zero hex digits is skipped.
                                if (!fieldValue.StartsWith("0000") && fieldValue != "")
                                {
                                    // GetRecepients fills the recipient fields of p_emailItem
                                    // directly through the ref parameter.
                                    EdbRecipient.GetRecepients(fieldValue, ref p_emailItem, m_appVariables);
                                }
                            }

                        }
                        catch (Exception) { }
                    }

                    #region "Set From"
                    try
                    {
                        // strDisplayName stays empty unless From is set. The later restore step
                        // therefore only applies when a caller supplied From.
                        string strDisplayName="";
                        string strEmailAddress = "";
                        //Start if From

                        if (null != this.From)
                        {
                            // The worker's From is applied first, so its name and address remain
                            // when neither N67b6 nor N67b5 is present.
                            strDisplayName = this.From.strName;
                            p_emailItem.SenderName = strDisplayName;


                            strEmailAddress = this.From.strEmail;
                            //Set SenderEmailAddress To Sender
                            p_emailItem.SenderEmailAddress = strEmailAddress;

                        }
                        if (p_dictColVal.ContainsKey("N67b6") || p_dictColVal.ContainsKey("N67b5"))
                        {
                            ArrayList arrValRedToMd = null;
                            if (p_dictColVal.ContainsKey("N67b6"))
                            {
                                arrValRedToMd = p_dictColVal["N67b6"];
                            }

                            // N67b6 is preferred, and N67b5 is used when N67b6 is missing, empty
                            // or "NULL".
                            if (arrValRedToMd == null || arrValRedToMd[0] == null || string.IsNullOrEmpty(arrValRedToMd[0].ToString()) || arrValRedToMd[0].ToString().ToUpper() == "NULL")
                            {
                                if (p_dictColVal.ContainsKey("N67b5"))
                                {
                                    arrValRedToMd = p_dictColVal["N67b5"];
                                }
                            }
                            if (arrValRedToMd[0] != null)
                            {
                                EdbRecipient objRCP = null;
                                EdbEngine.ObjectHolder.m_objLogFile.Info("From");
                                ArrayList arrayListCodePage = null;
                                EdbEngine.ObjectHolder.m_objLogFile.Info(arrValRedToMd[0].ToString());
                                byte[] frombytes = null;
                                // The sender bytes are taken as they are, or converted from hex
                                // text, before MapiHelper decodes them.
                                if (arrValRedToMd[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                {
                                    frombytes = (byte[])arrValRedToMd[0];
                                }
                                else
                                {
                                    frombytes = m_appVariables.m_objHelper.HexStringToByteArray(arrValRedToMd[0].ToString());
                                }

                                // A missing L3fde key leaves the mail's current code page in use.
                                p_dictColVal.TryGetValue("L3fde", out arrayListCodePage);
                                // Int32.Parse throws on non-numeric text. The catch around the
                                // whole From region then skips the decoded sender, and only the
                                // values from the worker's From remain.
                                if (arrayListCodePage != null && arrayListCodePage[0] != null)
                                {
                                    p_emailItem.InternetCodepage = Int32.Parse(arrayListCodePage[0].ToString());
                                }
                                // The bytes are decoded with the mail's code page. When the
                                // decoded name is empty, the address is used as the display name
                                // so SenderName is never left blank by this step.
                                if (MapiHelper.GetFromValueWithCodePage(frombytes, out objRCP, p_emailItem.InternetCodepage))
                                {
                                    if (string.IsNullOrEmpty(objRCP.strName))
                                    {
                                        p_emailItem.SenderName = objRCP.strEmail;
                                    }
                                    else
                                    {
                                        p_emailItem.SenderName = objRCP.strName;
                                    }
                                    p_emailItem.SenderEmailAddress = objRCP.strEmail;
                                    // A display name taken from From is restored only if it
                                    // differs from From.strName.
                                    if (strDisplayName != "" && strDisplayName!=this.From.strName)
                                    {
                                        p_emailItem.SenderName = strDisplayName;
                                    }
                                }
                            }//End if(hasKey)
                        }
                        // Trim('\0') removes NUL characters at both ends only. NULs inside the
                        // name are kept.
                        if (!string.IsNullOrEmpty(p_emailItem.SenderName))
                        {
                            p_emailItem.SenderName = p_emailItem.SenderName.Trim('\0');
                        }
                        //End if From


                    }
                    catch (Exception) { }
                    #endregion

                    #region "Category"
                    // The category text is stored as the column's ToString value, with no
                    // splitting or trimming.
                    if (p_dictColVal.TryGetValue("MS8003", out arrVal))//Category
                    {
                        try
                        {
                            if (arrVal[0] != null)
                            {
                                p_emailItem.Categories = arrVal[0].ToString();
                            }
                        }
                        catch (Exception) { }
                    }
                    // When both category columns are present, the second one wins.
                    if (p_dictColVal.TryGetValue("MS80db", out arrVal))//Category
                    {
                        try
                        {
                            if (arrVal[0] != null)
                            {
                                p_emailItem.Categories = arrVal[0].ToString();
                            }
                        }
                        catch (Exception) { }
                    }
                    #endregion

                    #region "TRANSPORT HEADER"
                    // S7d holds the transport header text. A failure is logged together with the
                    // worker's SentOn value.
                    if (p_dictColVal.TryGetValue("S7d", out arrVal))//Transport header
                    {
                        try
                        {
                            if (arrVal[0] != null)
                            {
                                // The header is stored exactly as read, with no unfolding or NUL
                                // replacement.
                                p_emailItem.TransportMessageHeader = arrVal[0].ToString();
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Info(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Info("TransportMessageHeader " + SentOn.ToString());
                        }
                    }
                    #endregion
                }
                // Reached after either branch, including the STM branch even when conversion of
                // the EML failed quietly.
                bRetVal = true;
            }
            catch (Exception ex)
            {
                // Only exceptions outside the per-column try blocks reach here, for example a null
                // arrVal from the F6659 entry. The method then returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            EdbEngine.ObjectHolder.m_objLogFile.Info("Return from SetMessageTableFields");
            return bRetVal;
        }

        /// 
        internal void SetPropertiesFromViewTable(ViewTableMailProperties p_Row)
        {
            // Fills gaps on m_oMail from a view-table row. The date is taken only when unset, the
            // sender only when empty, and the subject, message ID and size whenever the row has
            // one. The read state is always overwritten when a row is given.
            try
            {
                // A null row changes nothing and raises no error.
                if (p_Row != null)
                {
                    // View-table values fill the date only when the current year is before 1950,
                    // which covers unset DateTime values.
                    if (m_oMail.SentOn.Year < 1950)
                    {
                        // The received time is copied from the row's date, just as the column
                        // readers copy the sent time into it.
                        m_oMail.SentOn = p_Row.Date;
                        m_oMail.ReceivedDateTime = m_oMail.SentOn;
                    }
                    // A non-empty view subject replaces any subject already read from the message,
                    // unlike the date and sender, which only fill empty values.
                    if (!string.IsNullOrEmpty(p_Row.Subject))
                    {
                        m_oMail.Subject = p_Row.Subject;
                        m_oMail.Subject = m_oMail.Subject.Replace('\0', ' ');
                    }
                    // The sender address is only filled when still empty, so an address decoded
                    // from the message itself is kept.
                    if (string.IsNullOrEmpty(m_oMail.SenderEmailAddress) && p_Row.From != null)
                    {
                        m_oMail.SenderEmailAddress = p_Row.From;
                    }
                    // Only null is skipped here. An empty message ID string from the row still
                    // replaces the mail's current value.
                    if (p_Row.MessageID != null)
                    {
                        m_oMail.InternetMessageID = p_Row.MessageID;
                    }
                    // A size of zero is treated as missing, and the mail keeps its size.
                    if (p_Row.Size != 0)
                    {
                        m_oMail.Size = p_Row.Size;
                    }
                    // The row's Read flag is inverted into UnRead and applied on every call, with
                    // no check for an earlier value.
                    m_oMail.UnRead = !p_Row.Read;
                }
            }
            catch (Exception Ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(Ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(Ex.StackTrace);
            }
        }

        //Purpose:        Function to create Eml from EmlData for exchange 2003 Messages
        //Return Value:   path of the Eml file

        private string CreateEml(object p_objEmlData,bool p_boolIsRaw)
        {
            // Returned unchanged when p_boolIsRaw is false, since nothing is written in that case.
            string strEmlPath = "";
            try
            {

                if(p_boolIsRaw)
                {
                    // The cast throws for anything other than a byte array. The catch then logs
                    // the error and returns an empty path.
                    Byte[] bytemsg = (Byte[])p_objEmlData;
                    // The caller must delete this file; the converter above does so only after a
                    // successful load.
                    strEmlPath = m_appVariables.m_objHelper.GenerateEmlPath();
                    // FileMode.Create replaces any existing file at the generated path.
                    FileStream fofCreateEML = new FileStream(strEmlPath, FileMode.Create);
                    BinaryWriter obinBwriteData = new BinaryWriter(fofCreateEML);
                    // Null data still produces an empty file at the returned path. Only the write
                    // is skipped.
                    if (bytemsg != null)
                    {
                        obinBwriteData.Write(bytemsg);
                    }
                    // If an exception happens before Close, the file stays open and the empty path
                    // is returned.
                    obinBwriteData.Close();
                }
            }
            catch (Exception ex)
            {
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                // An empty path tells the caller that no file was written.
                strEmlPath = "";
            }
            return strEmlPath;
        }

        /// <summary>
        /// Fills m_oMail from an Exchange 2013-style row. Code page and body type are read first
        /// because body decoding depends on them, then the property blobs, then the remaining
        /// columns. Returns false only on a null dictionary or a failure outside the per-column
        /// handlers.
        /// </summary>
        internal bool SetMessageTableFields_2013(ref Dictionary<string, ArrayList> p_dictColVal, ref string p_strTableName, out string p_strEmlPath, ref TORTEZA.SysMessagingItems.Mail p_emailItem, string p_strMailBoxID)
        {
            // Becomes true once all columns have been visited. Individual column failures are
            // logged and skipped and do not change the result.
            bool bRetVal = false;
         

            ASCIIEncoding ascii = new ASCIIEncoding();
            UnicodeEncoding unicode = new UnicodeEncoding();

            // Code page 1252 is used when the CodePage column is missing or cannot be parsed.
            int PidTagInternetCodepage = 1252;
            // The default of 3 reaches the mail only when a BodyType column is present. Otherwise
            // m_oMail.BodyFormat keeps its own value, and that is what the body switch reads.
            int PidTagBodyType = 3;
            ArrayList arrVal = null;
            MailID objMailId = null;
            FolderID objFolderId = null;
            byte[] blobBytes = null;
            // Code page used to decode body bytes later on. It starts at 1252 and may be replaced
            // by the CodePage column or by the main property blob.
            int intPidTagInternetCodepage = 1252;

            EdbEngine.ObjectHolder.m_objLogFile.Info("New 1");
            p_strEmlPath = "";
            if (null == p_dictColVal)
            {
                //Write in log as no value available
                EdbEngine.ObjectHolder.m_objLogFile.Info("Dictionary is null in SetMessageTableFields_2013()");
                // The null check runs before m_oMail is touched, so a missing mail object is not
                // detected here.
                return false;
            }
            try
            {
                ((GenericMessageItem)p_emailItem).m_objIPMClassType = IPMClassType.ipmClassTypeNote;
                // Fresh MailID and FolderID objects are created on every call, so IDs from an
                // earlier message never carry over.
                objMailId = new MailID();
                objFolderId = new FolderID();
                ArrayList val = null;
                if (p_dictColVal.ContainsKey("CodePage"))
                {
                    val = p_dictColVal["CodePage"];
                    if (val != null)
                    {
                        try
                        {
                            // A null first value also throws inside this try and falls back to
                            // 1252, because ToString is called on it.
                            PidTagInternetCodepage = System.Convert.ToInt32(val[0].ToString());
                        }
                        catch (Exception ex)
                        {
                            // An unparsable code page falls back to 1252, and the mail still takes
                            // that value.
                            PidTagInternetCodepage = 1252;
                        }
                        m_oMail.InternetCodepage = PidTagInternetCodepage;
                        intPidTagInternetCodepage = PidTagInternetCodepage;

                    }
                }
                if (p_dictColVal.ContainsKey("BodyType"))
                {
                    val = p_dictColVal["BodyType"];
                    if (val != null)
                    {
                        try
                        {
                            // For example, "4" becomes 3 and "2" stays 2. A negative value passes
                            // through unchanged and falls to the default case of the body switch.
                            PidTagBodyType = System.Convert.ToInt32(val[0].ToString());
                            //A value of PidTagBodyType greater than 3 is treated as 3.

                            if (PidTagBodyType > 3)
                            {
                                // Body types above 3 are treated as 3, which the body switch below
                                // handles as HTML.
                                PidTagBodyType = 3; 
                            }
                        }
                        catch (Exception ex)
                        {
                            PidTagBodyType = 3;
                        }

                        // The mail's BodyFormat is what the Content and NativeBody case checks, so
                        // it must be set before the column loop.
                        m_oMail.BodyFormat = PidTagBodyType;
                    }
                }

                //Set Propeties from PropertyBlob

                if (p_dictColVal.ContainsKey("PropertyBlob"))
                {
                    // A null first value leaves blobBytes null, and the main blob is not parsed.
                    val = p_dictColVal["PropertyBlob"];
                    if (val[0] != null)
                    {
                        // This compares the value's ToString() text, which is "System.Byte[]" for
                        // byte arrays, so a raw byte array is used as is and anything else is
                        // treated as a hex string.
                        if (val[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            blobBytes = (byte[])val[0];
                        }
                        else
                        {
                            blobBytes = m_appVariables.m_objHelper.HexStringToByteArray(val[0].ToString());
                        }
                    }
                    // SetProperties_2013 first copies m_oMail.InternetCodepage into its out value.
                    // After this call the body code page therefore equals the mail's code page
                    // even when the blob holds no code-page property.
                    if (null != blobBytes)
                    {
                        // The main blob may update the code page that is later used to decode the
                        // body.
                        SetProperties_2013(blobBytes, p_strMailBoxID, out intPidTagInternetCodepage);
                    }
                }


                //Set Propeties from OffPagePropertyBlob
                if (p_dictColVal.ContainsKey("OffPagePropertyBlob"))
                {
                    // If this entry's first value is null, blobBytes still holds the main blob,
                    // and that blob is parsed a second time.
                    val = p_dictColVal["OffPagePropertyBlob"];
                    if (val[0] != null)
                    {
                        if (val[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                        {
                            blobBytes = (byte[])val[0];
                        }
                        else
                        {
                            blobBytes = m_appVariables.m_objHelper.HexStringToByteArray(val[0].ToString());
                        }

                    }

                    // The local only receives the out value. The 0x3fde case in SetProperties_2013
                    // still writes the mail's InternetCodepage itself, so the off-page blob can
                    // change the mail's code page.
                    int PidTagInternetCodePage = 0;
                    if (null != blobBytes)
                    {
                        // The off-page blob writes its code page into a separate local, so it
                        // never changes the body-decoding code page.
                        SetProperties_2013(blobBytes, p_strMailBoxID, out PidTagInternetCodePage);                       
                    }
                }


                // Holds attachment ids for the SubobjectsBlob case. The finally block of that case
                // resets it.
                string[] strstmfilenames = null;
                // The blobs have already been parsed, so a column handled here replaces a field
                // set from a blob, such as MessageClass from 0x001a.
                foreach (string strKey in p_dictColVal.Keys)
                {
                    arrVal = p_dictColVal[strKey];
                    // Missing, empty or literal "NULL" column values are skipped, so they never
                    // overwrite earlier values.
                    if (arrVal != null && arrVal.Count > 0 && arrVal[0] != null && arrVal[0].ToString().ToUpper() != "NULL" && !string.IsNullOrEmpty(arrVal[0].ToString()))
                    {
                        try
                        {
                            // Columns are handled in dictionary order. Cases that set the same
                            // field, such as Content and NativeBody, are decided by whichever key
                            // is enumerated last.
                            switch (strKey)
                            {
                                // DateTime.Parse follows the current culture. Text it cannot read
                                // throws, and the per-column catch logs the error and leaves the
                                // date as set from the blob.
                                case "DateSent":
                                    m_oMail.SentOn = DateTime.Parse(arrVal[0].ToString());
                                    break;
                                case "DateReceived":
                                    m_oMail.ReceivedDateTime = DateTime.Parse(arrVal[0].ToString());
                                    break;
                                // Only "true", in any letter case, marks the mail as read. Any
                                // other text, such as "1", marks it unread.
                                case "IsRead":
                                    if (arrVal[0].ToString().ToLower().Equals("true"))
                                    {
                                        m_oMail.UnRead = false;
                                    }
                                    else
                                    {
                                        m_oMail.UnRead = true;
                                    }
                                    break;
                                // The raw flag number is stored with no interpretation.
                                // Non-numeric text is logged and skipped.
                                case "MessageFlagsActual":
                                    m_oMail.Flags = Int32.Parse(arrVal[0].ToString());
                                    break;
                                case "Content":
                                case "NativeBody":
                                    // strBody starts empty, so the switch below still stores an
                                    // empty string when no decoder produces text.
                                    string strBody = "";
                                    byte[] rawbody = null;
                                    if (arrVal[0] != null)
                                    {
                                        if (arrVal[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                        {
                                            rawbody = (byte[])arrVal[0];
                                        }
                                        else
                                        {
                                            rawbody = m_appVariables.m_objHelper.HexStringToByteArray(arrVal[0].ToString());
                                        }
                                        if (rawbody != null)
                                        {
                                            // Body bytes are decoded by format: compressed RTF
                                            // first, then a leading 0x18 marker, and otherwise
                                            // plain text in the message code page.
                                            if (m_appVariables.m_objHelper.isLzfuDecoderVersion2Data(rawbody))
                                            {
                                                // The helper's decoder takes the message code page,
                                                // unlike the private LzfuDecoderVersion2, which
                                                // always decodes as UTF-8.
                                                m_appVariables.m_objHelper.LzfuDecoderVersion2(rawbody, intPidTagInternetCodepage, out strBody);
                                            }
                                            else if (rawbody[0] == 0x18)
                                            {
                                                byte[] DecompressedBytes = null;
                                                // DecompressWin2k3 receives the bytes by reference.
                                                // A null result leaves strBody empty.
                                                m_appVariables.m_objHelper.DecompressWin2k3(ref rawbody, out DecompressedBytes);
                                                if (DecompressedBytes != null)
                                                    strBody = Encoding.GetEncoding(intPidTagInternetCodepage).GetString(DecompressedBytes);
                                            }
                                            else
                                            {
                                                // An unknown code page number makes GetEncoding
                                                // throw; the per-column catch then logs it and skips
                                                // this column.
                                                Encoding enc = Encoding.GetEncoding(intPidTagInternetCodepage);
                                                if (enc != null)
                                                {
                                                    strBody = enc.GetString(rawbody);
                                                }
                                            }
                                        }
                                    }

                                    // Body format 0 is undecided, so the text is stored as RTF
                                    // when it contains an RTF opening tag and as HTML otherwise.
                                    switch (m_oMail.BodyFormat)
                                    {
                                        case 0://undefined
                                            // ToUpper makes the test case-insensitive, so a body
                                            // starting with "{\rtf1" is stored as RTF.
                                            if (strBody.ToUpper().Contains("{\\RTF"))
                                            {
                                                m_oMail.RTFBody = strBody;
                                            }
                                            else
                                            {
                                                m_oMail.HTMLBody = strBody;
                                            }
                                            break;
                                        case 1://plain text
                                            m_oMail.Body = strBody;
                                            break;
                                        case 2://RTF Body
                                            m_oMail.RTFBody = strBody;
                                            break;
                                        default:
                                            m_oMail.HTMLBody = strBody;
                                            break;
                                    }
                                    break;
                                case "Importance":
                                    try
                                    {
                                        // A value that does not parse is logged, and the
                                        // importance stays as it was.
                                        int PidTagImportance = Int32.Parse(arrVal[0].ToString());
                                        // This range check tests the importance already stored on
                                        // the mail, not the newly parsed value.
                                        if (m_oMail.Importance >= 0 && m_oMail.Importance <= 2)
                                            m_oMail.Importance = PidTagImportance;
                                    }
                                    catch (Exception Ex)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(Ex.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(Ex.StackTrace);
                                    }

                                    break;

                                case "SubobjectsBlob":
                                    ArrayList attval = null;
                                    try
                                    {
                                        // attval is the same list as arrVal for this key. It is
                                        // read again by name inside the case.
                                        attval = p_dictColVal["SubobjectsBlob"];
                                        if (attval[0] != null)
                                        {
                                            string subobjectsBlob=string.Empty;
                                            if (attval[0].ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                // A byte-array blob is turned into uppercase hex
                                                // text, because GetAttachmentIds_2013 parses hex
                                                // text.
                                                subobjectsBlob = BitConverter.ToString((Byte[])attval[0]).Replace("-", "");
                                                
                                            }
                                            else
                                            {
                                                subobjectsBlob = attval[0].ToString();
                                                
                                            }
                                            strstmfilenames = null;

                                            if (!string.IsNullOrEmpty(subobjectsBlob))
                                            {
                                                EdbAttachment.GetAttachmentIds_2013(subobjectsBlob , out strstmfilenames, m_appVariables);
                                            }

                                            // An id array that is present but empty still replaces
                                            // both lists with empty ones, clearing attachments
                                            // from earlier messages.
                                            if (strstmfilenames != null)
                                            {
                                                ((GenericMessageItem)m_oMail).Attachments = new ArrayList();
                                                m_attachOffsetList = new ArrayList();
                                         
                                                for (int itratt = 0; itratt < strstmfilenames.Length; itratt++)
                                                {
                                                    Attachment objMailAttachment = null;
                                                    // The attachment table name is built from the
                                                    // mailbox id found on this worker, not from the
                                                    // p_strMailboxID parameter.
                                                    string strMailBoxTable = "Attachment_" + strMailBoxID;
                                                    // The attachment is looked up by id in the mailbox's
                                                    // own attachment table. Null comes back when nothing
                                                    // usable is found.
                                                    EdbAttachment.GetAttachment_2013(strstmfilenames[itratt], strMailBoxID, false, strMailBoxTable, out objMailAttachment, m_appVariables);

                                                    if (objMailAttachment != null)
                                                    {
                                                        bool isNullAttachment = false;
                                                        // An attachment with no data, name, extension or
                                                        // size that is also not embedded is treated as empty
                                                        // and dropped. Only kept attachments get an ID and
                                                        // an offset entry.
                                                        if (objMailAttachment.AsArray == null &&
                                                            string.IsNullOrEmpty(objMailAttachment.FileName) &&
                                                            string.IsNullOrEmpty(objMailAttachment.Extension) &&
                                                            objMailAttachment.FileSize == 0 && objMailAttachment.IsEmbeded == false)
                                                        {
                                                            isNullAttachment = true;
                                                        }

                                                        if (isNullAttachment == false)
                                                        {
                                                            objMailAttachment.Attachment_ID = new AttachmentID("", "", "", "", strstmfilenames[itratt]);
                                                            ((GenericMessageItem)m_oMail).Attachments.Add(objMailAttachment);
                                                            // The offset records the mailbox attachment table
                                                            // name, so the attachment can later be found again
                                                            // in that table by its id.
                                                            EdbEngine.AttachmentOffset objAttachMentOffset = new EdbEngine.AttachmentOffset(strMailBoxTable, strstmfilenames[itratt], m_messageID, objMailAttachment.FileName);
                                                            m_attachOffsetList.Add(objAttachMentOffset);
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
                                    catch (Exception Exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.StackTrace);
                                    }
                                    finally
                                    {
                                        // Clearing the array here means another SubobjectsBlob key
                                        // could not reuse ids from this one.
                                        strstmfilenames = null;
                                        attval = null;
                                    }

                                    break;
                                case "Size":
                                    // Int32.Parse rejects sizes above Int32.MaxValue. The
                                    // per-column catch then keeps the earlier size.
                                    m_oMail.Size = Int32.Parse(arrVal[0].ToString());
                                    break;
                                case "MessageClass":
                                    // The column text replaces any message class read from the
                                    // property blob.
                                    m_oMail.MessageClass = arrVal[0].ToString();
                                    break;
                                case "MessageId":
                                    // The mail ID comes from the worker's m_messageID field, not
                                    // from the column value.
                                    objMailId.m_strMailID = m_messageID;
                                    break;
                                case "FolderId":
                                    // The folder ID text is stored on a FolderID, which is then
                                    // attached to the mail ID.
                                    objFolderId.m_strFolderID = arrVal[0].ToString();
                                    ((GenericItemID)objMailId).m_objFolderID = objFolderId;
                                    break;
                                case "RecipientList":
                                    try
                                    {
                                        string strTO = null;
                                        string strCC = null;
                                        string strBCC = null;
                                        string strRecipientValue = null;
                                        if (arrVal[0] != null)
                                        {
                                            if (arrVal[0].GetType().ToString().ToUpper() == "SYSTEM.BYTE[]")
                                            {
                                                strRecipientValue = BitConverter.ToString((Byte[])arrVal[0]).Replace("-", "");
                                            }
                                            else
                                            {
                                                strRecipientValue = arrVal[0].ToString();
                                            }
                                        }
                                        if (strRecipientValue != null)
                                        {
                                            // GetRecepients fills the three strings through ref
                                            // parameters and leaves any kind of recipient it did
                                            // not find null.
                                            EdbRecipient.GetRecepients(strRecipientValue, ref strTO, ref strCC, ref strBCC, m_appVariables);
                                        }
                                        // All three fields are assigned even when a list came back
                                        // null, so a missing kind of recipient clears that field
                                        // on the mail.
                                        m_oMail.To = strTO;
                                        m_oMail.CC = strCC;
                                        m_oMail.BCC = strBCC;
                                        strRecipientValue = null;
                                        strTO = null;
                                        strCC = null;
                                        strBCC = null;
                                    }
                                    catch (Exception Exp)
                                    {
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(Exp.Message);
                                        EdbEngine.ObjectHolder.m_objLogFile.Info(Exp.StackTrace);
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
                            // continue moves on to the next column, so one failing column does not
                            // stop the others.
                            continue;
                        }
                    }
                }

                // The ID is attached even if no MessageId column was present, leaving its mail ID
                // unset.
                m_oMail.m_objMail_ID = objMailId;
                // The result is true even when every column failed and was only logged.
                bRetVal = true;
            }
            catch (Exception ex)
            {
                // Reached only for errors outside the per-column try, such as a missing m_oMail.
                // The method then returns false.
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(ex.StackTrace);
            }
            return bRetVal;
        }

        /// <summary>
        /// Function To Set Properties From ByteArray
        /// </summary>
        /// <param name="p_btData">ByteArray</param>
        /// <param name="p_strMailboxId">MailboxId</param>
        internal bool SetProperties_2013(byte[] p_btData, string p_strMailboxId,out int p_PidTagInternetCodepage)
        {
            // Never set to true, so the return value carries no information.
            bool blnSetProperties = false;
            // The reader works over the whole blob. Offsets read from entries are positions within
            // this same array.
            System.IO.MemoryStream objMS = new System.IO.MemoryStream(p_btData);
            System.IO.BinaryReader objBin = new System.IO.BinaryReader(objMS);
            UInt16 PropertiesCount = 0;
            UInt32 cntname = 0;
            UInt16 Type = 0;
            UInt16 PropertyId = 0;


            UInt64 PidTagTneMessageDeliveryTime = 0;
            UInt32 intPidTagInternetCodepage = 0;
            DateTime objPidTagTneMessageDeliveryTime = DateTime.MinValue;
            // strVal keeps its value from earlier entries until another string-type entry replaces
            // it, and the switch below reads whatever it holds.
            string strVal = "";
            UInt16 Offset = 0;

            // If the blob holds no code-page property, the mail's current code page is passed back
            // unchanged.
            p_PidTagInternetCodepage = m_oMail.InternetCodepage;
           
            

            try
            {
                // When no EdbMailbox exists for the id, the blob is not parsed, and only the
                // copied code page is returned.
                EdbMailbox objMailbox = m_appVariables.hshMailbox[p_strMailboxId] as EdbMailbox;


                if (objMailbox != null)
                {
                    // The blob starts with a 6-byte prefix that is skipped, followed by a 16-bit
                    // property count.
                    objMS.Position += 6;
                    // The count is read little-endian, so bytes 0x03 0x00 mean three entries.
                    PropertiesCount = objBin.ReadUInt16();

                    // Each entry is 8 bytes: a type, a property id and a 32-bit value or offset.
                    // The loop also stops when fewer than 8 bytes remain, so a count larger than
                    // the data cannot read past the end.
                    while (PropertiesCount > 0 && objBin.BaseStream.Length - objBin.BaseStream.Position >= 8)
                    {
                        try
                        {
                            Type = objBin.ReadUInt16();
                            PropertyId = objBin.ReadUInt16();
                            // All three fields are little-endian. For the code-page types 0x1818
                            // and 0x808 the 32-bit field is the value itself; for the other
                            // handled types it is an offset into p_btData.
                            cntname = objBin.ReadUInt32();

                            // to get codepage
                            if (Type == 0x1818 || Type == 0x808)
                            {
                                // For these types the 32-bit field holds the value itself, here
                                // taken as the code page.
                                intPidTagInternetCodepage = cntname;
                                
                            }
                            // to get property from propertyid
                            else if (Type == 0x3838)//DateTime
                            {
                                // The saved position is cast to UInt16, so a blob longer than
                                // 65535 bytes would return the reader to the wrong place.
                                Offset = (UInt16)objBin.BaseStream.Position;
                                // Reset for each date entry, so a date that cannot be read leaves
                                // DateTime.MinValue. The date cases below treat that as no date.
                                objPidTagTneMessageDeliveryTime = DateTime.MinValue;
                                // For date values the 32-bit field is an offset. The value sits
                                // one byte after it, and the reader returns to the next entry
                                // afterwards.
                                objBin.BaseStream.Position = cntname + 1;

                                // The 8-byte check keeps an offset near the end of the blob from
                                // reading past it. The date then stays DateTime.MinValue.
                                if (objBin.BaseStream.Length - objBin.BaseStream.Position >= 8)
                                {
                                    PidTagTneMessageDeliveryTime = objBin.ReadUInt64();
                                    try
                                    {
                                        // Values above Int64.MaxValue turn negative when cast, and
                                        // FromFileTime rejects them. The empty catch then leaves
                                        // DateTime.MinValue.
                                        objPidTagTneMessageDeliveryTime = DateTime.FromFileTime((long)PidTagTneMessageDeliveryTime);
                                    }
                                    catch (Exception Exp)
                                    {
                                    }
                                }
                                // Returning to the saved position lets the next loop pass read the
                                // entry that follows this one.
                                objBin.BaseStream.Position = Offset;
                            }
                            else if (Type == 0xC8C8)
                            {
                                // Multi-valued data is read by the helper from the given offset
                                // into strVal, and the switch below then sees the combined text.
                                m_appVariables.m_objHelper.ReadMultivaluedData_2013(p_btData, cntname, out strVal);
                            }
                            else if (Type == 0x4848)
                            {
                                // Strings are decoded with the mail's current code page. A 0x3fde
                                // entry earlier in the same blob may already have changed it.
                                m_appVariables.m_objHelper.ReadRecord(p_btData, cntname, m_oMail.InternetCodepage, out strVal);
                            }
                           else if (Type == 0x5050)
                            {
                                m_appVariables.m_objHelper.ReadRecord(p_btData, cntname, m_oMail.InternetCodepage, out strVal);
                            }
                            else if (Type == 0x3030)
                            {
                                Offset = (UInt16)objBin.BaseStream.Position;
                                intPidTagInternetCodepage = 0;
                                // Double values are read from their offset and dropped; the reader
                                // is then moved back to the entry table.
                                objBin.BaseStream.Position = cntname + 1;
                                objBin.ReadDouble();
                                objBin.BaseStream.Position = Offset;
                            }

                            // A mailbox-specific mapping can turn a local property id into the
                            // standard id before the switch below runs.
                            if (objMailbox.m_extendedPropertyNameMapping != null && objMailbox.m_extendedPropertyNameMapping.ContainsKey(PropertyId.ToString()))
                            {
                                // Keys are the decimal text of the id, so id 0x8000 is looked up
                                // as "32768". A value that does not convert leaves the id
                                // unchanged.
                                try
                                {
                                    string strActualPropId = objMailbox.m_extendedPropertyNameMapping[PropertyId.ToString()] as string;
                                    if (!string.IsNullOrEmpty(strActualPropId))
                                    {
                                        PropertyId = System.Convert.ToUInt16(strActualPropId);
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }

                            // Subject and sender use first-set-wins rules: the normalized subject
                            // and the sent-representing name only fill values that are still
                            // empty.
                            switch (PropertyId)
                            {

                                case 0x001a://PR_MESSAGE_CLASS: 

                                    // strVal is whatever the last string-reading branch produced,
                                    // so this relies on the class entry being of a string type.
                                    m_oMail.MessageClass = strVal;
                                    break;
                                case 0x0037://PR_SUBJECT:  

                                    // The subject is re-read as UTF-8, whatever code page the
                                    // message uses.
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, cntname, Encoding.UTF8.CodePage, out strVal);
                                    // PR_SUBJECT replaces any subject set earlier. Only the
                                    // normalized subject waits for an empty value.
                                    m_oMail.Subject = strVal;
                                    break;
                                case 0x0e1d://PR_NORMALIZED_SUBJECT:

                                    if (!string.IsNullOrEmpty(m_oMail.Subject))
                                    {
                                        break;
                                    }
                                    m_appVariables.m_objHelper.ReadRecord(p_btData, cntname, Encoding.UTF8.CodePage, out strVal);
                                    m_oMail.Subject = strVal;
                                    break;

                                case 0x0c1a://PR_SENDER_NAME:

                                    // The sender name replaces any earlier value, so it takes
                                    // priority over the sent-representing name in whatever order
                                    // the two appear.
                                    m_oMail.SenderName = strVal;
                                    break;
                                case 0x0042://PR_SENT_REPRESENTING_NAME:

                                    if (!string.IsNullOrEmpty(m_oMail.SenderName))
                                    {
                                        break;
                                    }
                                    m_oMail.SenderName = strVal;
                                    break;
                                case 0x0c1e://PR_SENDER_ADDRTYPE
                                    // The address type may later be overwritten with "SMTP" when
                                    // an address containing '@' is stored.
                                    m_oMail.SenderEmailType = strVal;
                                    break;
                                case 0x0c1f://PR_SENDER_EMAIL_ADDRESS
                                case 0x5d01://PidTagSenderSmtpAddress
                                case 0x5d02://PidTagSentRepresentingSmtpAddress

                                    // The first address fills the sender. A later value replaces
                                    // it only while the current one has no '@', so an SMTP address
                                    // wins over a non-SMTP one.
                                    if (string.IsNullOrEmpty(m_oMail.SenderEmailAddress))
                                    {
                                        m_oMail.SenderEmailAddress = strVal;
                                        if (m_oMail.SenderEmailAddress.IndexOf("@") != -1)
                                        {
                                            m_oMail.SenderEmailType = "SMTP";
                                        }
                                    }
                                    else
                                    {
                                        if (m_oMail.SenderEmailAddress.IndexOf("@") == -1)
                                        {
                                            m_oMail.SenderEmailAddress = strVal;
                                            m_oMail.SenderEmailType = "SMTP";
                                        }
                                    }
                                    break;
                                case 0x0e06://Delivery Date
                                    // Dates from the blob fill only values that are still unset,
                                    // so DateSent and DateReceived columns read later can still
                                    // override them.
                                    if (DateTime.MinValue == m_oMail.ReceivedDateTime)
                                    {
                                        // DateTime.MinValue marks an unset date, and the parsed
                                        // delivery time is stored only in that case.
                                        m_oMail.ReceivedDateTime = objPidTagTneMessageDeliveryTime;
                                    }
                                    break;
                                case 0x0039://PidTagClientSubmitTime
                                    if (DateTime.MinValue == m_oMail.SentOn)
                                    {
                                        m_oMail.SentOn = objPidTagTneMessageDeliveryTime;
                                    }
                                    break;
                                case 0x3fde://PidTagInternetCodepage
                                    // The code page comes from the value read for this same entry
                                    // when its type is 0x1818 or 0x808; otherwise the last such
                                    // value read applies. Both the out value and the mail are
                                    // updated.
                                    p_PidTagInternetCodepage = (int)intPidTagInternetCodepage;
                                    m_oMail.InternetCodepage = p_PidTagInternetCodepage;
                                    break;
                            }

                            // The count is only reduced after an entry is handled without error.
                            // An entry that throws is logged and the loop goes on from wherever
                            // the reader stopped.
                            PropertiesCount--;
                        }
                        catch (Exception Exp)
                        {
                            // An entry that throws is logged under "in loop". Because the count is
                            // not reduced, the loop ends only when fewer than 8 bytes remain.
                            EdbEngine.ObjectHolder.m_objLogFile.Error("in loop");
                            EdbEngine.ObjectHolder.m_objLogFile.Error( Exp.Message);
                            EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.StackTrace);
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                // An exception outside the entry loop, such as a failed mailbox lookup, ends
                // parsing. Fields already set on m_oMail stay set.
                EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.Message);
                EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.StackTrace);
            }

            // This always returns false; callers rely on the out code page and the fields set on
            // m_oMail.
            return blnSetProperties;
        }

        /// <summary>
        /// Decodes a compressed-RTF blob into a string, or copies it through unchanged when the
        /// signature marks it as uncompressed. Returns false for any other signature or on any
        /// exception; p_StrValue is then null.
        /// </summary>
        private bool LzfuDecoderVersion2(byte[] p_InBufferArr, out string p_StrValue)
        {
            p_StrValue = null;

            // Its length, including the "\n\r" pair, is where dictionary writing begins, and every
            // text byte must be a single-byte character for the copy below to match.
            string RTFBufferInit = @"{\rtf1\ansi\mac\deff0\deftab720{\fonttbl;}{\f0\fnil \froman \fswiss \fmodern \fscript \fdecor MS Sans SerifSymbolArialTimes New RomanCourier{\colortbl\red0\green0\blue0" + "\n\r" + @"\par \pard\plain\f0\fs20\b\i\u\tab\tx";
            byte[] outputArr = null;
            // The 4096-byte ring dictionary. Bytes past the preamble start as zero until output
            // fills them.
            byte[] tempArr = new byte[4096];
            byte[] temp = null;

            System.IO.MemoryStream objMemoryStreamInBuffer = new System.IO.MemoryStream(p_InBufferArr);
            System.IO.BinaryReader objBinaryReaderInbuffer = new System.IO.BinaryReader(objMemoryStreamInBuffer);

            try
            {
                // The header fields are read in order. The first four bytes are skipped, and the
                // value named CompressedSize is used as the expected decoded length.
                objBinaryReaderInbuffer.ReadInt32();
                int CompressedSize = objBinaryReaderInbuffer.ReadInt32();
                int signature = objBinaryReaderInbuffer.ReadInt32();
                objBinaryReaderInbuffer.ReadInt32(); //CRC
                // Only the two signatures below are handled. Any other value falls through to the
                // final false return with p_StrValue still null.
                if (signature == 0x75465A4C)
                {
                    // Each two-byte dictionary reference yields at most 17 output bytes,
                    // so the decoded data can never exceed this many bytes.
                    long maxDecodedSize = ((long)p_InBufferArr.Length * 17) / 2 + 17;
                    // The output buffer takes the header's declared size, capped at what the input
                    // could possibly decode to, so a corrupt size field cannot force a huge
                    // allocation. For example, a 100-byte input caps output at 100 * 17 / 2 + 17 =
                    // 867 bytes, even if the header claims more.
                    outputArr = new byte[(int)Math.Min((long)CompressedSize, maxDecodedSize)];
                    // This is both the output write position and the count of bytes decoded so
                    // far, and it is compared with the declared size at the end.
                    int bufferPointer = 0;

                    try
                    {
                        // The preamble is plain ASCII text, so the UTF-8 byte count equals the
                        // character count that the copy uses.
                        temp = System.Text.Encoding.UTF8.GetBytes(RTFBufferInit);
                        // The dictionary starts out filled with the fixed RTF preamble.
                        // Back-references at the start of the stream point into this preamble, so
                        // its text and length must not change.
                        Array.Copy(temp, 0, tempArr, 0, RTFBufferInit.Length);
                    }
                    catch (Exception ePtr)
                    {
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ePtr.Message);
                        EdbEngine.ObjectHolder.m_objLogFile.Error(ePtr.StackTrace);
                    }

                    // Writing into the dictionary starts right after the preamble.
                    int curDictPointer = RTFBufferInit.Length;
                    // Compressed data starts after the 16-byte header: raw size, compressed size,
                    // signature and CRC, four bytes each.
                    int cntPointer = 16;
                    int decoderPointer;
                    int srcByte;
                    int iPos, nLen, pPos;
                    // The loop stops two bytes before the end of the input. A reference could
                    // still read past this point; the outer catch turns that into a false return.
                    while ((cntPointer < (p_InBufferArr.Length - 2)) && (bufferPointer < outputArr.Length))
                    {
                        // Each control byte covers the next eight items, starting with the least
                        // significant bit. A set bit marks a two-byte reference; a clear bit marks
                        // one literal byte.
                        decoderPointer = ((int)p_InBufferArr[cntPointer++] & 0xFF);

                        // The loop also stops once the output is full, even in the middle of a
                        // control byte. For example, control byte 0x05 (binary 00000101) makes
                        // items one and three references and the other six literals.
                        for (int i = 0; i < 8 && (bufferPointer < outputArr.Length); i++, decoderPointer >>= 1)
                        {
                            bool bChkFlag = ((decoderPointer & 0x01) == 0x1);
                            if (bChkFlag)
                            {
                                // Both reference bytes are read before the reference is used. A
                                // reference cut off at the end of the input throws here, outside
                                // the inner try, and the method returns false.
                                srcByte = ((int)p_InBufferArr[cntPointer++] & 0xff);
                                int b2 = ((int)p_InBufferArr[cntPointer++] & 0xff);

                                // A reference packs a 12-bit dictionary offset and a 4-bit length
                                // into two bytes. For example, bytes 0x12 and 0x34 give offset
                                // 0x123 and length 4 + 2 = 6.
                                iPos = srcByte << 4 | b2 >> 4;
                                nLen = (b2 & 0xF) + 2;
                                try
                                {
                                    pPos = iPos;
                                    for (int j = 0; j < nLen && (bufferPointer < outputArr.Length); j++)
                                    {
                                        // Reading from the dictionary rather than the output lets
                                        // a reference point at preamble text that never appears in
                                        // the output.
                                        outputArr[bufferPointer++] = tempArr[pPos];
                                        // Each copied byte is also written back into the
                                        // dictionary at the current write position. A reference
                                        // whose length overlaps its own source therefore repeats
                                        // the bytes it has just produced.
                                        tempArr[curDictPointer] = tempArr[pPos];
                                        curDictPointer++;
                                        // The dictionary is a 4096-byte ring, so the write
                                        // position wraps to 0 after 4095.
                                        curDictPointer %= 4096;
                                        pPos++;
                                        // The read position wraps the same way, so a copy can run
                                        // over the end of the ring and continue at its start.
                                        pPos %= 4096;
                                    }
                                }
                                catch (Exception Exp)
                                {
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.Message);
                                    EdbEngine.ObjectHolder.m_objLogFile.Error(Exp.StackTrace);
                                    continue;
                                }
                            }
                            else
                            {
                                // Literal bytes are appended to the dictionary as well as to the
                                // output, so later references can point to them.
                                tempArr[curDictPointer] = p_InBufferArr[cntPointer];
                                // The write position wraps in the same way as for references, so
                                // literals and copies share one ring.
                                curDictPointer++;
                                curDictPointer %= 4096;
                                outputArr[bufferPointer++] = p_InBufferArr[cntPointer++];
                            }
                        }
                    }
                    // A length mismatch is only logged. Whatever was decoded is still returned,
                    // and any unused tail of the buffer stays as zero bytes.
                    if (bufferPointer != CompressedSize)
                    {
                        // Only logged. The caller still receives true and the partly decoded text.
                        EdbEngine.ObjectHolder.m_objLogFile.Info("Error decompressing RTF! Expected " + CompressedSize.ToString() + " bytes, got " + bufferPointer.ToString() + "bytes");
                    }

                    // The whole buffer is decoded as UTF-8, so unused zero bytes at the end become
                    // '\0' characters in the string.
                    p_StrValue = System.Text.Encoding.UTF8.GetString(outputArr);
                    return true;
                }
                else if (signature == 0x414C454D)//Signature for UncompressedRTF
                {
                    // Uncompressed RTF is everything after the 16-byte header. Input shorter than
                    // 16 bytes makes the array size negative, and the catch returns false.
                    outputArr = new byte[p_InBufferArr.Length - 16];
                    // The header is skipped, and the rest of the input is copied whole, with no
                    // length check against the header.
                    Array.Copy(p_InBufferArr, 16, outputArr, 0, p_InBufferArr.Length - 16);

                    // The text is decoded as UTF-8 whatever code page the message uses.
                    p_StrValue = System.Text.Encoding.UTF8.GetString(outputArr);
                    return true;
                }
            }
            catch (Exception Ex)
            {
                // Any failure, including a blob shorter than the 16-byte header, ends here with
                // false and p_StrValue still null.
                return false;
            }
            finally
            {
                if (objBinaryReaderInbuffer != null)
                {
                    // Closing in finally releases the reader and stream on every return path,
                    // including the early returns in the try.
                    objBinaryReaderInbuffer.Close();
                    objBinaryReaderInbuffer = null;
                }
                if (objMemoryStreamInBuffer != null)
                {
                    objMemoryStreamInBuffer.Close();
                    objMemoryStreamInBuffer = null;
                }
                outputArr = null;
                temp = null;
                tempArr = null;
            }

            // Reached only when neither signature matched.
            return false;
        }
        #endregion Functions
    }
}

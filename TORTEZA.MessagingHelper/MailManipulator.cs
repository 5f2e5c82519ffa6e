/*
 * Reads an EML file with MimeKit into a Mail and writes a Mail back out as an EML file.
 * MailHeaderPropertiesMapping loads the message, and MapMessage copies its headers and bodies into
 * the mail. ReadAttachments then turns every part that is not a body into an Attachment, and it
 * calls MapMessage again for each attached mail, so nested mails are mapped recursively.
 * GetAttachment re-reads the same file and picks one attachment by its index-based ID, so the IDs
 * must be built the same way on both reads. convertEmailItemToEml goes the other way: BuildMessage
 * and AddAttachment rebuild a MimeMessage from the mail's members, its saved transport header and
 * its attachments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using MimeKit;
using MimeKit.Utils;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MessagingHelper
{
    /// <summary>
    /// Turns an EML file into a Mail (headers, bodies, attachments) and a Mail back into an EML
    /// file, and gives a mail's MD5 fingerprint. The MIME work is done by MimeKit.
    /// </summary>
    public class MailManipulator
    {
        private const string CLASS_NAME = "MailManipulator";
        /// <summary>
        /// Shared by every instance; each method catches its own exceptions, logs them here and
        /// then reports failure through its return value.
        /// </summary>
        private static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");

        /// <summary>
        /// Header names the EML writer takes from the mail's own members rather than from its
        /// transport header.
        /// </summary>
        private static readonly HeaderId[] MAPPED_HEADERS = new HeaderId[] {
            HeaderId.Subject, HeaderId.From, HeaderId.To, HeaderId.Cc, HeaderId.Bcc, HeaderId.ReplyTo,
            HeaderId.Date, HeaderId.MessageId, HeaderId.Importance, HeaderId.MimeVersion };

        /// <summary>The mail filled by MailHeaderPropertiesMapping; callers may set its ID and path first.</summary>
        public Mail m_objMail;

        /// <summary>Raised for each attachment inside an attached mail that GetAttachment opens.</summary>
        public event AttachmentFound1 eGetAttachment;

        /// <summary>
        /// Reads the EML file into m_objMail: headers, plain and HTML bodies and every attachment
        /// (inline images hidden, attached mails as embedded messages). The attachment filter
        /// drops the data of excluded attachments and keeps their details.
        /// </summary>
        public bool MailHeaderPropertiesMapping(string p_strEmlPath, string p_strFolderPath, string p_strDestinationPath, AttachFilterOptions p_objAttachFilter)
        {
            try
            {
                // The load throws if the file is missing or unreadable, and the catch below then
                // makes the method return false.
                MimeMessage objMessage = MimeMessage.Load(p_strEmlPath);
                // A caller can prepare m_objMail, for example with its ID, before this call. Those
                // values are kept, and only the members MapMessage sets are overwritten.
                if (m_objMail == null)
                {
                    m_objMail = new Mail();
                }
                if (string.IsNullOrEmpty(m_objMail.m_strEMLFilePath))
                {
                    m_objMail.m_strEMLFilePath = p_strEmlPath;
                }
                // The mail's size is the length of the EML file on disk, cast to int.
                m_objMail.Size = (int)new FileInfo(p_strEmlPath).Length;
                MapMessage(objMessage, m_objMail, p_strFolderPath, p_objAttachFilter);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "MailHeaderPropertiesMapping", ex);
                return false;
            }
        }

        /// <summary>
        /// Gives the attachment of the EML file that p_objAttachmentID names (with its data). For
        /// an attached mail, the mail is opened and each of its own attachments is raised through
        /// eGetAttachment.
        /// </summary>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(string p_strEmlPath, AttachmentID p_objAttachmentID, string p_strFolderPath, string p_strDestinationPath)
        {
            try
            {
                // The whole message is loaded and all its attachments are read again, because an
                // attachment is found only by its place among the parts.
                MimeMessage objMessage = MimeMessage.Load(p_strEmlPath);
                Mail objParent = new Mail();
                if (p_objAttachmentID.m_objItemID is MailID)
                {
                    objParent.m_objMailID = (MailID)p_objAttachmentID.m_objItemID;
                }
                // No filter is passed, so every attachment keeps its data, even one that
                // MailHeaderPropertiesMapping dropped under a filter.
                List<TORTEZA.SysMessagingItems.Attachment> lstAttachments = ReadAttachments(objMessage, objParent, p_strFolderPath, null);
                foreach (TORTEZA.SysMessagingItems.Attachment objAttachment in lstAttachments)
                {
                    // IDs are the part's index as a string. For example, the third non-body part
                    // has the ID "2", so a caller must pass the same index it got from
                    // MailHeaderPropertiesMapping.
                    if (objAttachment.Attachment_ID.m_strAttachmentID != p_objAttachmentID.m_strAttachmentID)
                        continue;

                    // The caller's ID object replaces the rebuilt one, so the returned attachment
                    // carries every field of the ID that was asked for.
                    objAttachment.Attachment_ID = p_objAttachmentID;
                    Mail objEmbedded = objAttachment.EmbeddedMessage as Mail;
                    if (objEmbedded != null && eGetAttachment != null)
                    {
                        // Only the first level of the attached mail's attachments is raised;
                        // attachments of mails nested deeper stay inside their own
                        // EmbeddedMessage.
                        foreach (object objInner in objEmbedded.Attachments)
                        {
                            eGetAttachment(objInner);
                        }
                    }
                    return objAttachment;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachment", ex);
            }
            // Reached when no part has the requested index or when loading fails.
            return null;
        }

        /// <summary>
        /// Points the img tags of an HTML body at related parts: the n-th img tag (counting from 0)
        /// gets "cid:" and the Content-ID that p_htCIDMap holds under n.
        /// </summary>
        public void parseImgTagForInlineImages(ref string p_strHtmlBody, ref Hashtable p_htCIDMap)
        {
            if (string.IsNullOrEmpty(p_strHtmlBody) || p_htCIDMap == null)
                return;

            // A ref parameter cannot be used inside an anonymous method, so the map is copied into
            // a local that the delegate below can capture.
            Hashtable htCIDMap = p_htCIDMap;
            int iImgIndex = 0;
            p_strHtmlBody = Regex.Replace(p_strHtmlBody, @"<img\b[^>]*>", delegate (Match objImgTag)
            {
                // The key is the boxed int index of the img tag. A tag with no entry is left as it
                // is, but it still uses up its index.
                object objCID = htCIDMap[iImgIndex++];
                if (objCID == null)
                    return objImgTag.Value;

                // Angle brackets are trimmed because a Content-ID header value may carry them, and
                // a cid: URL must not. For example, "<logo@x>" becomes src="cid:logo@x".
                string strSrc = "src=\"cid:" + objCID.ToString().Trim('<', '>') + "\"";
                // Matches a src attribute whose value is double-quoted, single-quoted or unquoted,
                // so any of the three forms is replaced.
                Regex objSrc = new Regex(@"\bsrc\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)", RegexOptions.IgnoreCase);
                if (objSrc.IsMatch(objImgTag.Value))
                    return objSrc.Replace(objImgTag.Value, strSrc.Replace("$", "$$"), 1);
                // A tag with no src gets one right after "<img". For example, "<img alt=x>"
                // becomes "<img src="cid:…" alt=x>".
                return objImgTag.Value.Insert(4, " " + strSrc);
            }, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Writes the mail as an EML file at p_strEmlPath (a new name in p_strFolderPath when the
        /// path is empty) and sets the mail's EML path to it. The mail's transport header is kept;
        /// subject, addresses, date, message ID and importance come from the mail's members.
        /// </summary>
        public bool convertEmailItemToEml(ref Mail p_objMail, string p_strEmlPath, string p_strFolderPath)
        {
            try
            {
                if (string.IsNullOrEmpty(p_strEmlPath))
                {
                    // With no path given, a new GUID-based name in the folder keeps each written
                    // file from clashing with another.
                    p_strEmlPath = Path.Combine(p_strFolderPath, Guid.NewGuid().ToString() + ".eml");
                }
                string strDirectory = Path.GetDirectoryName(p_strEmlPath);
                if (!string.IsNullOrEmpty(strDirectory) && !Directory.Exists(strDirectory))
                {
                    // The target folder is created when it is missing, so WriteTo does not fail
                    // for want of a directory.
                    Directory.CreateDirectory(strDirectory);
                }
                MimeMessage objMessage = BuildMessage(p_objMail);
                objMessage.WriteTo(p_strEmlPath);
                // The mail's EML path is updated only after the write succeeds.
                p_objMail.m_strEMLFilePath = p_strEmlPath;
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "convertEmailItemToEml", ex);
                return false;
            }
        }

        /// <summary>The mail's MD5 fingerprint (sender, subject, date, attachments, body).</summary>
        public string GetMD5Value(Mail p_objMail)
        {
            return new HashCodeCalculator().getMailHashCode(p_objMail);
        }

        #region EML to Mail
        private void MapMessage(MimeMessage p_objMessage, Mail p_objMail, string p_strFolderPath, AttachFilterOptions p_objAttachFilter)
        {
            p_objMail.Subject = p_objMessage.Subject;
            // The first From mailbox is used as the sender. The Sender header is used only when
            // From holds no mailbox.
            MailboxAddress objSender = p_objMessage.Sender;
            foreach (MailboxAddress objFrom in p_objMessage.From.Mailboxes)
            {
                objSender = objFrom;
                break;
            }
            if (objSender != null)
            {
                // A sender without a display name shows its address as the name.
                p_objMail.SenderName = string.IsNullOrEmpty(objSender.Name) ? objSender.Address : objSender.Name;
                p_objMail.SenderEmailAddress = objSender.Address;
                p_objMail.SenderEmailType = "SMTP";
            }
            p_objMail.To = AddressesToString(p_objMessage.To);
            p_objMail.CC = AddressesToString(p_objMessage.Cc);
            p_objMail.BCC = AddressesToString(p_objMessage.Bcc);
            p_objMail.ReplyTo = AddressesToString(p_objMessage.ReplyTo);
            // SentOn and ReceivedDateTime are converted to local time.
            p_objMail.SentOn = p_objMessage.Date.LocalDateTime;
            p_objMail.ReceivedDateTime = GetReceivedDate(p_objMessage);
            p_objMail.InternetMessageID = p_objMessage.MessageId;
            p_objMail.XMailer = p_objMessage.Headers[HeaderId.XMailer];
            p_objMail.ConversationTopic = p_objMessage.Headers["Thread-Topic"];
            p_objMail.ConversationIndex = p_objMessage.Headers["Thread-Index"];
            p_objMail.ListUnsubscribe = p_objMessage.Headers[HeaderId.ListUnsubscribe];
            p_objMail.Categories = p_objMessage.Headers[HeaderId.Keywords];
            p_objMail.Importance = (int)p_objMessage.Importance;
            // The full header block is saved as text so BuildMessage can restore the headers that
            // Mail has no member for.
            p_objMail.TransportMessageHeader = HeadersToString(p_objMessage.Headers);
            p_objMail.Body = p_objMessage.TextBody;
            p_objMail.HTMLBody = p_objMessage.HtmlBody;
            // BodyFormat is 1 when the message has no HTML body, and 2 when it has one.
            p_objMail.BodyFormat = string.IsNullOrEmpty(p_objMail.HTMLBody) ? 1 : 2;
            p_objMail.FolderPath = p_strFolderPath;
            p_objMail.m_strFolderPath = p_strFolderPath;

            // The attachment list is built last because ReadAttachments uses p_objMail.SentOn and
            // m_objMailID, which must already be set.
            p_objMail.Attachments = new ArrayList(ReadAttachments(p_objMessage, p_objMail, p_strFolderPath, p_objAttachFilter));
            p_objMail.AttachmentCount = p_objMail.Attachments.Count;
        }

        /// <summary>
        /// Every part of the message that is not one of its bodies, in order; the attachment ID is
        /// the part's place in that order.
        /// </summary>
        private List<TORTEZA.SysMessagingItems.Attachment> ReadAttachments(MimeMessage p_objMessage, Mail p_objMail, string p_strFolderPath, AttachFilterOptions p_objAttachFilter)
        {
            List<TORTEZA.SysMessagingItems.Attachment> lstAttachments = new List<TORTEZA.SysMessagingItems.Attachment>();
            // Both body parts are found up front so the loop below can skip them by reference.
            // With no body, both are null and no part is skipped.
            MimeEntity objTextBody = p_objMessage.Body == null ? null : FindBody(p_objMessage, false);
            MimeEntity objHtmlBody = p_objMessage.Body == null ? null : FindBody(p_objMessage, true);
            // BodyParts yields the leaf parts and the attached messages in document order; it does
            // not enter an attached message.
            foreach (MimeEntity objEntity in p_objMessage.BodyParts)
            {
                if (objEntity == objTextBody || objEntity == objHtmlBody)
                    continue;

                TORTEZA.SysMessagingItems.Attachment objAttachment = new TORTEZA.SysMessagingItems.Attachment();
                MailID objMailID = p_objMail.m_objMailID;
                // The index counts only the non-body parts kept so far, so IDs run 0, 1, 2 and so
                // on in part order. GetAttachment depends on this same numbering.
                string strIndex = lstAttachments.Count.ToString();
                objAttachment.Attachment_ID = new AttachmentID("", "", "", "", strIndex, IPMClassType.MAIL);
                if (objMailID != null)
                    objAttachment.Attachment_ID.m_objItemID = objMailID;
                objAttachment.AttachmentNo = lstAttachments.Count;
                objAttachment.Position = lstAttachments.Count;
                objAttachment.ContentID = objEntity.ContentId;

                MessagePart objMessagePart = objEntity as MessagePart;
                if (objMessagePart != null)
                {
                    using (MemoryStream objStream = new MemoryStream())
                    {
                        // The attached mail is kept as its serialized bytes, and it is also mapped
                        // into a Mail with the same folder and filter.
                        objMessagePart.Message.WriteTo(objStream);
                        objAttachment.AsArray = objStream.ToArray();
                    }
                    Mail objEmbedded = new Mail();
                    MapMessage(objMessagePart.Message, objEmbedded, p_strFolderPath, p_objAttachFilter);
                    objEmbedded.Size = objAttachment.AsArray.Length;
                    objAttachment.EmbeddedMessage = objEmbedded;
                    objAttachment.IsEmbeded = true;
                    objAttachment.Extension = ".eml";
                    // An attached mail without a file name takes its subject plus ".eml", or
                    // "Message.eml" when it has no subject.
                    objAttachment.FileName = string.IsNullOrEmpty(objEntity.ContentDisposition?.FileName)
                        ? (objMessagePart.Message.Subject ?? "Message") + ".eml"
                        : objEntity.ContentDisposition.FileName;
                }
                else
                {
                    // Any part that is not a MessagePart is treated as a MimePart, and its content
                    // is decoded from its transfer encoding into raw bytes.
                    MimePart objPart = (MimePart)objEntity;
                    using (MemoryStream objStream = new MemoryStream())
                    {
                        if (objPart.Content != null)
                            objPart.Content.DecodeTo(objStream);
                        objAttachment.AsArray = objStream.ToArray();
                    }
                    objAttachment.FileName = objPart.FileName;
                    if (string.IsNullOrEmpty(objAttachment.FileName))
                    {
                        string strExtension;
                        // An unnamed part gets a name from its index and MIME type. For example,
                        // an unnamed image/png part at index 2 becomes "Attachment2.png", and a
                        // type with no known extension gets no extension.
                        objAttachment.FileName = "Attachment" + strIndex + (MimeTypes.TryGetExtension(objPart.ContentType.MimeType, out strExtension) ? strExtension : string.Empty);
                    }
                    objAttachment.Extension = Path.GetExtension(objAttachment.FileName);
                    // An image the HTML body shows through its Content-ID is inline: hidden.
                    objAttachment.Hidden = !objPart.IsAttachment && !string.IsNullOrEmpty(objPart.ContentId);
                }
                objAttachment.DisplayName = objAttachment.FileName;
                objAttachment.FileNameLong = objAttachment.FileName;
                objAttachment.FileSize = objAttachment.AsArray.Length;
                objAttachment.CreationTime = p_objMail.SentOn;

                if (p_objAttachFilter != null)
                {
                    // The attachment keeps its details, but its data is dropped when all
                    // attachments are excluded, or when its extension occurs in the exclude list,
                    // compared without case. For example, ".EXE" matches the list ".exe;.bat".
                    if (p_objAttachFilter.ExcludeAll ||
                        (p_objAttachFilter.ExcludeSpecific && !string.IsNullOrEmpty(p_objAttachFilter.ExtToExclude) && !string.IsNullOrEmpty(objAttachment.Extension) &&
                         p_objAttachFilter.ExtToExclude.ToLower().Contains(objAttachment.Extension.ToLower())))
                    {
                        objAttachment.AsArray = null;
                    }
                }
                lstAttachments.Add(objAttachment);
            }
            return lstAttachments;
        }

        /// <summary>The text part MimeKit takes as the plain (or HTML) body.</summary>
        private static MimeEntity FindBody(MimeMessage p_objMessage, bool p_bHtml)
        {
            foreach (MimeEntity objEntity in p_objMessage.BodyParts)
            {
                TextPart objText = objEntity as TextPart;
                if (objText == null || objText.IsAttachment)
                    continue;
                // Only inline text parts of the kind asked for are tested. The part whose text
                // equals MimeKit's chosen body is the one taken as that body.
                if (p_bHtml ? objText.IsHtml : objText.IsPlain)
                {
                    string strText = objText.Text;
                    if (strText == (p_bHtml ? p_objMessage.HtmlBody : p_objMessage.TextBody))
                        return objEntity;
                }
            }
            // With no matching part, nothing is skipped as a body, so every text part is read as
            // an attachment.
            return null;
        }

        private static string AddressesToString(InternetAddressList p_objList)
        {
            // An empty or missing list gives null rather than an empty string.
            if (p_objList == null || p_objList.Count == 0)
                return null;
            List<string> lstAddresses = new List<string>();
            foreach (InternetAddress objAddress in p_objList)
            {
                lstAddresses.Add(objAddress.ToString());
            }
            // Addresses are joined with "; ". AddAddresses turns that separator back into commas
            // when the mail is written.
            return string.Join("; ", lstAddresses.ToArray());
        }

        /// <summary>The date of the newest Received header; the Date header when there is none.</summary>
        private static DateTime GetReceivedDate(MimeMessage p_objMessage)
        {
            // The indexer returns the first Received header, which is the topmost one in the
            // message.
            string strReceived = p_objMessage.Headers[HeaderId.Received];
            DateTimeOffset objDate;
            // The date is the text after the last semicolon of that header. If it is missing or
            // does not parse, the Date header is used.
            if (!string.IsNullOrEmpty(strReceived) && strReceived.LastIndexOf(';') >= 0 &&
                DateUtils.TryParse(strReceived.Substring(strReceived.LastIndexOf(';') + 1).Trim(), out objDate))
            {
                return objDate.LocalDateTime;
            }
            return p_objMessage.Date.LocalDateTime;
        }

        private static string HeadersToString(HeaderList p_objHeaders)
        {
            using (MemoryStream objStream = new MemoryStream())
            {
                p_objHeaders.WriteTo(objStream);
                // The header block is written in wire form and decoded as UTF-8, so folded lines
                // stay folded in the saved text.
                return Encoding.UTF8.GetString(objStream.ToArray());
            }
        }
        #endregion

        #region Mail to EML
        private MimeMessage BuildMessage(Mail p_objMail)
        {
            MimeMessage objMessage = new MimeMessage();
            if (!string.IsNullOrEmpty(p_objMail.TransportMessageHeader))
            {
                HeaderList objHeaders;
                // Trailing line breaks are trimmed and a blank line is appended, so the parser
                // sees where the header block ends.
                using (MemoryStream objStream = new MemoryStream(Encoding.UTF8.GetBytes(p_objMail.TransportMessageHeader.TrimEnd('\r', '\n') + "\r\n\r\n")))
                {
                    objHeaders = HeaderList.Load(objStream);
                }
                foreach (Header objHeader in objHeaders)
                {
                    // Content-* headers are skipped because the body built below sets its own. The
                    // mapped headers are skipped because they are set from the mail's members, so
                    // neither is written twice.
                    if (objHeader.Field.StartsWith("Content-", StringComparison.OrdinalIgnoreCase) || Array.IndexOf(MAPPED_HEADERS, objHeader.Id) >= 0)
                        continue;
                    objMessage.Headers.Add(objHeader);
                }
            }

            objMessage.Subject = p_objMail.Subject ?? string.Empty;
            if (!string.IsNullOrEmpty(p_objMail.SenderEmailAddress))
            {
                // A sender address already written as "Name <address>" (the PST reader's) is that mailbox.
                MailboxAddress objFrom;
                // An address that already parses with a display name is used as it is. Otherwise a
                // mailbox is built from SenderName, which is left out when it only repeats the
                // address.
                if (!MailboxAddress.TryParse(p_objMail.SenderEmailAddress, out objFrom) || string.IsNullOrEmpty(objFrom.Name))
                    objFrom = new MailboxAddress(p_objMail.SenderName == p_objMail.SenderEmailAddress ? null : p_objMail.SenderName, p_objMail.SenderEmailAddress);
                objMessage.From.Add(objFrom);
            }
            AddAddresses(objMessage.To, p_objMail.To);
            AddAddresses(objMessage.Cc, p_objMail.CC);
            AddAddresses(objMessage.Bcc, p_objMail.BCC);
            AddAddresses(objMessage.ReplyTo, p_objMail.ReplyTo);
            // DateTime.MinValue means no sent date was set, and the message then keeps MimeKit's
            // own date.
            if (p_objMail.SentOn != DateTime.MinValue)
            {
                objMessage.Date = new DateTimeOffset(p_objMail.SentOn);
            }
            if (!string.IsNullOrEmpty(p_objMail.InternetMessageID))
            {
                // MimeKit expects the ID without angle brackets and adds them itself.
                objMessage.MessageId = p_objMail.InternetMessageID.Trim('<', '>');
            }
            // Only a defined importance other than Normal is written, so an unknown value in the
            // int is ignored.
            if (p_objMail.Importance != (int)MessageImportance.Normal && Enum.IsDefined(typeof(MessageImportance), p_objMail.Importance))
            {
                objMessage.Importance = (MessageImportance)p_objMail.Importance;
            }

            BodyBuilder objBuilder = new BodyBuilder();
            objBuilder.TextBody = p_objMail.Body;
            // The HTML string is preferred. When it is empty, the UTF-8 bytes of ByteArrHtmlBody
            // are used instead.
            objBuilder.HtmlBody = !string.IsNullOrEmpty(p_objMail.HTMLBody) ? p_objMail.HTMLBody
                : (p_objMail.ByteArrHtmlBody != null && p_objMail.ByteArrHtmlBody.Length > 0 ? Encoding.UTF8.GetString(p_objMail.ByteArrHtmlBody) : null);

            if (p_objMail.Attachments != null)
            {
                foreach (object objItem in p_objMail.Attachments)
                {
                    TORTEZA.SysMessagingItems.Attachment objAttachment = objItem as TORTEZA.SysMessagingItems.Attachment;
                    // Items in the list that are not Attachment objects are skipped.
                    if (objAttachment != null)
                        AddAttachment(objBuilder, objAttachment);
                }
            }
            objMessage.Body = objBuilder.ToMessageBody();
            return objMessage;
        }

        private void AddAttachment(BodyBuilder p_objBuilder, TORTEZA.SysMessagingItems.Attachment p_objAttachment)
        {
            string strFileName = string.IsNullOrEmpty(p_objAttachment.FileName) ? p_objAttachment.DisplayName : p_objAttachment.FileName;
            Mail objEmbedded = p_objAttachment.EmbeddedMessage as Mail;
            if (objEmbedded != null)
            {
                // An attached mail that was mapped into a Mail is rebuilt recursively, so its own
                // members and attachments are written too.
                p_objBuilder.Attachments.Add(new MessagePart { Message = BuildMessage(objEmbedded) });
                return;
            }

            byte[] arrData = p_objAttachment.AsArray;
            // Data dropped by the attachment filter can come back from Attachment_Path if that
            // file exists.
            if (arrData == null && !string.IsNullOrEmpty(p_objAttachment.Attachment_Path) && File.Exists(p_objAttachment.Attachment_Path))
            {
                arrData = File.ReadAllBytes(p_objAttachment.Attachment_Path);
            }
            // An attachment with no data and no readable file is left out of the written message.
            if (arrData == null)
                return;
            if (string.IsNullOrEmpty(strFileName))
            {
                strFileName = "Attachment" + (p_objAttachment.Extension ?? string.Empty);
            }

            if (p_objAttachment.IsEmbeded)
            {
                using (MemoryStream objStream = new MemoryStream(arrData))
                {
                    // Bytes flagged as an embedded message are parsed back into a MimeMessage. If
                    // they do not parse, the exception reaches convertEmailItemToEml, and nothing
                    // is written.
                    p_objBuilder.Attachments.Add(new MessagePart { Message = MimeMessage.Load(objStream) });
                }
            }
            else if (p_objAttachment.Hidden && !string.IsNullOrEmpty(p_objAttachment.ContentID))
            {
                // A hidden part with a Content-ID becomes a linked resource of the HTML body, so
                // an img tag that points to cid: still finds it.
                MimeEntity objResource = p_objBuilder.LinkedResources.Add(strFileName, arrData);
                objResource.ContentId = p_objAttachment.ContentID.Trim('<', '>');
            }
            else
            {
                MimeEntity objPart = p_objBuilder.Attachments.Add(strFileName, arrData);
                if (!string.IsNullOrEmpty(p_objAttachment.ContentID))
                    objPart.ContentId = p_objAttachment.ContentID.Trim('<', '>');
            }
        }

        private static void AddAddresses(InternetAddressList p_objList, string p_strAddresses)
        {
            if (string.IsNullOrEmpty(p_strAddresses))
                return;
            InternetAddressList objParsed;
            if (InternetAddressList.TryParse(p_strAddresses.Replace(';', ','), out objParsed))
            {
                p_objList.AddRange(objParsed);
            }
        }
        #endregion
    }
}

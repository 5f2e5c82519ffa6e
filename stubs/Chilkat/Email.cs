// Stand-in for Chilkat.Email (Chilkat .NET e-mail component): the members the program calls, doing the MIME work through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;
using MimeKit.Utils;

namespace Chilkat
{
    /// <summary>
    /// One e-mail: headers, plain/HTML bodies, attachments, related (inline) items and attached messages.
    /// The parts are kept apart as Chilkat shows them and put back together into one MIME tree when saved.
    /// </summary>
    public class Email : IDisposable
    {
        private MimeMessage m_message;
        private TextPart m_text;
        private TextPart m_html;
        private List<MimePart> m_related = new List<MimePart>();
        private List<MimePart> m_attachments = new List<MimePart>();
        private List<MessagePart> m_attached = new List<MessagePart>();
        private bool m_bDirty;
        private string m_strCharset;

        public Email()
        {
            m_message = new MimeMessage();
            m_bDirty = true;
        }

        internal Email(MimeMessage p_message)
        {
            SetMessage(p_message);
        }

        /// <summary>
        /// Only a failure writes this, and it writes just the exception's message; a later
        /// successful call leaves the old text in place. In this stub that differs from Chilkat,
        /// where each method call rewrites LastErrorText with a log of that call.
        /// </summary>
        public string LastErrorText { get; private set; } = string.Empty;
        /// <summary>
        /// This stub stores the flag and never reads it, so turning it on adds nothing to
        /// LastErrorText. In Chilkat it makes that log more detailed.
        /// </summary>
        public bool VerboseLogging { get; set; }
        public string BounceAddress { get; set; } = string.Empty;
        public bool SendEncrypted { get; set; }
        public bool SendSigned { get; set; }
        public string SigningHashAlg { get; set; } = "sha1";
        public string FileDistList { get; set; } = string.Empty;

        #region load and save

        public bool LoadEml(string mimePath)
        {
            try
            {
                using (FileStream stream = File.OpenRead(mimePath))
                {
                    SetMessage(MimeMessage.Load(stream));
                }
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        public bool SetFromMimeText(string mimeText)
        {
            return LoadBytes(Encoding.UTF8.GetBytes(mimeText ?? string.Empty));
        }

        public bool SetFromMimeObject(Mime mime)
        {
            if (mime == null || mime.m_bytes == null)
                return Fail(new ArgumentNullException("mime"));
            return LoadBytes(mime.m_bytes);
        }

        public Mime GetMimeObject()
        {
            Mime mime = new Mime();
            mime.m_bytes = GetMimeBinary();
            return mime;
        }

        public byte[] GetMimeBinary()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Prepare().WriteTo(stream);
                return stream.ToArray();
            }
        }

        public bool SaveEml(string emlFilePath)
        {
            try
            {
                using (FileStream stream = File.Create(emlFilePath))
                {
                    Prepare().WriteTo(stream);
                }
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        /// <summary>Size of the whole MIME message in bytes.</summary>
        public int Size
        {
            get { return GetMimeBinary().Length; }
        }

        /// <summary>The top-level header block as it is written.</summary>
        public string Header
        {
            get
            {
                string mime = Encoding.UTF8.GetString(GetMimeBinary());
                int end = mime.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (end < 0)
                    end = mime.IndexOf("\n\n", StringComparison.Ordinal);
                return end < 0 ? mime : mime.Substring(0, end);
            }
        }

        public void Dispose()
        {
            m_message = new MimeMessage();
            m_text = m_html = null;
            m_related.Clear();
            m_attachments.Clear();
            m_attached.Clear();
        }

        #endregion

        #region headers

        public string Subject
        {
            get { return m_message.Subject ?? string.Empty; }
            set { m_message.Subject = value ?? string.Empty; }
        }

        public string From
        {
            get { MailboxAddress mb = FirstFrom(); return mb == null ? string.Empty : mb.ToString(); }
            set
            {
                m_message.From.Clear();
                AddAddress(m_message.From, null, value);
            }
        }

        public string FromName
        {
            get { MailboxAddress mb = FirstFrom(); return mb == null ? string.Empty : (mb.Name ?? string.Empty); }
            set
            {
                MailboxAddress mb = FirstFrom();
                if (mb != null)
                    mb.Name = value;
                else
                    m_message.From.Add(new MailboxAddress(value, string.Empty));
            }
        }

        public string FromAddress
        {
            get { MailboxAddress mb = FirstFrom(); return mb == null ? string.Empty : (mb.Address ?? string.Empty); }
            set
            {
                MailboxAddress mb = FirstFrom();
                string name = mb == null ? null : mb.Name;
                m_message.From.Clear();
                AddAddress(m_message.From, name, value);
            }
        }

        public string ReplyTo
        {
            get
            {
                foreach (MailboxAddress mb in m_message.ReplyTo.Mailboxes)
                    return mb.Address ?? string.Empty;
                return string.Empty;
            }
            set
            {
                m_message.ReplyTo.Clear();
                if (!string.IsNullOrEmpty(value))
                    AddAddress(m_message.ReplyTo, null, value);
            }
        }

        public string Mailer
        {
            get { return m_message.Headers["X-Mailer"] ?? string.Empty; }
            set { SetHeader("X-Mailer", value); }
        }

        public bool ReturnReceipt
        {
            get { return m_message.Headers.Contains("Disposition-Notification-To"); }
            set
            {
                if (value)
                    m_message.Headers["Disposition-Notification-To"] = FromAddress;
                else
                    m_message.Headers.Remove("Disposition-Notification-To");
            }
        }

        /// <summary>Date header in UTC.</summary>
        public DateTime EmailDate
        {
            get { return HasDate ? m_message.Date.UtcDateTime : DateTime.MinValue; }
            set { m_message.Date = ToOffset(value); }
        }

        /// <summary>Date header in local time.</summary>
        public DateTime LocalDate
        {
            get { return HasDate ? m_message.Date.LocalDateTime : DateTime.MinValue; }
            set { m_message.Date = ToOffset(value); }
        }

        public int NumHeaderFields
        {
            get { return m_message.Headers.Count; }
        }

        public string GetHeaderFieldName(int index)
        {
            return (index >= 0 && index < m_message.Headers.Count) ? m_message.Headers[index].Field : null;
        }

        public string GetHeaderFieldValue(int index)
        {
            return (index >= 0 && index < m_message.Headers.Count) ? m_message.Headers[index].Value : null;
        }

        public string GetHeaderField(string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) ? null : m_message.Headers[fieldName];
        }

        /// <summary>Adds or replaces a top-level header; the Content-* headers follow the body and are left to it.</summary>
        public void AddHeaderField(string fieldName, string fieldValue)
        {
            if (string.IsNullOrEmpty(fieldName)
                || fieldName.StartsWith("Content-", StringComparison.OrdinalIgnoreCase)
                || fieldName.Equals("MIME-Version", StringComparison.OrdinalIgnoreCase))
                return;
            try
            {
                SetHeader(fieldName, fieldValue);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
        }

        #endregion

        #region recipients

        public int NumTo { get { return Mailboxes(m_message.To).Count; } }
        public int NumCC { get { return Mailboxes(m_message.Cc).Count; } }
        public int NumBcc { get { return Mailboxes(m_message.Bcc).Count; } }

        public string GetTo(int index) { return Full(Mailboxes(m_message.To), index); }
        public string GetCC(int index) { return Full(Mailboxes(m_message.Cc), index); }
        public string GetBcc(int index) { return Full(Mailboxes(m_message.Bcc), index); }

        public string GetToName(int index) { return Name(Mailboxes(m_message.To), index); }
        public string GetCcName(int index) { return Name(Mailboxes(m_message.Cc), index); }
        public string GetBccName(int index) { return Name(Mailboxes(m_message.Bcc), index); }

        public string GetToAddr(int index) { return Addr(Mailboxes(m_message.To), index); }
        public string GetCcAddr(int index) { return Addr(Mailboxes(m_message.Cc), index); }
        public string GetBccAddr(int index) { return Addr(Mailboxes(m_message.Bcc), index); }

        public bool AddTo(string friendlyName, string emailAddress) { return AddAddress(m_message.To, friendlyName, emailAddress); }
        public bool AddCC(string friendlyName, string emailAddress) { return AddAddress(m_message.Cc, friendlyName, emailAddress); }
        public bool AddBcc(string friendlyName, string emailAddress) { return AddAddress(m_message.Bcc, friendlyName, emailAddress); }

        #endregion

        #region bodies

        /// <summary>The HTML body when there is one, else the plain-text body. Set: HTML text goes to the HTML body.</summary>
        public string Body
        {
            get
            {
                if (m_html != null) return m_html.Text;
                if (m_text != null) return m_text.Text;
                return string.Empty;
            }
            set
            {
                string text = value ?? string.Empty;
                if (m_html != null || LooksLikeHtml(text))
                    SetBody(ref m_html, "html", BodyCharset(null), text);
                else
                    SetBody(ref m_text, "plain", BodyCharset(null), text);
            }
        }

        /// <summary>Charset of the main body. Setting it re-encodes the bodies in that charset.</summary>
        public string Charset
        {
            get
            {
                TextPart part = m_html ?? m_text;
                if (part != null && !string.IsNullOrEmpty(part.ContentType.Charset))
                    return part.ContentType.Charset;
                return m_strCharset;
            }
            set
            {
                m_strCharset = value;
                if (string.IsNullOrEmpty(value))
                    return;
                try
                {
                    if (m_html != null) m_html.SetText(value, m_html.Text);
                    if (m_text != null) m_text.SetText(value, m_text.Text);
                }
                catch (Exception ex)
                {
                    Fail(ex);
                }
            }
        }

        public bool HasHtmlBody() { return m_html != null; }
        public bool HasPlainTextBody() { return m_text != null; }
        public string GetHtmlBody() { return m_html == null ? null : m_html.Text; }
        public string GetPlainTextBody() { return m_text == null ? null : m_text.Text; }

        public int NumAlternatives
        {
            get { return (m_html != null && m_text != null) ? 2 : 0; }
        }

        public void SetHtmlBody(string html)
        {
            SetBody(ref m_html, "html", BodyCharset(null), html ?? string.Empty);
        }

        public bool AddHtmlAlternativeBody(string body)
        {
            SetBody(ref m_html, "html", BodyCharset(null), body ?? string.Empty);
            return true;
        }

        public bool AddPlainTextAlternativeBody(string body)
        {
            SetBody(ref m_text, "plain", BodyCharset(null), body ?? string.Empty);
            return true;
        }

        public byte[] GetMbHtmlBody(string charset)
        {
            return m_html == null ? null : GetEncoding(charset).GetBytes(m_html.Text);
        }

        public byte[] GetMbPlainTextBody(string charset)
        {
            return m_text == null ? null : GetEncoding(charset).GetBytes(m_text.Text);
        }

        public bool SetMbHtmlBody(string charset, byte[] inData)
        {
            try
            {
                SetBody(ref m_html, "html", BodyCharset(charset), GetEncoding(charset).GetString(inData ?? new byte[0]));
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        public bool SetMbPlainTextBody(string charset, byte[] inData)
        {
            try
            {
                SetBody(ref m_text, "plain", BodyCharset(charset), GetEncoding(charset).GetString(inData ?? new byte[0]));
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        #endregion

        #region attachments, related items and attached messages

        public int NumAttachments { get { return m_attachments.Count; } }

        public string GetAttachmentFilename(int index)
        {
            MimePart part = At(m_attachments, index);
            return part == null ? null : (part.FileName ?? string.Empty);
        }

        public byte[] GetAttachmentData(int index) { return Decode(At(m_attachments, index)); }

        public string GetAttachmentContentID(int index)
        {
            MimePart part = At(m_attachments, index);
            return part == null ? null : (part.ContentId ?? string.Empty);
        }

        public string GetAttachmentContentType(int index)
        {
            MimePart part = At(m_attachments, index);
            return part == null ? null : part.ContentType.MimeType;
        }

        public bool SetAttachmentFilename(int index, string filename)
        {
            MimePart part = At(m_attachments, index);
            if (part == null) return false;
            part.FileName = filename;
            return true;
        }

        public bool SetAttachmentDisposition(int index, string disposition)
        {
            MimePart part = At(m_attachments, index);
            if (part == null) return false;
            string name = part.FileName;
            if (string.IsNullOrEmpty(disposition))
            {
                part.ContentDisposition = null;
            }
            else
            {
                part.ContentDisposition = new ContentDisposition(disposition);
                if (name != null) part.ContentDisposition.FileName = name;
            }
            return true;
        }

        public bool SetAttachmentCharset(int index, string charset)
        {
            MimePart part = At(m_attachments, index);
            if (part == null) return false;
            part.ContentType.Charset = charset;
            return true;
        }

        public void DropAttachments()
        {
            m_attachments.Clear();
            m_bDirty = true;
        }

        /// <summary>Attaches a file; returns its content type, or null when the file cannot be read.</summary>
        public string AddFileAttachment(string path)
        {
            try
            {
                MimePart part = NewPart(FileName(path), File.ReadAllBytes(path), null);
                m_attachments.Add(part);
                m_bDirty = true;
                return part.ContentType.MimeType;
            }
            catch (Exception ex)
            {
                Fail(ex);
                return null;
            }
        }

        public bool AddDataAttachment(string fileName, byte[] content)
        {
            return AddDataAttachment2(fileName, content, null);
        }

        public bool AddDataAttachment2(string fileName, byte[] content, string contentType)
        {
            try
            {
                m_attachments.Add(NewPart(fileName, content ?? new byte[0], contentType));
                m_bDirty = true;
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        public int NumRelatedItems { get { return m_related.Count; } }

        public string GetRelatedFilename(int index)
        {
            MimePart part = At(m_related, index);
            return part == null ? null : (part.FileName ?? string.Empty);
        }

        public byte[] GetRelatedData(int index) { return Decode(At(m_related, index)); }

        public string GetRelatedContentID(int index)
        {
            MimePart part = At(m_related, index);
            return part == null ? null : (part.ContentId ?? string.Empty);
        }

        /// <summary>Adds a file as an inline item of the HTML body; returns its Content-ID.</summary>
        public string AddRelatedFile(string path)
        {
            try
            {
                MimePart part = NewPart(FileName(path), File.ReadAllBytes(path), null);
                part.ContentDisposition = new ContentDisposition(ContentDisposition.Inline) { FileName = part.FileName };
                part.ContentId = MimeUtils.GenerateMessageId();
                m_related.Add(part);
                m_bDirty = true;
                return part.ContentId;
            }
            catch (Exception ex)
            {
                Fail(ex);
                return null;
            }
        }

        public int NumAttachedMessages { get { return m_attached.Count; } }

        public Email GetAttachedMessage(int index)
        {
            MessagePart part = At(m_attached, index);
            if (part == null || part.Message == null) return null;
            using (MemoryStream stream = new MemoryStream())
            {
                part.Message.WriteTo(stream);
                stream.Position = 0;
                return new Email(MimeMessage.Load(stream));
            }
        }

        public string GetAttachedMessageFilename(int index)
        {
            MessagePart part = At(m_attached, index);
            if (part == null) return null;
            if (part.ContentDisposition != null && !string.IsNullOrEmpty(part.ContentDisposition.FileName))
                return part.ContentDisposition.FileName;
            return part.ContentType.Name ?? string.Empty;
        }

        public void RemoveAttachedMessage(int index)
        {
            if (index >= 0 && index < m_attached.Count)
            {
                m_attached.RemoveAt(index);
                m_bDirty = true;
            }
        }

        /// <summary>Attaches a whole message given as MIME bytes (message/rfc822).</summary>
        public bool AttachMessage(byte[] mimeBytes)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(mimeBytes))
                {
                    MessagePart part = new MessagePart("rfc822") { Message = MimeMessage.Load(stream) };
                    part.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
                    m_attached.Add(part);
                }
                m_bDirty = true;
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        #endregion

        #region helpers

        private bool LoadBytes(byte[] bytes)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    SetMessage(MimeMessage.Load(stream));
                }
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        private void SetMessage(MimeMessage p_message)
        {
            m_message = p_message;
            m_text = m_html = null;
            m_related = new List<MimePart>();
            m_attachments = new List<MimePart>();
            m_attached = new List<MessagePart>();
            if (m_message.Body != null)
                Walk(m_message.Body, false);
            m_bDirty = false;
        }

        /// <summary>Sorts the MIME tree into bodies, related items, attachments and attached messages.</summary>
        private void Walk(MimeEntity entity, bool relatedItem)
        {
            if (entity is MessagePart)
            {
                m_attached.Add((MessagePart)entity);
                return;
            }
            if (entity is MultipartRelated)
            {
                MultipartRelated related = (MultipartRelated)entity;
                MimeEntity root = related.Root;
                foreach (MimeEntity child in related)
                    Walk(child, child != root);
                return;
            }
            if (entity is Multipart)
            {
                foreach (MimeEntity child in (Multipart)entity)
                    Walk(child, relatedItem);
                return;
            }
            MimePart part = entity as MimePart;
            if (part == null)
                return;
            TextPart text = part as TextPart;
            if (!part.IsAttachment && !relatedItem && text != null && text.IsHtml && m_html == null)
                m_html = text;
            else if (!part.IsAttachment && !relatedItem && text != null && text.IsPlain && m_text == null)
                m_text = text;
            else if (relatedItem && !part.IsAttachment)
                m_related.Add(part);
            else
                m_attachments.Add(part);
        }

        /// <summary>Puts the parts back into one MIME tree when they were changed.</summary>
        private MimeMessage Prepare()
        {
            if (!m_bDirty)
                return m_message;
            MimeEntity html = m_html;
            if (m_html != null && m_related.Count > 0)
            {
                MultipartRelated related = new MultipartRelated();
                related.Add(m_html);
                foreach (MimePart item in m_related)
                    related.Add(item);
                html = related;
            }
            MimeEntity body;
            if (m_text != null && html != null)
            {
                MultipartAlternative alternative = new MultipartAlternative();
                alternative.Add(m_text);
                alternative.Add(html);
                body = alternative;
            }
            else
            {
                body = html ?? m_text;
            }
            bool looseRelated = m_html == null && m_related.Count > 0;
            if (m_attachments.Count > 0 || m_attached.Count > 0 || looseRelated)
            {
                Multipart mixed = new Multipart("mixed");
                if (body != null)
                    mixed.Add(body);
                if (looseRelated)
                    foreach (MimePart item in m_related)
                        mixed.Add(item);
                foreach (MimePart item in m_attachments)
                    mixed.Add(item);
                foreach (MessagePart item in m_attached)
                    mixed.Add(item);
                body = mixed;
            }
            if (body == null)
            {
                m_text = new TextPart("plain");
                m_text.SetText(BodyCharset(null), string.Empty);
                body = m_text;
            }
            m_message.Body = body;
            m_bDirty = false;
            return m_message;
        }

        private void SetBody(ref TextPart part, string subtype, string charset, string text)
        {
            if (part == null)
            {
                part = new TextPart(subtype);
                m_bDirty = true;
            }
            part.SetText(charset, text);
        }

        private string BodyCharset(string charset)
        {
            if (!string.IsNullOrEmpty(charset)) return charset;
            if (!string.IsNullOrEmpty(m_strCharset)) return m_strCharset;
            return "utf-8";
        }

        private static Encoding GetEncoding(string charset)
        {
            return string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset);
        }

        private static bool LooksLikeHtml(string text)
        {
            return text.IndexOf("<html", StringComparison.OrdinalIgnoreCase) >= 0
                || text.IndexOf("<body", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static MimePart NewPart(string fileName, byte[] content, string contentType)
        {
            MimePart part = new MimePart(string.IsNullOrEmpty(contentType) ? MimeTypes.GetMimeType(fileName ?? string.Empty) : contentType);
            part.Content = new MimeContent(new MemoryStream(content));
            part.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
            part.ContentTransferEncoding = ContentEncoding.Base64;
            part.FileName = fileName;
            return part;
        }

        private static string FileName(string path)
        {
            int cut = Math.Max(path.LastIndexOf('\\'), path.LastIndexOf('/'));
            return cut < 0 ? path : path.Substring(cut + 1);
        }

        private static byte[] Decode(MimePart part)
        {
            if (part == null || part.Content == null) return null;
            using (MemoryStream stream = new MemoryStream())
            {
                part.Content.DecodeTo(stream);
                return stream.ToArray();
            }
        }

        private static T At<T>(List<T> list, int index) where T : class
        {
            return (index >= 0 && index < list.Count) ? list[index] : null;
        }

        private static List<MailboxAddress> Mailboxes(InternetAddressList list)
        {
            return new List<MailboxAddress>(list.Mailboxes);
        }

        private static string Full(List<MailboxAddress> list, int index)
        {
            MailboxAddress mb = At(list, index);
            return mb == null ? null : mb.ToString();
        }

        private static string Name(List<MailboxAddress> list, int index)
        {
            MailboxAddress mb = At(list, index);
            return mb == null ? null : (mb.Name ?? string.Empty);
        }

        private static string Addr(List<MailboxAddress> list, int index)
        {
            MailboxAddress mb = At(list, index);
            return mb == null ? null : (mb.Address ?? string.Empty);
        }

        private MailboxAddress FirstFrom()
        {
            foreach (MailboxAddress mb in m_message.From.Mailboxes)
                return mb;
            return null;
        }

        /// <summary>Adds one address, or every address of a list written in one string.</summary>
        private bool AddAddress(InternetAddressList target, string name, string address)
        {
            try
            {
                InternetAddressList parsed;
                if (InternetAddressList.TryParse(address ?? string.Empty, out parsed) && parsed.Count > 0)
                {
                    if (parsed.Count == 1 && parsed[0] is MailboxAddress && !string.IsNullOrEmpty(name))
                        parsed[0].Name = name;
                    target.AddRange(parsed);
                }
                else if (!string.IsNullOrEmpty(address) || !string.IsNullOrEmpty(name))
                {
                    // Text that is no address is kept as the recipient's name.
                    target.Add(new MailboxAddress(string.IsNullOrEmpty(name) ? address : name, string.Empty));
                }
                return true;
            }
            catch (Exception ex)
            {
                return Fail(ex);
            }
        }

        private void SetHeader(string field, string value)
        {
            m_message.Headers[field] = value ?? string.Empty;
        }

        private bool HasDate
        {
            get { return m_message.Headers.Contains(HeaderId.Date); }
        }

        private static DateTimeOffset ToOffset(DateTime value)
        {
            return value.Kind == DateTimeKind.Utc ? new DateTimeOffset(value) : new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Local));
        }

        private bool Fail(Exception ex)
        {
            LastErrorText = ex.Message;
            return false;
        }

        #endregion
    }
}

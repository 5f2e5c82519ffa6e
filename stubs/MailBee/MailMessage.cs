// Stand-in for MailBee.Mime.MailMessage (MailBee.NET Objects): the members the program calls, doing the MIME work through MimeKit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MimeKit;
using MimeKit.Utils;

namespace MailBee.Mime
{
    /// <summary>One e-mail message: loads and saves .eml files, shows headers, bodies and attachments.</summary>
    public class MailMessage : IDisposable
    {
        private MimeMessage m_message;
        private EmailAddress m_from;
        private bool m_bDirty;
        private string m_strText;
        private string m_strHtml;
        private List<MimeEntity> m_parts;

        public MailMessage()
        {
            SetMessage(new MimeMessage());
            m_bDirty = true;
        }

        public bool LoadMessage(string filename)
        {
            using (FileStream stream = File.OpenRead(filename))
            {
                SetMessage(MimeMessage.Load(stream));
            }
            return true;
        }

        public bool SaveMessage(string filename)
        {
            Prepare();
            using (FileStream stream = File.Create(filename))
            {
                m_message.WriteTo(stream);
            }
            return true;
        }

        public void Dispose()
        {
            m_parts = new List<MimeEntity>();
        }

        /// <summary>Size of the message in bytes as it is written.</summary>
        public int Size
        {
            get { return GetBytes().Length; }
        }

        /// <summary>The header block of the message.</summary>
        public string RawHeader
        {
            get
            {
                string mime = Encoding.UTF8.GetString(GetBytes());
                int end = mime.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (end < 0)
                    end = mime.IndexOf("\n\n", StringComparison.Ordinal);
                return end < 0 ? mime : mime.Substring(0, end + (mime[end] == '\r' ? 2 : 1));
            }
        }

        public string Subject
        {
            get { return m_message.Subject ?? string.Empty; }
            set { m_message.Subject = value ?? string.Empty; }
        }

        /// <summary>Message-ID with its angle brackets, or an empty string.</summary>
        public string MessageID
        {
            get { return string.IsNullOrEmpty(m_message.MessageId) ? string.Empty : "<" + m_message.MessageId + ">"; }
            set { m_message.MessageId = string.IsNullOrEmpty(value) ? null : value.Trim().Trim('<', '>'); }
        }

        /// <summary>The Date header in local time; DateTime.MinValue when the message has none.</summary>
        public DateTime Date
        {
            get { return m_message.Headers.Contains(HeaderId.Date) ? m_message.Date.LocalDateTime : DateTime.MinValue; }
            set { m_message.Date = value.Kind == DateTimeKind.Utc ? new DateTimeOffset(value) : new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Local)); }
        }

        /// <summary>When the message was sent: the Date header.</summary>
        public DateTime DateSent
        {
            get { return Date; }
            set { Date = value; }
        }

        /// <summary>When the message reached its last server: the date of the newest Received header.</summary>
        public DateTime DateReceived
        {
            get
            {
                string received = m_message.Headers[HeaderId.Received];
                DateTimeOffset date;
                if (received != null && received.LastIndexOf(';') >= 0
                    && DateUtils.TryParse(received.Substring(received.LastIndexOf(';') + 1).Trim(), out date))
                    return date.LocalDateTime;
                return DateTime.MinValue;
            }
        }

        /// <summary>Importance as Outlook counts it: 0 low, 1 normal, 2 high (from Importance, else X-Priority).</summary>
        public int Importance
        {
            get
            {
                if (m_message.Headers.Contains(HeaderId.Importance))
                    return (int)m_message.Importance;
                switch (m_message.XPriority)
                {
                    case XMessagePriority.Highest:
                    case XMessagePriority.High:
                        return 2;
                    case XMessagePriority.Low:
                    case XMessagePriority.Lowest:
                        return 0;
                    default:
                        return 1;
                }
            }
        }

        public EmailAddress From
        {
            get { return m_from; }
            set
            {
                m_from = new EmailAddress(this);
                if (value != null)
                {
                    m_from.m_strName = value.DisplayName;
                    m_from.m_strEmail = value.Email;
                }
                SyncFrom();
            }
        }

        public EmailAddressCollection To { get { return new EmailAddressCollection(m_message.To); } }
        public EmailAddressCollection Cc { get { return new EmailAddressCollection(m_message.Cc); } }
        public EmailAddressCollection Bcc { get { return new EmailAddressCollection(m_message.Bcc); } }
        public EmailAddressCollection ReplyTo { get { return new EmailAddressCollection(m_message.ReplyTo); } }

        public string BodyPlainText
        {
            get { return m_bDirty ? (m_strText ?? string.Empty) : (m_message.TextBody ?? string.Empty); }
            set { Edit(); m_strText = value; }
        }

        public string BodyHtmlText
        {
            get { return m_bDirty ? (m_strHtml ?? string.Empty) : (m_message.HtmlBody ?? string.Empty); }
            set { Edit(); m_strHtml = value; }
        }

        /// <summary>Charset of the message body text.</summary>
        public string Charset
        {
            get
            {
                foreach (MimeEntity entity in m_message.BodyParts)
                {
                    TextPart text = entity as TextPart;
                    if (text != null && !text.IsAttachment && !string.IsNullOrEmpty(text.ContentType.Charset))
                        return text.ContentType.Charset;
                }
                return string.Empty;
            }
        }

        public AttachmentCollection Attachments
        {
            get { return new AttachmentCollection(this, m_parts); }
        }

        #region internals

        private void SetMessage(MimeMessage p_message)
        {
            m_message = p_message;
            m_bDirty = false;
            m_parts = new List<MimeEntity>();
            TextPart text = null;
            TextPart html = null;
            foreach (MimeEntity entity in m_message.BodyParts)
            {
                TextPart part = entity as TextPart;
                if (part != null && !part.IsAttachment && part.IsHtml && html == null)
                    html = part;
                else if (part != null && !part.IsAttachment && part.IsPlain && text == null)
                    text = part;
                else
                    m_parts.Add(entity);
            }
            m_from = new EmailAddress(this);
            foreach (MailboxAddress mb in m_message.From.Mailboxes)
            {
                m_from.m_strName = mb.Name;
                m_from.m_strEmail = mb.Address;
                break;
            }
        }

        /// <summary>First change to the body: from now on the message is rebuilt from its text, HTML and parts.</summary>
        internal void Edit()
        {
            if (m_bDirty)
                return;
            m_strText = m_message.TextBody;
            m_strHtml = m_message.HtmlBody;
            m_bDirty = true;
        }

        private void Prepare()
        {
            if (!m_bDirty)
                return;
            BodyBuilder builder = new BodyBuilder();
            builder.TextBody = m_strText;
            builder.HtmlBody = m_strHtml;
            foreach (MimeEntity part in m_parts)
                builder.Attachments.Add(part);
            m_message.Body = builder.ToMessageBody();
            m_bDirty = false;
            m_strText = m_message.TextBody;
            m_strHtml = m_message.HtmlBody;
        }

        private byte[] GetBytes()
        {
            Prepare();
            using (MemoryStream stream = new MemoryStream())
            {
                m_message.WriteTo(stream);
                return stream.ToArray();
            }
        }

        internal void SyncFrom()
        {
            m_message.From.Clear();
            if (string.IsNullOrEmpty(m_from.m_strEmail) && string.IsNullOrEmpty(m_from.m_strName))
                return;
            MailboxAddress mb;
            if (MailboxAddress.TryParse(m_from.m_strEmail ?? string.Empty, out mb))
            {
                mb.Name = m_from.m_strName;
                m_message.From.Add(mb);
            }
            else
            {
                // Not an address MimeKit can parse: the header keeps the text as it was given.
                m_message.Headers[HeaderId.From] = string.IsNullOrEmpty(m_from.m_strName) ? m_from.m_strEmail
                    : (string.IsNullOrEmpty(m_from.m_strEmail) ? m_from.m_strName : m_from.m_strName + " <" + m_from.m_strEmail + ">");
            }
        }

        #endregion
    }
}

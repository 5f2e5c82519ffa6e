// Stand-in for MailBee.Mime.Attachment and AttachmentCollection (MailBee.NET Objects), over MimeKit parts.
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace MailBee.Mime
{
    /// <summary>One attachment (or inline part, or attached message) of a message.</summary>
    public class Attachment
    {
        private readonly MimeEntity m_entity;

        internal Attachment(MimeEntity p_entity)
        {
            m_entity = p_entity;
        }

        public string Filename
        {
            get
            {
                MimePart part = m_entity as MimePart;
                if (part != null)
                    return part.FileName ?? string.Empty;
                if (m_entity.ContentDisposition != null && m_entity.ContentDisposition.FileName != null)
                    return m_entity.ContentDisposition.FileName;
                return m_entity.ContentType.Name ?? string.Empty;
            }
        }

        public string ContentID
        {
            get { return m_entity.ContentId ?? string.Empty; }
        }

        /// <summary>True for an attached e-mail (message/rfc822).</summary>
        public bool IsMessageInside
        {
            get { return m_entity is MessagePart; }
        }

        /// <summary>Size of the attachment's decoded data in bytes.</summary>
        public int Size
        {
            get
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    MimePart part = m_entity as MimePart;
                    if (part != null && part.Content != null)
                        part.Content.DecodeTo(stream);
                    else if (m_entity is MessagePart && ((MessagePart)m_entity).Message != null)
                        ((MessagePart)m_entity).Message.WriteTo(stream);
                    return (int)stream.Length;
                }
            }
        }

        /// <summary>The attachment's decoded data.</summary>
        public byte[] GetData()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                MimePart part = m_entity as MimePart;
                if (part != null && part.Content != null)
                    part.Content.DecodeTo(stream);
                else if (m_entity is MessagePart && ((MessagePart)m_entity).Message != null)
                    ((MessagePart)m_entity).Message.WriteTo(stream);
                return stream.ToArray();
            }
        }
    }

    /// <summary>The attachments of a message.</summary>
    public class AttachmentCollection
    {
        private readonly MailMessage m_owner;
        private readonly List<MimeEntity> m_parts;

        internal AttachmentCollection(MailMessage p_owner, List<MimeEntity> p_parts)
        {
            m_owner = p_owner;
            m_parts = p_parts;
        }

        public int Count
        {
            get { return m_parts.Count; }
        }

        public Attachment this[int index]
        {
            get { return new Attachment(m_parts[index]); }
        }

        /// <summary>Attaches the file at the given path.</summary>
        public bool Add(string filename)
        {
            byte[] data = File.ReadAllBytes(filename);
            int cut = System.Math.Max(filename.LastIndexOf('\\'), filename.LastIndexOf('/'));
            string name = cut < 0 ? filename : filename.Substring(cut + 1);
            MimePart part = new MimePart(MimeTypes.GetMimeType(name));
            part.Content = new MimeContent(new MemoryStream(data));
            part.ContentDisposition = new ContentDisposition(ContentDisposition.Attachment);
            part.ContentTransferEncoding = ContentEncoding.Base64;
            part.FileName = name;
            m_owner.Edit();
            m_parts.Add(part);
            return true;
        }
    }
}

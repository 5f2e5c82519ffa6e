// Item model: an attachment of an item, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class Attachment
    {
        /// <summary>A copy of the attachment sharing its data.</summary>
        public Attachment Copy()
        {
            return (Attachment)MemberwiseClone();
        }

        /// <summary>Lets go of the attachment's data.</summary>
        public void Dispose()
        {
            AsArray = null;
            EmbeddedMessage = null;
        }

        public byte[] AsArray { get; set; }
        public AttachmentID Attachment_ID { get; set; }
        public string Attachment_Path { get; set; }
        public bool AttachmentContactPhoto { get; set; }
        public int AttachmentLinkID { get; set; }
        public int AttachmentNo { get; set; }
        public string ContentID { get; set; }
        public DateTime CreationTime { get; set; }
        public string DisplayName { get; set; }
        public object EmbeddedMessage { get; set; }
        public string Extension { get; set; }
        public string FileName { get; set; }
        public string FileNameLong { get; set; }
        public int FileSize { get; set; }
        public bool Hidden { get; set; }
        public bool IsEmbeded { get; set; }
        public bool IsOLEObject { get; set; }
        public string PathName { get; set; }
        public int Position { get; set; }
        public int Type { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public DateTime LastModificationTime { get; set; }
        public string PathNameLong { get; set; }
        public string MIMEEncoding { get; set; }
        public byte[] AdditionalInfo { get; set; }
        public int MIMESeq { get; set; }
        public string ContentBase { get; set; }
        public string ContentLocation { get; set; }
        public DateTime ExceptionStartTime { get; set; }
        public DateTime ExceptionEndTime { get; set; }
        public long Flags { get; set; }
        public int EmbeddedMessageType { get; set; }
    }
}

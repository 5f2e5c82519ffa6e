using System;

namespace EdbEngine
{
    /// <summary>
    /// Represent data structure for attachment properties
    /// </summary>
    [Serializable]
    public class AttachmentOffset
    {
        internal string m_messageId;
        internal string m_attachmentId;
        internal string m_TableName;
        
        /// <summary>
        /// AttachmentOffset method constructor
        /// </summary>
        public AttachmentOffset()
        {
        }
        /// <summary>
        /// AttachmentOffset method constructor
        /// </summary>
        /// <param name="m_TableName"></param>
        /// <param name="m_attachmentId"></param>
        /// <param name="m_messageId"></param>
        /// <param name="m_attachmentName"></param>
        public AttachmentOffset(string m_TableName, string m_attachmentId, string m_messageId,string m_attachmentName)
        {
            this.m_attachmentId = m_attachmentId;
            this.m_TableName = m_TableName;
            this.m_messageId = m_messageId;
        }
    }
}

// Item model: the ID of an attachment of an item.
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class AttachmentID
    {
        /// <summary>The ID of the item holding the attachment.</summary>
        public GenericItemID m_objItemID;
        /// <summary>The kind of item holding the attachment.</summary>
        public IPMClassType m_objItemType;
        public string m_strAttachmentID;

        public AttachmentID()
        {
        }

        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID, string p_strAttachmentID)
        {
            m_objItemID = new MailID(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID);
            m_strAttachmentID = p_strAttachmentID;
        }

        public AttachmentID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strItemID, string p_strAttachmentID, IPMClassType p_objItemType)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID, p_strItemID, p_strAttachmentID)
        {
            m_objItemType = p_objItemType;
        }

        /// <summary>reader_mailbox_folder_item_attachment</summary>
        public string GetUniqueID()
        {
            return (m_objItemID == null ? new GenericItemID() : m_objItemID).GetUniqueID() + GenericItemID.SEPARATOR + m_strAttachmentID;
        }

        /// <summary>
        /// Rebuilds the attachment ID from its unique-ID string; the item part comes back as a
        /// mail ID (the string does not carry the item's kind).
        /// </summary>
        public static AttachmentID GetAttachmentIDObject(string p_strUniqueID)
        {
            string[] arrParts = GenericItemID.SplitUniqueID(p_strUniqueID, 5);
            return new AttachmentID(arrParts[0], arrParts[1], arrParts[2], arrParts[3], arrParts[4]);
        }
    }
}

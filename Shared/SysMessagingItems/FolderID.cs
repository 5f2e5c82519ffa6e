// Item model: the ID of a folder inside a mailbox.
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class FolderID
    {
        public MailboxID m_objMailboxId;
        public string m_strFolderID;
        /// <summary>A FolderType value (kept as int, as the readers set it).</summary>
        public int m_FolderType;

        public FolderID()
        {
        }

        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID)
        {
            m_objMailboxId = new MailboxID(p_strReaderID, p_strMailboxID);
            m_strFolderID = p_strFolderID;
        }

        public FolderID(string p_strReaderID, string p_strMailboxID, string p_strFolderID, FolderType p_objFolderType)
            : this(p_strReaderID, p_strMailboxID, p_strFolderID)
        {
            m_FolderType = (int)p_objFolderType;
        }

        /// <summary>reader_mailbox_folder</summary>
        public string GetUniqueFolderID()
        {
            return (m_objMailboxId == null ? new MailboxID() : m_objMailboxId).GetUniqueID() + GenericItemID.SEPARATOR + m_strFolderID;
        }

        /// <summary>Rebuilds the folder ID from its unique-ID string.</summary>
        public static FolderID GetFolderObject(string p_strUniqueFolderID)
        {
            string[] arrParts = GenericItemID.SplitUniqueID(p_strUniqueFolderID, 3);
            return new FolderID(arrParts[0], arrParts[1], arrParts[2]);
        }
    }
}

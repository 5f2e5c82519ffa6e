using System;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MsgEngine
{
    /// <summary>
    /// A folder id that carries the folder's directory, for asking a reader for the items of a folder
    /// it has not scanned: GetFolderItems then reads the mail files found in m_strFolderPath.
    /// </summary>
    [Serializable]
    public class MessageId : FolderID
    {
        public string m_strFolderPath;

        public MessageId()
        {
        }

        public MessageId(string p_strReaderID, string p_strMailboxID, string p_strFolderID, string p_strFolderPath)
            : base(p_strReaderID, p_strMailboxID, p_strFolderID)
        {
            m_strFolderPath = p_strFolderPath;
        }
    }

    /// <summary>
    /// The results of a search-engine query over mail items.
    /// </summary>
    public interface IResultCollection
    {
    }
}

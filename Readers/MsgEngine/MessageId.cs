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
    }

    /// <summary>
    /// The results of a search-engine query over mail items.
    /// </summary>
    public interface IResultCollection
    {
    }
}

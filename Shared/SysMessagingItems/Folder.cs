// Item model: a folder of a mailbox.
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Holds public fields only, set by a constructor or directly. No constructor sets m_folderPath
    /// or m_FolderType, so they stay null and FolderType.Invalid until a caller assigns them.
    /// </summary>
    [Serializable]
    public class Folder
    {
        public FolderID m_objFolderID;
        public string m_strMailboxName;
        public string m_parentFolderID;
        public string m_strFolderName;
        public string m_folderPath;
        /// <summary>
        /// Separate from the int m_FolderType inside m_objFolderID; nothing keeps the two equal.
        /// </summary>
        public FolderType m_FolderType;
        public bool m_bIsSystemFolder;

        public Folder()
        {
        }

        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_strParentFolderID, string p_strFolderName)
        {
            m_objFolderID = p_objFolderID;
            m_strMailboxName = p_strMailboxName;
            m_parentFolderID = p_strParentFolderID;
            m_strFolderName = p_strFolderName;
        }

        /// <summary>
        /// Delegates to the four-argument constructor first, so a folder built with that
        /// constructor alone has m_bIsSystemFolder false.
        /// </summary>
        public Folder(FolderID p_objFolderID, string p_strMailboxName, string p_strParentFolderID, string p_strFolderName, bool p_bIsSystemFolder)
            : this(p_objFolderID, p_strMailboxName, p_strParentFolderID, p_strFolderName)
        {
            m_bIsSystemFolder = p_bIsSystemFolder;
        }
    }
}

/*
 * Holds a folder ID and file path; the path starts empty and the folder ID is left unset.
 */
namespace MailExaminerManager
{
    internal class FolderClickEnqueueThread
    {
        internal TORTEZA.SysMessagingItems.FolderID m_FolderID;
        internal string m_FilePath;

        public FolderClickEnqueueThread()
        {
            m_FilePath = string.Empty;
        }
    }
}

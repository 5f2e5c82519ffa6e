namespace MailExaminerManager
{
    /// <summary>
    /// Contains the details which is used by Foder clcik Dequeue Rhead.
    /// </summary>
    internal class FolderClickDequeueThread
    {
        /// <summary>
        /// Here the folder is identified by a plain string, unlike the FolderID type used on the
        /// enqueue side.
        /// </summary>
        internal string m_FolderID;
        internal string m_FilePath;
    }
}

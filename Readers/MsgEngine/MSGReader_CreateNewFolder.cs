/*
 * Holds per-folder data for MSG reading: stored item counters, name, path, folder type, ID and a
 * list of mails. Only Name and FolderID can be set through properties. The other values are
 * read-only from outside the class.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
namespace TORTEZA.MsgEngine
{
    internal class MSGLogPath
    {
        public MSGLogPath()
        {
        }
    }

    /// <summary>
    /// Because of this attribute, serializers that honour it include every field, so any object
    /// placed in m_allMails must itself be serializable.
    /// </summary>
    [Serializable]
    public class CustomFolder
    {
        int m_TotalItems;
        int m_UnreadItems;
        int m_LastEmailIndex;
        Int64 m_FolderID;
        string m_Name;
        string m_AbsolutePath;
        string m_defaultFolderType;
        ArrayList m_allMails;

        public int TotalRecoverableEmails
        {
            // The count comes from the mail list, and a list that was never created reads as 0
            // rather than failing.
            get { return null == m_allMails ? 0 : m_allMails.Count; }
        }

        public int TotalItems
        {
            // Returns the stored counter, which is separate from the mail list count given by
            // TotalRecoverableEmails.
            get { return m_TotalItems; }
        }

        public int UnreadItems
        {
            get { return m_UnreadItems; }
        }
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
        public string AbsolutePath
        {
            get { return m_AbsolutePath; }
        }

        public string DefaultFolderType
        {
            get { return m_defaultFolderType; }
        }
        public Int64 FolderID
        {
            get { return m_FolderID; }
            set { m_FolderID = value; }
        }
    }
}

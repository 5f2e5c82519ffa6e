using System;
using System.Collections;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.MboxHelper
{
    /// <summary>
    /// Where one message lies in a mailbox file (start/end offsets and size) and the mail ID and EML
    /// path it was given; the readers keep these per mail and save them with the reader's state.
    /// </summary>
    [Serializable]
    public class MboxMailInfo
    {
        public MailID m_objMail_ID;
        public long m_lStartMailOffset;
        public long m_lEndMailOffset;
        public long m_lSize;
        public string m_strEmlPath;

        /// <summary>
        /// The types a reader's saved state holds when it keeps its mails as these (Eudora, The Bat!,
        /// IncrediMail, mbox): the Hashtable of them by mail id, the reader's Guid, its Mailbox and Folder,
        /// and the types of their fields. Reading that state lets only these through.
        /// </summary>
        public static readonly Type[] StateTypes =
        {
            typeof(Hashtable), typeof(IComparer), typeof(IHashCodeProvider), typeof(Guid), typeof(MboxMailInfo), typeof(MailID),
            typeof(Mailbox), typeof(MailboxID), typeof(Folder), typeof(FolderID), typeof(FolderType)
        };

        public MboxMailInfo()
        {
            m_lStartMailOffset = -1;
            m_lEndMailOffset = -1;
            m_lSize = 0;
        }

        public void SetProperties(MailID p_objMailID, long p_lStartMailOffset, long p_lEndMailOffset, long p_lSize, string p_strEmlPath)
        {
            m_objMail_ID = p_objMailID;
            m_lStartMailOffset = p_lStartMailOffset;
            m_lEndMailOffset = p_lEndMailOffset;
            m_lSize = p_lSize;
            m_strEmlPath = p_strEmlPath;
        }
    }
}

// Item model: the ID of a mailbox (one source file of one reader).
using System;

namespace TORTEZA.SysMessagingItems
{
    [Serializable]
    public class MailboxID
    {
        public string m_strReaderID;
        public string m_strMailboxID;

        public MailboxID()
        {
        }

        public MailboxID(string p_strReaderID, string p_strMailboxID)
        {
            m_strReaderID = p_strReaderID;
            m_strMailboxID = p_strMailboxID;
        }

        /// <summary>reader_mailbox</summary>
        public string GetUniqueID()
        {
            return m_strReaderID + GenericItemID.SEPARATOR + m_strMailboxID;
        }
    }
}

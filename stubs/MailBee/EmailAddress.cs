// Stand-in for MailBee.Mime.EmailAddress and EmailAddressCollection (MailBee.NET Objects), over MimeKit address lists.
using System.Collections.Generic;
using MimeKit;

namespace MailBee.Mime
{
    /// <summary>One address: display name and e-mail. The message's From address writes its changes back to the message.</summary>
    public class EmailAddress
    {
        private readonly MailMessage m_owner;
        internal string m_strName;
        internal string m_strEmail;

        internal EmailAddress(MailMessage p_owner)
        {
            m_owner = p_owner;
        }

        internal EmailAddress(MailboxAddress p_mailbox)
        {
            m_strName = p_mailbox.Name;
            m_strEmail = p_mailbox.Address;
        }

        public string DisplayName
        {
            get { return m_strName ?? string.Empty; }
            set { m_strName = value; if (m_owner != null) m_owner.SyncFrom(); }
        }

        public string Email
        {
            get { return m_strEmail ?? string.Empty; }
            set { m_strEmail = value; if (m_owner != null) m_owner.SyncFrom(); }
        }
    }

    /// <summary>The addresses of one header (To, Cc, Bcc, Reply-To) of a message.</summary>
    public class EmailAddressCollection
    {
        private readonly InternetAddressList m_list;

        internal EmailAddressCollection(InternetAddressList p_list)
        {
            m_list = p_list;
        }

        public int Count
        {
            get { return new List<MailboxAddress>(m_list.Mailboxes).Count; }
        }

        public EmailAddress this[int index]
        {
            get { return new EmailAddress(new List<MailboxAddress>(m_list.Mailboxes)[index]); }
        }

        /// <summary>Adds the address (or the comma-separated addresses) written in the string.</summary>
        public void Add(string email)
        {
            InternetAddressList parsed;
            if (InternetAddressList.TryParse(email ?? string.Empty, out parsed) && parsed.Count > 0)
                m_list.AddRange(parsed);
            else if (!string.IsNullOrEmpty(email))
                m_list.Add(new MailboxAddress(email, string.Empty));
        }
    }
}

// Stand-in for the Chilkat mail ActiveX e-mail object (CHILKATMAILLib2.ChilkatEmail2); the MIME work is done by the Chilkat.Email stand-in over MimeKit.
using System;
using MimeKit;

namespace CHILKATMAILLib2
{
    /// <summary>One e-mail as the ActiveX shows it: lower-case property names, 1/0 for yes/no, data as variants.</summary>
    public class ChilkatEmail2
    {
        private Chilkat.Email m_objEmail = new Chilkat.Email();

        internal ChilkatEmail2(Chilkat.Email p_objEmail)
        {
            m_objEmail = p_objEmail;
        }

        public ChilkatEmail2()
        {
        }

        public int LoadEml(string Filename) { return m_objEmail.LoadEml(Filename) ? 1 : 0; }
        public int SaveEml(string Filename) { return m_objEmail.SaveEml(Filename) ? 1 : 0; }

        public string subject { get { return m_objEmail.Subject; } set { m_objEmail.Subject = value; } }
        public string Header { get { return m_objEmail.Header; } }
        public string charset { get { return m_objEmail.Charset; } set { m_objEmail.Charset = value; } }
        public string Body { get { return m_objEmail.Body; } set { m_objEmail.Body = value; } }
        public string ReplyTo { get { return m_objEmail.ReplyTo; } set { m_objEmail.ReplyTo = value; } }
        public DateTime LocalDate { get { return m_objEmail.LocalDate; } set { m_objEmail.LocalDate = value; } }

        public string FromAddress { get { return m_objEmail.FromAddress; } set { m_objEmail.FromAddress = value; } }
        public string fromName { get { return m_objEmail.FromName; } set { m_objEmail.FromName = value; } }

        /// <summary>Name and address of the sender; text that holds no address sets the name only.</summary>
        public string From
        {
            get { return m_objEmail.From; }
            set
            {
                MailboxAddress objAddress;
                if (MailboxAddress.TryParse(value ?? string.Empty, out objAddress) && objAddress.Address.Contains("@"))
                    m_objEmail.From = value;
                else
                    m_objEmail.FromName = value;
            }
        }

        public int NumHeaderFields { get { return m_objEmail.NumHeaderFields; } }
        public string GetHeaderFieldName(int index) { return m_objEmail.GetHeaderFieldName(index); }
        public string GetHeaderField(string fieldName) { return m_objEmail.GetHeaderField(fieldName); }
        public void AddHeaderField(string fieldName, string fieldValue) { m_objEmail.AddHeaderField(fieldName, fieldValue); }

        public int NumTo { get { return m_objEmail.NumTo; } }
        public int NumCC { get { return m_objEmail.NumCC; } }
        public int NumBcc { get { return m_objEmail.NumBcc; } }
        public string GetTo(int index) { return m_objEmail.GetTo(index); }
        public string GetCC(int index) { return m_objEmail.GetCC(index); }
        public string GetBcc(int index) { return m_objEmail.GetBcc(index); }

        /// <summary>Adds the recipients of a list separated by commas or semicolons.</summary>
        public int AddMultipleTo(string commaSeparatedAddresses) { return AddMultiple(commaSeparatedAddresses, m_objEmail.AddTo); }
        public int AddMultipleCC(string commaSeparatedAddresses) { return AddMultiple(commaSeparatedAddresses, m_objEmail.AddCC); }
        public int AddMultipleBcc(string commaSeparatedAddresses) { return AddMultiple(commaSeparatedAddresses, m_objEmail.AddBcc); }

        public int HasHtmlBody() { return m_objEmail.HasHtmlBody() ? 1 : 0; }
        public int HasPlainTextBody() { return m_objEmail.HasPlainTextBody() ? 1 : 0; }
        public string GetHtmlBody() { return m_objEmail.GetHtmlBody(); }
        public string GetPlainTextBody() { return m_objEmail.GetPlainTextBody(); }

        public int NumAttachments { get { return m_objEmail.NumAttachments; } }
        public string GetAttachmentFilename(int index) { return m_objEmail.GetAttachmentFilename(index); }
        public object GetAttachmentData(int index) { return m_objEmail.GetAttachmentData(index); }
        public string GetAttachmentContentID(int index) { return m_objEmail.GetAttachmentContentID(index); }

        /// <summary>Decoded size of the attachment in bytes.</summary>
        public int GetAttachmentSize(int index)
        {
            byte[] arrData = m_objEmail.GetAttachmentData(index);
            return arrData == null ? -1 : arrData.Length;
        }

        public string AddFileAttachment(string fileName) { return m_objEmail.AddFileAttachment(fileName); }

        public int NumRelatedItems { get { return m_objEmail.NumRelatedItems; } }
        public string GetRelatedFilename(int index) { return m_objEmail.GetRelatedFilename(index); }
        public object GetRelatedData(int index) { return m_objEmail.GetRelatedData(index); }
        public string GetRelatedContentID(int index) { return m_objEmail.GetRelatedContentID(index); }

        public int NumAttachedMessages { get { return m_objEmail.NumAttachedMessages; } }

        public ChilkatEmail2 GetAttachedMessage(int index)
        {
            Chilkat.Email objAttached = m_objEmail.GetAttachedMessage(index);
            return objAttached == null ? null : new ChilkatEmail2(objAttached);
        }

        /// <summary>
        /// This returns how many entries were added, so a list of three non-blank entries gives 3.
        /// The ActiveX instead returns 1 for success and 0 for failure.
        /// </summary>
        private static int AddMultiple(string p_strList, Func<string, string, bool> p_fnAdd)
        {
            int iAdded = 0;
            foreach (string strEntry in (p_strList ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (strEntry.Trim().Length > 0 && p_fnAdd(null, strEntry.Trim()))
                    iAdded++;
            }
            return iAdded;
        }
    }

    /// <summary>The creatable class of the ActiveX.</summary>
    public class ChilkatEmail2Class : ChilkatEmail2
    {
    }
}

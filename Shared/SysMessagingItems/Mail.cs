// Item model: one Mail, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Mail carries its ID in the public field m_objMailID, which can also be read through
    /// m_objMail_ID. Everything else is auto-properties with no checks. Dispose empties the bodies
    /// and the attachment list, but the metadata stays.
    /// </summary>
    [Serializable]
    public class Mail : GenericMessageItem
    {
        public Mail()
        {
            // Kind 1, the value MAIL shares with EMAIL, NOTE, IPM_NOTE and ATTACHEMENT_ID. NOTE in
            // capitals is a mail, while Note is a sticky note.
            m_objIPMClassType = IPMClassType.MAIL;
        }

        /// <summary>The mail's ID; m_objMail_ID is the same field under the other name callers use.</summary>
        public MailID m_objMail_ID
        {
            // Reads and writes the field itself, so both names always see the same MailID and the
            // property adds no serialized state.
            get { return m_objMailID; }
            set { m_objMailID = value; }
        }

        /// <summary>Makes this mail a copy of p_objMail (own attachment list).</summary>
        public void Clone(Mail p_objMail)
        {
            // Returns nothing and only calls CopyFrom on this instance, so the copy lands in the
            // receiver rather than in a new object.
            CopyFrom(p_objMail);
        }

        /// <summary>Lets go of the bodies and attachments once the mail is handed on.</summary>
        public void Dispose()
        {
            // A null list is skipped, but the bodies are still cleared below.
            if (Attachments != null)
            {
                foreach (object objAttachment in Attachments)
                {
                    // Only entries that are Attachment get disposed. Anything else in the list is
                    // simply dropped by Clear.
                    if (objAttachment is Attachment)
                        ((Attachment)objAttachment).Dispose();
                }
                // Clearing happens after the loop, because changing a list while foreach walks it
                // makes the standard collections throw.
                Attachments.Clear();
            }
            // Subject, the IDs, AttachmentCount and the other metadata keep their values. Only the
            // four body forms are released.
            Body = null;
            HTMLBody = null;
            RTFBody = null;
            ByteArrHtmlBody = null;
        }

        public int _Reserved4 { get; set; }
        public int _Reserved5 { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        /// <summary>
        /// A stored count that is not read from Attachments. It can therefore differ from the list,
        /// for instance after Dispose empties the list.
        /// </summary>
        public int AttachmentCount { get; set; }
        public bool AutoForwarded { get; set; }
        public string BCC { get; set; }
        public string BillingInformation { get; set; }
        public string Body { get; set; }
        public int BodyFormat { get; set; }
        public string BodyPrefix { get; set; }
        /// <summary>
        /// Byte form of the HTML body, kept beside HTMLBody. Dispose nulls both.
        /// </summary>
        public byte[] ByteArrHtmlBody { get; set; }
        public string Categories { get; set; }
        public string CC { get; set; }
        public string Companies { get; set; }
        public string Contacts { get; set; }
        public string ConversationIndex { get; set; }
        public string ConversationTopic { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public string EntryID { get; set; }
        public DateTime ExpiryTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public int Flags { get; set; }
        public int FlagStatus { get; set; }
        public string FolderPath { get; set; }
        public bool HidePaperClip { get; set; }
        public string HTMLBody { get; set; }
        public int Importance { get; set; }
        public string InetAcctID { get; set; }
        public string InetAcctName { get; set; }
        public int InternetCodepage { get; set; }
        public string InternetMessageID { get; set; }
        public bool IsMarkAsPrivilage { get; set; }
        public DateTime LastModificationTime { get; set; }
        public string ListUnsubscribe { get; set; }
        /// <summary>
        /// A public field, serialized with the object. m_objMail_ID reads and writes this same
        /// storage.
        /// </summary>
        public MailID m_objMailID;
        public string m_strEMLFilePath;
        /// <summary>
        /// Separate from the FolderPath property. Nothing here copies one to the other.
        /// </summary>
        public string m_strFolderPath;
        public string MD5 { get; set; }
        public string MessageClass { get; set; }
        public string Mileage { get; set; }
        public bool Modified { get; set; }
        public string NextSendAcct { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public int OutlookInternalVersion { get; set; }
        public string OutlookVersion { get; set; }
        public string Parent { get; set; }
        public string PrimarySentAcct { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedByName { get; set; }
        /// <summary>
        /// Named ReceivedDateTime here, while JournalItem, NoteItem and TaskItem call it
        /// ReceivedTime.
        /// </summary>
        public DateTime ReceivedDateTime { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderSoundFile { get; set; }
        public DateTime ReminderTime { get; set; }
        public string RemoteEID { get; set; }
        public string ReplyRecipientNames { get; set; }
        public string ReplyTo { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderEntryID { get; set; }
        public string SenderName { get; set; }
        public int Sensitivity { get; set; }
        public bool Sent { get; set; }
        public DateTime SentOn { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public int Size { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// A string in Mail, whereas JournalItem, NoteItem and TaskItem each declare Submitted as a
        /// bool.
        /// </summary>
        public string Submitted { get; set; }
        public string To { get; set; }
        public string TransportMessageHeader { get; set; }
        public bool UnRead { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public string XMailer { get; set; }
    }
}

// Item model: one NoteItem, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// A sticky-note item: GenericMessageItem plus Color, Height, Left, Top and Width, and the
    /// message fields the mappers fill. All of these are auto-properties, so unset values are null,
    /// 0, false or DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class NoteItem : GenericMessageItem
    {
        public NoteItem()
        {
            // Kind 6, shared by STICKY_NOTE, StickyNote, Note and IPM_STICKYNOTE. NOTE in capitals
            // is the mail kind 1, so the spelling matters.
            m_objIPMClassType = IPMClassType.STICKY_NOTE;
        }

        public string BCC { get; set; }
        public string Body { get; set; }
        public int BodyFormat { get; set; }
        public string Categories { get; set; }
        public string CC { get; set; }
        /// <summary>
        /// Color is a bare int. No enum or range check is applied here.
        /// </summary>
        public int Color { get; set; }
        public DateTime CreationTime { get; set; }
        public string FolderPath { get; set; }
        /// <summary>
        /// Height, Left, Top and Width are independent ints defaulting to 0. Nothing checks them
        /// against each other.
        /// </summary>
        public int Height { get; set; }
        public string HTMLBody { get; set; }
        public int Importance { get; set; }
        public int InternetCodepage { get; set; }
        public int Left { get; set; }
        public string MessageClass { get; set; }
        /// <summary>
        /// Null until a NoteID is assigned.
        /// </summary>
        public NoteID Note_ID { get; set; }
        public int Priority { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public int Sensitivity { get; set; }
        public DateTime SentOn { get; set; }
        public int Size { get; set; }
        public string Subject { get; set; }
        public int TaskMode { get; set; }
        public string To { get; set; }
        public int Top { get; set; }
        public bool UnRead { get; set; }
        public int Width { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public string SenderEmailType { get; set; }
        public string SenderEntryID { get; set; }
        public string SenderName { get; set; }
        /// <summary>
        /// Sent and Submitted are bools here, unlike Mail, whose Submitted is a string.
        /// </summary>
        public bool Sent { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public bool Submitted { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        /// <summary>
        /// A stored flag. It is not worked out from any attachment list.
        /// </summary>
        public bool HasAttachment { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public string BillingInformation { get; set; }
        public string Companies { get; set; }
        public string Contacts { get; set; }
        public string ConversationIndex { get; set; }
        public string ConversationTopic { get; set; }
        /// <summary>
        /// System.DateTime is the same type as the DateTime used above; the spelling makes no
        /// difference.
        /// </summary>
        public System.DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public int Flags { get; set; }
        public bool HidePaperClip { get; set; }
        public System.DateTime LastModificationTime { get; set; }
        public string Mileage { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public int OutlookInternalVersion { get; set; }
        public string OutlookVersion { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderSet { get; set; }
        public System.DateTime ReminderTime { get; set; }
        /// <summary>
        /// _Reserved4 and _Reserved5 are ints that stay 0 unless a mapper sets them.
        /// </summary>
        public int _Reserved4 { get; set; }
        public int _Reserved5 { get; set; }
        public bool AutoForwarded { get; set; }
        public System.DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public string EntryID { get; set; }
        public System.DateTime ExpiryTime { get; set; }
        public int FlagStatus { get; set; }
        public bool Modified { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public string ReminderSoundFile { get; set; }
        public string ReplyRecipientNames { get; set; }
    }
}

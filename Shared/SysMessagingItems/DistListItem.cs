// Item model: one DistListItem, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Serializable together with its base, so whatever Members holds must be serializable when the
    /// list is serialized.
    /// </summary>
    [Serializable]
    public class DistListItem : GenericMessageItem
    {
        /// <summary>
        /// Marks the item as a distribution list through the base's kind field, which a reader may
        /// overwrite. All properties start at their defaults, and Members starts as null.
        /// </summary>
        public DistListItem()
        {
            m_objIPMClassType = IPMClassType.DISTLIST;
        }

        public string BillingInformation { get; set; }
        public string Body { get; set; }
        public int BodyFormat { get; set; }
        public string Companies { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Held by reference, so a copy made through the base's CopyFrom shares this ID object with
        /// its source.
        /// </summary>
        public DistributionListID DistList_ID { get; set; }
        public string DLName { get; set; }
        public string FileAs { get; set; }
        public string FolderPath { get; set; }
        public string HTMLBody { get; set; }
        public string IMAddress { get; set; }
        public int Importance { get; set; }
        public int InternetCodepage { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Stored as given, not computed from Members. Nothing keeps it equal to Members.Count, and
        /// it can be non-zero while Members is still null.
        /// </summary>
        public int MemberCount { get; set; }
        /// <summary>
        /// Null until set, and the element type is not enforced, so code reading the members must
        /// check each entry's type; DistListEntry is the model's member class.
        /// </summary>
        public ArrayList Members { get; set; }
        public string MessageClass { get; set; }
        public string Mileage { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderName { get; set; }
        public DateTime SentOn { get; set; }
        public int Size { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
        public bool UnRead { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public bool ReminderSet { get; set; }
        public string ReminderSoundFile { get; set; }
        public DateTime ReminderTime { get; set; }
        public string ReplyRecipientNames { get; set; }
        public string SenderEntryID { get; set; }
        /// <summary>
        /// Sensitivity and Private are stored separately; setting one leaves the other unchanged.
        /// </summary>
        public int Sensitivity { get; set; }
        public bool Sent { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public bool Submitted { get; set; }
        public string To { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public bool ReplyRequested { get; set; }
        public bool ResponseRequested { get; set; }
        /// <summary>
        /// Typed int here, as are TaskMode and FileUnderId, while ContactItem uses long for the
        /// same names; values mapped from a contact must be narrowed.
        /// </summary>
        public int ReminderMinutesBeforeStart { get; set; }
        public int TaskMode { get; set; }
        public string AddressCountryCode { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public string BCC { get; set; }
        public string Categories { get; set; }
        public string CC { get; set; }
        /// <summary>
        /// Stored as given; nothing in this class computes it or checks it against the other
        /// members.
        /// </summary>
        public int CheckSum { get; set; }
        public string Contacts { get; set; }
        public string ConversationIndex { get; set; }
        public string ConversationTopic { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public int Flags { get; set; }
        public bool HidePaperClip { get; set; }
        public DateTime LastModificationTime { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public int OutlookInternalVersion { get; set; }
        public string OutlookVersion { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public string ReceivedByName { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        /// <summary>
        /// _Reserved4 and _Reserved5 are carried through copies and serialization; nothing here
        /// reads or sets them.
        /// </summary>
        public int _Reserved4 { get; set; }
        public int _Reserved5 { get; set; }
        public bool AutoForwarded { get; set; }
        public bool Private { get; set; }
        public int ABPArrayType { get; set; }
        public bool Journal { get; set; }
        public int FileUnderId { get; set; }
        public string ReferredBy { get; set; }
        public string BusinessCity { get; set; }
        public string BusinessCountry { get; set; }
        public string BusinessState { get; set; }
        /// <summary>
        /// Company, Companies, Department and DepartmentName are four separate strings; nothing in
        /// this class keeps any pair of them in step.
        /// </summary>
        public string Company { get; set; }
        public string DepartmentName { get; set; }
        public string DisplayNamePrefix { get; set; }
        public string Keyword2 { get; set; }
        public string Language { get; set; }
        /// <summary>
        /// Priority and Importance are separate ints, set independently.
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Kept apart from Subject; this class never prepends it to Subject or strips it from
        /// Subject.
        /// </summary>
        public string SubjectPrefix { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public string EntryID { get; set; }
        public DateTime ExpiryTime { get; set; }
        public int FlagStatus { get; set; }
        public bool Modified { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
    }
}

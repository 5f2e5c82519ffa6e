/*
 * Builds one recovered distribution-list item from a row of extracted properties and an attachment
 * table. The constructor runs three steps in a fixed order: initialize writes defaults into the
 * fields, readDistListProperties overwrites those it finds columns for, and the inherited
 * readAttachments runs last. readDistListProperties picks a field by exact column name, and for
 * the "DistList Members" column it hands the hex text to readMembers. readMembers turns the hex
 * into bytes with ParseHexString, checks a header of a member count and start offsets, and splits
 * each record's text into DistListEntry objects. The public properties only read and write these
 * fields after construction.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.IO;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// A recovered distribution list item. Its fields start at the defaults in initialize, are then
    /// overwritten by non-empty columns of an extracted property row, and its members are decoded
    /// from a hex block.
    /// </summary>
    [Serializable]
    public class DistListItem : GenericMessageItem {
        #region properties
        /// <summary>
        /// The order matters: initialize sets the defaults before readDistListProperties overwrites
        /// them, and attachments are read last from the table given here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DistListItem(long p_msgID, DataRow p_objDataRow, DataTable p_Attachments)

        {
            // The defaults must come first. Every field that readDistListProperties has no column
            // for, or that fails to parse, keeps exactly the value written here.
            initialize();
            // m_IsDeleted is set to true and then to false before any property is read, so the
            // item always ends up not deleted.
            m_IsDeleted = true;
            // The ID and the attachment table are stored before any parsing, so they are set even
            // when the row turns out to be null.
            m_msgID = p_msgID;
            m_msgAttachments = p_Attachments;
            m_IsDeleted = false;
            // The boolean result is ignored. A null row returns at once and leaves every field at
            // its initialize default, while the ID and table are already stored.
            readDistListProperties(p_objDataRow);
            // This receives the same table that was just stored in m_msgAttachments, and it runs
            // after every row column has been applied.
            readAttachments(p_Attachments);
        }
        /// <summary>
        /// _Reserved4 and _Reserved5 are zeroed by initialize and no column fills them, so they
        /// stay 0 unless a caller sets them.
        /// </summary>
        public int _Reserved4
        { [MethodImpl(MethodImplOptions.NoInlining)] 
        get { return m__Reserved4; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m__Reserved4 = value; }
        }
        public int _Reserved5
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m__Reserved5; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m__Reserved5 = value; }
        }
        /// <summary>
        /// Only a column named exactly "PrAlternate Recipient Allowed" fills this, and only the
        /// text "1" makes it true.
        /// </summary>
        public bool AlternateRecipientAllowed
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_AlternateRecipientAllowed; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_AlternateRecipientAllowed = value; }
        }
        /// <summary>
        /// AutoForwarded has no column in readDistListProperties, so it stays false unless a caller
        /// sets it.
        /// </summary>
        public bool AutoForwarded
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_AutoForwarded; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_AutoForwarded = value; }
        }
        /// <summary>
        /// BCC, CC and To keep the column text unchanged, from "BCC Addresses", "CC Addresses" and
        /// "Sent To Address". The text is not split into separate recipients here.
        /// </summary>
        public string BCC
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BCC; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BCC = value; }
        }
        public string BillingInformation
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BillingInformation; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BillingInformation = value; }
        }
        /// <summary>
        /// Body comes from the plain-text column. HTMLBody and RTFBody are filled from their own
        /// columns, and none of the three is derived from another here.
        /// </summary>
        public string Body
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Body; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Body = value; }
        }
        /// <summary>
        /// BodyFormat is parsed as an integer with no range check, so any value that int.Parse
        /// accepts is kept.
        /// </summary>
        public int BodyFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BodyFormat; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BodyFormat = value; }
        }
        /// <summary>
        /// Categories comes from the "Keywords" column. "Contact Keywords" is a different column
        /// and fills Keyword2.
        /// </summary>
        public string Categories
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Categories; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Categories = value; }
        }
        public string CC
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_CC; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_CC = value; }
        }
        /// <summary>
        /// CheckSum is taken from "Distlist CheckSum" as a plain integer. Nothing here compares it
        /// with the decoded members.
        /// </summary>
        public int CheckSum
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_CheckSum; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_CheckSum = value; }
        }
        /// <summary>
        /// Companies comes from "Task Companies", while Company comes from "Company Name".
        /// </summary>
        public string Companies
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Companies; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Companies = value; }
        }
        /// <summary>
        /// Contacts has no line in initialize. It starts as null by field default and changes only
        /// when a "Contacts" column has text.
        /// </summary>
        public string Contacts
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Contacts; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Contacts = value; }
        }
        public string ConversationIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ConversationIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ConversationIndex = value; }
        }
        public string ConversationTopic
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ConversationTopic; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ConversationTopic = value; }
        }
        /// <summary>
        /// CreationTime starts at DateTime.MinValue and is replaced only by a "Creation Date" value
        /// that DateTime.Parse accepts.
        /// </summary>
        public DateTime CreationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_CreationTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_CreationTime = value; }
        }
        /// <summary>
        /// DeferredDeliveryTime and ExpiryTime are never filled from the row, so they read 1/1/4500
        /// unless a caller sets them.
        /// </summary>
        public DateTime DeferredDeliveryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DeferredDeliveryTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DeferredDeliveryTime = value; }
        }
        public bool DeleteAfterSubmit
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DeleteAfterSubmit; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DeleteAfterSubmit = value; }
        }
        /// <summary>
        /// DLName comes from "DistList DLName". It is separate from Subject and FileAs, which come
        /// from their own columns.
        /// </summary>
        public string DLName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DLName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DLName = value; }
        }
        public bool DownloadPictures
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DownloadPictures; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DownloadPictures = value; }
        }
        /// <summary>
        /// EntryID has no column here and stays null. The binary entry IDs that are read go to
        /// SenderEntryID and SentOnBehalfOfEntryID.
        /// </summary>
        public string EntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_EntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_EntryID = value; }
        }
        public DateTime ExpiryTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ExpiryTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ExpiryTime = value; }
        }
        /// <summary>
        /// After the "Flags" column is read, this holds at most bits 1 and 8, so its value is 0, 1,
        /// 8 or 9. Without that column it keeps the default of 1.
        /// </summary>
        public int Flags
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Flags; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Flags = value; }
        }
        /// <summary>
        /// FlagDueBy is filled from the "Appointment Reminder Time" column, not from a flag column,
        /// and otherwise stays at 1/1/4500.
        /// </summary>
        public DateTime FlagDueBy
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FlagDueBy; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FlagDueBy = value; }
        }
        public int FlagIcon
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FlagIcon; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FlagIcon = value; }
        }
        /// <summary>
        /// FlagRequest takes the text of the "FollowUp" column unchanged.
        /// </summary>
        public string FlagRequest
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FlagRequest; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FlagRequest = value; }
        }
        /// <summary>
        /// FlagStatus has no column here and stays 0.
        /// </summary>
        public int FlagStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FlagStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FlagStatus = value; }
        }
        /// <summary>
        /// HidePaperClip is true only when "Hide Attachments" holds the text "1".
        /// </summary>
        public bool HidePaperClip
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_HidePaperClip; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_HidePaperClip = value; }
        }
        public string HTMLBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_HTMLBody; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_HTMLBody = value; }
        }
        /// <summary>
        /// When set from the row, Importance stays within 0 to 2 because readDistListProperties
        /// rejects other numbers. The setter itself accepts any int.
        /// </summary>
        public int Importance
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Importance; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Importance = value; }
        }
        /// <summary>
        /// InternetCodepage is stored as it is read. The HTML decoding in readDistListProperties is
        /// given the whole row, not this field.
        /// </summary>
        public int InternetCodepage
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_InternetCodepage; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_InternetCodepage = value; }
        }
        public DateTime LastModificationTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_LastModificationTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_LastModificationTime = value; }
        }
        /// <summary>
        /// Only readMembers writes MemberCount and Members together. Setting either one through its
        /// property leaves the other unchanged.
        /// </summary>
        public int MemberCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_MemberCount; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_MemberCount = value; }
        }
        /// <summary>
        /// Members holds DistListEntry objects in the order of the kept offsets in the member
        /// block. initialize creates a new empty list, so it is not null after construction unless
        /// a caller assigns null.
        /// </summary>
        public ArrayList Members
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Members; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Members = value; }
        }
        /// <summary>
        /// Returns m_IPMClass. The m_MessageClass field is not used by this property.
        /// </summary>
        public string MessageClass
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_IPMClass; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_IPMClass = value; }
        }
        /// <summary>
        /// Mileage is copied as text from the "Mileage" column.
        /// </summary>
        public string Mileage
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Mileage; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Mileage = value; }
        }
        public bool Modified
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Modified; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Modified = value; }
        }
        public bool NoAging
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_NoAging; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_NoAging = value; }
        }
        /// <summary>
        /// OneOffMembers starts as an empty list, and nothing in this class adds to it.
        /// </summary>
        public ArrayList OneOffMembers
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OneOffMembers; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_OneOffMembers = value; }
        }
        public bool OriginatorDeliveryReportRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OriginatorDeliveryReportRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_OriginatorDeliveryReportRequested = value; }
        }
        /// <summary>
        /// OutlookInternalVersion is read from a column named "Outllok Internal Version". A column
        /// with any other spelling never reaches it.
        /// </summary>
        public int OutlookInternalVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OutlookInternalVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_OutlookInternalVersion = value; }
        }
        public string OutlookVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_OutlookVersion; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_OutlookVersion = value; }
        }
        /// <summary>
        /// Read starts true and is replaced by bit 1 of the "Flags" column when that column is
        /// present. UnRead is a separate field that the row never changes.
        /// </summary>
        public bool Read
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Read; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Read = value; }
        }
        public bool ReadReceiptRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReadReceiptRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReadReceiptRequested = value; }
        }
        public string ReceivedByEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReceivedByEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReceivedByEntryID = value; }
        }
        /// <summary>
        /// ReceivedByName comes from "Outlook Recipient Structure Name". ReceivedByEntryID and both
        /// ReceivedOnBehalfOf properties have no column and keep their defaults.
        /// </summary>
        public string ReceivedByName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReceivedByName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReceivedByName = value; }
        }
        public string ReceivedOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReceivedOnBehalfOfEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReceivedOnBehalfOfEntryID = value; }
        }
        public string ReceivedOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReceivedOnBehalfOfName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReceivedOnBehalfOfName = value; }
        }
        /// <summary>
        /// ReceivedTime is parsed from the column named only "Date", using the current culture.
        /// </summary>
        public DateTime ReceivedTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReceivedTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReceivedTime = value; }
        }
        public bool RecipientReassignmentProhibited
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_RecipientReassignmentProhibited; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_RecipientReassignmentProhibited = value; }
        }
        public bool ReminderOverrideDefault
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderOverrideDefault; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderOverrideDefault = value; }
        }
        public bool ReminderPlaySound
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderPlaySound; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderPlaySound = value; }
        }
        /// <summary>
        /// ReminderSet comes from "Reminder Alarm". ReminderOverrideDefault, ReminderPlaySound and
        /// ReminderSoundFile have no column and keep their defaults.
        /// </summary>
        public bool ReminderSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderSet; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderSet = value; }
        }
        public string ReminderSoundFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderSoundFile; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderSoundFile = value; }
        }
        /// <summary>
        /// ReminderTime defaults to 1/1/4500 and is parsed from "Reminder Time" with the current
        /// culture.
        /// </summary>
        public DateTime ReminderTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderTime; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderTime = value; }
        }
        public string ReplyRecipientNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReplyRecipientNames; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReplyRecipientNames = value; }
        }
        /// <summary>
        /// RTFBody holds the text that the base-class decoder produced from the "RTF Compressed
        /// Body" bytes. A column that is not a byte array leaves it null.
        /// </summary>
        public string RTFBody
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_RTFBody; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_RTFBody = value; }
        }
        /// <summary>
        /// The Sender properties are filled from the "Second Sender ..." columns, while the
        /// SentOnBehalfOf properties take the plain "Sender ..." columns.
        /// </summary>
        public string SenderEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SenderEmailAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SenderEmailAddress = value; }
        }
        public string SenderEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SenderEmailType; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SenderEmailType = value; }
        }
        /// <summary>
        /// SenderEntryID is uppercase hex without separators. A zero-length byte array gives an
        /// empty string, and a column of another type leaves it null.
        /// </summary>
        public string SenderEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SenderEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SenderEntryID = value; }
        }
        public string SenderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SenderName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SenderName = value; }
        }
        /// <summary>
        /// Sensitivity holds 0 to 3 when set from the row. Other numbers leave the default of 0.
        /// </summary>
        public int Sensitivity
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Sensitivity; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Sensitivity = value; }
        }
        /// <summary>
        /// Sent starts false. Once "Flags" is read, it becomes true when bit 8 is clear and false
        /// when bit 8 is set.
        /// </summary>
        public bool Sent
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Sent; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Sent = value; }
        }
        /// <summary>
        /// SentOn defaults to 1/1/4500, unlike the creation and received times. It is parsed from
        /// the "Submit date" column, with a lowercase d.
        /// </summary>
        public DateTime SentOn
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SentOn; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SentOn = value; }
        }
        public string SentOnBehalfOfEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SentOnBehalfOfEmailAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SentOnBehalfOfEmailAddress = value; }
        }
        public string SentOnBehalfOfEmailType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SentOnBehalfOfEmailType; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SentOnBehalfOfEmailType = value; }
        }
        /// <summary>
        /// SentOnBehalfOfEntryID uses the same hex conversion as SenderEntryID, but takes the
        /// "Sender Structure" column.
        /// </summary>
        public string SentOnBehalfOfEntryID
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SentOnBehalfOfEntryID; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SentOnBehalfOfEntryID = value; }
        }
        public string SentOnBehalfOfName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SentOnBehalfOfName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SentOnBehalfOfName = value; }
        }
        /// <summary>
        /// Size is the integer from "Message Size". It is not computed from the body or the
        /// members.
        /// </summary>
        public int Size
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Size; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Size = value; }
        }
        /// <summary>
        /// Subject is the "Email Subject" column. SubjectPrefix comes from "Email Subject Prefix"
        /// and is not prepended here.
        /// </summary>
        public string Subject
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Subject; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Subject = value; }
        }
        public bool Submitted
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Submitted; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Submitted = value; }
        }
        public string To
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_To; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_To = value; }
        }
        public bool UnRead
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_UnRead; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_UnRead = value; }
        }
        /// <summary>
        /// VotingOptions and VotingResponse have no column here and stay null.
        /// </summary>
        public string VotingOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_VotingOptions; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_VotingOptions = value; }
        }
        public string VotingResponse
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_VotingResponse; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_VotingResponse = value; }
        }
        /// <summary>
        /// This is parsed only from a column that holds a string. A column of a numeric type fails
        /// the cast and leaves 0.
        /// </summary>
        public int ReminderMinutesBeforeStart
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReminderMinutesBeforeStart; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReminderMinutesBeforeStart = value; }
        }
        /// <summary>
        /// Private is true only for the text "1" in "Private flag". It is set independently of
        /// Sensitivity.
        /// </summary>
        public bool Private
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Private; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Private = value; }
        }
        public int TaskMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_TaskMode; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_TaskMode = value; }
        }
        /// <summary>
        /// FileAs takes the "Full Name" column.
        /// </summary>
        public string FileAs
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FileAs; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FileAs = value; }
        }
        /// <summary>
        /// ABPArrayType, TaskMode, FileUnderId and Priority are all parsed through a direct string
        /// cast, so numeric columns leave them at 0.
        /// </summary>
        public int ABPArrayType
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ABPArrayType; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ABPArrayType = value; }
        }
        /// <summary>
        /// Journal comes from "Contact Is Journal" and is true only for "1".
        /// </summary>
        public bool Journal
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Journal; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Journal = value; }
        }
        public int FileUnderId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_FileUnderId; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_FileUnderId = value; }
        }
        public string IMAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_IMAddress; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_IMAddress = value; }
        }
        /// <summary>
        /// ReferredBy is cast straight to string, so a non-string column leaves it null.
        /// </summary>
        public string ReferredBy
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReferredBy; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReferredBy = value; }
        }
        /// <summary>
        /// Department comes from "Contact Department", while DepartmentName takes the plain
        /// "Department" column.
        /// </summary>
        public string Department
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Department; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Department = value; }
        }
        public string AddressCountryCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_AddressCountryCode; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_AddressCountryCode = value; }
        }
        public string BusinessCity
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BusinessCity; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BusinessCity = value; }
        }
        public string BusinessCountry
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BusinessCountry; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BusinessCountry = value; }
        }
        public string BusinessState
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_BusinessState; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_BusinessState = value; }
        }
        public string Company
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Company; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Company = value; }
        }
        public string DepartmentName
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DepartmentName; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DepartmentName = value; }
        }
        public string DisplayNamePrefix
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_DisplayNamePrefix; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_DisplayNamePrefix = value; }
        }
        /// <summary>
        /// Keyword2 is filled from "Contact Keywords".
        /// </summary>
        public string Keyword2
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Keyword2; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Keyword2 = value; }
        }
        public string Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Language; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Language = value; }
        }
        public string Location
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Location; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Location = value; }
        }
        public int Priority
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Priority; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Priority = value; }
        }
        public bool ReplyRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ReplyRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ReplyRequested = value; }
        }
        public bool ResponseRequested
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_ResponseRequested; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_ResponseRequested = value; }
        }
        public string SubjectPrefix
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_SubjectPrefix; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_SubjectPrefix = value; }
        }
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return m_Title; }
            [MethodImpl(MethodImplOptions.NoInlining)] set { m_Title = value; }
        }
        #endregion
        #region privateproperties
        /// <summary>
        /// Sets every field to its default before the row is read. Strings default to null, and the
        /// member lists start empty rather than null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialize()
        {
            m__Reserved4 = 0;
            m__Reserved5 = 0;
            m_AlternateRecipientAllowed = false;
            m_AutoForwarded = false;
            m_BCC = null;
            m_BillingInformation = null;
            m_Body = null;
            // Numeric fields start at 0, except Flags and Importance, which start at 1.
            m_BodyFormat = 0;
            m_Categories = null;
            m_CC = null;
            m_CheckSum = 0;
            m_Companies = null;
            m_ConversationIndex = null;
            m_ConversationTopic = null;
            m_CreationTime = DateTime.MinValue;
            // Unset future dates default to 1/1/4500 and past dates to DateTime.MinValue. This
            // date is built from fixed numbers, independent of the current culture.
            m_DeferredDeliveryTime = new DateTime(4500, 1, 1);
            m_DeleteAfterSubmit = false;
            m_DLName = null;
            m_DownloadPictures = false;
            m_EntryID = null;
            m_ExpiryTime = new DateTime(4500, 1, 1);
            // Flags defaults to 1 and Read to true, matching an item with the read bit set, until
            // a "Flags" column overrides them.
            m_Flags = 1;
            m_FlagDueBy = new DateTime(4500, 1, 1);
            m_FlagIcon = 0;
            m_FlagRequest = null;
            m_FlagStatus = 0;
            m_HidePaperClip = false;
            m_HTMLBody = null;
            // 1 lies in the 0 to 2 range that readDistListProperties accepts, so an out-of-range
            // column value leaves this level.
            m_Importance = 1;
            m_InternetCodepage = 0;
            // The class defaults to "IPM.DistList". A non-empty "IPM Class" column replaces it,
            // and MessageClass returns this field, not m_MessageClass.
            m_IPMClass = "IPM.DistList";
            m_LastModificationTime = DateTime.MinValue;
            m_MemberCount = 0;
            // Each item gets its own new lists here, so two items never share a member list.
            m_Members = new ArrayList();
            m_MessageClass = null;
            m_Mileage = null;
            m_Modified = false;
            m_NoAging = false;
            m_OneOffMembers = new ArrayList();
            m_OriginatorDeliveryReportRequested = false;
            m_OutlookInternalVersion = 0;
            m_OutlookVersion = null;
            m_Read = true;
            m_ReadReceiptRequested = false;
            m_ReceivedByEntryID = null;
            m_ReceivedByName = null;
            m_ReceivedOnBehalfOfEntryID = null;
            m_ReceivedOnBehalfOfName = null;
            m_ReceivedTime = DateTime.MinValue;
            m_RecipientReassignmentProhibited = false;
            m_ReminderOverrideDefault = false;
            m_ReminderPlaySound = false;
            m_ReminderSet = false;
            m_ReminderSoundFile = null;
            m_ReminderTime = new DateTime(4500, 1, 1);
            m_ReplyRecipientNames = null;
            m_RTFBody = null;
            m_SenderEmailAddress = null;
            m_SenderEmailType = null;
            m_SenderEntryID = null;
            m_SenderName = null;
            m_Sensitivity = 0;
            m_Sent = false;
            m_SentOn = new DateTime(4500, 1, 1);
            m_SentOnBehalfOfEmailAddress = null;
            m_SentOnBehalfOfEmailType = null;
            m_SentOnBehalfOfEntryID = null;
            m_SentOnBehalfOfName = null;
            m_Size = 0;
            m_Subject = null;
            m_Submitted = false;
            m_To = null;
            // UnRead starts false while Read starts true. The "Flags" column updates only Read, so
            // the two can stop being opposites after parsing.
            m_UnRead = false;
            m_VotingOptions = null;
            m_VotingResponse = null;
            m_ReminderMinutesBeforeStart = 0;
            m_Private = false;
            m_TaskMode = 0;
            m_FileAs = null;
            m_ABPArrayType = 0;
            m_Journal = false;
            m_FileUnderId = 0;
            m_IMAddress = null;
            m_ReferredBy = null;
            m_Department = null;
            m_AddressCountryCode = null;
            m_BusinessCity = null;
            m_BusinessCountry = null;
            m_BusinessState = null;
            m_Company = null;
            m_DepartmentName = null;
            m_DisplayNamePrefix = null;
            m_Keyword2 = null;
            m_Language = null;
            m_Location = null;
            m_Priority = 0;
            m_ReplyRequested = false;
            m_ResponseRequested = false;
            m_SubjectPrefix = null;
            m_Title = null;
        }

        /// <summary>
        /// Copies each non-empty column of the row into the matching field. Columns with unknown
        /// names are ignored, and fields without a column keep the defaults set by initialize. It
        /// returns false only for a null row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readDistListProperties(DataRow p_objDataRow)
        {
            string _sTemp = string.Empty;
            string _sTemp1 = string.Empty;
            if (p_objDataRow == null)
                return false;
            // Columns are visited in the table's column order. No case reads a field that another
            // case sets, so the order of the columns does not change the result.
            foreach (DataColumn _Col in p_objDataRow.Table.Columns)
            {
                // A value that fails to parse or cast only skips its own column. The try sits
                // inside the loop so the remaining columns are still read.
                try
                {
                    // DBNull and empty values are skipped here, so a missing value never
                    // overwrites a default.
                    if (p_objDataRow[_Col] == DBNull.Value || string.IsNullOrEmpty(p_objDataRow[_Col].ToString()))
                        continue;
                    // The match is exact and case-sensitive, so "Submit Date" would not hit
                    // "Submit date". A byte-array value has the text "System.Byte[]", so binary
                    // columns pass the emptiness test above even when the array has no bytes.
                    switch (_Col.ColumnName)
                    {
                        case "PrAlternate Recipient Allowed":
                            // Boolean columns count as true only when their text is exactly "1".
                            // "0", "-1" and "True" all give false.
                            m_AlternateRecipientAllowed = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "BCC Addresses":
                            m_BCC = p_objDataRow[_Col].ToString();
                            break;
                        case "Billing Information":
                            m_BillingInformation = p_objDataRow[_Col].ToString();
                            break;
                        case "Plain Text Email Body":
                            m_Body = p_objDataRow[_Col].ToString();
                            break;
                        case "Body Format":
                            // int.Parse uses the current culture and throws on text like "1.0" or
                            // on a number beyond Int32. Either way the catch below skips only this
                            // column.
                            m_BodyFormat = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Keywords":
                            m_Categories = p_objDataRow[_Col].ToString();
                            break;
                        case "CC Addresses":
                            m_CC = p_objDataRow[_Col].ToString();
                            break;
                        case "Distlist CheckSum":
                            m_CheckSum = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Task Companies":
                            m_Companies = p_objDataRow[_Col].ToString();
                            break;
                        case "Contacts":
                            m_Contacts = p_objDataRow[_Col].ToString();
                            break;
                        case "Conversation Index":
                            m_ConversationIndex = p_objDataRow[_Col].ToString();
                            break;
                        case "Conversation Topic":
                            m_ConversationTopic = p_objDataRow[_Col].ToString();
                            break;
                        // The DBNull and empty check repeats the one at the top of the loop.
                        // DateTime.Parse uses the current culture, and a value it cannot parse
                        // leaves the default.
                        case "Creation Date":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_CreationTime = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "DistList DLName":
                            m_DLName = p_objDataRow[_Col].ToString();
                            break;
                        case "Appointment Reminder Time":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_FlagDueBy = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "PR_FLAG_ICON":
                            m_FlagIcon = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "FollowUp":
                            m_FlagRequest = p_objDataRow[_Col].ToString();
                            break;
                        // Only bits 1 and 8 of the raw flags are kept. For example, 9 gives Flags
                        // 9, Read true and Sent false, while 2 gives Flags 0, Read false and Sent
                        // true.
                        case "Flags":
                            int iFlags = int.Parse(p_objDataRow[_Col].ToString());
                            int tempFlags = 0;
                            tempFlags = ((iFlags & 1) == 1) ? (tempFlags | 1) : tempFlags;
                            this.m_Read = ((iFlags & 1) == 1) ? true : false;
                            tempFlags = ((iFlags & 8) == 8) ? (tempFlags | 8) : tempFlags;
                            this.m_Sent = ((iFlags & 8) == 8) ? false : true;
                            m_Flags = tempFlags;
                            break;
                        case "Hide Attachments":
                            this.m_HidePaperClip = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "HTML Email Body":
                            // The column is cast to a byte array, so a column holding a string
                            // throws and is skipped. The bytes are decoded with the code page from
                            // the "Internet Code Page" column, or as ISO-8859-1 when none is usable.
                            m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[_Col]);
                            break;
                        case "Importance Level":
                            // The parse runs before the range test, so non-numeric text throws and
                            // is skipped. An out-of-range number is parsed and then ignored.
                            int iImportance = int.Parse(p_objDataRow[_Col].ToString());
                            // Only 0, 1 or 2 are accepted. Any other value leaves the default of
                            // 1.
                            if (!(iImportance != 2 && iImportance != 1 && iImportance != 0))
                                m_Importance = iImportance;
                            break;
                        case "Internet Code Page":
                            m_InternetCodepage = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Modification Date":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_LastModificationTime = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "IPM Class":
                            // Any non-empty text replaces the "IPM.DistList" default, with no
                            // check that it names a distribution list.
                            m_IPMClass = p_objDataRow[_Col].ToString();
                            break;
                        case "DistList Members":
                            // The direct string cast means a non-string column throws and is
                            // skipped. readMembers replaces any members read earlier.
                            readMembers((string)p_objDataRow[_Col]);
                            break;
                        case "Mileage":
                            m_Mileage = p_objDataRow[_Col].ToString();
                            break;
                        case "No Aging":
                            m_NoAging = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Global Delivery Report":
                            m_OriginatorDeliveryReportRequested = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        // The case label must match the column name exactly as written, including
                        // its spelling.
                        case "Outllok Internal Version":
                            m_OutlookInternalVersion = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Outlook Version":
                            m_OutlookVersion = p_objDataRow[_Col].ToString();
                            break;
                        case "Read Receipt":
                            m_ReadReceiptRequested = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Outlook Recipient Structure Name":
                            m_ReceivedByName = p_objDataRow[_Col].ToString();
                            break;
                        case "Date":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_ReceivedTime = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Reassignment Prohibited":
                            m_RecipientReassignmentProhibited = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Alarm":
                            m_ReminderSet = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Time":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_ReminderTime = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "RTF Compressed Body":
                            string _Body = string.Empty;
                            // The compressed RTF bytes are decoded by the shared base-class
                            // routine, and its output becomes the RTF body.
                            GenericMessageItem.LzfuDecoderVersion2((byte[])p_objDataRow[_Col], out _Body);
                            m_RTFBody = _Body;
                            break;
                        case "Second Sender Address":
                            m_SenderEmailAddress = p_objDataRow[_Col].ToString();
                            break;
                        case "Second Sender Access Method":
                            m_SenderEmailType = p_objDataRow[_Col].ToString();
                            break;
                        case "Second Sender Structure":
                            // Binary entry IDs are stored as uppercase hex with no separators. For
                            // example, bytes 0A 1B become "0A1B".
                            m_SenderEntryID = (byte[])p_objDataRow[_Col] != null ? BitConverter.ToString((byte[])p_objDataRow[_Col]).Replace("-", "") : "";
                            break;
                        case "Second Sender Structure Name":
                            m_SenderName = p_objDataRow[_Col].ToString();
                            break;
                        case "Sensitivity":
                            int isensitivity = int.Parse(p_objDataRow[_Col].ToString());
                            // Only 0 to 3 are accepted. Any other value leaves the default of 0.
                            if (!(isensitivity != 3 && isensitivity != 0 && isensitivity != 1 && isensitivity != 2))
                                m_Sensitivity = isensitivity;
                            break;
                        case "Submit date":
                            if (!(p_objDataRow[_Col] == DBNull.Value || p_objDataRow[_Col].ToString() == ""))
                                m_SentOn = DateTime.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Sender Address":
                            m_SentOnBehalfOfEmailAddress = p_objDataRow[_Col].ToString();
                            break;
                        case "Sender Access Method":
                            m_SentOnBehalfOfEmailType = p_objDataRow[_Col].ToString();
                            break;
                        case "Sender Structure":
                            // A column that is not a byte array makes the cast throw, so
                            // SentOnBehalfOfEntryID keeps its null default.
                            m_SentOnBehalfOfEntryID = ((byte[])p_objDataRow[_Col] != null) ? BitConverter.ToString((byte[])p_objDataRow[_Col]).Replace("-", "") : "";
                            break;
                        case "Sender Structure Name":
                            m_SentOnBehalfOfName = p_objDataRow[_Col].ToString();
                            break;
                        case "Message Size":
                            // A size above Int32.MaxValue makes int.Parse throw and leaves Size at
                            // 0.
                            m_Size = int.Parse(p_objDataRow[_Col].ToString());
                            break;
                        case "Email Subject":
                            m_Subject = p_objDataRow[_Col].ToString();
                            break;
                        case "Sent To Address":
                            m_To = p_objDataRow[_Col].ToString();
                            break;
                        case "Reminder Minutes Before Appointment Start":
                            // Several integer columns use a direct string cast instead of
                            // ToString(), so a column holding a numeric type throws and is
                            // skipped.
                            m_ReminderMinutesBeforeStart = int.Parse((string)p_objDataRow[_Col]);
                            break;
                        case "Private flag":
                            m_Private = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Task Mode":
                            m_TaskMode = int.Parse((string)p_objDataRow[_Col]);
                            break;
                        case "Full Name":
                            m_FileAs = p_objDataRow[_Col].ToString();
                            break;
                        case "ABP ArrayType":
                            m_ABPArrayType = int.Parse((string)p_objDataRow[_Col]);
                            break;
                        case "Contact Is Journal":
                            m_Journal = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Contact File UnderId":
                            m_FileUnderId = int.Parse((string)p_objDataRow[_Col]);
                            break;
                        case "IM Address":
                            m_IMAddress = p_objDataRow[_Col].ToString();
                            break;
                        case "Contact Referred By":
                            m_ReferredBy = (string)p_objDataRow[_Col];
                            break;
                        case "Contact Department":
                            m_Department = p_objDataRow[_Col].ToString();
                            break;
                        case "Address Country Code":
                            m_AddressCountryCode = p_objDataRow[_Col].ToString();
                            break;
                        case "Business City":
                            m_BusinessCity = p_objDataRow[_Col].ToString();
                            break;
                        case "Business Country":
                            m_BusinessCountry = p_objDataRow[_Col].ToString();
                            break;
                        case "Business State":
                            m_BusinessState = p_objDataRow[_Col].ToString();
                            break;
                        case "Company Name":
                            m_Company = p_objDataRow[_Col].ToString();
                            break;
                        case "Department":
                            m_DepartmentName = p_objDataRow[_Col].ToString();
                            break;
                        case "Title":
                            // The "Title" column goes to DisplayNamePrefix, and "Job Title" goes
                            // to Title.
                            m_DisplayNamePrefix = p_objDataRow[_Col].ToString();
                            break;
                        case "Contact Keywords":
                            m_Keyword2 = p_objDataRow[_Col].ToString();
                            break;
                        case "Language":
                            m_Language = p_objDataRow[_Col].ToString();
                            break;
                        case "Location":
                            m_Location = p_objDataRow[_Col].ToString();
                            break;
                        case "Priority":
                            m_Priority = int.Parse((string)p_objDataRow[_Col]);
                            break;
                        case "Reply Requested":
                            m_ReplyRequested = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Response Requested":
                            m_ResponseRequested = p_objDataRow[_Col].ToString() == "1" ? true : false;
                            break;
                        case "Email Subject Prefix":
                            m_SubjectPrefix = p_objDataRow[_Col].ToString();
                            break;
                        case "Job Title":
                            m_Title = p_objDataRow[_Col].ToString(); break;
                    }
                }
                catch (Exception)
                {
                }
            }
            // true only means the row was not null. It says nothing about how many columns were
            // read successfully.
            return true;
        }
        /// <summary>
        /// Turns a hex string, optionally prefixed with "0x", into bytes. For example, "0A1B" gives
        /// { 0x0A, 0x1B }.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ParseHexString(string text, out byte[] byteArray)
        {
            // byteArray is cleared first, so a false return always leaves it null.
            byteArray = null;
            // The even-length test runs before the prefix is removed, so "0x" counts toward the
            // length. A non-hex pair makes byte.Parse throw, and the exception reaches the caller.
            if (text.Length % 2 != 0)
                return false;
            // The prefix test ignores case, so "0X0A1B" behaves like "0x0A1B". The prefix must be
            // at the very start.
            if (text.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
                text = text.Substring(2);
            // For example, "0x0A1B" has become "0A1B" here, which gives numBytes 2.
            int numBytes = text.Length / 2;
            byteArray = new byte[numBytes];
            for (int i = 0; i < numBytes; i++)
                byteArray[i] = byte.Parse(text.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            return true;
        }

        /// <summary>
        /// Decodes the member block in stages: hex to bytes, a header of count and offsets, one
        /// record per offset, and text split into name, type and address. A header that does not
        /// fit ends decoding silently with an empty list. Exceptions from ParseHexString or from
        /// the record reads are not caught here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void readMembers(string p_data)
        {
            // The member list and count are reset first, so an empty or unparsable block leaves an
            // empty list rather than stale entries.
            m_MemberCount = 0;
            m_Members = new ArrayList();
            // Returning here leaves MemberCount 0 and an empty list.
            if (string.IsNullOrEmpty(p_data))
                return;
            // This buffer is replaced by the out parameter of ParseHexString, so its size has no
            // effect.
            int pSize = p_data.Length / 2 + (p_data.Length / 2 == 0 ? 0 : 1);
            byte[] bytesMessages = new byte[pSize];
            // An odd number of hex characters, counting any "0x" prefix, stops decoding here with
            // no members.
            if (!ParseHexString(p_data, out bytesMessages))
                return;
            byte[] bytesOneMessage = null;
            MemoryStream memoryStreamIndex = null;
            BinaryReader binaryReaderIndex = null;
            MemoryStream memoryStreamOneMessage = null;
            BinaryReader binaryReaderOneMessage = null;
            ArrayList positionIndexesStart = null;
            string strProperties = string.Empty;
            int MembCount = 0, index = 0, posIndex = 0, oneMessageLength = 0, posIndexTemp = 0;
            string Name = string.Empty;
            StringBuilder Output = new StringBuilder();

            // ParseHexString can return true with an empty array, for example when given only
            // "0x". At least four bytes are needed to read the member count.
            if (bytesMessages == null || bytesMessages.Length < 4)
                return;
            memoryStreamIndex = new MemoryStream(bytesMessages);
            binaryReaderIndex = new BinaryReader(memoryStreamIndex);
            // BinaryReader reads the count as a little-endian Int32. For example, bytes 02 00 00
            // 00 give 2.
            MembCount = binaryReaderIndex.ReadInt32();
            // The header is a four-byte count followed by one four-byte start offset per member,
            // and some member data must follow. With a count of 3 the block must be longer than 16
            // bytes (3 * 4 + 4); otherwise parsing stops with no members.
            if (MembCount * 4 + 4 >= bytesMessages.Length)
                return;// no distlist present
            positionIndexesStart = new ArrayList();
            for (int i = 0; i < MembCount; i++)
            {
                // Offsets come from the same reader, directly after the count, so offset i sits at
                // byte 4 + 4 * i.
                posIndex = binaryReaderIndex.ReadInt32();
                // An offset is kept only if it points inside the block and is larger than the last
                // kept one. Offsets that are zero, negative, out of range or not ascending are
                // dropped, which makes the count check below fail.
                if (posIndex > 0 && posIndex < bytesMessages.Length)
                {
                    if (posIndex > posIndexTemp || i == 0)
                    {
                        positionIndexesStart.Add(posIndex);
                        posIndexTemp = posIndex;
                    }
                }
            }
            // A single dropped offset discards the whole list. With a count of 3 and offsets 20,
            // 10 and 70, only 20 and 70 are kept, and 2 does not equal 3, so decoding ends.
            if (MembCount != positionIndexesStart.Count)
                return;// corrupt distlist
            for (int i = 0; i < positionIndexesStart.Count; i++)
            {
                // Each member runs from its offset up to the next member's offset, and the last
                // one runs to the end of the block. For example, offsets 20 and 70 in a 120-byte
                // block give lengths 50 and 50.
                index = (int)positionIndexesStart[i];
                if (i == positionIndexesStart.Count - 1)
                    oneMessageLength = (int)(bytesMessages.Length - (int)positionIndexesStart[i]);
                else
                    oneMessageLength = ((int)positionIndexesStart[i + 1]) - ((int)positionIndexesStart[i]);
                // Kept offsets strictly increase and lie inside the block, so every length
                // computed above is positive. This check only matters if that ordering rule
                // changes.
                if (oneMessageLength > 0)
                {
                    bytesOneMessage = new byte[oneMessageLength];
                    // index + j stays below the block length, because each length was taken from
                    // the next offset or from the end of the block.
                    for (int j = 0; j < oneMessageLength; j++) // for copying a part of bytesMessages
                        bytesOneMessage[j] = bytesMessages[index + j];
                    memoryStreamOneMessage = new MemoryStream(bytesOneMessage);
                    binaryReaderOneMessage = new BinaryReader(memoryStreamOneMessage);
                    // Each member record is read at fixed offsets: an Int32 at 0, two UInt16 flag
                    // words at 20 and 22, and text from byte 24 on. A record shorter than 24 bytes
                    // makes these reads throw, and the exception is caught per column in
                    // readDistListProperties.
                    int v1 = binaryReaderOneMessage.ReadInt32();
                    memoryStreamOneMessage.Seek(20, SeekOrigin.Begin);
                    // ReadInt16 returns a signed value, and the mask maps it to 0 to 65535. For
                    // example, stored bytes 01 80 read as -32767 and become 0x8001 (32769), whose
                    // high bit selects UTF-16.
                    int v2 = binaryReaderOneMessage.ReadInt16() & 0xffff;
                    int v3 = binaryReaderOneMessage.ReadInt16() & 0xffff;
                    // A 45-byte record whose three header values are all zero is skipped and does
                    // not count as a member.
                    if (oneMessageLength == 45 && v1 == 0 && v2 == 0 && v3 == 0) { }
                    else
                    {
                        // When the high bit of the second flag word is set, the text is read as
                        // UTF-16. Otherwise it is read as ASCII only if bit 0 is set, and a record
                        // with neither bit set is skipped.
                        if ((v3 & 0x8000) == 0x8000)
                            strProperties = System.Text.Encoding.Unicode.GetString(bytesOneMessage, 24, bytesOneMessage.Length - 24);
                        else
                        {
                            // For example, a second flag word of 0x0002 has neither bit 15 nor bit
                            // 0 set, so continue moves to the next offset without changing
                            // MemberCount.
                            if ((v3 & 0x1) != 0x1)
                                continue;
                            else
                                strProperties = Encoding.ASCII.GetString(bytesOneMessage, 24, bytesOneMessage.Length - 24);
                        }
                        // The text holds NUL-separated fields in the order name, address type,
                        // address. With fewer than three fields the indexing throws, and the
                        // members already added stay in the list.
                        string[] splittedMemberValues = strProperties.Split('\0');
                        // For example, the text "Name\0SMTP\0addr\0" splits into "Name", "SMTP",
                        // "addr" and a trailing empty field. Fields after the third are ignored.
                        DistListEntry _Membs = new DistListEntry();
                        _Membs.Name = splittedMemberValues[0];
                        _Membs.Type = splittedMemberValues[1];
                        _Membs.EmailID = splittedMemberValues[2];
                        m_Members.Add(_Membs);
                        // MemberCount counts only the records decoded here, so it can be lower
                        // than the count in the header.
                        m_MemberCount++;
                    }
                }
            }
        }
        #endregion
        #region privatedata
        /// <summary>
        /// Each public property above reads and writes the field of the same name with an m_
        /// prefix, except MessageClass, which uses m_IPMClass.
        /// </summary>
        private int m__Reserved4;
        private int m__Reserved5;
        private bool m_AlternateRecipientAllowed;
        private bool m_AutoForwarded;
        private string m_BCC;
        private string m_BillingInformation;
        private string m_Body;
        private int m_BodyFormat;
        private string m_Categories;
        private string m_CC;
        private int m_CheckSum;
        private string m_Companies;
        private string m_Contacts;
        private string m_ConversationIndex;
        private string m_ConversationTopic;
        private DateTime m_CreationTime;
        private DateTime m_DeferredDeliveryTime;
        private bool m_DeleteAfterSubmit;
        private string m_DLName;
        private bool m_DownloadPictures;
        private string m_EntryID;
        private DateTime m_ExpiryTime;
        private int m_Flags;
        private DateTime m_FlagDueBy;
        private int m_FlagIcon;
        private string m_FlagRequest;
        private int m_FlagStatus;
        private bool m_HidePaperClip;
        private string m_HTMLBody;
        private int m_Importance;
        private int m_InternetCodepage;
        private DateTime m_LastModificationTime;
        private int m_MemberCount;
        private ArrayList m_Members;
        private string m_MessageClass;
        private string m_Mileage;
        private bool m_Modified;
        private bool m_NoAging;
        private ArrayList m_OneOffMembers;
        private bool m_OriginatorDeliveryReportRequested;
        private int m_OutlookInternalVersion;
        private string m_OutlookVersion;
        private bool m_Read;
        private bool m_ReadReceiptRequested;
        private string m_ReceivedByEntryID;
        private string m_ReceivedByName;
        private string m_ReceivedOnBehalfOfEntryID;
        private string m_ReceivedOnBehalfOfName;
        private DateTime m_ReceivedTime;
        private bool m_RecipientReassignmentProhibited;
        private bool m_ReminderOverrideDefault;
        private bool m_ReminderPlaySound;
        private bool m_ReminderSet;
        private string m_ReminderSoundFile;
        private DateTime m_ReminderTime;
        private string m_ReplyRecipientNames;
        private string m_RTFBody;
        private string m_SenderEmailAddress;
        private string m_SenderEmailType;
        private string m_SenderEntryID;
        private string m_SenderName;
        private int m_Sensitivity;
        private bool m_Sent;
        private DateTime m_SentOn;
        private string m_SentOnBehalfOfEmailAddress;
        private string m_SentOnBehalfOfEmailType;
        private string m_SentOnBehalfOfEntryID;
        private string m_SentOnBehalfOfName;
        private int m_Size;
        private string m_Subject;
        private bool m_Submitted;
        private string m_To;
        private bool m_UnRead;
        private string m_VotingOptions;
        private string m_VotingResponse;
        private int m_ReminderMinutesBeforeStart;
        private bool m_Private;
        private int m_TaskMode;
        private string m_FileAs;
        private int m_ABPArrayType;
        private bool m_Journal;
        private int m_FileUnderId;
        private string m_IMAddress;
        private string m_ReferredBy;
        private string m_Department;
        private string m_AddressCountryCode;
        private string m_BusinessCity;
        private string m_BusinessCountry;
        private string m_BusinessState;
        private string m_Company;
        private string m_DepartmentName;
        private string m_DisplayNamePrefix;
        private string m_Keyword2;
        private string m_Language;
        private string m_Location;
        private int m_Priority;
        private bool m_ReplyRequested;
        private bool m_ResponseRequested;
        private string m_SubjectPrefix;
        private string m_Title;
        #endregion
    }

}

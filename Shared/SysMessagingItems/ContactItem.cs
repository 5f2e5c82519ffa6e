// Item model: one ContactItem, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Serializable together with its base, so every property and base field goes into the
    /// serialized form. Any object placed in UserProperties, Recipients, Attachments or the custom
    /// property table must itself be serializable when the item is serialized, or serialization
    /// fails.
    /// </summary>
    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        /// <summary>
        /// Marks the item as a contact through the base's kind field. Every other property starts
        /// at its type's default: null strings and lists, zero numbers, false flags and
        /// DateTime.MinValue dates. The base's Attachments list and custom property table start
        /// empty but not null.
        /// </summary>
        public ContactItem()
        {
            m_objIPMClassType = IPMClassType.CONTACT;
        }

        /// <summary>Makes this contact a copy of p_objContact; false if there is none.</summary>
        public bool Clone(ContactItem p_objContact)
        {
            // A null source returns false and leaves every field of this contact as it was.
            if (p_objContact == null)
                return false;
            // CopyFrom walks the source's runtime type up to GenericMessageItem and copies each
            // field, including the hidden backing fields of these auto-properties, so a property
            // added here is copied with no extra code. Reference values such as Contact_ID and
            // UserProperties end up shared with the source; only Attachments and the custom
            // property table get lists of their own. The source's runtime type must be one this
            // object is an instance of, because a field declared on a further derived type cannot
            // be set on this object.
            CopyFrom(p_objContact);
            // Returns true only after the copy. Base state such as IPMClass, IsDeleted, Recipients
            // and the kind field comes over too, so a kind a reader set on the source replaces the
            // CONTACT value set by the constructor.
            return true;
        }

        /// <summary>
        /// An unset date stays DateTime.MinValue rather than null, so a consumer must compare with
        /// MinValue to tell that an anniversary is missing. The same holds for Birthday and every
        /// other DateTime property here.
        /// </summary>
        public DateTime Anniversary { get; set; }
        public string AssistantName { get; set; }
        public string AssistantTelephoneNumber { get; set; }
        public string BillingInformation { get; set; }
        public DateTime Birthday { get; set; }
        /// <summary>
        /// Body, HTMLBody and RTFBody are three separate strings; nothing in this class derives one
        /// from another or keeps them in step, and BodyFormat is stored as given.
        /// </summary>
        public string Body { get; set; }
        public int BodyFormat { get; set; }
        public string Business2TelephoneNumber { get; set; }
        public string BusinessAddress { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessAddressCountry { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressPostOfficeBox { get; set; }
        public string BusinessAddressState { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessFaxNumber { get; set; }
        public string BusinessHomePage { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string CallbackTelephoneNumber { get; set; }
        public string CarTelephoneNumber { get; set; }
        public string Categories { get; set; }
        public string Children { get; set; }
        public string Companies { get; set; }
        public string CompanyMainTelephoneNumber { get; set; }
        public string CompanyName { get; set; }
        public string ComputerNetworkName { get; set; }
        /// <summary>
        /// Held by reference, so a contact made by Clone shares this ID object with its source and
        /// changing it through one changes it for both.
        /// </summary>
        public ContactID Contact_ID { get; set; }
        public string ContactAccount { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Each of the three e-mail slots takes an address, an address type and a display name, all
        /// set independently. Their entry IDs sit further down in Email1EntryID, Email2EntryID and
        /// Email3EntryID, and no member keeps a slot's parts together.
        /// </summary>
        public string Email1Address { get; set; }
        public string Email1AddressType { get; set; }
        public string Email1DisplayName { get; set; }
        public string Email2Address { get; set; }
        public string Email2AddressType { get; set; }
        public string Email2DisplayName { get; set; }
        public string Email3Address { get; set; }
        public string Email3AddressType { get; set; }
        public string Email3DisplayName { get; set; }
        public string FileAs { get; set; }
        public string FirstName { get; set; }
        /// <summary>
        /// Spelled FoldePath here while DistListItem uses FolderPath, so code that maps folder
        /// paths across item kinds must use each class's own name.
        /// </summary>
        public string FoldePath { get; set; }
        /// <summary>
        /// FullName and the composed name forms further down, such as FullNameAndCompany and
        /// LastFirstNoSpace, are stored strings, not computed from FirstName, LastName or
        /// CompanyName. Changing a name part leaves them as they were.
        /// </summary>
        public string FullName { get; set; }
        public int Gender { get; set; }
        /// <summary>
        /// A flag only: no member of this class holds picture bytes, and nothing ties it to an
        /// attachment's AttachmentContactPhoto flag.
        /// </summary>
        public bool HasPicture { get; set; }
        public string Hobby { get; set; }
        public string Home2TelephoneNumber { get; set; }
        public string HomeAddress { get; set; }
        public string HomeAddressCity { get; set; }
        public string HomeAddressCountry { get; set; }
        public string HomeAddressPostalCode { get; set; }
        public string HomeAddressPostOfficeBox { get; set; }
        public string HomeAddressState { get; set; }
        public string HomeAddressStreet { get; set; }
        public string HomeFaxNumber { get; set; }
        public string HomeTelephoneNumber { get; set; }
        public string HTMLBody { get; set; }
        public string IMAddress { get; set; }
        public int Importance { get; set; }
        public string Initials { get; set; }
        public int InternetCodepage { get; set; }
        public string InternetFreeBusyAddress { get; set; }
        public string ISDNNumber { get; set; }
        public string JobTitle { get; set; }
        public string Language { get; set; }
        public string LastName { get; set; }
        public string Location { get; set; }
        public string MailingAddress { get; set; }
        public string ManagerName { get; set; }
        /// <summary>
        /// Kept apart from the base's IPMClass string; setting one does not change the other.
        /// </summary>
        public string MessageClass { get; set; }
        public string MiddleName { get; set; }
        public string Mileage { get; set; }
        public string MobileTelephoneNumber { get; set; }
        public string NickName { get; set; }
        public string OfficeLocation { get; set; }
        public string OrganizationalIDNumber { get; set; }
        public string OtherAddress { get; set; }
        public string OtherAddressCity { get; set; }
        public string OtherAddressCountry { get; set; }
        public string OtherAddressPostalCode { get; set; }
        public string OtherAddressPostOfficeBox { get; set; }
        public string OtherAddressState { get; set; }
        public string OtherAddressStreet { get; set; }
        public string OtherFaxNumber { get; set; }
        public string OtherTelephoneNumber { get; set; }
        public string PagerNumber { get; set; }
        public string PersonalHomePage { get; set; }
        public string PrimaryTelephoneNumber { get; set; }
        public string Profession { get; set; }
        public string RadioTelephoneNumber { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string ReferredBy { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderName { get; set; }
        public DateTime SentOn { get; set; }
        public int Size { get; set; }
        public string Spouse { get; set; }
        public string Subject { get; set; }
        public string Suffix { get; set; }
        public string TelexNumber { get; set; }
        public string Title { get; set; }
        public string TTYTDDTelephoneNumber { get; set; }
        /// <summary>
        /// Defaults to false, so a contact whose reader never sets it reads as already read.
        /// </summary>
        public bool UnRead { get; set; }
        public string WebPage { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public string Email2EntryID { get; set; }
        /// <summary>
        /// Typed long here, as are TaskMode, ContactCharSet and FileUnderId, while DistListItem
        /// types its counterparts as int. Code copying values between the two classes must convert
        /// them, and a long value outside the int range cannot be carried over unchanged.
        /// </summary>
        public long ReminderMinutesBeforeStart { get; set; }
        public long TaskMode { get; set; }
        public string Fax2EmailAddress { get; set; }
        public string Fax3EmailAddress { get; set; }
        public string Fax1EmailAddress { get; set; }
        public string Fax2AddrType { get; set; }
        public string Fax3AddrType { get; set; }
        public string Fax1AddrType { get; set; }
        public string Fax2OriginalDisplayName { get; set; }
        public string Fax3OriginalDisplayName { get; set; }
        public string Fax1OriginalDisplayName { get; set; }
        public string ReferredBy2 { get; set; }
        public string WorkAddressCountryCode { get; set; }
        public string HomeAddressCountryCode { get; set; }
        public string Email3EntryID { get; set; }
        public string OtherAddressCountryCode { get; set; }
        public string AddressCountryCode { get; set; }
        public string EntryID { get; set; }
        public long ContactCharSet { get; set; }
        public long ConfDefServerIndex { get; set; }
        public DateTime ExpiryTime { get; set; }
        public long FileUnderId { get; set; }
        /// <summary>
        /// An int here, while Attachment keeps its Flags as a long; nothing in this class reads the
        /// bits.
        /// </summary>
        public int Flags { get; set; }
        public DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public int FlagStatus { get; set; }
        public string FTPSite { get; set; }
        public string FullNameAndCompany { get; set; }
        public string GovernmentIDNumber { get; set; }
        public bool HidePaperClip { get; set; }
        public bool Journal { get; set; }
        public string LastFirstAndSuffix { get; set; }
        public string LastFirstNoSpace { get; set; }
        public string LastFirstNoSpaceAndSuffix { get; set; }
        public string LastFirstNoSpaceCompany { get; set; }
        public string LastFirstSpaceOnly { get; set; }
        public string LastFirstSpaceOnlyCompany { get; set; }
        public DateTime LastModificationTime { get; set; }
        public string LastNameAndFirstName { get; set; }
        public string MailingAddressCity { get; set; }
        public string MailingAddressCountry { get; set; }
        public string MailingAddressPostalCode { get; set; }
        public string MailingAddressPostOfficeBox { get; set; }
        public string MailingAddressState { get; set; }
        public string MailingAddressStreet { get; set; }
        public bool Modified { get; set; }
        public string NetMeetingAlias { get; set; }
        public string NetMeetingServer { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public int OutlookInternalVersion { get; set; }
        public string OutlookVersion { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public bool ReminderSet { get; set; }
        public string ReminderSoundFile { get; set; }
        public DateTime ReminderTime { get; set; }
        public string ReplyRecipientNames { get; set; }
        public int SelectedMailingAddress { get; set; }
        public string SenderEntryID { get; set; }
        public int Sensitivity { get; set; }
        public bool Sent { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        public bool Submitted { get; set; }
        /// <summary>
        /// To, CC and BCC are plain strings, independent of the base's Recipients list; changing
        /// one does not update the other.
        /// </summary>
        public string To { get; set; }
        public string User1 { get; set; }
        public string User2 { get; set; }
        public string User3 { get; set; }
        public string User4 { get; set; }
        public string UserCertificate { get; set; }
        /// <summary>
        /// Null until a reader sets it, and its element type is not enforced. Clone shares the list
        /// object with the source rather than copying it, so adding to one contact's list also adds
        /// to the other's.
        /// </summary>
        public ArrayList UserProperties { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public string YomiCompanyName { get; set; }
        public string YomiFirstName { get; set; }
        public string YomiLastName { get; set; }
        public bool ReplyRequested { get; set; }
        public bool ResponseRequested { get; set; }
        public string ConfServerNames { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public string BCC { get; set; }
        public string CC { get; set; }
        public string CompanyLastFirstNoSpace { get; set; }
        public string CompanyLastFirstSpaceOnly { get; set; }
        public string Contacts { get; set; }
        public string ConversationIndex { get; set; }
        public string ConversationTopic { get; set; }
        public DateTime CreationTime { get; set; }
        public string CustomerID { get; set; }
        /// <summary>
        /// _Reserved4 and _Reserved5 are copied and serialized like any other member; nothing in
        /// this class reads or sets them.
        /// </summary>
        public int _Reserved4 { get; set; }
        public int _Reserved5 { get; set; }
        public string ContactItemData { get; set; }
        public bool AutoForwarded { get; set; }
        public string CompanyAndFullName { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public string Email1EntryID { get; set; }
    }
}

/*
 * Turns one row of contact properties from a recovered mailbox store into a typed contact object.
 * The constructor first resets every field through initialize, then sets the base message ID and
 * attachment table, then passes the row to readContactProperties and the attachment table to
 * readAttachments. readContactProperties walks the row's columns, picks a target field by exact
 * column name in one switch, and converts the column text, number or byte array in its own try
 * block, so one bad value leaves only its own field at the default. A few columns need real
 * decoding: hex text read through HexString2Bytes, a user-defined-property blob, compressed RTF
 * handed to the base decoder, and byte arrays turned into hex entry IDs. The public properties are
 * plain field wrappers with no checks.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.IO;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Holds one contact read from a recovered mailbox store. Every field starts at the default set
    /// in initialize and is overwritten only by a non-empty column of the source row, so a missing
    /// column leaves the default in place.
    /// </summary>
    [Serializable]
    public class ContactItem : GenericMessageItem
    {
        /// <summary>
        /// The two reserved counters are zeroed in initialize, and no case in readContactProperties
        /// writes them, so they change only through the _Reserved4 and _Reserved5 setters.
        /// </summary>
        private int m__Reserved4;
        private int m__Reserved5;
        private bool m_AlternateRecipientAllowed;
        /// <summary>
        /// Anniversary, Birthday, FlagDueBy and ReminderTime fall back to the year-4500 value from
        /// initialize, not DateTime.MinValue. Each is replaced only when its column text parses
        /// with DateTime.Parse.
        /// </summary>
        private DateTime m_Anniversary;
        private string m_AssistantName;
        private string m_AssistantTelephoneNumber;
        private bool m_AutoForwarded;
        /// <summary>
        /// BCC, CC and To keep the raw text of the "BCC Addresses", "CC Addresses" and "Sent To
        /// Address" columns as one string. Nothing here splits it into separate recipients, so any
        /// separators inside stay as the source wrote them.
        /// </summary>
        private string m_BCC;
        private string m_BillingInformation;
        private DateTime m_Birthday;
        /// <summary>
        /// Body, HTMLBody and RTFBody are filled from three separate columns by three separate
        /// conversions. All three can be set at once, or any of them can stay null, and none is
        /// derived from another.
        /// </summary>
        private string m_Body;
        /// <summary>
        /// BodyFormat takes any integer the column parses to, with no range check. Importance,
        /// Sensitivity and SelectedMailingAddress, by contrast, drop values outside their accepted
        /// range.
        /// </summary>
        private int m_BodyFormat;
        private string m_Business2TelephoneNumber;
        /// <summary>
        /// BusinessAddress and MailingAddress are both written by the "Business Address" case, so
        /// when that column is present the two hold the same full address line.
        /// </summary>
        private string m_BusinessAddress;
        private string m_BusinessAddressCity;
        private string m_BusinessAddressCountry;
        private string m_BusinessAddressPostalCode;
        private string m_BusinessAddressPostOfficeBox;
        private string m_BusinessAddressState;
        private string m_BusinessAddressStreet;
        private string m_BusinessFaxNumber;
        private string m_BusinessHomePage;
        private string m_BusinessTelephoneNumber;
        private string m_CallbackTelephoneNumber;
        private string m_CarTelephoneNumber;
        /// <summary>
        /// Categories is filled from the "Keywords" column as one unsplit string.
        /// </summary>
        private string m_Categories;
        private string m_CC;
        private string m_Children;
        private string m_Companies;
        private string m_CompanyAndFullName;
        private string m_CompanyLastFirstNoSpace;
        private string m_CompanyLastFirstSpaceOnly;
        private string m_CompanyMainTelephoneNumber;
        private string m_CompanyName;
        private string m_ComputerNetworkName;
        private string m_Contacts;
        private string m_ContactAccount;
        private string m_ConversationIndex;
        private string m_ConversationTopic;
        /// <summary>
        /// CreationTime, LastModificationTime, ReceivedTime and SentOn default to
        /// DateTime.MinValue. A test for "not supplied" on these four must compare with MinValue,
        /// while the other date fields need the year-4500 value.
        /// </summary>
        private DateTime m_CreationTime;
        private string m_CustomerID;
        /// <summary>
        /// ContactItemData starts as null and is built by string appends in the "ContactItemData"
        /// case. Appending to a null string yields just the appended text, so the first kept value
        /// gives, for example, "1" with no leading separator.
        /// </summary>
        private string m_ContactItemData;
        /// <summary>
        /// DeferredDeliveryTime and ExpiryTime have no matching case in readContactProperties, so
        /// after construction they always hold the year-4500 default unless a caller uses the
        /// setters.
        /// </summary>
        private DateTime m_DeferredDeliveryTime;
        private bool m_DeleteAfterSubmit;
        private string m_Department;
        private bool m_DownloadPictures;
        private string m_Email1Address;
        private string m_Email1AddressType;
        private string m_Email1DisplayName;
        private string m_Email1EntryID;
        private string m_Email2Address;
        private string m_Email2AddressType;
        private string m_Email2DisplayName;
        private string m_Email2EntryID;
        private string m_Email3Address;
        private string m_Email3AddressType;
        private string m_Email3DisplayName;
        private string m_Email3EntryID;
        private string m_EntryID;
        private DateTime m_ExpiryTime;
        private string m_FileAs;
        /// <summary>
        /// FileUnderId is 64-bit and is parsed with Int64.Parse, so ids beyond the int range are
        /// kept, provided the column stores a string.
        /// </summary>
        private long m_FileUnderId;
        private string m_FirstName;
        /// <summary>
        /// After the "Flags" column is read, this holds only 0, 1, 8 or 9, because every bit other
        /// than 1 and 8 is masked away. Without that column it keeps the default of 1.
        /// </summary>
        private int m_Flags;
        private DateTime m_FlagDueBy;
        private int m_FlagIcon;
        private string m_FlagRequest;
        private int m_FlagStatus;
        private string m_FTPSite;
        private string m_FullName;
        private string m_FullNameAndCompany;
        /// <summary>
        /// Gender ends up as 0, 1 or 2 whenever it comes from the row, because the "Gender" case
        /// maps every other number to 0.
        /// </summary>
        private int m_Gender;
        private string m_GovernmentIDNumber;
        private bool m_HasPicture;
        private bool m_HidePaperClip;
        private string m_Hobby;
        private string m_Home2TelephoneNumber;
        private string m_HomeAddress;
        private string m_HomeAddressCity;
        private string m_HomeAddressCountry;
        private string m_HomeAddressPostalCode;
        private string m_HomeAddressPostOfficeBox;
        private string m_HomeAddressState;
        private string m_HomeAddressStreet;
        private string m_HomeFaxNumber;
        private string m_HomeTelephoneNumber;
        /// <summary>
        /// HTMLBody holds text already decoded from the column's bytes, RTFBody holds whatever
        /// LzfuDecoderVersion2 returns, and Body holds the plain column text unchanged.
        /// </summary>
        private string m_HTMLBody;
        private string m_IMAddress;
        /// <summary>
        /// When filled from the row, Importance stays in the range 0 to 2, with 1 as the fallback
        /// for an absent or out-of-range value.
        /// </summary>
        private int m_Importance;
        private string m_Initials;
        /// <summary>
        /// InternetCodepage only stores the parsed "Internet Code Page" number. The HTML body case
        /// passes the whole row to GetHtmlEncoding rather than this field.
        /// </summary>
        private int m_InternetCodepage;
        private string m_InternetFreeBusyAddress;
        private string m_ISDNNumber;
        private string m_JobTitle;
        private bool m_Journal;
        private string m_Language;
        private string m_LastFirstAndSuffix;
        private string m_LastFirstNoSpace;
        private string m_LastFirstNoSpaceAndSuffix;
        private string m_LastFirstNoSpaceCompany;
        private string m_LastFirstSpaceOnly;
        private string m_LastFirstSpaceOnlyCompany;
        private DateTime m_LastModificationTime;
        private string m_LastName;
        private string m_LastNameAndFirstName;
        /// <summary>
        /// MailingAddress shares its full line with BusinessAddress, while its separate parts come
        /// from their own columns. Those parts can therefore describe a different address than the
        /// full line.
        /// </summary>
        private string m_MailingAddress;
        private string m_MailingAddressCity;
        private string m_MailingAddressCountry;
        private string m_MailingAddressPostalCode;
        private string m_MailingAddressPostOfficeBox;
        private string m_MailingAddressState;
        private string m_MailingAddressStreet;
        private string m_ManagerName;
        private string m_MiddleName;
        private string m_Mileage;
        private string m_MobileTelephoneNumber;
        /// <summary>
        /// Modified, Submitted, UnRead, DeleteAfterSubmit, AutoForwarded, DownloadPictures,
        /// ReminderOverrideDefault and ReminderPlaySound have no case in readContactProperties.
        /// After construction they hold their initialize values.
        /// </summary>
        private bool m_Modified;
        private string m_NetMeetingAlias;
        private string m_NetMeetingServer;
        private string m_NickName;
        private bool m_NoAging;
        private string m_OfficeLocation;
        private string m_OrganizationalIDNumber;
        private bool m_OriginatorDeliveryReportRequested;
        private string m_OtherAddress;
        private string m_OtherAddressCity;
        private string m_OtherAddressCountry;
        private string m_OtherAddressPostalCode;
        private string m_OtherAddressPostOfficeBox;
        private string m_OtherAddressState;
        private string m_OtherAddressStreet;
        private string m_OtherFaxNumber;
        private string m_OtherTelephoneNumber;
        private int m_OutlookInternalVersion;
        private string m_OutlookVersion;
        private string m_PagerNumber;
        private string m_PersonalHomePage;
        private string m_PrimaryTelephoneNumber;
        private string m_Profession;
        private string m_RadioTelephoneNumber;
        /// <summary>
        /// Read and Sent are both derived from a single "Flags" value. Without that column, both
        /// stay true.
        /// </summary>
        private bool m_Read;
        private bool m_ReadReceiptRequested;
        private string m_ReceivedByEntryID;
        private string m_ReceivedByName;
        private string m_ReceivedOnBehalfOfEntryID;
        private string m_ReceivedOnBehalfOfName;
        private DateTime m_ReceivedTime;
        private bool m_RecipientReassignmentProhibited;
        private string m_ReferredBy;
        private bool m_ReminderOverrideDefault;
        private bool m_ReminderPlaySound;
        private bool m_ReminderSet;
        private string m_ReminderSoundFile;
        private DateTime m_ReminderTime;
        private string m_ReplyRecipientNames;
        private string m_RTFBody;
        /// <summary>
        /// SelectedMailingAddress is limited to 0 through 3 when read from the row. Any other
        /// number leaves the previous value in place.
        /// </summary>
        private int m_SelectedMailingAddress;
        private string m_SenderEmailAddress;
        private string m_SenderEmailType;
        /// <summary>
        /// SenderEntryID and SentOnBehalfOfEntryID hold uppercase hex text built from byte-array
        /// columns. The other sender fields hold column text unchanged.
        /// </summary>
        private string m_SenderEntryID;
        private string m_SenderName;
        private int m_Sensitivity;
        private bool m_Sent;
        private DateTime m_SentOn;
        private string m_SentOnBehalfOfEmailAddress;
        private string m_SentOnBehalfOfEmailType;
        private string m_SentOnBehalfOfEntryID;
        private string m_SentOnBehalfOfName;
        /// <summary>
        /// Size is 32-bit. A "Message Size" value above 2147483647 makes int.Parse throw, and Size
        /// stays 0.
        /// </summary>
        private int m_Size;
        private string m_Spouse;
        private string m_Subject;
        private bool m_Submitted;
        private string m_Suffix;
        private string m_TelexNumber;
        private string m_Title;
        private string m_To;
        private string m_TTYTDDTelephoneNumber;
        /// <summary>
        /// UnRead is not derived from Read or from the "Flags" column. It stays false after
        /// construction even when Read is false.
        /// </summary>
        private bool m_UnRead;
        private string m_User1;
        private string m_User2;
        private string m_User3;
        private string m_User4;
        private string m_UserCertificate;
        private string m_UserDefined;
        /// <summary>
        /// UserProperties holds entries created in the "Contact User Defined Property" case. Each
        /// entry's name comes from the blob and its value from the row column with that name, and
        /// the list stays null when that column is absent or empty.
        /// </summary>
        private ArrayList m_UserProperties;
        private string m_VotingOptions;
        private string m_VotingResponse;
        private string m_WebPage;
        private string m_YomiCompanyName;
        private string m_YomiFirstName;
        private string m_YomiLastName;
        private bool m_ReplyRequested;
        private bool m_ResponseRequested;
        /// <summary>
        /// ReminderMinutesBeforeStart, TaskMode, ContactCharSet and ConfDefServerIndex are 64-bit.
        /// All four use the same conversion: a direct cast of the cell to string, then Int64.Parse.
        /// </summary>
        private long m_ReminderMinutesBeforeStart;
        private long m_TaskMode;
        /// <summary>
        /// The fax address, type and display-name fields take the column strings exactly as stored,
        /// with no trimming or parsing.
        /// </summary>
        private string m_Fax2EmailAddress;
        private string m_Fax3EmailAddress;
        private string m_Fax1EmailAddress;
        private string m_Fax2AddrType;
        private string m_Fax3AddrType;
        private string m_Fax1AddrType;
        private string m_Fax2OriginalDisplayName;
        private string m_Fax3OriginalDisplayName;
        private string m_Fax1OriginalDisplayName;
        /// <summary>
        /// ReferredBy2 is filled from "Contact Referred By", while ReferredBy is filled from
        /// "Preferred By Name". Two columns feed two separate fields, and neither overwrites the
        /// other.
        /// </summary>
        private string m_ReferredBy2;
        private string m_WorkAddressCountryCode;
        private string m_HomeAddressCountryCode;
        private string m_OtherAddressCountryCode;
        private string m_AddressCountryCode;
        private string m_Location;
        private long m_ContactCharSet;
        private long m_ConfDefServerIndex;
        private string m_ConfServerNames;
        /// <summary>
        /// Every property below reads and writes its field directly with no validation, so a value
        /// set here skips the rules readContactProperties applies. For example, setting Importance
        /// to 7 keeps 7, while a row value of 7 is ignored and leaves 1.
        /// </summary>
        public int _Reserved4 { get { return m__Reserved4; } set { m__Reserved4 = value; } }
        public int _Reserved5 { get { return m__Reserved5; } set { m__Reserved5 = value; } }
        public bool AlternateRecipientAllowed { get { return m_AlternateRecipientAllowed; } set { m_AlternateRecipientAllowed = value; } }
        public DateTime Anniversary { get { return m_Anniversary; } set { m_Anniversary = value; } }
        public string AssistantName { get { return m_AssistantName; } set { m_AssistantName = value; } }
        public string AssistantTelephoneNumber { get { return m_AssistantTelephoneNumber; } set { m_AssistantTelephoneNumber = value; } }
        public bool AutoForwarded { get { return m_AutoForwarded; } set { m_AutoForwarded = value; } }
        public string BCC { get { return m_BCC; } set { m_BCC = value; } }
        public string BillingInformation { get { return m_BillingInformation; } set { m_BillingInformation = value; } }
        public DateTime Birthday { get { return m_Birthday; } set { m_Birthday = value; } }
        public string Body { get { return m_Body; } set { m_Body = value; } }
        public int BodyFormat { get { return m_BodyFormat; } set { m_BodyFormat = value; } }
        public string Business2TelephoneNumber { get { return m_Business2TelephoneNumber; } set { m_Business2TelephoneNumber = value; } }
        public string BusinessAddress { get { return m_BusinessAddress; } set { m_BusinessAddress = value; } }
        public string BusinessAddressCity { get { return m_BusinessAddressCity; } set { m_BusinessAddressCity = value; } }
        public string BusinessAddressCountry { get { return m_BusinessAddressCountry; } set { m_BusinessAddressCountry = value; } }
        public string BusinessAddressPostalCode { get { return m_BusinessAddressPostalCode; } set { m_BusinessAddressPostalCode = value; } }
        public string BusinessAddressPostOfficeBox { get { return m_BusinessAddressPostOfficeBox; } set { m_BusinessAddressPostOfficeBox = value; } }
        public string BusinessAddressState { get { return m_BusinessAddressState; } set { m_BusinessAddressState = value; } }
        public string BusinessAddressStreet { get { return m_BusinessAddressStreet; } set { m_BusinessAddressStreet = value; } }
        public string BusinessFaxNumber { get { return m_BusinessFaxNumber; } set { m_BusinessFaxNumber = value; } }
        public string BusinessHomePage { get { return m_BusinessHomePage; } set { m_BusinessHomePage = value; } }
        public string BusinessTelephoneNumber { get { return m_BusinessTelephoneNumber; } set { m_BusinessTelephoneNumber = value; } }
        public string CallbackTelephoneNumber { get { return m_CallbackTelephoneNumber; } set { m_CallbackTelephoneNumber = value; } }
        public string CarTelephoneNumber { get { return m_CarTelephoneNumber; } set { m_CarTelephoneNumber = value; } }
        public string Categories { get { return m_Categories; } set { m_Categories = value; } }
        public string CC { get { return m_CC; } set { m_CC = value; } }
        public string Children { get { return m_Children; } set { m_Children = value; } }
        public string Companies { get { return m_Companies; } set { m_Companies = value; } }
        public string CompanyAndFullName { get { return m_CompanyAndFullName; } set { m_CompanyAndFullName = value; } }
        public string CompanyLastFirstNoSpace { get { return m_CompanyLastFirstNoSpace; } set { m_CompanyLastFirstNoSpace = value; } }
        public string CompanyLastFirstSpaceOnly { get { return m_CompanyLastFirstSpaceOnly; } set { m_CompanyLastFirstSpaceOnly = value; } }
        public string CompanyMainTelephoneNumber { get { return m_CompanyMainTelephoneNumber; } set { m_CompanyMainTelephoneNumber = value; } }
        public string CompanyName { get { return m_CompanyName; } set { m_CompanyName = value; } }
        public string ComputerNetworkName { get { return m_ComputerNetworkName; } set { m_ComputerNetworkName = value; } }
        public string Contacts { get { return m_Contacts; } set { m_Contacts = value; } }
        public string ContactAccount { get { return m_ContactAccount; } set { m_ContactAccount = value; } }
        public string ConversationIndex { get { return m_ConversationIndex; } set { m_ConversationIndex = value; } }
        public string ConversationTopic { get { return m_ConversationTopic; } set { m_ConversationTopic = value; } }
        public DateTime CreationTime { get { return m_CreationTime; } set { m_CreationTime = value; } }
        public string CustomerID { get { return m_CustomerID; } set { m_CustomerID = value; } }
        public string ContactItemData { get { return m_ContactItemData; } set { m_ContactItemData = value; } }
        public DateTime DeferredDeliveryTime { get { return m_DeferredDeliveryTime; } set { m_DeferredDeliveryTime = value; } }
        public bool DeleteAfterSubmit { get { return m_DeleteAfterSubmit; } set { m_DeleteAfterSubmit = value; } }
        public string Department { get { return m_Department; } set { m_Department = value; } }
        public bool DownloadPictures { get { return m_DownloadPictures; } set { m_DownloadPictures = value; } }
        public string Email1Address { get { return m_Email1Address; } set { m_Email1Address = value; } }
        public string Email1AddressType { get { return m_Email1AddressType; } set { m_Email1AddressType = value; } }
        public string Email1DisplayName { get { return m_Email1DisplayName; } set { m_Email1DisplayName = value; } }
        public string Email1EntryID { get { return m_Email1EntryID; } set { m_Email1EntryID = value; } }
        public string Email2Address { get { return m_Email2Address; } set { m_Email2Address = value; } }
        public string Email2AddressType { get { return m_Email2AddressType; } set { m_Email2AddressType = value; } }
        public string Email2DisplayName { get { return m_Email2DisplayName; } set { m_Email2DisplayName = value; } }
        public string Email2EntryID { get { return m_Email2EntryID; } set { m_Email2EntryID = value; } }
        public string Email3Address { get { return m_Email3Address; } set { m_Email3Address = value; } }
        public string Email3AddressType { get { return m_Email3AddressType; } set { m_Email3AddressType = value; } }
        public string Email3DisplayName { get { return m_Email3DisplayName; } set { m_Email3DisplayName = value; } }
        public string Email3EntryID { get { return m_Email3EntryID; } set { m_Email3EntryID = value; } }
        public string EntryID { get { return m_EntryID; } set { m_EntryID = value; } }
        public DateTime ExpiryTime { get { return m_ExpiryTime; } set { m_ExpiryTime = value; } }
        public string FileAs { get { return m_FileAs; } set { m_FileAs = value; } }
        public long FileUnderId { get { return m_FileUnderId; } set { m_FileUnderId = value; } }
        public string FirstName { get { return m_FirstName; } set { m_FirstName = value; } }
        public int Flags { get { return m_Flags; } set { m_Flags = value; } }
        public DateTime FlagDueBy { get { return m_FlagDueBy; } set { m_FlagDueBy = value; } }
        public int FlagIcon { get { return m_FlagIcon; } set { m_FlagIcon = value; } }
        public string FlagRequest { get { return m_FlagRequest; } set { m_FlagRequest = value; } }
        public int FlagStatus { get { return m_FlagStatus; } set { m_FlagStatus = value; } }
        public string FTPSite { get { return m_FTPSite; } set { m_FTPSite = value; } }
        public string FullName { get { return m_FullName; } set { m_FullName = value; } }
        public string FullNameAndCompany { get { return m_FullNameAndCompany; } set { m_FullNameAndCompany = value; } }
        public int Gender { get { return m_Gender; } set { m_Gender = value; } }
        public string GovernmentIDNumber { get { return m_GovernmentIDNumber; } set { m_GovernmentIDNumber = value; } }
        public bool HasPicture { get { return m_HasPicture; } set { m_HasPicture = value; } }
        public bool HidePaperClip { get { return m_HidePaperClip; } set { m_HidePaperClip = value; } }
        public string Hobby { get { return m_Hobby; } set { m_Hobby = value; } }
        public string Home2TelephoneNumber { get { return m_Home2TelephoneNumber; } set { m_Home2TelephoneNumber = value; } }
        public string HomeAddress { get { return m_HomeAddress; } set { m_HomeAddress = value; } }
        public string HomeAddressCity { get { return m_HomeAddressCity; } set { m_HomeAddressCity = value; } }
        public string HomeAddressCountry { get { return m_HomeAddressCountry; } set { m_HomeAddressCountry = value; } }
        public string HomeAddressPostalCode { get { return m_HomeAddressPostalCode; } set { m_HomeAddressPostalCode = value; } }
        public string HomeAddressPostOfficeBox { get { return m_HomeAddressPostOfficeBox; } set { m_HomeAddressPostOfficeBox = value; } }
        public string HomeAddressState { get { return m_HomeAddressState; } set { m_HomeAddressState = value; } }
        public string HomeAddressStreet { get { return m_HomeAddressStreet; } set { m_HomeAddressStreet = value; } }
        public string HomeFaxNumber { get { return m_HomeFaxNumber; } set { m_HomeFaxNumber = value; } }
        public string HomeTelephoneNumber { get { return m_HomeTelephoneNumber; } set { m_HomeTelephoneNumber = value; } }
        public string HTMLBody { get { return m_HTMLBody; } set { m_HTMLBody = value; } }
        public string IMAddress { get { return m_IMAddress; } set { m_IMAddress = value; } }
        public int Importance { get { return m_Importance; } set { m_Importance = value; } }
        public string Initials { get { return m_Initials; } set { m_Initials = value; } }
        public int InternetCodepage { get { return m_InternetCodepage; } set { m_InternetCodepage = value; } }
        public string InternetFreeBusyAddress { get { return m_InternetFreeBusyAddress; } set { m_InternetFreeBusyAddress = value; } }
        public string ISDNNumber { get { return m_ISDNNumber; } set { m_ISDNNumber = value; } }
        public string JobTitle { get { return m_JobTitle; } set { m_JobTitle = value; } }
        public bool Journal { get { return m_Journal; } set { m_Journal = value; } }
        public string Language { get { return m_Language; } set { m_Language = value; } }
        public string LastFirstAndSuffix { get { return m_LastFirstAndSuffix; } set { m_LastFirstAndSuffix = value; } }
        public string LastFirstNoSpace { get { return m_LastFirstNoSpace; } set { m_LastFirstNoSpace = value; } }
        public string LastFirstNoSpaceAndSuffix { get { return m_LastFirstNoSpaceAndSuffix; } set { m_LastFirstNoSpaceAndSuffix = value; } }
        public string LastFirstNoSpaceCompany { get { return m_LastFirstNoSpaceCompany; } set { m_LastFirstNoSpaceCompany = value; } }
        public string LastFirstSpaceOnly { get { return m_LastFirstSpaceOnly; } set { m_LastFirstSpaceOnly = value; } }
        public string LastFirstSpaceOnlyCompany { get { return m_LastFirstSpaceOnlyCompany; } set { m_LastFirstSpaceOnlyCompany = value; } }
        public DateTime LastModificationTime { get { return m_LastModificationTime; } set { m_LastModificationTime = value; } }
        public string LastName { get { return m_LastName; } set { m_LastName = value; } }
        public string LastNameAndFirstName { get { return m_LastNameAndFirstName; } set { m_LastNameAndFirstName = value; } }
        public string MailingAddress { get { return m_MailingAddress; } set { m_MailingAddress = value; } }
        public string MailingAddressCity { get { return m_MailingAddressCity; } set { m_MailingAddressCity = value; } }
        public string MailingAddressCountry { get { return m_MailingAddressCountry; } set { m_MailingAddressCountry = value; } }
        public string MailingAddressPostalCode { get { return m_MailingAddressPostalCode; } set { m_MailingAddressPostalCode = value; } }
        public string MailingAddressPostOfficeBox { get { return m_MailingAddressPostOfficeBox; } set { m_MailingAddressPostOfficeBox = value; } }
        public string MailingAddressState { get { return m_MailingAddressState; } set { m_MailingAddressState = value; } }
        public string MailingAddressStreet { get { return m_MailingAddressStreet; } set { m_MailingAddressStreet = value; } }
        public string ManagerName { get { return m_ManagerName; } set { m_ManagerName = value; } }
        /// <summary>
        /// MessageClass reads and writes m_IPMClass, a field not declared in this class, which
        /// initialize sets to "IPM.Contact" and the "IPM Class" column can replace.
        /// </summary>
        public String MessageClass { get { return m_IPMClass; } set { m_IPMClass = value; } }
        public string MiddleName { get { return m_MiddleName; } set { m_MiddleName = value; } }
        public string Mileage { get { return m_Mileage; } set { m_Mileage = value; } }
        public string MobileTelephoneNumber { get { return m_MobileTelephoneNumber; } set { m_MobileTelephoneNumber = value; } }
        public bool Modified { get { return m_Modified; } set { m_Modified = value; } }
        public string NetMeetingAlias { get { return m_NetMeetingAlias; } set { m_NetMeetingAlias = value; } }
        public string NetMeetingServer { get { return m_NetMeetingServer; } set { m_NetMeetingServer = value; } }
        public string NickName { get { return m_NickName; } set { m_NickName = value; } }
        public bool NoAging { get { return m_NoAging; } set { m_NoAging = value; } }
        public string OfficeLocation { get { return m_OfficeLocation; } set { m_OfficeLocation = value; } }
        public string OrganizationalIDNumber { get { return m_OrganizationalIDNumber; } set { m_OrganizationalIDNumber = value; } }
        public bool OriginatorDeliveryReportRequested { get { return m_OriginatorDeliveryReportRequested; } set { m_OriginatorDeliveryReportRequested = value; } }
        public string OtherAddress { get { return m_OtherAddress; } set { m_OtherAddress = value; } }
        public string OtherAddressCity { get { return m_OtherAddressCity; } set { m_OtherAddressCity = value; } }
        public string OtherAddressCountry { get { return m_OtherAddressCountry; } set { m_OtherAddressCountry = value; } }
        public string OtherAddressPostalCode { get { return m_OtherAddressPostalCode; } set { m_OtherAddressPostalCode = value; } }
        public string OtherAddressPostOfficeBox { get { return m_OtherAddressPostOfficeBox; } set { m_OtherAddressPostOfficeBox = value; } }
        public string OtherAddressState { get { return m_OtherAddressState; } set { m_OtherAddressState = value; } }
        public string OtherAddressStreet { get { return m_OtherAddressStreet; } set { m_OtherAddressStreet = value; } }
        public string OtherFaxNumber { get { return m_OtherFaxNumber; } set { m_OtherFaxNumber = value; } }
        public string OtherTelephoneNumber { get { return m_OtherTelephoneNumber; } set { m_OtherTelephoneNumber = value; } }
        public int OutlookInternalVersion { get { return m_OutlookInternalVersion; } set { m_OutlookInternalVersion = value; } }
        public string OutlookVersion { get { return m_OutlookVersion; } set { m_OutlookVersion = value; } }
        public string PagerNumber { get { return m_PagerNumber; } set { m_PagerNumber = value; } }
        public string PersonalHomePage { get { return m_PersonalHomePage; } set { m_PersonalHomePage = value; } }
        public string PrimaryTelephoneNumber { get { return m_PrimaryTelephoneNumber; } set { m_PrimaryTelephoneNumber = value; } }
        public string Profession { get { return m_Profession; } set { m_Profession = value; } }
        public string RadioTelephoneNumber { get { return m_RadioTelephoneNumber; } set { m_RadioTelephoneNumber = value; } }
        public bool Read { get { return m_Read; } set { m_Read = value; } }
        public bool ReadReceiptRequested { get { return m_ReadReceiptRequested; } set { m_ReadReceiptRequested = value; } }
        public string ReceivedByEntryID { get { return m_ReceivedByEntryID; } set { m_ReceivedByEntryID = value; } }
        public string ReceivedByName { get { return m_ReceivedByName; } set { m_ReceivedByName = value; } }
        public string ReceivedOnBehalfOfEntryID { get { return m_ReceivedOnBehalfOfEntryID; } set { m_ReceivedOnBehalfOfEntryID = value; } }
        public string ReceivedOnBehalfOfName { get { return m_ReceivedOnBehalfOfName; } set { m_ReceivedOnBehalfOfName = value; } }
        public DateTime ReceivedTime { get { return m_ReceivedTime; } set { m_ReceivedTime = value; } }
        public bool RecipientReassignmentProhibited { get { return m_RecipientReassignmentProhibited; } set { m_RecipientReassignmentProhibited = value; } }
        public string ReferredBy { get { return m_ReferredBy; } set { m_ReferredBy = value; } }
        public bool ReminderOverrideDefault { get { return m_ReminderOverrideDefault; } set { m_ReminderOverrideDefault = value; } }
        public bool ReminderPlaySound { get { return m_ReminderPlaySound; } set { m_ReminderPlaySound = value; } }
        public bool ReminderSet { get { return m_ReminderSet; } set { m_ReminderSet = value; } }
        public string ReminderSoundFile { get { return m_ReminderSoundFile; } set { m_ReminderSoundFile = value; } }
        public DateTime ReminderTime { get { return m_ReminderTime; } set { m_ReminderTime = value; } }
        public string ReplyRecipientNames { get { return m_ReplyRecipientNames; } set { m_ReplyRecipientNames = value; } }
        public string RTFBody { get { return m_RTFBody; } set { m_RTFBody = value; } }
        public int SelectedMailingAddress { get { return m_SelectedMailingAddress; } set { m_SelectedMailingAddress = value; } }
        public string SenderEmailAddress { get { return m_SenderEmailAddress; } set { m_SenderEmailAddress = value; } }
        public string SenderEmailType { get { return m_SenderEmailType; } set { m_SenderEmailType = value; } }
        public string SenderEntryID { get { return m_SenderEntryID; } set { m_SenderEntryID = value; } }
        public string SenderName { get { return m_SenderName; } set { m_SenderName = value; } }
        public int Sensitivity { get { return m_Sensitivity; } set { m_Sensitivity = value; } }
        public bool Sent { get { return m_Sent; } set { m_Sent = value; } }
        public DateTime SentOn { get { return m_SentOn; } set { m_SentOn = value; } }
        public string SentOnBehalfOfEmailAddress { get { return m_SentOnBehalfOfEmailAddress; } set { m_SentOnBehalfOfEmailAddress = value; } }
        public string SentOnBehalfOfEmailType { get { return m_SentOnBehalfOfEmailType; } set { m_SentOnBehalfOfEmailType = value; } }
        public string SentOnBehalfOfEntryID { get { return m_SentOnBehalfOfEntryID; } set { m_SentOnBehalfOfEntryID = value; } }
        public string SentOnBehalfOfName { get { return m_SentOnBehalfOfName; } set { m_SentOnBehalfOfName = value; } }
        public int Size { get { return m_Size; } set { m_Size = value; } }
        public string Spouse { get { return m_Spouse; } set { m_Spouse = value; } }
        public string Subject { get { return m_Subject; } set { m_Subject = value; } }
        public bool Submitted { get { return m_Submitted; } set { m_Submitted = value; } }
        public string Suffix { get { return m_Suffix; } set { m_Suffix = value; } }
        public string TelexNumber { get { return m_TelexNumber; } set { m_TelexNumber = value; } }
        public string Title { get { return m_Title; } set { m_Title = value; } }
        public string To { get { return m_To; } set { m_To = value; } }
        public string TTYTDDTelephoneNumber { get { return m_TTYTDDTelephoneNumber; } set { m_TTYTDDTelephoneNumber = value; } }
        public bool UnRead { get { return m_UnRead; } set { m_UnRead = value; } }
        public string User1 { get { return m_User1; } set { m_User1 = value; } }
        public string User2 { get { return m_User2; } set { m_User2 = value; } }
        public string User3 { get { return m_User3; } set { m_User3 = value; } }
        public string User4 { get { return m_User4; } set { m_User4 = value; } }
        public string UserCertificate { get { return m_UserCertificate; } set { m_UserCertificate = value; } }
        public string UserDefined { get { return m_UserDefined; } set { m_UserDefined = value; } }
        /// <summary>
        /// The getter returns the stored list object itself, so a caller that adds or removes
        /// entries changes this item, and the setter replaces the list entirely.
        /// </summary>
        public ArrayList UserProperties { get { return m_UserProperties; } set { m_UserProperties = value; } }
        public string VotingOptions { get { return m_VotingOptions; } set { m_VotingOptions = value; } }
        public string VotingResponse { get { return m_VotingResponse; } set { m_VotingResponse = value; } }
        public string WebPage { get { return m_WebPage; } set { m_WebPage = value; } }
        public string YomiCompanyName { get { return m_YomiCompanyName; } set { m_YomiCompanyName = value; } }
        public string YomiFirstName { get { return m_YomiFirstName; } set { m_YomiFirstName = value; } }
        public string YomiLastName { get { return m_YomiLastName; } set { m_YomiLastName = value; } }
        public bool ReplyRequested { get { return m_ReplyRequested; } set { m_ReplyRequested = value; } }
        public bool ResponseRequested { get { return m_ResponseRequested; } set { m_ResponseRequested = value; } }
        public long ReminderMinutesBeforeStart { get { return m_ReminderMinutesBeforeStart; } set { m_ReminderMinutesBeforeStart = value; } }
        public long TaskMode { get { return m_TaskMode; } set { m_TaskMode = value; } }
        public string Fax2EmailAddress { get { return m_Fax2EmailAddress; } set { m_Fax2EmailAddress = value; } }
        public string Fax3EmailAddress { get { return m_Fax3EmailAddress; } set { m_Fax3EmailAddress = value; } }
        public string Fax1EmailAddress { get { return m_Fax1EmailAddress; } set { m_Fax1EmailAddress = value; } }
        public string Fax2AddrType { get { return m_Fax2AddrType; } set { m_Fax2AddrType = value; } }
        public string Fax3AddrType { get { return m_Fax3AddrType; } set { m_Fax3AddrType = value; } }
        public string Fax1AddrType { get { return m_Fax1AddrType; } set { m_Fax1AddrType = value; } }
        public string Fax2OriginalDisplayName { get { return m_Fax2OriginalDisplayName; } set { m_Fax2OriginalDisplayName = value; } }
        public string Fax3OriginalDisplayName { get { return m_Fax3OriginalDisplayName; } set { m_Fax3OriginalDisplayName = value; } }
        public string Fax1OriginalDisplayName { get { return m_Fax1OriginalDisplayName; } set { m_Fax1OriginalDisplayName = value; } }
        public string ReferredBy2 { get { return m_ReferredBy2; } set { m_ReferredBy2 = value; } }
        public string WorkAddressCountryCode { get { return m_WorkAddressCountryCode; } set { m_WorkAddressCountryCode = value; } }
        public string HomeAddressCountryCode { get { return m_HomeAddressCountryCode; } set { m_HomeAddressCountryCode = value; } }
        public string OtherAddressCountryCode { get { return m_OtherAddressCountryCode; } set { m_OtherAddressCountryCode = value; } }
        public string AddressCountryCode { get { return m_AddressCountryCode; } set { m_AddressCountryCode = value; } }
        public string Location { get { return m_Location; } set { m_Location = value; } }
        public long ContactCharSet { get { return m_ContactCharSet; } set { m_ContactCharSet = value; } }
        public long ConfDefServerIndex { get { return m_ConfDefServerIndex; } set { m_ConfDefServerIndex = value; } }
        public string ConfServerNames { get { return m_ConfServerNames; } set { m_ConfServerNames = value; } }
        /// <summary>
        /// Builds the item from one row of contact properties and the table of its attachments.
        /// Defaults must be set before the row is read, because readContactProperties only
        /// overwrites the fields whose columns are present and non-empty.
        /// </summary>
        internal ContactItem(Int64 p_msgID, DataRow p_objDataRow, DataTable p_Attachments)
        {
            // This must run first. If it ran after readContactProperties, it would wipe every
            // value just read back to its default.
            this.initialize();
            // The item is marked deleted while the base fields are assigned, then cleared again
            // before any property is read.
            this.m_IsDeleted = true;
            // m_msgID and m_msgAttachments are fields not declared in this class, and initialize
            // does not touch them, so assigning them after initialize keeps them intact.
            this.m_msgID = p_msgID;
            // The attachment table is kept on the item and also passed to readAttachments below,
            // so both refer to the same table.
            this.m_msgAttachments = p_Attachments;
            this.m_IsDeleted = false;
            // The return value is ignored. A null row leaves the item with only the defaults from
            // initialize.
            this.readContactProperties(p_objDataRow);
            // Attachments are read after the properties, so nothing in the property pass can
            // depend on them.
            this.readAttachments(p_Attachments);
        }
        /// <summary>
        /// Sets every field to the value a contact has when its row does not supply that column.
        /// Dates that can be absent use either DateTime.MinValue or the fixed parsed date below,
        /// and callers comparing against "unset" must use the same value for each field.
        /// </summary>
        private void initialize()
        {
	        // Calling initialize again resets each field listed here to its default. Base fields
	        // such as m_msgID, m_IsDeleted and m_msgAttachments are not listed, so they survive
	        // such a call.
	        this.m__Reserved4 = 0;
	        this.m__Reserved5 = 0;
	        this.m_AlternateRecipientAllowed = false;
	        // This date is built from fixed numbers, independent of the current culture.
	        this.m_Anniversary = new DateTime(4500, 1, 1);
	        this.m_AssistantName = null;
	        this.m_AssistantTelephoneNumber = null;
	        this.m_AutoForwarded = false;
	        this.m_BCC = null;
	        this.m_BillingInformation = null;
	        this.m_Birthday = new DateTime(4500, 1, 1);
	        this.m_Body = null;
	        this.m_BodyFormat = 0;
	        this.m_Business2TelephoneNumber = null;
	        this.m_BusinessAddress = null;
	        this.m_BusinessAddressCity = null;
	        this.m_BusinessAddressCountry = null;
	        this.m_BusinessAddressPostalCode = null;
	        this.m_BusinessAddressPostOfficeBox = null;
	        this.m_BusinessAddressState = null;
	        this.m_BusinessAddressStreet = null;
	        this.m_BusinessFaxNumber = null;
	        this.m_BusinessHomePage = null;
	        this.m_BusinessTelephoneNumber = null;
	        this.m_CallbackTelephoneNumber = null;
	        this.m_CarTelephoneNumber = null;
	        this.m_Categories = null;
	        this.m_CC = null;
	        this.m_Children = null;
	        this.m_Companies = null;
	        this.m_CompanyAndFullName = null;
	        this.m_CompanyLastFirstNoSpace = null;
	        this.m_CompanyLastFirstSpaceOnly = null;
	        this.m_CompanyMainTelephoneNumber = null;
	        this.m_CompanyName = null;
	        this.m_ComputerNetworkName = null;
	        this.m_ContactAccount = null;
	        this.m_ConversationIndex = null;
	        this.m_ConversationTopic = null;
	        this.m_CreationTime = DateTime.MinValue;
	        this.m_CustomerID = null;
	        this.m_ContactItemData = null;
	        this.m_DeferredDeliveryTime = new DateTime(4500, 1, 1);
	        this.m_DeleteAfterSubmit = false;
	        this.m_Department = null;
	        this.m_DownloadPictures = false;
	        this.m_Email1Address = null;
	        this.m_Email1AddressType = null;
	        this.m_Email1DisplayName = null;
	        this.m_Email1EntryID = null;
	        this.m_Email2Address = null;
	        this.m_Email2AddressType = null;
	        this.m_Email2DisplayName = null;
	        this.m_Email2EntryID = null;
	        this.m_Email3Address = null;
	        this.m_Email3AddressType = null;
	        this.m_Email3DisplayName = null;
	        this.m_Email3EntryID = null;
	        this.m_EntryID = null;
	        this.m_ExpiryTime = new DateTime(4500, 1, 1);
	        this.m_FileAs = null;
	        // A FileUnderId of 0 is both the default and the result of a failed parse or cast, so
	        // 0 cannot tell a missing column from a bad one.
	        this.m_FileUnderId = 0;
	        this.m_FirstName = null;
	        // Flags defaults to 1, the same bit that the "Flags" column maps to Read. That matches
	        // m_Read defaulting to true below.
	        this.m_Flags = 1;
	        this.m_FlagDueBy = new DateTime(4500, 1, 1);
	        // FlagIcon defaults to 0, and the "PR_FLAG_ICON" case stores any integer the column
	        // parses to, with no range check.
	        this.m_FlagIcon = 0;
	        this.m_FlagRequest = null;
	        this.m_FlagStatus = 0;
	        this.m_FTPSite = null;
	        this.m_FullName = null;
	        this.m_FullNameAndCompany = null;
	        this.m_Gender = 0;
	        this.m_GovernmentIDNumber = null;
	        this.m_HasPicture = false;
	        this.m_HidePaperClip = false;
	        this.m_Hobby = null;
	        this.m_Home2TelephoneNumber = null;
	        this.m_HomeAddress = null;
	        this.m_HomeAddressCity = null;
	        this.m_HomeAddressCountry = null;
	        this.m_HomeAddressPostalCode = null;
	        this.m_HomeAddressPostOfficeBox = null;
	        this.m_HomeAddressState = null;
	        this.m_HomeAddressStreet = null;
	        this.m_HomeFaxNumber = null;
	        this.m_HomeTelephoneNumber = null;
	        this.m_HTMLBody = null;
	        this.m_IMAddress = null;
	        // A row with an "IPM Class" column replaces this default.
	        this.m_IPMClass = "IPM.Contact";
	        // Importance defaults to 1. An out-of-range value in the row keeps this default.
	        this.m_Importance = 1;
	        this.m_Initials = null;
	        // InternetCodepage stays 0 when the row has no usable "Internet Code Page" column. A
	        // non-numeric value also leaves 0, because the parse throws before assignment.
	        this.m_InternetCodepage = 0;
	        this.m_InternetFreeBusyAddress = null;
	        this.m_ISDNNumber = null;
	        this.m_JobTitle = null;
	        this.m_Journal = false;
	        this.m_Language = null;
	        this.m_LastFirstAndSuffix = null;
	        this.m_LastFirstNoSpace = null;
	        this.m_LastFirstNoSpaceAndSuffix = null;
	        this.m_LastFirstNoSpaceCompany = null;
	        this.m_LastFirstSpaceOnly = null;
	        this.m_LastFirstSpaceOnlyCompany = null;
	        this.m_LastModificationTime = DateTime.MinValue;
	        this.m_LastName = null;
	        this.m_LastNameAndFirstName = null;
	        this.m_MailingAddress = null;
	        this.m_MailingAddressCity = null;
	        this.m_MailingAddressCountry = null;
	        this.m_MailingAddressPostalCode = null;
	        this.m_MailingAddressPostOfficeBox = null;
	        this.m_MailingAddressState = null;
	        this.m_MailingAddressStreet = null;
	        this.m_ManagerName = null;
	        this.m_MiddleName = null;
	        this.m_Mileage = null;
	        this.m_MobileTelephoneNumber = null;
	        this.m_Modified = false;
	        this.m_NetMeetingAlias = null;
	        this.m_NetMeetingServer = null;
	        this.m_NickName = null;
	        this.m_NoAging = false;
	        this.m_OfficeLocation = null;
	        this.m_OrganizationalIDNumber = null;
	        this.m_OriginatorDeliveryReportRequested = false;
	        this.m_OtherAddress = null;
	        this.m_OtherAddressCity = null;
	        this.m_OtherAddressCountry = null;
	        this.m_OtherAddressPostalCode = null;
	        this.m_OtherAddressPostOfficeBox = null;
	        this.m_OtherAddressState = null;
	        this.m_OtherAddressStreet = null;
	        this.m_OtherFaxNumber = null;
	        this.m_OtherTelephoneNumber = null;
	        this.m_OutlookInternalVersion = 0;
	        this.m_OutlookVersion = null;
	        this.m_PagerNumber = null;
	        this.m_PersonalHomePage = null;
	        this.m_PrimaryTelephoneNumber = null;
	        this.m_Profession = null;
	        this.m_RadioTelephoneNumber = null;
	        // Read and Sent default to true. The "Flags" column, when present, sets both from its
	        // bits.
	        this.m_Read = true;
	        this.m_ReadReceiptRequested = false;
	        this.m_ReceivedByEntryID = null;
	        this.m_ReceivedByName = null;
	        this.m_ReceivedOnBehalfOfEntryID = null;
	        this.m_ReceivedOnBehalfOfName = null;
	        this.m_ReceivedTime = DateTime.MinValue;
	        this.m_RecipientReassignmentProhibited = false;
	        this.m_ReferredBy = null;
	        this.m_ReminderOverrideDefault = false;
	        this.m_ReminderPlaySound = false;
	        this.m_ReminderSet = false;
	        this.m_ReminderSoundFile = null;
	        this.m_ReminderTime = new DateTime(4500, 1, 1);
	        this.m_ReplyRecipientNames = null;
	        this.m_RTFBody = null;
	        // 0 is both the default and an accepted row value for SelectedMailingAddress, so an
	        // absent column, a row value of 0 and an out-of-range value all end as 0.
	        this.m_SelectedMailingAddress = 0;
	        this.m_SenderEmailAddress = null;
	        this.m_SenderEmailType = null;
	        this.m_SenderEntryID = null;
	        this.m_SenderName = null;
	        // Sensitivity behaves like SelectedMailingAddress. An absent column, a row value of 0
	        // and a value outside 0 to 3 all leave 0.
	        this.m_Sensitivity = 0;
	        this.m_Sent = true;
	        this.m_SentOn = DateTime.MinValue;
	        this.m_SentOnBehalfOfEmailAddress = null;
	        this.m_SentOnBehalfOfEmailType = null;
	        this.m_SentOnBehalfOfEntryID = null;
	        this.m_SentOnBehalfOfName = null;
	        this.m_Size = 0;
	        this.m_Spouse = null;
	        this.m_Subject = null;
	        this.m_Submitted = false;
	        this.m_Suffix = null;
	        this.m_TelexNumber = null;
	        this.m_Title = null;
	        this.m_To = null;
	        this.m_TTYTDDTelephoneNumber = null;
	        this.m_UnRead = false;
	        this.m_User1 = null;
	        this.m_User2 = null;
	        this.m_User3 = null;
	        this.m_User4 = null;
	        this.m_UserCertificate = null;
	        // UserProperties stays null unless the row has a "Contact User Defined Property"
	        // column. Callers must handle null as well as an empty list.
	        this.m_UserProperties = null;
	        this.m_VotingOptions = null;
	        this.m_VotingResponse = null;
	        this.m_WebPage = null;
	        this.m_YomiCompanyName = null;
	        this.m_YomiFirstName = null;
	        this.m_YomiLastName = null;
	        this.m_ReplyRequested = false;
	        this.m_ResponseRequested = false;
	        this.m_ReminderMinutesBeforeStart = 0;
	        this.m_TaskMode = 0;
	        this.m_Fax2EmailAddress = null;
	        this.m_Fax3EmailAddress = null;
	        this.m_Fax1EmailAddress = null;
	        this.m_Fax2AddrType = null;
	        this.m_Fax3AddrType = null;
	        this.m_Fax1AddrType = null;
	        this.m_Fax2OriginalDisplayName = null;
	        this.m_Fax3OriginalDisplayName = null;
	        this.m_Fax1OriginalDisplayName = null;
	        this.m_ReferredBy2 = null;
	        this.m_WorkAddressCountryCode = null;
	        this.m_HomeAddressCountryCode = null;
	        this.m_OtherAddressCountryCode = null;
	        this.m_AddressCountryCode = null;
	        this.m_Location = null;
	        this.m_ContactCharSet = 0;
	        this.m_ConfDefServerIndex = 0;
	        this.m_ConfServerNames = null;

        }
        /// <summary>
        /// Turns a string of hex digit pairs into bytes, case-insensitive. For example, "0a0B"
        /// gives {0x0A, 0x0B}. A null or odd-length input returns null, and an empty string returns
        /// an empty array.
        /// </summary>
        private byte[] HexString2Bytes(string hexString)
        {
            // The null test comes before reading Length, so a null input returns null instead of
            // throwing.
            if (hexString == null)
            {
                return null;
            }

            // The character count decides the array size. For example, "0a0B" has 4 characters and
            // gives 2 bytes.
            int hexStringLenth = hexString.Length;
            // An odd length cannot be split into whole pairs, so the method gives up instead of
            // dropping the last digit.
            if (hexStringLenth % 2 == 1)
            {
                // An odd-length input returns null before any array is created. Callers that index
                // the result must handle null for such input.
                return null;
            }

            // Each output byte takes exactly two characters, so byte i is built from characters 2i
            // and 2i+1. For "0a0B", byte 1 comes from "0B".
            int lenthBytes = hexStringLenth / 2;
            // A new byte array starts zero-filled, which is the value any unparsed pair leaves
            // behind.
            byte[] bytes = new byte[lenthBytes];
            // If a pair fails to parse, the loop stops there. The bytes from that pair onward stay
            // zero, and the partly filled array is still returned.
            try
            {
                // For an empty string lenthBytes is 0, so the loop does not run and the empty
                // array is returned.
                for (int i = 0; i != lenthBytes; ++i)
                {
                    // NumberStyles.HexNumber accepts hex digits plus leading and trailing white
                    // space, so " a" gives 0x0A while "zz" throws FormatException. Two hex digits
                    // never exceed 0xFF, so the cast to byte never truncates.
                    bytes[i] = (byte)int.Parse(hexString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (Exception)
            {
                
            }
            // The caller cannot tell a partly filled array from a full one. For example,
            // "01zz0000" returns {0x01, 0x00, 0x00, 0x00}, and the leading byte survives while the
            // rest stay zero.
            return bytes;
        }
        /// <summary>
        /// Maps each column of the row onto a field by column name. Columns whose names match no
        /// case are ignored. Returns false only for a null row.
        /// </summary>
        private bool readContactProperties(DataRow p_objDataRow)
        {
            // temp is used only by the "ContactItemData" case. Its initial empty value is never
            // read.
            string temp = string.Empty;
	        // A null row returns before the loop, so no field is touched and the defaults from
	        // initialize remain.
	        if (p_objDataRow == null)
		        return false;

	        // Each column is handled inside its own try block. A value that fails to parse or cast
	        // leaves only that field at its default, and the loop continues with the next column.
	        foreach (DataColumn objData in p_objDataRow.Table.Columns) 
	        {
                // For a byte-array cell, ToString returns the type name, not empty text, so an
                // empty byte array passes the skip test above and reaches its case. There, for
                // example, an empty entry-ID array gives "" and an empty HTML body gives "".
                try
                {
                    // Null and empty values are skipped here. Because of this, the DBNull and
                    // empty-string checks inside the date cases never change the outcome.
                    if (p_objDataRow[objData] == DBNull.Value || string.IsNullOrEmpty(p_objDataRow[objData].ToString()))
                        continue;

                    // switch on a string compares ordinally and is case-sensitive, so a column is
                    // handled only when its name matches a case label character for character,
                    // spaces and capitals included.
                    string strColName = objData.ColumnName;
                    switch (strColName)
                    {
                        // The column name decides the target field, not the column's position, so
                        // the row's columns can appear in any order. The only cross-field effects
                        // are the shared writes noted in the individual cases.
                        case "PrAlternate Recipient Allowed":
                            // Boolean columns are true only for the exact text "1". Any other
                            // text, including "True", gives false.
                            this.m_AlternateRecipientAllowed = ((p_objDataRow[objData].ToString() == "1") ? true : false);
                            break;

                        // DateTime.Parse follows the current thread culture, so the same text can
                        // give a different day and month, or throw, on another machine. A throw
                        // leaves this field at its year-4500 default.
                        case "Anniversary":
                            // The precheck before the switch already rules out DBNull and empty
                            // text, so this condition is always true by the time it runs.
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_Anniversary = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Assistant Name":
                            this.m_AssistantName = p_objDataRow[objData].ToString();
                            break;

                        case "Assistant Phone":
                            this.m_AssistantTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "BCC Addresses":
                            this.m_BCC = p_objDataRow[objData].ToString();
                            break;

                        case "Billing Information":
                            this.m_BillingInformation = p_objDataRow[objData].ToString();
                            break;

                        case "Birthday":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_Birthday = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Plain Text Email Body":
                            this.m_Body = p_objDataRow[objData].ToString();
                            break;

                        // int.Parse with default settings accepts leading and trailing white space
                        // and a leading sign. For example, " 2 " gives 2 and "-1" gives -1, and
                        // neither is range-checked for BodyFormat.
                        case "Body Format":
                            // int.Parse throws on non-numeric text, which leaves BodyFormat at 0.
                            this.m_BodyFormat = int.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Business Phone2":
                            this.m_Business2TelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        // No other case writes m_MailingAddress, so the full mailing line always
                        // equals the business address line whenever this column is present,
                        // wherever it sits in the row.
                        case "Business Address":
                            this.m_BusinessAddress = p_objDataRow[objData].ToString();
                            // A business address also fills the mailing address. A separate
                            // mailing-address column can still replace the city, state and other
                            // parts, but not this full address line.
                            this.m_MailingAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Work City":
                            this.m_BusinessAddressCity = p_objDataRow[objData].ToString();
                            break;

                        case "Work Country":
                            this.m_BusinessAddressCountry = p_objDataRow[objData].ToString();
                            break;

                        case "Work Postal Code":
                            this.m_BusinessAddressPostalCode = p_objDataRow[objData].ToString();
                            break;

                        case "Work Post Office Box":
                            this.m_BusinessAddressPostOfficeBox = p_objDataRow[objData].ToString();
                            break;

                        case "Work State":
                            this.m_BusinessAddressState = p_objDataRow[objData].ToString();
                            break;

                        case "Work Street":
                            this.m_BusinessAddressStreet = p_objDataRow[objData].ToString();
                            break;

                        case "Business Fax":
                            this.m_BusinessFaxNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Business Home Page":
                            this.m_BusinessHomePage = p_objDataRow[objData].ToString();
                            break;

                        case "Business Telephone":
                            this.m_BusinessTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Callback Telephone":
                            this.m_CallbackTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Car Phone":
                            this.m_CarTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        // The "Keywords" column feeds Categories, so a search for the Categories
                        // source must look for this label.
                        case "Keywords":
                            this.m_Categories = p_objDataRow[objData].ToString();
                            break;

                        case "CC Addresses":
                            this.m_CC = p_objDataRow[objData].ToString();
                            break;

                        case "childrens Names":
                            this.m_Children = p_objDataRow[objData].ToString();
                            break;

                        // "Task Companies" feeds Companies, and "Contacts" feeds the separate
                        // Contacts field. Neither is split or parsed.
                        case "Task Companies":
                            this.m_Companies = p_objDataRow[objData].ToString();
                            break;

                        case "Company Last First No Space":
                            this.m_CompanyLastFirstNoSpace = p_objDataRow[objData].ToString();
                            break;

                        case "Company Last First Space Only":
                            this.m_CompanyLastFirstSpaceOnly = p_objDataRow[objData].ToString();
                            break;

                        case "Company Main Phone":
                            this.m_CompanyMainTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Company Name":
                            this.m_CompanyName = p_objDataRow[objData].ToString();
                            break;

                        case "Computer Network Name":
                            this.m_ComputerNetworkName = p_objDataRow[objData].ToString();
                            break;

                        case "Contacts":
                            this.m_Contacts = p_objDataRow[objData].ToString();
                            break;

                        case "Contact Account Name":
                            this.m_ContactAccount = p_objDataRow[objData].ToString();
                            break;

                        case "Conversation Index":
                            this.m_ConversationIndex = p_objDataRow[objData].ToString();
                            break;

                        case "Conversation Topic":
                            this.m_ConversationTopic = p_objDataRow[objData].ToString();
                            break;

                        case "Creation Date":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_CreationTime = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Customer ID":
                            this.m_CustomerID = p_objDataRow[objData].ToString();
                            break;

                        // For example, on a little-endian machine "FFFF0000" becomes the bytes FF
                        // FF 00 00, read as 65535, which the range test drops. "05000000" becomes
                        // 5, which is kept.
                        case "ContactItemData":
                            // The column text is taken in groups of 8 hex digits. Each group
                            // becomes 4 bytes read as an unsigned 32-bit integer, in the machine's
                            // byte order through BitConverter. Only values from 1 to 65534 are
                            // kept, joined with ", ". For example, on little-endian Windows,
                            // "0100000002000000" gives "1, 2", and a group of "00000000" is
                            // dropped.
                            int index = 0;
                            // temp is declared outside the switch and reused, so it holds only the
                            // text of this column.
                            temp = p_objDataRow[objData].ToString();
                            // Locals declared inside a case are scoped to the whole switch block,
                            // so names such as index, me, conFlags, imp, selma and sen must stay
                            // unique across all cases.
                            string me=null;
                            // This initial 4-byte array is replaced on every pass by the array
                            // HexString2Bytes returns.
                            byte[] byteHex = new byte[4];
                            // An empty string never reaches this loop, because the precheck skips
                            // empty text. The loop therefore runs at least once for any present
                            // column.
                            while (index < temp.Length)
                            {
                                // Substring throws ArgumentOutOfRangeException when fewer than 8
                                // characters remain. For 12 characters, the first group is
                                // processed, then Substring(8, 8) throws, and the per-column catch
                                // keeps whatever was appended so far.
                                me = temp.Substring(index,8);
                                // me is always exactly 8 characters, so HexString2Bytes never
                                // returns null here. A bad pair only zeroes the later bytes of
                                // that group, as in "01zz0000", which still reads as 1 on a
                                // little-endian machine.
                                byteHex = HexString2Bytes(me);
                                // HexString2Bytes returns 4 bytes for each 8-digit group, which is
                                // exactly what ToUInt32 needs at offset 0.
                                UInt32 i = BitConverter.ToUInt32(byteHex, 0);
                                // i is unsigned, so the lower bound only excludes 0. Values from
                                // 65535 up are dropped.
                                if (i < 65535 && i > 0)
                                    this.m_ContactItemData += i.ToString();
                                // index advances by a fixed 8, so any text after the last whole
                                // group is left to the Substring failure described above.
                                index += 8;
                                // A separator is added only after a kept value that has more text
                                // following it. A trailing group that is later rejected can
                                // therefore leave a trailing ", ".
                                if (index < temp.Length && i < 65535 && i > 0)
                                    this.m_ContactItemData += ", ";
                            }
                            break;

                        case "Department":
                            this.m_Department = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 1 Address":
                            this.m_Email1Address = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 1 Transport":
                            this.m_Email1AddressType = p_objDataRow[objData].ToString();
                            break;

                        case "Email 1 Display Name":
                            this.m_Email1DisplayName = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 2 Address":
                            this.m_Email2Address = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 2 Transport":
                            this.m_Email2AddressType = p_objDataRow[objData].ToString();
                            break;

                        case "Email 2 Display Name":
                            this.m_Email2DisplayName = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 3 Address":
                            this.m_Email3Address = p_objDataRow[objData].ToString();
                            break;

                        case "Email Address 3 Transport":
                            this.m_Email3AddressType = p_objDataRow[objData].ToString();
                            break;

                        case "Email 3 Display Name":
                            this.m_Email3DisplayName = p_objDataRow[objData].ToString();
                            break;

                        // A stored value of " 42 " parses to 42, because Int64.Parse accepts
                        // surrounding white space. The cast to string must still succeed first.
                        case "Contact File UnderId":
                            // The explicit string cast requires the column to hold a string. Any
                            // other stored type throws and leaves FileUnderId at 0.
                            this.m_FileUnderId = Int64.Parse((String)p_objDataRow[objData]);
                            break;

                        case "First Name":
                            this.m_FirstName = p_objDataRow[objData].ToString();
                            break;

                        // FlagDueBy is filled from the "Appointment Reminder Time" column, not
                        // from a flag-named column.
                        case "Appointment Reminder Time":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_FlagDueBy = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        // Any integer is stored in FlagIcon. Non-numeric text or a value beyond
                        // the int range leaves the default of 0.
                        case "PR_FLAG_ICON":
                            this.m_FlagIcon = int.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "FollowUp":
                            this.m_FlagRequest = p_objDataRow[objData].ToString();
                            break;

                        // If int.Parse of this value throws, for example for non-numeric text or a
                        // number beyond the int range, none of Read, Sent or Flags changes,
                        // because all three are assigned only after the parse.
                        case "Flags":
                            // Only bits 1 and 8 of the stored flags are kept, and all other bits
                            // are dropped. Bit 1 sets Read. Bit 8 clears Sent. For example, 9
                            // gives Flags 9, Read true and Sent false, while 4 gives Flags 0, Read
                            // false and Sent true.
                            int conFlags = int.Parse(p_objDataRow[objData].ToString());
                            // cFlags starts at 0 and gains only the bits tested below, so the
                            // stored Flags never carries other bits from the source.
                            int cFlags = 0;
                            cFlags = ((conFlags & 1) == 1) ? cFlags | 1 : cFlags;
                            this.m_Read = ((conFlags & 1) == 1) ? true : false;
                            cFlags = ((conFlags & 8) == 8) ? cFlags | 8 : cFlags;
                            this.m_Sent = ((conFlags & 8) == 8) ? false : true;
                            // Flags is written last, after Read and Sent, so all three come from
                            // the same parsed value in one pass.
                            this.m_Flags = cFlags;
                            break;

                        case "Ftp Site":
                            this.m_FTPSite = p_objDataRow[objData].ToString();
                            break;

                        // FullName and FileAs both come from this column, so a contact without
                        // "Full Name" leaves both null.
                        case "Full Name":
                            this.m_FullName = p_objDataRow[objData].ToString();
                            // FileAs has no column of its own here. It always mirrors the full
                            // name when one is present.
                            this.m_FileAs = p_objDataRow[objData].ToString();
                            break;

                        case "Last First Space Only Company":
                            // FullNameAndCompany is filled from the "Last First Space Only
                            // Company" column. LastFirstSpaceOnlyCompany itself is not set by any
                            // case.
                            this.m_FullNameAndCompany = p_objDataRow[objData].ToString();
                            break;

                        // The value is parsed twice with the same text, so both parses give the
                        // same result. For example, "2" gives 2, "5" gives 0, and "x" throws on
                        // the first parse and keeps 0.
                        case "Gender":
                            // Only 1 and 2 are kept. Every other number becomes 0, and non-numeric
                            // text leaves the default of 0.
                            this.m_Gender = int.Parse(p_objDataRow[objData].ToString()) == 1 ? 1 : int.Parse(p_objDataRow[objData].ToString()) == 2 ? 2 : 0;
                            break;

                        case "Government ID Number":
                            this.m_GovernmentIDNumber = p_objDataRow[objData].ToString();
                            break;

                        // Boolean columns such as "Has Picture" and "Hide Attachments" compare the
                        // text with "1", so a stored " 1" with a space gives false.
                        case "Has Picture":
                            this.m_HasPicture =  p_objDataRow[objData].ToString() == "1" ? true : false;
                            break;

                        case "Hide Attachments":
                            this.m_HidePaperClip = p_objDataRow[objData].ToString() == "1" ? true : false;
                            break;

                        case "Hobbies":
                            this.m_Hobby = p_objDataRow[objData].ToString();
                            break;

                        case "Home Phone2":
                            this.m_Home2TelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Home Address":
                            this.m_HomeAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Home City":
                            this.m_HomeAddressCity = p_objDataRow[objData].ToString();
                            break;

                        case "Home Country":
                            this.m_HomeAddressCountry = p_objDataRow[objData].ToString();
                            break;

                        case "Home Postal Code":
                            this.m_HomeAddressPostalCode = p_objDataRow[objData].ToString();
                            break;

                        case "Home Post Office Box":
                            this.m_HomeAddressPostOfficeBox = p_objDataRow[objData].ToString();
                            break;

                        case "Home State":
                            this.m_HomeAddressState = p_objDataRow[objData].ToString();
                            break;

                        case "Home Street":
                            this.m_HomeAddressStreet = p_objDataRow[objData].ToString();
                            break;

                        case "Home Fax":
                            this.m_HomeFaxNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Home Telephone":
                            this.m_HomeTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        // The cast needs a byte array. For example, if the cell stores text
                        // instead, the cast throws and HTMLBody stays null, even though the
                        // precheck passed.
                        case "HTML Email Body":
                             // The raw bytes are decoded with the code page from the "Internet
                             // Code Page" column, or as ISO-8859-1 when none is usable, where each
                             // byte becomes the character with the same code, 0 to 255. The column
                             // must hold a byte array, or the cast throws and HTMLBody stays null.
                             this.m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[objData]);
                            break;

                        case "IM Address":
                            this.m_IMAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Importance Level":
                            // 2 -> High, 1 -> normal, 0 ->Low
                            int imp = int.Parse(p_objDataRow[objData].ToString());
                            // Values outside 0 to 2 are ignored and keep the default of 1.
                            if (imp == 2 || imp == 1 || imp == 0)
                                this.m_Importance = imp;
                            break;

                        case "Initials":
                            this.m_Initials = p_objDataRow[objData].ToString();
                            break;

                        // InternetCodepage accepts any integer, with no check that it names a real
                        // code page.
                        case "Internet Code Page":
                            this.m_InternetCodepage = int.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Internet Free":
                            this.m_InternetFreeBusyAddress = p_objDataRow[objData].ToString();
                            break;

                        case "ISDN Number":
                            this.m_ISDNNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Job Title":
                            this.m_JobTitle = p_objDataRow[objData].ToString();
                            break;

                        case "Contact Is Journal": 
                            this.m_Journal = p_objDataRow[objData].ToString() == "1" ? true : false;
                            break;

                        case "Language":
                            this.m_Language = p_objDataRow[objData].ToString();
                            break;

                        case "Last First And Suffix":
                            this.m_LastFirstAndSuffix = p_objDataRow[objData].ToString();
                            break;

                        case "Last First No Space":
                            this.m_LastFirstNoSpace = p_objDataRow[objData].ToString();
                            break;

                        case "Last First No Space Company":
                            this.m_LastFirstNoSpaceCompany = p_objDataRow[objData].ToString();
                            break;

                        case "Last First Space Only":
                            this.m_LastFirstSpaceOnly = p_objDataRow[objData].ToString();
                            break;

                        // ModificationDate text follows the same culture-dependent parse as the
                        // other date cases. A parse failure leaves DateTime.MinValue.
                        case "Modification Date":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_LastModificationTime = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        // LastName is filled from "Surname". There is no "Last Name" case, so a
                        // column with that name falls to default and is ignored.
                        case "Surname":
                            this.m_LastName = p_objDataRow[objData].ToString();
                            break;

                        case "Business Address City":
                            // The mailing-address parts come from the "Business Address ..."
                            // columns, while the business-address parts come from the "Work ..."
                            // columns.
                            this.m_MailingAddressCity = p_objDataRow[objData].ToString();
                            break;

                        case "Business Address Country":
                            this.m_MailingAddressCountry = p_objDataRow[objData].ToString();
                            break;

                        case "Business Postal Code":
                            this.m_MailingAddressPostalCode = p_objDataRow[objData].ToString();
                            break;

                        case "Business PO Box":
                            this.m_MailingAddressPostOfficeBox = p_objDataRow[objData].ToString();
                            break;

                        case "Business Address State":
                            this.m_MailingAddressState = p_objDataRow[objData].ToString();
                            break;

                        case "Business Address Street":
                            this.m_MailingAddressStreet = p_objDataRow[objData].ToString();
                            break;

                        case "Manager Name":
                            this.m_ManagerName = p_objDataRow[objData].ToString();
                            break;

                        case "IPM Class":
                            // This overwrites the "IPM.Contact" default and is exposed through
                            // MessageClass.
                            this.m_IPMClass = p_objDataRow[objData].ToString();
                            break;

                        case "Middle Name":
                            this.m_MiddleName = p_objDataRow[objData].ToString();
                            break;

                        case "Mileage":
                            this.m_Mileage = p_objDataRow[objData].ToString();
                            break;

                        case "Mobile Phone":
                            this.m_MobileTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Contact Conf Server Names":
                            // bnField is a local copy of the column text. Trimming it later does
                            // not affect ConfServerNames, which is assigned before the prefix is
                            // removed.
                            String bnField = p_objDataRow[objData].ToString();
                            // StartsWith without a comparison argument uses the current culture.
                            // Text without this prefix leaves ConfServerNames, NetMeetingServer
                            // and NetMeetingAlias all null.
                            if (bnField.StartsWith("callto://"))
                            {
                                this.m_ConfServerNames = bnField;
                                bnField = bnField.Substring("callto://".Length);
                                String[] splitString = bnField.Split('/');
                                if (splitString.Length == 2)
                                {
                                    this.m_NetMeetingServer = splitString[0];
                                    this.m_NetMeetingAlias = splitString[1];
                                }
                            }
                            break;

                        case "Nickname":
                            this.m_NickName = p_objDataRow[objData].ToString();
                            break;

                        case "No Aging":
                            this.m_NoAging = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        case "Office Location":
                            this.m_OfficeLocation = p_objDataRow[objData].ToString();
                            break;

                        case "Organizational ID":
                            this.m_OrganizationalIDNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Global Delivery Report":
                            this.m_OriginatorDeliveryReportRequested = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        case "Other Address":
                            this.m_OtherAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Other City":
                            this.m_OtherAddressCity = p_objDataRow[objData].ToString();
                            break;

                        case "Other Country":
                            this.m_OtherAddressCountry = p_objDataRow[objData].ToString();
                            break;

                        case "Other Postal Code":
                            this.m_OtherAddressPostalCode = p_objDataRow[objData].ToString();
                            break;

                        case "Other Post Office Box":
                            this.m_OtherAddressPostOfficeBox = p_objDataRow[objData].ToString();
                            break;

                        case "Other State":
                            this.m_OtherAddressState = p_objDataRow[objData].ToString();
                            break;

                        case "Other Street":
                            this.m_OtherAddressStreet = p_objDataRow[objData].ToString();
                            break;

                        // "Primary Fax" maps to OtherFaxNumber, so no case fills a separate
                        // primary-fax field.
                        case "Primary Fax":
                            // "Primary Fax" is stored in OtherFaxNumber.
                            this.m_OtherFaxNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Other Phone":
                            this.m_OtherTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        // This case label must match the column name exactly as spelled, or the
                        // column falls through to default and is ignored.
                        case "Outllok Internal Version":
                            this.m_OutlookInternalVersion = int.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Outlook Version":
                            this.m_OutlookVersion = p_objDataRow[objData].ToString();
                            break;

                        case "Pager Phone":
                            this.m_PagerNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Personal Home Page":
                            this.m_PersonalHomePage = p_objDataRow[objData].ToString();
                            break;

                        case "Primary Telephone":
                            this.m_PrimaryTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Profession":
                            this.m_Profession = p_objDataRow[objData].ToString();
                            break;

                        case "Radio Phone":
                            this.m_RadioTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Read Receipt":
                            this.m_ReadReceiptRequested = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        // ReceivedTime is filled from the column named just "Date", while SentOn
                        // comes from "Submit date". Both fall back to DateTime.MinValue on a
                        // missing column or failed parse.
                        case "Date":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_ReceivedTime = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Reassignment Prohibited":
                            this.m_RecipientReassignmentProhibited = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        // The "Preferred By Name" column feeds ReferredBy. ReferredBy2 has its own
                        // "Contact Referred By" case.
                        case "Preferred By Name":
                            this.m_ReferredBy = p_objDataRow[objData].ToString();
                            break;

                        // ReminderSet comes from "Reminder Alarm" and is true only for the text
                        // "1". ReminderPlaySound and ReminderOverrideDefault have no case and stay
                        // false.
                        case "Reminder Alarm":
                            this.m_ReminderSet = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        case "Reminder Time":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_ReminderTime = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "RTF Compressed Body":
                            // s needs no initial value, because an out argument must be assigned
                            // by the called method before it returns.
                            string s;
                            // The column must hold a byte array. The decoded RTF text is returned
                            // through the out parameter, and whatever it returns is stored, null
                            // included.
                            GenericMessageItem.LzfuDecoderVersion2((byte[])p_objDataRow[objData],out s);
                            // Because this assignment follows the call, a decoder exception skips
                            // it and RTFBody keeps its null default.
                            this.m_RTFBody = s;
                            break;

                        case "Selected Mailing Address": //0 - None, 1 - Home, 2 - Business, 3 - Other
                            // Only 0 to 3 are accepted. Any other number keeps the default of 0.
                            int selma = int.Parse(p_objDataRow[objData].ToString());
                            if (!(selma < 0 || selma > 3))
                                this.m_SelectedMailingAddress = selma;
                            break;

                        // Columns whose names start with "Second Sender" fill the Sender* fields,
                        // while columns starting with just "Sender" fill the SentOnBehalfOf*
                        // fields.
                        case "Second Sender Address":
                            this.m_SenderEmailAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Second Sender Access Method":
                            this.m_SenderEmailType = p_objDataRow[objData].ToString();
                            break;

                        // An empty byte array is not skipped by the precheck, and
                        // BitConverter.ToString of an empty array gives "", so SenderEntryID
                        // becomes "" rather than null.
                        case "Second Sender Structure":
                            // Binary entry IDs are stored as uppercase hex without separators. For
                            // example, {0x0A, 0xFF} gives "0AFF". A non-byte-array column throws
                            // on the cast and leaves the field null.
                            this.m_SenderEntryID = (((byte[])p_objDataRow[objData]) == null) ? "" : BitConverter.ToString(((byte[])p_objDataRow[objData])).Replace("-", "");
                            break;

                        case "Second Sender Structure Name":
                            this.m_SenderName = p_objDataRow[objData].ToString();
                            break;

                        case "Sensitivity": //0 - None, 1 - Personal, 2 - Private, 3 - Confidential
                            // Only 0 to 3 are accepted. Any other number keeps the default of 0.
                            int sen = int.Parse(p_objDataRow[objData].ToString());
                            if (!(sen < 0 || sen > 3))
                                this.m_Sensitivity = sen;
                            break;

                        case "Submit date":
                            if (p_objDataRow[objData] != DBNull.Value && p_objDataRow[objData].ToString() != "")
                                this.m_SentOn = DateTime.Parse(p_objDataRow[objData].ToString());
                            break;

                        // SentOnBehalfOfEmailAddress, its type and its name are plain text copies
                        // of their columns.
                        case "Sender Address":
                            this.m_SentOnBehalfOfEmailAddress = p_objDataRow[objData].ToString();
                            break;

                        case "Sender Access Method":
                            this.m_SentOnBehalfOfEmailType = p_objDataRow[objData].ToString();
                            break;

                        // For example, bytes {0x00, 0x1F, 0xA0} give "001FA0", with two characters
                        // per byte and no separators.
                        case "Sender Structure":
                            // The same conversion is used as for the second sender structure:
                            // uppercase hex with the dashes removed.
                            this.m_SentOnBehalfOfEntryID = (((byte[])p_objDataRow[objData]) == null) ? "" : BitConverter.ToString(((byte[])p_objDataRow[objData])).Replace("-", "");
                            break;

                        case "Sender Structure Name":
                            this.m_SentOnBehalfOfName = p_objDataRow[objData].ToString();
                            break;

                        // Message Size goes through int.Parse, so it must fit in 32 bits. "1,024"
                        // throws under default number styles, because thousands separators are not
                        // allowed, and Size stays 0.
                        case "Message Size":
                            this.m_Size = int.Parse(p_objDataRow[objData].ToString());
                            break;

                        case "Spouse Name":
                            this.m_Spouse = p_objDataRow[objData].ToString();
                            break;

                        case "Email Subject":
                            this.m_Subject = p_objDataRow[objData].ToString();
                            break;

                        case "Suffix":
                            this.m_Suffix = p_objDataRow[objData].ToString();
                            break;

                        case "Telex Number":
                            this.m_TelexNumber = p_objDataRow[objData].ToString();
                            break;

                        case "Title":
                            this.m_Title = p_objDataRow[objData].ToString();
                            break;

                        // To holds the "Sent To Address" column text unchanged. It is not built
                        // from the separate Email1 to Email3 fields.
                        case "Sent To Address":
                            this.m_To = p_objDataRow[objData].ToString();
                            break;

                        case "TTY/TDD Phone":
                            this.m_TTYTDDTelephoneNumber = p_objDataRow[objData].ToString();
                            break;

                        case "User Field 1":
                            this.m_User1 = p_objDataRow[objData].ToString();
                            break;

                        case "User Field 2":
                            this.m_User2 = p_objDataRow[objData].ToString();
                            break;

                        case "User Field 3":
                            this.m_User3 = p_objDataRow[objData].ToString();
                            break;

                        case "User Field 4":
                            this.m_User4 = p_objDataRow[objData].ToString();
                            break;

                        case "User Certificate":
                            this.m_UserCertificate = p_objDataRow[objData].ToString();
                            break;

                        // For example, one entry with a 5-character name takes 10 + 2 + 10 + 33 =
                        // 55 bytes, so a blob holding it is at least 2 + 4 + 55 = 61 bytes long.
                        case "Contact User Defined Property":
                            // A new list is created each time this column is read. It is filled
                            // from a byte blob that has this layout: 2 skipped bytes, a 32-bit
                            // little-endian entry count, then for each entry 10 skipped bytes, a
                            // 16-bit length of which only the low byte is used, the name in UTF-16
                            // taking length*2 bytes, and 18 + length*3 further bytes that are
                            // skipped.
                            this.m_UserProperties = new ArrayList();
                            // The list is assigned before this cast, so a cell that is not a byte
                            // array throws here and leaves UserProperties as an empty list, not
                            // null.
                            byte[] tempData = (byte[])p_objDataRow[objData];
                            // One UDefProp instance is created before the loop, and its name and
                            // value are assigned again on every pass.
                            UDefProp pp = new UDefProp();
                            // tempArr refers to the same list as m_UserProperties, so adding to it
                            // fills the field.
                            ArrayList tempArr = m_UserProperties;
                            // The stream wraps tempData directly, so positions below are offsets
                            // into the column's byte array.
                            MemoryStream mstemp;
                            BinaryReader bintemp;
                            // count holds the entry count taken from the blob, and length holds
                            // the name length in characters for the current entry.
                            int count = 0;
                            int length = 0;
                            // The stream and reader are read from memory only and are not disposed
                            // here.
                            mstemp = new MemoryStream(tempData);
                            // BinaryReader always reads multi-byte numbers in little-endian order,
                            // whatever the machine's byte order.
                            bintemp = new BinaryReader(mstemp);
                            // MemoryStream allows a position past the end, so a blob shorter than
                            // 2 bytes fails only at the next read. An empty array gets this far
                            // and then throws on ReadInt32, leaving an empty list.
                            mstemp.Position += 2;
                            // A negative or zero count makes the loop below not run at all, so the
                            // list stays empty without an error.
                            count = bintemp.ReadInt32();
                            int cnt;
                            // Entries are read in blob order, and only matching entries are added,
                            // so list order follows blob order with the non-matching names
                            // skipped.
                            for (cnt = 0; cnt < count; ++cnt)
                            {
                                // The 10-byte header before each name is skipped unread. Its
                                // content does not affect what is stored.
                                mstemp.Position += 10;
                                // Masking with 0xff limits the name to 255 characters. For
                                // example, a stored length of 0x0105 is read as 5.
                                length = bintemp.ReadInt16() & 0xff;
                                // ReadBytes returns fewer bytes, without throwing, when the stream
                                // ends early, so a truncated last name decodes shorter, and the
                                // next ReadInt16 then throws.
                                pp.name = Encoding.Unicode.GetString(bintemp.ReadBytes(length * 2));
                                // A property is added only when the row also has a column named
                                // after it with a non-null value. The value is taken from that
                                // column, not from the blob.
                                if (p_objDataRow.Table.Columns.Contains(pp.name) && p_objDataRow[pp.name] != DBNull.Value)
                                {
                                    // The value is the column's ToString text, so a number or date
                                    // column gives its default string form.
                                    pp.value = p_objDataRow[pp.name].ToString();
                                    tempArr.Add(pp);
                                }
                                // The skip after the name is 18 + length*3 bytes. For example, a
                                // 5-character name is followed by 33 skipped bytes before the next
                                // entry's 10-byte header. If the blob is shorter than the count
                                // claims, the reader throws and the list keeps the entries added
                                // so far.
                                mstemp.Position += 18 + length * 3;

                            }
                            // Any exception inside the loop skips to the per-column catch, so
                            // entries added before the failure stay in the list.
                            break;

                        case "Webpage":
                            this.m_WebPage = p_objDataRow[objData].ToString();
                            break;

                        case "Yomi Company Name":
                            this.m_YomiCompanyName = p_objDataRow[objData].ToString();
                            break;

                        case "Yomi First Name":
                            this.m_YomiFirstName = p_objDataRow[objData].ToString();
                            break;

                        case "Yomi Last Name":
                            this.m_YomiLastName = p_objDataRow[objData].ToString();
                            break;

                        // ReplyRequested and ResponseRequested are independent, each true only for
                        // the exact text "1" in its own column.
                        case "Reply Requested":
                            this.m_ReplyRequested = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        case "Response Requested":
                            this.m_ResponseRequested = (p_objDataRow[objData].ToString() == "1") ? true : false;
                            break;

                        case "Reminder Minutes Before Appointment Start":
                            // These Int64 fields require a string column and text that parses.
                            // Anything else leaves 0.
                            this.m_ReminderMinutesBeforeStart = Int64.Parse((String)p_objDataRow[objData]);
                            break;

                        case "Task Mode":
                            this.m_TaskMode = Int64.Parse((String)p_objDataRow[objData]);
                            break;

                        case "Fax2 Email Address":
                            // These direct string casts throw for non-string column types, which
                            // leaves the field null.
                            this.m_Fax2EmailAddress = (String)p_objDataRow[objData];
                            break;

                        case "Fax3 Email Address":
                            this.m_Fax3EmailAddress = (String)p_objDataRow[objData];
                            break;

                        case "Fax1 Email Address":
                            this.m_Fax1EmailAddress = (String)p_objDataRow[objData];
                            break;

                        case "Fax2 Addr Type":
                            this.m_Fax2AddrType = (String)p_objDataRow[objData];
                            break;

                        case "Fax3 Addr Type":
                            this.m_Fax3AddrType = (String)p_objDataRow[objData];
                            break;

                        case "Fax1 Addr Type":
                            this.m_Fax1AddrType = (String)p_objDataRow[objData];
                            break;

                        case "Fax2 Original Display Name":
                            this.m_Fax2OriginalDisplayName = (String)p_objDataRow[objData];
                            break;

                        case "Fax3 Original Display Name":
                            this.m_Fax3OriginalDisplayName = (String)p_objDataRow[objData];
                            break;

                        case "Fax1 Original Display Name":
                            this.m_Fax1OriginalDisplayName = (String)p_objDataRow[objData];
                            break;

                        // The direct casts in these cases require string cells, just like the
                        // Int64 cases below.
                        case "Contact Referred By":
                            this.m_ReferredBy2 = (String)p_objDataRow[objData];
                            break;

                        case "Work Address Country Code":
                            this.m_WorkAddressCountryCode = (String)p_objDataRow[objData];
                            break;

                        case "Home Address Country Code":
                            this.m_HomeAddressCountryCode = (String)p_objDataRow[objData];
                            break;

                        case "Other Address Country Code":
                            this.m_OtherAddressCountryCode = (String)p_objDataRow[objData];
                            break;

                        case "Address Country Code":
                            this.m_AddressCountryCode = (String)p_objDataRow[objData];
                            break;

                        case "Location":
                            this.m_Location = (String)p_objDataRow[objData];
                            break;

                        // ContactCharSet stores the parsed number only, with no check that it
                        // names a known character set.
                        case "Contact CharSet":
                            this.m_ContactCharSet = Int64.Parse((String)p_objDataRow[objData]);
                            break;

                        // ConfDefServerIndex is stored as a number and is not checked against the
                        // servers in ConfServerNames.
                        case "Contact Conf Def Server Index":
                            this.m_ConfDefServerIndex = Int64.Parse((String)p_objDataRow[objData]);
                            break;

                        // Columns without a case, including names that differ only in spacing or
                        // capitals, reach default and change nothing.
                        default:
                            // Each column leaves the switch through break or through the
                            // exception, and either way the loop goes on with the next column.
                            break;
                    }
                }
                catch (Exception)
                {
                }
            }
	        // Returns true even when some columns failed. Per-column errors are never reported to
	        // the caller.
	        return true;
        }
    }
}

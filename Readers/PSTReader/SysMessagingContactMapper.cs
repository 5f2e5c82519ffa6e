/*
 * Builds a contact item from one row of a recovered message table. The constructor creates the
 * ContactItem on the shared params object, resets every field to a default, walks the row's
 * columns and copies each recognised column into a field, then reads the attachments. Each case
 * converts its cell in one of four ways: text through ToString() or a (string) cast, numbers
 * through int or Int64 parsing, dates through DateTime.Parse, and raw bytes through hex
 * formatting, text decoding or binary reading. Column names alone choose the target field, and
 * several columns feed fields whose names differ from theirs. A failing column is logged and
 * skipped, and the rest of the row is still read.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

namespace PrinoVex.Recovery.Email
{
    using TORTEZA.SysMessagingItems;

    /// <summary>
    /// This class is written to map teh System.Data.DataRow containing Msg items to a <code>SysMessagingItems.ContactItem</code> item
    /// </summary>
    [Serializable()]
    public class SysMessagingContactMapper : SysMessagingMapper
    {
        /// <summary>
        /// Cpnstructor
        /// </summary>
        /// <param name="p_objSysItemParams">SysItem params structiure context</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SysMessagingContactMapper(SysItemMapperParams p_objSysItemParams)
        {
            // The contact is created and stored on the params object before any reading, so the
            // caller gets a ContactItem back even if row parsing stops early.
            p_objSysItemParams.m_objContact = new TORTEZA.SysMessagingItems.ContactItem();
            // Defaults must be applied before the row is read. Any column that is absent or empty
            // is skipped later and keeps the value set here.
            initialize(p_objSysItemParams.m_objContact);
            // This returns false for a null row. The result is not checked, so a null row yields a
            // contact that holds only the defaults.
            readContactProperties(p_objSysItemParams.m_objContact, p_objSysItemParams.m_objDataRow);
            // Attachments are read last, after all row-based properties are set on the contact.
            readAttachments(p_objSysItemParams.m_objContact, p_objSysItemParams.m_Attachments);
        }

        /// <summary>
        /// This sets every contact field to a known default so that values from columns missing in
        /// this row are predictable. Most strings become null, dates become DateTime.MinValue, and
        /// flags become false. The exceptions are Flags = 1, Importance = 1, Sent = true and
        /// IPMClass = "IPM.Contact".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialize(TORTEZA.SysMessagingItems.ContactItem p_oContact)
        {
            // _Reserved4 and _Reserved5 are zeroed along with everything else. No case in
            // readContactProperties writes either of them, so they are still 0 after the row has
            // been mapped.
            p_oContact._Reserved4 = 0;
            p_oContact._Reserved5 = 0;
            // Boolean fields start false. Each matching "1"-only test below can turn one true only
            // for the exact text "1". Any other non-empty text writes false explicitly, which is
            // the same as the default.
            p_oContact.AlternateRecipientAllowed = false;
            // Every date starts at DateTime.MinValue. The date cases write a value only after
            // DateTime.Parse accepts the text, so MinValue after mapping means the date was
            // absent, empty or could not be parsed.
            p_oContact.Anniversary = DateTime.MinValue;
            p_oContact.AssistantName = null;
            p_oContact.AssistantTelephoneNumber = null;
            p_oContact.AutoForwarded = false;
            // Text fields start as null, not as empty strings. Empty cells are skipped before the
            // switch, so a field filled straight from a column is either null or non-empty text.
            p_oContact.BCC = null;
            p_oContact.BillingInformation = null;
            p_oContact.Birthday = DateTime.MinValue;
            // Body is filled only from the "Plain Text Email Body" column. HTMLBody and RTFBody
            // come from separate byte columns, and all three are stored independently of one
            // another.
            p_oContact.Body = null;
            p_oContact.BodyFormat = 0;
            p_oContact.Business2TelephoneNumber = null;
            // Business address parts come from the "Work City", "Work Country", "Work Postal
            // Code", "Work Post Office Box", "Work State" and "Work Street" columns. They do not
            // come from the "Business Address ..." columns, which fill the MailingAddress parts.
            p_oContact.BusinessAddress = null;
            p_oContact.BusinessAddressCity = null;
            p_oContact.BusinessAddressCountry = null;
            p_oContact.BusinessAddressPostalCode = null;
            p_oContact.BusinessAddressPostOfficeBox = null;
            p_oContact.BusinessAddressState = null;
            p_oContact.BusinessAddressStreet = null;
            p_oContact.BusinessFaxNumber = null;
            p_oContact.BusinessHomePage = null;
            p_oContact.BusinessTelephoneNumber = null;
            p_oContact.CallbackTelephoneNumber = null;
            p_oContact.CarTelephoneNumber = null;
            // Categories is filled from the "Keywords" column as a single string, exactly as the
            // cell's text gives it.
            p_oContact.Categories = null;
            p_oContact.CC = null;
            p_oContact.Children = null;
            p_oContact.Companies = null;
            // No case writes CompanyAndFullName, so it stays null. The "Last First Space Only
            // Company" column goes to FullNameAndCompany instead.
            p_oContact.CompanyAndFullName = null;
            p_oContact.CompanyLastFirstNoSpace = null;
            p_oContact.CompanyLastFirstSpaceOnly = null;
            p_oContact.CompanyMainTelephoneNumber = null;
            p_oContact.CompanyName = null;
            p_oContact.ComputerNetworkName = null;
            p_oContact.ContactAccount = null;
            // ConversationIndex stays null unless the "Conversation Index" cell is a byte array. A
            // text cell with any content leaves it null, because that case checks the runtime type
            // before converting.
            p_oContact.ConversationIndex = null;
            p_oContact.ConversationTopic = null;
            p_oContact.CreationTime = DateTime.MinValue;
            p_oContact.CustomerID = null;
            // The "ContactItemData" case appends with +=. C# string concatenation treats null as
            // empty, so starting from null leaves only the appended text: null + "1" gives "1". If
            // every 8-digit group is dropped, nothing is appended and the field stays null.
            p_oContact.ContactItemData = null;
            p_oContact.DeferredDeliveryTime = DateTime.MinValue;
            p_oContact.DeleteAfterSubmit = false;
            p_oContact.Department = null;
            p_oContact.DownloadPictures = false;
            // The three email slots are filled in parallel. "Email Address N Address" goes to
            // EmailNAddress, "Email Address N Transport" goes to EmailNAddressType, and "Email N
            // Display Name" goes to EmailNDisplayName, for N from 1 to 3.
            p_oContact.Email1Address = null;
            p_oContact.Email1AddressType = null;
            p_oContact.Email1DisplayName = null;
            // No column case writes Email1EntryID, Email2EntryID or Email3EntryID, so all three
            // stay null after mapping.
            p_oContact.Email1EntryID = null;
            p_oContact.Email2Address = null;
            p_oContact.Email2AddressType = null;
            p_oContact.Email2DisplayName = null;
            p_oContact.Email2EntryID = null;
            p_oContact.Email3Address = null;
            p_oContact.Email3AddressType = null;
            p_oContact.Email3DisplayName = null;
            p_oContact.Email3EntryID = null;
            // EntryID has no matching column case and stays null here.
            p_oContact.EntryID = null;
            p_oContact.ExpiryTime = DateTime.MinValue;
            // FileAs is filled by the "Full Name" column, not by a column named for it.
            p_oContact.FileAs = null;
            p_oContact.FileUnderId = 0;
            p_oContact.FirstName = null;
            // Flags starts at 1. A "Flags" column replaces it outright and also derives UnRead and
            // Sent from it.
            p_oContact.Flags = 1;
            p_oContact.FlagDueBy = DateTime.MinValue;
            // FlagIcon is filled from "PR_FLAG_ICON" through int.Parse. Text that is not a number,
            // or that lies outside the int range, throws; the failure is logged and FlagIcon stays
            // 0.
            p_oContact.FlagIcon = 0;
            p_oContact.FlagRequest = null;
            // No case writes FlagStatus, so it stays 0 whatever the "Flags" or "FollowUp" columns
            // hold.
            p_oContact.FlagStatus = 0;
            p_oContact.FTPSite = null;
            p_oContact.FullName = null;
            // FullNameAndCompany is filled from the "Last First Space Only Company" column.
            p_oContact.FullNameAndCompany = null;
            // Gender 0 has two meanings after mapping. It can mean there was no Gender column, or
            // a number other than 1 or 2, because the Gender case maps every other number to 0.
            p_oContact.Gender = 0;
            p_oContact.GovernmentIDNumber = null;
            // HasPicture and HidePaperClip follow the same "1"-only rule. HidePaperClip reads the
            // "Hide Attachments" column.
            p_oContact.HasPicture = false;
            p_oContact.HidePaperClip = false;
            p_oContact.Hobby = null;
            p_oContact.Home2TelephoneNumber = null;
            p_oContact.HomeAddress = null;
            p_oContact.HomeAddressCity = null;
            p_oContact.HomeAddressCountry = null;
            p_oContact.HomeAddressPostalCode = null;
            p_oContact.HomeAddressPostOfficeBox = null;
            p_oContact.HomeAddressState = null;
            p_oContact.HomeAddressStreet = null;
            p_oContact.HomeFaxNumber = null;
            p_oContact.HomeTelephoneNumber = null;
            // HTMLBody is filled only from a byte-array cell. A text cell throws at the (byte[])
            // cast, the failure is logged, and HTMLBody stays null.
            p_oContact.HTMLBody = null;
            p_oContact.IMAddress = null;
            // This is only the default. An "IPM Class" column in the row overwrites it.
            p_oContact.IPMClass = "IPM.Contact";
            // The class-type enum is set here and set again at the start of readContactProperties.
            // It is therefore Contact for every row this mapper handles, even when the "IPM Class"
            // text names another class.
            p_oContact.m_objIPMClassType = IPMClassType.Contact;
            // Importance defaults to 1. The "Importance Level" column only replaces it with a
            // value from 0 to 2.
            p_oContact.Importance = 1;
            p_oContact.Initials = null;
            // InternetCodepage stores the parsed "Internet Code Page" value. The HTML decode
            // receives the row rather than the contact, so the order in which these two columns
            // are visited does not change HTMLBody.
            p_oContact.InternetCodepage = 0;
            p_oContact.InternetFreeBusyAddress = null;
            p_oContact.ISDNNumber = null;
            p_oContact.JobTitle = null;
            p_oContact.Journal = false;
            p_oContact.Language = null;
            p_oContact.LastFirstAndSuffix = null;
            p_oContact.LastFirstNoSpace = null;
            p_oContact.LastFirstNoSpaceAndSuffix = null;
            p_oContact.LastFirstNoSpaceCompany = null;
            p_oContact.LastFirstSpaceOnly = null;
            p_oContact.LastFirstSpaceOnlyCompany = null;
            // LastModificationTime comes from "Modification Date", and CreationTime comes from
            // "Creation Date". Both use the same culture-dependent parse as the other dates.
            p_oContact.LastModificationTime = DateTime.MinValue;
            p_oContact.LastName = null;
            p_oContact.LastNameAndFirstName = null;
            // MailingAddress is set only as a copy of the "Business Address" text. Its parts come
            // from separate columns, and nothing here keeps the whole address and its parts
            // consistent with each other.
            p_oContact.MailingAddress = null;
            // Mailing address parts come from "Business Address City", "Business Address Country",
            // "Business Postal Code", "Business PO Box", "Business Address State" and "Business
            // Address Street".
            p_oContact.MailingAddressCity = null;
            p_oContact.MailingAddressCountry = null;
            p_oContact.MailingAddressPostalCode = null;
            p_oContact.MailingAddressPostOfficeBox = null;
            p_oContact.MailingAddressState = null;
            p_oContact.MailingAddressStreet = null;
            p_oContact.ManagerName = null;
            p_oContact.MiddleName = null;
            // Mileage is stored as text, not as a number, so it keeps whatever the cell's text
            // was.
            p_oContact.Mileage = null;
            p_oContact.MobileTelephoneNumber = null;
            // Modified has no matching column case and stays false.
            p_oContact.Modified = false;
            p_oContact.NetMeetingAlias = null;
            p_oContact.NetMeetingServer = null;
            p_oContact.NickName = null;
            p_oContact.NoAging = false;
            p_oContact.OfficeLocation = null;
            p_oContact.OrganizationalIDNumber = null;
            // OriginatorDeliveryReportRequested is filled from the "Global Delivery Report"
            // column, using the same "1"-only rule.
            p_oContact.OriginatorDeliveryReportRequested = false;
            p_oContact.OtherAddress = null;
            p_oContact.OtherAddressCity = null;
            p_oContact.OtherAddressCountry = null;
            p_oContact.OtherAddressPostalCode = null;
            p_oContact.OtherAddressPostOfficeBox = null;
            p_oContact.OtherAddressState = null;
            p_oContact.OtherAddressStreet = null;
            // OtherFaxNumber is filled from the column named "Primary Fax".
            p_oContact.OtherFaxNumber = null;
            p_oContact.OtherTelephoneNumber = null;
            p_oContact.OutlookInternalVersion = 0;
            p_oContact.OutlookVersion = null;
            p_oContact.PagerNumber = null;
            p_oContact.PersonalHomePage = null;
            p_oContact.PrimaryTelephoneNumber = null;
            p_oContact.Profession = null;
            p_oContact.RadioTelephoneNumber = null;
            p_oContact.ReadReceiptRequested = false;
            // The four ReceivedBy and ReceivedOnBehalfOf fields have no matching column case, so
            // they stay null.
            p_oContact.ReceivedByEntryID = null;
            p_oContact.ReceivedByName = null;
            p_oContact.ReceivedOnBehalfOfEntryID = null;
            p_oContact.ReceivedOnBehalfOfName = null;
            // ReceivedTime is filled from the column named "Date".
            p_oContact.ReceivedTime = DateTime.MinValue;
            p_oContact.RecipientReassignmentProhibited = false;
            // ReferredBy comes from "Preferred By Name". The separate ReferredBy2 field comes from
            // "Contact Referred By", so the two fields can differ.
            p_oContact.ReferredBy = null;
            // Of the reminder fields, only ReminderSet (from "Reminder Alarm"), ReminderTime and
            // ReminderMinutesBeforeStart have column cases. ReminderOverrideDefault,
            // ReminderPlaySound and ReminderSoundFile keep these defaults.
            p_oContact.ReminderOverrideDefault = false;
            p_oContact.ReminderPlaySound = false;
            p_oContact.ReminderSet = false;
            p_oContact.ReminderSoundFile = null;
            p_oContact.ReminderTime = DateTime.MinValue;
            // ReplyRecipientNames has no column case and stays null.
            p_oContact.ReplyRecipientNames = null;
            p_oContact.RTFBody = null;
            // SelectedMailingAddress accepts only the numbers 0 to 3. For example, "3" stores 3,
            // while "5" is parsed without error and ignored, which leaves this 0.
            p_oContact.SelectedMailingAddress = 0;
            // The Sender fields come from the "Second Sender ..." columns. The SentOnBehalfOf
            // fields further down come from the plain "Sender ..." columns.
            p_oContact.SenderEmailAddress = null;
            p_oContact.SenderEmailType = null;
            p_oContact.SenderEntryID = null;
            p_oContact.SenderName = null;
            p_oContact.Sensitivity = 0;
            // Sent defaults to true. It becomes false only when a "Flags" column has bit 8 set.
            p_oContact.Sent = true;
            // SentOn is filled from the "Submit date" column, whose lowercase d must match
            // exactly.
            p_oContact.SentOn = DateTime.MinValue;
            p_oContact.SentOnBehalfOfEmailAddress = null;
            p_oContact.SentOnBehalfOfEmailType = null;
            p_oContact.SentOnBehalfOfEntryID = null;
            p_oContact.SentOnBehalfOfName = null;
            // Size is an int, so a "Message Size" value above int.MaxValue throws
            // OverflowException in int.Parse. The failure is logged and Size stays 0.
            p_oContact.Size = 0;
            p_oContact.Spouse = null;
            p_oContact.Subject = null;
            // Submitted has no column case and stays false.
            p_oContact.Submitted = false;
            p_oContact.Suffix = null;
            p_oContact.TelexNumber = null;
            p_oContact.Title = null;
            // To is filled from the "Sent To Address" column; CC and BCC come from "CC Addresses"
            // and "BCC Addresses".
            p_oContact.To = null;
            p_oContact.TTYTDDTelephoneNumber = null;
            // UnRead depends on whether a "Flags" column exists. Without one, UnRead stays false
            // here while Sent stays true. With Flags = 0 both become true, so a present-but-zero
            // Flags column and a missing one give different UnRead values.
            p_oContact.UnRead = false;
            p_oContact.User1 = null;
            p_oContact.User2 = null;
            p_oContact.User3 = null;
            p_oContact.User4 = null;
            p_oContact.UserCertificate = null;
            // UserProperties stays null when the row has no "Contact User Defined Property"
            // column. When that column exists, it becomes a list, which may be empty, so null and
            // an empty list mean different things.
            p_oContact.UserProperties = null;
            // VotingOptions and VotingResponse have no column case and stay null.
            p_oContact.VotingOptions = null;
            p_oContact.VotingResponse = null;
            p_oContact.WebPage = null;
            p_oContact.YomiCompanyName = null;
            p_oContact.YomiFirstName = null;
            p_oContact.YomiLastName = null;
            p_oContact.ReplyRequested = false;
            p_oContact.ResponseRequested = false;
            // ReminderMinutesBeforeStart, TaskMode, ContactCharSet and ConfDefServerIndex are
            // filled through Int64.Parse on a (string) cast. A failure leaves them 0.
            p_oContact.ReminderMinutesBeforeStart = 0;
            p_oContact.TaskMode = 0;
            p_oContact.Fax2EmailAddress = null;
            p_oContact.Fax3EmailAddress = null;
            p_oContact.Fax1EmailAddress = null;
            p_oContact.Fax2AddrType = null;
            p_oContact.Fax3AddrType = null;
            p_oContact.Fax1AddrType = null;
            p_oContact.Fax2OriginalDisplayName = null;
            p_oContact.Fax3OriginalDisplayName = null;
            p_oContact.Fax1OriginalDisplayName = null;
            // ReferredBy2 is a separate field from ReferredBy and is filled only from "Contact
            // Referred By".
            p_oContact.ReferredBy2 = null;
            p_oContact.WorkAddressCountryCode = null;
            p_oContact.HomeAddressCountryCode = null;
            p_oContact.OtherAddressCountryCode = null;
            // Each of the four country-code fields comes from a column with the same wording. The
            // value is copied as text, without any check on its format.
            p_oContact.AddressCountryCode = null;
            p_oContact.Location = null;
            p_oContact.ContactCharSet = 0;
            p_oContact.ConfDefServerIndex = 0;
            p_oContact.ConfServerNames = null;

        }

        /// <summary>
        /// This converts a string of hex digit pairs into bytes, for example "0A1B" gives { 0x0A,
        /// 0x1B }. A null input or an odd-length input returns null. An empty string returns an
        /// empty array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] HexString2Bytes(string hexString)
        {
            if (hexString == null) return null;

            // Length counts UTF-16 characters, and two characters make one byte. For example,
            // "0A1" has length 3 and is rejected below.
            int lengthOfString = hexString.Length;
            // An odd length cannot split into two-character pairs, so the whole input is rejected
            // rather than truncated.
            if (lengthOfString % 2 == 1) return null;

            // The byte count is half the character count. For example, 8 characters give 4 bytes.
            int actualLengthOfBytes = lengthOfString / 2;
            // The runtime zero-fills a new byte array, which is why positions after a parse
            // failure read as 0.
            byte[] bytespace = new byte[actualLengthOfBytes];

            // If a pair is not valid hex, the loop stops there. Bytes already parsed are kept and
            // the rest stay zero, so "0AZZ" gives { 0x0A, 0x00 }.
            try
            {
                // The != test is exact, because past the odd-length check the byte count comes
                // from an even length; index runs from 0 to count − 1.
                for (int index = 0; index != actualLengthOfBytes; ++index)
                {
                    // NumberStyles.HexNumber allows leading and trailing white space but no sign
                    // and no "0x" prefix. So " A" reads as 0x0A, while "0x" throws because 'x' is
                    // not a hex digit. Two hex digits are at most 0xFF, so the cast to byte never
                    // loses bits.
                    bytespace[index] = (byte)int.Parse(hexString.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);
                }
            }
            catch (Exception) { }
            // Once the null and odd checks are passed, the result always has exactly half the
            // input length, even when parsing stopped early.
            return bytespace;
        }

        /// <summary>
        /// read all the Contact item properties
        /// </summary>
        /// <param name="p_oContact">Contact item</param>
        /// <param name="p_objDataRow">Data Row of record in table</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readContactProperties(TORTEZA.SysMessagingItems.ContactItem p_oContact, System.Data.DataRow p_objDataRow)
        {
            if (p_objDataRow == null)
                return false;
            // This sets the class type again, independent of the "IPM Class" string column, which
            // only changes IPMClass.
            p_oContact.m_objIPMClassType = IPMClassType.Contact;

            // Each field has at most one case that writes it. The cases that need another column,
            // user properties and the HTML encoding, read that column from the row directly. So
            // the table's column order does not change the result.
            foreach (System.Data.DataColumn dataColumn in p_objDataRow.Table.Columns)
            {
                // The try is placed per column so that a parse or cast failure in one column does
                // not abandon the remaining columns.
                try
                {
                    // DBNull and empty-text values are skipped here. Because of this, every case
                    // below sees a non-empty value, and the contact field keeps its default from
                    // initialize.
                    if (p_objDataRow[dataColumn] == System.DBNull.Value || string.IsNullOrEmpty(p_objDataRow[dataColumn].ToString()))
                        continue;
                    // The string switch compares names ordinally and case-sensitively, so "Submit
                    // date" and "Submit Date" are different columns. Names with no case pass
                    // through without any effect.
                    switch (dataColumn.ColumnName)
                    {
                        case "IsDeleted":
                            // This is a direct cast, so the column must hold a boolean. Any other
                            // type throws and is logged.
                            p_oContact.IsDeleted = (bool)p_objDataRow[dataColumn];
                            break;
                        case "PrAlternate Recipient Allowed":
                            // Flag-like text columns count as true only when the text is exactly
                            // "1". Values such as "True" or "2" give false.
                            p_oContact.AlternateRecipientAllowed = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Anniversary":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                // DateTime.Parse uses the current culture, so the same stored text
                                // can parse differently, or fail, on machines with different
                                // regional settings. A failure is logged and the default
                                // DateTime.MinValue is kept.
                                p_oContact.Anniversary = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Assistant Name":
                            // Plain text cases store the cell's ToString(). For a non-string cell
                            // that is its default text form; an int cell holding 42 becomes "42".
                            p_oContact.AssistantName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Assistant Phone":
                            p_oContact.AssistantTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "BCC Addresses":
                            p_oContact.BCC = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Billing Information":
                            p_oContact.BillingInformation = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Birthday":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                p_oContact.Birthday = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Plain Text Email Body":
                            p_oContact.Body = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Body Format":
                            // A non-numeric value throws inside int.Parse. The failure is logged
                            // and BodyFormat stays 0.
                            p_oContact.BodyFormat = int.Parse(p_objDataRow[dataColumn].ToString());
                            break;
                        case "Business Phone2":
                            p_oContact.Business2TelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Address":
                            p_oContact.BusinessAddress = p_objDataRow[dataColumn].ToString();
                            // A business address also fills MailingAddress. A later column that
                            // sets MailingAddress* parts does not undo this.
                            p_oContact.MailingAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work City":
                            // The "Work ..." columns fill the BusinessAddress parts, while the
                            // "Business Address ..." columns fill the MailingAddress parts.
                            p_oContact.BusinessAddressCity = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work Country":
                            p_oContact.BusinessAddressCountry = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work Postal Code":
                            p_oContact.BusinessAddressPostalCode = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work Post Office Box":
                            p_oContact.BusinessAddressPostOfficeBox = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work State":
                            p_oContact.BusinessAddressState = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Work Street":
                            p_oContact.BusinessAddressStreet = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Fax":
                            p_oContact.BusinessFaxNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Home Page":
                            p_oContact.BusinessHomePage = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Telephone":
                            p_oContact.BusinessTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Callback Telephone":
                            p_oContact.CallbackTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Car Phone":
                            p_oContact.CarTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Keywords":
                            p_oContact.Categories = p_objDataRow[dataColumn].ToString();
                            break;
                        case "CC Addresses":
                            p_oContact.CC = p_objDataRow[dataColumn].ToString();
                            break;
                        case "childrens Names":
                            // The column name "childrens Names" starts with a lowercase c, and the
                            // match is exact.
                            p_oContact.Children = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Task Companies":
                            // Companies is filled from the "Task Companies" column.
                            p_oContact.Companies = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Company Last First No Space":
                            p_oContact.CompanyLastFirstNoSpace = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Company Last First Space Only":
                            p_oContact.CompanyLastFirstSpaceOnly = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Company Main Phone":
                            p_oContact.CompanyMainTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Company Name":
                            p_oContact.CompanyName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Computer Network Name":
                            p_oContact.ComputerNetworkName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contacts":
                            // initialize does not reset Contacts, so without this column it keeps
                            // whatever a new ContactItem starts with.
                            p_oContact.Contacts = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contact Account Name":
                            p_oContact.ContactAccount = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Conversation Index":
                            // This has its own try block, so a failure here is swallowed silently
                            // and is not logged like the other columns.
                            try
                            {
                                // Only raw byte arrays are converted. Any other value type leaves
                                // ConversationIndex null.
                                if (p_objDataRow[dataColumn].GetType().ToString().ToLower().Equals("system.byte[]"))
                                {
                                    // The bytes become uppercase hex with no separators. For
                                    // example { 0x0A, 0xFF } gives "0AFF".
                                    p_oContact.ConversationIndex = System.BitConverter.ToString((byte[])p_objDataRow[dataColumn]).Replace("-", "");
                                }
                            }
                            catch { }
                            break;
                        case "Conversation Topic":
                            p_oContact.ConversationTopic = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Creation Date":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                p_oContact.CreationTime = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Customer ID":
                            p_oContact.CustomerID = p_objDataRow[dataColumn].ToString();
                            break;
                        case "ContactItemData":
                            {
                                // The text is read as consecutive 8-hex-digit groups. Each group
                                // gives 4 bytes, which are read as one UInt32 in machine byte
                                // order (little-endian on Windows). For example "01000000" gives 1
                                // and "E8030000" gives 1000.
                                int i = 0;
                                // For example, "0100000000000000" gives "1, ". The first group is
                                // kept and is followed by more text, so a separator is added; the
                                // second group is 0 and is dropped, so nothing follows the
                                // separator.
                                string add_data = p_objDataRow[dataColumn].ToString();
                                string str = null;
                                // The 4-byte array is replaced on the first pass. Every group is 8
                                // characters, so HexString2Bytes always returns exactly 4 bytes
                                // and never null, and ToUInt32 always has enough bytes to read.
                                byte[] by = new byte[4];

                                while (i < add_data.Length)
                                {
                                    // If the length is not a multiple of 8, the last Substring
                                    // throws. The exception reaches the column catch and is
                                    // logged, but the values appended before it stay in
                                    // ContactItemData.
                                    str = add_data.Substring(i, 8);

                                    by = HexString2Bytes(str);
                                    // Invalid hex inside a group does not throw. HexString2Bytes
                                    // stops at the bad pair and leaves zeros, so "0AZZ0000" reads
                                    // the bytes { 0x0A, 0, 0, 0 } and gives 10.
                                    uint uint_val = System.BitConverter.ToUInt32(by, 0);

                                    // Only values from 1 to 65534 are kept. Zero and larger values
                                    // are dropped without a trace.
                                    if (uint_val < 65535 && uint_val > 0)
                                     p_oContact.ContactItemData += uint_val.ToString();

                                    i += 8;

                                    // A separator is added only after a value that was kept and
                                    // only when more text follows. So "0100000002000000" gives "1,
                                    // 2", while a dropped group adds nothing.
                                    if (i < add_data.Length && uint_val < 65535 && uint_val > 0)
                                        p_oContact.ContactItemData += ", ";
                                }

                                break;
                            }
                        case "Department":
                            p_oContact.Department = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 1 Address":
                            // The address text is stored as given. The matching Transport column
                            // is stored separately as the address type, with no check that the two
                            // agree.
                            p_oContact.Email1Address = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 1 Transport":
                            p_oContact.Email1AddressType = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email 1 Display Name":
                            p_oContact.Email1DisplayName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 2 Address":
                            p_oContact.Email2Address = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 2 Transport":
                            p_oContact.Email2AddressType = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email 2 Display Name":
                            p_oContact.Email2DisplayName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 3 Address":
                            p_oContact.Email3Address = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Address 3 Transport":
                            p_oContact.Email3AddressType = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email 3 Display Name":
                            p_oContact.Email3DisplayName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contact File UnderId":
                            // This is a direct string cast. A column typed as anything other than
                            // string throws and is logged, and FileUnderId stays 0. The same rule
                            // applies to every case below that casts with (string).
                            p_oContact.FileUnderId = Int64.Parse((string)p_objDataRow[dataColumn]);
                            break;
                        case "First Name":
                            p_oContact.FirstName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Appointment Reminder Time":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                // The reminder-time column fills FlagDueBy, not ReminderTime.
                                // ReminderTime comes from the "Reminder Time" column.
                                p_oContact.FlagDueBy = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "PR_FLAG_ICON"://-----for FlagIcon field-----
                            // int.Parse with its default style accepts surrounding white space and
                            // a leading sign, so " -1 " parses to -1. Text outside the int range
                            // throws OverflowException and is logged.
                            p_oContact.FlagIcon = int.Parse(p_objDataRow[dataColumn].ToString());
                            break;
                        case "FollowUp":
                            // FlagRequest is filled from the "FollowUp" column as plain text.
                            p_oContact.FlagRequest = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Flags":
                            {
                                // Bit 1 clears UnRead and bit 8 clears Sent. Both flags are
                                // otherwise true. For example val = 9 gives UnRead false and Sent
                                // false, val = 8 gives UnRead true and Sent false, and val = 0
                                // gives both true. Flags stores the raw value unchanged.
                                int val = int.Parse(p_objDataRow[dataColumn].ToString());
                                int flag_val = 0;
                                flag_val = ((val & 1) == 1) ? flag_val |= 1 : flag_val;
                                p_oContact.UnRead = ((val & 1) == 1 ? false : true);
                                flag_val = ((val & 8) == 8) ? flag_val |= 8 : flag_val;
                                p_oContact.Sent = ((val & 8) == 8 ? false : true);
                                p_oContact.Flags = val;

                                break;
                            }
                        case "Ftp Site":
                            // FTPSite is filled from the "Ftp Site" column, whose casing must
                            // match exactly.
                            p_oContact.FTPSite = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Full Name":
                            // "Full Name" fills FileAs and "Folder Name" fills FullName. Column
                            // names and target fields are paired as written here, not by matching
                            // names.
                            p_oContact.FileAs = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Folder Name":
                            p_oContact.FullName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Last First Space Only Company":
                            p_oContact.FullNameAndCompany = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Gender":
                            // Only 1 and 2 are kept. Every other number maps to 0, and non-numeric
                            // text throws and is logged.
                            p_oContact.Gender = ((int.Parse(p_objDataRow[dataColumn].ToString()) ==1) ? 1 : ((int.Parse(p_objDataRow[dataColumn].ToString()) ==2) ? 2 : 0));
                            break;
                        case "Government ID Number":
                            p_oContact.GovernmentIDNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Has Picture":
                            // The "1"-only rule means a cell holding a boolean true, whose text is
                            // "True", still stores false.
                            p_oContact.HasPicture = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Hide Attachments":
                            // HidePaperClip is filled from the "Hide Attachments" column.
                            p_oContact.HidePaperClip = ((p_objDataRow[dataColumn].ToString()) == "1" ? true : false);
                            break;
                        case "Hobbies":
                            p_oContact.Hobby = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Phone2":
                            p_oContact.Home2TelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Address":
                            // Unlike "Business Address", the home address is not copied into
                            // MailingAddress.
                            p_oContact.HomeAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home City":
                            p_oContact.HomeAddressCity = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Country":
                            p_oContact.HomeAddressCountry = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Postal Code":
                            p_oContact.HomeAddressPostalCode = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Post Office Box":
                            p_oContact.HomeAddressPostOfficeBox = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home State":
                            p_oContact.HomeAddressState = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Street":
                            p_oContact.HomeAddressStreet = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Fax":
                            p_oContact.HomeFaxNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Home Telephone":
                            p_oContact.HomeTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "HTML Email Body":
                            // This cast requires raw bytes. The bytes are decoded with the code
                            // page from the "Internet Code Page" column, or as ISO-8859-1 when none
                            // is usable, where each byte maps to the character with the same code;
                            // for example 0xE9 becomes 'é'.
                            p_oContact.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[dataColumn]);
                            break;
                        case "IM Address":
                            p_oContact.IMAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "IPM Class":
                            p_oContact.IPMClass = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Importance Level":
                            {
                                // Non-numeric text throws here before the range test and is
                                // logged. Numeric text outside 0 to 2 is parsed and then ignored.
                                int val_lvl = int.Parse(p_objDataRow[dataColumn].ToString());
                                // Importance values outside 0 to 2 are ignored, and the default 1
                                // remains.
                                if (val_lvl == 2 || val_lvl == 1 || val_lvl == 0)
                                    p_oContact.Importance = val_lvl;

                                break;
                            }
                        case "Initials":
                            p_oContact.Initials = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Internet Code Page":
                            p_oContact.InternetCodepage = int.Parse(p_objDataRow[dataColumn].ToString());
                            break;
                        case "Internet Free":
                            // InternetFreeBusyAddress is filled from the column named "Internet
                            // Free".
                            p_oContact.InternetFreeBusyAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "ISDN Number":
                            p_oContact.ISDNNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Job Title":
                            p_oContact.JobTitle = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contact Is Journal":
                            // Journal uses the same "1"-only rule, written as a plain comparison
                            // without the conditional operator.
                            p_oContact.Journal = ((p_objDataRow[dataColumn].ToString() == "1"));
                            break;
                        case "Language":
                            p_oContact.Language = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Last First And Suffix":
                            p_oContact.LastFirstAndSuffix = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Last First No Space":
                            p_oContact.LastFirstNoSpace = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Last First No Space Company":
                            p_oContact.LastFirstNoSpaceCompany = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Last First Space Only":
                            p_oContact.LastFirstSpaceOnly = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Modification Date":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                p_oContact.LastModificationTime = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Surname":
                            // LastName is filled from the "Surname" column.
                            p_oContact.LastName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Address City":
                            p_oContact.MailingAddressCity = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Address Country":
                            p_oContact.MailingAddressCountry = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Postal Code":
                            p_oContact.MailingAddressPostalCode = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business PO Box":
                            p_oContact.MailingAddressPostOfficeBox = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Address State":
                            p_oContact.MailingAddressState = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Business Address Street":
                            p_oContact.MailingAddressStreet = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Manager Name":
                            p_oContact.ManagerName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Middle Name":
                            p_oContact.MiddleName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Mileage":
                            p_oContact.Mileage = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Mobile Phone":
                            p_oContact.MobileTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contact Conf Server Names":
                            string confServerNames = p_objDataRow[dataColumn].ToString();
                            if (confServerNames.StartsWith("callto://"))
                            {
                                p_oContact.ConfServerNames = confServerNames;
                                confServerNames = confServerNames.Substring("callto://".Length);
                                var arr = confServerNames.Split(new char[] { '/' });

                                if (arr.Length == 2)
                                {
                                    p_oContact.NetMeetingServer = arr[0];
                                    p_oContact.NetMeetingAlias = arr[1];
                                }
                            }
                            break;
                        case "Nickname":
                            p_oContact.NickName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "No Aging":
                            // NoAging uses the same exact "1" comparison as the other flag
                            // columns.
                            p_oContact.NoAging = ((p_objDataRow[dataColumn].ToString() == "1"));
                            break;
                        case "Office Location":
                            p_oContact.OfficeLocation = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Organizational ID":
                            p_oContact.OrganizationalIDNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Global Delivery Report":
                            // OriginatorDeliveryReportRequested comes from "Global Delivery
                            // Report".
                            p_oContact.OriginatorDeliveryReportRequested = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Other Address":
                            p_oContact.OtherAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other City":
                            p_oContact.OtherAddressCity = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other Country":
                            p_oContact.OtherAddressCountry = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other Postal Code":
                            p_oContact.OtherAddressPostalCode = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other Post Office Box":
                            p_oContact.OtherAddressPostOfficeBox = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other State":
                            p_oContact.OtherAddressState = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other Street":
                            p_oContact.OtherAddressStreet = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Primary Fax":
                            // OtherFaxNumber is filled from "Primary Fax".
                            p_oContact.OtherFaxNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Other Phone":
                            p_oContact.OtherTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Outllok Internal Version":
                            // The match uses the column name spelled "Outllok Internal Version"
                            // exactly as written. Because the comparison is exact, only a column
                            // with that spelling fills OutlookInternalVersion.
                            p_oContact.OutlookInternalVersion = int.Parse(p_objDataRow[dataColumn].ToString());
                            break;
                        case "Outlook Version":
                            p_oContact.OutlookVersion = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Pager Phone":
                            p_oContact.PagerNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Personal Home Page":
                            p_oContact.PersonalHomePage = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Primary Telephone":
                            p_oContact.PrimaryTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Profession":
                            p_oContact.Profession = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Radio Phone":
                            p_oContact.RadioTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Read Receipt":
                            p_oContact.ReadReceiptRequested = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Date":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                // The column plainly named "Date" fills ReceivedTime, through the
                                // same culture-dependent parse as the other dates.
                                p_oContact.ReceivedTime = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Reassignment Prohibited":
                            p_oContact.RecipientReassignmentProhibited = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Preferred By Name":
                            // ReferredBy is filled from the "Preferred By Name" column.
                            p_oContact.ReferredBy = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Reminder Alarm":
                            // ReminderSet is filled from "Reminder Alarm" with the "1"-only rule.
                            p_oContact.ReminderSet = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                p_oContact.ReminderTime = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "RTF Compressed Body":
                            // body is declared in the switch block's shared scope, unlike the
                            // braced cases below, so no other case can declare a variable with
                            // this name.
                            string body;
                            // The RTF column must hold raw bytes. Whatever the decoder returns
                            // through body is stored as RTFBody.
                            LzfuDecoderVersion2((byte[])p_objDataRow[dataColumn], out body);
                            p_oContact.RTFBody = body;
                            break;
                        case "Selected Mailing Address":
                            {
                                // This case is braced, which gives value its own scope. That is
                                // why the Sensitivity case can declare another variable named
                                // value.
                                int value = int.Parse(p_objDataRow[dataColumn].ToString());
                                // Only 0 to 3 are accepted. Other numbers leave the default 0.
                                if (value >= 0 && value <= 3)
                                    p_oContact.SelectedMailingAddress = value;

                                break;
                            }
                        case "Second Sender Address":
                            // SenderEmailAddress and SenderEmailType come from the "Second Sender
                            // Address" and "Second Sender Access Method" columns.
                            p_oContact.SenderEmailAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Second Sender Access Method":
                            p_oContact.SenderEmailType = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Second Sender Structure":
                            // The cast happens before the null test. The value is already known to
                            // be non-DBNull and non-empty, so a non-byte[] value throws at the
                            // cast and is logged.
                            p_oContact.SenderEntryID = (((byte[])p_objDataRow[dataColumn]) == null ? "" : System.BitConverter.ToString((byte[])p_objDataRow[dataColumn]).Replace("-", ""));
                            break;
                        case "Second Sender Structure Name":
                            p_oContact.SenderName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Sensitivity":
                            {
                                // Non-numeric text throws and is logged. The accepted set matches
                                // the 0 to 3 range used for SelectedMailingAddress.
                                int value = int.Parse(p_objDataRow[dataColumn].ToString());
                                // Only 0 to 3 are accepted. Any other value leaves the default 0.
                                if (value == 3 || value == 0 || value == 1 || value == 2)
                                    p_oContact.Sensitivity = value;

                                break;
                            }
                        case "Submit date":
                            if (p_objDataRow[dataColumn] != System.DBNull.Value && p_objDataRow[dataColumn].ToString() != "")
                            {
                                p_oContact.SentOn = DateTime.Parse(p_objDataRow[dataColumn].ToString());
                            }
                            break;
                        case "Sender Address":
                            // The plain "Sender ..." columns fill the SentOnBehalfOf fields, not
                            // the Sender fields.
                            p_oContact.SentOnBehalfOfEmailAddress = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Sender Access Method":
                            p_oContact.SentOnBehalfOfEmailType = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Sender Structure":
                            // This uses the same conversion as "Second Sender Structure": the
                            // bytes { 0x00, 0xAB } become "00AB", and a cell that is not a byte
                            // array throws at the cast and is logged.
                            p_oContact.SentOnBehalfOfEntryID = (((byte[])p_objDataRow[dataColumn]) == null ? "" : System.BitConverter.ToString((byte[])p_objDataRow[dataColumn]).Replace("-", ""));
                            break;
                        case "Sender Structure Name":
                            p_oContact.SentOnBehalfOfName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Message Size":
                            // Size is filled by int.Parse. Non-numeric or out-of-range text
                            // throws, the failure is logged, and Size stays 0.
                            p_oContact.Size = int.Parse(p_objDataRow[dataColumn].ToString());
                            break;
                        case "Spouse Name":
                            p_oContact.Spouse = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Email Subject":
                            // Only Subject goes through TrimString. TrimString is not defined in
                            // this class, so it comes from the SysMessagingMapper base.
                            p_oContact.Subject = TrimString(p_objDataRow[dataColumn].ToString());
                            break;
                        case "Suffix":
                            p_oContact.Suffix = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Telex Number":
                            p_oContact.TelexNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Title":
                            p_oContact.Title = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Sent To Address":
                            // To is filled from "Sent To Address".
                            p_oContact.To = p_objDataRow[dataColumn].ToString();
                            break;
                        case "TTY/TDD Phone":
                            p_oContact.TTYTDDTelephoneNumber = p_objDataRow[dataColumn].ToString();
                            break;
                        case "User Field 1":
                            // The four User Field columns map one to one onto User1 to User4, as
                            // plain text.
                            p_oContact.User1 = p_objDataRow[dataColumn].ToString();
                            break;
                        case "User Field 2":
                            p_oContact.User2 = p_objDataRow[dataColumn].ToString();
                            break;
                        case "User Field 3":
                            p_oContact.User3 = p_objDataRow[dataColumn].ToString();
                            break;
                        case "User Field 4":
                            p_oContact.User4 = p_objDataRow[dataColumn].ToString();
                            break;
                        case "User Certificate":
                            p_oContact.UserCertificate = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Contact User Defined Property":
                            // UserProperties is replaced by a fresh list each time this column is
                            // met. Properties are added only for names that also exist as non-null
                            // columns in the same row.
                            p_oContact.UserProperties = new ArrayList();
                            // A cell that is not a byte array throws at this cast. The new list is
                            // already assigned, so UserProperties ends up as an empty list rather
                            // than null.
                            byte[] data1 = (byte[])p_objDataRow[dataColumn];
                            UDefProp uDefProp = new UDefProp();
                            ArrayList up = p_oContact.UserProperties;
                            // BinaryReader always reads integers little-endian, whatever the
                            // machine. So the count bytes 03 00 00 00 give 3.
                            MemoryStream udefInfoStream = new MemoryStream(data1);
                            BinaryReader udefInfoReader = new BinaryReader(udefInfoStream);
                            int UDeffLength = 0;
                            int len = 0;
                            // Layout as read: a 2-byte prefix is skipped, then a 32-bit count of
                            // entries follows.
                            udefInfoStream.Position += 2;
                            // A negative count makes the loop run zero times and leaves the list
                            // empty.
                            UDeffLength = udefInfoReader.ReadInt32();
                            for (int k = 0; k < UDeffLength; k++)
                            {
                                // Each entry is read as 10 skipped bytes, a 16-bit name length in
                                // characters (only the low byte is used, so at most 255), the
                                // UTF-16 name, then 18 + 3 × length trailing bytes that are
                                // skipped. For example a name length of 5 reads 10 name bytes,
                                // then skips 33 bytes.
                                udefInfoStream.Position += 10;
                                // Only the low byte of the 16-bit value is used. For example, a
                                // stored 0x0105 gives a length of 5.
                                len = udefInfoReader.ReadInt16() & 0xff;
                                // ReadBytes returns fewer bytes near the end instead of throwing,
                                // so a truncated name decodes to fewer characters. The next
                                // ReadInt16 past the end is what throws.
                                uDefProp.name = Encoding.Unicode.GetString(udefInfoReader.ReadBytes(len * 2));
                                // The property value is taken from the row column with that name,
                                // not from the binary blob. Names with no matching column are
                                // skipped but still advance the stream.
                                if (p_objDataRow.Table.Columns.Contains(uDefProp.name) && p_objDataRow[uDefProp.name] != System.DBNull.Value)
                                {
                                    uDefProp.value = p_objDataRow[uDefProp.name].ToString();
                                    up.Add(uDefProp);
                                }
                                // The skip must match the entry size. An error here misaligns
                                // every later entry, and reading past the end throws. That is
                                // logged, and the properties added so far remain.
                                udefInfoStream.Position += 18 + len * 3;
                            }
                            break;
                        case "Webpage":
                            // WebPage is filled from the "Webpage" column.
                            p_oContact.WebPage = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Yomi Company Name":
                            // The three Yomi fields are copied as plain text from the columns of
                            // the same wording.
                            p_oContact.YomiCompanyName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Yomi First Name":
                            p_oContact.YomiFirstName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Yomi Last Name":
                            p_oContact.YomiLastName = p_objDataRow[dataColumn].ToString();
                            break;
                        case "Reply Requested":
                            // ReplyRequested and ResponseRequested both use the "1"-only rule.
                            p_oContact.ReplyRequested = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Response Requested":
                            p_oContact.ResponseRequested = ((p_objDataRow[dataColumn].ToString() == "1") ? true : false);
                            break;
                        case "Reminder Minutes Before Appointment Start":
                            // These values must be numeric strings. A non-string column type or
                            // non-numeric text throws and is logged, and the field keeps its
                            // default of 0.
                            p_oContact.ReminderMinutesBeforeStart = Int64.Parse((string)p_objDataRow[dataColumn]);
                            break;
                        case "Task Mode":
                            // TaskMode is parsed as Int64. For example, " 2 " parses to 2, because
                            // the default number style allows surrounding white space.
                            p_oContact.TaskMode = Int64.Parse((string)p_objDataRow[dataColumn]);
                            break;
                        case "Fax2 Email Address":
                            p_oContact.Fax2EmailAddress = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax3 Email Address":
                            p_oContact.Fax3EmailAddress = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax1 Email Address":
                            p_oContact.Fax1EmailAddress = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax2 Addr Type":
                            p_oContact.Fax2AddrType = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax3 Addr Type":
                            p_oContact.Fax3AddrType = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax1 Addr Type":
                            p_oContact.Fax1AddrType = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax2 Original Display Name":
                            p_oContact.Fax2OriginalDisplayName = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax3 Original Display Name":
                            p_oContact.Fax3OriginalDisplayName = (string)p_objDataRow[dataColumn];
                            break;
                        case "Fax1 Original Display Name":
                            p_oContact.Fax1OriginalDisplayName = (string)p_objDataRow[dataColumn];
                            break;
                        case "Contact Referred By":
                            // ReferredBy2 is filled only here, so it can differ from ReferredBy,
                            // which comes from "Preferred By Name".
                            p_oContact.ReferredBy2 = (string)p_objDataRow[dataColumn];
                            break;
                        case "Work Address Country Code":
                            p_oContact.WorkAddressCountryCode = (string)p_objDataRow[dataColumn];
                            break;
                        case "Home Address Country Code":
                            p_oContact.HomeAddressCountryCode = (string)p_objDataRow[dataColumn];
                            break;
                        case "Other Address Country Code":
                            p_oContact.OtherAddressCountryCode = (string)p_objDataRow[dataColumn];
                            break;
                        case "Address Country Code":
                            p_oContact.AddressCountryCode = (string)p_objDataRow[dataColumn];
                            break;
                        case "Location":
                            // Location is a direct string copy, with no splitting or trimming.
                            p_oContact.Location = (string)p_objDataRow[dataColumn];
                            break;
                        case "Contact CharSet":
                            // Int64.Parse accepts the full 64-bit range, so values too large for
                            // an int still parse here. Text beyond the Int64 range throws
                            // OverflowException and is logged.
                            p_oContact.ContactCharSet = Int64.Parse((string)p_objDataRow[dataColumn]);
                            break;
                        case "Contact Conf Def Server Index":
                            // ConfDefServerIndex is parsed on its own. Nothing checks it against
                            // the number of names held in ConfServerNames.
                            p_oContact.ConfDefServerIndex = Int64.Parse((string)p_objDataRow[dataColumn]);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // Failures are logged at Fatal level with the column name first, so the log
                    // shows which column of the record failed. Processing then moves on to the
                    // next column.
                    PSTReaderManager.m_objLogFile.Fatal("Error for column : " + dataColumn.ColumnName);
                    PSTReaderManager.m_objLogFile.Fatal(ex.Message);
                    PSTReaderManager.m_objLogFile.Fatal(ex.StackTrace);
                }
            }
            // True is returned even when some columns failed. Failures appear only in the log.
            return true;
        }
    }

}

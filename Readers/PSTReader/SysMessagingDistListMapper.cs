/*
 * Builds a distribution-list item from one row of a DataTable read out of a PST store. The
 * constructor creates a DistListItem and stores it on the parameter object so the caller can read
 * it back. It then runs three steps in order: it resets the item to defaults, copies each
 * non-empty column of the row onto the item by column name, and reads attachments. Member entries
 * arrive as a hex string holding a binary table of offsets and records, which readMembers decodes
 * into name, type and address entries. A bad column is logged and skipped, so the rest of the row
 * is still read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTEZA.SysMessagingItems;
using System.Data;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Maps one distribution-list row onto a DistListItem; all the work happens in the constructor,
    /// and no state is kept on the mapper after it returns.
    /// </summary>
    [Serializable]
    public class SysMessagingDistListMapper : SysMessagingMapper
    {
        /// <summary>
        /// The item is created here and stored on the parameter object, so the caller gets the
        /// result through p_objSysItemParams.m_objDistList and not from the mapper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SysMessagingDistListMapper(SysItemMapperParams p_objSysItemParams)
        {
            p_objSysItemParams.m_objDistList = new TORTEZA.SysMessagingItems.DistListItem();

            // Defaults must be set before the row is read; in the other order, initialize would
            // overwrite every value taken from the row with its defaults.
            initialize(p_objSysItemParams.m_objDistList);
            // The bool result is not used here; with a null row the item keeps only the defaults
            // from initialize.
            readDistListProperties(p_objSysItemParams.m_objDistList, p_objSysItemParams.m_objDataRow);
            readAttachments(p_objSysItemParams.m_objDistList, p_objSysItemParams.m_Attachments);
        }//SysMessagingDistListMapper

        /// <summary>
        /// Initializes parameter variables.
        /// </summary>
        /// <param name="p_oDistList">DistList object reference.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void initialize(TORTEZA.SysMessagingItems.DistListItem p_oDistList)
        {
            // Most fields are cleared to null, false, 0 or DateTime.MinValue, so a column that is
            // missing or empty leaves a known value. Fields not listed here, such as CheckSum,
            // DLName, Contacts or Private, are not reset and only change when their column has a
            // value.
            p_oDistList._Reserved4 = 0;
            p_oDistList._Reserved5 = 0;
            p_oDistList.AlternateRecipientAllowed = false;
            p_oDistList.AutoForwarded = false;
            p_oDistList.BCC = null;
            p_oDistList.BillingInformation = null;
            p_oDistList.Body = null;
            p_oDistList.BodyFormat = 0;
            p_oDistList.Categories = null;
            p_oDistList.CC = null;
            p_oDistList.Companies = null;
            p_oDistList.ConversationIndex = null;
            p_oDistList.ConversationTopic = null;
            p_oDistList.CreationTime = DateTime.MinValue;
            p_oDistList.DeferredDeliveryTime = DateTime.MinValue;
            p_oDistList.DeleteAfterSubmit = false;
            p_oDistList.Department = null;
            p_oDistList.DownloadPictures = false;
            p_oDistList.EntryID = null;
            p_oDistList.ExpiryTime = DateTime.MinValue;
            p_oDistList.FileAs = null;
            p_oDistList.FileUnderId = 0;
            // Flags starts at 1, so UnRead stays false unless a "Flags" column sets it.
            p_oDistList.Flags = 1;
            p_oDistList.FlagDueBy = DateTime.MinValue;
            p_oDistList.FlagIcon = 0;
            p_oDistList.FlagRequest = null;
            p_oDistList.FlagStatus = 0;
            p_oDistList.HidePaperClip = false;
            p_oDistList.HTMLBody = null;
            p_oDistList.IMAddress = null;
            // The item is marked as a contact class by default; an "IPM Class" column may replace
            // the string later, but the enum type is never changed from the row.
            p_oDistList.IPMClass = "IPM.Contact";
            p_oDistList.m_objIPMClassType = IPMClassType.ipmContact;
            // Importance defaults to 1, which readDistListProperties keeps when the column holds a
            // value outside 0 to 2.
            p_oDistList.Importance = 1;
            p_oDistList.InternetCodepage = 0;
            p_oDistList.Journal = false;
            p_oDistList.Language = null;
            p_oDistList.LastModificationTime = DateTime.MinValue;
            p_oDistList.MemberCount = 0;
            p_oDistList.Members = null;
            p_oDistList.MessageClass = null;
            p_oDistList.Mileage = null;
            p_oDistList.Modified = false;
            p_oDistList.Mileage = null;
            p_oDistList.Modified = false;
            p_oDistList.NoAging = false;
            p_oDistList.OriginatorDeliveryReportRequested = false;
            p_oDistList.OutlookInternalVersion = 0;
            p_oDistList.OutlookVersion = null;
            p_oDistList.ReadReceiptRequested = false;
            p_oDistList.ReceivedByEntryID = null;
            p_oDistList.ReceivedByName = null;
            p_oDistList.ReceivedOnBehalfOfEntryID = null;
            p_oDistList.ReceivedOnBehalfOfName = null;
            p_oDistList.ReceivedTime = DateTime.MinValue;
            p_oDistList.RecipientReassignmentProhibited = false;
            p_oDistList.ReferredBy = null;
            p_oDistList.ReminderOverrideDefault = false;
            p_oDistList.ReminderPlaySound = false;
            p_oDistList.ReminderSet = false;
            p_oDistList.ReminderSoundFile = null;
            p_oDistList.ReminderTime = DateTime.MinValue;
            p_oDistList.ReplyRecipientNames = null;
            p_oDistList.RTFBody = null;
            p_oDistList.SenderEmailAddress = null;
            p_oDistList.SenderEmailType = null;
            p_oDistList.SenderEntryID = null;
            p_oDistList.SenderName = null;
            p_oDistList.Sensitivity = 0;
            // Sent starts as true, and only a "Flags" value with bit 0x8 set makes it false.
            p_oDistList.Sent = true;
            p_oDistList.SentOn = DateTime.MinValue;
            p_oDistList.SentOnBehalfOfEmailAddress = null;
            p_oDistList.SentOnBehalfOfEmailType = null;
            p_oDistList.SentOnBehalfOfEntryID = null;
            p_oDistList.SentOnBehalfOfName = null;
            p_oDistList.Size = 0;
            p_oDistList.Subject = null;
            p_oDistList.Submitted = false;
            p_oDistList.Title = null;
            p_oDistList.To = null;
            p_oDistList.UnRead = false;
            p_oDistList.VotingOptions = null;
            p_oDistList.VotingResponse = null;
            p_oDistList.ReplyRequested = false;
            p_oDistList.ResponseRequested = false;
            p_oDistList.ReminderMinutesBeforeStart = 0;
            p_oDistList.TaskMode = 0;
            p_oDistList.AddressCountryCode = null;
            p_oDistList.Location = null;
        }

        /// <summary>
        /// Turns a string of hex digit pairs into bytes, with no "0x" prefix allowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        byte[] HexString2Bytes(string hexString)
        {
            // A null input returns null instead of throwing.
            if (hexString == null)
            {
                return null;
            }

            int strLen = hexString.Length;
            // Odd-length input cannot be split into whole pairs, so null is returned; "ABC" gives
            // null.
            if (strLen % 2 == 1)
            {
                return null;
            }

            int len = strLen / 2;
            byte[] bytes = new byte[len];
            try
            {
                for (int i = 0; i != len; i++)
                {
                    // Each pair is parsed as a hex number, so "0A1F" gives {0x0A, 0x1F}.
                    bytes[i] = (byte)int.Parse(hexString.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);

                }//for (int i = 0; i != len; i++)
            }
            catch (Exception)
            {
            }
            // When a pair fails to parse, the exception is swallowed and the array comes back with
            // the bytes parsed so far and zeros after them. For example, "0AZZ" gives {0x0A,
            // 0x00}, and "0x1F" gives {0x00, 0x00} because "0x" is not a valid pair.
            return bytes;
        }

        /// <summary>
        /// Reads distlist properties from DataRow object passed and assigns values to contact object passed.
        /// </summary>
        /// <param name="p_oDistList">DistList object whose properties are to be poulated.</param>
        /// <param name="p_objDataRow">DataRow containing individual properties.</param>
        /// <returns>bool indicating success or failure.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool readDistListProperties(TORTEZA.SysMessagingItems.DistListItem p_oDistList, DataRow p_objDataRow)
        {
            // A null row returns false at once and the item is left unchanged; otherwise the
            // method returns true even when some columns failed and were logged.
            if (p_objDataRow == null)
            {
                return false;
            }//if (p_objDataRow == null)

            // Reasserted here because no column in the switch below changes this enum.
            p_oDistList.m_objIPMClassType = IPMClassType.ipmContact;

            // Columns are read in the table's column order, so when two columns write the same
            // field the later column wins.
            foreach (DataColumn l_objDataColumn in p_objDataRow.Table.Columns)
            {
                try
                {
                    // DBNull and values whose text is empty are skipped, so the defaults from
                    // initialize remain for them.
                    if (p_objDataRow[l_objDataColumn] == System.DBNull.Value || string.IsNullOrEmpty(p_objDataRow[l_objDataColumn].ToString()))
                    {
                        continue;
                    }

                    // Column names are matched exactly and are case sensitive; any name not listed
                    // falls to the default case and is ignored.
                    switch (l_objDataColumn.ColumnName)
                    {
                        #region List of Distributed Properties

                        case "PrAlternate Recipient Allowed":
                            // Boolean columns are true only when the value's text is exactly "1";
                            // "true", "2" or "0" all give false.
                            p_oDistList.AlternateRecipientAllowed = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "BCC Addresses":
                            p_oDistList.BCC = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Billing Information":
                            p_oDistList.BillingInformation = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Plain Text Email Body":
                            p_oDistList.Body = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Body Format":
                            // int.Parse uses the current culture and throws on text such as "1.0";
                            // the catch at the end of the loop logs it and moves on to the next
                            // column.
                            p_oDistList.BodyFormat = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Keywords":
                            p_oDistList.Categories = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "CC Addresses":
                            p_oDistList.CC = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Distlist CheckSum":
                            p_oDistList.CheckSum = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Task Companies":
                            p_oDistList.Companies = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Contacts":
                            p_oDistList.Contacts = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Conversation Index":
                            // Only a byte[] value is converted, and any failure here is swallowed
                            // without being logged.
                            try
                            {
                                if (p_objDataRow[l_objDataColumn].GetType().ToString().ToLower().Equals("system.byte[]"))
                                {
                                    // BitConverter.ToString gives "0A-1B-FF", and removing the
                                    // dashes gives uppercase hex "0A1BFF".
                                    p_oDistList.ConversationIndex = BitConverter.ToString((byte[])p_objDataRow[l_objDataColumn]).Replace("-", "");
                                }
                            }
                            catch { }
                            break;
                        case "Conversation Topic":
                            p_oDistList.ConversationTopic = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Creation Date":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                // DateTime.Parse reads the text with the current culture, so a
                                // date written for another culture can throw or be read with day
                                // and month swapped; a throw is logged.
                                p_oDistList.CreationTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "DistList DLName":
                            p_oDistList.DLName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Appointment Reminder Time":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                // This reminder time column fills FlagDueBy, not ReminderTime.
                                p_oDistList.FlagDueBy = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "PR_FLAG_ICON":
                            p_oDistList.FlagIcon = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "FollowUp":
                            p_oDistList.FlagRequest = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Flags":
                            // The bits are read in reverse. If bit 0x1 is set, UnRead is false; if
                            // bit 0x8 is set, Sent is false. For example, 9 (0x1|0x8) gives UnRead
                            // false and Sent false, 1 gives UnRead false and Sent true, and 0
                            // gives UnRead true and Sent true.
                            int l_nFlag = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            p_oDistList.UnRead = ((l_nFlag & 0x00000001) == 0x00000001) ? false : true;
                            p_oDistList.Sent = ((l_nFlag & 0x00000008) == 0x00000008) ? false : true;
                            p_oDistList.Flags = l_nFlag;
                            break;
                        case "Hide Attachments":
                            p_oDistList.HidePaperClip = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "HTML Email Body":
                            // The bytes are decoded with the code page from the "Internet Code
                            // Page" column, or as ISO-8859-1 when none is usable, where each byte
                            // becomes exactly one character from U+0000 to U+00FF. A value that is
                            // not byte[] makes the cast throw, and the column is logged.
                            p_oDistList.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[l_objDataColumn]);
                            break;
                        case "Importance Level":
                            int l_nImportance = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            // Values outside 0 to 2 are ignored, and Importance keeps its default
                            // of 1; for example, 5 leaves it at 1.
                            if (l_nImportance == 2 || l_nImportance == 1 || l_nImportance == 0)
                            {
                                p_oDistList.Importance = l_nImportance;
                            }
                            break;
                        case "Internet Code Page":
                            p_oDistList.InternetCodepage = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Modification Date":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                p_oDistList.LastModificationTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "IPM Class":
                            p_oDistList.IPMClass = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "DistList Members":
                            // The cast requires a string value; a byte[] value throws here and is
                            // logged. readMembers resets the member list first.
                            readMembers((string)p_objDataRow[l_objDataColumn], ref p_oDistList);
                            break;
                        case "Mileage":
                            p_oDistList.Mileage = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "No Aging":
                            p_oDistList.NoAging = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "DistList OneOffMembers":
                            // Uses the same decoder as "DistList Members", and readMembers clears
                            // the list each time it runs. When both columns are present, the one
                            // that comes later in column order sets the final members.
                            readMembers((string)p_objDataRow[l_objDataColumn], ref p_oDistList);
                            break;
                        case "Global Delivery Report":
                            p_oDistList.OriginatorDeliveryReportRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        // The case label must match the column name exactly as written, so the
                        // spelling must not be changed on this side alone.
                        case "Outllok Internal Version":
                            p_oDistList.OutlookInternalVersion = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Outlook Version":
                            p_oDistList.OutlookVersion = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Read Receipt":
                            p_oDistList.ReadReceiptRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Outlook Recipient Structure Name":
                            p_oDistList.ReceivedByName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Date":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                p_oDistList.ReceivedTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "Reassignment Prohibited":
                            p_oDistList.RecipientReassignmentProhibited = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Alarm":
                            p_oDistList.ReminderSet = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                p_oDistList.ReminderTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "RTF Compressed Body":
                            string l_strRTFBody = null;
                            // The raw compressed bytes go to LzfuDecoderVersion2, and whatever
                            // string it outputs becomes RTFBody; a value that is not byte[] makes
                            // the cast throw, and the column is logged.
                            LzfuDecoderVersion2((byte[])p_objDataRow[l_objDataColumn], out l_strRTFBody);
                            p_oDistList.RTFBody = l_strRTFBody;
                            break;
                        case "Second Sender Address":
                            p_oDistList.SenderEmailAddress = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Second Sender Access Method":
                            p_oDistList.SenderEmailType = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Second Sender Structure":
                            // A non-byte[] value makes the cast throw, and the column is logged; a
                            // byte[] is stored as dash-free uppercase hex, so {0x01, 0xAB} becomes
                            // "01AB".
                            p_oDistList.SenderEntryID = (byte[])p_objDataRow[l_objDataColumn] == null ? "" : (BitConverter.ToString((byte[])p_objDataRow[l_objDataColumn]).Replace("-", ""));
                            break;
                        case "Second Sender Structure Name":
                            p_oDistList.SenderName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sensitivity":
                            int l_nSensitivity = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            // Only 0 to 3 are accepted; any other number leaves Sensitivity at its
                            // default of 0.
                            if (l_nSensitivity == 3 || l_nSensitivity == 0 || l_nSensitivity == 1 || l_nSensitivity == 2)
                            {
                                p_oDistList.Sensitivity = l_nSensitivity;
                            }
                            break;
                        case "Submit date":
                            if (p_objDataRow[l_objDataColumn] != System.DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                            {
                                p_oDistList.SentOn = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            }
                            break;
                        case "Sender Address":
                            p_oDistList.SentOnBehalfOfEmailAddress = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sender Access Method":
                            p_oDistList.SentOnBehalfOfEmailType = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sender Structure":
                            // Same hex conversion as "Second Sender Structure", but stored on the
                            // sent-on-behalf-of fields.
                            p_oDistList.SentOnBehalfOfEntryID = (byte[])p_objDataRow[l_objDataColumn] == null ? "" : (BitConverter.ToString((byte[])p_objDataRow[l_objDataColumn]).Replace("-", ""));
                            break;
                        case "Sender Structure Name":
                            p_oDistList.SentOnBehalfOfName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Message Size":
                            p_oDistList.Size = int.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Email Subject":
                            p_oDistList.Subject = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sent To Address":
                            p_oDistList.To = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Reminder Minutes Before Appointment Start":
                            // Unlike the ToString-based cases, this cast requires the value to
                            // already be a string. A column typed as int throws
                            // InvalidCastException here and is logged, not parsed.
                            p_oDistList.ReminderMinutesBeforeStart = int.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Task Mode":
                            p_oDistList.TaskMode = int.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Private flag":
                            p_oDistList.Private = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Full Name":
                            // The full name is stored as FileAs, not as a separate name field.
                            p_oDistList.FileAs = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "ABP ArrayType":
                            p_oDistList.ABPArrayType = int.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Contact Is Journal":
                            p_oDistList.Journal = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Contact File UnderId":
                            p_oDistList.FileUnderId = int.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "IM Address":
                            p_oDistList.IMAddress = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Contact Referred By":
                            // A direct string cast, so a non-string value throws and is logged.
                            p_oDistList.ReferredBy = (string)p_objDataRow[l_objDataColumn];
                            break;
                        case "Contact Department":
                            p_oDistList.Department = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Address Country Code":
                            p_oDistList.AddressCountryCode = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Business City":
                            p_oDistList.BusinessCity = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Business Country":
                            p_oDistList.BusinessCountry = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Business State":
                            p_oDistList.BusinessState = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Company Name":
                            p_oDistList.Company = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Department":
                            // "Department" goes to DepartmentName, while "Contact Department"
                            // earlier goes to Department; these are two separate fields.
                            p_oDistList.DepartmentName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Title":
                            // The "Title" column fills DisplayNamePrefix, while "Job Title" below
                            // fills Title.
                            p_oDistList.DisplayNamePrefix = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Contact Keywords":
                            p_oDistList.Keyword2 = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Language":
                            p_oDistList.Language = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Location":
                            p_oDistList.Location = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Priority":
                            p_oDistList.Priority = int.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Reply Requested":
                            p_oDistList.ReplyRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Response Requested":
                            p_oDistList.ResponseRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Email Subject Prefix":
                            p_oDistList.SubjectPrefix = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Job Title":
                            p_oDistList.Title = p_objDataRow[l_objDataColumn].ToString();
                            break;

                        #endregion
                        default:
                            break;
                    }//switch ( l_objDataColumn.ColumnName )
                }//try
                catch (Exception exception)
                {
                    // Each failure writes three Fatal log lines: the column name, the message, and
                    // the stack trace. The foreach then moves on to the next column, so one bad
                    // value does not stop the rest of the row from being read.
                    PSTReaderManager.m_objLogFile.Fatal("Error for column : " + l_objDataColumn.ColumnName);
                    PSTReaderManager.m_objLogFile.Fatal(exception.Message);
                    PSTReaderManager.m_objLogFile.Fatal(exception.StackTrace);
                }//catch
            }//foreach ( DataColumn l_objDataColumn in p_objDataRow.Table.Columns )

            return true;
        }//readDistListProperties

        /// <summary>
        /// Unlike HexString2Bytes, this variant allows an optional "0x" prefix and lets parse
        /// errors reach the caller instead of hiding them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool ParseHexString(string text, out byte[] byteArray)
        {
            // byteArray is null on the false path, so callers must check the result before using
            // the array.
            byteArray = null;

            // The even-length check runs before the prefix is removed; the prefix is two
            // characters, so the rest is still even. "0x0A" passes and gives {0x0A}. A null text
            // throws at this point.
            if (text.Length % 2 != 0)
            {
                return false;
            }

            if (text.StartsWith("0x", StringComparison.InvariantCultureIgnoreCase))
            {
                text = text.Substring(2);
            }

            int cnt = text.Length / 2;
            byteArray = new byte[cnt];

            for (int i = 0; i < cnt; i++)
            {
                // byte.Parse throws on any non-hex pair, such as "G1", and nothing here catches
                // it.
                byteArray[i] = byte.Parse(text.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber);
            }
            return true;
        }//ParseHexString()

        /// <summary>
        /// The decoded blob starts with a 32-bit little-endian count and then count 32-bit offsets.
        /// Each offset marks where a member record starts, and a record runs to the next offset or
        /// to the end of the data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void readMembers(string p_data, ref TORTEZA.SysMessagingItems.DistListItem p_oDistList)
        {
            // The list is cleared before any check, so every early return below leaves an empty
            // list with MemberCount 0.
            p_oDistList.MemberCount = 0;
            p_oDistList.Members = new System.Collections.ArrayList();

            if (string.IsNullOrEmpty(p_data))
                return;

            // This buffer is replaced, because ParseHexString always assigns its own array to dat.
            int lng = (p_data.Length / 2) + ((p_data.Length / 2) == 0 ? 0 : 1);
            byte[] dat = new byte[lng];

            // This call is outside the try block below, so a non-hex character throws out of
            // readMembers into the per-column catch in readDistListProperties, which logs it.
            if (!ParseHexString(p_data, out dat))
                return;

            byte[] dat2 = null;

            System.IO.MemoryStream mem1 = null;
            System.IO.BinaryReader reader1 = null;

            System.IO.MemoryStream mem2 = null;
            System.IO.BinaryReader reader2 = null;

            System.Collections.ArrayList offs = null;

            int count = 0; //extact from datarow
            int fldoff = 0;
            int len = 0;
            int off = 0;
            int prev = 0;

            // At least the 4-byte count must be present before anything is read.
            if (dat == null || dat.Length < 4)
                return;

            try
            {
                mem1 = new System.IO.MemoryStream(dat);
                reader1 = new System.IO.BinaryReader(mem1);

                count = reader1.ReadInt32();

                // The header of count offsets plus the count itself must be strictly shorter than
                // the data, leaving room for records. With a count of 2, the header is 12 bytes,
                // so the data must be at least 13 bytes.
                if (((count * 4) + 4) >= dat.Length)
                    return;

                offs = new System.Collections.ArrayList();

                for (int i = 0; i < count; i++)
                {
                    fldoff = reader1.ReadInt32();

                    // An offset is kept only if it points inside the data past byte 0 and is
                    // larger than the last kept offset. Offsets 12, 40, 30 keep 12 and 40 and drop
                    // 30.
                    if (fldoff > 0 && fldoff < dat.Length)
                    {
                        if (fldoff > prev || i == 0)
                        {
                            offs.Add(fldoff);
                            prev = fldoff;
                        }
                    }
                }

                // If any offset was dropped, the whole table is rejected and the list stays empty.
                // In the example above, a count of 3 against 2 kept offsets gives no members. A
                // negative count also ends here, with 0 offsets kept.
                if (count != offs.Count)
                    return;

                for (int i = 0; i < offs.Count; i++)
                {
                    try
                    {
                        off = (int)offs[i];

                        // The last record runs to the end of the data. With offsets 12 and 57 in a
                        // 100-byte blob, the records are 45 and 43 bytes long.
                        if (i == offs.Count - 1)
                        {
                            len = dat.Length - (int)offs[i];
                        }
                        else
                        {
                            len = (int)offs[i + 1] - (int)offs[i];
                        }

                        // The offsets were checked to be strictly increasing, so this guard only
                        // holds back a zero or negative length as a safety step.
                        if (len <= 0)
                            continue;

                        dat2 = new byte[len];

                        Array.Copy(dat, (int)(off), dat2, 0, len);

                        mem2 = new System.IO.MemoryStream(dat2);
                        reader2 = new System.IO.BinaryReader(mem2);

                        // sss1 is the 32-bit value at byte 0 of the record, and sss2 and sss3 are
                        // the 16-bit values at bytes 20 and 22. A record shorter than 24 bytes
                        // throws here, and the inner catch skips it.
                        int sss1 = reader2.ReadInt32();

                        mem2.Seek(20, System.IO.SeekOrigin.Begin);

                        int sss2 = reader2.ReadInt16() & 0XFFFF;
                        int sss3 = reader2.ReadInt16() & 0xFFFF;

                        // A 45-byte record whose three header values are all zero is skipped and
                        // adds no member.
                        if (len == 45 && sss1 == 0 && sss2 == 0 && sss3 == 0)
                        {
                            continue;
                        }

                        string dist_list_entry = null;

                        // Bit 15 of sss3 selects UTF-16 little-endian text from byte 24.
                        // Otherwise, bit 0 selects ASCII from byte 24, and with neither bit set
                        // the text is ASCII from byte 49. A record shorter than 49 bytes in that
                        // last case throws and is skipped.
                        if ((sss3 & (1 << 15)) == (1 << 15))
                        {
                            dist_list_entry = Encoding.Unicode.GetString(dat2, 24, dat2.Length - 24);
                        }
                        else if ((sss3 & 1) == 1)
                        {
                            dist_list_entry = Encoding.ASCII.GetString(dat2, 24, dat2.Length - 24);
                        }
                        else
                        {
                            dist_list_entry = Encoding.ASCII.GetString(dat2, 49, dat2.Length - 49);
                        }

                        // The fields are separated by NUL characters, so "name\0type\0address\0"
                        // splits into four parts, the last one empty.
                        string[] memb = dist_list_entry.Split(new char[] { '\0' });

                        DistListEntry dle = new DistListEntry();

                        // Split always returns at least one element, so memb[0] is always there.
                        // Parts beyond the third are ignored, and fields with no matching part
                        // keep the DistListEntry defaults.
                        if (memb.Length >= 3)
                        {
                            dle.Name = memb[0];
                            dle.Type = memb[1];
                            dle.EmailID = memb[2];
                        }
                        else if (memb.Length == 2)
                        {
                            dle.Name = memb[0];
                            dle.Type = memb[1];
                        }
                        else
                        {
                            dle.Name = memb[0];
                        }

                        p_oDistList.Members.Add(dle);

                        // MemberCount is raised only after a successful Add, so it stays equal to
                        // the number of entries in Members.
                        p_oDistList.MemberCount += 1;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }//readMembers
    }//SysMessagingDistListMapper
}//namespace

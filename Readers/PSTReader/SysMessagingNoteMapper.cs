/*
 * Builds a sticky-note item from one row of extracted mailbox data, plus that item's attachments.
 * The constructor creates a NoteItem and stores it on the parameter object. It then sets every
 * field to a default, overwrites fields from the row's columns, and finally reads attachments. The
 * row is read column by column and matched by exact column name. Each column is converted on its
 * own, so a column that is empty, unknown or fails to convert leaves its field at the default.
 */
using System;
using System.Runtime.CompilerServices;
using System.Data;
using System.Net.Mail;
using System.Text;

using TORTEZA.SysMessagingItems;
using log4net;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Maps one note row onto a NoteItem; the result is handed back through the parameter object
    /// rather than kept on this instance.
    /// </summary>
    [Serializable]
    public class SysMessagingNoteMapper : SysMessagingMapper
    {
        /* Constructor to fill a TORTEZA.SysMessagingItems.NoteItem
        *======================================================*/
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal SysMessagingNoteMapper(SysItemMapperParams p_oSysParams)
        {
            // The new note is stored on the parameter object before it is filled, which is how the
            // caller reaches the finished item after construction.
            p_oSysParams.m_objNote = new TORTEZA.SysMessagingItems.NoteItem();
            // Defaults must be written before the row is read, because readNoteProperties skips
            // empty and failing columns; those fields keep whatever initialize set.
            initialize(p_oSysParams.m_objNote);

            // The boolean result is not checked here. A null row makes it return false with only
            // the defaults set, and construction still goes on to read attachments.
            readNoteProperties(p_oSysParams.m_objNote, p_oSysParams.m_objDataRow);
            // Attachments are read after the row's properties, using the attachment data carried
            // on the same parameter object.
            readAttachments(p_oSysParams.m_objNote, p_oSysParams.m_Attachments);
        }

        /* To set the initial values of the properties of TORTEZA.SysMessagingItems.NoteItem
         *======================================================*/
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void initialize(TORTEZA.SysMessagingItems.NoteItem p_oNote)
        {
            // Resets every mapped field so a note never carries values from elsewhere. Text fields
            // become null and dates become DateTime.MinValue, the marker for "not set". Most
            // numbers become 0, but Flags, Importance and Priority start at 1 and Sensitivity
            // starts at normal.
            p_oNote._Reserved4 = 0;
            p_oNote._Reserved5 = 0;
            p_oNote.AlternateRecipientAllowed = false;
            p_oNote.AutoForwarded = false;
            p_oNote.BCC = null;
            p_oNote.BillingInformation = null;
            p_oNote.Body = null;
            p_oNote.BodyFormat = 0;
            p_oNote.Categories = null;
            p_oNote.CC = null;
            p_oNote.Color = 0;
            p_oNote.Companies = null;
            p_oNote.ConversationIndex = null;
            p_oNote.ConversationTopic = null;
            p_oNote.CreationTime = DateTime.MinValue;
            p_oNote.DeferredDeliveryTime = DateTime.MinValue;
            p_oNote.DeleteAfterSubmit = false;
            p_oNote.DownloadPictures = false;
            p_oNote.EntryID = null;
            p_oNote.ExpiryTime = DateTime.MinValue;
            // A starting value of 1 equals what the "Flags" case stores for a row value with only
            // bit 1 set, such as 1 or 3.
            p_oNote.Flags = 1;
            p_oNote.FlagDueBy = DateTime.MinValue;
            p_oNote.FlagIcon = 0;
            p_oNote.FlagRequest = null;
            p_oNote.FlagStatus = 0; //Default
            p_oNote.Height = 0;
            p_oNote.HidePaperClip = false;
            p_oNote.HTMLBody = null;
            p_oNote.Importance = 1;
            // The "IPM Class" column can replace this string later, but the class-type enum stays
            // Note regardless.
            p_oNote.IPMClass = "IPM.StickyNote";
            p_oNote.m_objIPMClassType = IPMClassType.Note;
            p_oNote.InternetCodepage = 0; //default
            p_oNote.LastModificationTime = DateTime.MinValue;
            p_oNote.Left = 0;
            p_oNote.Mileage = null;
            p_oNote.Modified = false;
            p_oNote.NoAging = false;
            p_oNote.OriginatorDeliveryReportRequested = false;
            p_oNote.OutlookInternalVersion = 0;
            p_oNote.OutlookVersion = null;
            p_oNote.ReadReceiptRequested = false;
            p_oNote.ReceivedByEntryID = null;
            p_oNote.ReceivedByName = null;
            p_oNote.ReceivedOnBehalfOfEntryID = null;
            p_oNote.ReceivedOnBehalfOfName = null;
            p_oNote.ReceivedTime = DateTime.MinValue;
            p_oNote.RecipientReassignmentProhibited = false;
            p_oNote.ReminderOverrideDefault = false;
            p_oNote.ReminderPlaySound = false;
            p_oNote.ReminderSet = false;
            p_oNote.ReminderSoundFile = null;
            p_oNote.ReminderTime = DateTime.MinValue;
            p_oNote.ReplyRecipientNames = null;
            p_oNote.RTFBody = null;
            p_oNote.SenderEmailAddress = null;
            p_oNote.SenderEmailType = null;
            p_oNote.SenderEntryID = null;
            p_oNote.SenderName = null;
            p_oNote.Sensitivity = (int)MSGFlagSensitivity.eNormal;
            p_oNote.Sent = false;
            p_oNote.SentOn = DateTime.MinValue;
            p_oNote.SentOnBehalfOfEmailAddress = null;
            p_oNote.SentOnBehalfOfEmailType = null;
            p_oNote.SentOnBehalfOfEntryID = null;
            p_oNote.SentOnBehalfOfName = null;
            p_oNote.Size = 0;
            p_oNote.Subject = null;
            p_oNote.Submitted = false;
            p_oNote.To = null;
            p_oNote.Top = 0;
            p_oNote.UnRead = false;
            p_oNote.VotingOptions = null;
            p_oNote.VotingResponse = null;
            p_oNote.Width = 0;

            p_oNote.TaskMode = 0;
            p_oNote.Priority = 1;
            p_oNote.HasAttachment = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool readNoteProperties(TORTEZA.SysMessagingItems.NoteItem p_oNote, DataRow p_objDataRow)
        {
            // With no row there is nothing to map, so the note keeps only its defaults.
            if (p_objDataRow == null)
            {
                return false;
            }

            // The class type is set again here, so a note always reports the Note type even when
            // an "IPM Class" column changes the class string.
            p_oNote.m_objIPMClassType = IPMClassType.Note;
            // Every column of the row's table is visited. Column names with no matching case fall
            // through the switch and are ignored, so extra columns are harmless.
            foreach (DataColumn l_objDataColumn in p_objDataRow.Table.Columns)
            {
                // Each column has its own try block, so one column that fails to parse or cast
                // does not stop the columns after it.
                try
                {
                    // DBNull and values whose text is empty are skipped before the switch, so
                    // their fields keep the defaults from initialize.
                    if (p_objDataRow[l_objDataColumn] == DBNull.Value ||
                        string.IsNullOrEmpty(p_objDataRow[l_objDataColumn].ToString()))
                        continue;
                    switch (l_objDataColumn.ColumnName)
                    {
                        case "IsDeleted":
                            // A direct cast means this column must already hold a bool; any other
                            // type throws and is logged by the catch below.
                            p_oNote.IsDeleted = (bool)p_objDataRow[l_objDataColumn];
                            break;
                        case "PrAlternate Recipient Allowed":
                            // Only the exact text "1" gives true, so values such as "True" or "0"
                            // give false. The other flag-style columns below follow the same rule.
                            p_oNote.AlternateRecipientAllowed = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "BCC Addresses":
                            p_oNote.BCC = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Billing Information":
                            p_oNote.BillingInformation = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Plain Text Email Body":
                            p_oNote.Body = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Body Format":
                            // Int32.Parse throws on text that is not an integer. The catch then
                            // logs it and BodyFormat stays 0.
                            p_oNote.BodyFormat = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Keywords":
                            p_oNote.Categories = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "CC Addresses":
                            p_oNote.CC = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Note Color":
                            {
                                p_oNote.Color = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                                // Colors outside 0 to 4 fall back to 3. For example, a row value
                                // of 7 or -1 is stored as 3, while 2 is kept.
                                if (p_oNote.Color < 0 || p_oNote.Color > 4)
                                {
                                    p_oNote.Color = 3;
                                }
                            }
                            break;
                        case "Task Companies":
                            p_oNote.Companies = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Contacts":
                            p_oNote.Contacts = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Conversation Index":
                            p_oNote.ConversationIndex = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Conversation Topic":
                            p_oNote.ConversationTopic = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Creation Date":
                            // DateTime.Parse uses the current culture, so how date text is read
                            // depends on the machine's regional settings. Text it can't parse
                            // throws, is logged, and CreationTime stays MinValue.
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.CreationTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Appointment Reminder Time":
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.FlagDueBy = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "PR_FLAG_ICON":
                            p_oNote.FlagIcon = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "FollowUp":
                            p_oNote.FlagRequest = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Flags":
                            // Only bits 1 and 8 of the row value are kept in Flags. Bit 1 set
                            // means UnRead is false, and bit 8 set means Sent is false. For
                            // example, 9 gives Flags 9 with UnRead and Sent both false. A value of
                            // 2 gives Flags 0 with both true. A value of 3 gives Flags 1.
                            int l_iFlag = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            int l_iTrueFlags = 0;
                            l_iTrueFlags = ((l_iFlag & 1) == 1) ? (l_iTrueFlags | 1) : l_iTrueFlags;
                            p_oNote.UnRead = ((l_iFlag & 1) == 1) ? false : true;
                            l_iTrueFlags = ((l_iFlag & 8) == 8) ? (l_iTrueFlags | 8) : l_iTrueFlags;
                            p_oNote.Sent = ((l_iFlag & 8) == 8) ? false : true;
                            p_oNote.Flags = l_iTrueFlags;
                            break;
                        case "Note Height":
                            p_oNote.Height = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Hide Attachments":
                            p_oNote.HidePaperClip = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "HTML Email Body":
                            // The column must hold a byte array, or the cast throws and the column
                            // is logged. The bytes are decoded with the code page from the
                            // "Internet Code Page" column, or as ISO-8859-1 when none is usable.
                            p_oNote.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[l_objDataColumn]);
                            break;
                        case "Importance Level":
                            int l_iImportance = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            // Values other than the three known importance levels are ignored, so
                            // the note keeps its default of 1.
                            if (l_iImportance == (int)MSGFlagImportance.eHigh ||
                                l_iImportance == (int)MSGFlagImportance.eLow ||
                                l_iImportance == (int)MSGFlagImportance.eNormal)
                                p_oNote.Importance = l_iImportance;
                            break;
                        case "Internet Code Page":
                            // The field is set from the column here, but the HTML case above reads
                            // the code page directly from the row. Column order therefore does not
                            // affect how the HTML body is decoded.
                            p_oNote.InternetCodepage = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Modification Date":
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.LastModificationTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Note Left":
                            p_oNote.Left = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "IPM Class":
                            p_oNote.IPMClass = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Mileage":
                            p_oNote.Mileage = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "No Aging":
                            p_oNote.NoAging = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Global Delivery Report":
                            p_oNote.OriginatorDeliveryReportRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Outllok Internal Version":
                            p_oNote.OutlookInternalVersion = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Outlook Version":
                            p_oNote.OutlookVersion = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Read Receipt":
                            p_oNote.ReadReceiptRequested = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Date":
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.ReceivedTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Reassignment Prohibited":
                            p_oNote.RecipientReassignmentProhibited = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Alarm":
                            p_oNote.ReminderSet = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.ReminderTime = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "RTF Compressed Body":
                            string l_szRtfBody;
                            // The column must hold a byte array, or the cast throws and RTFBody
                            // stays null. The decoded text comes back through the out parameter.
                            LzfuDecoderVersion2((byte[])p_objDataRow[l_objDataColumn], out l_szRtfBody);
                            p_oNote.RTFBody = l_szRtfBody;
                            break;
                        case "Second Sender Address":
                            p_oNote.SenderEmailAddress = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Second Sender Access Method":
                            p_oNote.SenderEmailType = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Second Sender Structure":
                            string l_szSenderEntryID;
                            if ((byte[])p_objDataRow[l_objDataColumn] == null)
                                l_szSenderEntryID = "";
                            else
                                l_szSenderEntryID = BitConverter.ToString(((byte[])p_objDataRow[l_objDataColumn])).Replace("-", "");
                            p_oNote.SenderEntryID = l_szSenderEntryID;
                            break;
                        case "Second Sender Structure Name":
                            p_oNote.SenderName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sensitivity":
                            int l_iSensitivity = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            // Only the four known sensitivity values are accepted; any other
                            // number leaves the default normal sensitivity in place.
                            if (l_iSensitivity == (int)MSGFlagSensitivity.eCompanyConfidential ||
                                l_iSensitivity == (int)MSGFlagSensitivity.eNormal ||
                                l_iSensitivity == (int)MSGFlagSensitivity.ePersonal ||
                                l_iSensitivity == (int)MSGFlagSensitivity.ePrivate)
                                p_oNote.Sensitivity = l_iSensitivity;
                            break;
                        case "Submit date":
                            if (p_objDataRow[l_objDataColumn] != DBNull.Value && p_objDataRow[l_objDataColumn].ToString() != "")
                                p_oNote.SentOn = DateTime.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Sender Address":
                            p_oNote.SentOnBehalfOfEmailAddress = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sender Access Method":
                            p_oNote.SentOnBehalfOfEmailType = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Sender Structure":
                            string l_szSentOnBehalfOfEntryID;
                            if ((byte[])p_objDataRow[l_objDataColumn] == null)
                                l_szSentOnBehalfOfEntryID = "";
                            else
                                l_szSentOnBehalfOfEntryID = BitConverter.ToString(((byte[])p_objDataRow[l_objDataColumn])).Replace("-", "");
                            p_oNote.SentOnBehalfOfEntryID = l_szSentOnBehalfOfEntryID;
                            break;
                        case "Sender Structure Name":
                            p_oNote.SentOnBehalfOfName = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Message Size":
                            p_oNote.Size = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Email Subject":
                            // The subject is the only text column passed through TrimString; every
                            // other text column is stored exactly as read.
                            p_oNote.Subject = TrimString(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Sent To Address":
                            p_oNote.To = p_objDataRow[l_objDataColumn].ToString();
                            break;
                        case "Note Top":
                            p_oNote.Top = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Note Width":
                            p_oNote.Width = Int32.Parse(p_objDataRow[l_objDataColumn].ToString());
                            break;
                        case "Task Mode":
                            // This column is cast to string instead of converted with ToString, so
                            // a value stored as a number throws and is logged, and TaskMode stays
                            // 0. Priority below behaves the same way and keeps its default of 1.
                            p_oNote.TaskMode = Int32.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Priority":
                            p_oNote.Priority = Int32.Parse((string)p_objDataRow[l_objDataColumn]);
                            break;
                        case "Has TORTEZA.SysMessagingItems.Attachment":
                            // The same "1"-only rule as the other flag columns applies to the
                            // attachment flag.
                            p_oNote.HasAttachment = p_objDataRow[l_objDataColumn].ToString() == "1" ? true : false;
                            break;
                    }

                }
                catch (Exception ex)
                {
                    // The failing column's name, the exception message and the stack trace are
                    // logged as three separate entries. The field keeps the default or whatever it
                    // held before the exception.
                    PSTReaderManager.m_objLogFile.Fatal("Error for column : " + l_objDataColumn.ColumnName);
                    PSTReaderManager.m_objLogFile.Fatal(ex.Message);
                    PSTReaderManager.m_objLogFile.Fatal(ex.StackTrace);
                }
            }
            // True only means a row was present; columns that failed to convert are logged above
            // but still count as success.
            return true;
        }
    }
}

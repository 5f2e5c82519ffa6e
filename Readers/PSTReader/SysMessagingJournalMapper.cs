/*
 * Builds a journal item from one row of a DataTable whose column names identify the item's
 * properties, then adds a set of attachments. The constructor runs three steps in a fixed order.
 * First a new JournalItem gets fixed defaults. Then each non-empty column of the row overwrites
 * its matching property. Then the base class reads the attachments. The item is handed back by
 * storing it in the parameter object's m_objJournal, not through a return value. Columns that are
 * empty or fail to convert leave the default in place, and each failure is logged without stopping
 * the rest of the row.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{
	/// <summary>
	/// Mapper whose work happens entirely in its constructor; the filled JournalItem lives in the
	/// SysItemMapperParams passed in, not in this object.
	/// </summary>
	[Serializable]
	public class SysMessagingJournalMapper : SysMessagingMapper
	{
		/// <summary>
		/// initialize runs first so that every property readJrnlProperties skips still has a
		/// defined value; calling it after the read would wipe the values taken from the row. The
		/// result of readJrnlProperties is not checked, so a null row still yields an item holding
		/// only defaults.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SysMessagingJournalMapper(SysItemMapperParams p_oSysParams)
		{
			p_oSysParams.m_objJournal = new TORTEZA.SysMessagingItems.JournalItem();
			initialize(p_oSysParams.m_objJournal);
			readJrnlProperties(p_oSysParams.m_objJournal, p_oSysParams.m_objDataRow);
			readAttachments(p_oSysParams.m_objJournal, p_oSysParams.m_Attachments);
		}

		/// <summary>
		/// Gives each listed property a starting value: null for text, false for yes/no properties,
		/// zero for numbers and DateTime.MinValue for times, with a few exceptions. Flags and
		/// Importance start at 1, IPMClass starts at "IPM.Activity" and the class type at NOTE.
		/// These values stay whenever the row has no usable value for them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void initialize(TORTEZA.SysMessagingItems.JournalItem p_oJournal)
		{
			p_oJournal._Reserved4 = 0;
			p_oJournal._Reserved5 = 0;
			p_oJournal.AlternateRecipientAllowed = false;
			p_oJournal.AutoForwarded = false;
			p_oJournal.BCC = null;
			p_oJournal.BillingInformation = null;
			p_oJournal.Body = null;
			p_oJournal.BodyFormat = 0;
			p_oJournal.Categories = null;
			p_oJournal.CC = null;
			p_oJournal.Companies = null;
			p_oJournal.ContactNames = null;
			p_oJournal.ConversationIndex = null;
			p_oJournal.ConversationTopic = null;
			p_oJournal.CreationTime = DateTime.MinValue;
			p_oJournal.DeferredDeliveryTime = DateTime.MinValue;
			p_oJournal.DeleteAfterSubmit = false;
			p_oJournal.DocPosted = false;
			p_oJournal.DocPrinted = false;
			p_oJournal.DocRouted = false;
			p_oJournal.DocSaved = false;
			p_oJournal.DownloadPictures = false;
			p_oJournal.Duration = 0;
			p_oJournal.End = DateTime.MinValue;
			p_oJournal.EntryID = null;
			p_oJournal.ExpiryTime = DateTime.MinValue;
			// Bit 0 is set here, which matches UnRead being false; readJrnlProperties derives
			// UnRead from the same bit when a "Flags" column is present.
			p_oJournal.Flags = 1;
			p_oJournal.FlagDueBy = DateTime.MinValue;
			p_oJournal.FlagIcon = 0;
			p_oJournal.FlagRequest = null;
			p_oJournal.FlagStatus = 0;
			p_oJournal.HidePaperClip = false;
			p_oJournal.HTMLBody = null;
			p_oJournal.Importance = 1;
			p_oJournal.IPMClass = "IPM.Activity";
			p_oJournal.m_objIPMClassType = IPMClassType.NOTE;
			p_oJournal.InternetCodepage = 0;
			p_oJournal.LastModificationTime = DateTime.MinValue;
			p_oJournal.MessageClass = null;
			p_oJournal.Mileage = null;
			p_oJournal.Modified = false;
			p_oJournal.NoAging = false;
			p_oJournal.OriginatorDeliveryReportRequested = false;
			p_oJournal.OutlookInternalVersion = 0;
			p_oJournal.OutlookVersion = null;
			p_oJournal.ReadReceiptRequested = false;
			p_oJournal.ReceivedByEntryID = null;
			p_oJournal.ReceivedByName = null;
			p_oJournal.ReceivedOnBehalfOfEntryID = null;
			p_oJournal.ReceivedOnBehalfOfName = null;
			p_oJournal.ReceivedTime = DateTime.MinValue;
			p_oJournal.RecipientReassignmentProhibited = false;
			p_oJournal.ReminderOverrideDefault = false;
			p_oJournal.ReminderPlaySound = false;
			p_oJournal.ReminderSet = false;
			p_oJournal.ReminderSoundFile = null;
			p_oJournal.ReminderTime = DateTime.MinValue;
			p_oJournal.ReplyRecipientNames = null;
			p_oJournal.RTFBody = null;
			p_oJournal.SenderEmailAddress = null;
			p_oJournal.SenderEmailType = null;
			p_oJournal.SenderEntryID = null;
			p_oJournal.SenderName = null;
			p_oJournal.Sensitivity = 0;
			p_oJournal.SentOn = DateTime.MinValue;
			p_oJournal.SentOnBehalfOfEmailAddress = null;
			p_oJournal.SentOnBehalfOfEmailType = null;
			p_oJournal.SentOnBehalfOfEntryID = null;
			p_oJournal.SentOnBehalfOfName = null;
			p_oJournal.Size = 0;
			p_oJournal.Start = DateTime.MinValue;
			p_oJournal.Subject = null;
			p_oJournal.Submitted = false;
			p_oJournal.To = null;
			p_oJournal.Type = null;
			p_oJournal.UnRead = false;
			p_oJournal.VotingOptions = null;
			p_oJournal.VotingResponse = null;
			p_oJournal.ReminderMinutesBeforeStart = 0;
			p_oJournal.Private = false;
			p_oJournal.CommonStart = DateTime.MinValue;
			p_oJournal.CommonEnd = DateTime.MinValue;
			p_oJournal.TaskMode = 0;
			p_oJournal.TypeDescription = null;
			p_oJournal.LogFlags = 0;
			p_oJournal.Priority = 0;
		}

		/// <summary>
		/// Walks every column of the row's table and copies a value into the journal when the
		/// column name matches a case below; names that match no case are ignored. Returns false
		/// only for a null row, leaving the journal at its defaults, and true otherwise. Matching
		/// is by exact string, so spacing, case and spelling must equal the case labels as written,
		/// e.g. "Outllok Internal Version".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool readJrnlProperties(TORTEZA.SysMessagingItems.JournalItem p_oJournal, DataRow p_objDataRow)
		{
			// Receives the decoded text in the "RTF Compressed Body" case; starts as an empty
			// string.
			string empty2 = string.Empty;
			if (p_objDataRow == null)
			{
				return false;
			}
			// The class type stays NOTE whatever the "IPM Class" column holds; that column only
			// changes the IPMClass text.
			p_oJournal.m_objIPMClassType = IPMClassType.NOTE;
			foreach (DataColumn column in p_objDataRow.Table.Columns)
			{
				// Each column has its own try, so a bad value is logged and the loop moves on
				// while the property keeps its default. A bad value is a wrong type for a cast,
				// non-numeric text for int.Parse, or an unreadable date for DateTime.Parse.
				try
				{
					// DBNull and values whose text is empty are both skipped, so an empty column
					// can never clear a default set by initialize.
					if (p_objDataRow[column] == DBNull.Value || string.IsNullOrEmpty(p_objDataRow[column].ToString()))
					{
						continue;
					}
					switch (column.ColumnName)
					{
					case "IsDeleted":
						// The stored value must already be a bool; any other type throws here and
						// is logged.
						p_oJournal.IsDeleted = (bool)p_objDataRow[column];
						break;
					case "PrAlternate Recipient Allowed":
						// Yes/no columns become true only when their text is exactly "1"; "0",
						// "True" or any other text gives false. The same rule holds for every case
						// below that compares with "1".
						p_oJournal.AlternateRecipientAllowed = p_objDataRow[column].ToString() == "1";
						break;
					case "BCC Addresses":
						p_oJournal.BCC = p_objDataRow[column].ToString();
						break;
					case "Billing Information":
						p_oJournal.BillingInformation = p_objDataRow[column].ToString();
						break;
					case "Plain Text Email Body":
						p_oJournal.Body = p_objDataRow[column].ToString();
						break;
					case "Body Format":
						// int.Parse reads the text with the current culture and rejects text such
						// as "1.0" or "abc" with a FormatException, which the catch below logs.
						// This holds for every int.Parse case in the switch.
						p_oJournal.BodyFormat = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Keywords":
						p_oJournal.Categories = p_objDataRow[column].ToString();
						break;
					case "CC Addresses":
						p_oJournal.CC = p_objDataRow[column].ToString();
						break;
					case "Task Companies":
						p_oJournal.Companies = p_objDataRow[column].ToString();
						break;
					case "Contacts":
						p_oJournal.Contacts = p_objDataRow[column].ToString();
						break;
					case "Conversation Index":
						p_oJournal.ConversationIndex = p_objDataRow[column].ToString();
						break;
					case "Conversation Topic":
						p_oJournal.ConversationTopic = p_objDataRow[column].ToString();
						break;
					case "Creation Date":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							// DateTime.Parse reads the text with the current culture, so the same
							// stored text can give a different date, or fail, under another
							// culture. This holds for every date case below.
							p_oJournal.CreationTime = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "Journal DocPosted":
						p_oJournal.DocPosted = p_objDataRow[column].ToString() == "1";
						break;
					case "Journal DocPrinted":
						p_oJournal.DocPrinted = p_objDataRow[column].ToString() == "1";
						break;
					case "Journal DocRouted":
						p_oJournal.DocRouted = p_objDataRow[column].ToString() == "1";
						break;
					case "Journal DocSaved":
						p_oJournal.DocSaved = p_objDataRow[column].ToString() == "1";
						break;
					case "Journal Duration":
						p_oJournal.Duration = int.Parse(p_objDataRow[column].ToString());
						break;
					case "End Time stamp":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.End = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "Appointment Reminder Time":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.FlagDueBy = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "PR_FLAG_ICON":
						p_oJournal.FlagIcon = int.Parse(p_objDataRow[column].ToString());
						break;
					case "FollowUp":
						p_oJournal.FlagRequest = p_objDataRow[column].ToString();
						break;
					case "Flags":
					{
						// Only bit 0 decides UnRead. A value of 5 (binary 101) has it set, so
						// UnRead is false. A value of 4 (binary 100) lacks it, so UnRead is true.
						// The whole number is kept in Flags.
						int num = int.Parse(p_objDataRow[column].ToString());
						p_oJournal.UnRead = (num & 1) != 1;
						p_oJournal.Flags = num;
						break;
					}
					case "Hide Attachments":
						p_oJournal.HidePaperClip = p_objDataRow[column].ToString() == "1";
						break;
					case "HTML Email Body":
						// The column must hold a byte[]. Its bytes are decoded with the code page
						// from the "Internet Code Page" column, or as ISO-8859-1 when none is
						// usable. A value of another type fails the cast, and only that column is
						// logged.
						p_oJournal.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[column]);
						break;
					case "Importance Level":
					{
						int num3 = int.Parse(p_objDataRow[column].ToString());
						// Only 0, 1 and 2 are accepted; any other number, such as 5, leaves
						// Importance at the default of 1 set by initialize.
						if (num3 == 2 || num3 == 1 || num3 == 0)
						{
							p_oJournal.Importance = num3;
						}
						break;
					}
					case "Internet Code Page":
						// Storing the code page here does not affect HTMLBody, which takes the
						// code page straight from the row, so the order of these two columns in
						// the table does not matter.
						p_oJournal.InternetCodepage = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Modification Date":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.LastModificationTime = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "IPM Class":
						p_oJournal.IPMClass = p_objDataRow[column].ToString();
						break;
					case "Mileage":
						p_oJournal.Mileage = p_objDataRow[column].ToString();
						break;
					case "No Aging":
						p_oJournal.NoAging = p_objDataRow[column].ToString() == "1";
						break;
					case "Global Delivery Report":
						p_oJournal.OriginatorDeliveryReportRequested = p_objDataRow[column].ToString() == "1";
						break;
					case "Outllok Internal Version":
						p_oJournal.OutlookInternalVersion = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Outlook Version":
						p_oJournal.OutlookVersion = p_objDataRow[column].ToString();
						break;
					case "Read Receipt":
						p_oJournal.ReadReceiptRequested = p_objDataRow[column].ToString() == "1";
						break;
					case "Outlook Recipient Structure Name":
						p_oJournal.ReceivedByName = p_objDataRow[column].ToString();
						break;
					case "Date":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.ReceivedTime = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "Reassignment Prohibited":
						p_oJournal.RecipientReassignmentProhibited = p_objDataRow[column].ToString() == "1";
						break;
					case "Reminder Alarm":
						p_oJournal.ReminderSet = p_objDataRow[column].ToString() == "1";
						break;
					case "Reminder Time":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.ReminderTime = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "RTF Compressed Body":
						// The cast needs a byte[]. The bytes go to LzfuDecoderVersion2, and
						// whatever text comes back through empty2 becomes RTFBody.
						LzfuDecoderVersion2((byte[])p_objDataRow[column], out empty2);
						p_oJournal.RTFBody = empty2;
						break;
					case "Second Sender Address":
						p_oJournal.SenderEmailAddress = p_objDataRow[column].ToString();
						break;
					case "Second Sender Access Method":
						p_oJournal.SenderEmailType = p_objDataRow[column].ToString();
						break;
					case "Second Sender Structure":
						// The bytes become upper-case hex with no separators. For example, {0x0A,
						// 0xFF} becomes "0A-FF" from BitConverter and then "0AFF" after the dashes
						// are removed.
						p_oJournal.SenderEntryID = (((byte[])p_objDataRow[column] != null) ? BitConverter.ToString((byte[])p_objDataRow[column]).Replace("-", "") : "");
						break;
					case "Second Sender Structure Name":
						p_oJournal.SenderName = p_objDataRow[column].ToString();
						break;
					case "Sensitivity":
					{
						int num4 = int.Parse(p_objDataRow[column].ToString());
						// Only 0 to 3 are kept; any other number leaves Sensitivity at 0.
						if (num4 == 3 || num4 == 0 || num4 == 1 || num4 == 2)
						{
							p_oJournal.Sensitivity = num4;
						}
						break;
					}
					case "Submit date":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.SentOn = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "Sender Address":
						p_oJournal.SentOnBehalfOfEmailAddress = p_objDataRow[column].ToString();
						break;
					case "Sender Access Method":
						p_oJournal.SentOnBehalfOfEmailType = p_objDataRow[column].ToString();
						break;
					case "Sender Structure":
						// Same hex conversion as the "Second Sender Structure" case, stored as the
						// sent-on-behalf entry ID.
						p_oJournal.SentOnBehalfOfEntryID = (((byte[])p_objDataRow[column] != null) ? BitConverter.ToString((byte[])p_objDataRow[column]).Replace("-", "") : "");
						break;
					case "Sender Structure Name":
						p_oJournal.SentOnBehalfOfName = p_objDataRow[column].ToString();
						break;
					case "Message Size":
						p_oJournal.Size = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Start Time stamp":
						if (!(p_objDataRow[column] == DBNull.Value) && !(p_objDataRow[column].ToString() == ""))
						{
							p_oJournal.Start = DateTime.Parse(p_objDataRow[column].ToString());
						}
						break;
					case "Email Subject":
						// The subject goes through TrimString; the other text columns are stored
						// exactly as they come.
						p_oJournal.Subject = TrimString(p_objDataRow[column].ToString());
						break;
					case "Sent To Address":
						p_oJournal.To = p_objDataRow[column].ToString();
						break;
					case "Journal Entry Type":
						p_oJournal.Type = p_objDataRow[column].ToString();
						break;
					case "Reminder Minutes Before Appointment Start":
						p_oJournal.ReminderMinutesBeforeStart = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Private flag":
						p_oJournal.Private = p_objDataRow[column].ToString() == "1";
						break;
					case "Common Time Start":
						// Parsed like the other dates; empty values never reach this line because
						// of the test at the top of the loop.
						p_oJournal.CommonStart = DateTime.Parse(p_objDataRow[column].ToString());
						break;
					case "Common Time End":
						p_oJournal.CommonEnd = DateTime.Parse(p_objDataRow[column].ToString());
						break;
					case "Task Mode":
						p_oJournal.TaskMode = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Journal Entry Type Description":
						p_oJournal.TypeDescription = p_objDataRow[column].ToString();
						break;
					case "Journal LogFlags":
						p_oJournal.LogFlags = int.Parse(p_objDataRow[column].ToString());
						break;
					case "Priority":
						p_oJournal.Priority = int.Parse(p_objDataRow[column].ToString());
						break;
					}
				}
				catch (Exception ex)
				{
					// Each failure writes three Fatal entries: the column name, the exception
					// message and its stack trace. The exception is not rethrown.
					PSTReaderManager.m_objLogFile.Fatal("Error for column : " + column.ColumnName);
					PSTReaderManager.m_objLogFile.Fatal(ex.Message);
					PSTReaderManager.m_objLogFile.Fatal(ex.StackTrace);
				}
			}
			// Reached even after logged failures, so true means only that the row was not null.
			return true;
		}
	}
}

/*
 * Builds an appointment item from a data row of named property columns, along with the recipient
 * and attachment collections carried by a parameter object. The constructor creates a fresh
 * AppointmentItem and stores it back on that parameter object. It then resets a long list of
 * fields to defaults and fills recipients, row properties, recurrence, time zone and attachments
 * in that fixed order. readAppointmentProperties walks every column by name and converts its text
 * or bytes into the matching field, logging and skipping any column whose conversion throws.
 * Afterwards it falls back to columns ending in "-60" or "-61" for missing start and end times,
 * and derives IsRecurring from whether recurrence data was read.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Security.Cryptography;
using log4net;
using System.Runtime.CompilerServices;

using log4net.Config;

using TORTEZA.SysReader2Helper;
using TORTEZA.SysMessagingItems;
using System.IO.MemoryMappedFiles;
#pragma warning disable 1591

namespace PrinoVex.Recovery.Email
{
   /// <summary>
   /// Mapper whose whole job happens inside its constructor: the finished AppointmentItem is handed
   /// back through p_oSysParams.m_objCalendar, not through a property of the mapper.
   /// </summary>
   [Serializable]
    public class SysAppointmentMapper:SysMessagingMapper
    {
       /// <summary>
       /// The order of calls matters. The "Sent To Address" case in readAppointmentProperties reads
       /// p_oCalendar.Recipients to find the organizer, so whatever readRecipients puts there is
       /// available only because readRecipients runs first. setRecuurence and setTimeZone run after
       /// the row is read, so they see RecurrenceState, TimeZone and the other row values.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       internal SysAppointmentMapper(SysItemMapperParams p_oSysParams)
       {
           // Helper instance used only for the recurrence and time zone steps, and dropped once
           // the item is built.
           SysReader2CommanMethods o=new SysReader2CommanMethods();
 
         // The new item is written into the parameter object before anything else, so every later
         // step and the caller work on the same instance.
         p_oSysParams.m_objCalendar=new TORTEZA.SysMessagingItems.AppointmentItem();
         initialize(p_oSysParams.m_objCalendar);
         readRecipients(p_oSysParams.m_objCalendar,p_oSysParams.m_Recipients);
         // The boolean result is not checked. A null row simply leaves the item at the defaults
         // from initialize.
         readAppointmentProperties(p_oSysParams.m_objCalendar,p_oSysParams.m_objDataRow);
         o.setRecuurence(p_oSysParams.m_objCalendar);
         // Passed by ref, so if setTimeZone assigns a different item, the parameter object holds
         // that one for readAttachments and for the caller.
         o.setTimeZone(ref p_oSysParams.m_objCalendar);
         readAttachments(p_oSysParams.m_objCalendar,p_oSysParams.m_Attachments);
         o = null;
       }

       /// <summary>
       /// Sets the defaults that every field keeps unless a column overrides it.
       /// readAppointmentProperties skips DBNull and empty values, so absent data ends up as
       /// exactly these values. Dates use DateTime.MinValue to mean "not set", and the start/end
       /// fallback later tests Start and End against that value.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       private void initialize(TORTEZA.SysMessagingItems.AppointmentItem p_oCalendar)
       {
           p_oCalendar._Reserved4 = 0;
           p_oCalendar._Reserved5 = 0;
           p_oCalendar.AllDayEvent = false;
           p_oCalendar.AlternateRecipientAllowed = false;
           p_oCalendar.AutoForwarded = false;
           p_oCalendar.BCC = null;
           p_oCalendar.BillingInformation = null;
           p_oCalendar.Body = null;
           p_oCalendar.BodyFormat = 0;
           p_oCalendar.BusyStatus = 0;
           p_oCalendar.Categories = null;
           p_oCalendar.CC = null;

           p_oCalendar.Companies = null;
           p_oCalendar.ConferenceServerAllowExternal = false;
           p_oCalendar.ConferenceServerPassword = null;
           p_oCalendar.ConversationIndex = null;

           p_oCalendar.ConversationTopic = null;
           p_oCalendar.CreationTime = DateTime.MinValue;
           p_oCalendar.DeferredDeliveryTime = DateTime.MinValue;
           p_oCalendar.DeleteAfterSubmit = false;

           p_oCalendar.DownloadPictures = false;
           p_oCalendar.Duration = 0;
           p_oCalendar.End = DateTime.MinValue;
           p_oCalendar.EndInEndTimeZone = DateTime.MinValue;
           p_oCalendar.EndUTC = DateTime.MinValue;
           p_oCalendar.EntryID = null;
           p_oCalendar.ExpiryTime = DateTime.MinValue;

           // Flags starts at 1 with UnRead false, which matches the rule in the "Flags" case,
           // where bit 1 set means the item is read.
           p_oCalendar.Flags = 1;
           p_oCalendar.FlagDueBy = DateTime.MinValue;
           p_oCalendar.FlagIcon = 0;
           p_oCalendar.FlagRequest = null;
           p_oCalendar.FlagStatus = 0;
           p_oCalendar.ForceUpdateToAllAttendees = false;
           p_oCalendar.GlobalAppointmentID = null;
           p_oCalendar.HidePaperClip = false;
           p_oCalendar.HTMLBody = null;
           // Importance starts at 1. The "Importance Level" case replaces it only with 0, 1 or 2,
           // so any other stored number leaves this default in place.
           p_oCalendar.Importance = 1;
           // IPMClass and m_objIPMClassType are set as a pair here. The "IPM Class" column can
           // later change the string, but the class type stays Appointment.
           p_oCalendar.IPMClass = "IPM.Appointment";
           p_oCalendar.m_objIPMClassType = IPMClassType.Appointment;
           p_oCalendar.InternetCodepage = 0;
           p_oCalendar.IsOnlineMeeting = false;
           p_oCalendar.IsRecurring = false;

           p_oCalendar.LastModificationTime = DateTime.MinValue;
           p_oCalendar.Location = null;
           p_oCalendar.MeetingStatus = 0;
           p_oCalendar.MeetingWorkspaceURL = null;
           p_oCalendar.Mileage = null;
           p_oCalendar.Modified = false;
           p_oCalendar.NetMeetingAutoStart = false;
           p_oCalendar.NetMeetingDocPathName = null;
           p_oCalendar.NetMeetingOrganizerAlias = null;
           p_oCalendar.NetMeetingServer = null;
           p_oCalendar.NetMeetingType = 0;
           p_oCalendar.NetShowURL = null;
           p_oCalendar.NoAging = false;
           p_oCalendar.OptionalAttendees = null;
           p_oCalendar.Organizer = null;
           p_oCalendar.OriginatorDeliveryReportRequested = false;
           p_oCalendar.OutlookInternalVersion = 0;
           p_oCalendar.OutlookVersion = null;
           p_oCalendar.ReadReceiptRequested = false;
           p_oCalendar.ReceivedByEntryID = null;
           p_oCalendar.ReceivedByName = null;
           p_oCalendar.ReceivedOnBehalfOfEntryID = null;
           p_oCalendar.ReceivedOnBehalfOfName = null;
           p_oCalendar.ReceivedTime = DateTime.MinValue;
           p_oCalendar.RecipientReassignmentProhibited = false;
           p_oCalendar.ReminderMinutesBeforeStart = 0;
           p_oCalendar.ReminderOverrideDefault = false;
           p_oCalendar.ReminderPlaySound = false;
           p_oCalendar.ReminderSet = false;
           p_oCalendar.ReminderSoundFile = null;
           p_oCalendar.ReminderTime = DateTime.MinValue;
           p_oCalendar.ReplyRecipientNames = null;
           p_oCalendar.ReplyTime = DateTime.MinValue;
           p_oCalendar.RequiredAttendees = null;
           p_oCalendar.Resources = null;
           p_oCalendar.ResponseRequested = false;
           p_oCalendar.ResponseStatus = 0;
           p_oCalendar.RTFBody = null;
           p_oCalendar.SendAsICal = false;
           p_oCalendar.SenderEmailAddress = null;
           p_oCalendar.SenderEmailType = null;
           p_oCalendar.SenderEntryID = null;
           p_oCalendar.SenderName = null;
           p_oCalendar.Sensitivity = 0;
           // Sent starts true, and no column read below changes it.
           p_oCalendar.Sent = true;
           p_oCalendar.SentOn = DateTime.MinValue;
           p_oCalendar.SentOnBehalfOfEmailAddress = null;
           p_oCalendar.SentOnBehalfOfEmailType = null;
           p_oCalendar.SentOnBehalfOfEntryID = null;
           p_oCalendar.SentOnBehalfOfName = null;
           p_oCalendar.Size = 0;
           p_oCalendar.Start = DateTime.MinValue;
           p_oCalendar.StartInStartTimeZone = DateTime.MinValue;
           p_oCalendar.StartUTC = DateTime.MinValue;
           p_oCalendar.Subject = null;
           p_oCalendar.Submitted = false;
           p_oCalendar.To = null;
           p_oCalendar.UnRead = false;
           p_oCalendar.VotingOptions = null;
           p_oCalendar.VotingResponse = null;
           p_oCalendar.MeetingRequestWasSent = false;
           p_oCalendar.ApptColor = 0;
           p_oCalendar.IntendedBusyStatus = 0;
           p_oCalendar.ApptCounterProposalDuration = 0;
           p_oCalendar.ApptAuxFlags = 0;
           p_oCalendar.ApptCounterProposal = false;
           p_oCalendar.ApptProposalNum = 0;
           p_oCalendar.AllowNewTimeProposal = false;
           p_oCalendar.RecurrenceType = 0;
           p_oCalendar.RecurrenceState = null;
           p_oCalendar.TimeZone = null;
           p_oCalendar.ApptUnsendableRecips = 0;
           p_oCalendar.AutoStartWhen = 0;
           p_oCalendar.AppointmentSequenceNumber = 0;
           p_oCalendar.CommonStart = DateTime.MinValue;
           p_oCalendar.CommonEnd = DateTime.MinValue;
           p_oCalendar.TaskMode = 0;
           p_oCalendar.ReplyRequested = false;
       }

       /// <summary>
       /// Copies one row into the item, matching column names exactly and case-sensitively against
       /// the cases below. Columns with other names are ignored. It returns false only for a null
       /// row. Each column is converted inside its own try, so a bad value, such as non-numeric
       /// text for an int.Parse case, is logged and the remaining columns are still read.
       /// </summary>
       [MethodImpl(MethodImplOptions.NoInlining)]
       private bool readAppointmentProperties(TORTEZA.SysMessagingItems.AppointmentItem p_oCalendar, DataRow p_objDataRow)
       {
           if(p_objDataRow==null)
           {
               return false;
           }
           // Set again here, so the class type is Appointment even if this method is called on an
           // item that did not pass through initialize.
           p_oCalendar.m_objIPMClassType = IPMClassType.Appointment;
		   
           foreach(DataColumn l_objColumn in p_objDataRow.Table.Columns)
           {
               try
               {
                   // DBNull and values whose text is empty are skipped before the switch, so the
                   // field keeps its default from initialize.
                   if (p_objDataRow[l_objColumn]==DBNull.Value || string.IsNullOrEmpty(p_objDataRow[l_objColumn].ToString()))
                   {
                       continue;
                   }
                   switch (l_objColumn.ColumnName)
                   {
                       case "IsDeleted":
                           // Direct cast: the cell must hold a boxed Boolean. Any other type
                           // throws InvalidCastException, which the catch below logs.
                           p_oCalendar.IsDeleted = (Boolean)p_objDataRow[l_objColumn];
                           break;
                       case "All Day Appointment":
                           // Yes/no columns become true only when their text is exactly "1". Text
                           // such as "True", "-1" or "2" gives false.
                           p_oCalendar.AllDayEvent = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "PrAlternate Recipient Allowed":
                           p_oCalendar.AlternateRecipientAllowed = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Billing Information":
                           p_oCalendar.BillingInformation = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Plain Text Email Body":
                           p_oCalendar.Body = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Body Format":
                           // int.Parse on the cell text: a non-numeric value throws and the field
                           // keeps its default.
                           p_oCalendar.BodyFormat = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment Shows As":
                           p_oCalendar.BusyStatus = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Keywords":
                           p_oCalendar.Categories = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Task Companies":
                           p_oCalendar.Companies = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Appointment conference server allow external":
                           p_oCalendar.ConferenceServerAllowExternal = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment Conference server password":
                           p_oCalendar.ConferenceServerPassword = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Contacts":
                           p_oCalendar.Contacts = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Conversation Index":

                           try
                           {
                               // Only a byte array is converted, detected by comparing the
                               // lowercased type name. BitConverter.ToString gives "0A-1B", and
                               // removing the dashes gives "0A1B". For any other type the field
                               // stays null, and this inner catch swallows errors so nothing is
                               // logged.
                               if (p_objDataRow[l_objColumn].GetType().ToString().ToLower().Equals("system.byte[]"))
                               {
                                   p_oCalendar.ConversationIndex = (BitConverter.ToString((byte[])p_objDataRow[l_objColumn])).Replace("-", "");
                               }
                           }
                           catch
                           {
                           }
                           break;
                       case "Conversation Topic":
                           p_oCalendar.ConversationTopic = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Creation Date":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               // DateTime.Parse uses the current culture, so the stored text must
                               // be in a format that culture accepts. Otherwise the exception is
                               // logged and CreationTime stays MinValue.
                               p_oCalendar.CreationTime = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "Appointment Duration":
                           p_oCalendar.Duration = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment End":
                           p_oCalendar.End = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment Reminder Time":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               // The reminder time column is stored in FlagDueBy, not
                               // ReminderTime. The separate "Reminder Time" column fills
                               // ReminderTime.
                               p_oCalendar.FlagDueBy = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "PR_FLAG_ICON":
                           p_oCalendar.FlagIcon = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "FollowUp":
                           p_oCalendar.FlagRequest = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Flags":
                           // Bit 1 of the raw value decides UnRead. For example, 9 (binary 1001)
                           // has bit 1 set, so UnRead is false, while 8 gives UnRead true. Flags
                           // keeps the full raw number unchanged.
                           int l_iValue = Int32.Parse(p_objDataRow[l_objColumn].ToString());
                           int l_iValue1 = 0;
                           if ((l_iValue & 1) == 1)
                           {
                               l_iValue1 = l_iValue1 | 1;
                           }
                           p_oCalendar.UnRead = ((l_iValue & 1) == 1) ? false : true;
                           l_iValue1 = ((l_iValue & 8) == 8) ? l_iValue1 | 8 : l_iValue1;
                           p_oCalendar.Flags = l_iValue;
                           break;

                       case "Hide Attachments":
                           p_oCalendar.HidePaperClip = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "HTML Email Body":
                           // The bytes are decoded with the code page from the "Internet Code
                           // Page" column when it names a usable one. Otherwise they are read as
                           // ISO-8859-1, so each byte becomes the character with the same code
                           // point, and 0xE9 becomes 'é'.
                           p_oCalendar.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[l_objColumn]);
                           break;
                       case "Importance Level":
                           int temp = int.Parse(p_objDataRow[l_objColumn].ToString());
                           // Values outside 0 to 2 are ignored. For example, 5 leaves Importance
                           // at the default 1 with no log entry.
                           if ((temp == 2) || (temp == 1) || (temp == 0))
                               p_oCalendar.Importance = temp;
                           break;
                       case "Internet Code Page":
                           // Stored for the item only. HTML decoding reads the code page straight
                           // from the row, so the column order of the two does not matter.
                           p_oCalendar.InternetCodepage = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment Is Online Meeting":
                           p_oCalendar.IsOnlineMeeting = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment Is Recurring":
                           p_oCalendar.IsRecurring = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Modification Date":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               p_oCalendar.LastModificationTime = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "Appointment Location":
                           p_oCalendar.Location = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Appointment Meeting Status":
                           p_oCalendar.MeetingStatus = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "IPM Class":
                           p_oCalendar.IPMClass = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Mileage":
                           p_oCalendar.Mileage = (p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment net meeting auto start":
                           p_oCalendar.NetMeetingAutoStart = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment net meeting document pathname":
                           p_oCalendar.NetMeetingDocPathName = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Appointment net meeting organizer alias":
                           p_oCalendar.NetMeetingOrganizerAlias = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Appointment net meeting server":
                           p_oCalendar.NetMeetingServer = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Appointment net meeting type":
                           p_oCalendar.NetMeetingType = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment net show URL":
                           p_oCalendar.NetShowURL = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "No Aging":
                           p_oCalendar.NoAging = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "CC Addresses":
                           // The same text fills both OptionalAttendees and CC.
                           p_oCalendar.OptionalAttendees = p_objDataRow[l_objColumn].ToString();
                           p_oCalendar.CC = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Global Delivery Report":
                           p_oCalendar.OriginatorDeliveryReportRequested = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Outllok Internal Version":
                           p_oCalendar.OutlookInternalVersion = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Outlook Version":
                           p_oCalendar.OutlookVersion = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Read Receipt":
                           p_oCalendar.ReadReceiptRequested = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Outlook Recipient Structure Name":
                           p_oCalendar.ReceivedByName = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Date":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               // The "Date" column fills ReceivedTime.
                               p_oCalendar.ReceivedTime = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "Reassignment Prohibited":
                           p_oCalendar.RecipientReassignmentProhibited = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment Recurrence":
                           // The recurrence blob is kept as an uppercase hex string with dashes
                           // removed. Once it is set, the check at the end of the method makes
                           // IsRecurring true, whatever "Appointment Is Recurring" said.
                           p_oCalendar.RecurrenceState = (p_objDataRow[l_objColumn]==null)?"":(BitConverter.ToString((byte[])p_objDataRow[l_objColumn])).Replace("-", "");
                           break;
                       case "Reminder Minutes Before Appointment Start":
                           p_oCalendar.ReminderMinutesBeforeStart = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Reminder Alarm":
                           p_oCalendar.ReminderSet = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Reminder Time":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               p_oCalendar.ReminderTime = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "Sent To Address":
                           // To keeps the whole text. The organizer is the first recipient whose
                           // flags parse with bit 2 set. For example, flags "3" qualifies and "1"
                           // does not. Each recipient is cast to DistListEntry and its flags go
                           // through int.Parse, so a wrong type or non-numeric flags throws. The
                           // error is logged, and RequiredAttendees is not built.
                           p_oCalendar.To = p_objDataRow[l_objColumn].ToString();
                           int l_iCount = 0;
                           if (p_oCalendar.Recipients != null)
                           {
                               l_iCount = 0;
                               while (l_iCount < p_oCalendar.Recipients.Count)
                               {
                                   DistListEntry l_objDist = (DistListEntry)p_oCalendar.Recipients[l_iCount];
                                   int l_iRecepFlag = int.Parse(l_objDist.flags);
                                   if ((l_iRecepFlag & 2) == 2)
                                   {
                                       p_oCalendar.Organizer = l_objDist.Name;
                                       break;
                                   }
                                   l_iCount++;
                               }
                           }
                           // Entries are not trimmed, and CompareTo needs an exact match. For To
                           // "A;B;C" with organizer "B", the loop appends "A;", skips "B", then
                           // appends "C", giving "A;C". With "A; B", the entry " B" differs from
                           // "B", so it is kept.
                           string[] recip = (p_oCalendar.To).Split(';');
                           // RequiredAttendees is built only when an organizer was found.
                           // Otherwise it stays null.
                           if (recip.Length != 0 && p_oCalendar.Organizer!=null)
                           {
                               for (l_iCount = 0; l_iCount < recip.Length; l_iCount++)
                               {
                                   if (recip[l_iCount].CompareTo(p_oCalendar.Organizer) != 0)
                                   {
                                       // RequiredAttendees starts null. String concatenation
                                       // treats null as empty, so the first entry is appended
                                       // without a leading separator.
                                       if (l_iCount + 1 < recip.Length)
                                           p_oCalendar.RequiredAttendees = p_oCalendar.RequiredAttendees + recip[l_iCount] + ";";
                                       else
                                           p_oCalendar.RequiredAttendees = p_oCalendar.RequiredAttendees + recip[l_iCount];
                                   }
                               }
                           }

                           break;

                       case "BCC Addresses":
                           // The same text fills both Resources and BCC.
                           p_oCalendar.Resources = p_objDataRow[l_objColumn].ToString();
                           p_oCalendar.BCC = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Response Requested":
                           p_oCalendar.ResponseRequested = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment response status":
                           p_oCalendar.ResponseStatus = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "RTF Compressed Body":
                           string body;
                           // The compressed bytes are passed to LzfuDecoderVersion2, and the
                           // string it returns becomes RTFBody. A cell that is not a byte array
                           // throws on the cast, and the error is logged.
                           LzfuDecoderVersion2((byte[])p_objDataRow[l_objColumn], out body);
                           p_oCalendar.RTFBody = body;
                           break;
                       case "Appointment send as ICal":
                           p_oCalendar.SendAsICal = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Second Sender Address":
                           p_oCalendar.SenderEmailAddress = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Second Sender Access Method":
                           p_oCalendar.SenderEmailType = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Second Sender Structure":
                           // The entry identifier bytes are stored as a dash-free hex string, in
                           // the same way as the recurrence blob.
                           p_oCalendar.SenderEntryID = (p_objDataRow[l_objColumn] == null) ? "" : (BitConverter.ToString((byte[])p_objDataRow[l_objColumn])).Replace("-", "");
                           break;
                       case "Second Sender Structure Name":
                           p_oCalendar.SenderName = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Sensitivity":
                           int temp1 = int.Parse(p_objDataRow[l_objColumn].ToString());
                           // Only 0 to 3 are accepted. Any other number keeps Sensitivity at 0
                           // without logging.
                           if ((temp1 == 3) || (temp1 == 0) || (temp1 == 1) || (temp1 == 2))
                               p_oCalendar.Sensitivity = temp1;
                           break;
                       case "Submit date":
                           if ((p_objDataRow[l_objColumn] != DBNull.Value) && (p_objDataRow[l_objColumn].ToString() != ""))
                           {
                               p_oCalendar.SentOn = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           }
                           break;
                       case "Sender Address":
                           p_oCalendar.SentOnBehalfOfEmailAddress = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Sender Access Method":
                           p_oCalendar.SentOnBehalfOfEmailType = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Sender Structure":
                           // Same hex conversion as the sender entry identifier, applied to the
                           // on-behalf-of sender.
                           p_oCalendar.SentOnBehalfOfEntryID = (p_objDataRow[l_objColumn] == null) ? "" : (BitConverter.ToString((byte[])p_objDataRow[l_objColumn])).Replace("-", "");
                           break;
                       case "Sender Structure Name":
                           p_oCalendar.SentOnBehalfOfName = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Message Size":
                           p_oCalendar.Size = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment Start":
                           p_oCalendar.Start = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Email Subject":
                           // The subject text is passed through TrimString before it is stored.
                           p_oCalendar.Subject = TrimString(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment meeting request was sent":
                           p_oCalendar.MeetingRequestWasSent = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Label For Appointment":
                           p_oCalendar.ApptColor = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Intended busy status":
                           p_oCalendar.IntendedBusyStatus = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment counter proposal duration":
                           p_oCalendar.ApptCounterProposalDuration = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment auxillary flags":
                           p_oCalendar.ApptAuxFlags = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment counter proposal":
                           p_oCalendar.ApptCounterProposal = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment proposal number":
                           p_oCalendar.ApptProposalNum = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment allow new time proposal":
                           p_oCalendar.AllowNewTimeProposal = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                       case "Appointment Recurrence type":
                           p_oCalendar.RecurrenceType = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment Recurrence Description":
                           p_oCalendar.RecurrenceString = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Time Zone":
                           p_oCalendar.TimeZone = p_objDataRow[l_objColumn].ToString();
                           break;
                       case "Recurrence Start Time":
                           // ClipStart and ClipEnd are not reset in initialize, so without these
                           // columns they keep whatever value the new item has.
                           p_oCalendar.ClipStart = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Recurrence End Time":
                           p_oCalendar.ClipEnd = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment ApptUnsendableRecips":
                           p_oCalendar.ApptUnsendableRecips = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment auto start when":
                           p_oCalendar.AutoStartWhen = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Appointment sequence number":
                           p_oCalendar.AppointmentSequenceNumber = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Common Time Start":
                           p_oCalendar.CommonStart = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Common Time End":
                           p_oCalendar.CommonEnd = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Task Mode":
                           p_oCalendar.TaskMode = int.Parse(p_objDataRow[l_objColumn].ToString());
                           break;
                       case "Reply Requested":
                           p_oCalendar.ReplyRequested = (p_objDataRow[l_objColumn].ToString() == "1") ? true : false;
                           break;
                   }
               }
               catch(Exception l_oException1)
               {
                   // Errors are logged at Fatal level, but the loop continues with the next
                   // column. The failed field keeps the value it had before.
                   PSTReaderManager.m_objLogFile.Fatal("Error for column : " + l_objColumn.ColumnName);
                   PSTReaderManager.m_objLogFile.Fatal(l_oException1.Message);
                   PSTReaderManager.m_objLogFile.Fatal(l_oException1.StackTrace);
               }
           }
           try
           {
               // Fallback for rows without a usable "Appointment Start": every column whose name
               // ends in "-60" is parsed, and if several match, the last one wins. Start and End
               // share one try, so a parse error here also skips the End fallback, silently.
               if(p_oCalendar.Start==DateTime.MinValue)
               {
                    foreach (DataColumn l_objColumn in p_objDataRow.Table.Columns)
                    {
                        if (l_objColumn.ColumnName.EndsWith("-60"))
                        {
                            p_oCalendar.Start = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                        }
                    }
                }
               // Same fallback for End, using columns whose names end in "-61".
               if(p_oCalendar.End==DateTime.MinValue)
               {
                    foreach (DataColumn l_objColumn in p_objDataRow.Table.Columns)
                    {
                        if (l_objColumn.ColumnName.EndsWith("-61"))
                        {
                            p_oCalendar.End  = DateTime.Parse(p_objDataRow[l_objColumn].ToString());
                        }
                    }
                }
           }
           catch
           {
               
           }
           
           // IsRecurring is decided only by whether RecurrenceState was set. This overrides any
           // value read from the "Appointment Is Recurring" column in either direction.
           if(p_oCalendar!=null && p_oCalendar.RecurrenceState!=null)
           {
               p_oCalendar.IsRecurring = true;
           }
           else
           {
               p_oCalendar.IsRecurring = false;
           }
           // Reached whenever the row was not null, even if some columns failed and were only
           // logged.
           return true;
       }
    }
}

/*
 * Builds a task item from one row of item data. The constructor creates a new TaskItem and stores
 * it on the params object. It then sets every listed property to a default, copies the row's
 * column values onto it, and passes it to setRecuurence and readAttachments in that order.
 * readTaskProperties walks the row's columns by name and parses each value by its own rule; an
 * exception in one column is logged and the loop moves on, so the other columns still load. After
 * the loop, IsRecurring is derived from whether RecurrenceState holds a value.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using PrinoVex.Recovery;
using PrinoVex.Recovery.Email;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Mapper for task items. All of its work is done in the constructor, and the mapped task is
    /// left in the params object passed in rather than kept on this instance.
    /// </summary>
    [Serializable()]
    public class SysMessagingTaskMapper : SysMessagingMapper
    {
        /// <summary>
        /// Runs the whole mapping for one task. The order matters: defaults first, then row values
        /// over them, then recurrence and attachments on the filled item.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal SysMessagingTaskMapper(SysItemMapperParams p_oSysParams)
        {
            // A new helper object is made for each mapped task and used only for the recurrence
            // step below.
            SysReader2CommanMethods objReader2CommanMethods = new SysReader2CommanMethods();
            // The caller reads the result back from p_oSysParams.m_objTask, so the new task must
            // be stored there before anything else uses it.
            p_oSysParams.m_objTask = new TORTEZA.SysMessagingItems.TaskItem();
            // Defaults must come before the row is read, because readTaskProperties only
            // overwrites properties whose columns are present and non-empty. Everything else keeps
            // the value set here.
            initialize(p_oSysParams.m_objTask);
            // The boolean result is ignored. With a null row the task keeps only its defaults and
            // mapping still goes on to recurrence and attachments.
            readTaskProperties(p_oSysParams.m_objTask, p_oSysParams.m_objDataRow);
            // The task is passed as a GenericMessageItem through an `as` cast. This runs after the
            // row is read, so RecurrenceState and IsRecurring already hold their row-derived
            // values at this point.
            objReader2CommanMethods.setRecuurence(p_oSysParams.m_objTask as TORTEZA.SysMessagingItems.GenericMessageItem);
            // Attachments are handled last, using the attachment data carried on the same params
            // object.
            readAttachments(p_oSysParams.m_objTask, p_oSysParams.m_Attachments);
        }

        #region Initialization
        /// <summary>
        /// This method is used to initialize the properties of Task item. Most of the properties are assigned default value.
        /// </summary>
        /// <param name="p_oTask">Task item object which we want to initialize to default values.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void initialize(TORTEZA.SysMessagingItems.TaskItem p_oTask)
        {
            // Numbers default to 0, strings to null and dates to DateTime.MinValue. A maintainer
            // can therefore tell that a date was never read when it is still MinValue.
            p_oTask._Reserved4 = 0;
            p_oTask._Reserved5 = 0;
            p_oTask.ActualWork = 0;
            p_oTask.AlternateRecipientAllowed = false;
            p_oTask.AutoForwarded = false;
            p_oTask.BCC = null;
            p_oTask.BillingInformation = null;
            p_oTask.Body = null;
            p_oTask.BodyFormat = 0;
            p_oTask.CardData = null;
            p_oTask.Categories = null;
            p_oTask.CC = null;
            p_oTask.Companies = null;
            p_oTask.Complete = false;
            p_oTask.ContactNames = null;
            p_oTask.ConversationIndex = null;
            p_oTask.ConversationTopic = null;
            p_oTask.CreationTime = DateTime.MinValue;
            p_oTask.DateCompleted = DateTime.MinValue;
            p_oTask.DeferredDeliveryTime = DateTime.MinValue;
            p_oTask.DelegationState = 0;
            p_oTask.Delegator = null;
            p_oTask.DeleteAfterSubmit = false;
            p_oTask.DownloadPictures = false;
            p_oTask.DueDate = DateTime.MinValue;
            p_oTask.EntryID = null;
            p_oTask.ExpiryTime = DateTime.MinValue;
            // Flags starts at 1. Under the bit rule in readTaskProperties, bit 1 set means read,
            // which matches UnRead being false below.
            p_oTask.Flags = 1;
            p_oTask.FlagDueBy = DateTime.MinValue;
            p_oTask.FlagIcon = 0;
            p_oTask.FlagRequest = null;
            p_oTask.FlagStatus = 0;
            p_oTask.HidePaperClip = false;
            p_oTask.HTMLBody = null;
            // Importance starts at 1. readTaskProperties keeps this value when the row gives a
            // number outside 0 to 2.
            p_oTask.Importance = 1;
            // Both the class string and the class type are set here. The "IPM Class" column can
            // later replace the string, but the type is set again to task when the row is read.
            p_oTask.IPMClass = "IPM.Task";
            p_oTask.m_objIPMClassType = IPMClassType.ipmclasstypetask;
            p_oTask.InternetCodepage = 0;
            p_oTask.IsRecurring = false;
            p_oTask.LastModificationTime = DateTime.MinValue;
            p_oTask.Mileage = null;
            p_oTask.Modified = false;
            p_oTask.NoAging = false;
            p_oTask.Ordinal = 0;
            p_oTask.OriginatorDeliveryReportRequested = false;
            p_oTask.OutlookInternalVersion = 0;
            p_oTask.OutlookVersion = null;
            p_oTask.Owner = null;
            p_oTask.Ownership = 0;
            p_oTask.PercentComplete = 0;
            p_oTask.ReadReceiptRequested = false;
            p_oTask.ReceivedByEntryID = null;
            p_oTask.ReceivedByName = null;
            p_oTask.ReceivedOnBehalfOfEntryID = null;
            p_oTask.ReceivedOnBehalfOfName = null;
            p_oTask.ReceivedTime = DateTime.MinValue;
            p_oTask.RecipientReassignmentProhibited = false;
            p_oTask.ReminderOverrideDefault = false;
            p_oTask.ReminderPlaySound = false;
            p_oTask.ReminderSet = false;
            p_oTask.ReminderSoundFile = null;
            p_oTask.ReminderTime = DateTime.MinValue;
            p_oTask.ReplyRecipientNames = null;
            p_oTask.Role = null;
            p_oTask.RTFBody = null;
            p_oTask.SchedulePlusPriority = null;
            p_oTask.SenderEmailAddress = null;
            p_oTask.SenderEmailType = null;
            p_oTask.SenderEntryID = null;
            p_oTask.SenderName = null;
            p_oTask.Sensitivity = 0;
            p_oTask.SentOn = DateTime.MinValue;
            p_oTask.SentOnBehalfOfEmailAddress = null;
            p_oTask.SentOnBehalfOfEmailType = null;
            p_oTask.SentOnBehalfOfEntryID = null;
            p_oTask.SentOnBehalfOfName = null;
            p_oTask.Size = 0;
            p_oTask.StartDate = DateTime.MinValue;
            // notStarted is the same status that a "Task Status" value of 0 maps to.
            p_oTask.Status = Status.notStarted;
            p_oTask.StatusOnCompletionRecipients = null;
            p_oTask.StatusUpdateRecipients = null;
            p_oTask.Subject = null;
            p_oTask.Submitted = false;
            p_oTask.TeamTask = false;
            p_oTask.To = null;
            p_oTask.TotalWork = 0;
            p_oTask.UnRead = false;
            p_oTask.VotingOptions = null;
            p_oTask.VotingResponse = null;
            p_oTask.ReminderMinutesBeforeStart = 0;
            p_oTask.Private = false;
            p_oTask.CommonStart = DateTime.MinValue;
            p_oTask.CommonEnd = DateTime.MinValue;
            p_oTask.TaskMode = 0;
            p_oTask.TaskState = 0;
            p_oTask.TaskUpdates = false;
            p_oTask.TaskSOC = false;
            p_oTask.TaskNoCompute = false;
            p_oTask.TaskFFixOffline = false;
            p_oTask.ChangeCount = 0;
            p_oTask.Priority = 0;
            p_oTask.TaskFCreator = false;
            // Recurrence is cleared here, but RecurrenceState is not assigned in this method. The
            // end of readTaskProperties tests RecurrenceState to decide IsRecurring.
            p_oTask.Recurrence = null;
            p_oTask.TaskHistory = 0;
            p_oTask.TaskDeadOccur = false;
            p_oTask.TaskResetReminder = false;
            p_oTask.TaskAccepted = false;
        }
        #endregion

        #region Task Properties
        /// <summary>
        /// This method is used to read Task item properties from Pst and assign to item specific properties.
        /// </summary>
        /// <param name="p_oTask">task item obect which we are going to load from pst.</param>
        /// <param name="p_objDataRow">System.Data.DataRow object which present in Data column of item list.</param>
        /// <returns>true : if no error occurs, otherwise false.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        bool readTaskProperties(TORTEZA.SysMessagingItems.TaskItem p_oTask, DataRow p_objDataRow)
        {
            // A null row returns false before any property is touched, so the task keeps the
            // defaults from initialize.
            if (p_objDataRow == null) return false;
            // The class type is forced to task whatever the "IPM Class" column later holds.
            p_oTask.m_objIPMClassType = IPMClassType.ipmclasstypetask;
            // Each column of the row's table is tried against the known names in the switch.
            // Columns with no matching case are ignored.
            foreach (DataColumn objDataColumn in p_objDataRow.Table.Columns)
            {
                // Each column has its own try block, so a failed parse or cast affects only that
                // property. The property keeps its default and the error is logged below.
                try
                {
                    // Null cells and cells whose text is empty are skipped, so their properties
                    // keep the defaults from initialize. A byte array's text is its type name, not
                    // empty, so byte columns pass this test.
                    if (p_objDataRow[objDataColumn] == DBNull.Value || string.IsNullOrEmpty(p_objDataRow[objDataColumn].ToString())) continue;
                    switch (objDataColumn.ColumnName)
                    {
                        case "IsDeleted":
                            // A direct cast is used, so the cell must hold a bool. Any other type
                            // throws and the column is logged.
                            p_oTask.IsDeleted = (bool)p_objDataRow[objDataColumn];
                            break;
                        case "Task Actual work":
                            // int.Parse reads the text with the current culture. Text that is not
                            // an integer, or that is too large for an int, throws, and ActualWork
                            // stays 0.
                            p_oTask.ActualWork = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "PrAlternate Recipient Allowed":
                            // Yes/no columns are true only when the text is exactly "1". Text such
                            // as "True" or "2" gives false.
                            p_oTask.AlternateRecipientAllowed = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "BCC Addresses":
                            p_oTask.BCC = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Billing Information":
                            p_oTask.BillingInformation = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Plain Text Email Body":
                            p_oTask.Body = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Body Format":
                            p_oTask.BodyFormat = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Keywords":
                            p_oTask.Categories = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "CC Addresses":
                            p_oTask.CC = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Companies":
                            p_oTask.Companies = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Complete":
                            p_oTask.Complete = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Contacts":
                            p_oTask.Contacts = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Conversation Index":
                            p_oTask.ConversationIndex = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Conversation Topic":
                            p_oTask.ConversationTopic = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Creation Date":
                            // DateTime.Parse reads the text with the current culture. A date
                            // string in another culture's format may throw, or may be read with
                            // day and month swapped.
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.CreationTime = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Date Completed":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.DateCompleted = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Delegation State":
                            p_oTask.DelegationState = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Delegator":
                            p_oTask.Delegator = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Due Date":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.DueDate = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Appointment Reminder Time":
                            // The appointment reminder column is stored as the task's flag due
                            // time, not as ReminderTime.
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.FlagDueBy = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "PR_FLAG_ICON":
                            p_oTask.FlagIcon = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "FollowUp":
                            p_oTask.FlagRequest = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Flags":
                            // Bit 1 set means read, and bit 8 set makes Sent false. For example, 9
                            // (bits 1 and 8) gives UnRead false and Sent false, and 0 gives UnRead
                            // true and Sent true. The raw value is also kept in Flags.
                            int lngValue = int.Parse(p_objDataRow[objDataColumn].ToString());
                            p_oTask.UnRead = ((lngValue & 1) == 1) ? false : true;
                            p_oTask.Sent = ((lngValue & 8) == 8) ? false : true;
                            p_oTask.Flags = lngValue;
                            break;
                        case "Hide Attachments":
                            p_oTask.HidePaperClip = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "HTML Email Body":
                            // The stored bytes are decoded with the item's internet code page.
                            // When the row has no usable code page, each byte is read as one
                            // ISO-8859-1 character. The column must hold a byte array, or the
                            // cast throws and the column is logged.
                            p_oTask.HTMLBody = GenericMessageItem.GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[objDataColumn]);
                            break;
                        case "Importance Level":
                            int lngImportance = int.Parse(p_objDataRow[objDataColumn].ToString());
                            // Only 0, 1 and 2 are accepted. A value such as 5 breaks out early,
                            // and Importance stays at its default of 1.
                            if (lngImportance != 2 && lngImportance != 1 && lngImportance != 0) break;
                            p_oTask.Importance = lngImportance;
                            break;
                        case "Internet Code Page":
                            // The code page is stored on the task. The HTML body case above
                            // decodes using the row, not this property.
                            p_oTask.InternetCodepage = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Appointment Is Recurring":
                            // Any value set here is overwritten after the loop, where IsRecurring
                            // is derived from RecurrenceState.
                            p_oTask.IsRecurring = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Modification Date":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.LastModificationTime = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "IPM Class":
                            // The stored class string comes from the row when present. Otherwise
                            // it stays "IPM.Task".
                            p_oTask.IPMClass = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Mileage":
                            p_oTask.Mileage = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "No Aging":
                            p_oTask.NoAging = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task Ordinal":
                            p_oTask.Ordinal = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Global Delivery Report":
                            p_oTask.OriginatorDeliveryReportRequested = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        // The case label must match the column name exactly as spelled in the
                        // table, or the value is never read.
                        case "Outllok Internal Version":
                            p_oTask.OutlookInternalVersion = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Outlook Version":
                            p_oTask.OutlookVersion = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Owner":
                            p_oTask.Owner = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Ownership":
                            p_oTask.Ownership = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Percent Complete":
                            // The stored fraction is scaled to a whole percentage and truncated
                            // toward zero. For example, "0.75" gives 75 and "0.333" gives 33.
                            // Parsing uses the current culture's decimal separator.
                            float dblPercent = float.Parse(p_objDataRow[objDataColumn].ToString());
                            p_oTask.PercentComplete = (int)(dblPercent * 100);
                            break;
                        case "Read Receipt":
                            p_oTask.ReadReceiptRequested = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Date":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.ReceivedTime = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Reassignment Prohibited":
                            p_oTask.RecipientReassignmentProhibited = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Alarm":
                            p_oTask.ReminderSet = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Reminder Time":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.ReminderTime = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Role":
                            p_oTask.Role = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "RTF Compressed Body":
                            string rtfStr;
                            // The cell must hold a byte array. LzfuDecoderVersion2 returns the
                            // body text through the out parameter, which is stored as RTFBody.
                            LzfuDecoderVersion2((byte[])p_objDataRow[objDataColumn], out rtfStr);
                            p_oTask.RTFBody = rtfStr;
                            break;
                        case "Second Sender Address":
                            p_oTask.SenderEmailAddress = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Second Sender Access Method":
                            p_oTask.SenderEmailType = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Second Sender Structure":
                            // BitConverter gives dash-separated hex pairs, and the dashes are
                            // removed. For example, bytes 0x0A, 0x1B become "0A-1B" and then
                            // "0A1B".
                            p_oTask.SenderEntryID = (((byte[])p_objDataRow[objDataColumn]) == null) ? "" : BitConverter.ToString((byte[])p_objDataRow[objDataColumn]).Replace("-", "");
                            break;
                        case "Second Sender Structure Name":
                            p_oTask.SenderName = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Sensitivity":
                            int lngSensitivity = int.Parse(p_objDataRow[objDataColumn].ToString());
                            // Only 0 to 3 are accepted. Other values leave Sensitivity at 0.
                            if (lngSensitivity != 3 && lngSensitivity != 0 && lngSensitivity != 1 && lngSensitivity != 2) break;
                            p_oTask.Sensitivity = lngSensitivity;
                            break;
                        case "Submit date":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.SentOn = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Sender Address":
                            p_oTask.SentOnBehalfOfEmailAddress = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Sender Access Method":
                            p_oTask.SentOnBehalfOfEmailType = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Sender Structure":
                            // Same hex conversion as the sender entry ID above, applied to the
                            // on-behalf-of sender.
                            p_oTask.SentOnBehalfOfEntryID = (((byte[])p_objDataRow[objDataColumn]) == null) ? "" : BitConverter.ToString((byte[])p_objDataRow[objDataColumn]).Replace("-", "");
                            break;
                        case "Sender Structure Name":
                            p_oTask.SentOnBehalfOfName = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Message Size":
                            // The size must fit an int, or parsing throws and Size stays 0.
                            p_oTask.Size = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Start Date":
                            if (p_objDataRow[objDataColumn] != DBNull.Value && p_objDataRow[objDataColumn].ToString() != "") p_oTask.StartDate = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Status":
                            int lngStatus = int.Parse(p_objDataRow[objDataColumn].ToString());
                            // Codes outside 0 to 4 break out here, so Status stays notStarted. For
                            // example, 7 changes nothing.
                            if (lngStatus != 2 && lngStatus != 4 && lngStatus != 1 && lngStatus != 0 && lngStatus != 3) break;

                            try
                            {
                                // Each accepted code maps to one status: 0 not started, 1 in
                                // progress, 2 complete, 3 waiting on others, 4 deferred.
                                switch (lngStatus)
                                {
                                    case 0:
                                        p_oTask.Status = Status.notStarted;
                                        break;
                                    case 1:
                                        p_oTask.Status = Status.inProgress;
                                        break;
                                    case 2:
                                        p_oTask.Status = Status.complete;
                                        break;
                                    case 3:
                                        p_oTask.Status = Status.waitingOnOthers;
                                        break;
                                    case 4:
                                        p_oTask.Status = Status.deferred;
                                        break;
                                }
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        case "Email Subject":
                            // The subject text passes through TrimString before it is stored.
                            p_oTask.Subject = TrimString(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task TeamTask":
                            p_oTask.TeamTask = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Sent To Address":
                            p_oTask.To = p_objDataRow[objDataColumn].ToString();
                            break;
                        case "Task Total Work":
                            p_oTask.TotalWork = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Reminder Minutes Before Appointment Start":
                            p_oTask.ReminderMinutesBeforeStart = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Private flag":
                            p_oTask.Private = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Common Time Start":
                            // This case has no empty check of its own. It relies on the skip at
                            // the top of the loop, and bad text throws and is logged.
                            p_oTask.CommonStart = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Common Time End":
                            p_oTask.CommonEnd = DateTime.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Mode":
                            p_oTask.TaskMode = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task TaskState":
                            p_oTask.TaskState = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task TaskUpdates":
                            p_oTask.TaskUpdates = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task TaskSOC":
                            p_oTask.TaskSOC = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task TaskNoCompute":
                            p_oTask.TaskNoCompute = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task TaskFFixOffline":
                            p_oTask.TaskFFixOffline = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task ChangeCount":
                            p_oTask.ChangeCount = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Priority":
                            int lngPriority = int.Parse(p_objDataRow[objDataColumn].ToString());
                            // Only 1, 0 and -1 are kept. Any other number, such as 2, sets
                            // Priority to 0. This differs from Importance, where an unknown value
                            // leaves the earlier value in place.
                            switch (lngPriority)
                            {
                                case 1:
                                    p_oTask.Priority = 1;
                                    break;
                                case 0:
                                    p_oTask.Priority = 0;
                                    break;
                                case -1:
                                    p_oTask.Priority = -1;
                                    break;
                                default:
                                    p_oTask.Priority = 0;
                                    break;
                            }
                            break;
                        case "Task Accepted":
                            p_oTask.TaskAccepted = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task Reset Reminder":
                            p_oTask.TaskResetReminder = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task Dead Occur":
                            p_oTask.TaskDeadOccur = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                        case "Task History":
                            p_oTask.TaskHistory = int.Parse(p_objDataRow[objDataColumn].ToString());
                            break;
                        case "Task Recurrence":
                            // The recurrence blob is kept as a hex string in the same form as the
                            // entry IDs. Any value stored here makes the task recurring after the
                            // loop.
                            p_oTask.RecurrenceState = ((byte[])p_objDataRow[objDataColumn] == null) ? "" : BitConverter.ToString((byte[])p_objDataRow[objDataColumn]).Replace("-", "");
                            break;
                        case "Task FCreator":
                            p_oTask.TaskFCreator = p_objDataRow[objDataColumn].ToString() == "1" ? true : false;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    // The column name, message and stack trace are written to the shared static
                    // log, and the loop continues with the next column.
                    PSTReaderManager.m_objLogFile.Fatal("Error for column : " + objDataColumn.ColumnName);
                    PSTReaderManager.m_objLogFile.Fatal(ex.Message);
                    PSTReaderManager.m_objLogFile.Fatal(ex.StackTrace);
                }
            }

            // IsRecurring follows RecurrenceState alone and replaces any value read from
            // "Appointment Is Recurring". Even an empty byte array gives an empty but non-null
            // string here, so IsRecurring becomes true.
            if (p_oTask != null && p_oTask.RecurrenceState != null)
            {
                p_oTask.IsRecurring = true;
            }
            else
            {
                p_oTask.IsRecurring = false;
            }
            // True is returned even when some columns failed, since those failures are only logged
            // inside the loop.
            return true;
        }
        #endregion
    }
}

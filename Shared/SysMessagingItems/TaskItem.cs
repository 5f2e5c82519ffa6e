// Item model: one TaskItem, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Adds task fields to GenericMessageItem as auto-properties with no checks. Status, completion
    /// and recurrence are each stored in several independent members, and nothing here keeps them
    /// consistent.
    /// </summary>
    [Serializable]
    public class TaskItem : GenericMessageItem
    {
        public TaskItem()
        {
            // Kind 7, the value TASK shares with Task, Tasks, ipmTask and ipmclasstypetask.
            m_objIPMClassType = IPMClassType.TASK;
        }

        /// <summary>
        /// ActualWork and TotalWork are ints with no unit fixed here.
        /// </summary>
        public int ActualWork { get; set; }
        public string BCC { get; set; }
        public string BillingInformation { get; set; }
        public string Body { get; set; }
        public int BodyFormat { get; set; }
        public string Categories { get; set; }
        public string CC { get; set; }
        public DateTime CommonEnd { get; set; }
        public DateTime CommonStart { get; set; }
        public string Companies { get; set; }
        /// <summary>
        /// Complete, PercentComplete, DateCompleted and Status are set independently. For example,
        /// Status Completed with PercentComplete 0 is accepted.
        /// </summary>
        public bool Complete { get; set; }
        public DateTime DateCompleted { get; set; }
        public int DelegationState { get; set; }
        /// <summary>
        /// DueDate, StartDate, EndDate, CommonStart and CommonEnd are separate DateTimes defaulting
        /// to DateTime.MinValue. No order between them is checked.
        /// </summary>
        public DateTime DueDate { get; set; }
        public DateTime EndDate { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public int Flags { get; set; }
        public int FlagStatus { get; set; }
        public string FolderPath { get; set; }
        public string HTMLBody { get; set; }
        public int Importance { get; set; }
        public int InternetCodepage { get; set; }
        /// <summary>
        /// IsRecurring, ObjectRecurrence, RecurrenceState, RecurrenceType and the string Recurrence
        /// are five independent members. None is derived from another.
        /// </summary>
        public bool IsRecurring { get; set; }
        public string MessageClass { get; set; }
        public string Mileage { get; set; }
        /// <summary>
        /// Null until set. Once set, its RecurrencePattern defaults to Daily, as in Recurrence.
        /// </summary>
        public Recurrence ObjectRecurrence { get; set; }
        public string Owner { get; set; }
        public int Ownership { get; set; }
        public int PercentComplete { get; set; }
        public int Priority { get; set; }
        public DateTime ReceivedTime { get; set; }
        public string RecurrenceState { get; set; }
        /// <summary>
        /// An int, even though an enum named RecurrenceType exists. Inside TaskItem, the simple
        /// name RecurrenceType in an expression means this property.
        /// </summary>
        public int RecurrenceType { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderName { get; set; }
        public int Sensitivity { get; set; }
        public DateTime SentOn { get; set; }
        public int Size { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Defaults to 0, ATTOL_TODO_NOTSTARTED, which is also spelt notStarted and NotStarted.
        /// </summary>
        public Status Status { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Null until a TaskID is assigned.
        /// </summary>
        public TaskID Task_ID { get; set; }
        public bool TaskAccepted { get; set; }
        public int TaskHistory { get; set; }
        public int TaskMode { get; set; }
        public int TaskState { get; set; }
        public bool TeamTask { get; set; }
        public string To { get; set; }
        public int TotalWork { get; set; }
        public bool UnRead { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public bool Modified { get; set; }
        public bool NoAging { get; set; }
        /// <summary>
        /// Int32, String and Boolean below are the same types as int, string and bool.
        /// </summary>
        public Int32 Ordinal { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public Int32 OutlookInternalVersion { get; set; }
        public String OutlookVersion { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public String ReceivedByEntryID { get; set; }
        public String ReceivedByName { get; set; }
        public String ReceivedOnBehalfOfEntryID { get; set; }
        public String ReceivedOnBehalfOfName { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public String ReminderSoundFile { get; set; }
        public String ReplyRecipientNames { get; set; }
        public String Role { get; set; }
        public String SchedulePlusPriority { get; set; }
        public String SenderEntryID { get; set; }
        public String SentOnBehalfOfEmailAddress { get; set; }
        public String SentOnBehalfOfEmailType { get; set; }
        public String SentOnBehalfOfEntryID { get; set; }
        public String SentOnBehalfOfName { get; set; }
        public String StatusOnCompletionRecipients { get; set; }
        public String StatusUpdateRecipients { get; set; }
        /// <summary>
        /// A bool, unlike the string Submitted on Mail.
        /// </summary>
        public bool Submitted { get; set; }
        public String VotingOptions { get; set; }
        public String VotingResponse { get; set; }
        public Boolean Private { get; set; }
        public Boolean TaskUpdates { get; set; }
        public Boolean TaskSOC { get; set; }
        public Boolean TaskNoCompute { get; set; }
        public Boolean TaskFFixOffline { get; set; }
        public Int32 ChangeCount { get; set; }
        public Boolean TaskFCreator { get; set; }
        /// <summary>
        /// A string with the same name as the Recurrence class. In expressions within TaskItem,
        /// Recurrence means this property, while type positions such as ObjectRecurrence's
        /// declaration still name the class.
        /// </summary>
        public String Recurrence { get; set; }
        public Boolean TaskDeadOccur { get; set; }
        public Boolean TaskResetReminder { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public String Contacts { get; set; }
        public String ConversationIndex { get; set; }
        public String ConversationTopic { get; set; }
        /// <summary>
        /// Sits among the mapper-filled members and defaults to DateTime.MinValue.
        /// </summary>
        public DateTime CreationTime { get; set; }
        public String Delegator { get; set; }
        public DateTime FlagDueBy { get; set; }
        public bool Sent { get; set; }
        public bool HidePaperClip { get; set; }
        public DateTime LastModificationTime { get; set; }
        public Int32 _Reserved4 { get; set; }
        public Int32 _Reserved5 { get; set; }
        public bool AutoForwarded { get; set; }
        public String CardData { get; set; }
        public String ContactNames { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public String EntryID { get; set; }
        public DateTime ExpiryTime { get; set; }
    }
}

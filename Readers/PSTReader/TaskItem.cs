/*
 * Builds a task record from one DataRow of named columns and exposes each value through a plain
 * get/set property that stores whatever it is given, without checks. The internal constructor
 * resets the fields through initialize() and records the message id and attachment table in
 * members inherited from GenericMessageItem. It then calls readTaskProperties and readAttachments,
 * in that order. readTaskProperties walks the row's columns and picks a field by exact column
 * name. It converts the cell text to an integer, date, flag or hex string, and it swallows any
 * exception, so one bad cell leaves only its own fields at their defaults. MessageClass is the one
 * property whose storage, m_IPMClass, is declared outside this class.
 */
using System;
using System.Text;
using System.Data;

namespace PrinoVex.Recovery.Email
{
  /// <summary>
  /// The Serializable attribute lets formatters that honour it write out the private fields below,
  /// so renaming, removing or retyping one of them changes the shape of saved data.
  /// </summary>
  [Serializable]
  public class TaskItem : GenericMessageItem
  {
    /// <summary>
    /// Only initialize() and the matching setters write the two reserved fields. No column name in
    /// readTaskProperties leads to them, so their value comes from initialize() or from a setter
    /// call.
    /// </summary>
    private Int32 m__Reserved4;
    private Int32 m__Reserved5;
    /// <summary>
    /// ActualWork and TotalWork are whole numbers taken as they appear in their columns. The code
    /// applies no unit conversion and does not check that actual work stays within total work.
    /// </summary>
    private Int32 m_ActualWork;
    private Boolean m_AlternateRecipientAllowed;
    private Boolean m_AutoForwarded;
    /// <summary>
    /// String fields start as null, so a column that is absent, DBNull or empty text leaves null
    /// rather than an empty string here.
    /// </summary>
    private String m_BCC;
    private String m_BillingInformation;
    private String m_Body;
    private Int32 m_BodyFormat;
    private String m_CardData;
    /// <summary>
    /// m_Categories is filled from the "Keywords" column, not from a column named after categories.
    /// </summary>
    private String m_Categories;
    private String m_CC;
    private String m_Companies;
    /// <summary>
    /// m_Complete comes from its own column with the exact "1" test. It is not derived from
    /// m_PercentComplete or m_DateCompleted or checked against them, so the three can disagree.
    /// </summary>
    private Boolean m_Complete;
    private String m_ContactNames;
    private String m_Contacts;
    private String m_ConversationIndex;
    private String m_ConversationTopic;
    /// <summary>
    /// Each DateTime here holds exactly what DateTime.Parse returned for the cell text under the
    /// current culture, and this class makes no further time zone adjustment.
    /// </summary>
    private DateTime m_CreationTime;
    private DateTime m_DateCompleted;
    private DateTime m_DeferredDeliveryTime;
    private Int32 m_DelegationState;
    private String m_Delegator;
    private Boolean m_DeleteAfterSubmit;
    private Boolean m_DownloadPictures;
    private DateTime m_DueDate;
    private String m_EntryID;
    private DateTime m_ExpiryTime;
    /// <summary>
    /// m_Read and m_Sent are set from the same parse of "Flags" as m_Flags, so the three change
    /// together or not at all.
    /// </summary>
    private Int32 m_Flags;
    /// <summary>
    /// m_FlagDueBy is filled from the "Appointment Reminder Time" column, while m_ReminderTime has
    /// its own "Reminder Time" column. Both start at the year-4500 sentinel.
    /// </summary>
    private DateTime m_FlagDueBy;
    private Int32 m_FlagIcon;
    private String m_FlagRequest;
    private Int32 m_FlagStatus;
    private Boolean m_HidePaperClip;
    /// <summary>
    /// m_HTMLBody holds text, not bytes. The row's HTML bytes are converted to UTF-8 and decoded
    /// back into a string, so the source code page is not kept here. m_InternetCodepage holds that
    /// column's number separately.
    /// </summary>
    private String m_HTMLBody;
    /// <summary>
    /// The parser only ever replaces m_Importance with one of the three IMPORTANCE values, but the
    /// public setter accepts any number.
    /// </summary>
    private Int32 m_Importance;
    private Int32 m_InternetCodepage;
    private Boolean m_IsRecurring;
    private DateTime m_LastModificationTime;
    private String m_Mileage;
    private Boolean m_Modified;
    private Boolean m_NoAging;
    private Int32 m_Ordinal;
    private Boolean m_OriginatorDeliveryReportRequested;
    /// <summary>
    /// m_OutlookInternalVersion is parsed as a number, while m_OutlookVersion keeps the version
    /// text exactly as the row gave it.
    /// </summary>
    private Int32 m_OutlookInternalVersion;
    private String m_OutlookVersion;
    private String m_Owner;
    private Int32 m_Ownership_;
    /// <summary>
    /// m_PercentComplete is on a 0-100 scale once the parser multiplies the stored fraction by 100.
    /// No clamp is applied, so it can fall outside that range.
    /// </summary>
    private Int32 m_PercentComplete;
    /// <summary>
    /// m_Read and m_UnRead are separate fields with no link between them. Setting one through its
    /// property leaves the other unchanged.
    /// </summary>
    private Boolean m_Read;
    private Boolean m_ReadReceiptRequested;
    private String m_ReceivedByEntryID;
    private String m_ReceivedByName;
    private String m_ReceivedOnBehalfOfEntryID;
    private String m_ReceivedOnBehalfOfName;
    /// <summary>
    /// m_ReceivedTime is filled from the generic "Date" column and m_SentOn from "Submit date". No
    /// other column writes either of them.
    /// </summary>
    private DateTime m_ReceivedTime;
    private Boolean m_RecipientReassignmentProhibited;
    private Boolean m_ReminderOverrideDefault;
    private Boolean m_ReminderPlaySound;
    private Boolean m_ReminderSet;
    private String m_ReminderSoundFile;
    private DateTime m_ReminderTime;
    private String m_ReplyRecipientNames;
    private String m_Role;
    /// <summary>
    /// m_RTFBody receives the string produced by the inherited LzfuDecoderVersion2 from the
    /// compressed bytes. This class does not convert or check it further.
    /// </summary>
    private String m_RTFBody;
    private String m_SchedulePlusPriority;
    /// <summary>
    /// The Sender fields are read from the "Second Sender ..." columns, while the SentOnBehalfOf
    /// fields below are read from the plain "Sender ..." columns.
    /// </summary>
    private String m_SenderEmailAddress;
    private String m_SenderEmailType;
    private String m_SenderEntryID;
    private String m_SenderName;
    private Int32 m_Sensitivity;
    /// <summary>
    /// initialize() does not assign m_Sent, so it holds the field's initial false until a parsed
    /// "Flags" column sets it.
    /// </summary>
    private Boolean m_Sent;
    private DateTime m_SentOn;
    private String m_SentOnBehalfOfEmailAddress;
    private String m_SentOnBehalfOfEmailType;
    private String m_SentOnBehalfOfEntryID;
    private String m_SentOnBehalfOfName;
    /// <summary>
    /// m_Size is an Int32, so "Message Size" text above 2,147,483,647 overflows in Int32.Parse, and
    /// the size stays 0.
    /// </summary>
    private Int32 m_Size;
    private DateTime m_StartDate;
    /// <summary>
    /// The parser lets m_Status take only one of the six TASKSTATUS delegation constants.
    /// m_DelegationState and m_TaskState are parsed from their own columns with no such filter.
    /// </summary>
    private Int32 m_Status;
    private String m_StatusOnCompletionRecipients;
    private String m_StatusUpdateRecipients;
    private String m_Subject;
    private Boolean m_Submitted;
    private Boolean m_TeamTask;
    private String m_To;
    private Int32 m_TotalWork;
    private Boolean m_UnRead;
    private String m_VotingOptions;
    private String m_VotingResponse;
    /// <summary>
    /// m_ReminderMinutesBeforeStart is parsed with no range check, so a negative or very large
    /// number is kept as given.
    /// </summary>
    private Int32 m_ReminderMinutesBeforeStart;
    /// <summary>
    /// m_Private and m_Sensitivity come from separate columns, and the parser does not keep them in
    /// step.
    /// </summary>
    private Boolean m_Private;

    /// <summary>
    /// The common start and end times are independent values. Nothing checks that the end comes
    /// after the start.
    /// </summary>
    private DateTime  m_CommonStart;
    private DateTime m_CommonEnd;
    private Int32 m_TaskMode;
    private Int32 m_TaskState;
    private Boolean m_TaskUpdates;
    private Boolean m_TaskSOC;
    private Boolean m_TaskNoCompute;
    private Boolean m_TaskFFixOffline;
    private Int32 m_ChangeCount;
    /// <summary>
    /// m_Priority is separate from m_Importance and, unlike it, takes any integer from the
    /// "Priority" column.
    /// </summary>
    private Int32 m_Priority;
    private Boolean m_TaskFCreator;
    /// <summary>
    /// m_Recurrence holds two hex digits per source byte, so a 10-byte recurrence blob becomes a
    /// 20-character string. Getting the bytes back means parsing the string two characters at a
    /// time.
    /// </summary>
    private String m_Recurrence;
    /// <summary>
    /// m_TaskHistory, m_TaskMode, m_TaskState and m_ChangeCount are stored as the raw integers from
    /// their columns without validation.
    /// </summary>
    private Int32 m_TaskHistory;
    private Boolean m_TaskDeadOccur;
    private Boolean m_TaskResetReminder;
    private Boolean m_TaskAccepted;

    public Int32 _Reserved4
    {
      get
      {
        return m__Reserved4;
      }
      set
      {
        m__Reserved4 = value;
      }
    }

    public Int32 _Reserved5
    {
      get
      {
        return m__Reserved5;
      }
      set
      {
        m__Reserved5 = value;
      }
    }

    /// <summary>
    /// Like every property in this class, ActualWork stores whatever value it is given. The filters
    /// and conversions in readTaskProperties apply only when a row is read, not in the setters.
    /// </summary>
    public Int32 ActualWork
    {
      get
      {
        return m_ActualWork;
      }
      set
      {
        m_ActualWork = value;
      }
    }

    public bool AlternateRecipientAllowed
    {
      get
      {
        return m_AlternateRecipientAllowed;
      }
      set
      {
        m_AlternateRecipientAllowed = value;
      }
    }

    public bool AutoForwarded
    {
      get
      {
        return m_AutoForwarded;
      }
      set
      {
        m_AutoForwarded = value;
      }
    }

    public String  BCC
    {
      get
      {
        return m_BCC;
      }
      set
      {
        m_BCC = value;
      }
    }

    public String  BillingInformation
    {
      get
      {
        return m_BillingInformation;
      }
      set
      {
        m_BillingInformation = value;
      }
    }

    public String  Body
    {
      get
      {
        return m_Body;
      }
      set
      {
        m_Body = value;
      }
    }

    public Int32 BodyFormat
    {
      get
      {
        return m_BodyFormat;
      }
      set
      {
        m_BodyFormat = value;
      }
    }

    public String  CardData
    {
      get
      {
        return m_CardData;
      }
      set
      {
        m_CardData = value;
      }
    }

    public String  Categories
    {
      get
      {
        return m_Categories;
      }
      set
      {
        m_Categories = value;
      }
    }

    public String  CC
    {
      get
      {
        return m_CC;
      }
      set
      {
        m_CC = value;
      }
    }

    public String  Companies
    {
      get
      {
        return m_Companies;
      }
      set
      {
        m_Companies = value;
      }
    }

    public bool Complete
    {
      get
      {
        return m_Complete;
      }
      set
      {
        m_Complete = value;
      }
    }

    public String  ContactNames
    {
      get
      {
        return m_ContactNames;
      }
      set
      {
        m_ContactNames = value;
      }
    }

    public String  Contacts
    {
      get
      {
        return m_Contacts;
      }
      set
      {
        m_Contacts = value;
      }
    }

    public String  ConversationIndex
    {
      get
      {
        return m_ConversationIndex;
      }
      set
      {
        m_ConversationIndex = value;
      }
    }

    public String  ConversationTopic
    {
      get
      {
        return m_ConversationTopic;
      }
      set
      {
        m_ConversationTopic = value;
      }
    }

    public DateTime CreationTime
    {
      get
      {
        return m_CreationTime;
      }
      set
      {
        m_CreationTime = value;
      }
    }

    public DateTime DateCompleted
    {
      get
      {
        return m_DateCompleted;
      }
      set
      {
        m_DateCompleted = value;
      }
    }

    public DateTime DeferredDeliveryTime
    {
      get
      {
        return m_DeferredDeliveryTime;
      }
      set
      {
        m_DeferredDeliveryTime = value;
      }
    }

    public Int32 DelegationState
    {
      get
      {
        return m_DelegationState;
      }
      set
      {
        m_DelegationState = value;
      }
    }

    public String  Delegator
    {
      get
      {
        return m_Delegator;
      }
      set
      {
        m_Delegator = value;
      }
    }

    public bool DeleteAfterSubmit
    {
      get
      {
        return m_DeleteAfterSubmit;
      }
      set
      {
        m_DeleteAfterSubmit = value;
      }
    }

    public bool DownloadPictures
    {
      get
      {
        return m_DownloadPictures;
      }
      set
      {
        m_DownloadPictures = value;
      }
    }

    /// <summary>
    /// Code reading DueDate, DateCompleted, ReminderTime, ExpiryTime, FlagDueBy,
    /// DeferredDeliveryTime or CommonEnd has to treat 1 January 4500 as no value. CreationTime,
    /// StartDate and the other MinValue fields use DateTime.MinValue for the same purpose.
    /// </summary>
    public DateTime DueDate
    {
      get
      {
        return m_DueDate;
      }
      set
      {
        m_DueDate = value;
      }
    }

    public String  EntryID
    {
      get
      {
        return m_EntryID;
      }
      set
      {
        m_EntryID = value;
      }
    }

    public DateTime ExpiryTime
    {
      get
      {
        return m_ExpiryTime;
      }
      set
      {
        m_ExpiryTime = value;
      }
    }

    /// <summary>
    /// Flags exposes the reduced bit value. Writing it does not update Read or Sent, which the
    /// parser derives from the same bits.
    /// </summary>
    public Int32 Flags
    {
      get
      {
        return m_Flags;
      }
      set
      {
        m_Flags = value;
      }
    }

    public DateTime FlagDueBy
    {
      get
      {
        return m_FlagDueBy;
      }
      set
      {
        m_FlagDueBy = value;
      }
    }

    public Int32 FlagIcon
    {
      get
      {
        return m_FlagIcon;
      }
      set
      {
        m_FlagIcon = value;
      }
    }

    public String  FlagRequest
    {
      get
      {
        return m_FlagRequest;
      }
      set
      {
        m_FlagRequest = value;
      }
    }

    public Int32 FlagStatus
    {
      get
      {
        return m_FlagStatus;
      }
      set
      {
        m_FlagStatus = value;
      }
    }

    public bool HidePaperClip
    {
      get
      {
        return m_HidePaperClip;
      }
      set
      {
        m_HidePaperClip = value;
      }
    }

    public String  HTMLBody
    {
      get
      {
        return m_HTMLBody;
      }
      set
      {
        m_HTMLBody = value;
      }
    }

    /// <summary>
    /// The setter accepts any integer, unlike the parser, which keeps the default of 1 for numbers
    /// outside the three IMPORTANCE levels.
    /// </summary>
    public Int32 Importance
    {
      get
      {
        return m_Importance;
      }
      set
      {
        m_Importance = value;
      }
    }

    public Int32 InternetCodepage
    {
      get
      {
        return m_InternetCodepage;
      }
      set
      {
        m_InternetCodepage = value;
      }
    }

    public bool IsRecurring
    {
      get
      {
        return m_IsRecurring;
      }
      set
      {
        m_IsRecurring = value;
      }
    }

    public DateTime LastModificationTime
    {
      get
      {
        return m_LastModificationTime;
      }
      set
      {
        m_LastModificationTime = value;
      }
    }

    /// <summary>
    /// MessageClass reads and writes m_IPMClass, a field declared in GenericMessageItem rather than
    /// here, so any base-class code using m_IPMClass sees the same value.
    /// </summary>
    public String  MessageClass
    {
      get
      {
        return m_IPMClass;
      }
      set
      {
        m_IPMClass = value;
      }
    }

    public String  Mileage
    {
      get
      {
        return m_Mileage;
      }
      set
      {
        m_Mileage = value;
      }
    }

    public bool Modified
    {
      get
      {
        return m_Modified;
      }
      set
      {
        m_Modified = value;
      }
    }

    public bool NoAging
    {
      get
      {
        return m_NoAging;
      }
      set
      {
        m_NoAging = value;
      }
    }

    public Int32 Ordinal
    {
      get
      {
        return m_Ordinal;
      }
      set
      {
        m_Ordinal = value;
      }
    }

    public bool OriginatorDeliveryReportRequested
    {
      get
      {
        return m_OriginatorDeliveryReportRequested;
      }
      set
      {
        m_OriginatorDeliveryReportRequested = value;
      }
    }

    public Int32 OutlookInternalVersion
    {
      get
      {
        return m_OutlookInternalVersion;
      }
      set
      {
        m_OutlookInternalVersion = value;
      }
    }

    public String  OutlookVersion
    {
      get
      {
        return m_OutlookVersion;
      }
      set
      {
        m_OutlookVersion = value;
      }
    }

    public String  Owner
    {
      get
      {
        return m_Owner;
      }
      set
      {
        m_Owner = value;
      }
    }

    /// <summary>
    /// readTaskProperties stores the "Task Ownership" value through this setter, so any logic added
    /// here also runs during parsing.
    /// </summary>
    public Int32 Ownership
    {
      get
      {
        return m_Ownership_;
      }
      set
      {
        m_Ownership_ = value;
      }
    }

    /// <summary>
    /// PercentComplete returns the scaled integer, so 50 means half done. Setting it stores the
    /// number exactly as given, with no scaling.
    /// </summary>
    public Int32 PercentComplete
    {
      get
      {
        return m_PercentComplete;
      }
      set
      {
        m_PercentComplete = value;
      }
    }

    public bool Read
    {
      get
      {
        return m_Read;
      }
      set
      {
        m_Read = value;
      }
    }

    public bool ReadReceiptRequested
    {
      get
      {
        return m_ReadReceiptRequested;
      }
      set
      {
        m_ReadReceiptRequested = value;
      }
    }

    public String  ReceivedByEntryID
    {
      get
      {
        return m_ReceivedByEntryID;
      }
      set
      {
        m_ReceivedByEntryID = value;
      }
    }

    public String  ReceivedByName
    {
      get
      {
        return m_ReceivedByName;
      }
      set
      {
        m_ReceivedByName = value;
      }
    }

    public String  ReceivedOnBehalfOfEntryID
    {
      get
      {
        return m_ReceivedOnBehalfOfEntryID;
      }
      set
      {
        m_ReceivedOnBehalfOfEntryID = value;
      }
    }

    public String  ReceivedOnBehalfOfName
    {
      get
      {
        return m_ReceivedOnBehalfOfName;
      }
      set
      {
        m_ReceivedOnBehalfOfName = value;
      }
    }

    public DateTime ReceivedTime
    {
      get
      {
        return m_ReceivedTime;
      }
      set
      {
        m_ReceivedTime = value;
      }
    }

    public bool RecipientReassignmentProhibited
    {
      get
      {
        return m_RecipientReassignmentProhibited;
      }
      set
      {
        m_RecipientReassignmentProhibited = value;
      }
    }

    public bool ReminderOverrideDefault
    {
      get
      {
        return m_ReminderOverrideDefault;
      }
      set
      {
        m_ReminderOverrideDefault = value;
      }
    }

    public bool ReminderPlaySound
    {
      get
      {
        return m_ReminderPlaySound;
      }
      set
      {
        m_ReminderPlaySound = value;
      }
    }

    public bool ReminderSet
    {
      get
      {
        return m_ReminderSet;
      }
      set
      {
        m_ReminderSet = value;
      }
    }

    public String  ReminderSoundFile
    {
      get
      {
        return m_ReminderSoundFile;
      }
      set
      {
        m_ReminderSoundFile = value;
      }
    }

    public DateTime ReminderTime
    {
      get
      {
        return m_ReminderTime;
      }
      set
      {
        m_ReminderTime = value;
      }
    }

    public String  ReplyRecipientNames
    {
      get
      {
        return m_ReplyRecipientNames;
      }
      set
      {
        m_ReplyRecipientNames = value;
      }
    }

    public String  Role
    {
      get
      {
        return m_Role;
      }
      set
      {
        m_Role = value;
      }
    }

    public String  RTFBody
    {
      get
      {
        return m_RTFBody;
      }
      set
      {
        m_RTFBody = value;
      }
    }

    public String  SchedulePlusPriority
    {
      get
      {
        return m_SchedulePlusPriority;
      }
      set
      {
        m_SchedulePlusPriority = value;
      }
    }

    public String  SenderEmailAddress
    {
      get
      {
        return m_SenderEmailAddress;
      }
      set
      {
        m_SenderEmailAddress = value;
      }
    }

    public String  SenderEmailType
    {
      get
      {
        return m_SenderEmailType;
      }
      set
      {
        m_SenderEmailType = value;
      }
    }

    public String  SenderEntryID
    {
      get
      {
        return m_SenderEntryID;
      }
      set
      {
        m_SenderEntryID = value;
      }
    }

    public String  SenderName
    {
      get
      {
        return m_SenderName;
      }
      set
      {
        m_SenderName = value;
      }
    }

    public Int32 Sensitivity
    {
      get
      {
        return m_Sensitivity;
      }
      set
      {
        m_Sensitivity = value;
      }
    }

    /// <summary>
    /// Sent mirrors the submit bit in Flags, inverted, only when the parser filled both. The setter
    /// changes Sent alone.
    /// </summary>
    public bool Sent
    {
      get
      {
        return m_Sent;
      }
      set
      {
        m_Sent = value;
      }
    }

    public DateTime SentOn
    {
      get
      {
        return m_SentOn;
      }
      set
      {
        m_SentOn = value;
      }
    }

    public String  SentOnBehalfOfEmailAddress
    {
      get
      {
        return m_SentOnBehalfOfEmailAddress;
      }
      set
      {
        m_SentOnBehalfOfEmailAddress = value;
      }
    }

    public String  SentOnBehalfOfEmailType
    {
      get
      {
        return m_SentOnBehalfOfEmailType;
      }
      set
      {
        m_SentOnBehalfOfEmailType = value;
      }
    }

    public String  SentOnBehalfOfEntryID
    {
      get
      {
        return m_SentOnBehalfOfEntryID;
      }
      set
      {
        m_SentOnBehalfOfEntryID = value;
      }
    }

    public String  SentOnBehalfOfName
    {
      get
      {
        return m_SentOnBehalfOfName;
      }
      set
      {
        m_SentOnBehalfOfName = value;
      }
    }

    public Int32 Size
    {
      get
      {
        return m_Size;
      }
      set
      {
        m_Size = value;
      }
    }

    public DateTime StartDate
    {
      get
      {
        return m_StartDate;
      }
      set
      {
        m_StartDate = value;
      }
    }

    public Int32 Status
    {
      get
      {
        return m_Status;
      }
      set
      {
        m_Status = value;
      }
    }

    public String  StatusOnCompletionRecipients
    {
      get
      {
        return m_StatusOnCompletionRecipients;
      }
      set
      {
        m_StatusOnCompletionRecipients = value;
      }
    }

    public String  StatusUpdateRecipients
    {
      get
      {
        return m_StatusUpdateRecipients;
      }
      set
      {
        m_StatusUpdateRecipients = value;
      }
    }

    public String  Subject
    {
      get
      {
        return m_Subject;
      }
      set
      {
        m_Subject = value;
      }
    }

    public bool Submitted
    {
      get
      {
        return m_Submitted;
      }
      set
      {
        m_Submitted = value;
      }
    }

    public bool TeamTask
    {
      get
      {
        return m_TeamTask;
      }
      set
      {
        m_TeamTask = value;
      }
    }

    public String  To
    {
      get
      {
        return m_To;
      }
      set
      {
        m_To = value;
      }
    }

    public Int32 TotalWork
    {
      get
      {
        return m_TotalWork;
      }
      set
      {
        m_TotalWork = value;
      }
    }

    /// <summary>
    /// UnRead is not computed from Read, so the value of one says nothing about the other.
    /// </summary>
    public bool UnRead
    {
      get
      {
        return m_UnRead;
      }
      set
      {
        m_UnRead = value;
      }
    }

    public String  VotingOptions
    {
      get
      {
        return m_VotingOptions;
      }
      set
      {
        m_VotingOptions = value;
      }
    }

    public String  VotingResponse
    {
      get
      {
        return m_VotingResponse;
      }
      set
      {
        m_VotingResponse = value;
      }
    }

    public Int32 ReminderMinutesBeforeStart
    {
      get
      {
        return m_ReminderMinutesBeforeStart;
      }
      set
      {
        m_ReminderMinutesBeforeStart = value;
      }
    }

    public Boolean Private
    {
      get
      {
        return m_Private;
      }
      set
      {
        m_Private = value;
      }
    }

    public DateTime CommonStart
    {
      get
      {
        return m_CommonStart;
      }
      set
      {
        m_CommonStart = value;
      }
    }

    public DateTime CommonEnd
    {
      get
      {
        return m_CommonEnd;
      }
      set
      {
        m_CommonEnd = value;
      }
    }

    public Int32 TaskMode
    {
      get
      {
        return m_TaskMode;
      }
      set
      {
        m_TaskMode = value;
      }
    }

    public Int32 TaskState
    {
      get
      {
        return m_TaskState;
      }
      set
      {
        m_TaskState = value;
      }
    }

    public Boolean TaskUpdates
    {
      get
      {
        return m_TaskUpdates;
      }
      set
      {
        m_TaskUpdates = value;
      }
    }

    public Boolean TaskSOC
    {
      get
      {
        return m_TaskSOC;
      }
      set
      {
        m_TaskSOC = value;
      }
    }

    public Boolean TaskNoCompute
    {
      get
      {
        return m_TaskNoCompute;
      }
      set
      {
        m_TaskNoCompute = value;
      }
    }

    public Boolean TaskFFixOffline
    {
      get
      {
        return m_TaskFFixOffline;
      }
      set
      {
        m_TaskFFixOffline = value;
      }
    }

    public Int32 ChangeCount
    {
      get
      {
        return m_ChangeCount;
      }
      set
      {
        m_ChangeCount = value;
      }
    }

    public Int32 Priority
    {
      get
      {
        return m_Priority;
      }
      set
      {
        m_Priority = value;
      }
    }

    public Boolean TaskFCreator
    {
      get
      {
        return m_TaskFCreator;
      }
      set
      {
        m_TaskFCreator = value;
      }
    }

    public String  Recurrence
    {
      get
      {
        return m_Recurrence;
      }
      set
      {
        m_Recurrence = value;
      }
    }

    public Int32 TaskHistory
    {
      get
      {
        return m_TaskHistory;
      }
      set
      {
        m_TaskHistory = value;
      }
    }

    public Boolean TaskDeadOccur
    {
      get
      {
        return m_TaskDeadOccur;
      }
      set
      {
        m_TaskDeadOccur = value;
      }
    }

    public Boolean TaskResetReminder
    {
      get
      {
        return m_TaskResetReminder;
      }
      set
      {
        m_TaskResetReminder = value;
      }
    }

    public Boolean TaskAccepted
    {
      get
      {
        return m_TaskAccepted;
      }
      set
      {
        m_TaskAccepted = value;
      }
    }

    /// <summary>
    /// The constructor is internal, so only code in the same assembly can build a TaskItem. p_msgID
    /// becomes the item's id, p_objDataRow supplies the property values and p_Attachments supplies
    /// the attachment rows.
    /// </summary>
    internal TaskItem(long p_msgID, DataRow p_objDataRow, DataTable p_Attachments)
    {
      // Defaults must be set before the row is read, because readTaskProperties only overwrites
      // fields whose columns are present and parse cleanly.
      initialize();
      // The deleted flag is raised while the fields are assigned and cleared before the row is
      // read. Either way it always ends up false once the constructor finishes.
      m_IsDeleted = true;
      // The id is stored exactly as given and is not compared with any column of the row.
      m_msgID = p_msgID;
      // The attachment table is kept by reference and also handed to readAttachments below.
      m_msgAttachments = p_Attachments;
      m_IsDeleted = false;
      // The returned success flag is discarded, so a null row still produces an item that holds
      // only defaults.
      readTaskProperties(p_objDataRow);
      // Attachments are read only after the property columns, from the same table that was just
      // stored in m_msgAttachments.
      readAttachments(p_Attachments);
    }

    /// <summary>
    /// initialize() resets nearly every field to a fixed default and also sets the inherited
    /// m_IPMClass. Fields it does not list, such as m_Contacts and m_Sent, keep their initial null
    /// and false, so a new field needs a line here if it should start at anything else.
    /// </summary>
    private void initialize()
    {
      // Numeric fields start at 0 unless a line below says otherwise. m_Flags and m_Importance are
      // the only two that start at 1.
      m__Reserved4 = 0;
      m__Reserved5 = 0;
      m_ActualWork = 0;
      m_AlternateRecipientAllowed = false;
      m_AutoForwarded = false;
      m_BCC = null;
      m_BillingInformation = null;
      m_Body = null;
      m_BodyFormat = 0;
      m_CardData = null;
      m_Categories = null;
      m_CC = null;
      m_Companies = null;
      m_Complete = false;
      m_ContactNames = null;
      m_ConversationIndex = null;
      m_ConversationTopic = null;
      // Creation, modification, received, sent and start times fall back to DateTime.MinValue.
      // Most other dates fall back to year 4500, so the empty sentinel differs from field to
      // field.
      m_CreationTime = DateTime.MinValue;
      // The year-4500 sentinel is built directly, so it is 1 January 4500 under any culture.
      m_DateCompleted = new DateTime(4500, 1, 1);
      m_DeferredDeliveryTime = new DateTime(4500, 1, 1);
      m_DelegationState = 0;
      m_Delegator = null;
      m_DeleteAfterSubmit = false;
      m_DownloadPictures = false;
      // A due date of year 4500 stands for "none", and this default stays whenever "Task Due Date"
      // is missing or unparseable.
      m_DueDate = new DateTime(4500, 1, 1);
      m_EntryID = null;
      m_ExpiryTime = new DateTime(4500, 1, 1);
      // The default here is 1, while a parsed "Flags" value keeps only the read and submit bits.
      m_Flags = 1;
      m_FlagDueBy = new DateTime(4500, 1, 1);
      m_FlagIcon = 0;
      m_FlagRequest = null;
      m_FlagStatus = 0;
      m_HidePaperClip = false;
      m_HTMLBody = null;
      // This default of 1 holds unless "Importance Level" gives one of the three accepted levels.
      m_Importance = 1;
      // The default class is used only when the row has no "IPM Class" column. A present value
      // replaces it with no check.
      m_IPMClass = "IPM.Task";
      // A value of 0 here only records that no code page column was parsed. The HTML conversion
      // gets its encoding from the row, not from this field.
      m_InternetCodepage = 0;
      m_IsRecurring = false;
      m_LastModificationTime=DateTime.MinValue;
      m_Mileage = null;
      m_Modified = false;
      m_NoAging = false;
      m_Ordinal = 0;
      m_OriginatorDeliveryReportRequested = false;
      m_OutlookInternalVersion = 0;
      m_OutlookVersion = null;
      m_Owner = null;
      m_Ownership_ = 0;
      m_PercentComplete = 0;
      // Read defaults to true but UnRead defaults to false, and the parser never sets UnRead.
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
      m_Role = null;
      m_RTFBody = null;
      m_SchedulePlusPriority = null;
      m_SenderEmailAddress = null;
      m_SenderEmailType = null;
      m_SenderEntryID = null;
      m_SenderName = null;
      m_Sensitivity = 0; // NORMAL
      m_SentOn = DateTime.MinValue;
      m_SentOnBehalfOfEmailAddress = null;
      m_SentOnBehalfOfEmailType = null;
      m_SentOnBehalfOfEntryID = null;
      m_SentOnBehalfOfName = null;
      m_Size = 0;
      m_StartDate = DateTime.MinValue;
      m_Status = 0;
      m_StatusOnCompletionRecipients = null;
      m_StatusUpdateRecipients = null;
      m_Subject = null;
      m_Submitted = false;
      m_TeamTask = false;
      m_To = null;
      m_TotalWork = 0;
      m_UnRead = false;
      m_VotingOptions = null;
      m_VotingResponse = null;
      m_ReminderMinutesBeforeStart = 0;
      m_Private = false;
      m_CommonStart = DateTime.MinValue;
      // CommonEnd uses the year-4500 sentinel while CommonStart uses MinValue. Both are parsed
      // below without the culture-independent guards, so a bad value falls through to the catch.
      m_CommonEnd = new DateTime(4500, 1, 1);
      m_TaskMode = 0;
      m_TaskState = 0;
      m_TaskUpdates = false;
      m_TaskSOC = false;
      m_TaskNoCompute= false;
      m_TaskFFixOffline = false;
      m_ChangeCount = 0;
      m_Priority = 0;
      m_TaskFCreator = false;
      m_Recurrence = null;
      m_TaskHistory = 0;
      m_TaskDeadOccur = false;
      m_TaskResetReminder = false;
      m_TaskAccepted = false;
    }

    #region private

    /// <summary>
    /// readTaskProperties maps one row onto the fields by exact column name and converts each
    /// non-empty cell to the field's type. Columns are visited in the table's order, but each field
    /// is written by only one case, so that order does not change the result.
    /// </summary>
    private Boolean readTaskProperties( DataRow p_objDataRow )
    {
      // These two locals are never read.
      String lstrColumn = String.Empty;
      String lstrColumnValue = String.Empty;
      // A null row leaves every field at the default from initialize(). The false return is
      // ignored by the constructor.
      if (p_objDataRow == null)
      {
        return false;
      }
      // Each column is handled separately, so a bad value affects only its own field.
      foreach (DataColumn col in p_objDataRow.Table.Columns)
      {
        // The try covers a single column, so an exception from one cast or parse skips the rest of
        // that case and the loop moves on to the next column.
        try
        {
          // DBNull and empty-text cells are skipped, so the defaults from initialize() stand for
          // every missing property. This also makes the repeated DBNull and empty checks in the
          // date cases always true.
          if(p_objDataRow[col] == DBNull.Value || string.IsNullOrEmpty(p_objDataRow[col].ToString()))
          {
            continue;
          }
          // Column names must match these labels exactly, including the spelling "Outllok Internal
          // Version". A column with any other name is ignored silently.
          switch (col.ColumnName)
          {
            // Integer cells are turned into text with ToString() and parsed back, so the text must
            // be a plain integer. Forms such as "1,000" with a thousands separator are rejected.
            case "Task Actual work":
              // Int32.Parse follows the current culture and throws on fractions or overflow. In
              // that case ActualWork stays 0.
              m_ActualWork = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "PrAlternate Recipient Allowed":
              // Boolean columns count as true only when the text is exactly "1". Text such as
              // "True" or "-1" reads as false.
              m_AlternateRecipientAllowed = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            // Recipient columns are each copied as one string, exactly as the row gives them, with
            // no splitting into separate addresses.
            case "BCC Addresses":
              m_BCC = p_objDataRow[col].ToString();
              break;
            case "Billing Information":
              m_BillingInformation = p_objDataRow[col].ToString();
              break;
            // The plain body comes from "Plain Text Email Body". The HTML and RTF bodies are
            // filled by their own cases further down, and none of the three is derived from
            // another.
            case "Plain Text Email Body":
              m_Body = p_objDataRow[col].ToString();
              break;
            case "Body Format":
              m_BodyFormat = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Keywords":
              m_Categories = p_objDataRow[col].ToString();
              break;
            case "CC Addresses":
              m_CC = p_objDataRow[col].ToString();
              break;
            case "Task Companies":
              m_Companies = p_objDataRow[col].ToString();
              break;
            case "Task Complete":
              m_Complete = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Contacts":
              m_Contacts = p_objDataRow[col].ToString();
              break;
            // The cell must hold text. ToString() on a byte-array cell yields the type name
            // "System.Byte[]" rather than its bytes.
            case "Conversation Index":
              m_ConversationIndex = p_objDataRow[col].ToString();
              break;
            case "Conversation Topic":
              m_ConversationTopic = p_objDataRow[col].ToString();
              break;
            // Date cells are also turned into text and parsed back with DateTime.Parse under the
            // current culture. A string cell written in another culture's date order can be
            // misread or rejected.
            case "Creation Date":
              if(p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString()!="")
                m_CreationTime = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Date Completed":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_DateCompleted = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            // Delegation state accepts any integer, with none of the filtering applied to "Task
            // Status".
            case "Task Delegation State":
              m_DelegationState = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Delegator":
              m_Delegator = p_objDataRow[col].ToString();
              break;
            case "Task Due Date":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_DueDate = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Appointment Reminder Time":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_FlagDueBy = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            // The flag icon number is stored without a range check, as is the flag status.
            case "PR_FLAG_ICON":
              m_FlagIcon = Int32.Parse(p_objDataRow[col].ToString());
              break;
            // The "FollowUp" text becomes FlagRequest exactly as given.
            case "FollowUp":
              m_FlagRequest = p_objDataRow[col].ToString();
              break;
            case "Flags":
                // A non-numeric value throws before either bit is applied, so Read, Sent and
                // m_Flags all keep their defaults.
                Int32 flags = Int32.Parse(p_objDataRow[col].ToString());
                // oflags starts at 0, and each bit is ORed in only if the source has it. A source
                // with the read bit set and the submit bit clear gives m_Flags equal to mail_Read,
                // Read true and Sent true. With both bits set, m_Flags holds both bits, Read is
                // true and Sent is false.
                Int32 oflags = 0;

                // Only the read and submit bits carry over into m_Flags. Every other bit in the
                // source value is dropped, so m_Flags can never hold more than those two bits.
                oflags = (flags & (Int32)MessageFlag.mail_Read) == (Int32)MessageFlag.mail_Read ? oflags | (Int32)MessageFlag.mail_Read : oflags;
                // Read takes its value straight from the read bit. A present "Flags" value
                // therefore overrides the default of true set in initialize(), and an absent one
                // leaves it at true.
                m_Read = (flags & (Int32)MessageFlag.mail_Read) == (Int32)MessageFlag.mail_Read ? true : false;

                oflags = (flags & (Int32)MessageFlag.mail_Submit) == (Int32)MessageFlag.mail_Submit ? oflags | (Int32)MessageFlag.mail_Submit : oflags;
                // This is inverted relative to the bit: a set submit flag marks the item as not
                // sent, and a clear submit flag marks it as sent. Sent keeps its default of false
                // when the row has no "Flags" column.
                m_Sent = (flags & (Int32)MessageFlag.mail_Submit) == (Int32)MessageFlag.mail_Submit ? false : true;

                // When the "Flags" column is present, this replaces the default of 1 from
                // initialize(). Even a value of 0 overwrites it.
                m_Flags = oflags;
              break;
            // "Hide Attachments" fills HidePaperClip using the same exact-"1" test as the other
            // boolean columns.
            case "Hide Attachments":
              m_HidePaperClip = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            // GetHtmlEncoding is handed the whole row, not m_InternetCodepage. The result
            // therefore does not depend on whether "Internet Code Page" was visited earlier in the
            // loop.
            case "HTML Email Body":
                // The cell must hold a byte array, and its bytes are decoded with the code page
                // from "Internet Code Page", or ISO-8859-1 when none is usable, before re-encoding
                // as UTF-8. A cell that is not a byte array fails the cast, and the catch below
                // leaves HTMLBody null.
                m_HTMLBody = Encoding.UTF8.GetString(Encoding.Convert(GetHtmlEncoding(p_objDataRow), Encoding.UTF8, (Byte[])p_objDataRow[col]));
              break;
            case "Importance Level":
              Int32 lsti_Importance;
              lsti_Importance = Int32.Parse(p_objDataRow[col].ToString());
              // Importance changes only when the value matches one of the three known levels. Any
              // other number leaves the default of 1.
              if (lsti_Importance == (Int32)IMPORTANCE.IMP_HIGH  || 
                  lsti_Importance == (Int32)IMPORTANCE.IMP_NORMAL || 
                  lsti_Importance == (Int32)IMPORTANCE.IMP_LOW)
                m_Importance = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Internet Code Page":
              m_InternetCodepage = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Appointment Is Recurring":
              m_IsRecurring = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Modification Date":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_LastModificationTime=DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "IPM Class":
              m_IPMClass = p_objDataRow[col].ToString();
              break;
            case "Mileage":
              m_Mileage = p_objDataRow[col].ToString();
              break;
            case "No Aging":
              m_NoAging = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task Ordinal":
              m_Ordinal =  Int32.Parse(p_objDataRow[col].ToString());
              break;
            // The "Global Delivery Report" column fills OriginatorDeliveryReportRequested.
            case "Global Delivery Report":
              m_OriginatorDeliveryReportRequested = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Outllok Internal Version":
              m_OutlookInternalVersion = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Outlook Version":
              m_OutlookVersion = p_objDataRow[col].ToString();
              break;
            case "Task Owner":
              m_Owner = p_objDataRow[col].ToString();
              break;
            case "Task Ownership":
              // This goes through the property setter, which only assigns m_Ownership_.
              this.Ownership = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Percent Complete":
              // No clamp follows the scaling, so 1.5 becomes 150 and -0.25 becomes -25.
              Single pcomp ;
              // Single.Parse follows the current culture, so a decimal comma or point may be
              // rejected. PercentComplete then stays 0.
              pcomp = Single.Parse(p_objDataRow[col].ToString());
              // The column holds a fraction, so 0.5 becomes 50 and 1.0 becomes 100. The cast
              // truncates toward zero, so 0.999 becomes 99 rather than 100.
              m_PercentComplete = (Int32)((float) (pcomp * 100));
              break;
            case "Read Receipt":
              m_ReadReceiptRequested = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Date":
              // The generic "Date" column fills ReceivedTime.
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_ReceivedTime = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Reassignment Prohibited":
              m_RecipientReassignmentProhibited = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            // "Reminder Alarm" alone decides ReminderSet. ReminderTime and
            // ReminderMinutesBeforeStart are read independently, so a row can carry a reminder
            // time while ReminderSet is false.
            case "Reminder Alarm":
              m_ReminderSet = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Reminder Time":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                m_ReminderTime = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Role":
              m_Role = p_objDataRow[col].ToString();
              break;
            case "RTF Compressed Body":
              String strtr;
              // The cell must hold compressed RTF bytes. Whatever string the decoder returns
              // through the out parameter becomes RTFBody. A failed cast or a decoder exception
              // leaves RTFBody null.
              GenericMessageItem.LzfuDecoderVersion2((Byte[])p_objDataRow[col], out strtr);
              m_RTFBody = strtr;
              break;
            case "Second Sender Address":
              m_SenderEmailAddress = p_objDataRow[col].ToString();
              break;
            case "Second Sender Access Method":
              m_SenderEmailType = p_objDataRow[col].ToString();
              break;
            case "Second Sender Structure":
              // Non-empty entry-ID bytes are rendered as uppercase hex with no separators, so
              // bytes 0x0A 0xFF become "0AFF". The null branch cannot be reached here, because
              // DBNull and empty cells are skipped before the switch.
              m_SenderEntryID = (Byte[])p_objDataRow[col] == null ? "" : BitConverter.ToString((Byte[])p_objDataRow[col]).Replace("-", "");
              break;
            case "Second Sender Structure Name":
              m_SenderName = p_objDataRow[col].ToString();
              break;
            case "Sensitivity":
              Int32 lsti_Sensitivity;
              lsti_Sensitivity = Int32.Parse(p_objDataRow[col].ToString());
              // Sensitivity changes only when the value matches one of the four listed values.
              // Anything else keeps the default of 0.
              if (lsti_Sensitivity == (Int32)SENSITIVITY.SENSITIVITY_COMPANY_CONFIDENTIAL ||
                  lsti_Sensitivity == (Int32)SENSITIVITY.SENSITIVITY_NONE ||
                  lsti_Sensitivity == (Int32)SENSITIVITY.SENSITIVITY_PERSONAL ||
                  lsti_Sensitivity == (Int32)SENSITIVITY.SENSITIVITY_PRIVATE
                  )
                m_Sensitivity = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Submit date":
              if (p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString() != "")
                  m_SentOn = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Sender Address":
              m_SentOnBehalfOfEmailAddress = p_objDataRow[col].ToString();
              break;
            case "Sender Access Method":
              m_SentOnBehalfOfEmailType = p_objDataRow[col].ToString();
              break;
            case "Sender Structure":
              // This uses the same hex rendering as the sender entry ID, with no separators
              // between bytes.
              m_SentOnBehalfOfEntryID = (Byte[])p_objDataRow[col] == null ? "" : BitConverter.ToString((Byte[])p_objDataRow[col]).Replace("-", "");
              break;
            case "Sender Structure Name":
              m_SentOnBehalfOfName = p_objDataRow[col].ToString();
              break;
            case "Message Size":
              m_Size = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Start Date":
              if(p_objDataRow[col] != DBNull.Value && p_objDataRow[col].ToString()!="")
                m_StartDate = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Status":
              Int32 lsti_Status;
              lsti_Status = Int32.Parse(p_objDataRow[col].ToString());
              // Status changes only when the value matches one of the six listed delegation
              // states. Any other number keeps the default of 0.
              if (lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_ACCEPTED ||
                  lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_COMPLETED ||
                  lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_DECLINED ||
                  lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_INPROGRESS ||
                  lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_NONE ||
                  lsti_Status == (Int32)TASKSTATUS.TT_DELEGSTATUS_WAITING
                  )
                m_Status = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Email Subject":
              m_Subject = p_objDataRow[col].ToString();
              break;
            case "Task TeamTask":
              m_TeamTask = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Sent To Address":
              m_To = p_objDataRow[col].ToString();
              break;
            case "Task Total Work":
              m_TotalWork = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Reminder Minutes Before Appointment Start":
              m_ReminderMinutesBeforeStart = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Private flag":
              m_Private = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Common Time Start":
              // This has no guard and its culture-dependent parse can throw. On failure
              // CommonStart remains MinValue.
              m_CommonStart = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            // If the parse fails, CommonEnd keeps the year-4500 sentinel, just as CommonStart
            // keeps MinValue.
            case "Common Time End":
              m_CommonEnd = DateTime.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Mode":
              m_TaskMode = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task TaskState":
              m_TaskState = Int32.Parse(p_objDataRow[col].ToString());
              break;
            // The "Task Task..." boolean columns use the exact "1" test, so each reads as false
            // both when the column is absent and when it holds any other text.
            case "Task TaskUpdates":
              m_TaskUpdates = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task TaskSOC":
              m_TaskSOC = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task TaskNoCompute":
              m_TaskNoCompute = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task TaskFFixOffline":
              m_TaskFFixOffline = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task ChangeCount":
              m_ChangeCount = Int32.Parse(p_objDataRow[col].ToString());
              break;
            // Priority takes any integer, with no check against a list of known levels.
            case "Priority":
              m_Priority = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Accepted":
              m_TaskAccepted = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task Reset Reminder":
              m_TaskResetReminder = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task Dead Occur":
              m_TaskDeadOccur = p_objDataRow[col].ToString() == "1" ? true : false;
              break;
            case "Task History":
              m_TaskHistory = Int32.Parse(p_objDataRow[col].ToString());
              break;
            case "Task Recurrence":
              // Recurrence is stored as a hex string of the raw bytes and is never parsed into a
              // pattern.
              m_Recurrence = (Byte[])p_objDataRow[col] == null ? "" : BitConverter.ToString((Byte[])p_objDataRow[col]).Replace("-", "");
              break;
            case "Task FCreator":
              m_TaskFCreator= p_objDataRow[col].ToString() == "1" ? true : false;
              break;

          }
        }
        catch (Exception)
        {
          continue;
        }
      }
      // The method returns true even when every column failed to parse.
      return true;
    }
    #endregion
  }
}

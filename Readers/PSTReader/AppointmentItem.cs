using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.Recovery.Email
{
    /// <summary>
    /// Represent the Calendar entry message item.
    /// </summary>
    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        /// <summary>
        /// Initializes a new instance of the AppointmentItem class. Do not call Save method, 
        /// Its only for internal use while reading Appointment messages.
        /// </summary> 
        internal AppointmentItem(long p_msgID, DataRow p_objDataRow, DataTable p_Attachments, DataTable p_Recipients)
        {
            // Defaults go in first so every property the row lacks, or fails to parse, keeps a
            // known value instead of the type default.
            initialize();
            // The item ends this constructor with m_IsDeleted set to false.
            m_IsDeleted = true;
            m_msgID = p_msgID;
            // The raw attachment table is kept on the item as well as being read further down.
            m_msgAttachments = p_Attachments;
            m_IsDeleted = false;
            // Recipients must be read before the properties: the "Sent To Address" case walks
            // m_Recipients to find the organizer, and with an empty list no organizer or required
            // attendees are set.
            readRecipients(p_Recipients);
            // A null row leaves every property at its default; the constructor does not check the
            // return value.
            readAppointmentProperties(p_objDataRow);
            readAttachments(p_Attachments);
        }

        /// <summary>
        /// These two values are only reset to zero in initialize and are never read from the row.
        /// </summary>
        int m__Reserved4;
        public int _Reserved4
        {
            get { return m__Reserved4; }
            set { m__Reserved4 = value; }
        }
        int m__Reserved5;
        public int _Reserved5
        {
            get { return m__Reserved5; }
            set { m__Reserved5 = value; }
        }

        #region outlook properties

        /// <summary>
        /// Only a column value of exactly "1" sets this to true; any other text, such as "True",
        /// leaves it false.
        /// </summary>
        bool m_AllDayEvent;
        /// <summary>
        /// Indicates whether this item represents an all-day event. 
        /// If the value is true, the message will be treated as an all day event.
        /// </summary>
        public bool AllDayEvent
        {
            get { return m_AllDayEvent; }
            set { m_AllDayEvent = value; }
        }

        bool m_AlternateRecipientAllowed;
        /// <summary>
        /// Specifies whether the message may be delivered to an alternate recipient.
        /// </summary>
        public bool AlternateRecipientAllowed
        {
            get { return m_AlternateRecipientAllowed; }
            set { m_AlternateRecipientAllowed = value; }
        }

        bool m_AutoForwarded;
        /// <summary>
        /// Specifies whether this message has been automatically 
        /// forwarded by a server. If this value is true, a more than one rule forwarded 
        /// a copy of the message.
        /// </summary>
        public bool AutoForwarded
        {
            get { return m_AutoForwarded; }
            set { m_AutoForwarded = value; }
        }

        string m_BCC;
        /// <summary>
        /// Specifies the BCC recipients of the item. Multiple addresses separated by a semi-colon.
        /// </summary>
        public string BCC
        {
            get { return m_BCC; }
            set { m_BCC = value; }
        }

        string m_BillingInformation;
        /// <summary>
        /// Specifies the billing information associated with an item.
        /// </summary>
        public string BillingInformation
        {
            get { return m_BillingInformation; }
            set { m_BillingInformation = value; }
        }

        /// <summary>
        /// Filled from the "Plain Text Email Body" column. HTMLBody and RTFBody are read
        /// independently, so any mix of the three can be null.
        /// </summary>
        string m_Body;
        /// <summary>
        /// Specifies the body of the text file.
        /// </summary>
        public string Body
        {
            get { return m_Body; }
            set { m_Body = value; }
        }

        /// <summary>
        /// Stored as the raw integer from the row; no range check is applied.
        /// </summary>
        int m_BodyFormat;
        /// <summary>
        /// Specifies the body format of the current message.
        /// </summary>
        public int BodyFormat
        {
            get { return m_BodyFormat; }
            set { m_BodyFormat = value; }
        }

        /// <summary>
        /// Stored as the raw integer from "Appointment Shows As" with no range check.
        /// </summary>
        int m_BusyStatus;
        /// <summary>
        /// Specifies how the time of the appointment is shown.
        /// </summary>
        public int BusyStatus
        {
            get { return m_BusyStatus; }
            set { m_BusyStatus = value; }
        }

        string m_Categories;
        /// <summary>
        /// Holds a list of categories for the item. Multiple categories separated by a semi-colon.
        /// </summary>
        public string Categories
        {
            get { return m_Categories; }
            set { m_Categories = value; }
        }

        /// <summary>
        /// The same "CC Addresses" text is copied into OptionalAttendees as well, so the two stay
        /// equal after reading.
        /// </summary>
        string m_CC;
        /// <summary>
        /// Specifies the cc recipients of the item. Multiple addresses separated by a semi-colon.
        /// </summary>
        public string CC
        {
            get { return m_CC; }
            set { m_CC = value; }
        }

        string m_Companies;
        /// <summary>
        /// Specifies the companies associated with the appointment.
        /// </summary>
        public string Companies
        {
            get { return m_Companies; }
            set { m_Companies = value; }
        }

        bool m_ConferenceServerAllowExternal;
        /// <summary>
        /// Specifies whether external requests to participate in a Microsoft NetMeeting conference are allowed. 
        /// </summary>
        public bool ConferenceServerAllowExternal
        {
            get { return m_ConferenceServerAllowExternal; }
            set { m_ConferenceServerAllowExternal = value; }
        }

        string m_ConferenceServerPassword;
        /// <summary>
        /// Specifies a password for authentication to the Microsoft NetMeeting server. 
        /// </summary>
        public string ConferenceServerPassword
        {
            get { return m_ConferenceServerPassword; }
            set { m_ConferenceServerPassword = value; }
        }

        string m_Contacts;
        /// <summary>
        /// Specifies a list of Contacts associated with the appointment.
        /// </summary>
        public string Contacts
        {
            get { return m_Contacts; }
            set { m_Contacts = value; }
        }

        string m_ConversationIndex;
        /// <summary>
        /// Specifies the index to all messages sent with a particular subject. 
        /// All messages relevant to a specific conversation have same ConversationIndex property
        /// </summary>
        public string ConversationIndex
        {
            get { return m_ConversationIndex; }
            set { m_ConversationIndex = value; }
        }

        string m_ConversationTopic;
        /// <summary>
        /// Specifies the subject of the message. 
        /// Conversations can group items together by ConversationTopic.
        /// </summary>
        public string ConversationTopic
        {
            get { return m_ConversationTopic; }
            set { m_ConversationTopic = value; }
        }

        /// <summary>
        /// Left at DateTime.MinValue when the row has no usable "Creation Date", unlike most other
        /// dates here, which default to 1/1/4500.
        /// </summary>
        DateTime m_CreationTime;
        /// <summary>
        /// Specifies the date and time when the object was created.
        /// </summary>
        public DateTime CreationTime
        {
            get { return m_CreationTime; }
            set { m_CreationTime = value; }
        }

        /// <summary>
        /// 1/1/4500 is the "no value" marker set by initialize; callers should compare against it
        /// rather than against DateTime.MinValue.
        /// </summary>
        DateTime m_DeferredDeliveryTime;
        /// <summary>
        /// Specifies the time to postpone the delivery of an item.
        /// </summary>
        public DateTime DeferredDeliveryTime
        {
            get { return m_DeferredDeliveryTime; }
            set { m_DeferredDeliveryTime = value; }
        }

        bool m_DeleteAfterSubmit;
        /// <summary>
        /// Specifies whether the item will be deleted after it is submitted. 
        /// If this property is true, the item will be deleted.
        /// </summary>
        public bool DeleteAfterSubmit
        {
            get { return m_DeleteAfterSubmit; }
            set { m_DeleteAfterSubmit = value; }
        }

        bool m_DownloadPictures;
        /// <summary>
        /// Specifies whether to download the pictures when the HTMLBody property is a valid value.
        /// </summary>
        public bool DownloadPictures
        {
            get { return m_DownloadPictures; }
            set { m_DownloadPictures = value; }
        }

        /// <summary>
        /// Taken as is from "Appointment Duration". It is not recomputed from Start and End, so the
        /// three can disagree.
        /// </summary>
        int m_Duration;
        /// <summary>
        /// Specifies the duration of the appointment in minutes.
        /// </summary>
        public int Duration
        {
            get { return m_Duration; }
            set { m_Duration = value; }
        }

        /// <summary>
        /// Parsed with the current culture from "Appointment End". If parsing fails, it stays at
        /// the 1/1/4500 marker.
        /// </summary>
        DateTime m_End;
        /// <summary>
        /// Specifies the end date and time of the appointment.
        /// The setting for the Start property must be the same or earlier than the setting for the End property.
        /// </summary>
        public DateTime End
        {
            get { return m_End; }
            set { m_End = value; }
        }

        DateTime m_EndInEndTimeZone;
        /// <summary>
        /// Specifies the end date and time of the appointment in the end time zone.
        /// </summary>
        public DateTime EndInEndTimeZone
        {
            get { return m_EndInEndTimeZone; }
            set { m_EndInEndTimeZone = value; }
        }

        DateTime m_EndUTC;
        /// <summary>
        /// Specifies the end date and time of the appointment in UTC.
        /// </summary>
        public DateTime EndUTC
        {
            get { return m_EndUTC; }
            set { m_EndUTC = value; }
        }

        string m_EntryID;
        /// <summary>
        /// Specifies the entry identifier.
        /// </summary>
        public string EntryID
        {
            get { return m_EntryID; }
            set { m_EntryID = value; }
        }

        /// <summary>
        /// Never read from the row, so it always keeps the 1/1/4500 default set by initialize.
        /// </summary>
        DateTime m_ExpiryTime;
        /// <summary>
        /// Specifies the time and date after which the item can be deleted automatically by the server. 
        /// The default value is "4500-01-01T00:00:00Z" which indicates that the item will not be automatically deleted.
        /// </summary>
        public DateTime ExpiryTime
        {
            get { return m_ExpiryTime; }
            set { m_ExpiryTime = value; }
        }

        /// <summary>
        /// Only bits 0x1 and 0x8 of the stored "Flags" value survive here; the default of 1 matches
        /// Read = true and Sent = true.
        /// </summary>
        int m_Flags;
        /// <summary>
        /// Indicates whether the item has been read or posted.
        /// </summary>
        public int Flags
        {
            get { return m_Flags; }
            set { m_Flags = value; }
        }

        /// <summary>
        /// Filled from the "Appointment Reminder Time" column, not from a follow-up column.
        /// </summary>
        DateTime m_FlagDueBy;
        /// <summary>
        /// Specifies when a follow up is reminded to do.
        /// </summary>
        public DateTime FlagDueBy
        {
            get { return m_FlagDueBy; }
            set { m_FlagDueBy = value; }
        }

        int m_FlagIcon;
        /// <summary>
        /// Specifies the icon to use for a flag. 
        /// If not specified, the default icon is used.
        /// </summary>
        public int FlagIcon
        {
            get { return m_FlagIcon; }
            set { m_FlagIcon = value; }
        }

        string m_FlagRequest;
        /// <summary>
        /// Specifies the flag request that the recipient of an item should perform. 
        /// Setting this property to a valid string turns on the message flag.
        /// </summary>
        public string FlagRequest
        {
            get { return m_FlagRequest; }
            set { m_FlagRequest = value; }
        }

        int m_FlagStatus;
        /// <summary>
        /// Specifies the flag status. This is used to track the status of a follow up.
        /// </summary>
        public int FlagStatus
        {
            get { return m_FlagStatus; }
            set { m_FlagStatus = value; }
        }

        bool m_ForceUpdateToAllAttendees;
        /// <summary>
        /// Specifies whether updates will be sent regardless of the significance of the changes. 
        /// Set it to true to always send updates to attendees.
        /// </summary>
        public bool ForceUpdateToAllAttendees
        {
            get { return m_ForceUpdateToAllAttendees; }
            set { m_ForceUpdateToAllAttendees = value; }
        }

        /// <summary>
        /// Never read from the row, so it stays null.
        /// </summary>
        string m_GlobalAppointmentID;
        /// <summary>
        /// Specifies a globally unique identifier based on the GUID of the appointment. 
        /// This string is common to all recipients to an appointment.
        /// </summary>
        public string GlobalAppointmentID
        {
            get { return m_GlobalAppointmentID; }
            set { m_GlobalAppointmentID = value; }
        }

        bool m_HidePaperClip;
        /// <summary>
        /// Specifies whether to hidden the paperclip icon in the Outlook Inbox.
        /// </summary>
        public bool HidePaperClip
        {
            get { return m_HidePaperClip; }
            set { m_HidePaperClip = value; }
        } 

        /// <summary>
        /// Decoded from a byte array in which each byte becomes the character with the same code
        /// point; see the "HTML Email Body" case.
        /// </summary>
        string m_HTMLBody;
        /// <summary>
        /// Specifies the HTML body of the item.
        /// </summary>
        public string HTMLBody
        {
            get { return m_HTMLBody; }
            set { m_HTMLBody = value; }
        }

        /// <summary>
        /// Only 0, 1 or 2 are accepted from the row; any other number leaves the default of 1.
        /// </summary>
        int m_Importance;
        /// <summary>
        /// Indicates the relative importance of the message. 
        /// </summary>
        public int Importance
        {
            get { return m_Importance; }
            set { m_Importance = value; }
        }

        int m_InternetCodepage;
        /// <summary>
        /// Specifies the Internet code page associated with the item. Most senders do not specify a code page.
        /// </summary>
        public int InternetCodepage
        {
            get { return m_InternetCodepage; }
            set { m_InternetCodepage = value; }
        }

        bool m_IsOnlineMeeting;
        /// <summary>
        /// Specifies whether the appointment is an online meeting.
        /// </summary>
        public bool IsOnlineMeeting
        {
            get { return m_IsOnlineMeeting; }
            set { m_IsOnlineMeeting = value; }
        }

        bool m_IsRecurring;
        /// <summary>
        /// Specifies whether the appointment is a recurring appointment
        /// </summary>
        public bool IsRecurring
        {
            get { return m_IsRecurring; }
            set { m_IsRecurring = value; }
        }

        DateTime m_LastModificationTime;
        /// <summary>
        /// Specifies the last modification time for the object.
        /// </summary>
        public DateTime LastModificationTime
        {
            get { return m_LastModificationTime; }
            set { m_LastModificationTime = value; }
        }

        /// <summary>
        /// Copied verbatim from "Appointment Location"; an empty column leaves it null rather than
        /// empty.
        /// </summary>
        string m_Location;
        /// <summary>
        /// Specifies the location of the appointment, such as a conference room or building.
        /// </summary>
        public string Location
        {
            get { return m_Location; }
            set { m_Location = value; }
        }

        int m_MeetingStatus;
        /// <summary>
        /// Specifies the meeting status of the appointment.
        /// </summary>
        public int MeetingStatus
        {
            get { return m_MeetingStatus; }
            set { m_MeetingStatus = value; }
        }

        string m_MeetingWorkspaceURL;
        /// <summary>
        /// Specifies the Web site for the workspace for the meeting associated with the appointment.
        /// </summary>
        public string MeetingWorkspaceURL
        {
            get { return m_MeetingWorkspaceURL; }
            set { m_MeetingWorkspaceURL = value; }
        }

        /// <summary>
        /// Specifies the message class of the item.
        /// </summary>
        public string MessageClass
        {
            get { return m_IPMClass; }
            set { m_IPMClass = value; }
        }

        string m_Mileage;
        /// <summary>
        /// Specifies the mileage associated with an appointment.
        /// </summary>
        public string Mileage
        {
            get { return m_Mileage; }
            set { m_Mileage = value; }
        }

        bool m_Modified;
        /// <summary>
        /// Indicates whether the appointment has been modified.
        /// </summary>
        public bool Modified
        {
            get { return m_Modified; }
            set { m_Modified = value; }
        }

        bool m_NetMeetingAutoStart;
        /// <summary>
        /// Specifies whether to start NetMeeting with the start of the appointment. 
        /// If this value is true, NetMeeting will start with the start of the appointment.
        /// </summary>
        public bool NetMeetingAutoStart
        {
            get { return m_NetMeetingAutoStart; }
            set { m_NetMeetingAutoStart = value; }
        }

        string m_NetMeetingDocPathName;
        /// <summary>
        /// Specifies the path name of the shared document for NetMeeting. 
        /// </summary>
        public string NetMeetingDocPathName
        {
            get { return m_NetMeetingDocPathName; }
            set { m_NetMeetingDocPathName = value; }
        }

        string m_NetMeetingOrganizerAlias;
        /// <summary>
        /// Specifies the e-mail address of the person who organizes the NetMeeting. 
        /// </summary>
        public string NetMeetingOrganizerAlias
        {
            get { return m_NetMeetingOrganizerAlias; }
            set { m_NetMeetingOrganizerAlias = value; }
        }

        string m_NetMeetingServer;
        /// <summary>
        /// Specifies the name of the Microsoft NetMeeting server where the meeting will be held. 
        /// </summary>
        public string NetMeetingServer
        {
            get { return m_NetMeetingServer; }
            set { m_NetMeetingServer = value; }
        }

        int m_NetMeetingType;
        /// <summary>
        /// Specifies the type of the NetMeeting.
        /// </summary>
        public int NetMeetingType
        {
            get { return m_NetMeetingType; }
            set { m_NetMeetingType = value; }
        }

        string m_NetShowURL;
        /// <summary>
        /// Specifies the URL of the NetShow presentation. 
        /// </summary>
        public string NetShowURL
        {
            get { return m_NetShowURL; }
            set { m_NetShowURL = value; }
        }

        bool m_NoAging;
        /// <summary>
        /// Specifies whether the item never ages; that is, the message can never be automatically deleted.
        /// </summary>
        public bool NoAging
        {
            get { return m_NoAging; }
            set { m_NoAging = value; }
        }

        /// <summary>
        /// Set from "CC Addresses", the same text as CC.
        /// </summary>
        string m_OptionalAttendees;
        /// <summary>
        /// Specifies the optional attendees for the appointment. 
        /// Multiple addresses can be specified, separated by a semi-colon.
        /// </summary>
        public string OptionalAttendees
        {
            get { return m_OptionalAttendees; }
            set { m_OptionalAttendees = value; }
        }


        /// <summary>
        /// Set while reading "Sent To Address" to the Name of the first recipient whose flags have
        /// bit 0x2 set. It stays null if no recipient has that bit.
        /// </summary>
        string m_Organizer;
        /// <summary>
        /// Specifies the organizer of the appointment.
        /// </summary>
        public string Organizer
        {
            get { return m_Organizer; }
            set { m_Organizer = value; }
        }

        bool m_OriginatorDeliveryReportRequested;
        /// <summary>
        /// Specifies whether the sender requested a report that confirms an item was received.
        /// </summary>
        public bool OriginatorDeliveryReportRequested
        {
            get { return m_OriginatorDeliveryReportRequested; }
            set { m_OriginatorDeliveryReportRequested = value; }
        }

        int m_OutlookInternalVersion;
        /// <summary>
        /// Specifies the internal version of the Microsoft Outlook application used to create the message.
        /// This property is set, overwriting values the user sets, when his message is sent.
        /// </summary>
        public int OutlookInternalVersion
        {
            get { return m_OutlookInternalVersion; }
            set { m_OutlookInternalVersion = value; }
        }

        string m_OutlookVersion;
        /// <summary>
        /// Specifies the version of the Microsoft Outlook application used to create the message. 
        /// This property is set, overwriting values the user sets, when his message is sent.
        /// </summary>
        public string OutlookVersion
        {
            get { return m_OutlookVersion; }
            set { m_OutlookVersion = value; }
        }

        /// <summary>
        /// Set from bit 0x1 of the "Flags" column; the default is true.
        /// </summary>
        bool m_Read;
        /// <summary>
        /// Specifies whether a message has been read. If the value is true, the message has been read.
        /// </summary>
        public bool Read
        {
            get { return m_Read; }
            set { m_Read = value; }
        }

        bool m_ReadReceiptRequested;
        /// <summary>
        /// Specifies whether the sender requested a read receipt for the item.
        /// </summary>
        public bool ReadReceiptRequested
        {
            get { return m_ReadReceiptRequested; }
            set { m_ReadReceiptRequested = value; }
        }

        string m_ReceivedByEntryID;
        /// <summary>
        /// Specifies the entry identifier of the message recipient.
        /// </summary>
        public string ReceivedByEntryID
        {
            get { return m_ReceivedByEntryID; }
            set { m_ReceivedByEntryID = value; }
        }

        string m_ReceivedByName;
        /// <summary>
        /// Specifies the display name of the user for whom the message is received. 
        /// </summary>
        public string ReceivedByName
        {
            get { return m_ReceivedByName; }
            set { m_ReceivedByName = value; }
        }

        string m_ReceivedOnBehalfOfEntryID;
        /// <summary>
        /// Specifies the entry identifier that represents the person who received the message.
        /// </summary>
        public string ReceivedOnBehalfOfEntryID
        {
            get { return m_ReceivedOnBehalfOfEntryID; }
            set { m_ReceivedOnBehalfOfEntryID = value; }
        }

        string m_ReceivedOnBehalfOfName;
        /// <summary>
        /// Specifies the display name associated with the user who received the message.
        /// </summary>
        public string ReceivedOnBehalfOfName
        {
            get { return m_ReceivedOnBehalfOfName; }
            set { m_ReceivedOnBehalfOfName = value; }
        }

        DateTime m_ReceivedTime;
        /// <summary>
        /// Specifies the exact time that the message was received.
        /// This property can be set by client applications only. 
        /// </summary>
        public DateTime ReceivedTime
        {
            get { return m_ReceivedTime; }
            // Holds the recipient entries read by readRecipients. Each entry is cast to
            // DistListEntry when "Sent To Address" is processed, so other element types make that
            // case fail silently.
            set { m_ReceivedTime = value; }
        }

        public ArrayList Recipients
        {
            get { return m_Recipients; }
            set { m_Recipients = value; }
        }

        bool m_RecipientReassignmentProhibited;
        /// <summary>
        /// Specifies whether change of reassignment is prohibited. 
        /// The default value is false; this means that reassignment is not prohibited. 
        /// If this value is true, reassignment is prohibited and the attendees are informed that they cannot change the date, 
        /// start time, duration, location or other properties of the event.
        /// </summary>
        public bool RecipientReassignmentProhibited
        {
            get { return m_RecipientReassignmentProhibited; }
            set { m_RecipientReassignmentProhibited = value; }
        }

        /// <summary>
        /// Taken as is from the row, with no sign or range check.
        /// </summary>
        int m_ReminderMinutesBeforeStart;
        /// <summary>
        /// Specifies the reminder time in minutes.
        /// </summary>
        public int ReminderMinutesBeforeStart
        {
            get { return m_ReminderMinutesBeforeStart; }
            set { m_ReminderMinutesBeforeStart = value; }
        }

        bool m_ReminderOverrideDefault;
        /// <summary>
        /// Specifies whether the local reminder settings are used. 
        /// If the value is true, the local settings will be used; otherwise, they will not be used.
        /// </summary>
        public bool ReminderOverrideDefault
        {
            get { return m_ReminderOverrideDefault; }
            set { m_ReminderOverrideDefault = value; }
        }

        bool m_ReminderPlaySound;
        /// <summary>
        /// Specifies whether the reminder sound should be played for this item. 
        /// Set it to true to play a sound when the reminder occurs.
        /// </summary>
        public bool ReminderPlaySound
        {
            get { return m_ReminderPlaySound; }
            set { m_ReminderPlaySound = value; }
        }

        bool m_ReminderSet;
        /// <summary>
        /// Specifies whether a reminder is set for the message.
        /// </summary>
        public bool ReminderSet
        {
            get { return m_ReminderSet; }
            set { m_ReminderSet = value; }
        }

        string m_ReminderSoundFile;
        /// <summary>
        /// If the ReminderPlaySound property is true, the sound specified here is played.
        /// </summary>
        public string ReminderSoundFile
        {
            get { return m_ReminderSoundFile; }
            set { m_ReminderSoundFile = value; }
        }

        /// <summary>
        /// Left at 1/1/4500 when the row has no usable "Reminder Time".
        /// </summary>
        DateTime m_ReminderTime;
        /// <summary>
        /// Specifies the time reminder should be made.
        /// </summary>
        public DateTime ReminderTime
        {
            get { return m_ReminderTime; }
            set { m_ReminderTime = value; }
        }

        string m_ReplyRecipientNames;
        /// <summary>
        /// Specifies a semi-colon delimited list of reply recipients.
        /// </summary>
        public string ReplyRecipientNames
        {
            get { return m_ReplyRecipientNames; }
            set { m_ReplyRecipientNames = value; }
        }

        DateTime m_ReplyTime;
        /// <summary>
        ///  Specifies the time when a recipient may use a Reply function for this message.
        /// </summary>
        public DateTime ReplyTime
        {
            get { return m_ReplyTime; }
            set { m_ReplyTime = value; }
        }

        /// <summary>
        /// Built from the semicolon-separated "Sent To Address" text, skipping entries equal to
        /// Organizer. It stays null when no organizer is found.
        /// </summary>
        string m_RequiredAttendees;
        /// <summary>
        /// Specifies the required attendees for the appointment. 
        /// Multiple addresses can be specified, separated by a semi-colon.
        /// </summary>
        public string RequiredAttendees
        {
            get { return m_RequiredAttendees; }
            set { m_RequiredAttendees = value; }
        }

        /// <summary>
        /// Set from "BCC Addresses", the same text as BCC.
        /// </summary>
        string m_Resources;
        /// <summary>
        /// Specifies the resources needed for the appointment. 
        /// Multiple addresses can be specified, separated by a semi-colon.
        /// </summary>
        public string Resources
        {
            get { return m_Resources; }
            set { m_Resources = value; }
        }

        bool m_ResponseRequested;
        /// <summary>
        /// Specifies whether the sender would like a response when the recipient receives the item. 
        /// If the ResponseRequested property is true, the sender would like a response; otherwise, a response is not requested. 
        /// </summary>
        public bool ResponseRequested
        {
            get { return m_ResponseRequested; }
            set { m_ResponseRequested = value; }
        }

        int m_ResponseStatus;
        /// <summary>
        /// Specifies the response status of the appointment.
        /// </summary>
        public int ResponseStatus
        {
            get { return m_ResponseStatus; }
            set { m_ResponseStatus = value; }
        }

        /// <summary>
        /// Produced by LzfuDecoderVersion2 from the "RTF Compressed Body" bytes.
        /// </summary>
        string m_RTFBody;
        /// <summary>
        /// Specifies the formatted (RTF) body of the message. This property must be present in an RTF MIME body part.
        /// </summary>
        public string RTFBody
        {
            get { return m_RTFBody; }
            set { m_RTFBody = value; }
        }

        bool m_SendAsICal;
        /// <summary>
        /// Specifies whether the attachment will be sent in iCalendar format (.ics file). 
        /// </summary>
        public bool SendAsICal
        {
            get { return m_SendAsICal; }
            set { m_SendAsICal = value; }
        }


        string m_SenderEmailAddress;
        /// <summary>
        /// Specifies the address of the item sender.
        /// </summary>
        public string SenderEmailAddress
        {
            get { return m_SenderEmailAddress; }
            set { m_SenderEmailAddress = value; }
        }

        string m_SenderEmailType;
        /// <summary>
        /// Specifies the email address type of the sender.
        /// </summary>
        public string SenderEmailType
        {
            get { return m_SenderEmailType; }
            set { m_SenderEmailType = value; }
        }

        /// <summary>
        /// Stored as uppercase hex with no separators; the bytes {0x01, 0xAB} become "01AB".
        /// </summary>
        string m_SenderEntryID;
        /// <summary>
        /// Specifies the entry identifier of the message sender.
        /// </summary>
        public string SenderEntryID
        {
            get { return m_SenderEntryID; }
            set { m_SenderEntryID = value; }
        }

        string m_SenderName;
        /// <summary>
        /// Specifies the display name of the sender.
        /// </summary>
        public string SenderName
        {
            get { return m_SenderName; }
            set { m_SenderName = value; }
        }

        /// <summary>
        /// Only 0 to 3 are accepted from the row; any other number leaves the default of 0.
        /// </summary>
        int m_Sensitivity;
        /// <summary>
        /// Specifies how the sender of the message would like the message to be treated. 
        /// </summary>
        public int Sensitivity
        {
            get { return m_Sensitivity; }
            set { m_Sensitivity = value; }
        }

        /// <summary>
        /// Cleared when bit 0x8 of the "Flags" column is set and true otherwise, so it has the
        /// opposite sense of that bit.
        /// </summary>
        bool m_Sent;
        /// <summary>
        /// Specifies whether the message has been sent. 
        /// If the Sent property is true, the message has been sent. 
        /// If this property is false, the message has not been sent, the message is either unread or unsent.
        /// </summary>
        public bool Sent
        {
            get { return m_Sent; }
            set { m_Sent = value; }
        }

        DateTime m_SentOn;
        /// <summary>
        /// Specifies the time that the message was sent. 
        /// </summary>
        public DateTime SentOn
        {
            get { return m_SentOn; }
            set { m_SentOn = value; }
        }

        string m_SentOnBehalfOfEmailAddress;
        /// <summary>
        /// Specifies the sending user's e-mail address.
        /// </summary>
        public string SentOnBehalfOfEmailAddress
        {
            get { return m_SentOnBehalfOfEmailAddress; }
            set { m_SentOnBehalfOfEmailAddress = value; }
        }

        string m_SentOnBehalfOfEmailType;
        /// <summary>
        /// Specifies the e-mail address type of the sending user.
        /// </summary>
        public string SentOnBehalfOfEmailType
        {
            get { return m_SentOnBehalfOfEmailType; }
            set { m_SentOnBehalfOfEmailType = value; }
        }

        /// <summary>
        /// Same hex form as SenderEntryID, taken from the "Sender Structure" bytes.
        /// </summary>
        string m_SentOnBehalfOfEntryID;
        /// <summary>
        /// Specifies the entry identifier that represents the delegate who sent the message.
        /// </summary>
        public string SentOnBehalfOfEntryID
        {
            get { return m_SentOnBehalfOfEntryID; }
            set { m_SentOnBehalfOfEntryID = value; }
        }

        string m_SentOnBehalfOfName;
        /// <summary>
        /// Specifies the name of the sending user.
        /// </summary>
        public string SentOnBehalfOfName
        {
            get { return m_SentOnBehalfOfName; }
            set { m_SentOnBehalfOfName = value; }
        }

        /// <summary>
        /// Parsed with int.Parse, so a stored size above int.MaxValue throws and leaves 0.
        /// </summary>
        int m_Size;
        /// <summary>
        /// Specifies the size, in bytes, of the item.
        /// </summary>
        public int Size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        /// <summary>
        /// Parsed with the current culture from "Appointment Start". If that fails, it stays at the
        /// 1/1/4500 marker.
        /// </summary>
        DateTime m_Start;
        /// <summary>
        /// Specifies the start date and time of the appointment.
        /// </summary>
        public DateTime Start
        {
            get { return m_Start; }
            set { m_Start = value; }
        }

        DateTime m_StartInStartTimeZone;
        /// <summary>
        /// Specifies the start date and time of the appointment in the start time zone.
        /// </summary>
        public DateTime StartInStartTimeZone
        {
            get { return m_StartInStartTimeZone; }
            set { m_StartInStartTimeZone = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, not the 1/1/4500 marker, and is never read from the row.
        /// </summary>
        DateTime m_StartUTC;
        /// <summary>
        /// Specifies the start date and time of the appointment in UTC.
        /// </summary>
        public DateTime StartUTC
        {
            get { return m_StartUTC; }
            set { m_StartUTC = value; }
        }

        string m_Subject;
        /// <summary>
        /// Specifies the subject of the message.
        /// </summary>
        public string Subject
        {
            get { return m_Subject; }
            set { m_Subject = value; }
        }

        bool m_Submitted;
        /// <summary>
        /// Specifies whether the item has been submitted or not.
        /// </summary>
        public bool Submitted
        {
            get { return m_Submitted; }
            set { m_Submitted = value; }
        }

        string m_To;
        /// <summary>
        /// Specifies the To recipients of the item. Multiple addresses separated by a semi-colon.
        /// </summary>
        public string To
        {
            get { return m_To; }
            set { m_To = value; }
        }

        bool m_UnRead;
        /// <summary>
        /// Specifies whether a message has not been read.
        /// </summary>
        public bool UnRead
        {
            get { return m_UnRead; }
            set { m_UnRead = value; }
        }

        string m_VotingOptions;
        /// <summary>
        /// Specifies a semi-colon delimited list of strings used to create buttons the user can use to vote in response to a message.
        /// </summary>
        public string VotingOptions
        {
            get { return m_VotingOptions; }
            set { m_VotingOptions = value; }
        }

        string m_VotingResponse;
        /// <summary>
        /// Specifies the recipient's selected response to a message allowing voting.
        /// </summary>
        public string VotingResponse
        {
            get { return m_VotingResponse; }
            set { m_VotingResponse = value; }
        }

        bool m_MeetingRequestWasSent;
        /// <summary>
        /// Specifies whether a meeting request has been sent for this appointment or meeting.
        /// </summary>
        public bool MeetingRequestWasSent
        {
            get { return m_MeetingRequestWasSent; }
            set { m_MeetingRequestWasSent = value; }
        }
        #endregion

        #region extended properties

        int m_ApptColor;
        public int ApptColor
        {
            get { return m_ApptColor; }
            set { m_ApptColor = value; }
        }

        int m_IntendedBusyStatus;
        public int IntendedBusyStatus
        {
            get { return m_IntendedBusyStatus; }
            set { m_IntendedBusyStatus = value; }
        }

        int m_ApptCounterProposalDuration;
        public int ApptCounterProposalDuration
        {
            get { return m_ApptCounterProposalDuration; }
            set { m_ApptCounterProposalDuration = value; }
        }

        int m_ApptAuxFlags;
        public int ApptAuxFlags
        {
            get { return m_ApptAuxFlags; }
            set { m_ApptAuxFlags = value; }
        }

        bool m_ApptCounterProposal;
        public bool ApptCounterProposal
        {
            get { return m_ApptCounterProposal; }
            set { m_ApptCounterProposal = value; }
        }

        int m_ApptProposalNum;
        public int ApptProposalNum
        {
            get { return m_ApptProposalNum; }
            set { m_ApptProposalNum = value; }
        }

        bool m_AllowNewTimeProposal;
        public bool AllowNewTimeProposal
        {
            get { return m_AllowNewTimeProposal; }
            set { m_AllowNewTimeProposal = value; }
        }

        int m_RecurrenceType;
        public int RecurrenceType
        {
            get { return m_RecurrenceType; }
            set { m_RecurrenceType = value; }
        }

        /// <summary>
        /// Text from "Appointment Recurrence Description", not a parsed pattern.
        /// </summary>
        string m_RecurrencePattern;
        public string RecurrencePattern
        {
            get { return m_RecurrencePattern; }
            set { m_RecurrencePattern = value; }
        }

        /// <summary>
        /// Holds the raw "Appointment Recurrence" bytes as uppercase hex with no separators; they
        /// are not decoded here.
        /// </summary>
        string m_RecurrenceState;
        public string RecurrenceState
        {
            get { return m_RecurrenceState; }
            set { m_RecurrenceState = value; }
        }

        string m_TimeZone;
        public string TimeZone
        {
            get { return m_TimeZone; }
            set { m_TimeZone = value; }
        }

        /// <summary>
        /// Read from "Recurrence Start Time"; stays at 1/1/4500 when that column is absent or
        /// cannot be parsed.
        /// </summary>
        DateTime m_ClipStart;
        public DateTime ClipStart
        {
            get { return m_ClipStart; }
            set { m_ClipStart = value; }
        }

        DateTime m_ClipEnd;
        public DateTime ClipEnd
        {
            get { return m_ClipEnd; }
            set { m_ClipEnd = value; }
        }

        int m_ApptUnsendableRecips;
        public int ApptUnsendableRecips
        {
            get { return m_ApptUnsendableRecips; }
            set { m_ApptUnsendableRecips = value; }
        }

        int m_AutoStartWhen;
        public int AutoStartWhen
        {
            get { return m_AutoStartWhen; }
            set { m_AutoStartWhen = value; }
        }

        int m_AppointmentSequenceNumber;
        public int AppointmentSequenceNumber
        {
            get { return m_AppointmentSequenceNumber; }
            set { m_AppointmentSequenceNumber = value; }
        }

        DateTime m_CommonStart;
        public DateTime CommonStart
        {
            get { return m_CommonStart; }
            set { m_CommonStart = value; }
        }

        DateTime m_CommonEnd;
        public DateTime CommonEnd
        {
            get { return m_CommonEnd; }
            set { m_CommonEnd = value; }
        }

        int m_TaskMode;
        public int TaskMode
        {
            get { return m_TaskMode; }
            set { m_TaskMode = value; }
        }

        bool m_ReplyRequested;
        public bool ReplyRequested
        {
            get { return m_ReplyRequested; }
            set { m_ReplyRequested = value; }
        }
        #endregion

        /// <summary>
        /// Sets all the appointment properties to their default values.
        /// </summary>
        void initialize()
        {
            // The invariant culture makes this marker parse the same way on every machine, unlike
            // the row dates below, which use the current culture.
            DateTime l_dtNone = DateTime.Parse("1/1/4500 12:00:00 AM", CultureInfo.InvariantCulture);

            m__Reserved4 = 0;
            m__Reserved5 = 0;
            m_AllDayEvent = false;
            m_AlternateRecipientAllowed = false;
            m_AutoForwarded = false;
            m_BCC = null;
            m_BillingInformation = null;
            m_Body = null;
            m_BodyFormat = 0;
            m_BusyStatus = 0;
            m_Categories = null;
            m_CC = null;
            m_Companies = null;
            m_ConferenceServerAllowExternal = false;
            m_ConferenceServerPassword = null;
            m_ConversationIndex = null;
            m_ConversationTopic = null;
            m_CreationTime = DateTime.MinValue;
            m_DeferredDeliveryTime = l_dtNone;
            m_DeleteAfterSubmit = false;
            m_DownloadPictures = false;
            m_Duration = 0;
            m_End = l_dtNone;
            m_EndInEndTimeZone = l_dtNone;
            m_EndUTC = l_dtNone;
            m_EntryID = null;
            m_ExpiryTime = l_dtNone;
            // Flags 1, Read true and Sent true are consistent with each other: 0x1 means read, and
            // 0x8 is clear, which means sent.
            m_Flags = 1;
            m_FlagDueBy = l_dtNone;
            m_FlagIcon = 0;
            m_FlagRequest = null;
            m_FlagStatus = 0;
            m_ForceUpdateToAllAttendees = false;
            m_GlobalAppointmentID = null;
            m_HidePaperClip = false;
            m_HTMLBody = null;
            // Importance 1 is kept whenever the row's value falls outside 0 to 2.
            m_Importance = 1;
            // This is the message class used when the row has no "IPM Class" column.
            m_IPMClass = "IPM.Appointment";
            m_InternetCodepage = 0;
            m_IsOnlineMeeting = false;
            m_IsRecurring = false;
            m_LastModificationTime = DateTime.MinValue;
            m_Location = null;
            m_MeetingStatus = 0;
            m_MeetingWorkspaceURL = null;
            m_Mileage = null;
            m_Modified = false;
            m_NetMeetingAutoStart = false;
            m_NetMeetingDocPathName = null;
            m_NetMeetingOrganizerAlias = null;
            m_NetMeetingServer = null;
            m_NetMeetingType = 0;
            m_NetShowURL = null;
            m_NoAging = false;
            m_OptionalAttendees = null;
            m_Organizer = null;
            m_OriginatorDeliveryReportRequested = false;
            m_OutlookInternalVersion = 0;
            m_OutlookVersion = null;
            m_Read = true;
            m_ReadReceiptRequested = false;
            m_ReceivedByEntryID = null;
            m_ReceivedByName = null;
            m_ReceivedOnBehalfOfEntryID = null;
            m_ReceivedOnBehalfOfName = null;
            m_ReceivedTime = DateTime.MinValue;
            m_RecipientReassignmentProhibited = false;
            m_ReminderMinutesBeforeStart = 0;
            m_ReminderOverrideDefault = false;
            m_ReminderPlaySound = false;
            m_ReminderSet = false;
            m_ReminderSoundFile = null;
            m_ReminderTime = l_dtNone;
            m_ReplyRecipientNames = null;
            m_ReplyTime = l_dtNone;
            m_RequiredAttendees = null;
            m_Resources = null;
            m_ResponseRequested = false;
            m_ResponseStatus = 0;
            m_RTFBody = null;
            m_SendAsICal = false;
            m_SenderEmailAddress = null;
            m_SenderEmailType = null;
            m_SenderEntryID = null;
            m_SenderName = null;
            m_Sensitivity = 0;
            m_Sent = true;
            m_SentOn = DateTime.MinValue;
            m_SentOnBehalfOfEmailAddress = null;
            m_SentOnBehalfOfEmailType = null;
            m_SentOnBehalfOfEntryID = null;
            m_SentOnBehalfOfName = null;
            m_Size = 0;
            m_Start = l_dtNone;
            m_StartInStartTimeZone = l_dtNone;
            // StartUTC and the other MinValue fields use a different "unset" value from the
            // 1/1/4500 fields; code that tests for "unset" has to know which one each field uses.
            m_StartUTC = DateTime.MinValue;
            m_Subject = null;
            m_Submitted = false;
            m_To = null;
            m_UnRead = false;
            m_VotingOptions = null;
            m_VotingResponse = null;
            m_MeetingRequestWasSent = false;
            m_ApptColor = 0;
            m_IntendedBusyStatus = 0;
            m_ApptCounterProposalDuration = 0;
            m_ApptAuxFlags = 0;
            m_ApptCounterProposal = false;
            m_ApptProposalNum = 0;
            m_AllowNewTimeProposal = false;
            m_RecurrenceType = 0;
            m_RecurrencePattern = null;
            m_RecurrenceState = null;
            m_TimeZone = null;
            m_ClipStart = l_dtNone;
            m_ClipEnd = l_dtNone;
            m_ApptUnsendableRecips = 0;
            m_AutoStartWhen = 0;
            m_AppointmentSequenceNumber = 0;
            m_CommonStart = l_dtNone;
            m_CommonEnd = l_dtNone;
            m_TaskMode = 0;
            m_ReplyRequested = false;
        }

        /// <summary>
        /// Read all the appointment properties from the DataRow
        /// </summary>
        /// <param name="p_objDataRow">The DataRow to read from.</param>
        /// <returns>True or false</returns>
        bool readAppointmentProperties(DataRow p_objDataRow)
        {
            string l_strTemp = string.Empty;
            string l_strSenderZip = string.Empty;

            if (p_objDataRow == null)
            {
                return false;
            }

            // Columns are matched by exact name, including spelling and case. Columns with no
            // matching case are ignored, and the order of columns does not matter except that a
            // later duplicate would overwrite an earlier one.
            foreach (DataColumn l_oColumn in p_objDataRow.Table.Columns)
            {
                // Each column is parsed in its own try block, so one bad value, such as a
                // non-numeric int, an unparsable date or a non-byte[] binary column, only leaves
                // that one property at its default.
                try
                {
                    // Null and empty cells are skipped here, so the cases below only ever see
                    // non-empty values.
                    if ((p_objDataRow[l_oColumn] == DBNull.Value) || string.IsNullOrEmpty(p_objDataRow[l_oColumn].ToString()))
                    {
                        continue;
                    }
                    string l_sColumn = l_oColumn.ColumnName;
                    switch (l_sColumn)
                    {
                        #region outlook properties

                        case "All Day Appointment":
                            // Boolean columns are true only for the exact text "1".
                            m_AllDayEvent = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "PrAlternate Recipient Allowed":
                            m_AlternateRecipientAllowed = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Billing Information":
                            m_BillingInformation = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Plain Text Email Body":
                            {
                                m_Body = p_objDataRow[l_oColumn].ToString();
                            }
                            break;

                        case "Body Format":
                            m_BodyFormat = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment Shows As":
                            m_BusyStatus = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Keywords":
                            m_Categories = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Task Companies":
                            m_Companies = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment conference server allow external":
                            m_ConferenceServerAllowExternal = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment Conference server password":
                            m_ConferenceServerPassword = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Contacts":
                            m_Contacts = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Conversation Index":
                            m_ConversationIndex = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Conversation Topic":
                            m_ConversationTopic = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Creation Date":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    // DateTime.Parse uses the current thread culture, so the same
                                    // stored text can give different dates, or fail, on machines
                                    // with different regional settings.
                                    m_CreationTime = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "Appointment Duration":
                            m_Duration = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment End":
                            m_End = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment Reminder Time":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    // This reminder column fills FlagDueBy; ReminderTime is filled
                                    // separately from "Reminder Time".
                                    m_FlagDueBy = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "PR_FLAG_ICON":
                            m_FlagIcon = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "FollowUp":
                            m_FlagRequest = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Flags":
                            // Example: a stored value of 9 keeps bits 0x1 and 0x8, so Flags
                            // becomes 9, Read becomes true and Sent becomes false. A value of 6
                            // gives Flags 0, Read false and Sent true.
                            int l_iTemp = int.Parse(p_objDataRow[l_oColumn].ToString());
                            int l_iflags = 0;
                            // Every other bit of the stored value is dropped.
                            l_iflags = (l_iTemp & 0x1) == 0x1 ? l_iflags | 0x1 : l_iflags;
                            m_Read = ((l_iTemp & 0x1) == 0x1) ? true : false;
                            l_iflags = (l_iTemp & 0x8) == 0x8 ? l_iflags | 0x8 : l_iflags;
                            m_Sent = ((l_iTemp & 0x8) == 0x8) ? false : true;
                            m_Flags = l_iflags;
                            break;

                        case "Hide Attachments":
                            m_HidePaperClip = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "HTML Email Body":
                            {
                                // The bytes are decoded with the code page from the "Internet Code
                                // Page" column when it names a usable one. Otherwise each byte maps
                                // to the ISO-8859-1 character with the same code point; for example,
                                // byte 0xE9 becomes 'é'. The cell must hold a byte array, or the cast
                                // throws and HTMLBody stays null.
                                m_HTMLBody = GetHtmlEncoding(p_objDataRow).GetString((byte[])p_objDataRow[l_oColumn]);
                            }
                            break;

                        case "Importance Level":
                            int l_iImportance = int.Parse(p_objDataRow[l_oColumn].ToString());
                            // Out-of-range values are ignored rather than clamped, so the default
                            // of 1 remains.
                            if (l_iImportance == 2 || l_iImportance == 1 || l_iImportance == 0)
                            {
                                m_Importance = l_iImportance;
                            }
                            break;

                        case "Internet Code Page":
                            m_InternetCodepage = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment Is Online Meeting":
                            m_IsOnlineMeeting = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment Is Recurring":
                            m_IsRecurring = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Modification Date":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    m_LastModificationTime = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "Appointment Location":
                            m_Location = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment Meeting Status":
                            m_MeetingStatus = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "IPM Class":
                            m_IPMClass = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Mileage":
                            m_Mileage = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment net meeting auto start":
                            m_NetMeetingAutoStart = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment net meeting document pathname":
                            m_NetMeetingDocPathName = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment net meeting organizer alias":
                            m_NetMeetingOrganizerAlias = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment net meeting server":
                            m_NetMeetingServer = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment net meeting type":
                            // This goes through the property setter, which only stores the field.
                            NetMeetingType = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment net show URL":
                            m_NetShowURL = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "No Aging":
                            m_NoAging = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "CC Addresses":
                            // One column fills both the attendee list and CC.
                            m_OptionalAttendees = p_objDataRow[l_oColumn].ToString();
                            m_CC = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Global Delivery Report":
                            m_OriginatorDeliveryReportRequested = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        // The case label must match the column name exactly as stored, including
                        // its spelling.
                        case "Outllok Internal Version":
                            m_OutlookInternalVersion = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Outlook Version":
                            m_OutlookVersion = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Read Receipt":
                            m_ReadReceiptRequested = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Outlook Recipient Structure Name":
                            m_ReceivedByName = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Date":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    m_ReceivedTime = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "Reassignment Prohibited":
                            m_RecipientReassignmentProhibited = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment Recurrence":
                            // BitConverter gives "01-AB"; removing the dashes leaves "01AB". A
                            // cell that is not a byte array throws and leaves RecurrenceState
                            // null.
                            string l_strTemp1 = (((Byte[])(p_objDataRow[l_oColumn])) == null) ? "" : (BitConverter.ToString((Byte[])(p_objDataRow[l_oColumn])).Replace("-", ""));
                            RecurrenceState = l_strTemp1;
                            break;

                        case "Reminder Minutes Before Appointment Start":
                            m_ReminderMinutesBeforeStart = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Reminder Alarm":
                            m_ReminderSet = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Reminder Time":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    m_ReminderTime = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "Sent To Address":
                            {
                                // To keeps the full text; RequiredAttendees is derived from it
                                // below.
                                m_To = p_objDataRow[l_oColumn].ToString();
                                int i = 0;

                                //Following is the code for extracting the user email 
                                //address on basis of flags specified on the recipient entry.
                                //if flags is 2, then the email address is the user address.
                                for (i = 0; i < m_Recipients.Count; i++)
                                {
                                    DistListEntry l_oitem = (DistListEntry)m_Recipients[i];
                                    // int.Parse on the recipient's flags text throws for a
                                    // non-numeric value, which abandons the rest of this case,
                                    // including the attendee list.
                                    int l_iFlag = int.Parse(l_oitem.flags);
                                    // Bit 0x2 on a recipient entry marks the organizer. Only the
                                    // first such entry counts.
                                    if ((l_iFlag & 0x00000002) == 0x00000002)
                                    {
                                        m_Organizer = l_oitem.Name;
                                        break;
                                    }
                                }

                                string[] email = m_To.Split(';');
                                // Without an organizer, no required attendees are derived and
                                // RequiredAttendees stays null.
                                if (email.Length == 0 || m_Organizer == null)
                                {
                                    break;
                                }
                                for (i = 0; i < email.Length; i++)
                                {
                                    if (email[i].CompareTo(m_Organizer) != 0)
                                    {
                                        if ((i + 1) < email.Length)
                                        {
                                            // Entries are joined with ";" and appended to whatever
                                            // RequiredAttendees already holds.
                                            m_RequiredAttendees = m_RequiredAttendees + email[i] + ";";
                                        }
                                        else
                                        {
                                            m_RequiredAttendees = m_RequiredAttendees + email[i];
                                        }
                                    }
                                }
                            }
                            break;

                        case "BCC Addresses":
                            // One column fills both Resources and BCC.
                            m_Resources = p_objDataRow[l_oColumn].ToString();
                            m_BCC = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Response Requested":
                            m_ResponseRequested = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment response status":
                            ResponseStatus = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "RTF Compressed Body":
                            string l_strRTF;
                            // The decoder writes the RTF text through the out parameter. If it
                            // throws, RTFBody stays null.
                            LzfuDecoderVersion2((Byte[])p_objDataRow[l_oColumn], out l_strRTF);
                            m_RTFBody = l_strRTF;
                            break;

                        case "Appointment send as ICal":
                            m_SendAsICal = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Second Sender Address":
                            m_SenderEmailAddress = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Second Sender Access Method":
                            m_SenderEmailType = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Second Sender Structure":
                            // Same hex form as "Appointment Recurrence", stored as the sender
                            // entry identifier.
                            string l_strTemp2 = (((Byte[])(p_objDataRow[l_oColumn])) == null) ? "" : (BitConverter.ToString((Byte[])(p_objDataRow[l_oColumn])).Replace("-", ""));
                            m_SenderEntryID = l_strTemp2;
                            break;

                        case "Second Sender Structure Name":
                            m_SenderName = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Sensitivity":
                            int l_isiii = int.Parse(p_objDataRow[l_oColumn].ToString());
                            // Values outside 0 to 3 are ignored, so the default of 0 remains.
                            if (l_isiii == 3 || l_isiii == 0 || l_isiii == 1 || l_isiii == 2)
                            {
                                m_Sensitivity = l_isiii;
                            }
                            break;

                        case "Submit date":
                            {
                                if ((p_objDataRow[l_oColumn] != DBNull.Value) && p_objDataRow[l_oColumn].ToString() != "")
                                {
                                    m_SentOn = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                                }
                            }
                            break;

                        case "Sender Address":
                            m_SentOnBehalfOfEmailAddress = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Sender Access Method":
                            m_SentOnBehalfOfEmailType = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Sender Structure":
                            string l_strTemp3 = (((Byte[])(p_objDataRow[l_oColumn])) == null) ? "" : (BitConverter.ToString((Byte[])(p_objDataRow[l_oColumn])).Replace("-", ""));

                            m_SentOnBehalfOfEntryID = l_strTemp3;
                            break;

                        case "Sender Structure Name":
                            m_SentOnBehalfOfName = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Message Size":
                            m_Size = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment Start":
                            // Parsed with the current culture, like every other row date.
                            m_Start = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Email Subject":
                            m_Subject = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Appointment meeting request was sent":
                            m_MeetingRequestWasSent = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        #endregion

                        #region extended properties

                        case "Label For Appointment":
                            m_ApptColor = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Intended busy status":
                            m_IntendedBusyStatus = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment counter proposal duration":
                            m_ApptCounterProposalDuration = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment auxillary flags":
                            m_ApptAuxFlags = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment counter proposal":
                            m_ApptCounterProposal = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment proposal number":
                            m_ApptProposalNum = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment allow new time proposal":
                            m_AllowNewTimeProposal = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;

                        case "Appointment Recurrence type":
                            m_RecurrenceType = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment Recurrence Description":
                            m_RecurrencePattern = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Time Zone":
                            m_TimeZone = p_objDataRow[l_oColumn].ToString();
                            break;

                        case "Recurrence Start Time":
                            // These clip dates keep the 1/1/4500 marker when the column is absent
                            // or cannot be parsed.
                            m_ClipStart = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Recurrence End Time":
                            m_ClipEnd = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment ApptUnsendableRecips":
                            m_ApptUnsendableRecips = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment auto start when":
                            m_AutoStartWhen = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Appointment sequence number":
                            m_AppointmentSequenceNumber = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Common Time Start":
                            m_CommonStart = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Common Time End":
                            m_CommonEnd = DateTime.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Task Mode":
                            m_TaskMode = int.Parse(p_objDataRow[l_oColumn].ToString());
                            break;

                        case "Reply Requested":
                            m_ReplyRequested = (p_objDataRow[l_oColumn].ToString() == "1") ? true : false;
                            break;
                            #endregion
                    }
                }
                catch (Exception)
                {
                }
            }
            // Reaching here means the row was walked completely, whatever individual columns
            // failed.
            return true;
        }
    }
}

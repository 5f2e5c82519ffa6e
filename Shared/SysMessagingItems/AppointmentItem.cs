// Item model: one AppointmentItem, as readers fill it and writers, the store and the UI read it.
using System;
using System.Collections;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// With the runtime's binary serializers, writing this object also needs GenericMessageItem and
    /// member types such as Recurrence and AppointmentID to be serializable, or the write throws.
    /// </summary>
    [Serializable]
    public class AppointmentItem : GenericMessageItem
    {
        public AppointmentItem()
        {
            // Sets the item-kind field in the constructor, so every new AppointmentItem is tagged
            // APPOINTMENT before any property is filled, and code that branches on that field sees
            // it as an appointment with no further setup.
            m_objIPMClassType = IPMClassType.APPOINTMENT;
        }

        public bool AllDayEvent { get; set; }
        /// <summary>
        /// Defaults to 0, which is APPOINTMENT, when nobody sets it; since Meeting and MEETING are
        /// both 4, comparing against either spelling gives the same result.
        /// </summary>
        public AppoinmentType AppoinmentType { get; set; }
        public AppointmentID Appointment_ID { get; set; }
        public string BCC { get; set; }
        public string Body { get; set; }
        /// <summary>
        /// Numeric codes such as BodyFormat, BusyStatus and Importance are plain ints with no range
        /// check, so any value a reader assigns is kept as is.
        /// </summary>
        public int BodyFormat { get; set; }
        public int BusyStatus { get; set; }
        public string Categories { get; set; }
        public string CC { get; set; }
        /// <summary>
        /// DateTime members start at DateTime.MinValue, so an unset time looks the same as one
        /// really read as that value, and a check against MinValue is the only way to spot one that
        /// was never filled.
        /// </summary>
        public DateTime ClipEnd { get; set; }
        public DateTime ClipStart { get; set; }
        public DateTime CommonEnd { get; set; }
        public DateTime CommonStart { get; set; }
        /// <summary>
        /// Duration, Start and End are independent: setting Start to 09:00 and End to 10:30 leaves
        /// Duration at whatever it held, because no setter recomputes the others.
        /// </summary>
        public int Duration { get; set; }
        public DateTime End { get; set; }
        /// <summary>
        /// Time zone names and offsets are kept as text; nothing here parses them or applies them
        /// to Start and End.
        /// </summary>
        public string EndTimeZone { get; set; }
        public string EndTimeZoneOffset { get; set; }
        public int Flags { get; set; }
        public string FolderPath { get; set; }
        public string HTMLBody { get; set; }
        public string ICSPath { get; set; }
        public int Importance { get; set; }
        public int InternetCodepage { get; set; }
        public bool IsOnlineMeeting { get; set; }
        /// <summary>
        /// IsRecurring, RecurrenceType, RecurrenceString and RecurrenceObject are each set
        /// separately, and the class derives none of them from another.
        /// </summary>
        public bool IsRecurring { get; set; }
        public string Location { get; set; }
        public int MeetingStatus { get; set; }
        public string MessageClass { get; set; }
        public int NetMeetingType { get; set; }
        public string OptionalAttendees { get; set; }
        public string Organizer { get; set; }
        public DateTime ReceivedTime { get; set; }
        public Recurrence RecurrenceObject { get; set; }
        public string RecurrenceState { get; set; }
        public string RecurrenceString { get; set; }
        public int RecurrenceType { get; set; }
        public int ReminderMinutesBeforeStart { get; set; }
        public bool ReminderSet { get; set; }
        public DateTime ReminderTime { get; set; }
        public string RequiredAttendees { get; set; }
        public string Resources { get; set; }
        public bool ResponseRequested { get; set; }
        public int ResponseStatus { get; set; }
        public string RTFBody { get; set; }
        public string SenderEmailAddress { get; set; }
        public string SenderEmailType { get; set; }
        public string SenderName { get; set; }
        public int Sensitivity { get; set; }
        public DateTime SentOn { get; set; }
        public int Size { get; set; }
        public DateTime Start { get; set; }
        public string StartTimeZone { get; set; }
        public string StartTimeZoneOffset { get; set; }
        public string Subject { get; set; }
        public string TimeZone { get; set; }
        public string To { get; set; }
        public bool UnRead { get; set; }
        // Members the PST/OST reader's SysMessaging mappers fill.
        public DateTime LastModificationTime { get; set; }
        public string MeetingWorkspaceURL { get; set; }
        public string Mileage { get; set; }
        public bool Modified { get; set; }
        public bool NetMeetingAutoStart { get; set; }
        public string NetMeetingDocPathName { get; set; }
        public string NetMeetingOrganizerAlias { get; set; }
        public string NetMeetingServer { get; set; }
        public string NetShowURL { get; set; }
        public bool NoAging { get; set; }
        public bool OriginatorDeliveryReportRequested { get; set; }
        public int OutlookInternalVersion { get; set; }
        public string OutlookVersion { get; set; }
        public bool ReadReceiptRequested { get; set; }
        public string ReceivedByEntryID { get; set; }
        public string ReceivedByName { get; set; }
        public string ReceivedOnBehalfOfEntryID { get; set; }
        public string ReceivedOnBehalfOfName { get; set; }
        public bool RecipientReassignmentProhibited { get; set; }
        public bool ReminderOverrideDefault { get; set; }
        public bool ReminderPlaySound { get; set; }
        public string ReminderSoundFile { get; set; }
        public string ReplyRecipientNames { get; set; }
        public DateTime ReplyTime { get; set; }
        public bool SendAsICal { get; set; }
        public string SenderEntryID { get; set; }
        /// <summary>
        /// Sent and Submitted are bools that start false, so an item whose reader never set them
        /// reads as unsent.
        /// </summary>
        public bool Sent { get; set; }
        public string SentOnBehalfOfEmailAddress { get; set; }
        public string SentOnBehalfOfEmailType { get; set; }
        public string SentOnBehalfOfEntryID { get; set; }
        public string SentOnBehalfOfName { get; set; }
        /// <summary>
        /// StartInStartTimeZone, StartUTC, EndInEndTimeZone and EndUTC are stored alongside Start
        /// and End with no conversion between them, so each holds only what was last assigned to
        /// it.
        /// </summary>
        public DateTime StartInStartTimeZone { get; set; }
        public DateTime StartUTC { get; set; }
        public bool Submitted { get; set; }
        public string VotingOptions { get; set; }
        public string VotingResponse { get; set; }
        public bool MeetingRequestWasSent { get; set; }
        public int ApptColor { get; set; }
        public int IntendedBusyStatus { get; set; }
        public int ApptCounterProposalDuration { get; set; }
        public int ApptAuxFlags { get; set; }
        public bool ApptCounterProposal { get; set; }
        public int ApptProposalNum { get; set; }
        public bool AllowNewTimeProposal { get; set; }
        public int ApptUnsendableRecips { get; set; }
        public int AutoStartWhen { get; set; }
        public int AppointmentSequenceNumber { get; set; }
        public int TaskMode { get; set; }
        public bool ReplyRequested { get; set; }
        public bool AlternateRecipientAllowed { get; set; }
        public string BillingInformation { get; set; }
        public string Companies { get; set; }
        public bool ConferenceServerAllowExternal { get; set; }
        public string ConferenceServerPassword { get; set; }
        public string Contacts { get; set; }
        public string ConversationIndex { get; set; }
        public string ConversationTopic { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime FlagDueBy { get; set; }
        public int FlagIcon { get; set; }
        public string FlagRequest { get; set; }
        public bool HidePaperClip { get; set; }
        public int _Reserved4 { get; set; }
        public int _Reserved5 { get; set; }
        public bool AutoForwarded { get; set; }
        public DateTime DeferredDeliveryTime { get; set; }
        public bool DeleteAfterSubmit { get; set; }
        public bool DownloadPictures { get; set; }
        public DateTime EndInEndTimeZone { get; set; }
        public DateTime EndUTC { get; set; }
        public string EntryID { get; set; }
        public DateTime ExpiryTime { get; set; }
        public int FlagStatus { get; set; }
        public bool ForceUpdateToAllAttendees { get; set; }
        /// <summary>
        /// GlobalAppointmentID and EntryID are free strings, and the class keeps no uniqueness
        /// rule, so two items can carry the same identifier.
        /// </summary>
        public string GlobalAppointmentID { get; set; }
    }
}

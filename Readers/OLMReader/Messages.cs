/*
 * Collects the fixed strings the reader works with: path separators and file extensions, number
 * codes for months, weekdays and ordinals, lowercase weekday names, folder and XML file names, and
 * element names and XPath expressions for message, attachment, calendar, category, contact, task
 * and note properties. Every member is a const string, so each value is compiled into the places
 * that use it. The class holds no state and needs no instance or call order.
 */
namespace TORTEZA.OLMReader
{
    /// <summary>
    /// The class is internal, so these names are visible only inside this assembly.
    /// </summary>
    internal class Messages
    {
        #region Separators and extensions
        /// <summary>
        /// LOCAL and ACCOUNTS end in a forward slash, so appending a name needs no extra separator;
        /// for example, ACCOUNTS + "x" gives "accounts/x".
        /// </summary>
        public const string FORWRD_SLASH = "/";
        public const string BACK_SLASH = "\\";
        public const string LOCAL = "local/";
        public const string ACCOUNTS = "accounts/";
        /// <summary>
        /// Each of the three extensions starts with a dot, so it can be appended straight to a file
        /// name without adding one.
        /// </summary>
        public const string STR_SERIALISE_FILE_EXTENTION = ".dat";
        public const string EML_EXTENSION = ".eml";
        public const string MSG_EXTENSION = ".msg";
        public const string NO_END_DATE = "No End Date";


        #endregion

        /// month names

        #region Month names

        public const string january = "1";
        /// <summary>
        /// Months are coded as strings of their calendar number, 1 for January through 12 for
        /// December. There are no leading zeros, so a comparison against "01" would not match.
        /// </summary>
        public const string february = "2";
        public const string march = "3";
        public const string april = "4";
        public const string may = "5";
        public const string june = "6";
        public const string july = "7";
        public const string august = "8";
        public const string september = "9";
        public const string october = "10";
        public const string november = "11";
        public const string december = "12";


        #endregion

        /// day of week
        #region Day Of Week

        public const string Monday = "monday";
        /// <summary>
        /// The names in this group are lowercase full weekday names plus three group words. String
        /// equality in C# is case-sensitive by default, so input must be lowercased before it is
        /// compared with them.
        /// </summary>
        public const string Tuesday = "tuesday";
        public const string Wednesday = "wednesday";
        public const string Thursday = "thursday";
        public const string Friday = "friday";
        public const string Saturday = "saturday";
        public const string Sunday = "sunday";
        /// <summary>
        /// AllDay, WeekDays and WeekendDays name groups of days rather than a single day.
        /// </summary>
        public const string AllDay = "allday";
        public const string WeekDays = "weekdays";
        public const string WeekendDays = "weekenddays";


        #endregion
        //// Week Number
        #region Week Number

        public const string sunday = "0";
        /// <summary>
        /// These identifiers differ only in case from the weekday-name constants above, which C#
        /// allows. Here monday is the digit code "1", while Monday is the word "monday", so the
        /// case of the identifier decides which value a caller gets. The codes run from 0 for
        /// Sunday to 6 for Saturday, the same numbering as System.DayOfWeek.
        /// </summary>
        public const string monday = "1";
        public const string tuesday = "2";
        public const string wednesday = "3";
        public const string thursday = "4";
        public const string friday = "5";
        public const string saturday = "6";

        #endregion

        #region First to fifth

        /// <summary>
        /// Ordinals 1 to 5 are stored as text; for example, Third is "3". That is the same string
        /// as march and as the week code for wednesday, so a value alone does not tell which of
        /// these lists it came from.
        /// </summary>
        public const string First = "1";
        public const string Second = "2";
        public const string Third = "3";
        public const string Fourth = "4";
        public const string Fifth = "5";

        #endregion

        #region Paths

        /// <summary>
        /// Folder and file names with no separators in them, so they must be joined with
        /// FORWRD_SLASH or BACK_SLASH to form a path. Comparing them with ordinary string equality
        /// is case-sensitive.
        /// </summary>
        public const string message_Attachment = "__message_attachment__";
        public const string com_microsoft_Attachment = "com.microsoft.__Attachments";
        /// <summary>
        /// These four names end in .xml. Task_xml is "Tasks.xml" and Contact_xml is "Contacts.xml",
        /// both plural, so the identifier spelling is not the file name.
        /// </summary>
        public const string Calendar_xml = "Calendar.xml";
        public const string Task_xml = "Tasks.xml";
        public const string Contact_xml = "Contacts.xml";
        public const string Notes_xml = "Notes.xml";
        public const string com_microsoft__Messages = "com.microsoft.__Messages";
        #endregion



        #region MsgProps

        #region Message
        /// <summary>
        /// Apart from the address-list constants that start with "//", each value in this region is
        /// a bare element name. As an XPath expression, a bare name selects only child elements of
        /// that name under the current node.
        /// </summary>
        public const string OPFMessageCopyMessageID = "OPFMessageCopyMessageID";
        public const string OPFMessageGetPriority = "OPFMessageGetPriority";
        public const string OPFMessageGetIsRead = "OPFMessageGetIsRead";
        /// <summary>
        /// Three spellings of the same key, hyphenated, run together and with a space. A lookup
        /// that should accept any of them must test each, since none of the three equals another.
        /// </summary>
        public const string message_id = "message-id";
        public const string messageid = "messageid";
        public const string MessageId = "message id";
        public const string OPFMessageCopySentTime = "OPFMessageCopySentTime";
        public const string OPFMessageCopyReceivedTime = "OPFMessageCopyReceivedTime";

        /// <summary>
        /// The leading "//" makes this XPath search the whole document for
        /// OPFMessageCopyFromAddresses at any depth. The inner "//" then selects every emailAddress
        /// below it at any depth, not only direct children, so the result is a node set with one
        /// node per match.
        /// </summary>
        public const string OPFMessageCopyFromAddresses_emailAddress = "//OPFMessageCopyFromAddresses//emailAddress";
        public const string OPFContactEmailAddressAddress = "OPFContactEmailAddressAddress";
        public const string OPFContactEmailAddressName = "OPFContactEmailAddressName";
        /// <summary>
        /// Uses the same two-level descendant search as the sender expression, here for the To and
        /// CC lists.
        /// </summary>
        public const string OPFMessageCopyToAddresses_emailAddress = "//OPFMessageCopyToAddresses//emailAddress";
        public const string OPFMessageCopyCCAddresses_emailAddress = "//OPFMessageCopyCCAddresses//emailAddress";
        public const string OPFMessageCopySubject = "OPFMessageCopySubject";
        public const string OPFMessageCopyBody = "OPFMessageCopyBody";
        public const string OPFMessageGetHasRichText = "OPFMessageGetHasRichText";
        public const string OPFMessageGetHasHTML = "OPFMessageGetHasHTML";
        public const string OPFMessageCopyHTMLBody = "OPFMessageCopyHTMLBody";
        #endregion

        #region Attachment
        public const string OPFAttachmentURL = "OPFAttachmentURL";
        public const string OPFAttachmentName = "OPFAttachmentName";
        public const string OPFAttachmentContentExtension = "OPFAttachmentContentExtension";
        public const string OPFAttachmentContentID = "OPFAttachmentContentID";
        #endregion

        #region Calendar props
        public const string OPFCalendarEventCopyTimeZone = "OPFCalendarEventCopyTimeZone";
        public const string OPFCalendarEventCopyStartTime = "OPFCalendarEventCopyStartTime";
        public const string OPFCalendarEventCopyEndTime = "OPFCalendarEventCopyEndTime";
        public const string OPFCalendarEventCopySummary = "OPFCalendarEventCopySummary";
        public const string OPFCalendarEventCopyDescriptionPlain = "OPFCalendarEventCopyDescriptionPlain";
        public const string OPFCalendarEventCopyLocation = "OPFCalendarEventCopyLocation";
        public const string OPFCalendarEventCopyCategoryList = "OPFCalendarEventCopyCategoryList";
        public const string OPFCalendarEventGetIsPrivate = "OPFCalendarEventGetIsPrivate";
        public const string OPFCalendarEventGetHasReminder = "OPFCalendarEventGetHasReminder";
        public const string OPFCalendarEventCopyReminderDelta = "OPFCalendarEventCopyReminderDelta";
        public const string OPFCalendarEventGetIsAllDayEvent = "OPFCalendarEventGetIsAllDayEvent";
        public const string OPFCalendarAttendeeAddress = "OPFCalendarAttendeeAddress";
        public const string OPFCalendarAttendeeName = "OPFCalendarAttendeeName";
        public const string OPFCalendarAttendeeType = "OPFCalendarAttendeeType";
        public const string OPFCalendarEventIsRecurring = "OPFCalendarEventIsRecurring";
        public const string OPFRecurrencePatternType = "OPFRecurrencePatternType";
        public const string OPFCalendarEventCopyFreeBusyStatus = "OPFCalendarEventCopyFreeBusyStatus";
        public const string OPFRecurrencePatternAbsoluteYearly = "OPFRecurrencePatternAbsoluteYearly";
        public const string OPFRecurrencePatternRelativeYearly = "OPFRecurrencePatternRelativeYearly";
        public const string OPFRecurrencePatternDaily = "OPFRecurrencePatternDaily";
        public const string OPFRecurrencePatternAbsoluteMonthly = "OPFRecurrencePatternAbsoluteMonthly";
        public const string OPFRecurrencePatternRelativeMonthly = "OPFRecurrencePatternRelativeMonthly";
        public const string OPFRecurrencePatternWeekly = "OPFRecurrencePatternWeekly";

        #endregion

        #region Category props
        public const string OPFCategoryCopyName = "OPFCategoryCopyName";
        #endregion

        #region Contact Props
        public const string OPFContactCopyFirstName = "OPFContactCopyFirstName";
        public const string OPFContactCopyLastName = "OPFContactCopyLastName";
        public const string OPFContactCopyMiddleName = "OPFContactCopyMiddleName";
        public const string OPFContactCopyAnniversary = "OPFContactCopyAnniversary";
        public const string OPFContactCopyAssistantPhone = "OPFContactCopyAssistantPhone";
        public const string OPFContactCopyBirthday = "OPFContactCopyBirthday";
        public const string OPFContactCopyBusinessCompany = "OPFContactCopyBusinessCompany";
        public const string OPFContactCopyBusinessCountry = "OPFContactCopyBusinessCountry";
        public const string OPFContactCopyBusinessState = "OPFContactCopyBusinessState";
        public const string OPFContactCopyBusinessCity = "OPFContactCopyBusinessCity";
        public const string OPFContactCopyBusinessDepartment = "OPFContactCopyBusinessDepartment";
        public const string OPFContactCopyBusinessFax = "OPFContactCopyBusinessFax";
        public const string OPFContactCopyBusinessHomePage = "OPFContactCopyBusinessHomePage";
        public const string OPFContactCopyBusinessPhone = "OPFContactCopyBusinessPhone";
        public const string OPFContactCopyBusinessPhone2 = "OPFContactCopyBusinessPhone2";
        public const string OPFContactCopyBusinessStreetAddress = "OPFContactCopyBusinessStreetAddress";
        public const string OPFContactCopyBusinessTitle = "OPFContactCopyBusinessTitle";
        public const string OPFContactCopyBusinessZip = "OPFContactCopyBusinessZip";
        public const string OPFContactCopyCellPhone = "OPFContactCopyCellPhone";
        public const string OPFContactCopyHomePhone = "OPFContactCopyHomePhone";
        public const string OPFContactCopyHomePhone2 = "OPFContactCopyHomePhone2";
        public const string OPFContactCopyHomeCountry = "OPFContactCopyHomeCountry";
        public const string OPFContactCopyHomeCity = "OPFContactCopyHomeCity";
        public const string OPFContactCopyHomeFax = "OPFContactCopyHomeFax";
        public const string OPFContactCopyHomeState = "OPFContactCopyHomeState";
        public const string OPFContactCopyHomeStreetAddress = "OPFContactCopyHomeStreetAddress";
        public const string OPFContactCopyHomeWebPage = "OPFContactCopyHomeWebPage";
        public const string OPFContactCopyHomeZip = "OPFContactCopyHomeZip";
        public const string OPFContactCopyInterests = "OPFContactCopyInterests";
        public const string OPFContactCopyNickName = "OPFContactCopyNickName";
        public const string OPFContactCopyPager = "OPFContactCopyPager";
        public const string OPFContactCopyNotesPlain = "OPFContactCopyNotesPlain";
        public const string OPFContactCopySpousesName = "OPFContactCopySpousesName";
        public const string OPFContactCopyCustomPhone1 = "OPFContactCopyCustomPhone1";
        public const string OPFContactMainPhone = "OPFContactMainPhone";
        public const string OPFContactCopyChildren = "OPFContactCopyChildren";
        public const string OPFContactCopySetNameSuffix = "OPFContactCopySetNameSuffix";
        public const string OPFContactCopyTitle = "OPFContactCopyTitle";
        public const string OPFContactCopyContactImage = "OPFContactCopyContactImage";
        public const string OPFContactAddPicture = "OPFContactAddPicture";
        #endregion

        #region Task props
        public const string OPFTaskCopyName = "OPFTaskCopyName";
        public const string OPFTaskCopyNotePlain = "OPFTaskCopyNotePlain";
        public const string OPFTaskCopyNote = "OPFTaskCopyNote";
        public const string OPFTaskCopyStartDateTime = "OPFTaskCopyStartDateTime";
        public const string OPFTaskCopyCompletedDateTime = "OPFTaskCopyCompletedDateTime";
        public const string OPFTaskCopyDueDateTime = "OPFTaskCopyDueDateTime";
        public const string OPFTaskGetPriority = "OPFTaskGetPriority";
        public const string OPFTaskCopyReminderTime = "OPFTaskCopyReminderTime";
        public const string OPFNoteCopyCreationDate = "OPFNoteCopyCreationDate";
        public const string OPFNoteCopyNonHTMLText = "OPFNoteCopyNonHTMLText";
        /// <summary>
        /// Uses the same "//" descendant form as the address lists, so it returns every category
        /// element under the category list at any depth.
        /// </summary>
        public const string OPFNoteCopyCategoryList_category = "//OPFNoteCopyCategoryList//category";

        #endregion

        #region Notes props
        public const string OPFNoteCopyTitle = "OPFNoteCopyTitle";
        public const string OPFNoteCopyText = "OPFNoteCopyText";


        #endregion

        #endregion MsgProps
    }
}

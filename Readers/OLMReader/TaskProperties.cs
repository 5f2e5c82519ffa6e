/*
 * Holds one task, including its recurrence settings, entirely as string fields. The constructor
 * sets each field to an empty string, so an unfilled value reads as empty rather than null until a
 * caller assigns null.
 */
namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Class difnition to hold task properties
    /// </summary>
    public class TaskProperties
    {
        public string StrTaskName;
        public string StrNotePlain;
        public string StrNote;
        public string StrStartDate;
        public string StrCompletedDate;
        public string StrDueDate;
        public string StrStatus;
        public string StrPriority;
        public string StrReminder;
        public string StrAttendeeAddr;
        public string StrDays;
        public string StrRecPattern;
        public string StrMonth;
        public string StrDayOfMonth;
        public string StrWeek;
        public string StrRecStartDate;
        public string StrRecEndDate;
        public string StrCategory;
        /// <summary>
        /// Unlike CalendarProperties and RecProperties, the no-end flag, the duration and the
        /// interval are text here, so a caller must parse them. An empty string, their starting
        /// value, makes int.Parse and bool.Parse throw.
        /// </summary>
        public string StrNoEndDate;
        public string StrOccurrence;
        public string StrDuration;
        public string StrInterval;

        public TaskProperties()
        {
            StrTaskName = string.Empty;
            StrNotePlain = string.Empty;
            StrNote = string.Empty;
            StrStartDate = string.Empty;
            StrCompletedDate = string.Empty;
            StrDueDate = string.Empty;
            StrStatus = string.Empty;
            StrPriority = string.Empty;
            StrReminder = string.Empty;
            StrAttendeeAddr = string.Empty;
            StrDays = string.Empty;
            StrRecPattern = string.Empty;
            StrMonth = string.Empty;
            StrDayOfMonth = string.Empty;
            StrWeek = string.Empty;
            StrRecStartDate = string.Empty;
            StrRecEndDate = string.Empty;
            StrCategory = string.Empty;
            StrNoEndDate = string.Empty;
            StrOccurrence = string.Empty;
            StrDuration = string.Empty;
            StrInterval = string.Empty;
        }
    }
}

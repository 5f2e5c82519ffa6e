/*
 * Holds one calendar appointment as a set of public fields. Dates, times, recurrence values and
 * reminder minutes are all kept as text, and only the flags, the duration and the interval are
 * typed. A new instance has each string field set to an empty string, so a caller can read or
 * concatenate any text field without a null check before it is filled in.
 */
namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Class definion to hold calendar properties
    /// </summary>
    public class CalendarProperties
    {
        public string StrRecStartDate;
        public string StrRecEndDate;
        public string StrCalStartTime;
        public string StrCalEndTime;
        public string StrSummary;
        public string StrDescPlainBody;
        public string StrLocation;
        public string StrCategoryList;
        public string StrSensitivity;
        public string StrAttendeeAddr;
        public string StrAttendeeName;
        public string StrAttendeeType;
        public string StrTimeZone;
        public string StrIsRecurring;
        public string StrDays;
        public string StrRecPattern;
        public string StrMonth;
        public string StrDayOfMonth;
        public string StrWeek;
        public string StrOccurrences;
        public string StrReminderMinB4Start;
        public string StrBusyStatus;
        /// <summary>
        /// The bool and int fields are not set in the constructor, so they start at false and 0. An
        /// appointment that is given no reminder, all-day or end-date data keeps those defaults.
        /// </summary>
        public bool BReminderSet;
        public bool BAllDayEvent;
        public bool BNoEndDate;
        public int IntDuration;
        public int IntInterval;

        public CalendarProperties()
        {
            StrRecStartDate = string.Empty;
            StrRecEndDate = string.Empty;
            StrCalStartTime = string.Empty;
            StrCalEndTime = string.Empty;
            StrSummary = string.Empty;
            StrDescPlainBody = string.Empty;
            StrLocation = string.Empty;
            StrCategoryList = string.Empty;
            StrSensitivity = string.Empty;
            StrAttendeeAddr = string.Empty;
            StrAttendeeName = string.Empty;
            StrAttendeeType = string.Empty;
            StrTimeZone = string.Empty;
            StrIsRecurring = string.Empty;
            StrDays = string.Empty;
            StrRecPattern = string.Empty;
            StrMonth = string.Empty;
            StrDayOfMonth = string.Empty;
            StrWeek = string.Empty;
            StrOccurrences = string.Empty;
            StrReminderMinB4Start = string.Empty;
            StrBusyStatus = string.Empty;
        }
    }
}

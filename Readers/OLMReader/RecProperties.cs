/*
 * Holds one recurrence rule as text fields plus a no-end flag, a duration and an interval. The
 * constructor sets each string field to an empty string, while BNoEndDate starts false and
 * IntDuration and IntInterval start at 0.
 */
namespace TORTEZA.OLMReader
{
    /// <summary>
    /// Holds the recurrence properties (appointment / task)
    /// </summary>
    public class RecProperties
    {
        public string StrStartDate;
        public string StrEndDate;
        public string StrMonth;
        public string StrDayOfMonth;
        public string StrWeek;
        public string StrWeekDays;
        public string strWeekDaysNum;
        public string StrOccurrences;
        public string strWeek_day;
        public bool BNoEndDate;
        public int IntDuration;
        public int IntInterval;

        public RecProperties()
        {
            StrStartDate = string.Empty;
            StrEndDate = string.Empty;
            StrMonth = string.Empty;
            StrDayOfMonth = string.Empty;
            StrWeek = string.Empty;
            StrWeekDays = string.Empty;
            strWeekDaysNum = string.Empty;
            StrOccurrences = string.Empty;
            strWeek_day = string.Empty;
        }
    }
}

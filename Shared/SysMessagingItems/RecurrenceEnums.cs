// Item model: the enums of the recurrence patterns. Callers spell one value several ways; the spellings of one value share one value.
namespace TORTEZA.SysMessagingItems
{
    public enum RecType
    {
        Daily = 0,
        rtDaily = Daily,
        DailyRecurrence = Daily,

        Weekly = 1,
        rtWeekly = Weekly,
        WeeklyRecurrence = Weekly,

        Monthly = 2,
        rtMonthly = Monthly,
        MonthlyRecurrence = Monthly,

        Yearly = 3,
        rtYearly = Yearly,
        YearlyRecurrence = Yearly,

        Custom = 4
    }

    public enum RecSubType
    {
        Daily = 0,
        Weekly = 1,
        Absolute = 2,
        DayOfMonth = Absolute,
        MonthDay = Absolute,
        Relative = 3,
        MonthOffset = Relative,
        Type1 = 4,
        Type2 = 5
    }

    public enum Months
    {
        January = 1,
        February = 2,
        March = 3,
        April = 4,
        May = 5,
        June = 6,
        July = 7,
        August = 8,
        September = 9,
        October = 10,
        November = 11,
        December = 12
    }

    public enum WeekDays
    {
        Sunday = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Dayall = 7,
        Dayweek = 8,
        Dayend = 9
    }

    public enum Weeks
    {
        First = 1,
        Second = 2,
        Third = 3,
        Fourth = 4,
        Last = 5
    }

    public enum MoveRecurrence
    {
        None = 0,
        DO_NOT_MOVE = None,
        RetainDate = None,
        PREVIOUS_WEEKDAY = 1,
        NEXT_WEEKDAY = 2,
        MONDAY_FOLLOWING_WEEKEND = 3
    }

    /// <summary>The recurrence type named by the writers (MSGWriter aliases it); they read the value as an int.</summary>
    public enum RecurrenceType
    {
    }
}

// Item model: the recurrence of an appointment or task, one pattern object per kind of repeat.
using System;

namespace TORTEZA.SysMessagingItems
{
    /// <summary>
    /// Holds one field per pattern kind. Nothing here ties RecurrencePattern to which of them is
    /// set, so all five may be null, or several may be set at once.
    /// </summary>
    [Serializable]
    public class Recurrence
    {
        /// <summary>
        /// Defaults to 0, which is RecType.Daily. A new Recurrence therefore reads as daily even
        /// while DailyRecurrence is null.
        /// </summary>
        public RecType RecurrencePattern { get; set; }
        /// <summary>
        /// A string kept apart from RecurrencePattern. The two are not synchronised here.
        /// </summary>
        public string RecurreneType { get; set; }
        public DateTime RecurrenceStartDate { get; set; }
        public DateTime RecurrenceEndDate { get; set; }
        public int Duration { get; set; }
        public string RepeatDates { get; set; }
        /// <summary>
        /// Defaults to 0, None, which DO_NOT_MOVE and RetainDate also name.
        /// </summary>
        public MoveRecurrence MoveRecurrence { get; set; }
        public Daily DailyRecurrence { get; set; }
        public Weekly WeeklyRecurrence { get; set; }
        public Monthly MonthlyRecurrence { get; set; }
        public Yearly YearlyRecurrence { get; set; }
        public Custom CustomRecurrence { get; set; }
    }

    [Serializable]
    public class Daily
    {
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public int Occurrence { get; set; }
        public string RepeatforUnit { get; set; }
        public bool EveryWeekDay { get; set; }
    }

    [Serializable]
    public class Weekly
    {
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public int Occurrence { get; set; }
        public string RepeatforUnit { get; set; }
        public string WeekDays { get; set; }
    }

    [Serializable]
    public class Monthly
    {
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public int Occurrence { get; set; }
        public string RepeatforUnit { get; set; }
        public string DayOfMonth { get; set; }
        /// <summary>
        /// Defaults to 0, which is RecSubType.Daily, not Absolute or Relative.
        /// </summary>
        public RecSubType RecSubType { get; set; }
        public string Week_Day { get; set; }
    }

    [Serializable]
    public class Yearly
    {
        public int Interval { get; set; }
        public bool NoEndDate { get; set; }
        public int Occurrence { get; set; }
        public string RepeatforUnit { get; set; }
        public string DayOfMonth { get; set; }
        public RecSubType RecSubType { get; set; }
        /// <summary>
        /// Months and Weeks start at 1, so the default 0 of MonthOfYearEnum and WeekEnum names no
        /// member. WeekDaysEnum's default 0 is Sunday.
        /// </summary>
        public Months MonthOfYearEnum { get; set; }
        public WeekDays WeekDaysEnum { get; set; }
        public Weeks WeekEnum { get; set; }
    }

    [Serializable]
    public class Custom
    {
        public int Duration { get; set; }
        public string RepeatStartDates { get; set; }
        /// <summary>
        /// RepeatStartDates and RepeatEndDates are each a single string, and no parsing is done
        /// here.
        /// </summary>
        public string RepeatEndDates { get; set; }
    }
}

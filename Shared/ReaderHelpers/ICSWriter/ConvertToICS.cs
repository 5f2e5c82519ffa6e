/*
 * Turns one AppointmentItem into iCalendar text and writes it to a new GUID-named file.
 * CreateICSText checks its input, creates the folder if needed and calls GetICSText. GetICSText
 * builds one VCALENDAR holding one VEVENT, and each line passes through Line, which folds long
 * lines. Text values go through Escape, and attendee lists through Attendees. RecurrenceRule turns
 * the recurrence into an RRULE value with the help of Days, YearlyDays and SetPosition.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.ICSWriter
{
    /// <summary>
    /// Writes one appointment as an iCalendar (.ics) file: the event with its times, place, text,
    /// organizer, attendees, recurrence rule and reminder.
    /// </summary>
    public class ConvertToICS
    {
        private readonly AppointmentItem m_objAppointment;

        public ConvertToICS(AppointmentItem p_objAppointment)
        {
            // A null appointment is accepted here; CreateICSText then returns null, while
            // GetICSText requires a non-null appointment.
            m_objAppointment = p_objAppointment;
        }

        /// <summary>Writes the ICS file (a new GUID name) into the folder and returns its path.</summary>
        public string CreateICSText(string p_strFolderPath)
        {
            // Bad input returns null instead of throwing, so callers must check the result.
            if (m_objAppointment == null || string.IsNullOrEmpty(p_strFolderPath))
            {
                return null;
            }
            if (!Directory.Exists(p_strFolderPath))
            {
                Directory.CreateDirectory(p_strFolderPath);
            }
            // No separator is added when the path already ends in a slash. If the path contains a
            // backslash anywhere, a backslash is used; otherwise the platform separator is used.
            // For example, "C:\Out" becomes "C:\Out\<guid>.ics".
            string strSeparator = p_strFolderPath.EndsWith("\\") || p_strFolderPath.EndsWith("/") ? string.Empty : (p_strFolderPath.IndexOf('\\') >= 0 ? "\\" : Path.DirectorySeparatorChar.ToString());
            string strPath = p_strFolderPath + strSeparator + Guid.NewGuid().ToString() + ".ics";
            // UTF8Encoding(false) writes the file without a byte order mark.
            File.WriteAllText(strPath, GetICSText(), new UTF8Encoding(false));
            return strPath;
        }

        /// <summary>The iCalendar text of the appointment.</summary>
        internal string GetICSText()
        {
            AppointmentItem objItem = m_objAppointment;
            StringBuilder sb = new StringBuilder();
            Line(sb, "BEGIN:VCALENDAR");
            Line(sb, "VERSION:2.0");
            Line(sb, "PRODID:-//TORTEZA//ICSWriter//EN");
            Line(sb, "METHOD:PUBLISH");
            Line(sb, "BEGIN:VEVENT");
            // A fresh UID is made on each call, so two exports of the same appointment do not
            // share one.
            Line(sb, "UID:" + Guid.NewGuid().ToString());
            Line(sb, "DTSTAMP:" + UtcText(DateTime.UtcNow));
            if (objItem.AllDayEvent)
            {
                Line(sb, "DTSTART;VALUE=DATE:" + objItem.Start.ToString("yyyyMMdd"));
                // An all-day DTEND is exclusive, so when End is not after Start, the day after
                // Start is used. This gives a one-day event.
                DateTime dtEnd = objItem.End > objItem.Start ? objItem.End : objItem.Start.AddDays(1);
                Line(sb, "DTEND;VALUE=DATE:" + dtEnd.ToString("yyyyMMdd"));
            }
            else
            {
                Line(sb, "DTSTART:" + UtcText(objItem.Start));
                // An End earlier than Start is clamped to Start, so the event never ends before it
                // begins.
                Line(sb, "DTEND:" + UtcText(objItem.End >= objItem.Start ? objItem.End : objItem.Start));
            }
            Line(sb, "SUMMARY:" + Escape(objItem.Subject));
            if (!string.IsNullOrEmpty(objItem.Location))
            {
                Line(sb, "LOCATION:" + Escape(objItem.Location));
            }
            if (!string.IsNullOrEmpty(objItem.Body))
            {
                Line(sb, "DESCRIPTION:" + Escape(objItem.Body));
            }
            if (!string.IsNullOrEmpty(objItem.Categories))
            {
                Line(sb, "CATEGORIES:" + Escape(objItem.Categories));
            }
            // The address comes from SenderEmailAddress, falling back to Organizer. The name comes
            // from Organizer, falling back to SenderName. Double quotes in the name become
            // apostrophes because CN is a quoted value.
            string strOrganizer = !string.IsNullOrEmpty(objItem.SenderEmailAddress) ? objItem.SenderEmailAddress : objItem.Organizer;
            if (!string.IsNullOrEmpty(strOrganizer))
            {
                string strName = !string.IsNullOrEmpty(objItem.Organizer) ? objItem.Organizer : objItem.SenderName;
                Line(sb, "ORGANIZER" + (string.IsNullOrEmpty(strName) ? string.Empty : ";CN=\"" + strName.Replace("\"", "'") + "\"") + ":MAILTO:" + strOrganizer);
            }
            Attendees(sb, objItem.RequiredAttendees, "REQ-PARTICIPANT");
            Attendees(sb, objItem.OptionalAttendees, "OPT-PARTICIPANT");
            // Only Sensitivity values 2 and 3 produce a CLASS line; any other value writes none.
            if (objItem.Sensitivity == 2 || objItem.Sensitivity == 3)
            {
                Line(sb, "CLASS:" + (objItem.Sensitivity == 3 ? "CONFIDENTIAL" : "PRIVATE"));
            }
            if (objItem.Importance == 2)
            {
                Line(sb, "PRIORITY:1");
            }
            string strRule = RecurrenceRule(objItem.RecurrenceObject);
            // An RRULE is written only when the item is recurring and its pattern could be mapped.
            if (objItem.IsRecurring && strRule != null)
            {
                Line(sb, "RRULE:" + strRule);
            }
            if (objItem.ReminderSet)
            {
                Line(sb, "BEGIN:VALARM");
                Line(sb, "ACTION:DISPLAY");
                Line(sb, "DESCRIPTION:Reminder");
                // Negative minutes become 0; for example, 15 gives TRIGGER:-PT15M.
                Line(sb, "TRIGGER:-PT" + Math.Max(0, objItem.ReminderMinutesBeforeStart) + "M");
                Line(sb, "END:VALARM");
            }
            Line(sb, "END:VEVENT");
            Line(sb, "END:VCALENDAR");
            return sb.ToString();
        }

        /// <summary>The RRULE value of a recurrence, or null when it has no pattern object.</summary>
        internal static string RecurrenceRule(Recurrence p_objRecurrence)
        {
            if (p_objRecurrence == null)
            {
                return null;
            }
            StringBuilder sb = new StringBuilder();
            int iInterval;
            bool bNoEnd;
            int iOccurrence;
            switch (p_objRecurrence.RecurrencePattern)
            {
                case RecType.Daily:
                    Daily objDaily = p_objRecurrence.DailyRecurrence;
                    if (objDaily == null) return null;
                    // The every-weekday option is written as weekly Monday to Friday, and its
                    // interval is forced to 1 below.
                    if (objDaily.EveryWeekDay)
                    {
                        sb.Append("FREQ=WEEKLY;BYDAY=MO,TU,WE,TH,FR");
                    }
                    else
                    {
                        sb.Append("FREQ=DAILY");
                    }
                    iInterval = objDaily.EveryWeekDay ? 1 : objDaily.Interval; bNoEnd = objDaily.NoEndDate; iOccurrence = objDaily.Occurrence;
                    break;
                case RecType.Weekly:
                    Weekly objWeekly = p_objRecurrence.WeeklyRecurrence;
                    if (objWeekly == null) return null;
                    sb.Append("FREQ=WEEKLY");
                    string strDays = Days(objWeekly.WeekDays);
                    // BYDAY is left out when no valid day numbers remain.
                    if (strDays.Length > 0) sb.Append(";BYDAY=" + strDays);
                    iInterval = objWeekly.Interval; bNoEnd = objWeekly.NoEndDate; iOccurrence = objWeekly.Occurrence;
                    break;
                case RecType.Monthly:
                    Monthly objMonthly = p_objRecurrence.MonthlyRecurrence;
                    if (objMonthly == null) return null;
                    sb.Append("FREQ=MONTHLY");
                    if (objMonthly.RecSubType == RecSubType.Relative)
                    {
                        string strWeekDays = Days(objMonthly.Week_Day);
                        // If no valid day numbers remain, both BYDAY and BYSETPOS are left out.
                        // DayOfMonth in the other branch is copied unchanged.
                        if (strWeekDays.Length > 0) sb.Append(";BYDAY=" + strWeekDays + ";BYSETPOS=" + SetPosition(objMonthly.RepeatforUnit));
                    }
                    else if (!string.IsNullOrEmpty(objMonthly.DayOfMonth))
                    {
                        sb.Append(";BYMONTHDAY=" + objMonthly.DayOfMonth);
                    }
                    iInterval = objMonthly.Interval; bNoEnd = objMonthly.NoEndDate; iOccurrence = objMonthly.Occurrence;
                    break;
                case RecType.Yearly:
                    Yearly objYearly = p_objRecurrence.YearlyRecurrence;
                    if (objYearly == null) return null;
                    sb.Append("FREQ=YEARLY");
                    // The month enum's number is used directly, and values below 1 add no BYMONTH.
                    if ((int)objYearly.MonthOfYearEnum >= 1) sb.Append(";BYMONTH=" + (int)objYearly.MonthOfYearEnum);
                    if (objYearly.RecSubType == RecSubType.Relative)
                    {
                        string strDay = YearlyDays(objYearly.WeekDaysEnum);
                        // A WeekEnum value of 5 is written as -1; any other value is written as
                        // its own number.
                        sb.Append(";BYDAY=" + strDay + ";BYSETPOS=" + ((int)objYearly.WeekEnum == 5 ? "-1" : ((int)objYearly.WeekEnum).ToString()));
                    }
                    else if (!string.IsNullOrEmpty(objYearly.DayOfMonth))
                    {
                        sb.Append(";BYMONTHDAY=" + objYearly.DayOfMonth);
                    }
                    iInterval = objYearly.Interval; bNoEnd = objYearly.NoEndDate; iOccurrence = objYearly.Occurrence;
                    break;
                default:
                    return null;
            }
            // INTERVAL is written only above 1; for example, Weekly with Interval 2, days "1;3"
            // and Occurrence 5 gives FREQ=WEEKLY;BYDAY=MO,WE;INTERVAL=2;COUNT=5.
            if (iInterval > 1)
            {
                sb.Append(";INTERVAL=" + iInterval);
            }
            // COUNT takes precedence over UNTIL. UNTIL is written only when the pattern has an end
            // date and RecurrenceEndDate is neither MinValue nor MaxValue. It takes that date's
            // day and the time 23:59:59Z, whatever the date's Kind.
            if (iOccurrence > 0)
            {
                sb.Append(";COUNT=" + iOccurrence);
            }
            else if (!bNoEnd && p_objRecurrence.RecurrenceEndDate != DateTime.MinValue && p_objRecurrence.RecurrenceEndDate != DateTime.MaxValue)
            {
                sb.Append(";UNTIL=" + p_objRecurrence.RecurrenceEndDate.ToString("yyyyMMdd") + "T235959Z");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Index 0 is Sunday. Days and the default case of YearlyDays index this array, so the
        /// value used must lie between 0 and 6.
        /// </summary>
        private static readonly string[] DAY_CODES = { "SU", "MO", "TU", "WE", "TH", "FR", "SA" };

        /// <summary>"1;3" (0 Sunday … 6 Saturday) as "MO,WE".</summary>
        private static string Days(string p_strDays)
        {
            List<string> objCodes = new List<string>();
            if (!string.IsNullOrEmpty(p_strDays))
            {
                // Entries may be split by semicolons or commas. Non-numeric and out-of-range
                // entries are dropped, and duplicates are kept, so "1, 3,9,x" gives "MO,WE".
                foreach (string strDay in p_strDays.Split(';', ','))
                {
                    int iDay;
                    if (int.TryParse(strDay.Trim(), out iDay) && iDay >= 0 && iDay < 7)
                    {
                        objCodes.Add(DAY_CODES[iDay]);
                    }
                }
            }
            return string.Join(",", objCodes.ToArray());
        }

        private static string YearlyDays(WeekDays p_objDay)
        {
            switch (p_objDay)
            {
                case WeekDays.Dayall: return "SU,MO,TU,WE,TH,FR,SA";
                case WeekDays.Dayweek: return "MO,TU,WE,TH,FR";
                case WeekDays.Dayend: return "SU,SA";
                // Other enum values are used as an index into DAY_CODES by their number.
                default: return DAY_CODES[(int)p_objDay];
            }
        }

        private static string SetPosition(string p_strWeek)
        {
            Weeks objWeek;
            // The week name is matched ignoring case. Last becomes -1, any other value its number,
            // and an empty or unknown name "1".
            if (!string.IsNullOrEmpty(p_strWeek) && Enum.TryParse(p_strWeek, true, out objWeek))
            {
                return objWeek == Weeks.Last ? "-1" : ((int)objWeek).ToString();
            }
            return "1";
        }

        private static void Attendees(StringBuilder sb, string p_strAttendees, string p_strRole)
        {
            if (string.IsNullOrEmpty(p_strAttendees))
            {
                return;
            }
            // Entries are separated by semicolons. "Name <addr>" splits into a quoted CN and the
            // address; an entry without angle brackets is used whole as the address.
            foreach (string strAttendee in p_strAttendees.Split(';'))
            {
                string strValue = strAttendee.Trim();
                if (strValue.Length == 0)
                {
                    continue;
                }
                string strAddress = strValue;
                string strName = null;
                int iOpen = strValue.IndexOf('<');
                int iClose = strValue.IndexOf('>');
                // If '>' comes before '<', the whole entry is kept as the address.
                if (iOpen >= 0 && iClose > iOpen)
                {
                    strAddress = strValue.Substring(iOpen + 1, iClose - iOpen - 1).Trim();
                    strName = strValue.Substring(0, iOpen).Trim().Trim('"');
                }
                Line(sb, "ATTENDEE;ROLE=" + p_strRole + (string.IsNullOrEmpty(strName) ? string.Empty : ";CN=\"" + strName.Replace("\"", "'") + "\"") + ":MAILTO:" + strAddress);
            }
        }

        private static string UtcText(DateTime p_dtValue)
        {
            // A Local or Unspecified time is converted with ToUniversalTime, which treats
            // Unspecified as local time.
            DateTime dtUtc = p_dtValue.Kind == DateTimeKind.Utc ? p_dtValue : p_dtValue.ToUniversalTime();
            return dtUtc.ToString("yyyyMMdd'T'HHmmss'Z'");
        }

        /// <summary>Text value escaped for iCalendar (backslash, semicolon, comma, line breaks).</summary>
        private static string Escape(string p_strText)
        {
            if (string.IsNullOrEmpty(p_strText))
            {
                return string.Empty;
            }
            // Backslashes are escaped first, so the backslashes added by later replacements are
            // not doubled. CRLF is replaced before lone LF and CR, so it becomes one \n instead of
            // two.
            return p_strText.Replace("\\", "\\\\").Replace(";", "\\;").Replace(",", "\\,").Replace("\r\n", "\\n").Replace("\n", "\\n").Replace("\r", "\\n");
        }

        /// <summary>Appends a content line, folded at 75 characters as iCalendar requires.</summary>
        private static void Line(StringBuilder sb, string p_strLine)
        {
            int iStart = 0;
            // The first segment holds 75 characters, and each continuation holds 74 because its
            // leading space counts. A 160-character line becomes 75, then a space and 74, then a
            // space and 11.
            int iLimit = 75;
            while (p_strLine.Length - iStart > iLimit)
            {
                sb.Append(p_strLine, iStart, iLimit).Append("\r\n ");
                iStart += iLimit;
                iLimit = 74;
            }
            sb.Append(p_strLine, iStart, p_strLine.Length - iStart).Append("\r\n");
        }
    }
}

/*
 * Turns the hex-encoded binary blobs stored on appointments and tasks into usable calendar data.
 * setRecuurence and setTimeZone first decode the hex with FromHex, then pass the bytes to
 * ReadRecurrencePattern or ReadTimeZoneDefinition. Those walk the bytes at fixed offsets with
 * BitConverter and return null or false when the data runs short. The results are written back
 * onto the item: setTimeZone replaces the hex in StartTimeZone and EndTimeZone with zone names, so
 * a later call finds a name that is not valid hex and leaves it alone. CreateIcsFile stands apart
 * and only records the path the ICS writer returns.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TORTEZA.ICSWriter;
using TORTEZA.SysMessagingItems;

namespace TORTEZA.SysReader2Helper
{
    /// <summary>
    /// Calendar pieces of appointments and tasks: the recurrence read from the item's recurrence blob
    /// (RecurrenceState, the hex of the MAPI recurrence pattern), the time zones read from their
    /// definition blobs, and the item's ICS file.
    /// </summary>
    public partial class SysReader2CommanMethods
    {
        /// <summary>
        /// Frequency codes read at byte 4 of the pattern; each selects one switch branch and the
        /// recurrence type 1 to 4 that setRecuurence stores.
        /// </summary>
        private const ushort FREQ_DAILY = 0x200A;
        private const ushort FREQ_WEEKLY = 0x200B;
        private const ushort FREQ_MONTHLY = 0x200C;
        private const ushort FREQ_YEARLY = 0x200D;
        /// <summary>
        /// Pattern types read at byte 6. They decide how many 32-bit values follow the fixed
        /// header: none for PATTERN_DAY, a day mask for PATTERN_WEEK, a day mask plus a second
        /// value for the two nth-month types, and one value for any other type.
        /// </summary>
        private const ushort PATTERN_DAY = 0x0000;
        private const ushort PATTERN_WEEK = 0x0001;
        private const ushort PATTERN_MONTH_NTH = 0x0004;
        private const ushort PATTERN_HJ_MONTH_NTH = 0x000B;
        /// <summary>
        /// Only these two end types give a bounded recurrence; any other value counts as no end
        /// date, and only END_AFTER_COUNT passes its occurrence count on.
        /// </summary>
        private const uint END_AFTER_DATE = 0x2021;
        private const uint END_AFTER_COUNT = 0x2022;

        /// <summary>
        /// Reads the recurrence pattern of an appointment or task from its RecurrenceState and sets
        /// its recurrence object, recurrence type and IsRecurring. Items without a readable pattern
        /// are left as they are.
        /// </summary>
        public void setRecuurence(GenericMessageItem p_objItem)
        {
            AppointmentItem objAppointment = p_objItem as AppointmentItem;
            TaskItem objTask = p_objItem as TaskItem;
            // Only appointments and tasks carry RecurrenceState; any other item yields null,
            // FromHex returns null, and the method returns without touching the item.
            string strState = objAppointment != null ? objAppointment.RecurrenceState : (objTask != null ? objTask.RecurrenceState : null);
            byte[] bytPattern = FromHex(strState);
            if (bytPattern == null)
            {
                return;
            }
            int iRecurrenceType;
            Recurrence objRecurrence = ReadRecurrencePattern(bytPattern, out iRecurrenceType);
            if (objRecurrence == null)
            {
                return;
            }
            if (objAppointment != null)
            {
                // A non-positive appointment duration leaves the new Recurrence's Duration as it
                // was constructed.
                if (objAppointment.Duration > 0)
                {
                    objRecurrence.Duration = objAppointment.Duration;
                }
                // The object, type and IsRecurring are set only after a full parse, so an item is
                // either marked recurring completely or not changed at all.
                objAppointment.RecurrenceObject = objRecurrence;
                objAppointment.RecurrenceType = iRecurrenceType;
                objAppointment.IsRecurring = true;
            }
            else
            {
                // objTask is non-null here, because an item of neither kind already returned at
                // the null hex check.
                objTask.ObjectRecurrence = objRecurrence;
                objTask.RecurrenceType = iRecurrenceType;
                objTask.IsRecurring = true;
            }
        }

        /// <summary>
        /// Reads the start and end time-zone definitions of the appointment (StartTimeZone and
        /// EndTimeZone given as the hex of a time-zone definition): each becomes the zone's name and its
        /// offset from UTC ("+05:30"); TimeZone takes the start zone's name when it has none.
        /// </summary>
        public void setTimeZone(ref AppointmentItem p_objAppointment)
        {
            if (p_objAppointment == null)
            {
                return;
            }
            string strName;
            string strOffset;
            // Each zone is decoded on its own; if one blob fails to parse, its hex stays in place
            // while the other may still be replaced.
            if (ReadTimeZoneDefinition(FromHex(p_objAppointment.StartTimeZone), out strName, out strOffset))
            {
                p_objAppointment.StartTimeZone = strName;
                p_objAppointment.StartTimeZoneOffset = strOffset;
            }
            if (ReadTimeZoneDefinition(FromHex(p_objAppointment.EndTimeZone), out strName, out strOffset))
            {
                p_objAppointment.EndTimeZone = strName;
                p_objAppointment.EndTimeZoneOffset = strOffset;
            }
            // FromHex returning null means StartTimeZone now holds a readable name (decoded above
            // or never hex), so it may fill an empty TimeZone; a value that is still hex is not
            // copied.
            if (string.IsNullOrEmpty(p_objAppointment.TimeZone) && !string.IsNullOrEmpty(p_objAppointment.StartTimeZone) && FromHex(p_objAppointment.StartTimeZone) == null)
            {
                p_objAppointment.TimeZone = p_objAppointment.StartTimeZone;
            }
        }

        /// <summary>Writes the appointment as an ICS file in the folder and records its path in ICSPath.</summary>
        public void CreateIcsFile(ref AppointmentItem p_objAppointment, string p_strFolderPath)
        {
            if (p_objAppointment == null || string.IsNullOrEmpty(p_strFolderPath))
            {
                return;
            }
            // CreateICSText writes into the folder and returns the file's path; an empty result
            // leaves any earlier ICSPath unchanged.
            string strPath = new ConvertToICS(p_objAppointment).CreateICSText(p_strFolderPath);
            if (!string.IsNullOrEmpty(strPath))
            {
                p_objAppointment.ICSPath = strPath;
            }
        }

        /// <summary>
        /// The recurrence described by a MAPI recurrence pattern (frequency, pattern type and its
        /// days, period, end) and the item's recurrence type (1 daily, 2 weekly, 3 monthly, 4 yearly).
        /// </summary>
        internal static Recurrence ReadRecurrencePattern(byte[] p_bytPattern, out int p_iRecurrenceType)
        {
            p_iRecurrenceType = 0;
            // The 22-byte check only guards the first fields; reads further on can still run past
            // the end, and BitConverter then throws an ArgumentException, which is caught below.
            if (p_bytPattern == null || p_bytPattern.Length < 22)
            {
                return null;
            }
            try
            {
                // Bytes 0 to 3 are skipped; iPos advances past each field as it is read, so the
                // order of these reads follows the byte layout exactly.
                int iPos = 4;
                ushort usFrequency = BitConverter.ToUInt16(p_bytPattern, iPos); iPos += 2;
                ushort usPatternType = BitConverter.ToUInt16(p_bytPattern, iPos); iPos += 2;
                iPos += 2; // calendar type
                iPos += 4; // first date-time
                uint uiPeriod = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                iPos += 4; // sliding flag
                uint uiDayMask = 0;
                uint uiDayOrWeek = 0;
                if (usPatternType == PATTERN_WEEK)
                {
                    uiDayMask = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                }
                else if (usPatternType == PATTERN_MONTH_NTH || usPatternType == PATTERN_HJ_MONTH_NTH)
                {
                    uiDayMask = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                    uiDayOrWeek = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                }
                else if (usPatternType != PATTERN_DAY)
                {
                    uiDayOrWeek = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                }
                uint uiEndType = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                int iOccurrences = (int)BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4;
                iPos += 4; // first day of week
                // The deleted and modified lists are each a count followed by that many 4-byte
                // values, which are skipped unread; for example, uiDeleted = 2 moves iPos on by 4
                // + 8 = 12.
                uint uiDeleted = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4 + 4 * (int)uiDeleted;
                uint uiModified = BitConverter.ToUInt32(p_bytPattern, iPos); iPos += 4 + 4 * (int)uiModified;
                // Start and end are minute counts passed through FromMinutes.
                DateTime dtStart = FromMinutes(BitConverter.ToUInt32(p_bytPattern, iPos)); iPos += 4;
                DateTime dtEnd = FromMinutes(BitConverter.ToUInt32(p_bytPattern, iPos)); iPos += 4;

                // Example: END_AFTER_COUNT with 10 occurrences gives bNoEnd false, iOccurrence 10
                // and an end date of dtEnd; an unknown end type gives DateTime.MaxValue and
                // occurrence 0.
                bool bNoEnd = uiEndType != END_AFTER_DATE && uiEndType != END_AFTER_COUNT;
                int iOccurrence = uiEndType == END_AFTER_COUNT ? iOccurrences : 0;
                Recurrence objRecurrence = new Recurrence();
                objRecurrence.RecurrenceStartDate = dtStart;
                objRecurrence.RecurrenceEndDate = bNoEnd ? DateTime.MaxValue : dtEnd;
                objRecurrence.MoveRecurrence = MoveRecurrence.None;
                switch (usFrequency)
                {
                    case FREQ_DAILY:
                        p_iRecurrenceType = 1;
                        objRecurrence.RecurrencePattern = RecType.Daily;
                        Daily objDaily = new Daily();
                        // A daily frequency with the week pattern type means every weekday, so
                        // Interval is forced to 1; otherwise the period is divided by 1440, so
                        // 2880 gives an interval of 2.
                        objDaily.EveryWeekDay = usPatternType == PATTERN_WEEK;
                        objDaily.Interval = objDaily.EveryWeekDay ? 1 : (int)(uiPeriod / 1440);
                        objDaily.NoEndDate = bNoEnd;
                        objDaily.Occurrence = iOccurrence;
                        objRecurrence.DailyRecurrence = objDaily;
                        break;
                    case FREQ_WEEKLY:
                        p_iRecurrenceType = 2;
                        objRecurrence.RecurrencePattern = RecType.Weekly;
                        Weekly objWeekly = new Weekly();
                        // The weekly period is used as the interval as it is; DayList turns the
                        // mask into day indexes, so mask 0x0A (bits 1 and 3) gives "1;3".
                        objWeekly.Interval = (int)uiPeriod;
                        objWeekly.WeekDays = DayList(uiDayMask);
                        objWeekly.NoEndDate = bNoEnd;
                        objWeekly.Occurrence = iOccurrence;
                        objRecurrence.WeeklyRecurrence = objWeekly;
                        break;
                    case FREQ_MONTHLY:
                        p_iRecurrenceType = 3;
                        objRecurrence.RecurrencePattern = RecType.Monthly;
                        Monthly objMonthly = new Monthly();
                        objMonthly.Interval = (int)uiPeriod;
                        objMonthly.NoEndDate = bNoEnd;
                        objMonthly.Occurrence = iOccurrence;
                        // A non-zero day mask selects the relative form, with uiDayOrWeek cast to
                        // Weeks; a zero mask selects the absolute form, where uiDayOrWeek is
                        // stored as the day of the month in text.
                        if (uiDayMask != 0)
                        {
                            objMonthly.RecSubType = RecSubType.Relative;
                            objMonthly.Week_Day = DayList(uiDayMask);
                            objMonthly.RepeatforUnit = ((Weeks)uiDayOrWeek).ToString();
                        }
                        else
                        {
                            objMonthly.RecSubType = RecSubType.Absolute;
                            objMonthly.DayOfMonth = uiDayOrWeek.ToString();
                        }
                        objRecurrence.MonthlyRecurrence = objMonthly;
                        break;
                    case FREQ_YEARLY:
                        p_iRecurrenceType = 4;
                        objRecurrence.RecurrencePattern = RecType.Yearly;
                        Yearly objYearly = new Yearly();
                        // The yearly period is divided by 12 with a floor of 1: 24 gives 2, and 12
                        // or anything smaller gives 1. The month comes from the start date, not
                        // from the pattern.
                        objYearly.Interval = Math.Max(1, (int)uiPeriod / 12);
                        objYearly.NoEndDate = bNoEnd;
                        objYearly.Occurrence = iOccurrence;
                        objYearly.MonthOfYearEnum = (Months)dtStart.Month;
                        if (uiDayMask != 0)
                        {
                            objYearly.RecSubType = RecSubType.Relative;
                            objYearly.WeekEnum = (Weeks)uiDayOrWeek;
                            // FirstDay reduces the mask to a single WeekDays value, so a multi-day
                            // mask keeps only a combined or lowest day.
                            objYearly.WeekDaysEnum = FirstDay(uiDayMask);
                            objYearly.RepeatforUnit = ((Weeks)uiDayOrWeek).ToString();
                        }
                        else
                        {
                            objYearly.RecSubType = RecSubType.Absolute;
                            objYearly.DayOfMonth = uiDayOrWeek.ToString();
                        }
                        objRecurrence.YearlyRecurrence = objYearly;
                        break;
                    // An unknown frequency yields null, which setRecuurence treats as no
                    // recurrence; p_iRecurrenceType stays 0.
                    default:
                        return null;
                }
                objRecurrence.RecurreneType = p_iRecurrenceType.ToString();
                return objRecurrence;
            }
            catch (ArgumentException)
            {
                // Every byte read happens before the switch, so a truncated pattern lands here
                // with p_iRecurrenceType still 0.
                return null;
            }
        }

        /// <summary>The zone name and UTC offset ("+hh:mm") of a time-zone definition (its effective rule).</summary>
        internal static bool ReadTimeZoneDefinition(byte[] p_bytDefinition, out string p_strName, out string p_strOffset)
        {
            p_strName = null;
            p_strOffset = null;
            // The 8-byte check covers only the first header fields; the name and rule reads beyond
            // it rely on the catch below.
            if (p_bytDefinition == null || p_bytDefinition.Length < 8)
            {
                return false;
            }
            try
            {
                int iPos = 2;
                // iHeaderEnd counts from byte 4, so a header size of 30 puts the first rule at
                // byte 34, however much of the header the name took.
                int iHeaderSize = BitConverter.ToUInt16(p_bytDefinition, iPos); iPos += 2;
                int iHeaderEnd = iPos + iHeaderSize;
                iPos += 2; // reserved
                int iNameLength = BitConverter.ToUInt16(p_bytDefinition, iPos); iPos += 2;
                // The name length counts UTF-16 characters, hence the doubled byte count; the rule
                // count follows directly after the name.
                p_strName = Encoding.Unicode.GetString(p_bytDefinition, iPos, iNameLength * 2); iPos += iNameLength * 2;
                int iRules = BitConverter.ToUInt16(p_bytDefinition, iPos);
                iPos = iHeaderEnd;
                int iBias = 0;
                // Each rule is 66 bytes; the loop stops before reading a rule that would run past
                // the end. The bias is the signed 32-bit value at byte 22 of a rule, and the flags
                // are the 16-bit value at byte 4.
                for (int iRule = 0; iRule < iRules && iPos + 66 <= p_bytDefinition.Length; iRule++, iPos += 66)
                {
                    int iRuleBias = BitConverter.ToInt32(p_bytDefinition, iPos + 22);
                    ushort usFlags = BitConverter.ToUInt16(p_bytDefinition, iPos + 4);
                    // The first rule's bias is the default; any later rule with flag bit 0x0002
                    // set overrides it, and the last such rule wins.
                    if (iRule == 0 || (usFlags & 0x0002) != 0)
                    {
                        iBias = iRuleBias;
                    }
                }
                // The bias is negated to get the offset: a bias of -330 gives "+05:30", 300 gives
                // "-05:00", and 0 gives "+00:00".
                TimeSpan tsOffset = TimeSpan.FromMinutes(-iBias);
                p_strOffset = (tsOffset < TimeSpan.Zero ? "-" : "+") + tsOffset.Duration().ToString(@"hh\:mm");
                return true;
            }
            catch (ArgumentException)
            {
                // The name is cleared so that a failed parse returns no partial name; p_strOffset
                // is still null because it is only set after the loop.
                p_strName = null;
                return false;
            }
        }

        private static DateTime FromMinutes(uint p_uiMinutes)
        {
            // The base is midnight on 1 January 1601 with DateTimeKind.Unspecified; 1440 minutes
            // is one day after it.
            return new DateTime(1601, 1, 1).AddMinutes(p_uiMinutes);
        }

        /// <summary>The days of a day mask (bit 0 Sunday … bit 6 Saturday) as "1;3".</summary>
        private static string DayList(uint p_uiMask)
        {
            // Day indexes come out in ascending order as numbers; an empty mask gives an empty
            // string.
            List<string> objDays = new List<string>();
            for (int iDay = 0; iDay < 7; iDay++)
            {
                if ((p_uiMask & (1u << iDay)) != 0)
                {
                    objDays.Add(iDay.ToString());
                }
            }
            return string.Join(";", objDays.ToArray());
        }

        private static WeekDays FirstDay(uint p_uiMask)
        {
            // The whole-mask checks look only at the low seven bits: 0x3E is bits 1 to 5, and 0x41
            // is bits 0 and 6. Otherwise the lowest set bit's index is cast to WeekDays, and a
            // mask with none set gives Sunday.
            if ((p_uiMask & 0x7F) == 0x7F) return WeekDays.Dayall;
            if ((p_uiMask & 0x7F) == 0x3E) return WeekDays.Dayweek;
            if ((p_uiMask & 0x7F) == 0x41) return WeekDays.Dayend;
            for (int iDay = 0; iDay < 7; iDay++)
            {
                if ((p_uiMask & (1u << iDay)) != 0)
                {
                    return (WeekDays)iDay;
                }
            }
            return WeekDays.Sunday;
        }

        /// <summary>The bytes of a hex string, or null when it is empty or not hex.</summary>
        private static byte[] FromHex(string p_strHex)
        {
            // An odd length cannot make whole bytes, so it is rejected before any work; callers
            // treat null as "not hex".
            if (string.IsNullOrEmpty(p_strHex) || p_strHex.Length % 2 != 0)
            {
                return null;
            }
            byte[] bytData = new byte[p_strHex.Length / 2];
            for (int iIndex = 0; iIndex < bytData.Length; iIndex++)
            {
                // The first character of each pair is the high nibble, so "1F" gives 1 * 16 + 15 =
                // 31.
                int iHigh = HexValue(p_strHex[2 * iIndex]);
                int iLow = HexValue(p_strHex[2 * iIndex + 1]);
                if (iHigh < 0 || iLow < 0)
                {
                    return null;
                }
                bytData[iIndex] = (byte)(iHigh * 16 + iLow);
            }
            return bytData;
        }

        private static int HexValue(char p_chDigit)
        {
            // Upper- and lower-case digits are both accepted; any other character returns -1,
            // which makes FromHex reject the whole string.
            if (p_chDigit >= '0' && p_chDigit <= '9') return p_chDigit - '0';
            if (p_chDigit >= 'A' && p_chDigit <= 'F') return p_chDigit - 'A' + 10;
            if (p_chDigit >= 'a' && p_chDigit <= 'f') return p_chDigit - 'a' + 10;
            return -1;
        }
    }
}

/*
 * Turns one appointment record from the XML data of a mail archive's zip entry into an
 * AppointmentItem, and can then write that item to an ICS file. ReadCalendarPropertiesOnDemand
 * finds the record's node by its unique ID and hands it to addCalendartoPSTExec. That method fills
 * the time zone, times, text fields, reminder, attendees, busy status, categories and, for
 * recurring entries, a Recurrence object. For the recurrence, getRecurrence fills a RecProperties,
 * and one of the set*Recurrence methods copies it into a Daily, Weekly, Monthly or Yearly pattern,
 * using setMonthValue, setWeekValue and setDayValue to turn strings into enum values. The
 * time-zone fields m_strZone and m_strTimeToReturn are shared instance state, and m_bStopProcess
 * is checked before each record and before the ICS file is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Logger;
using TORTEZA.ICSWriter;
using TORTEZA.MailExaminerCommon;
using TORTEZA.FileSystemItems;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader;
using TORTEZA.MessagingHelper;
using System.Data.OleDb;
using System.Globalization;
using System.Xml;
using log4net;
using log4net.Appender;
using log4net.Config;

namespace TORTEZA.OLMReader
{
    public partial class ZipFile
    {
        #region Private Functions

        #region Calendar Properties

        #region MAPO. Folder Handle

        /// <summary>
        /// This Function covert literal number of WeekDays to WeekDay names 
        /// </summary>
        /// <param name="p_weekDays">List of WeekDays in Strings, replaced by the mapped WeekDay names</param>
        private void MapWeekDays(ref string p_weekDays)
        {
            // Rebuilds p_weekDays in place, turning a ';' list of day numbers into a ',' list of
            // day names; on success the caller's string is replaced.
            string CLASS_METHOD = "MapWeekDays";
            string[] sSplitArr = null;
            string mapedWeekDays = string.Empty;

            try
            {
                //Remove Extra Spaces
                p_weekDays = p_weekDays.Trim();

                // Each token is matched exactly, so " 1" (a space before the digit) or "01"
                // matches no day; only the ends of the whole string were trimmed.
                sSplitArr = p_weekDays.Split(';');//Take out raw string

                foreach (string item in sSplitArr)
                {
                    //Mapping to Day Names
                    //0=Sunday, 1=Monday, 2=Tuesday, 3=Wednesday, 4=Thursday, 5=Friday, 6=Saturday.
                    if (item.Equals("0"))
                    {
                        mapedWeekDays += "Sunday"; 
                    }
                    else if (item.Equals("1"))
                    { mapedWeekDays += "Monday"; }
                    else if (item.Equals("2"))
                    { mapedWeekDays += "Tuesday"; }
                    else if (item.Equals("3"))
                    { mapedWeekDays += "Wednesday"; }
                    else if (item.Equals("4"))
                    { mapedWeekDays += "Thursday"; }
                    else if (item.Equals("5"))
                    { mapedWeekDays += "Friday"; }
                    else if (item.Equals("6"))
                    { mapedWeekDays += "Saturday"; }

                    //catting divider
                    mapedWeekDays += ",";
                }

                // Every token adds a comma, even one that matched no day, and Trim(',') strips
                // commas only at the ends. For example, "2;4;" gives "Tuesday,Thursday,," and then
                // "Tuesday,Thursday", while "1;x;3" gives "Monday,,Wednesday".
                p_weekDays = mapedWeekDays.Trim(',');
                return;
            }
            catch (Exception exc)
            {
                // A null input fails at Trim, before any assignment, so the caller's variable
                // keeps its null value and the error is only logged.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
                return;
            }
        }
        #endregion

        /// <summary>
        /// This function fills the info sections of the Calendar Entry, the other way of creating Add-on.
        /// The one explained is the XML Append process that can Create Full offline ICS file from the
        /// Basic Info in XML, Attendees, Recipeints, and all other details can be added
        /// </summary>
        /// <param name="xmlData">The properties read from the OPF File</param>
        /// <param name="p_objID">Appointment ID specific to the Calendar Entry</param>
        /// <param name="p_objAppointment">To Fill data in the Appointment Item Object</param>
        /// <param name="p_objMode">Processing mode</param>
        /// <param name="p_strFolderPath">Folder path of the entry</param>
        /// <param name="p_oZipEntry">Zip entry holding the position of the entry</param>
        private void ReadCalendarPropertiesOnDemand(string xmlData, AppointmentID p_objID, ref AppointmentItem p_objAppointment, Mode p_objMode, string p_strFolderPath, ZipFileObjectEntry p_oZipEntry)
        {
            // Fills p_objAppointment from the appointment at this entry's position and sets its
            // mailbox-relative FolderPath. Every failure is logged and never reaches the caller.
            string CLASS_METHOD = "ReadCalendarPropertiesOnDemand";
            XmlDocument doc = null;
            XmlNodeList calendarNodes = null;

            try
            {

                #region Monitor if stop request has been made, if so the abort operation and exit function
                // A pending stop request skips this record, leaving the appointment untouched.
                if (m_bStopProcess)
                {
                    return;
                }
                #endregion
                doc = new XmlDocument();
                try
                {
                    // A parse failure is only logged. The empty document then yields no
                    // appointment nodes, so the lookup below finds no element.
                    doc.LoadXml(xmlData);
                }
                catch (Exception exc)
                {
                    m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Read Xml]", exc);
                }
                calendarNodes = doc.SelectNodes("appointments/appointment");

                string sPath = p_strFolderPath;
                if (sPath.Contains("/"))
                {
                    sPath = sPath.Replace("/", @"\");
                }
                // Builds the display path from the mailbox name and the entry folder. For example,
                // folder "Calendar/Work" becomes MAILBOX_PATH_SEP + mailbox name +
                // "\Calendar\Work\".
                sPath = MAILBOX_PATH_SEP + m_objMailbox.m_strMailboxName + "\\" + sPath + "\\";

                #region try
                try
                {
                    string separatorCalendar = string.Empty;
                    int xmlNodePosition;

                    separatorCalendar = p_objID.GetUniqueID();
                    // The ID list maps each appointment's unique ID to its 1-based position among
                    // the appointments/appointment nodes, hence the -1 on the next line.
                    xmlNodePosition = (Int32)p_oZipEntry.m_objIdList[separatorCalendar];
                    separatorCalendar = null;
                    XmlNode calendarItem = calendarNodes[xmlNodePosition - 1];
                    XmlElement calendarElement = (XmlElement)calendarItem;
                    p_objAppointment.m_objIPMClassType = IPMClassType.EnumCalendarItem;
                    // This call must come first, because it sets IsRecurring and RecurrenceObject,
                    // which the recurrence-string step below reads.
                    addCalendartoPSTExec(calendarElement, ref p_objAppointment, p_objMode, p_strFolderPath);

                    // The recurrence string is built only for entries that addCalendartoPSTExec
                    // marked as recurring.
                    if (p_objAppointment.IsRecurring)
                        SetRecurrenceString(ref p_objAppointment);

                    // FolderPath is set only after every earlier step succeeded; any exception
                    // above leaves it unset.
                    p_objAppointment.FolderPath = sPath;
                    sPath = null;
                }
                catch (Exception exc)
                {
                    m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
                }
                #endregion

            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Error outside for loop ::]", exc);
            }
            finally
            {
                doc = null;
                calendarNodes = null;
            }
        }

        /// <summary>
        /// Copies the fields of one appointment element into the item. Errors while reading fields
        /// are logged, and then the ICS step still runs on whatever was filled. Because m_strZone
        /// and m_strTimeToReturn are fields, calls for different items must not overlap.
        /// </summary>
        private void addCalendartoPSTExec(System.Xml.XmlElement oCalendarElement, ref AppointmentItem p_objAppointmentItem, Mode p_objMode, string p_strFolderPath)
        {
            if (m_bStopProcess)
            {
                return;
            }

            string CLASS_METHOD = "addCalendartoPSTExec";
            // start holds this placeholder, so the checks below always read the start time from
            // the element.
            string start = DateTime.MinValue.ToString();
            string tt = null;
            try
            {
                try
                {
                    // m_strZone and m_strTimeToReturn are instance fields, not locals, so the
                    // offset is set to the UTC value first; a failure while parsing this entry's
                    // zone then leaves that offset for the start and end times read below.
                    m_strTimeToReturn = "+00.00";
                    m_strZone = RetrieveProperties("OPFCalendarEventCopyTimeZone", oCalendarElement);
                    try
                    {
                        // The zone label is taken as the text after the first ')'. For example,
                        // "(UTC+05:30) Chennai" gives " Chennai", with its leading space. Without
                        // both brackets the label stays null.
                        int startIndex = -1;
                        int endIndex = -1;
                        startIndex = m_strZone.IndexOf("(");
                        endIndex = m_strZone.IndexOf(")");
                        if (startIndex != -1 && endIndex != -1)
                            tt = m_strZone.Substring(endIndex + 1);
                    }
                    catch(Exception ex) {
                        m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[While getting TimeZone string]", ex);
                     }

                    p_objAppointmentItem.TimeZone = tt;
                    p_objAppointmentItem.EndTimeZone = tt;
                    p_objAppointmentItem.StartTimeZone = tt;
                    if (m_strZone.Contains("(UTC)"))
                    {
                        m_strTimeToReturn = "+00:00";
                    }
                    else
                    {
                        // Takes six characters starting at index 4, the sign and the hh:mm offset.
                        // "(UTC+05:30) Chennai" gives "+05:30". A string shorter than ten
                        // characters throws here, and the offset stays "+00.00".
                        m_strTimeToReturn = m_strZone.Substring(4, 6);
                    }

                    // The dotted form "+05.30" is passed to readHeaderDateValues for the start and
                    // end times, and the undotted "+0530" is stored as the item's offset. For
                    // "(UTC)" these are "+00.00" and "+0000".
                    m_strTimeToReturn = m_strTimeToReturn.Replace(':', '.');
                    string time = m_strTimeToReturn.Replace(".", "");
                    p_objAppointmentItem.StartTimeZoneOffset = time;
                    p_objAppointmentItem.EndTimeZoneOffset = time;
                }
                catch (Exception exc)
                {
                    m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "addCalendartoPSTExec(TimeZoneString) ::" + m_strZone , exc);
                }

                if (start != null)
                {
                    if (start == DateTime.MinValue.ToString())
                    {
                        start = readHeaderDateValues("OPFCalendarEventCopyStartTime", oCalendarElement, m_strTimeToReturn);
                    }
                }

                // Convert.ToDateTime turns a null string into DateTime.MinValue and parses other
                // text with the current culture; text it cannot parse throws into the outer
                // handler.
                p_objAppointmentItem.Start = Convert.ToDateTime(start);
                p_objAppointmentItem.End = Convert.ToDateTime(readHeaderDateValues("OPFCalendarEventCopyEndTime", oCalendarElement, m_strTimeToReturn));
                p_objAppointmentItem.Subject = RetrieveProperties("OPFCalendarEventCopySummary", oCalendarElement);
                p_objAppointmentItem.Body = RetrieveProperties("OPFCalendarEventCopyDescriptionPlain", oCalendarElement);
                p_objAppointmentItem.Location = RetrieveProperties("OPFCalendarEventCopyLocation", oCalendarElement);
                p_objAppointmentItem.Categories = RetrieveProperties("OPFCalendarEventCopyCategoryList", oCalendarElement);
                p_objAppointmentItem.AppoinmentType = AppoinmentType.Appointment;
                // Convert.ToInt32 gives 0 for a null string. Non-numeric text throws, skipping all
                // fields below but not the ICS step.
                p_objAppointmentItem.Sensitivity = Convert.ToInt32(RetrieveProperties("OPFCalendarEventGetIsPrivate", oCalendarElement));

                //Reminder
               string hasReminder = RetrieveProperties("OPFCalendarEventGetHasReminder", oCalendarElement);
               // Only "1" and "0" change ReminderSet; any other value leaves it as it was.
               if (hasReminder == "1")
               {
                   hasReminder = null;
                   p_objAppointmentItem.ReminderSet = true;
                   string remainder = RetrieveProperties("OPFCalendarEventCopyReminderDelta", oCalendarElement);
                   if (remainder != null && remainder != "")
                   {
                       // The delta is divided by DEQUEUE_PERCENT before Math.Abs, so a negative
                       // delta still gives a positive ReminderMinutesBeforeStart.
                       p_objAppointmentItem.ReminderMinutesBeforeStart = Math.Abs(Convert.ToInt32(remainder) / DEQUEUE_PERCENT);
                       remainder = null;
                   }
               }
               else if (hasReminder == "0")
               {
                   hasReminder = null;
                   p_objAppointmentItem.ReminderSet = false;
               }

               string alldayevent = RetrieveProperties("OPFCalendarEventGetIsAllDayEvent", oCalendarElement);
               // An all-day flag of "1" also changes the type to Event. This must run after the
               // line above that sets Appointment, which it overrides.
               if (alldayevent == "0")
               {
                   alldayevent = null;
                   p_objAppointmentItem.AllDayEvent = false;
               }
               else if (alldayevent == "1")
               {
                   alldayevent = null;
                   p_objAppointmentItem.AllDayEvent = true;
                   p_objAppointmentItem.AppoinmentType = TORTEZA.SysMessagingItems.AppoinmentType.Event;
               }

                //Recipients (To,CC,BC)
                //Take all the email Addresses from the Mailing List                                                            
                //Below code is Searching for Nodes
             XmlNodeList nodeList = oCalendarElement.Clone().SelectNodes("//OPFCalendarEventCopyAttendeeList//appointmentAttendee");
             // The search runs on a parentless clone of the element, so the // path stays within
             // this appointment's own attendee list.
             string to = "";
             string names = "";
             string types = "";
             // Each attendee adds its address only if it has the address attribute. Two attendees
             // give "A;B" once the last ';' is trimmed.
             foreach (XmlNode node in nodeList)
             {
                 if (node.Attributes["OPFCalendarAttendeeAddress"] != null)
                     to += RetrieveAttendee("OPFCalendarAttendeeAddress", node) + ";";
                 if (node.Attributes["OPFCalendarAttendeeName"] != null)
                     names += RetrieveAttendee("OPFCalendarAttendeeName", node) + ",";
                 if (node.Attributes["OPFCalendarAttendeeType"] != null)
                     types += RetrieveAttendee("OPFCalendarAttendeeType", node) + ",";
             }

             nodeList = null;
             // Only the joined addresses are stored on the item, as its To list.
             to = to.TrimEnd(';');
             names = names.TrimEnd(',');
             types = types.TrimEnd(',');
             p_objAppointmentItem.To = to;
             to = null;
             names = null;
             types = null;

             #region BusyStatus
             // Busy status is converted the same way as sensitivity: null gives 0, and non-numeric
             // text throws into the outer handler.
             p_objAppointmentItem.BusyStatus = Convert.ToInt32(RetrieveProperties("OPFCalendarEventCopyFreeBusyStatus", oCalendarElement));
             #endregion
             //Here is everything related to Recurrence...
             #region Recurrence
             string recurrence = string.Empty;

             // The flag is read only when the element exists, so an entry without it keeps the
             // empty string and is treated as not recurring.
             if (oCalendarElement.GetElementsByTagName("OPFCalendarEventIsRecurring")[0] != null)
             {
                 recurrence = RetrieveProperties("OPFCalendarEventIsRecurring", oCalendarElement);
             }

             if (recurrence == "1")
             {
                 recurrence = null;
                 Recurrence objRecurrence = new Recurrence();
                 p_objAppointmentItem.IsRecurring = true;
                 RecProperties recProp = new RecProperties();

                 string re_type = RetrieveProperties("OPFRecurrencePatternType", oCalendarElement);
                 objRecurrence.MoveRecurrence = MoveRecurrence.None;

                 // Each known pattern type fills recProp through getRecurrence and copies it into
                 // a pattern object of the matching kind. An unknown or empty type sets no
                 // pattern, but the dates below are still read from recProp.
                 if (!string.IsNullOrEmpty(re_type))
                 {
                     switch (re_type)
                     {
                         case "OPFRecurrencePatternAbsoluteYearly":
                             objRecurrence.RecurrencePattern = RecType.Yearly;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.AbsoluteYearly);
                             TORTEZA.SysMessagingItems.Yearly objAbsoluteYearly = new TORTEZA.SysMessagingItems.Yearly();
                             setAbsoluteYearlyRecurrence(recProp, ref objAbsoluteYearly);
                             objRecurrence.YearlyRecurrence = objAbsoluteYearly;
                             objAbsoluteYearly = null;
                             break;
                         case "OPFRecurrencePatternRelativeYearly":
                             objRecurrence.RecurrencePattern = RecType.Yearly;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.RelativeYearly);
                             TORTEZA.SysMessagingItems.Yearly objRelativeYearly = new TORTEZA.SysMessagingItems.Yearly();
                             setRelativeYearlyRecurrence(recProp, ref objRelativeYearly);
                             objRecurrence.YearlyRecurrence = objRelativeYearly;
                             objRelativeYearly = null;
                             break;
                         case "OPFRecurrencePatternDaily":
                             objRecurrence.RecurrencePattern = RecType.Daily;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.Daily);
                             TORTEZA.SysMessagingItems.Daily objDaily = new TORTEZA.SysMessagingItems.Daily();
                             setDailyRecurrence(recProp, ref objDaily);
                             objRecurrence.DailyRecurrence = objDaily;
                             objDaily = null;
                             break;
                         case "OPFRecurrencePatternAbsoluteMonthly":
                             objRecurrence.RecurrencePattern = RecType.Monthly;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.AbsoluteMonthly);
                             TORTEZA.SysMessagingItems.Monthly objAbsoluteMonthly = new TORTEZA.SysMessagingItems.Monthly();
                             setAbsoluteMonthlyRecurrence(recProp, ref objAbsoluteMonthly);
                             objRecurrence.MonthlyRecurrence = objAbsoluteMonthly;
                             objAbsoluteMonthly = null;
                             break;
                         case "OPFRecurrencePatternRelativeMonthly":
                             objRecurrence.RecurrencePattern = RecType.Monthly;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.RelativeMonthly);
                             TORTEZA.SysMessagingItems.Monthly objRelativeMonthly = new TORTEZA.SysMessagingItems.Monthly();
                             setRelativeMonthlyRecurrence(recProp, ref objRelativeMonthly);
                             objRecurrence.MonthlyRecurrence = objRelativeMonthly;
                             objRelativeMonthly = null;
                             break;

                         case "OPFRecurrencePatternWeekly":
                             objRecurrence.RecurrencePattern = RecType.Weekly;
                             getRecurrence(oCalendarElement, ref recProp, RecPattern.Weekly);
                             TORTEZA.SysMessagingItems.Weekly weeklyRecurrence = new TORTEZA.SysMessagingItems.Weekly();
                             setWeeklyRecurrence(recProp, ref weeklyRecurrence);
                             objRecurrence.WeeklyRecurrence = weeklyRecurrence;
                             weeklyRecurrence = null;
                             break;
                     }
                 }

                 re_type = null;

                 // DateTime.Parse uses the current culture, so the start date text must be in a
                 // form that culture accepts.
                 objRecurrence.RecurrenceStartDate = DateTime.Parse(recProp.StrStartDate);

                 // An end date is set only when neither the flag nor the "No End Date" text marks
                 // the series as open-ended.
                 if (!recProp.BNoEndDate && !recProp.StrEndDate.Equals("No End Date"))
                 {
                     objRecurrence.RecurrenceEndDate = DateTime.Parse(recProp.StrEndDate);
                 }

                 // The finished Recurrence is attached to the item only after the start date, end
                 // date and duration are set.
                 objRecurrence.Duration = recProp.IntDuration;
                 p_objAppointmentItem.RecurrenceObject = objRecurrence;
                 objRecurrence = null;
             }
             #endregion
             recurrence = null;

             //Categories
             string categories = "";

             // The category list was first read as a single property above. This child-node list
             // replaces it only when at least one child has a name attribute.
             XmlNode categoryNode = oCalendarElement.Clone().SelectSingleNode("//OPFCalendarEventCopyCategoryList");

             if(categoryNode != null){
                 // Iterating an XmlNode visits its child nodes. Two children named "Red" and
                 // "Blue" give "Red,Blue".
                 foreach (XmlNode node in categoryNode)
                 {
                     if (node.Attributes["OPFCategoryCopyName"] != null)
                         categories += node.Attributes["OPFCategoryCopyName"].Value + ",";
                 }
             }

             if (!string.IsNullOrEmpty(categories))
             {
                 p_objAppointmentItem.Categories = categories.TrimEnd(',');
                 categories = null;
             }
            }
            catch (Exception exc)
            {
                // This handler does not return, so the ICS step below still runs with a partly
                // filled item.
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, "addCalendartoPSTExec -> Error at iterating calendars::" + exc.Message + exc.StackTrace);
            }        

            #region Create ICS File
            {
                try
                {
                    #region Monitor if stop request has been made, if so the abort operation and exit function
                    // A stop request made while the fields were read skips writing the ICS file.
                    if (m_bStopProcess)
                    {
                        return;
                    }
                    #endregion

                    string icsPath = null;
                    // The file is written only in PST mode; in other modes ICSPath stays unset.
                    if (Mode.PST.Equals(p_objMode))
                    {
                        if (p_strFolderPath.Contains("/"))
                        {
                            p_strFolderPath = p_strFolderPath.Replace("/", @"\");
                        }
                        // The save location is always m_sPathToSave, replacing the entry's folder
                        // path, and it is created first if it does not exist yet.
                        p_strFolderPath = m_sPathToSave;
                        if (!Directory.Exists(p_strFolderPath))
                        {
                            Directory.CreateDirectory(p_strFolderPath);
                        }

                        // The converter writes the item's ICS text under that folder and returns
                        // the file path, which is kept on the item.
                        ConvertToICS icrs = new ConvertToICS(p_objAppointmentItem);
                        icsPath = icrs.CreateICSText(p_strFolderPath);
                        icrs = null;

                        p_objAppointmentItem.ICSPath = icsPath;
                    }
                }
                catch (Exception exc)
                {
                    m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Generate ICS File]" , exc);
                }
            }
            #endregion
        }

    #region Reccurrence
    /// <summary>
    /// Copies the weekly settings from RecProperties into the Weekly pattern. The occurrence count
    /// has its own try so that a bad count keeps the interval, end flag and days.
    /// </summary>
    private void setWeeklyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Weekly p_objWeekly)
    {
        string CLASS_METHOD = "setWeeklyRecurrence";

        try
        {
            //Interval
            p_objWeekly.Interval = p_objRecProp.IntInterval;

            //NoEndDate
            p_objWeekly.NoEndDate = p_objRecProp.BNoEndDate;

            //Weekdays
            //Removing last ';'
            if (!string.IsNullOrEmpty(p_objRecProp.strWeekDaysNum))
            {
                // Drops the last ';', so "1;3;5;" becomes "1;3;5". With no ';' present, Remove is
                // given -1 and throws, and the outer handler logs it, leaving WeekDays and
                // Occurrence unset.
                int ccc = p_objRecProp.strWeekDaysNum.LastIndexOf(";");
                p_objRecProp.strWeekDaysNum = p_objRecProp.strWeekDaysNum.Remove(ccc, 1);
                p_objWeekly.WeekDays = p_objRecProp.strWeekDaysNum;
            }

            //Occurrence
            try
            {
                // An empty or null count leaves Occurrence unset; text that is not an integer is
                // logged here.
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objWeekly.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Set Occurrence]", exc);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }

    /// <summary>
    /// Copies the interval, the end flag and, when present, the occurrence count into the Daily
    /// pattern; a bad count is logged and the other values stay.
    /// </summary>
    private void setDailyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Daily p_objDaily)
    {
        string CLASS_METHOD = "setDailyRecurrence";

        try
        {
            p_objDaily.Interval = p_objRecProp.IntInterval;
            p_objDaily.NoEndDate = p_objRecProp.BNoEndDate;

            try
            {
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objDaily.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }
    
    /// <summary>
    /// Fills a Monthly pattern of the relative kind, where the day is given by week and weekday
    /// instead of a date.
    /// </summary>
    private void setRelativeMonthlyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Monthly p_objMonthly)
    {
        string CLASS_METHOD = "setRelativeMonthlyRecurrence";

        try
        {
            p_objMonthly.RecSubType = RecSubType.Relative;
            p_objMonthly.Interval = p_objRecProp.IntInterval;
            p_objMonthly.NoEndDate = p_objRecProp.BNoEndDate;

            if (!string.IsNullOrEmpty(p_objRecProp.strWeek_day))
            {
                // Drops the last ';' of the week/day string, in the same way as the weekly day
                // list; a string without ';' throws into the outer handler.
                int ccc = p_objRecProp.strWeek_day.LastIndexOf(";");
                p_objRecProp.strWeek_day = p_objRecProp.strWeek_day.Remove(ccc, 1); 
                p_objMonthly.Week_Day = p_objRecProp.strWeek_day;
            }

            try
            {
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objMonthly.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }

    /// <summary>
    /// Fills a Monthly pattern of the absolute kind. The day of the month is copied as text,
    /// unparsed.
    /// </summary>
    private void setAbsoluteMonthlyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Monthly p_objMonthly)
    {
        string CLASS_METHOD = "setAbsoluteMonthlyRecurrence";

        try
        {
            p_objMonthly.RecSubType = RecSubType.Absolute;
            p_objMonthly.DayOfMonth = p_objRecProp.StrDayOfMonth;
            p_objMonthly.Interval = p_objRecProp.IntInterval;
            p_objMonthly.NoEndDate = p_objRecProp.BNoEndDate;

            try
            {
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objMonthly.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[While parsing Occurrence]", exc);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Main Method]", exc);
        }
    }

    /// <summary>
    /// Fills a Yearly pattern of the relative kind from three strings mapped to enums: month, week
    /// of the month and weekday.
    /// </summary>
    private void setRelativeYearlyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Yearly p_objYearly)
    {
        string CLASS_METHOD = "setRelativeYearlyRecurrence";

        try
        {
            // The enum locals start at their zero value, and the mappers overwrite them only on a
            // match, so an unmatched string leaves that zero value on the pattern.
            TORTEZA.SysMessagingItems.Months month = new Months();
            TORTEZA.SysMessagingItems.Weeks week = new Weeks();
            TORTEZA.SysMessagingItems.WeekDays weekDay = new WeekDays();

            p_objYearly.RecSubType = RecSubType.Relative;

            setMonthValue(p_objRecProp.StrMonth, ref month);
            p_objYearly.MonthOfYearEnum = month;

            setWeekValue(p_objRecProp.StrWeek, ref week);
            p_objYearly.WeekEnum = week;

            setDayValue(p_objRecProp.StrWeekDays, ref weekDay);
            p_objYearly.WeekDaysEnum = weekDay;

            p_objYearly.Interval = p_objRecProp.IntInterval;
            p_objYearly.NoEndDate = p_objRecProp.BNoEndDate;

            try
            {
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objYearly.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[While parsing Occurrence]", exc);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[Main Method]", exc);
        }
    }

    /// <summary>
    /// Fills a Yearly pattern of the absolute kind: mapped month, day of the month as text,
    /// interval, end flag and optional occurrence count. Errors are logged by message text only.
    /// </summary>
    private void setAbsoluteYearlyRecurrence(RecProperties p_objRecProp, ref TORTEZA.SysMessagingItems.Yearly p_objYearly)
    {
        string CLASS_METHOD = "setAbsoluteYearlyRecurrence";

        try
        {
            p_objYearly.RecSubType = RecSubType.Absolute;

            TORTEZA.SysMessagingItems.Months month = new Months();
            setMonthValue(p_objRecProp.StrMonth, ref month);
            p_objYearly.MonthOfYearEnum = month;

            p_objYearly.DayOfMonth = p_objRecProp.StrDayOfMonth;
            p_objYearly.Interval = p_objRecProp.IntInterval;
            p_objYearly.NoEndDate = p_objRecProp.BNoEndDate;

            try
            {
                if (!string.IsNullOrEmpty(p_objRecProp.StrOccurrences))
                {
                    p_objYearly.Occurrence = int.Parse(p_objRecProp.StrOccurrences);
                }
            }
            catch (Exception exc)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "[While parsing Occurrence]", exc.Message);
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD + "Main Method", exc.Message);
        }
    }

    /// <summary>
    /// Sets p_objWeekDay from a day name, ignoring case. It also accepts the group names "allday",
    /// "weekdays" and "weekenddays".
    /// </summary>
    private void setDayValue(string p_strDay, ref TORTEZA.SysMessagingItems.WeekDays p_objWeekDay)
    {
        string CLASS_METHOD = "setDayValue";

        try
        {
            // A null name throws at ToLower and is logged; an unknown name matches no case. In
            // both cases the caller's value stays unchanged.
            switch (p_strDay.ToLower())
            {
                case "sunday": p_objWeekDay = WeekDays.Sunday; break;
                case "monday": p_objWeekDay = WeekDays.Monday; break;
                case "tuesday": p_objWeekDay = WeekDays.Tuesday; break;
                case "wednesday": p_objWeekDay = WeekDays.Wednesday; break;
                case "thursday": p_objWeekDay = WeekDays.Thursday; break;
                case "friday": p_objWeekDay = WeekDays.Friday; break;
                case "saturday": p_objWeekDay = WeekDays.Saturday; break;
                case "allday": p_objWeekDay = WeekDays.Dayall; break;
                case "weekdays": p_objWeekDay = WeekDays.Dayweek; break;
                case "weekenddays": p_objWeekDay = WeekDays.Dayend; break;
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }

    /// <summary>
    /// Maps "1" to "4" to the first to fourth week, and "5" to the last week of the month.
    /// </summary>
    private void setWeekValue(string p_strWeek, ref TORTEZA.SysMessagingItems.Weeks p_objWeek)
    {
        string CLASS_METHOD = "setWeekValue";

        try
        {
            // A switch on a null string matches no case, so null and unlisted text leave the
            // caller's value unchanged without an error.
            switch (p_strWeek)
            {
                case "1": p_objWeek = Weeks.First; break;
                case "2": p_objWeek = Weeks.Second; break;
                case "3": p_objWeek = Weeks.Third; break;
                case "4": p_objWeek = Weeks.Fourth; break;
                case "5": p_objWeek = Weeks.Last; break;
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }

    /// <summary>
    /// Maps month numbers "1" to "12" to Months values. Leading zeros, as in "01", match no case.
    /// </summary>
    private void setMonthValue(string p_strMonth, ref TORTEZA.SysMessagingItems.Months p_objMonth)
    {
        string CLASS_METHOD = "setMonthValue";

        try
        {
            // ToLower does not change the digits, but it throws on a null month, which the handler
            // logs, leaving the caller's value unchanged.
            switch (p_strMonth.ToLower())
            {
                case "1": p_objMonth = Months.January; break;
                case "2": p_objMonth = Months.February; break;
                case "3": p_objMonth = Months.March; break;
                case "4": p_objMonth = Months.April; break;
                case "5": p_objMonth = Months.May; break;
                case "6": p_objMonth = Months.June; break;
                case "7": p_objMonth = Months.July; break;
                case "8": p_objMonth = Months.August; break;
                case "9": p_objMonth = Months.September; break;
                case "10": p_objMonth = Months.October; break;
                case "11": p_objMonth = Months.November; break;
                case "12": p_objMonth = Months.December; break;
            }
        }
        catch (Exception exc)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_METHOD, exc);
        }
    }
    #endregion
        #endregion
    #endregion
    }
}

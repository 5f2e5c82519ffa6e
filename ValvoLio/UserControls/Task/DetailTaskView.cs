/*
 * Shows one task item read-only. AssignValues clears every field through ClearValues, accepts the
 * object only if its type name matches TaskItem, and then copies the subject, dates, status,
 * priority, percent, reminder, owner, body, recurrence text and attachments into the controls. The
 * date, status, priority, percent and reminder values go first into a date picker, combo box or
 * spinner; that control's text is then copied into a read-only text box placed over it or beside
 * its narrow 17-pixel button column. Helper methods turn enum and number values into display
 * strings, and SetRecurrenceString with MapWeekDays builds a sentence describing the repeat
 * pattern. Attachment buttons come from an AttachmentPresenter, whose requests for attachment
 * bytes are passed on to the handler of EventGetSelectedAttachmentData, and most methods log their
 * own exceptions under CLASS_NAME instead of rethrowing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using TORTEZA.SysMessagingItems;
using SysFramework.Tools.SysMVPCommon;
using Logger;
using ValvoLio.Classes;

namespace ValvoLio.UserControls.Task
{
    public partial class DetailTaskView : MVPUserControlView
    {
        /// <summary>
        /// Passed as the class argument of every LogError call here, so log entries from this
        /// control can be told apart.
        /// </summary>
        private const string CLASS_NAME = "DetailTaskView";

        /// <summary>
        /// Fills toolStrip_Attachments from a task's attachment list in AssignValues; its requests
        /// for attachment bytes are relayed through
        /// m_objAttachmentPresenter_EventGetSelectedAttachmentData.
        /// </summary>
        private AttachmentPresenter m_objAttachmentPresenter;

        /// <summary>
        /// The logger is created before InitializeComponent and the Fill methods because their
        /// catch blocks log through m_objLogFile; with the logger still null, a failing Fill method
        /// would throw again from its own catch inside the constructor. InitializeComponent has to
        /// run before the Fill calls because they use the combo boxes it creates.
        /// </summary>
        public DetailTaskView()
        {
            //Initialise the logger object
            m_objLogFile = new ExceptionLogger("");

            InitializeComponent();

            //Create a new instance for tool tip
            m_ToolTip = new ToolTip();

            FillStatusComboBox();

            FillPriorityComboBox();

            FillReminderTimeComboBox();

            m_objAttachmentPresenter = new AttachmentPresenter();

            // Wired once per control, so each request for attachment bytes from the presenter
            // reaches this control's forwarding handler exactly once.
            m_objAttachmentPresenter.EventGetSelectedAttachmentData += new ValvoLio.Classes.AttachmentPresenter.GetAttachmentData(m_objAttachmentPresenter_EventGetSelectedAttachmentData);

            // Same color as the panel backgrounds set in InitializeComponent, so the attachment
            // strip blends into its row.
            toolStrip_Attachments.BackColor = Color.FromArgb(227, 239, 255);

        }


        /// <summary>
        /// Writes a 12-hour clock string to the combo box's Text instead of selecting an item, so
        /// the text shows even when it matches none of the entries from FillReminderTimeComboBox.
        /// Hour 0 becomes 12 AM, hours 13 to 23 drop by 12 with PM, and hour 12 stays 12 with PM.
        /// Example: 00:30 gives "12:30 AM" and 14:00 gives "2:00 PM".
        /// </summary>
        private void SetTimeToComboBox(DateTime objDateTime, ComboBox objComboBox)
        {
            try
            {
                int hours;
                string minutes;
                // Picks AM or PM from the hour, so the result does not depend on the culture's
                // clock. Example: 09:05 shows as "9:5 AM" under any culture.
                if (objDateTime.Hour < 12)
                {
                    hours = objDateTime.Hour;
                    if (hours == 0)
                    {
                        hours = 12;
                    }
                    else if (hours > 12)
                    {
                        hours -= 12;
                    }

                    minutes = objDateTime.Minute.ToString();

                    // Only a zero minute is padded; other minutes keep their own digits, so 30
                    // stays "30".
                    if (minutes == "0")
                        minutes = "00";
                    objComboBox.Text = hours.ToString() + ":" + minutes + " AM";
                }
                else
                {
                    hours = objDateTime.Hour;
                    // Noon keeps 12 here because 12 is not greater than 12; hour 18 becomes 6.
                    if (hours > 12)
                    {
                        hours -= 12;
                    }

                    minutes = objDateTime.Minute.ToString();

                    if (minutes == "0")
                        minutes = "00";
                    objComboBox.Text = hours.ToString() + ":" + minutes + " PM";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetTimeToComboBox", ex);
            }
        }

        // Gets the attachment data for a particular attachment ID

        private byte[] m_objAttachmentPresenter_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            // Returns null when no one handles EventGetSelectedAttachmentData or the handler
            // throws; the exception is logged and not passed back, so the presenter receives null
            // in both cases.
            byte[] objAttackmentDataRecieved = null;
            try
            {
                if (EventGetSelectedAttachmentData != null)
                {
                    objAttackmentDataRecieved = EventGetSelectedAttachmentData(SelectedAttachmentID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objAttachmentPresenter_EventGetSelectedAttachmentData", ex);
            }
            return objAttackmentDataRecieved;
        }
        private void TaskViewUserControl_Load(object sender, EventArgs e)
        {
            try
            {
                // Both separator panels span all six columns of tableLayoutPanel_Main, so
                // pnlSeperator2's width serves for both lines. Each label starts at x = 6, and
                // subtracting 12 leaves a 6-pixel gap at each end; at the designer width of 690
                // the lines become 678 pixels wide.
                lblSeperator1.Width = pnlSeperator2.Width - 12;
                lblSeperator2.Width = pnlSeperator2.Width - 12;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "TaskViewUserControl_Load", ex);
            }
        }

        private void TaskViewUserControl_Resize(object sender, EventArgs e)
        {
            try
            {
                // Repeats the Load sizing, because docking in the main table changes the separator
                // panels' width whenever the control is resized.
                lblSeperator1.Width = pnlSeperator2.Width - 12;
                lblSeperator2.Width = pnlSeperator2.Width - 12;

                // Each read-only text box is resized from its paired control's current width minus
                // a fixed offset. The percent box is not docked and sits at the same point as the
                // spinner, so the designer width of 47 gives 47 - 18 = 29 and the text covers the
                // number area while the spinner's arrows stay visible.
                startDateTxtBox.Width = dateTimePicker_StartDate.Width - 13;
                status_TxtBox.Width = comboBox_Status.Width - 20;
                dueDateTxtBox.Width = dateTimePicker_DueDate.Width - 13;
                priorityTxtBox.Width = comboBox_Priority.Width - 20;
                percentCompTxtBox.Width = numericUpDown_PercentComplete.Width - 18;
                reminderTxtBox.Width = dateTimePicker_ReminderDate.Width - 13;
                reminder2TxtBox.Width = comboBox_ReminderTime.Width - 18;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "TaskViewUserControl_Resize", ex);
            }
        }

        /// <summary>
        /// Raised when an attachment's bytes are requested; the handler receives the attachment ID
        /// supplied by the presenter and returns the data, or null.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        public delegate byte[] GetSelectedAttachmentData(Object SelectedAttachmentID);



        /// <summary>
        /// Entry point for showing a task, and it accepts any object. Null, and any object whose
        /// full type name differs from MessageClass.TaskItemNameSpace (compared ignoring case), is
        /// logged and leaves the view cleared. An exception part way through, for example from the
        /// percent spinner, is logged; fields set before it keep their values and the rest stay
        /// blank.
        /// </summary>
        public void AssignValues(Object p_objTask)
        {
            TaskItem l_objTaskItem = null;

            try
            {
                //Resetting controls
                ClearValues();

                // Clearing first means that a null or rejected object, or an exception part way
                // through, never leaves values from the previous task on screen.
                if (p_objTask == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "AssignValues", "Task object is null.");
                    return;
                }
                else if (p_objTask.GetType().ToString().ToLower() == Classes.MessageClass.TaskItemNameSpace.ToLower())
                {
                    // The type-name check above is what admits this cast; a class derived from
                    // TaskItem has a different full name and is rejected there.
                    l_objTaskItem = (TaskItem)p_objTask;

                    // Subject
                    if (!string.IsNullOrEmpty(l_objTaskItem.Subject))
                    {
                        textBox_Subject.Text = l_objTaskItem.Subject.Trim();
                    }
                    else
                    {
                        textBox_Subject.Text = string.Empty;
                    }

                    // Start date
                    if (l_objTaskItem.StartDate != DateTime.MinValue)
                    {
                        // DateTime.MinValue marks an unset date. When a date is set, the real
                        // format is restored because an earlier call may have left the
                        // single-space format. The text box copies the picker's Text, so it shows
                        // the abbreviated weekday and month/day/year with literal slashes.
                        dateTimePicker_StartDate.CustomFormat = "ddd M\'/\'d\'/\'yyyy";
                        dateTimePicker_StartDate.Value = l_objTaskItem.StartDate;
                        startDateTxtBox.Text = dateTimePicker_StartDate.Text;
                    }
                    else
                    {
                        // A single space as the custom format makes the picker show nothing, which
                        // hides the MinDate that ClearValues left in it.
                        dateTimePicker_StartDate.CustomFormat = " ";
                    }

                    // Status
                    Status l_objStatus = l_objTaskItem.Status;
                    // GetTaskStatus returns null for any status outside its five cases.
                    comboBox_Status.Text = GetTaskStatus(l_objTaskItem.Status);
                    status_TxtBox.Text = comboBox_Status.Text;

                    // Due date
                    if (l_objTaskItem.DueDate != DateTime.MinValue)
                    {
                        // Same handling as the start date: restore the format, set the value, then
                        // copy the formatted text.
                        dateTimePicker_DueDate.CustomFormat = "ddd M\'/\'d\'/\'yyyy";
                        dateTimePicker_DueDate.Value = l_objTaskItem.DueDate;
                        dueDateTxtBox.Text = dateTimePicker_DueDate.Text;
                    }
                    else
                    {
                        dateTimePicker_DueDate.CustomFormat = " ";
                    }
                    // Priority
                    comboBox_Priority.Text = GetPriority(l_objTaskItem.Priority);
                    priorityTxtBox.Text = comboBox_Priority.Text;

                    // % Completed
                    numericUpDown_PercentComplete.Value = (decimal)l_objTaskItem.PercentComplete;
                    // The spinner keeps its default range of 0 to 100, and assigning a value
                    // outside it throws ArgumentOutOfRangeException on the line above. The catch
                    // below then logs the exception, and the remaining fields stay as ClearValues
                    // left them.
                    percentCompTxtBox.Text = numericUpDown_PercentComplete.Value.ToString();

                    // Reminder
                    checkBox_Reminder.Checked = l_objTaskItem.ReminderSet;
                    // A reminder flag without a time is treated as no reminder: the box is
                    // unchecked again and the date and time boxes stay empty.
                    if (checkBox_Reminder.Checked)
                    {
                        if (l_objTaskItem.ReminderTime != DateTime.MinValue)
                        {
                            SetTimeToComboBox(l_objTaskItem.ReminderTime, comboBox_ReminderTime);

                            // The picker keeps the full date, while the text box uses
                            // ToShortDateString, which follows the current culture rather than the
                            // custom format used for the start and due dates.
                            dateTimePicker_ReminderDate.Value = l_objTaskItem.ReminderTime;

                            reminderTxtBox.Text = l_objTaskItem.ReminderTime.ToShortDateString();
                            reminder2TxtBox.Text = comboBox_ReminderTime.Text;
                        }
                        else
                        {
                            checkBox_Reminder.Checked = false;
                        }
                    }
                    else
                    {
                        // Keeps the reminder picker and time combo disabled and blanks the
                        // picker's display, as is done for unset dates above.
                        EnableOrDisableControls(false);
                        dateTimePicker_ReminderDate.CustomFormat = " ";
                        comboBox_ReminderTime.SelectedText = string.Empty;
                    }

                    // Owner
                    if (!string.IsNullOrEmpty(l_objTaskItem.Owner))
                    {
                        textBox_Owner.Text = l_objTaskItem.Owner;
                    }
                    else
                    {
                        textBox_Owner.Text = string.Empty;
                    }

                    // Body
                    if (!string.IsNullOrEmpty(l_objTaskItem.Body))
                    {
                        // Plain text takes precedence; the RTF body is used only when Body is null
                        // or empty.
                        richTextBox_msg.Text = l_objTaskItem.Body;
                    }
                    else if (!string.IsNullOrEmpty(l_objTaskItem.RTFBody))
                    {
                        richTextBox_msg.Rtf = l_objTaskItem.RTFBody;
                    }
                    else
                    {
                        richTextBox_msg.Text = string.Empty;

                        // Both properties are reset so that neither plain text nor RTF content
                        // remains.
                        richTextBox_msg.Rtf = string.Empty;
                    }



                    // Recurrence
                    if (l_objTaskItem.IsRecurring)
                    {
                        // SetRecurrenceString can return null for patterns it does not describe;
                        // assigning null to a TextBox shows an empty box.
                        textBox_Recurrence.Text = SetRecurrenceString(l_objTaskItem);
                    }
                    else
                    {
                        textBox_Recurrence.Text = string.Empty;
                    }

                    // Attachments
                    m_objAttachmentPresenter.AddAttachments(((GenericMessageItem)l_objTaskItem).Attachments, ref toolStrip_Attachments);

                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "AssignValues", "Parameter is of different type. It should be of type TaskItem");
                }
            }
            catch (Exception ex)
            {
                
                m_objLogFile.LogError(CLASS_NAME, "AssignValues", ex);
            }
            finally
            {
                p_objTask = null;
                l_objTaskItem = null;
            }
        }

        /// <summary>
        /// Builds one English sentence for the task's recurrence. It branches on the pattern name
        /// (the enum's ToString, compared ignoring case) and then on whether an end date exists.
        /// Every sentence ends with " from " and strTime, which is built from RecurrenceStartDate's
        /// short time. Patterns other than the four named ones, and monthly subtypes other than
        /// Type1 and Type2, leave the result null, as does any caught exception, which is logged
        /// under MethodName.
        /// </summary>
        private string SetRecurrenceString(TaskItem p_objTaskItem)
        {
            string MethodName = "readCalendarProperties";
            Recurrence objRecurrence = null;

            string strRec = null;
            DateTime startdate, enddate;
            Daily objDaily = null;
            Weekly objWeekly = null;
            Monthly objMonthly = null;
            Yearly objYearly = null;
            string strTime = null;
            try
            {
                if (p_objTaskItem.IsRecurring)
                {
                    strTime = p_objTaskItem.ObjectRecurrence.RecurrenceStartDate.ToShortTimeString() + " to " + p_objTaskItem.ObjectRecurrence.RecurrenceStartDate.ToShortTimeString();
                    objRecurrence = p_objTaskItem.ObjectRecurrence;
                    startdate = objRecurrence.RecurrenceStartDate;
                    enddate = objRecurrence.RecurrenceEndDate;
                    if (objRecurrence != null)
                    {
                        string strPattern = objRecurrence.RecurrencePattern.ToString();

                        if (strPattern.ToLower().Equals("daily"))
                        {
                            objDaily = objRecurrence.DailyRecurrence;
                            // EveryWeekDay wins over the interval; otherwise an interval above 1
                            // names the count, and 1 or less reads as every day. Example: Interval
                            // 3 with no end date gives "Occurs every 3 days effective " followed
                            // by the start date and the time part.
                            if (objDaily.NoEndDate)
                            {
                                if (objDaily.EveryWeekDay)
                                {
                                    strRec = "Occurs every weekday effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    int idailyInterval = objDaily.Interval;
                                    if (idailyInterval > 1)
                                    {
                                        strRec = "Occurs every " + idailyInterval + " days effective " + startdate.ToShortDateString() + " from " + strTime;
                                    }
                                    else
                                    {
                                        strRec = "Occurs every day effective " + startdate.ToShortDateString() + " from " + strTime;
                                    }
                                }
                            }
                            else
                            {
                                enddate = objRecurrence.RecurrenceEndDate;
                                if (objDaily.EveryWeekDay)
                                {
                                    strRec = "Occurs every weekday effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    int idailyInterval = objDaily.Interval;
                                    if (idailyInterval > 1)
                                    {
                                        strRec = "Occurs every " + idailyInterval + " days effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                    }
                                    else
                                    {
                                        strRec = "Occurs every day effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                    }
                                }
                            }
                        }
                        else if (strPattern.ToLower().Equals("weekly"))
                        {
                            objWeekly = objRecurrence.WeeklyRecurrence;

                            int Interval = objWeekly.Interval;
                            // WeekDays holds semicolon-separated day numbers, which MapWeekDays
                            // rewrites in place to names; "1;3" becomes "Monday,Wednesday".
                            string strWorkingDays = objWeekly.WeekDays;


                            if (!string.IsNullOrEmpty(strWorkingDays))
                            {
                                if (strWorkingDays != null)
                                {
                                    MapWeekDays(ref strWorkingDays);
                                }
                            }

                            // With no end date, Interval 2 and days "Monday" give "Occurs every 2
                            // weeks on Monday effective ..."; an interval of 1 or less omits the
                            // count and gives "Occurs every Monday effective ...".
                            if (objWeekly.NoEndDate)
                            {
                                if (Interval > 1)
                                {
                                    strRec = "Occurs every " + Interval + " weeks on " + strWorkingDays + " effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    strRec = "Occurs every " + strWorkingDays + " effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                            }
                            else
                            {
                                enddate = objRecurrence.RecurrenceEndDate;
                                if (Interval > 1)
                                {
                                    strRec = "Occurs every " + Interval + " weeks on " + strWorkingDays + " effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                                else if (strWorkingDays != null)
                                {
                                    strRec = "Occurs every " + strWorkingDays + " effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    // Reached only when an end date exists, the interval is 1 or
                                    // less and WeekDays is null, so no day list can be named.
                                    strRec = "Effective From " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                            }
                        }
                        else if (strPattern.ToLower().Equals("monthly"))
                        {
                            objMonthly = objRecurrence.MonthlyRecurrence;

                            // Type1 prints DayOfMonth and Type2 prints RepeatforUnit. The interval
                            // is always printed, so Interval 1 reads "of every 1 months".
                            RecSubType subType = objMonthly.RecSubType;

                            int minterval = objMonthly.Interval;


                            if (objMonthly.NoEndDate)
                            {
                                if (subType == RecSubType.Type1)
                                {
                                    strRec = "Occurs day " + objMonthly.DayOfMonth + " of every " + minterval + " months effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                                else if (subType == RecSubType.Type2)
                                {
                                    strRec = "Occurs the " + objMonthly.RepeatforUnit + " of every " + minterval + " months effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                            }
                            else
                            {
                                enddate = objRecurrence.RecurrenceEndDate;

                                if (subType == RecSubType.Type1)
                                {
                                    strRec = "Occurs day " + objMonthly.DayOfMonth + " of every " + minterval + " months effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                                else if (subType == RecSubType.Type2)
                                {
                                    strRec = "Occurs the " + objMonthly.RepeatforUnit + " of every " + minterval + " months effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                            }
                        }
                        else if (strPattern.ToLower().Equals("yearly"))
                        {
                            objYearly = objRecurrence.YearlyRecurrence;
                            int Yearlyinterval = objYearly.Interval;

                            // Type1 prints MonthOfYearEnum and DayOfMonth; every other subtype
                            // prints RepeatforUnit, WeekDaysEnum and MonthOfYearEnum, so the
                            // yearly branch always yields a sentence, unlike the monthly one.
                            RecSubType subType = objYearly.RecSubType;

                            if (objYearly.NoEndDate)
                            {
                                if (subType == RecSubType.Type1)
                                {
                                    strRec = "Occurs every " + objYearly.MonthOfYearEnum + " " + objYearly.DayOfMonth + " effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    strRec = "Occurs the " + objYearly.RepeatforUnit + " " + objYearly.WeekDaysEnum + " of " + objYearly.MonthOfYearEnum + " effective " + startdate.ToShortDateString() + " from " + strTime;
                                }
                            }
                            else
                            {
                                enddate = objRecurrence.RecurrenceEndDate;
                                if (subType == RecSubType.Type1)
                                {
                                    strRec = "Occurs every " + objYearly.MonthOfYearEnum + " " + objYearly.DayOfMonth + " effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                                else
                                {
                                    strRec = "Occurs the " + objYearly.RepeatforUnit + " " + objYearly.WeekDaysEnum + " of " + objYearly.MonthOfYearEnum + " effective " + startdate.ToShortDateString() + " until " + enddate.ToShortDateString() + " from " + strTime;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            finally
            {
                objRecurrence = null;
                objDaily = null;
                objWeekly = null;
                objMonthly = null;
                objYearly = null;
                strTime = null;
            }
            // Null when the task is not recurring, the pattern is not matched, or an exception was
            // caught.
            return strRec;
        }


        /// <summary>
        /// Rewrites a semicolon-separated list of day numbers 0 to 6 (0 = Sunday) as
        /// comma-separated names with no spaces. A token outside 0 to 6 adds no name but still adds
        /// a comma, and the final Trim removes commas only at the ends, so "1;;3" gives
        /// "Monday,,Wednesday" while "1;3;" gives "Monday,Wednesday". Tokens are compared exactly,
        /// so " 2" with a space is not matched. On an exception the parameter keeps its trimmed
        /// input.
        /// </summary>
        private void MapWeekDays(ref string p_weekDays)
        {
            string strMethodName = "MapWeekDays";
            string[] Arr = null;
            string Temp = string.Empty;
            try
            {
                p_weekDays = p_weekDays.Trim();

                Arr = p_weekDays.Split(';');
                foreach (string day in Arr)
                {
                    if (day.Equals("0"))
                    {
                        Temp += "Sunday";
                    }
                    else if (day.Equals("1"))
                    {
                        Temp += "Monday";
                    }
                    else if (day.Equals("2"))
                    {
                        Temp += "Tuesday";
                    }
                    else if (day.Equals("3"))
                    {
                        Temp += "Wednesday";
                    }
                    else if (day.Equals("4"))
                    {
                        Temp += "Thursday";
                    }
                    else if (day.Equals("5"))
                    {
                        Temp += "Friday";
                    }
                    else if (day.Equals("6"))
                    {
                        Temp += "Saturday";
                    }

                    Temp += ",";
                }
                Temp = Temp.Trim(',');
                p_weekDays = Temp;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Only the reminder date picker and time combo are toggled; the other pickers and combos
        /// keep the disabled state set in InitializeComponent.
        /// </summary>
        private void EnableOrDisableControls(bool Enabled)
        {
            try
            {
                dateTimePicker_ReminderDate.Enabled = Enabled;

                comboBox_ReminderTime.Enabled = Enabled;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableControls", ex);
            }
        }

        /// <summary>
        /// Only empties the list and adds no items, because AssignValues writes the status straight
        /// into Text.
        /// </summary>
        private void FillStatusComboBox()
        {
            try
            {
                if (comboBox_Status.Items.Count > 0)
                    comboBox_Status.Items.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillStatusComboBox", ex);
            }
        }

        /// <summary>
        /// Only empties the list and adds no items, because AssignValues writes the priority
        /// straight into Text.
        /// </summary>
        private void FillPriorityComboBox()
        {
            try
            {
                if (comboBox_Priority.Items.Count > 0)
                    comboBox_Priority.Items.Clear();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillPriorityComboBox", ex);
            }
        }

        /// <summary>
        /// Builds 12×2 + 11×2 = 46 half-hour entries in this order: 1:00 PM to 11:30 PM, then 12:00
        /// AM and 12:30 AM from the first loop's last pass, then 1:00 AM to 11:30 AM from the
        /// second loop.
        /// </summary>
        private void FillReminderTimeComboBox()
        {
            try
            {
                if (comboBox_ReminderTime.Items.Count > 0)
                    comboBox_ReminderTime.Items.Clear();

                for (int hours = 1; hours <= 12; hours++)
                {
                    if (hours != 12)
                    {
                        comboBox_ReminderTime.Items.Add(hours.ToString() + ":00 PM");
                        comboBox_ReminderTime.Items.Add(hours.ToString() + ":30 PM");
                    }
                    else
                    {
                        comboBox_ReminderTime.Items.Add(hours.ToString() + ":00 AM");
                        comboBox_ReminderTime.Items.Add(hours.ToString() + ":30 AM");
                    }
                }
                for (int hours = 1; hours <= 11; hours++)
                {
                    comboBox_ReminderTime.Items.Add(hours.ToString() + ":00 AM");
                    comboBox_ReminderTime.Items.Add(hours.ToString() + ":30 AM");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillReminderTimeComboBox", ex);
            }
        }
        /// <summary>
        /// Maps the five listed statuses to the display strings in MessageClass.Task; any other
        /// value returns null.
        /// </summary>
        private string GetTaskStatus(TORTEZA.SysMessagingItems.Status p_objStatus)
        {
            string strStatus = null;
            try
            {
                if (p_objStatus == Status.InProgress)
                {
                    strStatus = Classes.MessageClass.Task.TASK_STATUS_IN_PROGRESS;
                }
                else if (p_objStatus == Status.Completed)
                {
                    strStatus = Classes.MessageClass.Task.TASK_STATUS_COMPLETED;
                }
                else if (p_objStatus == Status.Deferred)
                {
                    strStatus = Classes.MessageClass.Task.TASK_STATUS_DEFERRED;
                }
                else if (p_objStatus == Status.NotStarted)
                {
                    strStatus = Classes.MessageClass.Task.TASK_STATUS_NOT_STARTED;
                }
                else if (p_objStatus == Status.Waiting)
                {
                    strStatus = Classes.MessageClass.Task.TASK_STATUS_WAITING;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTaskStatus", ex);
            }
            return strStatus;
        }
        /// <summary>
        /// Maps 1, 0 and -1 to the high, normal and low texts; any other value, such as 2 or -5,
        /// also shows the normal text.
        /// </summary>
        private string GetPriority(int Priority)
        {
            string strPriority = string.Empty;

            try
            {
                switch (Priority)
                {
                    case 1:
                        strPriority = Classes.MessageClass.Task.TASK_PRIORITY_HIGH;
                        break;
                    case 0:
                        strPriority = Classes.MessageClass.Task.TASK_PRIORITY_NORMAL;
                        break;
                    case -1:
                        strPriority = Classes.MessageClass.Task.TASK_PRIORITY_LOW;
                        break;
                    default:// set as normal if priority is not assigned
                        strPriority = Classes.MessageClass.Task.TASK_PRIORITY_NORMAL;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetPriority", ex);
            }
            return strPriority;
        }

        /// <summary>
        /// Replaces only the field captions with text from ResourceFetcher and leaves the values in
        /// the text boxes unchanged, so it can be called while a task is shown.
        /// </summary>
        public void ChangeLanguage()
        {
            string MethodName = "ChangeLanguage";

            try
            {
                lblSubject.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_SUBJECT;
                lblStartDate.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_START_DATE;
                lblStatus.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_STATUS;
                lblDueDate.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_DUE_DATE;
                lblPriority.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_PRIORITY;
                lblPercentComplete.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_PERCENT_COMPLETE;
                checkBox_Reminder.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_REMINDER;
                lblOwner.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_OWNER;
                lblRecurrence.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_RECURRENCE;
                lblAttachment.Text = ResourceFetcher.TaskOtherProperty.TASK_HEADER_ATTACHMENTS;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }

        /// <summary>
        /// Lets ClearValues marshal itself to the control's thread through Invoke.
        /// </summary>
        internal delegate void ClearValuesDel();

        public delegate string GetRecurrence();

        public event GetRecurrence EventGetRecurrenceData;

        /// <summary>
        /// Called by AssignValues before each task, and safe to reach from another thread: Invoke
        /// runs this same method synchronously on the control's thread, and the early return keeps
        /// the calling thread from touching the controls.
        /// </summary>
        public void ClearValues()
        {
            string MethodName = "ClearValues";

            if (this.InvokeRequired)
            {
                this.Invoke(new ClearValuesDel(ClearValues));
                return;
            }

            try
            {
                textBox_Subject.Text = "";
                startDateTxtBox.Text = "";
                status_TxtBox.Text = "";
                percentCompTxtBox.Text = "";

                // Pickers are set to their own MinDate rather than DateTime.MinValue, which lies
                // below a DateTimePicker's allowed range and would throw.
                dateTimePicker_StartDate.Value = dateTimePicker_StartDate.MinDate;
                comboBox_Status.Text = string.Empty;
                dateTimePicker_DueDate.Value = dateTimePicker_DueDate.MinDate;
                comboBox_Priority.Text = string.Empty;
                // Zero is the spinner's default minimum, so this reset stays within range.
                numericUpDown_PercentComplete.Value = 0;
                dueDateTxtBox.Text = string.Empty;
                reminderTxtBox.Text = string.Empty;
                reminder2TxtBox.Text = string.Empty;
                checkBox_Reminder.Checked = false;
                EnableOrDisableControls(false);
                comboBox_ReminderTime.SelectedText = "";
                textBox_Owner.Text = string.Empty;
                textBox_Recurrence.Text = "";
                richTextBox_msg.Text = "";
                // Text and Rtf are both reset, which clears a body that was shown either way.
                richTextBox_msg.Rtf = "";

                // Removes the attachment buttons left from the previous task before AssignValues
                // has AddAttachments add the new ones.
                if (toolStrip_Attachments.Items.Count > 0)
                {
                    toolStrip_Attachments.Items.Clear();

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }
    }
}

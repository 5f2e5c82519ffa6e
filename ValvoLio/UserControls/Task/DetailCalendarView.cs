using System;
using System.Windows.Forms;
using Logger;
using TORTEZA.SysMessagingItems;
using System.Drawing;

namespace ValvoLio.UserControls.Task
{
    /// <summary>
    /// This class will be used to display the details of a calendar item in the preview pane.
    /// </summary>
    public partial class DetailCalendarView : SysFramework.Tools.SysMVPCommon.MVPUserControlView
    {
        #region "Private Variables"

        /// <summary>
        /// Constant name of the class.
        /// </summary>
        private const string CLASS_NAME = "DetailCalendarView";

        /// <summary>
        /// Object to handle the log file operations.
        /// </summary>
        private ExceptionLogger m_objLogFile;

        /// <summary>
        /// The ToolTip object.
        /// </summary>
        private ToolTip m_ToolTip;

        /// <summary>
        /// Object to handle the data binding of the attachments toolstrip.
        /// </summary>
        private ValvoLio.Classes.AttachmentPresenter m_objAttachmentPresenter;

        #endregion

        #region "Events/Delegates"

        /// <summary>
        /// This delegate is used to clear the values on the UI thread.
        /// </summary>
        private delegate void ClearValuesDel();

        /// <summary>
        /// This delegate ask the consumer to get the selected attachment data.
        /// </summary>
        /// <param name="SelectedAttachmentID"></param>
        /// <returns></returns>
        public delegate byte[] GetSelectedAttachmentData(object SelectedAttachmentID);

        /// <summary>
        /// Event to convert the byte[] to selected attachment.
        /// </summary>
        public event GetSelectedAttachmentData EventGetSelectedAttachmentData;

        /// <summary>
        /// This Delegate represents the structure of a method that gets the recurrence string for the calendar item.
        /// </summary>
        /// <returns></returns>
        public delegate string GetRecurrence();

        /// <summary>
        /// This Event is fired to get the recurrence string for a calendar item.
        /// </summary>
        public event GetRecurrence EventGetRecurrenceData;
        #endregion

        #region "Constructor"

        /// <summary>
        /// The C'tor
        /// </summary>
        public DetailCalendarView()
        {
            m_objLogFile = new ExceptionLogger("");
            InitializeComponent();            
            m_ToolTip = new ToolTip();

            // The time lists can only be filled after InitializeComponent has created the combo
            // boxes.
            FillTimeComboBox(comboBox_StartTime);
            FillTimeComboBox(comboBox_EndTime);

            m_objAttachmentPresenter = new ValvoLio.Classes.AttachmentPresenter();
            // The presenter raises its own request when an attachment is clicked, and this view
            // passes that request on to its consumer.
            m_objAttachmentPresenter.EventGetSelectedAttachmentData += new ValvoLio.Classes.AttachmentPresenter.GetAttachmentData(m_objAttachmentPresenter_EventGetSelectedAttachmentData);
            
            toolStrip_Attachments.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
        }
        #endregion

        #region "Private Methods"
        
        /// <summary>
        /// Function that gets called when an attachment item is clicked from the attachment toolstrip.
        /// It receives the record id of the attachment selected by the consumer.
        /// Fires an event to receive the attachment binary data corresponding to the record id.
        /// </summary>
        /// <param name="SelectedAttachmentID"></param>
        /// <returns></returns>
        private byte[] m_objAttachmentPresenter_EventGetSelectedAttachmentData(object SelectedAttachmentID)
        {
            byte[] arrReturn = null;
            try
            {
                // With no subscriber the result stays null, so the presenter receives no data.
                if (EventGetSelectedAttachmentData != null)
                {
                    arrReturn = EventGetSelectedAttachmentData(SelectedAttachmentID);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the consumer are logged and not rethrown, and the caller gets
                // null.
                m_objLogFile.LogError(CLASS_NAME, "m_objAttachmentPresenter_EventGetSelectedAttachmentData", ex);
            }
            return arrReturn;
        }

        /// <summary>
        /// Fires when the DetailView is loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DetailCalendarView_Load(object sender, EventArgs e)
        {
            try
            {
                // Each dividing line is kept 12 pixels narrower than its panel, leaving a 6 pixel
                // margin on each side because the label starts at x = 6.
                lblSeperator1.Width = (pnlSeperator2.Width - 12);
                lblSeperator2.Width = (pnlSeperator2.Width - 12);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DetailCalendarView_Load", ex);
            }

        }

        /// <summary>
        /// This method assigns values from the appointment item object to various controls in the calendar detail view.
        /// </summary>
        /// <param name="p_objAppointmentItem"></param>
        public void AssignValues(Object p_objAppointmentItem)
        {
            TORTEZA.SysMessagingItems.AppointmentItem objAppntmntItem = null;

            try
            {
                // Clearing first keeps no value from the previously shown item in the controls. It
                // also empties the location list, so index 0 below is always the new location.
                ClearValues();
                if (p_objAppointmentItem == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, "AssignValues", "Appointment Item object is null.");
                    return;
                }
                // The runtime type's full name is compared, ignoring case, with the configured
                // calendar item type name. Only a match is cast, so other item types are logged
                // and leave the view cleared.
                if (p_objAppointmentItem.GetType().ToString().ToLower() == Classes.MessageClass.CalendarItemNameSpace.ToLower())
                {
                    #region "Assign values from calendar item"
                    objAppntmntItem = (TORTEZA.SysMessagingItems.AppointmentItem)p_objAppointmentItem;

                    //Subject
                    if (!string.IsNullOrEmpty(objAppntmntItem.Subject))
                    {
                        textBox_Subject.Text = objAppntmntItem.Subject.Trim();
                    }
                    else
                    {
                        textBox_Subject.Text = string.Empty;
                    }

                    //Location
                    if (!string.IsNullOrEmpty(objAppntmntItem.Location))
                    {                        
                        comboBox_Location.Items.Add(objAppntmntItem.Location);
                        // Selecting index 0 raises SelectedIndexChanged, which also copies the
                        // text into the location box.
                        comboBox_Location.SelectedIndex = 0;                                                
                        txtBox_Location.Text = objAppntmntItem.Location;
                    }
                    else
                    {
                        txtBox_Location.Text = string.Empty;
                    }

                    //Start time
                    if (objAppntmntItem.Start != DateTime.MinValue)
                    {
                        // The picker formats the date with its custom format, and that text is
                        // copied into the read-only box beside it.
                        dateTimePicker_StartDate.Value = objAppntmntItem.Start;
                        txtBox_StartTime.Text = dateTimePicker_StartDate.Text;
                        SetTimeToComboBox(objAppntmntItem.Start, comboBox_StartTime);
                        // This copies the text SetTimeToComboBox just wrote into the combo box.
                        txtBox_StrtTime.Text = comboBox_StartTime.Text;
                    }
                    else
                    {
                        txtBox_StartTime.Text = string.Empty;
                    }

                    //End time
                    if (objAppntmntItem.End != DateTime.MinValue)
                    {
                        dateTimePicker_StartDate.Value = objAppntmntItem.End;
                        txtBox_EndDate.Text = dateTimePicker_StartDate.Text;
                        SetTimeToComboBox(objAppntmntItem.End, comboBox_EndTime);
                        txtBox_EndTime.Text = comboBox_EndTime.Text;
                    }
                    else
                    {
                        txtBox_EndDate.Text = string.Empty;
                    }

                    //All day event
                    checkBox_AllDayEvent.Checked = objAppntmntItem.AllDayEvent;

                    //Recurrence
                    if (!string.IsNullOrEmpty(objAppntmntItem.RecurrenceString))
                    {
                        textBox_Recurrence.Text = objAppntmntItem.RecurrenceString;                                                
                    }
                    else
                    {
                        textBox_Recurrence.Text = string.Empty;
                    }

                    //Body
                    if (!string.IsNullOrEmpty(objAppntmntItem.Body))
                    {
                        richTextBox_msg.Text = objAppntmntItem.Body;                        
                    }
                    else if (!string.IsNullOrEmpty(objAppntmntItem.RTFBody))
                    {
                        richTextBox_msg.Rtf = objAppntmntItem.RTFBody;
                    }

                    //Attachments

                    m_objAttachmentPresenter.AddAttachments(objAppntmntItem.Attachments, ref toolStrip_Attachments);                    
                    #endregion
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "AssignValues", "Parameter is of different type. It should be of type AppointmentItem");
                    return;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AssignValues", ex);
            }
            finally
            {
                // Only the local references are released here; the caller's object is not
                // affected.
                p_objAppointmentItem = null;
                objAppntmntItem = null;
            }
        }

        /// <summary>
        /// This method assigns the param date in the appropriate format to the passed object combo box.
        /// </summary>
        /// <param name="objDateTime"></param>
        /// <param name="objComboBox"></param>
        private void SetTimeToComboBox(DateTime objDateTime, ComboBox objComboBox)
        {
            try
            {
                int iHour = 0;
                string sMin = string.Empty;

                // The AM or PM half is chosen by the hour, so hours before 12 are AM. The text
                // is then built as h:mm with the suffix. For example, 00:05 gives "12:05 AM"
                // and 14:30 gives "2:30 PM".
                if (objDateTime.Hour < 12)
                {
                    iHour = objDateTime.Hour;

                    // Midnight arrives as hour 0 and is shown as 12, which matches the "12:00 AM"
                    // entry in the time list.
                    if (iHour == 0)
                    {
                        iHour = 12;
                    }

                    if (iHour > 12)
                    {
                        iHour = iHour - 12;
                    }
                    
                    sMin = (objDateTime.Minute).ToString();
                    
                    // Minute values below 10 are padded to two digits, so 9 becomes "09" and the
                    // text matches the list entries such as "1:00 AM".
                    if (sMin.Length == 1)
                    {
                        sMin = "0" + sMin;
                    }

                    objComboBox.Text = iHour.ToString() + ":" + sMin + " AM";
                }
                else
                {
                    iHour = objDateTime.Hour;
                   
                    if (iHour > 12)
                    {
                        iHour = iHour - 12;
                    }

                    sMin = (objDateTime.Minute).ToString();
                    
                    if (sMin.Length == 1)
                    {
                        sMin = "0" + sMin;
                    }

                    objComboBox.Text = iHour.ToString() + ":" + sMin + " PM";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetTimeToComboBox", ex);
            }
        }

        /// <summary>
        /// This method fills the param combo box with standard time format.
        /// </summary>
        /// <param name="objComboBox"></param>
        private void FillTimeComboBox(ComboBox objComboBox)
        {
            try
            {
                // Clearing first keeps repeated calls from duplicating the entries.
                if (objComboBox.Items.Count > 0)
                {
                    objComboBox.Items.Clear();
                }
                // This builds 48 entries in half-hour steps. The first loop adds "1:00 PM" to
                // "11:30 PM" followed by "12:00 AM" and "12:30 AM". The second loop then adds
                // "1:00 AM" to "11:30 AM".
                for (int iIndex = 1; iIndex <= 12; iIndex++)
                {
                    if (iIndex != 12)
                    {
                        objComboBox.Items.Add(iIndex.ToString() + ":00 PM");
                        objComboBox.Items.Add(iIndex.ToString() + ":30 PM");
                    }
                    else
                    {
                        objComboBox.Items.Add(iIndex.ToString() + ":00 AM");
                        objComboBox.Items.Add(iIndex.ToString() + ":30 AM");
                    }
                }

                for (int iIndex = 1; iIndex <= 11; iIndex++)
                {
                    objComboBox.Items.Add(iIndex.ToString() + ":00 AM");
                    objComboBox.Items.Add(iIndex.ToString() + ":30 AM");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillTimeComboBox", ex);
            }
        }

        /// <summary>
        /// Change the language of controls in the Calendar Detail View.
        /// </summary>
        public void ChangeLanguage()
        {
            string sMethodName = "ChangeLanguage";
            try
            {
                lblSubject.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_SUBJECT;
                lblLocation.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_LOCATION;
                lblStartTime.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_START_TIME;
                lblEndTime.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_END_TIME;
                lblRecurrence.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_RECURRENCE;
                lblAttachment.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_ATTACHMENT;

                checkBox_AllDayEvent.Text = ResourceFetcher.CalendarOtherProperty.CALENDAR_HEADER_ALLDAYEVENT;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, sMethodName, ex);
            }
        }

        /// <summary>
        /// This method is used to clear any existing data inside the controls.
        /// </summary>
        public void ClearValues()
        {
            // When called from another thread, the call is marshalled synchronously to the UI
            // thread and this pass returns. The second pass then does the clearing.
            if (this.InvokeRequired)
            {
                Invoke(new ClearValuesDel(ClearValues));
                return;
            }

            string sMethodName = "ClearValues";
            try
            {                
                textBox_Subject.Text = string.Empty;
                // The text boxes are emptied here as well, because AssignValues writes them only
                // when the item has a value.
                txtBox_Location.Text = string.Empty;
                txtBox_StartTime.Text =  string.Empty ;
                txtBox_EndDate.Text = string.Empty;

                if (comboBox_Location.Items.Count > 0)
                {
                    comboBox_Location.Items.Clear();
                }

                // Resetting the selected text as well keeps no leftover text showing in the
                // location combo box once its items are removed.
                comboBox_Location.SelectedText = string.Empty;

                // MinDate is used because the picker does not accept DateTime.MinValue.
                dateTimePicker_StartDate.Value = dateTimePicker_StartDate.MinDate;

                dateTimePicker_EndDate.Value = dateTimePicker_EndDate.MinDate;
                checkBox_AllDayEvent.Checked = false;

                comboBox_StartTime.Text = string.Empty;
                txtBox_StrtTime.Text = string.Empty;
                comboBox_StartTime.SelectedText = string.Empty;
                txtBox_StrtTime.Text = string.Empty;

                comboBox_EndTime.Text = string.Empty;
                comboBox_EndTime.SelectedText = string.Empty;

                txtBox_EndTime.Text = string.Empty;
                textBox_Recurrence.Text = string.Empty;
                richTextBox_msg.Text = string.Empty;
                // Both Text and Rtf are reset so that neither plain nor rich content remains from
                // the previous item.
                richTextBox_msg.Rtf = string.Empty;

                // Removing the items drops the attachment entries of the previous item before new
                // ones are added.
                if (toolStrip_Attachments.Items.Count > 0)
                {
                    toolStrip_Attachments.Items.Clear();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, sMethodName, ex);
            }
        }

        private void comboBox_Location_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // This keeps the read-only location box in step with whichever entry is selected.
                txtBox_Location.Text = comboBox_Location.Text;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "comboBox_Location_SelectedIndexChanged", ex);
            }
        }
        #endregion

        private void DetailCalendarView_Resize_1(object sender, EventArgs e)
        {
            try
            {
                //Custom resize the controls, since the preview control does not contain the dock.fill property items.
                //Dividing line controls.
                lblSeperator1.Width = (pnlSeperator2.Width - 12);
                lblSeperator2.Width = (pnlSeperator2.Width - 12);

                // These boxes are not docked, so their widths follow the width of the combo box or
                // date picker they sit with, less a fixed offset.
                txtBox_Location.Width = comboBox_Location.Width-18;
                txtBox_StartTime.Width = dateTimePicker_StartDate.Width-14;
                txtBox_EndDate.Width = dateTimePicker_EndDate.Width-14;

                txtBox_StrtTime.Width = comboBox_StartTime.Width - 15;
                txtBox_EndTime.Width = comboBox_EndTime.Width - 15 ;  
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DetailCalendarView_Resize", ex);
            }
        }
    }
}

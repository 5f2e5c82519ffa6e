/*
 * Builds the mail list grid's columns, formats the grid after each data binding, and passes calls
 * and events between the business logic, the grid, the conversation view and the preview tab
 * control. AddColumnsToMailListDataGridView clears the grid rows and adds columns in a fixed
 * order. Binding goes through m_objBusinessLogic_BindDataGridViewEvent, then
 * OnDataBindingComplete, which moves onto the UI thread. OnBindingComplete then sets widths,
 * headers and visibility, and lays header icons over the column positions that this order
 * produces. UpdateGridWithReviewedFile copies review comments, importance and status from the
 * business logic's ReviewMailDT into the cached grid rows. Each method catches its own exceptions
 * and logs them through the shared static m_objLogFile under CLASS_NAME, so callers see only a
 * default result or a missing effect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;


using Logger;

using SysFramework.Tools.SysDataGridView;

using SysFramework.Tools;
using SysFramework.Widgets.SysMessagingPreviewList;


using MailExaminer.Classes;



using PrinoVex;
using CommonUtility;

namespace MailExaminer.UserControls
{
    public partial class MailsList : UserControl
    {
        #region Conversation View And Comments

        /// <summary>
        /// Sets the value of a cell in the conversation view row identified by the given tag.
        /// </summary>
        internal void SetConversationCellValue(object Tag, string ColumnName, object Value)
        {
            // Held in a local so the catch block logs under the same name the method is known by.
            string strMethodName = "SetConversationCellValue";
            try
            {
                // If the conversation view call throws, the error is only logged, so the caller
                // cannot tell that the cell was not set.
                m_objConversationView.SetCellValue(Tag, ColumnName, Value);
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Shows the Comments tab in the preview pane.
        /// </summary>
        internal void AddCommentsTab()
        {
            try
            {
                // AddCommentsTab and RemoveCommentsTab only switch this one flag on the preview
                // tab control, so repeated calls leave it in the same state.
                this.m_sysMailPreviewTabControl.ShowCommentsView = true;
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "AddCommentsTab", ex);
            }
        }

        /// <summary>
        /// Hides the Comments tab in the preview pane.
        /// </summary>
        internal void RemoveCommentsTab()
        {
            try
            {
                this.m_sysMailPreviewTabControl.ShowCommentsView = false;
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "RemoveCommentsTab", ex);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Event Handling BindDataGridViewEvent
        /// </summary>
        void m_objBusinessLogic_BindDataGridViewEvent(DataTable f_DT)
        {
            string strMethodName = "m_objBusinessLogic_BindDataGridViewEvent";
            try
            {
                // Binding must finish before the post-binding formatting runs, because
                // OnBindingComplete does nothing while the grid has no columns. If binding throws,
                // the formatting is skipped as well.
                this.BindDataTableToDataGridView(f_DT);
                OnDataBindingComplete();
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Event Handling m_objBusinessLogic.RowAddedInDataTableEvent
        /// </summary>
        void m_objBusinessLogic_RowAddedInDataTable(int rowIndex, int TotalRowsAdded)
        {
            try
            {
                // Passes the business logic's row index and row count straight to the grid-side
                // row-added handling, unchanged.
                CallDataGridViewRowAddedEvent(rowIndex, TotalRowsAdded);
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_RowAddedInDataTable", ex);
            }
        }
        #endregion
        #region Menu Actions
        /// <summary>
        /// Method to Check if ConversationView is already added to the tab or not 
        /// </summary>
        internal bool IsConversationViewAdded()
        {
            // Check if ConversationView has been already added to the tab or not
            bool isConversationViewAdded = false;
            try
            {
                // Matches the child control by its runtime type name as a string, so only a
                // control whose class is named exactly ConversationView counts.
                foreach (Control splitContainerControl in this.nonFlickerSplitContainer1.Panel1.Controls)
                {
                    if (splitContainerControl.GetType().Name == "ConversationView")
                    {
                        if (splitContainerControl.Visible == false)
                        {
                            // A hidden conversation view counts as not added. The loop stops at
                            // the first matching control either way, so any later ones are never
                            // checked.
                            break;
                        }
                        isConversationViewAdded = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "IsConversationViewAdded", ex);
            }
            return isConversationViewAdded;
        }

        private bool IsDuplicateMailLoaded()
        {
            string strMethodName = "IsDuplicateMailLoaded";
            bool isDupMailLoaded = false;

            try
            {
                // Compares by reference against the duplicate-mail list instance, so a different
                // instance of the same kind in Panel1 does not count.
                if (this.nonFlickerSplitContainer1.Panel1.Controls.Contains(m_objDupMailList))
                {
                    isDupMailLoaded = true;
                }
                else
                {
                    isDupMailLoaded = false;
                }
            }
            catch (Exception ex)
            {
                MailExaminer.UserControls.MailsList.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return isDupMailLoaded;
        }
        #endregion

        /// <summary>
        /// This method add the Columns to the dataGridView_MailItems Grid dynamically during the Tab operation
        /// </summary>
        internal void AddColumnsToMailListDataGridView(bool ShowReviewStatus, bool ShowDuplicate, bool IsEvidenceList)
        {
            // With no CalculateDuplicate key in the config, CalDup stays true and the caller's
            // ShowDuplicate value is kept.
            bool CalDup = true;
            try
            {
                // Retrieve the value of the key 'CalculateDuplicate' from configFile.
                if (System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"] != null)
                {
                    // Convert.ToBoolean accepts only "true" or "false" (case-insensitive). Any
                    // other value throws into the catch before ClearGridViewRows, so no columns
                    // are added.
                    CalDup = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"]);
                    // Writes the config value into the global MessageClass flag and overrides the
                    // caller's ShowDuplicate, so the config always wins over the argument.
                    MailExaminer.Classes.MessageClass.CalculateDuplicate = CalDup;
                    ShowDuplicate = CalDup;
                }
                // Rows are cleared before the column set is rebuilt for the new tab.
                ClearGridViewRows();
                // Select all column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SELECT_ALL, "", true, Mail_DataStore.ColumnType.Checkbox, ref this.dataGridView_MailItems);
                // Attachment Boolean column 
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ISATTACHMENT, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Attachment column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ATTACHMENT, "", true, Mail_DataStore.ColumnType.Image, ref this.dataGridView_MailItems);
                // Duplicate Boolean column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ISDUPLICATE, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Duplicate column
                if (CalDup)
                {
                    // Example: key absent gives CalDup true, so DUPLICATE shows exactly when the
                    // caller passed ShowDuplicate true. Key "false" hides it whatever was passed.
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.DUPLICATE, "", ShowDuplicate, Mail_DataStore.ColumnType.Image, ref this.dataGridView_MailItems);
                }
                else
                {
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.DUPLICATE, "", false, Mail_DataStore.ColumnType.Image, ref this.dataGridView_MailItems);
                }
                // To add the Privilage column and to make it invisible for Normal cases.
                // Privilage Boolean column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ISPRIVILEGE, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Privilage column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.PRIVILEGE, "", Features.IsPrivilagesView, Mail_DataStore.ColumnType.Image, ref this.dataGridView_MailItems);
                // Subject column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SUBJECT, Column_Display.MailsGridColDispNames.SUBJECT, true, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // From Column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.FROM, Column_Display.MailsGridColDispNames.FROM, true, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // To column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.TO, Column_Display.MailsGridColDispNames.TO, true, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Sent column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SENT_DT, Column_Display.MailsGridColDispNames.SENT, true, Mail_DataStore.ColumnType.DateTime, ref this.dataGridView_MailItems);
                // Recieved column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.RECEIVED_DT, Column_Display.MailsGridColDispNames.RECEIVED, true, Mail_DataStore.ColumnType.DateTime, ref this.dataGridView_MailItems);
                // Size column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SIZE, Column_Display.MailsGridColDispNames.SIZE, true, Mail_DataStore.ColumnType.Double, ref this.dataGridView_MailItems);
                // MD5 column
                if (MailExaminer.Classes.MessageClass.CalculateMd5Value)
                {
                    // The MD5 column is added in both branches and only its visibility changes, so
                    // later lookups by name, such as the header text in OnBindingComplete, still
                    // find it.
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.MD5, Column_Display.MailsGridColDispNames.MD5, true, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                }
                else
                {
                    // Hidden rather than omitted when MD5 calculation is off.
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.MD5, Column_Display.MailsGridColDispNames.MD5, false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                }
                // Review Status
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.REVIEW_STATUS, "", ShowReviewStatus, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Comments column
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.COMMENTS, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // CompleteMailID
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // IsUnread
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ISUNREAD, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                //IsDeleted
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.ISDELETED, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);

                // These hidden columns carry data, not display. COMPLETE_MAIL_ID, for example, is
                // the key UpdateGridWithReviewedFile uses to match review rows.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Stored hidden alongside the other data columns so each row keeps its file path.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.FILEPATH, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Stored hidden so each row keeps its folder path.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.FOLDERPATH, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                //for Image MD5
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.READER_MD5, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Kept hidden as a DateTime column, separate from the visible Sent and Received
                // columns.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, "", false, Mail_DataStore.ColumnType.DateTime, ref this.dataGridView_MailItems);

                // IMPORTANCE is added only for the evidence list, so in other tabs the column may
                // not exist. That is why OnBindingComplete null-checks it.
                if (IsEvidenceList == true)
                {
                    // Hidden even when added; OnBindingComplete also forces it invisible.
                    Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.IMPORTANCE, "", false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                }

                // These text columns share their display names with SENT_DT and RECEIVED_DT but
                // stay hidden, so only the DateTime versions are visible.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.SENT, Column_Display.MailsGridColDispNames.SENT, false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);
                // Same as SENT: hidden text copy of the received value.
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.MailsDTCols.RECEIVED, Column_Display.MailsGridColDispNames.RECEIVED, false, Mail_DataStore.ColumnType.TextBox, ref this.dataGridView_MailItems);

                // Turns on the grid's handling of unread and deleted rows. The two column names
                // below tell it which columns hold those flags, and they exist only once the
                // columns above have been added.
                this.dataGridView_MailItems.IsMainTainUnReadProperty = true;
                this.dataGridView_MailItems.IsMainTainDeletedProperty = true;

                // Points the grid's unread handling at the ISUNREAD column added above.
                this.dataGridView_MailItems.ReadDTColumnName = Mail_DataStore.MailsDTCols.ISUNREAD;
                // Points the grid's deleted handling at the ISDELETED column added above.
                this.dataGridView_MailItems.DeletedDTColumnName = Mail_DataStore.MailsDTCols.ISDELETED;
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "AddColumnsToMailListDataGridView", ex);
            }
        }

        /// <summary>
        /// Method to update the data grid view of the evidence list (if any reviewed mail present), 
        /// when a Tag is Added\Removed
        /// </summary>
        internal void m_objBusibessLogic_UpdateGridView()
        {
            try
            {
                // When called off the UI thread, the method re-posts itself with BeginInvoke and
                // returns at once. The grid update and refresh then happen later on the UI thread,
                // not before this call returns.
                if (this.InvokeRequired)
                {
                    BeginInvoke(new UpdateDataGridView(m_objBusibessLogic_UpdateGridView));
                }
                else
                {
                    // UpdateSysGridView runs first and Refresh follows, so the repaint shows the
                    // updated grid.
                    this.dataGridView_MailItems.UpdateSysGridView();
                    this.dataGridView_MailItems.Refresh();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusibessLogic_UpdateGridView", ex);
            }
        }

        /// <summary>
        /// Method to update the Comments and Importance of the Last Review for the already reviewed files 
        /// </summary>
        internal void UpdateGridWithReviewedFile()
        {
            try
            {
                String strMailID = string.Empty;
                DataRow[] matchedRows = null;
                // Runs only when IsConversationViewAdded reports no visible conversation view in
                // Panel1.
                if (!IsConversationViewAdded())
                {
                    // Update the Comments and Importance of the Last Review for the already reviewed files if exists
                    foreach (DataRow dr in this.dataGridView_MailItems.m_dtCacheSource.Rows)
                    {
                        // Convert.ToString turns a DBNull ID into an empty string, which then
                        // matches only review rows whose ID is also empty.
                        strMailID = Convert.ToString(dr[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);

                        // Single quotes are doubled so the ID is a valid DataTable.Select string
                        // literal. Example: ab'c becomes the filter COMPLETE_MAIL_ID='ab''c'.
                        matchedRows = m_objBusinessLogic.ReviewMailDT.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strMailID.Replace("'", "''") + "'");
                        // When several review rows share an ID, only the first returned by Select
                        // is copied.
                        if (matchedRows != null && matchedRows.Length > 0)
                        {
                            // These writes go to the cached DataTable row, not the grid cell. If
                            // IMPORTANCE in the review row is DBNull, Convert.ToBoolean throws,
                            // and the whole loop ends in the catch.
                            dr[Mail_DataStore.MailsDTCols.COMMENTS] = Convert.ToString(matchedRows[0][Mail_DataStore.MailsDTCols.COMMENTS]);
                            dr[Mail_DataStore.MailsDTCols.IMPORTANCE] = Convert.ToBoolean(matchedRows[0][Mail_DataStore.MailsDTCols.IMPORTANCE]);
                            dr[Mail_DataStore.MailsDTCols.REVIEW_STATUS] = Convert.ToString(matchedRows[0][Mail_DataStore.MailsDTCols.REVIEW_STATUS]);
                            bool isImp = Convert.ToBoolean(matchedRows[0][Mail_DataStore.MailsDTCols.IMPORTANCE]);
                        }
                    }

                    // This query reads the displayed grid rows, not the cache, and keeps those
                    // whose REVIEW_STATUS equals MessageClass.ReviewStatus.ReviewClose.
                    IEnumerable<DataGridViewRow> objs = dataGridView_MailItems.Rows.Cast<DataGridViewRow>()
                                        .Where(p => Convert.ToString(p.Cells[Mail_DataStore.MailsDTCols.REVIEW_STATUS].Value) == MessageClass.ReviewStatus.ReviewClose);

                    int count = objs.Count();
                    if (count > 0)
                    {
                        // Same predicate as above. The query is lazy, so it is evaluated again
                        // here when the loop runs.
                        IEnumerable<DataGridViewRow> dgvRowsOfDistinctMailsOnly = dataGridView_MailItems.Rows.Cast<DataGridViewRow>()
                                                    .Where(p => Convert.ToString(p.Cells[Mail_DataStore.MailsDTCols.REVIEW_STATUS].Value) == MessageClass.ReviewStatus.ReviewClose);

                        foreach (DataGridViewRow row in dgvRowsOfDistinctMailsOnly)
                        {
                            // Rows with a closed review are shown in red strikeout. The font is
                            // derived from this control's font with only the style changed.
                            row.DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                            row.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                        } 
                    }
                }
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "UpdateGridWithReviewedFile", ex);
            }
        }

        public void initLocalizationStrings()
        {
            try
            {
                // The preview tab control receives the selected language before ChangeLanguage
                // updates the rest of this control.
                this.m_sysMailPreviewTabControl.OnLanguageChanged(MessageClass.str_SelectedLanguage);
                ChangeLanguage();
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "initLocalizationStrings", ex);
            }
        }

        /// <summary>
        /// This method will return the total row count of the conversation view if the Conversation view 
        /// module is present in the MailList.
        /// </summary>
        public int GetConversationViewRowsCount()
        {
            int totalRowsCount = 0;
            try
            {
                // Returns 0 if the conversation view call throws, so callers cannot tell a failure
                // from an empty view.
                totalRowsCount = m_objConversationView.GetTotalRowsCount();
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "GetConversationViewRowsCount", ex);
            }
            return totalRowsCount;
        }

        /// <summary>
        /// Like DataGridViewRow.Cells["CellName"].Value, this function will return the cell value present in the conversation
        /// view row.
        /// </summary>
        internal object GetCellValueOfConversationViewRow(string ColumnName, int RowIndex)
        {
            object objCellValue = null;
            try
            {
                // An empty or null column name, or a row index of -1, returns null without asking
                // the conversation view. Other negative indexes are passed on, and any error they
                // raise is logged, giving null.
                if (!string.IsNullOrEmpty(ColumnName) && RowIndex != -1)
                {
                    objCellValue = m_objConversationView.GetCellValue(RowIndex, ColumnName);
                }
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "GetCellValueOfConversationViewRow", ex);
            }
            return objCellValue;
        }

      

        public void OnDataBindingComplete()
        {
            try
            {

                // Invoke is synchronous, so a background caller waits until formatting is done.
                // m_objBusibessLogic_UpdateGridView, by contrast, uses BeginInvoke and does not
                // wait.
                if (this.InvokeRequired)
                {
                    Invoke(new OnDataBindingCompleted(this.OnBindingComplete), this.dataGridView_MailItems);
                }
                else
                {
                    this.OnBindingComplete(this.dataGridView_MailItems);
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged under the name
                // dataGridView_MailItems_DataBindingComplete, not OnDataBindingComplete.
                MailsList.m_objLogFile.LogError(CLASS_NAME, "dataGridView_MailItems_DataBindingComplete", ex);
            }
        }

        /// <summary>
        /// The parameter shares its name with the grid field and hides it, so every step below acts
        /// on the grid that was passed in.
        /// </summary>
        private void OnBindingComplete(DataGridView dataGridView_MailItems)
        {
            DataGridViewCellStyle invisible = null;
            try
            {
                // A null grid or one with no columns yet is left untouched.
                if (dataGridView_MailItems != null && dataGridView_MailItems.Columns.Count > 0)
                {
                    // Fill mode spreads the free width over the text columns. The icon columns
                    // below are given fixed widths and set not resizable so they keep that size.
                    dataGridView_MailItems.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    invisible = new DataGridViewCellStyle();
                    invisible.ForeColor = Color.Transparent;
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL] != null)
                    {                        
                        // The select-all column gets no header text and the fixed width
                        // SelectAllColumnWidth, and cannot be resized.
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].HeaderText = "";
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Width = SelectAllColumnWidth;
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Resizable = DataGridViewTriState.False;
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Width = SelectAllColumnWidth;
                    }

                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Visible = false;
                    }

                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT] != null)
                    {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].Resizable = DataGridViewTriState.False;
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].HeaderText = "";
                        // Fixed widths are 20 px for attachment and 22 px for duplicate and
                        // privilege, room for the 16x16 header icons added further down.
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT].Width = 20;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE].Resizable = DataGridViewTriState.False;
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE].HeaderText = "";
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE].Width = 22;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE].Resizable = DataGridViewTriState.False;
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE].HeaderText = "";
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE].Width = 22;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.IMPORTANCE] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.IMPORTANCE].Visible = false;
                    }
                    // Outside the evidence-list context, the comments, importance and
                    // review-status columns are hidden. COMMENTS and REVIEW_STATUS are indexed
                    // without a null check, so they must already have been added by
                    // AddColumnsToMailListDataGridView.
                    if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
                    {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.COMMENTS].Visible = false;
                        
                        if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.IMPORTANCE] != null)
                         {
                            dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.IMPORTANCE].Visible = false;
                        }
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.REVIEW_STATUS].Visible = false;
                    }
                    // Header texts are reapplied from Column_Display on each binding, so the
                    // current display names show after a rebind. Received and sent headers are set
                    // on both the text columns and the DateTime columns.
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SUBJECT] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SUBJECT].HeaderText = Column_Display.MailsGridColDispNames.SUBJECT;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.FROM] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.FROM].HeaderText = Column_Display.MailsGridColDispNames.FROM;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.TO] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.TO].HeaderText = Column_Display.MailsGridColDispNames.TO;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SIZE] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SIZE].HeaderText = Column_Display.MailsGridColDispNames.SIZE;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.RECEIVED] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.RECEIVED].HeaderText = Column_Display.MailsGridColDispNames.RECEIVED;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SENT] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SENT].HeaderText = Column_Display.MailsGridColDispNames.SENT;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.RECEIVED_DT] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.RECEIVED_DT].HeaderText = Column_Display.MailsGridColDispNames.RECEIVED;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SENT_DT] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.SENT_DT].HeaderText = Column_Display.MailsGridColDispNames.SENT;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.REVIEW_STATUS] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.REVIEW_STATUS].HeaderText = Column_Display.MailsGridColDispNames.REVIEW_STATUS;
                    }
                    if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.MD5] != null)
                     {
                        dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.MD5].HeaderText = Column_Display.MailsGridColDispNames.MD5;
                    }

                    bool ColumnBoolForPBox = false;
                    bool ColumnBoolForChkBox = false;
                    // The two out flags decide below whether addCheckBox and the header icon boxes
                    // are skipped on this binding.
                    CheckGridColumnForPBoxNChkBox(out ColumnBoolForPBox, out ColumnBoolForChkBox);

                    // The duplicate-mail list, if one exists, refreshes its language on each
                    // binding.
                    if (m_objDupMailList != null)
                    {
                        m_objDupMailList.ChangeLanguage();
                    }

                    if (!ColumnBoolForChkBox)
                    {
                        // addCheckBox runs only when CheckGridColumnForPBoxNChkBox reports the
                        // check-box flag as false.
                        this.addCheckBox();
                    }

                    if (!ColumnBoolForPBox)
                    {
                        // Indexes 2, 4 and 6 are the positions of ATTACHMENT, DUPLICATE and
                        // PRIVILEGE in the order AddColumnsToMailListDataGridView adds them:
                        // select-all at 0, then each flag column followed by its image column.
                        // Changing that order moves the icons onto the wrong headers.
                        AddImageToDataGridViewColumnHeader(dataGridView_MailItems, 2, "pict_Attachment", MailExaminer.Properties.Resources.Attachment);
                        // DUPLICATE is indexed here without a null check, so this relies on the
                        // column having been added, which AddColumnsToMailListDataGridView does in
                        // every branch.
                        if (dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE].Visible)
                        {
                            AddImageToDataGridViewColumnHeader(dataGridView_MailItems, 4, "pict_Duplicate", MailExaminer.Properties.Resources.Duplicate);
                        }
                            // The lock icon follows the same Features.IsPrivilagesView flag that
                            // set the PRIVILEGE column's visibility.
                            if (MailExaminer.Classes.Features.IsPrivilagesView)
                            {
                                AddImageToDataGridViewColumnHeader(dataGridView_MailItems, 6, "pict_Lock", MailExaminer.Properties.Resources.Lock);
                            }
                        
                     }
                    // Update forces a synchronous repaint of invalid areas, Refresh repaints the
                    // whole grid, and then the selected folder's default font is restored.
                    dataGridView_MailItems.Update();
                    dataGridView_MailItems.Refresh();
                    SetDefaultFontOfSelectedFolder();
                }
            }
            catch (Exception ex)
            {
                MailsList.m_objLogFile.LogError(CLASS_NAME, "OnBindingComplete", ex);
            }
        }

        /// <summary>
        /// Places a 16x16 PictureBox as a child control of the grid, over the given column's header
        /// cell. Its name lets it be found in the grid's Controls, and clicks go to
        /// m_pictBox_Click. Its position is set once here, from where the header is at the moment
        /// of the call.
        /// </summary>
        internal void AddImageToDataGridViewColumnHeader(DataGridView dataGridView, int ColumnIndex, string ColumnName, Image objImage)
        {
            try
            {
                System.Drawing.Rectangle rectangleObj;
                PictureBox pictBox;

                // Row index -1 selects the header cell, and cutOverflow true clips the rectangle
                // to the visible part. A column that is not displayed gives an empty rectangle,
                // which puts the icon at (0, 3).
                rectangleObj = dataGridView.GetCellDisplayRectangle(ColumnIndex, -1, true);
                pictBox = new System.Windows.Forms.PictureBox();

                pictBox.Name = ColumnName;
                pictBox.Width = 16;
                pictBox.Height = 16;
                pictBox.Image = objImage;
                pictBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
                pictBox.BackColor = Color.Transparent;
                // The 3-pixel vertical offset moves the icon down inside the header cell.
                pictBox.Location = new System.Drawing.Point(rectangleObj.Location.X, rectangleObj.Location.Y + 3);
                pictBox.Click += new EventHandler(m_pictBox_Click);
                dataGridView.Controls.Add(pictBox);
            }
            catch (Exception ex)
            {
                // Errors are logged under the name addAttachmentImage, whatever icon was being
                // added.
                MailsList.m_objLogFile.LogError(CLASS_NAME, "addAttachmentImage", ex);
            }
        }
    }
}

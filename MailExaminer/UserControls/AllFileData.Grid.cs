/*
 * Builds and fills the file grid and the dashboard log grid of the AllFileData control, and
 * answers queries about the files it lists. The grid is bound to m_objAllPresenter.AllFileDT, and
 * every row operation (adding files, updating cells, removing, clearing) goes through that
 * presenter table rather than through grid cells. LoadFileToGridView fills the table from the
 * business layer for the current case, and the Add methods append new file values to it. Most
 * queries filter rows on the Status and Type columns against FileScanStatus descriptions and
 * MessageClass.E01. After changes, UpdateSysGridView refreshes the grid and the case summary
 * labels and metro view are recomputed from the same table.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Collections.Generic;

using MailExaminer.Classes;
using SysFramework.Tools.SysDataGridView;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;


namespace MailExaminer.UserControls
{
    public partial class AllFileData : System.Windows.Forms.UserControl
    {
        #region "Creation"

        /// <summary>
        /// This method is used to CreateGridColumn_AllE01File
        ///
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void CreateGridColumn_AllE01File(ref SysPropertyGridView dgv_AllFileInfo)
        {
            string MethodName = "CreateGridColumn_AllFile";
            try
            {

                // The column names given here (CheckBox, Status, Type, FilePath and the rest) are
                // the keys that later DataTable filters and cell lookups in this file use, so
                // renaming one means changing those lookups too. The CheckBox and Status_Message
                // columns get an empty header text.
                Mail_DataStore.AddColumnsToDataGridView("CheckBox", "", false, Mail_DataStore.ColumnType.Checkbox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("FilePath", Column_Display.AllE01FileColumn_DisplayName.FILEPATH, false, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("FileName", Column_Display.AllE01FileColumn_DisplayName.FILENAME, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("Size", Column_Display.AllE01FileColumn_DisplayName.SIZE, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("Type", Column_Display.AllE01FileColumn_DisplayName.TYPE, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);


                Mail_DataStore.AddColumnsToDataGridView("ScanMode", Column_Display.AllE01FileColumn_DisplayName.SCANMODE, false, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("Percent", Column_Display.AllE01FileColumn_DisplayName.PERCENT, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("Status", Column_Display.AllE01FileColumn_DisplayName.STATUS, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("Status_Message", "", false, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("FileCount", Column_Display.AllE01FileColumn_DisplayName.FILECOUNT, true, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("E01FilePath", "", false, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Mail_DataStore.AddColumnsToDataGridView("ReaderType", "", false, Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);

                // Sizes are in pixels. The CheckBox and FilePath columns are also locked against
                // user resizing, so CheckBox always stays at 18.
                dgv_AllFileInfo.Columns["CheckBox"].Width = 18;
                dgv_AllFileInfo.Columns["Size"].Width = 60;
                dgv_AllFileInfo.Columns["FilePath"].Resizable = DataGridViewTriState.False;
                dgv_AllFileInfo.Columns["CheckBox"].Resizable = DataGridViewTriState.False;

                // The mode is set before the height, so the 20 pixel header height is not replaced
                // by automatic sizing.
                dgv_AllFileInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgv_AllFileInfo.ColumnHeadersHeight = 20;

                // Row headers keep a fixed width that users cannot drag.
                dgv_AllFileInfo.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;



            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }

        }
        /// <summary>
        /// This method is used to CreateGridColumn_DashBoardLogs
        ///
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void CreateGridColumn_DashBoardLogs()
        {
            string MethodName = "CreateGridColumn_DashBoardLogs";
            try
            {

                // EventTime_Format and EventTime take the same display name, so both carry the
                // same header text. The fourth argument differs between them.
                Mail_DataStore.AddColumnsToDataGridView("Category", Column_Display.DashBoardLogs_DisplayName.CATEGORY, true, Mail_DataStore.ColumnType.TextBox, ref dgv_LastUpdatesLogs);
                Mail_DataStore.AddColumnsToDataGridView("EventTime_Format", Column_Display.DashBoardLogs_DisplayName.EVENTTIME, true, Mail_DataStore.ColumnType.TextBox, ref dgv_LastUpdatesLogs);
                Mail_DataStore.AddColumnsToDataGridView("EventTime", Column_Display.DashBoardLogs_DisplayName.EVENTTIME, false, Mail_DataStore.ColumnType.TextBox, ref dgv_LastUpdatesLogs);
                Mail_DataStore.AddColumnsToDataGridView("Description", Column_Display.DashBoardLogs_DisplayName.DESCRIPTION, true, Mail_DataStore.ColumnType.TextBox, ref dgv_LastUpdatesLogs);

                // Category is fixed at 50 pixels and cannot be resized, and EventTime_Format
                // starts at 80.
                dgv_LastUpdatesLogs.Columns["Category"].Width = 50;
                dgv_LastUpdatesLogs.Columns["EventTime_Format"].Width = 80;
                dgv_LastUpdatesLogs.Columns["Category"].Resizable = DataGridViewTriState.False;
                dgv_LastUpdatesLogs.Columns["Description"].Resizable = DataGridViewTriState.False;
                dgv_LastUpdatesLogs.Columns["EventTime"].Resizable = DataGridViewTriState.False;


                // As in the file grid, the header height is set after the mode so that the value
                // of 20 takes effect.
                dgv_LastUpdatesLogs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgv_LastUpdatesLogs.ColumnHeadersHeight = 20;

                dgv_LastUpdatesLogs.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }

        }

        #endregion

        #region "Change language"

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ChangeLanguage()
        {
            string MethodName = "ChangeLanguage";
            ToolTip ttOpenFile = null;
            ToolTip ttViewCase = null;
            string TooltipMessage = null;
            try
            {
                // Every visible caption is read from LocalManager for
                // MessageClass.str_SelectedLanguage, so calling this again after the language
                // changes relabels the control.
                btnViewAll.Text = LocalManager.GetString("ALLFILE_BUTTON_VIEW_ALL", MessageClass.str_SelectedLanguage);
                btnViewSingle.Text = LocalManager.GetString("ALLFILE_BUTTON_VIEW_SINGLE", MessageClass.str_SelectedLanguage);
                lblNoteFileSelected.Text = LocalManager.GetString("ALLFILE_LABLE_NOTE", MessageClass.str_SelectedLanguage);
                chkboxAutoRefresh.Text = LocalManager.GetString("ALLFILE_CKBOX_AUTO_REFRESH", MessageClass.str_SelectedLanguage);
                // The note text is reused as the tooltip for both view buttons, so btnViewSingle
                // and btnViewAll show the same hint.
                TooltipMessage = LocalManager.GetString("ALLFILE_LABLE_NOTE", MessageClass.str_SelectedLanguage);

                tbPageFileNames.Text = LocalManager.GetString("ALLFILE_TAB_FILE", MessageClass.str_SelectedLanguage);
                tbPageDashBoard.Text = LocalManager.GetString("ALLFILE_TAB_DASHBOARD", MessageClass.str_SelectedLanguage);

                ttOpenFile = new ToolTip();
                ttOpenFile.SetToolTip(btnViewSingle, TooltipMessage);

                ttViewCase = new ToolTip();
                ttViewCase.SetToolTip(btnViewAll, TooltipMessage);

                // The four chart captions are fixed English strings and do not change with the
                // selected language.
                lblBar_Mail_Duration.Text = "Mails Time Line ";
                lblBar_MailsType_Count.Text = "Recent Activities ";
                lblPie_Attach_Category.Text = "Attachment Categories";
                lblPieAttach_Mails_Count.Text = "Mails Categories";

                // Each assignment looks up a column by name, so every name used here has to exist
                // in dgv_AllFileInfo. If a lookup throws, the catch logs it and the header
                // assignments after it are skipped. These headers come from
                // AllFileColumn_DisplayName.
                dgv_AllFileInfo.Columns["FilePath"].HeaderText = Column_Display.AllFileColumn_DisplayName.FILEPATH;
                dgv_AllFileInfo.Columns["FileName"].HeaderText = Column_Display.AllFileColumn_DisplayName.FILENAME;
                dgv_AllFileInfo.Columns["Size"].HeaderText = Column_Display.AllFileColumn_DisplayName.SIZE;
                dgv_AllFileInfo.Columns["Type"].HeaderText = Column_Display.AllFileColumn_DisplayName.TYPE;

                dgv_AllFileInfo.Columns["ScanMode"].HeaderText = Column_Display.AllFileColumn_DisplayName.SCANMODE;
                dgv_AllFileInfo.Columns["Status"].HeaderText = Column_Display.AllFileColumn_DisplayName.STATUS;
                dgv_AllFileInfo.Columns["Percent"].HeaderText = Column_Display.AllFileColumn_DisplayName.PERCENT;
                dgv_AllFileInfo.Columns["MailCount"].HeaderText = Column_Display.AllFileColumn_DisplayName.MAILCOUNT;
                dgv_AllFileInfo.Columns["ScanStartTime"].HeaderText = Column_Display.AllFileColumn_DisplayName.STARTTIME;
                dgv_AllFileInfo.Columns["ScanEndTime"].HeaderText = Column_Display.AllFileColumn_DisplayName.ENDTIME;


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            ttOpenFile = null;
            ttViewCase = null;
            TooltipMessage = null;
        }

        /// <summary>
        /// This method is used to LoadFileToGridView
        ///
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void LoadFileToGridView(object obj)
        {
            string MethodName = "LoadFileToGridView";

            DataSet DS = null;
            DataTable DT = null;
            Dictionary<string, object> m_dictSupportedSourceTypes = null;

            try
            {

                // The auto-refresh timer is started before any data is read, so it keeps running
                // even if the load below throws and is only logged.
                TimeAutoRefresh.Start();
                m_objLogFile.LogWarning("************Timer Starts****************");

                // Fetches the source files of the case held in MessageClass.i_CurrentCaseID. Only
                // the first table of the returned DataSet is used.
                DS = m_objBusinessLogic.getSourceFiles_Case(MessageClass.i_CurrentCaseID);

                // The supported-type dictionary is fetched on every call, including when the case
                // has no files, and is passed to the presenter for each row that is added.
                m_dictSupportedSourceTypes = m_objBusinessLogic.GetAllSupportedSourceTypesDictionary();
                if (DS != null && DS.Tables.Count > 0)
                {
                    DT = DS.Tables[0];

                    #region "InitialLoad"

                    // The presenter gets the whole server table first, deleted rows included. Only
                    // the loop below decides which rows reach AllFileDT.
                    m_objAllPresenter.UpdateSrcFilesDT_Server(DT);
                    
                    if (DT != null && DT.Rows.Count > 0)
                    {
                        for (int i = 0; i < DT.Rows.Count; i++)
                        {
                            // A row is skipped only when its ScanStatus text equals the Deleted
                            // description. A DBNull status converts to an empty string, so such a
                            // row is still added.
                            if (Convert.ToString(DT.Rows[i]["ScanStatus"]) != MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Deleted))
                                m_objAllPresenter.AddRowsToAllFileDT(DT.Rows[i], m_dictSupportedSourceTypes);
                        }
                    }

                    #endregion

                }

                // Runs whether or not any rows were loaded. UpdateCaseInfo then recomputes the
                // summary from AllFileDT.
                Refresh_Sort_UI();
                UpdateCaseInfo();
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }


        }

        /// <summary>
        /// This method is used to UpdateCaseInfo
        ///
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void UpdateCaseInfo()
        {
            string MethodName = "UpdateCaseInfo";

            try
            {
                // When called from a worker thread, the method marshals itself onto the UI thread
                // through Invoke and waits for it to finish. Only the UI-thread pass touches the
                // labels.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateUI(UpdateCaseInfo));
                }
                else
                {
                    // The FileSize from the case details is replaced by the total computed from
                    // AllFileDT, so the metro view shows the size of the rows currently loaded.
                    MessageClass.CaseDetailsUI objCaseDetail = GetCaseFileDetails(MessageClass.i_CurrentCaseID);
                    objCaseDetail.FileSize = GetTotalFilesSizeOfCase();
                    lblCaseNameValue.Text = objCaseDetail.CaseName;
                    lblCreatedDateData.Text = objCaseDetail.CreatedOn;
                    lblInvestValue.Text = objCaseDetail.Investigator;
                    m_objMetroView.setValue(objCaseDetail.FileCount, objCaseDetail.MailCount, objCaseDetail.CompletedCount, objCaseDetail.FileSize);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }

        /// <summary>
        /// This method is used to AddFileToGridView
        ///
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void AddFileToGridView(Dictionary<string, MessageClass.XMLFileValues> p_objValues)
        {
            string MethodName = "AddFileToGridView";
            MessageClass.CaseDetailsUI p_objCaseDetailUI = null;
            try
            {
                // Unlike AddFileToE01GridView, this method also starts the auto-refresh timer. It
                // sets labels directly without an InvokeRequired check, so it has to be called on
                // the UI thread.
                TimeAutoRefresh.Start();
                m_objLogFile.LogWarning("************Timer Starts****************");
                if (p_objValues != null)
                {

                    if (p_objValues.Count > 0)
                    {
                        foreach (string Key in p_objValues.Keys)
                        {
                            // Every incoming file starts at "0 %". Because the dictionary values
                            // are modified in place, the caller's objects change too.
                            p_objValues[Key].Percent = "0 %";

                            m_objAllPresenter.AddFileToDT(p_objValues[Key]);
                        }
                        // The grid refresh and row colouring run only when at least one file was
                        // added. A null or empty dictionary skips straight to the summary update.
                        dgv_AllFileInfo.UpdateSysGridView();
                        SetColorToGridViewRows(ref dgv_AllFileInfo);
                    }

                }
                // The case summary is refreshed even when nothing was added, so this method also
                // serves as a summary refresh.
                p_objCaseDetailUI = GetCaseFileDetails(MessageClass.i_CurrentCaseID);
                p_objCaseDetailUI.FileSize = GetTotalFilesSizeOfCase();


                lblCaseNameValue.Text = p_objCaseDetailUI.CaseName;
                lblCreatedDateData.Text = p_objCaseDetailUI.CreatedOn;
                lblInvestValue.Text = p_objCaseDetailUI.Investigator;
                m_objMetroView.setValue(p_objCaseDetailUI.FileCount, p_objCaseDetailUI.MailCount, p_objCaseDetailUI.CompletedCount, p_objCaseDetailUI.FileSize);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void AddFileToE01GridView(Dictionary<string, MessageClass.XMLFileValues> p_objValues)
        {
            string MethodName = "AddFileToE01GridView";
            MessageClass.CaseDetailsUI p_objCaseDetailUI = null;
            try
            {
                // Follows the same steps as AddFileToGridView, except that the auto-refresh timer
                // is not started here.
                if (p_objValues != null)
                {

                    if (p_objValues.Count > 0)
                    {
                        foreach (string Key in p_objValues.Keys)
                        {
                            p_objValues[Key].Percent = "0 %";

                            m_objAllPresenter.AddFileToDT(p_objValues[Key]);
                        }
                        dgv_AllFileInfo.UpdateSysGridView();
                        SetColorToGridViewRows(ref dgv_AllFileInfo);
                    }

                }
                p_objCaseDetailUI = GetCaseFileDetails(MessageClass.i_CurrentCaseID);
                p_objCaseDetailUI.FileSize = GetTotalFilesSizeOfCase();



                lblCaseNameValue.Text = p_objCaseDetailUI.CaseName;
                lblCreatedDateData.Text = p_objCaseDetailUI.CreatedOn;
                lblInvestValue.Text = p_objCaseDetailUI.Investigator;
                m_objMetroView.setValue(p_objCaseDetailUI.FileCount, p_objCaseDetailUI.MailCount, p_objCaseDetailUI.CompletedCount, p_objCaseDetailUI.FileSize);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }

        }
             
        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void SetCellValueOfDT(string SourceFilePath, string FieldName, object Value)
        {
            try
            {
                // Only the presenter table changes here. No grid refresh happens, so the caller
                // must trigger UpdateSysGridView for the change to show.
                m_objAllPresenter.UpdateCellValueOfDT(SourceFilePath, FieldName, Value);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCellValueOfDT", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void SetCellValueOfDT(string SourceFilePath, Dictionary<string, object> FieldNameAndValue)
        {
            try
            {
                // The dictionary overload applies several field values to the row of one source
                // path in a single presenter call. Like the single-field overload, it does not
                // refresh the grid.
                m_objAllPresenter.UpdateCellValueOfDT(SourceFilePath, FieldNameAndValue);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCellValueOfDT", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal bool IsAllFileScanCompleted()
        {
            string MethodName = "IsAllFileScanCompleted";
            bool IsAllCompleted = false;
            DataView DV=null;
            string filter = null;
            try
            {
                // With no rows, scanning counts as not completed, so an empty case never reports
                // "all done".
                if (m_objAllPresenter.AllFileDT.Rows.Count == 0)
                {
                    return false;
                }
                #region "Performance Improvement"

                // Completed, Terminated and CompletedWithError all count as finished, so a
                // terminated scan does not hold back the all-completed result.
                filter = "Status='"+MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed)+"'" +
                " OR Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Terminated) + "'" +
                " OR Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.CompletedWithError) + "'";

                // The filter is set on a view of its own, so the shared DefaultView bound to the
                // grid keeps every row.
                DV = new DataView(m_objAllPresenter.AllFileDT);
                DV.RowFilter = filter;
                // The result is true only when every row matches a finished status. For example,
                // with 3 rows where 2 are Completed and 1 is Scanning, the filtered count is 2,
                // which is not 3, so the result is false. An exception also leaves the result
                // false.
                if (DV.ToTable().Rows.Count == m_objAllPresenter.AllFileDT.Rows.Count)
                {
                    IsAllCompleted = true;
                }
                #endregion
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }

            return IsAllCompleted;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal string GetTotalFilesSizeOfCase()
        {
            string MethodName = "GetTotalFilesSizeOfCase";
            double pSize = 0;
            double Size = 0;
            string format = "0.0";
            string Value = null;
            try
            {
                // With no rows the method returns the initial "0.0". Once any row exists, the
                // result uses two decimals instead.
                if (m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    for (int i = 0; i < m_objAllPresenter.AllFileDT.Rows.Count; i++)
                    {
                        Value = Convert.ToString(m_objAllPresenter.AllFileDT.Rows[i]["Size"]);
                        // A Size value that is empty or not numeric parses as 0 and adds nothing
                        // to the sum.
                        double.TryParse(Value, out  Size);
                        pSize += Size;


                    }
                    // The summed Size values are divided by 1024 and formatted with two decimals.
                    // For example, rows of "512" and "1536" give 2048 / 1024 = 2, returned as
                    // "2.00".
                    pSize = pSize / (1024);
                    format = pSize.ToString("F2");

                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return format;
        }

        /// <summary>
        /// To remove Selected Row
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        private bool RemoveSelectedItem()
        {

            string MethodName = "RemoveSelectedItem";
            bool IsItemRemoved = false;
            DataRow drFile = null;
            int RowIndex;
            try
            {
                
                // Uses the index of the first selected grid row to pick the AllFileDT row at the
                // same position, so this relies on grid rows lining up with table row order.
                if (dgv_AllFileInfo.RowCount > 0)
                {
                    RowIndex = dgv_AllFileInfo.SelectedRows[0].Index;

                    drFile = m_objAllPresenter.AllFileDT.Rows[RowIndex];

                    // A file whose Status is Scanning is left in place. Any other status lets the
                    // presenter remove the row, and the grid is then refreshed.
                    if (drFile["Status"].ToString() != MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning))
                    {

                        m_objAllPresenter.RemoveSelectedRows(drFile);
                        dgv_AllFileInfo.UpdateSysGridView();
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return IsItemRemoved;


        }


        
        /// <summary>
        /// To get Currently Selected File
        /// </summary>
        /// <param name="FileStatus"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal Dictionary<string, string> GetCurrentlySelectedFile(out string FileStatus)
        {
            Dictionary<string, string> dictCurrenlySelectedFile = new Dictionary<string, string>();
            FileStatus = null;
            try
            {
                // With no selection, the method returns an empty dictionary and FileStatus is
                // null.
                if (dgv_AllFileInfo.SelectedRows != null && dgv_AllFileInfo.SelectedRows.Count > 0)
                {
                    // Only a first selected row with status Completed or CompletedWithError can
                    // produce a dictionary entry. Any other status returns only that status
                    // through FileStatus, with an empty dictionary.
                    if (Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status"].Value) == MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed) ||
                        Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status"].Value) == MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.CompletedWithError))
                    {

                        string filetype = Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Type"].Value);
                        // The E01 check ignores case. A finished row with an empty or E01 type
                        // yields an empty dictionary and leaves FileStatus null.
                        if (!string.IsNullOrEmpty(filetype) && filetype.ToLower() != MessageClass.E01.ToLower())
                        {
                            // The key is the ReaderMD5 cell value and the value is the file type,
                            // so at most one entry is ever returned.
                            dictCurrenlySelectedFile.Add(Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["ReaderMD5"].Value), filetype);
                            FileStatus = Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status"].Value);
                        }

                    }
                    else
                    {
                        FileStatus = Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status"].Value);
                    }
                }
                else
                {
                    FileStatus = null;
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCurrentlySelectedFile", ex);
            }
            return dictCurrenlySelectedFile;
        }

        /// <summary>
        /// To get Currently Selected Row from Grid
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal DataGridViewRow GetCurrentlySelectedRow()
        {
            string MethodName = "GetCurrentlySelectedRow";
            DataGridViewRow dgvRow = null;
            try
            {
                // Returns null when nothing is selected. Callers must check for null before
                // reading cells.
                if (dgv_AllFileInfo.SelectedRows != null && dgv_AllFileInfo.SelectedRows.Count > 0)
                {
                    dgvRow = dgv_AllFileInfo.SelectedRows[0];
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return dgvRow;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal int GetTotalFileCount_CurrentCase()
        {
            string MethodName = "GetTotalFileCount_CurrentCase";
            int TotalFileCount = 0;           
            try
            {              
                // This counts every row in AllFileDT. Rows loaded by LoadFileToGridView already
                // exclude Deleted ones.
                TotalFileCount = m_objAllPresenter.AllFileDT.Rows.Count;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return TotalFileCount;
        }


        /// <summary>
        /// To get Selected Files from grid based on Selection
        /// </summary>
        /// <param name="IsAllE01Selected"></param>
        /// <returns> Path And File Type dictionary</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal Dictionary<string, string> GetSelectedFiles(out bool IsAllE01Selected)
        {
            Dictionary<string, string> SelectedFiles_dict = new Dictionary<string, string>();
            IsAllE01Selected = false;
            try
            {
                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    // Selects checked rows that are not E01. The filter compares the CheckBox
                    // column with Boolean.TrueString, the text "True".
                    DataRow[] dataRows = m_objBusinessLogic.GetRowsFromDataTable(m_objAllPresenter.AllFileDT, "CheckBox='" + Boolean.TrueString + "' AND Type<>'" + MessageClass.E01 + "'");
                    if (dataRows != null && dataRows.Length > 0)
                    {
                        foreach (DataRow dr in dataRows)
                        {
                            try
                            {
                                string FilePath = Convert.ToString(dr["ReaderMD5"]);
                                string FileType = Convert.ToString(dr["Type"]);
                                // Rows are keyed by ReaderMD5. When two checked rows share a key,
                                // the first one's type is kept and later ones are ignored.
                                if (!SelectedFiles_dict.ContainsKey(FilePath))
                                {
                                    SelectedFiles_dict.Add(FilePath, FileType);
                                }
                            }
                            catch (Exception ex)
                            {
                                // If one row fails, the error is logged and the loop moves on to
                                // the remaining rows.
                                m_objLogFile.LogError(CLASS_NAME, "GetSelectedFiles", "foeach", ex);
                            }
                        }
                    }
                    else if (dataRows != null && dataRows.Length == 0)
                    {
                        // IsAllE01Selected becomes true only when no non-E01 row is checked and
                        // the table holds at least one E01 row. The returned dictionary is then
                        // empty.
                        DataRow[] drCurr = m_objBusinessLogic.GetRowsFromDataTable(m_objAllPresenter.AllFileDT, "Type='" + MessageClass.E01 + "'");
                        if (drCurr != null && drCurr.Length > 0)
                        {
                            IsAllE01Selected = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSelectedFiles", ex);
            }
            return SelectedFiles_dict;
        }
        #endregion
        #region"veracrpt changes"

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void SetColumnVisibility(string p_ColumnName, bool p_Visible)
        {
            try
            {

                // An unknown column name is ignored without any error. Refresh repaints the grid
                // so the change shows at once.
                if(this.dgv_AllFileInfo.Columns.Contains(p_ColumnName))
                {

                    dgv_AllFileInfo.Columns[p_ColumnName].Visible = p_Visible;
                    dgv_AllFileInfo.Refresh();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetColumnVisibility", ex);
            }
        }

        
  

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void SetSyncAllVisibility(bool p_Visible)
        {
            try
            {
                // Shows or hides the Sync All link label, and nothing else changes.
                lnklblSyncAll.Visible = p_Visible;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetSyncAllVisibility", ex);
            }
        }
        #endregion

        /// <summary>
        /// To get Ids and File type of the file whose Status is Completed and file type is not E01 and  part of current case.        
        /// </summary>
        /// <returns>File Id and File Type Dictionary</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal Dictionary<string, string> GetAllCompletedFiles_Dic()
        {
            Dictionary<string, string> dictAllFiles = new Dictionary<string, string>();
            try
            {
                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    // Uses the same finished-and-not-E01 filter as GetAllCompletedFiles_DT.
                    // Terminated rows are not included here, unlike in IsAllFileScanCompleted.
                    DataRow[] dataRows = m_objBusinessLogic.GetRowsFromDataTable(m_objAllPresenter.AllFileDT, "(Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed) + "' OR Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.CompletedWithError) + "') AND Type<>'" + MessageClass.E01 + "'");
                    if (dataRows != null)
                    {
                        foreach (DataRow dr in dataRows)
                        {
                            try
                            {
                                string ID = Convert.ToString(dr["ReaderMD5"]);
                                string FileType = Convert.ToString(dr["Type"]);
                                // The ReaderMD5 value is the key, so duplicate IDs keep the first
                                // row's type. A failing row is logged and skipped.
                                if (!dictAllFiles.ContainsKey(ID))
                                {
                                    dictAllFiles.Add(ID, FileType);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "GetAllFiles", "[for each]", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllFiles", ex);
            }
            return dictAllFiles;
        }

        /// <summary>
        /// To get the files whose Status is Completed and file type is not E01 and  part of current case.        
        /// </summary>
        /// <returns>File DataTable</returns>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal DataTable GetAllCompletedFiles_DT()
        {
            DataTable dtAllFiles = new DataTable();
            DataView dv = null;
            try
            {
                // With a null or empty AllFileDT, the method returns a new DataTable with no
                // columns and no rows.
                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    dv = new DataView(m_objAllPresenter.AllFileDT);
                    // The filter is set on a separate DataView, so the DefaultView that the grid
                    // is bound to still shows every row.
                    dv.RowFilter = "(Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed) + "' OR Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.CompletedWithError) + "') AND Type<>'" + MessageClass.E01 + "'";

                    // ToTable builds a new DataTable holding only the matching rows, so callers
                    // can change it without touching AllFileDT.
                    dtAllFiles = dv.ToTable();

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllFiles", ex);
            }
            return dtAllFiles;
        }

        /// <summary>
        /// To remove duplicate by reference
        /// </summary>
        /// <param name="FileObj"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal bool RemoveDuplicateFileFromDic( ref Dictionary<string, MessageClass.XMLFileValues> FileObj)
        {
            string MethodName = "CheckFileIsExistsInDT";
            bool ReMoveDuplicate = false;
            try
            {
                // Each FilePath already in AllFileDT is removed from the caller's dictionary by
                // key, so only paths not yet listed stay in it. The dictionary is changed in
                // place.
                for (int i = 0; i < m_objAllPresenter.AllFileDT.Rows.Count; i++)
                {

                    string FilePath = Convert.ToString(m_objAllPresenter.AllFileDT.Rows[i]["FilePath"]);
                  
                    if (FileObj.ContainsKey(FilePath))
                    {
                        FileObj.Remove(FilePath);
                    }
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return ReMoveDuplicate;
        }
        /// <summary>
        /// To clear Grid View
        /// </summary>

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        internal void ClearGridView()
        {
            string MethodName = "ClearGridView";
            try
            {
                // Replaces the presenter table with a fresh empty one and rebinds the grid to it.
                // Any reference to the old table that was held elsewhere no longer matches the
                // grid.
                m_objAllPresenter.AllFileDT = DataStore.GetEmptyAllFileDT();
                dgv_AllFileInfo.SetVirtualDataSource(m_objAllPresenter.AllFileDT);
                dgv_AllFileInfo.UpdateSysGridView();
                // Resets the completed-file counter together with the table, so counting starts
                // again from zero for the next load.
                m_intPreviouslyCompFile = 0;
                dgv_AllFileInfo.UpdateSysGridView();
                // Also clears the metro summary view, so the case figures do not outlast the
                // emptied grid.
                m_objMetroView.ClearData();
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }
    }
}

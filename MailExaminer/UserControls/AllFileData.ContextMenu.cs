/*
 * Drives the file list of a case view: it builds the grid columns, colours rows and swaps cell
 * types by scan status, and handles the context-menu actions that restart, stop or remove a source
 * file. The grid rows, the presenter's AllFileDT table and the SourceFilesInfo table in the case
 * database are kept in step by matching on the file path. Restart writes a Scanning status to the
 * database and drops a job description into the hot folder, while Stop writes stop values into an
 * indexer's config and sends a custom command to its service. Init must run before any method that
 * reads m_objAllPresenter. The auto-refresh timer reloads the grid only while a case is open.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using DataGridViewLinkCell = System.Windows.Forms.DataGridViewLinkCell;
using DataGridViewRow = System.Windows.Forms.DataGridViewRow;
using DataRow = System.Data.DataRow;
using DataTable = System.Data.DataTable;
using SysDataGridView = SysFramework.Tools.SysDataGridView;
using SysUtil = SysFramework.Tools.SysUtil;

using MailExaminer.Classes;
using Con = MailExaminer.Classes;
using MessageClass = MailExaminer.Classes.MessageClass;

namespace MailExaminer.UserControls
{
    public partial class AllFileData : UserControl
    {
        #region Private methods

        /// <summary>
        /// Turns the Status cell of each row into a link cell when the file is reported corrupted,
        /// and the UploadStatus cell into a link cell only when it shows the Upload action; every
        /// other row gets plain text cells in both columns. Cells are replaced, not restyled, so
        /// the link behaviour follows the current values each time this runs. One exception ends
        /// the whole pass, and rows not yet reached keep their old cell types.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void setHyperLinkToCell()
        {
            try
            {
                for (int i = 0; i < dgv_AllFileInfo.Rows.Count; i++)
                {
                    // Convert.ToString turns a null cell value into an empty string, so empty
                    // cells fall through to the text-cell branches instead of throwing.
                    string status = Convert.ToString(dgv_AllFileInfo.Rows[i].Cells["Status"].Value);
                    string UploadStatus = Convert.ToString(dgv_AllFileInfo.Rows[i].Cells["UploadStatus"].Value);

                    if (status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.PST_File_Is_Corrupted))
                        {
                            // This local link cell and its value are never placed in the grid; the
                            // cell assigned below is a fresh, empty one.
                            DataGridViewLinkCell cellToRemove = new DataGridViewLinkCell();

                            //Set the cell value
                            cellToRemove.Value = status;
                            dgv_AllFileInfo["Status", i] = new DataGridViewLinkCell();

                        }
                        else{
                            dgv_AllFileInfo["Status", i] = new DataGridViewTextBoxCell();
                        }
                        // Equals is called on the converted string, which is never null, so an
                        // empty UploadStatus simply counts as "not Upload".
                        if (!UploadStatus.Equals(MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileUploadAction.Upload)))
                        {
                            dgv_AllFileInfo["UploadStatus", i] = new DataGridViewTextBoxCell();
                        }
                        else{
                            dgv_AllFileInfo["UploadStatus", i] = new DataGridViewLinkCell();
                        }
                 }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "setHyperLinkToCell", exp);
            }
        }
        /// <summary>
        /// Sets each row's text colour from the description in its Status cell: Queued and Suspect
        /// green, Scanning black, Completed blue, Failed red, Cannot_Open_In_This_Format purple.
        /// Rows whose status matches none of these keep whatever DefaultCellStyle they already had.
        /// The ref parameter hides the field of the same name, so only the grid passed in is
        /// coloured.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetColorToGridViewRows(ref SysDataGridView.SysPropertyGridView dgv_AllFileInfo)
        {
            try
            {
                if (dgv_AllFileInfo == null) return;
                for (int i = 0; i < dgv_AllFileInfo.Rows.Count; i++)
                {
                    // The try sits inside the loop so a row that fails is logged and the rest are
                    // still coloured.
                    try
                    {
                        string Status = Convert.ToString(dgv_AllFileInfo.Rows[i].Cells["Status"].Value);

                        if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Queued))
                        {
                            DataGridViewCellStyle _GreenStyle = new DataGridViewCellStyle();
                            _GreenStyle.ForeColor = Color.Green;
                            // The style is copied into a new DataGridViewCellStyle, so each row
                            // owns its own style object rather than sharing one.
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_GreenStyle);
                        }
                        else if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Suspect))
                        {
                            DataGridViewCellStyle _GreenStyle = new DataGridViewCellStyle();
                            _GreenStyle.ForeColor = Color.Green;
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_GreenStyle);
                        }
                        else if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning))
                        {
                            DataGridViewCellStyle _BlackStyle = new DataGridViewCellStyle();
                            _BlackStyle.ForeColor = Color.Black;
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_BlackStyle);
                        }
                        else if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                        {
                            DataGridViewCellStyle _BlueStyle = new DataGridViewCellStyle();
                            _BlueStyle.ForeColor = Color.Blue;
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_BlueStyle);
                        }
                        else if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Failed))
                        {
                            DataGridViewCellStyle _RedStyle = new DataGridViewCellStyle();
                            _RedStyle.ForeColor = Color.Red;
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_RedStyle);
                        }
                        else if (Status == MailExaminer.Classes.MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Cannot_Open_In_This_Format))
                        {
                            DataGridViewCellStyle _PurpleStyle = new DataGridViewCellStyle();
                            _PurpleStyle.ForeColor = Color.Purple;
                            dgv_AllFileInfo.Rows[i].DefaultCellStyle = new DataGridViewCellStyle(_PurpleStyle);
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "SetColorToGridViewRows", "for", exp);
                    }
                }
                // One Refresh after the loop repaints all style changes at once instead of once
                // per row.
                dgv_AllFileInfo.Refresh();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetColorToGridViewRows", exp);
            }
        }

        #region Auto Refresh

        /// <summary>
        /// Only the checked state is acted on: ticking the box starts the refresh timer, and no
        /// other state is handled in this handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void chkboxAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            string METHOD_NAME = "chkboxAutoRefresh_CheckedChanged";
            try
                {
               
                    if (chkboxAutoRefresh.Checked)
                    {
                        TimeAutoRefresh.Start();
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Each tick reuses the Refresh button handler, but only while a case ID is set, so no
        /// reload is attempted when no case is open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimeAutoRefresh_Tick(object sender, EventArgs e)
        {
            string METHOD_NAME = "TimeAutoRefresh_Tick";
            try
            {
                if (!string.IsNullOrEmpty(MailExaminer.Classes.MessageClass.i_CurrentCaseID))
                {
                    btnRefresh_Click(sender, e);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }
        #endregion Auto Refresh

        #region CMD Symbol Clicks

        /// <summary>
        /// Re-queues the selected file for scanning after the user confirms. The SourceFilesInfo
        /// row whose SrcFileName equals the grid's FilePath is reset first, and then a one-entry
        /// job keyed by that path is written as XML to the hot folder. If a step throws, the later
        /// steps are skipped and the error is logged, so the database can already show Scanning
        /// with no job file written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_Restart_Click(object sender, EventArgs e)
        {
            string METHOD_NAME = "m_Restart_Click";
            string filePath = string.Empty;
            string readerName = string.Empty;
            string ScanType = string.Empty;
            try
            {
                DialogResult dlgrst = SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_RESTARTSCANNING_CONFIRMATION,
                                                   SysFramework.Tools.Choice.OkCancel, SysFramework.Tools.IconType.Question);
                // Work goes ahead only when the alert returns Yes; any other result leaves the
                // grid and database untouched.
                if (dlgrst == System.Windows.Forms.DialogResult.Yes)
                {
                    Dictionary<string, MessageClass.XMLFileValues> dicTempFilesCollection = new Dictionary<string, MessageClass.XMLFileValues>();

                    DataGridViewRow row = GetCurrentlySelectedRow();
                    readerName = Convert.ToString(row.Cells["Type"].Value);
                    filePath = Convert.ToString(row.Cells["FilePath"].Value);
                    ScanType = Convert.ToString(row.Cells["ScanMode"].Value);

                    //Update DB
                    string[] columnName = new string[] { "SrcIsInUse", "ScanStatus", "PercentCompleted", "MailCount" };
                    // Column names and values are matched by position: SrcIsInUse is reset to the
                    // False description, ScanStatus to Scanning, PercentCompleted to "0%" and
                    // MailCount to "0".
                    string[] columnValue = new string[] { MessageClass.GetEnumDescription(SQLite_Bool_Status.False), MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning), "0%", "0" };
                    Filter[] filters ={
                        new Filter("SrcFileName", Operator.EqualTo ,   filePath)
                     };

                    m_objBusinessLogic.Update(string.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo,
                        columnName, columnValue, filters, Logical_Operator.And);

                    // The timer is started here so the grid keeps reloading and picks up the
                    // progress of the restarted scan even if auto refresh was off.
                    this.TimeAutoRefresh.Start();

                    //Write XML
                    MessageClass.XMLFileValues objXMLFileValues = new MessageClass.XMLFileValues();
                    objXMLFileValues.FilePath = filePath;
                    objXMLFileValues.FileType = m_objBusinessLogic.GetFileTypeWithoutExtension(readerName);
                    objXMLFileValues.Status = MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning);
                    objXMLFileValues.ScanType = ScanType;
                    objXMLFileValues.ReaderName = readerName;
                    objXMLFileValues.CaseName = MailExaminer.Classes.MessageClass.str_CurrentCaseName;
                    objXMLFileValues.CaseId = Convert.ToString(MessageClass.i_CurrentCaseID);
                    // A path is sent to the E01 reader only when it holds both a comma and ".E01"
                    // in any letter case; for example "D:\img.E01,part1" picks E01Reader, while
                    // "D:\box.pst" or a lone "D:\img.e01" with no comma picks EmailReader.
                    if (!string.IsNullOrEmpty(filePath) && filePath.Contains(",") && filePath.ToUpper().Contains(".E01"))
                    {
                        objXMLFileValues.ReaderType = MailExaminerManager.MailExaminerManager.ReaderType.E01Reader;

                    }
                    else
                    {
                        objXMLFileValues.ReaderType = MailExaminerManager.MailExaminerManager.ReaderType.EmailReader;

                    }
                    // The dictionary holds just this one entry, so Add cannot hit a duplicate key
                    // here.
                    dicTempFilesCollection.Add(filePath, objXMLFileValues);

                    // The hot folder name is the case folder prefix followed by the case ID, for
                    // example prefix "Case_" with ID "7" gives "Case_7". It is created before
                    // CreateXML writes into str_HotFolderPath.
                    m_objBusinessLogic.CreateHotFolderWith(MessageClass.str_CaseFolderName + MessageClass.i_CurrentCaseID.ToString());
                    m_objAllPresenter.CreateXML(MessageClass.str_HotFolderPath, dicTempFilesCollection);

                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Removes the selected file from the case after confirmation: it deletes the database
        /// records for that path, drops the matching row from AllFileDT, redraws the grid, logs the
        /// removal and refreshes the summary counters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_Remove_Click(object sender, EventArgs e)
        {
            string METHOD_NAME = "m_Remove_Click";
            string filePath = string.Empty;
            try
            {
                DialogResult dlgremv = SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_REMOVE_FILE_CONFIRMATION,
                                                  SysFramework.Tools.Choice.OkCancel, SysFramework.Tools.IconType.Question);
                if (dlgremv == System.Windows.Forms.DialogResult.Yes)
                {
                    DataGridViewRow row = GetCurrentlySelectedRow();
                    filePath = Convert.ToString((row.Cells["FilePath"].Value));

                    Filter[] filters ={
                        new Filter("SrcFileName", Operator.EqualTo , filePath)
                     };

                    m_objBusinessLogic.DeleteRecords_DB(string.Empty, MailExaminer.Classes.MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, filters);
                    // Single quotes are doubled for the DataTable filter expression, so a path
                    // like C:\O'Neil.pst becomes 'C:\O''Neil.pst' and does not break the filter.
                    // Only the first matching row is removed.
                    DataRow[] objDataRow = m_objAllPresenter.AllFileDT.Select("FilePath = '" + filePath.Replace("'", "''") + "'");
                    if (objDataRow.Length > 0)
                    {
                        m_objAllPresenter.AllFileDT.Rows.Remove(objDataRow[0]);
                    }
                    // The grid is redrawn from the updated table before the counts are computed,
                    // so the summary matches what is shown.
                    dgv_AllFileInfo.UpdateSysGridView();

                    string message = "File removed :" + filePath;
                    m_objBusinessLogic.AddLog(MailExaminer.Classes.MessageClass.i_CurrentCaseID, message, Table_Column.EventLabel.Info);

                    // If the last file was removed, GetFileCountBasedOnScan leaves these starting
                    // values, so the summary shows counts of 0 and an empty mail count.
                    string TotalFilesSizeOfCase = GetTotalFilesSizeOfCase();
                    int iCompletedCount = 0;
                    int iFailedCount = 0;
                    int iTotalFileCount = 0;
                    string iTotalMailCount = "";
                    GetFileCountBasedOnScan(ref iCompletedCount, ref iFailedCount, ref iTotalFileCount, ref iTotalMailCount);
                    m_objMetroView.setValue(iTotalFileCount.ToString(), iTotalMailCount, iCompletedCount.ToString(), TotalFilesSizeOfCase);

                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Asks the indexer service that owns the selected file to stop scanning it. The reader
        /// type picks the indexer executable and its service name. The case ID and the row's
        /// ReaderMD5 value are written into that executable's config before custom command 128 is
        /// sent to the service.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_Stop_Click(object sender, EventArgs e)
        {
            string METHOD_NAME = "m_Stop_Click";
            string filePath = null;
            string path = null;
            string serviceName = "";
            string readerType = string.Empty;
            DataGridViewRow Currentrow = null;
            Dictionary<string, string> dicConfigValue = null;
            string md5 = null;
            try
            {
                DialogResult dlgstop = SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_STOPSCANNING_CONFIRMATION,
                                                  SysFramework.Tools.Choice.OkCancel, SysFramework.Tools.IconType.Question);
                if (dlgstop == System.Windows.Forms.DialogResult.Yes)
                {
                    Currentrow = GetCurrentlySelectedRow();
                    readerType = Convert.ToString(Currentrow.Cells["ReaderType"].Value);
                    filePath = Convert.ToString(Currentrow.Cells["FilePath"].Value);
                    md5 = Convert.ToString(Currentrow.Cells["ReaderMD5"].Value);

                    // The reader type text is compared with the enum descriptions. A type other
                    // than Email, Cloud or NSF leaves path null and serviceName empty, and both
                    // are still passed on below.
                    if (readerType.Equals(MailExaminer.Classes.MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.EmailReader)))
                    {
                        path = m_objBusinessLogic.GetStartUpPath() + "\\PrinoVexBatchIndexerEmail.exe";
                        serviceName = "EmailBatchScanService";
                    }
                    else if (readerType.Equals(MailExaminer.Classes.MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.CloudReader)))
                    {
                        path = m_objBusinessLogic.GetStartUpPath() + "\\PrinoVexCloudIndexer.exe";
                        serviceName = "MailXaminerCloudService";
                    }
                    else if (readerType.Equals(MailExaminer.Classes.MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.NSFReader)))
                    {
                        path = m_objBusinessLogic.GetStartUpPath() + "\\PrinoVexNSFIndexerEmail.exe";
                        serviceName = "EmailNSFScanService";
                    }

                    dicConfigValue = new Dictionary<string, string>();

                    dicConfigValue.Add("StopScanningCaseID", MailExaminer.Classes.MessageClass.i_CurrentCaseID.ToString());
                    // The key is StopScanningFilePath, but the value written is the row's
                    // ReaderMD5 cell, not the FilePath.
                    dicConfigValue.Add("StopScanningFilePath", md5);

                    m_objBusinessLogic.UpdateValForAttributeInConfigFile(dicConfigValue, path);

                    // The config values are written before this command is sent. Windows accepts
                    // custom service commands only in the range 128 to 255, and 128 is the lowest
                    // of them.
                    SendCommandToSerivce(serviceName, 128);

                    string message = "Scanning stopped :" + filePath;
                    m_objBusinessLogic.AddLog(MailExaminer.Classes.MessageClass.i_CurrentCaseID, message, Table_Column.EventLabel.Info);
                }


            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Sends a custom control code to a named service on the local machine through
        /// ServiceController.ExecuteCommand. Failures, such as an unknown service name or a service
        /// that is not running, are logged and not rethrown, so the caller carries on and writes
        /// its log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SendCommandToSerivce(string ServiceName, int Command)
        {
            string METHOD_NAME = "SendCommandToSerivce";
            try
            {
                System.ServiceProcess.ServiceController serviceController = new System.ServiceProcess.ServiceController(ServiceName, System.Environment.MachineName);
                // The permission object is created but never demanded or used by the call that
                // follows.
                System.ServiceProcess.ServiceControllerPermission permission = new System.ServiceProcess.ServiceControllerPermission(System.ServiceProcess.ServiceControllerPermissionAccess.Control, System.Environment.MachineName, ServiceName);
                serviceController.ExecuteCommand(Command);

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }
        #endregion CMD Symbol Clicks

        #endregion Private methods

        #region Internal functions
        /// <summary>
        /// Prepares the control: it starts the refresh timer, creates the presenter that owns
        /// AllFileDT, and removes the dashboard tab when that feature is off. Other methods here
        /// read m_objAllPresenter, so this must run before them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Init()
        {
            string METHOD_NAME = "Init";
            try
            {
                TimeAutoRefresh.Start();
                m_objAllPresenter = new MailExaminer.Classes.AllFilePresenter(m_objBusinessLogic);

                #region Remove Dashboard
                if (!MailExaminer.Classes.Features.IsDashBoardView)
                {
                    this.AllFileViewTabCntrl.Controls.Remove(this.tbPageDashBoard);
                }
                #endregion
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Builds a CaseDetailsUI for the given case by joining the CaseInfo database record with
        /// counts taken from AllFileDT. If no CaseInfo row matches, an object with default values
        /// is returned. If an exception occurs, the object is returned with only the fields set
        /// before it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal MailExaminer.Classes.MessageClass.CaseDetailsUI GetCaseFileDetails(string CaseId)
        {
            string METHOD_NAME = "GetCaseFileDetails";
            MailExaminer.Classes.MessageClass.CaseDetailsUI objCaseInfo = null;
            int iCompletedCount = 0;
            int iFailedCount = 0;
            int iTotalFileCount = 0;
            string iTotalMailCount = string.Empty;
            try
            {
                objCaseInfo = new MailExaminer.Classes.MessageClass.CaseDetailsUI();

                // Counts are gathered before the database query, and they are copied into the
                // object only when a CaseInfo row is found.
                GetFileCountBasedOnScan(ref iCompletedCount, ref iFailedCount, ref iTotalFileCount, ref iTotalMailCount);

                Filter filter = m_objBusinessLogic.GetFilter("CaseID", Operator.EqualTo, CaseId);
                Filter[] filters = { filter };
                DataSet dsResult = m_objBusinessLogic.GetRecordsFromDB(string.Empty, string.Empty, TableType.CaseInfo, filters);
                if (dsResult != null && dsResult.Tables.Count > 0)
                {
                    DataTable dtResult = dsResult.Tables[0];
                    if (dtResult.Rows.Count > 0)
                    {
                        objCaseInfo.CaseName = Convert.ToString(dtResult.Rows[0]["CaseName"]);
                        objCaseInfo.CollectionPath = Convert.ToString(dtResult.Rows[0]["CaseDirectoryPath"]);
                        objCaseInfo.CreatedOn = Convert.ToString(dtResult.Rows[0]["CreationDate"]);
                        objCaseInfo.ModifiedOn = Convert.ToString(dtResult.Rows[0]["ModifiedDate"]);
                        objCaseInfo.Description = Convert.ToString(dtResult.Rows[0]["CaseDescription"]);
                        objCaseInfo.Investigator = Convert.ToString(dtResult.Rows[0]["CaseInvestigator"]);
                        objCaseInfo.Agency = Convert.ToString(dtResult.Rows[0]["Agency"]);
                        objCaseInfo.Phone = Convert.ToString(dtResult.Rows[0]["Phone"]);
                        objCaseInfo.Fax = Convert.ToString(dtResult.Rows[0]["Fax"]);
                        objCaseInfo.Email = Convert.ToString(dtResult.Rows[0]["Email"]);
                        // FileCount is read straight from AllFileDT here, while the other counts
                        // come from GetFileCountBasedOnScan.
                        objCaseInfo.FileCount = Convert.ToString(m_objAllPresenter.AllFileDT.Rows.Count);
                        objCaseInfo.CompletedCount = Convert.ToString(iCompletedCount);
                        objCaseInfo.FailedCount = Convert.ToString(iFailedCount);
                        objCaseInfo.MailCount = Convert.ToString(iTotalMailCount);
                        objCaseInfo.FileSize = GetTotalFilesSizeOfCase();
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            return objCaseInfo;
        }

        /// <summary>
        /// Fills the ref counters from AllFileDT: the total row count, the rows whose Status is
        /// Completed, the rows whose Status is Failed, and the sum of MailCount. When the table is
        /// null or empty, none of the ref arguments is written, so callers see their own starting
        /// values. The same applies to the completed or failed count when no row matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetFileCountBasedOnScan(ref int CompletedCount, ref int FailedCount, ref int TotalFileCount, ref string TotalMailCount)
        {
            string METHOD_NAME = "GetFileCountBasedOnScan";
            string MailCount = string.Empty;
            int TotalMailCounts = 0;

            try
            {

                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    TotalFileCount = m_objAllPresenter.AllFileDT.Rows.Count;
                    #region Completed Filecount
                    DataView dt = new DataView(m_objAllPresenter.AllFileDT);
                    // The status is compared through a DataView row filter on the enum
                    // description, and ToTable copies the matching rows for counting.
                    dt.RowFilter = "Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed) + "'";
                    if (dt.ToTable().Rows.Count > 0)
                    {
                        CompletedCount = dt.ToTable().Rows.Count;
                    }
                    #endregion

                    #region Failed Filecount
                    dt = new DataView(m_objAllPresenter.AllFileDT);
                    dt.RowFilter = "Status='" + MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Failed) + "'";
                    if (dt.ToTable().Rows.Count > 0)
                    {
                        FailedCount = dt.ToTable().Rows.Count;
                    }
                    #endregion

                    #region Count Mailcount
                    int iMailCount = 0;
                    foreach (DataRow Row in m_objAllPresenter.AllFileDT.Rows)
                    {
                        try
                        {
                            // DBNull is not null, so this check passes for database nulls, but
                            // Convert.ToString turns DBNull into an empty string, which the next
                            // check skips.
                            if (Row["MailCount"] != null)
                            {
                                MailCount = Convert.ToString(Row["MailCount"]);
                                if (!string.IsNullOrEmpty(MailCount))
                                {
                                    // Thousands separators are stripped before parsing; for
                                    // example the values "1,200", "" and "35" add up to 1235.
                                    MailCount = MailCount.Replace(",", "");
                                    iMailCount = Convert.ToInt32(MailCount);
                                    TotalMailCounts = TotalMailCounts + iMailCount;
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            // A value that cannot be parsed is logged and that row is skipped; the
                            // other rows still add to the total.
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", exp);
                        }
                    }
                    // A total of zero, or below zero, is reported as the string "0".
                    if (TotalMailCounts > 0)
                        TotalMailCount = TotalMailCounts.ToString();
                    else
                        TotalMailCount = "0";
                    #endregion
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <param name="p_objCaseInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateCaseInfo(MailExaminer.Classes.MessageClass.CaseDetailsUI p_objCaseInfo)
        {
            string METHOD_NAME = "UpdateCaseInfo";
            try
            {

                lblInvestValue.Text = p_objCaseInfo.Investigator;
                lblCreatedDateData.Text = p_objCaseInfo.CreatedOn;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }
        #endregion Internal functions

        #region ContextMenu

        /// <summary>
        /// Builds a new context menu from the given options and attaches the image callback and the
        /// Search, View, Remove, Restart and Stop click handlers to its items. It then sets the
        /// item images and makes the result the grid's context menu strip. Each call builds a fresh
        /// menu, so handlers are attached only to the new instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateContextMenu(Con.ContextMenuOptions p_objContextOption)
        {
            string METHOD_NAME = "CreateContextMenu";
            try
            {
                ContextMenuClass objContext = new ContextMenuClass(p_objContextOption);
                objContext.GetImageEvent += new ContextMenuClass.GetImageDelegate(f_objContext_GetImageEvent);

                //SetContextMenuEvent
                objContext.m_Search.Click += new EventHandler(f_Search_Click);
                objContext.m_View.Click += new EventHandler(f_View_Click);
                objContext.m_Remove.Click += new EventHandler(m_Remove_Click);
                objContext.m_Restart.Click += new EventHandler(m_Restart_Click);
                objContext.m_Stop.Click += new EventHandler(m_Stop_Click);

                objContext.SetContextMenuImage(p_objContextOption);
                ContextMenuStrip_AllFiles = objContext.m_objContextMenu;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }
        #endregion ContextMenu

        #region GridView

        /// <param name="dgv_AllFileInfo"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateGridColumn_AllFile(ref SysDataGridView.SysPropertyGridView dgv_AllFileInfo)
        {
            string METHOD_NAME = "CreateGridColumn_AllFile";
            try
            {

                Con.Mail_DataStore.AddColumnsToDataGridView("CheckBox", string.Empty, true, Con.Mail_DataStore.ColumnType.Checkbox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("FilePath", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.FILEPATH, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("FileName", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.FILENAME, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Size", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.SIZE, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Type", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.TYPE, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("ScanMode", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.SCANMODE, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Percent", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.PERCENT, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Status", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.STATUS, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Status_Message", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("MailCount", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.MAILCOUNT, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("ReaderType", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("ReaderMD5", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("ScanStartTime", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.STARTTIME, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("ScanEndTime", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.ENDTIME, true, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);

                // The UploadStatus flag is true only in client-server mode with a live database
                // connection. Otherwise it stays false, and ISConnected is not called at all.
                bool isDBconnected = false;

                if (MailExaminer.Classes.MessageClass.ShowClientServer)
                {
                    isDBconnected = m_objBusinessLogic.ISConnected();
                }
                // UploadStatus is added as a link column, and setHyperLinkToCell later swaps
                // non-Upload cells back to text.
                Con.Mail_DataStore.AddColumnsToDataGridView("UploadStatus", MailExaminer.Classes.Column_Display.AllFileColumn_DisplayName.UPLOADSTATUS, isDBconnected, Con.Mail_DataStore.ColumnType.Link, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("APPDBPATH", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("E01FilePath", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);
                Con.Mail_DataStore.AddColumnsToDataGridView("Tag", string.Empty, false, Con.Mail_DataStore.ColumnType.TextBox, ref dgv_AllFileInfo);

                // The fixed checkbox and size widths, together with locked resizing on the
                // checkbox and file path columns, keep these narrow columns steady.
                dgv_AllFileInfo.Columns["CheckBox"].Width = 18;
                dgv_AllFileInfo.Columns["Size"].Width = 60;
                dgv_AllFileInfo.Columns["FilePath"].Resizable = DataGridViewTriState.False;
                dgv_AllFileInfo.Columns["CheckBox"].Resizable = DataGridViewTriState.False;
                dgv_AllFileInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgv_AllFileInfo.ColumnHeadersHeight = 20;
                dgv_AllFileInfo.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            }

            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        #endregion GridView
    }
}

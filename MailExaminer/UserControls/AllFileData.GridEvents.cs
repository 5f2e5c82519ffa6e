/*
 * Handles the grid, tab, link and chart events of a page listing the current case's source files.
 * Clicking a row stores the checkbox state for each file path and shows that file's StatusMessage
 * from SourceFilesInfo; for a stopped cloud reader with the server disconnect message, it also
 * widens the detail row and shows a details link. Clicking a Status link resets the file to
 * ReadytoScan in the grid and database and writes an XML entry to the hot folder. A Sync upload
 * cell creates an upload contract XML and marks the upload InProgress. Opening the dashboard tab
 * reloads the charts on the thread pool only when the completed count has changed, and chart
 * methods marshal back to the UI thread through Invoke.
 */
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using DevComponents.DotNetBar;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminerManager;
using SysFramework.Tools.SysDataGridView;
using System.Threading;
using MailExaminer.Properties;
using System.IO;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using System.Runtime.CompilerServices;
using MailXaminerAmazonReviewerClient;
using FileScanStatus = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus;
using SourceFilesInfo = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo;

namespace MailExaminer.UserControls
{
    public partial class AllFileData : UserControl
    {
        /// <summary>
        /// This method clear the charts
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearChart()
        {
            // Hides the three charts and the recent-logs grid and sets all four loading picture
            // boxes to the no-scan image; any exception is logged under the function name instead
            // of reaching the caller.
            string strFunctionName = "ClearChart";
            try
            {
                chart_AttachCategory.Visible = false;
                chart_AttachmentInfo.Visible = false;
                chart_Dup_DelMails.Visible = false;
                dgv_LastUpdatesLogs.Visible = false;
                chart_MailDuration.Visible = false;
                picBoxLoad1.Image = Resources.No_Scan_Available_1;
                picBoxLoad2.Image = Resources.No_Scan_Available_1;
                picBoxLoad3.Image = Resources.No_Scan_Available_1;
                picBoxLoad4.Image = Resources.No_Scan_Available_1;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            finally
            {
                strFunctionName = null;
            }
        }

        #region Event Region of All File Page

        #region Event Method for Select All Area in Allfile Page

        /// <summary>
        /// The mouse enter and leave handlers for the two view buttons work in pairs: entering
        /// stretches the highlight image over the button, and leaving clears the background image
        /// so no highlight stays behind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnViewSingle_MouseEnter(object sender, EventArgs e)
        {
            btnViewSingle.BackgroundImage = MailExaminer.Properties.Resources.BtnHighlight;
            btnViewSingle.BackgroundImageLayout = ImageLayout.Stretch;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnViewSingle_MouseLeave(object sender, EventArgs e)
        {
            btnViewSingle.BackgroundImage = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnViewAll_MouseEnter(object sender, EventArgs e)
        {
            btnViewAll.BackgroundImage = MailExaminer.Properties.Resources.BtnHighlight;
            btnViewAll.BackgroundImageLayout = ImageLayout.Stretch;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnViewAll_MouseLeave(object sender, EventArgs e)
        {
            btnViewAll.BackgroundImage = null;
        }

        #endregion

        /// <summary>
        /// This method sets properties of scr file gridview.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPropertiesOfSysGridView()
        {
            try
            {
                // When called off the UI thread, the method calls itself again through Invoke, so
                // the header setting runs on the thread that owns the grid; the header height is
                // fixed so users cannot drag-resize it.
                if (InvokeRequired)
                {
                    Invoke(new NoParamDelegate(SetPropertiesOfSysGridView));
                }
                else
                {
                    dgv_AllFileInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetPropertiesOfSysGridView", exp);
            }
        }

        /// <summary>
        /// This event use to change the checkbox valur to allow user to change selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgv_AllFileInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string strStatusMessage = null;
            string readerType = null;
            string _Status = null, _FileName = null;
            try
            {
                // Header clicks report RowIndex -1, and returning here keeps the m_dtCacheSource
                // lookups below from indexing a row that does not exist.
                if (e.RowIndex < 0)
                {
                    return;
                }
                // Column 0 holds the checkbox. Its cached value is recorded per FilePath only for
                // rows whose Status matches the Completed or Stopped description, compared
                // case-insensitively, and a repeat click on the same file overwrites the earlier
                // entry instead of adding a duplicate key.
                if (e.ColumnIndex == 0)
                {
                    string m_Status = Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[e.RowIndex]["Status"]);
                    if ((m_Status.ToLower() == MessageClass.GetEnumDescription(FileScanStatus.Completed).ToLower()) || (m_Status.ToLower() == MessageClass.GetEnumDescription(FileScanStatus.Stopped).ToLower()))
                    {
                        bool chkStatus;
                        // TryParse leaves chkStatus false when the cached value is empty or not a
                        // boolean string, so such a row is stored as unchecked.
                        bool.TryParse(Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[e.RowIndex]["CheckBox"]), out chkStatus);
                        _FileName = Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[e.RowIndex]["FilePath"]);
                        if (!m_FilePathAndCheckBoxState.ContainsKey(_FileName))
                        {
                            m_FilePathAndCheckBoxState.Add(_FileName, chkStatus);
                        }
                        else
                        {
                            m_FilePathAndCheckBoxState[_FileName] = chkStatus;
                        }
                    }
                }

                // checkForStatusMsg fills lblStatusMsg and returns the message for the grid's
                // current row; strStatusMessage stays null when the grid has no rows.
                if (dgv_AllFileInfo.Rows.Count > 0)
                {
                    checkForStatusMsg(dgv_AllFileInfo.CurrentRow.Index, out strStatusMessage);
                }
                // Reader type and status are read from the cached source table at the clicked
                // index, and setDetails uses them together with the message to size the details
                // row.
                readerType = Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[e.RowIndex]["ReaderType"]);
                _Status = Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[e.RowIndex]["Status"]);
                setDetails(strStatusMessage, readerType, _Status);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "dgv_AllFileInfo_CellClick", exp);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setDetails(string p_status_msg, string readerType, string _Status)
        {
            // One combination expands row 1 to 33 pixels and shows linkLabelDetails: reader type
            // "cloud reader" in any case, a status equal to the Stopped description, and a message
            // exactly equal to " Server connection disconnected." with its leading space. Every
            // other case sets an absolute 20 pixels and hides the link; for example, a stopped
            // cloud reader whose message lacks the leading space gets 20 pixels and no link.
            try
            {
                if (readerType.ToLower().Equals("cloud reader"))
                {
                    if (_Status.ToLower() == MessageClass.GetEnumDescription(FileScanStatus.Stopped).ToLower())
                    {
                        if (p_status_msg.Equals(" Server connection disconnected."))
                        {
                            tblGridViewDetails.RowStyles[1].SizeType = SizeType.Absolute;
                            tblGridViewDetails.RowStyles[1].Height = 33;
                            linkLabelDetails.Visible = true;
                        }
                        else
                        {
                            tblGridViewDetails.RowStyles[1].SizeType = SizeType.Absolute;
                            tblGridViewDetails.RowStyles[1].Height = 20;
                            linkLabelDetails.Visible = false;
                        }
                    }
                    else
                    {
                        tblGridViewDetails.RowStyles[1].SizeType = SizeType.Absolute;
                        tblGridViewDetails.RowStyles[1].Height = 20;
                        linkLabelDetails.Visible = false;
                    }
                }
                else
                {
                    tblGridViewDetails.RowStyles[1].SizeType = SizeType.Absolute;
                    tblGridViewDetails.RowStyles[1].Height = 20;
                    linkLabelDetails.Visible = false;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, " setDetails ", exp);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkForStatusMsg(int rowIndex, out string pStatus_msg)
        {
            string strFilePath = null;
            DataSet dsStatus_msg = null;
            Filter[] objFilter = null;

            // An out parameter must be assigned on every path, the catch path included, so it is
            // set to null before the query.
            pStatus_msg = null;
            try
            {
                // The label is cleared first, so a file with no matching record shows an empty
                // message instead of the previous row's text.
                lblStatusMsg.Text = string.Empty;
                strFilePath = Convert.ToString(dgv_AllFileInfo.m_dtCacheSource.Rows[rowIndex]["FilePath"]);
                // The query looks in SourceFilesInfo for the current case and matches SrcFileName
                // against the row's FilePath.
                Filter objFilter1 = m_objBusinessLogic.GetFilter("SrcFileName", Operator.Equal, strFilePath);
                objFilter = new Filter[] { objFilter1 };

                dsStatus_msg = m_objBusinessLogic.GetRecordsFromDB(String.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, objFilter);

                if (dsStatus_msg != null && dsStatus_msg.Tables.Count > 0 && dsStatus_msg.Tables[0].Rows.Count > 0)
                {
                    // When several records match, each pass overwrites the label and the out
                    // value, so the last record returned is the one shown; with no match,
                    // pStatus_msg stays null.
                    foreach (DataRow row in dsStatus_msg.Tables[0].Rows)
                    {
                        pStatus_msg = Convert.ToString(row["StatusMessage"]);
                        lblStatusMsg.Text = pStatus_msg;
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkForStatusMsg", exp);
            }
            strFilePath = null;
            dsStatus_msg = null;
            objFilter = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddReasumeEntryInXML(string UserName, string ReaderName)
        {
            Dictionary<string, MessageClass.XMLFileValues> m_ObjDic = null;
            MessageClass.XMLFileValues m_ObjXMLValues = null;
            Filter[] objFilter = null;
            string srcMD5 = null;
            DataSet m_CasedbTable = null;
            string deserializepath = null;
            try
            {
                // These LogError calls with an empty exception argument write progress markers for
                // this method into the log file.
                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumein  AddReasumeEntryInXML", "");
                m_ObjDic = new Dictionary<string, MessageClass.XMLFileValues>();


                // UserName receives the grid's FilePath; it is matched against SrcFileName in
                // SourceFilesInfo to find the file's MD5Value.
                Filter objFilter1 = m_objBusinessLogic.GetFilter("SrcFileName", Operator.Equal, UserName);
                objFilter = new Filter[] { objFilter1 };

                m_CasedbTable = m_objBusinessLogic.GetRecordsFromDB(String.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, objFilter);
                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumeafter get dataset from database", "");
                // For each matching source record, the Cases table is queried by that MD5Value.
                // The foreach holds the first result's row collection, so reassigning
                // m_CasedbTable inside the loop does not change which rows the outer loop visits.
                foreach (DataRow row in m_CasedbTable.Tables[0].Rows)
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumein foreach loop", "");
                    srcMD5 = Convert.ToString(row["MD5Value"]);
                    Filter objFilter2 = m_objBusinessLogic.GetFilter("MD5Value", Operator.Equal, srcMD5);
                    objFilter = null;
                    objFilter = new Filter[] { objFilter2 };
                    m_CasedbTable = m_objBusinessLogic.GetRecordsFromDB(String.Empty, MessageClass.i_CurrentCaseID, TableType.Cases, objFilter);
                    m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumeafter second dataset", "");
                    // ReaderArchiveFile becomes the deserialize path; when several case rows
                    // match, the last one's value is kept, and when none match, deserializepath
                    // keeps its earlier value or stays null.
                    foreach (DataRow row1 in m_CasedbTable.Tables[0].Rows)
                    {
                        deserializepath = Convert.ToString(row1["ReaderArchiveFile"]);
                        m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumeDeserializePath--" + deserializepath, "");
                    }
                }


                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumebefore adding entry to xml", "");
                // Builds a single entry keyed by the file path, with status Stopped, reader type
                // Cloud, scan type Advance and the current case id, then passes the dictionary to
                // CreateXML with the hot folder path.
                m_ObjXMLValues = new MessageClass.XMLFileValues();
                m_ObjXMLValues.Status = MessageClass.GetEnumDescription(FileScanStatus.Stopped);
                m_ObjXMLValues.UserName = UserName;
                m_ObjXMLValues.ReaderName = ReaderName;
                m_ObjXMLValues.DeserialzePath = deserializepath;
                m_ObjXMLValues.ReaderType = MailExaminerManager.MailExaminerManager.ReaderType.Cloud;
                m_ObjXMLValues.ScanType = MessageClass.ScanType.Advance.ToString();
                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumebefore case id", "");
                m_ObjXMLValues.CaseId = MessageClass.i_CurrentCaseID.ToString();
                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumecase id" + MessageClass.i_CurrentCaseID, "");
                m_ObjDic.Add(UserName, m_ObjXMLValues);
                if (m_ObjDic.Count > 0)
                {
                    m_objAllPresenter.CreateXML(MessageClass.str_HotFolderPath, m_ObjDic);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasume", exp);
            }
            m_ObjDic = null;
            m_ObjXMLValues = null;
            objFilter = null;
            m_CasedbTable = null;
            deserializepath = null;
            m_objLogFile.LogError(CLASS_NAME, "AddEntryToReasumeout AddReasumeEntryInXML", "");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void tbxSearchName_KeyPress(object sender, KeyPressEventArgs e)
        {
            string strFunctionName = "tbxSearchName_KeyPress";
            try
            {
                // In KeyPress, Enter arrives as '\r', so pressing Enter in the search box runs the
                // search button's handler with the same sender and arguments.
                if (e.KeyChar == '\r')
                {
                    btnSearch_Click(sender, e);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
        }

        /// <summary>
        /// This event use to handle the cell click event 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgv_AllFileInfo_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            string strUploadStatus = string.Empty;

            try
            {
                // Header clicks are ignored. A click acts only on a STATUS column cell that is
                // currently a link cell, or on an UploadStatus cell whose text equals the Sync
                // description; other cells do nothing.
                if (e.RowIndex < 0)
                {
                    return;
                }
                else if (dgv_AllFileInfo.Columns[e.ColumnIndex].HeaderText.Equals(Column_Display.AllFileColumn_DisplayName.STATUS) && dgv_AllFileInfo.Rows[e.RowIndex].Cells[e.ColumnIndex].GetType().Equals(typeof(DataGridViewLinkCell)))
                {
                    //get file name path                    
                    dgv_AllFileInfo["Status", e.RowIndex] = new DataGridViewTextBoxCell();
                    // The link cell was just replaced with a plain text cell showing ReadytoScan.
                    // The order is then: set the database ScanStatus for this file path, refresh
                    // the UI, and write the XML entry built from the row's FilePath and Type
                    // cells.
                    dgv_AllFileInfo["Status", e.RowIndex].Value = MessageClass.GetEnumDescription(FileScanStatus.ReadytoScan);
                    UpdateStatusInDatabase(dgv_AllFileInfo["FilePath", e.RowIndex].Value.ToString());
                    m_objAllPresenter.RefreshUIStatus(string.Empty);
                    AddReasumeEntryInXML(dgv_AllFileInfo["FilePath", e.RowIndex].Value.ToString(), dgv_AllFileInfo["Type", e.RowIndex].Value.ToString());
                }
                else if (dgv_AllFileInfo.Columns[e.ColumnIndex].Name.Equals("UploadStatus"))
                {
                    // Convert.ToString turns a null cell value into an empty string, so the Equals
                    // check below does not throw on an empty cell.
                    strUploadStatus = Convert.ToString(dgv_AllFileInfo.Rows[e.RowIndex].Cells["UploadStatus"].Value);

                    if (strUploadStatus.Equals(MessageClass.GetEnumDescription(SourceFilesInfo.FileUploadAction.Sync)))
                    {
                        OnSyncLinkClick(dgv_AllFileInfo.Rows[e.RowIndex]);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "dgv_AllFileInfo_CellContentClick", exp);
            }
        }

        /// <summary>
        /// This event use to give status message occurs when gridview rows selection changes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dgv_AllFileInfo_SelectionChanged(object sender, EventArgs e)
        {
            string strStatusMessage = null;
            // CurrentRow can be null while rows exist, so both checks guard the index lookup. The
            // returned message is discarded; only the label update inside checkForStatusMsg
            // matters here.
            if (dgv_AllFileInfo.Rows.Count > 0 && dgv_AllFileInfo.CurrentRow != null)
            {
                checkForStatusMsg(dgv_AllFileInfo.CurrentRow.Index, out strStatusMessage);
            }
        }

        #endregion


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TimerRunPie_Tick(object sender, EventArgs e)
        {
            string strFunctionName = "TimerRunPie_Tick";
            try
            {
                // Each tick moves the start angle one degree and wraps at 360, so values stay
                // between 0 and 359; for example, 359 becomes 360 and is reset to 0.
                m_intAngle++;
                if (m_intAngle >= 360)
                {
                    m_intAngle = 0;
                }

                // Both pie charts get the same start angle, so they rotate together. If either
                // chart has no PieSeries yet, the lookup throws and the tick is only logged.
                chart_AttachmentInfo.Series["PieSeries"]["PieStartAngle"] = m_intAngle.ToString();
                chart_AttachCategory.Series["PieSeries"]["PieStartAngle"] = m_intAngle.ToString();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            finally
            {
                strFunctionName = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllFileViewTabCntrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strFunctionName = "AllFileViewTabCntrl_SelectedIndexChanged";
            int intCompleted = 0;
            DataView objDATView = null;
            try
            {
                // The dashboard tab hides the two view buttons, and every other tab shows them
                // again.
                if (AllFileViewTabCntrl.SelectedTab == tbPageDashBoard)
                {
                    btnViewAll.Visible = false;
                    btnViewSingle.Visible = false;

                    // Completed rows are counted through a separate filtered DataView;
                    // intCompleted stays 0 when AllFileDT is null or empty.
                    if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                    {
                        objDATView = new DataView(m_objAllPresenter.AllFileDT);
                        objDATView.RowFilter = "Status='" + MessageClass.GetEnumDescription(FileScanStatus.Completed) + "'";
                        if (objDATView.ToTable().Rows.Count > 0)
                        {
                            intCompleted = objDATView.ToTable().Rows.Count;
                        }
                    }

                    // Charts reload only when the completed count differs from the last count
                    // seen. For example, with 3 stored and 5 now, the charts reload and 5 is
                    // stored; returning to the tab while 5 are still completed leaves the charts
                    // as they were.
                    if (m_intPreviouslyCompFile != intCompleted)
                    {
                        m_intPreviouslyCompFile = intCompleted;
                        picBoxLoad1.Image = Resources.Loading_Text;
                        picBoxLoad2.Image = Resources.Loading_Text;
                        picBoxLoad3.Image = Resources.Loading_Text;
                        picBoxLoad4.Image = Resources.Loading_Text;
                        UpdateCharts();
                    }

                }
                else
                {
                    btnViewAll.Visible = true;
                    btnViewSingle.Visible = true;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
        }

        #region All Method For EditCase Link Click

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void linklblEditCase_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string strFunctionName = "linklblEditCase_LinkClicked";
            try
            {
                // eOnLinkClick is raised only when a handler is attached; with none, the click
                // does nothing.
                if (eOnLinkClick != null)
                    eOnLinkClick();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lnklblSyncAll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string strFunctionName = "lnklblSyncAll_LinkClicked";
            string strUploadStatus = string.Empty;
            try
            {
                // Each grid row whose UploadStatus equals the Sync description goes through the
                // same path as a single Sync cell click. The inner try logs a failing row and lets
                // the loop continue with the next one.
                foreach (DataGridViewRow objRow in dgv_AllFileInfo.Rows)
                {
                    try
                    {
                        strUploadStatus = Convert.ToString(objRow.Cells["UploadStatus"].Value);

                        if (strUploadStatus.Equals(MessageClass.GetEnumDescription(SourceFilesInfo.FileUploadAction.Sync)))
                        {
                            OnSyncLinkClick(objRow);
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strFunctionName + " [For Loop]", exp);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnSyncLinkClick(DataGridViewRow p_objRow)
        {
            string strMD5 = string.Empty;
            string strAppAdressFilePath = string.Empty;
            string strAppAdressFldPath = string.Empty;
            string[] Columns = null;

            string[] Values = null;
            Filter[] filter = null;
            try
            {
                strMD5 = Convert.ToString(p_objRow.Cells["ReaderMD5"].Value);
                strAppAdressFilePath = Convert.ToString(p_objRow.Cells["APPDBPATH"].Value);

                // Rows with no APPDBPATH value are skipped entirely: no contract XML is created
                // and no status is changed.
                if (!string.IsNullOrEmpty(strAppAdressFilePath))
                {
                    // strAppAdressFilePath is used twice: first it supplies the folder through
                    // GetDirectoryName, then it is overwritten with the app destination path
                    // before both go to CreateContractXml_Upload. For example, an APPDBPATH of
                    // C:\Data\app.db gives the folder C:\Data.
                    strAppAdressFldPath = Path.GetDirectoryName(strAppAdressFilePath);

                    strAppAdressFilePath = MessageClass.str_AppDestinationPath;
                    m_objBusinessLogic.CreateContractXml_Upload(strMD5, strAppAdressFldPath, strAppAdressFilePath);

                    // After the contract XML is created, UploadStatus is set to the InProgress
                    // description for every SourceFilesInfo record with this MD5Value; the UI is
                    // then refreshed and setHyperLinkToCell is called.
                    Columns = new string[1] { "UploadStatus" };

                    Values = new string[1] { MessageClass.GetEnumDescription(FileScanStatus.InProgress)};

                    filter = new Filter[1] { 
                    new Filter("MD5Value", Operator.Equal, strMD5) };

                    m_objBusinessLogic.Update("", MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, Columns, Values, filter, Logical_Operator.None);
                    m_objAllPresenter.RefreshUIStatus(string.Empty);
                    setHyperLinkToCell();
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnSyncLinkClick", exp);
            }
        }

        /// <summary>
        /// This method use to update the status in perticular case database if scanning completed.
        /// </summary>
        /// <param name="userName">user and machine name</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateStatusInDatabase(string userName)
        {
            string[] p_Columns = null;
            string[] p_Values = null;
            Filter objFilter1;
            Filter[] objFilter = null;
            try
            {
                // ScanStatus is set to the ReadytoScan description for records where CaseID equals
                // the current case and SrcFileName equals the given value. The userName argument
                // receives the grid's FilePath from the status link click.
                p_Columns = new string[1];
                p_Values = new string[1];
                p_Columns[0] = "ScanStatus";
                p_Values[0] = MessageClass.GetEnumDescription(FileScanStatus.ReadytoScan);
                objFilter = new Filter[2];
                objFilter1 = new Filter();
                objFilter1.FieldName = "CaseID"; objFilter1.Operator = Operator.Equal; objFilter1.Value = MessageClass.i_CurrentCaseID;
                objFilter[0] = objFilter1;
                objFilter1 = new Filter();
                objFilter1.FieldName = "SrcFileName"; objFilter1.Operator = Operator.Equal; objFilter1.Value = userName;
                objFilter[1] = objFilter1;
                m_objBusinessLogic.Update(String.Empty, MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, p_Columns, p_Values, objFilter, Logical_Operator.None);

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, " UpdateStatusInDatabase ", exp);
            }
            finally
            {
                p_Columns = null;
                p_Values = null;
            }

        }

        /// <summary>
        /// This method use to get the total scanned file. 
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetCompletedFileInfo()
        {
            string strFunctionName = "GetCompletedFileInfo";
            DataTable objTblFiles = null;
            DataView objDataView = null;
            try
            {
                // RowFilter is set on a view of its own, so the table's shared DefaultView keeps
                // every row.
                objDataView = new DataView(m_objAllPresenter.AllFileDT);
                objDataView.RowFilter = "Status='" + MessageClass.GetEnumDescription(FileScanStatus.Completed) + "'";
                // ToTable copies only the rows matching the Completed description into a new
                // table. If an exception occurs, null is returned, so callers get a table,
                // possibly with zero rows, or null.
                objTblFiles = objDataView.ToTable();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            finally
            {
                objDataView = null;
            }
            return objTblFiles;
        }

        /// <summary>
        /// This method use to Create new chart series and bind its data table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateCharts()
        {
            string strFunctionName = "UpdateCharts";
            object objChartType = null;
            try
            {
                // Loading images are shown first. Each of the four chart kinds is then queued
                // separately to the thread pool, so the UpdateChartThread calls may run in
                // parallel and finish in any order.
                picBoxLoad1.Image = Resources.Loading_Text;
                picBoxLoad2.Image = Resources.Loading_Text;
                picBoxLoad3.Image = Resources.Loading_Text;
                picBoxLoad4.Image = Resources.Loading_Text;

                // Assigning the enum to an object boxes a new value each time, so reassigning
                // objChartType after queueing does not change the state already handed to an
                // earlier work item.
                objChartType = ChartType.MailVsAttachmentCount;
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateChartThread), objChartType);

                objChartType = ChartType.AttachmentCategory;
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateChartThread), objChartType);

                objChartType = ChartType.RecentLogs;
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateChartThread), objChartType);

                objChartType = ChartType.MailDuration;
                ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateChartThread), objChartType);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            finally
            {
                strFunctionName = null;
            }
        }

        /// <summary>
        /// This method use to Create new chart series and bind its data table.
        /// </summary>
        /// <param name="p_obj">Mail category names with their counts.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdatePieChart_MailCategory(object p_obj)
        {
            string strFunctionName = "UpdatePieChart_MailCategory";
            int intPointIndex = 0;
            Dictionary<string, int> dict_CategoryCount = null;
            try
            {
                // When called off the UI thread, the method calls itself again through Invoke with
                // the same argument; Invoke blocks the calling thread until the chart has been
                // rebuilt.
                if (InvokeRequired)
                {
                    Invoke(new UpdateChartUI(UpdatePieChart_MailCategory), new object[] { p_obj });
                }
                else
                {
                    // p_obj must be a Dictionary<string, int> of category names and counts; any
                    // other type throws InvalidCastException, which is logged.
                    dict_CategoryCount = (Dictionary<string, int>)p_obj;

                    chart_AttachmentInfo.BorderlineDashStyle = ChartDashStyle.Solid;
                    chart_AttachmentInfo.BorderlineColor = Color.Black;
                    // Clearing and re-adding PieSeries rebuilds the chart from scratch, so point
                    // indexes start at 0 and stay in step with intPointIndex.
                    chart_AttachmentInfo.Series.Clear();

                    chart_AttachmentInfo.Series.Add("PieSeries");
                    foreach (string key in dict_CategoryCount.Keys)
                    {
                        // Each key becomes a point with the category as X and its count as Y.
                        // intPointIndex advances only after the tooltip is set, so the legend text
                        // and tooltip both go to the point just added; for example, a key "Spam"
                        // with 1200 gets the legend "Spam (" plus GetNumberInFormat(1200) plus
                        // ")".
                        chart_AttachmentInfo.Series["PieSeries"].Points.AddXY(
                            key, dict_CategoryCount[key].ToString());
                        chart_AttachmentInfo.Series["PieSeries"].Points[intPointIndex].LegendText = key + " (" + m_objBusinessLogic.GetNumberInFormat(dict_CategoryCount[key]) + ")";
                        chart_AttachmentInfo.Series["PieSeries"].Points[intPointIndex++].ToolTip = key + " (" + m_objBusinessLogic.GetNumberInFormat(dict_CategoryCount[key]) + ")";
                    }

                    // The title text is set but hidden, and the legend docked at the bottom
                    // carries the category names. Keeping the series name PieSeries lets
                    // TimerRunPie_Tick rotate this chart through PieStartAngle.
                    chart_AttachmentInfo.Series["PieSeries"].ChartType = SeriesChartType.Doughnut;
                    chart_AttachmentInfo.ChartAreas[0].Area3DStyle.Enable3D = false;
                    chart_AttachmentInfo.Legends[0].Enabled = true;
                    chart_AttachmentInfo.Titles[0].Visible = false;
                    chart_AttachmentInfo.Legends[0].Docking = Docking.Bottom;
                    chart_AttachmentInfo.Titles[0].Text = "Mails Categories";
                    chart_AttachmentInfo.Visible = true;
                    pnlMailCatHead.Visible = true;

                    // These pie and doughnut custom properties are set by string name;
                    // DoughnutRadius is a percentage of the pie radius.
                    chart_AttachmentInfo.Series["PieSeries"]["PieDrawingStyle"] = "SoftEdge";
                    chart_AttachmentInfo.Series["PieSeries"]["PieLabelStyle"] = "Outside";
                    chart_AttachmentInfo.Series["PieSeries"]["PieLineColor"] = "MidnightBlue";
                    chart_AttachmentInfo.Series["PieSeries"]["DoughnutRadius"] = "70";
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, exp);
            }
            finally
            {
                strFunctionName = null;
            }
        }

    }
}

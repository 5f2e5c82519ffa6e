/*
 * Shows the result of a mail export in two read-only virtual grids: one for items written to the
 * chosen location and one for items placed elsewhere, with the second table's rows carrying an
 * extra "Original Location" value. The parameterized constructor builds each grid's columns, binds
 * the two DataTables, formats the total, success and failed counts, and removes whichever tab has
 * nothing to show. Clicking an "Exported File" link cell in either grid goes through LaunchFile,
 * which opens the file and keeps the last spreadsheet process it started. "Export As CSV" writes
 * the table behind the selected tab through GenerateCSVReport and reports the result in an alert.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Logger;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminer.Properties;
using log4net;
using System.Diagnostics;
using SysFramework.Tools;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysPanel;
using SysFramework.Tools.SysForm;
using SYSLocalLibrary;
namespace MailExaminer.Forms
{
    /// <summary>
    /// This class is created to export the export details into csv format.
    /// This class has ability to open the folder of exported file.
    /// </summary>
    public partial class ExportReport : SysForm
    {
        #region Constants
        /// <summary>
        /// Used both to create the shared logger and as the class argument of every LogError call
        /// in this form.
        /// </summary>
        private const string CLASS_NAME = "ExportReport";
        #endregion
        #region Member variable
        /// <summary>
        /// Lets SetPropertiesOfSysGridView pass itself to Invoke when it is called off the UI
        /// thread.
        /// </summary>
        internal delegate void NoParamDelegate();
        /// <summary>
        /// Table behind dataGridView_Report, kept so the CSV export can write it. GenerateCSVReport
        /// compares table references against m_ExportReport_LongPathDT to choose the header row.
        /// </summary>
        DataTable m_objExportReport;
        /// <summary>
        /// Table behind sysDataGridView_LongPath. Its reference identity, not its content, selects
        /// the five-column CSV header.
        /// </summary>
        DataTable m_ExportReport_LongPathDT;
        /// <summary>
        /// Parsed with Convert.ToInt32 after the label already parsed the same string as Int64, so
        /// a count above Int32.MaxValue passes the label step and then throws OverflowException out
        /// of the constructor.
        /// </summary>
        int m_intTotalItemCnt;
        /// <summary>
        /// Static, so every instance of the form logs through the same logger.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Assigned only by the parameterized constructor; the header texts and localized labels
        /// all read it.
        /// </summary>
        ClassResourceManager m_objLocalManager;
        BusinessLogic m_objBusinessLog;
        int m_intFirst; // first Row index of current page.
        int m_intLast; // last Row index of current page.
        Process m_objSpreadsheetProcess; // spreadsheet process started by the last click on an exported file.
        #endregion
        #region Constructor
        /// <summary>
        /// Builds the controls and registers events only: no grid columns, no data and no localized
        /// text, and the table, manager and business fields stay null.
        /// </summary>
        public ExportReport()
        {
            InitializeComponent();
            RegisterControlEvents(this.Controls);
        }

        /// <summary>
        /// Constructor to initialize form with controls and data.
        /// </summary>
        /// <param name="p_objExpReportDt">Export report</param>
        /// <param name="ExportType">Export type</param>
        /// <param name="p_strToltalItemCnt">Total message count</param>
        /// <param name="p_strSuccessCnt">Success message count</param>
        /// <param name="p_strFailedCnt">Failed message count</param>
        /// <param name="p_LocalManager">Language resource manager</param>
        /// <param name="p_objFont">Default setting font object</param>
        public ExportReport(DataTable p_objExpReportDt,DataTable p_LongPathExpReportDT, string ExportType, 
            string p_strToltalItemCnt, string p_strSuccessCnt, string p_strFailedCnt,
            ClassResourceManager p_LocalManager, Font p_objFont,BusinessLogic p_objBusinessLogic)
        {
            // InitializeComponent has to run first because every control used below is created
            // there.
            InitializeComponent();
            m_objBusinessLog = p_objBusinessLogic;
            RegisterControlEvents(this.Controls);
            // SetFont applies the passed font to the controls; the title, both buttons and the
            // note are then set back to bold versions.
            p_objBusinessLogic.SetFont(p_objFont, this.Controls);
            Font objHeadingFont = new Font(p_objFont, FontStyle.Bold);
            label_Title.Font = objHeadingFont;
            button_ExportCSV.Font = objHeadingFont;
            button_Close.Font = objHeadingFont;
            lblNote.Font = new Font(lblNote.Font, FontStyle.Bold);
            objHeadingFont = null;
            // Must be set before AddColumnsToDataGridView, which reads it for every header text;
            // with a null manager the first header lookup throws, the error is logged and the grid
            // gets no columns.
            m_objLocalManager = p_LocalManager;
            // Columns are added before the tables are bound. The report grid gets four columns and
            // the long path grid five, matching the header rows GenerateCSVReport writes.
            AddColumnsToDataGridView(ref dataGridView_Report,ExportType,false);
            AddColumnsToDataGridView(ref sysDataGridView_LongPath, ExportType, true);
            dataGridView_Report.SetVirtualDataSource(p_objExpReportDt);
            sysDataGridView_LongPath.SetVirtualDataSource(p_LongPathExpReportDT);
            m_objExportReport = p_objExpReportDt;
            m_ExportReport_LongPathDT = p_LongPathExpReportDT;
            // Convert.ToInt64 turns a null string into 0 but throws FormatException on non-numeric
            // text, and nothing in the constructor catches it.
            label_TotalItemCnt.Text = m_objBusinessLog.GetNumberInFormat(Convert.ToInt64(p_strToltalItemCnt));
            label_SuccessCnt.Text = m_objBusinessLog.GetNumberInFormat(Convert.ToInt64(p_strSuccessCnt));
            label_FailedCnt.Text = m_objBusinessLog.GetNumberInFormat(Convert.ToInt64(p_strFailedCnt));
            m_intTotalItemCnt = Convert.ToInt32(p_strToltalItemCnt);
            // Example: long path table with 3 rows and an empty report table keeps only the long
            // path tab, titled by EXPORTREPORT_REPORT1. An empty or null long path table removes
            // that tab and keeps the other one, titled by EXPORTREPORT_REPORT, even when the
            // report table is empty too. So one tab always remains.
            if (p_LongPathExpReportDT != null && p_LongPathExpReportDT.Rows.Count > 0)
            {
                lblLongTabTotalItemCountVal.Text = m_objBusinessLog.GetNumberInFormat(Convert.ToInt64(p_LongPathExpReportDT.Rows.Count));
                tabPage_LongPath.Text = m_objLocalManager.GetString("EXPORTREPORT_REPORT1",
                                                    MessageClass.str_SelectedLanguage);
                tabPage_ExportedPath.Text = m_objLocalManager.GetString("EXPORTREPORT_REPORT2",
                                                    MessageClass.str_SelectedLanguage);
                if (p_objExpReportDt == null || p_objExpReportDt.Rows.Count == 0)
                {
                    RemoveTabPage(tabPage_ExportedPath);
                }
            }
            else {
                tabPage_ExportedPath.Text = m_objLocalManager.GetString("EXPORTREPORT_REPORT",
                                                    MessageClass.str_SelectedLanguage);
                RemoveTabPage(tabPage_LongPath);
            }
            // With a null or empty report table the label keeps the designer's "0".
            if (p_objExpReportDt != null && p_objExpReportDt.Rows.Count > 0) {
                lblSelectedExportLocItemCountVal.Text = m_objBusinessLog.GetNumberInFormat(Convert.ToInt64(p_objExpReportDt.Rows.Count));
            }
                // Runs after the tab titles are set and does not change them.
                initLocalizationStrings();
        }
        #endregion

        #region Private Method
        /// <summary>
        /// To remove tab control page from TabControl.
        /// </summary>
        /// <param name="tabPageToRemove">Tab control page to be removed.</param>
        private void RemoveTabPage(TabPage tabPageToRemove)
        {
            // Matching by Name with ContainsKey makes removing a page that is already gone a
            // no-op; any exception is logged and not rethrown.
            const string METHOD_NAME = "RemoveTabPage";

            try
            {
                if ((tabControl_ExportReport.TabPages != null) && (tabControl_ExportReport.TabPages.Count > 0)
                    && (tabControl_ExportReport.TabPages.ContainsKey(tabPageToRemove.Name)))
                {
                    tabControl_ExportReport.TabPages.Remove(tabPageToRemove);
                }
            }
            catch (Exception objExcep)
            {                
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objExcep);
            }
        }
        //Function to remove sort arrow on column header of grid view because in some case it does not 
        //uses data source for sorting arrow and also does not update.
        private void SetPropertiesOfSysGridView()
        {
            const string METHOD_NAME = "SetPropertiesOfSysGridView";
            try
            {
                // When called off the UI thread it re-enters itself through Invoke, which blocks
                // until the UI thread has run it.
                if (this.InvokeRequired)
                {
                    Invoke(new ExportReport.NoParamDelegate(SetPropertiesOfSysGridView));
                }
                else
                {
                    // Only the report grid changes; the long path grid keeps the designer's
                    // AutoSize header height.
                    dataGridView_Report.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                }
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objExcep);
            }
        }
        /// <summary>
        /// Function to initialize localization strings.
        /// </summary>
        private void initLocalizationStrings()
        {
            // The same EXPORTREPORT_LABEL_ITEM key labels the item counts on both tabs.
            label_Title.Text = m_objLocalManager.GetString("EXPORTREPORT_CAPTION_FORMHEADER",
                                                    MessageClass.str_SelectedLanguage);
            label_TotalItems.Text = m_objLocalManager.GetString("EXPORTREPORT_LABEL_TOTALITEM",
                                                    MessageClass.str_SelectedLanguage);
            label_SuccessItemCnt.Text = m_objLocalManager.GetString("EXPORTREPORT_LABEL_SUCCESSCOUNT",
                                                    MessageClass.str_SelectedLanguage);
            label_FailedItemCnt.Text = m_objLocalManager.GetString("EXPORTREPORT_LABEL_FAILDCOUNT",
                                                    MessageClass.str_SelectedLanguage);
            button_Close.Text = m_objLocalManager.GetString("COMMON_ACTION_CLOSE",
                                                    MessageClass.str_SelectedLanguage);
            button_ExportCSV.Text = m_objLocalManager.GetString("COMMON_ACTION_EXPORTCSV",
                                                    MessageClass.str_SelectedLanguage);
            lblLongTabItemCount.Text = m_objLocalManager.GetString("EXPORTREPORT_LABEL_ITEM",
                                                    MessageClass.str_SelectedLanguage);
            lblSelectedExportLocItemCount.Text = m_objLocalManager.GetString("EXPORTREPORT_LABEL_ITEM",
                                                    MessageClass.str_SelectedLanguage);
        }

        /// <summary>
        /// Fuction to add various columns and its formatinng settings to a datagridview.
        /// </summary>
        /// <param name="p_SysDataGridView">Data Grid View</param>
        /// <param name="ExportType">Export type.</param>
        private void AddColumnsToDataGridView(ref SysDataGridView p_SysDataGridView, string ExportType,bool LongPath)
        {
            // Columns are added in a fixed order: Source File, Subject, Exported File, Original
            // Location (long path grid only), Export Status. With virtual binding, the table's
            // columns are expected in that order. The grids use Fill auto-size mode, so the width
            // of 10 does not decide the final layout.
            const string METHOD_NAME = "AddColumnsToDataGridView";
            try
            {
            #region "Source File" column
                DataGridViewTextBoxColumn column1 = new DataGridViewTextBoxColumn();
                column1.Name = "Source File";
                column1.HeaderText = m_objLocalManager.GetString("SRC_FILE_NAME",
                                                    MessageClass.str_SelectedLanguage);
                column1.Width = 10;
                column1.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                p_SysDataGridView.Columns.Add(column1);
            #endregion

            #region "Subject" column        
                DataGridViewTextBoxColumn column2 = new DataGridViewTextBoxColumn();
                column2.Name = "Subject";
                column2.HeaderText = m_objLocalManager.GetString("SUBJECT",
                                                    MessageClass.str_SelectedLanguage);
                column2.Width = 10;
                column2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                p_SysDataGridView.Columns.Add(column2);
                #endregion
                #region "FileName" column    
                // A link column; LaunchFile recognizes its cells by this Name, not by the
                // localized header text.
                DataGridViewLinkColumn column3 = new DataGridViewLinkColumn();
                column3.Name = "Exported File";
                column3.HeaderText = m_objLocalManager.GetString("FILE_NAME",
                                                    MessageClass.str_SelectedLanguage);
                column3.Width = 10;
                column3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                column3.DefaultCellStyle.ForeColor = Color.Blue;
                // The comparison lowercases both sides, so "PRINT" also hides the column. It is
                // still added, which keeps the later column indexes unchanged. A null ExportType
                // throws here, leaving only the first two columns after the catch.
                if (ExportType.ToLower() == "Print".ToLower())
                {
                    column3.Visible = false;
                }
                p_SysDataGridView.Columns.Add(column3);
                #endregion

                #region "Original Location" column
                // Only the long path grid gets this column, giving it five columns against four.
                if (LongPath)
                {
                    DataGridViewTextBoxColumn column4 = null;
                    column4 = new DataGridViewTextBoxColumn();
                    column4.Name = "Original Location";
                    column4.HeaderText = m_objLocalManager.GetString("ORIGINAL_FILE_LOCATION",
                                                        MessageClass.str_SelectedLanguage);
                    column4.Width = 10;
                    column4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    p_SysDataGridView.Columns.Add(column4);
                }
                #endregion
                #region "Status" column
                DataGridViewTextBoxColumn column5 = new DataGridViewTextBoxColumn();
                column5.Name = "Export Status";
                column5.HeaderText = m_objLocalManager.GetString("EXPORT_STATUS",
                                                    MessageClass.str_SelectedLanguage);
                column5.Width = 10;
                column5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                p_SysDataGridView.Columns.Add(column5);
                #endregion
            }
            catch (Exception m_objException)
            {
                // A failure part way through leaves whatever columns were already added.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, m_objException);
            }
        }

        /// <summary>
        /// Event on click of export button, to generate csv report..
        /// </summary>
        /// <param name="sender">sender object of button</param>
        /// <param name="e">event param</param>
        private void button_ExportCSV_Click(object sender, EventArgs e)
        {
            // Asks for a target file, picks the table from the selected tab, writes it and shows a
            // success or failure alert.
            SaveFileDialog saveFileDialog = null;
            String SaveTo = null;
            BackgroundWorker m_objExportToCSVWorker = new BackgroundWorker();
            try
            {

            #region ShowFileDialog

                saveFileDialog = new SaveFileDialog();
                saveFileDialog.DefaultExt = "CSV file (*.csv)|*.csv";
                saveFileDialog.Filter = "CSV file (*.csv)|*.csv";
                // A cancelled dialog returns before anything is written.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            #endregion

                #region Point of no return
                SaveTo = saveFileDialog.FileName;
                // The case-insensitive check keeps "report.CSV" as it is; "report.txt" becomes
                // "report.txt.csv".
                if (!Path.GetExtension(SaveTo).ToLower().Equals(".csv"))
                {
                    SaveTo += ".csv";
                }
                bool blWritten = false;
                // Compares the selected tab by reference. When neither tab matches, blWritten
                // stays false and the failure alert is shown.
                if (tabControl_ExportReport.SelectedTab == (TabPage)tabPage_ExportedPath)
                {
                    blWritten = GenerateCSVReport(m_objExportReport, SaveTo);
                }
                else if (tabControl_ExportReport.SelectedTab == (TabPage)tabPage_LongPath)
                {
                    blWritten = GenerateCSVReport(m_ExportReport_LongPathDT, SaveTo);
                }
                               
                // GenerateCSVReport logs its own failures and does not rethrow them; it returns
                // false when the file could not be written.
                if (blWritten)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_CSV_EXPORTED_SUCCESSFULLY, Choice.OK, IconType.Information);
                }
                else
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SAVE_FAIL, Choice.OK, IconType.Exclamation);
                }
                #endregion                
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_ExportCSV_Click", objException);
            }

        }

        private void f_objExportToCSVWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            const string METHOD_NAME = "f_objExportToCSVWorker_DoWork";            
        }

        private void ExportCSVCompletion()
        {
            const string METHOD_NAME = "ExportCSVCompletion";

            try
            {                
                // The alert text here is a literal string, not one of the MessageClass constants
                // that button_ExportCSV_Click passes.
                SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, "CSV exported successfully.", Choice.OK, IconType.Information);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }
        /// <summary>
        /// Event on cloe button.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event params</param>
        private void button_Close_Click(object sender, EventArgs e)
        {
            #region Perform Resource Release I/O,Connection etc.
            // Forces a full garbage collection before the form closes.
            GC.Collect();
            #endregion
            Close();
        }

        private void dataGridView_Report_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // LaunchFile catches its own exceptions, so this handler's catch sees only
                // failures outside that call.
                LaunchFile(dataGridView_Report, e);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_Prev_Click", objException);
            }
        }
        /// <summary>
        /// The parameter has the same name as the report grid field and hides it, so inside this
        /// method it is whichever grid raised the click, the long path grid included.
        /// </summary>
        private void LaunchFile(SysDataGridView dataGridView_Report, DataGridViewCellEventArgs e)
        {
           
            string strDomainName = null;

            try
            {
                // Acts only on a cell of the "Exported File" column, found by its Name; its header
                // text comes from the "FILE_NAME" resource and may read otherwise.
                if (dataGridView_Report.Columns[e.ColumnIndex].Name == "Exported File")
                {
                    // The cell value is treated as a full file path; a null value becomes an empty
                    // string, which File.Exists rejects.
                    string strFileName = Convert.ToString(dataGridView_Report.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                    // Holds the extension with its dot, for example ".xlsx" for
                    // "C:\out\book.xlsx"; "book.XLSX" gives ".XLSX", which the comparison below
                    // does not match.
                    strDomainName = Path.GetExtension(strFileName);
                    // The extension test is case sensitive. The spreadsheet process that an earlier
                    // click started, if still running, is ended before a .csv, .xlsx or .xls file is
                    // opened; other running processes are left alone.
                    bool blSpreadsheet = strDomainName == ".csv"||strDomainName== ".xlsx" || strDomainName== ".xls";
                    if (blSpreadsheet && m_objSpreadsheetProcess != null && !m_objSpreadsheetProcess.HasExited)
                    {
                        m_objSpreadsheetProcess.Kill();
                    }
                    // The file is opened with its shell-associated program; a missing file is
                    // ignored without a message.
                    if (File.Exists(strFileName))
                    {
                        Process objProcess = Process.Start(strFileName);
                        // Process.Start can return null when no new process is started; the field
                        // then becomes null and the next spreadsheet click skips the Kill.
                        if (blSpreadsheet) m_objSpreadsheetProcess = objProcess;
                    }
                
                 }

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "LaunchFile", objException);
            }

        }
                
        /// <summary>
        /// Method to  generate CSV.
        /// </summary>
        /// <param name="p_objDataTable">Export data table</param>
        /// <param name="p_strCSVPath">CSV file path.</param>
        /// <returns>False when the file could not be opened or written.</returns>
        private bool GenerateCSVReport(DataTable p_objDataTable, string p_strCSVPath)
        {
            // Returns true only when the header and the row loop finish and the writer is closed;
            // row-level failures are logged and skipped without changing the result.
            bool blWritten = false;
            string strRowData = null;
            string strPlainCellValue = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();
                // This StreamWriter constructor overwrites an existing file and writes UTF-8.
                StreamWriter sw = new StreamWriter(p_strCSVPath);
                // The header row names the table's columns: the long path table has the extra
                // "Original Location" before the status.
                string ColumnHeaderNames = p_objDataTable == m_ExportReport_LongPathDT ? "Source File,Subject,Exported File,Original Location,Export Status" : "Source File,Subject,Exported File,Export Status";

                sw.WriteLine(ColumnHeaderNames);
                ColumnHeaderNames = null;

                // A null table throws here after the header is already written; the outer catch
                // logs it and the method returns false.
                foreach (DataRow objRow in p_objDataTable.Rows)
                {
                    try
                    {
                        sb = new StringBuilder();
                        {
                            for (int intCounter = 0; intCounter < objRow.ItemArray.Length; intCounter++)
                            {
                                strPlainCellValue = Convert.ToString(objRow.ItemArray[intCounter]);
                                strRowData = strPlainCellValue;

                                // Values are not quoted; commas and line breaks are removed so
                                // each row stays on one line. Example: "Re: a, b" is written as
                                // "Re: a b".
                                strRowData = strRowData.Replace(",", "");
                                strRowData = strRowData.Replace("\n", "");
                                strRowData = strRowData.Replace("\r", "");
                                // Every value gets a trailing comma, so a row reads like
                                // "x.pst,Hello,C:\a.msg,Done," with one field per table column.
                                sb.Append(strRowData + ",");
                            }
                            sw.WriteLine(sb);
                        }

                    }
                    catch (Exception objException)
                    {
                        // A failing row is logged and the loop goes on with the next one.
                        m_objLogFile.LogError(CLASS_NAME, "GenerateCSVReport()[Read Row]", objException);
                    }
                }

                sw.Close();
                blWritten = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "GenerateCSVReport()[Main Method]", objException);
            }
            return blWritten;
        }
        /// <summary>
        /// Load event 
        /// Set properties to report grid.
        /// </summary>
        /// <param name="sender">Export report Form</param>
        /// <param name="e">Parameter</param>
        private void ExportReport_Load(object sender, EventArgs e)
        {
            // Load runs on the UI thread, so the Invoke branch is not taken here.
            SetPropertiesOfSysGridView();
        }
        #endregion

        private void sysDataGridView_LongPath_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // No try block here; LaunchFile logs its own exceptions.
            LaunchFile(sysDataGridView_LongPath, e);
        }
    }
}

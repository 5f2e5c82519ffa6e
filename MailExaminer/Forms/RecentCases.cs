using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Logger;

using SysFramework.Tools;
using SysFramework.Tools.SysPanel;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysDataGridView;


using MailExaminer.Classes;
using System.IO;

using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

using static MailExaminer.Classes.Column_Display;

namespace MailExaminer.Forms
{
    /// <summary>
    /// This class represents the list of recently active cases.
    /// </summary>
    public partial class RecentCases : SysFramework.Tools.SysForm.SysForm
    {
        #region Declaration.....

        #region Constants Declaration.......
        /// <summary>
        /// This constant stores the name of the class.
        /// </summary>
        public const string CLASS_NAME = "RecentCases";
        /// <summary>
        /// This constant stores the Column Name for Creation date of the case. To avoid conflicting with SQl db column names.
        /// </summary>
        internal const string m_ColumnName_CreationTime = "DTCreationTime";
        /// <summary>
        /// This constant stores the Column Name for Modification date of the case. To avoid conflicting with SQl db column names.
        /// </summary>
        internal const string m_ColumnName_ModificationTime = "DTModificationTime";
        /// <summary>
        /// This constant stores the Column Name for Delete Case.
        /// </summary>
        internal const string m_ColumnName_DeleteCase = "Delete";
        /// <summary>
        /// This constant stores the Column Name for export Case.
        /// </summary>
        internal const string m_ColumnName_ExportCase = "Export";
        /// <summary>
        /// This constant stores the Column Name for Case Dirctory Path Case.
        /// </summary>
        internal const string m_ColumnName_CaseDirectory = "Collection Directory";
        #endregion

        #region Variables Declaration.......

        /// <summary>
        /// This variable stores runtime exceptions in a text file and notifies user about it.
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);

        /// <summary>
        /// Represents the Local Object containing all the strings used in the screen.
        /// </summary>
        public SYSLocalLibrary.ClassResourceManager m_objLocalLibrary = null;
        /// <summary>
        /// Represents the instance variable of the Business Logic class.
        /// </summary>
        private MailExaminer.Classes.BusinessLogic m_objBusinessLogic = null;
        /// <summary>
        /// Represents the common font of the application.
        /// </summary>
        private Font f_objCommonFont = null;
        /// <summary>
        /// Represents the Value of the current Case
        /// </summary>
        private CaseTabValue m_objCaseValue = null;
        /// <summary>
        /// Represents the flag for indicating whether Cancel was clicked. Only applicable for the window launch from the Project Tree.
        /// </summary>
        internal bool CancelClicked = false;

        /// <summary>
        /// This varibale represent progress for deletion of case.
        /// </summary>
        private SendForReviewProgress m_DeleteCaseProgress = null;
        /// <summary>
        /// This varibale represent progress for exporting of case.
        /// </summary>
        private SendForReviewProgress m_ExportCaseProgress = null;
        /// <summary>
        /// This varibale used to determine that case export process has completed or no.
        /// </summary>
        bool ExportCaseCompleted = false;

        #endregion

        #region Events declaration.......

        /// <summary>
        /// This event is raised when a case is being opened.
        /// </summary>
        internal event CloseCaseAndSave SaveAndCloseCase;

        #endregion

        #endregion

        #region Properties and Constructor.....

        /// <summary>
        /// This property returns the CaseTabValue object of the Current Case being opened.
        /// </summary>
        internal CaseTabValue CurrentCaseObject
        {
            get
            {
                return m_objCaseValue;
            }
        }

        /// <summary>
        /// This contructor initializes the respective private variables with the values passed to it.
        /// </summary>
        /// <param name="objBusinessLogic">Represents an instance v/s the Business Logic class.</param>
        /// <param name="f_objFont">Represents the common font of the application.</param>
        /// <param name="p_objLocalLibrary">it represents the c# resource of string library.</param>
        public RecentCases(MailExaminer.Classes.BusinessLogic objBusinessLogic, Font f_objFont, SYSLocalLibrary.ClassResourceManager p_objLocalLibrary)
        {
            #region Class Begin

            InitializeComponent();

           

            m_objLocalLibrary = p_objLocalLibrary;
            this.RegisterControlEvents(this.Controls);
            initLocalizationStrings();

            this.f_objCommonFont = f_objFont;
            this.m_objBusinessLogic = objBusinessLogic;

            m_objBusinessLogic.SetFont(this.f_objCommonFont, this.Controls);
            // One bold copy of the shared font is applied to the buttons and header after SetFont,
            // so the SetFont call does not overwrite them.
            Font lblFontBold = new Font(this.f_objCommonFont, FontStyle.Bold);
            this.btnOpen.Font = lblFontBold;
            this.btnCancel.Font = lblFontBold;
            this.lblHeader.Font = lblFontBold;

            // Both progress windows are created once here and then reused for every delete or
            // export while this form is open.
            SendForReviewProgress.ProgressDetails objDetails = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.DeleteCase);
            m_DeleteCaseProgress = new SendForReviewProgress(objDetails);
            m_DeleteCaseProgress.ShowHeaderAndFooters = false;

            SendForReviewProgress.ProgressDetails objExportCaseProgressDetails = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.ExportCase);
            m_ExportCaseProgress = new SendForReviewProgress(objExportCaseProgressDetails);
            m_ExportCaseProgress.ShowHeaderAndFooters = false;

            #endregion Class Begin
        }

        #endregion

        #region Methods.....

        /// <summary>
        /// This method initializes Columns properties of SysGridView.
        /// </summary>
        private void SetPropertiesOfSysGridView()
        {
            #region Method Begins

            try
            {
                // Grid properties may only be changed on the UI thread, so a call from another
                // thread is re-entered through Invoke.
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(SetPropertiesOfSysGridView));
                }
                else
                {
                    dataGridView_RecentCases.AutoGenerateColumns = false;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetPropertiesOfSysGridView", objException);
            }

            #endregion  Method Ends
        }

        /// <summary>
        /// To initialize all the localized string used in current window.
        /// </summary>
        private void initLocalizationStrings()
        {
            lblHeader.Text = m_objLocalLibrary.GetString("RECENTCASESFORM_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage);
            btnOpen.Text = m_objLocalLibrary.GetString("COMMON_ACTION_OPEN", MessageClass.str_SelectedLanguage);
            btnCancel.Text = m_objLocalLibrary.GetString("COMMON_ACTION_CANCEL", MessageClass.str_SelectedLanguage);
        }

        /// <summary>
        /// This methods loads the page, binds the data to the grid and performs all the required operations.
        /// </summary>
        /// <param name="sender">Represents the object in context.</param>
        /// <param name="e">Represents the event args.</param>
        private void RecentCases_Load(object sender, EventArgs e)
        {
            #region Method Begins

            try
            {
                this.Text = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;

                TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter objFilter = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CaseStatus", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.NotIn,
                    MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.DataConversionStatus_SCANNING));

                // Only the first table of the returned set is used. It holds every case record.
                DataSet objDataSet = m_objBusinessLogic.GetRecordsFromDB(string.Empty, string.Empty, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.CaseTab, null);
                DataTable objDataTable_CaseTab = objDataSet.Tables[0];

                AddColumns();

                // These columns must exist before the copy and reorder steps that refer to them by
                // name.
                AddColumnToDT(ref objDataTable_CaseTab, m_ColumnName_CreationTime, Column_Display.RecentCasesGridColDispNames.CASE_CREATED, Mail_DataStore.ColumnType.DateTime, null);
                AddColumnToDT(ref objDataTable_CaseTab, m_ColumnName_ModificationTime, Column_Display.RecentCasesGridColDispNames.CASE_MODIFIED, Mail_DataStore.ColumnType.DateTime, null);
                // The export and delete columns default to their own names, so each row shows that
                // text as its link.
                AddColumnToDT(ref objDataTable_CaseTab, m_ColumnName_ExportCase, m_ColumnName_ExportCase, Mail_DataStore.ColumnType.TextBox, m_ColumnName_ExportCase);
                AddColumnToDT(ref objDataTable_CaseTab, m_ColumnName_DeleteCase, m_ColumnName_DeleteCase, Mail_DataStore.ColumnType.TextBox, m_ColumnName_DeleteCase);


                Dictionary<string, string> l_SourceAndDestCol = new Dictionary<string, string>();//CASE_SENS
                l_SourceAndDestCol.Add("CreationDate", m_ColumnName_CreationTime);
                l_SourceAndDestCol.Add("ModifiedDate", m_ColumnName_ModificationTime);

                // DTCreationTime and DTModificationTime are typed DateTime, and they are filled
                // from the stored CreationDate and ModifiedDate values. Because of this, the sort
                // below orders cases by date. When the table has no rows, the copy is skipped and
                // only a log entry is written.
                CopyDataFromOneColumnToAnother(ref objDataTable_CaseTab, l_SourceAndDestCol);

                // The column order must match the visible grid columns added in AddColumns for the
                // current mode. Conversion mode has no investigator or export column.
                ReorderColumnsOfDTAccordingToGridCols(ref objDataTable_CaseTab);

                // Sorting by DTModificationTime descending puts the most recently modified case
                // first.
                DataTable objFinalDataTable = m_objBusinessLogic.SortDTByColumn(objDataTable_CaseTab, m_ColumnName_ModificationTime, SortType.DESC);

                m_objBusinessLogic.BindDataTableToDataGridView(dataGridView_RecentCases, objFinalDataTable);

                this.lblHeader.Font = new Font(lblHeader.Font, FontStyle.Bold);
                this.btnOpen.Font = new Font(btnOpen.Font, FontStyle.Bold);
                this.btnCancel.Font = new Font(btnCancel.Font, FontStyle.Bold);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "RecentCases_Load", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods adds the case columns to the grid.
        /// </summary>
        private void AddColumns()
        {
            #region Method Begins 

            // Conversion mode leaves out the investigator column. Its visible columns start at
            // CaseName, followed by the dates, and then the directory.
            if (!Features.IsMailConversionMode)
            {
                Mail_DataStore.AddColumnsToDataGridView("CaseName", Column_Display.RecentCasesGridColDispNames.CASE_NAME, true,
                    Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

                Mail_DataStore.AddColumnsToDataGridView("CaseInvestigator", Column_Display.RecentCasesGridColDispNames.INVESTIGATOR, true,
                    Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

                // Created Time -  coloumn name to avoid conflicting with SQL Database.
                Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_CreationTime, Column_Display.RecentCasesGridColDispNames.CASE_CREATED, true,
                    Mail_DataStore.ColumnType.DateTime, ref dataGridView_RecentCases);

                // Modified Time - coloumn name to avoid conflicting with SQL Database.
                Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_ModificationTime, Column_Display.RecentCasesGridColDispNames.CASE_MODIFIED, true,
                    Mail_DataStore.ColumnType.DateTime, ref dataGridView_RecentCases);

                // Case Derictory path
                Mail_DataStore.AddColumnsToDataGridView("CaseDirectoryPath", Column_Display.RecentCasesGridColDispNames.CASE_DIRECTORY, true,
                    Mail_DataStore.ColumnType.Link, ref dataGridView_RecentCases);
            }
            else
            {
                Mail_DataStore.AddColumnsToDataGridView("CaseName", Column_Display.RecentCasesGridColDispNames.CASE_NAME, true,
                    Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

                // Created Time -  coloumn name to avoid conflicting with SQL Database.
                Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_CreationTime, Column_Display.RecentCasesGridColDispNames.CASE_CREATED, true,
                    Mail_DataStore.ColumnType.DateTime, ref dataGridView_RecentCases);

                // Modified Time - coloumn name to avoid conflicting with SQL Database.
                Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_ModificationTime, Column_Display.RecentCasesGridColDispNames.CASE_MODIFIED, true,
                    Mail_DataStore.ColumnType.DateTime, ref dataGridView_RecentCases);

                // Case Derictory path
                Mail_DataStore.AddColumnsToDataGridView("CaseDirectoryPath", Column_Display.RecentCasesGridColDispNames.CASE_DIRECTORY, true,
                    Mail_DataStore.ColumnType.Link, ref dataGridView_RecentCases);
            }

            bool l_IsDeleteVisible = false;
            bool l_IsExportVisible = false;

            // Export and delete are shown only when not connected. In conversion mode export is
            // never shown, and the export column is not added at all.
            if (!this.m_objBusinessLogic.ISConnected())
            {
                l_IsDeleteVisible = true;
                if (Features.IsMailConversionMode)
                    l_IsExportVisible = false;
                else
                    l_IsExportVisible = true;
            }

            if (!Features.IsMailConversionMode)
            {
                // Export case
                Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_ExportCase, Column_Display.RecentCasesGridColDispNames.EXPORT_CASE, l_IsExportVisible,
                    Mail_DataStore.ColumnType.Link, ref dataGridView_RecentCases);
            }

            // Delete case
            Mail_DataStore.AddColumnsToDataGridView(m_ColumnName_DeleteCase, Column_Display.RecentCasesGridColDispNames.DELETE, l_IsDeleteVisible,
                Mail_DataStore.ColumnType.Link, ref dataGridView_RecentCases);

            // The hidden columns keep the remaining case fields in the grid data, so btnOpen_Click
            // can read them back from the selected row.
            Mail_DataStore.AddColumnsToDataGridView("Agency", "Agency", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CaseDatabasePath", "CaseDatabasePath", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CaseDupMD5Path", "CaseDupMD5Path", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CaseID", "CaseID", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CaseStatus", "CaseStatus", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CreationDate", "CreationDate", false,
                Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("CaseDescription", "CaseDescription", false,
           Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("Email", "Email", false,
          Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("Fax", "Fax", false,
         Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("ModifiedDate", "ModifiedDate", false,
        Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            Mail_DataStore.AddColumnsToDataGridView("Phone", "Phone", false,
        Mail_DataStore.ColumnType.TextBox, ref dataGridView_RecentCases);

            #endregion
        }

        /// <summary>
        /// Reorder and changes the caption of Columns of passed DataTable according to fixed SysGridView.
        /// </summary>
        /// <param name="p_DataTable">Represents the DataTable which will be performed the reordering of columns.</param>
        private void ReorderColumnsOfDTAccordingToGridCols(ref DataTable p_DataTable)
        {
            #region Method Begin

            try
            {
                if (!Features.IsMailConversionMode)
                {
                    p_DataTable.Columns["CaseName"].SetOrdinal(0);
                    p_DataTable.Columns["CaseInvestigator"].SetOrdinal(1);

                    //replace existing grid colummns with progrmatically created columns
                    p_DataTable.Columns[m_ColumnName_CreationTime].SetOrdinal(2);
                    p_DataTable.Columns[m_ColumnName_ModificationTime].SetOrdinal(3);
                    
                    p_DataTable.Columns["CaseDirectoryPath"].SetOrdinal(4);
                    p_DataTable.Columns[m_ColumnName_ExportCase].SetOrdinal(5);
                    p_DataTable.Columns[m_ColumnName_DeleteCase].SetOrdinal(6);
                }
                else
                {
                    p_DataTable.Columns["CaseName"].SetOrdinal(0);
                    //replace existing grid colummns with progrmatically created columns
                    p_DataTable.Columns[m_ColumnName_CreationTime].SetOrdinal(1);
                    p_DataTable.Columns[m_ColumnName_ModificationTime].SetOrdinal(2);

                    p_DataTable.Columns["CaseDirectoryPath"].SetOrdinal(3);
                    p_DataTable.Columns[m_ColumnName_DeleteCase].SetOrdinal(4);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ReorderColumnsOfDTAccordingToGridCols", ex);
            }

            #endregion
        }

        /// <summary>
        /// This methods adds a link column to the data grid view control.
        /// </summary>
        /// <param name="ColumnName">Represents the name of the column to be added.</param>
        /// <param name="HeaderText">Represents the header text of the column to be added.</param>
        /// <param name="DefultValue">Represents the default value of the column to be added.</param>
        private void AddLinkColumnToDataGridView(string ColumnName, string HeaderText, object DefultValue)
        {
            #region Method Begins

            try
            {
                DataGridViewLinkColumn testColumn = new DataGridViewLinkColumn();
                testColumn.Name = ColumnName;
                testColumn.HeaderText = HeaderText;
                testColumn.Text = Convert.ToString(DefultValue);
                testColumn.UseColumnTextForLinkValue = true;
                dataGridView_RecentCases.Columns.Add(testColumn);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddLinkColumnToDataGridView", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods adds a column to the Datatable.
        /// </summary>
        /// <param name="dt">Represents the instance of the Datatable.</param>
        /// <param name="ColumnName">Represents the name of the column to be added.</param>
        /// <param name="ColumnDisplayName">Represents the column display name.</param>
        /// <param name="columnType">Represents the type of the column to be added.</param>
        /// <param name="DefaultValue">Represents the default value of the column to be added.</param>
        private void AddColumnToDT(ref DataTable dt, string ColumnName, string ColumnDisplayName,
            Mail_DataStore.ColumnType columnType, object DefaultValue)
        {
            #region Method Begins

            try
            {
                DataColumn dc = null;

                switch (columnType)
                {
                    // DateTime columns are typed so they sort by date rather than by text. A null
                    // default leaves the column's own default in place.
                    case Mail_DataStore.ColumnType.DateTime:
                        dc = new DataColumn();
                        dc.ColumnName = ColumnName;
                        dc.Caption = ColumnDisplayName;
                        dc.DataType = typeof(DateTime);
                        if (DefaultValue != null)
                        {
                            dc.DefaultValue = DefaultValue;
                        }
                        dt.Columns.Add(dc);
                        break;

                    case Mail_DataStore.ColumnType.Link:
                        dc = new DataColumn();
                        dc.ColumnName = ColumnName;
                        dc.Caption = ColumnDisplayName;
                        dc.DataType = typeof(LinkLabel);
                        dt.Columns.Add(dc);
                        break;

                    // Every other type, TextBox included, becomes a string column.
                    default:
                        dc = new DataColumn();
                        dc.ColumnName = ColumnName;
                        dc.Caption = ColumnDisplayName;
                        dc.DataType = typeof(string);
                        if (DefaultValue != null)
                        {
                            dc.DefaultValue = DefaultValue;
                        }
                        dt.Columns.Add(dc);
                        break;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddColumnToDT", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods copies a data from one columns of the data table to another.
        /// </summary>
        /// <param name="dt">Represents the instance of the Datatable.</param>
        /// <param name="SourceColNameAndDestColName">Represents the source & destination column names.</param>
        private void CopyDataFromOneColumnToAnother(ref DataTable dt, Dictionary<string, string> SourceColNameAndDestColName)
        {
            #region Method Begins

            try
            {
                // A null or empty table, or an empty column map, is logged and leaves the table
                // unchanged.
                if (dt != null && dt.Rows.Count > 0)
                {
                    if (SourceColNameAndDestColName != null && SourceColNameAndDestColName.Count > 0)
                    {
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                try
                                {
                                    foreach (KeyValuePair<string, string> kvp in SourceColNameAndDestColName)
                                    {
                                        try
                                        {
                                            // Each cell is copied under its own catch, so a
                                            // missing column or a value that does not convert
                                            // skips only that cell and the loop continues.
                                            dt.Rows[i][kvp.Value] = dt.Rows[i][kvp.Key];
                                        }
                                        catch (Exception ex)
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother:: inside foreach loop ::", ex);
                                        }
                                    }
                                }
                                catch (Exception ex1)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother:: inside for loop ::", ex1);
                                }
                            }
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother", " either source column name and destination colum name List is null or there are no entries.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother", " either dataTable is null or there are no rows.");
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods copies a data from Source columns of the Container to Destination column.
        /// </summary>
        /// <param name="SourceColumnName">Represents the source columns</param>
        /// <param name="DestinationColumnName">Represents the Destination column</param>
        private void CopyDataFromOneColumnToAnother(string SourceColumnName, string DestinationColumnName)
        {
            #region Method Begins

            try
            {
                // Both columns must already be present in the grid. Otherwise nothing is copied.
                if (dataGridView_RecentCases.Columns.Count > 0
                        && dataGridView_RecentCases.Columns.Contains(SourceColumnName)
                        && dataGridView_RecentCases.Columns.Contains(DestinationColumnName))
                {
                    for (int i = 0; i < dataGridView_RecentCases.Rows.Count; i++)
                    {
                        dataGridView_RecentCases.Rows[i].Cells[DestinationColumnName].Value = dataGridView_RecentCases.Rows[i].Cells[SourceColumnName].Value;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CopyDataFromOneColumnToAnother", objException);
            }

            #endregion
        }

        /// <summary>
        /// This method displays the data to the Data Grid View Control.
        /// </summary>
        /// <param name="dt">Represents the instance of the Datatable containing the case information.</param>
        private void BindDataTableToGrid(DataTable dt)
        {
            #region Method Begins

            try
            {
                // Clearing the data source first forces a full rebind even when the same table
                // instance is assigned again.
                dataGridView_RecentCases.DataSource = null;
                dataGridView_RecentCases.Update();
                dataGridView_RecentCases.Refresh();

                dataGridView_RecentCases.DataSource = dt;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "BindDataTableToGrid", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods performs the desired operations on completion of Binding of the Data Set.
        /// </summary>
        private void OnDataGridViewBindingComplete()
        {
            #region Method Begins

            try
            {
                // The delete column keeps an empty header, so only its link text shows in each
                // row.
                dataGridView_RecentCases.Columns[m_ColumnName_DeleteCase].ValueType = typeof(DataGridViewLinkColumn);
                dataGridView_RecentCases.Columns[m_ColumnName_DeleteCase].HeaderText = string.Empty;

                if (dataGridView_RecentCases.Columns["CaseName"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseName"].HeaderText = Column_Display.RecentCasesGridColDispNames.CASE_NAME;
                }

                // The raw date columns are hidden because their values are shown through the
                // DT-prefixed DateTime columns.
                if (dataGridView_RecentCases.Columns["CreationDate"] != null)
                {
                    dataGridView_RecentCases.Columns["CreationDate"].HeaderText = Column_Display.RecentCasesGridColDispNames.CASE_CREATED;
                    dataGridView_RecentCases.Columns["CreationDate"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["ModifiedDate"] != null)
                {
                    dataGridView_RecentCases.Columns["ModifiedDate"].HeaderText = Column_Display.RecentCasesGridColDispNames.CASE_MODIFIED;
                    dataGridView_RecentCases.Columns["ModifiedDate"].Visible = false;
                }

                //Setting created time, modified time caption befor use
                if (dataGridView_RecentCases.Columns[m_ColumnName_CreationTime] != null)
                    dataGridView_RecentCases.Columns[m_ColumnName_CreationTime].HeaderText = Column_Display.RecentCasesGridColDispNames.CASE_CREATED;

                if (dataGridView_RecentCases.Columns[m_ColumnName_ModificationTime] != null)
                    dataGridView_RecentCases.Columns[m_ColumnName_ModificationTime].HeaderText = Column_Display.RecentCasesGridColDispNames.CASE_MODIFIED;


                // Changeing only caption
                if (dataGridView_RecentCases.Columns["CaseInvestigator"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseInvestigator"].HeaderText = Column_Display.RecentCasesGridColDispNames.INVESTIGATOR;
                }

                if (dataGridView_RecentCases.Columns["Agency"] != null)
                {
                    dataGridView_RecentCases.Columns["Agency"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseDescription"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseDescription"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["Email"] != null)
                {
                    dataGridView_RecentCases.Columns["Email"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["Fax"] != null)
                {
                    dataGridView_RecentCases.Columns["Fax"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseID"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseID"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["Phone"] != null)
                {
                    dataGridView_RecentCases.Columns["Phone"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseStatus"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseStatus"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseDatabasePath"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseDatabasePath"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseDupMD5Path"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseDupMD5Path"].Visible = false;
                }

                if (dataGridView_RecentCases.Columns["CaseDirectoryPath"] != null)
                {
                    dataGridView_RecentCases.Columns["CaseDirectoryPath"].Visible = false;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnDataGridViewBindingComplete", objException);
            }

            #endregion
        }

        /// <summary>
        /// This methods closes the dialog box.
        /// </summary>
        /// <param name="sender">Represents the instance of the object in context.</param>
        /// <param name="e">Represents the event args.</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            #region Method Begins

            // This tells the caller that the dialog was dismissed and no case was chosen.
            CancelClicked = true;
            Close();

            #endregion Method Begins
        }

        /// <summary>
        /// This methods is responsible for opening a specified case.
        /// </summary>
        /// <param name="sender">Represents the instance of the object in context.</param>
        /// <param name="e">Represents the event args.</param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            #region Method Begins

            bool blnStatus = false;
            try
            {
                if (SaveAndCloseCase != null)
                {
                    // The handler reports through its out argument. When it sets true the open is
                    // abandoned and the dialog stays open. With no handler attached the value
                    // stays false and the open goes ahead.
                    SaveAndCloseCase(out blnStatus);
                }

                if (!blnStatus)
                {

                    DataGridViewSelectedRowCollection objSelectedRows = dataGridView_RecentCases.SelectedRows;
                    // With MultiSelect off, at most one row is selected, and only the first is
                    // used.
                    if (objSelectedRows == null || objSelectedRows.Count == 0)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_CASE_TO_OPEN,
                            Choice.Ok, IconType.Info);
                        return;
                    }

                    // The selected row's index is used to look up the cached source table, so the
                    // grid rows must be kept in the same order as that table.
                    DataRow objDataRow = dataGridView_RecentCases.m_dtCacheSource.Rows[objSelectedRows[0].Index];

                    MessageClass.i_CurrentCaseID = Convert.ToString(objDataRow["CaseID"]);
                    MessageClass.str_CaseName = Convert.ToString(objDataRow["CaseName"]);
                    MessageClass.str_CurrentCaseName = Convert.ToString(objDataRow["CaseName"]);

                    // The case is created under the application destination path only when it does
                    // not already exist. An existing case is simply opened by closing the dialog
                    // with the global case values set above.
                    bool CaseExists = m_objBusinessLogic.CheckIfCaseAlreadyExists(MessageClass.str_CaseName);

                    if (!CaseExists)
                    {
                        m_objCaseValue = new CaseTabValue();

                        m_objCaseValue.Agency = Convert.ToString(objDataRow["Agency"]);
                        m_objCaseValue.CaseCreationDate = Convert.ToString(objDataRow["CreationDate"]);
                        m_objCaseValue.CaseDescription = Convert.ToString(objDataRow["CaseDescription"]);
                        m_objCaseValue.CaseID = Convert.ToString(objDataRow["CaseID"]);
                        m_objCaseValue.CaseInvestigator = Convert.ToString(objDataRow["CaseInvestigator"]);
                        m_objCaseValue.CaseName = Convert.ToString(objDataRow["CaseName"]);
                        m_objCaseValue.CaseStatus = Convert.ToString(objDataRow["CaseStatus"]);
                        m_objCaseValue.Email = Convert.ToString(objDataRow["Email"]);
                        m_objCaseValue.Fax = Convert.ToString(objDataRow["Fax"]);
                        m_objCaseValue.LastModifiedDate = Convert.ToString(objDataRow["ModifiedDate"]);
                        m_objCaseValue.Phone = Convert.ToString(objDataRow["Phone"]);

                        m_objBusinessLogic.CreateCase(m_objCaseValue, MessageClass.str_AppDestinationPath);
                    }

                    Close();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnOpen_Click", objException);
            }

            #endregion Method Ends
        }

        /// <summary>
        ///  This methods handles clicks on the Delete, Case Directory and Export link columns.
        /// </summary>
        /// <param name="sender">Represents the instance of the object in context.</param>
        /// <param name="e">Represents the event args.</param>
        private void dataGridView_RecentCases_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            #region Method Begins

            try
            {
                #region Delete link column
                if (dataGridView_RecentCases.Columns[e.ColumnIndex].Name == m_ColumnName_DeleteCase)
                {
                    if (SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_DELETE_CASE_CONFIRMATION, Choice.YesNo, IconType.Info) == DialogResult.Yes)
                    {
                        string l_s_CaseID = Convert.ToString(dataGridView_RecentCases.m_dtCacheSource.Rows[e.RowIndex]["CaseID"]);

                        // A case with files still being scanned is never deleted. The user is
                        // warned and nothing is started.
                        if (m_objBusinessLogic.GetScanningFileCountFrmCrntCase(l_s_CaseID) > 0)
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SCANNING_IN_PROGRESS, Choice.Ok, IconType.Warning);

                            return;
                        }

                        // The row is found by CaseID instead of by e.RowIndex, so the directory
                        // path comes from the record whose ID was checked above.
                        DataRow[] l_DataRow = dataGridView_RecentCases.m_dtCacheSource.Select("CaseID='" + l_s_CaseID + "'");
                        if (l_DataRow != null && l_DataRow.Length > 0)
                        {
                            // Get the case directory
                            string l_s_CaseDirectoryPath = Convert.ToString(l_DataRow[0]["CaseDirectoryPath"]);

                            // Start the deletion
                            DeleteCaseDelegate p_del = new DeleteCaseDelegate(DeleteCase);
                            // The deletion runs on a thread-pool thread through the delegate's
                            // BeginInvoke, so the grid stays responsive. The progress window
                            // opened next is modal and blocks this handler until
                            // OnDeleteCaseCompletion closes it. Starting the work before showing
                            // the dialog is therefore required: showing it first would block
                            // before any work began.
                            p_del.BeginInvoke(l_s_CaseID, l_s_CaseDirectoryPath, new AsyncCallback(OnDeleteCaseCompletion), null);

                            ShowProgressDialog(m_DeleteCaseProgress);
                        }
                    }
                    //After deletion, if all cases deleted, close the recent cases form
                    if (!m_objBusinessLogic.IsThereAnySavedCaseInDB())
                    { Close(); }
                }
                #endregion

                #region Case Directory link column
                else if (dataGridView_RecentCases.Columns[e.ColumnIndex].Name == "CaseDirectoryPath")
                {
                    if (!this.m_objBusinessLogic.ISConnected())
                    {
                        // The folder is opened only when not connected and when the path is
                        // non-empty and exists. An empty path gives no message.
                        string path = Convert.ToString(dataGridView_RecentCases.m_dtCacheSource.Rows[e.RowIndex]["CaseDirectoryPath"]);
                        if (!string.IsNullOrEmpty(path))
                        {
                            if (Directory.Exists(path))
                            {
                                this.m_objBusinessLogic.OpenSpecifiedPathInExplorer(path);
                            }
                            else
                            {
                                SysUtil.ShowAlert(MessageClass.str_ProductName, MessageClass.str_CompanyName, MessageClass.constants.UTIL_MSG_PATH_NOT_EXISTS, Choice.Ok, IconType.Warning);
                            }
                        }
                    }
                    else
                    {
                        SysUtil.ShowAlert(MessageClass.str_ProductName, MessageClass.str_CompanyName, MessageClass.constants.UTIL_MSG_NAVIGATION_CASE_DIRECTORY_DISCONNECTED_MODE, Choice.Ok, IconType.Warning);
                    }
                }
                #endregion
                #region Export case link column

                else if (dataGridView_RecentCases.Columns[e.ColumnIndex].Name == m_ColumnName_ExportCase)
                {
                    if (!this.m_objBusinessLogic.ISConnected())
                    {
                        // Export needs an existing case folder. A missing folder is reported, and
                        // an empty path is silently ignored.
                        string path = Convert.ToString(dataGridView_RecentCases.m_dtCacheSource.Rows[e.RowIndex]["CaseDirectoryPath"]);
                        if (!string.IsNullOrEmpty(path))
                        {
                            if (Directory.Exists(path))
                            {
                                ExportCase l_ExportCaseForm = new ExportCase();
                                if (l_ExportCaseForm.ShowDialog() == DialogResult.OK)
                                {
                                    ExportCaseCompleted = false;
                                    string l_ExportLocation = l_ExportCaseForm.ExportLocation;

                                    // Start the compression
                                    compressCaseDele p_del = new compressCaseDele(CompressCase);
                                    CommonUtility.CompressParam l_CompPara = new CommonUtility.CompressParam();
                                    l_CompPara.Path = path;
                                    // The archive name comes from the last segment of the case
                                    // folder, placed in the chosen folder. For example, a case
                                    // folder "D:\Cases\Alpha" exported to "E:\Out" gives
                                    // "E:\Out\Alpha.Collection".
                                    l_CompPara.SaveAsFileName = l_ExportLocation + "\\" + Path.GetFileName(path) + ".Collection";
                                    // The archive path is passed as the async state so the
                                    // completion callback can show it in the success message.
                                    p_del.BeginInvoke(l_CompPara, new AsyncCallback(OnCompressCaseCompletion), l_CompPara.SaveAsFileName);

                                    // Compression may already have finished on its worker thread
                                    // before this line runs. OnCompressCaseCompletion closes the
                                    // progress window through this form's message queue, so the
                                    // close takes effect once the modal dialog is pumping. The
                                    // flag is reset to false just before the work starts so that a
                                    // value left over from an earlier export is not read here.
                                    if (!ExportCaseCompleted)
                                        ShowProgressDialog(m_ExportCaseProgress);
                                }
                            }
                            else
                            {
                                SysUtil.ShowAlert(MessageClass.str_ProductName, MessageClass.str_CompanyName, MessageClass.constants.UTIL_MSG_CASE_NOT_EXISTS, Choice.Ok, IconType.Warning);
                            }
                        }
                    }
                    else
                    {
                        SysUtil.ShowAlert(MessageClass.str_ProductName, MessageClass.str_CompanyName, MessageClass.constants.UTIL_MSG_EXPORT_CASE_NOT_IN_CONNECTED_MODE, Choice.Ok, IconType.Warning);
                    }

                }
                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_RecentCases_CellContentClick", objException);
            }

            #endregion Method Ends
        }

        /// <summary>
        /// This method is responsible for compressing the case
        /// </summary>
        private bool CompressCase(CommonUtility.CompressParam objCompressParams)
        {
            #region Method Begin

            bool l_Status = false;
            try
            {
                CommonUtility.Compressor objCompressor = new CommonUtility.Compressor();
                l_Status = objCompressor.CompressDirectory(objCompressParams);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CompressCase", ex);
            }

            return l_Status;

            #endregion
        }

        /// <summary>
        /// This event indicates that Case compression and saving is compleate
        /// Displays success or failure of completion
        /// </summary>
        /// <param name="asyncResult"></param>
        private void OnCompressCaseCompletion(IAsyncResult asyncResult)
        {
            #region Method Begin

            try
            {
                // Casting to AsyncResult gives access to the original delegate, and EndInvoke on
                // that delegate returns the bool result of DeleteCase.
                System.Runtime.Remoting.Messaging.AsyncResult l_AsynchResult = (System.Runtime.Remoting.Messaging.AsyncResult)asyncResult;

                compressCaseDele delCompress = (compressCaseDele)l_AsynchResult.AsyncDelegate;
                bool blnResult = delCompress.EndInvoke(asyncResult);
                // The progress window is closed before the result alert is shown. Otherwise the
                // alert would sit behind the modal progress window.
                this.Invoke((MethodInvoker)delegate { CloseProgressForm(ref m_ExportCaseProgress); });

                // This is set on the worker thread. It tells the click handler not to open a
                // progress window that has already been closed.
                ExportCaseCompleted = true;

                if (blnResult)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_CASE_EXPORTED, Convert.ToString(asyncResult.AsyncState), Convert.ToString(asyncResult.AsyncState), Choice.Ok, IconType.Info);
                }
                else
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_CASE_EXPORTED_FAILED, Choice.Ok, IconType.Warning);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnCompressCaseCompletion", ex);
            }
            #endregion
        }

        /// <summary>
        /// This event indicates that Case deletion is complete.
        /// Displays success or failure of the deletion.
        /// </summary>
        /// <param name="asyncResult">Represents the result of the asynchronous deletion.</param>
        private void OnDeleteCaseCompletion(IAsyncResult asyncResult)
        {
            #region Method Begin

            try
            {
                System.Runtime.Remoting.Messaging.AsyncResult l_AsynchResult = (System.Runtime.Remoting.Messaging.AsyncResult)asyncResult;

                DeleteCaseDelegate delDelete = (DeleteCaseDelegate)l_AsynchResult.AsyncDelegate;
                bool blnResult = delDelete.EndInvoke(asyncResult);
                // The progress window is closed before the outcome is reported, as in the export
                // callback.
                this.Invoke((MethodInvoker)delegate { CloseProgressForm(ref m_DeleteCaseProgress); });

                if (blnResult)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_CASE_DELETED_SUCCESSFULLY, Choice.Ok, IconType.Info);
                }
                else
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_CASE_DELETION_FAILED, Choice.Ok, IconType.Info);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnDeleteCaseCompletion", ex);
            }
            #endregion
        }

        /// <summary>
        /// This method is responsible for deleting a specified case.
        /// </summary>
        /// <param name="CaseID">Represents the ID of the Case in Context.</param>
        /// <param name="CaseDirectoryPath">Represents the Directory path of the Case in Context.</param>
        /// <returns>Returns the status of the deletion.</returns>
        private bool DeleteCase(string CaseID, string CaseDirectoryPath)
        {
            #region Method Begin

            bool blnFlag = false;

            try
            {
                // Nothing is deleted when the case folder is empty or matches the application
                // destination path, ignoring case. In that case the method returns false and the
                // user is told the deletion failed. This stops a recursive delete of the whole
                // application data folder.
                if (!string.IsNullOrEmpty(CaseDirectoryPath) &&
                                !CaseDirectoryPath.ToLower().Equals(MessageClass.str_AppDestinationPath.ToLower()))
                {
                    // Files are removed before the database record. The grid row is removed after
                    // the delete call, whatever that call returned.
                    m_objBusinessLogic.DeleteAllFileRecursively(CaseDirectoryPath);
                    TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter l_Filter1 = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CaseID", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equals, CaseID);
                    TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] l_Filters = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[]{l_Filter1};

                    // The flag returned to the completion callback reflects only this database
                    // delete.
                    blnFlag = m_objBusinessLogic.DeleteRecords_DB(string.Empty, string.Empty, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.CaseTab, l_Filters);

                    // This runs on the worker thread. DeleteRowFromGrid marshals itself onto the
                    // UI thread before it touches the grid's cached table.
                    DeleteRowFromGrid(CaseID);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteCase", objException);
            }
            return blnFlag;

            #endregion
        }

        /// <summary>
        /// This methods deletes a row from the the Grid.
        /// </summary>
        /// <param name="CaseId">Represents the ID of the case being deleted.</param>
        private void DeleteRowFromGrid(string CaseId)
        {
            #region Method Begins

            try
            {
                if (dataGridView_RecentCases.InvokeRequired)
                {
                    // Rows of the cached table are removed on the UI thread. After a removal the
                    // grid is refreshed with UpdateSysGridView. A CaseID with no match leaves the
                    // grid as it is.
                    this.Invoke(new DeleteRowFromGridDelegate(DeleteRowFromGrid), new object[] { CaseId });
                }
                else
                {
                    DataRow[] l_DataRow = dataGridView_RecentCases.m_dtCacheSource.Select("CaseID='" + CaseId + "'");
                    if (l_DataRow != null && l_DataRow.Length > 0)
                    {
                        dataGridView_RecentCases.m_dtCacheSource.Rows.Remove(l_DataRow[0]);
                        dataGridView_RecentCases.UpdateSysGridView();
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteRowFromGrid", objException);
            }

            #endregion
        }

        #region Helper Methods....

        /// <summary>
        /// This methods opens a progress dialog box.
        /// </summary>
        private void ShowProgressDialog(SendForReviewProgress p_Progress)
        {
            #region Function Begin

            try
            {
                if (p_Progress != null)
                {
                    if (this.InvokeRequired)
                    {
                        // The modal dialog must be owned by the UI thread, so a call from another
                        // thread is re-entered through Invoke.
                        this.Invoke(new ShowProgressDialogDelegate(ShowProgressDialog), new object[] { p_Progress });
                    }
                    else
                    {
                        p_Progress.Text = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
                        // ShowDialog blocks until CloseProgressForm closes the window from a
                        // completion callback.
                        p_Progress.ShowDialog();
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgressDialog", objException);
            }

            #endregion
        }

        /// <summary>
        /// This method helps in closing the Progress Box.
        /// </summary>
        private void CloseProgressForm(ref SendForReviewProgress p_progress)
        {
            #region Method Begins

            try
            {
                if (p_progress != null)
                {
                    if (p_progress.InvokeRequired)
                    {
                        // The same method is re-entered on the progress window's own thread. The
                        // array carries the ref argument by value, which is enough here because
                        // only Close is called on it.
                        p_progress.Invoke(new CloseProgressFormDelegate(CloseProgressForm), new object[] { p_progress });
                    }
                    else
                    {
                        p_progress.Close();
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgressForm", objException);
            }

            #endregion
        }

        /// <summary>
        /// This method is responsible for Disposing all the used variables and objects before leaving the form.
        /// </summary>
        /// <param name="disposing">Represents the instance of the disposed object.</param>
        protected override void Dispose(bool disposing)
        {
            #region Function Begins
            // The designer components are disposed only on an explicit dispose, not when the call
            // comes from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);

            #endregion Function Ends
        }
        #endregion


        #endregion

        #region....Events delegate....
        private delegate void DeleteRowFromGridDelegate(string CaseId);
        internal delegate void CloseCaseAndSave(out bool CancelClicked);
        internal delegate bool DeleteCaseDelegate(string CaseID, string CaseDirectoryPath);
        private delegate void ShowProgressDialogDelegate(SendForReviewProgress p_Progress);
        private delegate bool compressCaseDele(CommonUtility.CompressParam objCompressParam);
        private delegate void CloseProgressFormDelegate(ref SendForReviewProgress p_progress);

        internal delegate void NoParamDelegate();
        #endregion...
    }
}

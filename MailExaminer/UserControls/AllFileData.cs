/*
 * Shows a case's source files in a virtual grid and turns user actions on it into events for the
 * host, which handles viewing, searching, scanning and images. The grid's rows come from the
 * presenter's AllFileDT table. Refresh_Sort_UI re-reads that table with a status filter, sorts it,
 * writes saved check-box states from m_FilePathAndCheckBoxState back into it and rebinds the grid.
 * For completed E01 rows, the view handlers collect paths, get a table through GetE01FilesDTEvent
 * and show it in a modal E01FileDetails dialog; the files picked there go out through
 * ScanFilesEvent. Conversion mode rearranges the layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Logger;
using MailExaminer.Classes;
using MailExaminer.Forms;
using static MailExaminerManager.MailExaminerManager;
using SysFramework.Tools.SysDataGridView;
using FileScanStatus = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus;

namespace MailExaminer.UserControls
{
    // This AllFileData UserControl will display Cases File UI for loading, processing, analysing the particular case data.
    public partial class AllFileData : UserControl
    {
        #region Variables

        /// <summary>
        /// Passed to every LogError call in this class as the class label.
        /// </summary>
        private const string CLASS_NAME = "AllFileData";
        //Added for Conversion Mode E01
        internal const string E01TabName = "tabPage_E01";
        internal const string E01TabText = "E01 Files";
        private ExceptionLogger m_objLogFile;
        private int m_intPreviouslyCompFile;
        private int m_intAngle;
        private BusinessLogic m_objBusinessLogic;
        private System.Drawing.Font m_objFont;
        //AllFilePresenter handle the funtionality behaviour
        private AllFilePresenter m_objAllPresenter;
        private DetailCaseView m_objDetailView;
        private SYSLocalLibrary.ClassResourceManager LocalManager;
        private ContextMenuStrip m_objContextMenu;
        /// <summary>
        /// Maps a file path to the check-box value that is written back into the matching AllFileDT
        /// row on each refresh. SetCheckBoxState reads it. It stays null if the constructor fails
        /// before creating it.
        /// </summary>
        internal Dictionary<string, bool> m_FilePathAndCheckBoxState;

        #endregion

        #region Controls

        private TableLayoutPanel tblAddFileBase;
        private Panel pblTop;
        private TextBox tbxSearchName;
        private Button btnSearch;
        private Button btnViewSingle;
        private Button btnViewAll;
        private Panel pnlBottom;
        private Label lblNoteFileSelected;
        private CheckBox chkboxAutoRefresh;
        private Timer TimeAutoRefresh;
        private Panel pnlDetails;
        private Timer TimerRunPie;
        private Label lblCaseName;
        private Label lblInvestigator;
        private Label lblCreationTime;
        private Label lblInvestValue;
        private Label lblCaseNameValue;
        private MetroCount m_objMetroView;
        private Label lblCreatedDateData;
        private Panel pnlcaseHeader;
        private TableLayoutPanel tblcasedetail;
        private Panel pnlCaseName;
        private Panel pnlInvest;
        private Panel pnlDate;
        private Panel pnlLink;
        private LinkLabel linklblEditCase;
        private Label lblDetailsHeader;
        private Panel panel5;
        private TableLayoutPanel tblViewBase;
        private TabControl AllFileViewTabCntrl;
        private TabPage tbPageDashBoard;
        private TableLayoutPanel tblDashboard;
        private TableLayoutPanel tblPieChartMailDura;
        private Panel pnlMailDurationHead;
        private Label lblBar_Mail_Duration;
        private Panel pnlChart4Back;
        private Chart chart_MailDuration;
        private PictureBox picBoxLoad4;
        private TableLayoutPanel tblPieChartMailCat;
        private Panel pnlMailCatHead;
        private Label lblPieAttach_Mails_Count;
        private Panel pnlChart1Back;
        private Chart chart_AttachmentInfo;
        private PictureBox picBoxLoad1;
        private TableLayoutPanel tblPieChartAttachCat;
        private Panel pnlAttachmetnCatHead;
        private Label lblPie_Attach_Category;
        private Panel pnlChart2Back;
        private Chart chart_AttachCategory;
        private PictureBox picBoxLoad2;
        private Panel pnlGridLastUpdates;
        private TableLayoutPanel tblPieChartMailDetail;
        private Panel pnlMailTypeHead;
        private Label lblBar_MailsType_Count;
        private Panel pnlChart3Back;
        private Chart chart_Dup_DelMails;
        private Panel pnlGridView;
        private SysPropertyGridView dgv_LastUpdatesLogs;
        private PictureBox picBoxLoad3;
        private TabPage tbPageFileNames;
        private TableLayoutPanel tblGridViewDetails;
        private SysPropertyGridView dgv_AllFileInfo;
        private Panel pnl_ErrorMsg;
        private Label lblStatusMsg;
        private LinkLabel lnklblSyncAll;
        private Label lbl_status_Details;
        private LinkLabel linkLabelDetails;

        #endregion

        #region Events

        //ContextMenu Events Handling
        internal event GetImageDelegate GetImageEvent;
        internal event OnSearchRightClick e_OnSearchRightClick;
        /// <summary>
        /// Raised with ClickedType.View, RightClick or ViewAll, depending on which control asked
        /// for the view.
        /// </summary>
        internal event OnViewClickDelegate e_OnViewClick;
        internal event OnLinkClick eOnLinkClick;
        internal event OnFileScanCompleted eOnFileScanComplete;
        //Added for Conversion Mode E01
        internal event GetE01FilesDTDelegate GetE01FilesDTEvent;
        /// <summary>
        /// Relays the files picked in the E01 details dialog to the host.
        /// </summary>
        internal event ScanFilesDelegate ScanFilesEvent;

        #endregion

        #region Properties

        //ContextMenu Property
        ContextMenuStrip ContextMenuStrip_AllFiles
        {
            get
            {
                return m_objContextMenu;
            }
            set
            {
                m_objContextMenu = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor of AllFileData
        /// </summary>
        public AllFileData(BusinessLogic p_objLogic, Font p_objFont)
        {
            // The logger is created outside the try so the catch below can always log.
            m_objLogFile = new ExceptionLogger("");
            string M_STR_METHOD_NAME = "btnAddFile_Click";
            try
            {
                m_objBusinessLogic = p_objLogic;
                m_objFont = p_objFont;
                LocalManager = MessageClass.LocaleManager;
                m_objDetailView = new DetailCaseView();

                // InitializeComponent runs before the layout changes below, which work on the
                // designer-created controls.
                InitializeComponent();

                Init();
                //Added for Conversion Mode E01
                //Removed Details Section
                if (Features.IsMailConversionMode)
                {
                    // Conversion mode drops the details panel and puts the tab control back at
                    // column 0, row 3 of the base table, spanning two columns. It also removes the
                    // dashboard tab from the tab control.
                    tblAddFileBase.Controls.Remove(pnlDetails);
                    tblAddFileBase.Controls.Remove(AllFileViewTabCntrl);
                    tblAddFileBase.Controls.Add(AllFileViewTabCntrl, 0, 3);
                    tblAddFileBase.SetColumnSpan(AllFileViewTabCntrl, 2);
                    AllFileViewTabCntrl.Controls.Remove(tbPageDashBoard);

                    linklblEditCase.Location = new Point(11, 9);
                    lblDetailsHeader.Text = "Collection Details";
                    lblCaseName.Text = "Collection Name:";
                    // The value starts where the caption ends, whatever width the caption's font gives it.
                    lblCaseNameValue.Location = new Point(lblCaseName.Right + 1, 9);
                    linklblEditCase.Text = "Edit Collection";
                    // The investigator caption and value are hidden in conversion mode.
                    lblInvestigator.Visible = false;
                    lblInvestValue.Visible = false;
                }
                // Link clicks in the detail view are passed on as this control's own eOnLinkClick.
                m_objDetailView.eOnLinkClick += new DetailCaseView.OnLinkClick(m_objDetailView_eOnLinkClick);

                m_FilePathAndCheckBoxState = new Dictionary<string, bool>();

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        #endregion

        #region EventHandler

        /// <summary>
        /// Detail View Link Click Event Handler
        /// </summary>
        private void m_objDetailView_eOnLinkClick()
        {
            string M_STR_METHOD_NAME = "m_objDetailView_eOnLinkClick";
            try
            {
                // With no subscriber, the click is dropped.
                if (eOnLinkClick != null)
                {
                    eOnLinkClick();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// On Load to method will set up the UI for current case page and init the all control which we are using in All File Data
        /// </summary>
        private void AllFileData_Load(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "AllFileData_Load";
            try
            {
                CreateGridColumn_AllFile(ref dgv_AllFileInfo);
                CreateGridColumn_DashBoardLogs();

                dgv_AllFileInfo.SetVirtualDataSource(m_objAllPresenter.AllFileDT);

                ControlSetting();
                ChangeLanguage();

                SetPropertiesOfSysGridView();

                //Select Files  Tab In The Begining
                AllFileViewTabCntrl.SelectedTab = tbPageFileNames;

                // The Sync All link is shown only when the UploadStatus column is visible, so both
                // follow the same column setup.
                lnklblSyncAll.Visible = dgv_AllFileInfo.Columns["UploadStatus"].Visible;
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        ///This control setting used to tool tip for some buttons
        private void ControlSetting()
        {
            ToolTip ttView_Single = null, ttView_All = null;

            try
            {
                ttView_Single = new ToolTip();
                ttView_Single.SetToolTip(btnViewSingle, "Note: You can view only completed files.");

                ttView_All = new ToolTip();
                ttView_All.SetToolTip(btnViewAll, "Note: You can view only completed files.");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ControlSeeting", ex);
            }
            finally
            {
                ttView_Single = null;
                ttView_All = null;
            }
        }

        /// <summary>
        /// clicking of the remove button will invoke this event
        /// it will used to remove the single or selected multiple from the gridview
        /// </summary>
        private void btnRemoveFile_Click(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "btnRemoveFile_Click";
            try
            {
                // Removal itself happens in RemoveSelectedItem; this handler only logs its
                // failures.
                RemoveSelectedItem();
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// Search Button Click Event Handler
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "btnSearch_Click";
            string strSearchStr = string.Empty;
            #region Comments
            /*
             * Accept search text from search textbox, fetch the matching rows 
             * and show them in the gridview.
             */
            #endregion
            DataTable dtG1 = null;
            try
            {
                // Single quotes become spaces before the search, so "O'Brien" is looked up as "O
                // Brien". The result table replaces the grid's source until the next
                // Refresh_Sort_UI binds AllFileDT again.
                strSearchStr = tbxSearchName.Text.Trim();
                strSearchStr = strSearchStr.Replace("'", " ");
                dtG1 = m_objAllPresenter.SearchGivenStringToDT(strSearchStr);
                dgv_AllFileInfo.SetVirtualDataSource(dtG1);
                dgv_AllFileInfo.UpdateSysGridView();
                SetColorToGridViewRows(ref dgv_AllFileInfo);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// Event handler for Right click options for ViewSingle
        /// </summary>
        private void f_View_Click(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "f_View_Click";
            List<string> SelectedE01FilePaths = null;
            bool AtleastOneChecked = false;
            try
            {
                SelectedE01FilePaths = new List<string>();
                // A right click gathers E01 paths only from checked rows, never from the mouse
                // selection.
                ProcessE01Files(ref SelectedE01FilePaths, ref AtleastOneChecked, ClickedType.RightClick);
                //Added for Conversion Mode E01
                if ((AtleastOneChecked == true || SelectedE01FilePaths == null || SelectedE01FilePaths.Count <= 0) && e_OnViewClick != null)
                {
                    e_OnViewClick(ClickedType.RightClick);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// Event handler for Right click options for SearchItem
        /// </summary>
        private void f_Search_Click(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "btnAddFile_Click";
            try
            {
                if (e_OnSearchRightClick != null)
                {
                    e_OnSearchRightClick();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// Mouse Click Event of DataGridView
        /// </summary>
        private void dgv_AllFileInfo_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            string M_STR_METHOD_NAME = "btnAddFile_Click";
            string strStatus = string.Empty;
            string ReaderType = string.Empty;
            ContextMenuOptions objOptions = null;
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    // The right-clicked row is selected before its menu is built.
                    dgv_AllFileInfo.Rows[e.RowIndex].Selected = true;
                    // View and Search are offered for every row. The other entries depend on the
                    // Status and ReaderType cells, compared with enum descriptions.
                    objOptions = new ContextMenuOptions();
                    objOptions.View = true;
                    objOptions.Search = true;
                    strStatus = Convert.ToString(dgv_AllFileInfo.Rows[e.RowIndex].Cells["Status"].Value);
                    ReaderType = Convert.ToString(dgv_AllFileInfo.Rows[e.RowIndex].Cells["ReaderType"].Value);
                    // Remove is offered for Scanned, Failed, Stopped or Error rows.
                    if (strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Scanned)) || strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Failed)) || strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Stopped)) || strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Error)))
                    {
                        objOptions.Remove = true;
                    }
                    // Restart needs Scanned or Failed and a reader type other than EDB. A Failed
                    // EDB row therefore gets View, Search and Remove, but no Restart.
                    if ((strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Scanned)) || strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Failed))) &&
                        ReaderType != MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.EDB))
                    {
                        objOptions.Restart = true;
                    }
                    // Stop is offered only while a file is Scanning or waiting in Queue.
                    if (strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Scanning)) ||
                        strStatus.Equals(MessageClass.GetEnumDescription(FileScanStatus.Queue)))
                    {
                        objOptions.Stop = true;
                    }
                    // The flags go to CreateContextMenu, and then the menu is opened at the
                    // cursor's screen position.
                    CreateContextMenu(objOptions);
                    ContextMenuStrip_AllFiles.Show(MousePosition.X, MousePosition.Y);
                    ContextMenuStrip_AllFiles.Focus();

                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// GetImageEvent Its used to set the Image for the filemenu and its sub menu
        /// </summary> 
        private Image f_objContext_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
        {
            string M_STR_METHOD_NAME = "btnAddFile_Click";
            Image objImage = null;
            try
            {
                // objImage stays null when no handler is attached or the handler throws.
                if (GetImageEvent != null)
                {
                    objImage = GetImageEvent(objImageRequired); //Its an event used to image.
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
            return objImage;
        }

        /// <summary>
        /// View All button click raises the view event for all files.
        /// </summary>
        private void btnViewAll_Click(object sender, EventArgs e)
        {
            try
            {
                // View All does not call ProcessE01Files, so no E01 dialog opens from this button.
                if (e_OnViewClick != null)
                {
                    e_OnViewClick(ClickedType.ViewAll);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnViewAll_Click", Ex);
            }
        }

        /// <summary>
        /// Clicking ViewSelection invoked this method.
        /// Shows the selected E01 files or raises the view event for the selected files.
        /// </summary>
        private void btnViewSingle_Click(object sender, EventArgs e)
        {
            string M_STR_METHOD_NAME = "btnViewSingle_Click";
            //Added for Conversion Mode E01
            List<string> SelectedE01FilePaths = null;
            bool AtleastOneChecked = false;
            try
            {
                SelectedE01FilePaths = new List<string>();
                // Checked rows supply E01 paths. If none are checked, the first selected row is
                // used instead.
                ProcessE01Files(ref SelectedE01FilePaths, ref AtleastOneChecked, ClickedType.View);
                //Added for Conversion Mode E01
                if ((AtleastOneChecked == true || SelectedE01FilePaths == null || SelectedE01FilePaths.Count <= 0) && e_OnViewClick != null)
                {
                    e_OnViewClick(ClickedType.View);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        /// <summary>
        /// Process through each row are row are selected. Fetch all E01 filepaths from all the selected rows of DataGridView.
        /// </summary>
        /// <param name="SelectedE01FilePaths">List of E01 FilePaths passed as reference</param>
        /// <param name="AtleastOneChecked">Checks whether atleast one checkox is checked</param>
        /// <param name="p_View">p_View==0 when View All is clicked p_View==1 when View is clicked p_View==2 when right click is clicked</param>
        private void ProcessE01Files(ref List<string> SelectedE01FilePaths, ref bool AtleastOneChecked, ClickedType p_View)
        {
            bool CheckBoxState = false;
            E01FileDetails objFileDetails = null;
            try
            {
                //Get all the E01 file paths selected by Checkbox
                if (p_View != ClickedType.ViewAll)
                {
                    foreach (DataGridViewRow dgvRow in dgv_AllFileInfo.Rows)
                    {
                        // A cell value that is not a valid boolean string makes TryParse leave
                        // CheckBoxState false.
                        Boolean.TryParse(Convert.ToString(dgvRow.Cells["CheckBox"].Value), out CheckBoxState);
                        if (CheckBoxState == true)
                        {
                            AtleastOneChecked = true;
                            AddE01FileEntryToList(ref SelectedE01FilePaths, dgvRow);
                        }
                    }
                }
                //Check whether any checkbox is checked or not if not checked then fetch the 
                //E01 file paths selected by mouse selection for View Single and View All
                if ((p_View == ClickedType.View || p_View == ClickedType.ViewAll) && AtleastOneChecked == false)
                {
                    if (dgv_AllFileInfo.SelectedRows != null && dgv_AllFileInfo.SelectedRows.Count > 0)
                    {
                        AddE01FileEntryToList(ref SelectedE01FilePaths, dgv_AllFileInfo.SelectedRows[0]);
                    }
                }

                // The dialog is prepared only when at least one path was found and a host handler
                // can supply its table.
                if (SelectedE01FilePaths.Count > 0 && GetE01FilesDTEvent != null)
                {
                    objFileDetails = new E01FileDetails();
                    // Removing before adding keeps at most one subscription of this handler on the
                    // dialog.
                    objFileDetails.ScanFilesDelegateEvent -= objFileDetails_ScanFilesDelegateEvent;
                    objFileDetails.ScanFilesDelegateEvent += objFileDetails_ScanFilesDelegateEvent;
                    DataTable objTable = GetE01FilesDTEvent(SelectedE01FilePaths);
                    // A null or empty table from the host skips the dialog.
                    if (objTable != null && objTable.Rows.Count != 0)
                    {
                        // The sort string names Type, then E01FilePath, in ascending order.
                        objTable = m_objBusinessLogic.SortDTByColumn(objTable, "Type,E01FilePath", SortType.ASC);
                        objFileDetails.AssignDT(objTable);
                        // ShowDialog is modal, so the calling handlers raise their view event only
                        // after the user closes the dialog.
                        objFileDetails.ShowDialog();
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ProcessE01Files", Ex);
            }
        }

        /// <summary>
        /// Aims to fetch the seleted files from the E01 Details form.
        /// </summary>
        /// <param name="SelectedFilesFromE01">Dictionary of Name with E01FileInfo object.</param>
        private void objFileDetails_ScanFilesDelegateEvent(Dictionary<string, E01FileDetails.E01FileInfo> SelectedFilesFromE01)
        {
            // With no host handler, the selection from the dialog is dropped.
            if (ScanFilesEvent != null)
            {
                ScanFilesEvent(SelectedFilesFromE01);
            }
        }

        /// <summary>
        /// Method to add the E01FilePaths to List of E01FilePaths.
        /// </summary>
        /// <param name="SelectedE01FilePaths"> List of E01 File Paths </param>
        /// <param name="row"> DataGridView row </param>
        private void AddE01FileEntryToList(ref List<string> SelectedE01FilePaths, DataGridViewRow row)
        {
            // Got to add only Completely Selected E01
            if (Convert.ToString(row.Cells["ReaderType"].Value) == MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.E01) &&
                Convert.ToString(row.Cells["Status"].Value) == MessageClass.GetEnumDescription(FileScanStatus.Completed))
            {
                // Only rows whose ReaderType is E01 and whose Status is Completed reach here. A
                // path already in the list is not added twice.
                string strE01File = Convert.ToString(row.Cells["FilePath"].Value);
                if (!SelectedE01FilePaths.Contains(strE01File))
                {
                    SelectedE01FilePaths.Add(strE01File);
                }
            }
        }

        /// <summary>
        /// Selects the given tab
        /// </summary>
        internal void SetActiveTab(Tabs p_tab)
        {
            try
            {
                // A call from another thread is re-sent to the UI thread with Invoke, which waits
                // for it to finish, and then returns.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetActiveTabDelegate(SetActiveTab), new object[] { p_tab });
                    return;
                }
                // Tab values other than DashBoard and Files leave the selection unchanged.
                switch (p_tab)
                {
                    case Tabs.DashBoard:
                        AllFileViewTabCntrl.SelectedTab = tbPageDashBoard;
                        break;
                    case Tabs.Files:
                        AllFileViewTabCntrl.SelectedTab = tbPageFileNames;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetActiveTab", ex);
            }
        }

        /// <summary>
        /// <para>update UI due to some changes.</para>
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Refresh_Sort_UI();
        }

        /// <summary>
        /// Its refresh the file grid and the Case Detail fileds like 1.files size 2.files count
        /// </summary>
        internal void Refresh_Sort_UI()
        {
            string M_STR_METHOD_NAME = "Refresh_Sort_UI";
            string strFilter = null;
            int intFileCount = 0;
            int intRunningFileCount = 0;
            int intScannedFileCount = 0;
            string strPendingFileCount = "0";
            string strStatusValue = null;
            try
            {
                // As in SetActiveTab, a call from another thread is re-run synchronously on the UI
                // thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateUI(this.Refresh_Sort_UI), new object[0]);
                }
                else
                {
                    // Do nothing if Database is empty.
                    if (m_objAllPresenter.AllFileDT.Rows.Count <= 0)
                    {
                        // In that case the grid, status message and counters keep their previous
                        // values.
                        return;
                    }
                    if (!linkLabelDetails.Visible || linkLabelDetails.Text.Equals("Details"))
                    {
                        // The third row of the grid layout is collapsed to zero height while the
                        // Details link is hidden or still reads "Details".
                        tblGridViewDetails.RowStyles[2].SizeType = SizeType.Absolute;
                        tblGridViewDetails.RowStyles[2].Height = 0;
                    }
                    //Filter to Update UI
                    strFilter = "ScanStatus<>'" + MessageClass.GetEnumDescription(FileScanStatus.Stopped) +
                                "' and ScanStatus<>'" + MessageClass.GetEnumDescription(FileScanStatus.Cancelled) + "'";
                    //Refresh the Fetched dataTable from the Database
                    m_objAllPresenter.RefreshUIStatus(strFilter);

                    //Sort
                    m_objAllPresenter.AllFileDT = m_objBusinessLogic.SortDTByColumn(m_objAllPresenter.AllFileDT, "Status", SortType.DESC);

                    // The refresh leaves out rows whose ScanStatus is Stopped or Cancelled and
                    // sorts by Status, descending. Saved check-box states are then written into
                    // the refreshed rows before binding, so the grid shows them.
                    SetCheckBoxState();

                    // Rebinding to AllFileDT also replaces any search result set by
                    // btnSearch_Click.
                    dgv_AllFileInfo.SetVirtualDataSource(m_objAllPresenter.AllFileDT);
                    setHyperLinkToCell();
                    SetColorToGridViewRows(ref dgv_AllFileInfo);
                    dgv_AllFileInfo.UpdateSysGridView();
                    dgv_AllFileInfo.Refresh();
                    // The status message here and the Details link check below both follow the
                    // first selected row.
                    lblStatusMsg.Text = Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status_Message"].Value);


                    GetFileCountBasedOnScan(ref intFileCount, ref intRunningFileCount, ref intScannedFileCount, ref strPendingFileCount);
                    String strFileSize = GetTotalFilesSizeOfCase();
                    // The four values go to the metro view as scanned, pending, total count and
                    // total size, in that order.
                    m_objMetroView.setValue(intScannedFileCount.ToString(), strPendingFileCount, intFileCount.ToString(), strFileSize);

                    strStatusValue = Convert.ToString(dgv_AllFileInfo.SelectedRows[0].Cells["Status"].Value);
                    // Once the selected row is not Finished, the Details link is hidden; nothing
                    // in this method shows it again.
                    if (!strStatusValue.Equals(MessageClass.GetEnumDescription(FileScanStatus.Finished)) && linkLabelDetails.Visible)
                    {
                        linkLabelDetails.Visible = false;
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
        }

        //Function to return all files in case
        internal Dictionary<string, string> GetAllFilesInCase()
        {
            string M_STR_METHOD_NAME = "GetAllFilesInCase";
            // Maps each row's FilePath to its Type; a null or empty AllFileDT gives an empty
            // dictionary.
            Dictionary<string, string> dictAllFilesInCase = new Dictionary<string, string>();

            try
            {
                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0)
                {
                    for (int i = 0; i < m_objAllPresenter.AllFileDT.Rows.Count; i++)
                    {
                        // A repeated FilePath makes Add throw. The error is logged and the entries
                        // added so far are returned.
                        dictAllFilesInCase.Add(Convert.ToString(m_objAllPresenter.AllFileDT.Rows[i]["FilePath"]), Convert.ToString(m_objAllPresenter.AllFileDT.Rows[i]["Type"]));
                    }
                }

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, M_STR_METHOD_NAME, Ex);
            }
            return dictAllFilesInCase;
        }

        /// <summary>
        /// Sets the Checkbox State based in the Dictionary File Name with Checkbox State.
        /// </summary>
        private void SetCheckBoxState()
        {
            try
            {
                // Nothing is done when the table or the saved-state dictionary is null or empty.
                if (m_objAllPresenter.AllFileDT != null && m_objAllPresenter.AllFileDT.Rows.Count > 0 && m_FilePathAndCheckBoxState != null && m_FilePathAndCheckBoxState.Count > 0)
                {
                    DataRow[] objRows;
                    foreach (KeyValuePair<string, bool> kvp in m_FilePathAndCheckBoxState)
                    {
                        try
                        {
                            // Single quotes in the path are doubled for the filter expression, so
                            // C:\Mail\Q'A.pst becomes FilePath='C:\Mail\Q''A.pst'. Only the first
                            // matching row is updated.
                            objRows = m_objBusinessLogic.GetRowsFromDataTable(m_objAllPresenter.AllFileDT, "FilePath='" + kvp.Key.Replace("'", "''") + "'");
                            if (objRows != null && objRows.Length > 0)
                            {
                                objRows[0]["CheckBox"] = kvp.Value;
                            }
                        }
                        catch (Exception Ex)
                        {
                            // Each entry has its own try, so a failing path is logged and the
                            // remaining entries are still applied.
                            m_objLogFile.LogError(CLASS_NAME, "SetCheckBoxState", "foreach", Ex);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCheckBoxState", Ex);
            }
        }

        #endregion
    }
}

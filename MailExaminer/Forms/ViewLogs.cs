/*
 * Shows the case's event logs in a borderless dialog and exports them. Each tab has its own
 * read-only virtual grid. Selecting a tab loads that category's table from BusinessLogic into
 * LogDT and into the tab's grid. The Not Indexed tab is the exception: it fetches its table on a
 * thread-pool call while a modal progress dialog holds the UI thread, then fills the grid and
 * closes the dialog through Invoke. The footer button either writes LogDT to CSV on a worker
 * thread behind a second modal progress dialog, or, on the Not Indexed tab, groups that grid's
 * rows by folder and hands them to eOnExportIndexedLogs subscribers. The form closes only through
 * the Cancel button, and it can be dragged by its tab strip.
 */
#region NameSpaces

using SysFramework.Tools;
using System;
using System.Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;

using MailExaminer.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.SysMessagingItems;
using Logger;
using MailXaminerCommonUtility;
using CommonUtility;
using SYSLocalLibrary;
using SysColumn = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Runtime.InteropServices;
using SysFramework.Tools.SysDataGridView;

#endregion

namespace MailExaminer.Forms
{
    /// <summary>
    /// Defines the <see cref="ViewLogs" />
    /// </summary>
    public class ViewLogs : SysFramework.Tools.SysForm.SysForm
    {
        #region Fields

        /// <summary>
        /// Defines the CLASS_NAME
        /// </summary>
        private const string CLASS_NAME = "ViewLogs";

        /// <summary>
        /// Defines the ScanTabName
        /// </summary>
        private const string ScanTabName = "tbPageScan";

        /// <summary>
        /// Defines the BookmarkTabName
        /// </summary>
        private const string BookmarkTabName = "tbPageBookMark";

        /// <summary>
        /// Defines the PrivilegeTabName
        /// </summary>
        private const string PrivilegeTabName = "tbPagePrivilege";

        /// <summary>
        /// Defines the ExportTabName
        /// </summary>
        private const string ExportTabName = "tbPageExport";

        /// <summary>
        /// Defines the SearchTabName
        /// </summary>
        private const string SearchTabName = "tbPageSearch";

        /// <summary>
        /// Defines the GeneralTabName
        /// </summary>
        private const string GeneralTabName = "tbPageGeneral";

        /// <summary>
        /// Defines the FilterTabName - Not Indexed Tab name
        /// </summary>
        private const string FilterTabName = "tbPageFilter";

        /// <summary>
        /// Defines the components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Defines the pnlMail - Panel to hold the TableLayoutPanel tblMainBase.
        /// </summary>
        private System.Windows.Forms.Panel pnlMail;

        /// <summary>
        /// Defines the pnlFooter - Panel in TableLayoutPanel tblMainBase to place controls displayed at footer.
        /// </summary>
        private System.Windows.Forms.Panel pnlFooter;

        /// <summary>
        /// Defines the btnCancel - Button To Close the Logs Form.
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Defines the tblMainBase.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tblMainBase;

        /// <summary>
        /// Defines the tabPageLogInfo.
        /// </summary>
        private System.Windows.Forms.TabControl tabPageLogInfo;

        /// <summary>
        /// Defines the tbPageScan.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageScan;

        /// <summary>
        /// Defines the tbPageBookMark.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageBookMark;

        /// <summary>
        /// Defines the tbPagePrivilege.
        /// </summary>
        private System.Windows.Forms.TabPage tbPagePrivilege;

        /// <summary>
        /// Defines the tbPageExport.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageExport;

        /// <summary>
        /// Defines the tbPageSearch.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageSearch;

        /// <summary>
        /// Defines the tbPageGeneral.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageGeneral;

        /// <summary>
        /// Defines the sysGridViewScan.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewScan;

        /// <summary>
        /// Defines the sysGridViewBookmark.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewBookmark;

        /// <summary>
        /// Defines the sysGridViewPrivilege.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewPrivilege;

        /// <summary>
        /// Defines the sysGridViewExport.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewExport;

        /// <summary>
        /// Defines the sysGridViewSearch.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewSearch;

        /// <summary>
        /// Defines the sysGridViewGeneral.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewGeneral;

        /// <summary>
        /// Defines the btnExportToCSV.
        /// </summary>
        private System.Windows.Forms.Button btnExportToCSV;

        /// <summary>
        /// Defines the tbPageFilter.
        /// </summary>
        private System.Windows.Forms.TabPage tbPageFilter;

        /// <summary>
        /// Defines the sysGridViewFilter.
        /// </summary>
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysGridViewFilter;

        /// <summary>
        /// Defines the pnlHeader.
        /// </summary>
        private SysFramework.Tools.SysPanel.SysPanel pnlHeader;

        /// <summary>
        /// Defines the lblHeader.
        /// </summary>
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;

        /// <summary>
        /// Defines the m_objLogFile.
        /// </summary>
        private static ExceptionLogger m_objLogFile = new ExceptionLogger(CLASS_NAME);

        /// <summary>
        /// Defines the m_objBusinessLog.
        /// </summary>
        private BusinessLogic m_objBusinessLog;

        /// <summary>
        /// Defines the eOnExportIndexedLogs.
        /// </summary>
        internal event ExportIndexedLogs eOnExportIndexedLogs;

        /// <summary>
        /// Defines the LogDT.
        /// </summary>
        private DataTable LogDT;

        /// <summary>
        /// Defines the m_progress.
        /// </summary>
        private Progress m_progress;

        /// <summary>
        /// Defines the objCsvReport.
        /// </summary>
        private CSVReport objCsvReport;

        /// <summary>
        /// The DelegateAsynchIndexed
        /// </summary>
        /// <param name="p_CompletedFileMd5">The p_CompletedFileMd5<see cref="List{string}"/></param>
        /// <returns>The <see cref="DataTable"/></returns>
        private delegate DataTable AsynchIndexedDelegate(List<string> p_CompletedFileMd5);

        /// <summary>
        /// Defines the m_objLocalLibrary - To Read Localized Strings.
        /// </summary>
        private ClassResourceManager m_objLocalLibrary;

        /// <summary>
        /// Defines the m_ViewIndexProgress.
        /// </summary>
        private SendForReviewProgress m_ViewIndexProgress;

        /// <summary>
        /// Defines the m_parent.
        /// </summary>
        private Control m_parent = null;

        /// <summary>
        /// Defines the m_movable.
        /// </summary>
        private bool m_movable = true;

        /// <summary>
        /// Defines the CloseForm.
        /// </summary>
        private bool CloseForm;

        /// <summary>
        /// Defines the TabControlMouseDownLocation.
        /// </summary>
        private Point TabControlMouseDownLocation;

        /// <summary>
        /// Defines the m_CompletedFileMd5.
        /// </summary>
        private List<string> m_CompletedFileMd5;

        /// <summary>
        /// The EnableOrDisableControlDelegate
        /// </summary>
        /// <param name="p_Control">The p_Control<see cref="Control"/></param>
        /// <param name="Enable">The Enable<see cref="bool"/></param>
        private delegate void EnableOrDisableControlDelegate(Control p_Control, bool Enable);

        /// <summary>
        /// The ExportIndexedLogs
        /// </summary>
        /// <param name="p_objDic">The p_objDic<see cref="ExportValue"/></param>
        internal delegate void ExportIndexedLogs(Dictionary<string, ExportValue> p_objDic);



        /// <summary>
        /// The NoParamDelegate
        /// </summary>
        private delegate void NoParamDelegate();

        /// <summary>
        /// The CloseProgressFormDelegate
        /// </summary>
        /// <param name="p_progress">The p_progress<see cref="SendForReviewProgress"/></param>
        private delegate void CloseProgressFormDelegate(SendForReviewProgress p_progress);

        /// <summary>
        /// The Del_UpdateGridView
        /// </summary>
        /// <param name="p_objDT">The p_objDT<see cref="DataTable"/></param>
        private delegate void Del_UpdateGridView(DataTable p_objDT);

        #endregion

        #region Properties

        /// <summary>
        /// Sets the CompletedFileReaderMd5
        /// </summary>
        internal List<string> CompletedFileReaderMd5
        {
            set
            {
                // Replaces the list that IndexedTabClicked passes to GetLogDT_Indexed. It must be
                // set before the Not Indexed tab is selected to affect that tab's rows. Until then
                // the empty list created in the constructor is used.
                m_CompletedFileMd5 = value;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewLogs"/> class.
        /// </summary>
        /// <param name="p_objLocalLibrary">The p_objLocalLibrary<see cref="ClassResourceManager"/></param>
        /// <param name="p_objBusinessLogic">The p_objBusinessLogic<see cref="BusinessLogic"/></param>
        public ViewLogs(ClassResourceManager p_objLocalLibrary, BusinessLogic p_objBusinessLogic)
        {
            // The constructor keeps the localized-string library and the business object for later
            // handlers. The fresh empty list keeps IndexedTabClicked from passing an unset list
            // when no caller ever assigns CompletedFileReaderMd5.
            string METHOD_NAME = CLASS_NAME + " [CTOR]";
            try
            {
                // Assigned before InitializeComponent so the library is already in place while the
                // designer code builds the controls.
                m_objLocalLibrary = p_objLocalLibrary;
                InitializeComponent();
                m_objBusinessLog = p_objBusinessLogic;
                m_CompletedFileMd5 = new List<string>();
                // Runs after InitializeComponent because the control tree it walks exists only
                // once the designer code has added every panel, grid and button.
                RegisterControlEvents(this.Controls);

            }
            catch (Exception ExceptionInstance)
            {
                // Any failure is only logged and the form is still returned, possibly with some of
                // these fields unset.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        #endregion

        #region Designer

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // This is the standard designer disposal. The components container is disposed only on
            // an explicit dispose, and the base Form then releases its own controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewLogs));
            this.pnlMail = new System.Windows.Forms.Panel();
            this.tblMainBase = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHeader = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.tabPageLogInfo = new System.Windows.Forms.TabControl();
            this.tbPageScan = new System.Windows.Forms.TabPage();
            this.sysGridViewScan = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPageBookMark = new System.Windows.Forms.TabPage();
            this.sysGridViewBookmark = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPagePrivilege = new System.Windows.Forms.TabPage();
            this.sysGridViewPrivilege = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPageExport = new System.Windows.Forms.TabPage();
            this.sysGridViewExport = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPageSearch = new System.Windows.Forms.TabPage();
            this.sysGridViewSearch = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPageGeneral = new System.Windows.Forms.TabPage();
            this.sysGridViewGeneral = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.tbPageFilter = new System.Windows.Forms.TabPage();
            this.sysGridViewFilter = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnExportToCSV = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlMail.SuspendLayout();
            this.tblMainBase.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.tabPageLogInfo.SuspendLayout();
            this.tbPageScan.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewScan)).BeginInit();
            this.tbPageBookMark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewBookmark)).BeginInit();
            this.tbPagePrivilege.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewPrivilege)).BeginInit();
            this.tbPageExport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewExport)).BeginInit();
            this.tbPageSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewSearch)).BeginInit();
            this.tbPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewGeneral)).BeginInit();
            this.tbPageFilter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewFilter)).BeginInit();
            this.pnlFooter.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMail
            // 
            this.pnlMail.BackColor = System.Drawing.Color.Transparent;
            this.pnlMail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMail.Controls.Add(this.tblMainBase);
            this.pnlMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlMail.Location = new System.Drawing.Point(0, 0);
            this.pnlMail.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMail.Name = "pnlMail";
            this.pnlMail.Size = new System.Drawing.Size(703, 461);
            this.pnlMail.TabIndex = 0;
            // 
            // tblMainBase
            // 
            this.tblMainBase.ColumnCount = 1;
            this.tblMainBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainBase.Controls.Add(this.pnlHeader, 0, 0);
            this.tblMainBase.Controls.Add(this.tabPageLogInfo, 0, 1);
            this.tblMainBase.Controls.Add(this.pnlFooter, 0, 2);
            this.tblMainBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMainBase.Location = new System.Drawing.Point(0, 0);
            this.tblMainBase.Margin = new System.Windows.Forms.Padding(0);
            this.tblMainBase.Name = "tblMainBase";
            this.tblMainBase.RowCount = 3;
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblMainBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblMainBase.Size = new System.Drawing.Size(701, 459);
            this.tblMainBase.TabIndex = 1;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new System.Drawing.Size(701, 25);
            this.pnlHeader.TabIndex = 2;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(3, 4);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(37, 13);
            this.lblHeader.TabIndex = 2;
            this.lblHeader.Text = "Logs";
            // 
            // tabPageLogInfo
            // 
            this.tabPageLogInfo.Controls.Add(this.tbPageScan);
            this.tabPageLogInfo.Controls.Add(this.tbPageBookMark);
            this.tabPageLogInfo.Controls.Add(this.tbPagePrivilege);
            this.tabPageLogInfo.Controls.Add(this.tbPageExport);
            this.tabPageLogInfo.Controls.Add(this.tbPageSearch);
            this.tabPageLogInfo.Controls.Add(this.tbPageGeneral);
            this.tabPageLogInfo.Controls.Add(this.tbPageFilter);
            this.tabPageLogInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabPageLogInfo.Location = new System.Drawing.Point(0, 25);
            this.tabPageLogInfo.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageLogInfo.Name = "tabPageLogInfo";
            this.tabPageLogInfo.Padding = new System.Drawing.Point(0, 0);
            this.tabPageLogInfo.SelectedIndex = 0;
            this.tabPageLogInfo.Size = new System.Drawing.Size(701, 404);
            this.tabPageLogInfo.TabIndex = 0;
            this.tabPageLogInfo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tabPageLogInfo_MouseMove);
            this.tabPageLogInfo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tabPageLogInfo_MouseDown);
            this.tabPageLogInfo.SelectedIndexChanged += new System.EventHandler(this.tabPageLogInfo_SelectedIndexChanged);
            // 
            // tbPageScan
            // 
            this.tbPageScan.BackColor = System.Drawing.Color.White;
            this.tbPageScan.Controls.Add(this.sysGridViewScan);
            this.tbPageScan.Location = new System.Drawing.Point(4, 22);
            this.tbPageScan.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageScan.Name = "tbPageScan";
            this.tbPageScan.Size = new System.Drawing.Size(693, 378);
            this.tbPageScan.TabIndex = 0;
            this.tbPageScan.Text = "Scan";
            this.tbPageScan.UseVisualStyleBackColor = true;
            // 
            // sysGridViewScan
            // 
            this.sysGridViewScan.AllowSort = true;
            this.sysGridViewScan.AllowUserToAddRows = false;
            this.sysGridViewScan.AllowUserToDeleteRows = false;
            this.sysGridViewScan.AllowUserToResizeRows = false;
            this.sysGridViewScan.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewScan.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewScan.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewScan.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewScan.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysGridViewScan.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewScan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewScan.EnableHeadersVisualStyles = false;
            this.sysGridViewScan.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewScan.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewScan.Name = "sysGridViewScan";
            this.sysGridViewScan.PagingSize = 0;
            this.sysGridViewScan.ReadOnly = true;
            this.sysGridViewScan.RowHeadersVisible = false;
            this.sysGridViewScan.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewScan.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewScan.TabIndex = 0;
            this.sysGridViewScan.VirtualMode = true;
            // 
            // tbPageBookMark
            // 
            this.tbPageBookMark.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tbPageBookMark.Controls.Add(this.sysGridViewBookmark);
            this.tbPageBookMark.Location = new System.Drawing.Point(4, 22);
            this.tbPageBookMark.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageBookMark.Name = "tbPageBookMark";
            this.tbPageBookMark.Size = new System.Drawing.Size(693, 378);
            this.tbPageBookMark.TabIndex = 1;
            this.tbPageBookMark.Text = "Bookmark";
            this.tbPageBookMark.UseVisualStyleBackColor = true;
            // 
            // sysGridViewBookmark
            // 
            this.sysGridViewBookmark.AllowSort = true;
            this.sysGridViewBookmark.AllowUserToAddRows = false;
            this.sysGridViewBookmark.AllowUserToDeleteRows = false;
            this.sysGridViewBookmark.AllowUserToResizeRows = false;
            this.sysGridViewBookmark.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewBookmark.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewBookmark.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewBookmark.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewBookmark.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.sysGridViewBookmark.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewBookmark.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewBookmark.EnableHeadersVisualStyles = false;
            this.sysGridViewBookmark.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewBookmark.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewBookmark.Name = "sysGridViewBookmark";
            this.sysGridViewBookmark.PagingSize = 0;
            this.sysGridViewBookmark.ReadOnly = true;
            this.sysGridViewBookmark.RowHeadersVisible = false;
            this.sysGridViewBookmark.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewBookmark.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewBookmark.TabIndex = 0;
            this.sysGridViewBookmark.VirtualMode = true;
            // 
            // tbPagePrivilege
            // 
            this.tbPagePrivilege.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tbPagePrivilege.Controls.Add(this.sysGridViewPrivilege);
            this.tbPagePrivilege.Location = new System.Drawing.Point(4, 22);
            this.tbPagePrivilege.Name = "tbPagePrivilege";
            this.tbPagePrivilege.Size = new System.Drawing.Size(693, 378);
            this.tbPagePrivilege.TabIndex = 2;
            this.tbPagePrivilege.Text = "Privilege";
            this.tbPagePrivilege.UseVisualStyleBackColor = true;
            // 
            // sysGridViewPrivilege
            // 
            this.sysGridViewPrivilege.AllowSort = true;
            this.sysGridViewPrivilege.AllowUserToAddRows = false;
            this.sysGridViewPrivilege.AllowUserToDeleteRows = false;
            this.sysGridViewPrivilege.AllowUserToResizeRows = false;
            this.sysGridViewPrivilege.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewPrivilege.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewPrivilege.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewPrivilege.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewPrivilege.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.sysGridViewPrivilege.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewPrivilege.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewPrivilege.EnableHeadersVisualStyles = false;
            this.sysGridViewPrivilege.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewPrivilege.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewPrivilege.Name = "sysGridViewPrivilege";
            this.sysGridViewPrivilege.PagingSize = 0;
            this.sysGridViewPrivilege.ReadOnly = true;
            this.sysGridViewPrivilege.RowHeadersVisible = false;
            this.sysGridViewPrivilege.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewPrivilege.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewPrivilege.TabIndex = 0;
            this.sysGridViewPrivilege.VirtualMode = true;
            // 
            // tbPageExport
            // 
            this.tbPageExport.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tbPageExport.Controls.Add(this.sysGridViewExport);
            this.tbPageExport.Location = new System.Drawing.Point(4, 22);
            this.tbPageExport.Name = "tbPageExport";
            this.tbPageExport.Size = new System.Drawing.Size(693, 378);
            this.tbPageExport.TabIndex = 3;
            this.tbPageExport.Text = "Export";
            this.tbPageExport.UseVisualStyleBackColor = true;
            // 
            // sysGridViewExport
            // 
            this.sysGridViewExport.AllowSort = true;
            this.sysGridViewExport.AllowUserToAddRows = false;
            this.sysGridViewExport.AllowUserToDeleteRows = false;
            this.sysGridViewExport.AllowUserToResizeRows = false;
            this.sysGridViewExport.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewExport.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewExport.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewExport.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewExport.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.sysGridViewExport.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewExport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewExport.EnableHeadersVisualStyles = false;
            this.sysGridViewExport.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewExport.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewExport.Name = "sysGridViewExport";
            this.sysGridViewExport.PagingSize = 0;
            this.sysGridViewExport.ReadOnly = true;
            this.sysGridViewExport.RowHeadersVisible = false;
            this.sysGridViewExport.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewExport.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewExport.TabIndex = 0;
            this.sysGridViewExport.VirtualMode = true;
            // 
            // tbPageSearch
            // 
            this.tbPageSearch.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tbPageSearch.Controls.Add(this.sysGridViewSearch);
            this.tbPageSearch.Location = new System.Drawing.Point(4, 22);
            this.tbPageSearch.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageSearch.Name = "tbPageSearch";
            this.tbPageSearch.Size = new System.Drawing.Size(693, 378);
            this.tbPageSearch.TabIndex = 4;
            this.tbPageSearch.Text = "Search";
            this.tbPageSearch.UseVisualStyleBackColor = true;
            // 
            // sysGridViewSearch
            // 
            this.sysGridViewSearch.AllowSort = true;
            this.sysGridViewSearch.AllowUserToAddRows = false;
            this.sysGridViewSearch.AllowUserToDeleteRows = false;
            this.sysGridViewSearch.AllowUserToResizeRows = false;
            this.sysGridViewSearch.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewSearch.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewSearch.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewSearch.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewSearch.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.sysGridViewSearch.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewSearch.EnableHeadersVisualStyles = false;
            this.sysGridViewSearch.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewSearch.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewSearch.Margin = new System.Windows.Forms.Padding(0);
            this.sysGridViewSearch.Name = "sysGridViewSearch";
            this.sysGridViewSearch.PagingSize = 0;
            this.sysGridViewSearch.ReadOnly = true;
            this.sysGridViewSearch.RowHeadersVisible = false;
            this.sysGridViewSearch.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewSearch.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewSearch.TabIndex = 0;
            this.sysGridViewSearch.VirtualMode = true;
            // 
            // tbPageGeneral
            // 
            this.tbPageGeneral.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tbPageGeneral.Controls.Add(this.sysGridViewGeneral);
            this.tbPageGeneral.Location = new System.Drawing.Point(4, 22);
            this.tbPageGeneral.Name = "tbPageGeneral";
            this.tbPageGeneral.Size = new System.Drawing.Size(693, 378);
            this.tbPageGeneral.TabIndex = 5;
            this.tbPageGeneral.Text = "General";
            this.tbPageGeneral.UseVisualStyleBackColor = true;
            // 
            // sysGridViewGeneral
            // 
            this.sysGridViewGeneral.AllowSort = true;
            this.sysGridViewGeneral.AllowUserToAddRows = false;
            this.sysGridViewGeneral.AllowUserToDeleteRows = false;
            this.sysGridViewGeneral.AllowUserToResizeRows = false;
            this.sysGridViewGeneral.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewGeneral.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewGeneral.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewGeneral.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewGeneral.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.sysGridViewGeneral.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewGeneral.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewGeneral.EnableHeadersVisualStyles = false;
            this.sysGridViewGeneral.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewGeneral.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewGeneral.Name = "sysGridViewGeneral";
            this.sysGridViewGeneral.PagingSize = 0;
            this.sysGridViewGeneral.ReadOnly = true;
            this.sysGridViewGeneral.RowHeadersVisible = false;
            this.sysGridViewGeneral.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewGeneral.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewGeneral.TabIndex = 0;
            this.sysGridViewGeneral.VirtualMode = true;
            // 
            // tbPageFilter
            // 
            this.tbPageFilter.Controls.Add(this.sysGridViewFilter);
            this.tbPageFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbPageFilter.Location = new System.Drawing.Point(4, 22);
            this.tbPageFilter.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageFilter.Name = "tbPageFilter";
            this.tbPageFilter.Size = new System.Drawing.Size(693, 378);
            this.tbPageFilter.TabIndex = 6;
            this.tbPageFilter.Text = "Not Indexed";
            this.tbPageFilter.UseVisualStyleBackColor = true;
            // 
            // sysGridViewFilter
            // 
            this.sysGridViewFilter.AllowSort = true;
            this.sysGridViewFilter.AllowUserToAddRows = false;
            this.sysGridViewFilter.AllowUserToDeleteRows = false;
            this.sysGridViewFilter.AllowUserToResizeRows = false;
            this.sysGridViewFilter.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysGridViewFilter.BackgroundColor = System.Drawing.Color.White;
            this.sysGridViewFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sysGridViewFilter.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysGridViewFilter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.sysGridViewFilter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysGridViewFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysGridViewFilter.EnableHeadersVisualStyles = false;
            this.sysGridViewFilter.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysGridViewFilter.Location = new System.Drawing.Point(0, 0);
            this.sysGridViewFilter.Name = "sysGridViewFilter";
            this.sysGridViewFilter.PagingSize = 0;
            this.sysGridViewFilter.ReadOnly = true;
            this.sysGridViewFilter.RowHeadersVisible = false;
            this.sysGridViewFilter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysGridViewFilter.Size = new System.Drawing.Size(693, 378);
            this.sysGridViewFilter.TabIndex = 0;
            this.sysGridViewFilter.VirtualMode = true;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlFooter.Controls.Add(this.btnExportToCSV);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 429);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(701, 30);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnExportToCSV
            // 
            this.btnExportToCSV.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExportToCSV.BackColor = System.Drawing.SystemColors.Control;
            this.btnExportToCSV.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExportToCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExportToCSV.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExportToCSV.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnExportToCSV.Location = new System.Drawing.Point(493, 4);
            this.btnExportToCSV.Name = "btnExportToCSV";
            this.btnExportToCSV.Size = new System.Drawing.Size(100, 23);
            this.btnExportToCSV.TabIndex = 4;
            this.btnExportToCSV.Text = "Export to CSV";
            this.btnExportToCSV.UseVisualStyleBackColor = false;
            this.btnExportToCSV.Click += new System.EventHandler(this.btnExportToCSV_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(599, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ViewLogs
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(703, 461);
            this.Controls.Add(this.pnlMail);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "ViewLogs";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Logs";
            this.Load += new System.EventHandler(this.ViewLogs_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ViewLogs_FormClosing);
            this.pnlMail.ResumeLayout(false);
            this.tblMainBase.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.tabPageLogInfo.ResumeLayout(false);
            this.tbPageScan.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewScan)).EndInit();
            this.tbPageBookMark.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewBookmark)).EndInit();
            this.tbPagePrivilege.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewPrivilege)).EndInit();
            this.tbPageExport.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewExport)).EndInit();
            this.tbPageSearch.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewSearch)).EndInit();
            this.tbPageGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewGeneral)).EndInit();
            this.tbPageFilter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysGridViewFilter)).EndInit();
            this.pnlFooter.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// The ViewLogs_Load
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void ViewLogs_Load(object sender, EventArgs e)
        {
            // Columns must exist on every grid before any table is bound to it. That is why the
            // column setup runs before the first tab load at the end of this handler.
            string METHOD_NAME = "ViewLogs_Load";
            try
            {
                // The six event-log grids share the same four-column layout. Only the Not Indexed
                // grid gets the attachment layout below.
                AddColumnsToGridView(ref sysGridViewBookmark);
                AddColumnsToGridView(ref sysGridViewExport);
                AddColumnsToGridView(ref sysGridViewGeneral);
                AddColumnsToGridView(ref sysGridViewPrivilege);
                AddColumnsToGridView(ref sysGridViewScan);
                AddColumnsToGridView(ref sysGridViewSearch);

                // The Not Indexed grid shows attachment rows, not log entries, so it gets its own
                // column set.
                AddColumnsToFilterGridView(ref sysGridViewFilter);


                // Sets every tab title and both footer captions from the selected language. The
                // tab handler that runs next may then replace the export caption to suit the
                // current tab.
                LanguageChange();

                // SelectedIndexChanged Will be called Even at the Time of Assigning the Value even through the user has not clicked the Tab
                // While assigning the value if the event handler is called again the process will be done twice
                tabPageLogInfo.SelectedTab = tbPageScan;
                // Calling the handler directly loads the Scan log, sets the export caption and
                // sets the button state, even if the assignment above raises no event because Scan
                // is already the selected tab.
                tabPageLogInfo_SelectedIndexChanged(sender, e);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                // Runs on success and failure alike. Only the local name used for logging is
                // cleared.
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The btnExportToCSV_Click - To Export the Logs to CSV file
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void btnExportToCSV_Click(object sender, EventArgs e)
        {
            // The footer button does two jobs, and the choice depends only on the selected tab's
            // name. On the Not Indexed tab it raises the folder-grouped export. On every other tab
            // it writes the currently loaded LogDT to a CSV file.
            string METHOD_NAME = "btnExportToCSV_Click";
            try
            {
                if (tabPageLogInfo.SelectedTab.Name.Equals(FilterTabName))
                {
                    ExportAttachMails();
                }
                else
                {
                    ExportCsv();
                }

            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        /// <summary>
        /// The m_progress_StopClickedEvent
        /// </summary>
        private void m_progress_StopClickedEvent()
        {
            // Raised by the CSV progress dialog's stop button. It asks the running CSVReport to
            // stop. Any exception, such as the report reference having already been cleared by
            // CreateCSV, is caught and logged.
            string METHOD_NAME = "m_progress_StopClickedEvent";
            try
            {
                objCsvReport.StopProcess();
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        /// <summary>
        /// The objCsvReport_CompletedEvent
        /// </summary>
        private void objCsvReport_CompletedEvent()
        {
            // CSVReport raises this from the CreateCSV worker thread. The first pass sees
            // InvokeRequired and re-enters itself on the progress dialog's thread. The second pass
            // closes the dialog there, which lets ExportCsv's blocking ShowDialog return.
            string METHOD_NAME = "objCsvReport_CompletedEvent";
            try
            {
                if (m_progress != null && m_progress.InvokeRequired)
                {
                    m_progress.Invoke(new NoParamDelegate(objCsvReport_CompletedEvent));
                }
                else
                {
                    // The reference is cleared after Close and Dispose, so a repeated completion
                    // call skips this block and only shows the alert again.
                    if (m_progress != null)
                    {
                        m_progress.Close();
                        m_progress.Dispose();
                        m_progress = null;
                    }
                    // The completion alert is shown whether or not a progress dialog was still
                    // open.
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_EXPORT_COMPLETED, Choice.YesOrNo, IconType.Information);
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        /// <summary>
        /// The objCsvReport_EntryAddedEvent
        /// </summary>
        /// <param name="Count">The Count<see cref="int"/></param>
        private void objCsvReport_EntryAddedEvent(int Count)
        {
            // Called by CSVReport for each entry it writes. It rebuilds the full set of progress
            // captions every time and pushes them to the open progress dialog.
            string METHOD_NAME = "objCsvReport_EntryAddedEvent";
            Progress.ProgressDetails objProgressDetails = null;
            try
            {
                objProgressDetails = new Progress.ProgressDetails();

                // Every caption is looked up again on each call, so a change of
                // MessageClass.str_SelectedLanguage during an export shows up on the next entry.
                objProgressDetails.FormTitle = m_objLocalLibrary.GetString("PROGRESS_TITLE", MessageClass.str_SelectedLanguage);
                objProgressDetails.objFont = null;
                // The counter reads the written count, the localized word for "of", then LogDT's
                // row count. For example, 50 entries written from a 200-row LogDT gives "50 <of>
                // 200".
                objProgressDetails.ProgressCount = Count + " " + m_objLocalLibrary.GetString("PROGRESS_LABEL_OF", MessageClass.str_SelectedLanguage) + " " + LogDT.Rows.Count;
                objProgressDetails.ProgressImage = null;
                objProgressDetails.ProgressLabel = m_objLocalLibrary.GetString("PROGRESS_LABEL_PROGRESS", MessageClass.str_SelectedLanguage);
                objProgressDetails.StopButtonTitle = m_objLocalLibrary.GetString("PROGRESS_BUTTON_STOP_CAPTION", MessageClass.str_SelectedLanguage);
                // This assumes ExportCsv has already created m_progress. If it has not, the
                // exception is caught and logged, and that update is dropped.
                m_progress.AssignValues(objProgressDetails);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                objProgressDetails = null;
            }
        }

        /// <summary>
        /// The btnCancel_Click
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // This is the only path that sets CloseForm to true. ViewLogs_FormClosing cancels
            // every other close attempt. The CancelButton property routes the Escape key through
            // this click handler as well.
            string METHOD_NAME = "btnCancel_Click";
            try
            {
                CloseForm = true;
                Close();
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The tabPageLogInfo_SelectedIndexChanged
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void tabPageLogInfo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every tab switch, and once explicitly from ViewLogs_Load. It reloads that
            // tab's table from the business layer on each switch and never reuses an earlier load.
            string METHOD_NAME = "tabPageLogInfo_SelectedIndexChanged";
            try
            {
                // Starts from an empty log table so that LogDT never holds the previous tab's
                // rows. The Not Indexed case does not assign LogDT, so it stays empty there.
                LogDT = DataStore.GetEmpty_ViewLogDT();
                // The switch matches on TabPage.Name, so the name constants at the top of the
                // class must match the designer names exactly. An unmatched name leaves LogDT
                // empty and the grids untouched.
                switch (tabPageLogInfo.SelectedTab.Name)
                {
                    case ScanTabName:
                        // The fetched table is kept in LogDT as well as bound to the grid.
                        // ExportCsv writes LogDT, so the CSV export always holds the rows of the
                        // tab last loaded here.
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.Scan);
                        sysGridViewScan.SetVirtualDataSource(LogDT);
                        break;

                    case BookmarkTabName:
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.Bookmark);
                        sysGridViewBookmark.SetVirtualDataSource(LogDT);
                        break;

                    case PrivilegeTabName:
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.Privilege);
                        sysGridViewPrivilege.SetVirtualDataSource(LogDT);
                        break;

                    case ExportTabName:
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.Export);
                        sysGridViewExport.SetVirtualDataSource(LogDT);
                        break;

                    case SearchTabName:
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.Search);
                        sysGridViewSearch.SetVirtualDataSource(LogDT);
                        break;

                    case GeneralTabName:
                        LogDT = m_objBusinessLog.GetLogDT_Label(SysColumn.EventLabel.General);
                        sysGridViewGeneral.SetVirtualDataSource(LogDT);
                        break;

                    case FilterTabName:
                        // Returns only after the Not Indexed fetch finishes and its progress
                        // dialog closes, because IndexedTabClicked shows that dialog modally.
                        IndexedTabClicked();
                        break;
                }

                // On the event-log tabs, the export button is enabled only when the freshly loaded
                // table has rows. For example, an empty Bookmark log disables it.
                if (!tabPageLogInfo.SelectedTab.Name.Equals(FilterTabName))
                {
                    btnExportToCSV.Text = MessageClass.LocaleManager.GetString("COMMON_ACTION_EXPORTCSV", MessageClass.str_SelectedLanguage);
                    if (LogDT != null && LogDT.Rows.Count > 0)
                    {
                        EnableOrDisableControl(btnExportToCSV, true);
                    }
                    else
                    {
                        EnableOrDisableControl(btnExportToCSV, false);
                    }
                }
                else
                {
                    // On the Not Indexed tab only the caption changes here. OnIndexedComplition
                    // has already enabled or disabled the button according to the fetched row
                    // count.
                    btnExportToCSV.Text = MessageClass.LocaleManager.GetString("OUTLOOKVIEWFORM_TOOLSTRIPMENUBUTTON_EXPORT", MessageClass.str_SelectedLanguage);
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The tabPageLogInfo_MouseMove - To Move the Form.
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="MouseEventArgs"/></param>
        private void tabPageLogInfo_MouseMove(object sender, MouseEventArgs e)
        {
            // Drags the whole window while the left button is held on the tab strip. The window
            // moves by the pointer's offset from where it was pressed. For example, pressed at
            // (100,10) and now at (130,15), the window moves 30 pixels right and 5 down.
            string METHOD_NAME = "tabPageLogInfo_MouseMove";
            try
            {
                if (m_parent == null)
                {
                    // Here the walk starts from the tab control itself, so it climbs up to the
                    // top-level form even when MouseDown found no parent to start from.
                    getParentForm((Control)sender);
                }
                if (e.Button == MouseButtons.Left && m_parent != null && m_movable)
                {
                    // The tab control moves with the window, so later mouse coordinates are again
                    // measured against the same press point, and the drag tracks the pointer
                    // without drifting.
                    m_parent.Left += e.X - TabControlMouseDownLocation.X;
                    m_parent.Top += e.Y - TabControlMouseDownLocation.Y;
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        /// <summary>
        /// The tabPageLogInfo_MouseDown
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="MouseEventArgs"/></param>
        private void tabPageLogInfo_MouseDown(object sender, MouseEventArgs e)
        {
            // Records the press point that tabPageLogInfo_MouseMove measures against. It acts only
            // while m_movable is set.
            string METHOD_NAME = "tabPageLogInfo_MouseDown";
            try
            {
                if (m_movable)
                {
                    if (m_parent == null)
                    {
                        // For a top-level form, this.Parent is null, so this call leaves m_parent
                        // unset. MouseMove then finds the form by starting from the tab control
                        // instead.
                        getParentForm(this.Parent);
                    }
                    if (e.Button == MouseButtons.Left)
                    {
                        // Only a left-button press updates the anchor. Right or middle presses
                        // keep the previous press point.
                        TabControlMouseDownLocation = e.Location;
                    }
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// The ExportCsv
        /// </summary>
        internal void ExportCsv()
        {
            // ExportCsv runs on the UI thread. It asks for a target file, packs the export
            // settings, starts CreateCSV on a new thread and then blocks in the progress dialog
            // until the completion handler closes it.
            SaveFileDialog saveFileDialog = null;
            string DestinationFilePath = null;
            CSVDetails csvDetails = null;
            try
            {
                // Resets the close flag, so any close attempt raised during the export is
                // cancelled by ViewLogs_FormClosing. This includes the export button's own Cancel
                // dialog result.
                CloseForm = false;
                // A new report object is created for each export, because CreateCSV clears
                // objCsvReport when it finishes.
                objCsvReport = new CSVReport();

                saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "CSV file (*.csv)|*.csv";
                saveFileDialog.OverwritePrompt = true;

                // The dialog's result is not checked. A cancelled dialog leaves FileName empty,
                // and the check below then skips the export.
                saveFileDialog.ShowDialog();

                if (!string.IsNullOrEmpty(saveFileDialog.FileName))
                {
                    // The size limit defaults to 10. If the MaxCSVFileSizeInMB setting exists but
                    // does not parse as an integer, int.TryParse sets iMaxCSVSize to 0 instead.
                    int iMaxCSVSize = 10; // In MB// application setting
                    if (ConfigurationManager.AppSettings["MaxCSVFileSizeInMB"] != null)
                    {
                        int.TryParse(ConfigurationManager.AppSettings["MaxCSVFileSizeInMB"], out iMaxCSVSize);
                    }
                    DestinationFilePath = saveFileDialog.FileName;
                    // The path is copied out first, so the save dialog can be released before the
                    // long-running export begins.
                    saveFileDialog.Dispose();
                    saveFileDialog = null;

                    csvDetails = new CSVDetails();
                    // These settings let the report append to the file and roll over to a new file
                    // once MaxCSVSize is reached.
                    csvDetails.AppendData = true;
                    csvDetails.CreateNewFileIfMaxFileSizeExceeds = true;
                    csvDetails.DestinationFilePath = DestinationFilePath;
                    // The export uses the table of the tab that was last loaded, not the grid's
                    // current sort or view.
                    csvDetails.dtCSV = LogDT;
                    csvDetails.MaxCSVSize = iMaxCSVSize;


                    #region To Create Progress Form



                    m_progress = new Progress();
                    // Detaching before attaching keeps the stop handler from being registered
                    // twice on the dialog.
                    m_progress.StopClickedEvent -= new Progress.StopClickedDelegate(m_progress_StopClickedEvent);
                    m_progress.StopClickedEvent += new Progress.StopClickedDelegate(m_progress_StopClickedEvent);

                    // The worker must start before ShowDialog, because ShowDialog blocks this
                    // thread until objCsvReport_CompletedEvent closes the dialog.
                    Thread threadCreateCSV = new Thread(new ParameterizedThreadStart(CreateCSV));
                    threadCreateCSV.Start(csvDetails);

                    m_progress.ShowDialog();
                    #endregion

                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportCsv", ExceptionInstance);
            }
        }

        /// <summary>
        /// The ExportAttachMails
        /// </summary>
        internal void ExportAttachMails()
        {

            // ExportAttachMails groups the Not Indexed grid's rows by the unique ID of each row's
            // folder. For example, two rows from folder A and one from folder B give two entries,
            // and A's MailIdList holds two mail IDs.
            string SourceFilePath = string.Empty;
            string sReaderMd5 = string.Empty;
            string strUTCFolderId = string.Empty;
            ExportValue objExportValue = null;
            DataTable dtAttachments = null;
            MailID objMailId = null;
            Dictionary<string, ExportValue> objDic = null;
            try
            {
                objDic = new Dictionary<string, ExportValue>();

                // Reads the grid's cached source table. That table is the one UpdateGridView bound
                // after the indexed fetch. If it is null, the loop throws, the outer catch logs
                // the error and no event is raised.
                dtAttachments = sysGridViewFilter.m_dtCacheSource;

                foreach (DataRow objDr in dtAttachments.Rows)
                {
                    try
                    {
                        // These reads expect the cached table to have ReaderMD5, CompMailId_Attach
                        // and SourceFilePath columns. A row missing any of them fails and is
                        // skipped by the inner catch.
                        sReaderMd5 = Convert.ToString(objDr["ReaderMD5"]);
                        SourceFilePath = Convert.ToString(objDr["CompMailId_Attach"]);
                        objMailId = MailID.GetMailIDObject(SourceFilePath);
                        // The folder's unique ID is the grouping key, so mails from different rows
                        // of the same folder share one ExportValue.
                        strUTCFolderId = objMailId.m_objFolderID.GetUniqueFolderID();

                        if (objDic.ContainsKey(strUTCFolderId))
                        {
                            objExportValue = null;
                            objDic.TryGetValue(strUTCFolderId, out objExportValue);
                            // Adds to the existing group's list in place. The write-back on the
                            // next line stores the same object again.
                            objExportValue.MailIdList.Add(objMailId);
                            objDic[strUTCFolderId] = objExportValue;
                        }
                        else
                        {
                            objExportValue = new ExportValue();

                            // The first row seen for a folder fixes the group's case ID, reader
                            // hash and source file path. Later rows of that folder only add their
                            // mail ID.
                            objExportValue.CaseId = MessageClass.i_CurrentCaseID;
                            objExportValue.FolderID = objMailId.m_objFolderID;
                            objExportValue.ReaderMd5 = sReaderMd5;
                            objExportValue.MailIdList = new ArrayList();
                            objExportValue.FilePath = Convert.ToString(objDr["SourceFilePath"]);
                            objExportValue.MailIdList.Add(objMailId);
                            objDic.Add(strUTCFolderId, objExportValue);
                        }
                    }
                    catch (Exception ExceptionInstance)
                    {
                        // A bad row is logged and skipped, and the loop carries on. The export
                        // then goes ahead with the rows that did parse.
                        m_objLogFile.LogError(CLASS_NAME, "ExportAttachMails[For Loop]", ExceptionInstance);
                    }
                }

                // The event is raised even when the dictionary is empty. It is not raised when
                // there are no subscribers.
                if (eOnExportIndexedLogs != null)
                    eOnExportIndexedLogs(objDic);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachMails", ExceptionInstance);
            }
        }

        /// <summary>
        /// The LanguageChange
        /// </summary>
        private void LanguageChange()
        {
            // Every caption is read from MessageClass.LocaleManager for the current language. The
            // export caption set here is the CSV one, and the tab handler later swaps it on the
            // Not Indexed tab.
            string METHOD_NAME = "LanguageChange";
            try
            {
                tbPageBookMark.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_BOOKMARK", MessageClass.str_SelectedLanguage);
                tbPageExport.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_EXPORT", MessageClass.str_SelectedLanguage);
                tbPageGeneral.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_GENERAL", MessageClass.str_SelectedLanguage);
                tbPagePrivilege.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_PRIVILEGE", MessageClass.str_SelectedLanguage);
                tbPageScan.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_SCAN", MessageClass.str_SelectedLanguage);
                tbPageSearch.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_SEARCH", MessageClass.str_SelectedLanguage);
                tbPageFilter.Text = MessageClass.LocaleManager.GetString("VIEWLOG_TABPAGE_NOT_INDEXED", MessageClass.str_SelectedLanguage);
                btnCancel.Text = MessageClass.LocaleManager.GetString("COMMON_ACTION_CANCEL", MessageClass.str_SelectedLanguage);
                btnExportToCSV.Text = MessageClass.LocaleManager.GetString("COMMON_ACTION_EXPORTCSV", MessageClass.str_SelectedLanguage);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The EnableOrDisableControl
        /// </summary>
        /// <param name="p_Control">The p_Control<see cref="Control"/></param>
        /// <param name="Enable">The Enable<see cref="bool"/></param>
        private void EnableOrDisableControl(Control p_Control, bool Enable)
        {
            // Callable from any thread. The Not Indexed completion callback runs on a thread-pool
            // thread, so this method marshals itself onto the form's thread with a synchronous
            // Invoke before it touches Enabled.
            try
            {
                if (p_Control != null)
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new EnableOrDisableControlDelegate(EnableOrDisableControl), new object[] { p_Control, Enable });
                    }
                    else
                    {
                        p_Control.Enabled = Enable;
                    }
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableControl", ExceptionInstance);
            }
        }

        /// <summary>
        /// The AddColumnsToGridView
        /// </summary>
        /// <param name="p_objGridView">The p_objGridView<see cref="SysDataGridView"/></param>
        private void AddColumnsToGridView(ref SysFramework.Tools.SysDataGridView.SysDataGridView p_objGridView)
        {
            // Adds the four log columns to an event-log grid. LogLabel gets an empty display name
            // and a false flag, while the other three use the view-log display names. Each of the
            // six grids is set up by a separate call.
            string METHOD_NAME = "AddColumnsToGridView";
            try
            {
                Mail_DataStore.AddColumnsToDataGridView("LogLabel", "", false, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView("LogDescription", Column_Display.ViewLogColumn_DisplayName.DESCRIPTION, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView("EventTime", Column_Display.ViewLogColumn_DisplayName.EVENTTIME, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView("UserName", Column_Display.ViewLogColumn_DisplayName.USERNAME, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The AddColumnsToFilterGridView
        /// </summary>
        /// <param name="p_objGridView">The p_objGridView<see cref="SysDataGridView"/></param>
        private void AddColumnsToFilterGridView(ref SysFramework.Tools.SysDataGridView.SysDataGridView p_objGridView)
        {
            // Adds the eight attachment columns to the Not Indexed grid. The last three, the
            // complete attachment ID, the complete mail ID and the reader MD5, get empty display
            // names and a false flag, the same pattern as LogLabel.
            string METHOD_NAME = "AddColumnsToFilterGridView";
            try
            {
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_NAME, Column_Display.AttachmentsGridColDispNames.ATTACHMENT_NAME, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.ATTACHMENT_SIZE, Column_Display.AttachmentsGridColDispNames.ATTACHMENT_SIZE, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.MAIL_SUBJECT, Column_Display.AttachmentsGridColDispNames.MAIL_SUBJECT, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.DATE_TIME, Column_Display.AttachmentsGridColDispNames.DATE_TIME, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.SOURCE_FILE_NAME, Column_Display.AttachmentsGridColDispNames.SOURCE_FILE_NAME, true, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID, "", false, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.COMPLETE_MAIl_ID, "", false, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);
                Mail_DataStore.AddColumnsToDataGridView(Mail_DataStore.AttachmentsDTCols.READER_MD5, "", false, MailExaminer.Classes.Mail_DataStore.ColumnType.TextBox, ref p_objGridView);

            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                METHOD_NAME = null;
            }
        }

        /// <summary>
        /// The IndexedTabClicked
        /// </summary>
        private void IndexedTabClicked()
        {
            // Starts the Not Indexed fetch on a thread-pool thread through the delegate's
            // BeginInvoke. It then holds the UI thread in a modal progress dialog until
            // OnIndexedComplition closes it.
            try
            {
                SendForReviewProgress.ProgressDetails objProgressDetails = m_objBusinessLog.GetProgressDetailsObject(MessageClass.ProgressType.ViewIndexed);

                m_ViewIndexProgress = new SendForReviewProgress(objProgressDetails);
                // The progress form is set to show no header or footer for this fetch.
                m_ViewIndexProgress.ShowHeaderAndFooters = false;

                // The delegate is bound directly to the business object's GetLogDT_Indexed method,
                // so the fetch runs inside BusinessLogic on the pool thread.
                AsynchIndexedDelegate objDelegate = new AsynchIndexedDelegate(m_objBusinessLog.GetLogDT_Indexed);

                // Make the call to the NotIndexed Method Asynchrousely
                objDelegate.BeginInvoke(m_CompletedFileMd5, new AsyncCallback(OnIndexedComplition), null);

                // ShowProgressDialog is called after BeginInvoke. A modal loop still pumps
                // messages, so the callback's Invoke calls can reach the form while this dialog is
                // open.
                ShowProgressDialog(m_ViewIndexProgress);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "IndexedTabClicked", ExceptionInstance);
            }
        }

        /// <summary>
        /// The OnIndexedComplition
        /// </summary>
        /// <param name="p_objRslt">The p_objRslt<see cref="IAsyncResult"/></param>
        private void OnIndexedComplition(IAsyncResult p_objRslt)
        {
            DataTable dtIndexed = null;
            try
            {
                // The IAsyncResult is cast to AsyncResult to recover the delegate that started the
                // call, because EndInvoke must be called on that same delegate instance.
                AsyncResult ar = (AsyncResult)p_objRslt;
                AsynchIndexedDelegate del = (AsynchIndexedDelegate)ar.AsyncDelegate;
                // EndInvoke rethrows any exception from GetLogDT_Indexed; it is logged below,
                // where the progress dialog is closed as well.
                dtIndexed = del.EndInvoke(p_objRslt);

                // The grid is filled before the dialog is closed. That way the Not Indexed grid
                // already shows its rows when the tab handler resumes.
                UpdateGridView(dtIndexed);
                CloseProgressForm(m_ViewIndexProgress);

                // The export button is enabled only when the fetch returned at least one row. A
                // null or empty table disables it.
                if(dtIndexed!=null && dtIndexed.Rows.Count>0)
                {
                    EnableOrDisableControl(btnExportToCSV, true);
                }else
                {
                    EnableOrDisableControl(btnExportToCSV, false);
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnIndexedComplition", ExceptionInstance);
                // The dialog is closed on failure too. Otherwise it would keep the UI thread
                // blocked with no result on the way.
                CloseProgressForm(m_ViewIndexProgress);
            }
        }

        /// <summary>
        /// The ShowProgressDialog
        /// </summary>
        /// <param name="p_Progress">The p_Progress<see cref="SendForReviewProgress"/></param>
        private void ShowProgressDialog(SendForReviewProgress p_Progress)
        {
            // Shows the given progress form modally on its own thread. It reuses
            // CloseProgressFormDelegate only because the signature is the same. A null form is
            // ignored.
            try
            {
                if (p_Progress != null)
                {
                    if (p_Progress.InvokeRequired)
                    {
                        p_Progress.Invoke(new CloseProgressFormDelegate(ShowProgressDialog), new object[] { p_Progress });
                    }
                    else
                    {
                        p_Progress.ShowDialog();
                    }
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgressDialog", ExceptionInstance);
            }
        }

        /// <summary>
        /// The CloseProgressForm
        /// </summary>
        /// <param name="p_progress">The p_progress<see cref="SendForReviewProgress"/></param>
        private void CloseProgressForm(SendForReviewProgress p_progress)
        {
            // Closes the given progress form on its own thread and ignores null. Closing the modal
            // form is what lets IndexedTabClicked return.
            try
            {
                if (p_progress != null)
                {
                    if (p_progress.InvokeRequired)
                    {
                        p_progress.Invoke(new CloseProgressFormDelegate(CloseProgressForm), new object[] { p_progress });
                    }
                    else
                    {
                        p_progress.Close();
                    }
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgressForm", ExceptionInstance);
            }
        }

        /// <summary>
        /// The UpdateGridView
        /// </summary>
        /// <param name="p_objDT">The p_objDT<see cref="DataTable"/></param>
        private void UpdateGridView(DataTable p_objDT)
        {
            // Binds the fetched table to the Not Indexed grid on the form's thread. That table
            // becomes the cached source that ExportAttachMails later reads.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new Del_UpdateGridView(UpdateGridView), new object[] { p_objDT });
                }
                else
                {
                    sysGridViewFilter.SetVirtualDataSource(p_objDT);
                    // The explicit refresh comes after the new virtual data source is set, so the
                    // grid redraws with the fetched rows.
                    sysGridViewFilter.UpdateSysGridView();
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateGridView", ExceptionInstance);
            }
        }

        /// <summary>
        /// The CreateCSV
        /// </summary>
        /// <param name="p_Params">The p_Params<see cref="Object"/></param>
        private void CreateCSV(Object p_Params)
        {
            // CreateCSV runs on the thread started by ExportCsv. The handlers it attaches fire on
            // this thread, and objCsvReport_CompletedEvent marshals the dialog close back to the
            // UI.
            string METHOD_NAME = "CreateCSV";
            CSVDetails csvDetails = null;
            try
            {
                csvDetails = (CSVDetails)p_Params;
                // The handlers are attached here, after ExportCsv has created the report and
                // before the write starts, so no entry or completion event is missed.
                objCsvReport.EntryAddedEvent += new CSVReport.EntryAddedDelegate(objCsvReport_EntryAddedEvent);
                objCsvReport.CompletedEvent += new CSVReport.CompletedDelegate(objCsvReport_CompletedEvent);

                // The path is passed by ref, so CreateCSVfile can replace the path held in the
                // details object.
                objCsvReport.CreateCSVfile(csvDetails.dtCSV, ref csvDetails.DestinationFilePath, csvDetails.AppendData, csvDetails.CreateNewFileIfMaxFileSizeExceeds, csvDetails.MaxCSVSize);
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
            finally
            {
                csvDetails = null;
                p_Params = null;
                // Clears the shared report reference once the write ends, whether it succeeded or
                // failed. ExportCsv creates a fresh CSVReport for each export.
                objCsvReport = null;
            }
        }

        /// <summary>
        /// The getParentForm
        /// </summary>
        /// <param name="p_control">The p_control<see cref="Control"/></param>
        private void getParentForm(Control p_control)
        {
            // Climbs the Parent chain recursively and stores the control that has no parent. For
            // example, tab control to tblMainBase to pnlMail to this form gives the form as
            // m_parent. A null start leaves m_parent unchanged.
            string METHOD_NAME = "getParentForm";
            try
            {
                if (p_control != null)
                {
                    if (p_control.Parent == null)
                    {
                        m_parent = p_control;
                    }
                    else
                    {
                        getParentForm(p_control.Parent);
                    }
                }
            }
            catch (Exception ExceptionInstance)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ExceptionInstance);
            }
        }

        /// <summary>
        /// The ViewLogs_FormClosing
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="FormClosingEventArgs"/></param>
        private void ViewLogs_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any close that does not come through btnCancel_Click is cancelled. This includes a
            // dialog result set by the export button and a close started by other code.
            if (!CloseForm)
            {
                e.Cancel = true;
            }
        }

        #endregion

        #region Class

        /// <summary>
        /// Defines the <see cref="CSVDetails" />
        /// </summary>
        internal class CSVDetails
        {

            /// <summary>
            /// Defines the dtCSV
            /// </summary>
            internal DataTable dtCSV;

            /// <summary>
            /// Defines the DestinationFilePath
            /// </summary>
            internal string DestinationFilePath;

            /// <summary>
            /// Defines the CreateNewFileIfMaxFileSizeExceeds
            /// </summary>
            internal bool CreateNewFileIfMaxFileSizeExceeds;

            /// <summary>
            /// Defines the AppendData
            /// </summary>
            internal bool AppendData;

            /// <summary>
            /// Defines the MaxCSVSize
            /// </summary>
            internal long MaxCSVSize;

            /// <summary>
            /// Initializes a new instance of the <see cref="CSVDetails"/> class.
            /// </summary>
            public CSVDetails()
            {
                // Roll-over to a new file is on by default. ExportCsv also sets it explicitly
                // before handing the object to the worker thread.
                CreateNewFileIfMaxFileSizeExceeds = true;
            }
        }

        #endregion
    }
}

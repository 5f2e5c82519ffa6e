/*
 * Builds the mail list control's layout and declares the state it shares: a header strip with the
 * selected folder's icon and name beside a Switch View drop-down, above a horizontal split with
 * the mail grid on top and a preview tab control below. InitializeComponent creates each child
 * control and suspends layout while it sets sizes and docking. It then wires the grid, menu,
 * worker and Load events to handlers on this class and resumes layout. The declared events let the
 * hosting form answer requests, such as adding items to the evidence list, exporting checked
 * items, or enabling and disabling the tree and tool strip buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminer.Properties;

using SysFramework.Tools;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;

using SYSLocalLibrary;

using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;


namespace MailExaminer.UserControls
{
    public partial class MailsList : UserControl
    {
        #region --Private Members--

        // Constants Variables Declare Start  
        private const string CLASS_NAME = "MailsList";
        // Constants Variables Declare End  

        // NamingConvention Variables Declare Start  
        private const string m_NamingConvention_PictureBox = "pict_";
        // NamingConvention Variables Declare End  

        /// <summary>
        /// Picture box attachment
        /// </summary>
        private const string m_PictureBox_Attachment = "Attachment";

        /// <summary>
        /// Picture box Duplicate
        /// </summary>
        private const string m_PictureBox_Duplicate = "Duplicate";

        /// <summary>
        /// Picture box Lock
        /// </summary>
        private const string m_PictureBox_Lock = "Lock";


        /// <summary>
        /// Select All Column Width
        /// </summary>
        private int SelectAllColumnWidth = 1050;
        /// <summary>
        /// Starts as an empty string. It is kept apart from the conversation counterpart below, so
        /// the normal and conversation views each hold their own remembered path.
        /// </summary>
        string m_PreviouslySelectedMailsEmlFilePath = string.Empty;
        string m_PreviouslySelectedConversationMailsEmlFilePath = string.Empty;
        /// <summary>
        /// Like the path fields, the comment text is held separately for the normal and
        /// conversation views, and both start empty.
        /// </summary>
        string m_SelectedMailComments = string.Empty;                                     
        string m_SelectedConversationMailComments = string.Empty;
        /// <summary>
        /// These flags all start false and are not set anywhere in this layout code.
        /// </summary>
        bool m_bChecked = false;
        bool m_blUnchkFlg = false;
        bool m_blChkFlg = false;
        bool m_blChkTopCkBox = false;
        private bool m_blUnChkTreeNode = false; 
        /// <summary>
        /// Not created here, so it stays null until assigned. Once a ManualResetEvent is signalled,
        /// it stays signalled until Reset is called.
        /// </summary>
        ManualResetEvent m_objManresetEvt;
        /// <summary>
        /// Conversation view font
        /// </summary>
        private System.Drawing.Font m_font = null;

        /// <summary>
        /// Business logic class object
        /// </summary> 
        BusinessLogic m_objBusinessLogic = null;

        /// <summary>
        /// Context menu object
        /// </summary>
        ContextMenuClass contextMenu = null;

        /// <summary>
        /// Webbrowser class object
        /// </summary>
        internal WebBrowser m_webBrowserControl = null;

        /// <summary>
        /// Checkbox class object
        /// </summary>
        public CheckBox ckBox = null;

        /// <summary>
        /// Common Font Used To Set As Content Font
        /// </summary>
        private Font m_objCommonFont = null;

        /// <summary>
        /// File list on syspropertgrid background worker object
        /// </summary>
        private BackgroundWorker m_objBgWorkerFileListOnSysGrid = null;

        /// <summary>
        /// BackGround Worker Used While We Switch To ConversationView
        /// </summary>
        private BackgroundWorker m_objBgWorkerConversationView = null;

        /// <summary>
        /// BackGround Worker Used While We Select Select All CheckBox In ConversationView
        /// </summary>
        private BackgroundWorker m_objBgWorkerConversationSelectAll = null;

        //Variable to showing the message in language you selected
        /// <summary>
        /// Local library class object
        /// </summary>
        private ClassResourceManager m_objLocalLibrary = null;


        /// <summary>
        /// Log file handler object
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile;

        /// <summary>
        /// Cell data when user clicks on grid
        /// </summary>
        private DataGridViewCellEventArgs PreviousCellDgvCellEventArgs = null;

        /// <summary>
        /// Conversation view class object
        /// </summary>
        private ConversationView m_objConversationView;

        //Used to showing the Duplicate mails
        /// <summary>
        /// Duplicate list class object
        /// </summary>
        private DuplicateMailList m_objDupMailList;

        /// <summary>
        /// Progress form object
        /// </summary>
        private Progress m_objDeleteProgress;

        /// <summary>
        /// Delete stopped status
        /// </summary>
        private bool m_DeleteStopped = false;
        #endregion

        #region --Designer Members--
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Only DoWork is wired below, and WorkerReportsProgress and WorkerSupportsCancellation
        /// keep their default of false.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker_ExportMail;
        /// <summary>
        /// Public, so other classes can reach the grid directly. It is set up as read-only,
        /// virtual-mode, full-row and single-row selection, with PagingSize 0. Seven grid events
        /// are wired to handlers on this control.
        /// </summary>
        public SysPropertyGridView dataGridView_MailItems;
        /// <summary>
        /// The designer sets every Show...View flag to false and leaves TabsVisibility,
        /// ViewContainer and ViewParent null, so this setup alone enables no preview tab.
        /// </summary>
        private SysMailPreviewTabControl m_sysMailPreviewTabControl;
        /// <summary>
        /// With horizontal orientation, Panel1 is the top pane holding the grid and Panel2 is the
        /// bottom pane holding the preview. The sizes add up with the default 4-pixel splitter: 184
        /// for the grid, plus 4, plus 219 for the preview, gives the container's 407.
        /// </summary>
        private NonFlickerSplitContainer nonFlickerSplitContainer1;
        /// <summary>
        /// Its 25-pixel height matches the absolute first row of tableLayout_Back. The split
        /// container fills the 100% second row, so 432 - 25 = 407.
        /// </summary>
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Back;
        /// <summary>
        /// The header has two columns. The first is 100% wide for the folder panel and the second
        /// is a fixed 154 pixels for the switch-view strip. Inside the 724-wide bordered panel the
        /// client width is 722, and 722 - 154 = 568, which is the folder panel's width and the tool
        /// strip's X position.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel tableLayout_Header;
        /// <summary>
        /// Flow layout with no overflow and a hidden grip keeps the single drop-down button fixed
        /// inside its 154-pixel cell.
        /// </summary>
        private System.Windows.Forms.ToolStrip toolStrip_SwitchView;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownBtn_SwitchView;
        /// <summary>
        /// Enabled at start, while the Normal item below starts disabled, so the first choice
        /// offered is Conversation.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem conversationToolStripMenuItem;
        /// <summary>
        /// Starts disabled in the designer, so Normal cannot be chosen until its Enabled flag is
        /// changed.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem normalToolStripMenuItem;
        /// <summary>
        /// Sits at x 5 in the folder panel, and the label starts at x 32 to its right.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBox_Folder;
        private System.Windows.Forms.Panel pnlSelectedFolder;
        /// <summary>
        /// AutoEllipsis trims long folder names to fit the 279-pixel width. UseMnemonic false makes
        /// an '&amp;' in a name show as itself instead of becoming an access-key underline. The
        /// text starts as "Mail".
        /// </summary>
        private System.Windows.Forms.Label lblSelectedFolder;
        #endregion

        #region --Delegates--
        /// <summary>
        /// delegate to remove the evidence from the list
        /// </summary>
        /// <param name="blDelete">delete status</param>
        /// <summary>
        /// An event generated to remove the evidence from the list
        /// </summary>
        internal event RemoveEvidence RemoveEvidenceEvent;

        /// <summary>
        /// delegate to get the image from the evidence tree
        /// </summary>
        /// <returns>image object</returns>
        /// <summary>
        /// An event generated to get the image from evidence tree
        /// </summary>
        internal event GetImageDelegate GetImageEvent;

        /// <summary>
        /// delegate to add selected items to evidence list 
        /// </summary>
        /// <returns>evidence object</returns>
        /// <summary>
        /// An event generated to add selected items to evidence list
        /// </summary>
        internal event AddSelectedItemsToEvidenceListDelegate AddSelectedItemsToEvidenceListEvent;

        /// <summary>
        /// delegate to add current item to evidence list 
        /// </summary>
        /// <returns>evidence object</returns>
        /// <summary>
        /// An event generated to add current item to evidence list
        /// </summary>
        internal event AddCurrentItemToEvidenceListDelegate AddCurrentItemToEvidenceListEvent;

        /// <summary>
        /// delegate to enable disable add to evidence list
        /// </summary>
        /// <param name="blEnable">enable status</param>
        /// <summary>
        /// An event generated to enable disable add to evidence list
        /// </summary>
        internal event EnableAddToEvidenceListDelegate EnableAddToEvidenceListEvent;

        //To enable or disable the tree
        /// <summary>
        /// delegate to enable or disable the tree
        /// </summary>
        /// <summary>
        /// An event generated to enable or disable the tree
        /// </summary>
        internal event EnableDisableEvidenceTreeView eDisableEvidenceTreeView;

        //To enable or disable the Add file to evidence of MainForm
        /// <summary>
        /// delegate to enable or disable add file to evidence
        /// </summary>
        /// <summary>
        /// An event generated to enable or disable add file to evidence
        /// </summary>
        internal event EnableDisableAddFileNExportButton eDisableToolStripButtons;

        //To enable or disable the export 
        /// <summary>
        /// delegate to enable or disable export tool strip button
        /// </summary>
        /// <summary>
        /// An event generated to enable or disable export tool strip button
        /// </summary>
        internal event EnableDisable_ExportButton eEnableDisable_ToolStripBtn;

        //To Export selected Items
        /// <summary>
        /// delegate to export checked items
        /// </summary>
        /// <param name="bExportCategFromTreeView">export status</param>
        /// <summary>
        /// An event generated to export checked items
        /// </summary>
        internal event ExportCheckedItems e_ExportCheckedItems;

        /// <summary>
        /// delegate to get selected nodes from treeview
        /// </summary>
        /// <returns>selected nodes</returns>
        /// <summary>
        /// An event generated to get selected nodes from treeview
        /// </summary>
        internal event GetSelectedNodesDT GetSelectedNodesDT_Event;

        /// <summary>
        /// get columns to hide delegate
        /// </summary>
        /// <returns>columns needed to hide</returns>

        /// <summary>
        /// An event generated to get columns to hide
        /// </summary>
        public event GetColumnsToHideDelegate GetColumnsToHideEvent;
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose call (disposing true), not
            // from a finalizer. InitializeComponent here never assigns components, so the null
            // check stops the call on a null container.
            if (disposing && (components != null))
            {
                // Disposes every component that was added to the designer container.
                components.Dispose();
            }
            // Always runs. Control.Dispose also disposes the child controls in Controls, which
            // covers the grid, the split container and the header panels.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.backgroundWorker_ExportMail = new System.ComponentModel.BackgroundWorker();
            this.nonFlickerSplitContainer1 = new SysFramework.Tools.NonFlickerSplitContainer();
            this.dataGridView_MailItems = new SysFramework.Tools.SysDataGridView.SysPropertyGridView();
            this.m_sysMailPreviewTabControl = new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysMailPreviewTabControl();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.tableLayout_Header = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSelectedFolder = new System.Windows.Forms.Panel();
            this.lblSelectedFolder = new System.Windows.Forms.Label();
            this.pictureBox_Folder = new System.Windows.Forms.PictureBox();
            this.toolStrip_SwitchView = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownBtn_SwitchView = new System.Windows.Forms.ToolStripDropDownButton();
            this.conversationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.normalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayout_Back = new System.Windows.Forms.TableLayoutPanel();
            this.nonFlickerSplitContainer1.Panel1.SuspendLayout();
            this.nonFlickerSplitContainer1.Panel2.SuspendLayout();
            this.nonFlickerSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MailItems)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.tableLayout_Header.SuspendLayout();
            this.pnlSelectedFolder.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Folder)).BeginInit();
            this.toolStrip_SwitchView.SuspendLayout();
            this.tableLayout_Back.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundWorker_ExportMail
            // 
            this.backgroundWorker_ExportMail.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_ExportMail_DoWork);
            // 
            // nonFlickerSplitContainer1
            // 
            this.nonFlickerSplitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.nonFlickerSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nonFlickerSplitContainer1.Location = new System.Drawing.Point(0, 25);
            this.nonFlickerSplitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.nonFlickerSplitContainer1.Name = "nonFlickerSplitContainer1";
            this.nonFlickerSplitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // nonFlickerSplitContainer1.Panel1
            // 
            this.nonFlickerSplitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.nonFlickerSplitContainer1.Panel1.Controls.Add(this.dataGridView_MailItems);
            // 
            // nonFlickerSplitContainer1.Panel2
            // 
            this.nonFlickerSplitContainer1.Panel2.Controls.Add(this.m_sysMailPreviewTabControl);
            this.nonFlickerSplitContainer1.Size = new System.Drawing.Size(724, 407);
            this.nonFlickerSplitContainer1.SplitterDistance = 184;
            this.nonFlickerSplitContainer1.TabIndex = 2;
            // 
            // dataGridView_MailItems
            // 
            this.dataGridView_MailItems.AllowSort = true;
            this.dataGridView_MailItems.AllowUserToAddRows = false;
            this.dataGridView_MailItems.AllowUserToDeleteRows = false;
            this.dataGridView_MailItems.AllowUserToResizeRows = false;
            this.dataGridView_MailItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_MailItems.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_MailItems.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridView_MailItems.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView_MailItems.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_MailItems.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView_MailItems.DeletedDTColumnName = "  ";
            this.dataGridView_MailItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_MailItems.EnableHeadersVisualStyles = false;
            this.dataGridView_MailItems.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dataGridView_MailItems.IsMainTainDeletedProperty = false;
            this.dataGridView_MailItems.IsMainTainUnReadProperty = false;
            this.dataGridView_MailItems.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_MailItems.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView_MailItems.MultiSelect = false;
            this.dataGridView_MailItems.Name = "dataGridView_MailItems";
            this.dataGridView_MailItems.PagingSize = 0;
            this.dataGridView_MailItems.ReadDTColumnName = "  ";
            this.dataGridView_MailItems.ReadOnly = true;
            this.dataGridView_MailItems.RowHeadersVisible = false;
            this.dataGridView_MailItems.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_MailItems.Size = new System.Drawing.Size(724, 184);
            this.dataGridView_MailItems.TabIndex = 0;
            this.dataGridView_MailItems.VirtualMode = true;
            this.dataGridView_MailItems.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_MailItems_RowsAdded);
            this.dataGridView_MailItems.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_MailItems_CellMouseEnter_1);
            this.dataGridView_MailItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_MailItems_CellClick);
            this.dataGridView_MailItems.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_MailItems_DataError);
            this.dataGridView_MailItems.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridView_MailItems_DataBindingComplete);
            this.dataGridView_MailItems.RowsRemoved += new System.Windows.Forms.DataGridViewRowsRemovedEventHandler(this.dataGridView_MailItems_RowsRemoved);
            this.dataGridView_MailItems.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView_MailItems_KeyUp);
            // 
            // m_sysMailPreviewTabControl
            // 
            this.m_sysMailPreviewTabControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_sysMailPreviewTabControl.BackColor = System.Drawing.Color.Transparent;
            this.m_sysMailPreviewTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_sysMailPreviewTabControl.IsBusy = false;
            this.m_sysMailPreviewTabControl.IsDisplayed = false;
            this.m_sysMailPreviewTabControl.Location = new System.Drawing.Point(0, 0);
            this.m_sysMailPreviewTabControl.Margin = new System.Windows.Forms.Padding(0);
            this.m_sysMailPreviewTabControl.Name = "m_sysMailPreviewTabControl";
            this.m_sysMailPreviewTabControl.ShowAttachmentView = false;
            this.m_sysMailPreviewTabControl.ShowCommentsView = false;
            this.m_sysMailPreviewTabControl.ShowHexView = false;
            this.m_sysMailPreviewTabControl.ShowHTMLView = false;
            this.m_sysMailPreviewTabControl.ShowMailPropertiesView = false;
            this.m_sysMailPreviewTabControl.ShowMessageHeaderView = false;
            this.m_sysMailPreviewTabControl.ShowMIMEView = false;
            this.m_sysMailPreviewTabControl.ShowNormalMailView = false;
            this.m_sysMailPreviewTabControl.ShowRTFView = false;
            this.m_sysMailPreviewTabControl.Size = new System.Drawing.Size(724, 219);
            this.m_sysMailPreviewTabControl.SplitterOrientation = System.Windows.Forms.Orientation.Vertical;
            this.m_sysMailPreviewTabControl.TabIndex = 0;
            this.m_sysMailPreviewTabControl.TabsVisibility = null;
            this.m_sysMailPreviewTabControl.ViewContainer = null;
            this.m_sysMailPreviewTabControl.ViewParent = null;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlHeader.Controls.Add(this.tableLayout_Header);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(724, 25);
            this.pnlHeader.TabIndex = 1;
            // 
            // tableLayout_Header
            // 
            this.tableLayout_Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tableLayout_Header.ColumnCount = 2;
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 154F));
            this.tableLayout_Header.Controls.Add(this.pnlSelectedFolder, 0, 0);
            this.tableLayout_Header.Controls.Add(this.toolStrip_SwitchView, 1, 0);
            this.tableLayout_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Header.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Header.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_Header.Name = "tableLayout_Header";
            this.tableLayout_Header.RowCount = 1;
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Header.Size = new System.Drawing.Size(722, 23);
            this.tableLayout_Header.TabIndex = 0;
            // 
            // pnlSelectedFolder
            // 
            this.pnlSelectedFolder.Controls.Add(this.lblSelectedFolder);
            this.pnlSelectedFolder.Controls.Add(this.pictureBox_Folder);
            this.pnlSelectedFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectedFolder.Location = new System.Drawing.Point(0, 0);
            this.pnlSelectedFolder.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSelectedFolder.Name = "pnlSelectedFolder";
            this.pnlSelectedFolder.Size = new System.Drawing.Size(568, 23);
            this.pnlSelectedFolder.TabIndex = 1;
            // 
            // lblSelectedFolder
            // 
            this.lblSelectedFolder.AutoEllipsis = true;
            this.lblSelectedFolder.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedFolder.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(7)))), ((int)(((byte)(68)))), ((int)(((byte)(148)))));
            this.lblSelectedFolder.Location = new System.Drawing.Point(32, 3);
            this.lblSelectedFolder.Name = "lblSelectedFolder";
            this.lblSelectedFolder.Size = new System.Drawing.Size(279, 18);
            this.lblSelectedFolder.TabIndex = 2;
            this.lblSelectedFolder.Text = "Mail";
            this.lblSelectedFolder.UseMnemonic = false;
            // 
            // pictureBox_Folder
            // 
            this.pictureBox_Folder.Image = global::MailExaminer.Properties.Resources.Mail_24;
            this.pictureBox_Folder.Location = new System.Drawing.Point(5, 0);
            this.pictureBox_Folder.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_Folder.Name = "pictureBox_Folder";
            this.pictureBox_Folder.Size = new System.Drawing.Size(22, 25);
            this.pictureBox_Folder.TabIndex = 1;
            this.pictureBox_Folder.TabStop = false;
            // 
            // toolStrip_SwitchView
            // 
            this.toolStrip_SwitchView.AllowMerge = false;
            this.toolStrip_SwitchView.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip_SwitchView.CanOverflow = false;
            this.toolStrip_SwitchView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_SwitchView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownBtn_SwitchView});
            this.toolStrip_SwitchView.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip_SwitchView.Location = new System.Drawing.Point(568, 0);
            this.toolStrip_SwitchView.Name = "toolStrip_SwitchView";
            this.toolStrip_SwitchView.Size = new System.Drawing.Size(154, 23);
            this.toolStrip_SwitchView.Stretch = true;
            this.toolStrip_SwitchView.TabIndex = 0;
            this.toolStrip_SwitchView.Text = "toolStrip1";
            // 
            // toolStripDropDownBtn_SwitchView
            // 
            this.toolStripDropDownBtn_SwitchView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.conversationToolStripMenuItem,
            this.normalToolStripMenuItem});
            this.toolStripDropDownBtn_SwitchView.Image = global::MailExaminer.Properties.Resources.View;
            this.toolStripDropDownBtn_SwitchView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownBtn_SwitchView.Name = "toolStripDropDownBtn_SwitchView";
            this.toolStripDropDownBtn_SwitchView.Size = new System.Drawing.Size(99, 20);
            this.toolStripDropDownBtn_SwitchView.Text = "Switch View";
            // 
            // conversationToolStripMenuItem
            // 
            this.conversationToolStripMenuItem.Name = "conversationToolStripMenuItem";
            this.conversationToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.conversationToolStripMenuItem.Text = "Conversation";
            this.conversationToolStripMenuItem.Click += new System.EventHandler(this.conversationToolStripMenuItem_Click);
            // 
            // normalToolStripMenuItem
            // 
            this.normalToolStripMenuItem.Enabled = false;
            this.normalToolStripMenuItem.Name = "normalToolStripMenuItem";
            this.normalToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.normalToolStripMenuItem.Text = "Normal";
            this.normalToolStripMenuItem.Click += new System.EventHandler(this.normalToolStripMenuItem_Click);
            // 
            // tableLayout_Back
            // 
            this.tableLayout_Back.ColumnCount = 1;
            this.tableLayout_Back.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Back.Controls.Add(this.pnlHeader, 0, 0);
            this.tableLayout_Back.Controls.Add(this.nonFlickerSplitContainer1, 0, 1);
            this.tableLayout_Back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Back.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Back.Name = "tableLayout_Back";
            this.tableLayout_Back.RowCount = 2;
            this.tableLayout_Back.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayout_Back.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Back.Size = new System.Drawing.Size(724, 432);
            this.tableLayout_Back.TabIndex = 3;
            // 
            // MailsList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tableLayout_Back);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MailsList";
            this.Size = new System.Drawing.Size(724, 432);
            this.Load += new System.EventHandler(this.MailsList_Load);
            this.nonFlickerSplitContainer1.Panel1.ResumeLayout(false);
            this.nonFlickerSplitContainer1.Panel2.ResumeLayout(false);
            this.nonFlickerSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_MailItems)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.tableLayout_Header.ResumeLayout(false);
            this.tableLayout_Header.PerformLayout();
            this.pnlSelectedFolder.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Folder)).EndInit();
            this.toolStrip_SwitchView.ResumeLayout(false);
            this.toolStrip_SwitchView.PerformLayout();
            this.tableLayout_Back.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}

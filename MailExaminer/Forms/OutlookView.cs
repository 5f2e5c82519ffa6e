/*
 * Builds the main window's menus, toolbar, loading indicators, tree-view navigation bar and status
 * legend, and wires their events to handlers defined elsewhere in the class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;


using MailPreview;
using System.Windows.Forms.DataVisualization.Charting;



namespace MailExaminer.Forms
{
    /// <summary>
    /// Represents the form for holding outlook view.
    /// </summary>
    public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
    {
        /// <summary>
        /// Containers suspend layout until every property is set, then resume together; the
        /// attribute stops the JIT from inlining this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookView));
            CG.Controls.NavigationBar.Office2007NavigationBarRenderer office2007NavigationBarRenderer1 = new CG.Controls.NavigationBar.Office2007NavigationBarRenderer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeCaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.addFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportReviewtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openSmartReviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.applyDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeFontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.languageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enUSToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.jaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorCPU = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorMemory = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorHandles = new System.Windows.Forms.ToolStripMenuItem();
            this.monitorThreads = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMailSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCaseDirSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripServiceSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenutItemStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsMenuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.hToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUSToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.activateProductToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tlSrpMenuItmBuy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCmBoxConnect = new System.Windows.Forms.ToolStripComboBox();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutUsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.activateProductToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageListTreeView = new System.Windows.Forms.ImageList(this.components);
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip_NewCase = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip_AddFile = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip_SaveCase = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip_CloseCase = new System.Windows.Forms.ToolStripLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlOperations = new System.Windows.Forms.Panel();
            this.pnlShortcuts = new System.Windows.Forms.Panel();
            this.tableLayout_OperationsAndProgressStatus = new System.Windows.Forms.TableLayoutPanel();
            this.pnlLoadingLabel = new System.Windows.Forms.Panel();
            this.toolStripProgressLoading = new System.Windows.Forms.Label();
            this.pnlLoadingImage = new System.Windows.Forms.Panel();
            this.mgr_loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.pnlIndexingLabel = new System.Windows.Forms.Panel();
            this.lblIndexingPercentage = new System.Windows.Forms.Label();
            this.pnlIndexLoadingCircle = new System.Windows.Forms.Panel();
            this.mrg_indexLoading = new MRG.Controls.UI.LoadingCircle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_Home = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_CaseHome = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_AddFile = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_AddFile = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSearch = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_Search = new System.Windows.Forms.ToolStripSeparator();
            this.tolStrButton_ViewEvidence = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_ViewEvidence = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripBtn_Export = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_Export = new System.Windows.Forms.ToolStripSeparator();
            this.tlStpBtnBuy = new System.Windows.Forms.ToolStripButton();
            this.tssBuy = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_AddToEvidenceList = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_AddEvidence = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_Privilege = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_Privilege = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_RemovePrivilege = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_UnmarkPrivilege = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_LogReport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator_Report = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonActivate = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_Activate = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonExit = new System.Windows.Forms.ToolStripButton();
            this.toolSeparator_Exit = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip_OperationsAndPregressStatus = new System.Windows.Forms.StatusStrip();
            this.tableLayout_StatusStrip = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSelectedFile = new System.Windows.Forms.Panel();
            this.lblSelectedFileName = new System.Windows.Forms.Label();
            this.lblSelectedFile = new System.Windows.Forms.Label();
            this.pnlTotalSourceFilesCount = new System.Windows.Forms.Panel();
            this.lblTotalFilesCountValue = new System.Windows.Forms.Label();
            this.lblTotalFilesCount = new System.Windows.Forms.Label();
            this.pnl_Information = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_information = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Attachment_lbl = new System.Windows.Forms.Panel();
            this.lbl_Attachment_info = new System.Windows.Forms.Label();
            this.panel_Attachments = new System.Windows.Forms.Panel();
            this.pictureBox_attachment = new System.Windows.Forms.PictureBox();
            this.panel_colur_deleted = new System.Windows.Forms.Panel();
            this.pictureBox_duplicate = new System.Windows.Forms.PictureBox();
            this.panel_Dup_label = new System.Windows.Forms.Panel();
            this.label_deletedMails = new System.Windows.Forms.Label();
            this.panel_DeletedMails = new System.Windows.Forms.Panel();
            this.label_dup = new System.Windows.Forms.Label();
            this.panel_dup_Icon = new System.Windows.Forms.Panel();
            this.pictureBox_DeletedMails = new System.Windows.Forms.PictureBox();
            this.panel_UreadMails = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_unreadMails = new System.Windows.Forms.Panel();
            this.label_UnreadMails = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.splitContainer1 = new SysFramework.Tools.NonFlickerSplitContainer();
            this.exNavigationBar = new CG.Controls.NavigationBar.ExNavigationBar();
            this.exNavigationPanel_EvidenceList = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.trvEvidence = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.exNavigationPanel_Keyword = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.trv_Keywords = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.exNavigationPanel_Attachments = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.treeView_Attachments = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.exNavigationPanel_Search = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.trv_Search = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.exNavigationPanel_Mails = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.trvFolder = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.backgroundWorker_Export = new System.ComponentModel.BackgroundWorker();
            this.monitorTime = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorker_KeywordSearch = new System.ComponentModel.BackgroundWorker();
            this.exNavigationPanel_Contacts = new CG.Controls.NavigationBar.ExNavigationPanel();
            this.trv_Contact = new SysFramework.Tools.SysTreeView.SysTreeView();
            this.toolStrip_OpenExistingCase = new System.Windows.Forms.ToolStripLabel();
            this.menuStrip1.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.pnlOperations.SuspendLayout();
            this.pnlShortcuts.SuspendLayout();
            this.tableLayout_OperationsAndProgressStatus.SuspendLayout();
            this.pnlLoadingLabel.SuspendLayout();
            this.pnlLoadingImage.SuspendLayout();
            this.pnlIndexingLabel.SuspendLayout();
            this.pnlIndexLoadingCircle.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tableLayout_StatusStrip.SuspendLayout();
            this.pnlSelectedFile.SuspendLayout();
            this.pnlTotalSourceFilesCount.SuspendLayout();
            this.pnl_Information.SuspendLayout();
            this.tableLayoutPanel_information.SuspendLayout();
            this.panel_Attachment_lbl.SuspendLayout();
            this.panel_Attachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_attachment)).BeginInit();
            this.panel_colur_deleted.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_duplicate)).BeginInit();
            this.panel_Dup_label.SuspendLayout();
            this.panel_DeletedMails.SuspendLayout();
            this.panel_dup_Icon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_DeletedMails)).BeginInit();
            this.panel_UreadMails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel_unreadMails.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.exNavigationBar.SuspendLayout();
            this.exNavigationPanel_EvidenceList.SuspendLayout();
            this.exNavigationPanel_Keyword.SuspendLayout();
            this.exNavigationPanel_Attachments.SuspendLayout();
            this.exNavigationPanel_Search.SuspendLayout();
            this.exNavigationPanel_Mails.SuspendLayout();
            this.exNavigationPanel_Contacts.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.optionsToolStripMenuItem,
            this.hToolStripMenuItem,
            this.toolStripCmBoxConnect});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(973, 27);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newCaseToolStripMenuItem,
            this.openCaseToolStripMenuItem,
            this.importCaseToolStripMenuItem,
            this.saveCaseToolStripMenuItem,
            this.closeCaseToolStripMenuItem,
            this.toolStripSeparator14,
            this.addFileToolStripMenuItem,
            this.ImportReviewtoolStripMenuItem,
            this.openSmartReviewToolStripMenuItem,
            this.toolStripSeparator11,
            this.exitToolStripMenuItem1});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Alt)));
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(35, 23);
            this.fileToolStripMenuItem1.Text = "File";
            this.fileToolStripMenuItem1.Click += new System.EventHandler(this.fileToolStripMenuItem1_Click);
            // 
            // newCaseToolStripMenuItem
            // 
            this.newCaseToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.new_case_16x16;
            this.newCaseToolStripMenuItem.Name = "newCaseToolStripMenuItem";
            this.newCaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.newCaseToolStripMenuItem.Text = "New Case";
            this.newCaseToolStripMenuItem.Click += new System.EventHandler(this.toolStrip_NewCase_Click);
            // 
            // openCaseToolStripMenuItem
            // 
            this.openCaseToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.open_exiting_case_16x16;
            this.openCaseToolStripMenuItem.Name = "openCaseToolStripMenuItem";
            this.openCaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.openCaseToolStripMenuItem.Text = "Open Case";
            this.openCaseToolStripMenuItem.Click += new System.EventHandler(this.toolStripLabel_OpenCase_Click);
            // 
            // importCaseToolStripMenuItem
            // 
            this.importCaseToolStripMenuItem.Name = "importCaseToolStripMenuItem";
            this.importCaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.importCaseToolStripMenuItem.Text = "Import Case";
            this.importCaseToolStripMenuItem.Click += new System.EventHandler(this.importCaseToolStripMenuItem_Click);
            // 
            // saveCaseToolStripMenuItem
            // 
            this.saveCaseToolStripMenuItem.Enabled = false;
            this.saveCaseToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.save_case_16x16;
            this.saveCaseToolStripMenuItem.Name = "saveCaseToolStripMenuItem";
            this.saveCaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.saveCaseToolStripMenuItem.Text = "Save Case";
            this.saveCaseToolStripMenuItem.Click += new System.EventHandler(this.toolStrip_SaveCase_Click);
            // 
            // closeCaseToolStripMenuItem
            // 
            this.closeCaseToolStripMenuItem.Enabled = false;
            this.closeCaseToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.close_case;
            this.closeCaseToolStripMenuItem.Name = "closeCaseToolStripMenuItem";
            this.closeCaseToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.closeCaseToolStripMenuItem.Text = "Close Case";
            this.closeCaseToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton_CloseCase_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(166, 6);
            // 
            // addFileToolStripMenuItem
            // 
            this.addFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("addFileToolStripMenuItem.Image")));
            this.addFileToolStripMenuItem.Name = "addFileToolStripMenuItem";
            this.addFileToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.addFileToolStripMenuItem.Text = "Scan File";
            this.addFileToolStripMenuItem.Click += new System.EventHandler(this.addFileToolStripMenuItem_Click);
            // 
            // ImportReviewtoolStripMenuItem
            // 
            this.ImportReviewtoolStripMenuItem.Name = "ImportReviewtoolStripMenuItem";
            this.ImportReviewtoolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.ImportReviewtoolStripMenuItem.Text = "Import Review File";
            this.ImportReviewtoolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItem_ImportReview_Click);
            // 
            // openSmartReviewToolStripMenuItem
            // 
            this.openSmartReviewToolStripMenuItem.Name = "openSmartReviewToolStripMenuItem";
            this.openSmartReviewToolStripMenuItem.Size = new System.Drawing.Size(169, 22);
            this.openSmartReviewToolStripMenuItem.Text = "Open Smart Review";
            this.openSmartReviewToolStripMenuItem.Click += new System.EventHandler(this.openSmartReviewToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(166, 6);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Image = global::MailExaminer.Properties.Resources.m_exit;
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new System.Drawing.Size(169, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fontToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.monitorToolStripMenuItem,
            this.toolStripSettings,
            this.tsMenuItemSetting});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(56, 23);
            this.optionsToolStripMenuItem.Text = "Options";
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.applyDefaultToolStripMenuItem,
            this.changeFontToolStripMenuItem});
            this.fontToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.font_setting;
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.fontToolStripMenuItem.Text = "Font";
            this.fontToolStripMenuItem.Visible = false;
            // 
            // applyDefaultToolStripMenuItem
            // 
            this.applyDefaultToolStripMenuItem.Name = "applyDefaultToolStripMenuItem";
            this.applyDefaultToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.applyDefaultToolStripMenuItem.Text = "Set Default";
            this.applyDefaultToolStripMenuItem.Click += new System.EventHandler(this.applyDefaultToolStripMenuItem_Click);
            // 
            // changeFontToolStripMenuItem
            // 
            this.changeFontToolStripMenuItem.Name = "changeFontToolStripMenuItem";
            this.changeFontToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.changeFontToolStripMenuItem.Text = "Change Font";
            this.changeFontToolStripMenuItem.Click += new System.EventHandler(this.changeFontToolStripMenuItem_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.enUSToolStripMenuItem,
            this.jaToolStripMenuItem});
            this.languageToolStripMenuItem.Image = global::MailExaminer.Properties.Resources.language;
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            this.languageToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.languageToolStripMenuItem.Text = "Language";
            // 
            // enUSToolStripMenuItem
            // 
            this.enUSToolStripMenuItem.Name = "enUSToolStripMenuItem";
            this.enUSToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.enUSToolStripMenuItem.Text = "en-US(English)";
            this.enUSToolStripMenuItem.Click += new System.EventHandler(this.enUSToolStripMenuItem_Click);
            // 
            // jaToolStripMenuItem
            // 
            this.jaToolStripMenuItem.Name = "jaToolStripMenuItem";
            this.jaToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.jaToolStripMenuItem.Text = "ja(Japanese)";
            this.jaToolStripMenuItem.Click += new System.EventHandler(this.jaToolStripMenuItem_Click);
            // 
            // monitorToolStripMenuItem
            // 
            this.monitorToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.monitorCPU,
            this.monitorMemory,
            this.monitorHandles,
            this.monitorThreads});
            this.monitorToolStripMenuItem.Name = "monitorToolStripMenuItem";
            this.monitorToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.monitorToolStripMenuItem.Text = "Monitor";
            this.monitorToolStripMenuItem.Visible = false;
            // 
            // monitorCPU
            // 
            this.monitorCPU.CheckOnClick = true;
            this.monitorCPU.Name = "monitorCPU";
            this.monitorCPU.Size = new System.Drawing.Size(113, 22);
            this.monitorCPU.Text = "CPU";
            this.monitorCPU.Visible = false;
            this.monitorCPU.Click += new System.EventHandler(this.monitorCPU_Click);
            // 
            // monitorMemory
            // 
            this.monitorMemory.CheckOnClick = true;
            this.monitorMemory.Name = "monitorMemory";
            this.monitorMemory.Size = new System.Drawing.Size(113, 22);
            this.monitorMemory.Text = "Memory";
            this.monitorMemory.Visible = false;
            // 
            // monitorHandles
            // 
            this.monitorHandles.CheckOnClick = true;
            this.monitorHandles.Name = "monitorHandles";
            this.monitorHandles.Size = new System.Drawing.Size(113, 22);
            this.monitorHandles.Text = "Handles";
            this.monitorHandles.Visible = false;
            // 
            // monitorThreads
            // 
            this.monitorThreads.CheckOnClick = true;
            this.monitorThreads.Name = "monitorThreads";
            this.monitorThreads.Size = new System.Drawing.Size(113, 22);
            this.monitorThreads.Text = "Threads";
            this.monitorThreads.Visible = false;
            // 
            // toolStripSettings
            // 
            this.toolStripSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMailSettings,
            this.toolStripCaseDirSetting,
            this.toolStripServiceSettings});
            this.toolStripSettings.Image = global::MailExaminer.Properties.Resources.mail_setting;
            this.toolStripSettings.Name = "toolStripSettings";
            this.toolStripSettings.Size = new System.Drawing.Size(151, 22);
            this.toolStripSettings.Text = "Settings";
            this.toolStripSettings.Visible = false;
            // 
            // toolStripMailSettings
            // 
            this.toolStripMailSettings.Name = "toolStripMailSettings";
            this.toolStripMailSettings.Size = new System.Drawing.Size(204, 22);
            this.toolStripMailSettings.Text = "Mail Settings";
            this.toolStripMailSettings.Click += new System.EventHandler(this.mailSettingsToolStripMenuItem_Click);
            // 
            // toolStripCaseDirSetting
            // 
            this.toolStripCaseDirSetting.Name = "toolStripCaseDirSetting";
            this.toolStripCaseDirSetting.Size = new System.Drawing.Size(204, 22);
            this.toolStripCaseDirSetting.Text = "Collection Directory Setting";
            this.toolStripCaseDirSetting.Click += new System.EventHandler(this.toolStripCaseDirSetting_Click);
            // 
            // toolStripServiceSettings
            // 
            this.toolStripServiceSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startToolStripMenuItem,
            this.stopToolStripMenuItem});
            this.toolStripServiceSettings.Name = "toolStripServiceSettings";
            this.toolStripServiceSettings.Size = new System.Drawing.Size(204, 22);
            this.toolStripServiceSettings.Text = "Service Settings";
            // 
            // startToolStripMenuItem
            // 
            this.startToolStripMenuItem.Name = "startToolStripMenuItem";
            this.startToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.startToolStripMenuItem.Text = "Start";
            this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Size = new System.Drawing.Size(98, 22);
            this.stopToolStripMenuItem.Text = "Stop";
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // tsMenuItemSetting
            // 
            this.tsMenuItemSetting.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsMenutItemStart,
            this.tsMenuItemStop});
            this.tsMenuItemSetting.Image = global::MailExaminer.Properties.Resources.mail_setting;
            this.tsMenuItemSetting.Name = "tsMenuItemSetting";
            this.tsMenuItemSetting.Size = new System.Drawing.Size(151, 22);
            this.tsMenuItemSetting.Text = "Service Settings";
            // 
            // tsMenutItemStart
            // 
            this.tsMenutItemStart.Name = "tsMenutItemStart";
            this.tsMenutItemStart.Size = new System.Drawing.Size(98, 22);
            this.tsMenutItemStart.Text = "Start";
            this.tsMenutItemStart.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
            // 
            // tsMenuItemStop
            // 
            this.tsMenuItemStop.Name = "tsMenuItemStop";
            this.tsMenuItemStop.Size = new System.Drawing.Size(98, 22);
            this.tsMenuItemStop.Text = "Stop";
            this.tsMenuItemStop.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // hToolStripMenuItem
            // 
            this.hToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutUSToolStripMenuItem1,
            this.helpContentsToolStripMenuItem1,
            this.activateProductToolStripMenuItem1,
            this.tlSrpMenuItmBuy});
            this.hToolStripMenuItem.Name = "hToolStripMenuItem";
            this.hToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Alt)));
            this.hToolStripMenuItem.Size = new System.Drawing.Size(40, 23);
            this.hToolStripMenuItem.Text = "Help";
            // 
            // aboutUSToolStripMenuItem1
            // 
            this.aboutUSToolStripMenuItem1.Image = global::MailExaminer.Properties.Resources.Abouts;
            this.aboutUSToolStripMenuItem1.Name = "aboutUSToolStripMenuItem1";
            this.aboutUSToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.aboutUSToolStripMenuItem1.Text = "About Us";
            this.aboutUSToolStripMenuItem1.Click += new System.EventHandler(this.aboutUSToolStripMenuItem1_Click);
            // 
            // helpContentsToolStripMenuItem1
            // 
            this.helpContentsToolStripMenuItem1.Image = global::MailExaminer.Properties.Resources.help;
            this.helpContentsToolStripMenuItem1.Name = "helpContentsToolStripMenuItem1";
            this.helpContentsToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.helpContentsToolStripMenuItem1.Text = "Help Contents";
            this.helpContentsToolStripMenuItem1.Click += new System.EventHandler(this.helpContentsToolStripMenuItem1_Click);
            // 
            // activateProductToolStripMenuItem1
            // 
            this.activateProductToolStripMenuItem1.Image = global::MailExaminer.Properties.Resources.keychain;
            this.activateProductToolStripMenuItem1.Name = "activateProductToolStripMenuItem1";
            this.activateProductToolStripMenuItem1.Size = new System.Drawing.Size(154, 22);
            this.activateProductToolStripMenuItem1.Text = "Activate Product";
            this.activateProductToolStripMenuItem1.Visible = false;
            this.activateProductToolStripMenuItem1.Click += new System.EventHandler(this.activateProductToolStripMenuItem1_Click);
            // 
            // tlSrpMenuItmBuy
            // 
            this.tlSrpMenuItmBuy.Image = global::MailExaminer.Properties.Resources.buy;
            this.tlSrpMenuItmBuy.Name = "tlSrpMenuItmBuy";
            this.tlSrpMenuItmBuy.Size = new System.Drawing.Size(154, 22);
            this.tlSrpMenuItmBuy.Text = "Buy";
            this.tlSrpMenuItmBuy.Click += new System.EventHandler(this.tsbBuy_Click);
            // 
            // toolStripCmBoxConnect
            // 
            this.toolStripCmBoxConnect.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripCmBoxConnect.AutoToolTip = true;
            this.toolStripCmBoxConnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(191)))), ((int)(((byte)(219)))), ((int)(((byte)(255)))));
            this.toolStripCmBoxConnect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripCmBoxConnect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.toolStripCmBoxConnect.Name = "toolStripCmBoxConnect";
            this.toolStripCmBoxConnect.Size = new System.Drawing.Size(121, 23);
            this.toolStripCmBoxConnect.SelectedIndexChanged += new System.EventHandler(this.toolStripCmBoxConnect_SelectedIndexChanged);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(92, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutUsToolStripMenuItem,
            this.helpContentsToolStripMenuItem,
            this.activateProductToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutUsToolStripMenuItem
            // 
            this.aboutUsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("aboutUsToolStripMenuItem.Image")));
            this.aboutUsToolStripMenuItem.Name = "aboutUsToolStripMenuItem";
            this.aboutUsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.aboutUsToolStripMenuItem.Text = "About US";
            this.aboutUsToolStripMenuItem.Click += new System.EventHandler(this.aboutUsToolStripMenuItem_Click);
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.helpContentsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpContentsToolStripMenuItem.Image")));
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.helpContentsToolStripMenuItem.Text = "Help Contents";
            // 
            // activateProductToolStripMenuItem
            // 
            this.activateProductToolStripMenuItem.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.activateProductToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("activateProductToolStripMenuItem.Image")));
            this.activateProductToolStripMenuItem.Name = "activateProductToolStripMenuItem";
            this.activateProductToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.activateProductToolStripMenuItem.Text = "Activate Product ";
            this.activateProductToolStripMenuItem.Click += new System.EventHandler(this.activateProductToolStripMenuItem_Click);
            // 
            // imageListTreeView
            // 
            this.imageListTreeView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListTreeView.ImageStream")));
            this.imageListTreeView.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListTreeView.Images.SetKeyName(0, "home-icon.ico");
            this.imageListTreeView.Images.SetKeyName(1, "Inbox.ico");
            this.imageListTreeView.Images.SetKeyName(2, "JunkEmail.ico");
            this.imageListTreeView.Images.SetKeyName(3, "Outbox.ico");
            this.imageListTreeView.Images.SetKeyName(4, "SentItems.ico");
            this.imageListTreeView.Images.SetKeyName(5, "DeletedItems.ico");
            this.imageListTreeView.Images.SetKeyName(6, "Drafts.ico");
            this.imageListTreeView.Images.SetKeyName(7, "notes.ico");
            this.imageListTreeView.Images.SetKeyName(8, "Folder2.ico");
            this.imageListTreeView.Images.SetKeyName(9, "SearchFolder.ico");
            this.imageListTreeView.Images.SetKeyName(10, "Open.ico");
            this.imageListTreeView.Images.SetKeyName(11, "cal.ico");
            this.imageListTreeView.Images.SetKeyName(12, "Tasks.ico");
            this.imageListTreeView.Images.SetKeyName(13, "contact.ico");
            this.imageListTreeView.Images.SetKeyName(14, "emails.ico");
            this.imageListTreeView.Images.SetKeyName(15, "TypeNormal.gif");
            this.imageListTreeView.Images.SetKeyName(16, "Attachment.ico");
            this.imageListTreeView.Images.SetKeyName(17, "journal.ico");
            this.imageListTreeView.Images.SetKeyName(18, "TypeNormal.gif");
            this.imageListTreeView.Images.SetKeyName(19, "Drafts.ico");
            this.imageListTreeView.Images.SetKeyName(20, "Notes.ico");
            this.imageListTreeView.Images.SetKeyName(21, "Folder2.ico");
            this.imageListTreeView.Images.SetKeyName(22, "DeletedItems.ico");
            this.imageListTreeView.Images.SetKeyName(23, "Calendar.ico");
            this.imageListTreeView.Images.SetKeyName(24, "Tasks.ico");
            this.imageListTreeView.Images.SetKeyName(25, "Contacts.ico");
            this.imageListTreeView.Images.SetKeyName(26, "emails.ico");
            this.imageListTreeView.Images.SetKeyName(27, "Journals.ico");
            this.imageListTreeView.Images.SetKeyName(28, "keyword.ico");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStrip_NewCase
            // 
            this.toolStrip_NewCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip_NewCase.Name = "toolStrip_NewCase";
            this.toolStrip_NewCase.Size = new System.Drawing.Size(55, 30);
            this.toolStrip_NewCase.Text = "New Case";
            this.toolStrip_NewCase.Click += new System.EventHandler(this.toolStrip_NewCase_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStrip_AddFile
            // 
            this.toolStrip_AddFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip_AddFile.Name = "toolStrip_AddFile";
            this.toolStrip_AddFile.Size = new System.Drawing.Size(45, 30);
            this.toolStrip_AddFile.Text = "Add File";
            this.toolStrip_AddFile.Click += new System.EventHandler(this.toolStrip_AddFile_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStrip_SaveCase
            // 
            this.toolStrip_SaveCase.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip_SaveCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip_SaveCase.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStrip_SaveCase.Name = "toolStrip_SaveCase";
            this.toolStrip_SaveCase.Size = new System.Drawing.Size(58, 30);
            this.toolStrip_SaveCase.Text = "Save Case";
            this.toolStrip_SaveCase.Click += new System.EventHandler(this.toolStrip_SaveCase_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 33);
            // 
            // toolStrip_CloseCase
            // 
            this.toolStrip_CloseCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip_CloseCase.Name = "toolStrip_CloseCase";
            this.toolStrip_CloseCase.Size = new System.Drawing.Size(60, 30);
            this.toolStrip_CloseCase.Text = "Close Case";
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.Controls.Add(this.pnlOperations, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayout_StatusStrip, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.pnlBody, 0, 1);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 27);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(973, 575);
            this.tableLayoutPanelMain.TabIndex = 1;
            // 
            // pnlOperations
            // 
            this.pnlOperations.BackColor = System.Drawing.Color.White;
            this.pnlOperations.Controls.Add(this.pnlShortcuts);
            this.pnlOperations.Controls.Add(this.statusStrip_OperationsAndPregressStatus);
            this.pnlOperations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOperations.Location = new System.Drawing.Point(0, 0);
            this.pnlOperations.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOperations.Name = "pnlOperations";
            this.pnlOperations.Size = new System.Drawing.Size(973, 26);
            this.pnlOperations.TabIndex = 0;
            // 
            // pnlShortcuts
            // 
            this.pnlShortcuts.Controls.Add(this.tableLayout_OperationsAndProgressStatus);
            this.pnlShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShortcuts.Location = new System.Drawing.Point(0, 0);
            this.pnlShortcuts.Margin = new System.Windows.Forms.Padding(0);
            this.pnlShortcuts.Name = "pnlShortcuts";
            this.pnlShortcuts.Size = new System.Drawing.Size(973, 26);
            this.pnlShortcuts.TabIndex = 0;
            // 
            // tableLayout_OperationsAndProgressStatus
            // 
            this.tableLayout_OperationsAndProgressStatus.AutoSize = true;
            this.tableLayout_OperationsAndProgressStatus.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayout_OperationsAndProgressStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tableLayout_OperationsAndProgressStatus.ColumnCount = 5;
            this.tableLayout_OperationsAndProgressStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_OperationsAndProgressStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout_OperationsAndProgressStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout_OperationsAndProgressStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout_OperationsAndProgressStatus.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayout_OperationsAndProgressStatus.Controls.Add(this.pnlLoadingLabel, 1, 0);
            this.tableLayout_OperationsAndProgressStatus.Controls.Add(this.pnlLoadingImage, 2, 0);
            this.tableLayout_OperationsAndProgressStatus.Controls.Add(this.pnlIndexingLabel, 3, 0);
            this.tableLayout_OperationsAndProgressStatus.Controls.Add(this.pnlIndexLoadingCircle, 4, 0);
            this.tableLayout_OperationsAndProgressStatus.Controls.Add(this.toolStrip1, 0, 0);
            this.tableLayout_OperationsAndProgressStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_OperationsAndProgressStatus.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_OperationsAndProgressStatus.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_OperationsAndProgressStatus.Name = "tableLayout_OperationsAndProgressStatus";
            this.tableLayout_OperationsAndProgressStatus.RowCount = 1;
            this.tableLayout_OperationsAndProgressStatus.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_OperationsAndProgressStatus.Size = new System.Drawing.Size(973, 26);
            this.tableLayout_OperationsAndProgressStatus.TabIndex = 2;
            // 
            // pnlLoadingLabel
            // 
            this.pnlLoadingLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlLoadingLabel.Controls.Add(this.toolStripProgressLoading);
            this.pnlLoadingLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoadingLabel.Location = new System.Drawing.Point(823, 0);
            this.pnlLoadingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLoadingLabel.Name = "pnlLoadingLabel";
            this.pnlLoadingLabel.Size = new System.Drawing.Size(49, 26);
            this.pnlLoadingLabel.TabIndex = 2;
            // 
            // toolStripProgressLoading
            // 
            this.toolStripProgressLoading.AutoSize = true;
            this.toolStripProgressLoading.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripProgressLoading.Location = new System.Drawing.Point(1, 5);
            this.toolStripProgressLoading.Name = "toolStripProgressLoading";
            this.toolStripProgressLoading.Size = new System.Drawing.Size(51, 13);
            this.toolStripProgressLoading.TabIndex = 2;
            this.toolStripProgressLoading.Text = "Loading";
            // 
            // pnlLoadingImage
            // 
            this.pnlLoadingImage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlLoadingImage.Controls.Add(this.mgr_loadingCircle);
            this.pnlLoadingImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLoadingImage.Location = new System.Drawing.Point(872, 0);
            this.pnlLoadingImage.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLoadingImage.Name = "pnlLoadingImage";
            this.pnlLoadingImage.Size = new System.Drawing.Size(24, 26);
            this.pnlLoadingImage.TabIndex = 1;
            // 
            // mgr_loadingCircle
            // 
            this.mgr_loadingCircle.Active = false;
            this.mgr_loadingCircle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.mgr_loadingCircle.Color = System.Drawing.Color.DarkGray;
            this.mgr_loadingCircle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mgr_loadingCircle.InnerCircleRadius = 6;
            this.mgr_loadingCircle.Location = new System.Drawing.Point(0, 0);
            this.mgr_loadingCircle.Margin = new System.Windows.Forms.Padding(0);
            this.mgr_loadingCircle.Name = "mgr_loadingCircle";
            this.mgr_loadingCircle.NumberSpoke = 9;
            this.mgr_loadingCircle.OuterCircleRadius = 7;
            this.mgr_loadingCircle.RotationSpeed = 100;
            this.mgr_loadingCircle.Size = new System.Drawing.Size(24, 26);
            this.mgr_loadingCircle.SpokeThickness = 4;
            this.mgr_loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.mgr_loadingCircle.TabIndex = 0;
            this.mgr_loadingCircle.Text = "loadingCircle1";
            this.mgr_loadingCircle.Visible = false;
            // 
            // pnlIndexingLabel
            // 
            this.pnlIndexingLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlIndexingLabel.Controls.Add(this.lblIndexingPercentage);
            this.pnlIndexingLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIndexingLabel.Location = new System.Drawing.Point(896, 0);
            this.pnlIndexingLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlIndexingLabel.Name = "pnlIndexingLabel";
            this.pnlIndexingLabel.Size = new System.Drawing.Size(55, 26);
            this.pnlIndexingLabel.TabIndex = 3;
            // 
            // lblIndexingPercentage
            // 
            this.lblIndexingPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblIndexingPercentage.AutoEllipsis = true;
            this.lblIndexingPercentage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndexingPercentage.Location = new System.Drawing.Point(-3, 5);
            this.lblIndexingPercentage.Name = "lblIndexingPercentage";
            this.lblIndexingPercentage.Size = new System.Drawing.Size(60, 18);
            this.lblIndexingPercentage.TabIndex = 1;
            this.lblIndexingPercentage.Text = "Indexing";
            this.lblIndexingPercentage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblIndexingPercentage.Visible = false;
            // 
            // pnlIndexLoadingCircle
            // 
            this.pnlIndexLoadingCircle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.pnlIndexLoadingCircle.Controls.Add(this.mrg_indexLoading);
            this.pnlIndexLoadingCircle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIndexLoadingCircle.Location = new System.Drawing.Point(951, 0);
            this.pnlIndexLoadingCircle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlIndexLoadingCircle.Name = "pnlIndexLoadingCircle";
            this.pnlIndexLoadingCircle.Size = new System.Drawing.Size(22, 26);
            this.pnlIndexLoadingCircle.TabIndex = 3;
            // 
            // mrg_indexLoading
            // 
            this.mrg_indexLoading.Active = false;
            this.mrg_indexLoading.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.mrg_indexLoading.Color = System.Drawing.Color.DarkGray;
            this.mrg_indexLoading.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mrg_indexLoading.InnerCircleRadius = 6;
            this.mrg_indexLoading.Location = new System.Drawing.Point(0, 0);
            this.mrg_indexLoading.Margin = new System.Windows.Forms.Padding(0);
            this.mrg_indexLoading.Name = "mrg_indexLoading";
            this.mrg_indexLoading.NumberSpoke = 9;
            this.mrg_indexLoading.OuterCircleRadius = 7;
            this.mrg_indexLoading.RotationSpeed = 100;
            this.mrg_indexLoading.Size = new System.Drawing.Size(22, 26);
            this.mrg_indexLoading.SpokeThickness = 4;
            this.mrg_indexLoading.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.MacOSX;
            this.mrg_indexLoading.TabIndex = 1;
            this.mrg_indexLoading.Text = "loadingCircle1";
            this.mrg_indexLoading.Visible = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_Home,
            this.toolSeparator_CaseHome,
            this.toolStripButton_AddFile,
            this.toolSeparator_AddFile,
            this.toolStripSearch,
            this.toolSeparator_Search,
            this.tolStrButton_ViewEvidence,
            this.toolSeparator_ViewEvidence,
            this.toolStripBtn_Export,
            this.toolSeparator_Export,
            this.tlStpBtnBuy,
            this.tssBuy,
            this.toolStripButton_AddToEvidenceList,
            this.toolSeparator_AddEvidence,
            this.toolStripButton_Privilege,
            this.toolSeparator_Privilege,
            this.toolStripButton_RemovePrivilege,
            this.toolSeparator_UnmarkPrivilege,
            this.toolStripButton_LogReport,
            this.toolStripSeparator_Report,
            this.toolStripButtonActivate,
            this.toolSeparator_Activate,
            this.toolStripButtonExit,
            this.toolSeparator_Exit});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(823, 26);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton_Home
            // 
            this.toolStripButton_Home.Image = global::MailExaminer.Properties.Resources.m_home;
            this.toolStripButton_Home.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Home.Name = "toolStripButton_Home";
            this.toolStripButton_Home.Size = new System.Drawing.Size(59, 23);
            this.toolStripButton_Home.Text = "Home";
            this.toolStripButton_Home.Click += new System.EventHandler(this.toolStripButton_ViewMoreFiles_Click);
            // 
            // toolSeparator_CaseHome
            // 
            this.toolSeparator_CaseHome.Name = "toolSeparator_CaseHome";
            this.toolSeparator_CaseHome.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_AddFile
            // 
            this.toolStripButton_AddFile.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_AddFile.Image")));
            this.toolStripButton_AddFile.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_AddFile.Name = "toolStripButton_AddFile";
            this.toolStripButton_AddFile.Size = new System.Drawing.Size(74, 23);
            this.toolStripButton_AddFile.Text = "Scan File";
            this.toolStripButton_AddFile.Click += new System.EventHandler(this.toolStripButton_AddFile_Click);
            // 
            // toolSeparator_AddFile
            // 
            this.toolSeparator_AddFile.Name = "toolSeparator_AddFile";
            this.toolSeparator_AddFile.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripSearch
            // 
            this.toolStripSearch.Image = ((System.Drawing.Image)(resources.GetObject("toolStripSearch.Image")));
            this.toolStripSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSearch.Name = "toolStripSearch";
            this.toolStripSearch.Size = new System.Drawing.Size(64, 23);
            this.toolStripSearch.Text = "Search";
            this.toolStripSearch.Click += new System.EventHandler(this.toolStripSearch_Click);
            // 
            // toolSeparator_Search
            // 
            this.toolSeparator_Search.Name = "toolSeparator_Search";
            this.toolSeparator_Search.Size = new System.Drawing.Size(6, 26);
            // 
            // tolStrButton_ViewEvidence
            // 
            this.tolStrButton_ViewEvidence.Image = global::MailExaminer.Properties.Resources.Review_32;
            this.tolStrButton_ViewEvidence.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tolStrButton_ViewEvidence.Name = "tolStrButton_ViewEvidence";
            this.tolStrButton_ViewEvidence.Size = new System.Drawing.Size(111, 23);
            this.tolStrButton_ViewEvidence.Text = "View Bookmark";
            this.tolStrButton_ViewEvidence.Click += new System.EventHandler(this.tolStrButton_ViewEvidence_Click);
            // 
            // toolSeparator_ViewEvidence
            // 
            this.toolSeparator_ViewEvidence.Name = "toolSeparator_ViewEvidence";
            this.toolSeparator_ViewEvidence.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripBtn_Export
            // 
            this.toolStripBtn_Export.Enabled = false;
            this.toolStripBtn_Export.Image = global::MailExaminer.Properties.Resources.email;
            this.toolStripBtn_Export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripBtn_Export.Name = "toolStripBtn_Export";
            this.toolStripBtn_Export.Size = new System.Drawing.Size(63, 23);
            this.toolStripBtn_Export.Text = "Export";
            this.toolStripBtn_Export.Click += new System.EventHandler(this.toolStripBtn_Export_Click);
            // 
            // toolSeparator_Export
            // 
            this.toolSeparator_Export.Name = "toolSeparator_Export";
            this.toolSeparator_Export.Size = new System.Drawing.Size(6, 26);
            // 
            // tlStpBtnBuy
            // 
            this.tlStpBtnBuy.Image = global::MailExaminer.Properties.Resources.buy;
            this.tlStpBtnBuy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tlStpBtnBuy.Name = "tlStpBtnBuy";
            this.tlStpBtnBuy.Size = new System.Drawing.Size(47, 23);
            this.tlStpBtnBuy.Text = "Buy";
            this.tlStpBtnBuy.Click += new System.EventHandler(this.tlStpBtnBuy_Click);
            // 
            // tssBuy
            // 
            this.tssBuy.Name = "tssBuy";
            this.tssBuy.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_AddToEvidenceList
            // 
            this.toolStripButton_AddToEvidenceList.Image = global::MailExaminer.Properties.Resources.evidence;
            this.toolStripButton_AddToEvidenceList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_AddToEvidenceList.Name = "toolStripButton_AddToEvidenceList";
            this.toolStripButton_AddToEvidenceList.Size = new System.Drawing.Size(80, 23);
            this.toolStripButton_AddToEvidenceList.Text = "Bookmark";
            this.toolStripButton_AddToEvidenceList.ToolTipText = "Add checked items to evidence list";
            this.toolStripButton_AddToEvidenceList.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolSeparator_AddEvidence
            // 
            this.toolSeparator_AddEvidence.Name = "toolSeparator_AddEvidence";
            this.toolSeparator_AddEvidence.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_Privilege
            // 
            this.toolStripButton_Privilege.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_Privilege.Name = "toolStripButton_Privilege";
            this.toolStripButton_Privilege.Size = new System.Drawing.Size(101, 23);
            this.toolStripButton_Privilege.Text = "Mark As Privilege";
            this.toolStripButton_Privilege.Click += new System.EventHandler(this.toolStripButton_Privilege_Click);
            // 
            // toolSeparator_Privilege
            // 
            this.toolSeparator_Privilege.Name = "toolSeparator_Privilege";
            this.toolSeparator_Privilege.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_RemovePrivilege
            // 
            this.toolStripButton_RemovePrivilege.Image = global::MailExaminer.Properties.Resources.unlock;
            this.toolStripButton_RemovePrivilege.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_RemovePrivilege.Name = "toolStripButton_RemovePrivilege";
            this.toolStripButton_RemovePrivilege.Size = new System.Drawing.Size(119, 23);
            this.toolStripButton_RemovePrivilege.Text = "Remove Privilege";
            this.toolStripButton_RemovePrivilege.Click += new System.EventHandler(this.toolStripButton_RemovePrivilege_Click);
            // 
            // toolSeparator_UnmarkPrivilege
            // 
            this.toolSeparator_UnmarkPrivilege.Name = "toolSeparator_UnmarkPrivilege";
            this.toolSeparator_UnmarkPrivilege.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButton_LogReport
            // 
            this.toolStripButton_LogReport.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_LogReport.Image")));
            this.toolStripButton_LogReport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_LogReport.Name = "toolStripButton_LogReport";
            this.toolStripButton_LogReport.Size = new System.Drawing.Size(52, 20);
            this.toolStripButton_LogReport.Text = "Logs";
            this.toolStripButton_LogReport.Click += new System.EventHandler(this.toolStripButton_LogReport_Click);
            // 
            // toolStripSeparator_Report
            // 
            this.toolStripSeparator_Report.Name = "toolStripSeparator_Report";
            this.toolStripSeparator_Report.Size = new System.Drawing.Size(6, 26);
            // 
            // toolStripButtonActivate
            // 
            this.toolStripButtonActivate.Image = global::MailExaminer.Properties.Resources.Keychain_48;
            this.toolStripButtonActivate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonActivate.Name = "toolStripButtonActivate";
            this.toolStripButtonActivate.Size = new System.Drawing.Size(72, 20);
            this.toolStripButtonActivate.Text = "Activate";
            this.toolStripButtonActivate.Visible = false;
            this.toolStripButtonActivate.Click += new System.EventHandler(this.toolStripButtonActivate_Click);
            // 
            // toolSeparator_Activate
            // 
            this.toolSeparator_Activate.Name = "toolSeparator_Activate";
            this.toolSeparator_Activate.Size = new System.Drawing.Size(6, 26);
            this.toolSeparator_Activate.Visible = false;
            // 
            // toolStripButtonExit
            // 
            this.toolStripButtonExit.Image = global::MailExaminer.Properties.Resources.m_exit;
            this.toolStripButtonExit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonExit.Name = "toolStripButtonExit";
            this.toolStripButtonExit.Size = new System.Drawing.Size(47, 20);
            this.toolStripButtonExit.Text = "Exit";
            this.toolStripButtonExit.Click += new System.EventHandler(this.toolStripButtonExit_Click);
            // 
            // toolSeparator_Exit
            // 
            this.toolSeparator_Exit.Name = "toolSeparator_Exit";
            this.toolSeparator_Exit.Size = new System.Drawing.Size(6, 26);
            this.toolSeparator_Exit.Visible = false;
            // 
            // statusStrip_OperationsAndPregressStatus
            // 
            this.statusStrip_OperationsAndPregressStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.statusStrip_OperationsAndPregressStatus.Location = new System.Drawing.Point(0, 0);
            this.statusStrip_OperationsAndPregressStatus.Name = "statusStrip_OperationsAndPregressStatus";
            this.statusStrip_OperationsAndPregressStatus.Size = new System.Drawing.Size(973, 26);
            this.statusStrip_OperationsAndPregressStatus.TabIndex = 0;
            this.statusStrip_OperationsAndPregressStatus.Text = "statusStrip1";
            // 
            // tableLayout_StatusStrip
            // 
            this.tableLayout_StatusStrip.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tableLayout_StatusStrip.ColumnCount = 3;
            this.tableLayout_StatusStrip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayout_StatusStrip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_StatusStrip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 440F));
            this.tableLayout_StatusStrip.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayout_StatusStrip.Controls.Add(this.pnlSelectedFile, 1, 0);
            this.tableLayout_StatusStrip.Controls.Add(this.pnlTotalSourceFilesCount, 0, 0);
            this.tableLayout_StatusStrip.Controls.Add(this.pnl_Information, 2, 0);
            this.tableLayout_StatusStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_StatusStrip.Location = new System.Drawing.Point(0, 552);
            this.tableLayout_StatusStrip.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_StatusStrip.Name = "tableLayout_StatusStrip";
            this.tableLayout_StatusStrip.RowCount = 1;
            this.tableLayout_StatusStrip.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_StatusStrip.Size = new System.Drawing.Size(973, 23);
            this.tableLayout_StatusStrip.TabIndex = 2;
            // 
            // pnlSelectedFile
            // 
            this.pnlSelectedFile.Controls.Add(this.lblSelectedFileName);
            this.pnlSelectedFile.Controls.Add(this.lblSelectedFile);
            this.pnlSelectedFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectedFile.Location = new System.Drawing.Point(110, 0);
            this.pnlSelectedFile.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSelectedFile.Name = "pnlSelectedFile";
            this.pnlSelectedFile.Size = new System.Drawing.Size(423, 23);
            this.pnlSelectedFile.TabIndex = 8;
            // 
            // lblSelectedFileName
            // 
            this.lblSelectedFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSelectedFileName.AutoEllipsis = true;
            this.lblSelectedFileName.Location = new System.Drawing.Point(87, 3);
            this.lblSelectedFileName.Name = "lblSelectedFileName";
            this.lblSelectedFileName.Size = new System.Drawing.Size(333, 16);
            this.lblSelectedFileName.TabIndex = 6;
            this.lblSelectedFileName.Text = "FileName";
            // 
            // lblSelectedFile
            // 
            this.lblSelectedFile.AutoSize = true;
            this.lblSelectedFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectedFile.Location = new System.Drawing.Point(3, 3);
            this.lblSelectedFile.Name = "lblSelectedFile";
            this.lblSelectedFile.Size = new System.Drawing.Size(87, 13);
            this.lblSelectedFile.TabIndex = 5;
            this.lblSelectedFile.Text = "Selected File : ";
            this.lblSelectedFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlTotalSourceFilesCount
            // 
            this.pnlTotalSourceFilesCount.Controls.Add(this.lblTotalFilesCountValue);
            this.pnlTotalSourceFilesCount.Controls.Add(this.lblTotalFilesCount);
            this.pnlTotalSourceFilesCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTotalSourceFilesCount.Location = new System.Drawing.Point(0, 0);
            this.pnlTotalSourceFilesCount.Margin = new System.Windows.Forms.Padding(0);
            this.pnlTotalSourceFilesCount.Name = "pnlTotalSourceFilesCount";
            this.pnlTotalSourceFilesCount.Size = new System.Drawing.Size(110, 23);
            this.pnlTotalSourceFilesCount.TabIndex = 5;
            // 
            // lblTotalFilesCountValue
            // 
            this.lblTotalFilesCountValue.AutoEllipsis = true;
            this.lblTotalFilesCountValue.Location = new System.Drawing.Point(71, 3);
            this.lblTotalFilesCountValue.Margin = new System.Windows.Forms.Padding(0);
            this.lblTotalFilesCountValue.Name = "lblTotalFilesCountValue";
            this.lblTotalFilesCountValue.Size = new System.Drawing.Size(37, 13);
            this.lblTotalFilesCountValue.TabIndex = 7;
            this.lblTotalFilesCountValue.Text = "0";
            this.lblTotalFilesCountValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTotalFilesCount
            // 
            this.lblTotalFilesCount.AutoSize = true;
            this.lblTotalFilesCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalFilesCount.Location = new System.Drawing.Point(3, 3);
            this.lblTotalFilesCount.Name = "lblTotalFilesCount";
            this.lblTotalFilesCount.Size = new System.Drawing.Size(68, 13);
            this.lblTotalFilesCount.TabIndex = 6;
            this.lblTotalFilesCount.Text = "File Count :";
            this.lblTotalFilesCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnl_Information
            // 
            this.pnl_Information.Controls.Add(this.tableLayoutPanel_information);
            this.pnl_Information.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_Information.Location = new System.Drawing.Point(533, 0);
            this.pnl_Information.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_Information.Name = "pnl_Information";
            this.pnl_Information.Size = new System.Drawing.Size(440, 23);
            this.pnl_Information.TabIndex = 9;
            // 
            // tableLayoutPanel_information
            // 
            this.tableLayoutPanel_information.ColumnCount = 8;
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 93F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 76F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel_information.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tableLayoutPanel_information.Controls.Add(this.panel_Attachment_lbl, 5, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_Attachments, 4, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_colur_deleted, 0, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_Dup_label, 3, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_DeletedMails, 1, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_dup_Icon, 2, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_UreadMails, 6, 0);
            this.tableLayoutPanel_information.Controls.Add(this.panel_unreadMails, 7, 0);
            this.tableLayoutPanel_information.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_information.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_information.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_information.Name = "tableLayoutPanel_information";
            this.tableLayoutPanel_information.RowCount = 1;
            this.tableLayoutPanel_information.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_information.Size = new System.Drawing.Size(440, 23);
            this.tableLayoutPanel_information.TabIndex = 0;
            // 
            // panel_Attachment_lbl
            // 
            this.panel_Attachment_lbl.Controls.Add(this.lbl_Attachment_info);
            this.panel_Attachment_lbl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Attachment_lbl.Location = new System.Drawing.Point(248, 0);
            this.panel_Attachment_lbl.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Attachment_lbl.Name = "panel_Attachment_lbl";
            this.panel_Attachment_lbl.Size = new System.Drawing.Size(76, 23);
            this.panel_Attachment_lbl.TabIndex = 13;
            // 
            // lbl_Attachment_info
            // 
            this.lbl_Attachment_info.AutoEllipsis = true;
            this.lbl_Attachment_info.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Attachment_info.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lbl_Attachment_info.Location = new System.Drawing.Point(-1, 3);
            this.lbl_Attachment_info.Name = "lbl_Attachment_info";
            this.lbl_Attachment_info.Size = new System.Drawing.Size(76, 16);
            this.lbl_Attachment_info.TabIndex = 9;
            this.lbl_Attachment_info.Text = "Attachment";
            this.lbl_Attachment_info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_Attachments
            // 
            this.panel_Attachments.Controls.Add(this.pictureBox_attachment);
            this.panel_Attachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Attachments.Location = new System.Drawing.Point(227, 0);
            this.panel_Attachments.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Attachments.Name = "panel_Attachments";
            this.panel_Attachments.Size = new System.Drawing.Size(21, 23);
            this.panel_Attachments.TabIndex = 12;
            // 
            // pictureBox_attachment
            // 
            this.pictureBox_attachment.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_attachment.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_attachment.BackgroundImage = global::MailExaminer.Properties.Resources.Attachment;
            this.pictureBox_attachment.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_attachment.Location = new System.Drawing.Point(2, 3);
            this.pictureBox_attachment.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_attachment.Name = "pictureBox_attachment";
            this.pictureBox_attachment.Size = new System.Drawing.Size(15, 17);
            this.pictureBox_attachment.TabIndex = 1;
            this.pictureBox_attachment.TabStop = false;
            // 
            // panel_colur_deleted
            // 
            this.panel_colur_deleted.Controls.Add(this.pictureBox_duplicate);
            this.panel_colur_deleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_colur_deleted.Location = new System.Drawing.Point(0, 0);
            this.panel_colur_deleted.Margin = new System.Windows.Forms.Padding(0);
            this.panel_colur_deleted.Name = "panel_colur_deleted";
            this.panel_colur_deleted.Size = new System.Drawing.Size(20, 23);
            this.panel_colur_deleted.TabIndex = 11;
            // 
            // pictureBox_duplicate
            // 
            this.pictureBox_duplicate.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox_duplicate.BackgroundImage = global::MailExaminer.Properties.Resources.Duplicate;
            this.pictureBox_duplicate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBox_duplicate.Location = new System.Drawing.Point(2, 3);
            this.pictureBox_duplicate.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_duplicate.Name = "pictureBox_duplicate";
            this.pictureBox_duplicate.Size = new System.Drawing.Size(16, 17);
            this.pictureBox_duplicate.TabIndex = 7;
            this.pictureBox_duplicate.TabStop = false;
            // 
            // panel_Dup_label
            // 
            this.panel_Dup_label.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.panel_Dup_label.Controls.Add(this.label_deletedMails);
            this.panel_Dup_label.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Dup_label.Location = new System.Drawing.Point(134, 0);
            this.panel_Dup_label.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Dup_label.Name = "panel_Dup_label";
            this.panel_Dup_label.Size = new System.Drawing.Size(93, 23);
            this.panel_Dup_label.TabIndex = 10;
            // 
            // label_deletedMails
            // 
            this.label_deletedMails.AutoEllipsis = true;
            this.label_deletedMails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_deletedMails.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label_deletedMails.Location = new System.Drawing.Point(3, 4);
            this.label_deletedMails.Name = "label_deletedMails";
            this.label_deletedMails.Size = new System.Drawing.Size(87, 15);
            this.label_deletedMails.TabIndex = 6;
            this.label_deletedMails.Text = "Deleted Mail";
            this.label_deletedMails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_DeletedMails
            // 
            this.panel_DeletedMails.Controls.Add(this.label_dup);
            this.panel_DeletedMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_DeletedMails.Location = new System.Drawing.Point(20, 0);
            this.panel_DeletedMails.Margin = new System.Windows.Forms.Padding(0);
            this.panel_DeletedMails.Name = "panel_DeletedMails";
            this.panel_DeletedMails.Size = new System.Drawing.Size(90, 23);
            this.panel_DeletedMails.TabIndex = 1;
            // 
            // label_dup
            // 
            this.label_dup.AutoEllipsis = true;
            this.label_dup.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_dup.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label_dup.Location = new System.Drawing.Point(-1, 4);
            this.label_dup.Name = "label_dup";
            this.label_dup.Size = new System.Drawing.Size(88, 15);
            this.label_dup.TabIndex = 8;
            this.label_dup.Text = "Duplicate Mail";
            this.label_dup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel_dup_Icon
            // 
            this.panel_dup_Icon.Controls.Add(this.pictureBox_DeletedMails);
            this.panel_dup_Icon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_dup_Icon.Location = new System.Drawing.Point(110, 0);
            this.panel_dup_Icon.Margin = new System.Windows.Forms.Padding(0);
            this.panel_dup_Icon.Name = "panel_dup_Icon";
            this.panel_dup_Icon.Size = new System.Drawing.Size(24, 23);
            this.panel_dup_Icon.TabIndex = 2;
            // 
            // pictureBox_DeletedMails
            // 
            this.pictureBox_DeletedMails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_DeletedMails.BackColor = System.Drawing.Color.Red;
            this.pictureBox_DeletedMails.Location = new System.Drawing.Point(4, 3);
            this.pictureBox_DeletedMails.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_DeletedMails.Name = "pictureBox_DeletedMails";
            this.pictureBox_DeletedMails.Size = new System.Drawing.Size(16, 17);
            this.pictureBox_DeletedMails.TabIndex = 0;
            this.pictureBox_DeletedMails.TabStop = false;
            // 
            // panel_UreadMails
            // 
            this.panel_UreadMails.Controls.Add(this.pictureBox1);
            this.panel_UreadMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_UreadMails.Location = new System.Drawing.Point(324, 0);
            this.panel_UreadMails.Margin = new System.Windows.Forms.Padding(0);
            this.panel_UreadMails.Name = "panel_UreadMails";
            this.panel_UreadMails.Size = new System.Drawing.Size(21, 23);
            this.panel_UreadMails.TabIndex = 14;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.Black;
            this.pictureBox1.Location = new System.Drawing.Point(2, 3);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 17);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // panel_unreadMails
            // 
            this.panel_unreadMails.Controls.Add(this.label_UnreadMails);
            this.panel_unreadMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_unreadMails.Location = new System.Drawing.Point(345, 0);
            this.panel_unreadMails.Margin = new System.Windows.Forms.Padding(0);
            this.panel_unreadMails.Name = "panel_unreadMails";
            this.panel_unreadMails.Size = new System.Drawing.Size(220, 23);
            this.panel_unreadMails.TabIndex = 15;
            // 
            // label_UnreadMails
            // 
            this.label_UnreadMails.AutoEllipsis = true;
            this.label_UnreadMails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_UnreadMails.ForeColor = System.Drawing.Color.MidnightBlue;
            this.label_UnreadMails.Location = new System.Drawing.Point(3, 0);
            this.label_UnreadMails.Name = "label_UnreadMails";
            this.label_UnreadMails.Size = new System.Drawing.Size(93, 23);
            this.label_UnreadMails.TabIndex = 15;
            this.label_UnreadMails.Text = "Unread Mail";
            this.label_UnreadMails.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.splitContainer1);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 26);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(973, 526);
            this.pnlBody.TabIndex = 3;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.exNavigationBar);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Size = new System.Drawing.Size(973, 526);
            this.splitContainer1.SplitterDistance = 201;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this.splitContainer1_SplitterMoving);
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // exNavigationBar
            // 
            this.exNavigationBar.Controls.Add(this.exNavigationPanel_EvidenceList);
            this.exNavigationBar.Controls.Add(this.exNavigationPanel_Keyword);
            this.exNavigationBar.Controls.Add(this.exNavigationPanel_Attachments);
            this.exNavigationBar.Controls.Add(this.exNavigationPanel_Search);
            this.exNavigationBar.Controls.Add(this.exNavigationPanel_Mails);
            this.exNavigationBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.exNavigationBar.Expanded = true;
            this.exNavigationBar.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.exNavigationBar.Location = new System.Drawing.Point(0, 0);
            this.exNavigationBar.Name = "exNavigationBar";
            this.exNavigationBar.PanelsVisible = 5;
            office2007NavigationBarRenderer1.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            office2007NavigationBarRenderer1.PanelBackColor = System.Drawing.Color.White;
            this.exNavigationBar.Renderer = office2007NavigationBarRenderer1;
            this.exNavigationBar.SelectedPanel = this.exNavigationPanel_Mails;
            this.exNavigationBar.ShowExpandsionIndicator = true;
            this.exNavigationBar.Size = new System.Drawing.Size(201, 526);
            this.exNavigationBar.SplitterLocked = false;
            this.exNavigationBar.TabIndex = 0;
            this.exNavigationBar.Text = "Contacts";
            this.exNavigationBar.Click += new System.EventHandler(this.exNavigationBar_Click);
            this.exNavigationBar.ExpansionStateChanged += new System.EventHandler(this.exNavigationBar_ExpansionStateChanged);
            // 
            // exNavigationPanel_EvidenceList
            // 
            this.exNavigationPanel_EvidenceList.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_EvidenceList.Controls.Add(this.trvEvidence);
            this.exNavigationPanel_EvidenceList.FooterImage = global::MailExaminer.Properties.Resources.evidence;
            this.exNavigationPanel_EvidenceList.InFooter = false;
            this.exNavigationPanel_EvidenceList.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_EvidenceList.Name = "exNavigationPanel_EvidenceList";
            this.exNavigationPanel_EvidenceList.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_EvidenceList.PanelImage")));
            this.exNavigationPanel_EvidenceList.Size = new System.Drawing.Size(199, 304);
            this.exNavigationPanel_EvidenceList.TabIndex = 0;
            this.exNavigationPanel_EvidenceList.Text = "Bookmarks";
            // 
            // trvEvidence
            // 
            this.trvEvidence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvEvidence.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.trvEvidence.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvEvidence.ForeColor = System.Drawing.Color.MidnightBlue;
            this.trvEvidence.FullRowSelect = true;
            this.trvEvidence.HideSelection = false;
            this.trvEvidence.ImageIndex = 0;
            this.trvEvidence.ImageList = this.imageListTreeView;
            this.trvEvidence.Indent = 20;
            this.trvEvidence.ItemHeight = 20;
            this.trvEvidence.LineColor = System.Drawing.Color.RoyalBlue;
            this.trvEvidence.Location = new System.Drawing.Point(0, 0);
            this.trvEvidence.Margin = new System.Windows.Forms.Padding(0);
            this.trvEvidence.Name = "trvEvidence";
            this.trvEvidence.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trvEvidence.RightToLeftLayout = true;
            this.trvEvidence.SelectedImageIndex = 0;
            this.trvEvidence.Size = new System.Drawing.Size(199, 304);
            this.trvEvidence.TabIndex = 3;
            this.trvEvidence.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.trvFolder_DrawNode);
            this.trvEvidence.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvEvidence_AfterSelect);
            // 
            // exNavigationPanel_Keyword
            // 
            this.exNavigationPanel_Keyword.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_Keyword.Controls.Add(this.trv_Keywords);
            this.exNavigationPanel_Keyword.FooterImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Keyword.FooterImage")));
            this.exNavigationPanel_Keyword.InFooter = false;
            this.exNavigationPanel_Keyword.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_Keyword.Name = "exNavigationPanel_Keyword";
            this.exNavigationPanel_Keyword.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Keyword.PanelImage")));
            this.exNavigationPanel_Keyword.Size = new System.Drawing.Size(199, 304);
            this.exNavigationPanel_Keyword.TabIndex = 4;
            this.exNavigationPanel_Keyword.Text = "Keywords";
            // 
            // trv_Keywords
            // 
            this.trv_Keywords.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trv_Keywords.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.trv_Keywords.ImageIndex = 0;
            this.trv_Keywords.ImageList = this.imageListTreeView;
            this.trv_Keywords.Location = new System.Drawing.Point(0, 0);
            this.trv_Keywords.Name = "trv_Keywords";
            this.trv_Keywords.SelectedImageIndex = 0;
            this.trv_Keywords.Size = new System.Drawing.Size(199, 304);
            this.trv_Keywords.TabIndex = 0;
            this.trv_Keywords.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.trvFolder_DrawNode);
            this.trv_Keywords.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_Keywords_AfterSelect);
            // 
            // exNavigationPanel_Attachments
            // 
            this.exNavigationPanel_Attachments.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_Attachments.Controls.Add(this.treeView_Attachments);
            this.exNavigationPanel_Attachments.FooterImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Attachments.FooterImage")));
            this.exNavigationPanel_Attachments.InFooter = false;
            this.exNavigationPanel_Attachments.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_Attachments.Name = "exNavigationPanel_Attachments";
            this.exNavigationPanel_Attachments.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Attachments.PanelImage")));
            this.exNavigationPanel_Attachments.Size = new System.Drawing.Size(199, 304);
            this.exNavigationPanel_Attachments.TabIndex = 2;
            this.exNavigationPanel_Attachments.Text = "Attachments";
            // 
            // treeView_Attachments
            // 
            this.treeView_Attachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Attachments.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeView_Attachments.HideSelection = false;
            this.treeView_Attachments.Location = new System.Drawing.Point(0, 0);
            this.treeView_Attachments.Margin = new System.Windows.Forms.Padding(0);
            this.treeView_Attachments.Name = "treeView_Attachments";
            this.treeView_Attachments.Size = new System.Drawing.Size(199, 304);
            this.treeView_Attachments.TabIndex = 0;
            this.treeView_Attachments.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.trvFolder_DrawNode);
            this.treeView_Attachments.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Attachments_AfterSelect);
            // 
            // exNavigationPanel_Search
            // 
            this.exNavigationPanel_Search.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_Search.Controls.Add(this.trv_Search);
            this.exNavigationPanel_Search.FooterImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Search.FooterImage")));
            this.exNavigationPanel_Search.InFooter = false;
            this.exNavigationPanel_Search.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_Search.Name = "exNavigationPanel_Search";
            this.exNavigationPanel_Search.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Search.PanelImage")));
            this.exNavigationPanel_Search.Size = new System.Drawing.Size(199, 304);
            this.exNavigationPanel_Search.TabIndex = 1;
            this.exNavigationPanel_Search.Text = "Search";
            // 
            // trv_Search
            // 
            this.trv_Search.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trv_Search.ImageIndex = 0;
            this.trv_Search.ImageList = this.imageListTreeView;
            this.trv_Search.Location = new System.Drawing.Point(0, 0);
            this.trv_Search.Margin = new System.Windows.Forms.Padding(0);
            this.trv_Search.Name = "trv_Search";
            this.trv_Search.SelectedImageIndex = 0;
            this.trv_Search.ShowLines = false;
            this.trv_Search.Size = new System.Drawing.Size(199, 304);
            this.trv_Search.TabIndex = 0;
            this.trv_Search.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.trv_Search_AfterCheck);
            this.trv_Search.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trv_Search_BeforeExpand);
            // 
            // exNavigationPanel_Mails
            // 
            this.exNavigationPanel_Mails.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_Mails.Controls.Add(this.trvFolder);
            this.exNavigationPanel_Mails.FooterImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Mails.FooterImage")));
            this.exNavigationPanel_Mails.InFooter = false;
            this.exNavigationPanel_Mails.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_Mails.Name = "exNavigationPanel_Mails";
            this.exNavigationPanel_Mails.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Mails.PanelImage")));
            this.exNavigationPanel_Mails.Size = new System.Drawing.Size(199, 304);
            this.exNavigationPanel_Mails.TabIndex = 3;
            this.exNavigationPanel_Mails.Text = "Mails";
            // 
            // trvFolder
            // 
            this.trvFolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trvFolder.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.trvFolder.ForeColor = System.Drawing.Color.MidnightBlue;
            this.trvFolder.FullRowSelect = true;
            this.trvFolder.HideSelection = false;
            this.trvFolder.ImageIndex = 0;
            this.trvFolder.ImageList = this.imageListTreeView;
            this.trvFolder.Indent = 20;
            this.trvFolder.ItemHeight = 20;
            this.trvFolder.LineColor = System.Drawing.Color.RoyalBlue;
            this.trvFolder.Location = new System.Drawing.Point(0, 0);
            this.trvFolder.Margin = new System.Windows.Forms.Padding(0);
            this.trvFolder.Name = "trvFolder";
            this.trvFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.trvFolder.RightToLeftLayout = true;
            this.trvFolder.SelectedImageIndex = 0;
            this.trvFolder.ShowLines = false;
            this.trvFolder.Size = new System.Drawing.Size(199, 304);
            this.trvFolder.TabIndex = 2;
            this.trvFolder.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.trvFolder_DrawNode);
            this.trvFolder.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvFolder_BeforeExpand);
            this.trvFolder.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvFolder_AfterSelect);
            this.trvFolder.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.trvFolder_NodeMouseClick);
            this.trvFolder.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.trvFolder_BeforeCheck);
            // 
            // backgroundWorker_Export
            // 
            this.backgroundWorker_Export.WorkerSupportsCancellation = true;
            this.backgroundWorker_Export.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_Export_DoWork);
            // 
            // monitorTime
            // 
            this.monitorTime.Interval = 1000;
            // 
            // backgroundWorker_KeywordSearch
            // 
            this.backgroundWorker_KeywordSearch.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_KeywordSearch_DoWork);
            this.backgroundWorker_KeywordSearch.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_KeywordSearch_RunWorkerCompleted);
            // 
            // exNavigationPanel_Contacts
            // 
            this.exNavigationPanel_Contacts.BackColor = System.Drawing.Color.White;
            this.exNavigationPanel_Contacts.Controls.Add(this.trv_Contact);
            this.exNavigationPanel_Contacts.FooterImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Contacts.FooterImage")));
            this.exNavigationPanel_Contacts.InFooter = false;
            this.exNavigationPanel_Contacts.Location = new System.Drawing.Point(1, 25);
            this.exNavigationPanel_Contacts.Name = "exNavigationPanel_Contacts";
            this.exNavigationPanel_Contacts.PanelImage = ((System.Drawing.Image)(resources.GetObject("exNavigationPanel_Contacts.PanelImage")));
            this.exNavigationPanel_Contacts.Size = new System.Drawing.Size(174, 256);
            this.exNavigationPanel_Contacts.TabIndex = 4;
            this.exNavigationPanel_Contacts.Text = "Contacts";
            // 
            // trv_Contact
            // 
            this.trv_Contact.Dock = System.Windows.Forms.DockStyle.Fill;
            this.trv_Contact.HideSelection = false;
            this.trv_Contact.ImageIndex = 0;
            this.trv_Contact.ImageList = this.imageListTreeView;
            this.trv_Contact.LineColor = System.Drawing.Color.White;
            this.trv_Contact.Location = new System.Drawing.Point(0, 0);
            this.trv_Contact.Margin = new System.Windows.Forms.Padding(0);
            this.trv_Contact.Name = "trv_Contact";
            this.trv_Contact.SelectedImageIndex = 24;
            this.trv_Contact.Size = new System.Drawing.Size(174, 256);
            this.trv_Contact.TabIndex = 0;
            this.trv_Contact.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trv_Contact_AfterSelect);
            // 
            // toolStrip_OpenExistingCase
            // 
            this.toolStrip_OpenExistingCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStrip_OpenExistingCase.Image = ((System.Drawing.Image)(resources.GetObject("toolStrip_OpenExistingCase.Image")));
            this.toolStrip_OpenExistingCase.Name = "toolStrip_OpenExistingCase";
            this.toolStrip_OpenExistingCase.Size = new System.Drawing.Size(76, 30);
            this.toolStrip_OpenExistingCase.Text = "Open Case";
            // 
            // OutlookView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(973, 602);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = OutlookView.CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PrinoVex Mail Examiner";
            this.Load += new System.EventHandler(this.OutlookView_Load);
            this.Shown += new System.EventHandler(this.OutlookView_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OutlookView_FormClosing);
            this.Resize += new System.EventHandler(this.OutlookView_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.pnlOperations.ResumeLayout(false);
            this.pnlOperations.PerformLayout();
            this.pnlShortcuts.ResumeLayout(false);
            this.pnlShortcuts.PerformLayout();
            this.tableLayout_OperationsAndProgressStatus.ResumeLayout(false);
            this.tableLayout_OperationsAndProgressStatus.PerformLayout();
            this.pnlLoadingLabel.ResumeLayout(false);
            this.pnlLoadingLabel.PerformLayout();
            this.pnlLoadingImage.ResumeLayout(false);
            this.pnlIndexingLabel.ResumeLayout(false);
            this.pnlIndexLoadingCircle.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tableLayout_StatusStrip.ResumeLayout(false);
            this.pnlSelectedFile.ResumeLayout(false);
            this.pnlSelectedFile.PerformLayout();
            this.pnlTotalSourceFilesCount.ResumeLayout(false);
            this.pnlTotalSourceFilesCount.PerformLayout();
            this.pnl_Information.ResumeLayout(false);
            this.tableLayoutPanel_information.ResumeLayout(false);
            this.panel_Attachment_lbl.ResumeLayout(false);
            this.panel_Attachments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_attachment)).EndInit();
            this.panel_colur_deleted.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_duplicate)).EndInit();
            this.panel_Dup_label.ResumeLayout(false);
            this.panel_DeletedMails.ResumeLayout(false);
            this.panel_dup_Icon.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_DeletedMails)).EndInit();
            this.panel_UreadMails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel_unreadMails.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.exNavigationBar.ResumeLayout(false);
            this.exNavigationPanel_EvidenceList.ResumeLayout(false);
            this.exNavigationPanel_Keyword.ResumeLayout(false);
            this.exNavigationPanel_Attachments.ResumeLayout(false);
            this.exNavigationPanel_Search.ResumeLayout(false);
            this.exNavigationPanel_Mails.ResumeLayout(false);
            this.exNavigationPanel_Contacts.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        }
}

namespace MailExaminer.UserControls
{
    partial class AllFileData
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllFileData));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend4 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title4 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title3 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title2 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Title title1 = new System.Windows.Forms.DataVisualization.Charting.Title();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tblAddFileBase = new System.Windows.Forms.TableLayoutPanel();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tblViewBase = new System.Windows.Forms.TableLayoutPanel();
            this.lblNoteFileSelected = new System.Windows.Forms.Label();
            this.chkboxAutoRefresh = new System.Windows.Forms.CheckBox();
            this.btnViewAll = new System.Windows.Forms.Button();
            this.btnViewSingle = new System.Windows.Forms.Button();
            this.pblTop = new System.Windows.Forms.Panel();
            this.btnSearch = new System.Windows.Forms.Button();
            this.tbxSearchName = new System.Windows.Forms.TextBox();
            this.AllFileViewTabCntrl = new System.Windows.Forms.TabControl();
            this.tbPageDashBoard = new System.Windows.Forms.TabPage();
            this.tblDashboard = new System.Windows.Forms.TableLayoutPanel();
            this.tblPieChartMailDura = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMailDurationHead = new System.Windows.Forms.Panel();
            this.lblBar_Mail_Duration = new System.Windows.Forms.Label();
            this.pnlChart4Back = new System.Windows.Forms.Panel();
            this.chart_MailDuration = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.picBoxLoad4 = new System.Windows.Forms.PictureBox();
            this.tblPieChartMailCat = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMailCatHead = new System.Windows.Forms.Panel();
            this.lblPieAttach_Mails_Count = new System.Windows.Forms.Label();
            this.pnlChart1Back = new System.Windows.Forms.Panel();
            this.chart_AttachmentInfo = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.picBoxLoad1 = new System.Windows.Forms.PictureBox();
            this.tblPieChartAttachCat = new System.Windows.Forms.TableLayoutPanel();
            this.pnlAttachmetnCatHead = new System.Windows.Forms.Panel();
            this.lblPie_Attach_Category = new System.Windows.Forms.Label();
            this.pnlChart2Back = new System.Windows.Forms.Panel();
            this.chart_AttachCategory = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.picBoxLoad2 = new System.Windows.Forms.PictureBox();
            this.pnlGridLastUpdates = new System.Windows.Forms.Panel();
            this.tblPieChartMailDetail = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMailTypeHead = new System.Windows.Forms.Panel();
            this.lblBar_MailsType_Count = new System.Windows.Forms.Label();
            this.pnlChart3Back = new System.Windows.Forms.Panel();
            this.chart_Dup_DelMails = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.pnlGridView = new System.Windows.Forms.Panel();
            this.dgv_LastUpdatesLogs = new SysFramework.Tools.SysDataGridView.SysPropertyGridView();
            this.picBoxLoad3 = new System.Windows.Forms.PictureBox();
            this.tbPageFileNames = new System.Windows.Forms.TabPage();
            this.tblGridViewDetails = new System.Windows.Forms.TableLayoutPanel();
            this.dgv_AllFileInfo = new SysFramework.Tools.SysDataGridView.SysPropertyGridView();
            this.pnl_ErrorMsg = new System.Windows.Forms.Panel();
            this.linkLabelDetails = new System.Windows.Forms.LinkLabel();
            this.lnklblSyncAll = new System.Windows.Forms.LinkLabel();
            this.lblStatusMsg = new System.Windows.Forms.Label();
            this.lbl_status_Details = new System.Windows.Forms.Label();
            this.pnlDetails = new System.Windows.Forms.Panel();
            this.m_objMetroView = new MailExaminer.UserControls.MetroCount();
            this.pnlcaseHeader = new System.Windows.Forms.Panel();
            this.lblDetailsHeader = new System.Windows.Forms.Label();
            this.tblcasedetail = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCaseName = new System.Windows.Forms.Panel();
            this.lblCaseName = new System.Windows.Forms.Label();
            this.lblCaseNameValue = new System.Windows.Forms.Label();
            this.pnlInvest = new System.Windows.Forms.Panel();
            this.lblInvestigator = new System.Windows.Forms.Label();
            this.lblInvestValue = new System.Windows.Forms.Label();
            this.pnlDate = new System.Windows.Forms.Panel();
            this.lblCreatedDateData = new System.Windows.Forms.Label();
            this.lblCreationTime = new System.Windows.Forms.Label();
            this.pnlLink = new System.Windows.Forms.Panel();
            this.linklblEditCase = new System.Windows.Forms.LinkLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TimeAutoRefresh = new System.Windows.Forms.Timer(this.components);
            this.TimerRunPie = new System.Windows.Forms.Timer(this.components);
            this.tblAddFileBase.SuspendLayout();
            this.pnlBottom.SuspendLayout();
            this.tblViewBase.SuspendLayout();
            this.pblTop.SuspendLayout();
            this.AllFileViewTabCntrl.SuspendLayout();
            this.tbPageDashBoard.SuspendLayout();
            this.tblDashboard.SuspendLayout();
            this.tblPieChartMailDura.SuspendLayout();
            this.pnlMailDurationHead.SuspendLayout();
            this.pnlChart4Back.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_MailDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad4)).BeginInit();
            this.tblPieChartMailCat.SuspendLayout();
            this.pnlMailCatHead.SuspendLayout();
            this.pnlChart1Back.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_AttachmentInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad1)).BeginInit();
            this.tblPieChartAttachCat.SuspendLayout();
            this.pnlAttachmetnCatHead.SuspendLayout();
            this.pnlChart2Back.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_AttachCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad2)).BeginInit();
            this.pnlGridLastUpdates.SuspendLayout();
            this.tblPieChartMailDetail.SuspendLayout();
            this.pnlMailTypeHead.SuspendLayout();
            this.pnlChart3Back.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chart_Dup_DelMails)).BeginInit();
            this.pnlGridView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_LastUpdatesLogs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad3)).BeginInit();
            this.tbPageFileNames.SuspendLayout();
            this.tblGridViewDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_AllFileInfo)).BeginInit();
            this.pnl_ErrorMsg.SuspendLayout();
            this.pnlDetails.SuspendLayout();
            this.pnlcaseHeader.SuspendLayout();
            this.tblcasedetail.SuspendLayout();
            this.pnlCaseName.SuspendLayout();
            this.pnlInvest.SuspendLayout();
            this.pnlDate.SuspendLayout();
            this.pnlLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblAddFileBase
            // 
            this.tblAddFileBase.BackColor = System.Drawing.Color.White;
            this.tblAddFileBase.ColumnCount = 2;
            this.tblAddFileBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tblAddFileBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAddFileBase.Controls.Add(this.pnlBottom, 0, 4);
            this.tblAddFileBase.Controls.Add(this.pblTop, 0, 0);
            this.tblAddFileBase.Controls.Add(this.AllFileViewTabCntrl, 1, 3);
            this.tblAddFileBase.Controls.Add(this.pnlDetails, 0, 3);
            this.tblAddFileBase.Controls.Add(this.pnlcaseHeader, 0, 1);
            this.tblAddFileBase.Controls.Add(this.tblcasedetail, 0, 2);
            this.tblAddFileBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblAddFileBase.Location = new System.Drawing.Point(0, 0);
            this.tblAddFileBase.Margin = new System.Windows.Forms.Padding(0);
            this.tblAddFileBase.Name = "tblAddFileBase";
            this.tblAddFileBase.RowCount = 5;
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblAddFileBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblAddFileBase.Size = new System.Drawing.Size(897, 541);
            this.tblAddFileBase.TabIndex = 0;
            // 
            // pnlBottom
            // 
            this.pnlBottom.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.tblAddFileBase.SetColumnSpan(this.pnlBottom, 2);
            this.pnlBottom.Controls.Add(this.tblViewBase);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBottom.Location = new System.Drawing.Point(0, 506);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(897, 35);
            this.pnlBottom.TabIndex = 3;
            // 
            // tblViewBase
            // 
            this.tblViewBase.BackColor = System.Drawing.Color.Transparent;
            this.tblViewBase.ColumnCount = 4;
            this.tblViewBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblViewBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblViewBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblViewBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblViewBase.Controls.Add(this.lblNoteFileSelected, 0, 0);
            this.tblViewBase.Controls.Add(this.chkboxAutoRefresh, 1, 0);
            this.tblViewBase.Controls.Add(this.btnViewAll, 3, 0);
            this.tblViewBase.Controls.Add(this.btnViewSingle, 2, 0);
            this.tblViewBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblViewBase.Location = new System.Drawing.Point(0, 0);
            this.tblViewBase.Margin = new System.Windows.Forms.Padding(0);
            this.tblViewBase.Name = "tblViewBase";
            this.tblViewBase.RowCount = 1;
            this.tblViewBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblViewBase.Size = new System.Drawing.Size(897, 35);
            this.tblViewBase.TabIndex = 0;
            // 
            // lblNoteFileSelected
            // 
            this.lblNoteFileSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNoteFileSelected.AutoSize = true;
            this.lblNoteFileSelected.BackColor = System.Drawing.Color.Transparent;
            this.lblNoteFileSelected.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteFileSelected.ForeColor = System.Drawing.Color.White;
            this.lblNoteFileSelected.Location = new System.Drawing.Point(3, 10);
            this.lblNoteFileSelected.Name = "lblNoteFileSelected";
            this.lblNoteFileSelected.Size = new System.Drawing.Size(613, 14);
            this.lblNoteFileSelected.TabIndex = 3;
            this.lblNoteFileSelected.Text = "Note: You can view only completed files.";
            // 
            // chkboxAutoRefresh
            // 
            this.chkboxAutoRefresh.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.chkboxAutoRefresh.AutoSize = true;
            this.chkboxAutoRefresh.BackColor = System.Drawing.Color.Transparent;
            this.chkboxAutoRefresh.Checked = true;
            this.chkboxAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkboxAutoRefresh.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkboxAutoRefresh.ForeColor = System.Drawing.Color.White;
            this.chkboxAutoRefresh.Location = new System.Drawing.Point(622, 9);
            this.chkboxAutoRefresh.Name = "chkboxAutoRefresh";
            this.chkboxAutoRefresh.Size = new System.Drawing.Size(100, 17);
            this.chkboxAutoRefresh.TabIndex = 4;
            this.chkboxAutoRefresh.Text = "Auto Refresh";
            this.chkboxAutoRefresh.UseVisualStyleBackColor = false;
            this.chkboxAutoRefresh.Visible = false;
            this.chkboxAutoRefresh.CheckedChanged += new System.EventHandler(this.chkboxAutoRefresh_CheckedChanged);
            // 
            // btnViewAll
            // 
            this.btnViewAll.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnViewAll.BackColor = System.Drawing.SystemColors.Control;
            this.btnViewAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewAll.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewAll.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnViewAll.Location = new System.Drawing.Point(814, 5);
            this.btnViewAll.Name = "btnViewAll";
            this.btnViewAll.Size = new System.Drawing.Size(80, 25);
            this.btnViewAll.TabIndex = 2;
            this.btnViewAll.Text = "View All";
            this.btnViewAll.UseVisualStyleBackColor = false;
            this.btnViewAll.MouseLeave += new System.EventHandler(this.btnViewAll_MouseLeave);
            this.btnViewAll.Click += new System.EventHandler(this.btnViewAll_Click);
            this.btnViewAll.MouseEnter += new System.EventHandler(this.btnViewAll_MouseEnter);
            // 
            // btnViewSingle
            // 
            this.btnViewSingle.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnViewSingle.BackColor = System.Drawing.SystemColors.Control;
            this.btnViewSingle.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnViewSingle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnViewSingle.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnViewSingle.Location = new System.Drawing.Point(728, 5);
            this.btnViewSingle.Name = "btnViewSingle";
            this.btnViewSingle.Size = new System.Drawing.Size(80, 25);
            this.btnViewSingle.TabIndex = 1;
            this.btnViewSingle.Text = "View";
            this.btnViewSingle.UseVisualStyleBackColor = false;
            this.btnViewSingle.MouseLeave += new System.EventHandler(this.btnViewSingle_MouseLeave);
            this.btnViewSingle.Click += new System.EventHandler(this.btnViewSingle_Click);
            this.btnViewSingle.MouseEnter += new System.EventHandler(this.btnViewSingle_MouseEnter);
            // 
            // pblTop
            // 
            this.pblTop.BackColor = System.Drawing.Color.Transparent;
            this.pblTop.BackgroundImage = global::MailExaminer.Properties.Resources.pnl_background_image2;
            this.pblTop.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblAddFileBase.SetColumnSpan(this.pblTop, 2);
            this.pblTop.Controls.Add(this.btnSearch);
            this.pblTop.Controls.Add(this.tbxSearchName);
            this.pblTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pblTop.Location = new System.Drawing.Point(0, 0);
            this.pblTop.Margin = new System.Windows.Forms.Padding(0);
            this.pblTop.Name = "pblTop";
            this.pblTop.Size = new System.Drawing.Size(897, 30);
            this.pblTop.TabIndex = 2;
            // 
            // btnSearch
            // 
            this.btnSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSearch.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnSearch.FlatAppearance.BorderSize = 0;
            this.btnSearch.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.btnSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSearch.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSearch.ForeColor = System.Drawing.Color.Transparent;
            this.btnSearch.Image = global::MailExaminer.Properties.Resources.search1_24x24;
            this.btnSearch.Location = new System.Drawing.Point(868, 2);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(24, 24);
            this.btnSearch.TabIndex = 12;
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Visible = false;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // tbxSearchName
            // 
            this.tbxSearchName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxSearchName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbxSearchName.Location = new System.Drawing.Point(591, 4);
            this.tbxSearchName.Name = "tbxSearchName";
            this.tbxSearchName.Size = new System.Drawing.Size(272, 22);
            this.tbxSearchName.TabIndex = 11;
            this.tbxSearchName.Visible = false;
            this.tbxSearchName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbxSearchName_KeyPress);
            // 
            // AllFileViewTabCntrl
            // 
            this.AllFileViewTabCntrl.Controls.Add(this.tbPageDashBoard);
            this.AllFileViewTabCntrl.Controls.Add(this.tbPageFileNames);
            this.AllFileViewTabCntrl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AllFileViewTabCntrl.Location = new System.Drawing.Point(210, 80);
            this.AllFileViewTabCntrl.Margin = new System.Windows.Forms.Padding(0);
            this.AllFileViewTabCntrl.Name = "AllFileViewTabCntrl";
            this.AllFileViewTabCntrl.Padding = new System.Drawing.Point(6, 6);
            this.AllFileViewTabCntrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.AllFileViewTabCntrl.SelectedIndex = 0;
            this.AllFileViewTabCntrl.Size = new System.Drawing.Size(687, 426);
            this.AllFileViewTabCntrl.TabIndex = 6;
            this.AllFileViewTabCntrl.SelectedIndexChanged += new System.EventHandler(this.AllFileViewTabCntrl_SelectedIndexChanged);
            // 
            // tbPageDashBoard
            // 
            this.tbPageDashBoard.Controls.Add(this.tblDashboard);
            this.tbPageDashBoard.Location = new System.Drawing.Point(4, 28);
            this.tbPageDashBoard.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageDashBoard.Name = "tbPageDashBoard";
            this.tbPageDashBoard.Size = new System.Drawing.Size(679, 394);
            this.tbPageDashBoard.TabIndex = 0;
            this.tbPageDashBoard.Text = "Dashboard";
            this.tbPageDashBoard.UseVisualStyleBackColor = true;
            // 
            // tblDashboard
            // 
            this.tblDashboard.ColumnCount = 2;
            this.tblDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblDashboard.Controls.Add(this.tblPieChartMailDura, 1, 1);
            this.tblDashboard.Controls.Add(this.tblPieChartMailCat, 0, 0);
            this.tblDashboard.Controls.Add(this.tblPieChartAttachCat, 1, 0);
            this.tblDashboard.Controls.Add(this.pnlGridLastUpdates, 0, 1);
            this.tblDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblDashboard.Location = new System.Drawing.Point(0, 0);
            this.tblDashboard.Name = "tblDashboard";
            this.tblDashboard.RowCount = 2;
            this.tblDashboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblDashboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblDashboard.Size = new System.Drawing.Size(679, 394);
            this.tblDashboard.TabIndex = 0;
            // 
            // tblPieChartMailDura
            // 
            this.tblPieChartMailDura.ColumnCount = 1;
            this.tblPieChartMailDura.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailDura.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartMailDura.Controls.Add(this.pnlMailDurationHead, 0, 0);
            this.tblPieChartMailDura.Controls.Add(this.pnlChart4Back, 0, 1);
            this.tblPieChartMailDura.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPieChartMailDura.Location = new System.Drawing.Point(339, 197);
            this.tblPieChartMailDura.Margin = new System.Windows.Forms.Padding(0);
            this.tblPieChartMailDura.Name = "tblPieChartMailDura";
            this.tblPieChartMailDura.RowCount = 2;
            this.tblPieChartMailDura.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartMailDura.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailDura.Size = new System.Drawing.Size(340, 197);
            this.tblPieChartMailDura.TabIndex = 6;
            // 
            // pnlMailDurationHead
            // 
            this.pnlMailDurationHead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMailDurationHead.BackgroundImage")));
            this.pnlMailDurationHead.Controls.Add(this.lblBar_Mail_Duration);
            this.pnlMailDurationHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailDurationHead.Location = new System.Drawing.Point(1, 0);
            this.pnlMailDurationHead.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlMailDurationHead.Name = "pnlMailDurationHead";
            this.pnlMailDurationHead.Size = new System.Drawing.Size(338, 20);
            this.pnlMailDurationHead.TabIndex = 4;
            // 
            // lblBar_Mail_Duration
            // 
            this.lblBar_Mail_Duration.AutoSize = true;
            this.lblBar_Mail_Duration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBar_Mail_Duration.ForeColor = System.Drawing.Color.White;
            this.lblBar_Mail_Duration.Location = new System.Drawing.Point(3, 4);
            this.lblBar_Mail_Duration.Name = "lblBar_Mail_Duration";
            this.lblBar_Mail_Duration.Size = new System.Drawing.Size(41, 13);
            this.lblBar_Mail_Duration.TabIndex = 1;
            this.lblBar_Mail_Duration.Text = "label1";
            // 
            // pnlChart4Back
            // 
            this.pnlChart4Back.Controls.Add(this.chart_MailDuration);
            this.pnlChart4Back.Controls.Add(this.picBoxLoad4);
            this.pnlChart4Back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChart4Back.Location = new System.Drawing.Point(1, 20);
            this.pnlChart4Back.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pnlChart4Back.Name = "pnlChart4Back";
            this.pnlChart4Back.Size = new System.Drawing.Size(338, 176);
            this.pnlChart4Back.TabIndex = 5;
            // 
            // chart_MailDuration
            // 
            chartArea4.Name = "ChartArea1";
            this.chart_MailDuration.ChartAreas.Add(chartArea4);
            this.chart_MailDuration.Dock = System.Windows.Forms.DockStyle.Fill;
            legend4.Name = "Legend1";
            this.chart_MailDuration.Legends.Add(legend4);
            this.chart_MailDuration.Location = new System.Drawing.Point(0, 0);
            this.chart_MailDuration.Name = "chart_MailDuration";
            this.chart_MailDuration.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.Excel;
            this.chart_MailDuration.Size = new System.Drawing.Size(338, 176);
            this.chart_MailDuration.TabIndex = 3;
            this.chart_MailDuration.Text = "Mail duration";
            title4.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(93)))), ((int)(((byte)(147)))));
            title4.BorderColor = System.Drawing.Color.Black;
            title4.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title4.ForeColor = System.Drawing.Color.White;
            title4.Name = "TitleMailsDuration";
            title4.Text = "Mails duration";
            this.chart_MailDuration.Titles.Add(title4);
            this.chart_MailDuration.Visible = false;
            // 
            // picBoxLoad4
            // 
            this.picBoxLoad4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBoxLoad4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxLoad4.Image = global::MailExaminer.Properties.Resources.No_Scan_Available_1;
            this.picBoxLoad4.Location = new System.Drawing.Point(0, 0);
            this.picBoxLoad4.Name = "picBoxLoad4";
            this.picBoxLoad4.Size = new System.Drawing.Size(338, 176);
            this.picBoxLoad4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxLoad4.TabIndex = 1;
            this.picBoxLoad4.TabStop = false;
            // 
            // tblPieChartMailCat
            // 
            this.tblPieChartMailCat.ColumnCount = 1;
            this.tblPieChartMailCat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailCat.Controls.Add(this.pnlMailCatHead, 0, 0);
            this.tblPieChartMailCat.Controls.Add(this.pnlChart1Back, 0, 1);
            this.tblPieChartMailCat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPieChartMailCat.Location = new System.Drawing.Point(0, 0);
            this.tblPieChartMailCat.Margin = new System.Windows.Forms.Padding(0);
            this.tblPieChartMailCat.Name = "tblPieChartMailCat";
            this.tblPieChartMailCat.RowCount = 2;
            this.tblPieChartMailCat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartMailCat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailCat.Size = new System.Drawing.Size(339, 197);
            this.tblPieChartMailCat.TabIndex = 0;
            // 
            // pnlMailCatHead
            // 
            this.pnlMailCatHead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMailCatHead.BackgroundImage")));
            this.pnlMailCatHead.Controls.Add(this.lblPieAttach_Mails_Count);
            this.pnlMailCatHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailCatHead.Location = new System.Drawing.Point(1, 0);
            this.pnlMailCatHead.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlMailCatHead.Name = "pnlMailCatHead";
            this.pnlMailCatHead.Size = new System.Drawing.Size(337, 20);
            this.pnlMailCatHead.TabIndex = 1;
            // 
            // lblPieAttach_Mails_Count
            // 
            this.lblPieAttach_Mails_Count.AutoSize = true;
            this.lblPieAttach_Mails_Count.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPieAttach_Mails_Count.ForeColor = System.Drawing.Color.White;
            this.lblPieAttach_Mails_Count.Location = new System.Drawing.Point(3, 4);
            this.lblPieAttach_Mails_Count.Name = "lblPieAttach_Mails_Count";
            this.lblPieAttach_Mails_Count.Size = new System.Drawing.Size(41, 13);
            this.lblPieAttach_Mails_Count.TabIndex = 0;
            this.lblPieAttach_Mails_Count.Text = "label1";
            // 
            // pnlChart1Back
            // 
            this.pnlChart1Back.Controls.Add(this.chart_AttachmentInfo);
            this.pnlChart1Back.Controls.Add(this.picBoxLoad1);
            this.pnlChart1Back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChart1Back.Location = new System.Drawing.Point(1, 20);
            this.pnlChart1Back.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pnlChart1Back.Name = "pnlChart1Back";
            this.pnlChart1Back.Size = new System.Drawing.Size(337, 176);
            this.pnlChart1Back.TabIndex = 2;
            // 
            // chart_AttachmentInfo
            // 
            this.chart_AttachmentInfo.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.Center;
            this.chart_AttachmentInfo.BorderlineColor = System.Drawing.Color.LightGray;
            chartArea3.Area3DStyle.Enable3D = true;
            chartArea3.Area3DStyle.LightStyle = System.Windows.Forms.DataVisualization.Charting.LightStyle.Realistic;
            chartArea3.Name = "ChartArea1";
            this.chart_AttachmentInfo.ChartAreas.Add(chartArea3);
            this.chart_AttachmentInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            legend3.Name = "Legend1";
            this.chart_AttachmentInfo.Legends.Add(legend3);
            this.chart_AttachmentInfo.Location = new System.Drawing.Point(0, 0);
            this.chart_AttachmentInfo.Name = "chart_AttachmentInfo";
            this.chart_AttachmentInfo.Size = new System.Drawing.Size(337, 176);
            this.chart_AttachmentInfo.TabIndex = 0;
            this.chart_AttachmentInfo.Text = "Attachment Details";
            title3.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(93)))), ((int)(((byte)(147)))));
            title3.BorderColor = System.Drawing.Color.Black;
            title3.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title3.ForeColor = System.Drawing.Color.White;
            title3.Name = "pieChartTitleAttach";
            title3.Text = "Total mails with attachment count";
            this.chart_AttachmentInfo.Titles.Add(title3);
            this.chart_AttachmentInfo.Visible = false;
            // 
            // picBoxLoad1
            // 
            this.picBoxLoad1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBoxLoad1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxLoad1.Image = global::MailExaminer.Properties.Resources.No_Scan_Available_1;
            this.picBoxLoad1.Location = new System.Drawing.Point(0, 0);
            this.picBoxLoad1.Name = "picBoxLoad1";
            this.picBoxLoad1.Size = new System.Drawing.Size(337, 176);
            this.picBoxLoad1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxLoad1.TabIndex = 0;
            this.picBoxLoad1.TabStop = false;
            // 
            // tblPieChartAttachCat
            // 
            this.tblPieChartAttachCat.ColumnCount = 1;
            this.tblPieChartAttachCat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartAttachCat.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartAttachCat.Controls.Add(this.pnlAttachmetnCatHead, 0, 0);
            this.tblPieChartAttachCat.Controls.Add(this.pnlChart2Back, 0, 1);
            this.tblPieChartAttachCat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPieChartAttachCat.Location = new System.Drawing.Point(339, 0);
            this.tblPieChartAttachCat.Margin = new System.Windows.Forms.Padding(0);
            this.tblPieChartAttachCat.Name = "tblPieChartAttachCat";
            this.tblPieChartAttachCat.RowCount = 2;
            this.tblPieChartAttachCat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartAttachCat.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartAttachCat.Size = new System.Drawing.Size(340, 197);
            this.tblPieChartAttachCat.TabIndex = 4;
            // 
            // pnlAttachmetnCatHead
            // 
            this.pnlAttachmetnCatHead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlAttachmetnCatHead.BackgroundImage")));
            this.pnlAttachmetnCatHead.Controls.Add(this.lblPie_Attach_Category);
            this.pnlAttachmetnCatHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAttachmetnCatHead.Location = new System.Drawing.Point(1, 0);
            this.pnlAttachmetnCatHead.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlAttachmetnCatHead.Name = "pnlAttachmetnCatHead";
            this.pnlAttachmetnCatHead.Size = new System.Drawing.Size(338, 20);
            this.pnlAttachmetnCatHead.TabIndex = 2;
            // 
            // lblPie_Attach_Category
            // 
            this.lblPie_Attach_Category.AutoSize = true;
            this.lblPie_Attach_Category.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPie_Attach_Category.ForeColor = System.Drawing.Color.White;
            this.lblPie_Attach_Category.Location = new System.Drawing.Point(3, 4);
            this.lblPie_Attach_Category.Name = "lblPie_Attach_Category";
            this.lblPie_Attach_Category.Size = new System.Drawing.Size(41, 13);
            this.lblPie_Attach_Category.TabIndex = 1;
            this.lblPie_Attach_Category.Text = "label1";
            // 
            // pnlChart2Back
            // 
            this.pnlChart2Back.Controls.Add(this.chart_AttachCategory);
            this.pnlChart2Back.Controls.Add(this.picBoxLoad2);
            this.pnlChart2Back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChart2Back.Location = new System.Drawing.Point(1, 20);
            this.pnlChart2Back.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pnlChart2Back.Name = "pnlChart2Back";
            this.pnlChart2Back.Size = new System.Drawing.Size(338, 176);
            this.pnlChart2Back.TabIndex = 3;
            // 
            // chart_AttachCategory
            // 
            this.chart_AttachCategory.BackGradientStyle = System.Windows.Forms.DataVisualization.Charting.GradientStyle.Center;
            this.chart_AttachCategory.BorderlineColor = System.Drawing.Color.LightGray;
            chartArea2.Name = "ChartArea1";
            this.chart_AttachCategory.ChartAreas.Add(chartArea2);
            this.chart_AttachCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            legend2.Name = "Legend1";
            this.chart_AttachCategory.Legends.Add(legend2);
            this.chart_AttachCategory.Location = new System.Drawing.Point(0, 0);
            this.chart_AttachCategory.Name = "chart_AttachCategory";
            this.chart_AttachCategory.Size = new System.Drawing.Size(338, 176);
            this.chart_AttachCategory.TabIndex = 1;
            this.chart_AttachCategory.Text = "Attachment types";
            title2.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(93)))), ((int)(((byte)(147)))));
            title2.BorderColor = System.Drawing.Color.Black;
            title2.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title2.ForeColor = System.Drawing.Color.White;
            title2.Name = "TitleAttachmentCat";
            title2.ShadowColor = System.Drawing.Color.Gray;
            title2.Text = "Text";
            this.chart_AttachCategory.Titles.Add(title2);
            this.chart_AttachCategory.Visible = false;
            // 
            // picBoxLoad2
            // 
            this.picBoxLoad2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBoxLoad2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxLoad2.Image = global::MailExaminer.Properties.Resources.No_Scan_Available_1;
            this.picBoxLoad2.ImageLocation = "";
            this.picBoxLoad2.Location = new System.Drawing.Point(0, 0);
            this.picBoxLoad2.Name = "picBoxLoad2";
            this.picBoxLoad2.Size = new System.Drawing.Size(338, 176);
            this.picBoxLoad2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxLoad2.TabIndex = 3;
            this.picBoxLoad2.TabStop = false;
            // 
            // pnlGridLastUpdates
            // 
            this.pnlGridLastUpdates.Controls.Add(this.tblPieChartMailDetail);
            this.pnlGridLastUpdates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGridLastUpdates.Location = new System.Drawing.Point(0, 197);
            this.pnlGridLastUpdates.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGridLastUpdates.Name = "pnlGridLastUpdates";
            this.pnlGridLastUpdates.Size = new System.Drawing.Size(339, 197);
            this.pnlGridLastUpdates.TabIndex = 7;
            // 
            // tblPieChartMailDetail
            // 
            this.tblPieChartMailDetail.ColumnCount = 1;
            this.tblPieChartMailDetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailDetail.Controls.Add(this.pnlMailTypeHead, 0, 0);
            this.tblPieChartMailDetail.Controls.Add(this.pnlChart3Back, 0, 1);
            this.tblPieChartMailDetail.Controls.Add(this.pnlGridView, 0, 2);
            this.tblPieChartMailDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblPieChartMailDetail.Location = new System.Drawing.Point(0, 0);
            this.tblPieChartMailDetail.Margin = new System.Windows.Forms.Padding(0);
            this.tblPieChartMailDetail.Name = "tblPieChartMailDetail";
            this.tblPieChartMailDetail.RowCount = 3;
            this.tblPieChartMailDetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblPieChartMailDetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.tblPieChartMailDetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblPieChartMailDetail.Size = new System.Drawing.Size(339, 197);
            this.tblPieChartMailDetail.TabIndex = 5;
            // 
            // pnlMailTypeHead
            // 
            this.pnlMailTypeHead.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMailTypeHead.BackgroundImage")));
            this.pnlMailTypeHead.Controls.Add(this.lblBar_MailsType_Count);
            this.pnlMailTypeHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailTypeHead.Location = new System.Drawing.Point(1, 0);
            this.pnlMailTypeHead.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.pnlMailTypeHead.Name = "pnlMailTypeHead";
            this.pnlMailTypeHead.Size = new System.Drawing.Size(337, 20);
            this.pnlMailTypeHead.TabIndex = 3;
            // 
            // lblBar_MailsType_Count
            // 
            this.lblBar_MailsType_Count.AutoSize = true;
            this.lblBar_MailsType_Count.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBar_MailsType_Count.ForeColor = System.Drawing.Color.White;
            this.lblBar_MailsType_Count.Location = new System.Drawing.Point(3, 4);
            this.lblBar_MailsType_Count.Name = "lblBar_MailsType_Count";
            this.lblBar_MailsType_Count.Size = new System.Drawing.Size(41, 13);
            this.lblBar_MailsType_Count.TabIndex = 1;
            this.lblBar_MailsType_Count.Text = "label1";
            // 
            // pnlChart3Back
            // 
            this.pnlChart3Back.Controls.Add(this.chart_Dup_DelMails);
            this.pnlChart3Back.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlChart3Back.Location = new System.Drawing.Point(1, 20);
            this.pnlChart3Back.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
            this.pnlChart3Back.Name = "pnlChart3Back";
            this.pnlChart3Back.Size = new System.Drawing.Size(337, 1);
            this.pnlChart3Back.TabIndex = 4;
            // 
            // chart_Dup_DelMails
            // 
            chartArea1.Name = "ChartArea1";
            this.chart_Dup_DelMails.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.chart_Dup_DelMails.Legends.Add(legend1);
            this.chart_Dup_DelMails.Location = new System.Drawing.Point(0, 0);
            this.chart_Dup_DelMails.Name = "chart_Dup_DelMails";
            this.chart_Dup_DelMails.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
            this.chart_Dup_DelMails.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(255))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(255))))),
        System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))))};
            this.chart_Dup_DelMails.Size = new System.Drawing.Size(337, 111);
            this.chart_Dup_DelMails.TabIndex = 2;
            this.chart_Dup_DelMails.Text = "Chart mails category";
            title1.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            title1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(93)))), ((int)(((byte)(147)))));
            title1.BorderColor = System.Drawing.Color.Black;
            title1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            title1.ForeColor = System.Drawing.Color.White;
            title1.Name = "TitleDupMails";
            title1.Text = "Mails type";
            this.chart_Dup_DelMails.Titles.Add(title1);
            this.chart_Dup_DelMails.Visible = false;
            // 
            // pnlGridView
            // 
            this.pnlGridView.Controls.Add(this.dgv_LastUpdatesLogs);
            this.pnlGridView.Controls.Add(this.picBoxLoad3);
            this.pnlGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGridView.Location = new System.Drawing.Point(0, 20);
            this.pnlGridView.Margin = new System.Windows.Forms.Padding(0);
            this.pnlGridView.Name = "pnlGridView";
            this.pnlGridView.Size = new System.Drawing.Size(339, 177);
            this.pnlGridView.TabIndex = 5;
            // 
            // dgv_LastUpdatesLogs
            // 
            this.dgv_LastUpdatesLogs.AllowSort = true;
            this.dgv_LastUpdatesLogs.AllowUserToAddRows = false;
            this.dgv_LastUpdatesLogs.AllowUserToDeleteRows = false;
            this.dgv_LastUpdatesLogs.AllowUserToResizeRows = false;
            this.dgv_LastUpdatesLogs.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_LastUpdatesLogs.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgv_LastUpdatesLogs.BackgroundColor = System.Drawing.Color.White;
            this.dgv_LastUpdatesLogs.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_LastUpdatesLogs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_LastUpdatesLogs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_LastUpdatesLogs.DeletedDTColumnName = "";
            this.dgv_LastUpdatesLogs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_LastUpdatesLogs.EnableHeadersVisualStyles = false;
            this.dgv_LastUpdatesLogs.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dgv_LastUpdatesLogs.IsMainTainDeletedProperty = false;
            this.dgv_LastUpdatesLogs.IsMainTainUnReadProperty = false;
            this.dgv_LastUpdatesLogs.Location = new System.Drawing.Point(0, 0);
            this.dgv_LastUpdatesLogs.MultiSelect = false;
            this.dgv_LastUpdatesLogs.Name = "dgv_LastUpdatesLogs";
            this.dgv_LastUpdatesLogs.PagingSize = 0;
            this.dgv_LastUpdatesLogs.ReadDTColumnName = "";
            this.dgv_LastUpdatesLogs.ReadOnly = true;
            this.dgv_LastUpdatesLogs.RowHeadersVisible = false;
            this.dgv_LastUpdatesLogs.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_LastUpdatesLogs.Size = new System.Drawing.Size(339, 177);
            this.dgv_LastUpdatesLogs.TabIndex = 0;
            this.dgv_LastUpdatesLogs.VirtualMode = true;
            this.dgv_LastUpdatesLogs.Visible = false;
            // 
            // picBoxLoad3
            // 
            this.picBoxLoad3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picBoxLoad3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxLoad3.Image = global::MailExaminer.Properties.Resources.No_Scan_Available_1;
            this.picBoxLoad3.Location = new System.Drawing.Point(0, 0);
            this.picBoxLoad3.Name = "picBoxLoad3";
            this.picBoxLoad3.Size = new System.Drawing.Size(339, 177);
            this.picBoxLoad3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picBoxLoad3.TabIndex = 1;
            this.picBoxLoad3.TabStop = false;
            // 
            // tbPageFileNames
            // 
            this.tbPageFileNames.Controls.Add(this.tblGridViewDetails);
            this.tbPageFileNames.Location = new System.Drawing.Point(4, 28);
            this.tbPageFileNames.Margin = new System.Windows.Forms.Padding(0);
            this.tbPageFileNames.Name = "tbPageFileNames";
            this.tbPageFileNames.Size = new System.Drawing.Size(679, 394);
            this.tbPageFileNames.TabIndex = 1;
            this.tbPageFileNames.Text = "File Status";
            this.tbPageFileNames.UseVisualStyleBackColor = true;
            // 
            // tblGridViewDetails
            // 
            this.tblGridViewDetails.ColumnCount = 1;
            this.tblGridViewDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGridViewDetails.Controls.Add(this.dgv_AllFileInfo, 0, 0);
            this.tblGridViewDetails.Controls.Add(this.pnl_ErrorMsg, 0, 1);
            this.tblGridViewDetails.Controls.Add(this.lbl_status_Details, 0, 2);
            this.tblGridViewDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblGridViewDetails.Location = new System.Drawing.Point(0, 0);
            this.tblGridViewDetails.Margin = new System.Windows.Forms.Padding(0);
            this.tblGridViewDetails.Name = "tblGridViewDetails";
            this.tblGridViewDetails.RowCount = 3;
            this.tblGridViewDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblGridViewDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblGridViewDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblGridViewDetails.Size = new System.Drawing.Size(679, 394);
            this.tblGridViewDetails.TabIndex = 0;
            // 
            // dgv_AllFileInfo
            // 
            this.dgv_AllFileInfo.AllowSort = false;
            this.dgv_AllFileInfo.AllowUserToAddRows = false;
            this.dgv_AllFileInfo.AllowUserToDeleteRows = false;
            this.dgv_AllFileInfo.AllowUserToResizeRows = false;
            this.dgv_AllFileInfo.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgv_AllFileInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgv_AllFileInfo.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_AllFileInfo.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_AllFileInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgv_AllFileInfo.DeletedDTColumnName = "  ";
            this.dgv_AllFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_AllFileInfo.EnableHeadersVisualStyles = false;
            this.dgv_AllFileInfo.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dgv_AllFileInfo.IsMainTainDeletedProperty = false;
            this.dgv_AllFileInfo.IsMainTainUnReadProperty = false;
            this.dgv_AllFileInfo.Location = new System.Drawing.Point(0, 0);
            this.dgv_AllFileInfo.Margin = new System.Windows.Forms.Padding(0);
            this.dgv_AllFileInfo.MultiSelect = false;
            this.dgv_AllFileInfo.Name = "dgv_AllFileInfo";
            this.dgv_AllFileInfo.PagingSize = 0;
            this.dgv_AllFileInfo.ReadDTColumnName = "  ";
            this.dgv_AllFileInfo.ReadOnly = true;
            this.dgv_AllFileInfo.RowHeadersVisible = false;
            this.dgv_AllFileInfo.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_AllFileInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_AllFileInfo.Size = new System.Drawing.Size(679, 354);
            this.dgv_AllFileInfo.TabIndex = 1;
            this.dgv_AllFileInfo.VirtualMode = true;
            this.dgv_AllFileInfo.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgv_AllFileInfo_CellMouseClick);
            this.dgv_AllFileInfo.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_AllFileInfo_CellClick);
            this.dgv_AllFileInfo.SelectionChanged += new System.EventHandler(this.dgv_AllFileInfo_SelectionChanged);
            this.dgv_AllFileInfo.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_AllFileInfo_CellContentClick);
            // 
            // pnl_ErrorMsg
            // 
            this.pnl_ErrorMsg.BackColor = System.Drawing.Color.White;
            this.pnl_ErrorMsg.Controls.Add(this.linkLabelDetails);
            this.pnl_ErrorMsg.Controls.Add(this.lnklblSyncAll);
            this.pnl_ErrorMsg.Controls.Add(this.lblStatusMsg);
            this.pnl_ErrorMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnl_ErrorMsg.Location = new System.Drawing.Point(0, 354);
            this.pnl_ErrorMsg.Margin = new System.Windows.Forms.Padding(0);
            this.pnl_ErrorMsg.Name = "pnl_ErrorMsg";
            this.pnl_ErrorMsg.Size = new System.Drawing.Size(679, 20);
            this.pnl_ErrorMsg.TabIndex = 0;
            // 
            // linkLabelDetails
            // 
            this.linkLabelDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelDetails.AutoSize = true;
            this.linkLabelDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelDetails.LinkColor = System.Drawing.Color.Red;
            this.linkLabelDetails.Location = new System.Drawing.Point(8, 4);
            this.linkLabelDetails.Name = "linkLabelDetails";
            this.linkLabelDetails.Size = new System.Drawing.Size(39, 13);
            this.linkLabelDetails.TabIndex = 7;
            this.linkLabelDetails.TabStop = true;
            this.linkLabelDetails.Text = "Details";
            this.linkLabelDetails.Visible = false;
            this.linkLabelDetails.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetails_LinkClicked);
            // 
            // lnklblSyncAll
            // 
            this.lnklblSyncAll.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lnklblSyncAll.AutoSize = true;
            this.lnklblSyncAll.Location = new System.Drawing.Point(633, 2);
            this.lnklblSyncAll.Name = "lnklblSyncAll";
            this.lnklblSyncAll.Size = new System.Drawing.Size(44, 13);
            this.lnklblSyncAll.TabIndex = 6;
            this.lnklblSyncAll.TabStop = true;
            this.lnklblSyncAll.Text = "Sync All";
            this.lnklblSyncAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblSyncAll_LinkClicked);
            // 
            // lblStatusMsg
            // 
            this.lblStatusMsg.AutoSize = true;
            this.lblStatusMsg.BackColor = System.Drawing.Color.Transparent;
            this.lblStatusMsg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatusMsg.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblStatusMsg.Location = new System.Drawing.Point(3, 2);
            this.lblStatusMsg.Name = "lblStatusMsg";
            this.lblStatusMsg.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblStatusMsg.Size = new System.Drawing.Size(0, 14);
            this.lblStatusMsg.TabIndex = 5;
            // 
            // lbl_status_Details
            // 
            this.lbl_status_Details.AutoSize = true;
            this.lbl_status_Details.BackColor = System.Drawing.Color.Transparent;
            this.lbl_status_Details.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_status_Details.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lbl_status_Details.Location = new System.Drawing.Point(3, 374);
            this.lbl_status_Details.Name = "lbl_status_Details";
            this.lbl_status_Details.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_status_Details.Size = new System.Drawing.Size(0, 14);
            this.lbl_status_Details.TabIndex = 6;
            // 
            // pnlDetails
            // 
            this.pnlDetails.BackColor = System.Drawing.Color.Transparent;
            this.pnlDetails.Controls.Add(this.m_objMetroView);
            this.pnlDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetails.Location = new System.Drawing.Point(0, 80);
            this.pnlDetails.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDetails.Name = "pnlDetails";
            this.pnlDetails.Size = new System.Drawing.Size(210, 426);
            this.pnlDetails.TabIndex = 4;
            // 
            // m_objMetroView
            // 
            this.m_objMetroView.BackColor = System.Drawing.Color.White;
            this.m_objMetroView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_objMetroView.Location = new System.Drawing.Point(0, 0);
            this.m_objMetroView.Name = "m_objMetroView";
            this.m_objMetroView.Size = new System.Drawing.Size(210, 426);
            this.m_objMetroView.TabIndex = 0;
            // 
            // pnlcaseHeader
            // 
            this.pnlcaseHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlcaseHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblAddFileBase.SetColumnSpan(this.pnlcaseHeader, 2);
            this.pnlcaseHeader.Controls.Add(this.lblDetailsHeader);
            this.pnlcaseHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlcaseHeader.Location = new System.Drawing.Point(0, 30);
            this.pnlcaseHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlcaseHeader.Name = "pnlcaseHeader";
            this.pnlcaseHeader.Size = new System.Drawing.Size(897, 20);
            this.pnlcaseHeader.TabIndex = 7;
            // 
            // lblDetailsHeader
            // 
            this.lblDetailsHeader.AutoSize = true;
            this.lblDetailsHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblDetailsHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetailsHeader.ForeColor = System.Drawing.Color.White;
            this.lblDetailsHeader.Location = new System.Drawing.Point(4, 4);
            this.lblDetailsHeader.Name = "lblDetailsHeader";
            this.lblDetailsHeader.Size = new System.Drawing.Size(104, 13);
            this.lblDetailsHeader.TabIndex = 1;
            this.lblDetailsHeader.Text = "Collection Details";
            // 
            // tblcasedetail
            // 
            this.tblcasedetail.ColumnCount = 4;
            this.tblAddFileBase.SetColumnSpan(this.tblcasedetail, 2);
            this.tblcasedetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblcasedetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblcasedetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblcasedetail.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10F));
            this.tblcasedetail.Controls.Add(this.pnlCaseName, 0, 0);
            this.tblcasedetail.Controls.Add(this.pnlInvest, 1, 0);
            this.tblcasedetail.Controls.Add(this.pnlDate, 2, 0);
            this.tblcasedetail.Controls.Add(this.pnlLink, 3, 0);
            this.tblcasedetail.Controls.Add(this.panel5, 0, 1);
            this.tblcasedetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblcasedetail.Location = new System.Drawing.Point(0, 50);
            this.tblcasedetail.Margin = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.tblcasedetail.Name = "tblcasedetail";
            this.tblcasedetail.RowCount = 2;
            this.tblcasedetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblcasedetail.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tblcasedetail.Size = new System.Drawing.Size(897, 28);
            this.tblcasedetail.TabIndex = 8;
            // 
            // pnlCaseName
            // 
            this.pnlCaseName.Controls.Add(this.lblCaseName);
            this.pnlCaseName.Controls.Add(this.lblCaseNameValue);
            this.pnlCaseName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCaseName.Location = new System.Drawing.Point(0, 0);
            this.pnlCaseName.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCaseName.Name = "pnlCaseName";
            this.pnlCaseName.Size = new System.Drawing.Size(269, 27);
            this.pnlCaseName.TabIndex = 0;
            // 
            // lblCaseName
            // 
            this.lblCaseName.AutoSize = true;
            this.lblCaseName.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCaseName.ForeColor = System.Drawing.Color.Black;
            this.lblCaseName.Location = new System.Drawing.Point(4, 9);
            this.lblCaseName.Name = "lblCaseName";
            this.lblCaseName.Size = new System.Drawing.Size(100, 13);
            this.lblCaseName.TabIndex = 2;
            this.lblCaseName.Text = "Collection Name:";
            // 
            // lblCaseNameValue
            // 
            this.lblCaseNameValue.AutoEllipsis = true;
            this.lblCaseNameValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseNameValue.ForeColor = System.Drawing.Color.Black;
            this.lblCaseNameValue.Location = new System.Drawing.Point(80, 9);
            this.lblCaseNameValue.Name = "lblCaseNameValue";
            this.lblCaseNameValue.Size = new System.Drawing.Size(150, 13);
            this.lblCaseNameValue.TabIndex = 17;
            // 
            // pnlInvest
            // 
            this.pnlInvest.Controls.Add(this.lblInvestigator);
            this.pnlInvest.Controls.Add(this.lblInvestValue);
            this.pnlInvest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlInvest.Location = new System.Drawing.Point(269, 0);
            this.pnlInvest.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInvest.Name = "pnlInvest";
            this.pnlInvest.Size = new System.Drawing.Size(269, 27);
            this.pnlInvest.TabIndex = 1;
            // 
            // lblInvestigator
            // 
            this.lblInvestigator.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblInvestigator.AutoSize = true;
            this.lblInvestigator.BackColor = System.Drawing.Color.Transparent;
            this.lblInvestigator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblInvestigator.ForeColor = System.Drawing.Color.Black;
            this.lblInvestigator.Location = new System.Drawing.Point(27, 9);
            this.lblInvestigator.Name = "lblInvestigator";
            this.lblInvestigator.Size = new System.Drawing.Size(81, 13);
            this.lblInvestigator.TabIndex = 3;
            this.lblInvestigator.Text = "Investigator:";
            // 
            // lblInvestValue
            // 
            this.lblInvestValue.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblInvestValue.AutoEllipsis = true;
            this.lblInvestValue.BackColor = System.Drawing.Color.Transparent;
            this.lblInvestValue.ForeColor = System.Drawing.Color.Black;
            this.lblInvestValue.Location = new System.Drawing.Point(109, 9);
            this.lblInvestValue.Name = "lblInvestValue";
            this.lblInvestValue.Size = new System.Drawing.Size(150, 13);
            this.lblInvestValue.TabIndex = 16;
            // 
            // pnlDate
            // 
            this.pnlDate.Controls.Add(this.lblCreatedDateData);
            this.pnlDate.Controls.Add(this.lblCreationTime);
            this.pnlDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDate.Location = new System.Drawing.Point(538, 0);
            this.pnlDate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDate.Name = "pnlDate";
            this.pnlDate.Size = new System.Drawing.Size(269, 27);
            this.pnlDate.TabIndex = 2;
            // 
            // lblCreatedDateData
            // 
            this.lblCreatedDateData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCreatedDateData.AutoEllipsis = true;
            this.lblCreatedDateData.BackColor = System.Drawing.Color.Transparent;
            this.lblCreatedDateData.ForeColor = System.Drawing.Color.Black;
            this.lblCreatedDateData.Location = new System.Drawing.Point(126, 9);
            this.lblCreatedDateData.Name = "lblCreatedDateData";
            this.lblCreatedDateData.Size = new System.Drawing.Size(150, 17);
            this.lblCreatedDateData.TabIndex = 18;
            // 
            // lblCreationTime
            // 
            this.lblCreationTime.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCreationTime.AutoSize = true;
            this.lblCreationTime.BackColor = System.Drawing.Color.Transparent;
            this.lblCreationTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblCreationTime.ForeColor = System.Drawing.Color.Black;
            this.lblCreationTime.Location = new System.Drawing.Point(50, 9);
            this.lblCreationTime.Name = "lblCreationTime";
            this.lblCreationTime.Size = new System.Drawing.Size(73, 13);
            this.lblCreationTime.TabIndex = 4;
            this.lblCreationTime.Text = "Created On:";
            // 
            // pnlLink
            // 
            this.pnlLink.Controls.Add(this.linklblEditCase);
            this.pnlLink.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlLink.Location = new System.Drawing.Point(807, 0);
            this.pnlLink.Margin = new System.Windows.Forms.Padding(0);
            this.pnlLink.Name = "pnlLink";
            this.pnlLink.Size = new System.Drawing.Size(90, 27);
            this.pnlLink.TabIndex = 3;
            // 
            // linklblEditCase
            // 
            this.linklblEditCase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linklblEditCase.AutoSize = true;
            this.linklblEditCase.BackColor = System.Drawing.Color.Transparent;
            this.linklblEditCase.Location = new System.Drawing.Point(31, 9);
            this.linklblEditCase.Margin = new System.Windows.Forms.Padding(3, 0, 5, 5);
            this.linklblEditCase.Name = "linklblEditCase";
            this.linklblEditCase.Size = new System.Drawing.Size(52, 13);
            this.linklblEditCase.TabIndex = 8;
            this.linklblEditCase.TabStop = true;
            this.linklblEditCase.Text = "Edit Case";
            this.linklblEditCase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblEditCase_LinkClicked);
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.Black;
            this.tblcasedetail.SetColumnSpan(this.panel5, 4);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 27);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(897, 1);
            this.panel5.TabIndex = 4;
            // 
            // TimeAutoRefresh
            // 
            this.TimeAutoRefresh.Interval = 10000;
            this.TimeAutoRefresh.Tick += new System.EventHandler(this.TimeAutoRefresh_Tick);
            // 
            // TimerRunPie
            // 
            this.TimerRunPie.Interval = 40;
            this.TimerRunPie.Tick += new System.EventHandler(this.TimerRunPie_Tick);
            // 
            // AllFileData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.tblAddFileBase);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = CLASS_NAME;
            this.Size = new System.Drawing.Size(897, 541);
            this.Load += new System.EventHandler(this.AllFileData_Load);
            this.tblAddFileBase.ResumeLayout(false);
            this.pnlBottom.ResumeLayout(false);
            this.tblViewBase.ResumeLayout(false);
            this.tblViewBase.PerformLayout();
            this.pblTop.ResumeLayout(false);
            this.pblTop.PerformLayout();
            this.AllFileViewTabCntrl.ResumeLayout(false);
            this.tbPageDashBoard.ResumeLayout(false);
            this.tblDashboard.ResumeLayout(false);
            this.tblPieChartMailDura.ResumeLayout(false);
            this.pnlMailDurationHead.ResumeLayout(false);
            this.pnlMailDurationHead.PerformLayout();
            this.pnlChart4Back.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart_MailDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad4)).EndInit();
            this.tblPieChartMailCat.ResumeLayout(false);
            this.pnlMailCatHead.ResumeLayout(false);
            this.pnlMailCatHead.PerformLayout();
            this.pnlChart1Back.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart_AttachmentInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad1)).EndInit();
            this.tblPieChartAttachCat.ResumeLayout(false);
            this.pnlAttachmetnCatHead.ResumeLayout(false);
            this.pnlAttachmetnCatHead.PerformLayout();
            this.pnlChart2Back.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart_AttachCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad2)).EndInit();
            this.pnlGridLastUpdates.ResumeLayout(false);
            this.tblPieChartMailDetail.ResumeLayout(false);
            this.pnlMailTypeHead.ResumeLayout(false);
            this.pnlMailTypeHead.PerformLayout();
            this.pnlChart3Back.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chart_Dup_DelMails)).EndInit();
            this.pnlGridView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_LastUpdatesLogs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxLoad3)).EndInit();
            this.tbPageFileNames.ResumeLayout(false);
            this.tblGridViewDetails.ResumeLayout(false);
            this.tblGridViewDetails.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_AllFileInfo)).EndInit();
            this.pnl_ErrorMsg.ResumeLayout(false);
            this.pnl_ErrorMsg.PerformLayout();
            this.pnlDetails.ResumeLayout(false);
            this.pnlcaseHeader.ResumeLayout(false);
            this.pnlcaseHeader.PerformLayout();
            this.tblcasedetail.ResumeLayout(false);
            this.pnlCaseName.ResumeLayout(false);
            this.pnlCaseName.PerformLayout();
            this.pnlInvest.ResumeLayout(false);
            this.pnlInvest.PerformLayout();
            this.pnlDate.ResumeLayout(false);
            this.pnlDate.PerformLayout();
            this.pnlLink.ResumeLayout(false);
            this.pnlLink.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SysFramework.Tools.SysForm;

namespace MailExaminer.Forms
{
    public partial class AddFile : SysForm
    {
        /// <summary>
        /// Builds the controls and layout of the dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AddFile));
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            PresentationControls.CheckBoxProperties checkBoxProperties1 = new PresentationControls.CheckBoxProperties();
            this.pnlMail = new Panel();
            this.tblMainBase = new TableLayoutPanel();
            this.tabCntrlAddFiles = new TabControl();
            this.tbPageAddFile = new TabPage();
            this.tableLayout_Main = new TableLayoutPanel();
            this.pnlHeader = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnlBody = new Panel();
            this.tableLayout_Body = new TableLayoutPanel();
            this.listView_SupportedTypes = new ListView();
            this.SupportedTypes = new ColumnHeader();
            this.lblEdbMessage = new Label();
            this.grbScanMode = new GroupBox();
            this.labelAdvanceModeDescription = new Label();
            this.labelQuickModeDescription = new Label();
            this.radioButton_Advance = new RadioButton();
            this.radioButton_Quick = new RadioButton();
            this.pnlSelectFileBtn = new Panel();
            this.btnBrowse = new Button();
            this.lblSelectFile = new Label();
            this.txtSelectedFilePath = new TextBox();
            this.tableLayout_cloudReader = new TableLayoutPanel();
            this.pnl_CloudeReader1 = new Panel();
            this.txtUserName = new TextBox();
            this.lbl_Password = new Label();
            this.lbl_UserName = new Label();
            this.txtPassword = new TextBox();
            this.pnl_CloudeReader2 = new Panel();
            this.lbl_PortNumber = new Label();
            this.lbl_HostName = new Label();
            this.txtPortNumber = new TextBox();
            this.txtHostName = new TextBox();
            this.pnlCheckBoxes = new Panel();
            this.checkBox_throttling = new CheckBox();
            this.checkBox_dateFilter = new CheckBox();
            this.pnl_Separator2 = new Panel();
            this.pnlSeperator1 = new Panel();
            this.pnl_filter_Throttling = new Panel();
            this.tableLayoutPanel_Filter_Throttling = new TableLayoutPanel();
            this.panel_Filter = new Panel();
            this.lbl_date_to = new Label();
            this.label_From = new Label();
            this.dateTimePicker_From = new DateTimePicker();
            this.dateTimePicker_To = new DateTimePicker();
            this.panel_Throttling = new Panel();
            this.lblPercent = new Label();
            this.lbl_BPS = new Label();
            this.textBox_PERCENT = new TextBox();
            this.txtbx_BPS = new TextBox();
            this.tbPageBulk = new TabPage();
            this.tblAddFolderBase = new TableLayoutPanel();
            this.lblNoteForDup = new Label();
            this.pnlTop = new Panel();
            this.lblSelectFolder = new Label();
            this.tblButtons = new TableLayoutPanel();
            this.pnlAddFileBtn = new Panel();
            this.btnAddFileFolder = new Button();
            this.pnlAddFolder = new Panel();
            this.btnAddFolder = new Button();
            this.pnlRemoveBtn = new Panel();
            this.btnRemoveFile = new Button();
            this.dgvTempFiles = new DataGridView();
            this.tbPageFind = new TabPage();
            this.tlpFinder = new TableLayoutPanel();
            this.pcSearching = new PictureBox();
            this.cbIncrediMail = new CheckBox();
            this.cbBAT = new CheckBox();
            this.cbEDB = new CheckBox();
            this.cbMSG = new CheckBox();
            this.cbEudora = new CheckBox();
            this.cbOlm = new CheckBox();
            this.cbOST = new CheckBox();
            this.cbDBX = new CheckBox();
            this.cbPST = new CheckBox();
            this.btnSearching = new Button();
            this.dgvSearchFiles = new DataGridView();
            this.sysPanel1 = new SysFramework.Tools.SysPanel.SysPanel();
            this.pnlSelectType = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblSelectType = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnlCcbDrives = new SysFramework.Tools.SysPanel.SysPanel();
            this.cbAllDrives = new PresentationControls.CheckBoxComboBox();
            this.cbLotusNotes = new CheckBox();
            this.cbEML = new CheckBox();
            this.cbMBOX = new CheckBox();
            this.pnlSearching = new Panel();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnAddFile = new Button();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.checkBox1 = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox3 = new CheckBox();
            this.SelectAll = new DataGridViewCheckBoxColumn();
            this.FileName = new DataGridViewTextBoxColumn();
            this.FilePath = new DataGridViewTextBoxColumn();
            this.Type = new DataGridViewTextBoxColumn();
            this.FileSize = new DataGridViewTextBoxColumn();
            this.pnlMail.SuspendLayout();
            this.tblMainBase.SuspendLayout();
            this.tabCntrlAddFiles.SuspendLayout();
            this.tbPageAddFile.SuspendLayout();
            this.tableLayout_Main.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tableLayout_Body.SuspendLayout();
            this.grbScanMode.SuspendLayout();
            this.pnlSelectFileBtn.SuspendLayout();
            this.tableLayout_cloudReader.SuspendLayout();
            this.pnl_CloudeReader1.SuspendLayout();
            this.pnl_CloudeReader2.SuspendLayout();
            this.pnlCheckBoxes.SuspendLayout();
            this.pnl_filter_Throttling.SuspendLayout();
            this.tableLayoutPanel_Filter_Throttling.SuspendLayout();
            this.panel_Filter.SuspendLayout();
            this.panel_Throttling.SuspendLayout();
            this.tbPageBulk.SuspendLayout();
            this.tblAddFolderBase.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.tblButtons.SuspendLayout();
            this.pnlAddFileBtn.SuspendLayout();
            this.pnlAddFolder.SuspendLayout();
            this.pnlRemoveBtn.SuspendLayout();
            ((ISupportInitialize)(this.dgvTempFiles)).BeginInit();
            this.tbPageFind.SuspendLayout();
            this.tlpFinder.SuspendLayout();
            ((ISupportInitialize)(this.pcSearching)).BeginInit();
            ((ISupportInitialize)(this.dgvSearchFiles)).BeginInit();
            this.sysPanel1.SuspendLayout();
            this.pnlSelectType.SuspendLayout();
            this.pnlCcbDrives.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMail
            // 
            this.pnlMail.BackColor = Color.Transparent;
            this.pnlMail.BorderStyle = BorderStyle.FixedSingle;
            this.pnlMail.Controls.Add(this.tblMainBase);
            this.pnlMail.Dock = DockStyle.Fill;
            this.pnlMail.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.pnlMail.Location = new Point(0, 0);
            this.pnlMail.Margin = new Padding(0);
            this.pnlMail.Name = "pnlMail";
            this.pnlMail.Size = new Size(572, 425);
            this.pnlMail.TabIndex = 0;
            // 
            // tblMainBase
            // 
            this.tblMainBase.ColumnCount = 1;
            this.tblMainBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblMainBase.Controls.Add(this.tabCntrlAddFiles, 0, 0);
            this.tblMainBase.Controls.Add(this.pnlFooter, 0, 1);
            this.tblMainBase.Dock = DockStyle.Fill;
            this.tblMainBase.Location = new Point(0, 0);
            this.tblMainBase.Name = "tblMainBase";
            this.tblMainBase.RowCount = 2;
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblMainBase.Size = new Size(570, 423);
            this.tblMainBase.TabIndex = 1;
            // 
            // tabCntrlAddFiles
            // 
            this.tabCntrlAddFiles.Controls.Add(this.tbPageAddFile);
            this.tabCntrlAddFiles.Controls.Add(this.tbPageBulk);
            this.tabCntrlAddFiles.Controls.Add(this.tbPageFind);
            this.tabCntrlAddFiles.Dock = DockStyle.Fill;
            this.tabCntrlAddFiles.Location = new Point(0, 0);
            this.tabCntrlAddFiles.Margin = new Padding(0);
            this.tabCntrlAddFiles.Name = "tabCntrlAddFiles";
            this.tabCntrlAddFiles.Padding = new Point(6, 6);
            this.tabCntrlAddFiles.SelectedIndex = 0;
            this.tabCntrlAddFiles.Size = new Size(570, 393);
            this.tabCntrlAddFiles.TabIndex = 0;
            this.tabCntrlAddFiles.MouseMove += new MouseEventHandler(this.tabCntrlAddFiles_MouseMove);
            this.tabCntrlAddFiles.MouseDown += new MouseEventHandler(this.tabCntrlAddFiles_MouseDown);
            // 
            // tbPageAddFile
            // 
            this.tbPageAddFile.Controls.Add(this.tableLayout_Main);
            this.tbPageAddFile.Location = new Point(4, 28);
            this.tbPageAddFile.Margin = new Padding(0);
            this.tbPageAddFile.Name = "tbPageAddFile";
            this.tbPageAddFile.Size = new Size(562, 361);
            this.tbPageAddFile.TabIndex = 0;
            this.tbPageAddFile.Text = "Single File";
            this.tbPageAddFile.UseVisualStyleBackColor = true;
            // 
            // tableLayout_Main
            // 
            this.tableLayout_Main.ColumnCount = 1;
            this.tableLayout_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout_Main.Controls.Add(this.pnlHeader, 0, 0);
            this.tableLayout_Main.Controls.Add(this.pnlBody, 0, 1);
            this.tableLayout_Main.Dock = DockStyle.Fill;
            this.tableLayout_Main.Location = new Point(0, 0);
            this.tableLayout_Main.Name = "tableLayout_Main";
            this.tableLayout_Main.RowCount = 2;
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayout_Main.Size = new Size(562, 361);
            this.tableLayout_Main.TabIndex = 1;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.Transparent;
            this.pnlHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeader.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = DockStyle.Fill;
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Margin = new Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new Size(562, 22);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = Color.Transparent;
            this.lblHeader.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = Color.White;
            this.lblHeader.Location = new Point(3, 4);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(75, 13);
            this.lblHeader.TabIndex = 66;
            this.lblHeader.Text = "Select File";
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = Color.FromArgb(228, 237, 254);
            this.tableLayout_Main.SetColumnSpan(this.pnlBody, 2);
            this.pnlBody.Controls.Add(this.tableLayout_Body);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Location = new Point(0, 22);
            this.pnlBody.Margin = new Padding(0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new Size(562, 339);
            this.pnlBody.TabIndex = 2;
            // 
            // tableLayout_Body
            // 
            this.tableLayout_Body.ColumnCount = 1;
            this.tableLayout_Body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout_Body.Controls.Add(this.listView_SupportedTypes, 0, 0);
            this.tableLayout_Body.Controls.Add(this.lblEdbMessage, 0, 3);
            this.tableLayout_Body.Controls.Add(this.grbScanMode, 0, 4);
            this.tableLayout_Body.Controls.Add(this.pnlSelectFileBtn, 0, 2);
            this.tableLayout_Body.Controls.Add(this.tableLayout_cloudReader, 0, 1);
            this.tableLayout_Body.Dock = DockStyle.Fill;
            this.tableLayout_Body.Location = new Point(0, 0);
            this.tableLayout_Body.Margin = new Padding(0);
            this.tableLayout_Body.Name = "tableLayout_Body";
            this.tableLayout_Body.RowCount = 5;
            this.tableLayout_Body.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayout_Body.RowStyles.Add(new RowStyle(SizeType.Absolute, 160F));
            this.tableLayout_Body.RowStyles.Add(new RowStyle());
            this.tableLayout_Body.RowStyles.Add(new RowStyle());
            this.tableLayout_Body.RowStyles.Add(new RowStyle());
            this.tableLayout_Body.Size = new Size(562, 339);
            this.tableLayout_Body.TabIndex = 9;
            // 
            // listView_SupportedTypes
            // 
            this.listView_SupportedTypes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listView_SupportedTypes.Columns.AddRange(new ColumnHeader[] { this.SupportedTypes });
            this.listView_SupportedTypes.HideSelection = false;
            this.listView_SupportedTypes.Location = new Point(3, 3);
            this.listView_SupportedTypes.MultiSelect = false;
            this.listView_SupportedTypes.Name = "listView_SupportedTypes";
            this.listView_SupportedTypes.Size = new Size(556, 52);
            this.listView_SupportedTypes.TabIndex = 0;
            this.listView_SupportedTypes.UseCompatibleStateImageBehavior = false;
            this.listView_SupportedTypes.SelectedIndexChanged += new EventHandler(this.listView_SupportedTypes_SelectedIndexChanged);
            this.listView_SupportedTypes.DoubleClick += new EventHandler(this.listView_SupportedTypes_DoubleClick);
            // 
            // SupportedTypes
            // 
            this.SupportedTypes.Text = "File Types";
            // 
            // lblEdbMessage
            // 
            this.lblEdbMessage.AutoSize = true;
            this.lblEdbMessage.ForeColor = Color.Red;
            this.lblEdbMessage.Location = new Point(3, 256);
            this.lblEdbMessage.Name = "lblEdbMessage";
            this.lblEdbMessage.Size = new Size(373, 13);
            this.lblEdbMessage.TabIndex = 13;
            this.lblEdbMessage.Text = "Note : Please make sure the .stm file (if any) is present in the same location.";
            this.lblEdbMessage.TextAlign = ContentAlignment.MiddleRight;
            this.lblEdbMessage.Visible = false;
            // 
            // grbScanMode
            // 
            this.grbScanMode.Controls.Add(this.labelAdvanceModeDescription);
            this.grbScanMode.Controls.Add(this.labelQuickModeDescription);
            this.grbScanMode.Controls.Add(this.radioButton_Advance);
            this.grbScanMode.Controls.Add(this.radioButton_Quick);
            this.grbScanMode.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.grbScanMode.ForeColor = Color.MidnightBlue;
            this.grbScanMode.Location = new Point(3, 272);
            this.grbScanMode.Name = "grbScanMode";
            this.grbScanMode.Size = new Size(453, 64);
            this.grbScanMode.TabIndex = 0;
            this.grbScanMode.TabStop = false;
            this.grbScanMode.Text = "Scan Mode";
            this.grbScanMode.Visible = false;
            // 
            // labelAdvanceModeDescription
            // 
            this.labelAdvanceModeDescription.AutoSize = true;
            this.labelAdvanceModeDescription.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelAdvanceModeDescription.ForeColor = Color.MediumBlue;
            this.labelAdvanceModeDescription.Location = new Point(98, 42);
            this.labelAdvanceModeDescription.Name = "labelAdvanceModeDescription";
            this.labelAdvanceModeDescription.Size = new Size(244, 13);
            this.labelAdvanceModeDescription.TabIndex = 15;
            this.labelAdvanceModeDescription.Text = "(Detail analysis of file and Indexes the mail items)";
            this.labelAdvanceModeDescription.TextAlign = ContentAlignment.MiddleRight;
            // 
            // labelQuickModeDescription
            // 
            this.labelQuickModeDescription.AutoSize = true;
            this.labelQuickModeDescription.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelQuickModeDescription.ForeColor = Color.MediumBlue;
            this.labelQuickModeDescription.Location = new Point(98, 18);
            this.labelQuickModeDescription.Name = "labelQuickModeDescription";
            this.labelQuickModeDescription.Size = new Size(241, 13);
            this.labelQuickModeDescription.TabIndex = 14;
            this.labelQuickModeDescription.Text = "(Scans the source file without indexing the mails)";
            this.labelQuickModeDescription.TextAlign = ContentAlignment.MiddleRight;
            // 
            // radioButton_Advance
            // 
            this.radioButton_Advance.AutoSize = true;
            this.radioButton_Advance.Checked = true;
            this.radioButton_Advance.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_Advance.ForeColor = SystemColors.ActiveCaptionText;
            this.radioButton_Advance.Location = new Point(23, 39);
            this.radioButton_Advance.Name = "radioButton_Advance";
            this.radioButton_Advance.Size = new Size(67, 17);
            this.radioButton_Advance.TabIndex = 7;
            this.radioButton_Advance.TabStop = true;
            this.radioButton_Advance.Text = "Advance";
            this.radioButton_Advance.UseVisualStyleBackColor = true;
            this.radioButton_Advance.CheckedChanged += new EventHandler(this.radioButton_Advance_CheckedChanged);
            // 
            // radioButton_Quick
            // 
            this.radioButton_Quick.AutoSize = true;
            this.radioButton_Quick.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButton_Quick.ForeColor = SystemColors.ActiveCaptionText;
            this.radioButton_Quick.Location = new Point(23, 16);
            this.radioButton_Quick.Name = "radioButton_Quick";
            this.radioButton_Quick.Size = new Size(51, 17);
            this.radioButton_Quick.TabIndex = 6;
            this.radioButton_Quick.Text = "Quick";
            this.radioButton_Quick.UseVisualStyleBackColor = true;
            // 
            // pnlSelectFileBtn
            // 
            this.pnlSelectFileBtn.Controls.Add(this.btnBrowse);
            this.pnlSelectFileBtn.Controls.Add(this.lblSelectFile);
            this.pnlSelectFileBtn.Controls.Add(this.txtSelectedFilePath);
            this.pnlSelectFileBtn.Dock = DockStyle.Fill;
            this.pnlSelectFileBtn.Location = new Point(0, 218);
            this.pnlSelectFileBtn.Margin = new Padding(0);
            this.pnlSelectFileBtn.Name = "pnlSelectFileBtn";
            this.pnlSelectFileBtn.Size = new Size(562, 38);
            this.pnlSelectFileBtn.TabIndex = 14;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnBrowse.BackColor = SystemColors.Control;
            this.btnBrowse.FlatStyle = FlatStyle.Flat;
            this.btnBrowse.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowse.ForeColor = Color.MidnightBlue;
            this.btnBrowse.Location = new Point(477, 6);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // lblSelectFile
            // 
            this.lblSelectFile.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFile.ForeColor = Color.MidnightBlue;
            this.lblSelectFile.Location = new Point(14, 9);
            this.lblSelectFile.Name = "lblSelectFile";
            this.lblSelectFile.Size = new Size(74, 23);
            this.lblSelectFile.TabIndex = 8;
            this.lblSelectFile.Text = "Select File :";
            this.lblSelectFile.TextAlign = ContentAlignment.TopRight;
            // 
            // txtSelectedFilePath
            // 
            this.txtSelectedFilePath.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtSelectedFilePath.BackColor = Color.White;
            this.txtSelectedFilePath.Location = new Point(94, 6);
            this.txtSelectedFilePath.Name = "txtSelectedFilePath";
            this.txtSelectedFilePath.ReadOnly = true;
            this.txtSelectedFilePath.Size = new Size(377, 21);
            this.txtSelectedFilePath.TabIndex = 1;
            // 
            // tableLayout_cloudReader
            // 
            this.tableLayout_cloudReader.ColumnCount = 2;
            this.tableLayout_cloudReader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50.57471F));
            this.tableLayout_cloudReader.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 49.42529F));
            this.tableLayout_cloudReader.Controls.Add(this.pnl_CloudeReader1, 0, 0);
            this.tableLayout_cloudReader.Controls.Add(this.pnl_CloudeReader2, 1, 0);
            this.tableLayout_cloudReader.Controls.Add(this.pnlCheckBoxes, 0, 1);
            this.tableLayout_cloudReader.Controls.Add(this.pnl_filter_Throttling, 0, 2);
            this.tableLayout_cloudReader.Dock = DockStyle.Fill;
            this.tableLayout_cloudReader.Location = new Point(0, 58);
            this.tableLayout_cloudReader.Margin = new Padding(0);
            this.tableLayout_cloudReader.Name = "tableLayout_cloudReader";
            this.tableLayout_cloudReader.RowCount = 3;
            this.tableLayout_cloudReader.RowStyles.Add(new RowStyle(SizeType.Absolute, 65F));
            this.tableLayout_cloudReader.RowStyles.Add(new RowStyle(SizeType.Absolute, 37F));
            this.tableLayout_cloudReader.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayout_cloudReader.Size = new Size(562, 160);
            this.tableLayout_cloudReader.TabIndex = 15;
            this.tableLayout_cloudReader.Visible = false;
            // 
            // pnl_CloudeReader1
            // 
            this.pnl_CloudeReader1.Controls.Add(this.txtUserName);
            this.pnl_CloudeReader1.Controls.Add(this.lbl_Password);
            this.pnl_CloudeReader1.Controls.Add(this.lbl_UserName);
            this.pnl_CloudeReader1.Controls.Add(this.txtPassword);
            this.pnl_CloudeReader1.Dock = DockStyle.Fill;
            this.pnl_CloudeReader1.Location = new Point(0, 0);
            this.pnl_CloudeReader1.Margin = new Padding(0);
            this.pnl_CloudeReader1.Name = "pnl_CloudeReader1";
            this.pnl_CloudeReader1.Size = new Size(284, 65);
            this.pnl_CloudeReader1.TabIndex = 0;
            // 
            // txtUserName
            // 
            this.txtUserName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtUserName.BackColor = Color.White;
            this.txtUserName.Location = new Point(79, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(200, 21);
            this.txtUserName.TabIndex = 2;
            // 
            // lbl_Password
            // 
            this.lbl_Password.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Password.ForeColor = Color.MidnightBlue;
            this.lbl_Password.Location = new Point(3, 33);
            this.lbl_Password.Name = "lbl_Password";
            this.lbl_Password.Size = new Size(74, 20);
            this.lbl_Password.TabIndex = 10;
            this.lbl_Password.Text = "Password :";
            this.lbl_Password.TextAlign = ContentAlignment.TopRight;
            // 
            // lbl_UserName
            // 
            this.lbl_UserName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_UserName.ForeColor = Color.MidnightBlue;
            this.lbl_UserName.Location = new Point(3, 10);
            this.lbl_UserName.Name = "lbl_UserName";
            this.lbl_UserName.Size = new Size(74, 23);
            this.lbl_UserName.TabIndex = 9;
            this.lbl_UserName.Text = "User Name :";
            this.lbl_UserName.TextAlign = ContentAlignment.TopRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtPassword.BackColor = Color.White;
            this.txtPassword.Location = new Point(79, 37);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new Size(200, 21);
            this.txtPassword.TabIndex = 3;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // pnl_CloudeReader2
            // 
            this.pnl_CloudeReader2.Controls.Add(this.lbl_PortNumber);
            this.pnl_CloudeReader2.Controls.Add(this.lbl_HostName);
            this.pnl_CloudeReader2.Controls.Add(this.txtPortNumber);
            this.pnl_CloudeReader2.Controls.Add(this.txtHostName);
            this.pnl_CloudeReader2.Dock = DockStyle.Fill;
            this.pnl_CloudeReader2.Location = new Point(284, 0);
            this.pnl_CloudeReader2.Margin = new Padding(0);
            this.pnl_CloudeReader2.Name = "pnl_CloudeReader2";
            this.pnl_CloudeReader2.Size = new Size(278, 65);
            this.pnl_CloudeReader2.TabIndex = 1;
            // 
            // lbl_PortNumber
            // 
            this.lbl_PortNumber.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PortNumber.ForeColor = Color.MidnightBlue;
            this.lbl_PortNumber.Location = new Point(3, 37);
            this.lbl_PortNumber.Name = "lbl_PortNumber";
            this.lbl_PortNumber.Size = new Size(92, 19);
            this.lbl_PortNumber.TabIndex = 12;
            this.lbl_PortNumber.Text = "Port Number :";
            this.lbl_PortNumber.TextAlign = ContentAlignment.TopRight;
            // 
            // lbl_HostName
            // 
            this.lbl_HostName.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_HostName.ForeColor = Color.MidnightBlue;
            this.lbl_HostName.Location = new Point(21, 10);
            this.lbl_HostName.Name = "lbl_HostName";
            this.lbl_HostName.Size = new Size(74, 23);
            this.lbl_HostName.TabIndex = 11;
            this.lbl_HostName.Text = "Host Name :";
            this.lbl_HostName.TextAlign = ContentAlignment.TopRight;
            // 
            // txtPortNumber
            // 
            this.txtPortNumber.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtPortNumber.BackColor = Color.White;
            this.txtPortNumber.Location = new Point(96, 36);
            this.txtPortNumber.Name = "txtPortNumber";
            this.txtPortNumber.Size = new Size(168, 21);
            this.txtPortNumber.TabIndex = 4;
            // 
            // txtHostName
            // 
            this.txtHostName.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtHostName.BackColor = Color.White;
            this.txtHostName.Location = new Point(96, 10);
            this.txtHostName.Name = "txtHostName";
            this.txtHostName.Size = new Size(168, 21);
            this.txtHostName.TabIndex = 3;
            // 
            // pnlCheckBoxes
            // 
            this.tableLayout_cloudReader.SetColumnSpan(this.pnlCheckBoxes, 2);
            this.pnlCheckBoxes.Controls.Add(this.checkBox_throttling);
            this.pnlCheckBoxes.Controls.Add(this.checkBox_dateFilter);
            this.pnlCheckBoxes.Controls.Add(this.pnl_Separator2);
            this.pnlCheckBoxes.Controls.Add(this.pnlSeperator1);
            this.pnlCheckBoxes.Dock = DockStyle.Fill;
            this.pnlCheckBoxes.Location = new Point(0, 65);
            this.pnlCheckBoxes.Margin = new Padding(0);
            this.pnlCheckBoxes.Name = "pnlCheckBoxes";
            this.pnlCheckBoxes.Size = new Size(562, 37);
            this.pnlCheckBoxes.TabIndex = 2;
            // 
            // checkBox_throttling
            // 
            this.checkBox_throttling.AutoSize = true;
            this.checkBox_throttling.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_throttling.ForeColor = Color.MidnightBlue;
            this.checkBox_throttling.Location = new Point(302, 7);
            this.checkBox_throttling.Name = "checkBox_throttling";
            this.checkBox_throttling.RightToLeft = RightToLeft.Yes;
            this.checkBox_throttling.Size = new Size(94, 17);
            this.checkBox_throttling.TabIndex = 5;
            this.checkBox_throttling.Text = ":  Throttling ";
            this.checkBox_throttling.UseVisualStyleBackColor = true;
            this.checkBox_throttling.CheckedChanged += new EventHandler(this.checkBox_throttling_CheckedChanged);
            // 
            // checkBox_dateFilter
            // 
            this.checkBox_dateFilter.AutoSize = true;
            this.checkBox_dateFilter.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.checkBox_dateFilter.ForeColor = Color.MidnightBlue;
            this.checkBox_dateFilter.Location = new Point(4, 8);
            this.checkBox_dateFilter.Name = "checkBox_dateFilter";
            this.checkBox_dateFilter.RightToLeft = RightToLeft.Yes;
            this.checkBox_dateFilter.Size = new Size(95, 17);
            this.checkBox_dateFilter.TabIndex = 4;
            this.checkBox_dateFilter.Text = ":  Date filter ";
            this.checkBox_dateFilter.UseVisualStyleBackColor = true;
            this.checkBox_dateFilter.CheckedChanged += new EventHandler(this.checkBox_dateFilter_CheckedChanged);
            // 
            // pnl_Separator2
            // 
            this.pnl_Separator2.BackColor = Color.MidnightBlue;
            this.pnl_Separator2.ForeColor = Color.MidnightBlue;
            this.pnl_Separator2.Location = new Point(3, 27);
            this.pnl_Separator2.Name = "pnl_Separator2";
            this.pnl_Separator2.Size = new Size(532, 1);
            this.pnl_Separator2.TabIndex = 3;
            // 
            // pnlSeperator1
            // 
            this.pnlSeperator1.BackColor = Color.MidnightBlue;
            this.pnlSeperator1.ForeColor = Color.MidnightBlue;
            this.pnlSeperator1.Location = new Point(1, 4);
            this.pnlSeperator1.Name = "pnlSeperator1";
            this.pnlSeperator1.Size = new Size(532, 1);
            this.pnlSeperator1.TabIndex = 2;
            // 
            // pnl_filter_Throttling
            // 
            this.tableLayout_cloudReader.SetColumnSpan(this.pnl_filter_Throttling, 2);
            this.pnl_filter_Throttling.Controls.Add(this.tableLayoutPanel_Filter_Throttling);
            this.pnl_filter_Throttling.Dock = DockStyle.Fill;
            this.pnl_filter_Throttling.Location = new Point(0, 102);
            this.pnl_filter_Throttling.Margin = new Padding(0);
            this.pnl_filter_Throttling.Name = "pnl_filter_Throttling";
            this.pnl_filter_Throttling.Size = new Size(562, 58);
            this.pnl_filter_Throttling.TabIndex = 3;
            // 
            // tableLayoutPanel_Filter_Throttling
            // 
            this.tableLayoutPanel_Filter_Throttling.ColumnCount = 2;
            this.tableLayoutPanel_Filter_Throttling.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 51.93798F));
            this.tableLayoutPanel_Filter_Throttling.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 48.06202F));
            this.tableLayoutPanel_Filter_Throttling.Controls.Add(this.panel_Filter, 0, 0);
            this.tableLayoutPanel_Filter_Throttling.Controls.Add(this.panel_Throttling, 1, 0);
            this.tableLayoutPanel_Filter_Throttling.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Filter_Throttling.Location = new Point(0, 0);
            this.tableLayoutPanel_Filter_Throttling.Name = "tableLayoutPanel_Filter_Throttling";
            this.tableLayoutPanel_Filter_Throttling.RowCount = 1;
            this.tableLayoutPanel_Filter_Throttling.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Filter_Throttling.Size = new Size(562, 58);
            this.tableLayoutPanel_Filter_Throttling.TabIndex = 0;
            // 
            // panel_Filter
            // 
            this.panel_Filter.Controls.Add(this.lbl_date_to);
            this.panel_Filter.Controls.Add(this.label_From);
            this.panel_Filter.Controls.Add(this.dateTimePicker_From);
            this.panel_Filter.Controls.Add(this.dateTimePicker_To);
            this.panel_Filter.Dock = DockStyle.Fill;
            this.panel_Filter.Enabled = false;
            this.panel_Filter.Location = new Point(0, 0);
            this.panel_Filter.Margin = new Padding(0);
            this.panel_Filter.Name = "panel_Filter";
            this.panel_Filter.Size = new Size(291, 58);
            this.panel_Filter.TabIndex = 0;
            // 
            // lbl_date_to
            // 
            this.lbl_date_to.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_date_to.ForeColor = Color.MidnightBlue;
            this.lbl_date_to.Location = new Point(28, 34);
            this.lbl_date_to.Name = "lbl_date_to";
            this.lbl_date_to.Size = new Size(49, 15);
            this.lbl_date_to.TabIndex = 18;
            this.lbl_date_to.Text = "To :";
            this.lbl_date_to.TextAlign = ContentAlignment.TopRight;
            // 
            // label_From
            // 
            this.label_From.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_From.ForeColor = Color.MidnightBlue;
            this.label_From.Location = new Point(28, 7);
            this.label_From.Name = "label_From";
            this.label_From.Size = new Size(49, 15);
            this.label_From.TabIndex = 17;
            this.label_From.Text = "From :";
            this.label_From.TextAlign = ContentAlignment.TopRight;
            // 
            // dateTimePicker_From
            // 
            this.dateTimePicker_From.Location = new Point(79, 4);
            this.dateTimePicker_From.Name = "dateTimePicker_From";
            this.dateTimePicker_From.Size = new Size(194, 21);
            this.dateTimePicker_From.TabIndex = 0;
            this.dateTimePicker_From.ValueChanged += new EventHandler(this.dateTimePicker_From_ValueChanged);
            // 
            // dateTimePicker_To
            // 
            this.dateTimePicker_To.Location = new Point(79, 31);
            this.dateTimePicker_To.Name = "dateTimePicker_To";
            this.dateTimePicker_To.Size = new Size(194, 21);
            this.dateTimePicker_To.TabIndex = 1;
            this.dateTimePicker_To.ValueChanged += new EventHandler(this.dateTimePicker_To_ValueChanged);
            // 
            // panel_Throttling
            // 
            this.panel_Throttling.Controls.Add(this.lblPercent);
            this.panel_Throttling.Controls.Add(this.lbl_BPS);
            this.panel_Throttling.Controls.Add(this.textBox_PERCENT);
            this.panel_Throttling.Controls.Add(this.txtbx_BPS);
            this.panel_Throttling.Dock = DockStyle.Fill;
            this.panel_Throttling.Enabled = false;
            this.panel_Throttling.Location = new Point(291, 0);
            this.panel_Throttling.Margin = new Padding(0);
            this.panel_Throttling.Name = "panel_Throttling";
            this.panel_Throttling.Size = new Size(271, 58);
            this.panel_Throttling.TabIndex = 1;
            // 
            // lblPercent
            // 
            this.lblPercent.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPercent.ForeColor = Color.MidnightBlue;
            this.lblPercent.Location = new Point(2, 28);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new Size(87, 19);
            this.lblPercent.TabIndex = 16;
            this.lblPercent.Text = "Percent :";
            this.lblPercent.TextAlign = ContentAlignment.TopRight;
            // 
            // lbl_BPS
            // 
            this.lbl_BPS.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_BPS.ForeColor = Color.MidnightBlue;
            this.lbl_BPS.Location = new Point(3, 6);
            this.lbl_BPS.Name = "lbl_BPS";
            this.lbl_BPS.Size = new Size(86, 23);
            this.lbl_BPS.TabIndex = 15;
            this.lbl_BPS.Text = "kbps :";
            this.lbl_BPS.TextAlign = ContentAlignment.TopRight;
            // 
            // textBox_PERCENT
            // 
            this.textBox_PERCENT.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.textBox_PERCENT.BackColor = Color.White;
            this.textBox_PERCENT.Location = new Point(92, 31);
            this.textBox_PERCENT.Name = "textBox_PERCENT";
            this.textBox_PERCENT.Size = new Size(162, 21);
            this.textBox_PERCENT.TabIndex = 14;
            // 
            // txtbx_BPS
            // 
            this.txtbx_BPS.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.txtbx_BPS.BackColor = Color.White;
            this.txtbx_BPS.Location = new Point(92, 4);
            this.txtbx_BPS.Name = "txtbx_BPS";
            this.txtbx_BPS.Size = new Size(162, 21);
            this.txtbx_BPS.TabIndex = 13;
            // 
            // tbPageBulk
            // 
            this.tbPageBulk.BackColor = Color.FromArgb(192, 218, 255);
            this.tbPageBulk.Controls.Add(this.tblAddFolderBase);
            this.tbPageBulk.Location = new Point(4, 28);
            this.tbPageBulk.Margin = new Padding(0);
            this.tbPageBulk.Name = "tbPageBulk";
            this.tbPageBulk.Size = new Size(562, 361);
            this.tbPageBulk.TabIndex = 1;
            this.tbPageBulk.Text = "Bulk Mode";
            // 
            // tblAddFolderBase
            // 
            this.tblAddFolderBase.BackColor = Color.FromArgb(228, 237, 254);
            this.tblAddFolderBase.ColumnCount = 2;
            this.tblAddFolderBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblAddFolderBase.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            this.tblAddFolderBase.Controls.Add(this.lblNoteForDup, 0, 3);
            this.tblAddFolderBase.Controls.Add(this.pnlTop, 0, 0);
            this.tblAddFolderBase.Controls.Add(this.tblButtons, 1, 2);
            this.tblAddFolderBase.Controls.Add(this.dgvTempFiles, 0, 2);
            this.tblAddFolderBase.Dock = DockStyle.Fill;
            this.tblAddFolderBase.Location = new Point(0, 0);
            this.tblAddFolderBase.Margin = new Padding(0);
            this.tblAddFolderBase.Name = "tblAddFolderBase";
            this.tblAddFolderBase.RowCount = 4;
            this.tblAddFolderBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tblAddFolderBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tblAddFolderBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblAddFolderBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblAddFolderBase.Size = new Size(562, 361);
            this.tblAddFolderBase.TabIndex = 0;
            // 
            // lblNoteForDup
            // 
            this.lblNoteForDup.AutoSize = true;
            this.lblNoteForDup.ForeColor = Color.Red;
            this.lblNoteForDup.Location = new Point(3, 341);
            this.lblNoteForDup.Name = "lblNoteForDup";
            this.lblNoteForDup.Size = new Size(177, 13);
            this.lblNoteForDup.TabIndex = 14;
            this.lblNoteForDup.Text = "Note : Duplicate files will be skipped";
            this.lblNoteForDup.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pnlTop
            // 
            this.pnlTop.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlTop.BackgroundImageLayout = ImageLayout.Stretch;
            this.tblAddFolderBase.SetColumnSpan(this.pnlTop, 2);
            this.pnlTop.Controls.Add(this.lblSelectFolder);
            this.pnlTop.Dock = DockStyle.Fill;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Margin = new Padding(0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new Size(562, 22);
            this.pnlTop.TabIndex = 2;
            // 
            // lblSelectFolder
            // 
            this.lblSelectFolder.AutoSize = true;
            this.lblSelectFolder.BackColor = Color.Transparent;
            this.lblSelectFolder.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectFolder.ForeColor = Color.White;
            this.lblSelectFolder.Location = new Point(4, 4);
            this.lblSelectFolder.Name = "lblSelectFolder";
            this.lblSelectFolder.Size = new Size(93, 13);
            this.lblSelectFolder.TabIndex = 67;
            this.lblSelectFolder.Text = "Select Folder";
            // 
            // tblButtons
            // 
            this.tblButtons.ColumnCount = 1;
            this.tblButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblButtons.Controls.Add(this.pnlAddFileBtn, 0, 0);
            this.tblButtons.Controls.Add(this.pnlAddFolder, 0, 2);
            this.tblButtons.Controls.Add(this.pnlRemoveBtn, 0, 4);
            this.tblButtons.Dock = DockStyle.Fill;
            this.tblButtons.Location = new Point(452, 32);
            this.tblButtons.Margin = new Padding(0);
            this.tblButtons.Name = "tblButtons";
            this.tblButtons.RowCount = 6;
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblButtons.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblButtons.Size = new Size(110, 309);
            this.tblButtons.TabIndex = 3;
            // 
            // pnlAddFileBtn
            // 
            this.pnlAddFileBtn.Controls.Add(this.btnAddFileFolder);
            this.pnlAddFileBtn.Dock = DockStyle.Fill;
            this.pnlAddFileBtn.Location = new Point(0, 0);
            this.pnlAddFileBtn.Margin = new Padding(0);
            this.pnlAddFileBtn.Name = "pnlAddFileBtn";
            this.pnlAddFileBtn.Size = new Size(110, 30);
            this.pnlAddFileBtn.TabIndex = 4;
            // 
            // btnAddFileFolder
            // 
            this.btnAddFileFolder.Anchor = AnchorStyles.None;
            this.btnAddFileFolder.BackColor = SystemColors.Control;
            this.btnAddFileFolder.FlatStyle = FlatStyle.Flat;
            this.btnAddFileFolder.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFileFolder.ForeColor = Color.MidnightBlue;
            this.btnAddFileFolder.Location = new Point(10, 0);
            this.btnAddFileFolder.Name = "btnAddFileFolder";
            this.btnAddFileFolder.Size = new Size(90, 24);
            this.btnAddFileFolder.TabIndex = 3;
            this.btnAddFileFolder.Text = "Add File";
            this.btnAddFileFolder.UseVisualStyleBackColor = false;
            this.btnAddFileFolder.Click += new EventHandler(this.btnAddFileFolder_Click);
            // 
            // pnlAddFolder
            // 
            this.pnlAddFolder.Controls.Add(this.btnAddFolder);
            this.pnlAddFolder.Dock = DockStyle.Fill;
            this.pnlAddFolder.Location = new Point(0, 40);
            this.pnlAddFolder.Margin = new Padding(0);
            this.pnlAddFolder.Name = "pnlAddFolder";
            this.pnlAddFolder.Size = new Size(110, 30);
            this.pnlAddFolder.TabIndex = 5;
            // 
            // btnAddFolder
            // 
            this.btnAddFolder.Anchor = AnchorStyles.None;
            this.btnAddFolder.BackColor = SystemColors.Control;
            this.btnAddFolder.FlatStyle = FlatStyle.Flat;
            this.btnAddFolder.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFolder.ForeColor = Color.MidnightBlue;
            this.btnAddFolder.Location = new Point(10, 0);
            this.btnAddFolder.Name = "btnAddFolder";
            this.btnAddFolder.Size = new Size(90, 24);
            this.btnAddFolder.TabIndex = 1;
            this.btnAddFolder.Text = "Add Folder";
            this.btnAddFolder.UseVisualStyleBackColor = false;
            this.btnAddFolder.Click += new EventHandler(this.btnAddFolder_Click);
            // 
            // pnlRemoveBtn
            // 
            this.pnlRemoveBtn.Controls.Add(this.btnRemoveFile);
            this.pnlRemoveBtn.Dock = DockStyle.Fill;
            this.pnlRemoveBtn.Location = new Point(0, 80);
            this.pnlRemoveBtn.Margin = new Padding(0);
            this.pnlRemoveBtn.Name = "pnlRemoveBtn";
            this.pnlRemoveBtn.Size = new Size(110, 30);
            this.pnlRemoveBtn.TabIndex = 6;
            // 
            // btnRemoveFile
            // 
            this.btnRemoveFile.Anchor = AnchorStyles.None;
            this.btnRemoveFile.BackColor = SystemColors.Control;
            this.btnRemoveFile.FlatStyle = FlatStyle.Flat;
            this.btnRemoveFile.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveFile.ForeColor = Color.MidnightBlue;
            this.btnRemoveFile.Location = new Point(10, 0);
            this.btnRemoveFile.Name = "btnRemoveFile";
            this.btnRemoveFile.Size = new Size(90, 24);
            this.btnRemoveFile.TabIndex = 2;
            this.btnRemoveFile.Text = "Remove";
            this.btnRemoveFile.UseVisualStyleBackColor = false;
            this.btnRemoveFile.Click += new EventHandler(this.RemoveFile_Click);
            // 
            // dgvTempFiles
            // 
            this.dgvTempFiles.AllowUserToAddRows = false;
            this.dgvTempFiles.AllowUserToDeleteRows = false;
            this.dgvTempFiles.AllowUserToResizeRows = false;
            this.dgvTempFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvTempFiles.BackgroundColor = Color.White;
            this.dgvTempFiles.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = Color.AliceBlue;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvTempFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvTempFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTempFiles.Dock = DockStyle.Fill;
            this.dgvTempFiles.EnableHeadersVisualStyles = false;
            this.dgvTempFiles.GridColor = Color.FromArgb(190, 218, 255);
            this.dgvTempFiles.Location = new Point(0, 32);
            this.dgvTempFiles.Margin = new Padding(0);
            this.dgvTempFiles.Name = "dgvTempFiles";
            this.dgvTempFiles.RowHeadersVisible = false;
            this.dgvTempFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvTempFiles.Size = new Size(452, 309);
            this.dgvTempFiles.TabIndex = 15;
            this.dgvTempFiles.RowsAdded += new DataGridViewRowsAddedEventHandler(this.dgvTempFiles_RowsAdded);
            this.dgvTempFiles.RowsRemoved += new DataGridViewRowsRemovedEventHandler(this.dgvTempFiles_RowsRemoved);
            this.dgvTempFiles.MouseEnter += new EventHandler(this.dgvTempFiles_MouseEnter);
            // 
            // tbPageFind
            // 
            this.tbPageFind.Controls.Add(this.tlpFinder);
            this.tbPageFind.Location = new Point(4, 28);
            this.tbPageFind.Margin = new Padding(0);
            this.tbPageFind.Name = "tbPageFind";
            this.tbPageFind.Size = new Size(562, 361);
            this.tbPageFind.TabIndex = 2;
            this.tbPageFind.Text = "Find";
            this.tbPageFind.UseVisualStyleBackColor = true;
            this.tbPageFind.Click += new EventHandler(this.tbPageFind_Click);
            this.tbPageFind.Enter += new EventHandler(this.tbPageFind_Enter);
            // 
            // tlpFinder
            // 
            this.tlpFinder.ColumnCount = 4;
            this.tlpFinder.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tlpFinder.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpFinder.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tlpFinder.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tlpFinder.Controls.Add(this.pcSearching, 0, 5);
            this.tlpFinder.Controls.Add(this.cbIncrediMail, 2, 3);
            this.tlpFinder.Controls.Add(this.cbBAT, 1, 3);
            this.tlpFinder.Controls.Add(this.cbEDB, 0, 3);
            this.tlpFinder.Controls.Add(this.cbMSG, 3, 2);
            this.tlpFinder.Controls.Add(this.cbEudora, 2, 2);
            this.tlpFinder.Controls.Add(this.cbOlm, 1, 2);
            this.tlpFinder.Controls.Add(this.cbOST, 0, 2);
            this.tlpFinder.Controls.Add(this.cbDBX, 1, 1);
            this.tlpFinder.Controls.Add(this.cbPST, 0, 1);
            this.tlpFinder.Controls.Add(this.btnSearching, 3, 4);
            this.tlpFinder.Controls.Add(this.dgvSearchFiles, 0, 6);
            this.tlpFinder.Controls.Add(this.sysPanel1, 0, 0);
            this.tlpFinder.Controls.Add(this.pnlCcbDrives, 0, 4);
            this.tlpFinder.Controls.Add(this.cbLotusNotes, 2, 1);
            this.tlpFinder.Controls.Add(this.cbEML, 3, 1);
            this.tlpFinder.Controls.Add(this.cbMBOX, 3, 3);
            this.tlpFinder.Controls.Add(this.pnlSearching, 2, 4);
            this.tlpFinder.Dock = DockStyle.Fill;
            this.tlpFinder.Location = new Point(0, 0);
            this.tlpFinder.Margin = new Padding(0);
            this.tlpFinder.Name = "tlpFinder";
            this.tlpFinder.RowCount = 7;
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 8F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 10F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 2F));
            this.tlpFinder.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tlpFinder.Size = new Size(562, 361);
            this.tlpFinder.TabIndex = 0;
            // 
            // pcSearching
            // 
            this.pcSearching.BackgroundImageLayout = ImageLayout.Stretch;
            this.tlpFinder.SetColumnSpan(this.pcSearching, 4);
            this.pcSearching.Dock = DockStyle.Bottom;
            this.pcSearching.Image = ((Image)(resources.GetObject("pcSearching.Image")));
            this.pcSearching.Location = new Point(0, 177);
            this.pcSearching.Margin = new Padding(0);
            this.pcSearching.Name = "pcSearching";
            this.pcSearching.Size = new Size(562, 2);
            this.pcSearching.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pcSearching.TabIndex = 31;
            this.pcSearching.TabStop = false;
            this.pcSearching.Visible = false;
            // 
            // cbIncrediMail
            // 
            this.cbIncrediMail.Anchor = AnchorStyles.Left;
            this.cbIncrediMail.AutoSize = true;
            this.cbIncrediMail.FlatStyle = FlatStyle.Flat;
            this.cbIncrediMail.Font = new Font("Tahoma", 7F);
            this.cbIncrediMail.Location = new Point(308, 110);
            this.cbIncrediMail.Margin = new Padding(0);
            this.cbIncrediMail.Name = "cbIncrediMail";
            this.cbIncrediMail.Size = new Size(115, 16);
            this.cbIncrediMail.TabIndex = 11;
            this.cbIncrediMail.Text = "IncrediMail 2.0(.imm)";
            this.cbIncrediMail.UseVisualStyleBackColor = true;
            // 
            // cbBAT
            // 
            this.cbBAT.Anchor = AnchorStyles.Left;
            this.cbBAT.AutoSize = true;
            this.cbBAT.FlatStyle = FlatStyle.Flat;
            this.cbBAT.Font = new Font("Tahoma", 7F);
            this.cbBAT.Location = new Point(168, 110);
            this.cbBAT.Margin = new Padding(0);
            this.cbBAT.Name = "cbBAT";
            this.cbBAT.Size = new Size(131, 16);
            this.cbBAT.TabIndex = 10;
            this.cbBAT.Text = "The BAT! Database(.tbb)";
            this.cbBAT.UseVisualStyleBackColor = true;
            // 
            // cbEDB
            // 
            this.cbEDB.Anchor = AnchorStyles.Left;
            this.cbEDB.AutoSize = true;
            this.cbEDB.FlatStyle = FlatStyle.Flat;
            this.cbEDB.Font = new Font("Tahoma", 7F);
            this.cbEDB.Location = new Point(0, 110);
            this.cbEDB.Margin = new Padding(0);
            this.cbEDB.Name = "cbEDB";
            this.cbEDB.Size = new Size(143, 16);
            this.cbEDB.TabIndex = 9;
            this.cbEDB.Text = "MS Exchange Server(.edb)";
            this.cbEDB.UseVisualStyleBackColor = true;
            // 
            // cbMSG
            // 
            this.cbMSG.Anchor = AnchorStyles.Left;
            this.cbMSG.AutoSize = true;
            this.cbMSG.FlatStyle = FlatStyle.Flat;
            this.cbMSG.Font = new Font("Tahoma", 7F);
            this.cbMSG.Location = new Point(448, 74);
            this.cbMSG.Margin = new Padding(0);
            this.cbMSG.Name = "cbMSG";
            this.cbMSG.Size = new Size(71, 16);
            this.cbMSG.TabIndex = 8;
            this.cbMSG.Text = "MSG(.msg)";
            this.cbMSG.UseVisualStyleBackColor = true;
            // 
            // cbEudora
            // 
            this.cbEudora.Anchor = AnchorStyles.Left;
            this.cbEudora.AutoSize = true;
            this.cbEudora.FlatStyle = FlatStyle.Flat;
            this.cbEudora.Font = new Font("Tahoma", 7F);
            this.cbEudora.Location = new Point(308, 74);
            this.cbEudora.Margin = new Padding(0);
            this.cbEudora.Name = "cbEudora";
            this.cbEudora.Size = new Size(127, 16);
            this.cbEudora.TabIndex = 7;
            this.cbEudora.Text = "Eudora Database(.mbx)";
            this.cbEudora.UseVisualStyleBackColor = true;
            // 
            // cbOlm
            // 
            this.cbOlm.Anchor = AnchorStyles.Left;
            this.cbOlm.AutoSize = true;
            this.cbOlm.FlatStyle = FlatStyle.Flat;
            this.cbOlm.Font = new Font("Tahoma", 7F);
            this.cbOlm.Location = new Point(168, 74);
            this.cbOlm.Margin = new Padding(0);
            this.cbOlm.Name = "cbOlm";
            this.cbOlm.Size = new Size(123, 16);
            this.cbOlm.TabIndex = 6;
            this.cbOlm.Text = "MS Outlook Mac(.olm)";
            this.cbOlm.UseVisualStyleBackColor = true;
            // 
            // cbOST
            // 
            this.cbOST.Anchor = AnchorStyles.Left;
            this.cbOST.AutoSize = true;
            this.cbOST.FlatStyle = FlatStyle.Flat;
            this.cbOST.Font = new Font("Tahoma", 7F);
            this.cbOST.Location = new Point(0, 74);
            this.cbOST.Margin = new Padding(0);
            this.cbOST.Name = "cbOST";
            this.cbOST.Size = new Size(159, 16);
            this.cbOST.TabIndex = 5;
            this.cbOST.Text = "Exchange Offline Storage(.ost)";
            this.cbOST.UseVisualStyleBackColor = true;
            // 
            // cbDBX
            // 
            this.cbDBX.Anchor = AnchorStyles.Left;
            this.cbDBX.AutoSize = true;
            this.cbDBX.FlatStyle = FlatStyle.Flat;
            this.cbDBX.Font = new Font("Tahoma", 7F);
            this.cbDBX.Location = new Point(168, 38);
            this.cbDBX.Margin = new Padding(0);
            this.cbDBX.Name = "cbDBX";
            this.cbDBX.Size = new Size(123, 16);
            this.cbDBX.TabIndex = 2;
            this.cbDBX.Text = "Outlook Express(.dbx)";
            this.cbDBX.UseVisualStyleBackColor = true;
            // 
            // cbPST
            // 
            this.cbPST.Anchor = AnchorStyles.Left;
            this.cbPST.AutoSize = true;
            this.cbPST.FlatStyle = FlatStyle.Flat;
            this.cbPST.Font = new Font("Tahoma", 7F);
            this.cbPST.Location = new Point(0, 38);
            this.cbPST.Margin = new Padding(0);
            this.cbPST.Name = "cbPST";
            this.cbPST.Size = new Size(99, 16);
            this.cbPST.TabIndex = 1;
            this.cbPST.Text = "MS Outlook(.pst)";
            this.cbPST.UseVisualStyleBackColor = true;
            // 
            // btnSearching
            // 
            this.btnSearching.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.btnSearching.FlatStyle = FlatStyle.Flat;
            this.btnSearching.Location = new Point(451, 139);
            this.btnSearching.Name = "btnSearching";
            this.btnSearching.Size = new Size(108, 30);
            this.btnSearching.TabIndex = 13;
            this.btnSearching.Text = "Search";
            this.btnSearching.UseVisualStyleBackColor = true;
            this.btnSearching.Click += new EventHandler(this.btnSearch_Click);
            // 
            // dgvSearchFiles
            // 
            this.dgvSearchFiles.AllowUserToAddRows = false;
            this.dgvSearchFiles.AllowUserToDeleteRows = false;
            this.dgvSearchFiles.AllowUserToResizeRows = false;
            this.dgvSearchFiles.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSearchFiles.BackgroundColor = Color.White;
            this.dgvSearchFiles.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = Color.AliceBlue;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
            this.dgvSearchFiles.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSearchFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSearchFiles.Columns.AddRange(new DataGridViewColumn[] {
            this.SelectAll,
            this.FileName,
            this.FilePath,
            this.Type,
            this.FileSize});
            this.tlpFinder.SetColumnSpan(this.dgvSearchFiles, 4);
            this.dgvSearchFiles.Dock = DockStyle.Fill;
            this.dgvSearchFiles.EnableHeadersVisualStyles = false;
            this.dgvSearchFiles.GridColor = Color.FromArgb(190, 218, 255);
            this.dgvSearchFiles.Location = new Point(0, 179);
            this.dgvSearchFiles.Margin = new Padding(0);
            this.dgvSearchFiles.Name = "dgvSearchFiles";
            this.dgvSearchFiles.ReadOnly = true;
            this.dgvSearchFiles.RowHeadersVisible = false;
            this.dgvSearchFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvSearchFiles.Size = new Size(562, 182);
            this.dgvSearchFiles.TabIndex = 14;
            this.dgvSearchFiles.Click += new EventHandler(this.dgvSearchFiles_Click);
            // 
            // sysPanel1
            // 
            this.tlpFinder.SetColumnSpan(this.sysPanel1, 4);
            this.sysPanel1.Controls.Add(this.pnlSelectType);
            this.sysPanel1.Dock = DockStyle.Fill;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new Point(0, 0);
            this.sysPanel1.Margin = new Padding(0, 0, 0, 4);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel1.Size = new Size(562, 24);
            this.sysPanel1.TabIndex = 18;
            // 
            // pnlSelectType
            // 
            this.pnlSelectType.BackColor = Color.Transparent;
            this.pnlSelectType.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlSelectType.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlSelectType.Controls.Add(this.lblSelectType);
            this.pnlSelectType.Dock = DockStyle.Fill;
            this.pnlSelectType.DoubleBuffer = false;
            this.pnlSelectType.IsCurledEdge = false;
            this.pnlSelectType.Location = new Point(0, 0);
            this.pnlSelectType.Margin = new Padding(0);
            this.pnlSelectType.Movable = true;
            this.pnlSelectType.Name = "pnlSelectType";
            this.pnlSelectType.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlSelectType.Size = new Size(562, 24);
            this.pnlSelectType.TabIndex = 1;
            // 
            // lblSelectType
            // 
            this.lblSelectType.AutoSize = true;
            this.lblSelectType.BackColor = Color.Transparent;
            this.lblSelectType.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblSelectType.ForeColor = Color.White;
            this.lblSelectType.Location = new Point(3, 4);
            this.lblSelectType.Margin = new Padding(0);
            this.lblSelectType.Movable = true;
            this.lblSelectType.Name = "lblSelectType";
            this.lblSelectType.Size = new Size(102, 13);
            this.lblSelectType.TabIndex = 66;
            this.lblSelectType.Text = "Select Type(s)";
            // 
            // pnlCcbDrives
            // 
            this.pnlCcbDrives.Controls.Add(this.cbAllDrives);
            this.pnlCcbDrives.DoubleBuffer = false;
            this.pnlCcbDrives.IsCurledEdge = false;
            this.pnlCcbDrives.Location = new Point(3, 139);
            this.pnlCcbDrives.Movable = false;
            this.pnlCcbDrives.Name = "pnlCcbDrives";
            this.pnlCcbDrives.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlCcbDrives.Size = new Size(162, 30);
            this.pnlCcbDrives.TabIndex = 19;
            // 
            // cbAllDrives
            // 
            checkBoxProperties1.AutoSize = true;
            checkBoxProperties1.FlatStyle = FlatStyle.Flat;
            checkBoxProperties1.ForeColor = SystemColors.ControlText;
            checkBoxProperties1.TextAlign = ContentAlignment.TopCenter;
            this.cbAllDrives.CheckBoxProperties = checkBoxProperties1;
            this.cbAllDrives.DisplayMember = "Text";
            this.cbAllDrives.DisplayMemberSingleItem = " ";
            this.cbAllDrives.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAllDrives.FormattingEnabled = true;
            this.cbAllDrives.Location = new Point(3, 6);
            this.cbAllDrives.Margin = new Padding(0);
            this.cbAllDrives.MaxDropDownItems = 12;
            this.cbAllDrives.Name = "cbAllDrives";
            this.cbAllDrives.Size = new Size(142, 21);
            this.cbAllDrives.TabIndex = 3;
            this.cbAllDrives.CheckBoxCheckedChanged += new EventHandler(this.cbAllDrives_CheckBoxCheckedChanged);
            this.cbAllDrives.Click += new EventHandler(this.cbAllDrives_Click);
            // 
            // cbLotusNotes
            // 
            this.cbLotusNotes.Anchor = AnchorStyles.Left;
            this.cbLotusNotes.AutoSize = true;
            this.cbLotusNotes.FlatStyle = FlatStyle.Flat;
            this.cbLotusNotes.Font = new Font("Tahoma", 7F);
            this.cbLotusNotes.Location = new Point(308, 38);
            this.cbLotusNotes.Margin = new Padding(0);
            this.cbLotusNotes.Name = "cbLotusNotes";
            this.cbLotusNotes.Size = new Size(97, 16);
            this.cbLotusNotes.TabIndex = 4;
            this.cbLotusNotes.Text = "Lotus Notes(.nsf)";
            this.cbLotusNotes.UseVisualStyleBackColor = true;
            // 
            // cbEML
            // 
            this.cbEML.Anchor = AnchorStyles.Left;
            this.cbEML.AutoSize = true;
            this.cbEML.FlatStyle = FlatStyle.Flat;
            this.cbEML.Font = new Font("Tahoma", 7F);
            this.cbEML.Location = new Point(448, 38);
            this.cbEML.Margin = new Padding(0);
            this.cbEML.Name = "cbEML";
            this.cbEML.Size = new Size(66, 16);
            this.cbEML.TabIndex = 12;
            this.cbEML.Text = "EML(.eml)";
            this.cbEML.UseVisualStyleBackColor = true;
            // 
            // cbMBOX
            // 
            this.cbMBOX.Anchor = AnchorStyles.Left;
            this.cbMBOX.AutoSize = true;
            this.cbMBOX.FlatStyle = FlatStyle.Flat;
            this.cbMBOX.Font = new Font("Tahoma", 7F);
            this.cbMBOX.Location = new Point(448, 110);
            this.cbMBOX.Margin = new Padding(0);
            this.cbMBOX.Name = "cbMBOX";
            this.cbMBOX.Size = new Size(85, 16);
            this.cbMBOX.TabIndex = 3;
            this.cbMBOX.Text = "MBOX(.mbox)";
            this.cbMBOX.UseVisualStyleBackColor = true;
            this.cbMBOX.Visible = false;
            // 
            // pnlSearching
            // 
            this.pnlSearching.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlSearching.Location = new Point(389, 136);
            this.pnlSearching.Margin = new Padding(0);
            this.pnlSearching.Name = "pnlSearching";
            this.pnlSearching.Size = new Size(59, 36);
            this.pnlSearching.TabIndex = 21;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.Transparent;
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnAddFile);
            this.pnlFooter.Dock = DockStyle.Fill;
            this.pnlFooter.Location = new Point(0, 393);
            this.pnlFooter.Margin = new Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(570, 30);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = Color.MidnightBlue;
            this.btnCancel.Location = new Point(492, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddFile.BackColor = SystemColors.Control;
            this.btnAddFile.DialogResult = DialogResult.OK;
            this.btnAddFile.FlatStyle = FlatStyle.Flat;
            this.btnAddFile.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAddFile.ForeColor = Color.MidnightBlue;
            this.btnAddFile.Location = new Point(409, 4);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new Size(75, 23);
            this.btnAddFile.TabIndex = 2;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.UseVisualStyleBackColor = false;
            this.btnAddFile.Click += new EventHandler(this.btnAddFile_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel1.Controls.Add(this.checkBox1, 3, 3);
            this.tableLayoutPanel1.Controls.Add(this.checkBox2, 2, 3);
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new Size(200, 100);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // checkBox1
            // 
            this.checkBox1.Anchor = AnchorStyles.Left;
            this.checkBox1.AutoSize = true;
            this.checkBox1.FlatStyle = FlatStyle.Flat;
            this.checkBox1.Font = new Font("Tahoma", 7F);
            this.checkBox1.Location = new Point(160, 72);
            this.checkBox1.Margin = new Padding(0);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(40, 16);
            this.checkBox1.TabIndex = 12;
            this.checkBox1.Text = "EML(.eml)";
            this.checkBox1.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.Anchor = AnchorStyles.Left;
            this.checkBox2.AutoSize = true;
            this.checkBox2.FlatStyle = FlatStyle.Flat;
            this.checkBox2.Font = new Font("Tahoma", 7F);
            this.checkBox2.Location = new Point(110, 72);
            this.checkBox2.Margin = new Padding(0);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(50, 16);
            this.checkBox2.TabIndex = 11;
            this.checkBox2.Text = "IncrediMail 2.0(.imm)";
            this.checkBox2.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox3
            // 
            this.checkBox3.Anchor = AnchorStyles.Left;
            this.checkBox3.AutoSize = true;
            this.checkBox3.FlatStyle = FlatStyle.Flat;
            this.checkBox3.Font = new Font("Tahoma", 7F);
            this.checkBox3.Location = new Point(60, 42);
            this.checkBox3.Margin = new Padding(0);
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.Size = new Size(50, 16);
            this.checkBox3.TabIndex = 10;
            this.checkBox3.Text = "The BAT! Database(.tbb)";
            this.checkBox3.UseVisualStyleBackColor = true;
            // 
            // SelectAll
            // 
            this.SelectAll.FillWeight = 20.30457F;
            this.SelectAll.HeaderText = " ";
            this.SelectAll.Name = "SelectAll";
            this.SelectAll.ReadOnly = true;
            // 
            // FileName
            // 
            this.FileName.FillWeight = 126.5651F;
            this.FileName.HeaderText = "File Name";
            this.FileName.Name = "FileName";
            this.FileName.ReadOnly = true;
            this.FileName.Resizable = DataGridViewTriState.True;
            // 
            // FilePath
            // 
            this.FilePath.FillWeight = 126.5651F;
            this.FilePath.HeaderText = "File Path";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            // 
            // Type
            // 
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            // 
            // FileSize
            // 
            this.FileSize.FillWeight = 126.5651F;
            this.FileSize.HeaderText = "File Size";
            this.FileSize.Name = "FileSize";
            this.FileSize.ReadOnly = true;
            // 
            // AddFile
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb(228, 237, 254);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(572, 425);
            this.Controls.Add(this.pnlMail);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = CLASS_NAME;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = CLASS_NAME;
            this.Load += new EventHandler(this.AddFile_Load);
            this.FormClosing += new FormClosingEventHandler(this.AddFile_FormClosing);
            this.pnlMail.ResumeLayout(false);
            this.tblMainBase.ResumeLayout(false);
            this.tabCntrlAddFiles.ResumeLayout(false);
            this.tbPageAddFile.ResumeLayout(false);
            this.tableLayout_Main.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.tableLayout_Body.ResumeLayout(false);
            this.tableLayout_Body.PerformLayout();
            this.grbScanMode.ResumeLayout(false);
            this.grbScanMode.PerformLayout();
            this.pnlSelectFileBtn.ResumeLayout(false);
            this.pnlSelectFileBtn.PerformLayout();
            this.tableLayout_cloudReader.ResumeLayout(false);
            this.pnl_CloudeReader1.ResumeLayout(false);
            this.pnl_CloudeReader1.PerformLayout();
            this.pnl_CloudeReader2.ResumeLayout(false);
            this.pnl_CloudeReader2.PerformLayout();
            this.pnlCheckBoxes.ResumeLayout(false);
            this.pnlCheckBoxes.PerformLayout();
            this.pnl_filter_Throttling.ResumeLayout(false);
            this.tableLayoutPanel_Filter_Throttling.ResumeLayout(false);
            this.panel_Filter.ResumeLayout(false);
            this.panel_Throttling.ResumeLayout(false);
            this.panel_Throttling.PerformLayout();
            this.tbPageBulk.ResumeLayout(false);
            this.tblAddFolderBase.ResumeLayout(false);
            this.tblAddFolderBase.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.tblButtons.ResumeLayout(false);
            this.pnlAddFileBtn.ResumeLayout(false);
            this.pnlAddFolder.ResumeLayout(false);
            this.pnlRemoveBtn.ResumeLayout(false);
            ((ISupportInitialize)(this.dgvTempFiles)).EndInit();
            this.tbPageFind.ResumeLayout(false);
            this.tlpFinder.ResumeLayout(false);
            this.tlpFinder.PerformLayout();
            ((ISupportInitialize)(this.pcSearching)).EndInit();
            ((ISupportInitialize)(this.dgvSearchFiles)).EndInit();
            this.sysPanel1.ResumeLayout(false);
            this.pnlSelectType.ResumeLayout(false);
            this.pnlSelectType.PerformLayout();
            this.pnlCcbDrives.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}

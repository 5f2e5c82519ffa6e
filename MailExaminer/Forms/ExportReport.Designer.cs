namespace MailExaminer.Forms
{
    partial class ExportReport
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportReport));
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Header = new SysFramework.Tools.SysPanel.SysPanel();
            this.label_Title = new SysFramework.Tools.SysLabel.SysLabel();
            this.panel_Count = new System.Windows.Forms.Panel();
            this.label_FailedCnt = new System.Windows.Forms.Label();
            this.label_FailedItemCnt = new System.Windows.Forms.Label();
            this.label_SuccessCnt = new System.Windows.Forms.Label();
            this.label_SuccessItemCnt = new System.Windows.Forms.Label();
            this.label_TotalItemCnt = new System.Windows.Forms.Label();
            this.label_TotalItems = new System.Windows.Forms.Label();
            this.panel_Bottom = new System.Windows.Forms.Panel();
            this.button_ExportCSV = new System.Windows.Forms.Button();
            this.button_Close = new System.Windows.Forms.Button();
            this.tabControl_ExportReport = new System.Windows.Forms.TabControl();
            this.tabPage_LongPath = new System.Windows.Forms.TabPage();
            this.tableLayout_LongPath = new System.Windows.Forms.TableLayoutPanel();
            this.pnlNote = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.sysDataGridView_LongPath = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.lblLongTabTotalItemCountVal = new System.Windows.Forms.Label();
            this.lblLongTabItemCount = new System.Windows.Forms.Label();
            this.tabPage_ExportedPath = new System.Windows.Forms.TabPage();
            this.tableLayout_SelectedExportLocation = new System.Windows.Forms.TableLayoutPanel();
            this.dataGridView_Report = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.pnlSelectedExpLocStatus = new System.Windows.Forms.Panel();
            this.lblSelectedExportLocItemCountVal = new System.Windows.Forms.Label();
            this.lblSelectedExportLocItemCount = new System.Windows.Forms.Label();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Header.SuspendLayout();
            this.panel_Count.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.tabControl_ExportReport.SuspendLayout();
            this.tabPage_LongPath.SuspendLayout();
            this.tableLayout_LongPath.SuspendLayout();
            this.pnlNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridView_LongPath)).BeginInit();
            this.pnlStatus.SuspendLayout();
            this.tabPage_ExportedPath.SuspendLayout();
            this.tableLayout_SelectedExportLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Report)).BeginInit();
            this.pnlSelectedExpLocStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Header, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Count, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Bottom, 0, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.tabControl_ExportReport, 0, 2);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 4;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 51.92308F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 48.07692F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 441F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(672, 522);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // panel_Header
            // 
            this.panel_Header.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.panel_Header.Controls.Add(this.label_Title);
            this.panel_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Header.DoubleBuffer = false;
            this.panel_Header.IsCurledEdge = false;
            this.panel_Header.Location = new System.Drawing.Point(0, 0);
            this.panel_Header.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Header.Movable = true;
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.panel_Header.Size = new System.Drawing.Size(672, 27);
            this.panel_Header.TabIndex = 0;
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.BackColor = System.Drawing.Color.Transparent;
            this.label_Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.ForeColor = System.Drawing.Color.White;
            this.label_Title.Location = new System.Drawing.Point(3, 6);
            this.label_Title.Movable = true;
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(95, 14);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Export Report";
            // 
            // panel_Count
            // 
            this.panel_Count.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.panel_Count.Controls.Add(this.label_FailedCnt);
            this.panel_Count.Controls.Add(this.label_FailedItemCnt);
            this.panel_Count.Controls.Add(this.label_SuccessCnt);
            this.panel_Count.Controls.Add(this.label_SuccessItemCnt);
            this.panel_Count.Controls.Add(this.label_TotalItemCnt);
            this.panel_Count.Controls.Add(this.label_TotalItems);
            this.panel_Count.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Count.Location = new System.Drawing.Point(0, 27);
            this.panel_Count.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Count.Name = "panel_Count";
            this.panel_Count.Size = new System.Drawing.Size(672, 25);
            this.panel_Count.TabIndex = 1;
            // 
            // label_FailedCnt
            // 
            this.label_FailedCnt.AutoSize = true;
            this.label_FailedCnt.Location = new System.Drawing.Point(642, 5);
            this.label_FailedCnt.Name = "label_FailedCnt";
            this.label_FailedCnt.Size = new System.Drawing.Size(13, 13);
            this.label_FailedCnt.TabIndex = 5;
            this.label_FailedCnt.Text = "0";
            // 
            // label_FailedItemCnt
            // 
            this.label_FailedItemCnt.AutoSize = true;
            this.label_FailedItemCnt.Location = new System.Drawing.Point(567, 5);
            this.label_FailedItemCnt.Name = "label_FailedItemCnt";
            this.label_FailedItemCnt.Size = new System.Drawing.Size(72, 13);
            this.label_FailedItemCnt.TabIndex = 4;
            this.label_FailedItemCnt.Text = "Failed count :";
            // 
            // label_SuccessCnt
            // 
            this.label_SuccessCnt.AutoSize = true;
            this.label_SuccessCnt.Location = new System.Drawing.Point(377, 5);
            this.label_SuccessCnt.Name = "label_SuccessCnt";
            this.label_SuccessCnt.Size = new System.Drawing.Size(13, 13);
            this.label_SuccessCnt.TabIndex = 3;
            this.label_SuccessCnt.Text = "0";
            // 
            // label_SuccessItemCnt
            // 
            this.label_SuccessItemCnt.AutoSize = true;
            this.label_SuccessItemCnt.Location = new System.Drawing.Point(291, 5);
            this.label_SuccessItemCnt.Name = "label_SuccessItemCnt";
            this.label_SuccessItemCnt.Size = new System.Drawing.Size(82, 13);
            this.label_SuccessItemCnt.TabIndex = 2;
            this.label_SuccessItemCnt.Text = "Success count :";
            // 
            // label_TotalItemCnt
            // 
            this.label_TotalItemCnt.AutoSize = true;
            this.label_TotalItemCnt.Location = new System.Drawing.Point(99, 5);
            this.label_TotalItemCnt.Name = "label_TotalItemCnt";
            this.label_TotalItemCnt.Size = new System.Drawing.Size(13, 13);
            this.label_TotalItemCnt.TabIndex = 1;
            this.label_TotalItemCnt.Text = "0";
            // 
            // label_TotalItems
            // 
            this.label_TotalItems.AutoSize = true;
            this.label_TotalItems.Location = new System.Drawing.Point(3, 5);
            this.label_TotalItems.Name = "label_TotalItems";
            this.label_TotalItems.Size = new System.Drawing.Size(91, 13);
            this.label_TotalItems.TabIndex = 0;
            this.label_TotalItems.Text = "Total item count :";
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.panel_Bottom.Controls.Add(this.button_ExportCSV);
            this.panel_Bottom.Controls.Add(this.button_Close);
            this.panel_Bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Bottom.Location = new System.Drawing.Point(0, 493);
            this.panel_Bottom.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new System.Drawing.Size(672, 29);
            this.panel_Bottom.TabIndex = 3;
            // 
            // button_ExportCSV
            // 
            this.button_ExportCSV.AutoEllipsis = true;
            this.button_ExportCSV.FlatAppearance.BorderColor = System.Drawing.Color.MidnightBlue;
            this.button_ExportCSV.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_ExportCSV.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_ExportCSV.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_ExportCSV.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_ExportCSV.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_ExportCSV.Location = new System.Drawing.Point(466, 3);
            this.button_ExportCSV.Margin = new System.Windows.Forms.Padding(0);
            this.button_ExportCSV.Name = "button_ExportCSV";
            this.button_ExportCSV.Size = new System.Drawing.Size(95, 23);
            this.button_ExportCSV.TabIndex = 1;
            this.button_ExportCSV.Text = "Export As CSV";
            this.button_ExportCSV.UseCompatibleTextRendering = true;
            this.button_ExportCSV.UseVisualStyleBackColor = true;
            this.button_ExportCSV.Click += new System.EventHandler(this.button_ExportCSV_Click);
            // 
            // button_Close
            // 
            this.button_Close.FlatAppearance.BorderColor = System.Drawing.Color.MidnightBlue;
            this.button_Close.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.button_Close.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.button_Close.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Close.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.button_Close.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Close.Location = new System.Drawing.Point(571, 3);
            this.button_Close.Margin = new System.Windows.Forms.Padding(0);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(95, 23);
            this.button_Close.TabIndex = 0;
            this.button_Close.Text = "Close";
            this.button_Close.UseCompatibleTextRendering = true;
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // tabControl_ExportReport
            // 
            this.tabControl_ExportReport.Controls.Add(this.tabPage_LongPath);
            this.tabControl_ExportReport.Controls.Add(this.tabPage_ExportedPath);
            this.tabControl_ExportReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl_ExportReport.Location = new System.Drawing.Point(0, 52);
            this.tabControl_ExportReport.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl_ExportReport.Name = "tabControl_ExportReport";
            this.tabControl_ExportReport.SelectedIndex = 0;
            this.tabControl_ExportReport.Size = new System.Drawing.Size(672, 441);
            this.tabControl_ExportReport.TabIndex = 4;
            // 
            // tabPage_LongPath
            // 
            this.tabPage_LongPath.Controls.Add(this.tableLayout_LongPath);
            this.tabPage_LongPath.Location = new System.Drawing.Point(4, 22);
            this.tabPage_LongPath.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage_LongPath.Name = "tabPage_LongPath";
            this.tabPage_LongPath.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_LongPath.Size = new System.Drawing.Size(664, 415);
            this.tabPage_LongPath.TabIndex = 0;
            this.tabPage_LongPath.Text = "Exported to other location";
            this.tabPage_LongPath.UseVisualStyleBackColor = true;
            // 
            // tableLayout_LongPath
            // 
            this.tableLayout_LongPath.ColumnCount = 1;
            this.tableLayout_LongPath.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_LongPath.Controls.Add(this.pnlNote, 0, 0);
            this.tableLayout_LongPath.Controls.Add(this.sysDataGridView_LongPath, 0, 1);
            this.tableLayout_LongPath.Controls.Add(this.pnlStatus, 0, 2);
            this.tableLayout_LongPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_LongPath.Location = new System.Drawing.Point(3, 3);
            this.tableLayout_LongPath.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_LongPath.Name = "tableLayout_LongPath";
            this.tableLayout_LongPath.RowCount = 3;
            this.tableLayout_LongPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayout_LongPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_LongPath.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayout_LongPath.Size = new System.Drawing.Size(658, 409);
            this.tableLayout_LongPath.TabIndex = 0;
            // 
            // pnlNote
            // 
            this.pnlNote.Controls.Add(this.lblNote);
            this.pnlNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNote.Location = new System.Drawing.Point(0, 0);
            this.pnlNote.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNote.Name = "pnlNote";
            this.pnlNote.Size = new System.Drawing.Size(658, 25);
            this.pnlNote.TabIndex = 6;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblNote.Location = new System.Drawing.Point(7, 5);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(374, 13);
            this.lblNote.TabIndex = 0;
            this.lblNote.Text = "Note : Following files has been relocated because path is too long.";
            // 
            // sysDataGridView_LongPath
            // 
            this.sysDataGridView_LongPath.AllowSort = true;
            this.sysDataGridView_LongPath.AllowUserToAddRows = false;
            this.sysDataGridView_LongPath.AllowUserToDeleteRows = false;
            this.sysDataGridView_LongPath.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.sysDataGridView_LongPath.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridView_LongPath.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridView_LongPath.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridView_LongPath.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.sysDataGridView_LongPath.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridView_LongPath.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.sysDataGridView_LongPath.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridView_LongPath.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridView_LongPath.EnableHeadersVisualStyles = false;
            this.sysDataGridView_LongPath.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridView_LongPath.Location = new System.Drawing.Point(0, 25);
            this.sysDataGridView_LongPath.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridView_LongPath.MultiSelect = false;
            this.sysDataGridView_LongPath.Name = "sysDataGridView_LongPath";
            this.sysDataGridView_LongPath.PagingSize = 0;
            this.sysDataGridView_LongPath.ReadOnly = true;
            this.sysDataGridView_LongPath.RowHeadersVisible = false;
            this.sysDataGridView_LongPath.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridView_LongPath.Size = new System.Drawing.Size(658, 359);
            this.sysDataGridView_LongPath.TabIndex = 5;
            this.sysDataGridView_LongPath.VirtualMode = true;
            this.sysDataGridView_LongPath.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridView_LongPath_CellContentClick);
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.lblLongTabTotalItemCountVal);
            this.pnlStatus.Controls.Add(this.lblLongTabItemCount);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatus.Location = new System.Drawing.Point(0, 384);
            this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(658, 25);
            this.pnlStatus.TabIndex = 7;
            // 
            // lblLongTabTotalItemCountVal
            // 
            this.lblLongTabTotalItemCountVal.AutoSize = true;
            this.lblLongTabTotalItemCountVal.Location = new System.Drawing.Point(75, 6);
            this.lblLongTabTotalItemCountVal.Name = "lblLongTabTotalItemCountVal";
            this.lblLongTabTotalItemCountVal.Size = new System.Drawing.Size(13, 13);
            this.lblLongTabTotalItemCountVal.TabIndex = 1;
            this.lblLongTabTotalItemCountVal.Text = "0";
            // 
            // lblLongTabItemCount
            // 
            this.lblLongTabItemCount.AutoSize = true;
            this.lblLongTabItemCount.Location = new System.Drawing.Point(4, 6);
            this.lblLongTabItemCount.Name = "lblLongTabItemCount";
            this.lblLongTabItemCount.Size = new System.Drawing.Size(66, 13);
            this.lblLongTabItemCount.TabIndex = 0;
            this.lblLongTabItemCount.Text = "Item count :";
            // 
            // tabPage_ExportedPath
            // 
            this.tabPage_ExportedPath.Controls.Add(this.tableLayout_SelectedExportLocation);
            this.tabPage_ExportedPath.Location = new System.Drawing.Point(4, 22);
            this.tabPage_ExportedPath.Name = "tabPage_ExportedPath";
            this.tabPage_ExportedPath.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage_ExportedPath.Size = new System.Drawing.Size(664, 415);
            this.tabPage_ExportedPath.TabIndex = 1;
            this.tabPage_ExportedPath.Text = "Exported to original location";
            this.tabPage_ExportedPath.UseVisualStyleBackColor = true;
            // 
            // tableLayout_SelectedExportLocation
            // 
            this.tableLayout_SelectedExportLocation.ColumnCount = 1;
            this.tableLayout_SelectedExportLocation.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_SelectedExportLocation.Controls.Add(this.dataGridView_Report, 0, 0);
            this.tableLayout_SelectedExportLocation.Controls.Add(this.pnlSelectedExpLocStatus, 0, 1);
            this.tableLayout_SelectedExportLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_SelectedExportLocation.Location = new System.Drawing.Point(3, 3);
            this.tableLayout_SelectedExportLocation.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_SelectedExportLocation.Name = "tableLayout_SelectedExportLocation";
            this.tableLayout_SelectedExportLocation.RowCount = 2;
            this.tableLayout_SelectedExportLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_SelectedExportLocation.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayout_SelectedExportLocation.Size = new System.Drawing.Size(658, 409);
            this.tableLayout_SelectedExportLocation.TabIndex = 0;
            // 
            // dataGridView_Report
            // 
            this.dataGridView_Report.AllowSort = true;
            this.dataGridView_Report.AllowUserToAddRows = false;
            this.dataGridView_Report.AllowUserToDeleteRows = false;
            this.dataGridView_Report.AllowUserToResizeRows = false;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.dataGridView_Report.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView_Report.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Report.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_Report.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridView_Report.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_Report.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridView_Report.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Report.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Report.EnableHeadersVisualStyles = false;
            this.dataGridView_Report.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dataGridView_Report.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Report.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView_Report.MultiSelect = false;
            this.dataGridView_Report.Name = "dataGridView_Report";
            this.dataGridView_Report.PagingSize = 0;
            this.dataGridView_Report.ReadOnly = true;
            this.dataGridView_Report.RowHeadersVisible = false;
            this.dataGridView_Report.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_Report.Size = new System.Drawing.Size(658, 384);
            this.dataGridView_Report.TabIndex = 4;
            this.dataGridView_Report.VirtualMode = true;
            this.dataGridView_Report.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_Report_CellContentClick);
            // 
            // pnlSelectedExpLocStatus
            // 
            this.pnlSelectedExpLocStatus.Controls.Add(this.lblSelectedExportLocItemCountVal);
            this.pnlSelectedExpLocStatus.Controls.Add(this.lblSelectedExportLocItemCount);
            this.pnlSelectedExpLocStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSelectedExpLocStatus.Location = new System.Drawing.Point(0, 384);
            this.pnlSelectedExpLocStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSelectedExpLocStatus.Name = "pnlSelectedExpLocStatus";
            this.pnlSelectedExpLocStatus.Size = new System.Drawing.Size(658, 25);
            this.pnlSelectedExpLocStatus.TabIndex = 5;
            // 
            // lblSelectedExportLocItemCountVal
            // 
            this.lblSelectedExportLocItemCountVal.AutoSize = true;
            this.lblSelectedExportLocItemCountVal.Location = new System.Drawing.Point(74, 6);
            this.lblSelectedExportLocItemCountVal.Name = "lblSelectedExportLocItemCountVal";
            this.lblSelectedExportLocItemCountVal.Size = new System.Drawing.Size(13, 13);
            this.lblSelectedExportLocItemCountVal.TabIndex = 3;
            this.lblSelectedExportLocItemCountVal.Text = "0";
            // 
            // lblSelectedExportLocItemCount
            // 
            this.lblSelectedExportLocItemCount.AutoSize = true;
            this.lblSelectedExportLocItemCount.Location = new System.Drawing.Point(4, 6);
            this.lblSelectedExportLocItemCount.Name = "lblSelectedExportLocItemCount";
            this.lblSelectedExportLocItemCount.Size = new System.Drawing.Size(66, 13);
            this.lblSelectedExportLocItemCount.TabIndex = 2;
            this.lblSelectedExportLocItemCount.Text = "Item count :";
            // 
            // ExportReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.ClientSize = new System.Drawing.Size(672, 522);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ExportReport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Export Report";
            this.Load += new System.EventHandler(this.ExportReport_Load);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Header.ResumeLayout(false);
            this.panel_Header.PerformLayout();
            this.panel_Count.ResumeLayout(false);
            this.panel_Count.PerformLayout();
            this.panel_Bottom.ResumeLayout(false);
            this.tabControl_ExportReport.ResumeLayout(false);
            this.tabPage_LongPath.ResumeLayout(false);
            this.tableLayout_LongPath.ResumeLayout(false);
            this.pnlNote.ResumeLayout(false);
            this.pnlNote.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridView_LongPath)).EndInit();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.tabPage_ExportedPath.ResumeLayout(false);
            this.tableLayout_SelectedExportLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Report)).EndInit();
            this.pnlSelectedExpLocStatus.ResumeLayout(false);
            this.pnlSelectedExpLocStatus.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private SysFramework.Tools.SysPanel.SysPanel panel_Header;
        private SysFramework.Tools.SysLabel.SysLabel label_Title;
        private System.Windows.Forms.Panel panel_Count;
        private System.Windows.Forms.Label label_TotalItems;
        private System.Windows.Forms.Panel panel_Bottom;
        private System.Windows.Forms.Label label_TotalItemCnt;
        private System.Windows.Forms.Label label_FailedCnt;
        private System.Windows.Forms.Label label_FailedItemCnt;
        private System.Windows.Forms.Label label_SuccessCnt;
        private System.Windows.Forms.Label label_SuccessItemCnt;
        private System.Windows.Forms.Button button_Close;
        private SysFramework.Tools.SysDataGridView.SysDataGridView dataGridView_Report;
        private System.Windows.Forms.Button button_ExportCSV;
        private System.Windows.Forms.TabControl tabControl_ExportReport;
        private System.Windows.Forms.TabPage tabPage_LongPath;
        private System.Windows.Forms.TabPage tabPage_ExportedPath;
        private SysFramework.Tools.SysDataGridView.SysDataGridView sysDataGridView_LongPath;
        private System.Windows.Forms.Panel pnlNote;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TableLayoutPanel tableLayout_LongPath;
        private System.Windows.Forms.Panel pnlStatus;
        private System.Windows.Forms.Label lblLongTabTotalItemCountVal;
        private System.Windows.Forms.Label lblLongTabItemCount;
        private System.Windows.Forms.TableLayoutPanel tableLayout_SelectedExportLocation;
        private System.Windows.Forms.Panel pnlSelectedExpLocStatus;
        private System.Windows.Forms.Label lblSelectedExportLocItemCountVal;
        private System.Windows.Forms.Label lblSelectedExportLocItemCount;
    }
}

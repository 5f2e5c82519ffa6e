using DevComponents.DotNetBar;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysPanel;

namespace MailExaminer.UserControls
{
    partial class PrepareSmartReview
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStripDatagrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPreview = new System.Windows.Forms.ToolStripMenuItem();
            this.sysPanelMain = new SysFramework.Tools.SysPanel.SysPanel();
            this.flowLayoutPanelMain = new System.Windows.Forms.FlowLayoutPanel();
            this.expandablePanelReviewSummary = new DevComponents.DotNetBar.ExpandablePanel();
            this.label_MaxCommentSize = new System.Windows.Forms.Label();
            this.sysLabelReviewStatusValue = new SysFramework.Tools.SysLabel.SysLabel();
            this.sysLabelReviewStatus = new SysFramework.Tools.SysLabel.SysLabel();
            this.dateTimePickerEndDates = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerStart = new System.Windows.Forms.DateTimePicker();
            this.sysLabelEnd = new SysFramework.Tools.SysLabel.SysLabel();
            this.sysLabelStart = new SysFramework.Tools.SysLabel.SysLabel();
            this.richTextBoxExComments = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.sysLabelTitle = new SysFramework.Tools.SysLabel.SysLabel();
            this.textBoxTitleValue = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.sysDataGridViewReviewersStatus = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.expandablePanelMaiLists = new DevComponents.DotNetBar.ExpandablePanel();
            this.sysDataGridViewMailList = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.expandablePanelReviewers = new DevComponents.DotNetBar.ExpandablePanel();
            this.button_AddReviewer = new System.Windows.Forms.Button();
            this.sysDataGridViewReviewer = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.contextMenuStripDatagrid.SuspendLayout();
            this.sysPanelMain.SuspendLayout();
            this.flowLayoutPanelMain.SuspendLayout();
            this.expandablePanelReviewSummary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewersStatus)).BeginInit();
            this.expandablePanelMaiLists.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMailList)).BeginInit();
            this.expandablePanelReviewers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewer)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStripDatagrid
            // 
            this.contextMenuStripDatagrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRemove,
            this.toolStripMenuItemPreview});
            this.contextMenuStripDatagrid.Name = "contextMenuStripDatagrid";
            this.contextMenuStripDatagrid.Size = new System.Drawing.Size(153, 70);
            this.contextMenuStripDatagrid.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripDatagrid_ItemClicked);
            this.contextMenuStripDatagrid.Click += new System.EventHandler(this.contextMenuStripDatagrid_Click);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemRemove.Text = "Remove";
            this.toolStripMenuItemRemove.Click += new System.EventHandler(this.toolStripMenuItemRemove_Click);
            // 
            // toolStripMenuItemPreview
            // 
            this.toolStripMenuItemPreview.Name = "toolStripMenuItemPreview";
            this.toolStripMenuItemPreview.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemPreview.Text = "Preview";
            this.toolStripMenuItemPreview.Click += new System.EventHandler(this.toolStripMenuItemPreview_Click);
            // 
            // sysPanelMain
            // 
            this.sysPanelMain.BackColor = System.Drawing.Color.White;
            this.sysPanelMain.Controls.Add(this.flowLayoutPanelMain);
            this.sysPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelMain.DoubleBuffer = false;
            this.sysPanelMain.IsCurledEdge = false;
            this.sysPanelMain.Location = new System.Drawing.Point(0, 0);
            this.sysPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelMain.Movable = false;
            this.sysPanelMain.Name = "sysPanelMain";
            this.sysPanelMain.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelMain.Size = new System.Drawing.Size(760, 398);
            this.sysPanelMain.TabIndex = 2;
            // 
            // flowLayoutPanelMain
            // 
            this.flowLayoutPanelMain.AutoScroll = true;
            this.flowLayoutPanelMain.AutoSize = true;
            this.flowLayoutPanelMain.Controls.Add(this.expandablePanelReviewSummary);
            this.flowLayoutPanelMain.Controls.Add(this.expandablePanelMaiLists);
            this.flowLayoutPanelMain.Controls.Add(this.expandablePanelReviewers);
            this.flowLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanelMain.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.flowLayoutPanelMain.Name = "flowLayoutPanelMain";
            this.flowLayoutPanelMain.Size = new System.Drawing.Size(760, 398);
            this.flowLayoutPanelMain.TabIndex = 9;
            // 
            // expandablePanelReviewSummary
            // 
            this.expandablePanelReviewSummary.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandablePanelReviewSummary.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanelReviewSummary.Controls.Add(this.label_MaxCommentSize);
            this.expandablePanelReviewSummary.Controls.Add(this.sysLabelReviewStatusValue);
            this.expandablePanelReviewSummary.Controls.Add(this.sysLabelReviewStatus);
            this.expandablePanelReviewSummary.Controls.Add(this.dateTimePickerEndDates);
            this.expandablePanelReviewSummary.Controls.Add(this.dateTimePickerStart);
            this.expandablePanelReviewSummary.Controls.Add(this.sysLabelEnd);
            this.expandablePanelReviewSummary.Controls.Add(this.sysLabelStart);
            this.expandablePanelReviewSummary.Controls.Add(this.richTextBoxExComments);
            this.expandablePanelReviewSummary.Controls.Add(this.sysLabelTitle);
            this.expandablePanelReviewSummary.Controls.Add(this.textBoxTitleValue);
            this.expandablePanelReviewSummary.Controls.Add(this.sysDataGridViewReviewersStatus);
            this.expandablePanelReviewSummary.ExpandButtonAlignment = DevComponents.DotNetBar.eTitleButtonAlignment.Left;
            this.expandablePanelReviewSummary.ExpandOnTitleClick = true;
            this.expandablePanelReviewSummary.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expandablePanelReviewSummary.HideControlsWhenCollapsed = true;
            this.expandablePanelReviewSummary.Location = new System.Drawing.Point(3, 3);
            this.expandablePanelReviewSummary.MarkupUsesStyleAlignment = true;
            this.expandablePanelReviewSummary.Name = "expandablePanelReviewSummary";
            this.expandablePanelReviewSummary.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.expandablePanelReviewSummary.Size = new System.Drawing.Size(706, 279);
            this.expandablePanelReviewSummary.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelReviewSummary.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.expandablePanelReviewSummary.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelReviewSummary.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelReviewSummary.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanelReviewSummary.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanelReviewSummary.Style.GradientAngle = 90;
            this.expandablePanelReviewSummary.TabIndex = 7;
            this.expandablePanelReviewSummary.ThemeAware = true;
            this.expandablePanelReviewSummary.TitleHeight = 25;
            this.expandablePanelReviewSummary.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelReviewSummary.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelReviewSummary.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RoundedRectangle;
            this.expandablePanelReviewSummary.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelReviewSummary.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelReviewSummary.TitleStyle.GradientAngle = 90;
            this.expandablePanelReviewSummary.TitleText = "Review Summary";
            this.expandablePanelReviewSummary.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.expandablePanelReviewSummary_ExpandedChanged);
            // 
            // label_MaxCommentSize
            // 
            this.label_MaxCommentSize.AutoSize = true;
            this.label_MaxCommentSize.BackColor = System.Drawing.Color.Transparent;
            this.label_MaxCommentSize.ForeColor = System.Drawing.Color.Red;
            this.label_MaxCommentSize.Location = new System.Drawing.Point(595, 256);
            this.label_MaxCommentSize.Name = "label_MaxCommentSize";
            this.label_MaxCommentSize.Size = new System.Drawing.Size(85, 13);
            this.label_MaxCommentSize.TabIndex = 16;
            this.label_MaxCommentSize.Text = "max (255 chars)";
            // 
            // sysLabelReviewStatusValue
            // 
            this.sysLabelReviewStatusValue.AutoSize = true;
            this.sysLabelReviewStatusValue.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelReviewStatusValue.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.sysLabelReviewStatusValue.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelReviewStatusValue.Location = new System.Drawing.Point(109, 105);
            this.sysLabelReviewStatusValue.Movable = false;
            this.sysLabelReviewStatusValue.Name = "sysLabelReviewStatusValue";
            this.sysLabelReviewStatusValue.Size = new System.Drawing.Size(33, 13);
            this.sysLabelReviewStatusValue.TabIndex = 12;
            this.sysLabelReviewStatusValue.Text = "Open";
            this.sysLabelReviewStatusValue.Visible = false;
            // 
            // sysLabelReviewStatus
            // 
            this.sysLabelReviewStatus.AutoSize = true;
            this.sysLabelReviewStatus.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelReviewStatus.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabelReviewStatus.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelReviewStatus.Location = new System.Drawing.Point(9, 105);
            this.sysLabelReviewStatus.Movable = false;
            this.sysLabelReviewStatus.Name = "sysLabelReviewStatus";
            this.sysLabelReviewStatus.Size = new System.Drawing.Size(94, 13);
            this.sysLabelReviewStatus.TabIndex = 11;
            this.sysLabelReviewStatus.Text = "Review Status :";
            this.sysLabelReviewStatus.Visible = false;
            // 
            // dateTimePickerEndDates
            // 
            this.dateTimePickerEndDates.Location = new System.Drawing.Point(407, 72);
            this.dateTimePickerEndDates.Name = "dateTimePickerEndDates";
            this.dateTimePickerEndDates.Size = new System.Drawing.Size(189, 21);
            this.dateTimePickerEndDates.TabIndex = 10;
            // 
            // dateTimePickerStart
            // 
            this.dateTimePickerStart.Location = new System.Drawing.Point(112, 69);
            this.dateTimePickerStart.Name = "dateTimePickerStart";
            this.dateTimePickerStart.Size = new System.Drawing.Size(188, 21);
            this.dateTimePickerStart.TabIndex = 9;
            // 
            // sysLabelEnd
            // 
            this.sysLabelEnd.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelEnd.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabelEnd.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelEnd.Location = new System.Drawing.Point(306, 75);
            this.sysLabelEnd.Movable = false;
            this.sysLabelEnd.Name = "sysLabelEnd";
            this.sysLabelEnd.Size = new System.Drawing.Size(95, 13);
            this.sysLabelEnd.TabIndex = 8;
            this.sysLabelEnd.Text = "End Date :";
            this.sysLabelEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sysLabelStart
            // 
            this.sysLabelStart.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelStart.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabelStart.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelStart.Location = new System.Drawing.Point(3, 73);
            this.sysLabelStart.Movable = false;
            this.sysLabelStart.Name = "sysLabelStart";
            this.sysLabelStart.Size = new System.Drawing.Size(100, 13);
            this.sysLabelStart.TabIndex = 7;
            this.sysLabelStart.Text = "Start Date :";
            this.sysLabelStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // richTextBoxExComments
            // 
            // 
            // 
            // 
            this.richTextBoxExComments.BackgroundStyle.Class = "RichTextBoxBorder";
            this.richTextBoxExComments.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.richTextBoxExComments.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic);
            this.richTextBoxExComments.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.richTextBoxExComments.Location = new System.Drawing.Point(9, 121);
            this.richTextBoxExComments.MaxLength = 255;
            this.richTextBoxExComments.Name = "richTextBoxExComments";
            this.richTextBoxExComments.Size = new System.Drawing.Size(671, 130);
            this.richTextBoxExComments.TabIndex = 6;
            this.richTextBoxExComments.Text = "Type your note here";
            this.richTextBoxExComments.Enter += new System.EventHandler(this.richTextBoxExComments_Enter);
            // 
            // sysLabelTitle
            // 
            this.sysLabelTitle.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.sysLabelTitle.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelTitle.Location = new System.Drawing.Point(3, 40);
            this.sysLabelTitle.Movable = false;
            this.sysLabelTitle.Name = "sysLabelTitle";
            this.sysLabelTitle.Size = new System.Drawing.Size(100, 13);
            this.sysLabelTitle.TabIndex = 3;
            this.sysLabelTitle.Text = "Title :";
            this.sysLabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxTitleValue
            // 
            // 
            // 
            // 
            this.textBoxTitleValue.Border.Class = "TextBoxBorder";
            this.textBoxTitleValue.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.textBoxTitleValue.Location = new System.Drawing.Point(112, 35);
            this.textBoxTitleValue.Name = "textBoxTitleValue";
            this.textBoxTitleValue.Size = new System.Drawing.Size(565, 21);
            this.textBoxTitleValue.TabIndex = 4;
            // 
            // sysDataGridViewReviewersStatus
            // 
            this.sysDataGridViewReviewersStatus.AllowSort = true;
            this.sysDataGridViewReviewersStatus.AllowUserToAddRows = false;
            this.sysDataGridViewReviewersStatus.AllowUserToDeleteRows = false;
            this.sysDataGridViewReviewersStatus.AllowUserToResizeRows = false;
            this.sysDataGridViewReviewersStatus.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewReviewersStatus.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewReviewersStatus.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewReviewersStatus.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewReviewersStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewReviewersStatus.EnableHeadersVisualStyles = false;
            this.sysDataGridViewReviewersStatus.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewReviewersStatus.Location = new System.Drawing.Point(9, 121);
            this.sysDataGridViewReviewersStatus.Name = "sysDataGridViewReviewersStatus";
            this.sysDataGridViewReviewersStatus.PagingSize = 0;
            this.sysDataGridViewReviewersStatus.ReadOnly = true;
            this.sysDataGridViewReviewersStatus.RowHeadersVisible = false;
            this.sysDataGridViewReviewersStatus.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewReviewersStatus.Size = new System.Drawing.Size(671, 130);
            this.sysDataGridViewReviewersStatus.TabIndex = 15;
            this.sysDataGridViewReviewersStatus.VirtualMode = true;
            this.sysDataGridViewReviewersStatus.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewReviewersStatus_CellContentClick);
            // 
            // expandablePanelMaiLists
            // 
            this.expandablePanelMaiLists.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandablePanelMaiLists.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanelMaiLists.Controls.Add(this.sysDataGridViewMailList);
            this.expandablePanelMaiLists.ExpandButtonAlignment = DevComponents.DotNetBar.eTitleButtonAlignment.Left;
            this.expandablePanelMaiLists.Expanded = false;
            this.expandablePanelMaiLists.ExpandedBounds = new System.Drawing.Rectangle(3, 288, 706, 249);
            this.expandablePanelMaiLists.ExpandOnTitleClick = true;
            this.expandablePanelMaiLists.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expandablePanelMaiLists.HideControlsWhenCollapsed = true;
            this.expandablePanelMaiLists.Location = new System.Drawing.Point(3, 288);
            this.expandablePanelMaiLists.MarkupUsesStyleAlignment = true;
            this.expandablePanelMaiLists.Name = "expandablePanelMaiLists";
            this.expandablePanelMaiLists.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.expandablePanelMaiLists.Size = new System.Drawing.Size(706, 25);
            this.expandablePanelMaiLists.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelMaiLists.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.expandablePanelMaiLists.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelMaiLists.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelMaiLists.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanelMaiLists.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanelMaiLists.Style.GradientAngle = 90;
            this.expandablePanelMaiLists.TabIndex =  8;
            this.expandablePanelMaiLists.ThemeAware = true;
            this.expandablePanelMaiLists.TitleHeight = 25;
            this.expandablePanelMaiLists.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelMaiLists.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelMaiLists.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RoundedRectangle;
            this.expandablePanelMaiLists.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelMaiLists.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelMaiLists.TitleStyle.GradientAngle = 90;
            this.expandablePanelMaiLists.TitleText = "Mails";
            // 
            // sysDataGridViewMailList
            // 
            this.sysDataGridViewMailList.AllowSort = true;
            this.sysDataGridViewMailList.AllowUserToAddRows = false;
            this.sysDataGridViewMailList.AllowUserToDeleteRows = false;
            this.sysDataGridViewMailList.AllowUserToResizeRows = false;
            this.sysDataGridViewMailList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewMailList.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewMailList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewMailList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.sysDataGridViewMailList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewMailList.ContextMenuStrip = this.contextMenuStripDatagrid;
            this.sysDataGridViewMailList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewMailList.EnableHeadersVisualStyles = false;
            this.sysDataGridViewMailList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewMailList.Location = new System.Drawing.Point(0, 25);
            this.sysDataGridViewMailList.Name = "sysDataGridViewMailList";
            this.sysDataGridViewMailList.PagingSize = 0;
            this.sysDataGridViewMailList.ReadOnly = true;
            this.sysDataGridViewMailList.RowHeadersVisible = false;
            this.sysDataGridViewMailList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewMailList.Size = new System.Drawing.Size(706, 0);
            this.sysDataGridViewMailList.TabIndex = 1;
            this.sysDataGridViewMailList.VirtualMode = true;
            this.sysDataGridViewMailList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.sysDataGridViewMailList_CellMouseClick);
            this.sysDataGridViewMailList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewMailList_CellClick);
            // 
            // expandablePanelReviewers
            // 
            this.expandablePanelReviewers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.expandablePanelReviewers.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.expandablePanelReviewers.Controls.Add(this.button_AddReviewer);
            this.expandablePanelReviewers.Controls.Add(this.sysDataGridViewReviewer);
            this.expandablePanelReviewers.ExpandButtonAlignment = DevComponents.DotNetBar.eTitleButtonAlignment.Left;
            this.expandablePanelReviewers.ExpandOnTitleClick = true;
            this.expandablePanelReviewers.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.expandablePanelReviewers.HideControlsWhenCollapsed = true;
            this.expandablePanelReviewers.Location = new System.Drawing.Point(3, 319);
            this.expandablePanelReviewers.MarkupUsesStyleAlignment = true;
            this.expandablePanelReviewers.Name = "expandablePanelReviewers";
            this.expandablePanelReviewers.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.expandablePanelReviewers.Size = new System.Drawing.Size(706, 264);
            this.expandablePanelReviewers.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.expandablePanelReviewers.Style.BackColor1.Color = System.Drawing.Color.Transparent;
            this.expandablePanelReviewers.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelReviewers.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.expandablePanelReviewers.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.expandablePanelReviewers.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.expandablePanelReviewers.Style.GradientAngle = 90;
            this.expandablePanelReviewers.TabIndex = 9;
            this.expandablePanelReviewers.ThemeAware = true;
            this.expandablePanelReviewers.TitleHeight = 25;
            this.expandablePanelReviewers.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.expandablePanelReviewers.TitleStyle.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.expandablePanelReviewers.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RoundedRectangle;
            this.expandablePanelReviewers.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.expandablePanelReviewers.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.expandablePanelReviewers.TitleStyle.GradientAngle = 90;
            this.expandablePanelReviewers.TitleText = "Reviewers";
            // 
            // button_AddReviewer
            // 
            this.button_AddReviewer.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_AddReviewer.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.button_AddReviewer.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_AddReviewer.Location = new System.Drawing.Point(624, 230);
            this.button_AddReviewer.Name = "button_AddReviewer";
            this.button_AddReviewer.Size = new System.Drawing.Size(75, 23);
            this.button_AddReviewer.TabIndex = 4;
            this.button_AddReviewer.Text = "Add";
            this.button_AddReviewer.UseVisualStyleBackColor = true;
            this.button_AddReviewer.Click += new System.EventHandler(this.button_Add_Click);
            // 
            // sysDataGridViewReviewer
            // 
            this.sysDataGridViewReviewer.AllowSort = true;
            this.sysDataGridViewReviewer.AllowUserToAddRows = false;
            this.sysDataGridViewReviewer.AllowUserToDeleteRows = false;
            this.sysDataGridViewReviewer.AllowUserToResizeRows = false;
            this.sysDataGridViewReviewer.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewReviewer.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewReviewer.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewReviewer.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.sysDataGridViewReviewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewReviewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewReviewer.EnableHeadersVisualStyles = false;
            this.sysDataGridViewReviewer.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewReviewer.Location = new System.Drawing.Point(0, 25);
            this.sysDataGridViewReviewer.Name = "sysDataGridViewReviewer";
            this.sysDataGridViewReviewer.PagingSize = 0;
            this.sysDataGridViewReviewer.ReadOnly = true;
            this.sysDataGridViewReviewer.RowHeadersVisible = false;
            this.sysDataGridViewReviewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewReviewer.Size = new System.Drawing.Size(706, 239);
            this.sysDataGridViewReviewer.TabIndex = 3;
            this.sysDataGridViewReviewer.VirtualMode = true;
            // 
            // PrepareSmartReview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sysPanelMain);
            this.Name = PrepareSmartReview.CLASS_NAME;
            this.Size = new System.Drawing.Size(760, 398);
            this.contextMenuStripDatagrid.ResumeLayout(false);
            this.sysPanelMain.ResumeLayout(false);
            this.sysPanelMain.PerformLayout();
            this.flowLayoutPanelMain.ResumeLayout(false);
            this.expandablePanelReviewSummary.ResumeLayout(false);
            this.expandablePanelReviewSummary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewersStatus)).EndInit();
            this.expandablePanelMaiLists.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewMailList)).EndInit();
            this.expandablePanelReviewers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewer)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SysPanel sysPanelMain;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelMain;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanelReviewSummary;
        private SysLabel sysLabelEnd;
        private SysLabel sysLabelStart;
        private SysLabel sysLabelTitle;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanelMaiLists;
        private DevComponents.DotNetBar.ExpandablePanel expandablePanelReviewers;
        private System.Windows.Forms.Button button_AddReviewer;
        internal DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxExComments;
        internal DevComponents.DotNetBar.Controls.TextBoxX textBoxTitleValue;
        internal System.Windows.Forms.DateTimePicker dateTimePickerEndDates;
        internal System.Windows.Forms.DateTimePicker dateTimePickerStart;
        internal SysDataGridView sysDataGridViewMailList;
        private SysLabel sysLabelReviewStatusValue;
        private SysLabel sysLabelReviewStatus;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDatagrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemove;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPreview;
        internal SysDataGridView sysDataGridViewReviewer;
        private SysDataGridView sysDataGridViewReviewersStatus;
        private System.Windows.Forms.Label label_MaxCommentSize;

    }
}

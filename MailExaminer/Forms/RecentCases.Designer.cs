namespace MailExaminer.Forms
{
    partial class RecentCases
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecentCases));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.tableLayout_Main = new System.Windows.Forms.TableLayoutPanel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlHeaderr = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.dataGridView_RecentCases = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            this.pnlHeader.SuspendLayout();
            this.tableLayout_Main.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlHeaderr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RecentCases)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.Controls.Add(this.tableLayout_Main);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(661, 262);
            this.pnlHeader.TabIndex = 0;
            // 
            // tableLayout_Main
            // 
            this.tableLayout_Main.ColumnCount = 1;
            this.tableLayout_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Main.Controls.Add(this.pnlFooter, 0, 2);
            this.tableLayout_Main.Controls.Add(this.pnlHeaderr, 0, 0);
            this.tableLayout_Main.Controls.Add(this.dataGridView_RecentCases, 0, 1);
            this.tableLayout_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_Main.Name = "tableLayout_Main";
            this.tableLayout_Main.RowCount = 3;
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayout_Main.Size = new System.Drawing.Size(661, 262);
            this.tableLayout_Main.TabIndex = 0;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = System.Drawing.Color.Transparent;
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.Controls.Add(this.btnOpen);
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 229);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(661, 33);
            this.pnlFooter.TabIndex = 0;
            // 
            // btnOpen
            // 
            this.btnOpen.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOpen.BackColor = System.Drawing.SystemColors.Control;
            this.btnOpen.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnOpen.Location = new System.Drawing.Point(493, 4);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 25);
            this.btnOpen.TabIndex = 1;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = false;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(574, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // pnlHeaderr
            // 
            this.pnlHeaderr.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeaderr.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeaderr.Controls.Add(this.lblHeader);
            this.pnlHeaderr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeaderr.DoubleBuffer = false;
            this.pnlHeaderr.IsCurledEdge = false;
            this.pnlHeaderr.Location = new System.Drawing.Point(0, 0);
            this.pnlHeaderr.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeaderr.Movable = true;
            this.pnlHeaderr.Name = "pnlHeaderr";
            this.pnlHeaderr.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeaderr.Size = new System.Drawing.Size(661, 21);
            this.pnlHeaderr.TabIndex = 0;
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
            this.lblHeader.Size = new System.Drawing.Size(93, 13);
            this.lblHeader.TabIndex = 67;
            this.lblHeader.Text = "Recent Cases";
            // 
            // dataGridView_RecentCases
            // 
            this.dataGridView_RecentCases.AllowSort = true;
            this.dataGridView_RecentCases.AllowUserToAddRows = false;
            this.dataGridView_RecentCases.AllowUserToDeleteRows = false;
            this.dataGridView_RecentCases.AllowUserToResizeRows = false;
            this.dataGridView_RecentCases.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_RecentCases.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_RecentCases.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dataGridView_RecentCases.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_RecentCases.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_RecentCases.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView_RecentCases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_RecentCases.EnableHeadersVisualStyles = false;
            this.dataGridView_RecentCases.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.dataGridView_RecentCases.Location = new System.Drawing.Point(0, 21);
            this.dataGridView_RecentCases.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridView_RecentCases.MultiSelect = false;
            this.dataGridView_RecentCases.Name = "dataGridView_RecentCases";
            this.dataGridView_RecentCases.PagingSize = 0;
            this.dataGridView_RecentCases.ReadOnly = true;
            this.dataGridView_RecentCases.RowHeadersVisible = false;
            this.dataGridView_RecentCases.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView_RecentCases.Size = new System.Drawing.Size(661, 208);
            this.dataGridView_RecentCases.TabIndex = 1;
            this.dataGridView_RecentCases.VirtualMode = true;
            this.dataGridView_RecentCases.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_RecentCases_CellContentClick);
            // 
            // RecentCases
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(661, 262);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "RecentCases";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "RecentCases";
            this.Load += new System.EventHandler(this.RecentCases_Load);
            this.pnlHeader.ResumeLayout(false);
            this.tableLayout_Main.ResumeLayout(false);
            this.pnlFooter.ResumeLayout(false);
            this.pnlHeaderr.ResumeLayout(false);
            this.pnlHeaderr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_RecentCases)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Main;
        private SysFramework.Tools.SysPanel.SysPanel pnlHeaderr;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnOpen;
        private System.Windows.Forms.Button btnCancel;
        private SysFramework.Tools.SysDataGridView.SysDataGridView dataGridView_RecentCases;
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;
    }
}

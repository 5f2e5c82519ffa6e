namespace MailExaminer.UserControls
{
    partial class DuplicateMailList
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.sysDGVDupMails = new SysFramework.Tools.SysDataGridView.SysPropertyGridView();
            ((System.ComponentModel.ISupportInitialize)(this.sysDGVDupMails)).BeginInit();
            this.SuspendLayout();
            // 
            // sysDGVDupMails
            // 
            this.sysDGVDupMails.AllowUserToAddRows = false;
            this.sysDGVDupMails.AllowUserToDeleteRows = false;
            this.sysDGVDupMails.AllowUserToResizeRows = false;
            this.sysDGVDupMails.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDGVDupMails.BackgroundColor = System.Drawing.Color.White;
            this.sysDGVDupMails.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDGVDupMails.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDGVDupMails.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDGVDupMails.DeletedDTColumnName = "";
            this.sysDGVDupMails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDGVDupMails.EnableHeadersVisualStyles = false;
            this.sysDGVDupMails.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDGVDupMails.IsMainTainDeletedProperty = false;
            this.sysDGVDupMails.IsMainTainUnReadProperty = false;
            this.sysDGVDupMails.Location = new System.Drawing.Point(0, 0);
            this.sysDGVDupMails.MultiSelect = false;
            this.sysDGVDupMails.Name = "sysDGVDupMails";
            this.sysDGVDupMails.PagingSize = 0;
            this.sysDGVDupMails.ReadDTColumnName = "";
            this.sysDGVDupMails.ReadOnly = true;
            this.sysDGVDupMails.RowHeadersVisible = false;
            this.sysDGVDupMails.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDGVDupMails.Size = new System.Drawing.Size(725, 293);
            this.sysDGVDupMails.TabIndex = 0;
            this.sysDGVDupMails.VirtualMode = true;
            this.sysDGVDupMails.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.sysDGVDupMails_RowsAdded);
            this.sysDGVDupMails.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDGVDupMails_CellClick);
            this.sysDGVDupMails.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDGVDupMails_CellContentClick);
            // 
            // DuplicateMailList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sysDGVDupMails);
            this.Name = "DuplicateMailList";
            this.Size = new System.Drawing.Size(725, 293);
            ((System.ComponentModel.ISupportInitialize)(this.sysDGVDupMails)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SysFramework.Tools.SysDataGridView.SysPropertyGridView sysDGVDupMails;
    }
}

namespace MailExaminer.UserControls
{
    partial class MetroCount
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tblBase = new System.Windows.Forms.TableLayoutPanel();
            this.pnlMailCount = new System.Windows.Forms.Panel();
            this.lblMailCountHeader = new System.Windows.Forms.Label();
            this.lblMailCountData = new System.Windows.Forms.Label();
            this.pnlFileCount = new System.Windows.Forms.Panel();
            this.lblFileCountHeader = new System.Windows.Forms.Label();
            this.lblFileCountData = new System.Windows.Forms.Label();
            this.pnlFileSize = new System.Windows.Forms.Panel();
            this.lblFileSizeHead = new System.Windows.Forms.Label();
            this.lblFileSizeData = new System.Windows.Forms.Label();
            this.tblBase.SuspendLayout();
            this.pnlMailCount.SuspendLayout();
            this.pnlFileCount.SuspendLayout();
            this.pnlFileSize.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblBase
            // 
            this.tblBase.BackColor = System.Drawing.Color.Transparent;
            this.tblBase.ColumnCount = 3;
            this.tblBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tblBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tblBase.Controls.Add(this.pnlMailCount, 1, 1);
            this.tblBase.Controls.Add(this.pnlFileCount, 1, 3);
            this.tblBase.Controls.Add(this.pnlFileSize, 1, 5);
            this.tblBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblBase.Location = new System.Drawing.Point(0, 0);
            this.tblBase.Margin = new System.Windows.Forms.Padding(0);
            this.tblBase.Name = "tblBase";
            this.tblBase.RowCount = 7;
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 34F));
            this.tblBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblBase.Size = new System.Drawing.Size(188, 527);
            this.tblBase.TabIndex = 0;
            // 
            // pnlMailCount
            // 
            this.pnlMailCount.BackColor = System.Drawing.Color.FromArgb(224, 65, 10);
            this.pnlMailCount.Controls.Add(this.lblMailCountHeader);
            this.pnlMailCount.Controls.Add(this.lblMailCountData);
            this.pnlMailCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMailCount.Location = new System.Drawing.Point(10, 1);
            this.pnlMailCount.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMailCount.Name = "pnlMailCount";
            this.pnlMailCount.Size = new System.Drawing.Size(168, 153);
            this.pnlMailCount.TabIndex = 0;
            // 
            // lblMailCountHeader
            // 
            this.lblMailCountHeader.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMailCountHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblMailCountHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailCountHeader.ForeColor = System.Drawing.Color.White;
            this.lblMailCountHeader.Location = new System.Drawing.Point(3, 51);
            this.lblMailCountHeader.Name = "lblMailCountHeader";
            this.lblMailCountHeader.Size = new System.Drawing.Size(162, 13);
            this.lblMailCountHeader.TabIndex = 0;
            this.lblMailCountHeader.Text = "Mail Count";
            this.lblMailCountHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMailCountData
            // 
            this.lblMailCountData.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblMailCountData.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailCountData.ForeColor = System.Drawing.Color.White;
            this.lblMailCountData.Location = new System.Drawing.Point(3, 64);
            this.lblMailCountData.Name = "lblMailCountData";
            this.lblMailCountData.Size = new System.Drawing.Size(162, 37);
            this.lblMailCountData.TabIndex = 1;
            this.lblMailCountData.Text = "0";
            this.lblMailCountData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlFileCount
            // 
            this.pnlFileCount.BackColor = System.Drawing.Color.FromArgb(140, 72, 155);
            this.pnlFileCount.Controls.Add(this.lblFileCountHeader);
            this.pnlFileCount.Controls.Add(this.lblFileCountData);
            this.pnlFileCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFileCount.Location = new System.Drawing.Point(10, 174);
            this.pnlFileCount.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFileCount.Name = "pnlFileCount";
            this.pnlFileCount.Size = new System.Drawing.Size(168, 153);
            this.pnlFileCount.TabIndex = 0;
            // 
            // lblFileCountHeader
            // 
            this.lblFileCountHeader.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFileCountHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblFileCountHeader.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileCountHeader.ForeColor = System.Drawing.Color.White;
            this.lblFileCountHeader.Location = new System.Drawing.Point(3, 51);
            this.lblFileCountHeader.Name = "lblFileCountHeader";
            this.lblFileCountHeader.Size = new System.Drawing.Size(162, 13);
            this.lblFileCountHeader.TabIndex = 2;
            this.lblFileCountHeader.Text = "File Count";
            this.lblFileCountHeader.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileCountData
            // 
            this.lblFileCountData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileCountData.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileCountData.ForeColor = System.Drawing.Color.White;
            this.lblFileCountData.Location = new System.Drawing.Point(3, 64);
            this.lblFileCountData.Name = "lblFileCountData";
            this.lblFileCountData.Size = new System.Drawing.Size(162, 37);
            this.lblFileCountData.TabIndex = 3;
            this.lblFileCountData.Text = "0";
            this.lblFileCountData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlFileSize
            // 
            this.pnlFileSize.BackColor = System.Drawing.Color.FromArgb(42, 188, 185);
            this.pnlFileSize.Controls.Add(this.lblFileSizeHead);
            this.pnlFileSize.Controls.Add(this.lblFileSizeData);
            this.pnlFileSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFileSize.Location = new System.Drawing.Point(10, 347);
            this.pnlFileSize.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFileSize.Name = "pnlFileSize";
            this.pnlFileSize.Size = new System.Drawing.Size(168, 158);
            this.pnlFileSize.TabIndex = 0;
            // 
            // lblFileSizeHead
            // 
            this.lblFileSizeHead.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblFileSizeHead.BackColor = System.Drawing.Color.Transparent;
            this.lblFileSizeHead.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileSizeHead.ForeColor = System.Drawing.Color.White;
            this.lblFileSizeHead.Location = new System.Drawing.Point(3, 54);
            this.lblFileSizeHead.Name = "lblFileSizeHead";
            this.lblFileSizeHead.Size = new System.Drawing.Size(162, 13);
            this.lblFileSizeHead.TabIndex = 2;
            this.lblFileSizeHead.Text = "File Size (GB)";
            this.lblFileSizeHead.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblFileSizeData
            // 
            this.lblFileSizeData.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFileSizeData.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileSizeData.ForeColor = System.Drawing.Color.White;
            this.lblFileSizeData.Location = new System.Drawing.Point(3, 67);
            this.lblFileSizeData.Name = "lblFileSizeData";
            this.lblFileSizeData.Size = new System.Drawing.Size(162, 32);
            this.lblFileSizeData.TabIndex = 3;
            this.lblFileSizeData.Text = "0";
            this.lblFileSizeData.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MetroCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tblBase);
            this.Name = "MetroCount";
            this.Size = new System.Drawing.Size(188, 527);
            this.tblBase.ResumeLayout(false);
            this.pnlMailCount.ResumeLayout(false);
            this.pnlFileCount.ResumeLayout(false);
            this.pnlFileSize.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TableLayoutPanel tblBase;
        private System.Windows.Forms.Panel pnlMailCount;
        private System.Windows.Forms.Label lblMailCountData;
        private System.Windows.Forms.Label lblMailCountHeader;
        private System.Windows.Forms.Panel pnlFileCount;
        private System.Windows.Forms.Panel pnlFileSize;
        private System.Windows.Forms.Label lblFileCountHeader;
        private System.Windows.Forms.Label lblFileCountData;
        private System.Windows.Forms.Label lblFileSizeHead;
        private System.Windows.Forms.Label lblFileSizeData;
    }
}

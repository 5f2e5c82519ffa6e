namespace MailExaminer.Forms
{
    partial class SendReviewForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SendReviewForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.panel_Body = new System.Windows.Forms.Panel();
            this.groupBox_Location = new System.Windows.Forms.GroupBox();
            this.button_Browse = new System.Windows.Forms.Button();
            this.label_Location = new System.Windows.Forms.Label();
            this.textBox_Location = new System.Windows.Forms.TextBox();
            this.groupBox_Mail = new System.Windows.Forms.GroupBox();
            this.textBox_Subject = new System.Windows.Forms.TextBox();
            this.label_Subject = new System.Windows.Forms.Label();
            this.richTextBox_Message = new System.Windows.Forms.RichTextBox();
            this.label_Message = new System.Windows.Forms.Label();
            this.textBox_To = new System.Windows.Forms.TextBox();
            this.label_To = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.button_Send = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.panel4 = new SysFramework.Tools.SysPanel.SysPanel();
            this.label_Title = new SysFramework.Tools.SysLabel.SysLabel();
            this.lblNoteMultipleEmail = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Body.SuspendLayout();
            this.groupBox_Location.SuspendLayout();
            this.groupBox_Mail.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel_Main);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(474, 390);
            this.panel1.TabIndex = 0;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Body, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.panel4, 0, 0);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(474, 390);
            this.tableLayoutPanel_Main.TabIndex = 4;
            // 
            // panel_Body
            // 
            this.panel_Body.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.panel_Body.Controls.Add(this.groupBox_Location);
            this.panel_Body.Controls.Add(this.groupBox_Mail);
            this.panel_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Body.Location = new System.Drawing.Point(1, 23);
            this.panel_Body.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Body.Name = "panel_Body";
            this.panel_Body.Size = new System.Drawing.Size(472, 332);
            this.panel_Body.TabIndex = 0;
            // 
            // groupBox_Location
            // 
            this.groupBox_Location.Controls.Add(this.button_Browse);
            this.groupBox_Location.Controls.Add(this.label_Location);
            this.groupBox_Location.Controls.Add(this.textBox_Location);
            this.groupBox_Location.Location = new System.Drawing.Point(6, 13);
            this.groupBox_Location.Name = "groupBox_Location";
            this.groupBox_Location.Size = new System.Drawing.Size(465, 73);
            this.groupBox_Location.TabIndex = 0;
            this.groupBox_Location.TabStop = false;
            this.groupBox_Location.Text = "Shared Location";
            // 
            // button_Browse
            // 
            this.button_Browse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Browse.Location = new System.Drawing.Point(424, 34);
            this.button_Browse.Name = "button_Browse";
            this.button_Browse.Size = new System.Drawing.Size(32, 23);
            this.button_Browse.TabIndex = 3;
            this.button_Browse.Text = "...";
            this.button_Browse.UseVisualStyleBackColor = true;
            this.button_Browse.Click += new System.EventHandler(this.button_Browse_Click);
            // 
            // label_Location
            // 
            this.label_Location.AutoSize = true;
            this.label_Location.Location = new System.Drawing.Point(6, 18);
            this.label_Location.Name = "label_Location";
            this.label_Location.Size = new System.Drawing.Size(437, 14);
            this.label_Location.TabIndex = 0;
            this.label_Location.Text = "Please enter path of shared location (eg : \\\\192.168.10.10\\someFolderPath) :";
            // 
            // textBox_Location
            // 
            this.textBox_Location.Location = new System.Drawing.Point(6, 35);
            this.textBox_Location.Name = "textBox_Location";
            this.textBox_Location.Size = new System.Drawing.Size(409, 22);
            this.textBox_Location.TabIndex = 2;
            // 
            // groupBox_Mail
            // 
            this.groupBox_Mail.Controls.Add(this.lblNoteMultipleEmail);
            this.groupBox_Mail.Controls.Add(this.textBox_Subject);
            this.groupBox_Mail.Controls.Add(this.label_Subject);
            this.groupBox_Mail.Controls.Add(this.richTextBox_Message);
            this.groupBox_Mail.Controls.Add(this.label_Message);
            this.groupBox_Mail.Controls.Add(this.textBox_To);
            this.groupBox_Mail.Controls.Add(this.label_To);
            this.groupBox_Mail.Location = new System.Drawing.Point(6, 92);
            this.groupBox_Mail.Name = "groupBox_Mail";
            this.groupBox_Mail.Size = new System.Drawing.Size(468, 219);
            this.groupBox_Mail.TabIndex = 3;
            this.groupBox_Mail.TabStop = false;
            this.groupBox_Mail.Text = "Reviewer Mail Details";
            // 
            // textBox_Subject
            // 
            this.textBox_Subject.Location = new System.Drawing.Point(6, 93);
            this.textBox_Subject.Name = "textBox_Subject";
            this.textBox_Subject.Size = new System.Drawing.Size(450, 22);
            this.textBox_Subject.TabIndex = 3;
            // 
            // label_Subject
            // 
            this.label_Subject.AutoSize = true;
            this.label_Subject.Location = new System.Drawing.Point(6, 74);
            this.label_Subject.Name = "label_Subject";
            this.label_Subject.Size = new System.Drawing.Size(57, 14);
            this.label_Subject.TabIndex = 4;
            this.label_Subject.Text = "Subject :";
            // 
            // richTextBox_Message
            // 
            this.richTextBox_Message.Location = new System.Drawing.Point(6, 135);
            this.richTextBox_Message.Name = "richTextBox_Message";
            this.richTextBox_Message.Size = new System.Drawing.Size(450, 75);
            this.richTextBox_Message.TabIndex = 5;
            this.richTextBox_Message.Text = "";
            // 
            // label_Message
            // 
            this.label_Message.AutoSize = true;
            this.label_Message.Location = new System.Drawing.Point(6, 118);
            this.label_Message.Name = "label_Message";
            this.label_Message.Size = new System.Drawing.Size(61, 14);
            this.label_Message.TabIndex = 2;
            this.label_Message.Text = "Message :";
            // 
            // textBox_To
            // 
            this.textBox_To.Location = new System.Drawing.Point(6, 45);
            this.textBox_To.Name = "textBox_To";
            this.textBox_To.Size = new System.Drawing.Size(450, 22);
            this.textBox_To.TabIndex = 1;
            // 
            // label_To
            // 
            this.label_To.AutoSize = true;
            this.label_To.Location = new System.Drawing.Point(6, 28);
            this.label_To.Name = "label_To";
            this.label_To.Size = new System.Drawing.Size(30, 14);
            this.label_To.TabIndex = 0;
            this.label_To.Text = "To :";
            // 
            // panel3
            // 
            this.panel3.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.panel3.Controls.Add(this.button_Send);
            this.panel3.Controls.Add(this.button_Cancel);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(1, 356);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(472, 33);
            this.panel3.TabIndex = 1;
            // 
            // button_Send
            // 
            this.button_Send.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Send.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Send.Location = new System.Drawing.Point(303, 4);
            this.button_Send.Name = "button_Send";
            this.button_Send.Size = new System.Drawing.Size(75, 23);
            this.button_Send.TabIndex = 1;
            this.button_Send.Text = "Send";
            this.button_Send.UseVisualStyleBackColor = true;
            this.button_Send.Click += new System.EventHandler(this.button_Send_Click);
            // 
            // button_Cancel
            // 
            this.button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button_Cancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.button_Cancel.Location = new System.Drawing.Point(387, 4);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(75, 23);
            this.button_Cancel.TabIndex = 2;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // panel4
            // 
            this.panel4.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.panel4.Controls.Add(this.label_Title);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.DoubleBuffer = false;
            this.panel4.IsCurledEdge = false;
            this.panel4.Location = new System.Drawing.Point(1, 1);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Movable = true;
            this.panel4.Name = "panel4";
            this.panel4.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.panel4.Size = new System.Drawing.Size(472, 21);
            this.panel4.TabIndex = 2;
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.BackColor = System.Drawing.Color.Transparent;
            this.label_Title.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.ForeColor = System.Drawing.Color.White;
            this.label_Title.Location = new System.Drawing.Point(3, 3);
            this.label_Title.Movable = true;
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new System.Drawing.Size(108, 14);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "Send for Review";
            // 
            // lblNoteMultipleEmail
            // 
            this.lblNoteMultipleEmail.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblNoteMultipleEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteMultipleEmail.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblNoteMultipleEmail.Location = new System.Drawing.Point(124, 28);
            this.lblNoteMultipleEmail.Name = "lblNoteMultipleEmail";
            this.lblNoteMultipleEmail.Size = new System.Drawing.Size(332, 14);
            this.lblNoteMultipleEmail.TabIndex = 6;
            this.lblNoteMultipleEmail.Text = "(Note: Multiple emails should be \';\' seperated)";
            this.lblNoteMultipleEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SendReviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(474, 390);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendReviewForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Send For Review";
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Body.ResumeLayout(false);
            this.groupBox_Location.ResumeLayout(false);
            this.groupBox_Location.PerformLayout();
            this.groupBox_Mail.ResumeLayout(false);
            this.groupBox_Mail.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox_Location;
        private System.Windows.Forms.Label label_Location;
        private System.Windows.Forms.Button button_Send;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.GroupBox groupBox_Mail;
        internal System.Windows.Forms.TextBox textBox_To;
        private System.Windows.Forms.Label label_To;
        internal System.Windows.Forms.TextBox textBox_Location;
        private System.Windows.Forms.Label label_Message;
        internal System.Windows.Forms.RichTextBox richTextBox_Message;
        internal System.Windows.Forms.TextBox textBox_Subject;
        private System.Windows.Forms.Label label_Subject;
        private System.Windows.Forms.Button button_Browse;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Main;
        private System.Windows.Forms.Panel panel_Body;
        private System.Windows.Forms.Panel panel3;
        private SysFramework.Tools.SysPanel.SysPanel panel4;
        private SysFramework.Tools.SysLabel.SysLabel label_Title;
        private System.Windows.Forms.Label lblNoteMultipleEmail;
    }
}

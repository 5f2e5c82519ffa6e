namespace MailExaminer.UserControls
{
    partial class DetailCaseView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailCaseView));
            this.tblCaseBase = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCaseHeadTop = new CG.Controls.Misc.RoundedPanel(this.components);
            this.lblDetailsHeader = new System.Windows.Forms.Label();
            this.tblCaseValues = new System.Windows.Forms.TableLayoutPanel();
            this.lblCaseName = new System.Windows.Forms.Label();
            this.lblCreationTime = new System.Windows.Forms.Label();
            this.lblModified = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblInvestigator = new System.Windows.Forms.Label();
            this.lblCaseNameValue = new System.Windows.Forms.Label();
            this.lblCreatValue = new System.Windows.Forms.Label();
            this.lblModifiedValue = new System.Windows.Forms.Label();
            this.lblDescValue = new System.Windows.Forms.Label();
            this.lblInvestValue = new System.Windows.Forms.Label();
            this.linklblEditCase = new System.Windows.Forms.LinkLabel();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblPhoneValue = new System.Windows.Forms.Label();
            this.lblAgency = new System.Windows.Forms.Label();
            this.lblAgencyValue = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblEmailValue = new System.Windows.Forms.Label();
            this.lblTotalFiles = new System.Windows.Forms.Label();
            this.lblFileCountValue = new System.Windows.Forms.Label();
            this.lblCompletedFiles = new System.Windows.Forms.Label();
            this.lblCompletedValue = new System.Windows.Forms.Label();
            this.lblMailValue = new System.Windows.Forms.Label();
            this.lblMailCount = new System.Windows.Forms.Label();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblFileSizeValue = new System.Windows.Forms.Label();
            this.tblCaseBase.SuspendLayout();
            this.pnlCaseHeadTop.SuspendLayout();
            this.tblCaseValues.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblCaseBase
            // 
            this.tblCaseBase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(54)))), ((int)(((byte)(88)))), ((int)(((byte)(136)))));
            this.tblCaseBase.ColumnCount = 3;
            this.tblCaseBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblCaseBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCaseBase.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblCaseBase.Controls.Add(this.pnlCaseHeadTop, 1, 1);
            this.tblCaseBase.Controls.Add(this.tblCaseValues, 1, 2);
            this.tblCaseBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblCaseBase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tblCaseBase.Location = new System.Drawing.Point(0, 0);
            this.tblCaseBase.Margin = new System.Windows.Forms.Padding(0);
            this.tblCaseBase.Name = "tblCaseBase";
            this.tblCaseBase.RowCount = 3;
            this.tblCaseBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tblCaseBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblCaseBase.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCaseBase.Size = new System.Drawing.Size(235, 632);
            this.tblCaseBase.TabIndex = 0;
            // 
            // pnlCaseHeadTop
            // 
            this.pnlCaseHeadTop.BackColor = System.Drawing.Color.Transparent;
            this.pnlCaseHeadTop.BorderColor = System.Drawing.Color.Transparent;
            this.pnlCaseHeadTop.BorderWidth = 0;
            this.pnlCaseHeadTop.ColorPreset = default(CG.Controls.Common.ColorPresetType);
            this.pnlCaseHeadTop.Controls.Add(this.lblDetailsHeader);
            this.pnlCaseHeadTop.CornerRadiusLeftBottom = 0;
            this.pnlCaseHeadTop.CornerRadiusLeftTop = 10;
            this.pnlCaseHeadTop.CornerRadiusRightBottom = 0;
            this.pnlCaseHeadTop.CornerRadiusRightTop = 10;
            this.pnlCaseHeadTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCaseHeadTop.GradientAngle = 0F;
            this.pnlCaseHeadTop.GradientColorFrom = System.Drawing.Color.White;
            this.pnlCaseHeadTop.GradientColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(226)))), ((int)(((byte)(244)))));
            this.pnlCaseHeadTop.GroupText = "NA";
            this.pnlCaseHeadTop.GroupTextOffSetX = 5;
            this.pnlCaseHeadTop.GroupTextOffSetY = 0;
            this.pnlCaseHeadTop.Location = new System.Drawing.Point(20, 15);
            this.pnlCaseHeadTop.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCaseHeadTop.Name = "pnlCaseHeadTop";
            this.pnlCaseHeadTop.RepaintOnResize = false;
            this.pnlCaseHeadTop.ShowGroupTextBorder = false;
            this.pnlCaseHeadTop.Size = new System.Drawing.Size(195, 35);
            this.pnlCaseHeadTop.TabIndex = 2;
            this.pnlCaseHeadTop.TextBackColor = System.Drawing.Color.Transparent;
            this.pnlCaseHeadTop.TextColor = System.Drawing.Color.Transparent;
            // 
            // lblDetailsHeader
            // 
            this.lblDetailsHeader.AutoSize = true;
            this.lblDetailsHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblDetailsHeader.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDetailsHeader.ForeColor = System.Drawing.Color.DarkBlue;
            this.lblDetailsHeader.Location = new System.Drawing.Point(4, 13);
            this.lblDetailsHeader.Name = "lblDetailsHeader";
            this.lblDetailsHeader.Size = new System.Drawing.Size(79, 13);
            this.lblDetailsHeader.TabIndex = 0;
            this.lblDetailsHeader.Text = "Case Details:";
            // 
            // tblCaseValues
            // 
            this.tblCaseValues.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblCaseValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tblCaseValues.BackgroundImage")));
            this.tblCaseValues.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tblCaseValues.ColumnCount = 1;
            this.tblCaseValues.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCaseValues.Controls.Add(this.lblCaseName, 0, 0);
            this.tblCaseValues.Controls.Add(this.lblCreationTime, 0, 2);
            this.tblCaseValues.Controls.Add(this.lblModified, 0, 4);
            this.tblCaseValues.Controls.Add(this.lblDescription, 0, 6);
            this.tblCaseValues.Controls.Add(this.lblInvestigator, 0, 8);
            this.tblCaseValues.Controls.Add(this.lblCaseNameValue, 0, 1);
            this.tblCaseValues.Controls.Add(this.lblCreatValue, 0, 3);
            this.tblCaseValues.Controls.Add(this.lblModifiedValue, 0, 5);
            this.tblCaseValues.Controls.Add(this.lblDescValue, 0, 7);
            this.tblCaseValues.Controls.Add(this.lblInvestValue, 0, 9);
            this.tblCaseValues.Controls.Add(this.linklblEditCase, 0, 24);
            this.tblCaseValues.Controls.Add(this.lblPhone, 0, 12);
            this.tblCaseValues.Controls.Add(this.lblPhoneValue, 0, 13);
            this.tblCaseValues.Controls.Add(this.lblAgency, 0, 10);
            this.tblCaseValues.Controls.Add(this.lblAgencyValue, 0, 11);
            this.tblCaseValues.Controls.Add(this.lblEmail, 0, 14);
            this.tblCaseValues.Controls.Add(this.lblEmailValue, 0, 15);
            this.tblCaseValues.Controls.Add(this.lblTotalFiles, 0, 16);
            this.tblCaseValues.Controls.Add(this.lblFileCountValue, 0, 17);
            this.tblCaseValues.Controls.Add(this.lblCompletedFiles, 0, 18);
            this.tblCaseValues.Controls.Add(this.lblCompletedValue, 0, 19);
            this.tblCaseValues.Controls.Add(this.lblMailValue, 0, 23);
            this.tblCaseValues.Controls.Add(this.lblMailCount, 0, 22);
            this.tblCaseValues.Controls.Add(this.lblFileSize, 0, 20);
            this.tblCaseValues.Controls.Add(this.lblFileSizeValue, 0, 21);
            this.tblCaseValues.Location = new System.Drawing.Point(21, 50);
            this.tblCaseValues.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
            this.tblCaseValues.Name = "tblCaseValues";
            this.tblCaseValues.RowCount = 25;
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblCaseValues.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblCaseValues.Size = new System.Drawing.Size(193, 582);
            this.tblCaseValues.TabIndex = 0;
            // 
            // lblCaseName
            // 
            this.lblCaseName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCaseName.AutoSize = true;
            this.lblCaseName.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseName.Location = new System.Drawing.Point(3, 0);
            this.lblCaseName.Name = "lblCaseName";
            this.lblCaseName.Size = new System.Drawing.Size(72, 26);
            this.lblCaseName.TabIndex = 0;
            this.lblCaseName.Text = "\r\nCase Name:";
            // 
            // lblCreationTime
            // 
            this.lblCreationTime.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCreationTime.AutoSize = true;
            this.lblCreationTime.BackColor = System.Drawing.Color.Transparent;
            this.lblCreationTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreationTime.Location = new System.Drawing.Point(3, 39);
            this.lblCreationTime.Name = "lblCreationTime";
            this.lblCreationTime.Size = new System.Drawing.Size(73, 26);
            this.lblCreationTime.TabIndex = 1;
            this.lblCreationTime.Text = "\r\nCreated On:";
            // 
            // lblModified
            // 
            this.lblModified.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblModified.AutoSize = true;
            this.lblModified.BackColor = System.Drawing.Color.Transparent;
            this.lblModified.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModified.Location = new System.Drawing.Point(3, 78);
            this.lblModified.Name = "lblModified";
            this.lblModified.Size = new System.Drawing.Size(76, 26);
            this.lblModified.TabIndex = 2;
            this.lblModified.Text = "\r\nModified On:";
            // 
            // lblDescription
            // 
            this.lblDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDescription.AutoSize = true;
            this.lblDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDescription.Location = new System.Drawing.Point(3, 117);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(74, 26);
            this.lblDescription.TabIndex = 8;
            this.lblDescription.Text = "\r\nDescription:";
            // 
            // lblInvestigator
            // 
            this.lblInvestigator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblInvestigator.AutoSize = true;
            this.lblInvestigator.BackColor = System.Drawing.Color.Transparent;
            this.lblInvestigator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInvestigator.Location = new System.Drawing.Point(3, 156);
            this.lblInvestigator.Name = "lblInvestigator";
            this.lblInvestigator.Size = new System.Drawing.Size(81, 26);
            this.lblInvestigator.TabIndex = 9;
            this.lblInvestigator.Text = "\r\nInvestigator:";
            // 
            // lblCaseNameValue
            // 
            this.lblCaseNameValue.AutoSize = true;
            this.lblCaseNameValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseNameValue.Location = new System.Drawing.Point(3, 26);
            this.lblCaseNameValue.Name = "lblCaseNameValue";
            this.lblCaseNameValue.Size = new System.Drawing.Size(35, 13);
            this.lblCaseNameValue.TabIndex = 11;
            this.lblCaseNameValue.Text = "label1";
            // 
            // lblCreatValue
            // 
            this.lblCreatValue.AutoSize = true;
            this.lblCreatValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCreatValue.Location = new System.Drawing.Point(3, 65);
            this.lblCreatValue.Name = "lblCreatValue";
            this.lblCreatValue.Size = new System.Drawing.Size(35, 13);
            this.lblCreatValue.TabIndex = 12;
            this.lblCreatValue.Text = "label1";
            // 
            // lblModifiedValue
            // 
            this.lblModifiedValue.AutoSize = true;
            this.lblModifiedValue.BackColor = System.Drawing.Color.Transparent;
            this.lblModifiedValue.Location = new System.Drawing.Point(3, 104);
            this.lblModifiedValue.Name = "lblModifiedValue";
            this.lblModifiedValue.Size = new System.Drawing.Size(35, 13);
            this.lblModifiedValue.TabIndex = 13;
            this.lblModifiedValue.Text = "label2";
            // 
            // lblDescValue
            // 
            this.lblDescValue.AutoSize = true;
            this.lblDescValue.BackColor = System.Drawing.Color.Transparent;
            this.lblDescValue.Location = new System.Drawing.Point(3, 143);
            this.lblDescValue.Name = "lblDescValue";
            this.lblDescValue.Size = new System.Drawing.Size(35, 13);
            this.lblDescValue.TabIndex = 14;
            this.lblDescValue.Text = "label3";
            this.lblDescValue.UseMnemonic = false;
            // 
            // lblInvestValue
            // 
            this.lblInvestValue.AutoSize = true;
            this.lblInvestValue.BackColor = System.Drawing.Color.Transparent;
            this.lblInvestValue.Location = new System.Drawing.Point(3, 182);
            this.lblInvestValue.Name = "lblInvestValue";
            this.lblInvestValue.Size = new System.Drawing.Size(35, 13);
            this.lblInvestValue.TabIndex = 15;
            this.lblInvestValue.Text = "label4";
            // 
            // linklblEditCase
            // 
            this.linklblEditCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.linklblEditCase.AutoSize = true;
            this.linklblEditCase.BackColor = System.Drawing.Color.Transparent;
            this.linklblEditCase.Location = new System.Drawing.Point(136, 564);
            this.linklblEditCase.Margin = new System.Windows.Forms.Padding(3, 0, 5, 5);
            this.linklblEditCase.Name = "linklblEditCase";
            this.linklblEditCase.Size = new System.Drawing.Size(52, 13);
            this.linklblEditCase.TabIndex = 7;
            this.linklblEditCase.TabStop = true;
            this.linklblEditCase.Text = "Edit Case";
            this.linklblEditCase.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklblEditCase_LinkClicked);
            // 
            // lblPhone
            // 
            this.lblPhone.AutoSize = true;
            this.lblPhone.BackColor = System.Drawing.Color.Transparent;
            this.lblPhone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhone.Location = new System.Drawing.Point(3, 234);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(45, 26);
            this.lblPhone.TabIndex = 21;
            this.lblPhone.Text = "\r\nPhone:";
            // 
            // lblPhoneValue
            // 
            this.lblPhoneValue.AutoSize = true;
            this.lblPhoneValue.BackColor = System.Drawing.Color.Transparent;
            this.lblPhoneValue.Location = new System.Drawing.Point(3, 260);
            this.lblPhoneValue.Name = "lblPhoneValue";
            this.lblPhoneValue.Size = new System.Drawing.Size(35, 13);
            this.lblPhoneValue.TabIndex = 22;
            this.lblPhoneValue.Text = "label1";
            // 
            // lblAgency
            // 
            this.lblAgency.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAgency.AutoSize = true;
            this.lblAgency.BackColor = System.Drawing.Color.Transparent;
            this.lblAgency.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAgency.Location = new System.Drawing.Point(3, 195);
            this.lblAgency.Name = "lblAgency";
            this.lblAgency.Size = new System.Drawing.Size(52, 26);
            this.lblAgency.TabIndex = 10;
            this.lblAgency.Text = "\r\nAgency:";
            // 
            // lblAgencyValue
            // 
            this.lblAgencyValue.AutoSize = true;
            this.lblAgencyValue.BackColor = System.Drawing.Color.Transparent;
            this.lblAgencyValue.Location = new System.Drawing.Point(3, 221);
            this.lblAgencyValue.Name = "lblAgencyValue";
            this.lblAgencyValue.Size = new System.Drawing.Size(35, 13);
            this.lblAgencyValue.TabIndex = 16;
            this.lblAgencyValue.Text = "label5";
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new System.Drawing.Point(3, 273);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(40, 26);
            this.lblEmail.TabIndex = 23;
            this.lblEmail.Text = "\r\nEmail:";
            // 
            // lblEmailValue
            // 
            this.lblEmailValue.AutoSize = true;
            this.lblEmailValue.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailValue.Location = new System.Drawing.Point(3, 299);
            this.lblEmailValue.Name = "lblEmailValue";
            this.lblEmailValue.Size = new System.Drawing.Size(35, 13);
            this.lblEmailValue.TabIndex = 24;
            this.lblEmailValue.Text = "label1";
            // 
            // lblTotalFiles
            // 
            this.lblTotalFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblTotalFiles.AutoSize = true;
            this.lblTotalFiles.BackColor = System.Drawing.Color.Transparent;
            this.lblTotalFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotalFiles.Location = new System.Drawing.Point(3, 312);
            this.lblTotalFiles.Name = "lblTotalFiles";
            this.lblTotalFiles.Size = new System.Drawing.Size(65, 26);
            this.lblTotalFiles.TabIndex = 3;
            this.lblTotalFiles.Text = "\r\nFile Count:";
            // 
            // lblFileCountValue
            // 
            this.lblFileCountValue.AutoSize = true;
            this.lblFileCountValue.BackColor = System.Drawing.Color.Transparent;
            this.lblFileCountValue.Location = new System.Drawing.Point(3, 338);
            this.lblFileCountValue.Name = "lblFileCountValue";
            this.lblFileCountValue.Size = new System.Drawing.Size(35, 13);
            this.lblFileCountValue.TabIndex = 17;
            this.lblFileCountValue.Text = "label6";
            // 
            // lblCompletedFiles
            // 
            this.lblCompletedFiles.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCompletedFiles.AutoSize = true;
            this.lblCompletedFiles.BackColor = System.Drawing.Color.Transparent;
            this.lblCompletedFiles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompletedFiles.Location = new System.Drawing.Point(3, 351);
            this.lblCompletedFiles.Name = "lblCompletedFiles";
            this.lblCompletedFiles.Size = new System.Drawing.Size(107, 26);
            this.lblCompletedFiles.TabIndex = 4;
            this.lblCompletedFiles.Text = "\r\nCompleted Count:";
            // 
            // lblCompletedValue
            // 
            this.lblCompletedValue.AutoSize = true;
            this.lblCompletedValue.BackColor = System.Drawing.Color.Transparent;
            this.lblCompletedValue.Location = new System.Drawing.Point(3, 377);
            this.lblCompletedValue.Name = "lblCompletedValue";
            this.lblCompletedValue.Size = new System.Drawing.Size(35, 13);
            this.lblCompletedValue.TabIndex = 18;
            this.lblCompletedValue.Text = "label7";
            // 
            // lblMailValue
            // 
            this.lblMailValue.AutoSize = true;
            this.lblMailValue.BackColor = System.Drawing.Color.Transparent;
            this.lblMailValue.Location = new System.Drawing.Point(3, 455);
            this.lblMailValue.Name = "lblMailValue";
            this.lblMailValue.Size = new System.Drawing.Size(35, 13);
            this.lblMailValue.TabIndex = 20;
            this.lblMailValue.Text = "label9";
            // 
            // lblMailCount
            // 
            this.lblMailCount.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMailCount.AutoSize = true;
            this.lblMailCount.BackColor = System.Drawing.Color.Transparent;
            this.lblMailCount.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMailCount.Location = new System.Drawing.Point(3, 429);
            this.lblMailCount.Name = "lblMailCount";
            this.lblMailCount.Size = new System.Drawing.Size(69, 26);
            this.lblMailCount.TabIndex = 6;
            this.lblMailCount.Text = "\r\nMail Count:";
            // 
            // lblFileSize
            // 
            this.lblFileSize.AutoSize = true;
            this.lblFileSize.BackColor = System.Drawing.Color.Transparent;
            this.lblFileSize.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFileSize.Location = new System.Drawing.Point(3, 390);
            this.lblFileSize.Name = "lblFileSize";
            this.lblFileSize.Size = new System.Drawing.Size(87, 26);
            this.lblFileSize.TabIndex = 25;
            this.lblFileSize.Text = "\r\nTotal File Size:";
            // 
            // lblFileSizeValue
            // 
            this.lblFileSizeValue.AutoSize = true;
            this.lblFileSizeValue.BackColor = System.Drawing.Color.Transparent;
            this.lblFileSizeValue.Location = new System.Drawing.Point(3, 416);
            this.lblFileSizeValue.Name = "lblFileSizeValue";
            this.lblFileSizeValue.Size = new System.Drawing.Size(35, 13);
            this.lblFileSizeValue.TabIndex = 26;
            this.lblFileSizeValue.Text = "label1";
            // 
            // DetailCaseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblCaseBase);
            this.Name = "DetailCaseView";
            this.Size = new System.Drawing.Size(235, 632);
            this.tblCaseBase.ResumeLayout(false);
            this.pnlCaseHeadTop.ResumeLayout(false);
            this.pnlCaseHeadTop.PerformLayout();
            this.tblCaseValues.ResumeLayout(false);
            this.tblCaseValues.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblCaseBase;
        private System.Windows.Forms.Label lblDetailsHeader;
        private System.Windows.Forms.TableLayoutPanel tblCaseValues;
        private System.Windows.Forms.Label lblCaseName;
        private System.Windows.Forms.Label lblCreationTime;
        private System.Windows.Forms.Label lblModified;
        private System.Windows.Forms.Label lblTotalFiles;
        private System.Windows.Forms.Label lblCompletedFiles;
        private System.Windows.Forms.Label lblMailCount;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblInvestigator;
        private System.Windows.Forms.Label lblAgency;
        private System.Windows.Forms.Label lblCaseNameValue;
        private System.Windows.Forms.Label lblCreatValue;
        private System.Windows.Forms.Label lblModifiedValue;
        private System.Windows.Forms.Label lblDescValue;
        private System.Windows.Forms.Label lblInvestValue;
        private System.Windows.Forms.Label lblAgencyValue;
        private System.Windows.Forms.Label lblFileCountValue;
        private System.Windows.Forms.Label lblCompletedValue;
        private System.Windows.Forms.Label lblMailValue;
        private System.Windows.Forms.LinkLabel linklblEditCase;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.Label lblPhoneValue;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblEmailValue;
        private System.Windows.Forms.Label lblFileSize;
        private System.Windows.Forms.Label lblFileSizeValue;
        private CG.Controls.Misc.RoundedPanel pnlCaseHeadTop;
    }
}

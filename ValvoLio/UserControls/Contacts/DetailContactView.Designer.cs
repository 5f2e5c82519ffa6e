namespace ValvoLio.UserControls.Contacts
{
    partial class DetailContactView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DetailContactView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.pnlPictureBox = new System.Windows.Forms.Panel();
            this.tblImageNote = new System.Windows.Forms.TableLayoutPanel();
            this.PBContactImage = new System.Windows.Forms.PictureBox();
            this.pnlBusinessAddr = new System.Windows.Forms.Panel();
            this.tbxNote = new Tarro.Windows.Forms.RichTextBox();
            this.pnlNoteHead = new System.Windows.Forms.Panel();
            this.pnlNoteLine = new System.Windows.Forms.Panel();
            this.lblNote = new System.Windows.Forms.Label();
            this.tblcontactDetails = new System.Windows.Forms.TableLayoutPanel();
            this.tbxNumbers = new Tarro.Windows.Forms.RichTextBox();
            this.tbxAnni = new Tarro.Windows.Forms.RichTextBox();
            this.tbxSpouse = new Tarro.Windows.Forms.RichTextBox();
            this.tbxBirthDate = new Tarro.Windows.Forms.RichTextBox();
            this.tbxNickName = new Tarro.Windows.Forms.RichTextBox();
            this.CmBoxAddress = new System.Windows.Forms.ComboBox();
            this.pnlAddrTitle = new System.Windows.Forms.Panel();
            this.PnlAddressLine = new System.Windows.Forms.Panel();
            this.lblAddress = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblNickName = new System.Windows.Forms.Label();
            this.lblBirthDate = new System.Windows.Forms.Label();
            this.lblSpouse = new System.Windows.Forms.Label();
            this.lblAnniversary = new System.Windows.Forms.Label();
            this.pnlPersonal = new System.Windows.Forms.Panel();
            this.pnlPersonalLine = new System.Windows.Forms.Panel();
            this.lblPersonalDetails = new System.Windows.Forms.Label();
            this.pnlContactHead = new System.Windows.Forms.Panel();
            this.pnlContactLine = new System.Windows.Forms.Panel();
            this.lblContactDetails = new System.Windows.Forms.Label();
            this.CmBoxNumbers = new System.Windows.Forms.ComboBox();
            this.pnlEmail = new System.Windows.Forms.Panel();
            this.pnlEmailLine = new System.Windows.Forms.Panel();
            this.lblEmail = new System.Windows.Forms.Label();
            this.tbxName = new Tarro.Windows.Forms.RichTextBox();
            this.tbxAddress = new Tarro.Windows.Forms.RichTextBox();
            this.panel_Emails = new System.Windows.Forms.Panel();
            this.tbxEmails = new Tarro.Windows.Forms.RichTextBox();
            this.dataGridView_Members = new System.Windows.Forms.DataGridView();
            this.Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ContactImages = new System.Windows.Forms.ImageList(this.components);
            this.toolTipForTextBox = new System.Windows.Forms.ToolTip(this.components);
            this.tblMain.SuspendLayout();
            this.pnlPictureBox.SuspendLayout();
            this.tblImageNote.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PBContactImage)).BeginInit();
            this.pnlBusinessAddr.SuspendLayout();
            this.pnlNoteHead.SuspendLayout();
            this.tblcontactDetails.SuspendLayout();
            this.pnlAddrTitle.SuspendLayout();
            this.pnlPersonal.SuspendLayout();
            this.pnlContactHead.SuspendLayout();
            this.pnlEmail.SuspendLayout();
            this.panel_Emails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Members)).BeginInit();
            this.SuspendLayout();
            // 
            // tblMain
            // 
            this.tblMain.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tblMain.ColumnCount = 2;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblMain.Controls.Add(this.pnlPictureBox, 1, 0);
            this.tblMain.Controls.Add(this.tblcontactDetails, 0, 0);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.RowCount = 1;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 426F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 426F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 426F));
            this.tblMain.Size = new System.Drawing.Size(883, 426);
            this.tblMain.TabIndex = 0;
            this.tblMain.Resize += new System.EventHandler(this.tblMain_Resize);
            // 
            // pnlPictureBox
            // 
            this.pnlPictureBox.AutoSize = true;
            this.pnlPictureBox.Controls.Add(this.tblImageNote);
            this.pnlPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPictureBox.Location = new System.Drawing.Point(441, 0);
            this.pnlPictureBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPictureBox.Name = "pnlPictureBox";
            this.pnlPictureBox.Size = new System.Drawing.Size(442, 426);
            this.pnlPictureBox.TabIndex = 37;
            // 
            // tblImageNote
            // 
            this.tblImageNote.ColumnCount = 1;
            this.tblImageNote.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblImageNote.Controls.Add(this.PBContactImage, 0, 0);
            this.tblImageNote.Controls.Add(this.pnlBusinessAddr, 0, 2);
            this.tblImageNote.Controls.Add(this.pnlNoteHead, 0, 1);
            this.tblImageNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblImageNote.Location = new System.Drawing.Point(0, 0);
            this.tblImageNote.Margin = new System.Windows.Forms.Padding(0);
            this.tblImageNote.Name = "tblImageNote";
            this.tblImageNote.RowCount = 3;
            this.tblImageNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.tblImageNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblImageNote.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblImageNote.Size = new System.Drawing.Size(442, 426);
            this.tblImageNote.TabIndex = 0;
            // 
            // PBContactImage
            // 
            this.PBContactImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("PBContactImage.BackgroundImage")));
            this.PBContactImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.PBContactImage.Location = new System.Drawing.Point(3, 3);
            this.PBContactImage.Name = "PBContactImage";
            this.PBContactImage.Size = new System.Drawing.Size(110, 124);
            this.PBContactImage.TabIndex = 37;
            this.PBContactImage.TabStop = false;
            // 
            // pnlBusinessAddr
            // 
            this.pnlBusinessAddr.Controls.Add(this.tbxNote);
            this.pnlBusinessAddr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBusinessAddr.Location = new System.Drawing.Point(0, 150);
            this.pnlBusinessAddr.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBusinessAddr.Name = "pnlBusinessAddr";
            this.pnlBusinessAddr.Size = new System.Drawing.Size(442, 276);
            this.pnlBusinessAddr.TabIndex = 6;
            // 
            // tbxNote
            // 
            this.tbxNote.BackColor = System.Drawing.Color.White;
            this.tbxNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxNote.Location = new System.Drawing.Point(0, 0);
            this.tbxNote.Margin = new System.Windows.Forms.Padding(2);
            this.tbxNote.Name = "tbxNote";
            this.tbxNote.ReadOnly = true;
            this.tbxNote.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbxNote.Size = new System.Drawing.Size(442, 276);
            this.tbxNote.TabIndex = 66;
            this.tbxNote.Text = "";
            // 
            // pnlNoteHead
            // 
            this.pnlNoteHead.Controls.Add(this.pnlNoteLine);
            this.pnlNoteHead.Controls.Add(this.lblNote);
            this.pnlNoteHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNoteHead.Location = new System.Drawing.Point(0, 130);
            this.pnlNoteHead.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNoteHead.Name = "pnlNoteHead";
            this.pnlNoteHead.Size = new System.Drawing.Size(442, 20);
            this.pnlNoteHead.TabIndex = 35;
            // 
            // pnlNoteLine
            // 
            this.pnlNoteLine.BackColor = System.Drawing.Color.SteelBlue;
            this.pnlNoteLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlNoteLine.Location = new System.Drawing.Point(36, 10);
            this.pnlNoteLine.Name = "pnlNoteLine";
            this.pnlNoteLine.Size = new System.Drawing.Size(320, 1);
            this.pnlNoteLine.TabIndex = 39;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.ForeColor = System.Drawing.Color.RoyalBlue;
            this.lblNote.Location = new System.Drawing.Point(0, 3);
            this.lblNote.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(34, 13);
            this.lblNote.TabIndex = 38;
            this.lblNote.Text = "Note:";
            // 
            // tblcontactDetails
            // 
            this.tblcontactDetails.ColumnCount = 2;
            this.tblcontactDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tblcontactDetails.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tblcontactDetails.Controls.Add(this.tbxNumbers, 1, 7);
            this.tblcontactDetails.Controls.Add(this.tbxAnni, 1, 5);
            this.tblcontactDetails.Controls.Add(this.tbxSpouse, 1, 4);
            this.tblcontactDetails.Controls.Add(this.tbxBirthDate, 1, 3);
            this.tblcontactDetails.Controls.Add(this.tbxNickName, 1, 2);
            this.tblcontactDetails.Controls.Add(this.CmBoxAddress, 0, 9);
            this.tblcontactDetails.Controls.Add(this.pnlAddrTitle, 0, 8);
            this.tblcontactDetails.Controls.Add(this.lblName, 0, 1);
            this.tblcontactDetails.Controls.Add(this.lblNickName, 0, 2);
            this.tblcontactDetails.Controls.Add(this.lblBirthDate, 0, 3);
            this.tblcontactDetails.Controls.Add(this.lblSpouse, 0, 4);
            this.tblcontactDetails.Controls.Add(this.lblAnniversary, 0, 5);
            this.tblcontactDetails.Controls.Add(this.pnlPersonal, 0, 0);
            this.tblcontactDetails.Controls.Add(this.pnlContactHead, 0, 6);
            this.tblcontactDetails.Controls.Add(this.CmBoxNumbers, 0, 7);
            this.tblcontactDetails.Controls.Add(this.pnlEmail, 0, 10);
            this.tblcontactDetails.Controls.Add(this.tbxName, 1, 1);
            this.tblcontactDetails.Controls.Add(this.tbxAddress, 1, 9);
            this.tblcontactDetails.Controls.Add(this.panel_Emails, 1, 11);
            this.tblcontactDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblcontactDetails.Location = new System.Drawing.Point(0, 0);
            this.tblcontactDetails.Margin = new System.Windows.Forms.Padding(0);
            this.tblcontactDetails.Name = "tblcontactDetails";
            this.tblcontactDetails.RowCount = 12;
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tblcontactDetails.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tblcontactDetails.Size = new System.Drawing.Size(441, 426);
            this.tblcontactDetails.TabIndex = 1;
            // 
            // tbxNumbers
            // 
            this.tbxNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNumbers.BackColor = System.Drawing.Color.White;
            this.tbxNumbers.Location = new System.Drawing.Point(134, 147);
            this.tbxNumbers.Margin = new System.Windows.Forms.Padding(2);
            this.tbxNumbers.Multiline = false;
            this.tbxNumbers.Name = "tbxNumbers";
            this.tbxNumbers.ReadOnly = true;
            this.tbxNumbers.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxNumbers.Size = new System.Drawing.Size(305, 21);
            this.tbxNumbers.TabIndex = 63;
            this.tbxNumbers.Text = "";
            this.tbxNumbers.MouseEnter += new System.EventHandler(this.tbxNumbers_MouseEnter);
            // 
            // tbxAnni
            // 
            this.tbxAnni.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxAnni.BackColor = System.Drawing.Color.White;
            this.tbxAnni.Location = new System.Drawing.Point(134, 109);
            this.tbxAnni.Margin = new System.Windows.Forms.Padding(2);
            this.tbxAnni.Multiline = false;
            this.tbxAnni.Name = "tbxAnni";
            this.tbxAnni.ReadOnly = true;
            this.tbxAnni.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxAnni.Size = new System.Drawing.Size(305, 19);
            this.tbxAnni.TabIndex = 62;
            this.tbxAnni.Text = "";
            this.tbxAnni.MouseEnter += new System.EventHandler(this.tbxAnni_MouseEnter);
            // 
            // tbxSpouse
            // 
            this.tbxSpouse.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxSpouse.BackColor = System.Drawing.Color.White;
            this.tbxSpouse.Location = new System.Drawing.Point(134, 86);
            this.tbxSpouse.Margin = new System.Windows.Forms.Padding(2);
            this.tbxSpouse.Multiline = false;
            this.tbxSpouse.Name = "tbxSpouse";
            this.tbxSpouse.ReadOnly = true;
            this.tbxSpouse.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxSpouse.Size = new System.Drawing.Size(305, 19);
            this.tbxSpouse.TabIndex = 61;
            this.tbxSpouse.Text = "";
            this.tbxSpouse.MouseEnter += new System.EventHandler(this.tbxSpouse_MouseEnter);
            // 
            // tbxBirthDate
            // 
            this.tbxBirthDate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxBirthDate.BackColor = System.Drawing.Color.White;
            this.tbxBirthDate.Location = new System.Drawing.Point(134, 63);
            this.tbxBirthDate.Margin = new System.Windows.Forms.Padding(2);
            this.tbxBirthDate.Multiline = false;
            this.tbxBirthDate.Name = "tbxBirthDate";
            this.tbxBirthDate.ReadOnly = true;
            this.tbxBirthDate.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxBirthDate.Size = new System.Drawing.Size(305, 19);
            this.tbxBirthDate.TabIndex = 60;
            this.tbxBirthDate.Text = "";
            this.tbxBirthDate.MouseEnter += new System.EventHandler(this.tbxBirthDate_MouseEnter);
            // 
            // tbxNickName
            // 
            this.tbxNickName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxNickName.BackColor = System.Drawing.Color.White;
            this.tbxNickName.Location = new System.Drawing.Point(134, 40);
            this.tbxNickName.Margin = new System.Windows.Forms.Padding(2);
            this.tbxNickName.Multiline = false;
            this.tbxNickName.Name = "tbxNickName";
            this.tbxNickName.ReadOnly = true;
            this.tbxNickName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxNickName.Size = new System.Drawing.Size(305, 19);
            this.tbxNickName.TabIndex = 59;
            this.tbxNickName.Text = "";
            this.tbxNickName.MouseEnter += new System.EventHandler(this.tbxNickName_MouseEnter);
            // 
            // CmBoxAddress
            // 
            this.CmBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CmBoxAddress.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBoxAddress.FormattingEnabled = true;
            this.CmBoxAddress.Location = new System.Drawing.Point(3, 188);
            this.CmBoxAddress.Name = "CmBoxAddress";
            this.CmBoxAddress.Size = new System.Drawing.Size(126, 21);
            this.CmBoxAddress.TabIndex = 1;
            this.CmBoxAddress.SelectedIndexChanged += new System.EventHandler(this.CmBoxAddress_SelectedIndexChanged);
            this.CmBoxAddress.SelectedValueChanged += new System.EventHandler(this.CmBoxAddress_SelectedValueChanged);
            // 
            // pnlAddrTitle
            // 
            this.tblcontactDetails.SetColumnSpan(this.pnlAddrTitle, 2);
            this.pnlAddrTitle.Controls.Add(this.PnlAddressLine);
            this.pnlAddrTitle.Controls.Add(this.lblAddress);
            this.pnlAddrTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAddrTitle.Location = new System.Drawing.Point(0, 170);
            this.pnlAddrTitle.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAddrTitle.Name = "pnlAddrTitle";
            this.pnlAddrTitle.Size = new System.Drawing.Size(441, 15);
            this.pnlAddrTitle.TabIndex = 7;
            // 
            // PnlAddressLine
            // 
            this.PnlAddressLine.BackColor = System.Drawing.Color.SteelBlue;
            this.PnlAddressLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PnlAddressLine.Location = new System.Drawing.Point(53, 9);
            this.PnlAddressLine.Name = "PnlAddressLine";
            this.PnlAddressLine.Size = new System.Drawing.Size(370, 1);
            this.PnlAddressLine.TabIndex = 35;
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAddress.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblAddress.Location = new System.Drawing.Point(2, 2);
            this.lblAddress.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(50, 13);
            this.lblAddress.TabIndex = 1;
            this.lblAddress.Text = "Address:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblName.Location = new System.Drawing.Point(2, 15);
            this.lblName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 23);
            this.lblName.TabIndex = 48;
            this.lblName.Text = "Name:";
            // 
            // lblNickName
            // 
            this.lblNickName.AutoSize = true;
            this.lblNickName.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNickName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNickName.Location = new System.Drawing.Point(2, 38);
            this.lblNickName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblNickName.Name = "lblNickName";
            this.lblNickName.Size = new System.Drawing.Size(60, 23);
            this.lblNickName.TabIndex = 47;
            this.lblNickName.Text = "Nick Name:";
            // 
            // lblBirthDate
            // 
            this.lblBirthDate.AutoSize = true;
            this.lblBirthDate.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblBirthDate.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBirthDate.Location = new System.Drawing.Point(2, 61);
            this.lblBirthDate.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblBirthDate.Name = "lblBirthDate";
            this.lblBirthDate.Size = new System.Drawing.Size(59, 23);
            this.lblBirthDate.TabIndex = 46;
            this.lblBirthDate.Text = "Birth Date:";
            // 
            // lblSpouse
            // 
            this.lblSpouse.AutoSize = true;
            this.lblSpouse.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblSpouse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpouse.Location = new System.Drawing.Point(2, 84);
            this.lblSpouse.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblSpouse.Name = "lblSpouse";
            this.lblSpouse.Size = new System.Drawing.Size(46, 23);
            this.lblSpouse.TabIndex = 45;
            this.lblSpouse.Text = "Spouse:";
            // 
            // lblAnniversary
            // 
            this.lblAnniversary.AutoSize = true;
            this.lblAnniversary.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblAnniversary.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnniversary.Location = new System.Drawing.Point(2, 107);
            this.lblAnniversary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAnniversary.Name = "lblAnniversary";
            this.lblAnniversary.Size = new System.Drawing.Size(69, 23);
            this.lblAnniversary.TabIndex = 44;
            this.lblAnniversary.Text = "Anniversary:";
            // 
            // pnlPersonal
            // 
            this.tblcontactDetails.SetColumnSpan(this.pnlPersonal, 2);
            this.pnlPersonal.Controls.Add(this.pnlPersonalLine);
            this.pnlPersonal.Controls.Add(this.lblPersonalDetails);
            this.pnlPersonal.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPersonal.Location = new System.Drawing.Point(0, 0);
            this.pnlPersonal.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPersonal.Name = "pnlPersonal";
            this.pnlPersonal.Size = new System.Drawing.Size(441, 15);
            this.pnlPersonal.TabIndex = 0;
            // 
            // pnlPersonalLine
            // 
            this.pnlPersonalLine.AllowDrop = true;
            this.pnlPersonalLine.BackColor = System.Drawing.Color.SteelBlue;
            this.pnlPersonalLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlPersonalLine.Location = new System.Drawing.Point(90, 10);
            this.pnlPersonalLine.Name = "pnlPersonalLine";
            this.pnlPersonalLine.Size = new System.Drawing.Size(270, 1);
            this.pnlPersonalLine.TabIndex = 36;
            // 
            // lblPersonalDetails
            // 
            this.lblPersonalDetails.AutoSize = true;
            this.lblPersonalDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPersonalDetails.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblPersonalDetails.Location = new System.Drawing.Point(2, 3);
            this.lblPersonalDetails.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblPersonalDetails.Name = "lblPersonalDetails";
            this.lblPersonalDetails.Size = new System.Drawing.Size(87, 13);
            this.lblPersonalDetails.TabIndex = 13;
            this.lblPersonalDetails.Text = "Personal Details:";
            // 
            // pnlContactHead
            // 
            this.tblcontactDetails.SetColumnSpan(this.pnlContactHead, 2);
            this.pnlContactHead.Controls.Add(this.pnlContactLine);
            this.pnlContactHead.Controls.Add(this.lblContactDetails);
            this.pnlContactHead.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlContactHead.Location = new System.Drawing.Point(0, 130);
            this.pnlContactHead.Margin = new System.Windows.Forms.Padding(0);
            this.pnlContactHead.Name = "pnlContactHead";
            this.pnlContactHead.Size = new System.Drawing.Size(441, 15);
            this.pnlContactHead.TabIndex = 1;
            // 
            // pnlContactLine
            // 
            this.pnlContactLine.BackColor = System.Drawing.Color.SteelBlue;
            this.pnlContactLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlContactLine.Location = new System.Drawing.Point(87, 9);
            this.pnlContactLine.Name = "pnlContactLine";
            this.pnlContactLine.Size = new System.Drawing.Size(275, 1);
            this.pnlContactLine.TabIndex = 37;
            // 
            // lblContactDetails
            // 
            this.lblContactDetails.AutoSize = true;
            this.lblContactDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContactDetails.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblContactDetails.Location = new System.Drawing.Point(2, 2);
            this.lblContactDetails.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblContactDetails.Name = "lblContactDetails";
            this.lblContactDetails.Size = new System.Drawing.Size(87, 13);
            this.lblContactDetails.TabIndex = 15;
            this.lblContactDetails.Text = "Contact Details: ";
            // 
            // CmBoxNumbers
            // 
            this.CmBoxNumbers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CmBoxNumbers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmBoxNumbers.FormattingEnabled = true;
            this.CmBoxNumbers.Location = new System.Drawing.Point(3, 148);
            this.CmBoxNumbers.Name = "CmBoxNumbers";
            this.CmBoxNumbers.Size = new System.Drawing.Size(126, 21);
            this.CmBoxNumbers.TabIndex = 55;
            this.CmBoxNumbers.SelectedIndexChanged += new System.EventHandler(this.CmBoxNumbers_SelectedIndexChanged);
            this.CmBoxNumbers.SelectedValueChanged += new System.EventHandler(this.CmBoxNumbers_SelectedValueChanged);
            // 
            // pnlEmail
            // 
            this.tblcontactDetails.SetColumnSpan(this.pnlEmail, 2);
            this.pnlEmail.Controls.Add(this.pnlEmailLine);
            this.pnlEmail.Controls.Add(this.lblEmail);
            this.pnlEmail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlEmail.Location = new System.Drawing.Point(0, 298);
            this.pnlEmail.Margin = new System.Windows.Forms.Padding(0);
            this.pnlEmail.Name = "pnlEmail";
            this.pnlEmail.Size = new System.Drawing.Size(441, 15);
            this.pnlEmail.TabIndex = 4;
            // 
            // pnlEmailLine
            // 
            this.pnlEmailLine.BackColor = System.Drawing.Color.SteelBlue;
            this.pnlEmailLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlEmailLine.Location = new System.Drawing.Point(43, 9);
            this.pnlEmailLine.Name = "pnlEmailLine";
            this.pnlEmailLine.Size = new System.Drawing.Size(315, 1);
            this.pnlEmailLine.TabIndex = 37;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.ForeColor = System.Drawing.Color.SteelBlue;
            this.lblEmail.Location = new System.Drawing.Point(2, 2);
            this.lblEmail.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(40, 13);
            this.lblEmail.TabIndex = 2;
            this.lblEmail.Text = "Emails:";
            // 
            // tbxName
            // 
            this.tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxName.BackColor = System.Drawing.Color.White;
            this.tbxName.Location = new System.Drawing.Point(134, 17);
            this.tbxName.Margin = new System.Windows.Forms.Padding(2);
            this.tbxName.Multiline = false;
            this.tbxName.Name = "tbxName";
            this.tbxName.ReadOnly = true;
            this.tbxName.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.tbxName.Size = new System.Drawing.Size(305, 19);
            this.tbxName.TabIndex = 58;
            this.tbxName.Text = "";
            this.tbxName.MouseEnter += new System.EventHandler(this.tbxName_MouseEnter);
            // 
            // tbxAddress
            // 
            this.tbxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxAddress.BackColor = System.Drawing.Color.White;
            this.tbxAddress.Location = new System.Drawing.Point(134, 187);
            this.tbxAddress.Margin = new System.Windows.Forms.Padding(2);
            this.tbxAddress.Name = "tbxAddress";
            this.tbxAddress.ReadOnly = true;
            this.tbxAddress.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbxAddress.Size = new System.Drawing.Size(305, 109);
            this.tbxAddress.TabIndex = 64;
            this.tbxAddress.Text = "";
            // 
            // panel_Emails
            // 
            this.panel_Emails.Controls.Add(this.tbxEmails);
            this.panel_Emails.Controls.Add(this.dataGridView_Members);
            this.panel_Emails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_Emails.Location = new System.Drawing.Point(132, 313);
            this.panel_Emails.Margin = new System.Windows.Forms.Padding(0);
            this.panel_Emails.Name = "panel_Emails";
            this.panel_Emails.Size = new System.Drawing.Size(309, 113);
            this.panel_Emails.TabIndex = 66;
            // 
            // tbxEmails
            // 
            this.tbxEmails.BackColor = System.Drawing.Color.White;
            this.tbxEmails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbxEmails.Location = new System.Drawing.Point(0, 0);
            this.tbxEmails.Margin = new System.Windows.Forms.Padding(2);
            this.tbxEmails.Name = "tbxEmails";
            this.tbxEmails.ReadOnly = true;
            this.tbxEmails.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.tbxEmails.Size = new System.Drawing.Size(309, 113);
            this.tbxEmails.TabIndex = 65;
            this.tbxEmails.Text = "";
            // 
            // dataGridView_Members
            // 
            this.dataGridView_Members.AllowUserToAddRows = false;
            this.dataGridView_Members.AllowUserToDeleteRows = false;
            this.dataGridView_Members.AllowUserToResizeColumns = false;
            this.dataGridView_Members.AllowUserToResizeRows = false;
            this.dataGridView_Members.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Members.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView_Members.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ActiveCaption;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView_Members.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView_Members.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Members.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Name,
            this.Email});
            this.dataGridView_Members.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView_Members.Location = new System.Drawing.Point(0, 0);
            this.dataGridView_Members.Margin = new System.Windows.Forms.Padding(2);
            this.dataGridView_Members.MultiSelect = false;
            this.dataGridView_Members.Name = "dataGridView_Members";
            this.dataGridView_Members.ReadOnly = true;
            this.dataGridView_Members.RowHeadersVisible = false;
            this.dataGridView_Members.Size = new System.Drawing.Size(309, 113);
            this.dataGridView_Members.TabIndex = 67;
            // 
            // Name
            // 
            this.Name.HeaderText = "Name";
            this.Name.Name = "Name";
            this.Name.ReadOnly = true;
            // 
            // Email
            // 
            this.Email.HeaderText = "E-mail";
            this.Email.Name = "Email";
            this.Email.ReadOnly = true;
            // 
            // ContactImages
            // 
            this.ContactImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ContactImages.ImageStream")));
            this.ContactImages.TransparentColor = System.Drawing.Color.Transparent;
            this.ContactImages.Images.SetKeyName(0, "Contact_Image.png");
            // 
            // DetailContactView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tblMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Size = new System.Drawing.Size(883, 426);
            this.Load += new System.EventHandler(this.DetailContactView_Load);
            this.tblMain.ResumeLayout(false);
            this.tblMain.PerformLayout();
            this.pnlPictureBox.ResumeLayout(false);
            this.tblImageNote.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.PBContactImage)).EndInit();
            this.pnlBusinessAddr.ResumeLayout(false);
            this.pnlNoteHead.ResumeLayout(false);
            this.pnlNoteHead.PerformLayout();
            this.tblcontactDetails.ResumeLayout(false);
            this.tblcontactDetails.PerformLayout();
            this.pnlAddrTitle.ResumeLayout(false);
            this.pnlAddrTitle.PerformLayout();
            this.pnlPersonal.ResumeLayout(false);
            this.pnlPersonal.PerformLayout();
            this.pnlContactHead.ResumeLayout(false);
            this.pnlContactHead.PerformLayout();
            this.pnlEmail.ResumeLayout(false);
            this.pnlEmail.PerformLayout();
            this.panel_Emails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Members)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.TableLayoutPanel tblcontactDetails;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblNickName;
        private System.Windows.Forms.Label lblBirthDate;
        private System.Windows.Forms.Label lblSpouse;
        private System.Windows.Forms.Label lblAnniversary;
        private System.Windows.Forms.Panel pnlPersonal;
        private System.Windows.Forms.Panel pnlPersonalLine;
        private System.Windows.Forms.Label lblPersonalDetails;
        private System.Windows.Forms.Panel pnlContactHead;
        private System.Windows.Forms.Panel pnlContactLine;
        private System.Windows.Forms.Label lblContactDetails;
        private System.Windows.Forms.ComboBox CmBoxNumbers;
        private System.Windows.Forms.Panel pnlNoteHead;
        private System.Windows.Forms.Panel pnlNoteLine;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.Panel pnlPictureBox;
        private System.Windows.Forms.PictureBox PBContactImage;
        private System.Windows.Forms.Panel pnlBusinessAddr;
        private System.Windows.Forms.ComboBox CmBoxAddress;
        private System.Windows.Forms.Panel pnlEmail;
        private System.Windows.Forms.Panel pnlEmailLine;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Panel pnlAddrTitle;
        private System.Windows.Forms.Panel PnlAddressLine;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TableLayoutPanel tblImageNote;
        private System.Windows.Forms.ImageList ContactImages;
        private Tarro.Windows.Forms.RichTextBox tbxName;
        private Tarro.Windows.Forms.RichTextBox tbxSpouse;
        private Tarro.Windows.Forms.RichTextBox tbxBirthDate;
        private Tarro.Windows.Forms.RichTextBox tbxNickName;
        private Tarro.Windows.Forms.RichTextBox tbxAnni;
        private Tarro.Windows.Forms.RichTextBox tbxNumbers;
        private Tarro.Windows.Forms.RichTextBox tbxAddress;
        private Tarro.Windows.Forms.RichTextBox tbxEmails;
        private Tarro.Windows.Forms.RichTextBox tbxNote;
        private System.Windows.Forms.ToolTip toolTipForTextBox;
        private System.Windows.Forms.Panel panel_Emails;
        private System.Windows.Forms.DataGridView dataGridView_Members;
        private System.Windows.Forms.DataGridViewTextBoxColumn Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn Email;
    }
}

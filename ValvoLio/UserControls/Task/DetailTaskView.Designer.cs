using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValvoLio.UserControls.Task
{
    partial class DetailTaskView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TableLayoutPanel tableLayoutPanel_Main;
        private Panel pnlStartDate;
        private Label lblStartDate;
        private Panel pnlStartDateComboBox;
        private Panel pnlStatus;
        private Label lblStatus;
        private Panel pnlDueDate;
        private Label lblDueDate;
        private Panel pnlDueDateComboBox;
        private Label lblPriority;
        private Panel pnlPriority;
        private Panel pnlPriorityComboBox;
        private Panel pnlPercentCompleted;
        private Label lblPercentComplete;
        private Panel pnlPercentCompleteNumberiUpDown;

        private Panel pnlStatusComboBox;
        private Panel pnlSubjectTextBox;
        private TextBox textBox_Subject;

        private NumericUpDown numericUpDown_PercentComplete;
        private Panel pnlReminder;
        private Panel pnlReminderDate;
        private DateTimePicker dateTimePicker_ReminderDate;
        private Panel pnlReminderTime;
        private PictureBox pictureBox_Reminder;
        private Panel pnlOwner;
        private Label lblOwner;
        private Panel pnlOwnerValue;
        private TextBox textBox_Owner;
        private RichTextBox richTextBox_msg;

        private DateTimePicker dateTimePicker_DueDate;
        private System.Windows.Forms.ComboBox comboBox_Priority;
        private System.Windows.Forms.ComboBox comboBox_Status;
        private System.Windows.Forms.ComboBox comboBox_ReminderTime;
        private System.Windows.Forms.CheckBox checkBox_Reminder;
        private Panel pnlSeperator1;
        private Panel pnlSeperator2;
        private Label lblSeperator2;
        private Panel pnlSubject;
        private Label lblSubject;
        private Label lblSeperator1;
        private DateTimePicker dateTimePicker_StartDate;
        private Panel pnlRecurrenceString;
        private TextBox textBox_Recurrence;
        private Panel pnlRecurrence;
        private Label lblRecurrence;
        private Panel pnlAttachment;
        private Label lblAttachment;
        private Panel pnlAttachmentNames;
        private FlowLayoutPanel flowLayoutPanel_Attachments;
        private ToolStrip toolStrip_Attachments;
        private ToolTip m_ToolTip;
        private System.Windows.Forms.TextBox priorityTxtBox;
        private System.Windows.Forms.TextBox dueDateTxtBox;
        private System.Windows.Forms.TextBox percentCompTxtBox;
        private System.Windows.Forms.TextBox startDateTxtBox;
        private System.Windows.Forms.TextBox status_TxtBox;
        private System.Windows.Forms.TextBox reminderTxtBox;
        private System.Windows.Forms.TextBox reminder2TxtBox;
        private System.Windows.Forms.TableLayoutPanel TblLayoutPnl_StartDate;
        private System.Windows.Forms.TableLayoutPanel TblLayoutPnlDueDate;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private Logger.ExceptionLogger m_objLogFile;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValvoLio.UserControls.Task.DetailTaskView));
            this.tableLayoutPanel_Main = new System.Windows.Forms.TableLayoutPanel();
            this.pnlSubject = new System.Windows.Forms.Panel();
            this.lblSubject = new System.Windows.Forms.Label();
            this.pnlPriorityComboBox = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.priorityTxtBox = new System.Windows.Forms.TextBox();
            this.comboBox_Priority = new System.Windows.Forms.ComboBox();
            this.pnlSubjectTextBox = new System.Windows.Forms.Panel();
            this.textBox_Subject = new System.Windows.Forms.TextBox();
            this.pnlReminder = new System.Windows.Forms.Panel();
            this.checkBox_Reminder = new System.Windows.Forms.CheckBox();
            this.pnlReminderDate = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.reminderTxtBox = new System.Windows.Forms.TextBox();
            this.dateTimePicker_ReminderDate = new System.Windows.Forms.DateTimePicker();
            this.pnlReminderTime = new System.Windows.Forms.Panel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.reminder2TxtBox = new System.Windows.Forms.TextBox();
            this.comboBox_ReminderTime = new System.Windows.Forms.ComboBox();
            this.pictureBox_Reminder = new System.Windows.Forms.PictureBox();
            this.pnlOwner = new System.Windows.Forms.Panel();
            this.lblOwner = new System.Windows.Forms.Label();
            this.pnlOwnerValue = new System.Windows.Forms.Panel();
            this.textBox_Owner = new System.Windows.Forms.TextBox();
            this.pnlDueDate = new System.Windows.Forms.Panel();
            this.lblDueDate = new System.Windows.Forms.Label();
            this.pnlDueDateComboBox = new System.Windows.Forms.Panel();
            this.TblLayoutPnlDueDate = new System.Windows.Forms.TableLayoutPanel();
            this.dueDateTxtBox = new System.Windows.Forms.TextBox();
            this.dateTimePicker_DueDate = new System.Windows.Forms.DateTimePicker();
            this.pnlPriority = new System.Windows.Forms.Panel();
            this.lblPriority = new System.Windows.Forms.Label();
            this.pnlPercentCompleted = new System.Windows.Forms.Panel();
            this.lblPercentComplete = new System.Windows.Forms.Label();
            this.pnlPercentCompleteNumberiUpDown = new System.Windows.Forms.Panel();
            this.percentCompTxtBox = new System.Windows.Forms.TextBox();
            this.numericUpDown_PercentComplete = new System.Windows.Forms.NumericUpDown();
            this.pnlStartDate = new System.Windows.Forms.Panel();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.pnlStartDateComboBox = new System.Windows.Forms.Panel();
            this.TblLayoutPnl_StartDate = new System.Windows.Forms.TableLayoutPanel();
            this.dateTimePicker_StartDate = new System.Windows.Forms.DateTimePicker();
            this.startDateTxtBox = new System.Windows.Forms.TextBox();
            this.pnlStatus = new System.Windows.Forms.Panel();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnlStatusComboBox = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.status_TxtBox = new System.Windows.Forms.TextBox();
            this.comboBox_Status = new System.Windows.Forms.ComboBox();
            this.pnlSeperator1 = new System.Windows.Forms.Panel();
            this.lblSeperator1 = new System.Windows.Forms.Label();
            this.pnlSeperator2 = new System.Windows.Forms.Panel();
            this.lblSeperator2 = new System.Windows.Forms.Label();
            this.pnlRecurrenceString = new System.Windows.Forms.Panel();
            this.textBox_Recurrence = new System.Windows.Forms.TextBox();
            this.pnlRecurrence = new System.Windows.Forms.Panel();
            this.lblRecurrence = new System.Windows.Forms.Label();
            this.richTextBox_msg = new System.Windows.Forms.RichTextBox();
            this.pnlAttachment = new System.Windows.Forms.Panel();
            this.lblAttachment = new System.Windows.Forms.Label();
            this.pnlAttachmentNames = new System.Windows.Forms.Panel();
            this.flowLayoutPanel_Attachments = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStrip_Attachments = new System.Windows.Forms.ToolStrip();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.pnlSubject.SuspendLayout();
            this.pnlPriorityComboBox.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.pnlSubjectTextBox.SuspendLayout();
            this.pnlReminder.SuspendLayout();
            this.pnlReminderDate.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.pnlReminderTime.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Reminder)).BeginInit();
            this.pnlOwner.SuspendLayout();
            this.pnlOwnerValue.SuspendLayout();
            this.pnlDueDate.SuspendLayout();
            this.pnlDueDateComboBox.SuspendLayout();
            this.TblLayoutPnlDueDate.SuspendLayout();
            this.pnlPriority.SuspendLayout();
            this.pnlPercentCompleted.SuspendLayout();
            this.pnlPercentCompleteNumberiUpDown.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PercentComplete)).BeginInit();
            this.pnlStartDate.SuspendLayout();
            this.pnlStartDateComboBox.SuspendLayout();
            this.TblLayoutPnl_StartDate.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.pnlStatusComboBox.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.pnlSeperator1.SuspendLayout();
            this.pnlSeperator2.SuspendLayout();
            this.pnlRecurrenceString.SuspendLayout();
            this.pnlRecurrence.SuspendLayout();
            this.pnlAttachment.SuspendLayout();
            this.pnlAttachmentNames.SuspendLayout();
            this.flowLayoutPanel_Attachments.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.ColumnCount = 6;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel_Main.Controls.Add(this.pnlSubject, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlPriorityComboBox, 3, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlSubjectTextBox, 1, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlReminder, 0, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlReminderDate, 1, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlReminderTime, 2, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlOwner, 4, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlOwnerValue, 5, 5);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlDueDate, 0, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlDueDateComboBox, 1, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlPriority, 2, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlPercentCompleted, 4, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlPercentCompleteNumberiUpDown, 5, 3);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlStartDate, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlStartDateComboBox, 1, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlStatus, 2, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlStatusComboBox, 3, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlSeperator1, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlSeperator2, 0, 4);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlRecurrenceString, 1, 6);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlRecurrence, 0, 6);
            this.tableLayoutPanel_Main.Controls.Add(this.richTextBox_msg, 0, 8);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlAttachment, 0, 7);
            this.tableLayoutPanel_Main.Controls.Add(this.pnlAttachmentNames, 1, 7);
            this.tableLayoutPanel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 9;
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Size = new System.Drawing.Size(690, 487);
            this.tableLayoutPanel_Main.TabIndex = 0;
            // 
            // pnlSubject
            // 
            this.pnlSubject.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlSubject.Controls.Add(this.lblSubject);
            this.pnlSubject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubject.Location = new System.Drawing.Point(0, 0);
            this.pnlSubject.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSubject.Name = "pnlSubject";
            this.pnlSubject.Size = new System.Drawing.Size(70, 29);
            this.pnlSubject.TabIndex = 0;
            // 
            // lblSubject
            // 
            this.lblSubject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSubject.AutoSize = true;
            this.lblSubject.Location = new System.Drawing.Point(2, 4);
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.Size = new System.Drawing.Size(49, 13);
            this.lblSubject.TabIndex = 0;
            this.lblSubject.Text = "Subject :";
            // 
            // pnlPriorityComboBox
            // 
            this.pnlPriorityComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlPriorityComboBox.Controls.Add(this.tableLayoutPanel3);
            this.pnlPriorityComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPriorityComboBox.Location = new System.Drawing.Point(375, 81);
            this.pnlPriorityComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPriorityComboBox.Name = "pnlPriorityComboBox";
            this.pnlPriorityComboBox.Size = new System.Drawing.Size(122, 25);
            this.pnlPriorityComboBox.TabIndex = 10;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel3.Controls.Add(this.priorityTxtBox, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.comboBox_Priority, 1, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(5, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(112, 20);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // priorityTxtBox
            // 
            this.priorityTxtBox.BackColor = System.Drawing.Color.White;
            this.priorityTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priorityTxtBox.Location = new System.Drawing.Point(0, 0);
            this.priorityTxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.priorityTxtBox.Name = "priorityTxtBox";
            this.priorityTxtBox.ReadOnly = true;
            this.priorityTxtBox.Size = new System.Drawing.Size(95, 20);
            this.priorityTxtBox.TabIndex = 3;
            // 
            // comboBox_Priority
            // 
            this.comboBox_Priority.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Priority.DropDownHeight = 1;
            this.comboBox_Priority.Enabled = false;
            this.comboBox_Priority.FormattingEnabled = true;
            this.comboBox_Priority.IntegralHeight = false;
            this.comboBox_Priority.Location = new System.Drawing.Point(95, 0);
            this.comboBox_Priority.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_Priority.Name = "comboBox_Priority";
            this.comboBox_Priority.Size = new System.Drawing.Size(17, 21);
            this.comboBox_Priority.TabIndex = 0;
            // 
            // pnlSubjectTextBox
            // 
            this.pnlSubjectTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlSubjectTextBox, 5);
            this.pnlSubjectTextBox.Controls.Add(this.textBox_Subject);
            this.pnlSubjectTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubjectTextBox.Location = new System.Drawing.Point(70, 0);
            this.pnlSubjectTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSubjectTextBox.Name = "pnlSubjectTextBox";
            this.pnlSubjectTextBox.Size = new System.Drawing.Size(620, 29);
            this.pnlSubjectTextBox.TabIndex = 15;
            // 
            // textBox_Subject
            // 
            this.textBox_Subject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Subject.BackColor = System.Drawing.Color.White;
            this.textBox_Subject.Location = new System.Drawing.Point(4, 4);
            this.textBox_Subject.Name = "textBox_Subject";
            this.textBox_Subject.ReadOnly = true;
            this.textBox_Subject.Size = new System.Drawing.Size(613, 20);
            this.textBox_Subject.TabIndex = 0;
            // 
            // pnlReminder
            // 
            this.pnlReminder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlReminder.Controls.Add(this.checkBox_Reminder);
            this.pnlReminder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReminder.Location = new System.Drawing.Point(0, 126);
            this.pnlReminder.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReminder.Name = "pnlReminder";
            this.pnlReminder.Size = new System.Drawing.Size(70, 32);
            this.pnlReminder.TabIndex = 16;
            // 
            // checkBox_Reminder
            // 
            this.checkBox_Reminder.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkBox_Reminder.AutoSize = true;
            this.checkBox_Reminder.Enabled = false;
            this.checkBox_Reminder.Location = new System.Drawing.Point(4, 6);
            this.checkBox_Reminder.Name = "checkBox_Reminder";
            this.checkBox_Reminder.Size = new System.Drawing.Size(71, 17);
            this.checkBox_Reminder.TabIndex = 0;
            this.checkBox_Reminder.Text = "Reminder";
            this.checkBox_Reminder.UseVisualStyleBackColor = true;
            // 
            // pnlReminderDate
            // 
            this.pnlReminderDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlReminderDate.Controls.Add(this.tableLayoutPanel1);
            this.pnlReminderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReminderDate.Location = new System.Drawing.Point(70, 126);
            this.pnlReminderDate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReminderDate.Name = "pnlReminderDate";
            this.pnlReminderDate.Size = new System.Drawing.Size(245, 32);
            this.pnlReminderDate.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel1.Controls.Add(this.reminderTxtBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.dateTimePicker_ReminderDate, 1, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(5, 6);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(235, 20);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // reminderTxtBox
            // 
            this.reminderTxtBox.BackColor = System.Drawing.Color.White;
            this.reminderTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reminderTxtBox.Location = new System.Drawing.Point(0, 0);
            this.reminderTxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.reminderTxtBox.Name = "reminderTxtBox";
            this.reminderTxtBox.ReadOnly = true;
            this.reminderTxtBox.Size = new System.Drawing.Size(218, 20);
            this.reminderTxtBox.TabIndex = 3;
            // 
            // dateTimePicker_ReminderDate
            // 
            this.dateTimePicker_ReminderDate.CustomFormat = "ddd M\'/\'d\'/\'yyyy";
            this.dateTimePicker_ReminderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePicker_ReminderDate.Enabled = false;
            this.dateTimePicker_ReminderDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_ReminderDate.Location = new System.Drawing.Point(218, 0);
            this.dateTimePicker_ReminderDate.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePicker_ReminderDate.Name = "dateTimePicker_ReminderDate";
            this.dateTimePicker_ReminderDate.Size = new System.Drawing.Size(17, 20);
            this.dateTimePicker_ReminderDate.TabIndex = 0;
            // 
            // pnlReminderTime
            // 
            this.pnlReminderTime.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlReminderTime, 2);
            this.pnlReminderTime.Controls.Add(this.tableLayoutPanel4);
            this.pnlReminderTime.Controls.Add(this.pictureBox_Reminder);
            this.pnlReminderTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlReminderTime.Location = new System.Drawing.Point(315, 126);
            this.pnlReminderTime.Margin = new System.Windows.Forms.Padding(0);
            this.pnlReminderTime.Name = "pnlReminderTime";
            this.pnlReminderTime.Size = new System.Drawing.Size(182, 32);
            this.pnlReminderTime.TabIndex = 18;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel4.Controls.Add(this.reminder2TxtBox, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.comboBox_ReminderTime, 1, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(7, 6);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(170, 20);
            this.tableLayoutPanel4.TabIndex = 2;
            // 
            // reminder2TxtBox
            // 
            this.reminder2TxtBox.BackColor = System.Drawing.Color.White;
            this.reminder2TxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reminder2TxtBox.Location = new System.Drawing.Point(0, 0);
            this.reminder2TxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.reminder2TxtBox.Name = "reminder2TxtBox";
            this.reminder2TxtBox.ReadOnly = true;
            this.reminder2TxtBox.Size = new System.Drawing.Size(153, 20);
            this.reminder2TxtBox.TabIndex = 4;
            // 
            // comboBox_ReminderTime
            // 
            this.comboBox_ReminderTime.BackColor = System.Drawing.Color.White;
            this.comboBox_ReminderTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_ReminderTime.DropDownHeight = 1;
            this.comboBox_ReminderTime.Enabled = false;
            this.comboBox_ReminderTime.FormattingEnabled = true;
            this.comboBox_ReminderTime.IntegralHeight = false;
            this.comboBox_ReminderTime.Location = new System.Drawing.Point(153, 0);
            this.comboBox_ReminderTime.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_ReminderTime.MaxDropDownItems = 1;
            this.comboBox_ReminderTime.Name = "comboBox_ReminderTime";
            this.comboBox_ReminderTime.Size = new System.Drawing.Size(17, 21);
            this.comboBox_ReminderTime.TabIndex = 1;
            // 
            // pictureBox_Reminder
            // 
            this.pictureBox_Reminder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox_Reminder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox_Reminder.BackgroundImage")));
            this.pictureBox_Reminder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox_Reminder.Location = new System.Drawing.Point(156, 6);
            this.pictureBox_Reminder.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_Reminder.Name = "pictureBox_Reminder";
            this.pictureBox_Reminder.Size = new System.Drawing.Size(23, 20);
            this.pictureBox_Reminder.TabIndex = 0;
            this.pictureBox_Reminder.TabStop = false;
            this.pictureBox_Reminder.Visible = false;
            // 
            // pnlOwner
            // 
            this.pnlOwner.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlOwner.Controls.Add(this.lblOwner);
            this.pnlOwner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOwner.Location = new System.Drawing.Point(497, 126);
            this.pnlOwner.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOwner.Name = "pnlOwner";
            this.pnlOwner.Size = new System.Drawing.Size(70, 32);
            this.pnlOwner.TabIndex = 19;
            // 
            // lblOwner
            // 
            this.lblOwner.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOwner.AutoSize = true;
            this.lblOwner.Location = new System.Drawing.Point(7, 8);
            this.lblOwner.Name = "lblOwner";
            this.lblOwner.Size = new System.Drawing.Size(44, 13);
            this.lblOwner.TabIndex = 0;
            this.lblOwner.Text = "Owner :";
            // 
            // pnlOwnerValue
            // 
            this.pnlOwnerValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlOwnerValue.Controls.Add(this.textBox_Owner);
            this.pnlOwnerValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOwnerValue.Location = new System.Drawing.Point(567, 126);
            this.pnlOwnerValue.Margin = new System.Windows.Forms.Padding(0);
            this.pnlOwnerValue.Name = "pnlOwnerValue";
            this.pnlOwnerValue.Size = new System.Drawing.Size(123, 32);
            this.pnlOwnerValue.TabIndex = 20;
            // 
            // textBox_Owner
            // 
            this.textBox_Owner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Owner.BackColor = System.Drawing.Color.White;
            this.textBox_Owner.Location = new System.Drawing.Point(3, 6);
            this.textBox_Owner.Name = "textBox_Owner";
            this.textBox_Owner.ReadOnly = true;
            this.textBox_Owner.Size = new System.Drawing.Size(117, 20);
            this.textBox_Owner.TabIndex = 0;
            // 
            // pnlDueDate
            // 
            this.pnlDueDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlDueDate.Controls.Add(this.lblDueDate);
            this.pnlDueDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDueDate.Location = new System.Drawing.Point(0, 81);
            this.pnlDueDate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDueDate.Name = "pnlDueDate";
            this.pnlDueDate.Size = new System.Drawing.Size(70, 25);
            this.pnlDueDate.TabIndex = 5;
            // 
            // lblDueDate
            // 
            this.lblDueDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDueDate.AutoSize = true;
            this.lblDueDate.Location = new System.Drawing.Point(3, 2);
            this.lblDueDate.Name = "lblDueDate";
            this.lblDueDate.Size = new System.Drawing.Size(57, 13);
            this.lblDueDate.TabIndex = 2;
            this.lblDueDate.Text = "Due date :";
            // 
            // pnlDueDateComboBox
            // 
            this.pnlDueDateComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlDueDateComboBox.Controls.Add(this.TblLayoutPnlDueDate);
            this.pnlDueDateComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDueDateComboBox.Location = new System.Drawing.Point(70, 81);
            this.pnlDueDateComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlDueDateComboBox.Name = "pnlDueDateComboBox";
            this.pnlDueDateComboBox.Size = new System.Drawing.Size(245, 25);
            this.pnlDueDateComboBox.TabIndex = 7;
            // 
            // TblLayoutPnlDueDate
            // 
            this.TblLayoutPnlDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TblLayoutPnlDueDate.ColumnCount = 2;
            this.TblLayoutPnlDueDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayoutPnlDueDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TblLayoutPnlDueDate.Controls.Add(this.dueDateTxtBox, 0, 0);
            this.TblLayoutPnlDueDate.Controls.Add(this.dateTimePicker_DueDate, 1, 0);
            this.TblLayoutPnlDueDate.Location = new System.Drawing.Point(4, 3);
            this.TblLayoutPnlDueDate.Name = "TblLayoutPnlDueDate";
            this.TblLayoutPnlDueDate.RowCount = 1;
            this.TblLayoutPnlDueDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayoutPnlDueDate.Size = new System.Drawing.Size(235, 20);
            this.TblLayoutPnlDueDate.TabIndex = 0;
            // 
            // dueDateTxtBox
            // 
            this.dueDateTxtBox.BackColor = System.Drawing.Color.White;
            this.dueDateTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dueDateTxtBox.Location = new System.Drawing.Point(0, 0);
            this.dueDateTxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.dueDateTxtBox.Name = "dueDateTxtBox";
            this.dueDateTxtBox.ReadOnly = true;
            this.dueDateTxtBox.Size = new System.Drawing.Size(218, 20);
            this.dueDateTxtBox.TabIndex = 2;
            // 
            // dateTimePicker_DueDate
            // 
            this.dateTimePicker_DueDate.CustomFormat = "ddd M\'/\'d\'/\'yyyy";
            this.dateTimePicker_DueDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePicker_DueDate.Enabled = false;
            this.dateTimePicker_DueDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_DueDate.Location = new System.Drawing.Point(218, 0);
            this.dateTimePicker_DueDate.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePicker_DueDate.Name = "dateTimePicker_DueDate";
            this.dateTimePicker_DueDate.Size = new System.Drawing.Size(17, 20);
            this.dateTimePicker_DueDate.TabIndex = 0;
            // 
            // pnlPriority
            // 
            this.pnlPriority.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlPriority.Controls.Add(this.lblPriority);
            this.pnlPriority.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPriority.Location = new System.Drawing.Point(315, 81);
            this.pnlPriority.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPriority.Name = "pnlPriority";
            this.pnlPriority.Size = new System.Drawing.Size(60, 25);
            this.pnlPriority.TabIndex = 9;
            // 
            // lblPriority
            // 
            this.lblPriority.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPriority.AutoSize = true;
            this.lblPriority.Location = new System.Drawing.Point(4, 2);
            this.lblPriority.Name = "lblPriority";
            this.lblPriority.Size = new System.Drawing.Size(44, 13);
            this.lblPriority.TabIndex = 8;
            this.lblPriority.Text = "Priority :";
            // 
            // pnlPercentCompleted
            // 
            this.pnlPercentCompleted.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlPercentCompleted.Controls.Add(this.lblPercentComplete);
            this.pnlPercentCompleted.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPercentCompleted.Location = new System.Drawing.Point(497, 81);
            this.pnlPercentCompleted.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPercentCompleted.Name = "pnlPercentCompleted";
            this.pnlPercentCompleted.Size = new System.Drawing.Size(70, 25);
            this.pnlPercentCompleted.TabIndex = 11;
            // 
            // lblPercentComplete
            // 
            this.lblPercentComplete.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPercentComplete.AutoSize = true;
            this.lblPercentComplete.Location = new System.Drawing.Point(2, 2);
            this.lblPercentComplete.Name = "lblPercentComplete";
            this.lblPercentComplete.Size = new System.Drawing.Size(68, 13);
            this.lblPercentComplete.TabIndex = 0;
            this.lblPercentComplete.Text = "% Complete :";
            // 
            // pnlPercentCompleteNumberiUpDown
            // 
            this.pnlPercentCompleteNumberiUpDown.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlPercentCompleteNumberiUpDown.Controls.Add(this.percentCompTxtBox);
            this.pnlPercentCompleteNumberiUpDown.Controls.Add(this.numericUpDown_PercentComplete);
            this.pnlPercentCompleteNumberiUpDown.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlPercentCompleteNumberiUpDown.Location = new System.Drawing.Point(567, 81);
            this.pnlPercentCompleteNumberiUpDown.Margin = new System.Windows.Forms.Padding(0);
            this.pnlPercentCompleteNumberiUpDown.Name = "pnlPercentCompleteNumberiUpDown";
            this.pnlPercentCompleteNumberiUpDown.Size = new System.Drawing.Size(123, 25);
            this.pnlPercentCompleteNumberiUpDown.TabIndex = 12;
            // 
            // percentCompTxtBox
            // 
            this.percentCompTxtBox.BackColor = System.Drawing.Color.White;
            this.percentCompTxtBox.Location = new System.Drawing.Point(3, 2);
            this.percentCompTxtBox.Name = "percentCompTxtBox";
            this.percentCompTxtBox.ReadOnly = true;
            this.percentCompTxtBox.Size = new System.Drawing.Size(30, 20);
            this.percentCompTxtBox.TabIndex = 4;
            // 
            // numericUpDown_PercentComplete
            // 
            this.numericUpDown_PercentComplete.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.numericUpDown_PercentComplete.Location = new System.Drawing.Point(3, 2);
            this.numericUpDown_PercentComplete.Name = "numericUpDown_PercentComplete";
            this.numericUpDown_PercentComplete.Size = new System.Drawing.Size(47, 20);
            this.numericUpDown_PercentComplete.TabIndex = 0;
            // 
            // pnlStartDate
            // 
            this.pnlStartDate.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlStartDate.Controls.Add(this.lblStartDate);
            this.pnlStartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStartDate.Location = new System.Drawing.Point(0, 48);
            this.pnlStartDate.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStartDate.Name = "pnlStartDate";
            this.pnlStartDate.Size = new System.Drawing.Size(70, 33);
            this.pnlStartDate.TabIndex = 1;
            // 
            // lblStartDate
            // 
            this.lblStartDate.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStartDate.AutoSize = true;
            this.lblStartDate.Location = new System.Drawing.Point(3, 6);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(59, 13);
            this.lblStartDate.TabIndex = 1;
            this.lblStartDate.Text = "Start date :";
            // 
            // pnlStartDateComboBox
            // 
            this.pnlStartDateComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlStartDateComboBox.Controls.Add(this.TblLayoutPnl_StartDate);
            this.pnlStartDateComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStartDateComboBox.Location = new System.Drawing.Point(70, 48);
            this.pnlStartDateComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStartDateComboBox.Name = "pnlStartDateComboBox";
            this.pnlStartDateComboBox.Size = new System.Drawing.Size(245, 33);
            this.pnlStartDateComboBox.TabIndex = 3;
            // 
            // TblLayoutPnl_StartDate
            // 
            this.TblLayoutPnl_StartDate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TblLayoutPnl_StartDate.ColumnCount = 2;
            this.TblLayoutPnl_StartDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayoutPnl_StartDate.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.TblLayoutPnl_StartDate.Controls.Add(this.dateTimePicker_StartDate, 1, 0);
            this.TblLayoutPnl_StartDate.Controls.Add(this.startDateTxtBox, 0, 0);
            this.TblLayoutPnl_StartDate.Location = new System.Drawing.Point(4, 6);
            this.TblLayoutPnl_StartDate.Name = "TblLayoutPnl_StartDate";
            this.TblLayoutPnl_StartDate.RowCount = 1;
            this.TblLayoutPnl_StartDate.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TblLayoutPnl_StartDate.Size = new System.Drawing.Size(235, 20);
            this.TblLayoutPnl_StartDate.TabIndex = 0;
            // 
            // dateTimePicker_StartDate
            // 
            this.dateTimePicker_StartDate.CustomFormat = "ddd M\'/\'d\'/\'yyyy";
            this.dateTimePicker_StartDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePicker_StartDate.Enabled = false;
            this.dateTimePicker_StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker_StartDate.Location = new System.Drawing.Point(218, 0);
            this.dateTimePicker_StartDate.Margin = new System.Windows.Forms.Padding(0);
            this.dateTimePicker_StartDate.Name = "dateTimePicker_StartDate";
            this.dateTimePicker_StartDate.Size = new System.Drawing.Size(17, 20);
            this.dateTimePicker_StartDate.TabIndex = 0;
            // 
            // startDateTxtBox
            // 
            this.startDateTxtBox.BackColor = System.Drawing.Color.White;
            this.startDateTxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.startDateTxtBox.Location = new System.Drawing.Point(0, 0);
            this.startDateTxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.startDateTxtBox.Name = "startDateTxtBox";
            this.startDateTxtBox.ReadOnly = true;
            this.startDateTxtBox.Size = new System.Drawing.Size(218, 20);
            this.startDateTxtBox.TabIndex = 1;
            // 
            // pnlStatus
            // 
            this.pnlStatus.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatus.Location = new System.Drawing.Point(315, 48);
            this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(60, 33);
            this.pnlStatus.TabIndex = 4;
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(4, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(43, 13);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "Status :";
            // 
            // pnlStatusComboBox
            // 
            this.pnlStatusComboBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlStatusComboBox, 3);
            this.pnlStatusComboBox.Controls.Add(this.tableLayoutPanel2);
            this.pnlStatusComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlStatusComboBox.Location = new System.Drawing.Point(375, 48);
            this.pnlStatusComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatusComboBox.Name = "pnlStatusComboBox";
            this.pnlStatusComboBox.Size = new System.Drawing.Size(315, 33);
            this.pnlStatusComboBox.TabIndex = 14;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 17F));
            this.tableLayoutPanel2.Controls.Add(this.status_TxtBox, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.comboBox_Status, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(5, 6);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(307, 20);
            this.tableLayoutPanel2.TabIndex = 1;
            // 
            // status_TxtBox
            // 
            this.status_TxtBox.BackColor = System.Drawing.Color.White;
            this.status_TxtBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.status_TxtBox.Location = new System.Drawing.Point(0, 0);
            this.status_TxtBox.Margin = new System.Windows.Forms.Padding(0);
            this.status_TxtBox.Name = "status_TxtBox";
            this.status_TxtBox.ReadOnly = true;
            this.status_TxtBox.Size = new System.Drawing.Size(290, 20);
            this.status_TxtBox.TabIndex = 2;
            // 
            // comboBox_Status
            // 
            this.comboBox_Status.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_Status.DropDownHeight = 1;
            this.comboBox_Status.Enabled = false;
            this.comboBox_Status.FormattingEnabled = true;
            this.comboBox_Status.IntegralHeight = false;
            this.comboBox_Status.Location = new System.Drawing.Point(290, 0);
            this.comboBox_Status.Margin = new System.Windows.Forms.Padding(0);
            this.comboBox_Status.MaxDropDownItems = 1;
            this.comboBox_Status.Name = "comboBox_Status";
            this.comboBox_Status.Size = new System.Drawing.Size(17, 21);
            this.comboBox_Status.TabIndex = 0;
            // 
            // pnlSeperator1
            // 
            this.pnlSeperator1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlSeperator1, 6);
            this.pnlSeperator1.Controls.Add(this.lblSeperator1);
            this.pnlSeperator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSeperator1.Location = new System.Drawing.Point(0, 29);
            this.pnlSeperator1.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSeperator1.Name = "pnlSeperator1";
            this.pnlSeperator1.Size = new System.Drawing.Size(690, 19);
            this.pnlSeperator1.TabIndex = 22;
            // 
            // lblSeperator1
            // 
            this.lblSeperator1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSeperator1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(141)))), ((int)(((byte)(197)))));
            this.lblSeperator1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSeperator1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(141)))), ((int)(((byte)(197)))));
            this.lblSeperator1.Location = new System.Drawing.Point(6, 9);
            this.lblSeperator1.Name = "lblSeperator1";
            this.lblSeperator1.Size = new System.Drawing.Size(35, 2);
            this.lblSeperator1.TabIndex = 1;
            this.lblSeperator1.Text = "label1";
            // 
            // pnlSeperator2
            // 
            this.pnlSeperator2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlSeperator2, 6);
            this.pnlSeperator2.Controls.Add(this.lblSeperator2);
            this.pnlSeperator2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSeperator2.Location = new System.Drawing.Point(0, 106);
            this.pnlSeperator2.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSeperator2.Name = "pnlSeperator2";
            this.pnlSeperator2.Size = new System.Drawing.Size(690, 20);
            this.pnlSeperator2.TabIndex = 23;
            // 
            // lblSeperator2
            // 
            this.lblSeperator2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblSeperator2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(141)))), ((int)(((byte)(197)))));
            this.lblSeperator2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSeperator2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(141)))), ((int)(((byte)(197)))));
            this.lblSeperator2.Location = new System.Drawing.Point(6, 9);
            this.lblSeperator2.Name = "lblSeperator2";
            this.lblSeperator2.Size = new System.Drawing.Size(35, 2);
            this.lblSeperator2.TabIndex = 0;
            this.lblSeperator2.Text = "label1";
            // 
            // pnlRecurrenceString
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlRecurrenceString, 5);
            this.pnlRecurrenceString.Controls.Add(this.textBox_Recurrence);
            this.pnlRecurrenceString.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRecurrenceString.Location = new System.Drawing.Point(70, 158);
            this.pnlRecurrenceString.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRecurrenceString.Name = "pnlRecurrenceString";
            this.pnlRecurrenceString.Size = new System.Drawing.Size(620, 29);
            this.pnlRecurrenceString.TabIndex = 24;
            // 
            // textBox_Recurrence
            // 
            this.textBox_Recurrence.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox_Recurrence.BackColor = System.Drawing.Color.White;
            this.textBox_Recurrence.Location = new System.Drawing.Point(4, 4);
            this.textBox_Recurrence.Name = "textBox_Recurrence";
            this.textBox_Recurrence.ReadOnly = true;
            this.textBox_Recurrence.Size = new System.Drawing.Size(613, 20);
            this.textBox_Recurrence.TabIndex = 0;
            // 
            // pnlRecurrence
            // 
            this.pnlRecurrence.Controls.Add(this.lblRecurrence);
            this.pnlRecurrence.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRecurrence.Location = new System.Drawing.Point(0, 158);
            this.pnlRecurrence.Margin = new System.Windows.Forms.Padding(0);
            this.pnlRecurrence.Name = "pnlRecurrence";
            this.pnlRecurrence.Size = new System.Drawing.Size(70, 29);
            this.pnlRecurrence.TabIndex = 25;
            // 
            // lblRecurrence
            // 
            this.lblRecurrence.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRecurrence.AutoSize = true;
            this.lblRecurrence.Location = new System.Drawing.Point(2, 4);
            this.lblRecurrence.Name = "lblRecurrence";
            this.lblRecurrence.Size = new System.Drawing.Size(69, 13);
            this.lblRecurrence.TabIndex = 0;
            this.lblRecurrence.Text = "Recurrence :";
            // 
            // richTextBox_msg
            // 
            this.richTextBox_msg.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanel_Main.SetColumnSpan(this.richTextBox_msg, 6);
            this.richTextBox_msg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox_msg.Location = new System.Drawing.Point(0, 209);
            this.richTextBox_msg.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBox_msg.Name = "richTextBox_msg";
            this.richTextBox_msg.ReadOnly = true;
            this.richTextBox_msg.Size = new System.Drawing.Size(690, 278);
            this.richTextBox_msg.TabIndex = 21;
            this.richTextBox_msg.Text = "";
            // 
            // pnlAttachment
            // 
            this.pnlAttachment.Controls.Add(this.lblAttachment);
            this.pnlAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAttachment.Location = new System.Drawing.Point(0, 187);
            this.pnlAttachment.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAttachment.Name = "pnlAttachment";
            this.pnlAttachment.Size = new System.Drawing.Size(70, 22);
            this.pnlAttachment.TabIndex = 26;
            // 
            // lblAttachment
            // 
            this.lblAttachment.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblAttachment.AutoSize = true;
            this.lblAttachment.Location = new System.Drawing.Point(1, 0);
            this.lblAttachment.Name = "lblAttachment";
            this.lblAttachment.Size = new System.Drawing.Size(72, 13);
            this.lblAttachment.TabIndex = 0;
            this.lblAttachment.Text = "Attachments :";
            // 
            // pnlAttachmentNames
            // 
            this.tableLayoutPanel_Main.SetColumnSpan(this.pnlAttachmentNames, 5);
            this.pnlAttachmentNames.Controls.Add(this.flowLayoutPanel_Attachments);
            this.pnlAttachmentNames.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlAttachmentNames.Location = new System.Drawing.Point(70, 187);
            this.pnlAttachmentNames.Margin = new System.Windows.Forms.Padding(0);
            this.pnlAttachmentNames.Name = "pnlAttachmentNames";
            this.pnlAttachmentNames.Size = new System.Drawing.Size(620, 22);
            this.pnlAttachmentNames.TabIndex = 27;
            // 
            // flowLayoutPanel_Attachments
            // 
            this.flowLayoutPanel_Attachments.AutoScroll = true;
            this.flowLayoutPanel_Attachments.Controls.Add(this.toolStrip_Attachments);
            this.flowLayoutPanel_Attachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel_Attachments.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel_Attachments.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel_Attachments.Name = "flowLayoutPanel_Attachments";
            this.flowLayoutPanel_Attachments.Size = new System.Drawing.Size(620, 22);
            this.flowLayoutPanel_Attachments.TabIndex = 0;
            // 
            // toolStrip_Attachments
            // 
            this.toolStrip_Attachments.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Attachments.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStrip_Attachments.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip_Attachments.Location = new System.Drawing.Point(0, 0);
            this.toolStrip_Attachments.Name = "toolStrip_Attachments";
            this.toolStrip_Attachments.Size = new System.Drawing.Size(1, 0);
            this.toolStrip_Attachments.TabIndex = 0;
            this.toolStrip_Attachments.Text = "toolStrip1";
            // 
            // DetailTaskView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_Main);
            this.Name = "DetailTaskView";
            this.Size = new System.Drawing.Size(690, 487);
            this.Load += new System.EventHandler(this.TaskViewUserControl_Load);
            this.Resize += new System.EventHandler(this.TaskViewUserControl_Resize);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.pnlSubject.ResumeLayout(false);
            this.pnlSubject.PerformLayout();
            this.pnlPriorityComboBox.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.pnlSubjectTextBox.ResumeLayout(false);
            this.pnlSubjectTextBox.PerformLayout();
            this.pnlReminder.ResumeLayout(false);
            this.pnlReminder.PerformLayout();
            this.pnlReminderDate.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.pnlReminderTime.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Reminder)).EndInit();
            this.pnlOwner.ResumeLayout(false);
            this.pnlOwner.PerformLayout();
            this.pnlOwnerValue.ResumeLayout(false);
            this.pnlOwnerValue.PerformLayout();
            this.pnlDueDate.ResumeLayout(false);
            this.pnlDueDate.PerformLayout();
            this.pnlDueDateComboBox.ResumeLayout(false);
            this.TblLayoutPnlDueDate.ResumeLayout(false);
            this.TblLayoutPnlDueDate.PerformLayout();
            this.pnlPriority.ResumeLayout(false);
            this.pnlPriority.PerformLayout();
            this.pnlPercentCompleted.ResumeLayout(false);
            this.pnlPercentCompleted.PerformLayout();
            this.pnlPercentCompleteNumberiUpDown.ResumeLayout(false);
            this.pnlPercentCompleteNumberiUpDown.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_PercentComplete)).EndInit();
            this.pnlStartDate.ResumeLayout(false);
            this.pnlStartDate.PerformLayout();
            this.pnlStartDateComboBox.ResumeLayout(false);
            this.TblLayoutPnl_StartDate.ResumeLayout(false);
            this.TblLayoutPnl_StartDate.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.pnlStatusComboBox.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.pnlSeperator1.ResumeLayout(false);
            this.pnlSeperator2.ResumeLayout(false);
            this.pnlRecurrenceString.ResumeLayout(false);
            this.pnlRecurrenceString.PerformLayout();
            this.pnlRecurrence.ResumeLayout(false);
            this.pnlRecurrence.PerformLayout();
            this.pnlAttachment.ResumeLayout(false);
            this.pnlAttachment.PerformLayout();
            this.pnlAttachmentNames.ResumeLayout(false);
            this.flowLayoutPanel_Attachments.ResumeLayout(false);
            this.flowLayoutPanel_Attachments.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}

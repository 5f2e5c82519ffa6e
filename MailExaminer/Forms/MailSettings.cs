/*
 * Shows a borderless dialog where the user edits the SMTP server, sender address, password and
 * port, with the boxes prefilled from the constructor arguments. Each constructor builds the
 * controls first and then sets the label texts. Only the second constructor supplies a resource
 * manager and a font, so the first keeps the designer's English texts. Save checks that all four
 * boxes have text, copies them into MessageClass.MailSetting and closes. Cancel sets m_blCancel
 * and closes, and the caller reads that flag afterwards to learn which way the dialog ended.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using MailExaminer.Classes;
using SysFramework.Tools;
using SYSLocalLibrary;
using Logger;

namespace MailExaminer.Forms
{
    /// <summary>
    /// Borderless dialog for outgoing mail server settings. Save writes the four values to
    /// MessageClass.MailSetting, and Cancel sets m_blCancel.
    /// </summary>
    public class MailSettings : SysFramework.Tools.SysForm.SysForm
    {
        /// <summary>
        /// Serves as the logger's class name and as the first argument of every LogError call.
        /// </summary>
        private const string CLASS_NAME = "MailSettings";
        /// <summary>
        /// Each constructor creates this before InitializeComponent, so both click handlers can
        /// log.
        /// </summary>
        private ExceptionLogger m_objLogFile;
        /// <summary>
        /// Stays null when the four-argument constructor is used, which makes
        /// initLocalizationStrings return without changing any text.
        /// </summary>
        private ClassResourceManager m_objLocalLibrary;

        internal string m_strSMTPServer;
        internal string m_strSenderEmailAdd;
        internal string m_strPassword;
        internal string m_strPort;
        /// <summary>
        /// Stays false unless button_Cancel_Click runs. button_OK_Click never writes it.
        /// </summary>
        internal bool m_blCancel;

        public MailSettings(string p_strSMTPServer, string p_strSenderEmail, string p_strPasswd, string p_strPort)
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
          
            // Returns at once here, because this constructor never assigns m_objLocalLibrary.
            initLocalizationStrings();
            if (!string.IsNullOrEmpty(p_strSMTPServer))
                textBox_SmtpServer.Text = p_strSMTPServer;
            if (!string.IsNullOrEmpty(p_strSenderEmail))
                textBox_SenderEmailAddress.Text = p_strSenderEmail;
            if (!string.IsNullOrEmpty(p_strPasswd))
                textBox_Password.Text = p_strPasswd;
            if (!string.IsNullOrEmpty(p_strPort))
                textBox_Port.Text = p_strPort;
        }

        /// <summary>
        /// Use this constructor when the dialog needs localized labels and the caller's font.
        /// </summary>
        public MailSettings(string p_strSMTPServer, string p_strSenderEmail, string p_strPasswd, string p_strPort, ClassResourceManager p_objLocalMGR, MailExaminer.Classes.BusinessLogic p_objBussinessLogic, Font p_objFont)
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            // This must be assigned before initLocalizationStrings runs, because every label text
            // is read through it.
            m_objLocalLibrary = p_objLocalMGR;
            
            initLocalizationStrings();

            // The shared font is applied to every control first, so the bold assignments below
            // override it on the header and both buttons.
            p_objBussinessLogic.SetFont(p_objFont, this.Controls);
            // Only the local parameter is cleared. The caller's object is not affected.
            p_objBussinessLogic = null;
            // The bold font keeps the family and size of p_objFont and changes only the style.
            Font boldFont = new Font(p_objFont, FontStyle.Bold);

            // The designer had already given the header a bold Tahoma. This replaces it with the
            // caller's family and size.
            lblCaptionHeader.Font = boldFont;
            button_Save.Font = boldFont;
            button_Cancel.Font = boldFont;
              
            // A null or empty argument leaves the designer value in place, so the port box still
            // shows "25" when no port is passed.
            if (!string.IsNullOrEmpty(p_strSMTPServer))
                textBox_SmtpServer.Text = p_strSMTPServer;
            if (!string.IsNullOrEmpty(p_strSenderEmail))
                textBox_SenderEmailAddress.Text = p_strSenderEmail;
            if (!string.IsNullOrEmpty(p_strPasswd))
                textBox_Password.Text = p_strPasswd;
            if (!string.IsNullOrEmpty(p_strPort))
                textBox_Port.Text = p_strPort;
        }

        /// <summary>
        /// Each lookup uses the language selected in MessageClass at the time the form is built. A
        /// later language change does not update an open dialog.
        /// </summary>
        private void initLocalizationStrings()
        {
            // Guard for the four-argument constructor, which supplies no resource manager.
            if (m_objLocalLibrary == null)
                return;
            lblCaptionHeader.Text = m_objLocalLibrary.GetString("MAILSETTING_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage);
            label_Password.Text = m_objLocalLibrary.GetString("MAILSETTING_LABEL_PASSWORD", MessageClass.str_SelectedLanguage);
            label_Port.Text = m_objLocalLibrary.GetString("MAILSETTING_LABEL_PORT", MessageClass.str_SelectedLanguage);
            label_SenderEmailAddress.Text = m_objLocalLibrary.GetString("MAILSETTING_LABEL_SENDEREMAIL", MessageClass.str_SelectedLanguage);
            label_SmtpServer.Text = m_objLocalLibrary.GetString("MAILSETTING_LABEL_SERVER", MessageClass.str_SelectedLanguage);
            button_Save.Text = m_objLocalLibrary.GetString("COMMON_ACTION_SAVECASE", MessageClass.str_SelectedLanguage);
            button_Cancel.Text = m_objLocalLibrary.GetString("COMMON_ACTION_CANCEL", MessageClass.str_SelectedLanguage);
          
        }

        /// <summary>
        /// Fields are checked in screen order, and only the first empty one is reported. Nothing is
        /// stored unless all four have text. Whitespace counts as text.
        /// </summary>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // An exception from an alert or from a settings assignment is caught below and does
            // not escape the click handler.
            try
            {
                if (string.IsNullOrEmpty(textBox_SmtpServer.Text))
                {
                    // The answer to the alert is ignored. The handler returns either way and the
                    // dialog stays open for editing.
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ASK_SMTP_SERVER, Choice.YesNo, IconType.Caution);
                    return;
                }
                if (string.IsNullOrEmpty(textBox_SenderEmailAddress.Text))
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SENDER_MAIL_ADDRESS, Choice.YesNo, IconType.Caution);
                    return;
                }
                if (string.IsNullOrEmpty(textBox_Password.Text))
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ASK_PASSWORD, Choice.YesNo, IconType.Caution);
                    return;
                }
                if (string.IsNullOrEmpty(textBox_Port.Text))
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ASK_PASSWORD, Choice.YesNo, IconType.Caution);
                    return;
                }

                // Values are stored as entered. The port stays a string and is not parsed here, so
                // a non-numeric port is saved too.
                MessageClass.MailSetting.SMTPServer = textBox_SmtpServer.Text;
                MessageClass.MailSetting.SenderEmailAddress = textBox_SenderEmailAddress.Text;
                MessageClass.MailSetting.Password = textBox_Password.Text;
                MessageClass.MailSetting.Port = textBox_Port.Text;

                // Close happens only after all four settings are written, so a closed dialog
                // without m_blCancel means the settings were updated.
                Close();
            
            }
            catch (Exception objEx)
            {
                // On an exception the error is logged and the form stays open. Assignments made
                // before the failure remain in the shared settings.
                m_objLogFile.LogError(CLASS_NAME, "button_OK_Click", objEx);
            }

        }

        /// <summary>
        /// Closing a modal form this way leaves DialogResult as Cancel, and Save's Close also
        /// yields Cancel. The returned result looks the same after either exit, so the caller needs
        /// m_blCancel to tell them apart.
        /// </summary>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // This flag is set before Close so the caller can read it once the dialog returns.
                // Save never sets it, which lets the caller tell the two exits apart.
                m_blCancel = true;
                Close();
            }
            catch (Exception objEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_OK_Click", objEx);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is not created in InitializeComponent, so it can be null
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a three-row outer table (21 px header, body, 33 px button bar) with single cell
        /// borders. Of the 266 px client height, 21 + 33 + 4 border pixels leave 208 px for the
        /// body. In the body table, the 294 px third column leaves 200 px, which the percentages
        /// split into the 183 px label column and the 16 px colon column. Rows 2 and 3 are fixed at
        /// 51 and 43 px. The other 114 px are split into 53 and 60, and the leftover pixel makes
        /// the last row 44.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MailSettings));
            this.panel_Main = new Panel();
            this.tableLayoutPanel_Main = new TableLayoutPanel();
            this.panel_Body = new Panel();
            this.tableLayoutPanel_Body = new TableLayoutPanel();
            this.panel_PortColon = new Panel();
            this.label_PortColon = new Label();
            this.panel_PasswordColon = new Panel();
            this.label_PasswordColon = new Label();
            this.panel_SenderEmailAddColon = new Panel();
            this.label_SendersEmailAddColon = new Label();
            this.panel_SMTPServer = new Panel();
            this.label_SmtpServer = new Label();
            this.panel_textBox_SmtpServer = new Panel();
            this.textBox_SmtpServer = new TextBox();
            this.panel_label_SenderEmailAddress = new Panel();
            this.label_SenderEmailAddress = new Label();
            this.panel_textBox_SenderEmailAddress = new Panel();
            this.textBox_SenderEmailAddress = new TextBox();
            this.panel_label_Password = new Panel();
            this.label_Password = new Label();
            this.panel_textBox_Password = new Panel();
            this.textBox_Password = new TextBox();
            this.panel_label_Port = new Panel();
            this.label_Port = new Label();
            this.panel_textBox_Port = new Panel();
            this.textBox_Port = new TextBox();
            this.panel_SMTPServerColon = new Panel();
            this.label_SMTPServerColon = new Label();
            this.button_Cancel = new Button();
            this.panel_Bottom = new Panel();
            this.button_Save = new Button();
            this.panel_Header = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblCaptionHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.panel_Main.SuspendLayout();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Body.SuspendLayout();
            this.tableLayoutPanel_Body.SuspendLayout();
            this.panel_PortColon.SuspendLayout();
            this.panel_PasswordColon.SuspendLayout();
            this.panel_SenderEmailAddColon.SuspendLayout();
            this.panel_SMTPServer.SuspendLayout();
            this.panel_textBox_SmtpServer.SuspendLayout();
            this.panel_label_SenderEmailAddress.SuspendLayout();
            this.panel_textBox_SenderEmailAddress.SuspendLayout();
            this.panel_label_Password.SuspendLayout();
            this.panel_textBox_Password.SuspendLayout();
            this.panel_label_Port.SuspendLayout();
            this.panel_textBox_Port.SuspendLayout();
            this.panel_SMTPServerColon.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.panel_Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Main
            // 
            this.panel_Main.Controls.Add(this.tableLayoutPanel_Main);
            this.panel_Main.Dock = DockStyle.Fill;
            this.panel_Main.Location = new Point(0, 0);
            this.panel_Main.Margin = new Padding(0);
            this.panel_Main.Name = "panel_Main";
            this.panel_Main.Size = new Size(496, 266);
            this.panel_Main.TabIndex = 0;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Body, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Bottom, 0, 2);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Header, 0, 0);
            this.tableLayoutPanel_Main.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tableLayoutPanel_Main.Size = new Size(496, 266);
            this.tableLayoutPanel_Main.TabIndex = 10;
            // 
            // panel_Body
            // 
            this.panel_Body.BackColor = Color.FromArgb(228, 237, 254);
            this.panel_Body.Controls.Add(this.tableLayoutPanel_Body);
            this.panel_Body.Dock = DockStyle.Fill;
            this.panel_Body.Location = new Point(1, 23);
            this.panel_Body.Margin = new Padding(0);
            this.panel_Body.Name = "panel_Body";
            this.panel_Body.Size = new Size(494, 208);
            this.panel_Body.TabIndex = 0;
            // 
            // tableLayoutPanel_Body
            // 
            this.tableLayoutPanel_Body.ColumnCount = 3;
            this.tableLayoutPanel_Body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 91.89189F));
            this.tableLayoutPanel_Body.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 8.108109F));
            this.tableLayoutPanel_Body.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 294F));
            this.tableLayoutPanel_Body.Controls.Add(this.panel_PortColon, 1, 3);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_PasswordColon, 1, 2);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_SenderEmailAddColon, 1, 1);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_SMTPServer, 0, 0);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_textBox_SmtpServer, 2, 0);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_label_SenderEmailAddress, 0, 1);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_textBox_SenderEmailAddress, 2, 1);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_label_Password, 0, 2);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_textBox_Password, 2, 2);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_label_Port, 0, 3);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_textBox_Port, 2, 3);
            this.tableLayoutPanel_Body.Controls.Add(this.panel_SMTPServerColon, 1, 0);
            this.tableLayoutPanel_Body.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Body.Location = new Point(0, 0);
            this.tableLayoutPanel_Body.Margin = new Padding(0);
            this.tableLayoutPanel_Body.Name = "tableLayoutPanel_Body";
            this.tableLayoutPanel_Body.RowCount = 4;
            this.tableLayoutPanel_Body.RowStyles.Add(new RowStyle(SizeType.Percent, 47.03196F));
            this.tableLayoutPanel_Body.RowStyles.Add(new RowStyle(SizeType.Percent, 52.96804F));
            this.tableLayoutPanel_Body.RowStyles.Add(new RowStyle(SizeType.Absolute, 51F));
            this.tableLayoutPanel_Body.RowStyles.Add(new RowStyle(SizeType.Absolute, 43F));
            this.tableLayoutPanel_Body.Size = new Size(494, 208);
            this.tableLayoutPanel_Body.TabIndex = 8;
            // 
            // panel_PortColon
            // 
            this.panel_PortColon.Controls.Add(this.label_PortColon);
            this.panel_PortColon.Dock = DockStyle.Fill;
            this.panel_PortColon.Location = new Point(183, 164);
            this.panel_PortColon.Margin = new Padding(0);
            this.panel_PortColon.Name = "panel_PortColon";
            this.panel_PortColon.Size = new Size(16, 44);
            this.panel_PortColon.TabIndex = 11;
            // 
            // label_PortColon
            // 
            this.label_PortColon.AutoSize = true;
            this.label_PortColon.Location = new Point(1, 10);
            this.label_PortColon.Name = "label_PortColon";
            this.label_PortColon.Size = new Size(11, 14);
            this.label_PortColon.TabIndex = 1;
            this.label_PortColon.Text = ":";
            // 
            // panel_PasswordColon
            // 
            this.panel_PasswordColon.Controls.Add(this.label_PasswordColon);
            this.panel_PasswordColon.Dock = DockStyle.Fill;
            this.panel_PasswordColon.Location = new Point(183, 113);
            this.panel_PasswordColon.Margin = new Padding(0);
            this.panel_PasswordColon.Name = "panel_PasswordColon";
            this.panel_PasswordColon.Size = new Size(16, 51);
            this.panel_PasswordColon.TabIndex = 10;
            // 
            // label_PasswordColon
            // 
            this.label_PasswordColon.AutoSize = true;
            this.label_PasswordColon.Location = new Point(1, 11);
            this.label_PasswordColon.Name = "label_PasswordColon";
            this.label_PasswordColon.Size = new Size(11, 14);
            this.label_PasswordColon.TabIndex = 1;
            this.label_PasswordColon.Text = ":";
            // 
            // panel_SenderEmailAddColon
            // 
            this.panel_SenderEmailAddColon.Controls.Add(this.label_SendersEmailAddColon);
            this.panel_SenderEmailAddColon.Dock = DockStyle.Fill;
            this.panel_SenderEmailAddColon.Location = new Point(183, 53);
            this.panel_SenderEmailAddColon.Margin = new Padding(0);
            this.panel_SenderEmailAddColon.Name = "panel_SenderEmailAddColon";
            this.panel_SenderEmailAddColon.Size = new Size(16, 60);
            this.panel_SenderEmailAddColon.TabIndex = 9;
            // 
            // label_SendersEmailAddColon
            // 
            this.label_SendersEmailAddColon.AutoSize = true;
            this.label_SendersEmailAddColon.Location = new Point(1, 12);
            this.label_SendersEmailAddColon.Name = "label_SendersEmailAddColon";
            this.label_SendersEmailAddColon.Size = new Size(11, 14);
            this.label_SendersEmailAddColon.TabIndex = 1;
            this.label_SendersEmailAddColon.Text = ":";
            // 
            // panel_SMTPServer
            // 
            this.panel_SMTPServer.Controls.Add(this.label_SmtpServer);
            this.panel_SMTPServer.Dock = DockStyle.Fill;
            this.panel_SMTPServer.Location = new Point(0, 0);
            this.panel_SMTPServer.Margin = new Padding(0);
            this.panel_SMTPServer.Name = "panel_SMTPServer";
            this.panel_SMTPServer.Size = new Size(183, 53);
            this.panel_SMTPServer.TabIndex = 0;
            // 
            // label_SmtpServer
            // 
            this.label_SmtpServer.AutoSize = true;
            this.label_SmtpServer.Location = new Point(2, 12);
            this.label_SmtpServer.Name = "label_SmtpServer";
            this.label_SmtpServer.Size = new Size(81, 14);
            this.label_SmtpServer.TabIndex = 0;
            this.label_SmtpServer.Text = "SMTP Server ";
            // 
            // panel_textBox_SmtpServer
            // 
            this.panel_textBox_SmtpServer.Controls.Add(this.textBox_SmtpServer);
            this.panel_textBox_SmtpServer.Dock = DockStyle.Fill;
            this.panel_textBox_SmtpServer.Location = new Point(199, 0);
            this.panel_textBox_SmtpServer.Margin = new Padding(0);
            this.panel_textBox_SmtpServer.Name = "panel_textBox_SmtpServer";
            this.panel_textBox_SmtpServer.Size = new Size(295, 53);
            this.panel_textBox_SmtpServer.TabIndex = 1;
            // 
            // textBox_SmtpServer
            // 
            this.textBox_SmtpServer.Anchor = AnchorStyles.None;
            this.textBox_SmtpServer.Location = new Point(6, 11);
            this.textBox_SmtpServer.Name = "textBox_SmtpServer";
            this.textBox_SmtpServer.Size = new Size(282, 22);
            this.textBox_SmtpServer.TabIndex = 1;
            // 
            // panel_label_SenderEmailAddress
            // 
            this.panel_label_SenderEmailAddress.Controls.Add(this.label_SenderEmailAddress);
            this.panel_label_SenderEmailAddress.Dock = DockStyle.Fill;
            this.panel_label_SenderEmailAddress.Location = new Point(0, 53);
            this.panel_label_SenderEmailAddress.Margin = new Padding(0);
            this.panel_label_SenderEmailAddress.Name = "panel_label_SenderEmailAddress";
            this.panel_label_SenderEmailAddress.Size = new Size(183, 60);
            this.panel_label_SenderEmailAddress.TabIndex = 2;
            // 
            // label_SenderEmailAddress
            // 
            this.label_SenderEmailAddress.AutoSize = true;
            this.label_SenderEmailAddress.Location = new Point(3, 12);
            this.label_SenderEmailAddress.Name = "label_SenderEmailAddress";
            this.label_SenderEmailAddress.Size = new Size(133, 14);
            this.label_SenderEmailAddress.TabIndex = 2;
            this.label_SenderEmailAddress.Text = "Senders Email Address ";
            // 
            // panel_textBox_SenderEmailAddress
            // 
            this.panel_textBox_SenderEmailAddress.Controls.Add(this.textBox_SenderEmailAddress);
            this.panel_textBox_SenderEmailAddress.Dock = DockStyle.Fill;
            this.panel_textBox_SenderEmailAddress.Location = new Point(199, 53);
            this.panel_textBox_SenderEmailAddress.Margin = new Padding(0);
            this.panel_textBox_SenderEmailAddress.Name = "panel_textBox_SenderEmailAddress";
            this.panel_textBox_SenderEmailAddress.Size = new Size(295, 60);
            this.panel_textBox_SenderEmailAddress.TabIndex = 3;
            // 
            // textBox_SenderEmailAddress
            // 
            this.textBox_SenderEmailAddress.Location = new Point(3, 9);
            this.textBox_SenderEmailAddress.Name = "textBox_SenderEmailAddress";
            this.textBox_SenderEmailAddress.Size = new Size(282, 22);
            this.textBox_SenderEmailAddress.TabIndex = 3;
            // 
            // panel_label_Password
            // 
            this.panel_label_Password.Controls.Add(this.label_Password);
            this.panel_label_Password.Dock = DockStyle.Fill;
            this.panel_label_Password.Location = new Point(0, 113);
            this.panel_label_Password.Margin = new Padding(0);
            this.panel_label_Password.Name = "panel_label_Password";
            this.panel_label_Password.Size = new Size(183, 51);
            this.panel_label_Password.TabIndex = 4;
            // 
            // label_Password
            // 
            this.label_Password.AutoSize = true;
            this.label_Password.Location = new Point(3, 11);
            this.label_Password.Name = "label_Password";
            this.label_Password.Size = new Size(62, 14);
            this.label_Password.TabIndex = 4;
            this.label_Password.Text = "Password ";
            // 
            // panel_textBox_Password
            // 
            this.panel_textBox_Password.Controls.Add(this.textBox_Password);
            this.panel_textBox_Password.Dock = DockStyle.Fill;
            this.panel_textBox_Password.Location = new Point(199, 113);
            this.panel_textBox_Password.Margin = new Padding(0);
            this.panel_textBox_Password.Name = "panel_textBox_Password";
            this.panel_textBox_Password.Size = new Size(295, 51);
            this.panel_textBox_Password.TabIndex = 5;
            // 
            // textBox_Password
            // 
            this.textBox_Password.Location = new Point(3, 8);
            this.textBox_Password.Name = "textBox_Password";
            this.textBox_Password.Size = new Size(282, 22);
            this.textBox_Password.TabIndex = 5;
            this.textBox_Password.UseSystemPasswordChar = true;
            // 
            // panel_label_Port
            // 
            this.panel_label_Port.Controls.Add(this.label_Port);
            this.panel_label_Port.Dock = DockStyle.Fill;
            this.panel_label_Port.Location = new Point(0, 164);
            this.panel_label_Port.Margin = new Padding(0);
            this.panel_label_Port.Name = "panel_label_Port";
            this.panel_label_Port.Size = new Size(183, 44);
            this.panel_label_Port.TabIndex = 6;
            // 
            // label_Port
            // 
            this.label_Port.AutoSize = true;
            this.label_Port.Location = new Point(3, 10);
            this.label_Port.Name = "label_Port";
            this.label_Port.Size = new Size(34, 14);
            this.label_Port.TabIndex = 6;
            this.label_Port.Text = "Port ";
            // 
            // panel_textBox_Port
            // 
            this.panel_textBox_Port.Controls.Add(this.textBox_Port);
            this.panel_textBox_Port.Dock = DockStyle.Fill;
            this.panel_textBox_Port.Location = new Point(199, 164);
            this.panel_textBox_Port.Margin = new Padding(0);
            this.panel_textBox_Port.Name = "panel_textBox_Port";
            this.panel_textBox_Port.Size = new Size(295, 44);
            this.panel_textBox_Port.TabIndex = 7;
            // 
            // textBox_Port
            // 
            this.textBox_Port.Location = new Point(4, 7);
            this.textBox_Port.Name = "textBox_Port";
            this.textBox_Port.Size = new Size(282, 22);
            this.textBox_Port.TabIndex = 7;
            this.textBox_Port.Text = "25";
            // 
            // panel_SMTPServerColon
            // 
            this.panel_SMTPServerColon.Controls.Add(this.label_SMTPServerColon);
            this.panel_SMTPServerColon.Dock = DockStyle.Fill;
            this.panel_SMTPServerColon.Location = new Point(183, 0);
            this.panel_SMTPServerColon.Margin = new Padding(0);
            this.panel_SMTPServerColon.Name = "panel_SMTPServerColon";
            this.panel_SMTPServerColon.Size = new Size(16, 53);
            this.panel_SMTPServerColon.TabIndex = 8;
            // 
            // label_SMTPServerColon
            // 
            this.label_SMTPServerColon.AutoSize = true;
            this.label_SMTPServerColon.Location = new Point(1, 15);
            this.label_SMTPServerColon.Name = "label_SMTPServerColon";
            this.label_SMTPServerColon.Size = new Size(11, 14);
            this.label_SMTPServerColon.TabIndex = 0;
            this.label_SMTPServerColon.Text = ":";
            // 
            // button_Cancel
            // 
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.FlatStyle = FlatStyle.Flat;
            this.button_Cancel.ForeColor = Color.MidnightBlue;
            this.button_Cancel.Location = new Point(409, 5);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new Size(75, 23);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.panel_Bottom.Controls.Add(this.button_Save);
            this.panel_Bottom.Controls.Add(this.button_Cancel);
            this.panel_Bottom.Dock = DockStyle.Fill;
            this.panel_Bottom.Location = new Point(1, 232);
            this.panel_Bottom.Margin = new Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(494, 33);
            this.panel_Bottom.TabIndex = 1;
            // 
            // button_Save
            // 
            this.button_Save.FlatStyle = FlatStyle.Flat;
            this.button_Save.ForeColor = Color.MidnightBlue;
            this.button_Save.Location = new Point(328, 5);
            this.button_Save.Name = "button_Save";
            this.button_Save.Size = new Size(75, 23);
            this.button_Save.TabIndex = 8;
            this.button_Save.Text = "Save";
            this.button_Save.UseVisualStyleBackColor = true;
            this.button_Save.Click += new EventHandler(this.button_OK_Click);
            // 
            // panel_Header
            // 
            this.panel_Header.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.panel_Header.Controls.Add(this.lblCaptionHeader);
            this.panel_Header.Dock = DockStyle.Fill;
            this.panel_Header.DoubleBuffer = false;
            this.panel_Header.IsCurledEdge = false;
            this.panel_Header.Location = new Point(1, 1);
            this.panel_Header.Margin = new Padding(0);
            this.panel_Header.Movable = true;
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.panel_Header.Size = new Size(494, 21);
            this.panel_Header.TabIndex = 2;
            // 
            // lblCaptionHeader
            // 
            this.lblCaptionHeader.AutoSize = true;
            this.lblCaptionHeader.BackColor = Color.Transparent;
            this.lblCaptionHeader.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblCaptionHeader.ForeColor = Color.White;
            this.lblCaptionHeader.Location = new Point(2, 3);
            this.lblCaptionHeader.Movable = true;
            this.lblCaptionHeader.Name = "lblCaptionHeader";
            this.lblCaptionHeader.Size = new Size(87, 14);
            this.lblCaptionHeader.TabIndex = 0;
            this.lblCaptionHeader.Text = "Mail Settings";
            // 
            // MailSettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(496, 266);
            this.Controls.Add(this.panel_Main);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MailSettings";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MailSettings";
            this.panel_Main.ResumeLayout(false);
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Body.ResumeLayout(false);
            this.tableLayoutPanel_Body.ResumeLayout(false);
            this.panel_PortColon.ResumeLayout(false);
            this.panel_PortColon.PerformLayout();
            this.panel_PasswordColon.ResumeLayout(false);
            this.panel_PasswordColon.PerformLayout();
            this.panel_SenderEmailAddColon.ResumeLayout(false);
            this.panel_SenderEmailAddColon.PerformLayout();
            this.panel_SMTPServer.ResumeLayout(false);
            this.panel_SMTPServer.PerformLayout();
            this.panel_textBox_SmtpServer.ResumeLayout(false);
            this.panel_textBox_SmtpServer.PerformLayout();
            this.panel_label_SenderEmailAddress.ResumeLayout(false);
            this.panel_label_SenderEmailAddress.PerformLayout();
            this.panel_textBox_SenderEmailAddress.ResumeLayout(false);
            this.panel_textBox_SenderEmailAddress.PerformLayout();
            this.panel_label_Password.ResumeLayout(false);
            this.panel_label_Password.PerformLayout();
            this.panel_textBox_Password.ResumeLayout(false);
            this.panel_textBox_Password.PerformLayout();
            this.panel_label_Port.ResumeLayout(false);
            this.panel_label_Port.PerformLayout();
            this.panel_textBox_Port.ResumeLayout(false);
            this.panel_textBox_Port.PerformLayout();
            this.panel_SMTPServerColon.ResumeLayout(false);
            this.panel_SMTPServerColon.PerformLayout();
            this.panel_Bottom.ResumeLayout(false);
            this.panel_Header.ResumeLayout(false);
            this.panel_Header.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components;
        private Panel panel_Main;
        /// <summary>
        /// Only the display is masked. The text itself is copied unchanged into
        /// MailSetting.Password.
        /// </summary>
        private TextBox textBox_Password;
        private Label label_Password;
        private TextBox textBox_SenderEmailAddress;
        private Label label_SenderEmailAddress;
        /// <summary>
        /// Uses AnchorStyles.None, unlike the other three text boxes, so it keeps its relative
        /// place when its cell panel resizes.
        /// </summary>
        private TextBox textBox_SmtpServer;
        private Label label_SmtpServer;
        /// <summary>
        /// This is the form's CancelButton, so pressing Escape clicks it and runs
        /// button_Cancel_Click.
        /// </summary>
        private Button button_Cancel;
        /// <summary>
        /// No DialogResult is set on this button, so the dialog stays open until button_OK_Click
        /// calls Close. A failed check therefore leaves it open.
        /// </summary>
        private Button button_Save;
        private TextBox textBox_Port;
        private Label label_Port;
        private TableLayoutPanel tableLayoutPanel_Main;
        private Panel panel_Body;
        private Panel panel_Bottom;
        /// <summary>
        /// The form has no border, so this top-row panel and its caption label make up the only
        /// title strip shown.
        /// </summary>
        private SysFramework.Tools.SysPanel.SysPanel panel_Header;
        private SysFramework.Tools.SysLabel.SysLabel lblCaptionHeader;
        private TableLayoutPanel tableLayoutPanel_Body;
        private Panel panel_SMTPServer;
        private Panel panel_textBox_SmtpServer;
        private Panel panel_label_SenderEmailAddress;
        private Panel panel_textBox_SenderEmailAddress;
        private Panel panel_label_Password;
        private Panel panel_textBox_Password;
        private Panel panel_label_Port;
        private Panel panel_textBox_Port;
        private Panel panel_PortColon;
        private Panel panel_PasswordColon;
        private Panel panel_SenderEmailAddColon;
        private Panel panel_SMTPServerColon;
        private Label label_PortColon;
        private Label label_PasswordColon;
        private Label label_SendersEmailAddColon;
        private Label label_SMTPServerColon;
    }
}

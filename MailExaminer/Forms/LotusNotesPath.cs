/*
 * Lets the user pick a folder and writes it to the executable's config file, under the appSettings
 * key equal to Class_Name, along with IsFirstRun set to "false". The constructor builds the
 * borderless layout and then replaces the label and button text with text from the locale manager.
 * Browse fills the read-only text box, and Save reads that text back, saves the config and
 * refreshes the cached appSettings section before closing. Both button handlers catch exceptions
 * and pass them to the shared static logger instead of rethrowing them.
 */
#region NameSpaces

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

#endregion

namespace MailExaminer.Forms
{
    /// <summary>
    /// Dialog that stores the Lotus Notes install folder and marks the first run as done.
    /// </summary>
    public class LotusNotesPath : SysFramework.Tools.SysForm.SysForm
    {
        #region Variables

        /// <summary>
        /// One string serves as the logger source, the form's Name and Text, and the appSettings
        /// key that holds the chosen folder.
        /// </summary>
        private const string Class_Name = "LotusNotesPath";
        /// <summary>
        /// Static, so every instance of this form shares one logger, created once for the type.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger(Class_Name);

        private System.ComponentModel.IContainer components;
        private Panel pnl_Form;
        private TableLayoutPanel tbllayoutpnl_Form;
        private SysFramework.Tools.SysPanel.SysPanel pnl_Header;
        private Panel pnl_Body;
        private Panel pnl_Footer;
        private Button btn_Save;
        private Button btn_Browse;
        private Label lblDllPath;
        /// <summary>
        /// Read-only, so its text changes only through the Browse handler, and Save persists
        /// exactly that text.
        /// </summary>
        private TextBox txtBx_Path;
        private Label lbl_note;
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;

        #endregion

        #region Constructor

        /// <summary>
        /// constructor of LotusNotesPath
        /// </summary>
        public LotusNotesPath()
        {
            InitializeComponent();
            // Labels are translated after the designer sets its default English text, so this call
            // must follow InitializeComponent.
            ChangeLanguage();
            RegisterControlEvents(this.Controls);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Standard dispose pattern: the container is disposed only on the explicit disposing path,
        /// never from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout is a single-column table of three rows: a fixed 22 px header, a body that
        /// takes the rest and a fixed 30 px footer. With a 140 px client height, the body gets 140
        /// - 22 - 30 = 88 px.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LotusNotesPath));
            this.pnl_Form = new Panel();
            this.tbllayoutpnl_Form = new TableLayoutPanel();
            this.pnl_Header = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnl_Body = new Panel();
            this.lbl_note = new Label();
            this.txtBx_Path = new TextBox();
            this.lblDllPath = new Label();
            this.btn_Browse = new Button();
            this.pnl_Footer = new Panel();
            this.btn_Save = new Button();
            this.pnl_Form.SuspendLayout();
            this.tbllayoutpnl_Form.SuspendLayout();
            this.pnl_Header.SuspendLayout();
            this.pnl_Body.SuspendLayout();
            this.pnl_Footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnl_Form
            // 
            this.pnl_Form.Controls.Add(this.tbllayoutpnl_Form);
            this.pnl_Form.Dock = DockStyle.Fill;
            this.pnl_Form.Location = new Point(0, 0);
            this.pnl_Form.Margin = new Padding(0);
            this.pnl_Form.Name = "pnl_Form";
            this.pnl_Form.Size = new Size(499, 140);
            this.pnl_Form.TabIndex = 0;
            // 
            // tbllayoutpnl_Form
            // 
            this.tbllayoutpnl_Form.BackColor = Color.Transparent;
            this.tbllayoutpnl_Form.ColumnCount = 1;
            this.tbllayoutpnl_Form.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tbllayoutpnl_Form.Controls.Add(this.pnl_Header, 0, 0);
            this.tbllayoutpnl_Form.Controls.Add(this.pnl_Body, 0, 1);
            this.tbllayoutpnl_Form.Controls.Add(this.pnl_Footer, 0, 2);
            this.tbllayoutpnl_Form.Dock = DockStyle.Fill;
            this.tbllayoutpnl_Form.Location = new Point(0, 0);
            this.tbllayoutpnl_Form.Margin = new Padding(0);
            this.tbllayoutpnl_Form.Name = "tbllayoutpnl_Form";
            this.tbllayoutpnl_Form.RowCount = 3;
            this.tbllayoutpnl_Form.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tbllayoutpnl_Form.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tbllayoutpnl_Form.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tbllayoutpnl_Form.Size = new Size(499, 140);
            this.tbllayoutpnl_Form.TabIndex = 0;
            // 
            // pnl_Header
            // 
            this.pnl_Header.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.pnl_Header.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnl_Header.Controls.Add(this.lblHeader);
            this.pnl_Header.Dock = DockStyle.Fill;
            this.pnl_Header.DoubleBuffer = false;
            this.pnl_Header.IsCurledEdge = false;
            this.pnl_Header.Location = new Point(0, 0);
            this.pnl_Header.Margin = new Padding(0);
            this.pnl_Header.Movable = true;
            this.pnl_Header.Name = "pnl_Header";
            this.pnl_Header.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnl_Header.Size = new Size(499, 22);
            this.pnl_Header.TabIndex = 0;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = Color.Transparent;
            this.lblHeader.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = Color.White;
            this.lblHeader.Location = new Point(3, 5);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(80, 13);
            this.lblHeader.TabIndex = 67;
            this.lblHeader.Text = "Select Path";
            // 
            // pnl_Body
            // 
            this.pnl_Body.BackColor = Color.FromArgb(228, 237, 254);
            this.pnl_Body.Controls.Add(this.lbl_note);
            this.pnl_Body.Controls.Add(this.txtBx_Path);
            this.pnl_Body.Controls.Add(this.lblDllPath);
            this.pnl_Body.Controls.Add(this.btn_Browse);
            this.pnl_Body.Dock = DockStyle.Fill;
            this.pnl_Body.Location = new Point(0, 22);
            this.pnl_Body.Margin = new Padding(0);
            this.pnl_Body.Name = "pnl_Body";
            this.pnl_Body.Size = new Size(499, 88);
            this.pnl_Body.TabIndex = 1;
            // 
            // lbl_note
            // 
            this.lbl_note.AutoSize = true;
            this.lbl_note.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_note.ForeColor = Color.MidnightBlue;
            this.lbl_note.Location = new Point(9, 60);
            this.lbl_note.Name = "lbl_note";
            this.lbl_note.Size = new Size(194, 13);
            this.lbl_note.TabIndex = 5;
            this.lbl_note.Text = "(ex:C:\\Program Files\\IBM\\Lotus\\Notes)";
            // 
            // txtBx_Path
            // 
            this.txtBx_Path.BackColor = Color.White;
            this.txtBx_Path.Location = new Point(12, 31);
            this.txtBx_Path.Margin = new Padding(0);
            this.txtBx_Path.Name = "txtBx_Path";
            this.txtBx_Path.ReadOnly = true;
            this.txtBx_Path.Size = new Size(377, 21);
            this.txtBx_Path.TabIndex = 4;
            // 
            // lblDllPath
            // 
            this.lblDllPath.AutoSize = true;
            this.lblDllPath.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblDllPath.ForeColor = Color.MidnightBlue;
            this.lblDllPath.Location = new Point(9, 9);
            this.lblDllPath.Name = "lblDllPath";
            this.lblDllPath.Size = new Size(179, 13);
            this.lblDllPath.TabIndex = 3;
            this.lblDllPath.Text = "Please enter lotus notes path :";
            // 
            // btn_Browse
            // 
            this.btn_Browse.BackColor = SystemColors.Control;
            this.btn_Browse.FlatStyle = FlatStyle.Flat;
            this.btn_Browse.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Browse.ForeColor = Color.MidnightBlue;
            this.btn_Browse.Location = new Point(402, 29);
            this.btn_Browse.Margin = new Padding(0);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new Size(80, 23);
            this.btn_Browse.TabIndex = 2;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = false;
            this.btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            // 
            // pnl_Footer
            // 
            this.pnl_Footer.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.pnl_Footer.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnl_Footer.Controls.Add(this.btn_Save);
            this.pnl_Footer.Dock = DockStyle.Fill;
            this.pnl_Footer.Location = new Point(0, 110);
            this.pnl_Footer.Margin = new Padding(0);
            this.pnl_Footer.Name = "pnl_Footer";
            this.pnl_Footer.Size = new Size(499, 30);
            this.pnl_Footer.TabIndex = 2;
            // 
            // btn_Save
            // 
            this.btn_Save.BackColor = SystemColors.Control;
            this.btn_Save.FlatStyle = FlatStyle.Flat;
            this.btn_Save.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btn_Save.ForeColor = Color.MidnightBlue;
            this.btn_Save.Location = new Point(209, 3);
            this.btn_Save.Margin = new Padding(0);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new Size(80, 23);
            this.btn_Save.TabIndex = 1;
            this.btn_Save.Text = "Save";
            this.btn_Save.UseVisualStyleBackColor = false;
            this.btn_Save.Click += new EventHandler(this.btn_Save_Click);
            // 
            // LotusNotesPath
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(499, 140);
            this.Controls.Add(this.pnl_Form);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = Class_Name;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = Class_Name;
            this.pnl_Form.ResumeLayout(false);
            this.tbllayoutpnl_Form.ResumeLayout(false);
            this.pnl_Header.ResumeLayout(false);
            this.pnl_Header.PerformLayout();
            this.pnl_Body.ResumeLayout(false);
            this.pnl_Body.PerformLayout();
            this.pnl_Footer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        #region Form Events

        /// <summary>
        /// btn_Browse_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btn_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();

                // Cancel leaves the previous text untouched; the text box is read-only, so this
                // dialog is the only way to set the path.
                if (FolderBrowserDialog1.ShowDialog() == DialogResult.Cancel)
                    return;

                // If the user never browses, the box stays empty and Save writes an empty string
                // as the path.
                this.txtBx_Path.Text = FolderBrowserDialog1.SelectedPath.ToString();
                
            }
            catch (System.Exception objException)
            {
                m_objLogFile.LogError(Class_Name, "btn_Browse_Click", objException);
            }
        }

        /// <summary>
        /// btn_Save_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
                string strLocation = Application.ExecutablePath;
                // ConfigurationUserLevel.None opens the configuration file beside the executable,
                // not a per-user file.
                System.Configuration.Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // The appSettings key is the class name, so renaming the class or Class_Name
                // changes which setting holds the Lotus Notes folder; the key must already exist
                // in the config file, or this line throws and nothing is saved.
                configuration.AppSettings.Settings[Class_Name].Value = this.txtBx_Path.Text;
                // Stored as the text "false", because appSettings values are strings.
                configuration.AppSettings.Settings["IsFirstRun"].Value = "false";
                // Modified mode writes only the changed settings back to the executable's config
                // file.
                configuration.Save(ConfigurationSaveMode.Modified);
                // Without this refresh, later reads through ConfigurationManager would still see
                // the cached values and keep treating this as the first run.
                ConfigurationManager.RefreshSection("appSettings");

                // Close runs only after a successful save; on any error the dialog stays open and
                // the failure is only logged.
                Close();
            }
            catch (System.Exception objException)
            {
                m_objLogFile.LogError(Class_Name, "btn_Save_Click", objException);
            }
        }

        #endregion

        #endregion

        #region Change Language
        /// <summary>
        /// ChangeLanguage
        /// </summary>
        internal void ChangeLanguage()
        {
            // On a failed lookup the remaining labels keep their designer text.
            const string methodName = "ChangeLanguage";

            try
            {
                // Each key is looked up in the language currently selected in MessageClass, so a
                // language change after construction is not reflected until ChangeLanguage runs
                // again.
                lblHeader.Text = Classes.MessageClass.LocaleManager.GetString("LOTUSNOTESPATH_LBLHEADER", Classes.MessageClass.str_SelectedLanguage);
                lblDllPath.Text = Classes.MessageClass.LocaleManager.GetString("LOTUSNOTESPATH_LBLFILEPATH", Classes.MessageClass.str_SelectedLanguage);
                btn_Browse.Text = Classes.MessageClass.LocaleManager.GetString("LOTUSNOTESPATH_BTNBROWSE", Classes.MessageClass.str_SelectedLanguage);
                btn_Save.Text = Classes.MessageClass.LocaleManager.GetString("LOTUSNOTESPATH_BTNSAVE", Classes.MessageClass.str_SelectedLanguage);
            }
            catch (System.Exception objException)
            { m_objLogFile.LogError(Class_Name, methodName, objException); }
        }
        #endregion
    }
}

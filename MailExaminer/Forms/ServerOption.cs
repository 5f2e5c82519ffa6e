/*
 * Lets the user pick the server host for the client. On load it shows the current "Data_Fetch"
 * host from the application's configuration. On connect it pings the typed host, then rewrites the
 * client endpoint host in the indexer's configuration file and then in the application's own. Only
 * after both saves does it ask the shared BusinessLogic object to connect. Callers read IsCancel
 * after the dialog closes. Every handler and helper logs its exceptions through
 * MessageClass.m_objLogFile and does not rethrow, so a failure leaves the form open.
 */
#region NameSpaces

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysPanel;
using System.ServiceModel.Configuration;
using System.Configuration;
using System.Net.NetworkInformation;


#endregion

namespace MailExaminer.Forms
{
    /// <summary>
    /// Dialog that writes the entered server host into the client endpoints of the indexer and
    /// application configuration files, then connects through BusinessLogic.
    /// </summary>
    public class ServerOption : SysForm
    {
        #region Class Members

        private const string CLASS_NAME = "ServerOption";
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel tblMainBase;
        private Panel pnlFooter;
        private Button btnCancel;
        private Button btnConnect;
        private SysPanel pnlHeader;
        private SysLabel lblHeader;
        private Panel pnlBody;
        private Label lblIpAddress;
        private TextBox tbxIPAddress;
        /// <summary>
        /// Supplied by the constructor and used only in the connect flow, for the startup path and
        /// for ConnectToServer and ISConnected; this form neither creates nor disposes it.
        /// </summary>
        MailExaminer.Classes.BusinessLogic m_objBusinessLogic;
        /// <summary>
        /// Starts false; btnCancel_Click sets it to true and the successful connect path sets it to
        /// false, and callers read it through IsCancel.
        /// </summary>
        private Boolean m_CancelClick = false;
        #endregion

        #region Constructor and Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public ServerOption(MailExaminer.Classes.BusinessLogic p_business)
        {
            InitializeComponent();

            m_objBusinessLogic = p_business;
            // Labels are set after InitializeComponent so the localized text replaces the designer
            // defaults.
            InitLocalisationString();
        }

        /// <summary>
        /// Releases the resources used by the form
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and
            // base.Dispose releases the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a borderless 384x150 form. A one-column table stacks the header (23 px), the body
        /// (the remaining height) and the footer (30 px). Setting CancelButton to btnCancel makes
        /// Escape click it, which runs btnCancel_Click.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerOption));
            this.tblMainBase = new TableLayoutPanel();
            this.pnlHeader = new SysPanel();
            this.lblHeader = new SysLabel();
            this.pnlFooter = new Panel();
            this.btnCancel = new Button();
            this.btnConnect = new Button();
            this.pnlBody = new Panel();
            this.lblIpAddress = new Label();
            this.tbxIPAddress = new TextBox();
            this.tblMainBase.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.SuspendLayout();
            // 
            // tblMainBase
            // 
            this.tblMainBase.BackColor = Color.FromArgb(228, 237, 254);
            this.tblMainBase.ColumnCount = 1;
            this.tblMainBase.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tblMainBase.Controls.Add(this.pnlHeader, 0, 0);
            this.tblMainBase.Controls.Add(this.pnlFooter, 0, 2);
            this.tblMainBase.Controls.Add(this.pnlBody, 0, 1);
            this.tblMainBase.Dock = DockStyle.Fill;
            this.tblMainBase.Location = new Point(0, 0);
            this.tblMainBase.Name = "tblMainBase";
            this.tblMainBase.RowCount = 2;
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 23F));
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            this.tblMainBase.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tblMainBase.Size = new Size(384, 150);
            this.tblMainBase.TabIndex = 2;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = Color.Transparent;
            this.pnlHeader.BackgroundImage = Properties.Resources.TitleBack;
            this.pnlHeader.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Margin = new Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new Size(384, 23);
            this.pnlHeader.TabIndex = 2;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = Color.Transparent;
            this.lblHeader.Font = new Font("Verdana", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = Color.White;
            this.lblHeader.Location = new Point(3, 4);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new Size(95, 13);
            this.lblHeader.TabIndex = 66;
            this.lblHeader.Text = "Select Server";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackColor = Color.Transparent;
            this.pnlFooter.BackgroundImage = Properties.Resources.back3;
            this.pnlFooter.BackgroundImageLayout = ImageLayout.Stretch;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnConnect);
            this.pnlFooter.Dock = DockStyle.Fill;
            this.pnlFooter.Location = new Point(0, 120);
            this.pnlFooter.Margin = new Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(384, 30);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.FlatStyle = FlatStyle.Flat;
            this.btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = Color.MidnightBlue;
            this.btnCancel.Location = new Point(303, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnConnect
            // 
            this.btnConnect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnConnect.BackColor = SystemColors.Control;
            this.btnConnect.FlatStyle = FlatStyle.Flat;
            this.btnConnect.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnConnect.ForeColor = Color.MidnightBlue;
            this.btnConnect.Location = new Point(218, 4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(75, 23);
            this.btnConnect.TabIndex = 2;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = false;
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.BackColor = Color.Transparent;
            this.pnlBody.BorderStyle = BorderStyle.FixedSingle;
            this.pnlBody.Controls.Add(this.lblIpAddress);
            this.pnlBody.Controls.Add(this.tbxIPAddress);
            this.pnlBody.Dock = DockStyle.Fill;
            this.pnlBody.Location = new Point(0, 23);
            this.pnlBody.Margin = new Padding(0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new Size(384, 97);
            this.pnlBody.TabIndex = 3;
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.AutoSize = true;
            this.lblIpAddress.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblIpAddress.Location = new Point(14, 23);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new Size(158, 13);
            this.lblIpAddress.TabIndex = 1;
            this.lblIpAddress.Text = "Enter IP address/PC name:";
            // 
            // tbxIPAddress
            // 
            this.tbxIPAddress.Location = new Point(11, 40);
            this.tbxIPAddress.Name = "tbxIPAddress";
            this.tbxIPAddress.Size = new Size(360, 21);
            this.tbxIPAddress.TabIndex = 0;
            // 
            // ServerOption
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 150);
            this.Controls.Add(this.tblMainBase);
            this.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = CLASS_NAME;
            this.Load += new EventHandler(this.ServerOption_Load);
            this.KeyPress += new KeyPressEventHandler(this.ServerOption_KeyPress);
            this.tblMainBase.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.pnlBody.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Class Properties

        /// <summary>
        /// False after a successful connect and true after Cancel or Escape, so a caller can tell
        /// which way the dialog was closed.
        /// </summary>
        public Boolean IsCancel
        {
            get { return m_CancelClick; }
        }

        #endregion

        #region Class Events
        /// <summary>
        /// Pre-fills the host box from the running application's own configuration file; on any
        /// failure the box stays blank and the user types a host.
        /// </summary>
        private void ServerOption_Load(object sender, EventArgs e)
        {
            try
            {
                // The executing assembly's location identifies this application's configuration
                // file, which holds the host shown first to the user.
                var p_ConfigFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;

                tbxIPAddress.Text = LoadWCFConfigFile(p_ConfigFilePath);

            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "ServerOption_Load", ex);
            }
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            string p_ConfigFilePath = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(tbxIPAddress.Text))
                {
                    // Only an empty or null entry is refused here; a host made of spaces goes on
                    // to the ping, which fails and shows the server-not-found message.
                    SysUtil.ShowAlert(Classes.MessageClass.str_CompanyName, Classes.MessageClass.str_ProductName, Classes.MessageClass.constants.SELECT_IP_ADDRESS,SysFramework.Tools.Choice.OK,SysFramework.Tools.IconType.Warning);
                    return;
                }
                // The text is used exactly as typed, without trimming, for the ping and for both
                // configuration edits.
                var p_IP_MachineName = tbxIPAddress.Text;

                // Nothing is written to either configuration file unless the host answers a ping
                // within 3000 ms.
                if (CanConnecToServer(p_IP_MachineName))
                {
                    #region Indexer

                    // The indexer's configuration file is opened through its executable path,
                    // because OpenExeConfiguration appends ".config" to the path it is given.
                    p_ConfigFilePath = m_objBusinessLogic.GetStartUpPath() + "\\PrinoVexUploaderIndexer.exe";

                    UpdateWCFConfigFile(p_ConfigFilePath, p_IP_MachineName);

                    #endregion

                    #region Fetch

                    // The main application's own configuration is updated second; each update
                    // catches and logs its own failure, so one file can be saved while the other
                    // is not.
                    p_ConfigFilePath =  System.Reflection.Assembly.GetExecutingAssembly().Location;
                    
                    UpdateWCFConfigFile(p_ConfigFilePath, p_IP_MachineName);

                    #endregion

                    #region Client Connection

                    // Connecting only after both files are saved lets the connection read the new
                    // endpoint host. When it fails, ConnectToServer(false) is called and the form
                    // stays open so another host can be tried.
                    m_objBusinessLogic.ConnectToServer(true);
                        // Checked right after ConnectToServer(true), so the result reflects the
                        // endpoint address that was just saved.
                        if (m_objBusinessLogic.ISConnected())
                        {
                            SysUtil.ShowAlert(Classes.MessageClass.str_CompanyName, Classes.MessageClass.str_ProductName, Classes.MessageClass.constants.CONNECTION_CREATED_SUCCESSFULLY, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);

                            // IsCancel stays false only on this successful path; Cancel and Escape
                            // set it to true.
                            m_CancelClick = false;
                            // Closing here leaves IsCancel false, which tells the caller the
                            // connection succeeded.
                            this.Close();
                        }
                        else
                        {
                            SysUtil.ShowAlert(Classes.MessageClass.str_CompanyName, Classes.MessageClass.str_ProductName, Classes.MessageClass.constants.WCF_SERVICE_NOT_RUNNING, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                            // Both configuration files already hold the new host at this point and
                            // are not restored.
                            m_objBusinessLogic.ConnectToServer(false);
                        }

                    #endregion
                }
                else
                {
                    // The ping failed, so neither file was changed and the form stays open for
                    // another entry.
                    SysUtil.ShowAlert(Classes.MessageClass.str_CompanyName, Classes.MessageClass.str_ProductName, Classes.MessageClass.constants.SERVER_NOT_FOUND, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                }
            }
            catch (Exception ex)
            {
                // Any exception thrown directly here is logged and the form stays open; exceptions
                // inside the helpers are caught there instead.
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnConnect_Click", ex);
            }
        }

        /// <summary>
        /// The button also carries DialogResult.Cancel; the handler records the cancel before
        /// closing so IsCancel is set when the caller reads it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                m_CancelClick = true;
                this.Close();
            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnCancel_Click", ex);
            }
        }

        private void ServerOption_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Enter anywhere on the form starts the same connect flow as the Connect button.
                if (e.KeyChar == '\r')
                {
                    btnConnect_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "ServerOption_KeyPress", ex);
            }
        }
        #endregion

        /// <summary>
        /// Each label is looked up by key in the selected language. If one lookup throws, the catch
        /// skips the rest, so those controls keep their designer text.
        /// </summary>
        private void InitLocalisationString()
        {
            try
            {
                lblHeader.Text = Classes.MessageClass.LocaleManager.GetString("SERVEROPTION_HEADER_LBL", Classes.MessageClass.str_SelectedLanguage);

                lblIpAddress.Text = Classes.MessageClass.LocaleManager.GetString("SERVEROPTION_IPADDRESS_LBL", Classes.MessageClass.str_SelectedLanguage);

                btnConnect.Text = Classes.MessageClass.LocaleManager.GetString("SERVEROPTION_CONNECT_BTN", Classes.MessageClass.str_SelectedLanguage);

                btnCancel.Text = Classes.MessageClass.LocaleManager.GetString("COMMON_ACTION_CANCEL", Classes.MessageClass.str_SelectedLanguage);
            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "InitLocalisationString", ex);
            }

        }

        private void UpdateWCFConfigFile(string p_ConfigFilePath,string p_IP_MachineName)
        {
            string p_Address = string.Empty;
            string oldAddress = string.Empty;
            int p_EndPointIndex = 0;
            ServiceModelSectionGroup serviceModel = null;
			System.Configuration.Configuration config=null;

            try
            {
               config = ConfigurationManager.OpenExeConfiguration(p_ConfigFilePath);
               
                serviceModel = System.ServiceModel.Configuration.ServiceModelSectionGroup.GetSectionGroup(config);


                // With several endpoints only one whose name contains "Data_Fetch" is edited; if
                // more than one matches, the last one wins. If none matches, oldAddress stays
                // empty.
                if (serviceModel.Client.Endpoints.Count > 1)
                {
                    for (int i = 0; i < serviceModel.Client.Endpoints.Count; i++)
                    {
                        if (serviceModel.Client.Endpoints[i].Name.Contains("Data_Fetch"))
                        {
                            p_Address = serviceModel.Client.Endpoints[i].Address.Host;
                            oldAddress = serviceModel.Client.Endpoints[i].Address.OriginalString;
                            p_EndPointIndex = i;
                        }
                    }
                }
                else if (serviceModel.Client.Endpoints.Count == 1)
                {
                    p_Address = serviceModel.Client.Endpoints[0].Address.Host;
                    oldAddress = serviceModel.Client.Endpoints[0].Address.OriginalString;
                    p_EndPointIndex = 0;
                }

                // Finds the first occurrence of the host in the original address text and ignores
                // case, so a host written in a different letter case is still located.
                int p_HostIndex = oldAddress.IndexOf(p_Address, StringComparison.OrdinalIgnoreCase);
                if (p_HostIndex >= 0)
                {
                    // This comparison is case-sensitive: a host differing only in case is
                    // rewritten, while an identical host leaves the text unchanged, though the
                    // file is still saved.
                    if (!p_Address.Equals(p_IP_MachineName))
                    {
                        oldAddress = oldAddress.Remove(p_HostIndex, p_Address.Length).Insert(p_HostIndex, p_IP_MachineName);
                    }
                }

                // When no endpoint was chosen, oldAddress is still empty and this constructor
                // throws; the catch below only logs it, so that configuration file is left
                // unsaved.
                var newAddress = new Uri(oldAddress);

                // When several endpoints exist and none matched, the index is still 0, but the
                // empty address has already made the Uri constructor throw, so this line is not
                // reached.
                serviceModel.Client.Endpoints[p_EndPointIndex].Address = newAddress;

                // Writes the change back to the same configuration file opened from
                // p_ConfigFilePath.
                config.Save();
            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "UpdateWCFConfigFile", ex);
            }

        }
		
		/// <summary>
		/// Uses the same last-match rule as UpdateWCFConfigFile, so the host shown is that of the
		/// endpoint a later update edits. The one difference: when a file has a single endpoint
		/// whose name lacks "Data_Fetch", the update still edits it but this method returns blank.
		/// </summary>
		private string LoadWCFConfigFile(string p_ConfigFilePath)
        {
            string p_IP_MachineName = string.Empty;
            ServiceModelSectionGroup serviceModel = null;

            try
            {
                // Returns an empty string when no endpoint name contains "Data_Fetch" or the file
                // cannot be read, so the text box starts blank. Only the host part is returned,
                // without scheme or port.
                var config = ConfigurationManager.OpenExeConfiguration(p_ConfigFilePath);
                serviceModel = System.ServiceModel.Configuration.ServiceModelSectionGroup.GetSectionGroup(config);

                if (serviceModel.Client.Endpoints.Count > 0)
                {
                    for (int i = 0; i < serviceModel.Client.Endpoints.Count; i++)
                    {
                        if (serviceModel.Client.Endpoints[i].Name.Contains("Data_Fetch"))
                        {
                            p_IP_MachineName = serviceModel.Client.Endpoints[i].Address.Host;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "LoadWCFConfigFile", ex);
            }

            return p_IP_MachineName;
        }
		
		
		        /// <summary>
        /// CanConnecToServer
        /// </summary>
        public bool CanConnecToServer(string p_MachineOrIP)
        {
            bool status = false;
            Ping ping = null;

            try
            {

                ping = new Ping();

                // The wait for a reply is limited to 3000 ms. A host that blocks ICMP echo is
                // reported as unreachable even if its service is running. An unresolvable name
                // throws, and the exception is logged with false returned.
                PingReply PR = ping.Send(p_MachineOrIP, 3000);
                // Any status other than Success, such as a timeout, leaves status false without
                // logging.
                if (PR.Status == IPStatus.Success)
                {
                    status = true;
                }

            }
            catch (Exception ex)
            {
                Classes.MessageClass.m_objLogFile.LogError(CLASS_NAME, "CanConnecToServer", ex);
            }

            return status;

        }

    }
}

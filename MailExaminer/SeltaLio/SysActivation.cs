/*
 * Runs a license-activation dialog with two modes, chosen by radio buttons. In register mode, the
 * user browses for a .lic file. Its product name is checked, any .Lic files beside the executable
 * are deleted, the chosen file is copied there, and the resulting license status sets
 * MessageClassLic.ActivalteLic. In get-license mode, a .Lic file found beside the executable is
 * mailed over SMTP along with the purchase email and order ID the user typed. Both modes share
 * m_strSrcFilePath, and failures are logged through the static ExceptionLogger.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using MailExaminer.Classes;
using SysLicensGeneration;
using SYSLocalLibrary;
using Logger;
namespace SeltaLio
{
	public class SysActivation : System.Windows.Forms.Form
	{
		/// <summary>
		/// InitializeComponent must run before initLocalizationStrings, which writes Text on
		/// controls that exist only afterwards. m_TestBuild ends up equal to p_QABuild, and that
		/// value later picks the testing or release address lists.
		/// </summary>
		public SysActivation(ClassResourceManager p_objLocalManager, bool p_QABuild)
		{
			m_strClassName = "SysActivation";
			m_ExeApplictionPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			m_TestBuild = true;
			m_objLocalManager = p_objLocalManager;
			InitializeComponent();
			initLocalizationStrings();
			m_TestBuild = p_QABuild;
		}
		
		
		string m_strClassName = "SysActivation";
		/// <summary>
		/// Static, so one logger is shared by every SysActivation form; handlers pass
		/// m_strClassName and their own method name with each exception.
		/// </summary>
		public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
		/// <summary>
		/// Path of the license file the current mode works on. BtnBrowse_Click or
		/// rbtGetLicensFile_CheckedChanged sets it, and btnActivate_Click derives the copy target
		/// and attachment names from it.
		/// </summary>
		string m_strSrcFilePath = null;
		string m_strPurchaseEmailIId = null;
		string m_strPurcaseOrderID = null;
		public ClassResourceManager m_objLocalManager;
		string m_ExeApplictionPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
		bool m_TestBuild = true;
		
		/// <summary>
		/// Set to true only when the user confirms the Cancel prompt, just before closing, so a
		/// caller can tell a cancelled dialog from one closed after activation.
		/// </summary>
		public bool CancelClicked = false;
		
		/// <summary>
		/// Each caption is looked up by key in the language held in
		/// MessageClass.str_SelectedLanguage, replacing the designer's English text.
		/// </summary>
		public void initLocalizationStrings()
		{
			//main
			this.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_CAPTION_HEADER",MessageClass.str_SelectedLanguage);
			//option
			this.groupBox1.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_GROUPBOX_SELECTIONOPTION",MessageClass.str_SelectedLanguage);
			//full version selctionoption
			this.rdBtnRegisterLic.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_RADIOBUTTON_REGISTERLICENSE",MessageClass.str_SelectedLanguage);
			this.rbtGetLicensFile.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_RADIOBUTTON_GETLICENSEFILE",MessageClass.str_SelectedLanguage);
			this.BtnBrowse.Text = m_objLocalManager.GetString("COMMON_ACTION_BROWSE",MessageClass.str_SelectedLanguage);
			//buttons
			this.btnActivate.Text = m_objLocalManager.GetString("COMMON_ACTION_ACTIVATE",MessageClass.str_SelectedLanguage);
			this.btnCancel.Text = m_objLocalManager.GetString("COMMON_ACTION_CANCEL",MessageClass.str_SelectedLanguage);
			//boxes
			this.lbleFullVerLicenPath.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_LABEL_FULLVERSIONLISCENSE",MessageClass.str_SelectedLanguage);
			this.lblPurchaseEmailID.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_LABEL_PURCHASEEMAILADDRESS",MessageClass.str_SelectedLanguage);
			this.lbleOrderID.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_LABEL_PURCHASEORDERID",MessageClass.str_SelectedLanguage);
			//demo
			this.LbleDemoLicensPath.Text = m_objLocalManager.GetString("LICENSEACTIVATIONFORM_LABEL_DEMOLICENSEFILEPATH",MessageClass.str_SelectedLanguage);
		}
		
		private void BtnBrowse_Click(object sender, System.EventArgs e)
		{
			try 
			{
				 OpenFileDialog LicFile = new OpenFileDialog();
                 // The filter shows only .lic files. The chosen path goes to the read-only text
                 // box for display and to m_strSrcFilePath, which activation actually uses.
                 // Cancelling the dialog changes neither.
                 LicFile.Filter = "Licences File(*.Lic)|*.lic";
                 DialogResult result = LicFile.ShowDialog();
                if (result == DialogResult.OK)
                {
                    txtBxFullLicensePath.Text = LicFile.FileName.ToString();
					m_strSrcFilePath = LicFile.FileName.ToString();
                }
				
			}
			catch(Exception ex)
			{
				m_objLogFile.LogError(m_strClassName,"BtnBrowse_Click",ex);
			}
		}
		
		private bool CheckLicenseFileDetails(string p_FilePath)
		{
			// Compares company and product joined by one space with the product name
			// SysLicenseUtil reads from the file; company "Co" and product "Prod" must match "Co
			// Prod" exactly. On a mismatch it shows an alert and returns false, so nothing is
			// deleted or copied.
			if((MailExaminer.Classes.MessageClass.str_CompanyName + " " + MailExaminer.Classes.MessageClass.str_ProductName)!= SysLicenseUtil.GetProductName(p_FilePath))
			{
				 SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName, 
					                              "Invalid license.", SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.IMPORTANT);
                return false;
			}
			return true;
			
		}
		
		 /// <summary>
		 /// Takes no path argument; btnActivate_Click calls it only after the old .Lic files are
		 /// deleted and the chosen one is copied into the application directory.
		 /// </summary>
		 internal LicenseStatus CheckLicenseStatus()
        {           
            return SysLicenseUtil.GetLicenseStatus();           
        }
		
		private void btnActivate_Click(object sender, System.EventArgs e)
		{
			// Computed before the mode is checked, so both modes use it. The target keeps the
			// source's base name with a .Lic extension in the executable's directory;
			// C:\Downloads\key.lic becomes <app dir>\key.Lic, and the mailed attachment gets the
			// same name.
			string m_FormatName = Path.GetFileNameWithoutExtension(m_strSrcFilePath);
			string m_targetPath = Path.Combine(m_ExeApplictionPath,m_FormatName  + ".Lic");
			try 
			{
				
				if(rdBtnRegisterLic.Checked)
				{
					if(string.IsNullOrEmpty(m_strSrcFilePath))
					{
						SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,MessageClass.constants.UTIL_MSG_SELECT_LICENSE_FILE, 
						                                     SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
						return;
					}
					else
					{
						if(CheckLicenseFileDetails(m_strSrcFilePath))
						{
							// Old licenses are removed first; File.Copy with overwrite true then
							// places the file even if one of that name is still there.
							this.FindAndDeleteLicense();
							File.Copy(m_strSrcFilePath,m_targetPath,true);
							// Any status other than Registered clears ActivalteLic and shows an
							// invalid-license alert. Once the product-name check has passed, the
							// form closes on either outcome; if that check fails, the form stays
							// open.
							LicenseStatus m_Status = this.CheckLicenseStatus();
							if(m_Status != LicenseStatus.Registered)
							{
								MessageClassLic.ActivalteLic = false;
								SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, "Invalid license.", 
								                                 SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
								
							}
							else if(m_Status == LicenseStatus.Registered)
							{
								MessageClassLic.ActivalteLic = true;
								SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_LICENSE_REGISTERED_SUCCESSFULLY, 
						                                     SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.IMPORTANT);
								
							}
							this.Close();
						}
					}	
				}
				else if(rbtGetLicensFile.Checked)
				{
                    string m_ToAddress=null;
                    string m_CCAddress=null;
					m_strPurcaseOrderID = txtBoxPurchaseOrderID.Text;
					m_strPurchaseEmailIId = TxtBoxPurchaseEmailID.Text;
					// The file path, order ID and email must all be non-empty; otherwise only the
					// enter-all-details alert appears and nothing is sent.
					if(!string.IsNullOrEmpty(m_strSrcFilePath) && !string.IsNullOrEmpty(m_strPurcaseOrderID) && !string.IsNullOrEmpty(m_strPurchaseEmailIId ))
					{
						MailMessage mail = new MailMessage();
						SmtpClient SmtpServer = new SmtpClient();
						try 
						{
							//---------------------------------------From Address-----------------------------------------							
							mail.From = new MailAddress(MessageClassLic.FromAddress, "License Info");
							//---------------------------------------To Address--------------------------------------------
							if(m_TestBuild)
							{
								m_ToAddress = MessageClassLic.ToAddress_Testing;
							}
							else
							{
								m_ToAddress = MessageClassLic.ToAddress_Release;
							}
							char[] delimiter = new char[] { ',' };
							String[] m_ToEmails= m_ToAddress.Split(delimiter);
							for(int i=0; i<m_ToEmails.Length; i++)
							{
								try 
								{
									mail.To.Add(new MailAddress(m_ToEmails[i]));	
								} catch (Exception ex) {
									m_objLogFile.LogError(m_strClassName,"btnActivate_Click",ex);
								}
								
							}
							
							
							//---------------------------------------CC Address--------------------------------------------
							
							if(m_TestBuild)
							{
								m_CCAddress = MessageClassLic.CCAddress_Testing;
							}
							else
							{
								m_CCAddress = MessageClassLic.CCAddress_Release;
							}
							// CC uses the same delimiter and the same skip-on-error rule, with
							// m_TestBuild again picking the list.
							String[] m_CCEmails= m_CCAddress.Split(delimiter);
							for(int i=0; i<m_CCEmails.Length; i++)
							{
								try 
								{
									mail.CC.Add(new MailAddress(m_CCEmails[i]));	
								} catch (Exception ex) {
									m_objLogFile.LogError(m_strClassName,"btnActivate_Click",ex);
								}
								
							}
							
							
							
							
							
							mail.Subject = MessageClassLic.Subject;
							mail.IsBodyHtml = false;
							mail.Body = ( MessageClassLic.BodyMessage + "Email ID :" + m_strPurchaseEmailIId + "\n" + "Order ID : " + m_strPurcaseOrderID);
							
							
							// The stream is closed only after Send returns, because the attachment
							// reads from it while the message is sent.
							FileStream fstrm = new FileStream(m_strSrcFilePath, FileMode.Open, FileAccess.Read);
							string mtype = "application/octet-stream";
							System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(fstrm, m_FormatName  + ".Lic",mtype);
							mail.Attachments.Add(attachment);
							
							// Any exception from building or sending the message falls to the
							// inner catch, which logs it and shows the unable-to-send alert
							// instead of the success message.
							SmtpServer.Host = MessageClassLic.SmtpHostName;
							SmtpServer.Port = 25;
							SmtpServer.Credentials = new NetworkCredential(MessageClassLic.FromAddress, MessageClassLic.Password); 
							SmtpServer.EnableSsl = true;
							SmtpServer.Send(mail);
							
							if (fstrm !=null) 
							{
								fstrm.Close();
								fstrm = null;
							}
							
							SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,MessageClass.constants.UTIL_MSG_WILL_GET_LICENSE_AFTER_VERIFICATION,
							                                     SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.IMPORTANT);

						} catch (Exception ex) {
							m_objLogFile.LogError(m_strClassName,"btnActivate_Click",ex);
							SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,MessageClass.constants.UTIL_MSG_UNABLE_TO_SEND_DEMO_LICENSE_FILE, 
						                                     SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.STOP);
							
						}
					}
					else
					{
						SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,MessageClass.constants.UTIL_MSG_ENTER_ALL_DETAILS, 
						                                     SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
					}
				}
				
			} catch (Exception ex) {
				m_objLogFile.LogError(m_strClassName,"btnActivate_Click",ex);
			}
		}
		
		//Method to find and delete license only when installing a new full version license.
		private void FindAndDeleteLicense()
		{
			try 
			{
				// Searches only the top level of the executable's directory. An exception stops
				// the loop and later files remain; it is logged, not rethrown, so the caller still
				// copies.
				string[] filePaths = Directory.GetFiles(m_ExeApplictionPath, "*.Lic", SearchOption.TopDirectoryOnly);
				foreach (string item in filePaths)
				{
					File.Delete(item);
				}
			} catch (Exception ex) {
				m_objLogFile.LogError(m_strClassName,"FindAndDeleteLicense",ex);
			}

		}
		
		//Method to Show the Alert MessageBox Please Don't Write any Code into This Method
		private DialogResult UtilShowAlert(string p_strMessage, SysFramework.Tools.Choice p_objChoice, SysFramework.Tools.IconType p_objIcon)
		{
			string strMethodName = "UtilShowAlert";
			// Returned if ShowAlert throws, so callers always get a DialogResult.
			DialogResult strCheck = DialogResult.OK;
			try
			{
				strCheck = SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
				                                                p_strMessage, p_objChoice, p_objIcon);
			} catch (Exception ex) {
				m_objLogFile.LogError(m_strClassName,strMethodName,ex);
			}
			return strCheck;
		}
		
		private string GetLicenseFile()
		{
			string m_strFilePath = null;
			try 
			{
				// Same directory as m_ExeApplictionPath. The loop overwrites m_strFilePath on each
				// pass, so the result is the last path returned; it stays null when no .Lic file
				// exists or the search throws.
				string[] filePaths = Directory.GetFiles(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "*.Lic", SearchOption.TopDirectoryOnly);
				if(filePaths != null)
				{
					for(int i = 0; i < filePaths.Length; i++)
					{
						m_strFilePath = filePaths[i].ToString();
					}
				}
			}
			catch(Exception ex) 
			{
				m_objLogFile.LogError(m_strClassName,"GetLicenseFile",ex);
			}
			return m_strFilePath;
		}
		
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Only Yes sets CancelClicked and closes the form; No leaves the dialog and its
				// inputs untouched.
				if(DialogResult.Yes == SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
				                                                            MessageClass.constants.UTIL_MSG_CANCEL_CURRENT_ACTIVITY, 
				                                                            SysFramework.Tools.Choice.YESNO, SysFramework.Tools.IconType.QUESTION))
				{
					CancelClicked = true;
					this.Close();
				}
				else
				{
					return;
				}
			} catch (Exception ex) {
				m_objLogFile.LogError(m_strClassName,"btnCancel_Click",ex);
			}
		}
		
		/// <summary>
		/// Runs on every change of this button's checked state, since Checked is not tested. It
		/// replaces m_strSrcFilePath with the found .Lic file, or with null when none exists; in
		/// that case Activate later shows the enter-all-details alert.
		/// </summary>
		private void rbtGetLicensFile_CheckedChanged(object sender, System.EventArgs e)
		{
			try 
			{
				this.txtBxFullLicensePath.Enabled = false;
				this.BtnBrowse.Enabled = false;
				this.TxtBoxPurchaseEmailID.Enabled = true;
				this.txtBoxPurchaseOrderID.Enabled = true;
				
				m_strSrcFilePath = GetLicenseFile();
				
				if(!string.IsNullOrEmpty(m_strSrcFilePath))
				{
					this.txtBoxDemoLicenseFilePath.Text = m_strSrcFilePath;
				}
				else 
				{
					this.txtBoxDemoLicenseFilePath.Text = "Unable to find license file.";
				}
			}
			catch(Exception ex) 
			{
				m_objLogFile.LogError(m_strClassName,"rbtGetLicensFile_CheckedChanged",ex);
			}
		}
		
		/// <summary>
		/// Restores register-mode enablement but leaves m_strSrcFilePath as it was, so a path found
		/// in get-license mode stays in effect until Browse picks another.
		/// </summary>
		private void rdBtnRegisterLic_CheckedChanged(object sender, System.EventArgs e)
		{
			try 
			{
				txtBxFullLicensePath.Enabled = true;
				BtnBrowse.Enabled = true;
				TxtBoxPurchaseEmailID.Enabled = false;
				txtBoxPurchaseOrderID.Enabled = false;
				txtBoxDemoLicenseFilePath.Text = null;
			} 
			catch(Exception ex) 
			{
				m_objLogFile.LogError(m_strClassName,"rbtGetLicensFile_CheckedChanged",ex);
			}
		}
		
		/// <summary>
		/// InitializeComponent sets rdBtnRegisterLic.Checked before attaching its CheckedChanged
		/// handler, so that handler never runs for the initial state; this Load handler applies
		/// register-mode enablement instead.
		/// </summary>
		private void SysActivation_Load(object sender, System.EventArgs e)
		{
			try 
			{
				if(rdBtnRegisterLic.Checked == true)
				{
					this.txtBxFullLicensePath.Enabled = true;
					this.BtnBrowse.Enabled = true;
					this.TxtBoxPurchaseEmailID.Enabled = false;
					this.txtBoxPurchaseOrderID.Enabled = false;
					txtBoxDemoLicenseFilePath.Text = null;
				}
			}
			catch(Exception ex) 
			{
				m_objLogFile.LogError(m_strClassName,"SysActivation_Load",ex);
			}
		}
		
		private void SysActivation_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			
		}
		
		private void SysActivation_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			
		}
		
		
		//Component overrides dispose to clean up the component list.
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			// components is released only when disposing is true, before the base Form disposes
			// its own resources.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(SysActivation));
			this.tableLayOutMain = new System.Windows.Forms.TableLayoutPanel();
			this.PanelTop = new System.Windows.Forms.Panel();
			this.LbleDemoLicensPath = new System.Windows.Forms.Label();
			this.lbleFullVerLicenPath = new System.Windows.Forms.Label();
			this.txtBoxDemoLicenseFilePath = new System.Windows.Forms.TextBox();
			this.txtBxFullLicensePath = new System.Windows.Forms.TextBox();
			this.lbleOrderID = new System.Windows.Forms.Label();
			this.txtBoxPurchaseOrderID = new System.Windows.Forms.TextBox();
			this.rdBtnRegisterLic = new System.Windows.Forms.RadioButton();
			this.lblPurchaseEmailID = new System.Windows.Forms.Label();
			this.TxtBoxPurchaseEmailID = new System.Windows.Forms.TextBox();
			this.rbtGetLicensFile = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.BtnBrowse = new System.Windows.Forms.Button();
			this.PanelMiddle = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnActivate = new System.Windows.Forms.Button();
			this.tableLayOutMain.SuspendLayout();
			this.PanelTop.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.PanelMiddle.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayOutMain
			// 
			this.tableLayOutMain.BackColor = System.Drawing.Color.Transparent;
			this.tableLayOutMain.BackgroundImage = MailExaminer.Properties.Resources.control_back;
			this.tableLayOutMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.tableLayOutMain.ColumnCount = 1;
			this.tableLayOutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayOutMain.Controls.Add(this.PanelTop, 0, 0);
			this.tableLayOutMain.Controls.Add(this.PanelMiddle, 0, 1);
			this.tableLayOutMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayOutMain.Location = new System.Drawing.Point(0, 0);
			this.tableLayOutMain.Name = "tableLayOutMain";
			this.tableLayOutMain.RowCount = 2;
			this.tableLayOutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayOutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayOutMain.Size = new System.Drawing.Size(658, 316);
			this.tableLayOutMain.TabIndex = 0;
			// 
			// PanelTop
			// 
			this.PanelTop.Controls.Add(this.LbleDemoLicensPath);
			this.PanelTop.Controls.Add(this.lbleFullVerLicenPath);
			this.PanelTop.Controls.Add(this.txtBoxDemoLicenseFilePath);
			this.PanelTop.Controls.Add(this.txtBxFullLicensePath);
			this.PanelTop.Controls.Add(this.lbleOrderID);
			this.PanelTop.Controls.Add(this.txtBoxPurchaseOrderID);
			this.PanelTop.Controls.Add(this.rdBtnRegisterLic);
			this.PanelTop.Controls.Add(this.lblPurchaseEmailID);
			this.PanelTop.Controls.Add(this.TxtBoxPurchaseEmailID);
			this.PanelTop.Controls.Add(this.rbtGetLicensFile);
			this.PanelTop.Controls.Add(this.groupBox1);
			this.PanelTop.Location = new System.Drawing.Point(0, 0);
			this.PanelTop.Margin = new System.Windows.Forms.Padding(0);
			this.PanelTop.Name = "PanelTop";
			this.PanelTop.Size = new System.Drawing.Size(654, 276);
			this.PanelTop.TabIndex = 0;
			// 
			// LbleDemoLicensPath
			// 
			this.LbleDemoLicensPath.AutoSize = true;
			this.LbleDemoLicensPath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.LbleDemoLicensPath.Location = new System.Drawing.Point(75, 231);
			this.LbleDemoLicensPath.Name = "LbleDemoLicensPath";
			this.LbleDemoLicensPath.Size = new System.Drawing.Size(137, 14);
			this.LbleDemoLicensPath.TabIndex = 11;
			this.LbleDemoLicensPath.Text = "Demo License File Path:";
			// 
			// lbleFullVerLicenPath
			// 
			this.lbleFullVerLicenPath.AutoSize = true;
			this.lbleFullVerLicenPath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lbleFullVerLicenPath.Location = new System.Drawing.Point(33, 44);
			this.lbleFullVerLicenPath.Name = "lbleFullVerLicenPath";
			this.lbleFullVerLicenPath.Size = new System.Drawing.Size(179, 14);
			this.lbleFullVerLicenPath.TabIndex = 3;
			this.lbleFullVerLicenPath.Text = "Select the Full version License :";
			// 
			// txtBoxDemoLicenseFilePath
			// 
			this.txtBoxDemoLicenseFilePath.BackColor = System.Drawing.Color.White;
			this.txtBoxDemoLicenseFilePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtBoxDemoLicenseFilePath.Location = new System.Drawing.Point(222, 227);
			this.txtBoxDemoLicenseFilePath.Name = "txtBoxDemoLicenseFilePath";
			this.txtBoxDemoLicenseFilePath.ReadOnly = true;
			this.txtBoxDemoLicenseFilePath.Size = new System.Drawing.Size(373, 22);
			this.txtBoxDemoLicenseFilePath.TabIndex = 10;
			// 
			// txtBxFullLicensePath
			// 
			this.txtBxFullLicensePath.BackColor = System.Drawing.Color.White;
			this.txtBxFullLicensePath.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtBxFullLicensePath.Location = new System.Drawing.Point(55, 71);
			this.txtBxFullLicensePath.Name = "txtBxFullLicensePath";
			this.txtBxFullLicensePath.ReadOnly = true;
			this.txtBxFullLicensePath.Size = new System.Drawing.Size(495, 22);
			this.txtBxFullLicensePath.TabIndex = 2;
			// 
			// lbleOrderID
			// 
			this.lbleOrderID.AutoSize = true;
			this.lbleOrderID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lbleOrderID.Location = new System.Drawing.Point(42, 191);
			this.lbleOrderID.Name = "lbleOrderID";
			this.lbleOrderID.Size = new System.Drawing.Size(171, 14);
			this.lbleOrderID.TabIndex = 9;
			this.lbleOrderID.Text = "Enter The Purchase Order ID:";
			// 
			// txtBoxPurchaseOrderID
			// 
			this.txtBoxPurchaseOrderID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.txtBoxPurchaseOrderID.Location = new System.Drawing.Point(223, 187);
			this.txtBoxPurchaseOrderID.Name = "txtBoxPurchaseOrderID";
			this.txtBoxPurchaseOrderID.Size = new System.Drawing.Size(373, 22);
			this.txtBoxPurchaseOrderID.TabIndex = 8;
			// 
			// rdBtnRegisterLic
			// 
			this.rdBtnRegisterLic.AutoSize = true;
			this.rdBtnRegisterLic.Checked = true;
			this.rdBtnRegisterLic.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.rdBtnRegisterLic.Location = new System.Drawing.Point(12, 21);
			this.rdBtnRegisterLic.Name = "rdBtnRegisterLic";
			this.rdBtnRegisterLic.Size = new System.Drawing.Size(124, 18);
			this.rdBtnRegisterLic.TabIndex = 0;
			this.rdBtnRegisterLic.TabStop = true;
			this.rdBtnRegisterLic.Text = "Register License";
			this.rdBtnRegisterLic.UseVisualStyleBackColor = true;
			this.rdBtnRegisterLic.CheckedChanged += new System.EventHandler(this.rdBtnRegisterLic_CheckedChanged);
			// 
			// lblPurchaseEmailID
			// 
			this.lblPurchaseEmailID.AutoSize = true;
			this.lblPurchaseEmailID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.lblPurchaseEmailID.Location = new System.Drawing.Point(14, 150);
			this.lblPurchaseEmailID.Name = "lblPurchaseEmailID";
			this.lblPurchaseEmailID.Size = new System.Drawing.Size(198, 14);
			this.lblPurchaseEmailID.TabIndex = 7;
			this.lblPurchaseEmailID.Text = "Enter The Purchase Email Address:";
			// 
			// TxtBoxPurchaseEmailID
			// 
			this.TxtBoxPurchaseEmailID.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.TxtBoxPurchaseEmailID.Location = new System.Drawing.Point(222, 146);
			this.TxtBoxPurchaseEmailID.Name = "TxtBoxPurchaseEmailID";
			this.TxtBoxPurchaseEmailID.Size = new System.Drawing.Size(373, 22);
			this.TxtBoxPurchaseEmailID.TabIndex = 6;
			// 
			// rbtGetLicensFile
			// 
			this.rbtGetLicensFile.AutoSize = true;
			this.rbtGetLicensFile.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.rbtGetLicensFile.Location = new System.Drawing.Point(16, 113);
			this.rbtGetLicensFile.Name = "rbtGetLicensFile";
			this.rbtGetLicensFile.Size = new System.Drawing.Size(117, 18);
			this.rbtGetLicensFile.TabIndex = 4;
			this.rbtGetLicensFile.TabStop = true;
			this.rbtGetLicensFile.Text = "Get License File";
			this.rbtGetLicensFile.UseVisualStyleBackColor = true;
			this.rbtGetLicensFile.CheckedChanged += new System.EventHandler(this.rbtGetLicensFile_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.BtnBrowse);
			this.groupBox1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.groupBox1.ForeColor = System.Drawing.Color.MediumBlue;
			this.groupBox1.Location = new System.Drawing.Point(4, 0);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(650, 273);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Select Option";
			// 
			// BtnBrowse
			// 
			this.BtnBrowse.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.BtnBrowse.ForeColor = System.Drawing.SystemColors.ControlText;
			this.BtnBrowse.Location = new System.Drawing.Point(561, 70);
			this.BtnBrowse.Name = "BtnBrowse";
			this.BtnBrowse.Size = new System.Drawing.Size(75, 23);
			this.BtnBrowse.TabIndex = 1;
			this.BtnBrowse.Text = "Browse";
			this.BtnBrowse.UseVisualStyleBackColor = true;
			this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
			// 
			// PanelMiddle
			// 
			this.PanelMiddle.BackgroundImage = MailExaminer.Properties.Resources.back3;
			this.PanelMiddle.Controls.Add(this.btnCancel);
			this.PanelMiddle.Controls.Add(this.btnActivate);
			this.PanelMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelMiddle.Location = new System.Drawing.Point(0, 276);
			this.PanelMiddle.Margin = new System.Windows.Forms.Padding(0);
			this.PanelMiddle.Name = "PanelMiddle";
			this.PanelMiddle.Size = new System.Drawing.Size(658, 40);
			this.PanelMiddle.TabIndex = 1;
			// 
			// btnCancel
			// 
			this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnCancel.Location = new System.Drawing.Point(323, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 27);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnActivate
			// 
			this.btnActivate.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnActivate.Location = new System.Drawing.Point(232, 8);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(75, 27);
			this.btnActivate.TabIndex = 11;
			this.btnActivate.Text = "Activate";
			this.btnActivate.UseVisualStyleBackColor = true;
			this.btnActivate.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// SysActivation
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = MailExaminer.Properties.Resources.control_back;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.ClientSize = new System.Drawing.Size(658, 316);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayOutMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SysActivation";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "License Activation";
			this.Load += new System.EventHandler(this.SysActivation_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SysActivation_FormClosed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SysActivation_FormClosing);
			this.tableLayOutMain.ResumeLayout(false);
			this.PanelTop.ResumeLayout(false);
			this.PanelTop.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.PanelMiddle.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.TableLayoutPanel tableLayOutMain;
		private System.Windows.Forms.Panel PanelTop;
		private System.Windows.Forms.Panel PanelMiddle;
		private System.Windows.Forms.Button BtnBrowse;
		private System.Windows.Forms.RadioButton rdBtnRegisterLic;
		private System.Windows.Forms.Label lbleFullVerLicenPath;
		private System.Windows.Forms.TextBox txtBxFullLicensePath;
		private System.Windows.Forms.Label lbleOrderID;
		private System.Windows.Forms.TextBox txtBoxPurchaseOrderID;
		private System.Windows.Forms.Label lblPurchaseEmailID;
		private System.Windows.Forms.TextBox TxtBoxPurchaseEmailID;
		/// <summary>
		/// Both radio buttons sit directly in PanelTop, not in groupBox1, which holds only
		/// BtnBrowse; sharing one parent is what makes checking one uncheck the other.
		/// </summary>
		private System.Windows.Forms.RadioButton rbtGetLicensFile;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnActivate;
		private System.Windows.Forms.Label LbleDemoLicensPath;
		private System.Windows.Forms.TextBox txtBoxDemoLicenseFilePath;
		private System.Windows.Forms.GroupBox groupBox1;
	}
}

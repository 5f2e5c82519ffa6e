/*
 * Handles the form's menu and toolbar commands: language and font changes, mail settings,
 * importing a review file, enabling New Case, and showing or hiding toolbar items. It also
 * cascades check state in the search tree, drives the contact list from the contact tree, and runs
 * the closing sequence. Closing saves font and language, asks for confirmation, and then, if a
 * case is loaded, saves it and serializes checked nodes on a worker thread before deleting
 * temporary files and ending the process. Label updates from other threads are marshalled back to
 * the UI thread. Most handlers catch every exception and only log it, so a failure never reaches
 * the user.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using System.Threading;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using Logger;
using SYSLocalLibrary;
using SysFramework.Tools.SysTreeView;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;

using MailExaminer.Classes;

#region -- License API Imports --
using SysLicensGeneration;
#endregion

using TORTEZA.SysMessagingItems;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        #region -- Control Handlers --

        #region Click Events

        /// <summary>
        /// Apply the Japanese language
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void jaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Any exception from applying or saving the language is logged, and the success alert
            // is then not shown.
            try
            {
                //Change app to Japanese
                ApplyLanguage("ja");

                // Persists whatever MessageClass.str_SelectedLanguage holds once ApplyLanguage has
                // run.
                m_objBusinessLogic.SaveAppliedLanguage(MessageClass.str_SelectedLanguage);

                UtilShowAlert(MessageClass.constants.UTIL_MSG_LANGUAGE_APPLIED_SUCCESSFULLY, Choice.OK, IconType.Information);
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "jaJapneseToolStripMenuItem_Click", Exp);
            }
        }

        /// <summary>
        /// Close this form
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonExit_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so the Exit button goes through the same confirmation and
            // cleanup as closing the window.
            Close();
        }

        /// <summary>
        /// Event triggered when clicked on Add item in File menu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void addFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forwards to the toolbar handler so the File menu and the toolbar add files the same
            // way.
            toolStrip_AddFile_Click(sender, e);
        }

        #endregion

        #region Form events

        /// <summary>
        /// This method will be triggered on closing the form.
        /// Performs cleanup operations, serializes the checked items / reviewed nodes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutlookView_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Font and language are saved before any prompt, so they persist even when the
                // user then cancels the close.
                m_objBusinessLogic.SaveAppliedFont(m_font);
                m_objBusinessLogic.SaveAppliedLanguage(MessageClass.str_SelectedLanguage);

                // The simple name of the executing assembly is used to find the process to end
                // after cleanup.
                string ProcessNameToKill = Assembly.GetExecutingAssembly().GetName().Name;

                //If there is any data loaded in the application
                if (trvFolder != null && trvFolder.Nodes.Count > 0)
                {
                    //Show Alert
                    DialogResult result = UtilShowAlert(MessageClass.constants.UTIL_MSG_CLOSE_APP, Choice.YESNO, IconType.Information);
                    // With a case loaded, No cancels the close and nothing below this point runs
                    // for this attempt.
                    if (result == DialogResult.No)
                    {
                        //Cancel closing operation
                        e.Cancel = true;
                        return;
                    }
                    else
                    {
                        try
                        {
                            // The case is saved first, then the checked nodes are serialized.
                            // Temporary files are deleted only after both calls return.
                            SaveCase();
                            // Blocks until the worker thread signals m_CaseSavedEvent, which it
                            // does whether or not serialization succeeds.
                            SerializeCheckedTreeNodes();

                            //Continue with the closing operation
                            e.Cancel = false;

                            // If SaveCase or the serialization wait throws, this line is skipped:
                            // temporary files stay and the process is not ended here.
                            DeleteTemporaryCaseFilesAndKillProcess(ProcessNameToKill);
                        }
                        catch (Exception Exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "OutlookView_FormClosing", Exp);
                        }
                    }
                }
                else
                {
                    // With nothing loaded, the license check runs before the user is asked. For an
                    // invalid, expired, missing or overused license, the kill calls are made
                    // without a prompt.
                    try
                    {
                        //If License is expired, invalid or overused
                        KillProcessIfLicenseIsExpiredOrInvalid(ProcessNameToKill);
                    }
                    catch (Exception Ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "OutlookView_FormClosing", "License Status", Ex);
                    }

                    //Show Alert
                    DialogResult result = UtilShowAlert(MessageClass.constants.UTIL_MSG_CLOSE_APP, Choice.YESNO, IconType.Question);
                    // Yes runs the same temp-file cleanup and process end as the loaded-case path,
                    // but with no case save or serialization.
                    if (result == DialogResult.Yes)
                    {
                        //Continue with the closing operation
                        e.Cancel = false;

                        // Reached only when the tree is empty, so there are no checked nodes to
                        // serialize first.
                        DeleteTemporaryCaseFilesAndKillProcess(ProcessNameToKill);
                    }
                    else
                    {
                        //Cancel closing operation
                        e.Cancel = true;
                    }
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "OutlookView_FormClosing", Exp);
            }
        }

        /// <summary>
        /// Save notes, category details on closing
        /// </summary>
        private void SerializeCheckedTreeNodes()
        {
            try
            {
                // The serialization runs on a new thread. The UI thread then waits on
                // m_CaseSavedEvent, so the form stays blocked until the worker calls Set.
                Thread thread = new Thread(new ThreadStart(SerializeCheckedTreeNodesList));
                thread.Start();
                // The wait has no timeout: if the worker never set the event, closing would hang
                // here.
                m_CaseSavedEvent.WaitOne();
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeCheckedTreeNodesList", Ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on the thread started by SerializeCheckedTreeNodes. The event is set after
        /// serialization and clearing finish; on an exception it is logged and the event is
        /// still set.
        /// </summary>
        private void SerializeCheckedTreeNodesList()
        {
            try
            {
                // Serialize the case bin file
                m_objBusinessLogic.SerializeCheckedTreeNodesList();
                // Export data structures are cleared only after serialization succeeds. If
                // serialization throws, clearing is skipped.
                m_objBusinessLogic.ClearExportDataStructures();

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SerializeCheckedTreeNodesList", Ex);
            }
            finally
            {
                // Setting the event in finally releases the waiting UI thread on both success and
                // failure.
                m_CaseSavedEvent.Set();
            }
        }

        /// <summary>
        /// Kill the process, if signed product's license is expired
        /// </summary>
        /// <param name="ProcessNameToKill"></param>
        private static void KillProcessIfLicenseIsExpiredOrInvalid(string ProcessNameToKill)
        {
            try
            {
                // Only INVALID, EXPIRED, MISSING and OVERUSED lead to the kill calls. Every other
                // status returns without action.
                LicenseStatus nLicenseStatus = SysLicenseUtil.GetLicenseStatus();
                switch (nLicenseStatus)
                {
                    case LicenseStatus.INVALID:
                    case LicenseStatus.EXPIRED:
                    case LicenseStatus.MISSING:
                    case LicenseStatus.OVERUSED:
                        // Both kill calls are made in sequence. If the first throws, the second is
                        // skipped and the exception is logged.
                        SysUtil.FindAndKillProcess(ProcessNameToKill);
                        KillProcess(ProcessNameToKill);
                        break;

                    default:
                        //License is valid
                        return;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "KillProcessIfLicenseIsExpiredOrInvalid", Ex);
            }
        }

        /// <summary>
        /// Delete temporary files and close process
        /// </summary>
        /// <param name="ProcessNameToKill"></param>
        private void DeleteTemporaryCaseFilesAndKillProcess(string ProcessNameToKill)
        {
            // Each step runs only if the one before it did not throw. For example, a failure
            // deleting temporary files means neither kill call is made.
            try
            {
                //Delete the files in Temp folder
                m_objBusinessLogic.DeleteTemporaryCaseFiles();

                //Kill the process if it is still running
                SysUtil.FindAndKillProcess(ProcessNameToKill);

                //Kill the process
                KillProcess(ProcessNameToKill);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteTemporaryCaseFilesAndKillProcess", Ex);
            }
        }

        #endregion

        private void toolStripButton_AddFile_Click(object sender, EventArgs e)
        {
            toolStrip_AddFile_Click(sender, e);
        }

        /// <summary>
        /// Delegate method to update total files count
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="count"></param>
        private void SetTotalFilesCountInUI(Label lbl, string count)
        {
            try
            {
                // Off the UI thread, the call re-enters itself through Invoke, which blocks the
                // caller until the label has been updated.
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateLabelValue(SetTotalFilesCountInUI), new object[] { lbl, count });
                }
                else
                {
                    // The count string is parsed as a 64-bit integer before formatting. A null
                    // string becomes 0, and non-numeric text throws FormatException, which is
                    // logged. For example, "1234" is passed to GetNumberInFormat as 1234.
                    lbl.Text = m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(count));
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetTotalFilesCountInUI", Exp);
            }
        }

        /// <summary>
        /// Method to update the status of uploaded or currently uploading file
        /// </summary>
        /// <param name="lbl"></param>
        /// <param name="FileName"></param>
        private void SetCurrentlySelectedFileNameInUI(Label lbl, string FileName)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Unlike the count setter, this uses BeginInvoke, so a worker reporting file
                    // names is not held up waiting for the UI thread.
                    this.BeginInvoke(new UpdateLabelValue(SetCurrentlySelectedFileNameInUI), new object[] { lbl, FileName });
                }
                else
                {
                    lbl.Text = FileName;
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetTotalFilesCountInUI", Exp);
            }
        }

        /// <summary>
        /// Get blank case id and case name data table
        /// </summary>
        /// <returns></returns>
        internal DataTable GetBlankCaseNameAndIDDataTable()
        {
            // The result always has zero rows. On an exception the table is returned with whatever
            // columns had been added by then.
            DataTable dt = new DataTable();

            try
            {
                dt = new DataTable();
                // Both columns are typed string: first the case name, then the case ID, in that
                // order.
                DataColumn dc = new DataColumn();

                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = MessageClass.constants.CaseNameAndIDDTCols.CASE_NAME;
                dt.Columns.Add(dc);

                dc = new DataColumn();
                dc.DataType = System.Type.GetType("System.String");
                dc.ColumnName = MessageClass.constants.CaseNameAndIDDTCols.CASE_ID;
                dt.Columns.Add(dc);
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetBlankCaseNameAndIDDataTable", Exp);
            }

            // Callers always get a non-null table, because dt is assigned before the try.
            return dt;
        }

        /// <summary>
        /// Get Mail Settings From config file
        /// </summary>
        private void GetMailSettingsFromConfigFile()
        {
            try
            {
                // Reads through the cached ConfigurationSettings.AppSettings and fills the shared
                // MessageClass.MailSetting values. A missing key leaves its field null.
                MessageClass.MailSetting.SMTPServer = ConfigurationSettings.AppSettings["SMTPServer"];
                MessageClass.MailSetting.SenderEmailAddress = ConfigurationSettings.AppSettings["SendersEmailAddress"];
                // The stored password goes through UnprotectMailPassword, so both encrypted and
                // older plain-text values load.
                MessageClass.MailSetting.Password = UnprotectMailPassword(ConfigurationSettings.AppSettings["Password"]);
                MessageClass.MailSetting.Port = ConfigurationSettings.AppSettings["Port"];
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetMailSettingsFromConfigFile", Exp);
            }
        }

        /// <summary>
        /// The mail password as the config file keeps it: encrypted for the current user (DPAPI), in base64.
        /// </summary>
        private static string ProtectMailPassword(string p_strPassword)
        {
            // Null or empty passwords are returned unchanged, so an empty password is stored as
            // empty rather than encrypted.
            if (string.IsNullOrEmpty(p_strPassword))
            {
                return p_strPassword;
            }
            // DPAPI with CurrentUser scope ties the ciphertext to the Windows user who saved it.
            // The bytes are then base64-encoded so they fit in a config string.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(p_strPassword), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The mail password from the config file. A value that does not decrypt (one saved before the password was
        /// kept encrypted) is read as it stands.
        /// </summary>
        private static string UnprotectMailPassword(string p_strValue)
        {
            try
            {
                // Base64 decoding and DPAPI decryption must both succeed for the decrypted text to
                // be returned.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(p_strValue), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                // Any failure returns the input as is. Examples include plain text that is not
                // valid base64, null input, or ciphertext made by another Windows user. In that
                // last case the base64 text itself becomes the password.
                return p_strValue;
            }
        }

        /// <summary>
        /// Mail Settings configure event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mailSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the executable's configuration from disk, so values saved earlier in this
                // session are seen, unlike the cached AppSettings reader.
                Configuration MailSettings = System.Configuration.ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);

                if (MailSettings.AppSettings.Settings["SMTPServer"] != null)
                {
                    // Each key present in the file overwrites the shared MailSetting field. An
                    // absent key leaves the field's current value as the dialog's starting value.
                    MessageClass.MailSetting.SMTPServer = Convert.ToString(MailSettings.AppSettings.Settings["SMTPServer"].Value);
                }

                if (MailSettings.AppSettings.Settings["SendersEmailAddress"] != null)
                {
                    MessageClass.MailSetting.SenderEmailAddress = Convert.ToString(MailSettings.AppSettings.Settings["SendersEmailAddress"].Value);
                }

                if (MailSettings.AppSettings.Settings["Password"] != null)
                {
                    MessageClass.MailSetting.Password = UnprotectMailPassword(Convert.ToString(MailSettings.AppSettings.Settings["Password"].Value));
                }

                if (MailSettings.AppSettings.Settings["Port"] != null)
                {
                    MessageClass.MailSetting.Port = Convert.ToString(MailSettings.AppSettings.Settings["Port"].Value);
                }

                //Loads mail setting user control
                MailSettings mailsetting = new MailSettings(MessageClass.MailSetting.SMTPServer,
                                                            MessageClass.MailSetting.SenderEmailAddress,
                                                            MessageClass.MailSetting.Password,
                                                            MessageClass.MailSetting.Port,
                                                            m_objSYSLocal,
                                                            m_objBusinessLogic,
                                                            m_font);
                // The dialog is modal. Everything below reads the shared MessageClass.MailSetting
                // values as they stand once it closes.
                mailsetting.ShowDialog();

                // On cancel, the function returns before validation or saving, so the config file
                // is left untouched.
                if (mailsetting.m_blCancel)
                {
                    return;
                }

                // Only the sender address is validated. The server, port and password are saved
                // without checks.
                if (!m_objBusinessLogic.validateEmailSyntax(MessageClass.MailSetting.SenderEmailAddress))
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_INVALID_ID, Choice.OK, IconType.Information);
                    // An invalid address clears all four shared settings, not just the address,
                    // and returns without writing the file.
                    MessageClass.MailSetting.SMTPServer = null;
                    MessageClass.MailSetting.SenderEmailAddress = null;
                    MessageClass.MailSetting.Port = null;
                    MessageClass.MailSetting.Password = null;

                    return;
                }

                // Each key is added when absent and overwritten when present, so one save covers
                // both a new config and an existing one.
                if (MailSettings.AppSettings.Settings["SMTPServer"] == null)
                {
                    MailSettings.AppSettings.Settings.Add("SMTPServer", MessageClass.MailSetting.SMTPServer);
                }
                else
                {
                    MailSettings.AppSettings.Settings["SMTPServer"].Value = MessageClass.MailSetting.SMTPServer;
                }

                if (MailSettings.AppSettings.Settings["SendersEmailAddress"] == null)
                {
                    MailSettings.AppSettings.Settings.Add("SendersEmailAddress", MessageClass.MailSetting.SenderEmailAddress);
                }
                else
                {
                    MailSettings.AppSettings.Settings["SendersEmailAddress"].Value = MessageClass.MailSetting.SenderEmailAddress;
                }

                if (MailSettings.AppSettings.Settings["Password"] == null)
                {
                    // The password is encrypted before it is written, so the file never holds it
                    // in plain text unless it is empty.
                    MailSettings.AppSettings.Settings.Add("Password", ProtectMailPassword(MessageClass.MailSetting.Password));
                }
                else
                {
                    MailSettings.AppSettings.Settings["Password"].Value = ProtectMailPassword(MessageClass.MailSetting.Password);
                }

                if (MailSettings.AppSettings.Settings["Port"] == null)
                {
                    MailSettings.AppSettings.Settings.Add("Port", MessageClass.MailSetting.Port);
                }
                else
                {
                    MailSettings.AppSettings.Settings["Port"].Value = MessageClass.MailSetting.Port;
                }

                // Modified mode writes only the settings changed in this object back to the
                // executable's config file.
                MailSettings.Save(ConfigurationSaveMode.Modified);

                UtilShowAlert(MessageClass.constants.UTIL_MSG_MAIL_SETTING_SUCCSSFULLY, Choice.OK, IconType.Information);
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "mailSettingsToolStripMenuItem_Click", Exp);
            }
        }

        private void monitorCPU_Click(object sender, EventArgs e)
        {
        }

        #region -- Toolstrip Options --

        /// <summary>
        /// Toolstrip Option: Activate the product
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripButtonActivate_Click(object sender, EventArgs e)
        {
            activateProductToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Toolstrip option Preview: Loading the Review file and displays it in Mail Novigation Panel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolStripMenuItem_ImportReview_Click(object sender, EventArgs e)
        {
            try
            {
                string p_strPath = string.Empty;
                string reviewFileError = "Unable to load review file.";

                OpenFileDialog ofdReview = new OpenFileDialog();

                // Set filter for file extension and default file extension 
                ofdReview.Filter = "Review files (*.rew)|*.rew";
                // The dialog has a single filter, so it shows only .rew files.
                ofdReview.FilterIndex = 2;
                ofdReview.RestoreDirectory = true;

                // Nothing happens if the user cancels the file dialog.
                if (DialogResult.OK == ofdReview.ShowDialog())
                {
                    p_strPath = ofdReview.FileName;

                    // On failure, the out parameter carries the reason, which is shown to the user
                    // and followed by a log entry and an early return.
                    if (!m_objBusinessLogic.DeserializeReviewFile(p_strPath, out reviewFileError))
                    {
                        UtilShowAlert(reviewFileError, Choice.OK, IconType.Error);
                        m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItem1_Click", "Unable to deserialize review file.");
                        return;
                    }

                    // The evidence grids are refreshed only when the current context string
                    // matches exactly. In other views the loaded review data is not pushed to any
                    // grid here.
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {
                        m_objEvidenceList.UpdateGridsWithReviewedFile();
                    }

                    UtilShowAlert("Review file loaded successfully.", Choice.OK, IconType.Information);
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItem1_Click", Exp);
            }
        }
       
        /// <summary>
        /// Setting Properties Grayed: Category, Status, Priority Treeview
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void trv_Search_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Setting a child's Checked raises AfterCheck for that child too, so checking or
                // unchecking a node cascades through its whole subtree one level at a time.
                if (e.Node.Checked)
                {
                    // Grey nodes cannot be checked: the check is undone at once. That undo raises
                    // AfterCheck again as unchecked, which then returns at the grey test below.
                    if (e.Node.ForeColor == SystemColors.GrayText)
                    {
                        e.Node.Checked = false;
                        return;
                    }
                    else
                    {
                        // Example: checking a parent with a normal child A and a grey child B
                        // checks A and A's subtree, while B is set to true and then immediately
                        // reverted to false by its own handler call.
                        TreeNodeCollection nodes = e.Node.Nodes;
                        foreach (TreeNode node in nodes)
                        {
                            node.Checked = true;
                        }
                    }
                }
                else
                {
                    // Unchecking a grey node stops here, so its children keep their state.
                    if (e.Node.ForeColor == SystemColors.GrayText)
                    {
                        return;
                    }
                    else
                    {
                        // Unchecking a normal node unchecks each direct child, and through the
                        // same event each child's descendants.
                        TreeNodeCollection nodes = e.Node.Nodes;
                        foreach (TreeNode node in nodes)
                        {
                            node.Checked = false;
                        }
                    }
                }

            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "trv_Search_AfterCheck", Exp);
            }
        }

        // Delegate Method for Toolstrip Items visiblity

        /// <summary>
        /// Delegate Method: Toolstrip visible options
        /// </summary>
        /// <param name="p_objItems"></param>
        private void Show_Hide_ToolStrip_Options(MessageClass.ToolStrip_VisibleItems p_objItems)
        {
            string p_strMethodName = "btnAddFile_Click";
            try
            {
                // Off the UI thread, the call re-enters itself synchronously through Invoke and
                // returns, so the settings below always run on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ToolStripVisibleUI(Show_Hide_ToolStrip_Options), new object[] { p_objItems });
                    return;
                }

                // Each toolbar button and its separator share one flag, so a hidden button never
                // leaves a stray separator behind.
                toolStripButton_Home.Visible = p_objItems.Home;
                toolSeparator_CaseHome.Visible = p_objItems.Home;
                toolStripButton_AddFile.Visible = p_objItems.AddFile;
                toolSeparator_AddFile.Visible = p_objItems.AddFile;
                toolStripSearch.Visible = p_objItems.Search;
                toolSeparator_Search.Visible = p_objItems.Search;

                // When a feature flag is off, its buttons and separators are not touched and keep
                // whatever visibility they already had.
                if (Features.IsBookmarksView)
                {
                    tolStrButton_ViewEvidence.Visible = p_objItems.View_Evidence;
                    toolSeparator_ViewEvidence.Visible = p_objItems.View_Evidence;
                }
                toolStripBtn_Export.Visible = p_objItems.Export;
                toolSeparator_Export.Visible = p_objItems.Export;
                if (Features.IsBookmarksView)
                {
                    toolStripButton_AddToEvidenceList.Visible = p_objItems.Add_Evidence;
                    toolSeparator_AddEvidence.Visible = p_objItems.Add_Evidence;
                }
                // In the demo version the activate separator is always hidden, and the three buy
                // items follow the Activate flag. Outside the demo these items are left unchanged.
                if (MessageClass.IsDemoVersion)
                {
                    toolSeparator_Activate.Visible = false;
                    tlSrpMenuItmBuy.Visible = p_objItems.Activate;
                    tlStpBtnBuy.Visible = p_objItems.Activate;
                    tssBuy.Visible = p_objItems.Activate;

                }
                toolStripButtonExit.Visible = p_objItems.Exit;

                // The mark and unmark privilege buttons each have their own flag. Either can be
                // shown without the other.
                if (Features.IsPrivilagesView)
                {
                    toolStripButton_Privilege.Visible = p_objItems.MarkAsPrivie;
                    toolSeparator_Privilege.Visible = p_objItems.MarkAsPrivie;
                    toolStripButton_RemovePrivilege.Visible = p_objItems.UnMarkAsPrivie;
                    toolSeparator_UnmarkPrivilege.Visible = p_objItems.UnMarkAsPrivie;
                }

                if (Features.IsLogsView)
                {
                    toolStripButton_LogReport.Visible = p_objItems.Logs;
                    toolStripSeparator_Report.Visible = p_objItems.Logs;
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, p_strMethodName, Exp);
            }
        }
        #endregion

        private void fileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // A loaded tree disables New Case and returns at once, whatever the current case
                // name is.
                if (trvFolder.Nodes.Count > 0)
                {
                    EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, false);
                    return;
                }
                else
                {
                    // With an empty tree, New Case is enabled and then disabled again if a case
                    // name is set. Example: empty tree and name "X" ends disabled; empty tree and
                    // a null or empty name ends enabled.
                    EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, true);
                    if (!string.IsNullOrEmpty(MessageClass.str_CurrentCaseName))
                    {
                        EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, false);
                        return;
                    }
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "fileToolStripMenuItem1_Click", Exp);
            }
        }

        private void applyDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The default is a fixed Segoe UI 8.75 pt regular font. It is applied to every
                // control, copied to the shared MessageClass.m_font, and saved.
                m_font = new Font("Segoe UI", 8.75F, FontStyle.Regular);
                m_objBusinessLogic.SetFont(m_font, this.Controls);

                //Set font
                MessageClass.m_font = m_font;

                m_objBusinessLogic.SaveAppliedFont(m_font);

                UtilShowAlert(MessageClass.constants.UTIL_MSG_FONT_APPLIED_SUCCESSFULLY, Choice.OK, IconType.Information);
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "applyDefaultToolStripMenuItem_Click", Exp);
            }
        }

        private void changeFontToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Both drop-downs are closed before the modal font dialog opens, so the menus are
                // not left open behind it.
                fontToolStripMenuItem.HideDropDown();
                optionsToolStripMenuItem.HideDropDown();

                FontDialog dialog = new FontDialog();
                // MaxSize 14 caps the sizes the user can choose in the dialog. Effects such as
                // underline and colour are hidden.
                dialog.MaxSize = 14;
                dialog.ShowEffects = false;

                //Check for saved font
                Font font = m_objBusinessLogic.DeserializeFont(MessageClass.str_AppDestPathWithoutCase.TrimEnd(new char[] { '\\' }) + @"\" + MessageClass.str_Serialized_FontFileName);
                // The saved font preselects the dialog only when it deserializes to a non-null
                // Font. The path is formed by trimming trailing backslashes from the base folder
                // and adding one, so "dir\" and "dir" both give "dir\" plus the file name.
                if (font != null)
                {
                    dialog.Font = font;
                }

                DialogResult result = dialog.ShowDialog();
                if (result == DialogResult.OK)
                {
                    try
                    {
                        // The new font is applied to the form's controls and the conversation
                        // view. It is then stored in the shared MessageClass.m_font and saved, so
                        // it is restored in the next session.
                        m_font = dialog.Font;

                        m_objBusinessLogic.SetFont(m_font, this.Controls);

                        //font set to conversation view also
                        if (m_objMailsList != null) m_objMailsList.SetFontTOConversationView();

                        //Set font
                        MessageClass.m_font = m_font;

                        m_objBusinessLogic.SaveAppliedFont(m_font);

                        UtilShowAlert(MessageClass.constants.UTIL_MSG_FONT_APPLIED_SUCCESSFULLY, Choice.OK, IconType.Information);
                    }
                    catch (Exception Exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "fontToolStripMenuItem_Click", Exp);
                    }
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "fontToolStripMenuItem_Click", Exp);
            }


        }

        private void trvFolder_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
        }

        private void trv_Contact_AfterSelect(object sender, TreeViewEventArgs e)
        {
            string p_strMethodName = "trv_Contact_AfterSelect";
            string id = string.Empty;
            TreeNode trvNode = null;
            Folder folder = null;
            MailExaminer.Classes.BusinessLogic.TagValue tag = null;
            MailExaminer.Classes.BusinessLogic.NodeDetails nodeDetails = null;
            try
            {
                // Only selections made by mouse or keyboard are handled. Programmatic selection,
                // where Action is Unknown, does nothing.
                if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
                {
                    if (e.Node.ForeColor != SystemColors.GrayText)
                    {
                        // The tree is disabled while the contact list is updated. The finally
                        // block re-enables it on every path, including when the checks above skip
                        // the work.
                        EnableOrDisableTreeView(trv_Contact, false);
                        trvNode = e.Node;

                        tag = new MailExaminer.Classes.BusinessLogic.TagValue();
                        // The Tag chain is unwrapped one level at a time (TagValue, then
                        // NodeDetails, then Folder). Each step matches on the type's Name only and
                        // stops early on a null tag or a mismatch.
                        if ((trvNode.Tag != null) && (tag.GetType().Name.Equals(trvNode.Tag.GetType().Name)))
                        {
                            tag = (MailExaminer.Classes.BusinessLogic.TagValue)trvNode.Tag;
                            nodeDetails = new MailExaminer.Classes.BusinessLogic.NodeDetails();

                            folder = new Folder();
                            if ((tag.Tag != null) && (nodeDetails.GetType().Name.Equals(tag.Tag.GetType().Name)))
                            {
                                nodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)tag.Tag;
                                folder = new Folder();
                                if ((nodeDetails.Tag != null) && (nodeDetails.Tag.GetType().Name.Equals(folder.GetType().Name)))
                                {
                                    folder = (Folder)nodeDetails.Tag;

                                    // Only personality folders supply an ID. Any other folder type
                                    // leaves id empty.
                                    if ((folder != null) && folder.m_objFolderID.m_FolderType == (int)TORTEZA.SysMessagingItems.FolderType.ePersonality)
                                    {
                                        id = folder.m_objFolderID.GetUniqueFolderID();
                                        m_objContactList.SetContactOfSelectedFolder(id);
                                    }
                                }
                            }
                        }

                        // When no personality folder ID was found, the contact list is still
                        // called, with an empty id. A personality folder whose unique ID is empty
                        // leads to a second call here.
                        if (string.IsNullOrEmpty(id))
                        {
                            m_objContactList.SetContactOfSelectedFolder(id);
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, p_strMethodName, Exp);
            }
            finally
            {
                // Every path re-enables the contact tree through the final call in this block,
                // even when an exception was logged.
                folder = null;
                trvNode = null;
                id = null;
                nodeDetails = null;
                tag = null;
                EnableOrDisableTreeView(trv_Contact, true);
            }
        }
        #endregion
    }
}

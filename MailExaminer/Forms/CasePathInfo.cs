/*
 * Dialog that picks an existing folder, stores it as AppDestinationPath in this executable's
 * config file and prepares the data folder beneath it. The text box starts from the current
 * appSettings value, and Browse replaces it with the folder picker's choice. OK validates the
 * folder, saves and refreshes the setting, creates the subfolders and updates the shared
 * MessageClass paths before it closes with DialogResult.OK. Cancel closes and changes nothing.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using MailExaminer.Classes;

namespace MailExaminer.Forms
{
    /// <summary>
    /// Options > Settings > Collection Directory: the folder new cases are kept under (AppDestinationPath in the
    /// program's config); the data folders are made under it as at start.
    /// </summary>
    internal class CasePathInfo : Form
    {
        private BusinessLogic m_objBusinessLogic;
        private TextBox textBox_Path;

        public CasePathInfo(BusinessLogic p_objBusinessLogic)
        {
            m_objBusinessLogic = p_objBusinessLogic;
            Text = "Collection Directory";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(460, 100);
            Controls.Add(new Label { Text = "Folder :", Location = new Point(12, 15), AutoSize = true });
            textBox_Path = new TextBox { Location = new Point(80, 12), Width = 290, Text = ConfigurationManager.AppSettings["AppDestinationPath"] };
            Button btnBrowse = new Button { Text = "Browse", Location = new Point(376, 10), Size = new Size(72, 24) };
            btnBrowse.Click += (s, e) =>
            {
                using (FolderBrowserDialog objDialog = new FolderBrowserDialog())
                {
                    if (objDialog.ShowDialog(this) == DialogResult.OK) textBox_Path.Text = objDialog.SelectedPath;
                }
            };
            Button btnOk = new Button { Text = "OK", Location = new Point(292, 62), Size = new Size(75, 28) };
            btnOk.Click += btnOk_Click;
            // Setting DialogResult on this button closes the modal dialog without a click handler,
            // and CancelButton maps Escape to it.
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(373, 62), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { textBox_Path, btnBrowse, btnOk, btnCancel });
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string strPath = textBox_Path.Text.Trim();
            // Trimmed text that is empty or names a missing folder is refused and the dialog stays
            // open; this step never creates the chosen folder.
            if (!Directory.Exists(strPath))
            {
                MessageBox.Show(this, "Choose an existing folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The key is added when missing, so the first save works on a config that has no entry
            // yet.
            Configuration objConfig = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
            if (objConfig.AppSettings.Settings["AppDestinationPath"] == null)
            {
                objConfig.AppSettings.Settings.Add("AppDestinationPath", strPath);
            }
            else
            {
                objConfig.AppSettings.Settings["AppDestinationPath"].Value = strPath;
            }
            objConfig.Save(ConfigurationSaveMode.Modified);
            // Without the refresh, later ConfigurationManager.AppSettings reads would still return
            // the cached old value.
            ConfigurationManager.RefreshSection("appSettings");

            // Two fixed levels are appended to the chosen folder; CreateDirectory builds any
            // missing level and does nothing when they already exist.
            string strDataPath = Path.Combine(Path.Combine(strPath, "CDTPL"), "MailPro+");
            Directory.CreateDirectory(strDataPath);
            // Both shared paths receive the same data folder, so code reading either one sees the
            // new location at once.
            MessageClass.str_AppDestinationPath = strDataPath;
            MessageClass.str_AppDestPathWithoutCase = strDataPath;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

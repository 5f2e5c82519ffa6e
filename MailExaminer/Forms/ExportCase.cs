/*
 * Modal dialog that collects an export folder, typed in or chosen with a folder picker. OK closes
 * with DialogResult.OK only when the text names an existing folder. Callers read ExportLocation
 * after the dialog returns OK, and the form itself writes nothing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    /// <summary>Asks for the folder a case is exported to.</summary>
    internal class ExportCase : Form
    {
        private TextBox textBox_Location;

        /// <summary>
        /// Returns the raw text without trimming; after OK it named a folder that existed when OK
        /// was clicked.
        /// </summary>
        internal string ExportLocation { get { return textBox_Location.Text; } }

        public ExportCase()
        {
            Text = "Export Case";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(440, 100);
            Controls.Add(new Label { Text = "Export to :", Location = new Point(12, 15), AutoSize = true });
            textBox_Location = new TextBox { Location = new Point(90, 12), Width = 260 };
            Button btnBrowse = new Button { Text = "Browse", Location = new Point(356, 10), Size = new Size(72, 24) };
            btnBrowse.Click += (s, e) =>
            {
                using (FolderBrowserDialog objDialog = new FolderBrowserDialog())
                {
                    if (objDialog.ShowDialog(this) == DialogResult.OK) textBox_Location.Text = objDialog.SelectedPath;
                }
            };
            Button btnOk = new Button { Text = "OK", Location = new Point(272, 62), Size = new Size(75, 28) };
            btnOk.Click += (s, e) =>
            {
                // A missing folder leaves the dialog open with a warning; this dialog never
                // creates the folder.
                if (!Directory.Exists(textBox_Location.Text))
                {
                    MessageBox.Show(this, "Choose an existing folder.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                DialogResult = DialogResult.OK;
                Close();
            };
            // DialogResult on the button closes the dialog without a handler, and CancelButton
            // maps Escape to it.
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(353, 62), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { textBox_Location, btnBrowse, btnOk, btnCancel });
        }
    }
}

/*
 * Dialog that shows a table of files found inside E01 images and hands the ticked ones to
 * subscribers of ScanFilesDelegateEvent. AssignDT must first bind a table that uses the
 * Mail_DataStore.AllFileColumn column names. Scan reads the ticked rows back from that same
 * DataTable and turns each into an E01FileInfo keyed by image path and inner path. It raises the
 * event once and then closes the dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;

namespace MailExaminer.Forms
{
    /// <summary>
    /// Lists the mailbox files found inside scanned E01 images; the ticked ones are handed on to be scanned.
    /// </summary>
    internal class E01FileDetails : Form
    {
        /// <summary>One file inside an E01 image.</summary>
        internal class E01FileInfo
        {
            /// <summary>
            /// All three values are converted from the row with Convert.ToString, so a DBNull cell
            /// becomes an empty string.
            /// </summary>
            internal string FilePath;
            internal string E01FilePath;
            internal string FileSize;
        }

        internal delegate void ScanFilesDelegate(Dictionary<string, E01FileInfo> SelectedFilesFromE01);
        /// <summary>
        /// Raised at most once per Scan click, on the UI thread, and only when at least one row is
        /// ticked.
        /// </summary>
        internal event ScanFilesDelegate ScanFilesDelegateEvent;

        private DataGridView dgvFiles;
        private Button btnScan;
        private Button btnCancel;

        public E01FileDetails()
        {
            Text = MessageClass.str_ProductName;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            ClientSize = new Size(640, 360);
            dgvFiles = new DataGridView { Dock = DockStyle.Top, Height = 310, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false };
            btnScan = new Button { Text = "Scan", Location = new Point(472, 320), Size = new Size(75, 28) };
            btnCancel = new Button { Text = "Cancel", Location = new Point(553, 320), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            btnScan.Click += btnScan_Click;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { dgvFiles, btnScan, btnCancel });
        }

        /// <summary>Shows the files of the given table (DataStore.GetE01FileDetailsBlankDT's columns).</summary>
        internal void AssignDT(DataTable p_dtFiles)
        {
            dgvFiles.DataSource = p_dtFiles;
            foreach (DataGridViewColumn objColumn in dgvFiles.Columns)
            {
                // Only the checkbox column stays editable, so rows can be ticked but paths and
                // sizes cannot change; the Tag column is hidden but remains in the table.
                objColumn.ReadOnly = objColumn.Name != Mail_DataStore.AllFileColumn.CHECKBOX;
                if (objColumn.Name == Mail_DataStore.AllFileColumn.Tag) objColumn.Visible = false;
            }
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            // Commits an edit still in progress, so a checkbox clicked just before Scan is already
            // in the DataTable when the rows are read.
            dgvFiles.EndEdit();
            Dictionary<string, E01FileInfo> dictSelected = new Dictionary<string, E01FileInfo>();
            DataTable dtFiles = dgvFiles.DataSource as DataTable;
            if (dtFiles != null)
            {
                foreach (DataRow row in dtFiles.Rows)
                {
                    // The type test skips DBNull or non-boolean cells, so an unset checkbox counts
                    // as not ticked.
                    if (row[Mail_DataStore.AllFileColumn.CHECKBOX] is bool && (bool)row[Mail_DataStore.AllFileColumn.CHECKBOX])
                    {
                        E01FileInfo objInfo = new E01FileInfo();
                        objInfo.FilePath = Convert.ToString(row[Mail_DataStore.AllFileColumn.FILEPATH]);
                        objInfo.E01FilePath = Convert.ToString(row[Mail_DataStore.AllFileColumn.E01FilePath]);
                        objInfo.FileSize = Convert.ToString(row[Mail_DataStore.AllFileColumn.SIZE]);
                        // The key joins image path and inner path with a comma, for example
                        // "D:\a.E01,Mail\x.pst"; a repeated pair overwrites the earlier entry
                        // instead of throwing.
                        dictSelected[objInfo.E01FilePath + "," + objInfo.FilePath] = objInfo;
                    }
                }
            }
            if (dictSelected.Count > 0 && ScanFilesDelegateEvent != null)
            {
                ScanFilesDelegateEvent(dictSelected);
            }
            // Closes with OK even when nothing was ticked and no event was raised.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}

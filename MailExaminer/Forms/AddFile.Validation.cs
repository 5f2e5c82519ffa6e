/*
 * Checks and queues mailbox sources for scanning from the add-file dialog, in either single-file
 * mode (a path in the text box) or bulk mode (rows of the temporary grid). Both validate methods
 * read the selected type and scan mode into shared static fields on MessageClass. They then build
 * per-file value records through the presenter and store them in FilesToScan, or in E01FilesToScan
 * for the E01 type. Browsing starts from a button click or a list double-click, is handed back to
 * the UI thread, and fills the path text box. Changing the selected list item resets the input
 * controls and switches the layout and the allowed scan modes from the item's reader details. Init
 * must run first, because it creates the presenter and both dictionaries that the validate methods
 * write into.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using MailExaminer.Classes;
using System.Drawing;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using MailExaminerManager;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using SourceFilesInfo = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo;
#endregion

namespace MailExaminer.Forms
{
    /// <summary>
    /// Demarcation of the AddFile form
    /// </summary>
    public partial class AddFile : SysFramework.Tools.SysForm.SysForm
    {
        #region GetSelectedFileType

        /// <summary>
        /// This method is to provide Selected File Type
        /// </summary>
        /// <param name="SelectedFileTypeWithExtension">string type</param>
        /// <returns>returns Selected File Type</returns>
        private string GetSelectedFileTypeWithoutExtension(string SelectedFileTypeWithExtension)
        {
            // Starts as null, so a null argument leads to a NullReferenceException in the try and
            // comes back as null.
            string str_SelectedType = null;

            try
            {
                str_SelectedType = SelectedFileTypeWithExtension;
                // Keeps only the text before the first "(", so "PST (*.pst)" becomes "PST". When
                // there is no "(", IndexOf returns -1, Substring throws, and the catch returns the
                // input unchanged.
                str_SelectedType = str_SelectedType.Substring(0, str_SelectedType.IndexOf("("));
                str_SelectedType = str_SelectedType.Trim();
            }
            catch (Exception)
            {
                str_SelectedType = SelectedFileTypeWithExtension;
            }

            return str_SelectedType;
        }

        #endregion

        #region ValidateAndAddSingleFile

        /// <summary>
        /// This method is use for validating and adding single file for scanning
        /// </summary>
        /// <param name="p_dictXmlFileValues">File values as dictionary</param>
        /// <param name="Valid">validity value of out file</param>
        private void ValidateAndAddSingleFile(out Dictionary<string, MessageClass.XMLFileValues> p_dictXmlFileValues, out bool Valid)
        {
            // Both out values are set before any check, so every early return yields Valid false
            // and an empty dictionary.
            Valid = false;
            p_dictXmlFileValues = new Dictionary<string, MessageClass.XMLFileValues>();
            try
            {
                // The first failing check shows its alert and returns, so the user sees at most
                // one message per attempt.
                if (string.IsNullOrEmpty(txtSelectedFilePath.Text.Trim()))
                {

                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_FILE, Choice.OK, IconType.I);

                    Valid = false;
                    return;
                }
                if ((!radioButton_Quick.Checked) && (!radioButton_Advance.Checked))
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_SCAN_MODE, Choice.OK, IconType.I);
                    Valid = false;
                    return; 
                }

                // Writes the chosen mode into the shared static field that later builds the
                // record's scan-type string; the E01 branch below overwrites it with Quick.
                if (radioButton_Quick.Checked == true)
                {
                    MessageClass.objSelectedScanType = MessageClass.ScanType.Quick;
                }

                else if (radioButton_Advance.Checked == true)
                {
                    MessageClass.objSelectedScanType = MessageClass.ScanType.Advance;
                }

                string str_fileFullPath = txtSelectedFilePath.Text.Trim();

                //Check whether folder is selected or file
                FileAttributes attr = File.GetAttributes(str_fileFullPath);
                // The zero-length check applies only to files; a folder, such as one picked for
                // EML or MSG, skips it.
                if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                {
                    FileInfo selectedFile = new FileInfo(str_fileFullPath);

                    long filesize = selectedFile.Length;
                    if (filesize == 0)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_FILE_SIZE_ZERO, Choice.OK, IconType.I);

                        // Clears the path so the empty file must be picked again before another
                        // attempt can pass the first check.
                        this.txtSelectedFilePath.Text = string.Empty;
                        Valid = false;
                        return;
                    }
                }

                // SelectedItems[0] throws when nothing is selected in the list; the catch logs it
                // and Valid stays false.
                MessageClass.str_SelectedFileType = listView_SupportedTypes.SelectedItems[0].Text;

                if (MessageClass.str_SelectedFileType.Contains(MessageClass.E01))
                {
                    string fileSizeOfFile = null;
                    FileInfo selectedFile = new FileInfo(str_fileFullPath);
                    MessageClass.objSelectedScanType = MessageClass.ScanType.Quick;//by default ED8 files are scanned as quick scan
                    MessageClass.SelectedE01FilePath = str_fileFullPath;
                    Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues> dictE01FileValues = new Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues>();
                    // Integer division truncates, so 5,000,000 bytes gives 4882 KB and then "4"
                    // MB; any file under 1 MB is sent as "0".
                    fileSizeOfFile = ((selectedFile.Length / 1024) / 1024).ToString();  // File size is sent in MB

                    // The type passes through GetFileTypeWithoutExtension, and the record is
                    // tagged with the E01 reader type and the size in MB, which the non-E01 call
                    // below does not pass.
                    m_objAllPresenter.AddXmlFieldValues(ref dictE01FileValues, str_fileFullPath, m_objBusinessLogic.GetFileTypeWithoutExtension(MessageClass.str_SelectedFileType), 
                        MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.AWAITED), MessageClass.objSelectedScanType.ToString(), fileSizeOfFile, (MailExaminerManager.MailExaminerManager.ReaderType.E01));

                    // Re-adding the same E01 path is ignored, so the first record stored for a
                    // path is kept.
                    if (!E01FilesToScan.ContainsKey(str_fileFullPath))
                    {
                        // Copies the record that AddXmlFieldValues stored under the full path into
                        // the form-wide E01 list; p_dictXmlFileValues stays empty on this branch.
                        E01FilesToScan.Add(str_fileFullPath, dictE01FileValues[str_fileFullPath]);
                    }
                    dictE01FileValues = null;
                    Valid = true;
                }
                else
                {
                    m_objAllPresenter.AddXmlFieldValues(ref p_dictXmlFileValues, str_fileFullPath, MessageClass.str_SelectedFileType,
                        MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.AWAITED), MessageClass.objSelectedScanType.ToString());
                    // Dictionary.Add throws ArgumentException on a path that is already queued;
                    // the catch logs it and Valid stays false, while the returned dictionary still
                    // holds the new record.
                    FilesToScan.Add(str_fileFullPath, p_dictXmlFileValues[str_fileFullPath]);
                    Valid = true;
                }
            }
            catch (Exception ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "SingleFileAdded", ex);
            }

        }

        #endregion

        #region ValidateAndAddBulkFiles

        /// <summary>
        /// This method is for validating and adding Bulk File for scanning 
        /// </summary>
        /// <param name="p_dictXMLFieldValues">File values for scanned file which directs to XML</param>
        /// <param name="Valid">Validity value of out file</param>
        private void ValidateAndAddBulkFiles(out Dictionary<string, MessageClass.XMLFileValues> p_dictXMLFieldValues, out bool Valid)
        {
            // Makes sure the wrong-type alert appears only once per call, however many rows fail
            // that check.
            bool IsWrongFileTypeSelected = false;
            // Starts true and is only cleared, so one bad row makes the whole result false while
            // the other rows are still processed.
            Valid = true;

            p_dictXMLFieldValues = new Dictionary<string, MessageClass.XMLFileValues>();
            try
            {
                // An empty grid shows an alert and returns false before any row is read.
                if (dgvTempFiles.Rows.Count == 0)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_NO_FILE_PRESENT, Choice.OK, IconType.I);

                    Valid = false;
                    return;

                }
                else
                {
                    foreach (DataGridViewRow row in dgvTempFiles.Rows)
                    {
                        DataGridViewComboBoxCell cellType = (DataGridViewComboBoxCell)row.Cells["Type"];
                        // Finds the placeholder entry in the row's combo box items so it can be
                        // compared with the cell's current value.
                        string strSelectFileType = System.Convert.ToString(cellType.Items[cellType.Items.IndexOf(MessageClass.Str_Select_Type)]);

                        if (cellType.Value == strSelectFileType)
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_SELECT_FILE_TYPE, Choice.OK, IconType.I);                                

                            Valid = false;
                            // Stops the loop at the first row whose type is still the placeholder.
                            // Rows before it are already queued in FilesToScan or E01FilesToScan,
                            // and rows after it are not looked at.
                            break;
                        }
                        string sFilePath = System.Convert.ToString(row.Cells["FilePath"].Value);
                        // Each row overwrites the shared static selected type, so after the loop
                        // it holds the last row that was processed.
                        MessageClass.str_SelectedFileType = System.Convert.ToString(row.Cells["Type"].Value);
                        string filename = m_objAllPresenter.GetFileName(sFilePath);

                        // Only files with no extension get the type check below; files with an
                        // extension go on with whatever type the row holds.
                        if (string.IsNullOrEmpty(Path.GetExtension(filename)))
                        {
                            // The check runs only when the list holds more than nine entries, so
                            // smaller lists accept any type for a file with no extension.
                            if (listView_SupportedTypes != null && listView_SupportedTypes.Items != null && listView_SupportedTypes.Items.Count > 9)
                            {
                                string strSelectedType = MessageClass.str_SelectedFileType;
                                // A file with no extension passes only when its type name contains
                                // one of the three mailbox-style names, compared without regard to
                                // case.
                                if (!((strSelectedType.ToLower().Contains("MBOX".ToLower()))
                                || (strSelectedType.ToLower().Contains("Sea Monkey".ToLower()))
                                || (strSelectedType.ToLower().Contains("Mozilla Thunderbird".ToLower()))))
                                {
                                    if (IsWrongFileTypeSelected == false)
                                    {
                                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_WRONG_FILE_TYPE_SELECTED, Choice.OK, IconType.I);
                                        IsWrongFileTypeSelected = true;
                                    }
                                    // Colors the failed row red so the user can find it, and
                                    // continue skips queuing it while the remaining rows are still
                                    // checked.
                                    row.DefaultCellStyle.ForeColor = Color.Red;
                                    Valid = false;
                                    continue;
                                }
                            }
                        }

                        if (MessageClass.str_SelectedFileType.Contains(MessageClass.E01))
                        {
                            string fileSizeOfFile;
                            FileInfo selectedFile = new FileInfo(sFilePath);
                            // Same truncating byte-to-MB conversion as the single-file path, so a
                            // 1.5 MB file is sent as "1".
                            fileSizeOfFile = ((selectedFile.Length / 1024) / 1024).ToString();  // File size is sent in MB
                            // Forces the shared scan type to Quick for E01 rows, ignoring the
                            // row's ScanMode cell.
                            MessageClass.objSelectedScanType = MessageClass.ScanType.Quick; //by default ED8 files are scanned as quick scans
                            Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues> Dict_E01FileValues = new Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues>();
                            m_objAllPresenter.AddXmlFieldValues(ref Dict_E01FileValues, sFilePath, m_objBusinessLogic.GetFileTypeWithoutExtension(MessageClass.str_SelectedFileType), 
                                MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.AWAITED), MessageClass.objSelectedScanType.ToString(), fileSizeOfFile, (MailExaminerManager.MailExaminerManager.ReaderType.E01));

                            if (!E01FilesToScan.ContainsKey(sFilePath))
                            {
                                E01FilesToScan.Add(sFilePath, Dict_E01FileValues[sFilePath]);
                            }
                        }

                        else
                        {
                            // The file's extension can replace the row's chosen type, such as
                            // ".pst" mapping to the PST constant, before the record is built.
                            SetKnownFileType(sFilePath, ref MessageClass.str_SelectedFileType);
                                // Non-E01 rows take their scan mode from the row's ScanMode cell
                                // as text, not from the shared static scan type, and every such
                                // row builds up in the same out dictionary.
                                m_objAllPresenter.AddXmlFieldValues(ref p_dictXMLFieldValues, sFilePath, MessageClass.str_SelectedFileType,
                                    MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.AWAITED), System.Convert.ToString(row.Cells["ScanMode"].Value));
                                // A path already queued is skipped here instead of throwing,
                                // unlike the single-file path.
                                if (!FilesToScan.ContainsKey(sFilePath))
                                {
                                    FilesToScan.Add(sFilePath, p_dictXMLFieldValues[sFilePath]);
                                }
                        }
                    }

                    if (Valid == false)
                        return;
                }

            }
            catch (Exception ex)
            {
                // Any exception thrown partway through the rows marks the whole batch invalid,
                // although rows already added stay in the scan dictionaries.
                Valid = false;
                SysForm.m_objLogFile.LogError(CLASS_NAME, "ValidateAndAddBulkFiles", ex);
            }

        }

        #endregion

        #region SetKnownFileType

        /// <summary>
        /// This method is to set the Known File Type
        /// </summary>
        private void SetKnownFileType(string p_FilePath, ref string p_FileType)
        {
            try
            {
                // Each test lower-cases the path, so ".PST" and ".pst" match alike. The first
                // matching suffix wins, and a path matching none leaves p_FileType unchanged.
                if (p_FilePath.ToLower().EndsWith(".tbb"))
                {
                    p_FileType = FileTypeConstant.BAT;
                }
                else if (p_FilePath.ToLower().EndsWith(".dbx"))
                {
                    p_FileType = FileTypeConstant.DBX;
                }
                else if (p_FilePath.ToLower().EndsWith(".edb"))
                {
                    p_FileType = FileTypeConstant.EDB;
                }
                else if (p_FilePath.ToLower().EndsWith(".mbx"))
                {
                    p_FileType = FileTypeConstant.Eudora;
                }
                else if (p_FilePath.ToLower().EndsWith(".imm"))
                {
                    p_FileType = FileTypeConstant.IncrediMail;
                }
                else if (p_FilePath.ToLower().EndsWith(".nsf"))
                {
                    p_FileType = FileTypeConstant.NSF;
                }
                else if (p_FilePath.ToLower().EndsWith(".olm"))
                {
                    p_FileType = FileTypeConstant.OLM;
                }
                else if (p_FilePath.ToLower().EndsWith(".ost"))
                {
                    p_FileType = FileTypeConstant.OST;
                }
                else if (p_FilePath.ToLower().EndsWith(".pst"))
                {
                    p_FileType = FileTypeConstant.PST;
                }
            }
            catch (Exception ex)
            {
                // A null path throws on ToLower and ends up here; the type then stays as passed
                // in.
                SysForm.m_objLogFile.LogError(CLASS_NAME, "SetFileType", ex);
            }
        }

        #endregion

        #region btnBrowse

        /// <summary>
        /// on Browse Button click
        /// </summary>
        private void btnBrowseProcessing()
        {
            try
            {
                // The flag is set once any list selection has happened; with no item selected,
                // SelectedItems[0] throws, and the catch below logs it.
                if (!m_listViewSelected || listView_SupportedTypes.SelectedItems[0] == null)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_FILE_TYPE_TOADD, Choice.OK, IconType.I);
                    return;
                }
                int selectedIndex = listView_SupportedTypes.SelectedIndices[0];

                string ListItemType = listView_SupportedTypes.SelectedItems[0].Text;
                if (ListItemType.Contains("("))
                {
                    // Removes the bracketed part of the list text so that GetFilterString gets the
                    // bare type name, such as "MBOX" from "MBOX (...)".
                    ListItemType = ListItemType.Substring(0, ListItemType.IndexOf('(')).Trim();
                }
                string FilterFileType = m_objBusinessLogic.GetFilterString(ListItemType);


                // EML and MSG are picked as whole folders, so a folder dialog is used and the
                // method returns without focusing the list.
                if ((ListItemType.ToUpper().Equals("EML")) || ListItemType.ToUpper().Equals("MSG"))
                {
                    txtSelectedFilePath.Text = string.Empty;

                    FolderBrowserDialog OpenFolderName = new FolderBrowserDialog();

                    if (OpenFolderName.ShowDialog() == DialogResult.OK)
                    {
                        txtSelectedFilePath.Text = OpenFolderName.SelectedPath;                        
                    }
                    return;
                }

                if (!string.IsNullOrEmpty(FilterFileType))
                {
                    // Reopens the file dialog until the user cancels or picks a file whose
                    // extension the filter accepts; cancel leaves the path empty.
                    do
                    {
                        txtSelectedFilePath.Text = string.Empty;

                        OpenFileDialog OpenFileName = new OpenFileDialog();
                        OpenFileName.Filter = ListItemType + FilterFileType;
                        OpenFileName.Multiselect = false;

                        if (OpenFileName.ShowDialog() != DialogResult.OK)
                            break;

                        string extension = Path.GetExtension(OpenFileName.FileName);
                        // A pick is accepted when the filter has the wildcard "*.*", when the file
                        // has no extension, or when the filter text contains the extension without
                        // regard to case, so ".PST" matches "*.pst".
                        if (FilterFileType.Contains("*.*") || string.IsNullOrEmpty(extension) || FilterFileType.ToLower().Contains(extension.ToLower()))
                        {
                            txtSelectedFilePath.Text = OpenFileName.FileName;

                            if ((!string.IsNullOrEmpty(txtSelectedFilePath.Text)) && (listView_SupportedTypes.SelectedItems != null))
                            {
                                if ((listView_SupportedTypes.SelectedItems[0].Text.ToLower().Contains("Mozilla Thunderbird".ToLower()))
                            || (listView_SupportedTypes.SelectedItems[0].Text.ToLower().Contains("Sea Monkey".ToLower()))
                            || (listView_SupportedTypes.SelectedItems[0].Text.ToLower().Contains("MBOX".ToLower())))
                                {
                                    string extension1 = Path.GetExtension(txtSelectedFilePath.Text.Trim());
                                    // For the mailbox-style types, a file that has an extension
                                    // must start with "From". A file without one skips this
                                    // content check.
                                    if (!string.IsNullOrEmpty(extension1) && !IsValidThunderbirdFile(OpenFileName.FileName))
                                    {
                                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_WRONG_FILE_ADDED, Choice.OK, IconType.W);
                                        txtSelectedFilePath.Text = "";
                                        // Returns straight after clearing the path, so the list
                                        // does not get focus on this path.
                                        return;
                                    }
                                }
                            }

                            break;
                        }
                    }
                    while (true);
                }
                // Reached after the folder-less paths finish, including a cancel inside the loop
                // and a type that has no filter string.
                listView_SupportedTypes.Focus();
            }
            catch (Exception ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "btnBrowseProcessing", ex);
            }
        }

        /// <summary>
        /// Returns true only when the first four characters read from the file are exactly "From"
        /// in that case. An unreadable file is logged and gives false, and the reader is closed in
        /// finally on every path.
        /// </summary>
        private bool IsValidThunderbirdFile(string p_FilePath)
        {
            StreamReader sReader = null;
            bool IsValidThunderbirdFile = false;
            try
            {
                sReader = new StreamReader(p_FilePath);
                char[] chrs = new char[4];
                // A file shorter than four characters leaves the rest of the buffer as '\0', so
                // the text cannot equal "From".
                sReader.Read(chrs, 0, 4);
                string txt = new string(chrs);
                if (txt == "From")
                {
                    IsValidThunderbirdFile = true;
                }
            }
            catch (Exception ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "IsValidThunderbirdFile", ex);
                IsValidThunderbirdFile = false;
            }
            finally
            {
                if (sReader != null)
                {
                    sReader.Close();
                    sReader = null;
                }
            }
            return IsValidThunderbirdFile;
        }

        /// <summary>
        /// Function to call the browsing thread
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                Thread t = null;
                // The thread is set to STA because Windows Forms dialogs need a single-threaded
                // apartment; the click handler returns as soon as the thread starts.
                t = new Thread(new ThreadStart(browseThreadCall));
                t.SetApartmentState(ApartmentState.STA);
                t.Start();

            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "btnBrowse_Click", Ex);
            }
        }

        /// <summary>
        /// call the function to open file broswer
        /// </summary>
        private void browseThreadCall()
        {
            try
            {
               // Invoke runs btnBrowseProcessing on the form's UI thread and blocks this worker
               // thread until the dialogs close.
               Invoke(new OpenBrowseDialog(btnBrowseProcessing));
            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "browseThreadCall", Ex);
            }
        }
        #endregion

        #region listview double click

        /// <summary>
        /// If form control is double clicked then this event will be fired.
        /// </summary>
        /// <param name="sender">object of calling control</param>
        /// <param name="e">EventArgs </param>
        private void listView_SupportedTypes_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // A double-click on a type follows the same path as a Browse click.
                btnBrowse_Click(sender, e);
            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "listView_SupportedTypes_DoubleClick", Ex);
            }

        }

        #endregion

        #region listview changed

        /// <summary>
        /// If selection in Supported Files List View gets changed then this event will be fired.
        /// </summary>
        /// <param name="sender">object of calling control</param>
        /// <param name="e">EventArgs </param>
        private void listView_SupportedTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Every selection change wipes the credential, host, port, throttling and
                // date-filter inputs and the chosen path, so values entered for one type never
                // carry over to another.
                ClearControlsData();
                m_listViewSelected = true;
                ListView objListView = (ListView)sender;
                // The EDB note is shown only when the focused item's Name contains ".edb".
                if (objListView != null && objListView.FocusedItem != null && objListView.FocusedItem.Name.Contains(".edb"))
                    lblEdbMessage.Visible = true;
                else
                    lblEdbMessage.Visible = false;

                txtSelectedFilePath.Text = "";


                #region NodeValutating on single node select

                ListView.SelectedListViewItemCollection ObjListViewItems = listView_SupportedTypes.SelectedItems;
                // A change that leaves nothing selected stops here and keeps the controls already
                // cleared.
                if (ObjListViewItems.Count <= 0)
                    return;

                #region  New Control behaviour for Cloud reading
                // The item's Tag is expected to hold the reader details; the cast gives null when
                // the Tag is null.
                MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails = (MailExaminerManager.MailExaminerManager.ReaderDetails)ObjListViewItems[0].Tag;
                // Runs before the null check below, so a null Tag throws inside
                // FormControlVisibility, where that method logs it.
                FormControlVisibility(objReaderDetails);

                if (objReaderDetails == null)
                {
                    radioButton_Quick.Enabled = true;
                    radioButton_Advance.Enabled = true;
                }
                else
                {
                    // The Quick radio is always unchecked here. Advance is checked only when Quick
                    // is unsupported, so a reader that supports only Advance ends with Advance
                    // enabled and checked and Quick disabled.
                    MessageClass.ReaderSupportedScanModes readerSupportedScanModes = m_objBusinessLogic.GetReaderSupportedScanModesObject(objReaderDetails.SupportedScanModes);
                    if (readerSupportedScanModes.AdvanceScan)
                        radioButton_Advance.Enabled = true;
                    else
                        radioButton_Advance.Enabled = false;

                    if (readerSupportedScanModes.QuickScan)
                    {
                        radioButton_Quick.Enabled = true;
                        radioButton_Quick.Checked = false;
                    }
                    else
                    {
                        radioButton_Quick.Enabled = false;
                        radioButton_Quick.Checked = false;
                    }
                    if (!readerSupportedScanModes.QuickScan)
                        radioButton_Advance.Checked = true;
                }


                #endregion

                #endregion
            }
            catch (Exception Ex)
            {
                // An exception whose message contains the index-0 argument text, as from indexing
                // an empty selection, is not logged; any other exception is.
                if (!Ex.Message.ToLower().Contains("InvalidArgument = Value of '0' is not valid for 'index'.".ToLower()))
                    SysForm.m_objLogFile.LogError(CLASS_NAME, "listView_SupportedTypes_SelectedIndexChanged", Ex);
            }

        }

        private void ClearControlsData()
        {
            try
            {
                // When called from a thread other than the UI thread, it reruns itself on the UI
                // thread through Invoke and returns, so the controls are only touched on their own
                // thread.
                if (this.InvokeRequired)
                {
                    Invoke(new NoParamDelegate(ClearControlsData));
                    return;
                }
                txtUserName.Text = string.Empty;
                txtPassword.Text = string.Empty;
                txtHostName.Text = string.Empty;
                txtPortNumber.Text = string.Empty;
                txtbx_BPS.Text = string.Empty;
                textBox_PERCENT.Text = string.Empty;
                checkBox_dateFilter.Checked = false;
                checkBox_throttling.Checked = false;
                SetDefaultValueToDateTimePicker();
            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "ClearControlsData", Ex);
            }
        }

        private void FormControlVisibility(MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails)
        {
            string ActionMethod = "FormControlVisibility";
            try
            {
                // Only the two reader types below change the layout; any other type leaves the
                // current visibility and sizes as they are.
                switch (objReaderDetails.readerType)
                {
                    case MailExaminerManager.MailExaminerManager.ReaderType.OutlookProfileLookUpEDBReader:
                        tableLayout_cloudReader.Visible = false;
                        pnlSelectFileBtn.Visible = true;
                        // Zeroing the column width and the body row height collapses the cloud
                        // inputs for the EDB lookup reader.
                        tableLayout_cloudReader.ColumnStyles[1].Width = 0;
                        tableLayout_Body.RowStyles[1].Height = 0;
                        break;
                    case MailExaminerManager.MailExaminerManager.ReaderType.CloudReader:
                        // When the reader details have neither a host name nor a port number,
                        // column 1 gets a width of 50; when either is set, that column is
                        // collapsed to 0.
                        if (string.IsNullOrEmpty(objReaderDetails.HostName) && string.IsNullOrEmpty(objReaderDetails.PortNumber))
                            tableLayout_cloudReader.ColumnStyles[1].Width = 50;
                        else
                            tableLayout_cloudReader.ColumnStyles[1].Width = 0;
                        // The row is switched to Absolute so that the 160 height is taken as
                        // pixels.
                        tableLayout_Body.RowStyles[1].SizeType = SizeType.Absolute;
                        tableLayout_Body.RowStyles[1].Height = 160;
                        tableLayout_cloudReader.Visible = true;
                        pnlSelectFileBtn.Visible = false;
                        break;
                }
            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, ActionMethod, Ex);
            }
        }
        #endregion

        #region test date time

        private void dateTimePicker_From_ValueChanged(object sender, EventArgs e)
        {
        }

        private void dateTimePicker_To_ValueChanged(object sender, EventArgs e)
        {

        }

        private bool IsValidRange()
        {
            bool IsRangeValid = false;
            try
            {
                // With the flag clear and ValidateDateTime true, the result is false. The From
                // picker is reset only when its date is later than the To date, and the To picker
                // is always reset.
                if (!IsCheckOnce)
                {
                    if (ValidateDateTime())
                    {
                        IsRangeValid = false;
                        IsCheckOnce = true;
                        if (dateTimePicker_From.Value.Date > dateTimePicker_To.Value.Date)
                        {
                            dateTimePicker_From.ResetText();
                        }
                        
                        dateTimePicker_To.ResetText();
                    }
                    else
                    {
                        IsRangeValid = true;
                    }
                }
                // The flag is cleared on every call that gets this far, so the guard above lasts
                // only while this call is running.
                IsCheckOnce = false;

            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, "IsValidRange", Ex);
            }
            return IsRangeValid;
        }

        #endregion

        private void radioButton_Advance_CheckedChanged(object sender, EventArgs e)
        {
            // Moves focus back to the type list after a mode change, but only once a type has been
            // selected.
            if (m_listViewSelected)
                listView_SupportedTypes.Focus();

        }


        private void dgvTempFiles_MouseEnter(object sender, EventArgs e)
        {
            dgvTempFiles.Focus();
        }

        /// <summary>
        /// Initalize following
        /// <list type="bullet">
        /// <item><description>Form control</description></item>
        /// <item><description>Controla linking</description></item>
        /// <item><description>Controls font</description></item>
        /// </list>
        /// 
        ///</summary> 
        /// 
        ///<remarks>Any exception is written to the log file.</remarks>
        /// 
 
        private void Init()
        {
            string ActionMethod = "Init";
            try
            {
                // InitializeComponent must run before any control is used below. The presenter and
                // both scan dictionaries are created here, and the validate methods write into
                // those dictionaries.
                InitializeComponent();
                m_objAllPresenter = new AllFilePresenter(m_objBusinessLogic);
                FilesToScan = new Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues>();
                E01FilesToScan = new Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues>();
                m_SelectedDrives = new List<string>();
                RegisterControlEvents(this.Controls);
                #region Controlling Fonts

                // Applies the shared font to all controls first; the bold and smaller fonts after
                // it then override it for the named controls.
                m_objBusinessLogic.SetFont(f_objCommonFont, this.Controls);
                Font newFontBold = new Font(f_objCommonFont, FontStyle.Bold);
                btnBrowse.Font = newFontBold;
                btnCancel.Font = newFontBold;
                btnAddFile.Font = newFontBold;
                lblHeader.Font = newFontBold;
                lblSelectFolder.Font = newFontBold;
                lblSelectType.Font = newFontBold;

                // Each check box listed gets the same 7-point font instance, assigned through
                // chained assignments.
                Font newFont = new Font("Tahoma", 7);
                cbBAT.Font = cbDBX.Font = cbEDB.Font = newFont;
                cbEML.Font = cbEudora.Font = cbIncrediMail.Font = newFont;
                cbLotusNotes.Font = cbMBOX.Font = cbMSG.Font = newFont;
                cbOlm.Font = cbOST.Font = cbPST.Font = newFont;

                #endregion
            }
            catch (Exception Ex)
            {
                SysForm.m_objLogFile.LogError(CLASS_NAME, ActionMethod, Ex);
            }
        }
    }
}

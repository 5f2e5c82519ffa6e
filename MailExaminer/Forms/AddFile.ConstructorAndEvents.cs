/*
 * Backs a dialog for adding mail sources to the current case, with three tabs: a single file or
 * online account, a bulk grid of files, and a search-result grid. The constructors store the
 * business-logic object and font and record the tab captions. The load handler fills the
 * supported-types list and prepares the temp-file grid. Folder and file pickers feed chosen paths
 * into that grid. On Add, the selected tab's caption picks a validator. The validator builds
 * XMLFileValues entries keyed by path or user name and queues them in FilesToScan or
 * E01FilesToScan. Each .nsf entry then has the NSF service installed and started before the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using SysFramework.Tools.SysForm;

using MailExaminer.Classes;
using MailExaminerManager;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using ReaderDetails = MailExaminerManager.MailExaminerManager.ReaderDetails;
using ReaderType = MailExaminerManager.MailExaminerManager.ReaderType;

namespace MailExaminer.Forms
{
    public partial class AddFile : SysForm
    {
        #region "Events"
        internal event GetSelectedFilesDetailsDelegate GetSelectedFilesDetailsEvent;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Any exception from Init or the caption capture is logged, not rethrown, so the form is
        /// still created, possibly half-initialised.
        /// </summary>
        public AddFile(BusinessLogic objBusinessLogic, Font f_objFont)
        {
            // Set before the try block, so the language and movable flag stay in place even when
            // Init throws.
            m_strSelectedLanguage = MessageClass.str_SelectedLanguage;
            m_movable = true;
            try
            {
                this.m_objBusinessLogic = objBusinessLogic;
                this.f_objCommonFont = f_objFont;
                Init();
                // Runs after Init, so the captions are read from the tab pages as they stand once
                // Init has run; btnAddFile_Click picks its path by comparing the selected tab's
                // Text with these stored values.
                SetTabPagesTextToVariables();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }

        /// <summary>
        /// Keeps the three tab captions in fields that act as keys for the tab dispatch in
        /// btnAddFile_Click.
        /// </summary>
        private void SetTabPagesTextToVariables()
        {
            m_SingleFileTabPageName = this.tbPageAddFile.Text;
            m_BulkFileTabPageName = this.tbPageBulk.Text;
            m_FindFileTabPage = this.tbPageFind.Text;
        }

        /// <summary>
        /// Same steps as the two-argument constructor, except that it also stores the
        /// resource-manager object it is given.
        /// </summary>
        public AddFile(BusinessLogic objBusinessLogic, Font f_objFont, SYSLocalLibrary.ClassResourceManager p_objLocalLibrary)
        {
            m_strSelectedLanguage = MessageClass.str_SelectedLanguage;
            m_movable = true;
            try
            {
                this.m_objBusinessLogic = objBusinessLogic;
                this.m_objLocalLibrary = p_objLocalLibrary;
                this.f_objCommonFont = f_objFont;
                Init();
                SetTabPagesTextToVariables();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Everything after a failing step is skipped; the exception is only logged and the form
        /// still shows.
        /// </summary>
        private void AddFile_Load(object sender, EventArgs e)
        {
            // A new ToolTip is created on each load and only the speed text box gets a tip.
            ToolTip tltp = null;
            try
            {
                this.Text = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
                tltp = new ToolTip();
                tltp.SetToolTip(this.txtbx_BPS, MessageClass.AddFile_Kbps_txt_TooltipMsg);
                SetDefaultValueToDateTimePicker();
                AddFileControl();
                // The supported types are kept in AllSupportedSourceTypes and then passed by ref
                // with the list view, so the list items are built from this same set.
                AllSupportedSourceTypes = m_objBusinessLogic.GetAllSupportedSourceTypes();
                m_objBusinessLogic.FillListViewWithSupportedTypes(ref this.listView_SupportedTypes, this.AllSupportedSourceTypes);

                // Sorting is applied after the items are filled so the types appear in ascending
                // order of their text.
                this.listView_SupportedTypes.Sorting = SortOrder.Ascending;
                this.listView_SupportedTypes.Sort();
                CreateGridColumn_AllTempFile();
                initLocalizationStrings();
                // The editing-control hook is attached here, once per load, rather than per row;
                // the per-combo hook is managed inside that handler.
                this.dgvTempFiles.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(dgvTempFiles_EditingControlShowing);
                // The remove button starts disabled; the RowsAdded and RowsRemoved handlers switch
                // it on and off afterwards.
                this.btnRemoveFile.Enabled = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFile_Load", ex);
            }
        }

        /// <summary>
        /// The default filter range ends at the current moment and starts one calendar month
        /// earlier.
        /// </summary>
        private void SetDefaultValueToDateTimePicker()
        {

            try
            {
                // When called from a non-UI thread, the method re-enters itself on the form's
                // thread through Invoke; the return stops the caller's thread from also writing
                // the pickers.
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(SetDefaultValueToDateTimePicker));
                    return;
                }

                this.dateTimePicker_To.Value = DateTime.Now;
                // AddMonths keeps the day where it can and clamps it to the last day of a shorter
                // month, so the From date never runs past a valid day.
                this.dateTimePicker_From.Value = DateTime.Now.AddMonths(-1);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetDefaultValueToDateTimePicker", ex);
            }
        }
        /// <summary>
        /// Collapses row 1 of the body layout to a fixed height of zero, which hides whatever it
        /// holds, then stretches both separator panels to the form's current width.
        /// </summary>
        private void AddFileControl()
        {
            this.tableLayout_Body.RowStyles[1].SizeType = SizeType.Absolute;
            this.tableLayout_Body.RowStyles[1].Height = 0;
            pnl_Separator2.Width = this.Width;
            pnlSeperator1.Width = this.Width;
        }

        /// <summary>
        /// Colours the whole current row red while its type combo shows the "Select Type"
        /// placeholder and black once a real type is chosen, so rows still needing a type stand
        /// out.
        /// </summary>
        private void dgvTempFiles_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            try
            {
                // Only edits in the grid's third column (index 2) are handled; other columns keep
                // their editing controls untouched.
                if (this.dgvTempFiles.CurrentCell.ColumnIndex == 2)
                {
                    if (e.Control is ComboBox)
                    {
                        // The cell being edited is stored in currentCell, so other code in the
                        // class can see which cell the combo belongs to.
                        currentCell = dgvTempFiles.CurrentCell;
                        ComboBox comboBox = e.Control as ComboBox;
                        if (comboBox != null)
                        {
                            // Both sides are lowercased, so "select type" in any casing counts as
                            // the placeholder.
                            if (comboBox.SelectedItem.ToString().ToLower() == "Select Type".ToLower())
                            {
                                this.dgvTempFiles.CurrentRow.DefaultCellStyle.ForeColor = Color.Red;
                            }
                            else
                            {
                                this.dgvTempFiles.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                            }
                            // DataGridView reuses its editing control between edits, so removing
                            // the handler before adding it keeps it attached exactly once.
                            comboBox.SelectedIndexChanged -= new EventHandler(comboBox_SelectedIndexChanged);
                            comboBox.SelectedIndexChanged += new EventHandler(comboBox_SelectedIndexChanged);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "dgvTempFiles_EditingControlShowing", ex);
            }
        }

        /// <summary>
        /// Same colour rule as the editing hook, applied each time the user changes the combo
        /// selection, so the row colour follows the current choice.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                ComboBox comboBox = (ComboBox)sender;
                if (comboBox.SelectedItem.ToString().ToLower() == "Select Type".ToLower())
                {
                    this.dgvTempFiles.CurrentRow.DefaultCellStyle.ForeColor = Color.Red;
                }
                else
                {
                    this.dgvTempFiles.CurrentRow.DefaultCellStyle.ForeColor = Color.Black;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "comboBox_SelectedIndexChanged", ex);
            }
        }

        /// <summary>
        /// The click handler returns at once; the worker thread then waits inside Invoke until the
        /// folder dialog on the form's thread has closed.
        /// </summary>
        private void btnAddFolder_Click(object sender, EventArgs e)
        {
            // The logged function name is "btnAddFile_Click", so errors from this handler are
            // recorded under that name.
            string FUNTION_NAME = "btnAddFile_Click";
            try
            {
                // The folder picker is shown through Invoke on the form's own thread, as the Single File
                // tab's Browse is: under Mono a dialog on a second UI thread hangs once its tree scrolls.
                Thread aThread = new Thread(() => Invoke(new MethodInvoker(FolderBrowseThread)));
                aThread.SetApartmentState(ApartmentState.STA);
                aThread.Start();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNTION_NAME, ex);
            }
        }

        /// <summary>
        /// A cancelled dialog adds nothing; any other result passes the chosen folder path to
        /// AddFileToGridView as a single entry.
        /// </summary>
        private void FolderBrowseThread()
        {
            FolderBrowserDialog fbdFolderBrowse = null;
            try
            {
                fbdFolderBrowse = new FolderBrowserDialog();
                fbdFolderBrowse.ShowNewFolderButton = false;
                if (fbdFolderBrowse.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // This runs on the form's thread (through Invoke from btnAddFolder_Click).
                AddFileToGridView(fbdFolderBrowse.SelectedPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FolderBrowseThread", ex);
            }
        }

        /// <summary>
        /// OpenFileDialog needs a single-threaded apartment, so the worker thread is set to STA
        /// before it starts; unlike the folder picker, the dialog runs directly on this worker
        /// thread.
        /// </summary>
        private void btnAddFileFolder_Click(object sender, EventArgs e)
        {
            string FUNTION_NAME = "btnAddFileFolder_Click";
            try
            {
                Thread aThread = new Thread(FileDialogThread);
                aThread.SetApartmentState(ApartmentState.STA);
                aThread.Start();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNTION_NAME, ex);
            }
        }

        /// <summary>
        /// With Multiselect on, each chosen path is passed to AddFileToGridView in turn, on the
        /// worker thread, in the order the dialog returns them.
        /// </summary>
        private void FileDialogThread()
        {
            OpenFileDialog ofdAddBrowse = null;
            try
            {
                ofdAddBrowse = new OpenFileDialog();
                ofdAddBrowse.Multiselect = true;
                if (ofdAddBrowse.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }
                foreach (string SelectedFilePath in ofdAddBrowse.FileNames)
                {
                    AddFileToGridView(SelectedFilePath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FileDialogThread", ex);
            }
            finally
            {
                // Only the local reference is cleared; the dialog object is not disposed here.
                ofdAddBrowse = null;
            }
        }

        /// <summary>
        /// Removes every selected row from the grid and, when its path is queued, from FilesToScan
        /// as well.
        /// </summary>
        private void RemoveFile_Click(object sender, EventArgs e)
        {
            string FUNCTION_NAME = "RemoveFile_Click";
            int selectedRowCount = 0;
            string FilePath = null;
            try
            {
                if (this.dgvTempFiles.Rows.Count > 0)
                {
                    selectedRowCount = this.dgvTempFiles.SelectedRows.Count;
                    // The count is taken once before the loop. Each pass removes the row at
                    // SelectedRows[0], which shrinks the selection, so index 0 always names the
                    // next remaining selected row. For three selected rows, three passes run and
                    // each removes one row.
                    for (int i = 0; i < selectedRowCount; i++)
                    {
                        FilePath = Convert.ToString(dgvTempFiles.Rows[this.dgvTempFiles.SelectedRows[0].Index].Cells["FilePath"].Value);
                        // The ContainsKey check lets rows that were shown but never queued be
                        // removed without touching FilesToScan.
                        if (FilesToScan.ContainsKey(FilePath))
                        {
                            FilesToScan.Remove(FilePath);
                        }
                        dgvTempFiles.Rows.RemoveAt(this.dgvTempFiles.SelectedRows[0].Index);
                        dgvTempFiles.Refresh();
                    }                    
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
        }

        /// <summary>
        /// Enables the remove button as soon as the grid holds at least one row; its disabled state
        /// comes from the load handler or from RowsRemoved.
        /// </summary>
        private void dgvTempFiles_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            string FUNCTION_NAME = "dgvTempFiles_RowsAdded";
            try
            {
                if (this.dgvTempFiles.Rows.Count > 0)
                {
                    if (!(this.btnRemoveFile.Enabled))
                    {
                        this.btnRemoveFile.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
        }

        /// <summary>
        /// Disables the remove button only when the last row is gone, so removing some rows leaves
        /// it on.
        /// </summary>
        private void dgvTempFiles_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            string FUNCTION_NAME = "dgvTempFiles_RowsRemoved";
            try
            {
                if (this.dgvTempFiles.Rows.Count == 0)
                {
                    this.btnRemoveFile.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FUNCTION_NAME, ex);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The flag is set before Close, so it already reads true while the form is closing.
            this.m_CancelClicked = true;
            this.Close();
        }
        /// <summary>
        /// Dispatches on the selected tab's caption; when validation fails, the dialog result is
        /// set to Cancel and the form stays open.
        /// </summary>
        private void btnAddFile_Click(object sender, EventArgs e)
        {
            bool Valid = false;
            Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues> dictXMLFieldValues = null;
            ReaderDetails readerDetails = null;
            try
            {
                if (tabCntrlAddFiles.SelectedTab.Text == m_SingleFileTabPageName)
                {
                    // With no item selected in the supported-types list, the click ends at once
                    // with a Cancel result and no alert.
                    if (readerDetails == null && this.listView_SupportedTypes.SelectedItems.Count <= 0)
                    {
                        this.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    // The selected item's Tag is cast to ReaderDetails; its reader type chooses
                    // between the file path and the online-account path.
                    readerDetails = (ReaderDetails)this.listView_SupportedTypes.SelectedItems[0].Tag;
                    // General and file-type readers share the single-file validator; Online uses
                    // the account validator. Any other reader type leaves Valid false, which leads
                    // to the Cancel branch below.
                    switch (readerDetails.readerType)
                    {
                        case ReaderType.GeneralReaders: case ReaderType.FileType:
                            ValidateAndAddSingleFile(out dictXMLFieldValues, out Valid);
                            break;
                        case ReaderType.Online:
                            ValidateAndAddSingleUserAccount(out dictXMLFieldValues, out Valid);
                            break;
                    }
                }
                else if (tabCntrlAddFiles.SelectedTab.Text == m_BulkFileTabPageName)
                {
                    ValidateAndAddBulkFiles(out dictXMLFieldValues, out Valid);
                }
                else if (tabCntrlAddFiles.SelectedTab.Text == m_FindFileTabPage)
                {
                    ValidateAndAddSearchFiles(out dictXMLFieldValues, ref Valid);
                }

                if (Valid == true)
                {
                    // The hot folder name is the case folder name followed by the current case ID.
                    m_objBusinessLogic.CreateHotFolderWith(MessageClass.str_CaseFolderName + MessageClass.i_CurrentCaseID);
                    if (string.IsNullOrEmpty(MessageClass.i_CurrentCaseID))
                    {
                        m_objLogFile.LogError(CLASS_NAME, "btnAddFile_Click", "Hot folder not created as case id is 0");
                        return;
                    }
                   
                    // Only entries in the dictionary returned by the validator are checked here.
                    // Search-tab E01 images go into E01FilesToScan instead, so they never reach
                    // this loop.
                    foreach (MailExaminer.Classes.MessageClass.XMLFileValues dictvalue in dictXMLFieldValues.Values)
                    {
                        if (dictvalue.ReaderType != ReaderType.Online)
                        {
                            // The extension is lowercased before comparing, so "box.NSF" yields
                            // ".NSF" and then ".nsf", which matches.
                            if (Path.GetExtension(dictvalue.FilePath).ToLower().Equals(".nsf"))
                            {
                                // The Notes library is loaded, and the service is installed and
                                // started, once for each .nsf entry; two .nsf files run these
                                // steps twice.
                                m_objBusinessLogic.LoadNotesDLL();

                                PrinoVex_ServiceInstaller objPrinoVex_ServiceInstaller = new PrinoVex_ServiceInstaller();
                                objPrinoVex_ServiceInstaller.InstallNSFService();
                                MessageClass.Start_StopService(true, MessageClass.NSF_Service_Name);
                            }
                        }
                    }
                    this.Close();
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere above, including from a validator that rethrows or from
                // the service start-up, is logged and turns the result into Cancel.
                m_objLogFile.LogError(CLASS_NAME, "btnAddFile_Click", ex);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        /// <summary>
        /// Valid starts as true and is cleared by the empty-grid check, by the no-row-checked
        /// check, or by an exception.
        /// </summary>
        private void ValidateAndAddSearchFiles(out Dictionary<string, MessageClass.XMLFileValues> p_dictXMLFieldValues, ref bool Valid)
        {
            Valid = true;
            p_dictXMLFieldValues = new Dictionary<string, MessageClass.XMLFileValues>();
            try
            {
                // An empty search grid shows the "select file" alert and stops before any row is
                // read.
                if (dgvSearchFiles.Rows.Count == 0)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_FILE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                    return;
                }
                int checkCount = 0;
                foreach (DataGridViewRow row in dgvSearchFiles.Rows)
                {
                    // Column 0 holds each row's check state; only checked rows are queued, and
                    // each one adds 1 to checkCount.
                    if ((bool)(row.Cells[0].Value))
                    {
                        checkCount++;
                        string type = (string)row.Cells["Type"].Value;
                        string FilePath = Convert.ToString(row.Cells["FilePath"].Value);
                        // The shared selected file type is overwritten for each checked row, so
                        // after the loop it holds the last checked row's type.
                        MessageClass.str_SelectedFileType = Convert.ToString(row.Cells["Type"].Value);
                        m_objAllPresenter.GetFileName(FilePath);
                        // Rows whose type contains the E01 marker go to the image queue with a
                        // quick scan; all other rows go to the regular queue with an advanced
                        // scan.
                        if (MessageClass.str_SelectedFileType.Contains(MessageClass.E01))
                        {
                            System.IO.FileInfo fi = new System.IO.FileInfo(FilePath);
                            // Integer division twice turns bytes into whole mebibytes. For
                            // example, 5,500,000 bytes gives 5371, then 5, stored as "5"; files
                            // under 1 MiB give "0".
                            string FileSize = (fi.Length / 1024 / 1024).ToString();
                            MessageClass.objSelectedScanType = MessageClass.ScanType.Quick;
                            Dictionary<string, MessageClass.XMLFileValues> dictXMLFieldValuesSpecial = new Dictionary<string, MessageClass.XMLFileValues>();
                            // Each image row gets its own fresh dictionary. The type is passed
                            // with its extension stripped, along with the size and the ImageFile
                            // reader type.
                            m_objAllPresenter.AddXmlFieldValues(ref dictXMLFieldValuesSpecial, FilePath, m_objBusinessLogic.GetFileTypeWithoutExtension(MessageClass.str_SelectedFileType), MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Pending), MessageClass.objSelectedScanType.ToString(), FileSize, ReaderType.ImageFile);
                            if (!E01FilesToScan.ContainsKey(FilePath))
                            {
                                // The lookup by FilePath expects AddXmlFieldValues to key its
                                // entry by the path; a path already queued is skipped, not
                                // replaced.
                                E01FilesToScan.Add(FilePath, dictXMLFieldValuesSpecial[FilePath]);
                            }
                        }
                        else
                        {
                            // Regular rows accumulate in the caller's dictionary, so
                            // btnAddFile_Click can later check each of them for the .nsf service.
                            m_objAllPresenter.AddXmlFieldValues(ref p_dictXMLFieldValues, FilePath, MessageClass.str_SelectedFileType, MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Pending), MessageClass.ScanType.Advance.ToString());
                            if (!FilesToScan.ContainsKey(FilePath))
                            {
                                FilesToScan.Add(FilePath, p_dictXMLFieldValues[FilePath]);
                            }
                        }
                    }
                }
                // Rows were present but none was checked, so the same alert is shown and Valid is
                // set to false.
                if (checkCount == 0)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_FILE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                }
            }
            catch (Exception ex)
            {
                Valid = false;
                m_objLogFile.LogError(CLASS_NAME, "ValidateAndAddSearchFiles", ex);
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure shows its alert and returns with
        /// Valid false: user name, account domain, password, host, port, scan mode, then date
        /// range. Only after all of them pass is one entry built and queued under the full user
        /// name.
        /// </summary>
        private void ValidateAndAddSingleUserAccount(out Dictionary<string, MailExaminer.Classes.MessageClass.XMLFileValues> dictXmlFileValues, out bool Valid)
        {
            Valid = false;
            dictXmlFileValues = new Dictionary<string, MessageClass.XMLFileValues>();
            ReaderDetails readerDetails = null;
            string ServerName = null;
            string Port = null;
            string UserName = null;
            MessageClass.XMLFileValues xmlFileValue = null;
            try
            {
                readerDetails = (ReaderDetails)this.listView_SupportedTypes.SelectedItems[0].Tag;
                if (readerDetails == null)
                {
                    Valid = false;
                    return;
                }

                UserName = txtUserName.Text.Trim();

                if (string.IsNullOrEmpty(UserName))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_PROVID_USER_NAME, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                    return;
                }

                if (!UserName.Contains("@"))
                {
                    UserName = AddDomainName(UserName, readerDetails.Name);
                }
                if (!ValidateTheAccount(UserName, readerDetails.Name))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_INVALID_USER_NAME, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                    return;
                }
                if (string.IsNullOrEmpty(this.txtPassword.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ENTER_PASSWORD, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                    return;
                }
                // The host and port stored on the reader take priority; the text boxes are read
                // only when the reader leaves these values empty.
                ServerName = readerDetails.HostName;
                Port = readerDetails.PortNumber;
                if (string.IsNullOrEmpty(ServerName))
                {
                    if (string.IsNullOrEmpty(txtHostName.Text.Trim()))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_PROVID_HOST_NAME, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                        Valid = false;
                        return;
                    }
                    else
                    {
                        ServerName = this.txtHostName.Text.Trim();
                    }
                }

                if (string.IsNullOrEmpty(Port))
                {
                    if (string.IsNullOrEmpty(txtPortNumber.Text.Trim()))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ENTER_PORT_NUMBER, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                        Valid = false;
                        return;
                    }
                    else
                    {
                        Port = txtPortNumber.Text.Trim();
                    }
                }

                if (radioButton_Quick.Checked == false && radioButton_Advance.Checked == false)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_SCAN_MODE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                    Valid = false;
                    return;
                }
                if (radioButton_Quick.Checked)
                {
                    MessageClass.objSelectedScanType = MessageClass.ScanType.Quick;
                }
                else if (radioButton_Advance.Checked)
                {
                    MessageClass.objSelectedScanType = MessageClass.ScanType.Advance;
                }

                // When the range check fails, the method returns with Valid still false; whether
                // an alert is shown depends on IsValidRange.
                bool isValid = IsValidRange();
                if (isValid == false)
                {
                    return;
                }

                // The file type is taken from the selected list item's Text and stored in the
                // shared MessageClass field that the entry copies below.
                MessageClass.str_SelectedFileType = this.listView_SupportedTypes.SelectedItems[0].Text;

                xmlFileValue = new MailExaminer.Classes.MessageClass.XMLFileValues();

                xmlFileValue.Status = MailExaminer.Classes.MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Pending);
                xmlFileValue.ScanType = MailExaminer.Classes.MessageClass.objSelectedScanType.ToString();
                xmlFileValue.UserName = UserName;
                xmlFileValue.Password = this.txtPassword.Text.Trim();
                xmlFileValue.HostName = ServerName;
                xmlFileValue.PortNumber = Port;
                xmlFileValue.strReaderType = MailExaminer.Classes.MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.Online);
                xmlFileValue.ReaderType = ReaderType.Online;
                xmlFileValue.ReaderName = readerDetails.Name;
                xmlFileValue.CaseId = MailExaminer.Classes.MessageClass.i_CurrentCaseID;
                xmlFileValue.FileType = MailExaminer.Classes.MessageClass.str_SelectedFileType;
                if (checkBox_dateFilter.Checked == true)
                {
                    // Builds day, month name and year joined by dashes; Day 7 and Month 3 give
                    // "7-", then MessageClass.March, then "-" and the year. With the filter off,
                    // both date fields are left unset.
                    xmlFileValue.ToFilterDate = dateTimePicker_To.Value.Day + "-" + getMonthValue(dateTimePicker_To.Value.Month) + "-" + dateTimePicker_To.Value.Year;
                    xmlFileValue.FromFilterDate = dateTimePicker_From.Value.Day + "-" + getMonthValue(dateTimePicker_From.Value.Month) + "-" + dateTimePicker_From.Value.Year;
                }

                // With throttling on, both the speed and the percent text must be non-empty; they
                // are stored as typed, without trimming or number parsing.
                if (checkBox_throttling.Checked == true)
                {
                    if (string.IsNullOrEmpty(txtbx_BPS.Text))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_PROVID_BPS, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                        Valid = false;
                        return;
                    }
                    else
                    {
                        xmlFileValue.ThrottlongBPS = txtbx_BPS.Text;
                    }
                    if (string.IsNullOrEmpty(textBox_PERCENT.Text))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_PROVID_PERCENT, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Info);
                        Valid = false;
                        return;
                    }
                    else
                    {
                        xmlFileValue.ThrottlongPercent = textBox_PERCENT.Text;
                    }
                }
                if (!dictXmlFileValues.ContainsKey(UserName))
                {
                    dictXmlFileValues.Add(UserName, xmlFileValue);
                }
                // Dictionary.Add throws when FilesToScan already holds this user name; the catch
                // then logs it and Valid stays false, so the same account cannot be queued twice.
                this.FilesToScan.Add(UserName, dictXmlFileValues[UserName]);
                Valid = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ValidateAndAddSingleUserAccount", ex);
            }
            finally
            {
                readerDetails = null;
                ServerName = null;
                Port = null;
                UserName = null;
                xmlFileValue = null;
            }
        }
        private bool ValidateTheAccount(string UserName, string p_ReaderName)
        {
            bool Valid = true;
            try
            {
                switch (p_ReaderName)
                {
                    case "GMail":
                        Valid = UserName.Contains("@gmail") ? true : false;
                        break;
                    case "Yahoo":
                        Valid = UserName.Contains("@yahoo") ? true : false;
                        break;
                    case "Hotmail":
                        Valid = (UserName.Contains("@yahoo") || UserName.Contains("@gmail")) == false ? true : false;
                        break;
                }
            }
            catch (Exception ex)
            {
                Valid = false;
                m_objLogFile.LogError(CLASS_NAME, "AddDomainName", ex);
            }
            return Valid;
        }

        /// <summary>
        /// Appends the provider's domain for the three known reader names; any other reader name
        /// returns the user name unchanged.
        /// </summary>
        private string AddDomainName(string UserName, string p_ReaderName)
        {
            string NewUserName = null;
            try
            {
                NewUserName = UserName;
                switch (p_ReaderName)
                {
                    case "GMail":
                        NewUserName = UserName + "@gmail.com";
                        break;
                    case "Yahoo":
                        NewUserName = UserName + "@yahoo.com";
                        break;
                    case "Hotmail":
                        NewUserName = UserName + "@hotmail.com";
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddDomainName", ex);
            }
            return NewUserName;
        }

        /// <summary>
        /// Maps 1 through 12 to the month strings held by MessageClass; any other number returns
        /// null. DateTime.Month always falls in 1 to 12.
        /// </summary>
        private string getMonthValue(int number)
        {
            string monthName = null;
            try
            {
                switch (number)
                {
                    case 1: monthName = MessageClass.January;
                        break;
                    case 2: monthName = MessageClass.February;
                        break;
                    case 3: monthName = MessageClass.March;
                        break;
                    case 4: monthName = MessageClass.April;
                        break;
                    case 5: monthName = MessageClass.May;
                        break;
                    case 6: monthName = MessageClass.June;
                        break;
                    case 7: monthName = MessageClass.July;
                        break;
                    case 8: monthName = MessageClass.August;
                        break;
                    case 9: monthName = MessageClass.September;
                        break;
                    case 10: monthName = MessageClass.October;
                        break;
                    case 11: monthName = MessageClass.November;
                        break;
                    case 12: monthName = MessageClass.December;
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "[ getMonthValue ] ", ex);

            }
            return monthName;
        }
        #endregion
    }
}

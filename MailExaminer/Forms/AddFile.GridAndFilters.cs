/*
 * Runs the add-file form's grid work and filters. It localizes the form's captions, builds the
 * temp grid of files to add, and fills that grid from a single file or a whole folder tree. It can
 * also search drive root folders for files matching a pattern and list them in a separate search
 * grid. AddFileToGridView classifies each path through m_objAllPresenter.CheckFileIsValid and
 * passes accepted ones to AddFileToDT, which looks up the Type and ScanMode drop-down items that
 * InitialiseComboBox loads, so CreateGridColumn_AllTempFile must run before any file is added.
 * btnSearch_Click starts a search on a BackgroundWorker, results reach the grid through Invoke,
 * and the shared m_IsStopSearch flag carries a stop request from the button to the completion
 * handler. Dragging the tab control moves its outermost parent control.
 */
namespace MailExaminer.Forms
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    using MailExaminer.Classes;

    using SysFramework.Tools;
    using SysFramework.Tools.SysForm;

    using MailExaminerManager;

    using PrinoVex.ISearch;

    /// <summary>
    /// this form is used to add the pst file in the form
    /// </summary>
    public partial class AddFile : SysForm
    {
        #region Private Method

        /// <summary>
        /// InitialiseLocalization of ui
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initLocalizationStrings()
        {
            // Each caption is looked up by key through m_objLocalLibrary in m_strSelectedLanguage,
            // so every text follows the language that is set at the moment this method runs.
            lblHeader.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_CAPTION_FORMHEADER",
                           m_strSelectedLanguage);


            lblSelectFolder.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_CAPTION_BULK_HEADER",
                           m_strSelectedLanguage);

            lblNoteForDup.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_DUP_NOTE",
                            m_strSelectedLanguage);

            grbScanMode.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_SCANMODE",
                            m_strSelectedLanguage);

            lblSelectFile.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_SELECTFILE",
                            m_strSelectedLanguage);

            radioButton_Quick.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_RADIOBUTTTON_QUICK",
                           m_strSelectedLanguage);

            radioButton_Advance.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_RADIOBUTTTON_ADVANCE",
                            m_strSelectedLanguage);

            lblEdbMessage.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_EDBMESSAGE",
                            m_strSelectedLanguage);

            labelQuickModeDescription.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_QUICK_MODE_DESCRIPTION",
                            m_strSelectedLanguage);

            labelAdvanceModeDescription.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABEL_ADVANCE_MODE_DESCRIPTION",
                            m_strSelectedLanguage);

            //////////////////////Date Filter UI///////////////////
            lbl_UserName.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_USERNAME",
                            m_strSelectedLanguage);

            lbl_HostName.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_LABLE_HOST_NAME",
                           m_strSelectedLanguage);

            lbl_Password.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_PASSWORD",
                            m_strSelectedLanguage);

            lbl_PortNumber.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_PORT_NUMBER",
                            m_strSelectedLanguage);

            lbl_date_to.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_DATE_TO",
                            m_strSelectedLanguage);

            label_From.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_DATE_FROM",
                            m_strSelectedLanguage);

            lbl_BPS.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_BPS",
                            m_strSelectedLanguage);

            lblPercent.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_LABLE_PERCENT",
                           m_strSelectedLanguage);

            checkBox_dateFilter.Text = m_objLocalLibrary.GetString(
                             "ADDFILEFORM_LABLE_DATE_FILTER",
                             m_strSelectedLanguage);

            checkBox_throttling.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_LABLE_THROTTLING",
                            m_strSelectedLanguage);

            // A new ToolTip is created on each call and attached to the rate text box, so the hint
            // shown on hover is the localized tooltip text.
            System.Windows.Forms.ToolTip oKBPStootip = new ToolTip();
            oKBPStootip.SetToolTip(this.txtbx_BPS, m_objLocalLibrary.GetString(
                            "ADDFILEFORM_KBPS_TOOLTIP_TXT",
                            m_strSelectedLanguage));

            //////////////////////Buttons UI///////////////////
            btnAddFile.Text = m_objLocalLibrary.GetString(
                            "COMMON_ACTION_ADDCASE",
                            m_strSelectedLanguage);

            btnBrowse.Text  = m_objLocalLibrary.GetString(
                            "COMMON_ACTION_BROWSE",
                            m_strSelectedLanguage);

            btnCancel.Text = m_objLocalLibrary.GetString(
                            "COMMON_ACTION_CANCEL",
                            m_strSelectedLanguage);

            btnAddFileFolder.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_BUTTON_ADDFILE",
                            m_strSelectedLanguage);

            btnAddFolder.Text = m_objLocalLibrary.GetString(
                                        "ADDFILEFORM_BUTTON_ADDFOLDER",
                                        m_strSelectedLanguage);

            btnRemoveFile.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_BUTTON_REMOVE",
                            m_strSelectedLanguage);

            btnSearching.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_TABPAGE_FIND_SEARCH",
                            m_strSelectedLanguage);


            lblSelectType.Text = m_objLocalLibrary.GetString(
                           "ADDFILEFORM_TABPAGE_FIND_SELECT_TYPES",
                           m_strSelectedLanguage);

            // The chained assignment sets the tab caption and keeps the same localized text in
            // m_BulkFileTabPageName; the two following tab pages do the same with their own
            // fields.
            this.m_BulkFileTabPageName = tbPageBulk.Text = m_objLocalLibrary.GetString(
                                            "ADDFILEFORM_TABPAGE_BULK",
                                            m_strSelectedLanguage);

            this.m_SingleFileTabPageName = tbPageAddFile.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_TABPAGE_SINGLE",
                            m_strSelectedLanguage);

            this.m_FindFileTabPage = tbPageFind.Text = m_objLocalLibrary.GetString(
                            "ADDFILEFORM_TABPAGE_FIND",
                            m_strSelectedLanguage);

            //////////Temp table/////////////////

            dgvTempFiles.Columns["FileName"].HeaderText    = Column_Display.AllFileColumn_DisplayName.FILENAME;
            // The temp grid headers come from Column_Display constants rather than the language
            // library. Indexing Columns by name needs the columns to exist already, which
            // CreateGridColumn_AllTempFile provides. Otherwise the lookup yields null, this method
            // throws with no handler of its own, and the search grid headers below stay unset.
            dgvTempFiles.Columns["FilePath"].HeaderText    = Column_Display.AllFileColumn_DisplayName.FILEPATH;
            dgvTempFiles.Columns["ScanMode"].HeaderText    = Column_Display.AllFileColumn_DisplayName.SCANMODE;
            dgvTempFiles.Columns["Type"].HeaderText        = Column_Display.AllFileColumn_DisplayName.TYPE;

            // The search grid headers use localized keys. That grid's rows are filled by position
            // as check value, name, path, type and size.
            dgvSearchFiles.Columns["FileName"].HeaderText   = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_FILENAME", m_strSelectedLanguage);
            dgvSearchFiles.Columns["FilePath"].HeaderText   = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_FILEPATH", m_strSelectedLanguage); ;
            dgvSearchFiles.Columns["Type"].HeaderText       = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_FILETYPE", m_strSelectedLanguage);
            dgvSearchFiles.Columns["FileSize"].HeaderText   = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_FILESIZE", m_strSelectedLanguage);
        }

        /// <summary>
        /// Create Grid Columns for all file table(temp grid) and also set style and width
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CreateGridColumn_AllTempFile()
        {
            string strMethodName = "CreateGridColumn_AllTempFile";
            try
            {
                // Columns are added in this order, FilePath first and FileName second. AddFileToDT
                // depends on this because Rows.Add fills cells by position with the path and then
                // the name.
                Classes.Mail_DataStore.AddColumnsToDataGridView(
                "FilePath",
                Column_Display.AllFileColumn_DisplayName.FILEPATH,
                 false, Classes.Mail_DataStore.ColumnType.TextBox,
                    ref dgvTempFiles);

                Classes.Mail_DataStore.AddColumnsToDataGridView(
                    "FileName",
                    Column_Display.AllFileColumn_DisplayName.FILENAME,
                     true, Classes.Mail_DataStore.ColumnType.TextBox,
                        ref dgvTempFiles);

                Classes.Mail_DataStore.AddColumnsToDataGridView(
                    "Type",
                    Column_Display.AllFileColumn_DisplayName.TYPE,
                     true, Classes.Mail_DataStore.ColumnType.DropDownList,
                        ref dgvTempFiles);


                Classes.Mail_DataStore.AddColumnsToDataGridView(
                    "ScanMode",
                    Column_Display.AllFileColumn_DisplayName.SCANMODE,
                     false, Classes.Mail_DataStore.ColumnType.DropDownList,
                        ref dgvTempFiles);

                // The drop-down items can only be loaded once the Type and ScanMode combo columns
                // exist, so this call must stay after the four column additions.
                InitialiseComboBox();
                dgvTempFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                dgvTempFiles.ColumnHeadersHeight = 20;
                dgvTempFiles.Columns["ScanMode"].Width = 90;
                // FileName is made read-only here, so the user cannot edit the displayed name in
                // the grid.
                dgvTempFiles.Columns["FileName"].ReadOnly = true;
            }
            catch (Exception exception)
            {
                // Any failure is logged and swallowed, so the caller cannot tell whether the grid
                // was built.
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exception);
            }
        }

        /// <summary>
        /// Adding files ftom path to temp grid(Grid for all files)
        /// </summary>
        /// <param name="p_strFilePath">file path pr folder path</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddFileToGridView(string p_strFilePath)
        {
            string strMethodName = "AddFileToGridView";
            string strFileExtention = string.Empty;
            bool p_bIsAdvanceSupported = false;
            DirectoryInfo objFolder = null;
            FileInfo[] GetFileInFolder = null;
            MessageClass.ScanType ReaderScanType = MessageClass.ScanType.Quick;
            int                   FileNotsupport = 0;
            try
            {
                // When called off the UI thread, the same call is repeated on the UI thread
                // through Invoke. That blocks the caller until the grid work is finished, and only
                // the UI-thread pass does the work.
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddFileToGridViewDelegate(AddFileToGridView), new object[] { p_strFilePath });
                }
                else
                {
                    // File.GetAttributes throws for a path that does not exist. That lands in the
                    // catch below, which logs the error and adds or shows nothing.
                    FileAttributes p_Attributes = File.GetAttributes(p_strFilePath);
                    if ((p_Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        // A path flagged as a directory that no longer exists falls through
                        // silently to the grid refresh, with no alert.
                        if (Directory.Exists(p_strFilePath))
                        {
                            objFolder       = new DirectoryInfo(p_strFilePath);
                            // Walks every subfolder. An unreadable subfolder is logged and
                            // skipped, and the files from the other folders are still added.
                            List<FileInfo> oFolderFiles = new List<FileInfo>();
                            // CollectFolderFiles fills the one list through every readable
                            // subfolder, depth first.
                            CollectFolderFiles(objFolder, oFolderFiles);
                            GetFileInFolder = oFolderFiles.ToArray();

                            // Example: a tree holding 5 files of which 3 pass CheckFileIsValid
                            // adds those 3 rows and shows no alert. If all 5 fail, FileNotsupport
                            // reaches 5, equals the length, and the no-supported-files warning
                            // appears.
                            if (GetFileInFolder.Length > 0)
                            {
                                for (int Count = 0; Count < GetFileInFolder.Length; Count++)
                                {
                                    // CheckFileIsValid reports, through its out parameters, the
                                    // type name to preselect and whether advance scanning is
                                    // supported. The latter chooses Advance over Quick as the
                                    // row's default scan mode.
                                    if (m_objAllPresenter.CheckFileIsValid(GetFileInFolder[Count].FullName,
                                        out strFileExtention, out p_bIsAdvanceSupported, AllSupportedSourceTypes))
                                    {
                                        if (p_bIsAdvanceSupported)
                                        {
                                            ReaderScanType = MessageClass.ScanType.Advance;
                                        }
                                        else
                                        {
                                            ReaderScanType = MessageClass.ScanType.Quick;
                                        }
                                        // The result of AddFileToDT is ignored, so a file already
                                        // in the grid is skipped quietly and still counts as
                                        // supported for the check below.
                                        AddFileToDT(GetFileInFolder[Count].FullName, strFileExtention, ReaderScanType);
                                    }
                                    else
                                    {
                                        FileNotsupport++;
                                    }                                  
                                        
                                }
                                //if no supported file is present in folder
                                if (GetFileInFolder.Length == FileNotsupport)
                                {
                                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                      MessageClass.constants.UTIL_NO_SUPPORTED_FILES_PRESENT, Choice.OK, IconType.Warning);
                                    // Returning here skips the grid refresh at the end of the
                                    // method.
                                    return;
                                }
                            }
                            else
                            {
                                // Reached when the folder and all its readable subfolders hold no
                                // files at all.
                                SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                        MessageClass.constants.UTIL_NO_FILE_PRESENT, Choice.OK, IconType.Warning);
                                return;
                            }
                        }                        
                    }
                    else
                    {
                        // A single file gets the same classification, but an unsupported file
                        // raises its own alert instead of being counted.
                        if (m_objAllPresenter.CheckFileIsValid(p_strFilePath, out strFileExtention,
                            out p_bIsAdvanceSupported, AllSupportedSourceTypes))
                        {
                            if (p_bIsAdvanceSupported)
                            {
                                ReaderScanType = MessageClass.ScanType.Advance;
                            }
                            else
                            {
                                ReaderScanType = MessageClass.ScanType.Quick;
                            }

                            AddFileToDT(p_strFilePath, strFileExtention, ReaderScanType);
                        }
                        else
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                        MessageClass.constants.UTIL_FILE_NOT_SUPPORTED, Choice.OK, IconType.Warning);
                        }
                        
                    }

                    dgvTempFiles.Refresh();
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exception);
            }
            finally
            {
                objFolder = null;
                GetFileInFolder = null;
            }

        }


        /// <summary>
        /// Collects the files of a folder and all its subfolders, skipping folders that cannot be read
        /// </summary>
        private void CollectFolderFiles(DirectoryInfo p_Folder, List<FileInfo> p_Files)
        {
            // A folder's files are added before its subfolders are listed. If GetDirectories is
            // refused, the folder's own files are kept; if GetFiles is refused, neither its files
            // nor its subfolders are visited. Only UnauthorizedAccessException is absorbed here.
            // Any other exception escapes to AddFileToGridView, whose handler logs it and adds
            // none of the collected files.
            try
            {
                p_Files.AddRange(p_Folder.GetFiles("*.*"));
                foreach (DirectoryInfo oSubFolder in p_Folder.GetDirectories())
                {
                    // Each subfolder is walked fully before the next one, so the list holds a
                    // folder's files followed by those of each subfolder tree in turn.
                    CollectFolderFiles(oSubFolder, p_Files);
                }
            }
            catch (UnauthorizedAccessException exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "CollectFolderFiles", exception);
            }
        }

        /// <summary>
        /// Add file to temp grid for update
        /// </summary>
        /// <param name="p_strFilePath"> file path</param>
        /// <param name="DefaultFileType"> file tyoe</param>
        /// <param name="DefaultScanType">file scan mode</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AddFileToDT(string p_strFilePath, string DefaultFileType, MessageClass.ScanType DefaultScanType)
        {
            string strMethodName = "AddFileToDT";
            string strFileExtention = string.Empty;
            bool p_bIsAdded = false;
            int NoOfRow = 0;
            int ExtentionIndex=0;

            DataGridViewComboBoxColumn typeComboBoxColumn = null;
            DataGridViewComboBoxColumn ModeComboBoxColumn = null;
            try
            {
                // A path that does not exist adds nothing, and the method returns false.
                if (File.Exists(p_strFilePath))
                {
                    // Duplicate check: the path is compared with each row's FilePath by exact
                    // string equality, so paths that differ only in letter case count as different
                    // files. A row whose cell read throws is logged, and the scan goes on to the
                    // next row.
                    for (int Count = 0; Count < dgvTempFiles.RowCount; Count++)
                    {
                        try
                        {
                            if (Convert.ToString(dgvTempFiles["FilePath", Count].Value) == p_strFilePath)
                            {
                                return p_bIsAdded;
                            }
                        }
                        catch (Exception exception)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName+"[For Loop]", exception);
                        }
                    }

                    // Example: C:\Mail\Box.PST gives "*.PST" and then "*.pst". A path with no
                    // extension gives just "*", which selects the else branches below.
                    strFileExtention = '*' + Path.GetExtension(p_strFilePath);

                    strFileExtention = strFileExtention.ToLower();

                    typeComboBoxColumn = (DataGridViewComboBoxColumn)dgvTempFiles.Columns["Type"];
                    ModeComboBoxColumn = (DataGridViewComboBoxColumn)dgvTempFiles.Columns["ScanMode"];

                    if (!strFileExtention.Equals("*"))
                    {

                        // The row is appended at the bottom. Rows.Add fills the first two cells by
                        // position with path and name, and returns the new row's index, which
                        // every later cell assignment uses.
                        NoOfRow = dgvTempFiles.Rows.Add(p_strFilePath, Path.GetFileName(p_strFilePath));
                    }
                    else
                    {
                        // A file without an extension is inserted at index 0, so it appears at the
                        // top of the grid.
                        NoOfRow = 0;
                        dgvTempFiles.Rows.Insert(NoOfRow, p_strFilePath, Path.GetFileName(p_strFilePath));
                    }
                    if (!strFileExtention.Equals("*"))
                    {
                        // The type is preselected only when the name from CheckFileIsValid is one
                        // of the Type drop-down items; otherwise the cell is left unset.
                        if (typeComboBoxColumn.Items.Contains(DefaultFileType))
                        {
                             ExtentionIndex = typeComboBoxColumn.Items.IndexOf(DefaultFileType);
                            dgvTempFiles.Rows[NoOfRow].Cells["Type"].Value = typeComboBoxColumn.Items[ExtentionIndex];
                            
                        }
                    }
                    else {
                        // Extensionless rows get the select-type placeholder and red text, which
                        // sets them apart from rows whose type is known.
                        dgvTempFiles.Rows[NoOfRow].Cells["Type"].Value = typeComboBoxColumn.Items[typeComboBoxColumn.Items.IndexOf(MessageClass.Str_Select_Type)];
                        dgvTempFiles.Rows[NoOfRow].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                    
                    }
                    // The file name cell shows the full path as its tooltip.
                    dgvTempFiles.Rows[NoOfRow].Cells["FileName"].ToolTipText =
                    Convert.ToString(dgvTempFiles.Rows[NoOfRow].Cells["FilePath"].Value);


                    // The enum name is looked up among the ScanMode items, which
                    // InitialiseComboBox adds from the same enum values. If the name were missing,
                    // IndexOf would give -1 and the indexer would throw. The catch would then log
                    // it, leave the already added row in the grid, and return false.
                    dgvTempFiles.Rows[NoOfRow].Cells["ScanMode"].Value =
                      ModeComboBoxColumn.Items[ModeComboBoxColumn.Items.IndexOf(DefaultScanType.ToString())];

                    // Advance rows get a read-only, greyed ScanMode cell, so their mode cannot be
                    // changed in the grid; Quick rows stay editable.
                    if (DefaultScanType == MessageClass.ScanType.Advance)
                    {
                        dgvTempFiles.Rows[NoOfRow].Cells["ScanMode"].ReadOnly = true;
                        dgvTempFiles.Rows[NoOfRow].Cells["ScanMode"].Style.BackColor = System.Drawing.SystemColors.Control;
                    }
                    // Set only after every step above has succeeded.
                    p_bIsAdded = true;

                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exception);
            }

            return p_bIsAdded;
        }

        /// <summary>
        /// InitaliseComboBox of all grid for scan mode and file type
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitialiseComboBox()
        {
            string strMethodName = "InitialiseComboBox";

            DataGridViewComboBoxColumn oFileTypeColumn = null;
            try
            {
                //Add column data for type
                oFileTypeColumn = (DataGridViewComboBoxColumn)dgvTempFiles.Columns["Type"];
                // The placeholder is added because AddFileToDT looks it up for extensionless
                // files. Once Sorted is set below, it takes its alphabetical place among the type
                // names.
                oFileTypeColumn.Items.Add(MessageClass.Str_Select_Type);

                // Only readers whose readerType is not Lib become choices, and EML and MSG are
                // left out. Both sides are lowered before comparing, so any casing of those two
                // names is excluded.
                foreach (global::MailExaminerManager.MailExaminerManager.ReaderDetails oDetails in AllSupportedSourceTypes)
                {
                    if (oDetails.readerType != global::MailExaminerManager.MailExaminerManager.ReaderType.Lib)
                    {

                        if (oDetails.Name.ToLower() != "EML".ToLower() && oDetails.Name.ToLower() != "MSG".ToLower())
                        {
                            oFileTypeColumn.Items.Add(oDetails.Name);
                        }
                    }
                }

                oFileTypeColumn.Sorted = true;

                // // Add Column data for ScanModeComboBox //
                oFileTypeColumn = (DataGridViewComboBoxColumn)dgvTempFiles.Columns["ScanMode"]; //adding a drop down mode column

                // The items are the enum names as text, the same form AddFileToDT searches with
                // DefaultScanType.ToString(). The local variable is reused here for the second
                // column.
                oFileTypeColumn.Items.Add(Convert.ToString(MessageClass.ScanType.Advance));
                oFileTypeColumn.Items.Add(Convert.ToString(MessageClass.ScanType.Quick));
                oFileTypeColumn.Sorted = true;

            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exception);
            }
        }

        /// <summary>
        /// Compares only the calendar dates of the two pickers, so times of day are ignored.
        /// Returns true only when From falls after To, after showing the invalid-filter warning.
        /// For example, From one day after To gives true. The same day, From before To, or any
        /// exception, which is only logged, gives false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ValidateDateTime()
        {
            string strMethodName = "ValidateDateTime";
            bool isValid = false;
            try
            {
                if (!(dateTimePicker_From.Value.Date <= dateTimePicker_To.Value.Date))
                {

                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_INVALID_DATE_FILTER,
                      Choice.OK, IconType.Warning);
                    isValid = true;
                }

            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exception);
            }
            return isValid;
        }

        #endregion

        #region Date Filter Checkbox Clicked

        /// <summary>
        /// The date filter panel is enabled exactly while the box is checked. Unchecking disables
        /// the panel but does not touch its picker values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkBox_dateFilter_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox_dateFilter.Checked)
            {
                panel_Filter.Enabled = true;
            }
            else
            {
                panel_Filter.Enabled = false;
            }
        }

        #endregion

        #region Throttling Checkbox Clicked
        /// <summary>
        /// The throttling panel is enabled exactly while the box is checked. Its rate text box is
        /// not cleared when the box is unchecked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void checkBox_throttling_CheckedChanged(object sender, System.EventArgs e)
        {
            if (checkBox_throttling.Checked)
            {
                panel_Throttling.Enabled = true;
            }
            else
            {
                panel_Throttling.Enabled = false;
            }
        }

        #endregion


        #region TabControl Move Event Methods
        /// <summary>
        /// Moves the outermost control of the tab control's parent chain while the left button is
        /// held and m_movable is set. The offset is the pointer's distance from where it was
        /// pressed. Because the window moves with the pointer, the pointer is back at that spot
        /// inside the tab control after each move. Example: pressed at (10,5) and moved to (14,8),
        /// the window shifts 4 right and 3 down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tabCntrlAddFiles_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // If m_parent is still unset, it is resolved here from the control that raised the
                // event.
                if (m_parent == null)
                {
                    getParentForm((Control)sender);
                }

                if (e.Button == MouseButtons.Left && m_parent != null && m_movable)
                {

                    m_parent.Left += e.X - TabControlMouseDownLocation.X;
                    m_parent.Top += e.Y - TabControlMouseDownLocation.Y;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "tabCntrlAddFiles_MouseMove", exception);
            }
        }

        /// <summary>
        /// Records the press point in tab control coordinates, which MouseMove subtracts from later
        /// pointer positions. Nothing is recorded when m_movable is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void tabCntrlAddFiles_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (m_movable)
                {
                    if (m_parent == null)
                    {
                        // The search starts from this form's Parent. When that is null, nothing is
                        // found here, and MouseMove resolves m_parent from the sender instead.
                        getParentForm(this.Parent);
                    }

                    if (e.Button == MouseButtons.Left)
                    {
                        TabControlMouseDownLocation = e.Location;
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "tabCntrlAddFiles_MouseDown", exception);
            }
        }

        /// <summary>
        /// Follows Parent links upward by recursion and stores the topmost control, the one with no
        /// parent, in m_parent. A null start leaves m_parent unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void getParentForm(Control p_control)
        {
            try
            {
                if (p_control != null)
                {
                    if (p_control.Parent == null)
                    {
                        m_parent = p_control;
                    }
                    else
                    {
                        getParentForm(p_control.Parent);
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "getParentForm", exception);
            }
        }



        #endregion
        #region Find Files

        /// <summary>
        /// Searches each drive's root directory in turn for p_Pattern. A drive whose search throws
        /// is logged as information only, and the loop goes on with the next drive.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetParticularpatternFiles(string p_Pattern)
        {
            try
            {
                DriveInfo[] AlllDrives = DriveInfo.GetDrives();

                for (int CounttDrive = 0; CounttDrive < AlllDrives.Length; CounttDrive++)
                {
                    try
                    {
                        DriveInfo SingleDrive = AlllDrives[CounttDrive];

                        SearchAndAddInGrid(SingleDrive.RootDirectory.ToString(), p_Pattern);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogInformation(ex.Message);
                    }
                }

            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetParticularpatternFiles", exception);
            }
        }

        /// <summary>
        /// Collects matching files for one root through GetAllFileFromPath, which fills the list
        /// passed by reference. The files are added to the search grid only when at least one was
        /// found. An exception is logged and ends the search of this root only.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SearchAndAddInGrid(string p_DrivePath, string p_Pattern)
        {
            try
            {
                m_objLogFile.LogInformation("In SearchAndAddInGrid Method for pattern : " + p_Pattern);

                List<FileInfo> Result = new List<System.IO.FileInfo>();

                GetAllFileFromPath(p_DrivePath, p_Pattern, ref Result);

                m_objLogFile.LogInformation("Total File founds for pattern " + p_Pattern + " :: " + Result.Count);

                if (Result.Count > 0)
                {
                    AddSearchFilesToGridView(Result);
                }

                m_objLogFile.LogInformation("Out SearchAndAddInGrid Method");
                return;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchAndAddInGrid", exception);
            }
        }

        /// <summary>
        /// Adds one unchecked row per dictionary entry. The key is taken as a path for the name and
        /// full path cells, the value fills the type cell, and the size cell stays empty. Off the
        /// UI thread the call is repeated through the grid's Invoke, and a row that fails to add is
        /// skipped silently.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSearchFoldersToGridView(Dictionary<string,string> p_Folders)
        {
            try
            {
                if (this.dgvSearchFiles.InvokeRequired)
                {
                    this.dgvSearchFiles.Invoke(new AddSearchFolderToGridView(AddSearchFoldersToGridView), new object[] { p_Folders });
                }
                else
                {
                    foreach (KeyValuePair<string, string> SingleFolder in p_Folders)
                    {
                        try
                        {
                            this.dgvSearchFiles.Rows.Add(false, Path.GetFileName(SingleFolder.Key), Path.GetFullPath(SingleFolder.Key), SingleFolder.Value, null);
                        }
                        catch
                        { }
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddSearchFilesToGridView", exception);
            }
        }

        /// <summary>
        /// Adds one unchecked row per file, with its name, full path, the type from
        /// m_objBusinessLogic.GetFileType and its length in bytes. Off the UI thread the call is
        /// repeated through Invoke. A file whose row fails, for instance because reading Length
        /// throws for a file that has since gone, is skipped without a log entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddSearchFilesToGridView(List<System.IO.FileInfo> f_Files)
        {
            m_objLogFile.LogInformation("In AddSearchFilesToGridView Method");
            try
            {
                if (this.dgvSearchFiles.InvokeRequired)
                {
                    this.dgvSearchFiles.Invoke(new AddSearchFileToGridView(AddSearchFilesToGridView), new object[] { f_Files });
                }
                else
                {
                    for (int CounttDrive = 0; CounttDrive < f_Files.Count; CounttDrive++)
                    {
                        try
                        {
                            FileInfo SingleFile = f_Files[CounttDrive];

                            this.dgvSearchFiles.Rows.Add(false, SingleFile.Name,SingleFile.FullName, m_objBusinessLogic.GetFileType(SingleFile.Name),SingleFile.Length);
                        }
                        catch
                        { 
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddSearchFilesToGridView", exception);
            }
            m_objLogFile.LogInformation("Out AddSearchFilesToGridView Method");
        }



        /// <summary>
        /// One button both starts and stops a search, and its current caption tells which. When the
        /// caption equals the localized stop text, the user is asked to confirm, and a yes only
        /// sets m_IsStopSearch; the worker is not cancelled here. Otherwise a new search is
        /// started.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnSearching.Text == m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_STOP", m_strSelectedLanguage))
                {
                    if (DialogResult.Yes == SysUtil.ShowAlert(MessageClass.str_CompanyName + " " + MessageClass.str_ProductName,
                        m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_CONFIRM_STOP_SEARCH", m_strSelectedLanguage),
                        SysFramework.Tools.Choice.YesNo, SysFramework.Tools.IconType.Question))
                    {
                        m_IsStopSearch = true;
                    }
                }
                else
                {
                    // At least one of the twelve type boxes must be checked, and m_SelectedDrives
                    // must not be empty. Either failure shows a message and returns before
                    // anything on the form changes.
                    if (!cbPST.Checked && !cbOST.Checked && !cbBAT.Checked && !cbMSG.Checked && !cbDBX.Checked && !cbEDB.Checked
                        && !cbEML.Checked && !cbEudora.Checked && !cbIncrediMail.Checked && !cbLotusNotes.Checked && !cbMBOX.Checked&&!cbOlm.Checked)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_NO_TYPE_SELECTED", m_strSelectedLanguage),
                        SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Information);

                        return;
                    }
                    if (m_SelectedDrives.Count == 0)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_NO_DRIVE_SELECTED", m_strSelectedLanguage),
                        SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Information);

                        return;
                    }

                    // Old results are cleared, the caption switches to stop, and the flag is reset
                    // before the worker starts, so a stop from an earlier search does not carry
                    // over.
                    dgvSearchFiles.Rows.Clear();

                    btnSearching.Text = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_STOP", m_strSelectedLanguage);

                    m_IsStopSearch = false;

                    EnableOrDisableSearchControl(false);

                    // DoEvents lets the new caption and the disabled controls repaint before the
                    // worker is created.
                    System.Windows.Forms.Application.DoEvents();

                    // A new worker is made for each search. DoWork runs on a pool thread, while
                    // RunWorkerCompleted is raised on the UI thread because the worker is started
                    // from it.
                    BackgroundWorker Worker = new BackgroundWorker();

                    Worker.DoWork += new DoWorkEventHandler(f_BgwSearchFiles_DoWork);
                    Worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_BgwSearchFiles_RunWorkerCompleted);

                    Worker.RunWorkerAsync();

                    pcSearching.Visible = true;
                }
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnSearch_Click", exception);
            }
        }

        /// <summary>
        /// Toggles the type boxes, the all-drives box and the add and cancel buttons together.
        /// btnSearching is not among them, so it stays enabled during a search and can be used to
        /// stop it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void EnableOrDisableSearchControl(bool p_IsEnable)
        {
            try
            {
                cbPST.Enabled       = p_IsEnable;
                cbOST.Enabled       = p_IsEnable;
                cbDBX.Enabled       = p_IsEnable;
                cbEDB.Enabled       = p_IsEnable;
                cbEML.Enabled       = p_IsEnable;
                cbMSG.Enabled       = p_IsEnable;
                cbEudora.Enabled    = p_IsEnable;
                cbLotusNotes.Enabled    = p_IsEnable;
                cbIncrediMail.Enabled   = p_IsEnable;
                cbMBOX.Enabled          = p_IsEnable;
                cbOlm.Enabled           = p_IsEnable;
                cbBAT.Enabled           = p_IsEnable;
                cbAllDrives.Enabled     = p_IsEnable;
                btnAddFile.Enabled      = p_IsEnable;
                btnCancel.Enabled       = p_IsEnable;
            }
            catch (Exception exception)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableSearchControl", exception);
            }
        }


        /// <summary>
        /// Runs when the worker ends, whether the search finished or a stop was confirmed. The
        /// summary alert appears only when no stop was requested, and it reports success when the
        /// grid holds any row. The flag is then reset and the search controls are enabled again.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void f_BgwSearchFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            m_objLogFile.LogInformation("In f_BgwSearchFiles_RunWorkerCompleted");

            pcSearching.Visible = false;
            btnSearching.Text = m_objLocalLibrary.GetString("ADDFILEFORM_TABPAGE_FIND_SEARCH", m_strSelectedLanguage);

            if (!m_IsStopSearch)
            {
                if (dgvSearchFiles.Rows.Count > 0)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName + " " + MessageClass.str_ProductName,
                        "Search is completed successfully.",
                        SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                }
                else
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName + " " + MessageClass.str_ProductName,
                        "No file found.",
                        SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                }
            }

            m_IsStopSearch = false;
            EnableOrDisableSearchControl(true);

            System.Windows.Forms.Application.DoEvents();

            m_objLogFile.LogInformation("Out f_BgwSearchFiles_RunWorkerCompleted");

        }

    #endregion
    }
}

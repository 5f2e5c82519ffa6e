/*
 * Handles case setup and the main view's supporting actions: it creates the app's storage folders,
 * restores the saved font and language, creates and saves cases, adds evidence files and scans E01
 * images. The shared state is the static paths in MessageClass. CreateAppDirectory sets the
 * destination path, and the preview folder, the add-file flow and the E01 list file are all built
 * from it, so it has to run first. Saving runs on a worker thread while the UI thread waits on
 * m_CaseSavedEvent. E01 scans and attachment loads also run off the UI thread, and the
 * Enable/Disable helpers marshal control changes back through Invoke. The per-case list of scanned
 * E01 files is written to and read from a binary file whose name contains the case ID.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections.Generic;
using System.ComponentModel;
using MailExaminer.UserControls;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools;
using Logger;
using System.IO;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SYSLocalLibrary;
using MailExaminer.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
    {
        #region PublicMethods
        /// <summary>
        /// Kills every running process whose name starts with the given text, so a short prefix can
        /// match several unrelated processes, and the current process too if its name matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void KillProcess(string name)
        {
            foreach (var item in Process.GetProcesses())
            {
                // The try is inside the loop, so a process that cannot be read or killed (access
                // denied, already exited) is logged and the rest of the list is still processed.
                try
                {
                    if (item.ProcessName.StartsWith(name))
                        item.Kill();
                }
                catch (Exception ex)
                { m_objLogFile.LogError(CLASS_NAME, "KillProcess", ex); }
            }
        }
        #endregion
        #region PrivateMethods

        #region ApplyPreviouslySavedFont
        /// <summary>
        /// Load Previouly saved font
        /// </summary>
        /// <param name="FilePath"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplyPreviouslySavedFont(string FilePath)
        {
            // Any failure, including a null result from deserialization, is caught and logged, so
            // the current font stays in use and startup continues.
            try
            {
                // When no saved font file exists nothing is changed and the form keeps its
                // designer font.
                if (File.Exists(FilePath))
                {
                    Font fontApplied = m_objBusinessLogic.DeserializeFont(FilePath);
                    if (fontApplied != null)
                    {
                        // The field is set before SetFont walks the control tree. It is then
                        // copied to the static MessageClass.m_font so that forms opened later can
                        // pick up the same font.
                        m_font = fontApplied;
                        m_objBusinessLogic.SetFont(m_font, this.Controls);
                        MessageClass.m_font = m_font;
                    }
                    else
                    {
                        // A null font is turned into an exception so it goes through the same
                        // logging path as a read error, and the current font is left untouched.
                        throw new Exception("Font object is null after deserialization.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ApplyPreviouslySavedFont", ex);
            }
        }
        #endregion
        #region ApplyPreviouslySavedLanguage
        /// <summary>
        /// Restores the UI language from a saved file, falling back to en-US when no file exists;
        /// errors are logged and leave the language unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ApplyPreviouslySavedLanguage(string FilePath)
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    string resourceCode = m_objBusinessLogic.DeserializeLanguage(FilePath);
                    // An empty or null code counts as a failure, and no language is applied. This
                    // differs from the missing-file case, which applies en-US.
                    if (!string.IsNullOrEmpty(resourceCode))
                        ApplyLanguage(resourceCode);
                    else
                        throw new Exception("Language object is null after deserialization.");
                }
                else
                {
                    // With no saved choice, en-US is applied explicitly, so the form always starts
                    // in a known language.
                    ApplyLanguage("en-US");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ApplyPreviouslySavedLanguage", ex);
            }
        }
        #endregion

        #region m_objMailsList_e_ExportCheckedItems
        /// <summary>
        /// Raised from the mail list's context action; it reuses the toolbar export handler,
        /// passing a fixed string as sender and null event args.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_e_ExportCheckedItems()
        {
            toolStripBtn_Export_Click("right_click_export", null);
        }
        #endregion

        #region m_objMailsList_MarkAsPrivilageEvent

        /// <summary>
        /// Queues the privilege marking on a thread-pool thread with state true, so the work does
        /// not run on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_MarkAsPrivilageEvent()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(OnMarkAsPrivelegeClick, true);
        }
        #endregion

        #region m_objMailsList_RemoveMarkAsPrivilageEvent

        /// <summary>
        /// Same entry point as marking, but the queued state is false, which selects removal of the
        /// mark.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objMailsList_RemoveMarkAsPrivilageEvent()
        {
            System.Threading.ThreadPool.QueueUserWorkItem(OnMarkAsPrivelegeClick, false);
        }
        #endregion

        #region CreateNoPreViewAvailable

        /// <summary>
        /// Writes the embedded placeholder image to Images\NoPreviewAvailable.gif beside the
        /// running assembly, creating the Images folder first. It returns false on any exception
        /// without logging it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateNoPreViewAvailable()
        {
            try
            {
                byte[] buffer = MessageClass.NoPreviewAvailableBytes;
                // The folder is built from the executing assembly's location, not the working
                // directory, so the image lands beside the binaries however the app was started.
                if (!Directory.Exists(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images"))
                {
                    Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images");
                }
                // FileMode.Create overwrites an existing file, so the image is rewritten from the
                // byte buffer each time this runs.
                FileStream outStream = new FileStream(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\NoPreviewAvailable.gif", FileMode.Create);
                outStream.Write(buffer, 0, buffer.Length);
                outStream.Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }

        }
        #endregion

        #region CreateAppDirectory
        /// <summary>
        /// Resolves the application's data folder, creates it if needed and stores it in the static
        /// destination paths that later steps build on. The result is true when the folder exists
        /// or was created, and false only after a logged exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateAppDirectory()
        {
            string strDirPath = string.Empty;
            try
            {
                // The config is opened for the executing assembly's path, so the setting comes
                // from that assembly's own .config file.
                Configuration objConfig = ConfigurationManager.OpenExeConfiguration(Assembly.GetExecutingAssembly().Location);
                if (objConfig.AppSettings.Settings["AppDestinationPath"] != null)
                {
                    strDirPath = objConfig.AppSettings.Settings["AppDestinationPath"].Value;
                    // A key that is present but empty counts as unset and falls through to the
                    // common application data default below.
                    if (!string.IsNullOrEmpty(strDirPath))
                    {
                        // Example: a setting of D:\Data becomes D:\Data\CDTPL here, and one more
                        // fixed folder is appended below.
                        strDirPath = Path.Combine(strDirPath, "CDTPL");
                    }
                }
                if (string.IsNullOrEmpty(strDirPath))
                {
                    // Default location when the setting is missing or empty: the machine-wide
                    // CommonApplicationData folder, so every user shares it.
                    strDirPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CDTPL");
                }

                if (!Directory.Exists(strDirPath))
                {
                    Directory.CreateDirectory(strDirPath);
                }

                // TrimEnd avoids a doubled separator when the configured path already ends with a
                // backslash.
                strDirPath = strDirPath.TrimEnd('\\') + "\\MailPro+";

                // Both branches set the same two static paths. The path without a case is kept
                // separately because the destination path is later extended with case-specific
                // folders elsewhere.
                if (!Directory.Exists(strDirPath))
                {
                    Directory.CreateDirectory(strDirPath);
                    MessageClass.str_AppDestinationPath = strDirPath;
                    MessageClass.str_AppDestPathWithoutCase = MessageClass.str_AppDestinationPath;
                    return true;
                }
                else
                {
                    MessageClass.str_AppDestinationPath = strDirPath;
                    MessageClass.str_AppDestPathWithoutCase = strDirPath;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateAppDirectory", ex);
                return false;
            }
        }
        #endregion

        #region CreatePreviewFileDirectory
        /// <summary>
        /// Depends on CreateAppDirectory having set str_AppDestinationPath. It creates a Preview
        /// subfolder there and publishes it as the preview path, returning true whether the folder
        /// was new or already there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreatePreviewFileDirectory()
        {
            try
            {
                string strDirPath = string.Empty;

                // The preview folder is appended with a literal backslash, so a destination path
                // with a trailing backslash would give a doubled separator.
                string strAppDestinationPath = MessageClass.str_AppDestinationPath;
                strDirPath = strAppDestinationPath + "\\Preview";
                if (!Directory.Exists(strDirPath))
                {
                    Directory.CreateDirectory(strDirPath);

                    MessageClass.str_AppFilePreviewPath = strDirPath;
                    return true;
                }
                else
                {
                    MessageClass.str_AppFilePreviewPath = strDirPath;
                    return true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreatePreviewFileDirectory", ex);
                return false;
            }
        }
        #endregion

        #region RefreshAppConfigFile
        /// <summary>
        /// Refereh App Config File
        /// </summary>
        /// <param name="p_strKey">strKey</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshAppConfigFile(string p_strKey)
        {
            // Every exception is swallowed, so a failed write leaves the config unchanged and the
            // caller is not told.
            try
            {
                // ConfigurationUserLevel.None opens the application-level config file next to the
                // executable, which is different from the per-user settings.
                Configuration objConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                // Add appends a value to an existing key instead of replacing it. The key here is
                // p_strKey, and the value is the destination path.
                objConfig.AppSettings.Settings.Add(p_strKey, MessageClass.str_AppDestinationPath);
                // Modified saves only the changed settings. RefreshSection then drops the cached
                // appSettings, so later reads through ConfigurationManager see the new key without
                // a restart.
                objConfig.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection("appSettings");
            }
            catch (Exception)
            {
            }

        }
        #endregion

        #region OutlookView_Resize
        /// <summary>
        /// Resize Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OutlookView_Resize(object sender, EventArgs e)
        {
            // Re-lays out the mail list whenever the form is resized; any layout exception is
            // ignored so resizing never shows an error.
            try
            {
                m_objMailsList.AdjustControls();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Toolstrip

        #region toolStrip_AddFile_Click
        /// <summary>
        /// Adds evidence files to the current case. When no case is open it first runs the new-case
        /// dialog and stops if the user cancels it. It then prepares today's storage folder and
        /// search instances, dedupes and demo-limits the chosen files, fills the grids and starts
        /// E01 scanning on its own thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStrip_AddFile_Click(object sender, EventArgs e)
        { 
            Thread threadE01 = null;
            ThreadStart threadE01Start = null;
            
            try
            {
                // A case counts as open when a case name is set; see IsCaseCreated.
                bool caseCreated = IsCaseCreated();
                if (!caseCreated)
                {
                    NewCase objNewCase = new NewCase(m_objBusinessLogic, m_font, m_objSYSLocal);
                    objNewCase.HideProgresEvent += new NewCase.HideProgressDelegate(objNewCase_HideProgresEvent);
                    objNewCase.ShowProgresEvent += new NewCase.ShowProgressDelegate(objNewCase_ShowProgresEvent);
                    objNewCase.ShowDialog();

                    // Returning here means no folders or search instances are created when the
                    // user backs out of creating a case.
                    if (!objNewCase.caseAdded)
                        return;
                }

                // Set the selected path to pass in the AddFile instance variable and 
                // get the file and store them in the dictionary. 
                m_objBusinessLogic.CreateTodaysDateFolderInCaseFolder(MessageClass.str_AppDestinationPath);
                // Scanned data goes under a dated subfolder of the case folder. The name comes
                // from m_TodaysDateFolderName, which the previous call is expected to have set.
                m_objBusinessLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName);
                SetAppStoragePathForSysMessagingPreviewList();

                EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, false);
                EnableOrDisableToolStripMenuItem(closeCaseToolStripMenuItem, true);
                AddFile objAddFile = new AddFile(m_objBusinessLogic, m_font, m_objSYSLocal);
                objAddFile.ShowDialog();
                // The result has to be OK and the dialog must not have recorded a cancel; the flag
                // is checked as well because the dialog can be dismissed with OK after the user
                // pressed its cancel control.
                if (DialogResult.OK == objAddFile.DialogResult && !objAddFile.m_CancelClicked)
                {
                    EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, false);
                    // Resetting both to -1 clears the remembered selections, so no stale row or
                    // conversation is reselected after the lists are cleared below.
                    MessageClass.LastMailListDGVRowIndexSelected = -1;
                    MessageClass.LastConversationRowTagSelected = -1;

                    // for search index
                    // In BusinessLogic,always declare a search instance in a IF block. Else it will
                    // create more than 1 search instance in different scanarios. 
                    if (!m_objBusinessLogic.IsSearchObjectInstianted(MailXaminerCommonUtility.SearchInstanceType.Indexed))
                        m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" + "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath, MailXaminerCommonUtility.SearchInstanceType.Indexed);
                    // The indexed and in-memory search instances are checked and created
                    // separately, so each exists once per case even when files are added several
                    // times.
                    if (!m_objBusinessLogic.IsSearchObjectInstianted(MailXaminerCommonUtility.SearchInstanceType.InMemory))
                        m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" + "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath, MailXaminerCommonUtility.SearchInstanceType.InMemory);

                    if (m_objSearchControl != null)
                    {
                        m_objSearchControl.AppStoragePath = MessageClass.str_AppDestinationPath;

                    }

                    if (m_objMailsList != null)
                        m_objMailsList.ClearAllControlsData();
                    if (m_objAttachmentList != null)
                        m_objAttachmentList.ClearAllControlsData();
                    // LoadAllFileData runs before the dedupe so that RemoveDuplicateFileFromDic
                    // compares the new files with those already in the case and drops repeats from
                    // FilesToScan by reference.
                    LoadAllFileData();
                    m_objAllFileData.RemoveDuplicateFileFromDic(ref objAddFile.FilesToScan);
                    // Demo limits apply only when running as demo and the check flag is on. E01
                    // files are limited only outside mail conversion mode, and both calls share
                    // DemoLimitCrossed, so a limit hit by the normal files is carried into the E01
                    // check.
                    if (MessageClass.IsDemoVersion && MessageClass.DemoVersionLimitations.ChkDemoLimitations)
                    {
                        bool DemoLimitCrossed = false;
                        objAddFile.FilesToScan = CheckDemoLimitation(ref objAddFile.FilesToScan, ref DemoLimitCrossed);

                        if (!Features.IsMailConversionMode)
                            objAddFile.E01FilesToScan = CheckDemoLimitation(ref objAddFile.E01FilesToScan, ref DemoLimitCrossed);
                    }
                    // The XML for the hot folder is written from the deduped, limited set before
                    // the grid is filled, so both show the same files.
                    m_objAllFilePresenter.CreateXML(MessageClass.str_HotFolderPath, objAddFile.FilesToScan);
                    m_objAllFileData.AddFileToGridView(objAddFile.FilesToScan);
                    
                    // E01 images go to their own grid and are scanned one after another on a
                    // separate thread, so the UI stays responsive; the thread is not joined.
                    if (objAddFile.E01FilesToScan != null && objAddFile.E01FilesToScan.Count > 0)
                    {
                        m_objAllFileData.AddFileToE01GridView(objAddFile.E01FilesToScan);
                        if (threadE01Start == null)
                            threadE01Start = delegate { AddE01ToScan(objAddFile.E01FilesToScan); };
                        threadE01 = new Thread(threadE01Start);
                        threadE01.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStrip_AddFile_Click", ex);
            }
        }
        /// <summary>
        /// Closes the case-creation progress form when the new-case dialog asks for it; the form is
        /// passed by reference so the field can be updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objNewCase_HideProgresEvent()
        {
            CloseProgressForm(ref m_CreateCaseProgress);
        }
        /// <summary>
        /// Filters the new files against the demo limits, taking into account the files already in
        /// the case. When a limit is crossed it shows one alert listing the three limit rules. On
        /// exception it returns whatever retDic holds, which is null if the business-logic call did
        /// not finish.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, MessageClass.XMLFileValues> CheckDemoLimitation(ref Dictionary<string, MessageClass.XMLFileValues> dictionary, ref bool DemoLimitCrossed)
        {
            Dictionary<string, string> dicToCheck = null;
            Dictionary<string, MessageClass.XMLFileValues> retDic = null;
            try
            {
                dicToCheck = m_objAllFileData.GetAllFilesInCase();
                retDic = m_objBusinessLogic.ChekDemoVersionLimitation(dicToCheck, dictionary, ref DemoLimitCrossed);
                if (DemoLimitCrossed)
                {
                    string line1 = @" - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_TOTAL_FILE_COUNT.Trim();
                    string line2 = @" - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_EACH_TYPE.Trim();
                    string line3 = @" - " + MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_FILE_SIZE.Trim();
                    // PadLeft(68) and PadLeft(66) pad the second and third lines with leading
                    // spaces to those total widths, to line them up under the first bullet. A line
                    // already longer than its width is not padded.
                    UtilShowLongAlert(MessageClass.constants.UTIL_MSG_DEMO_LIMITATION_ONLY + line1 + "\r\n" + line2.PadLeft(68) + "\r\n" + line3.PadLeft(66), Choice.OK, IconType.Information);
                }
                return retDic;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "--CheckDemoLimitation ", ex);
            }
            return retDic;
        }
        /// <summary>
        /// Runs on the E01 thread started by the add-file handler. For each file not yet recorded
        /// as scanned in the current case, it marks the grid row as Scanning and scans it
        /// synchronously, then reports the result through the completion handler. A failure stops
        /// the remaining files and is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddE01ToScan(Dictionary<string, MessageClass.XMLFileValues> E01FilesToScan)
        {
            m_objLogFile.LogInformation("OutlookView---In AddE01ToScan");
            BusinessLogic.ScanFileParams ScanFileParam = null;
            MessageClass.XMLFileValues filesToScan = null;
            Dictionary<string, object> updatingValues = null;
            bool result = false;
            string strStartDate = null;
            try
            {
                if (E01FilesToScan == null || E01FilesToScan.Keys.Count == 0)
                    return;
                foreach (var item in E01FilesToScan.Keys)
                {
                    // A file is skipped only if m_E01ScanedFiles has a non-null list for the
                    // current case ID that holds this dictionary key. A missing dictionary, a
                    // missing case entry or a null list all mean the file is scanned.
                    if (m_E01ScanedFiles == null || m_E01ScanedFiles.Count <= 0 || !m_E01ScanedFiles.ContainsKey(MessageClass.i_CurrentCaseID) || m_E01ScanedFiles[MessageClass.i_CurrentCaseID] == null || !m_E01ScanedFiles[MessageClass.i_CurrentCaseID].Contains(item))
                    {
                        DateTime dateTimeStart = DateTime.Now;
                        string kinSingaporeFormat = "ddd d MMM yyyy h:mm:ss tt";
                        // The format gives the abbreviated day name, the day without a leading
                        // zero, the abbreviated month, a four-digit year and 12-hour time with
                        // AM/PM, using the current culture.
                        strStartDate = dateTimeStart.ToString(kinSingaporeFormat);
                        filesToScan = E01FilesToScan[item];
                        ScanFileParam = new BusinessLogic.ScanFileParams();
                        ScanFileParam.SelectedFilePath = filesToScan.FilePath;
                        ScanFileParam.FileType = filesToScan.FileType;
                        ScanFileParam.CaseID = MessageClass.i_CurrentCaseID;
                        FileInfo objFileInfo = new FileInfo(ScanFileParam.SelectedFilePath);
                        ScanFileParam.StartDate = strStartDate;
                        updatingValues = new Dictionary<string, object>();
                        updatingValues.Add("Status", MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning));
                        // Size is whole megabytes by integer division: a 5,242,880-byte file gives
                        // 5, and any file under 1 MB shows 0.
                        updatingValues.Add("Size", objFileInfo.Length / 1024 / 1024);
                        updatingValues.Add("ReaderType", MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.Reader2));
                        updatingValues.Add("ScanStartTime", strStartDate);
                        m_objAllFileData.SetCellValueOfDT(item, updatingValues);
                        // The shared static is set just before the scan call, so code reading
                        // SelectedE01FilePath during ScanE01File sees the file being scanned.
                        MessageClass.SelectedE01FilePath = ScanFileParam.SelectedFilePath;
                        result = m_objBusinessLogic.ScanE01File(ScanFileParam);
                        // The completion handler is called directly on this worker thread with the
                        // scan result, not raised as an event.
                        m_objBusinessLogic_SingleE01FileScannedCompletedEvent(filesToScan.FilePath,result);
                        updatingValues = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddE01ToScan", ex);
            }
            ScanFileParam = null;
            filesToScan = null;
            E01FilesToScan = null;
            m_objLogFile.LogInformation("OutlookView---Out AddE01ToScan");
        }
        /// <summary>
        /// Hides the add-evidence, export, home and the two privilege toolbar items while the
        /// all-files view is shown. Fields not set here keep the values the ToolStrip_VisibleItems
        /// constructor gives them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToolStrip_Status_OnAllFile_Load()
        {
            try
            {
                MessageClass.ToolStrip_VisibleItems objToolStripController = new MessageClass.ToolStrip_VisibleItems();
                objToolStripController.Add_Evidence = false;
                objToolStripController.Export = false;
                objToolStripController.Home = false;
                objToolStripController.MarkAsPrivie = false;
                objToolStripController.UnMarkAsPrivie = false;
                Show_Hide_ToolStrip_Options(objToolStripController);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ToolStrip_Status_OnAllFile_Load", ex);
            }
        }
        #endregion

        // Case create
        #region toolstrip_NewCase_Click
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsCaseCreated()
        {
            // Only a missing or empty case name means no case is open; this decides whether adding
            // files first prompts for a new case.
            bool caseCreated = false;
            try
            {
                if (string.IsNullOrEmpty(MessageClass.str_CurrentCaseName))
                {
                    caseCreated = false;
                }
                else
                {
                    caseCreated = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsCaseCreated", ex);
            }
            return caseCreated;
        }
        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-enters itself through Invoke,
        /// which blocks the caller until the UI thread has set Enabled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableOrDisableToolStripMenuItem(System.Windows.Forms.ToolStripMenuItem p_toolStripMenuItem, bool Enabled)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new EnableOrDiableToolStripMenuItem(EnableOrDisableToolStripMenuItem), p_toolStripMenuItem, Enabled);
                else
                    p_toolStripMenuItem.Enabled = Enabled;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableToolStripMenuItem", ex);
            }
        }

        /// <summary>
        /// Shows the new-case dialog. Only when a case was actually added are Close and Open
        /// enabled and New disabled, so a cancelled dialog leaves the menus as they were.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStrip_NewCase_Click(object sender, EventArgs e)
        {
            string MethodName = "toolStrip_NewCase_Click";

            try
            {
                NewCase objNewCase = new NewCase(m_objBusinessLogic, m_font, m_objSYSLocal);
                objNewCase.HideProgresEvent += new NewCase.HideProgressDelegate(objNewCase_HideProgresEvent);
                objNewCase.ShowProgresEvent += new NewCase.ShowProgressDelegate(objNewCase_ShowProgresEvent);
                objNewCase.ShowDialog();
                if (objNewCase.caseAdded)
                {
                    EnableOrDisableToolStripMenuItem(closeCaseToolStripMenuItem, true);
                    EnableOrDisableToolStripMenuItem(openCaseToolStripMenuItem, true);
                    EnableOrDisableToolStripMenuItem(newCaseToolStripMenuItem, false);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }
        #endregion

        #region toolStrip_SaveCase_Click
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStrip_SaveCase_Click(object sender, EventArgs e)
        {
            SaveCase();
        }

        /// <summary>
        /// Saves the open case when the folder tree has nodes. Controls are disabled, the save runs
        /// on a worker thread and this (UI) thread blocks until it finishes. The result is true on
        /// every path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SaveCase()
        {
            bool istrue = true;
            Thread thrd;
            try
            {
                if (trvFolder != null && trvFolder.Nodes.Count > 0)
                {
                    EnableOrDisableToolStripMenuItem(openCaseToolStripMenuItem, true);
                    EnableOrDisableNavigationBar(exNavigationBar, false);
                    DisableToolStripControlsWhileDeserialization();
                    thrd = new Thread(SaveComponentsOfCase);
                    thrd.Start();
                    // The UI thread blocks here until SaveComponentsOfCase signals, so nothing
                    // called during the save may Invoke onto the UI thread, or both threads would
                    // wait on each other.
                    m_CaseSavedEvent.WaitOne();
                    // The search control is closed only after the save has finished, because the
                    // save writes the search results archive from m_objSearchControl.
                    if (m_objSearchControl != null)
                        m_objSearchControl.CloseSearch(true);
                    // The success alert is shown only when case creation is enabled as a feature;
                    // either way the controls are re-enabled afterwards.
                    if (Features.IsCaseCreation)
                        UtilShowAlert(MessageClass.constants.UTIL_MSG_CASE_SAVED_SUCCESSFULLY, Choice.OK, IconType.Information);
                    EnableOrDisableNavigationBar(exNavigationBar, true);
                    EnableToolStripControlsAfterDeserializaton();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveCase", ex);
                return istrue;
            }
            return istrue;
        }

        /// <summary>
        /// Renames the root node of the folder, evidence, search and contact trees to the current
        /// case name. Each tree is updated only if it has a root node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCaseNameToTreeNode()
        {
            String strCaseName = MessageClass.str_CurrentCaseName;
            TreeNode objTreeNode = null;

            try
            {
                if (trvFolder != null && trvFolder.Nodes != null && trvFolder.Nodes.Count > 0)
                {
                    objTreeNode = trvFolder.Nodes[0];
                    // Text and Name are both set, so lookups by node key match the label the user
                    // sees.
                    objTreeNode.Text = objTreeNode.Name = strCaseName;

                }

                if (trvEvidence != null && trvEvidence.Nodes != null && trvEvidence.Nodes.Count > 0)
                {
                    objTreeNode = trvEvidence.Nodes[0];
                    objTreeNode.Text = objTreeNode.Name = strCaseName;
                }

                if (trv_Search != null && trv_Search.Nodes != null && trv_Search.Nodes.Count > 0)
                {
                    objTreeNode = trv_Search.Nodes[0];
                    objTreeNode.Text = objTreeNode.Name = strCaseName;
                }

                if (trv_Contact != null && trv_Contact.Nodes != null && trv_Contact.Nodes.Count > 0)
                {
                    objTreeNode = trv_Contact.Nodes[0];
                    objTreeNode.Text = objTreeNode.Name = strCaseName;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCaseNameToTreeNode", ex);
            }
        }

        /// <summary>
        /// Worker-thread body of SaveCase, writing the UI data structures, their list, the search
        /// results archive and the scanned E01 list in that order. An exception stops the remaining
        /// steps.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveComponentsOfCase()
        {
            try
            {
                m_objBusinessLogic.SerializeUIDataStructures();
                m_objBusinessLogic.SaveUIDataStructuresList();
                m_objBusinessLogic.SaveSearchResultsArchiveFile(ref m_objSearchControl);

                SerializeE01();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveComponentsOfCase", ex);
            }
            finally
            {
                // Always signalled, so SaveCase never waits forever.
                m_CaseSavedEvent.Set();
            }
        }

        /// <summary>
        /// Writes the scanned-E01 dictionary with BinaryFormatter to a per-case file in the
        /// destination folder. For case ID 7 the name is the destination path, then \_7_, then the
        /// configured list name. This naming must match DeserializeE01.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SerializeE01()
        {
            BinaryFormatter objBinaryFormatter = null;
            FileStream objFileStream = null;
            try
            {
                // FileMode.Create truncates an existing file, so each save replaces the whole list
                // for the case.
                objFileStream = new FileStream(MessageClass.str_AppDestinationPath + "\\_" + MessageClass.i_CurrentCaseID + "_" + MessageClass.str_Serialized_E01List, FileMode.Create, FileAccess.Write);
                objBinaryFormatter = new BinaryFormatter();
                objBinaryFormatter.Serialize(objFileStream, m_E01ScanedFiles);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " [SerializeE01] ", ex);
            }
            // The stream is closed after the catch block, so it is released whether or not
            // serialization threw.
            if (objFileStream != null)
            {
                objFileStream.Close();
                objFileStream = null;
            }
        }

        /// <summary>
        /// Loads the scanned-E01 dictionary for the current case from the file SerializeE01 writes.
        /// If the file is missing, or reading or binding fails, m_E01ScanedFiles keeps its previous
        /// value and the error is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeserializeE01()
        {
            BinaryFormatter objBinaryFormatter = null;
            FileStream objFileStream = null;
            string filePath = null;
            try
            {
                filePath = MessageClass.str_AppDestinationPath + "\\_" + MessageClass.i_CurrentCaseID + "_" + MessageClass.str_Serialized_E01List;
                if (File.Exists(filePath))
                {
                    objFileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    objBinaryFormatter = new BinaryFormatter();
                    // The binder is set before Deserialize, so every type named in the stream goes
                    // through E01ListBinder and any type outside its list stops the read with an
                    // exception.
                    objBinaryFormatter.Binder = new E01ListBinder();
                    m_E01ScanedFiles = (Dictionary<string, List<string>>)objBinaryFormatter.Deserialize(objFileStream);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, " [SerializeE01] ", ex);
            }
            if (objFileStream != null)
            {
                objFileStream.Close();
                objFileStream = null;
            }
        }

        /// <summary>
        /// Restricts deserialization of the scanned E01 list to the expected collection types.
        /// </summary>
        private sealed class E01ListBinder : SerializationBinder
        {
            /// <summary>
            /// Dictionary&lt;string, List&lt;string&gt;&gt; serializes its entries as a
            /// KeyValuePair array and also writes its comparer. That is why the pair type, its
            /// array and the default string comparer's runtime type are listed next to the
            /// collection and string types.
            /// </summary>
            private static readonly Type[] AllowedTypes = new Type[]
            {
                typeof(Dictionary<string, List<string>>),
                typeof(KeyValuePair<string, List<string>>),
                typeof(KeyValuePair<string, List<string>>[]),
                typeof(List<string>),
                typeof(string),
                typeof(string[]),
                EqualityComparer<string>.Default.GetType()
            };

            /// <summary>
            /// Resolves the assembly-qualified name and accepts only exact matches with
            /// AllowedTypes, since Array.IndexOf compares the Type objects. A name that does not
            /// resolve, or a derived or unrelated type, throws SerializationException.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || Array.IndexOf(AllowedTypes, type) < 0)
                    throw new SerializationException("Unexpected type in E01 list: " + typeName);
                return type;
            }
        }
        #endregion

        //Help menu
        #region aboutUsToolStripMenuItem_Click
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aboutUsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the About dialog built from the company, product name and version values in
            // MessageClass; errors are logged.
            try
            {
                SysUtil.ShowAboutUs(MessageClass.str_CompanyName, MessageClass.str_CompanyName + " " + MessageClass.str_ProductName, MessageClass.str_ProductVersion, "http://www.vendor.example/mail-pro-plus.html", 2014);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "aboutUsToolStripMenuItem_Click", ex);
            }
        }
        #endregion


        #region exitToolStripMenuItem_Click
        /// <summary>
        /// Asks for confirmation and, on Yes, ends the app by passing the executing assembly's
        /// simple name to SysUtil.FindAndKillProcess. Answering No leaves the application running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                DialogResult result = UtilShowAlert("Are you sure you want to exit the application?", Choice.YesNo, IconType.Information);
                if (result == DialogResult.Yes)
                {
                    string strProcessName = Assembly.GetExecutingAssembly().GetName().Name;
                    SysUtil.FindAndKillProcess(strProcessName);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "exitToolStripMenuItem_Click", ex);
            }
        }
        #endregion

        #region treeView_Attachments_AfterSelect
        /// <summary>
        /// Loads the selected attachment node on a new BackgroundWorker each time, after clearing
        /// the attachment-as-mail export list so it does not keep items from the previous node. If
        /// setup throws, the status-strip progress is hidden.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void treeView_Attachments_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (m_objAttachmentList.ExportDic_AttachmentAsMailMedia != null)
                    m_objAttachmentList.ExportDic_AttachmentAsMailMedia.Clear();
                m_backgroundAttachmentWorker = new System.ComponentModel.BackgroundWorker();
                m_backgroundAttachmentWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_backgroundAttachmentWorker_DoWork);
                m_backgroundAttachmentWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_backgroundAttachmentWorker_RunWorkerCompleted);
                m_backgroundAttachmentWorker.RunWorkerAsync(e.Node);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "treeView_Attachments_AfterSelect", ex);
                m_objBusinessLogic.HideToolStripProgressOnStatucStrip();
            }
        }
        /// <summary>
        /// Re-enables the attachment tree after the load. BackgroundWorker raises this even when
        /// DoWork threw, and raises it on the UI thread when the worker was started from there.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_backgroundAttachmentWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            EnableOrDisableTreeView(treeView_Attachments, true);
        }

        /// <summary>
        /// Runs on a pool thread. The tree is disabled through Invoke so the user cannot select
        /// again while _treeView_Attachments_AfterSelect processes this node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_backgroundAttachmentWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            EnableOrDisableTreeView(treeView_Attachments, false);
            _treeView_Attachments_AfterSelect((TreeNode)e.Argument);
        }

        /// <summary>
        /// Same marshalling pattern as EnableOrDisableToolStripMenuItem: off the UI thread it
        /// re-invokes itself synchronously through Invoke, otherwise it sets Enabled directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableTreeView(TreeView treeView, bool Enable)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new EnableOrDisableTreeViewDelegate(EnableOrDisableTreeView), treeView, Enable);
                else
                    treeView.Enabled = Enable;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableTreeView", ex);
            }
        }
        #endregion
        #endregion
        #endregion
    }
}

/*
 * Runs as a Windows service that watches a monitor folder for new input files and scans queued
 * files into their cases, one at a time, on a background thread. StartIndexing reads app settings,
 * points the file watcher at the monitor folder, then loops forever taking CaseDetails items from
 * the static CaseFilesDetails.xmlQueue and blocking on CaseFilesDetails.resetEvent whenever the
 * queue is empty. For each item it sets per-file state on the shared Methods instance and calls
 * Scan. Depending on the returned JSON and success flag, it then runs search, counting, indexing,
 * status updates and upload, or records a failure. The watcher's Created handler starts one thread
 * per matching file; that thread waits until the file can be opened for reading, then hands the
 * path to CaseFilesDetails.addFile. Custom command 128 asks Methods to stop scanning and sets
 * IsCancelled, which the loop checks after Scan returns before it clears the stop entries from the
 * config file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.MailExaminerCommon;
using Logger;
using System.Configuration.Install;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;


namespace BridaRix
{
    public partial class MailXaminerNSFScanService : ServiceBase
    {
        /// <summary>
        /// Tag passed as the first argument of the LogError calls in this class, so these log lines
        /// carry this text rather than the type's own name.
        /// </summary>
        private const string CLASS_NAME = "MailXaminerBatchScanService";
        /// <summary>
        /// Written by OnCustomCommand on the Service Control Manager's thread, and reset and read
        /// by the StartIndexing thread for each item, so it marks only a stop requested during the
        /// current file's Scan call.
        /// </summary>
        private bool IsCancelled = false;
        private Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// One Methods instance is shared by every step below: StartIndexing sets per-file
        /// properties on it before each scan, and OnCustomCommand calls StopScanning on the same
        /// instance.
        /// </summary>
        private Methods m_methods;
        /// <summary>
        /// Read from app settings in StartIndexing and passed once to
        /// Methods.SetPropertiesOfManager before the watcher and queue are set up.
        /// </summary>
        private bool m_PerformGlobalSearchOnSingleConcatenatedField = false;

        /// <summary>
        /// Runs before OnStart, so the application directory exists and the watcher has been
        /// created and hooked to its Created handler before any setting is read.
        /// </summary>
        public MailXaminerNSFScanService()
        {
            m_objLogFile = new ExceptionLogger("");
            InitializeComponent();
            m_methods = new Methods();
            m_methods.CreateAppDirectory();
        }
        /// <summary>
        /// Indexing runs on a separate thread so OnStart returns to the Service Control Manager
        /// promptly; it runs in the background, so it ends with the process once the service stops.
        /// </summary>
        protected override void OnStart(string[] args)
        {
            m_objLogFile.LogError("*********************Service started********************", "", "");
            Thread StartUp = new Thread(new ThreadStart(this.StartIndexing));
            StartUp.IsBackground = true;
            StartUp.Start();
        }

        protected override void OnStop()
        {
            m_objLogFile.LogError("*********************Service stoped********************", "", "");
        }

        /// <summary>
        /// Method to Start Indexing
        /// </summary>
        private void StartIndexing()
        {
            // A local named Path hides System.IO.Path inside this method, which is why every path
            // call below spells out System.IO.Path in full.
            string Path;
            // Both flags stay false when their app setting is absent; a present but non-boolean
            // value makes Convert.ToBoolean throw, and the outer catch then logs it and ends
            // indexing.
            bool blnCalculateDuplicate = false, blnSyncFromUI = false;
            try
            {
                // The library is registered only when it sits in the same folder as the service
                // assembly; if it is absent, the step is skipped without a log entry.
                var loc = Assembly.GetExecutingAssembly().Location;
                var pathtodll = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(loc), "ChilkatMail_v7_9.dll"); ;
                if (File.Exists(pathtodll))
                {
                    m_methods.Registar_Dlls(pathtodll);
                }
               
                string strMonitorFilePath;

                Path = string.Empty;

                if (System.Configuration.ConfigurationManager.AppSettings["MonitorFolder"] != null)
                {
                    Path = System.Configuration.ConfigurationManager.AppSettings["MonitorFolder"].ToString();
                }
                if (System.Configuration.ConfigurationManager.AppSettings["FileType"] != null)
                {
                    // Stored in a static field, because the Created handler also reads it later to
                    // test each new file's extension.
                    MessageClass.INPUT_FILE_EXTENSION = System.Configuration.ConfigurationManager.AppSettings["FileType"].ToString();
                }
                if (System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"] != null)
                {
                    blnCalculateDuplicate = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["CalculateDuplicate"]);
                }
                if (System.Configuration.ConfigurationManager.AppSettings["SyncFromUI"] != null)
                {
                    blnSyncFromUI = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["SyncFromUI"]);
                }

                if (!string.IsNullOrEmpty(Path))
                {
                    // A relative MonitorFolder is resolved against the service assembly's folder,
                    // so "Watch" becomes the service folder plus Watch; Path.Combine returns a
                    // rooted setting unchanged.
                    strMonitorFilePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Path);

                    if (!Directory.Exists(strMonitorFilePath))
                    {
                        Directory.CreateDirectory(strMonitorFilePath);
                    }

                    if (System.Configuration.ConfigurationManager.AppSettings["CalculateMD5HashValue"] != null)
                    {
                        // TryParse always writes its out field, so an unparsable value turns MD5
                        // calculation off instead of throwing.
                        bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["CalculateMD5HashValue"], out MessageClass.CalculateMd5Value);
                    }
                    if(System.Configuration.ConfigurationManager.AppSettings["NSFTempFolder"]!=null)
                    {
                        m_methods.NsfTempFolderPath = System.Configuration.ConfigurationManager.AppSettings["NSFTempFolder"].ToString();
                    }

                    if (System.Configuration.ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"] != null)
                    {
                        m_PerformGlobalSearchOnSingleConcatenatedField = Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"]);
                    }
                    m_methods.SetPropertiesOfManager(m_PerformGlobalSearchOnSingleConcatenatedField);
                    // The watcher was created with raising events enabled, but it gets its folder
                    // and filter only here, after the settings are read.
                    fileSystemWatcherEmail.Path = strMonitorFilePath;
                    fileSystemWatcherEmail.Filter = MessageClass.INPUT_FILE_EXTENSION;

                    CaseFilesDetails caseFileDetails = new CaseFilesDetails(m_methods);
                    if (System.Configuration.ConfigurationManager.AppSettings["CloudReaderXmlFile"] != null)
                    {
                        caseFileDetails.XmlFileName = System.Configuration.ConfigurationManager.AppSettings["CloudReaderXmlFile"].ToString();
                    }
                    // Called before the loop starts, and the loop then drains whatever
                    // CaseFilesDetails.xmlQueue holds.
                    caseFileDetails.initiate(strMonitorFilePath);
                    // Never exits on its own: the thread ends only with the process or with an
                    // exception that escapes to the outer catch.
                    while (true)
                    {
                        // Any exception while handling a dequeued item is caught inside this
                        // branch, so the next item still runs.
                        if (CaseFilesDetails.xmlQueue != null && CaseFilesDetails.xmlQueue.Count > 0)
                        {
                            try
                            {
                                bool blnFlag = false;
                                // An entry that is not a CaseDetails becomes null here and is
                                // dropped without any effect.
                                var caseDetails = CaseFilesDetails.xmlQueue.Dequeue() as CaseDetails;
                                if (caseDetails != null)
                                {
                                    string FilePath = caseDetails.FileName;

                                    #region FileExist
                                    // A missing file is only logged. Keywords are still loaded for
                                    // its case, but nothing else below runs and its XML entry is
                                    // not removed.
                                    bool blnExits = File.Exists(FilePath);
                                    if (!blnExits)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, "StartIndexing", "File does not exists. FilePath:'" + FilePath + "'");
                                    }
                                    #endregion FileExist
                                    m_methods.GetAllKeywordsFromDB(caseDetails.CaseID);
                                    // Clears a stop requested during an earlier file, so only a
                                    // command that arrives during this file's Scan call counts.
                                    IsCancelled = false;
                                    if (!string.IsNullOrEmpty(FilePath))
                                    {
                                        if (blnExits) 
                                        {
                                            // Per-file state goes on the shared Methods instance
                                            // before the scan and the follow-up calls that use the
                                            // same instance.
                                            m_methods.CurrentCaseID = caseDetails.CaseID;
                                            m_methods.Source_FileMd5 = caseDetails.MD5Value;
                                            m_methods.Source_FilePath = caseDetails.FileName;
                                            m_methods.IsCalculateDuplicate = blnCalculateDuplicate;
                                            var blnIsCaseCreated = caseDetails.CaseCreated;
                                            // When the case has not been created, the item is
                                            // skipped silently and its XML entry stays in place.
                                            if (blnIsCaseCreated)
                                            {
                                                string applicationFolderPath = m_methods.GetServiceStartUpPath();

                                                try
                                                {
                                                    FileInfo fi;
                                                    string FileKind;

                                                    // Static copy of the case ID, set before scanning
                                                    // starts.
                                                    MessageClass.i_CurrentCaseID = caseDetails.CaseID;
                                                    fi = new FileInfo(FilePath);
                                                    //file kind
                                                    FileKind = fi.Extension;

                                                    m_methods.ReaderName = caseDetails.ReaderName;

                                                    
                                                    // A source file already in use for this MD5 and case
                                                    // is not scanned; its XML entry is still removed in
                                                    // the else branch below.
                                                    if (!m_methods.IsSourceFileInUse(caseDetails.MD5Value, caseDetails.CaseID)) 
                                                    {
                                                        string jsonString = string.Empty;
                                                        string CommondllPath = applicationFolderPath + "\\" + caseDetails.DllName;
                                                        MessageClass.ScanType Scantype;
                                                        // The comparison ignores case, so "ADVANCE" or
                                                        // "advance" selects Advance; any other text,
                                                        // including an empty string, falls back to Quick.
                                                        if (caseDetails.ScanType.ToLower() == MessageClass.ScanType.Advance.ToString().ToLower())
                                                            Scantype = MessageClass.ScanType.Advance;
                                                        else
                                                            Scantype = MessageClass.ScanType.Quick;

                                                        // A new search instance is created for every file
                                                        // before Scan, loaded from the service folder and
                                                        // pointed at the case's destination folder.
                                                        m_methods.CreateSearchInstance(applicationFolderPath + "\\" + MessageClass.EMLSEARCHDLLNAME, caseDetails.AppDestinationPath);

                                               
                                                        m_objLogFile.LogError("Started scanning file =", fi.FullName, "");
                                                        // Counters are reset for each file so one file's
                                                        // totals never carry into the next.
                                                        m_methods.FolderItemCount = new Dictionary<string, int>();
                                                        m_methods.TotalFileItemCount = 0;
                                                        // Status "Scanning" at "0 %" and a mail count of 0
                                                        // are written before Scan runs; the real count is
                                                        // written again after a successful scan with MD5
                                                        // enabled.
                                                        m_methods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanning), "0 %", caseDetails.CaseID);
                                                        m_methods.UpdateMailCountInDB(m_methods.TotalFileItemCount, caseDetails.MD5Value, caseDetails.CaseID);
                                                        // Scan returns a JSON string and a success flag. An
                                                        // empty string leads to the plain failure branch,
                                                        // and a non-empty string with a false flag leads to
                                                        // ScanFailed. Only a non-empty string with a true
                                                        // flag runs the full pipeline.
                                                        jsonString = m_methods.Scan(caseDetails, CommondllPath,applicationFolderPath + "\\XML\\Reader.xml", Scantype, out blnFlag);

                                                        // Checked only after Scan returns; OnCustomCommand
                                                        // sets the flag on another thread while Scan is
                                                        // running.
                                                        if (IsCancelled)
                                                        {
                                                            // Marks the scan as cancelled and then blanks both
                                                            // stop entries in the config file, so a later
                                                            // command reads fresh values.
                                                            MessageClass.PreviousCaseID = string.Empty;
                                                            m_methods.UpdateScanStatusToCancel(caseDetails.CaseID, caseDetails.MD5Value);
                                                            //Clear entry from the config file
                                                            string[] AttributeArray = new string[] { "StopScanningCaseID", "StopScanningFilePath" };
                                                            RemoveEntryForAttributeFromConfigFile(AttributeArray);
                                                        }

                                                        if (!string.IsNullOrEmpty(jsonString))
                                                        {
                                                            // Adds an entry keyed by the source file's MD5 only
                                                            // when items were counted. The dictionary was
                                                            // recreated just above, so Add cannot hit a
                                                            // duplicate key. When no items were counted,
                                                            // UpdateFolderCountInDB receives an empty
                                                            // dictionary.
                                                            if (m_methods.TotalFileItemCount > 0)
                                                            {
                                                                m_objLogFile.LogError(fi.FullName + " :: ***** TotalFileItemCount ********", m_methods.TotalFileItemCount.ToString(), "");
                                                                m_methods.FolderItemCount.Add(caseDetails.MD5Value, m_methods.TotalFileItemCount);
                                                            }
                                                            // On success the steps run in this order: keyword
                                                            // search, folder counts, reader serialization,
                                                            // optional MD5 and de-duplication updates, then
                                                            // indexing and the final status updates.
                                                            if (blnFlag)
                                                            {
                                                                #region Search

                                                                //Start Search
                                                                string KeywordSearchFilePath = System.IO.Path.Combine(caseDetails.AppDestinationPath, MessageClass.KeywordSearchFolder);
                                                                // StartSearch is given this folder, so it is created
                                                                // first when absent.
                                                                if (!Directory.Exists(KeywordSearchFilePath))
                                                                    Directory.CreateDirectory(KeywordSearchFilePath);

                                                                m_methods.StartSearch(caseDetails.CaseID, jsonString, KeywordSearchFilePath);
                                                                
                                                                m_methods.UpdateFolderCountInDB(caseDetails.MD5Value, caseDetails.CaseID, m_methods.FolderItemCount);

                                                                //Serialize all the readers created
                                                                m_methods.SerailizeAllReaders(caseDetails.CaseID, caseDetails.AppDestinationPath, jsonString,fi.FullName);

                                                                // Transaction values and the second mail-count
                                                                // update depend on the MD5 setting. De-duplication
                                                                // also needs CalculateDuplicate, so it runs only
                                                                // when both settings are true.
                                                                if(MessageClass.CalculateMd5Value)
                                                                {
                                                                    m_methods.SaveAllTransActionValues(caseDetails.MD5Value, caseDetails.CaseID);
                                                                    m_methods.UpdateMailCountInDB(m_methods.TotalFileItemCount, caseDetails.MD5Value, caseDetails.CaseID);
                                                                    if (blnCalculateDuplicate)
                                                                    {
                                                                        m_methods.UpdateDeDupDtatus(caseDetails.MD5Value, caseDetails.CaseID);
                                                                    }
                                                                }

                                                                #endregion Search

                                                                // Post-processing for a successful scan: image
                                                                // entries, scan time and index. Then come status
                                                                // "Scanned" at "100 %", upload status
                                                                // "ReadyForAnalysis" and the in-use marking.
                                                                m_methods.UpdateHumanImageEntries(caseDetails.MD5Value, caseDetails.CaseID);
                                                                m_methods.UpdateScanTimeInSourceFile(caseDetails.MD5Value, caseDetails.CaseID, false);
                                                                m_methods.CreateIndex(caseDetails.MD5Value, caseDetails.CaseID);
                                                                //Update File scan status,Progressstatus in Source files table and ActivityAction.
                                                                m_methods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Scanned), "100 %", caseDetails.CaseID);
                                                                m_methods.UpdateFileUploadStatus(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileUploadAction.ReadyForAnalysis), caseDetails.CaseID);
                                                                m_methods.UpdateStatusOfSourceFilesAsInUse(caseDetails.CaseID, caseDetails.MD5Value);//activity action
                                                                // The upload contract XML is written here only when
                                                                // SyncFromUI is false.
                                                                if (!blnSyncFromUI)
                                                                {
                                                                    m_methods.CreateContractXml_Upload(caseDetails, jsonString);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // A cancelled scan keeps the cancel status set above
                                                                // and is not also marked ScanFailed.
                                                                if (!IsCancelled)
                                                                {
                                                                    //Update File scan status,Progressstatus in Source files table and ActivityAction.
                                                                    m_methods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.ScanFailed), "0 %", caseDetails.CaseID);
                                                                }
                                                            }
                                                            // A scan-result log line is added whenever the JSON
                                                            // is non-empty, whether it succeeded or not, under
                                                            // the ApplyingTags label.
                                                            string ScanResult = string.Empty;
                                                            if (blnFlag)
                                                                ScanResult = "Scanning completed :" + caseDetails.FileName;
                                                            else
                                                                ScanResult = "Scanning failed :" + caseDetails.FileName;

                                                            m_methods.AddLog(caseDetails.CaseID, ScanResult, Table_Column.EventLabel.ApplyingTags);//Apply Tags
                                                        }
                                                        else
                                                        {
                                                            //***************** Log File Stamping ******************
                                                            if (!IsCancelled)
                                                            {
                                                                // Empty JSON is treated as a failure unless the scan
                                                                // was cancelled.
                                                                m_objLogFile.LogError("*****Scanning failed********", fi.FullName, "");
                                                                m_methods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.ScanFailed), "0 %", caseDetails.CaseID);
                                                            }
                                                        }
                                                        // Removing the XML entry after a scan, successful or
                                                        // not, keeps the same file from being picked up
                                                        // again.
                                                        m_methods.RemoveXmlEntry(caseDetails.XmlFilePath, caseDetails.FileName);
                                                    }
                                                    else 
                                                    {
                                                        m_methods.RemoveXmlEntry(caseDetails.XmlFilePath, caseDetails.FileName);
                                                    }
                                                    // Reader mappings are cleared after every file that
                                                    // reaches this point. An exception above skips this
                                                    // step and the XML entry removal.
                                                    m_methods.ClearReaderMapping();
                                                }

                                                catch (Exception ex)
                                                {
                                                    // Catches failures for this one file and logs them.
                                                    // The loop carries on with the next queued item.
                                                    m_objLogFile.LogError(CLASS_NAME, "StartIndexing", ex);
                                                }
                                            }
                                           
                                        }
                                    }
                                }
                            }

                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "StartIndexing", ex);
                            }

                        }
                        else
                        {
                            // Blocks until the event is signalled, then resets it so that the next
                            // empty check waits again. After that the loop rechecks the queue.
                            CaseFilesDetails.resetEvent.WaitOne();
                            CaseFilesDetails.resetEvent.Reset();
                        }
                    }
                    
                }
                else
                {
                    // With no MonitorFolder setting, the thread ends here and the watcher never
                    // gets a folder.
                    m_objLogFile.LogError(CLASS_NAME, "StartIndexing", "Monitor folder is null");
                }

            }
            catch (Exception ex)
            {
                // Anything that reaches this point ends indexing until the service restarts.
                m_objLogFile.LogError(CLASS_NAME, "StartIndexing", ex);
            }
        }
        
        /// <summary>
        /// Event to handle on file creation
        /// </summary>
        /// <param name="sender">Object who generated event</param>
        /// <param name="e">FIle System Event handler</param>
        void fileSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                // This is a substring test against the configured setting: with a value such as
                // "*.nsf", an extension of ".nsf" passes. A file without an extension gives an
                // empty string, which Contains always accepts.
                if (MessageClass.INPUT_FILE_EXTENSION.Contains(Path.GetExtension(e.FullPath)))
                {
                    // Each Created event gets its own thread, so the watcher callback returns at
                    // once while the copy check waits; in the background, so a wait still going
                    // doesn't keep the process alive once the service stops (OnStart reads the
                    // file again at the next start).
                    Thread t = new Thread(new ParameterizedThreadStart(CheckFileHasCopied));
                    t.IsBackground = true;
                    t.Start(e.FullPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "fileSystemWatcher_Created", ex);
            }
        }

        /// <summary>
        /// Thread entry point for one created file; the path arrives as an object because
        /// ParameterizedThreadStart passes it that way.
        /// </summary>
        private void CheckFileHasCopied(object p_filepath)
        {
            try
            {
                var FilePath = p_filepath as string;
                if (!string.IsNullOrEmpty(FilePath))
                {
                    if (CheckFileHasCopied(FilePath))
                    {
                        // A fresh CaseFilesDetails is created for each file. StartIndexing reads
                        // work from the static CaseFilesDetails.xmlQueue, not from a particular
                        // instance.
                        CaseFilesDetails caseFileDetails = new CaseFilesDetails(m_methods);
                        caseFileDetails.addFile(FilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckFileHasCopied", ex);
            }
        }


        /// <summary>
        /// Blocks until the file can be opened for reading, which for a file still being copied
        /// happens once the writer releases it. Returns false when the path is empty or the file
        /// has disappeared.
        /// </summary>
        internal bool CheckFileHasCopied(string FilePath)
        {
            while (true)
            {
                try
                {
                    if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
                    {
                        // The stream is only a probe: it is disposed at once, and the true result
                        // does not hold the file open.
                        using (File.OpenRead(FilePath))
                        {
                            return true;

                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    // Any exception, not just a sharing lock, causes a retry every 500 ms with no
                    // limit for as long as the file exists.
                    Thread.Sleep(500);
                }
            }

        }

        /// <summary>
        /// To Stop Indexing custommer
        /// </summary>
        /// <param name="command">custom function code</param>
        protected override void OnCustomCommand(int command)
        {
            #region FunctionPreDeclaration

            const string METHOD_NAME = "OnCustomCommand";
            string StopScanningFilePath = null;
            string strExePath = string.Empty;
            #endregion FunctionPreDeclaration

            try
            {
                switch (command)
                {
                    // The Service Control Manager passes only codes 128 to 255 to OnCustomCommand,
                    // and this service handles only 128.
                    case 128:
                        strExePath = Assembly.GetExecutingAssembly().Location;
                        // Reads the config file from disk at the time of the command, so a
                        // StopScanningFilePath written while the service runs is seen here.
                        System.Configuration.Configuration ScanServiceConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(strExePath);
                        // A missing key throws a NullReferenceException. The catch logs it, and
                        // IsCancelled is not set.
                        StopScanningFilePath = ScanServiceConfig.AppSettings.Settings["StopScanningFilePath"].Value;
                        // The stop request goes to Methods first; the flag is set afterwards and
                        // is read by StartIndexing only once Scan returns.
                        m_methods.StopScanning(StopScanningFilePath);
                        IsCancelled = true;
                        break;
                    // Every other custom code is ignored.
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                StopScanningFilePath = null;
            }
        }
        /// <summary>
        /// Method to remove attribute value from config file.
        /// </summary>
        /// <param name="AttributeNames">Attribute Names for which we need to remove entry</param>
        private void RemoveEntryForAttributeFromConfigFile(params string[] AttributeNames)
        {
            const string METHOD_NAME = "RemoveEntryForAttributeFromConfigFile";
            string strExePath = string.Empty;
            bool Result = false; 
            try
            {
                strExePath = Assembly.GetExecutingAssembly().Location;
                // Opens the service's own config file from disk so that the change can be saved
                // back to it.
                System.Configuration.Configuration ScanServiceConfig = System.Configuration.ConfigurationManager.OpenExeConfiguration(strExePath);


                // An empty or null list leaves the file untouched.
                if (AttributeNames != null && AttributeNames.Length > 0)
                {
                    for (int i = 0; i < AttributeNames.Length; i++)
                    {
                        // Null or empty names are skipped, and the file is saved only if at least
                        // one name was set.
                        if (!string.IsNullOrEmpty(AttributeNames[i]))
                        {
                            // The key stays in the file and only its value is blanked. A name with
                            // no matching key throws before Save, so none of the changes are
                            // written.
                            ScanServiceConfig.AppSettings.Settings[AttributeNames[i]].Value = "";
                            Result = true;
                        }
                    }
                    if (Result)
                    {
                        // One Save writes all blanked values at once; called from StartIndexing
                        // with two names, both are cleared together.
                        ScanServiceConfig.Save(System.Configuration.ConfigurationSaveMode.Modified);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                AttributeNames = null;
            }
        }
    }
}

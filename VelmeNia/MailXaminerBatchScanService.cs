/*
 * Runs as a Windows service that turns input files dropped into a monitored folder into scanned
 * cases. A watcher thread waits until each new file can be opened and then hands it to
 * CaseFilesDetails. A dispatch thread started from OnStart drains the static
 * CaseFilesDetails.xmlQueue and sends each CaseDetails to a thread-pool StartScanFile call, which
 * scans it with its own Methods instance and then searches, serialises and records results.
 * Dispatch and scan threads share a running-scan counter and event that cap concurrent scans at
 * Thread_Count, plus the last dispatched E01 file name, which keeps two cases on the same E01 file
 * from running together. OnCustomCommand reaches a running scan through an MD5-keyed map of
 * Methods objects and raises the shared IsCancelled flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.ServiceProcess;
using System.Configuration;
using System.Threading;

using Logger;
using System.Runtime.CompilerServices;
using MailExaminerManager;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.MailExaminerCommon;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;

namespace VelmeNia
{
    public class SearchThreadParams
    {
        public ArrayList ReaderGUID;
        public string appPathWithCase;
        public string keywordId;
        public string CaseId;
        public int keywordIndex;
    }

    public class MailXaminerBatchScanService : ServiceBase
    {
        private IContainer components = null;
        private FileSystemWatcher fileSystemWatcher;
        private string CLASS_NAME = "MailXaminerBatchScanService";
        private string FileType = string.Empty;
        /// <summary>
        /// Number of cases dispatched and not yet finished, including one the dispatch loop is
        /// holding while it waits for a slot; the dispatch thread and the scan threads both change
        /// it with Interlocked.
        /// </summary>
        private int m_FileScanCount = 0;
        /// <summary>
        /// Incremented once for each successful scan and once for each failed scan that was
        /// cancelled.
        /// </summary>
        private int m_iFileCount = 0;
        /// <summary>
        /// Upper bound on concurrent scans; it stays 1 unless Thread_Count holds a positive
        /// integer.
        /// </summary>
        private int m_ThreadCount = 1;
        /// <summary>
        /// Shared by every scan thread: StartScanFile clears it before each scan and
        /// OnCustomCommand sets it, so after a stop command any scan that tests it sees true until
        /// another scan starts and clears it.
        /// </summary>
        private bool IsCancelled;
        private ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// Service-wide Methods instance. Scans create their own instances but use this one for the
        /// E01 folder path and for removing XML entries.
        /// </summary>
        private Methods m_methods;
        /// <summary>
        /// Pulsed by a finishing scan to wake the dispatch loop while it waits for a free slot.
        /// </summary>
        private ManualResetEvent m_ScanResetEvent = new ManualResetEvent(false);
        /// <summary>
        /// Maps a source file's MD5 value to the Methods instance currently scanning it, so a stop
        /// command can reach that scan. Pool threads and the service command thread all use it under
        /// a lock on the dictionary itself.
        /// </summary>
        private Dictionary<string, Object> m_MethodsObjDic = new Dictionary<string, Object>();
        /// <summary>
        /// Serialises the Set/Reset pulse on m_ScanResetEvent among scans finishing at the same
        /// time.
        /// </summary>
        private object m_ScanResetEventLock = new object();
        /// <summary>
        /// Taken around every write of m_sLastE01FileName.
        /// </summary>
        private object m_E01Lock = new object();
        /// <summary>
        /// The E01FileName of the E01-reader case most recently dispatched. Another case carrying
        /// the same name is requeued until the scan clears this field.
        /// </summary>
        private string m_sLastE01FileName;
        /// <summary>
        /// Read from PerformGlobalSearchOnSingleConcatenatedField and passed to each scan's Methods
        /// through SetPropertiesOfManager.
        /// </summary>
        private bool m_PerformGlobalSearchOnSingleConcatenatedField;


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the watcher with events on and subfolders included, and wires Created to
        /// fileSystemWatcher_Created. Path and Filter are set later, in StartIndexing, from
        /// configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.fileSystemWatcher = new FileSystemWatcher();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).BeginInit();
            // 
            // fileSystemWatcher
            // 
            this.fileSystemWatcher.EnableRaisingEvents = true;
            this.fileSystemWatcher.IncludeSubdirectories = true;
            this.fileSystemWatcher.Created += new System.IO.FileSystemEventHandler(fileSystemWatcher_Created);
            // 
            // MailXaminerBatchScanService
            // 
            this.ServiceName = "MailXaminerBatchScanService";
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher)).EndInit();

        }

        /// <summary>
        /// Sets up the watcher, then creates the service-wide Methods instance and its app
        /// directory. Program builds the service before checking the run mode, so this also runs
        /// for install and uninstall.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailXaminerBatchScanService()
        {
            InitializeComponent();
            m_methods = new Methods(true);
            m_methods.CreateAppDirectory();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStart(string[] args)
        {
            // The error logger is also used for plain progress messages throughout this class.
            m_objLogFile.LogError(@"*********************Service started********************", "", "");
            // Runs the blocking dispatch loop on its own thread so OnStart can return quickly and
            // the service control manager doesn't time out; in the background, so it ends with the
            // process once the service has stopped.
            Thread startIndexThread = new Thread(new ThreadStart(StartIndexing));
            startIndexThread.IsBackground = true;
            startIndexThread.Start();
        }

        /// <summary>
        /// Only logs. The dispatch thread and the file-copy wait threads are background threads and
        /// end with the process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStop()
        {
            m_objLogFile.LogError(@"*********************Service stoped********************", "", "");
        }

        /// <summary>
        /// Reads every setting, prepares the monitored folder and watcher, and passes the folder
        /// and file types to CaseFilesDetails.initiate. It then loops forever. When the queue has
        /// items, it dequeues one, requeues it if its E01 file is busy, waits for a free slot and
        /// queues a StartScanFile work item. When the queue is empty, it blocks on
        /// CaseFilesDetails.resetEvent. Any exception outside the per-item try ends the method, and
        /// with it all dispatching.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartIndexing()
        {
            // Both flags are copied into each StartScanParams, so every case uses the values read
            // when this method started.
            bool bCalculateDup = false;
            bool bIsSyncFromUI = false;
            try
            {
                string sMonitorFolder = string.Empty;

                // Every setting is optional and a missing key keeps the default; without
                // MonitorFolder, though, nothing is watched and the method only logs an error.
                if (ConfigurationManager.AppSettings["MonitorFolder"] != null)
                {
                    sMonitorFolder = ConfigurationManager.AppSettings["MonitorFolder"].ToString();
                }

                if (ConfigurationManager.AppSettings["FileType"] != null)
                {
                    FileType = ConfigurationManager.AppSettings["FileType"].ToString();
                }

                if (ConfigurationManager.AppSettings["E01FolderName"] != null)
                {
                    m_methods.E01FolderPath = ConfigurationManager.AppSettings["E01FolderName"].ToString();
                }

                if (ConfigurationManager.AppSettings["CalculateDuplicate"] != null)
                {
                    // Convert.ToBoolean accepts only true or false, in any letter case. Any other
                    // text throws, and the outer catch ends StartIndexing before the loop starts.
                    bCalculateDup = Convert.ToBoolean(ConfigurationManager.AppSettings["CalculateDuplicate"]);
                }

                if (ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"] != null)
                {
                    m_PerformGlobalSearchOnSingleConcatenatedField = Convert.ToBoolean(ConfigurationManager.AppSettings["PerformGlobalSearchOnSingleConcatenatedField"]);
                }

                if (ConfigurationManager.AppSettings["Thread_Count"] != null)
                {
                    // A non-numeric value makes TryParse return 0, which is raised to 1 just like
                    // zero or a negative number; for example, "abc" and "-3" both give one scan at
                    // a time.
                    int.TryParse(ConfigurationManager.AppSettings["Thread_Count"].ToString(), out m_ThreadCount);
                    if (m_ThreadCount <= 0)
                    {
                        m_ThreadCount = 1;
                    }
                }

                if (ConfigurationManager.AppSettings["SyncFromUI"] != null)
                {
                    bIsSyncFromUI = Convert.ToBoolean(ConfigurationManager.AppSettings["SyncFromUI"]);
                }

                if (!string.IsNullOrEmpty(sMonitorFolder))
                {
                    // The folder is taken relative to the executable's directory. An absolute
                    // setting wins, since Path.Combine then returns it unchanged.
                    sMonitorFolder = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), sMonitorFolder);

                    if (!Directory.Exists(sMonitorFolder))
                    {
                        Directory.CreateDirectory(sMonitorFolder);
                    }

                    if (ConfigurationManager.AppSettings["CalculateMD5HashValue"] != null)
                    {
                        // TryParse writes straight into the static MessageClass.CalculateMd5Value
                        // and leaves it false when the text is not a valid bool. StartScanFile
                        // reads it later to decide on the MD5, count and de-duplication updates.
                        bool.TryParse(ConfigurationManager.AppSettings["CalculateMD5HashValue"], out MessageClass.CalculateMd5Value);
                    }

                    // The watcher covers this folder and its subfolders; fileSystemWatcher_Created
                    // filters again by FileType.
                    fileSystemWatcher.Path = sMonitorFolder;
                    fileSystemWatcher.Filter = MessageClass.INPUT_FILE_EXTENSION;

                    // Built on the service-wide Methods, so it shares that instance's E01 folder
                    // path.
                    CaseFilesDetails objCaseFileDetails = new CaseFilesDetails(m_methods);

                    if (ConfigurationManager.AppSettings["CloudReaderXmlFile"] != null)
                    {
                        objCaseFileDetails.XmlFileName = ConfigurationManager.AppSettings["CloudReaderXmlFile"].ToString();
                    }

                    objCaseFileDetails.initiate(sMonitorFolder, FileType);

                    // Never exits by itself; only an exception outside the per-item try stops it.
                    while (true)
                    {
                        if (CaseFilesDetails.xmlQueue != null && CaseFilesDetails.xmlQueue.Count > 0)
                        {
                            try
                            {
                                // An item that is not a CaseDetails comes out as null and is
                                // dropped without being scanned.
                                CaseDetails objCaseDetails = CaseFilesDetails.xmlQueue.Dequeue() as CaseDetails;
                                if (objCaseDetails != null)
                                {
                                    StartScanParams objStartScanParams = new StartScanParams(objCaseDetails, bCalculateDup, bIsSyncFromUI);
                                    try
                                    {
                                        // An E01-reader case whose E01 file is still being
                                        // scanned goes back to the tail of the queue, and the loop
                                        // moves on. If it is the only item, the loop spins without
                                        // waiting.
                                        if (CheckLastE01FileScanning(objCaseDetails))
                                        {
                                            CaseFilesDetails.xmlQueue.Enqueue(objCaseDetails);
                                            continue;
                                        }

                                        if (CheckLastE01FileScanning(objCaseDetails))
                                        {
                                            CaseFilesDetails.xmlQueue.Enqueue(objCaseDetails);
                                            continue;
                                        }

                                    }
                                    catch (Exception excepp)
                                    {
                                        // A failure in the E01 check is logged and the case is
                                        // dispatched anyway.
                                        m_objLogFile.LogError(CLASS_NAME, "StartIndexing " + "While checking Last E01 file. ", excepp);
                                    }

                                    // Counted before the slot wait so that the throttle below
                                    // includes this case. StartScanFile's finally block decrements
                                    // it again.
                                    Interlocked.Increment(ref m_FileScanCount);

                                    if (!string.IsNullOrEmpty(objCaseDetails.ReaderType) && objCaseDetails.ReaderType.Equals(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader.ToString()))
                                    {
                                        lock (m_E01Lock)
                                        {
                                            // Claims the E01 file for this case. Later cases on
                                            // the same file are requeued until this scan's finally
                                            // block clears the name.
                                            m_sLastE01FileName = objCaseDetails.E01FileName;
                                        }
                                    }

                                    // Waits while more cases are counted than there are slots.
                                    // Example with Thread_Count 2: two running scans make the
                                    // count 2 and this case raises it to 3. The loop waits until
                                    // one scan finishes and brings the count back to 2, so at most
                                    // two scans run at once. The one-second timeout re-reads the
                                    // count even if a finishing scan's pulse is missed.
                                    while (m_FileScanCount > m_ThreadCount)
                                    {
                                        m_ScanResetEvent.WaitOne(1000, false);
                                    }

                                    // The scan runs on a pool thread and this loop goes straight
                                    // back to the queue.
                                    ThreadPool.QueueUserWorkItem(StartScanFile, objStartScanParams);
                                }
                            }
                            catch (Exception excep)
                            {
                                // Per-item errors are logged and the loop carries on with the next
                                // item.
                                m_objLogFile.LogError(CLASS_NAME, "StartIndexing", excep);
                            }
                        }
                        else
                        {
                            // Reset comes after WaitOne, before the queue is checked again, so a
                            // signal set after the check above is not erased.
                            CaseFilesDetails.resetEvent.WaitOne();
                            CaseFilesDetails.resetEvent.Reset();
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "StartIndexing", @"Monitor folder is null");
                }

            }
            catch (Exception ex)
            {
                // Ends the dispatch thread; nothing in this class starts it again.
                m_objLogFile.LogError(CLASS_NAME, "StartIndexing", ex);
            }
        }

        /// <summary>
        /// Returns true only when all of these hold: a last E01 name is set, the case uses the E01
        /// reader, the case has its own E01FileName, and that name equals the last one (ordinal,
        /// case-sensitive). Every other case, and any exception, gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckLastE01FileScanning(CaseDetails objCaseDetails)
        {
            bool bResult = false;
            try
            {
                if (!string.IsNullOrEmpty(m_sLastE01FileName) && !string.IsNullOrEmpty(objCaseDetails.ReaderType) && objCaseDetails.ReaderType.Equals(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader.ToString()) && !string.IsNullOrEmpty(objCaseDetails.E01FileName) && m_sLastE01FileName.Equals(objCaseDetails.E01FileName))
                {
                    bResult = true;
                }
            }
            catch (Exception)
            { }
            return bResult;
        }

        /// <summary>
        /// Pool-thread body for one case. It builds a Methods bound to the case's storage path,
        /// picks the source path and loads keywords. When the case was created and its source file
        /// is not in use, it runs the scan, followed by either the success steps or failure status
        /// updates. The finally block releases the E01 claim and the concurrency slot taken in
        /// StartIndexing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartScanFile(object p_obj)
        {
            const string METHOD_NAME = "StartScanFile";

            string sReaderGUID = string.Empty;
            bool bIsSuccess = false;
            bool bIsSourceFileIsDir = false;
            bool bIsScanFilePathExists = false, bCalculateDup = false, bIsSyncFromUI = false;
            StartScanParams objScanParams = null;
            CaseDetails objCaseDetails = null;
            Methods objMethods = null;
            try
            {
                // A null argument is only logged.
                if (p_obj == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "---------- \"StartScanParams\" object is null -----------");
                    return;
                }

                objScanParams = (StartScanParams)p_obj;
                objCaseDetails = objScanParams.ObjCaseDetails;
                bCalculateDup = objScanParams.IsCalculateDup;
                bIsSyncFromUI = objScanParams.IsSyncFromUI;

                // Each scan uses its own Methods instance rather than the service-wide m_methods.
                objMethods = new Methods();
                objMethods.CreateAppDirectory();

                // Binds the instance to the case's AppDestinationPath before the keyword load and
                // status updates that follow.
                objMethods.AssignAppStoragePath_DB(objCaseDetails.AppDestinationPath);

                objMethods.SetPropertiesOfManager(m_PerformGlobalSearchOnSingleConcatenatedField);

                string sSourceFilePath = null;
                // E01-reader cases are scanned from E01FileName, all other readers from
                // FileName.
                if (!string.IsNullOrEmpty(objCaseDetails.ReaderType) && objCaseDetails.ReaderType.Equals(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader.ToString()))
                {
                    sSourceFilePath = objCaseDetails.E01FileName;
                }
                else
                {
                    sSourceFilePath = objCaseDetails.FileName;
                }

                // Throws when the path is missing or empty; the outer catch logs it and the
                // finally block still runs.
                FileAttributes attr = File.GetAttributes(sSourceFilePath);
                // bIsSourceFileIsDir ends up true when the path is not a directory. Only then is
                // the file's existence tested; a directory counts as present.
                if ((attr & FileAttributes.Directory) != FileAttributes.Directory)
                {
                    bIsSourceFileIsDir = true;
                }
                else
                {
                    bIsSourceFileIsDir = false;
                }

                if (bIsSourceFileIsDir)
                {
                    bIsScanFilePathExists = File.Exists(sSourceFilePath);
                }
                else
                {
                    bIsScanFilePathExists = true;
                }

                objMethods.GetAllKeywordsFromDB(objCaseDetails.CaseID);
                IsCancelled = false;
                if (!string.IsNullOrEmpty(sSourceFilePath))
                {
                    if (bIsScanFilePathExists)
                    {
                        objMethods.CurrentCaseID = objCaseDetails.CaseID;
                        // The MD5 value is also the key under which this scan is registered for
                        // stop commands below.
                        objMethods.Source_FileMD5 = objCaseDetails.MD5Value;
                        // Source_FilePath takes FileName even for E01 cases, whose scan source is
                        // E01FileName.
                        objMethods.Source_FilePath = objCaseDetails.FileName;
                        objMethods.IsCalculateDuplicate = bCalculateDup;
                        bool bCaseCreated = objCaseDetails.CaseCreated;
                        // A case not marked as created gets no status change, no XML entry removal
                        // and no temp clean-up here.
                        if (bCaseCreated)
                        {
                            string CurrentPath = objMethods.GetServiceStartUpPath();
                            try
                            {
                                objMethods.ReaderName = objCaseDetails.ReaderName;

                                // When the source file is reported in use, the scan is skipped,
                                // but the XML entry and temporary case files are still removed.
                                if (!objMethods.IsSourceFileInUse(objCaseDetails.MD5Value, objCaseDetails.CaseID))
                                {
                                    // The reader DLL is loaded from the service start-up folder by
                                    // the case's DllName.
                                    string sDllPath = CurrentPath + "\\" + objCaseDetails.DllName;

                                    MessageClass.ScanType scanTypee = MessageClass.ScanType.Advance;

                                    objMethods.CreateSearchInstance(CurrentPath + "\\" + MessageClass.EMLSEARCHDLLNAME, objCaseDetails.AppDestinationPath);
                                    m_objLogFile.LogError("Started scanning file =", objCaseDetails.FileName, DateTime.Now.ToString());
                                    // Counts restart at zero and the status row shows Inprocess at
                                    // 0 % before scanning begins.
                                    objMethods.FolderItemCount = new Dictionary<string, int>();
                                    objMethods.TotalFileItemCount = 0;
                                    objMethods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Inprocess), "0 %", objCaseDetails.CaseID);
                                    objMethods.UpdateMailCountInDB(objMethods.TotalFileItemCount, objCaseDetails.MD5Value, objCaseDetails.CaseID);

                                    // Registers this instance under the MD5 value so
                                    // OnCustomCommand can call StopScanning on it. A second scan
                                    // with the same MD5 value replaces the first one's entry.
                                    lock (m_MethodsObjDic)
                                    {
                                        if (!m_MethodsObjDic.ContainsKey(objCaseDetails.MD5Value))
                                        {
                                            m_MethodsObjDic.Add(objCaseDetails.MD5Value, objMethods);
                                        }
                                        else
                                        {
                                            m_MethodsObjDic[objCaseDetails.MD5Value] = objMethods;
                                        }
                                    }

                                    // Blocks until the reader finishes or is stopped, then returns
                                    // a reader GUID and sets bIsSuccess. The branches below treat
                                    // an empty GUID as a failed scan.
                                    sReaderGUID = objMethods.Scan(objCaseDetails, sDllPath, CurrentPath + "\\XML\\Reader.xml", scanTypee, out bIsSuccess);
                                    // Deletes top-level files in AppDestinationPath matching GUID
                                    // + "BT*" + ".sdata"; for a GUID of abc, the pattern is
                                    // abcBT*.sdata.
                                    ClearTempFiles(sReaderGUID, "BT", ".sdata", objCaseDetails.AppDestinationPath);

                                    // Unregistered right after the scan, so a later stop command
                                    // no longer finds this finished instance.
                                    lock (m_MethodsObjDic)
                                    {
                                        if (m_MethodsObjDic.ContainsKey(objCaseDetails.MD5Value))
                                        {
                                            m_MethodsObjDic.Remove(objCaseDetails.MD5Value);
                                        }
                                    }

                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, @"*****after scan method********");
                                    // Set by a stop command. The scan is marked cancelled and the
                                    // stop settings in the config file are blanked, so a later
                                    // command does not read the old values.
                                    if (IsCancelled)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "scanning cancelled.");

                                        objMethods.UpdateScanStatusToCancel(objCaseDetails.CaseID, objCaseDetails.MD5Value);
                                        RemoveEntryForAttributeFromConfigFile(MessageClass.m_ConfigAttr_StopScanningCaseID, MessageClass.m_ConfigAttr_StopScanningFilePath);
                                    }

                                    // Counts, status and the General event log entry are recorded
                                    // only when there is a GUID. Without one, the case is marked
                                    // Fail unless it was cancelled.
                                    if (!string.IsNullOrEmpty(sReaderGUID))
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "inside if loop of guid");
                                        if (objMethods.TotalFileItemCount > 0)
                                        {
                                            m_objLogFile.LogError(objCaseDetails.FileName + @" :: ***** TotalFileItemCount ********", objMethods.TotalFileItemCount.ToString(), "");
                                            // Stored under the file's MD5 value in the map that
                                            // UpdateFolderCountInDB writes on success; a zero
                                            // total is left out.
                                            objMethods.FolderItemCount.Add(objCaseDetails.MD5Value, objMethods.TotalFileItemCount);
                                        }

                                        // Success path order: keyword search into the search
                                        // result folder, then reader serialisation, then the
                                        // optional MD5-based count and de-duplication updates.
                                        // Folder counts, UpdateHumanImageEntries, scan time and
                                        // the index follow, and finally status success at 100 %
                                        // and the Waiting_For_Upload status.
                                        if (bIsSuccess)
                                        {
                                            Interlocked.Increment(ref m_iFileCount);
                                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "inside isSuccess loop");

                                            string searchResultFolder = Path.Combine(objCaseDetails.AppDestinationPath, MessageClass.KeywordSearchFolder);

                                            if (!Directory.Exists(searchResultFolder))
                                            {
                                                Directory.CreateDirectory(searchResultFolder);
                                            }
                                            objMethods.StartSearch(objCaseDetails.CaseID, sReaderGUID, searchResultFolder);
                                            objMethods.SerailizeAllReaders(objCaseDetails.CaseID, objCaseDetails.AppDestinationPath, sReaderGUID, objCaseDetails.FileName);
                                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, @"*****After Serialize data********");
                                            // The static flag comes from CalculateMD5HashValue.
                                            // De-duplication runs only when MD5 values are
                                            // calculated and CalculateDuplicate is also on.
                                            if (MessageClass.CalculateMd5Value)
                                            {
                                                objMethods.SaveAllTransActionValues(objCaseDetails.MD5Value, objCaseDetails.CaseID);
                                                objMethods.UpdateMailCountInDB(objMethods.TotalFileItemCount, objCaseDetails.MD5Value, objCaseDetails.CaseID);
                                                if (bCalculateDup)
                                                {
                                                    objMethods.UpdateDeDupDtatus(objCaseDetails.MD5Value, objCaseDetails.CaseID);
                                                }
                                                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, @"*****After Database operation (Like calculate duplicates)********");
                                            }

                                            objMethods.UpdateFolderCountInDB(objCaseDetails.MD5Value, objCaseDetails.CaseID, objMethods.FolderItemCount);
                                            objMethods.UpdateHumanImageEntries(objCaseDetails.MD5Value, objCaseDetails.CaseID);
                                            objMethods.UpdateScanTimeInSourceFile(objCaseDetails.MD5Value, objCaseDetails.CaseID, false);
                                            objMethods.CreateIndex(objCaseDetails.MD5Value, objCaseDetails.CaseID);
                                            objMethods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.success), "100 %", objCaseDetails.CaseID);
                                            objMethods.UpdateFileUploadStatus(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileUploadAction.Waiting_For_Upload), objCaseDetails.CaseID);

                                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, @"File Scan completed set percent to 100%");
                                            objMethods.UpdateStatusOfSourceFilesAsInUse(objCaseDetails.CaseID, objCaseDetails.MD5Value);

                                            // With SyncFromUI on, no upload contract XML is
                                            // written for the case.
                                            if (!bIsSyncFromUI)
                                            {
                                                objMethods.CreateContractXml_Upload(objCaseDetails, sReaderGUID);
                                            }
                                            m_objLogFile.LogError(@"End of file scanning =", objCaseDetails.FileName, DateTime.Now.ToString());
                                        }
                                        else
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "file scanning failed.");
                                            // A failed scan that was cancelled keeps the cancel
                                            // status set above and counts toward m_iFileCount;
                                            // otherwise it is marked Fail at 0 %.
                                            if (!IsCancelled)
                                            {
                                                objMethods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Fail), "0 %", objCaseDetails.CaseID);
                                            }
                                            else
                                            {
                                                Interlocked.Increment(ref m_iFileCount);
                                            }
                                        }
                                        string sEvent = string.Empty;
                                        // Only bIsSuccess decides the wording, so a cancelled scan
                                        // is logged as failed.
                                        if (bIsSuccess)
                                        {
                                            sEvent = "Scanning completed :" + objCaseDetails.FileName;
                                        }
                                        else
                                        {
                                            sEvent = "Scanning failed :" + objCaseDetails.FileName;
                                        }
                                        objMethods.AddLog(objCaseDetails.CaseID, sEvent, Table_Column.EventLabel.General);
                                    }
                                    else
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Reader Guid is null.");
                                        if (!IsCancelled)
                                        {
                                            m_objLogFile.LogError(@"*****Scanning failed********", objCaseDetails.FileName, "");
                                            objMethods.UpdateStatusAndPercentageInSourceFileTable(Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Fail), "0 %", objCaseDetails.CaseID);
                                        }
                                    }
                                    // Removed through the service-wide m_methods whether the scan
                                    // succeeded, failed or was cancelled.
                                    m_methods.RemoveXmlEntry(objCaseDetails.XmlFilePath, objCaseDetails.FileName);

                                    objMethods.DeleteTemporaryCaseFiles(objCaseDetails.AppDestinationPath);
                                }
                                else
                                {
                                    m_methods.RemoveXmlEntry(objCaseDetails.XmlFilePath, objCaseDetails.FileName);

                                    objMethods.DeleteTemporaryCaseFiles(objCaseDetails.AppDestinationPath);
                                }
                                // Runs for created cases on both the scanned branch and the in-use
                                // branch.
                                objMethods.ClearReaderMapping();
                                objMethods = null;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                // Releases the E01 claim only if it still names this case's E01 file, so requeued
                // cases on that file can be dispatched; a claim for another file is left alone.
                if (!string.IsNullOrEmpty(m_sLastE01FileName) && !string.IsNullOrEmpty(objCaseDetails.E01FileName) && m_sLastE01FileName.Equals(objCaseDetails.E01FileName))
                {
                    lock (m_E01Lock)
                    {
                        m_sLastE01FileName = null;
                    }
                }

                // Frees this case's slot; a pulse follows when the count is back within
                // Thread_Count.
                Interlocked.Decrement(ref m_FileScanCount);

                if (m_FileScanCount <= m_ThreadCount)
                {
                    // A count below zero would let more than Thread_Count cases through, so it is
                    // reset to 0.
                    if (m_FileScanCount < 0)
                    {
                        m_FileScanCount = 0;
                    }

                    // Set followed by Reset wakes the dispatch loop if it is waiting, without
                    // leaving the event signalled. A later wait therefore blocks again until the
                    // next finish or its one-second timeout.
                    lock (m_ScanResetEventLock)
                    {
                        m_ScanResetEvent.Set();
                        m_ScanResetEvent.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the restart batch file, named from MessageClass.Batch_Service_Name, in the
        /// ServiceBatchFiles folder next to the executable; a failure to start it is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void RestartService()
        {
            string sCurrentDirectory = null;
            string sServiceBaseDirectryPath = null;
            Process pObj = null;

            try
            {
                sCurrentDirectory = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                sServiceBaseDirectryPath = sCurrentDirectory + @"\" + "ServiceBatchFiles";

                pObj = new Process();
                pObj.StartInfo.WorkingDirectory = sServiceBaseDirectryPath;
                pObj.StartInfo.FileName = MessageClass.Batch_Service_Name + "_Restart.bat";
                pObj.StartInfo.CreateNoWindow = false;
                pObj.Start();
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, "RestartService", excp);
            }
        }

        /// <summary>
        /// Deletes files in pTempPath whose names are GUID, prefix, anything, then extension,
        /// without looking in subfolders. With an empty GUID, the pattern becomes BT*.sdata and
        /// matches every such file. A failed delete is ignored so one locked file doesn't stop the
        /// rest; a missing folder is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearTempFiles(string pReaderGUID, string pPreFix, string pextension, string pTempPath)
        {
            string sPattern = null;
            FileInfo[] fileCol = null;
            try
            {
                DirectoryInfo folder = new DirectoryInfo(pTempPath);
                sPattern = pReaderGUID + pPreFix + @"*" + pextension;
                fileCol = folder.GetFiles(sPattern);

                for (int iIndex = 0; iIndex < fileCol.Length; ++iIndex)
                {
                    try
                    {
                        File.Delete(fileCol[iIndex].FullName);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearTempFiles", excp);
            }
        }

        /// <summary>
        /// Ignores files whose lower-cased extension is not a substring of FileType; for example,
        /// with FileType ".eml,.msg", a created file a.EML passes as .eml. An empty FileType lets
        /// nothing through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void fileSystemWatcher_Created(object sender, FileSystemEventArgs e)
        {
            string extension = null;
            try
            {
                extension = Path.GetExtension(e.FullPath);
                if (!string.IsNullOrEmpty(extension) && FileType.Contains(extension.ToLower()))
                {
                    // Runs on a separate thread because CheckFileHasCopied may block until the
                    // copy has finished; in the background, so a wait still going doesn't keep
                    // the process alive once the service stops (OnStart reads the file again at
                    // the next start).
                    Thread oThread = new Thread(CheckFileHasCopied);
                    oThread.IsBackground = true;
                    oThread.Start(e.FullPath);
                }
            }
            catch (Exception excep)
            {
                m_objLogFile.LogError(CLASS_NAME, "fileSystemWatcher_Created", excep);
            }
        }

        /// <summary>
        /// Thread entry for one created file: waits until the file can be opened, then hands its
        /// path to a new CaseFilesDetails built on the service-wide Methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckFileHasCopied(object p_filepath)
        {
            try
            {
                string sFilePath = p_filepath as string;
                if (!string.IsNullOrEmpty(sFilePath))
                {
                    if (CheckFileHasCopied(sFilePath))
                    {
                        CaseFilesDetails objCaseFilesDetails = new CaseFilesDetails(m_methods);
                        objCaseFilesDetails.addFile(sFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckFileHasCopied", ex);
            }
        }

        /// <summary>
        /// Returns true once the file opens for reading, and false if the path is empty or the file
        /// no longer exists. Any open failure, such as a sharing violation while the file is still
        /// being written, sleeps 500 ms and retries with no limit on attempts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckFileHasCopied(string FilePath)
        {
            while (true)
            {
                try
                {
                    if (!string.IsNullOrEmpty(FilePath) && File.Exists(FilePath))
                    {
                        // The stream is opened only to test access and is closed at once by the
                        // using block.
                        using (File.OpenRead(FilePath))
                        {
                            return true;
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Handles command 128 only; other command numbers do nothing. It reads the two
        /// stop-scanning settings from the config file on disk and calls StopScanning on the
        /// Methods instance registered under the StopScanningFilePath value. It then raises
        /// IsCancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnCustomCommand(int command)
        {
            const string METHOD_NAME = "OnCustomCommand";

            string sAppPath = null;
            string appPathWithCase = string.Empty;
            Methods objMethods = null;
            try
            {
                switch (command)
                {
                    case 128:
                        {
                            appPathWithCase = Assembly.GetExecutingAssembly().Location;
                            // OpenExeConfiguration reads the file fresh, so values written after
                            // the service started are seen. A missing setting makes .Value throw,
                            // which is logged and leaves IsCancelled unchanged.
                            Configuration oConfiguration = ConfigurationManager.OpenExeConfiguration(appPathWithCase);
                            sAppPath = oConfiguration.AppSettings.Settings[MessageClass.m_ConfigAttr_StopScanningFilePath].Value;
                            string sMD5VAlue = oConfiguration.AppSettings.Settings[MessageClass.m_ConfigAttr_StopScanningCaseID].Value;

                            lock (m_MethodsObjDic)
                            {
                                if (m_MethodsObjDic.ContainsKey(sAppPath))
                                {
                                    objMethods = (Methods)m_MethodsObjDic[sAppPath];

                                    if (objMethods != null)
                                    {
                                        objMethods.StopScanning(sAppPath);

                                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "************ Call stop for " + sAppPath + " ***************");
                                    }
                                }
                                else
                                {
                                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "************ Methods object is not found ***************");
                                }
                            }

                            // Set even when no registered scan was found; scans test it only after
                            // Scan has returned.
                            IsCancelled = true;
                        }
                        break;
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, excp);
            }
            finally
            {
                sAppPath = null;
            }
        }

        /// <summary>
        /// Blanks each named appSettings value instead of removing the key, then saves only
        /// modified sections. A null or empty name is skipped. A name with no setting throws before
        /// the save, so none of the changes are written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveEntryForAttributeFromConfigFile(params string[] AttributeNames)
        {
            const string METHOD_NAME = "RemoveEntryForAttributeFromConfigFile";

            string appPathWithCase = string.Empty;
            bool bIsSaveRequired = false;
            try
            {
                appPathWithCase = Assembly.GetExecutingAssembly().Location;
                Configuration oConfiguration = ConfigurationManager.OpenExeConfiguration(appPathWithCase);

                if (AttributeNames != null && AttributeNames.Length > 0)
                {
                    for (int index = 0; index < AttributeNames.Length; ++index)
                    {
                        if (!string.IsNullOrEmpty(AttributeNames[index]))
                        {
                            oConfiguration.AppSettings.Settings[AttributeNames[index]].Value = "";
                            bIsSaveRequired = true;
                        }
                    }

                    if (bIsSaveRequired)
                    {
                        oConfiguration.Save(ConfigurationSaveMode.Modified);
                    }
                }
            }
            catch (Exception excp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, excp);
            }
            finally
            {
                AttributeNames = null;
            }
        }
    }
}

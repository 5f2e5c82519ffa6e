/*
 * Holds the state, configuration and event wiring of the manager that sits between a mail reader,
 * a writer, a storage layer and two search managers. The parameterless constructor builds these
 * helpers and subscribes to their events. It creates the indexing queue and its two auto-reset
 * signals, loads the header properties and their export table, and copies app settings into static
 * MessageClass fields. Reader events are passed on through this class's own public events, so
 * callers subscribe here and not to the helpers. Search-manager callbacks become storage updates,
 * reader lookups or a signal on ResetEvent_EnqueueMail. Several properties read and write static
 * MessageClass members, so a value set through one instance is seen by every instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Data;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Security.Principal;
using System.Configuration;
using System.Runtime;
using System.Runtime.CompilerServices;

using Logger;
using TORTEZA.Reader;
using MailExaminerManager.Classes;

using MailXaminerClient;
using SysFramework.Library;
namespace MailExaminerManager
{
    public partial class MailExaminerManager
    {

        /// <summary>
        /// Runs on the garbage collector's finalizer thread at an unpredictable time, so the CSV
        /// report is closed here only when this instance is finalized. The remaining lines drop
        /// references and empty the header collections.
        /// </summary>
        ~MailExaminerManager()
        {
            m_FolderHT = null;
            m_ReaderScanMapping = null;
            m_objReaderManager = null;
            m_objWriterManager = null;
            m_objStorageManager = null;
            m_objSearchManager = null;
            m_objKeywordSearchManager = null;
            m_objExpArgs = null;
            m_IndexingQueue = null;
            m_objDicExt_Category = null;
            // These null checks matter because only the parameterless constructor fills the header
            // dictionary, the export table and the CSV report. The IsOnlyInitialise constructor
            // leaves all three null, and so does a parameterless construction that threw before
            // reaching them.
            if (m_dictHeaderProperties != null)
            {
                m_dictHeaderProperties.Clear();
                m_dictHeaderProperties = null;
            }
            if (m_dtExportHeader != null)
            {
                m_dtExportHeader.Clear();
                m_dtExportHeader = null;
            }
            // Close runs before the reference is dropped so the report gets its chance to finish
            // writing.
            if (m_CsvReport != null)
            {
                m_CsvReport.Close();
                m_CsvReport = null;
            }
        }

        #region Variable decleration Section

        /// <summary>
        /// Used both as the logger's source name and as the method name in the constructor's error
        /// log call.
        /// </summary>
        private const string CLASS_NAME = "MailExaminerManager";

        /// <summary>
        /// Each StartsWith/EndsWith pair below names the prefix and suffix variant of one base
        /// field listed after them: Subject, Body, sender address, To, CC and BCC.
        /// </summary>
        private const string m_Concatenated_Field_Subject_StartsWith = "Subject_StartsWith";
        private const string m_Concatenated_Field_Subject_EndsWith = "Subject_EndsWith";

        private const string m_Concatenated_Field_Body_StartsWith = "Body_StartsWith";
        private const string m_Concatenated_Field_Body_EndsWith = "Body_EndsWith";

        private const string m_Concatenated_Field_Sender_StartsWith = "SenderEmailAddress_StartsWith";
        private const string m_Concatenated_Field_Sender_EndsWith = "SenderEmailAddress_EndsWith";

        private const string m_Concatenated_Field_To_StartsWith = "To_StartsWith";
        private const string m_Concatenated_Field_To_EndsWith = "To_EndsWith";

        private const string m_Concatenated_Field_CC_StartsWith = "CC_StartsWith";
        private const string m_Concatenated_Field_CC_EndsWith = "CC_EndsWith";

        private const string m_Concatenated_Field_BCC_StartsWith = "BCC_StartsWith";
        private const string m_Concatenated_Field_BCC_EndsWith = "BCC_EndsWith";

        private const string m_FieldName_Subject = "Subject";
        private const string m_FieldName_Body = "Body";
        private const string m_FieldName_SenderEmailAddress = "SenderEmailAddress";
        private const string m_FieldName_BCC = "BCC";
        private const string m_FieldName_CC = "CC";
        private const string m_FieldName_To = "To";

        private const int m_NumOfCharsToStoreForStartsWithAndEndsWith = 100;

        /// <summary>
        /// Names of the header-properties XML file and of the element tag and attributes used for
        /// it.
        /// </summary>
        internal const string HeaderPropertiesXmlFileName = "HeaderProperties.xml";
        internal const string HeaderPropertyTag = "HeaderProperty";
        internal const string Attribute_Name = "Name";
        internal const string Attribute_DisplayName = "DisplayName";
        internal const string Attribute_ShowInOutputFile = "ShowInOutputFile";
        internal const string Attribute_Type = "Type";
        internal const string MailNameSpace = "torteza.sysmessagingitems.mail";


        private const int EXPORT_COMPLETE_LIMIT = 3;
        /// <summary>
        /// Static, so every instance writes through this one logger created with CLASS_NAME.
        /// </summary>
        private static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
        /// <summary>
        /// Only created and released through the Connected property.
        /// </summary>
        private MailXaminerClient.MailXaminerServiceClient m_Client;


        String m_IndexFolderPath = string.Empty;
        String m_IndexDllPath = string.Empty;
        /// <summary>
        /// Backs SourceFileMD5 and is passed with the case id to the storage manager whenever the
        /// search manager reports a created attachment.
        /// </summary>
        String m_SrcFileMD5 = string.Empty;
        /// <summary>
        /// Path To Fields.Xml File Having Indexable Fields, It Is Possible To Set This Xml File For Indexing
        /// </summary>
        public string m_IndexingFieldsXmlFilePath;
        /// <summary>
        /// Reads and writes a static MessageClass member, so a value set here applies to every
        /// instance. It is not linked to the public m_TempStoragePath field declared below.
        /// </summary>
        public string TempStoragePath  
        {
            // NoInlining keeps the JIT from inlining this accessor, so it always runs as its own
            // call frame.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Classes.MessageClass.TempStoragePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Classes.MessageClass.TempStoragePath = value;
            }
        }
        /// <summary>
        /// Also forwards to static MessageClass state, so the flag is process-wide rather than per
        /// instance.
        /// </summary>
        public bool PerformGlobalSearchOnSingleConcatenatedField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Classes.MessageClass.PerformGlobalSearchOnSingleConcatenatedField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                Classes.MessageClass.PerformGlobalSearchOnSingleConcatenatedField = value;
            }
        }
        /// <summary>
        /// Path To Stored Temp Data
        /// </summary>
        public string m_TempStoragePath;
        /// <summary>
        /// Set All Folders
        /// </summary>
        public string PSTFolderName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Classes.MessageClass.ASPOSE_ALL_FOLDER_NAME;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Null or empty values are ignored, so the folder name already held by
                // MessageClass stays in place instead of being blanked.
                if (!string.IsNullOrEmpty(value))
                {
                    Classes.MessageClass.ASPOSE_ALL_FOLDER_NAME = value;
                }
            }
        }
        /// <summary>
        /// Property To Set The MD5 Of The File Being Analyzed
        /// </summary>
        public String SourceFileMD5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_SrcFileMD5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_SrcFileMD5 = value;
            }
        }
        /// <summary>
        /// CaseId
        /// </summary>
        private string m_intCaseId = string.Empty;
        /// <summary>
        /// Holds a string despite the int prefix on its backing field. Together with SourceFileMD5,
        /// it is sent with every attachment transaction update.
        /// </summary>
        public string CaseId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_intCaseId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intCaseId = value;
            }
        }
        /// <summary>
        /// Creates Or Releases The Service Client
        /// </summary>
        public bool Connected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // True whenever a client object exists; it does not check whether the service
                // behind it can be reached.
                return m_Client != null;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Every assignment of true builds a fresh client, even when one already exists,
                // and false simply drops the reference.
                if (value)
                {
                    m_Client = new MailXaminerClient.MailXaminerServiceClient();
                }
                else
                {
                    m_Client = null;
                }
            }
        }
        private bool m_raiseIndexingEventOnceForAdvScan = false;
        private bool m_bComplete = false;
        private bool m_blExportEvidence = false;
        private bool m_blMailExportStarted = false;
        private bool m_blAttachmentExportStarted = false;
        private bool m_blStopExport = false;

        /// <summary>
        /// To Signal The Existance Indexing Queue Data
        /// </summary>
        AutoResetEvent myIndexAutoResetEvent;

        /// <summary>
        /// Set by the search manager's ready-to-index callback. As an AutoResetEvent it releases
        /// one waiting thread per Set and then returns to the unsignalled state on its own.
        /// </summary>
        AutoResetEvent ResetEvent_EnqueueMail;

        /// <summary>
        /// Hashtable Having DatabaseId(FolderId) And Count Of Mails Inside The Folder
        /// </summary>
        private Hashtable m_FolderHT;

        /// <summary>
        /// Created by both constructors, unlike m_FolderHT, which only the parameterless
        /// constructor creates.
        /// </summary>
        private Hashtable m_ReaderScanMapping;
        /// <summary>
        /// Contains The Tuple For Indexing
        /// </summary>
        Queue m_IndexingQueue;
        /// <summary>
        /// Private backing delegate; the public accessor below controls how handlers are added and
        /// removed.
        /// </summary>
        private event IndexingThreadRunning m_IndexingThreadRunning;
        public event IndexingThreadRunning eIndexingThreadRunning
        {
            // Synchronized on an instance accessor locks on this object, so concurrent add and
            // remove calls on one manager are serialized.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_IndexingThreadRunning += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_IndexingThreadRunning -= value; }
        }

        /// <summary>
        /// Left without event subscriptions when built by the IsOnlyInitialise constructor, so in
        /// that case its events never reach this class.
        /// </summary>
        private Classes.ReaderManager m_objReaderManager;
        /// <summary>
        /// Only the parameterless constructor creates the writer, so it stays null after the
        /// IsOnlyInitialise constructor.
        /// </summary>
        private Classes.WriterManager m_objWriterManager;
        private Classes.StorageManager m_objStorageManager;
        private Classes.SearchManager m_objSearchManager;
        /// <summary>
        /// A second SearchManager registered to the same handlers as m_objSearchManager, so
        /// callbacks from either instance arrive in the same methods.
        /// </summary>
        private Classes.SearchManager m_objKeywordSearchManager;
        /// <summary>
        /// Starts null and is also set to null again by the parameterless constructor.
        /// </summary>
        private MailXaminerCommonUtility.ExportArguments m_objExpArgs = null;
        public ArrayList ImageExtensionList;
        List<string> HumanImageAttachmentId;
        private Dictionary<string, MailXaminerCommonUtility.ExportValue> m_dicAttachIds;
        /// <summary>
        /// Store the export email media files of Complext type files.
        /// </summary>
        private Dictionary<string, MailXaminerCommonUtility.ExportValue> m_ObjDicExpMails;
        /// <summary>
        /// Count the # of Export Attachemnt.
        /// </summary>
        private uint m_uintExpItemCnt;
        /// <summary>
        /// Failed and successful export counters kept alongside m_uintExpItemCnt.
        /// </summary>
        private uint m_uintFailedExpCnt;
        private uint m_uintSuccessExpCnt;
        private int m_uintTotalMailsToExport;
        private int m_intCurrentFolderCompleteCount;
        private bool m_IsAttachmentFilter;
        #endregion Variable decleration Section
        #region Custom Event

        /// <summary>
        /// Each event below follows the same pattern: a private delegate with a public Synchronized
        /// accessor. It is raised from the matching m_objReaderManager_* handler, which only
        /// invokes it after checking that someone has subscribed.
        /// </summary>
        private event Mailbox_Found m_MailboxFound;
        public event Mailbox_Found eGetMailbox
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_MailboxFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_MailboxFound -= value; }
        }

        private event Folder_Found m_FolderFound;
        public event Folder_Found eGetFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_FolderFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_FolderFound -= value; }
        }

        private event Mail_Found m_MailFound;
        public event Mail_Found eGetMail
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_MailFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_MailFound -= value; }
        }

        private event Calendar_Found m_CalendarFound;
        public event Calendar_Found eGetCalendar
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_CalendarFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_CalendarFound -= value; }
        }

        private event Contact_Found m_ContactFound;
        public event Contact_Found eGetContact
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ContactFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ContactFound -= value; }
        }

        private event Task_Found m_TaskFound;
        public event Task_Found eGetTask
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_TaskFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_TaskFound -= value; }
        }

        private event Journal_Found m_JournalFound;
        public event Journal_Found eGetJournal
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_JournalFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_JournalFound -= value; }
        }

        private event Note_Found m_NoteFound;
        public event Note_Found eGetNote
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_NoteFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_NoteFound -= value; }
        }

        private event Attachment_Found m_AttachmentFound;
        public event Attachment_Found eGetAttachment
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_AttachmentFound += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_AttachmentFound -= value; }
        }

        /// <summary>
        /// Uses the reader library's own UpdatePercentage delegate type, so subscribers get the
        /// reader's progress unchanged.
        /// </summary>
        private event TORTEZA.Reader.UpdatePercentage m_UpdatePercentage;
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_UpdatePercentage += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_UpdatePercentage -= value; }
        }
        
        private event UpdateDequeForIndexPercent m_UpdateDequeForIndexPercent;
        public event UpdateDequeForIndexPercent eventUpdateDequeForIndexPercent
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_UpdateDequeForIndexPercent += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_UpdateDequeForIndexPercent -= value; }
        }
        private event ExportComplete m_ExportComplete;
        public event ExportComplete eExportComplete
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ExportComplete += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ExportComplete -= value; }
        }
        private event ExportStatus m_ExportStatus;
        public event ExportStatus eExportStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ExportStatus += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ExportStatus -= value; }
        }
        private event Folder_Items_Completed m_FolderItemsCompleted;
        public event Folder_Items_Completed eFolderItemsCompleted
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_FolderItemsCompleted += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_FolderItemsCompleted -= value; }
        }
        private event ExportDriveFullInfo m_ExportDriveFullInfo;
        public event ExportDriveFullInfo eDriveFullInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ExportDriveFullInfo += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ExportDriveFullInfo -= value; }
        }
        /// <summary>
        /// Pause and resume events are public counterparts of the search manager's pause and resume
        /// notifications.
        /// </summary>
        private event ExaminerPauseIndex m_ExaminerPauseIndex;
        public event ExaminerPauseIndex eventExaminerPauseIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ExaminerPauseIndex += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ExaminerPauseIndex -= value; }
        }
        private event ExaminerResumeIndex m_ExaminerResumeIndex;
        public event ExaminerResumeIndex eventExaminerResumeIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_ExaminerResumeIndex += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_ExaminerResumeIndex -= value; }
        }

        /// <summary>
        /// Raised for each SysFile the reader reports through its IStorageReader event.
        /// </summary>
        private event FileFoundDelegate m_FileFoundIStorageReader;
        public event FileFoundDelegate eFileFound_IStorageReader
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_FileFoundIStorageReader += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_FileFoundIStorageReader -= value; }
        }

        /// <summary>
        /// Progress counterpart of eFileFound_IStorageReader; the percentage is passed on
        /// unchanged.
        /// </summary>
        private event UpdatePercentage_IStorageReader m_UpdatePercentageIStorageReader;
        public event UpdatePercentage_IStorageReader eUpdatePercentage_IStorageReader
        {
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add { m_UpdatePercentageIStorageReader += value; }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove { m_UpdatePercentageIStorageReader -= value; }
        }
        #endregion

        #region Variable declaration Export Methods
        /// <summary>
        /// For Synchronizing With Exporting
        /// </summary>
        private ManualResetEvent ExportCompleted;
        private bool m_bExportCallOnce;
        /// <summary>
        /// For Headers
        /// </summary>
        private DataTable m_dtExportHeader;
        /// <summary>
        /// Filled from the header-properties XML by the parameterless constructor and then used to
        /// build the columns of m_dtExportHeader.
        /// </summary>
        private Dictionary<string, PropertyDetails> m_dictHeaderProperties;
        /// <summary>
        /// To Write Records In Csv File
        /// </summary>
        private CSVReport m_CsvReport;
        /// <summary>
        /// Dedicated lock object for export work, kept separate from the this-lock taken by the
        /// Synchronized event accessors.
        /// </summary>
        private object objLockExp = new object();
        private string CSVFilePath;
        /// <summary>
        /// Initialized at declaration, so it exists no matter which constructor ran.
        /// </summary>
        internal ArrayList m_ExportedMD5List = new ArrayList();
        private System.Collections.Generic.Dictionary<string, CategoryDetails> m_objDicExt_Category;
        #endregion

        #region Constructors

        /// <summary>
        /// The flag is never read. This constructor only builds the scan mapping, reader, storage
        /// and two search managers, with no event subscriptions, writer, queue, signals, CSV report
        /// or header data, so those members stay null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailExaminerManager(bool IsOnlyInitialise)
        {
            m_ReaderScanMapping = new Hashtable();
            m_objReaderManager = new Classes.ReaderManager();
            m_objStorageManager = new Classes.StorageManager();
            m_objSearchManager = new Classes.SearchManager();
            m_objKeywordSearchManager = new Classes.SearchManager();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MailExaminerManager()
        {
            // Any failure is logged and swallowed, so the object is still returned with every
            // member after the failing step left at its default value.
            try
            {
                m_FolderHT = new Hashtable();
                m_ReaderScanMapping = new Hashtable();

                m_objReaderManager = new Classes.ReaderManager();
                // The subscriptions are made before any caller can start a read, so no reader
                // event fires before this class is ready to pass it on.
                m_objReaderManager.eGetAttachment += m_objReaderManager_eGetAttachment;
                m_objReaderManager.eGetFolder += m_objReaderManager_eGetFolder;
                m_objReaderManager.eGetMail += m_objReaderManager_eGetMail;
                m_objReaderManager.eGetCalendar += m_objReaderManager_eGetCalendar;
                m_objReaderManager.eGetContact += m_objReaderManager_eGetContact;
                m_objReaderManager.eGetJournal += m_objReaderManager_eGetJournal;
                m_objReaderManager.eGetNote += m_objReaderManager_eGetNote;
                m_objReaderManager.eGetTask += m_objReaderManager_eGetTask;
                m_objReaderManager.eGetMailbox += m_objReaderManager_eGetMailbox;
                m_objReaderManager.eGetPercentage += m_objReaderManager_eGetPercentage;
                m_objReaderManager.eStartAttachmentExport += m_objReaderManager_eStartAttachmentExport;
                m_objReaderManager.eFolderItemsCompleted += m_objReaderManager_eFolderItemsCompleted;
                m_objReaderManager.eFileFound_IStorageReader += m_objReaderManager_eFileFound_IStorageReader;
                m_objReaderManager.eUpdatePercentage_IStorageReader += m_objReaderManager_eUpdatePercentage_IStorageReader;

                m_objWriterManager = new Classes.WriterManager();
                m_objWriterManager.eDriveFullInfo += m_objWriterManager_eDriveFullInfo;
                m_objWriterManager.eGetExpPrgInfo += m_objWriterManager_eGetExpPrgInfo;

                m_objStorageManager = new Classes.StorageManager();
                m_objSearchManager = new Classes.SearchManager();
                m_objKeywordSearchManager = new Classes.SearchManager();
                // Both search managers get the same handler set. Passing by ref lets the helper
                // work on the field itself.
                InitializeAndRegisterSearchManagerObject(ref m_objSearchManager);
                InitializeAndRegisterSearchManagerObject(ref m_objKeywordSearchManager);

                m_objExpArgs = null;
                // The queue and both signals start empty and unsignalled, so any thread waiting on
                // them blocks until something is queued or Set is called.
                m_IndexingQueue = new Queue();
                myIndexAutoResetEvent = new AutoResetEvent(false);
                ResetEvent_EnqueueMail = new AutoResetEvent(false);
                m_CsvReport = new CSVReport();
                // Header properties must be loaded first because the column builder takes them as
                // input, and ref lets it assign m_dtExportHeader directly.
                m_dictHeaderProperties = GetHeaderPropertiesFromXML();
                CreateHeaderColumnsInDT(ref m_dtExportHeader, m_dictHeaderProperties);

                // A missing key leaves the MessageClass default in place. A present but unparsable
                // value does not: TryParse writes its failure default, so "yes" sets DoIndexing to
                // false and "abc" for MaxCSVFileSizeInMB sets FileSize to 0.
                string strDoIndexing = ConfigurationManager.AppSettings["DoIndexingForQuickScan"];
                if (strDoIndexing != null)
                {
                    bool.TryParse(strDoIndexing, out Classes.MessageClass.DoIndexing);
                }
                string strMaxCsvSize = ConfigurationManager.AppSettings["MaxCSVFileSizeInMB"];
                if (strMaxCsvSize != null)
                {
                    int.TryParse(strMaxCsvSize, out Classes.MessageClass.FileSize);
                }
                string strCalculateMd5 = ConfigurationManager.AppSettings["CalculateMD5HashValue"];
                if (strCalculateMd5 != null)
                {
                    bool.TryParse(strCalculateMd5, out Classes.MessageClass.CalculateMd5Value);
                }
                string strImageProcessing = ConfigurationManager.AppSettings["EnableImageProcessing"];
                if (strImageProcessing != null)
                {
                    bool.TryParse(strImageProcessing, out Classes.MessageClass.ImageProcessing);
                }

                // Runs last, after every app setting has been copied into MessageClass.
                LoadFileExtensionsAndTheirCategory();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Removing each handler before adding it ensures one registration per handler even if this
        /// is called twice on the same object. Removing a handler that was never added does
        /// nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeAndRegisterSearchManagerObject(ref Classes.SearchManager objSearchManager)
        {
            objSearchManager.eventPauseIndex -= m_objSearchManager_eventPauseIndex;
            objSearchManager.eventResumeIndex -= m_objSearchManager_eventResumeIndex;
            objSearchManager.eventIndexComplete -= m_objSearchManager_eventIndexComplete;
            objSearchManager.EventGetIndexAttachmentData -= m_objSearchManager_EventGetIndexAttachmentData;
            objSearchManager.eventReadytToIndex -= m_objSearchManager_eventReadytToIndex;
            objSearchManager.eventAttachmentCreated -= m_objSearchManager_eventAttachmentCreated;

            objSearchManager.EventGetIndexAttachmentData += m_objSearchManager_EventGetIndexAttachmentData;
            objSearchManager.eventPauseIndex += m_objSearchManager_eventPauseIndex;
            objSearchManager.eventResumeIndex += m_objSearchManager_eventResumeIndex;
            objSearchManager.eventIndexComplete += m_objSearchManager_eventIndexComplete;
            objSearchManager.eventReadytToIndex += m_objSearchManager_eventReadytToIndex;
            objSearchManager.eventAttachmentCreated += m_objSearchManager_eventAttachmentCreated;
        }

        /// <summary>
        /// Records the attachment's id, file path and indexed flag against the current source MD5
        /// and case id. Errors are logged here, not thrown back into the search manager that raised
        /// the event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objSearchManager_eventAttachmentCreated(PrinoVex.ISearch.AttachmentCreatedParam p_objParam)
        {
            string strMethodName = "m_objSearchManager_eventAttachmentCreated";
            try
            {
                // Uses whatever SourceFileMD5 and CaseId hold at the moment the event fires, so
                // both must be set before indexing starts producing attachments.
                m_objStorageManager.UpdateAttachTransaction(m_SrcFileMD5, m_intCaseId, p_objParam.p_UniqAttachId, p_objParam.p_AttachFilePath, p_objParam.IsIndexed);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Has no try/catch, so an exception from a subscriber propagates back into the reader
        /// manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eUpdatePercentage_IStorageReader(int p_Percent)
        {
            if (m_UpdatePercentageIStorageReader != null)
            {
                m_UpdatePercentageIStorageReader(p_Percent);
            }
        }

        /// <summary>
        /// Passes the reader's SysFile on unchanged to subscribers of eFileFound_IStorageReader.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eFileFound_IStorageReader(TORTEZA.FileSystemItems.SysFile p_SysFile)
        {
            if (m_FileFoundIStorageReader != null)
            {
                m_FileFoundIStorageReader(p_SysFile);
            }
        }

        /// <summary>
        /// Releases exactly one thread waiting on ResetEvent_EnqueueMail. If none is waiting, the
        /// signal stays set until the next wait consumes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objSearchManager_eventReadytToIndex()
        {
            string strMethodName = "m_objSearchManager_eventReadytToIndex";
            try
            {
                ResetEvent_EnqueueMail.Set();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Casts the tag to AttachmentID and asks the reader for the matching attachment. Any other
        /// tag type throws InvalidCastException, which is not caught here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object m_objSearchManager_EventGetIndexAttachmentData(object SelectedAttachmentTag)
        {
            object objAttachment = m_objReaderManager.GetSearchAttachment((TORTEZA.SysMessagingItems.AttachmentID)SelectedAttachmentTag);
            return objAttachment;
        }

        /// <summary>
        /// Wrapped in try/catch, unlike the IStorageReader relays, so an exception from a task
        /// subscriber is logged and never reaches the reader manager.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetTask(object p_obj)
        {
            string strMethodName = "m_objReaderManager_eGetTask";
            try
            {
                if (m_TaskFound != null)
                {
                    m_TaskFound(p_obj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Same relay pattern as the task handler: it checks for subscribers, invokes them and logs
        /// any exception they throw.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objReaderManager_eGetNote(object p_obj)
        {
            string strMethodName = "m_objReaderManager_eGetNote";
            try
            {
                if (m_NoteFound != null)
                {
                    m_NoteFound(p_obj);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        #endregion

    }
}

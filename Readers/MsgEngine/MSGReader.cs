/*
 * Reads a directory tree of Outlook .msg files as a mailbox. The root directory is the mailbox,
 * each subdirectory is a folder, and each .msg file is a mail, reported to subscribers through
 * mailbox, folder, mail, percentage and completion events. Scan first registers every directory in
 * m_ScannedFolders through the recursive FindAllFolders, then parses each folder's files with
 * Aspose (falling back to Chilkat MIME parsing) and records each generated mail id against its
 * file path. GetMail, GetAttachment, GetFolderItems and GetAllFolders later resolve ids through
 * that dictionary, and Serialize/DeSerialize save and restore it so a new instance can answer
 * without rescanning. A shared stop flag, set through StopProcess or SetProcessFlag and cleared by
 * Reset, is checked between folders and files so a scan can end early.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Collections;
using System.Data;
using System.IO;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;
namespace TORTEZA.MsgEngine
{
#region MSGReader Class
    /// <summary>
    /// DESC   : The purpose of this class is to read MSG file from the Mail Box
    ///          location, scanning folder items and giving in the form of mail items.
    /// </summary>
    internal class MSGReader : IReader2, IReader
    {
        #region Fields
        /// <summary>
        /// Holds the Stop when found any expection
        /// </summary>
        private bool m_bStopProcess = false;
        /// <summary>
        /// Holds Mailbox instance Which contains all the folder items.
        /// </summary>
        private Mailbox m_Mailbox = null;
        /// <summary>
        /// Constant for path sepatator
        /// </summary>
        internal const string MAILBOX_PATH_SEP = "\\\\";
        /// <summary>
        /// Constant for folder separator.
        /// </summary>
        internal const string FOLDER_PATH_SEP = "\\";
        /// <summary>
        /// Holds Source file path
        /// </summary>
        private string strSrcFilePath;
        /// <summary>
        /// Holds Dest folder path
        /// </summary>
        private string strDestFolderPath;
        /// <summary>
        /// Holds EMl count
        /// </summary>
        private int m_iEmlFound;        
        /// <summary>
        /// Holds the folder paths.
        /// </summary>        
        private string m_DestFolderPath = string.Empty;
        /// <summary>
        /// Holds the Attachment Data Table object.
        /// </summary>
        private DataTable m_attachmentDTObj;
        #endregion Fields
        #region delegates
        /// <summary>
        /// Declaring delegate for eventMailBox.
        /// </summary>
        /// <param name="p_objMailbox"></param>
        public delegate void OnMailboxFound(Mailbox p_objMailbox);
        /// <summary>
        /// Declaring delegate for eventFolder.
        /// </summary>
        /// <param name="p_objFolder"></param>
        public delegate void OnFolderFound(Folder p_objFolder);
        /// <summary>
        /// Declaring delegate for eventMail.
        /// </summary>
        /// <param name="p_objMail"></param>
        public delegate void OnMailFound(Mail p_objMail);

        /// <summary>
        /// Declaring delegate for eventAttachment.
        /// </summary>
        /// <param name="p_objAttachment"></param>
        public delegate void OnAttachmentFound(Attachment p_objAttachment);
        /// <summary>
        /// Declaring delegate for eventPercentageUpdate.
        /// </summary>
        /// <param name="p_iPercent">integer</param>
        public delegate void PercentageUpdate(int p_iPercent);
        /// <summary>
        /// Declaring delegate for eventFolderItemsCompletion.
        /// </summary>
        /// <param name="p_objClsFldrComp"></param>
        public delegate void OnFolderItemCompletion(ClsFolderCompletion p_objClsFldrComp);
        #endregion Delegates
        #region Instance Variables
        /// <summary>
        /// Class name used for logging.
        /// </summary>
        private const string CLASS_NAME = "MSGReader";
        /// <summary>
        /// Holds MSG reader instance logger.
        /// </summary>
        private Logger.ExceptionLogger m_objMSGAnalyserReaderLogger = null;
        /// <summary>
        /// When true, the .eml-based SetMailProperty overload copies the source file to the
        /// generated temporary path; otherwise only the path string is stored on the mail.
        /// </summary>
        private bool m_bCreateMsg;
        /// <summary>
        /// Source MSG file path
        /// </summary>
        private string m_strMSGFolderPathForMSG = string.Empty;
        /// <summary>
        /// Holds the Reader ID to be used for 
        /// generating the GetUniqueID for the Mailbox.
        /// </summary>
        private string m_ReaderID = string.Empty;
        /// <summary>
        /// Holds the Guids of each mailbox.
        /// This is to used in mail store unique ids.
        /// </summary>
        private MailboxID m_mailBoxId = null;
        #region "Protected declarations"
        /// <summary>
        /// Boolean Variable to hold whether to stop the Thread or not
        /// </summary>
        protected bool m_StopFlag;
        /// <summary>
        /// This variable holds Unique Identifier id of the current Reader instance
        /// </summary>
        private Guid m_readerId = Guid.Empty;
        #endregion

        /// <summary>
        /// Folder Object
        /// </summary>
        protected ArrayList m_FolderObj = null;
        /// <summary>
        /// Declaring private instance variable for m_ScannedFolders.
        /// </summary>
        private Dictionary<string, FolderItems> m_ScannedFolders = null;

        /// <summary>
        /// Holds License file name.
        /// </summary>
        private string ASPOSE_LIC_NAME = null;
        /// <summary>
        /// Declaring variable for m_ScamParams
        /// </summary>        
        private ScanParams m_ScamParams;


        /// <summary>
        /// Maps a folder id to a two-column table (MailId, MailPath) built by ScanFolderItems;
        /// created in every constructor so that method can add without a null check, and Add throws
        /// if the same folder id is stored twice.
        /// </summary>
        private Dictionary<string, DataTable> m_FolderId_DTMailId_MailPath = null;
        #endregion Instance Variables
        #region Events
        /// <summary>
        /// Occurs when a Mailbox is encountered.
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        /// <summary>
        /// Occurs when a Folder is encountered.
        /// </summary>
        public event TORTEZA.Reader.FolderFound eGetFolder;
        /// <summary>
        /// Occurs When a Mail is encountered.
        /// </summary>
        public event TORTEZA.Reader.MailFound eGetMail;
        /// <summary>
        /// Occurs when an Attachment is encountered.
        /// </summary>
        public event TORTEZA.Reader.AttachmentFound eGetAttachment;
        /// <summary>
        /// Occurs when percentage updated from reader component.
        /// </summary>
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage;
        /// <summary>
        /// Occurs when reader component finishes the scanning of the folder.
        /// </summary>
        public event TORTEZA.Reader.FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Declaring event MailboxFound.
        /// </summary>
        public event OnMailboxFound MailboxFound;
        /// <summary>
        /// Declaring event FolderFound.
        /// </summary>
        public event OnFolderFound FolderFound;
        /// <summary>
        /// Declaring event MailFound.
        /// </summary>
        public event OnMailFound MailFound;
        /// <summary>
        /// Declaring event AttachmentFound.
        /// </summary>
        public event OnAttachmentFound AttachmentFound;
        /// <summary>
        /// Declaring event PercentageUpdated.
        /// </summary>
        public event PercentageUpdate eUpdatePercentage;
        /// <summary>
        /// Declaring event OnFolderItemCompletion.
        /// </summary>
        public event OnFolderItemCompletion eFolderItemCompletion;
        #endregion Events

        #region Properties
        /// <summary>
        /// Gets or Sets the strSrcFilePath
        /// </summary>
        public string m_strSrcFilePath
        {
            // Same backing field the constructors fill directly; the nested-read constructor
            // assigns through this property instead.
            get { return strSrcFilePath; }
            set { strSrcFilePath = value; }
        }
        /// <summary>
        /// Gets or Sets the strDestFolderPath
        /// </summary>
        public string m_strDestFolderPath
        {
            // Holds a destination path that no method in this class reads; the paths used for
            // output are m_DestFolderPath and ReaderSettings.TempMailPath.
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }
        /// <summary>
        /// Gets or Sets the ReaderID
        /// </summary>
        public Guid m_ReaderGuid
        {
            // Backs m_readerId, which supplies the reader part of every AttachmentID built in
            // setMailProperty and setMailPropertyByChilkatMail, whereas mail and folder ids take
            // the reader id from m_Mailbox.
            get { return m_readerId; }
            set { m_readerId = value; }
        }
        /// <summary>
        /// Gets or Sets the MailBox ID
        /// </summary>
        public MailboxID M_MailBoxId
        {
            // Scan builds the Mailbox from this value, so it must be set before Scan runs; the
            // nested-read constructor creates it and DeSerialize restores it from the saved
            // Mailbox.
            get { return m_mailBoxId; }
            set { m_mailBoxId = value; }
        }
        /// <summary>
        /// Holds the folders table.
        /// </summary>
        protected DataTable m_dTblFolders;
        #endregion Properties
        #region Methods
        #region "Constructor"
        /// <summary>
        /// MSGReader()
        /// </summary>
        public MSGReader()
          : base()
        {
            // The default constructor creates neither m_dTblFolders, m_FolderObj nor
            // m_ScannedFolders and leaves m_mailBoxId null; FindAllFolders creates
            // m_ScannedFolders on demand, and M_MailBoxId has to be set before Scan.
            this.strSrcFilePath = string.Empty;
            this.strDestFolderPath = string.Empty;
            this.m_DestFolderPath = string.Empty;
            this.m_strMSGFolderPathForMSG = string.Empty;
            m_ReaderID = string.Empty;
            // Created here rather than lazily, so ScanFolderItems can call Add on it without a
            // null check.
            m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();
            // Last step in this constructor; in the two keyed constructors the logger is created
            // only after the key check, so a rejected key throws before any logging.
            m_objMSGAnalyserReaderLogger = new Logger.ExceptionLogger(CLASS_NAME);
        }


        /// <summary>
        /// MSGReader()
        /// </summary>
        /// <param name="p_objDeSerialiseParams">DeSerializationParams</param>
        /// <param name="p_strkey">string</param>
        public MSGReader(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
           : base()
        {
            // Rebuilds a reader from a file written by Serialize, and reports the restored source
            // and destination paths back through the same parameter object.
            this.strSrcFilePath = string.Empty;
            this.strDestFolderPath = string.Empty;
            this.m_DestFolderPath = string.Empty;
            this.m_strMSGFolderPathForMSG = string.Empty;
            m_ReaderID = string.Empty;
            m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();

            // The key must equal the literal string exactly (ordinal, case-sensitive); null or
            // empty throws ArgumentNullException, and any other value throws a plain Exception
            // before any state is loaded.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }
            m_objMSGAnalyserReaderLogger = new Logger.ExceptionLogger(CLASS_NAME);
            // Set to the serialized file's path first; DeSerialize overwrites it with the stored
            // source folder, so the file path remains only when the file is missing or reading
            // stops before that value.
            this.m_strMSGFolderPathForMSG = p_objDeSerialiseParams.m_strDeserialiseFilePath;
            // The return value is not checked; fields DeSerialize read before a failure stay set,
            // and the rest keep the defaults assigned above.
            this.DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            // m_DestFolderPath was emptied above, so DeSerialize fills it from the file; the
            // restored destination then becomes the temporary output path for converted .eml
            // files.
            ReaderSettings.TempMailPath = m_DestFolderPath;
            // Writes the restored paths back into the caller's parameter object, so the caller
            // learns where the saved reader was reading from and writing to.
            p_objDeSerialiseParams.m_strDestinationPath = m_DestFolderPath;
            p_objDeSerialiseParams.m_strSourcePath = m_strMSGFolderPathForMSG;
            m_strSrcFilePath = m_strMSGFolderPathForMSG;

            // Only the folder table and list are created here; m_ScannedFolders comes from the
            // file instead of init(), so its contents are whatever Serialize stored.
            m_dTblFolders = new DataTable();
            m_FolderObj = new ArrayList();
            // On a freshly created table the column never exists, so this always adds the single
            // Folder ID column that GetFolderObject compares against.
            if (!m_dTblFolders.Columns.Contains("Folder ID"))
            {
                m_dTblFolders.Columns.Add("Folder ID", typeof(string));
            }
        }

        /// <summary>
        /// MSGReader constructor used in the case of nested Read Emails based on listed folders.
        /// </summary>
        /// <param name="p_strFolderPathForMSG">string </param>
        /// <param name="p_strDestFolderPath">string</param>
        /// <param name="p_strParentReaderGuid">string</param>
        public MSGReader(string p_strFolderPathForMSG, string p_strDestFolderPath, string p_strParentReaderGuid)
            : base()
        {
            // Builds a reader over a given .msg folder tree and output folder, with fresh
            // identifiers; init() must run last so the folder tables exist before Scan.
            this.strSrcFilePath = string.Empty;
            this.strDestFolderPath = string.Empty;
            this.m_DestFolderPath = string.Empty;
            this.m_strMSGFolderPathForMSG = string.Empty;
            m_ReaderID = string.Empty;
            m_FolderId_DTMailId_MailPath = new Dictionary<string, DataTable>();

            // Same key rule as the deserializing constructor: null or empty throws
            // ArgumentNullException, any other value than the literal throws Exception.
            if (string.IsNullOrEmpty(p_strParentReaderGuid))
            {
                throw new ArgumentNullException(p_strParentReaderGuid);
            }
            else if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strParentReaderGuid))
            {
                throw new Exception();
            }
            m_objMSGAnalyserReaderLogger = new Logger.ExceptionLogger(CLASS_NAME);

            // Root of the tree Scan walks; Scan returns false without events if this directory
            // does not exist.
            this.m_strMSGFolderPathForMSG = p_strFolderPathForMSG;
            this.m_DestFolderPath = p_strDestFolderPath;
            
            // Sets the same field through the public property so m_strSrcFilePath reports the
            // scanned folder.
            this.m_strSrcFilePath = p_strFolderPathForMSG;

            // A new random reader guid for every instance, so ids produced by two instances over
            // the same folder never coincide, and its string becomes m_ReaderID.
            m_ReaderGuid = Guid.NewGuid();
            m_ReaderID = m_ReaderGuid.ToString();
            string strMailStorGuid = Guid.NewGuid().ToString();
            // The mailbox id pairs this reader's id with another fresh guid; every FolderID and
            // MailID generated during Scan takes both parts from it via m_Mailbox.
            m_mailBoxId = new MailboxID(m_ReaderID, strMailStorGuid);
            this.m_DestFolderPath = p_strDestFolderPath;
            // ReaderSettings.TempMailPath is reached through the type name, so it is shared by
            // every reader in the process; the last constructed reader decides where .eml files
            // and attachment temp files go.
            ReaderSettings.TempMailPath = p_strDestFolderPath;
            // Creates the folder table and an empty m_ScannedFolders; without it, GetAllFolders
            // would see a null dictionary and return 0.
            init();
        }
        /// <summary>
        /// init()
        /// </summary>
        private void init()
        {

            // The table holds one string column whose rows GetFolderObject matches by position
            // against m_FolderObj.
            this.m_dTblFolders = new DataTable();
            if (!m_dTblFolders.Columns.Contains("Folder ID"))
            {
                m_dTblFolders.Columns.Add("Folder ID", typeof(string));
            }
            m_FolderObj = new ArrayList();
            // Keyed by FolderID.GetUniqueFolderID strings; each value holds the directory path,
            // display path and the mail-id-to-file map filled by ScanFolderMails.
            m_ScannedFolders = new Dictionary<string, FolderItems>();
        }
        #endregion "Constructor"
        #region "Methods"

        /// <summary>
        /// Occurs when a CalendarFound is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;

        /// <summary>
        /// Occurs when a contactFound is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;

        /// <summary>
        /// Occurs when a taskfound is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;

        /// <summary>
        /// Occurs when a notefound is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;

        /// <summary>
        /// Occurs when a journalfound is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;

        /// <summary>
        /// Occurs when a Distribution list found is encountered.
        /// </summary>
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;

        /// <summary>
        /// Methods to Reset the parent thread's stop flag
        /// </summary>
        public void Reset()
        {
            // Clears the shared stop flag so a later Scan, Serialize or file loop runs again after
            // StopProcess; same effect as SetProcessFlag(false).
            m_bStopProcess = false;
        }

        /// <summary>
        /// Scan method , this method does scans all the folders from the MSG file path
        /// </summary>
        /// <param name="p_objScanParams">ScanParams</param>
        /// <returns>boolean</returns>
        public bool Scan(ScanParams p_objScanParams)
        {
            // Reports 20% after folder discovery and divides the remaining 80 evenly over folders
            // with integer division; with 4 folders the reports are 20, 40, 60, 80, 100, while
            // with 3 folders each adds 26 and the last report is 98.
            string METHOD_NAME = "Scan";
            m_objMSGAnalyserReaderLogger.LogInformation("In Scan method.");
            bool blnIsSuccess = false;
            string strMailboxName = null;
            DirectoryInfo MailBoxDir = null;
            int iPercentage = 0;
            int iEachFoldersPercent = 0;
            try
            {
                // A PST scan type is rejected by throwing; the catch below logs it, so the caller
                // receives false rather than the exception.
                if (p_objScanParams.m_objScanType == ScanType.PST)
                    throw (new NotSupportedException());

                // A missing source directory returns false before any event is raised or any state
                // is touched.
                if (!Directory.Exists(m_strMSGFolderPathForMSG))
                    return blnIsSuccess;


                // The ALF_name application setting, when present, replaces the default licence
                // file name that both getMailObj overloads load from the assembly's directory.
                if (System.Configuration.ConfigurationManager.AppSettings["ALF_name"] != null)
                {
                    ASPOSE_LIC_NAME = ConfigurationManager.AppSettings["ALF_name"];
                }
                // Kept for later calls: getMailObj reads its mode to decide on .eml creation, and
                // the attachment filter checks read its AttachFilter.
                m_ScamParams = p_objScanParams;
                MailBoxDir = new DirectoryInfo(m_strMSGFolderPathForMSG);
                // The mailbox is named after the last path segment, e.g. a source folder
                // C:\Data\Box1 gives the name Box1.
                strMailboxName = MailBoxDir.Name;
                m_Mailbox = new Mailbox(m_mailBoxId, strMailboxName);

                // Raised before any folder so subscribers receive the mailbox ahead of the folders
                // that belong to it.
                if (eGetMailbox != null)
                {
                    eGetMailbox(m_Mailbox);
                }

                // A stop requested from a mailbox handler ends the scan here with false.
                if (m_bStopProcess)
                    return blnIsSuccess;
                // The root call passes no parent FolderID and uses the mailbox name as the parent
                // display path, which makes the root a top-level folder under the mailbox.
                FindAllFolders(this.m_strMSGFolderPathForMSG, null,strMailboxName);
                iPercentage = 20;
                // 20% marks the end of folder discovery, before any .msg file has been read.
                if (eGetPercentage != null)
                    eGetPercentage(iPercentage);
                // With no folders registered, the progress jumps straight to 100 and the scan
                // counts as successful.
                if (m_ScannedFolders.Count == 0)
                {
                    iPercentage = iPercentage + 80;
                    if (eGetPercentage != null)
                        eGetPercentage(iPercentage);
                    return true;
                }
                // Integer division, so leftovers are dropped; the final report reaches 100 only
                // when 80 divides evenly by the folder count.
                iEachFoldersPercent = 80 / m_ScannedFolders.Count;

                // Only the MailList inside each value is modified while iterating, not the
                // dictionary itself, so the key enumeration stays valid.
                foreach (string key in m_ScannedFolders.Keys)
                {
                    // Checked once per folder; a stop request lets the current folder's files
                    // finish or stop at the next file check inside ScanFolderMails.
                    if (m_bStopProcess)
                        break;
                    // Each folder's key is passed so ScanFolderMails can rebuild the FolderID and
                    // store mail paths under the same entry.
                    ScanFolderMails(key, m_ScannedFolders[key]);
                    iPercentage = iPercentage + iEachFoldersPercent;
                    if (eGetPercentage != null)
                        eGetPercentage(iPercentage);
                }
                // Check stop flag after scan all folders.
                if (m_bStopProcess)
                    blnIsSuccess = false;
                else
                    blnIsSuccess = true;

            }
            catch (System.Exception expScan)
            {
                // Any exception here leaves blnIsSuccess false; per-folder and per-file errors are
                // caught deeper and do not reach this point.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, METHOD_NAME, expScan.Message);
            }
            m_objMSGAnalyserReaderLogger.LogInformation("Out Scan method.");
            return blnIsSuccess;
        }

        /// <summary>
        /// RemoveInvalidChar() methods removes all the invalid characters except path separator.
        /// </summary>
        /// <param name="strString">string</param>
        /// <returns>string</returns>
        private string RemoveInvalidChar(string strString)
        {
            // Replaces every character that is invalid in a file name with an underscore, except
            // the backslash, so the folder hierarchy is kept; e.g. Box1\Re: Q? becomes Box1\Re_
            // Q_.
            char[] invalidchars = null;
            string strOutString = null;
            try
            {
                strOutString = strString;
                // The set comes from the running platform, so which characters are replaced can
                // differ between operating systems.
                invalidchars = Path.GetInvalidFileNameChars();
                foreach (char chr in invalidchars)
                {
                    // Backslash is itself an invalid file name character on Windows, so skipping
                    // it is what keeps the path separators in the result.
                    if (chr != '\\')
                        strOutString = strOutString.Replace(chr, '_');
                }
            }
            catch (Exception exp)
            {
                // A null input makes Replace throw; the error is logged and null is returned.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, " RemoveInvalidChar ", exp.Message);
            }
            invalidchars = null;
            return strOutString;
        }

        /// <summary>
        /// ScanFolderMails reads all MSG files of the given folder.
        /// </summary>
        /// <param name="folderIds"></param>
        /// <param name="FolderPath"></param>
        private void ScanFolderMails(string folderIds, FolderItems FolderPath)
        {
            // Parses every .msg file in one registered folder, giving each a new random mail id,
            // storing id to file path in the folder's MailList, and raising eGetMail with the
            // parsed mail.
            m_objMSGAnalyserReaderLogger.LogInformation("In ScanFolderMails method.");
            FolderID pFolderId = null;
            string Mail_ID = null;
            string strMailUniqueId = null;
            string[] strFileFullPath = null;
            try
            {
                if (m_bStopProcess)
                    return;
                // A folder whose directory vanished after FindAllFolders registered it is skipped
                // silently, leaving its MailList empty.
                if (Directory.Exists(FolderPath.FolderPath))
                {
                    // Only files directly in this directory; subdirectories have their own
                    // entries. With a three-letter pattern like this, Windows also matches longer
                    // extensions that start with .msg.
                    strFileFullPath = Directory.GetFiles(FolderPath.FolderPath, "*.msg");
                    // Rebuilds the FolderID from its unique id string, the dictionary key produced
                    // in FindAllFolders.
                    pFolderId = TORTEZA.SysMessagingItems.FolderID.GetFolderObject(folderIds);

                    for (int j = 0; j < strFileFullPath.Length; j++)
                    {
                        // Checked before every file, so a stop takes effect after the current file
                        // at most.
                        if (m_bStopProcess)
                            break;
                        try
                        {
                            // A fresh random id per file, so scanning the same folder again gives
                            // the same file a different mail id.
                            Mail_ID = Guid.NewGuid().ToString();
                            // Reader and mailbox parts come from m_Mailbox, so all ids from this
                            // scan share the mailbox identity that Serialize saves.
                            MailID pMailId = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, pFolderId.m_strFolderID, Mail_ID);
                            // Create MailUniqueID
                            strMailUniqueId = pMailId.GetUniqueID();
                            // Call getMailObj
                            Mail p_objMail = getMailObj(pMailId, FolderPath.folderEntryPath, strFileFullPath[j], true,true,false,0);
                            // The path is recorded even when getMailObj returned null, so later
                            // lookups by this id reparse the file; Add would throw on a duplicate
                            // key, which random ids make practically impossible.
                            m_ScannedFolders[folderIds].MailList.Add(strMailUniqueId, strFileFullPath[j]);
                            // Raise MailFound Event.
                            if (eGetMail != null)
                                eGetMail(p_objMail);
                            // Reference dropped right after the event, so parsed mails are not
                            // kept in memory across the folder.
                            p_objMail = null;
                        }
                        catch (System.Exception expGetMails)
                        {
                            // A failure in one file is logged and the loop continues with the next
                            // one.
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, " ScanFolderMails ", expGetMails.Message);
                        }

                    }
                }

            }
            catch (System.Exception expAllFolders)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, " ScanFolderMails ", expAllFolders.Message);
            }
            // Locals are cleared before logging the method's exit.
            pFolderId = null;
            Mail_ID = null;
            strMailUniqueId = null;
            strFileFullPath = null;
            m_objMSGAnalyserReaderLogger.LogInformation("Out ScanFolderMails method.");
        }
        /// <summary>
        /// FindAllFolders method finds all files from the file path.
        /// </summary>
        /// <param name="FolderPath">string</param>
        /// <param name="p_objFolderID">FolderId</param>
        /// <param name="_pParentFolderPath">string</param>
        private void FindAllFolders(string FolderPath, FolderID p_objFolderID,string _pParentFolderPath)
        {
            // Registers one directory as a folder, raises eGetFolder for it, then recurses into
            // each subdirectory, so parents are always reported before their children.
            m_objMSGAnalyserReaderLogger.LogInformation("In GetAllFolders method.");
            DirectoryInfo dirInfoFolderPath = null;
            DirectoryInfo[] dirFolderInfoArr = null;
            TORTEZA.SysMessagingItems.Folder p_objFolder = null;
            FolderID currentFolderID = null;
            FolderItems FolderItem = null;
            string folderIdUnique = null;
            string folderEntryPath = null;
            try
            {
                if (m_bStopProcess)
                    return;
                dirInfoFolderPath = new DirectoryInfo(FolderPath);
                // m_Mailbox must already exist; Scan creates it before the first call, and a null
                // value here ends the walk in the catch below.
                string strReaderID = m_Mailbox.m_objMailboxID.m_strReaderID;
                string strMailboxID = m_Mailbox.m_objMailboxID.m_strMailboxID;
                int i;
                // A new random folder guid on every scan, so folder ids are not stable across
                // scans of the same tree.
                currentFolderID = new FolderID(strReaderID, strMailboxID, Guid.NewGuid().ToString());
                // The root folder's parent id is the mailbox id string; every other folder points
                // to the FolderID of the directory above it.
                if (p_objFolderID == null)
                {
                    // This is the root folder
                    p_objFolder = new TORTEZA.SysMessagingItems.Folder(currentFolderID, m_Mailbox.m_strMailboxName, m_Mailbox.m_objMailboxID.m_strMailboxID, dirInfoFolderPath.Name);
                }
                else
                {
                    // The parent FolderID passed down by the recursive call links this folder to
                    // the directory above.
                    p_objFolder = new TORTEZA.SysMessagingItems.Folder(currentFolderID, m_Mailbox.m_strMailboxName, p_objFolderID.m_strFolderID, dirInfoFolderPath.Name);
                }
                // Every directory is treated as a mail folder.
                p_objFolder.m_FolderType = FolderType.MESSAGE;
                // Builds the display path from the parent's; for mailbox Box1 the root gives
                // Box1\Box1 and a child directory Inbox gives Box1\Box1\Inbox.
                folderEntryPath = _pParentFolderPath + "\\" + dirInfoFolderPath.Name;
                // Sanitised after joining, so both the parent part and this directory's name are
                // cleaned, but backslashes survive.
                folderEntryPath = RemoveInvalidChar(folderEntryPath);
                // MAILBOX_PATH_SEP is two backslash characters, so with the example above the root
                // path is \\Box1\Box1\Box1\ and the Inbox path \\Box1\Box1\Box1\Inbox\.
                p_objFolder.m_folderPath = MAILBOX_PATH_SEP + m_Mailbox.m_strMailboxName + "\\" + folderEntryPath + "\\";
                // This unique id string is the key used by Scan, ProcessMail, GetAttachment and
                // GetScannedFolderItems to find the folder again.
                folderIdUnique = currentFolderID.GetUniqueFolderID();
                FolderItem = new FolderItems();
                FolderItem.folder = p_objFolder;
                // The absolute directory path is what ScanFolderMails and the id-based lookups use
                // to locate .msg files on disk.
                FolderItem.FolderPath = dirInfoFolderPath.FullName;
                // The display path, not the disk path, is what mails read from this folder receive
                // as their folder path.
                FolderItem.folderEntryPath = p_objFolder.m_folderPath;
                // Created on demand for readers built with the default constructor, which does not
                // run init().
                if (m_ScannedFolders == null)
                {
                    m_ScannedFolders = new Dictionary<string, FolderItems>();
                }
                // Guarded so a repeated key cannot throw; with random guids a repeat is
                // practically impossible.
                if (!m_ScannedFolders.ContainsKey(folderIdUnique))
                {
                    m_ScannedFolders.Add(folderIdUnique, FolderItem);
                }

                // Raised after registration, so a handler that calls GetFolderItems for this
                // folder finds it in m_ScannedFolders.
                if (eGetFolder != null)
                    eGetFolder(p_objFolder);
                // Throws when the directory cannot be listed; the catch below then skips the whole
                // subtree, although this folder stays registered.
                dirFolderInfoArr = dirInfoFolderPath.GetDirectories();
                dirInfoFolderPath = null;
                // A leaf directory ends the recursion here.
                if (dirFolderInfoArr == null || dirFolderInfoArr.Length == 0)
                    return;
                for (i = 0; i < dirFolderInfoArr.Length; i++)
                {
                    // Checked before each subdirectory, so a stop leaves the remaining subtrees
                    // unregistered.
                    if (m_bStopProcess)
                        break;
                    // Recursion depth follows the directory depth, and the sanitised display path
                    // is passed so each child builds on it.
                    FindAllFolders(dirFolderInfoArr[i].FullName, currentFolderID, folderEntryPath);
                }

            }
            catch (System.Exception expAllFolders)
            {
                // Errors are logged and the recursion continues with the caller's remaining
                // siblings.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetAllFolders", expAllFolders.Message);
            }
            dirInfoFolderPath = null;
            dirFolderInfoArr = null;
            currentFolderID = null;
            p_objFolder = null;
            m_objMSGAnalyserReaderLogger.LogInformation("Out GetAllFolders method.");
        }       
        
        /// <summary>
        /// GetReaderGuid() gets the guid
        /// </summary>
        /// <returns>Guid</returns>
        public Guid GetReaderGuid()
        {
            // Returns the value assigned by the nested-read constructor or restored by
            // DeSerialize; the default constructor leaves Guid.Empty.
            return this.m_ReaderGuid;
        }
        /// <summary>
        /// SetProcessFlag() sets the flag
        /// </summary>
        /// <param name="p_bStopProcess">boolean</param>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            // Sets or clears the same flag that StopProcess and Reset change; every scan and read
            // loop checks it.
            m_bStopProcess = p_bStopProcess;
        }
        /// <summary>
        /// StopProcess()
        /// </summary>
        /// <returns>boolean</returns>
        public bool StopProcess()
        {
            // Returns false when a stop is already pending and true for the first request, so a
            // caller can tell whether its request changed anything.
            if (m_bStopProcess == true)
                return false;
            m_bStopProcess = true;
            return true;
        }
        #region "IReader2"
        /// <summary>
        /// ProcessMail() processes the mail
        /// </summary>
        /// <param name="p_objMailId">MailId</param>
        /// <param name="p_oGetParam">GetParams</param>
        /// <returns>Mail</returns>       
        private Mail ProcessMail(MailID p_objMailId, GetParams p_oGetParam)
        {
            // Resolves a mail id to a file: the unique folder id finds the FolderItems, then
            // either the scanned MailList maps the unique mail id to a path, or the mail id is
            // treated as a file name inside the folder's directory.
            Mail p_MailObj = null;
            FolderItems FolderItems = null;
            string folderIdUnique = null;
            string strMailUniqueId = null;
            try
            {
                // Both ids are rebuilt in the same unique-string form the scan used as keys, so
                // only ids produced by this reader's scan or restored state match.
                folderIdUnique = p_objMailId.m_objFolderID.GetUniqueFolderID();
                strMailUniqueId = p_objMailId.GetUniqueID();
                if (m_ScannedFolders.TryGetValue(folderIdUnique, out FolderItems))
                {
                    if (FolderItems != null && !string.IsNullOrEmpty(FolderItems.FolderPath))
                    {
                        // A mail id recorded by ScanFolderMails goes through the id-based overload
                        // with its stored path, keeping the caller's id on the result.
                        if (FolderItems.MailList.ContainsKey(strMailUniqueId))
                        {
                            p_MailObj = getMailObj(p_objMailId, FolderItems.folderEntryPath, FolderItems.MailList[strMailUniqueId], false,false,false,0);
                        }
                        else
                        {
                            // For ids not in the list, such as those built by the path overload
                            // where the mail id is the file name, e.g. a.msg inside the folder's
                            // directory.
                            p_MailObj = getMailObj(System.IO.Path.Combine(FolderItems.FolderPath, p_objMailId.m_strMailID), p_objMailId.m_objFolderID.m_strFolderID, false);
                        }
                    }
                    else if (m_ScannedFolders.TryGetValue(p_objMailId.m_objFolderID.m_strFolderID, out FolderItems))
                    {
                        p_MailObj = getMailObj(System.IO.Path.Combine(FolderItems.FolderPath, p_objMailId.m_strMailID), p_objMailId.m_objFolderID.m_strFolderID, false);
                    }
                }
                else { throw (new Exception("Folder id not found.")); }
            }
            catch (System.Exception)
            {
            }
            // Null means the folder or file could not be found or parsed.
            return p_MailObj;
        }
        /// <summary>
        /// Gets the specified Mail from the given MailId for the Mailbox.
        /// </summary>
        /// <param name="p_objMailId">MailId</param>
        /// <returns>Mail</returns>
        public Mail GetMail(MailID p_objMailId)
        {
            // No GetParams are passed, so unlike the overload taking GetParams, no object filter
            // is applied.
            return ProcessMail(p_objMailId, null);
        }
        /// <summary>
        /// Gets the specified Attachment from the given AttachmentId for the Mailbox.
        /// </summary>
        /// <param name="p_objAttachmentId">AttachmentID</param>
        /// <returns>Attachment</returns>
        public Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {
            // Reparses the owning mail in attachment-only mode and returns the Attachment at the
            // position named by the attachment id.
            Mail objMail = null;
            Attachment p_MailObj = null;
            FolderItems FolderItems = null;
            string folderIdUnique = null;
            string strMailUniqueId = null;
            try
            {
                folderIdUnique = p_objAttachmentId.m_objItemID.m_objFolderID.GetUniqueFolderID();
                strMailUniqueId = p_objAttachmentId.m_objItemID.GetUniqueID();
                // The attachment id must be a decimal number that fits a short, e.g. 3 selects
                // position 3; anything else throws, is logged, and null is returned.
                int iAttachmentNumber = short.Parse(p_objAttachmentId.m_strAttachmentID);
                if (m_ScannedFolders.TryGetValue(folderIdUnique, out FolderItems))
                {
                    if (FolderItems != null && !string.IsNullOrEmpty(FolderItems.FolderPath))
                    {
                        // The scanned list decides which parse path is used, the same way
                        // ProcessMail chooses.
                        if(m_ScannedFolders[folderIdUnique].MailList!=null && m_ScannedFolders[folderIdUnique].MailList.ContainsKey(strMailUniqueId))
                        {
                            // Attachment-only mode fills just the requested position and adds
                            // empty placeholders for the others, so the list index still matches
                            // the number in the id.
                            objMail = getMailObj((MailID)p_objAttachmentId.m_objItemID, FolderItems.folderEntryPath, FolderItems.MailList[strMailUniqueId], false, false,true, iAttachmentNumber);
                        }
                        else
                        {
                            // The path overload parses the whole mail, with every attachment
                            // filled.
                            objMail = getMailObj(System.IO.Path.Combine(FolderItems.FolderPath, p_objAttachmentId.m_objItemID.m_strGenericID), p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, false);
                        }
                    }
                    else if (m_ScannedFolders.TryGetValue(p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, out FolderItems))
                    {
                        objMail = getMailObj(System.IO.Path.Combine(FolderItems.FolderPath, p_objAttachmentId.m_objItemID.m_strGenericID), p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, false);
                    }
                }
                else { throw (new Exception("Folder id not found.")); }
                // A mail that was not found, or an index past the end, throws here; the catch logs
                // it and null is returned.
                p_MailObj= objMail.Attachments[iAttachmentNumber] as Attachment;
            }
            catch (System.Exception expGetMail)
            {
                   // Both the message and the stack trace are logged under this method's name.
                   m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetAttachment", expGetMail.Message);
                    m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetAttachment", expGetMail.StackTrace);
            }
            objMail = null;
            FolderItems = null;
            folderIdUnique = null;
            strMailUniqueId = null;
            return p_MailObj;
        }
        /// <summary>
        /// GetFolderItems method gets all the mails of the given folder.
        /// and Returns this mail items list.
        /// </summary>
        /// <param name="p_objFolderId">FolderId</param>
        /// <returns>uint</returns>
        public uint GetFolderItems(FolderID p_objFolderId)
        {
            // Queues GetFolderItem on the thread pool and returns 0 at once; the real count
            // arrives later through eFolderItemsCompletion, on a pool thread.
            try
            {
                System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(GetFolderItem), p_objFolderId);
            }
            catch (System.Exception expGetMessages)
            {
                // Only a failure to queue the work item is reported here; errors during the folder
                // read are logged by GetFolderItem.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", "Error while starting the tread due to :- " + expGetMessages.Message);
                m_objMSGAnalyserReaderLogger.LogError("", "", expGetMessages.StackTrace);
            }
            // Always 0; callers must wait for the completion event for the count.
            return 0;
        }

        /// <summary>
        /// Gets all the mails of the given folder.
        /// </summary>
        /// <param name="p_objFolderID">object</param>
        public void GetFolderItem(object p_objFolderID)
        {
            // The state object is the FolderID handed to QueueUserWorkItem by GetFolderItems.
            FolderID p_objFolderId = (FolderID)p_objFolderID;
            IResultCollection pResults = null;
            Mail oDocument = null;
            FolderItems pFolderPath = null;
            string[] pAllMsgFilesPath = null;
            // Cleared on entry; the file loop below stops on m_bStopProcess, not on this flag.
            if (m_StopFlag == true) m_StopFlag = false;
            uint iTotalMails = 0;
            try
            {
                // A MessageId names a directory directly, so its .msg files are read from that
                // path without needing a scan.
                if (p_objFolderId is MessageId)                
                {
                    MessageId objFolder = p_objFolderId as MessageId;
                    // Registers the directory under the raw folder id with only a path, so
                    // ProcessMail's fallback branch can later find files in it.
                    if (!m_ScannedFolders.ContainsKey(objFolder.m_strFolderID))
                    {
                        pFolderPath = new FolderItems();
                        pFolderPath.FolderPath = objFolder.m_strFolderPath;
                        m_ScannedFolders.Add(objFolder.m_strFolderID, pFolderPath);
                    }
                    string FolderPath = objFolder.m_strFolderPath;
                    if (Directory.Exists(FolderPath))
                    {
                        // Each file goes through the path overload with event raising on, so
                        // eGetMail fires once per parsed file from inside getMailObj.
                        pAllMsgFilesPath = Directory.GetFiles(FolderPath, "*.msg");
                        // The count is the number of files found, not the number parsed
                        // successfully.
                        iTotalMails = (uint)pAllMsgFilesPath.Length;
                        for (int j = 0; j < pAllMsgFilesPath.Length; j++)
                        {
                            try
                            {
                                // A stop request ends the loop, but the completion event still
                                // reports the full file count.
                                if (m_bStopProcess)
                                    break;
                                oDocument = getMailObj(pAllMsgFilesPath[j], objFolder.m_strFolderID, true);
                            }                            
                            catch (System.Exception expEach)
                            {
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", expEach.Message);
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", expEach.StackTrace);
                                continue;
                            }
                        }
                        // Only raised when the directory exists; a missing directory ends without
                        // a completion event.
                        if (eFolderItemsCompletion != null)
                        {
                            ClsFolderCompletion p_objClsFldrComp = new ClsFolderCompletion();
                            p_objClsFldrComp.m_objFolderID = p_objFolderId;
                            p_objClsFldrComp.m_uiFolderItemsCnt = iTotalMails;
                            eFolderItemsCompletion(p_objClsFldrComp);
                        }
                    }
                }
                else
                {
                    // Folders from a scan are replayed by reparsing the stored file of each
                    // recorded mail id.
                    iTotalMails = (uint)GetScannedFolderItems(p_objFolderId);
                    if (eFolderItemsCompletion != null)
                    {
                        ClsFolderCompletion p_objClsFldrComp = new ClsFolderCompletion();
                        p_objClsFldrComp.m_objFolderID = p_objFolderId;
                        p_objClsFldrComp.m_uiFolderItemsCnt = iTotalMails;
                        eFolderItemsCompletion(p_objClsFldrComp);
                    }

                }
            }
            catch (System.Exception expGetFldItems)
            {
                // Errors in the replay or in event handlers end the work item here, without a
                // completion event.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", expGetFldItems.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", expGetFldItems.StackTrace);
            }
            finally
            {
                // Only local references are cleared; nothing is disposed here.
                if (pResults != null)
                    pResults = null;
                if (oDocument != null)
                    oDocument = null;
            }
        }

        /// <summary>
        /// Gets all the mails of the given folder.
        /// </summary>
        /// <param name="p_objFolderId">FolderID</param>
        /// <returns>int</returns>
        private int GetScannedFolderItems(FolderID p_objFolderId)
        {
            // Reparses every file recorded for the folder during Scan, raising eGetMail with each
            // result and counting the ids processed.
            m_objMSGAnalyserReaderLogger.LogInformation("In GetScannedFolderItems methods");
            string folderId = null;
            MailID mailId = null;
            int iMailCount = 0;
            try
            {

                // An id that was never scanned makes the dictionary indexer throw; the catch
                // returns 0.
                folderId = p_objFolderId.GetUniqueFolderID();
                foreach (string key in m_ScannedFolders[folderId].MailList.Keys)
                {
                    // The mail id is rebuilt from the stored key, so replayed mails carry the same
                    // ids as in the original scan.
                    mailId = MailID.GetMailIDObject(key);
                    // The attachment filter flag is false here, so attachment bytes are kept even
                    // when the scan's filter excludes all attachments.
                    Mail oMail = getMailObj(mailId, m_ScannedFolders[folderId].folderEntryPath, m_ScannedFolders[folderId].MailList[key], true,false, false, 0);
                    // Raised here for every recorded id, so a file that could no longer be parsed
                    // reaches handlers as null.
                    if (eGetMail != null)
                        eGetMail(oMail);
                    // Counted even when the mail is null, so the total equals the number of
                    // recorded ids processed.
                    iMailCount++;
                }
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetScannedFolderItems", exp);
            }
            m_objMSGAnalyserReaderLogger.LogInformation("Out GetScannedFolderItems methods");
            mailId = null;
            folderId = null;
            return iMailCount;
        }

        /// <summary>
        /// getMailObj reads the given MSG file and builds the Mail object.
        /// </summary>
        /// <param name="p_strMsgFilePath">string</param>
        /// <param name="p_folderId">string</param>
        /// <param name="p_RaiseMailFoundEvent">bool</param>
        /// <returns>Mail</returns>
        public Mail getMailObj(string p_strMsgFilePath, string p_folderId, bool p_RaiseMailFoundEvent)
        {
            // Parses a .msg file by path, using the file name as the mail id and the given folder
            // id as folder path, converts the result to a temporary .eml, and can raise eGetMail
            // itself.
            Mail p_MailObj = null;
            Aspose.Email.Outlook.MapiMessage p_MapiMessage = null;
            // A licence object is created and loaded on every call; a missing file is only logged
            // and parsing is still attempted.
            Aspose.Email.License p_objSyslicensemsg = new Aspose.Email.License();
            byte[] bytearr = null;
            try
            {
                // Without an ALF_name setting, a fixed file name next to the executing assembly is
                // used.
                if (string.IsNullOrEmpty(ASPOSE_LIC_NAME))
                {
                    p_objSyslicensemsg.SetLicense(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "unis000.dat"));
                }
                else
                {
                    p_objSyslicensemsg.SetLicense(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), ASPOSE_LIC_NAME));
                }
            }
            catch
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", "Unable to find the licence file.");
            }
            try
            {
                try
                {
                    // Aspose's MAPI parser is tried first; any exception falls through to the
                    // Chilkat attempt below.
                    p_MapiMessage = Aspose.Email.Outlook.MapiMessage.FromFile(p_strMsgFilePath);
                    if (p_MapiMessage != null)
                    {
                        p_MailObj = new Mail();
                        p_MailObj.m_strFolderPath = p_folderId;
                        // The file name becomes the mail id, e.g. a.msg, which ProcessMail later
                        // combines with the folder's directory to find the file again.
                        p_MailObj.m_objMailID = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, p_folderId, Path.GetFileName(p_strMsgFilePath));
                        //set mail Properties
                        setMailProperty(ref p_MailObj, p_MapiMessage,false, false,0);
                    }
                }
                catch (System.Exception expaspose)
                {
                    // Fallback for files Aspose rejects: the bytes are decoded as UTF-8 and parsed
                    // as MIME text, which covers plain-text messages stored with a .msg extension.
                    Chilkat.Email chkt_mail = null;
                    try
                    {
                        bytearr = File.ReadAllBytes(p_strMsgFilePath);
                        if (bytearr != null)
                        {
                            string mailstr = System.Text.Encoding.UTF8.GetString(bytearr);
                            bytearr = null;
                            chkt_mail = new Chilkat.Email();
                            p_MailObj = new Mail();
                            p_MailObj.m_strFolderPath = p_folderId;
                            p_MailObj.m_objMailID = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, p_folderId, Path.GetFileName(p_strMsgFilePath));
                            // When Chilkat also rejects the text, the mail returned carries only
                            // its folder path and id.
                            if (chkt_mail.SetFromMimeText(mailstr))
                            {
                                mailstr = null;
                                setMailPropertyByChilkatMail(ref p_MailObj, chkt_mail,false,false,0);
                            }
                        }
                    }
                    catch
                    {
                        // The original Aspose error is logged only when the Chilkat attempt throws
                        // as well.
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expaspose.Message);
                    m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expaspose.StackTrace);
                    }
                    bytearr = null;
                    chkt_mail = null;
                }
                // A mail is sized from the file on disk and converted to a new .eml file;
                // conversion failures are swallowed, so m_strEMLFilePath can name a file that was
                // not written.
                if (p_MailObj != null)
                {
                    FileInfo oFileInfo = null;
                    try
                    {
                        oFileInfo = new FileInfo(p_strMsgFilePath);
                        p_MailObj.Size = (int)oFileInfo.Length;
                        // Created when missing, because the temp path may be a directory that does
                        // not exist yet.
                        if (!Directory.Exists(ReaderSettings.TempMailPath))
                        {
                            Directory.CreateDirectory(ReaderSettings.TempMailPath);
                        }
                        // A random guid name keeps concurrent or repeated conversions from writing
                        // to the same file.
                        p_MailObj.m_strEMLFilePath = ReaderSettings.TempMailPath + "\\" + System.Guid.NewGuid().ToString() + ".eml";
                        new TORTEZA.MessagingHelper.MailManipulator().convertEmailItemToEml(ref p_MailObj, p_MailObj.m_strEMLFilePath, ReaderSettings.TempMailPath);
                    }
                    catch (System.Exception)
                    {
                    }
                    finally
                    {
                        oFileInfo = null;
                    }
                }
                // Raised only when requested, and also when both parsers failed, in which case
                // handlers receive null.
                if ((eGetMail != null))
                {
                    if (p_RaiseMailFoundEvent)
                        eGetMail(p_MailObj);
                }
            }
            catch (System.Exception exp)
            {
                // Only errors outside the inner attempts reach here; the mail built so far is
                // still returned.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp.StackTrace);
            }
            return p_MailObj;
        }

        /// <summary>
        /// getMailObj reads the given MSG file and builds the Mail object for the given mail id.
        /// </summary>
        /// <param name="mailId">MailID</param>
        /// <param name="FolderPath">string</param>
        /// <param name="p_strMsgFilePath">string</param>
        /// <param name="p_RaiseMailFoundEvent">bool</param>
        /// <param name="p_IsApplyAttachmentFilter">bool</param>
        /// <param name="pIsGetAttachment">bool</param>
        /// <param name="pAttachmentnumber">int</param>
        /// <returns>Mail</returns>
        public Mail getMailObj(MailID mailId, string FolderPath, string p_strMsgFilePath, bool p_RaiseMailFoundEvent, bool p_IsApplyAttachmentFilter, bool pIsGetAttachment, int pAttachmentnumber)
        {
            // Parses a .msg file for a known mail id, keeping the caller's id and display folder
            // path, with options for the attachment filter and for filling only one attachment;
            // used by the scan, replay and id lookups.
            m_objMSGAnalyserReaderLogger.LogInformation("---in getMailObj");
            Mail p_MailObj = null;
            Aspose.Email.Outlook.MapiMessage p_MapiMessage = null;
            Aspose.Email.License p_objSyslicensemsg = new Aspose.Email.License();
            byte[] bytearr = null;
            string mailstr = null;
            try
            {
                // Same licence handling as the path overload: a missing licence file is logged and
                // parsing continues.
                if (string.IsNullOrEmpty(ASPOSE_LIC_NAME))
                {
                    p_objSyslicensemsg.SetLicense(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "unis000.dat"));
                }
                else
                {
                    p_objSyslicensemsg.SetLicense(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), ASPOSE_LIC_NAME));
                }
            }
            catch
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", "Unable to find the licence file.");
            }
            try
            {
                try
                {
                    // Aspose is tried first; its failure is logged and the Chilkat MIME fallback
                    // follows.
                    p_MapiMessage = Aspose.Email.Outlook.MapiMessage.FromFile(p_strMsgFilePath);
                    if (p_MapiMessage != null)
                    {
                        p_MailObj = new Mail();
                        p_MailObj.m_strFolderPath = FolderPath;
                        // The caller's MailID is kept, so GetMail and GetAttachment return mails
                        // with the id they were asked for.
                        p_MailObj.m_objMailID = mailId;

                        //set mail Properties
                        setMailProperty(ref p_MailObj, p_MapiMessage,p_IsApplyAttachmentFilter,pIsGetAttachment,pAttachmentnumber);
                        // Released once its properties are copied, since setMailProperty has
                        // already extracted every attachment it needs.
                        p_MapiMessage = null;
                    }
                }
                catch (System.Exception expaspose)
                {
                   m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObjAsp failed", expaspose.Message);
                    Chilkat.Email chkt_mail = null;
                    try
                    {
                        bytearr = File.ReadAllBytes(p_strMsgFilePath);
                        if (bytearr != null)
                        {
                            // The whole file is decoded as UTF-8 text for Chilkat's MIME parser.
                            mailstr = System.Text.Encoding.UTF8.GetString(bytearr);
                            chkt_mail = new Chilkat.Email();
                            p_MailObj = new Mail();
                            p_MailObj.m_strFolderPath = FolderPath;
                            p_MailObj.m_objMailID = mailId;
                            // If Chilkat rejects the text, the mail keeps only its id and folder
                            // path.
                            if (chkt_mail.SetFromMimeText(mailstr))
                            {
                                setMailPropertyByChilkatMail(ref p_MailObj, chkt_mail,p_IsApplyAttachmentFilter,pIsGetAttachment,pAttachmentnumber);
                            }
                        }
                    }
                    catch (System.Exception exp1)
                    {

                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", "chkt failed");
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp1.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp1.StackTrace);
                    }
                    chkt_mail = null;
                    mailstr = null;
                }
                if (p_MailObj != null)
                {
                    FileInfo oFileInfo = null;
                    TORTEZA.MessagingHelper.MailManipulator oMailMP=null;
                    try
                    {
                        // Size comes from the file on disk, not from parsed content.
                        oFileInfo = new FileInfo(p_strMsgFilePath);
                        p_MailObj.Size = (int)oFileInfo.Length;
                        // Create Eml file if there folder is not in filter by default i.e Only with body
                        if(m_ScamParams.m_objMode==Mode.INDEX)
                        {
                            // Created on first use so that .eml conversion has somewhere to write.
                            if (!Directory.Exists(ReaderSettings.TempMailPath))
                            {
                                Directory.CreateDirectory(ReaderSettings.TempMailPath);
                            }
                            // .eml files are produced only in INDEX mode; in other modes
                            // m_strEMLFilePath stays unset. A null m_ScamParams throws into the
                            // catch below, so size is set but no .eml is made.
                            p_MailObj.m_strEMLFilePath = ReaderSettings.TempMailPath + "\\" + System.Guid.NewGuid().ToString() + ".eml";
                            oMailMP=new TORTEZA.MessagingHelper.MailManipulator();
                            oMailMP.convertEmailItemToEml(ref p_MailObj, p_MailObj.m_strEMLFilePath, ReaderSettings.TempMailPath);
                            // Releases the converter's reference to the mail once the file is
                            // written.
                            oMailMP.m_objMail=null;
                            oMailMP=null;
                        }

                    }
                    catch (System.Exception exp)
                    {
                        // Conversion or size errors are logged, and the parsed mail is still
                        // returned.
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp.Message);
                    }
                    finally
                    {
                        oFileInfo = null;
                    }
                }
                // Attachment-only reads skip the MD5 step, since only one attachment of the result
                // is used.
                if (!pIsGetAttachment)
                {
                    TORTEZA.MessagingHelper.MailManipulator oMailMP=new TORTEZA.MessagingHelper.MailManipulator();
                    // setMailProperty replaces the caller's Mail with a new object that lacks the
                    // folder path, so the path and the caller's id are put back before hashing.
                    // When both parsers failed the mail is null, the catch below handles it, and
                    // null is returned.
                    p_MailObj.m_strFolderPath = FolderPath;
                    p_MailObj.m_objMailID = mailId;
                    
                    // The MD5 is computed after the id and folder path are restored, so it sees
                    // the same values the caller will receive.
                    p_MailObj.MD5 = oMailMP.GetMD5Value(p_MailObj);
                    oMailMP=null;
                }
            }
            catch (System.Exception exp)
            {
                // Reached also when the mail is null at the MD5 step; the result is then null.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp.StackTrace);
            }
            m_objMSGAnalyserReaderLogger.LogInformation("---out getMailObj");
            bytearr = null;
            // The byte buffer is dropped before returning.
            return p_MailObj;
        }

        /// <summary>
        /// SetMailProperty method sets Mail Properties.
        /// </summary>
        /// <param name="p_MailObj">Mail</param>
        /// <param name="p_asposeMailObj">MapiMessage</param>
        /// <param name="p_IsApplyAttachmentFilter">bool</param>
        /// <param name="pIsGetAttachment">bool</param>
        /// <param name="pattachmentNumber">int</param>
        private void setMailProperty(ref Mail p_MailObj, Aspose.Email.Outlook.MapiMessage p_asposeMailObj, bool p_IsApplyAttachmentFilter, bool pIsGetAttachment, int pattachmentNumber)
        {
            // Builds a new Mail from an Aspose message and, at the end, replaces the caller's
            // reference with it; the caller's Mail supplies only its folder id and mail id, and
            // any other field set on it is lost.
            Mail p_objMailObj = null;
            Attachment p_objAttachment = null;
            try
            {
                // The local was just declared null, so a new Mail is always created here.
                if (p_objMailObj == null)
                {
                    p_objMailObj = new Mail();
                }
                // Rebuilt from m_Mailbox's reader and mailbox ids plus the caller's folder and
                // mail ids.
                p_objMailObj.m_objMailID = new TORTEZA.SysMessagingItems.MailID(m_Mailbox.m_objMailboxID.m_strReaderID, this.m_Mailbox.m_objMailboxID.m_strMailboxID, p_MailObj.m_objMailID.m_objFolderID.m_strFolderID, p_MailObj.m_objMailID.m_strMailID);
                // Attachment-only mode skips subject, dates, body, recipients and sender, since
                // only one attachment will be read.
                if (!pIsGetAttachment)
                {
                    // Each property group has its own try, so one unreadable property does not
                    // lose the others.
                    try
                    {
                        p_objMailObj.Subject = p_asposeMailObj.Subject;
                        p_objMailObj.ConversationTopic = p_asposeMailObj.ConversationTopic;
                    }
                    catch (System.Exception expSubject)
                    {
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSubject.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSubject.StackTrace);
                    }
                    try
                    {
                        // Both MAPI times are converted to local time.
                        p_objMailObj.SentOn = p_asposeMailObj.ClientSubmitTime.ToLocalTime();
                        p_objMailObj.ReceivedDateTime = p_asposeMailObj.DeliveryTime.ToLocalTime();
                        // A date whose year equals DateTime.MinValue's year counts as missing and
                        // is taken from the other time; e.g. a message with no delivery time gets
                        // its submit time as the received date.
                        if (p_objMailObj.ReceivedDateTime.Year == DateTime.MinValue.Year) { p_objMailObj.ReceivedDateTime = p_asposeMailObj.ClientSubmitTime.ToLocalTime(); }
                        if (p_objMailObj.SentOn.Year == DateTime.MinValue.Year) { p_objMailObj.SentOn = p_asposeMailObj.DeliveryTime.ToLocalTime(); }
                    }
                    catch (System.Exception expDelvSubmittime)
                    {
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expDelvSubmittime.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expDelvSubmittime.StackTrace);
                    }
                    try
                    {
                        // The numeric body type is stored, and only the body field matching that
                        // type is filled; the other two stay unset.
                        p_objMailObj.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);
                        if (p_asposeMailObj.BodyType == Aspose.Email.Outlook.BodyContentType.PlainText)
                            p_objMailObj.Body = p_asposeMailObj.Body;
                        if (p_asposeMailObj.BodyType == Aspose.Email.Outlook.BodyContentType.Html)
                            p_objMailObj.HTMLBody = p_asposeMailObj.BodyHtml;
                        if (p_asposeMailObj.BodyType == Aspose.Email.Outlook.BodyContentType.Rtf)
                            p_objMailObj.RTFBody = p_asposeMailObj.BodyRtf;
                    }
                    catch (System.Exception expSetBody)
                    {
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSetBody.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSetBody.StackTrace);
                    }
                   
                    try
                    {
                        // Display strings as stored in the message, not parsed address lists.
                        p_objMailObj.To = p_asposeMailObj.DisplayTo;
                        p_objMailObj.CC = p_asposeMailObj.DisplayCc;
                        p_objMailObj.BCC = p_asposeMailObj.DisplayBcc;
                    }
                    catch (System.Exception expDisplyto)
                    {
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expDisplyto.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expDisplyto.StackTrace);
                    }
                    
                   
                    try
                    {
                        // The sender's address type is kept as given by the message.
                        p_objMailObj.SenderEmailAddress = p_asposeMailObj.SenderEmailAddress;
                        p_objMailObj.SenderName = p_asposeMailObj.SenderName;
                        p_objMailObj.SenderEmailType = p_asposeMailObj.SenderAddressType;
                    }
                    catch (System.Exception expSenderAdd)
                    {
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSenderAdd.Message);
                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSenderAdd.StackTrace);
                    }
                   
                }

                // Counts every MAPI attachment, including inline and embedded ones, before any are
                // processed.
                p_objMailObj.AttachmentCount = p_asposeMailObj.Attachments.Count;

                // Set Attachments if it has.  
                if (p_asposeMailObj.Attachments != null)
                {
                    // iAttachIndex is the position in the MAPI list and iAttachCount the number
                    // used in attachment ids. After an exception in one attachment the index has
                    // moved on but the count has not, so later ids are one lower than their
                    // positions.
                    int iAttachCount = 0;
                    int iAttachIndex = -1;
                    // A new list is always created, so callers get an empty list rather than null
                    // for mails without attachments.
                    p_objMailObj.Attachments = new ArrayList();
                    Aspose.Email.Outlook.MapiAttachmentCollection mapiAttachCollection = p_asposeMailObj.Attachments;
                    Chilkat.Email chilkatMail = null;
                    Mail attachMail = null;
                    foreach (Aspose.Email.Outlook.MapiAttachment mapiAttachment in mapiAttachCollection)
                    {
                        try
                        {
                            // Each attachment gets a new object, including placeholders.
                            p_objAttachment = new Attachment();
                            iAttachIndex++;
                            // Attachment-only mode: every position other than the requested one
                            // gets an empty placeholder, e.g. for number 2 of four attachments
                            // positions 0, 1 and 3 are placeholders and position 2 is filled, so
                            // GetAttachment can index the list directly.
                            if (pIsGetAttachment)
                            {
                                if (iAttachIndex != pattachmentNumber)
                                {
                                    iAttachCount++;
                                    p_objMailObj.Attachments.Add(p_objAttachment);
                                    continue;
                                }
                            }
                            // The display name is preferred for both names; the file name is used
                            // only when the display name is empty.
                            if (String.IsNullOrEmpty(mapiAttachment.DisplayName))
                            {
                                p_objAttachment.FileName = mapiAttachment.FileName;
                                p_objAttachment.DisplayName = mapiAttachment.FileName;
                            }
                            else
                            {
                                p_objAttachment.FileName = mapiAttachment.DisplayName;
                                p_objAttachment.DisplayName = mapiAttachment.DisplayName;
                            }
                            // Extension comes from the attachment's own extension, otherwise from
                            // its file name, otherwise from its long file name; with all three
                            // empty it stays unset.
                            if (String.IsNullOrEmpty(mapiAttachment.Extension))
                            {
                                if (String.IsNullOrEmpty(mapiAttachment.FileName))
                                {
                                    if (!String.IsNullOrEmpty(mapiAttachment.LongFileName))
                                    {
                                        p_objAttachment.Extension = Path.GetExtension(mapiAttachment.LongFileName);
                                    }
                                }
                                else
                                    p_objAttachment.Extension = Path.GetExtension(mapiAttachment.FileName);
                            }
                            else
                                p_objAttachment.Extension = mapiAttachment.Extension;

                            bool bIsEmbeddedItem = false;
                            if (!String.IsNullOrEmpty(p_objAttachment.Extension))
                            {
                                // .eml and .msg attachments, compared case-insensitively, are
                                // treated as embedded messages and parsed into a nested Mail.
                                if (p_objAttachment.Extension.ToLower().Equals(".eml") || p_objAttachment.Extension.ToLower().Equals(".msg"))
                                {
                                    bIsEmbeddedItem = true;
                                    try
                                    {
                                        // Embedded messages are marked hidden and embedded whether
                                        // or not their content is parsed below.
                                        p_objAttachment.Hidden = true;
                                        p_objAttachment.IsEmbeded = true;
                                        p_objAttachment.FileNameLong = mapiAttachment.LongFileName;
                                        // The attachment number is iAttachCount as a string, e.g.
                                        // the third successfully processed attachment gets 2,
                                        // which GetAttachment parses back as a list index.
                                        p_objAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_Mailbox.m_objMailboxID.m_strMailboxID, p_MailObj.m_objMailID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID, iAttachCount.ToString());
                                        // The attachment is saved to the temp folder to measure
                                        // its size and, for embedded messages, to reparse it; the
                                        // file is deleted once the attachment is added.
                                        p_objAttachment.Attachment_Path = GetAttachmentTempPath(mapiAttachment.FileName);
                                        mapiAttachment.Save(p_objAttachment.Attachment_Path);
                                        p_objAttachment.FileSize = Convert.ToInt32(new FileInfo(p_objAttachment.Attachment_Path).Length);
                                        // When the scan's filter excludes all attachments and this
                                        // call applies the filter, the embedded message is not
                                        // parsed; every part of the chain must be non-null for the
                                        // filter to apply.
                                        if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter != false)
                                        {
                                            p_objAttachment.EmbeddedMessage = null;
                                        }
                                        else
                                        {
                                            if (p_objAttachment.Extension.ToLower().Equals(".eml"))
                                            {
                                                // Embedded .eml files are loaded by Chilkat from the
                                                // saved temp copy.
                                                chilkatMail = new Chilkat.Email();
                                                attachMail = new Mail();
                                                chilkatMail.LoadEml(p_objAttachment.Attachment_Path);
                                                // The embedded mail reuses the parent's folder and
                                                // mail id, so it cannot be looked up separately by
                                                // id.
                                                attachMail.m_objMailID = new MailID(m_readerId.ToString(), this.m_mailBoxId.m_strMailboxID, p_MailObj.m_objMail_ID.m_objFolderID.m_strFolderID, p_MailObj.m_objMail_ID.m_strMailID);
                                                // Parsed with attachment-only mode off, so the
                                                // nested mail gets full properties even when the
                                                // parent call wants one attachment.
                                                setMailPropertyByChilkatMail(ref attachMail, chilkatMail, p_IsApplyAttachmentFilter,false, pattachmentNumber);
                                                p_objAttachment.EmbeddedMessage = attachMail;
                                                // Disposed right after parsing; the nested Mail
                                                // keeps only copied values.
                                                chilkatMail.Dispose();
                                                chilkatMail = null;
                                                attachMail = null;
                                            }
                                            else if (p_objAttachment.Extension.ToLower().Equals(".msg"))
                                            {
                                                // Embedded .msg files are parsed again with Aspose;
                                                // each further nested .msg recurses once more
                                                // through setMailProperty, as deep as the messages
                                                // nest.
                                                attachMail = ReadEmbeddedMSG(p_objAttachment.Attachment_Path, p_objMailObj.FolderPath, p_objMailObj.m_objMail_ID);
                                                p_objAttachment.EmbeddedMessage = attachMail;
                                                attachMail = null;
                                            }
                                        }
                                    }
                                    catch (System.Exception exp)
                                    {
                                        // An error here keeps the attachment with whatever was set
                                        // before the failure, and it is still added below.
                                        m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", exp);
                                    }
                                }
                            }
                            if (!bIsEmbeddedItem)
                            {
                                // With the exclude-all filter active, the bytes are dropped but
                                // the attachment entry, name and size remain.
                                if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter != false)
                                {
                                    p_objAttachment.AsArray = null;
                                }
                                else
                                {
                                    p_objAttachment.AsArray = mapiAttachment.BinaryData;
                                }
                                p_objAttachment.FileNameLong = mapiAttachment.LongFileName;
                                p_objAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), this.m_Mailbox.m_objMailboxID.m_strMailboxID, p_MailObj.m_objMailID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID, iAttachCount.ToString());
                                // Saved to a temp file named after the attachment's file name; two
                                // attachments with the same name reuse the path, which is safe
                                // because each file is deleted before the next one is saved.
                                p_objAttachment.Attachment_Path = GetAttachmentTempPath(mapiAttachment.FileName);
                                mapiAttachment.Save(p_objAttachment.Attachment_Path);
                                // Hidden marks inline parts such as images referenced from the
                                // body.
                                if (IsInlineAttachment(mapiAttachment, p_asposeMailObj.BodyType))
                                {
                                    p_objAttachment.Hidden = true;
                                    // PR_ATTACH_CONTENT_ID (unicode)
                                    p_objAttachment.ContentID = mapiAttachment.GetPropertyString(0x3712001F);
                                }
                                // Size comes from the saved file, so it is reported even when the
                                // bytes were dropped by the filter.
                                p_objAttachment.FileSize = Convert.ToInt32(new FileInfo(p_objAttachment.Attachment_Path).Length);
                            }

                            // Only attachments that reach this point raise iAttachCount; an
                            // exception above skips both the add and the increment.
                            p_objMailObj.Attachments.Add(p_objAttachment);
                            iAttachCount++;
                            // The temp file is removed, so Attachment_Path names a file that no
                            // longer exists once this method returns.
                            if (File.Exists(p_objAttachment.Attachment_Path))
                            {
                                File.Delete(p_objAttachment.Attachment_Path);
                            }

                        }
                        catch (System.Exception expSetAttach)
                        {
                            // One bad attachment is logged and skipped, and the loop continues
                            // with the rest.
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSetAttach.Message);
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expSetAttach.StackTrace);
                        }
                    }
                }
                #region Internet
                try
                {
                    // The IPM class is set here for mails parsed by Aspose; the Chilkat path sets
                    // it in setMailPropertyByChilkatMail.
                    p_objMailObj.InternetMessageID = p_asposeMailObj.InternetMessageId;
                    p_objMailObj.m_objIPMClassType = IPMClassType.MAIL;
                    // All transport headers are stored as one text block.
                    p_objMailObj.TransportMessageHeader = p_asposeMailObj.Headers.ToString();
                }
                catch (System.Exception expInternetId)
                {
                    m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expInternetId.Message);
                    m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expInternetId.StackTrace);
                }
                #endregion
            }
            catch (System.Exception expMailEx)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expMailEx.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "getMailObj", expMailEx.StackTrace);
            }
            // The caller's reference is replaced even after an exception, so a partly filled mail
            // is returned rather than the original.
            p_MailObj = p_objMailObj;
        }

        /// <summary>
        /// Builds the temporary path for an attachment file, using only the
        /// file name part of the attachment name inside the temp mail folder.
        /// </summary>
        /// <param name="p_strFileName">string</param>
        /// <returns>string</returns>
        private static string GetAttachmentTempPath(string p_strFileName)
        {
            // Keeps only the final name segment, so a name like ..\x.bin saves as x.bin in the
            // temp folder; null becomes an empty name.
            string strName = Path.GetFileName(p_strFileName ?? string.Empty);
            // A bare . or .. would name a directory, so it becomes empty, which makes the result
            // the temp folder itself; saving there fails and is caught by the caller's
            // per-attachment handler.
            if (strName == "." || strName == "..")
                strName = string.Empty;
            return Path.Combine(ReaderSettings.TempMailPath, strName);
        }

        /// <summary>
        /// ReadEmbeddedMSG
        /// </summary>
        /// <param name="p_strMsgFilePath"></param>
        /// <param name="FolderPath"></param>
        /// <param name="mailId"></param>
        /// <returns></returns>
        private Mail ReadEmbeddedMSG(String p_strMsgFilePath, String FolderPath, MailID mailId)
        {
            // Parses a saved embedded .msg file into a Mail with a new random mail id in the
            // parent's folder; returns null when Aspose cannot read it, which leaves the
            // attachment's embedded message null.
            Aspose.Email.Outlook.MapiMessage mapiMessage = null;
            Mail objMail = null;

            try
            {
                mapiMessage = Aspose.Email.Outlook.MapiMessage.FromFile(p_strMsgFilePath);
                if (mapiMessage != null)
                {
                    objMail = new Mail();
                    objMail.m_strFolderPath = FolderPath;
                    // Reader and mailbox ids come from the parent's MailID, and a random guid
                    // becomes the mail id, so each parse of the same embedded file gives a new id.
                    objMail.m_objMailID = new MailID(mailId.m_objFolderID.m_objMailboxId.m_strReaderID, mailId.m_objFolderID.m_objMailboxId.m_strMailboxID, mailId.m_objFolderID.m_strFolderID, System.Guid.NewGuid().ToString());
                    // Attachment filter off and full mode, so embedded mails always keep their
                    // attachment bytes.
                    setMailProperty(ref objMail, mapiMessage,false, false, 0);
                    // The MAPI message is disposed once its properties have been copied.
                    mapiMessage.Dispose();                    
                    mapiMessage = null;
                }
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, " ReadEmbeddedMSG ", exp.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, " ReadEmbeddedMSG ", exp.StackTrace);
            }
            return objMail;
        }

        /// <summary>
        /// IsInlineAttachment
        /// </summary>
        /// <param name="att"></param>
        /// <param name="messageBodyType"></param>
        /// <returns></returns>
        private bool IsInlineAttachment(Aspose.Email.Outlook.MapiAttachment att, Aspose.Email.Outlook.BodyContentType messageBodyType)
        {
            // Check that the attachment is inline in an HTML email-- 
            switch (messageBodyType)
            {
                // Plain-text messages have no HTML to reference parts from, so no attachment
                // counts as inline.
                case Aspose.Email.Outlook.BodyContentType.PlainText:
                    return false;

                // For HTML, the attach flags decide first: when either checked bit is set the
                // attachment is inline only with a content id or content location; otherwise the
                // content disposition must be exactly inline.
                case Aspose.Email.Outlook.BodyContentType.Html:
                    // PR_ATTACH_FLAGS
                    if (att.Properties.Contains(0x37140003))
                    {
                        // A flags property that exists but holds no value falls through to the
                        // disposition test.
                        long? exAttFlags = att.GetPropertyLong(0x37140003);
                        if (exAttFlags.HasValue)
                        {
                            // Rendered in body (0x4) or invisible in HTML (0x1)
                            if (((exAttFlags & 0x4) == 0x4) ||
                                ((exAttFlags & 0x1) == 0x1))
                            {
                                if (att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID) ||
                                              att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                                {
                                    return true;
                                }
                                if (att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID) ||
                                            att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                                {
                                    return true;
                                }
                                // PR_ATTACH_CONTENT_LOCATION
                                if ((att.Properties.Contains(0x3713001E) ||
                                            att.Properties.Contains(0x3713001F)))
                                {
                                    return true;
                                }
                                // With a flag bit set but no content id or location, the
                                // attachment is not inline, and the disposition is not consulted.
                                return false;
                            }
                        }
                        // PR_ATTACH_CONTENT_DISPOSITION
                        if ((att.Properties.Contains(0x3716001F) &&
                               att.GetPropertyString(0x3716001F) == "inline") ||
                             (att.Properties.Contains(0x3716001E) &&
                               att.GetPropertyString(0x3716001E) == "inline"))
                        {
                            // The comparison is exact and case-sensitive, so a disposition of
                            // Inline does not match.
                            return true;
                        }
                    }
                    else
                    {
                        // PR_ATTACH_CONTENT_DISPOSITION
                        if ((att.Properties.Contains(0x3716001F) &&
                               att.GetPropertyString(0x3716001F) == "inline") ||
                             (att.Properties.Contains(0x3716001E) &&
                               att.GetPropertyString(0x3716001E) == "inline"))
                        {
                            return true;
                        }
                    }
                    // HTML attachments that pass none of the tests are regular attachments.
                    return false;

                case Aspose.Email.Outlook.BodyContentType.Rtf:
                    // Seems there is no good way to determine if the attachment
                    // is inline for RTF emails so defining inline attachments 
                    // as anything the user drug and dropped into the message
                    if ((att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_METHOD)))
                    {
                        long? attachMethod = att.GetPropertyLong(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_METHOD);
                        // A missing value compares unequal, so it gives false.
                        return attachMethod == 0x6;
                    }
                    return false;

                default:
                    // Any other body type throws; the per-attachment catch in setMailProperty then
                    // leaves that attachment out of the list.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// setMailPropertyByChilkatMail()
        /// </summary>
        /// <param name="p_MailObj"></param>
        /// <param name="p_chilkatMailObj"></param>
        /// <param name="p_IsApplyAttachmentFilter"></param>
        /// <param name="pIsGetAttachment"></param>
        /// <param name="pAttachmentnumber"></param>
        private void setMailPropertyByChilkatMail(ref Mail p_MailObj, Chilkat.Email p_chilkatMailObj, bool p_IsApplyAttachmentFilter, bool pIsGetAttachment, int pAttachmentnumber)
        {
            // Builds a new Mail from a parsed Chilkat message and, at the end, replaces the
            // caller's reference with it; only the caller's folder id and mail id are carried
            // over.
            Mail p_objMailObj = null;
            byte[] bytes = null;
            try
            {
                p_objMailObj = new Mail();
                p_objMailObj.m_objIPMClassType = IPMClassType.MAIL;
                // Reader and mailbox parts come from m_Mailbox, so m_Mailbox must exist before
                // this is called.
                p_objMailObj.m_objMailID = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, p_MailObj.m_objMailID.m_objFolderID.m_strFolderID, p_MailObj.m_objMailID.m_strMailID);
                if (!pIsGetAttachment)
                {
                    // HTML and plain bodies are both kept when the message has both.
                    if (p_chilkatMailObj.HasHtmlBody())
                        p_objMailObj.HTMLBody = p_chilkatMailObj.GetHtmlBody();
                    if (p_chilkatMailObj.HasPlainTextBody())
                        p_objMailObj.Body = p_chilkatMailObj.GetPlainTextBody();
                    // A missing subject becomes an empty string, and the conversation topic copies
                    // the subject.
                    if (p_chilkatMailObj.Subject != null)
                    {
                        p_objMailObj.Subject = p_chilkatMailObj.Subject;
                        p_objMailObj.ConversationTopic = p_chilkatMailObj.Subject;
                    }
                    else
                    {
                        p_objMailObj.Subject = "";
                        p_objMailObj.ConversationTopic = "";
                    }
                    p_objMailObj.SenderEmailAddress = p_chilkatMailObj.From;
                    p_objMailObj.SenderName = p_chilkatMailObj.FromName;
                    // Recipients are joined with "; " and then trimmed; e.g. two addresses give
                    // "a@x; b@x; ", then "a@x; b@x;", then "a@x; b@x".
                    if (p_chilkatMailObj.NumTo > 0)
                    {
                        string strTo = "";
                        for (int j = 0; j < p_chilkatMailObj.NumTo; j++)
                        {
                            strTo += p_chilkatMailObj.GetTo(j) + "; ";
                        }
                        strTo = strTo.Trim(' ');
                        strTo = strTo.TrimEnd(';');
                        p_objMailObj.To = strTo;
                    }
                    if (p_chilkatMailObj.NumCC > 0)
                    {
                        string strCc = "";
                        for (int j = 0; j < p_chilkatMailObj.NumCC; j++)
                        {
                            strCc += p_chilkatMailObj.GetCC(j) + "; ";
                        }
                        strCc = strCc.Trim(' ');
                        strCc = strCc.TrimEnd(';');
                        p_objMailObj.CC = strCc;
                    }
                    if (p_chilkatMailObj.NumBcc > 0)
                    {
                        string strBcc = "";
                        for (int j = 0; j < p_chilkatMailObj.NumBcc; j++)
                        {
                            strBcc += p_chilkatMailObj.GetBcc(j) + "; ";
                        }
                        strBcc = strBcc.Trim(' ');
                        strBcc = strBcc.TrimEnd(';');
                        p_objMailObj.BCC = strBcc;
                    }
                    // The message's local date fills creation, sent and received times alike.
                    p_objMailObj.ReplyTo = p_chilkatMailObj.ReplyTo;
                    p_objMailObj.CreationTime = p_chilkatMailObj.LocalDate;
                    p_objMailObj.SentOn = p_chilkatMailObj.LocalDate;
                    p_objMailObj.ReceivedDateTime = p_chilkatMailObj.LocalDate;
                }
                // The list exists even in attachment-only mode, where it holds placeholders plus
                // the requested entry.
                p_objMailObj.Attachments = new ArrayList();
                // Both counters continue across the regular, related and attached-message loops;
                // e.g. two regular parts, one related part and one attached message occupy
                // positions 0, 1, 2 and 3, so attachment number 2 is the related part.
                int iAttachCount = 0;
                int iAttachIndex = -1;
                //Set Attachment if it has
                if (p_chilkatMailObj.NumAttachments > 0)
                {
                    Attachment p_objAttachment = null;
                    for (int j = 0; j < p_chilkatMailObj.NumAttachments; j++)
                    {
                        try
                        {
                            p_objAttachment = new Attachment();
                            iAttachIndex++;
                            // Placeholder for every position other than the requested one, keeping
                            // list indexes equal to attachment numbers.
                            if (pIsGetAttachment)
                            {
                                if (pAttachmentnumber != iAttachIndex)
                                {
                                    iAttachCount++;
                                    p_objMailObj.Attachments.Add(p_objAttachment);
                                    continue;
                                }
                            }
                            string strFilename = p_chilkatMailObj.GetAttachmentFilename(j);
                            bytes = null;
                            // Bytes are read even when the filter will drop them, because the size
                            // is taken from them below.
                            bytes = p_chilkatMailObj.GetAttachmentData(j);
                            p_objAttachment.FileName = strFilename;
                            p_objAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            // When the scan's filter excludes all attachments and this call
                            // applies it, only the bytes are dropped; the entry and its metadata
                            // remain.
                            if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter != false)
                            {
                                p_objAttachment.AsArray = null;
                            }
                            else
                            {
                                p_objAttachment.AsArray = bytes;
                            }
                            // Size comes from the decoded data, so it is reported even when
                            // AsArray is null.
                            p_objAttachment.FileSize = bytes.Length;
                            p_objAttachment.DisplayName = strFilename;
                            p_objAttachment.ContentID = p_chilkatMailObj.GetAttachmentContentID(j);
                            p_objAttachment.Hidden = false;
                            // The string form of iAttachCount is the number GetAttachment later
                            // parses back into a list index.
                            p_objAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_Mailbox.m_objMailboxID.m_strMailboxID, p_objMailObj.m_objMail_ID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID, iAttachCount.ToString());
                            p_objAttachment.Attachment_ID.m_objItemType = IPMClassType.MAIL;
                            p_objMailObj.Attachments.Add(p_objAttachment);
                            iAttachCount = iAttachCount + 1;
                            bytes = null;
                            m_objMSGAnalyserReaderLogger.LogInformation(" FileName--" + strFilename);
                        }
                        catch (System.Exception expAttachments)
                        {
                            // A failing part is logged and skipped; the index has advanced but the
                            // count has not, so later ids shift by one.
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", expAttachments);
                        }
                    }
                }
                // Related items are parts referenced from the HTML body, such as inline images,
                // and are marked hidden.
                if (p_chilkatMailObj.NumRelatedItems > 0)
                {
                    Attachment p_objAttachment = null;
                    for (int j = 0; j < p_chilkatMailObj.NumRelatedItems; j++)
                    {
                        try
                        {
                            p_objAttachment = new Attachment();
                            iAttachIndex++;
                            if (pIsGetAttachment)
                            {
                                if (pAttachmentnumber != iAttachIndex)
                                {
                                    iAttachCount++;
                                    p_objMailObj.Attachments.Add(p_objAttachment);
                                    continue;
                                }
                            }
                            string strFilename = p_chilkatMailObj.GetRelatedFilename(j);
                            bytes = null;
                            bytes = p_chilkatMailObj.GetRelatedData(j);
                            p_objAttachment.FileName = strFilename;
                            p_objAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter != false)
                            {
                                p_objAttachment.AsArray = null;
                            }
                            else
                            {
                                p_objAttachment.AsArray = bytes;
                            }
                            p_objAttachment.FileSize = bytes.Length;
                            p_objAttachment.DisplayName = strFilename;
                            p_objAttachment.ContentID = p_chilkatMailObj.GetRelatedContentID(j);
                            p_objAttachment.Hidden = true;
                            p_objAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(),
                                m_Mailbox.m_objMailboxID.m_strMailboxID, p_objMailObj.m_objMail_ID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID, iAttachCount.ToString());
                            p_objAttachment.Attachment_ID.m_objItemType = IPMClassType.MAIL;
                            p_objMailObj.Attachments.Add(p_objAttachment);
                            iAttachCount = iAttachCount + 1;
                        }
                        catch (System.Exception expAttchmnt)
                        {
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", expAttchmnt);
                        }
                    }
                }
                // Attached messages are parsed recursively into nested Mail objects.
                if (p_chilkatMailObj.NumAttachedMessages > 0)
                {
                    Chilkat.Email chilkatMail = null;
                    Mail attachMail = null;
                    Attachment objAttachment = null;
                    for (int j = 0; j < p_chilkatMailObj.NumAttachedMessages; j++)
                    {
                        try
                        {
                            objAttachment = new Attachment();
                            iAttachIndex++;
                            if (pIsGetAttachment)
                            {
                                if (pAttachmentnumber != iAttachIndex)
                                {
                                    iAttachCount++;
                                    p_objMailObj.Attachments.Add(objAttachment);
                                    continue;
                                }
                            }
                            // A null result adds nothing and does not raise iAttachCount.
                            chilkatMail = p_chilkatMailObj.GetAttachedMessage(j);
                            if (chilkatMail != null)
                            {
                                attachMail = new Mail();
                                attachMail.m_objIPMClassType = IPMClassType.MAIL;
                                // The nested mail reuses the parent's folder and mail id.
                                attachMail.m_objMailID = new MailID(m_readerId.ToString(), this.m_mailBoxId.m_strMailboxID, p_MailObj.m_objMail_ID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID);
                                // Attachment-only mode and the attachment number are passed down,
                                // so the nested mail's own attachments also get placeholders
                                // around the same position number.
                                setMailPropertyByChilkatMail(ref attachMail, chilkatMail, p_IsApplyAttachmentFilter, pIsGetAttachment, pAttachmentnumber);
                                // Under the exclude-all filter the nested mail is parsed but not
                                // attached; the entry remains marked as embedded.
                                if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter != false)
                                {
                                    objAttachment.EmbeddedMessage = null;
                                }
                                else
                                {
                                    objAttachment.EmbeddedMessage = attachMail;
                                }
                                objAttachment.IsEmbeded = true;
                                objAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), this.m_mailBoxId.m_strMailboxID, p_objMailObj.m_objMail_ID.m_objFolderID.m_strFolderID, p_objMailObj.m_objMail_ID.m_strMailID, iAttachCount.ToString());
                                objAttachment.Attachment_ID.m_objItemType = IPMClassType.MAIL;
                                p_objMailObj.Attachments.Add(objAttachment);
                                iAttachCount = iAttachCount + 1;
                            }
                        }
                        catch (System.Exception expEmbAttach)
                        {
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", expEmbAttach);
                        }
                    }
                }
            }
            catch (System.Exception expSetm)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", expSetm);
            }
            bytes = null;
            // The caller's reference is replaced even after an exception, returning whatever was
            // filled so far.
            p_MailObj = p_objMailObj;
        }

        /// <summary>
        /// Gets the specified Folder from the given FolderId for the Mailbox.
        /// </summary>
        /// <param name="p_FolderObj">Folder</param>
        /// <param name="p_strFolderID">FolderId</param>
        /// <returns>boolean</returns>
        public bool GetFolderObject(out Folder p_FolderObj, string p_strFolderID)
        {
            // Finds a cached Folder by id: the table row that matches supplies a position, and the
            // same position in m_FolderObj holds the Folder, so both collections must be kept in
            // the same order.
            p_FolderObj = null;
            try
            {
                if ((m_dTblFolders != null) && (m_dTblFolders.Rows.Count > 0))
                {

                    // DataRowCollection.Contains searches by the table's primary key.
                    if (m_dTblFolders.Rows.Contains(p_strFolderID))
                    {
                        for (int i = 0; i < m_dTblFolders.Rows.Count; i++)
                        {
                            if (m_dTblFolders.Rows[i]["Folder ID"] != System.DBNull.Value && (string)m_dTblFolders.Rows[i]["Folder ID"] == p_strFolderID)
                            {
                                // Relies on row i and list item i describing the same folder.
                                p_FolderObj = (Folder)m_FolderObj[i];
                                return true;
                            }
                        }
                    }
                }
                else
                {
                    // When the table is empty, a blank row is added and false returned, so the
                    // next call takes the search branch instead.
                    DataRow dRow = m_dTblFolders.NewRow();
                    m_dTblFolders.Rows.Add(dRow);
                }
            }
            catch (System.Exception expFolderObj)
            {
                // Errors are logged and the method reports false.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderObject", expFolderObj.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderObject", expFolderObj.StackTrace);
            }
            return false;
        }
        /// <summary>
        /// DESC   : SetMailProperty method sets the Mail properties from given mail file path.
        /// </summary>
        /// <param name="p_objMail">Mail</param>
        /// <param name="p_strMailPath">string</param>
        private void SetMailProperty(ref Mail p_objMail, string p_strMailPath)
        {
            // Loads an .eml with Chilkat and fills the caller's Mail in place, taking attachment
            // ids from the m_attachmentDTObj rows recorded by the scanning overload; if the file
            // cannot be loaded the caller's reference becomes null.
            Mail oMail = null;
            string strTempMailPath = "";
            Chilkat.Email chilkatMail = null;
            try
            {
                chilkatMail = new Chilkat.Email();
                bool bLoaded = chilkatMail.LoadEml(p_strMailPath);
                if (bLoaded)
                {
                    oMail = p_objMail;
                    oMail.m_objIPMClassType = IPMClassType.MAIL;
                    // Only a path under m_DestFolderPath is generated; no file is written to it
                    // here.
                    strTempMailPath = m_DestFolderPath + "\\" + System.Guid.NewGuid().ToString() + ".eml";
                    oMail.m_strEMLFilePath = strTempMailPath;
                    // Size is the parsed message size from Chilkat, not the file length.
                    oMail.Size = chilkatMail.Size;
                    if (chilkatMail.HasHtmlBody())
                        oMail.HTMLBody = chilkatMail.GetHtmlBody();
                    if (chilkatMail.HasPlainTextBody())
                        oMail.Body = chilkatMail.GetPlainTextBody();
                    if (chilkatMail.Subject != null)
                    {
                        oMail.Subject = chilkatMail.Subject;
                    }
                    else
                    {
                        oMail.Subject = "";
                    }
                    oMail.SenderEmailAddress = chilkatMail.From;
                    oMail.SenderName = chilkatMail.FromName;
                    if (chilkatMail.NumTo > 0)
                    {
                        string strTo = "";
                        for (int j = 0; j < chilkatMail.NumTo; j++)
                        {
                            // Recipients are joined with ";" without spaces here, so e.g. a and b
                            // give "a;b", unlike the "; " form used elsewhere.
                            strTo += chilkatMail.GetTo(j) + ";";
                        }
                        strTo = strTo.TrimEnd(';');
                        oMail.To = strTo;
                    }
                    if (chilkatMail.NumCC > 0)
                    {
                        string strCc = "";
                        for (int j = 0; j < chilkatMail.NumCC; j++)
                        {
                            strCc += chilkatMail.GetCC(j) + ";";
                        }
                        strCc = strCc.TrimEnd(';');
                        oMail.CC = strCc;
                    }
                    if (chilkatMail.NumBcc > 0)
                    {
                        string strBcc = "";
                        for (int j = 0; j < chilkatMail.NumBcc; j++)
                        {
                            strBcc += chilkatMail.GetBcc(j) + ";";
                        }
                        strBcc = strBcc.TrimEnd(';');
                        oMail.BCC = strBcc;
                    }
                    // One local date is used for creation, sent and received times.
                    oMail.CreationTime = chilkatMail.LocalDate;
                    oMail.SentOn = chilkatMail.LocalDate;
                    oMail.ReceivedDateTime = chilkatMail.LocalDate;
                    //If there are Attachment Files
                    oMail.Attachments = new ArrayList();
                    if (chilkatMail.NumAttachments > 0)
                    {
                        Attachment oAttachment = null;
                        AttachmentID oAttachmentID = null;
                        for (int j = 0; j < chilkatMail.NumAttachments; j++)
                        {
                            string strFilename = chilkatMail.GetAttachmentFilename(j);
                            byte[] bytes = chilkatMail.GetAttachmentData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = chilkatMail.GetAttachmentContentID(j);
                            oAttachment.Hidden = false;
                            oAttachmentID = new AttachmentID();
                            // Rows are matched on mail id, type name and part position; the mail
                            // id is escaped for the quoted filter, e.g. O'Neil becomes 'O''Neil'.
                            // Column 1 of the first match is the attachment id, and with no match
                            // the id is left unset.
                            DataRow[] pAttDataRow = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(oMail.m_objMailID.m_strMailID) + "' AND AttachmentType ='" + AttachmentType.NORMAL.ToString() + "' AND Index1=" + (j));
                            if (pAttDataRow.Length > 0)
                            {
                                oAttachmentID.m_strAttachmentID = (string)pAttDataRow[0][1];
                            }
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = oMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            oMail.Attachments.Add(oAttachment);
                        }
                    }
                    // If there are Inline_Attachment files
                    if (chilkatMail.NumRelatedItems > 0)
                    {
                        Attachment oAttachment = null;
                        AttachmentID oAttachmentID = null;
                        for (int j = 0; j < chilkatMail.NumRelatedItems; j++)
                        {
                            string strFilename = chilkatMail.GetRelatedFilename(j);
                            byte[] bytes = chilkatMail.GetRelatedData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = chilkatMail.GetRelatedContentID(j);
                            oAttachment.Hidden = true;
                            oAttachmentID = new AttachmentID();
                            // Same lookup for related parts, using the INLINE type name and the
                            // related-part position.
                            DataRow[] pAttDataRow = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(oMail.m_objMailID.m_strMailID) + "' AND AttachmentType ='" + AttachmentType.INLINE.ToString() + "' AND Index1=" + (j));
                            if (pAttDataRow.Length > 0)
                            {
                                oAttachmentID.m_strAttachmentID = (string)pAttDataRow[0][1];
                            }
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = oMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            oMail.Attachments.Add(oAttachment);
                        }
                    }
                    // If there are Embedded message as attachment.
                    if (chilkatMail.NumAttachedMessages > 0)
                    {
                        Chilkat.Email chilAttachMail = null;
                        Mail attachMail = null;
                        MailID attachMailID = null;
                        Attachment attachment = null;
                        AttachmentID attachmentID = null;

                        for (int j = 0; j < chilkatMail.NumAttachedMessages; j++)
                        {
                            try
                            {
                                chilAttachMail = chilkatMail.GetAttachedMessage(j);
                                if (chilAttachMail != null)
                                {
                                    attachMail = new Mail();
                                    // Each embedded message gets a new random id in the parent's
                                    // folder, so it differs from the id given during the scan.
                                    attachMailID = new MailID();
                                    attachMailID.m_objFolderID = p_objMail.m_objMailID.m_objFolderID;
                                    attachMailID.m_strMailID = System.Guid.NewGuid().ToString();
                                    attachMailID.m_strGenericID = attachMailID.m_strMailID;
                                    attachMail.m_objMailID = attachMailID;
                                    // False means rows are only read, not added, so repeated reads
                                    // do not grow the table.
                                    SetEmbededMsgProperty(ref attachMail, chilAttachMail, oMail.m_objMailID.m_strMailID, p_strMailPath, j,false);
                                    attachment = new Attachment();
                                    attachment.EmbeddedMessage = attachMail;
                                    attachment.IsEmbeded = true;
                                    attachmentID = new AttachmentID();
                                    // The embedded message's own attachment id is found by its
                                    // position among attached messages.
                                    DataRow[] pAttDataRow = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(oMail.m_objMailID.m_strMailID) + "' AND AttachmentType ='" + AttachmentType.EMBEBED.ToString() + "' AND Index1=" + (j));
                                    if (pAttDataRow.Length > 0)
                                    {
                                        attachmentID.m_strAttachmentID = (string)pAttDataRow[0][1];
                                    }
                                    attachmentID.m_objItemType = IPMClassType.MAIL;
                                    attachmentID.m_objItemID = oMail.m_objMailID;
                                    attachment.Attachment_ID = attachmentID;
                                    oMail.Attachments.Add(attachment);
                                }
                            }
                            catch (System.Exception exp)
                            {
                                // One failing embedded message is logged and the others are still
                                // processed.
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", exp);
                            }
                        }
                    }
                }
                // Assigned only after a load attempt; when loading failed oMail is null and the
                // caller's reference becomes null.
                p_objMail = oMail;
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", exp);
            }
        }
        /// <summary>
        /// SetEmbededMsgProperty
        /// </summary>
        /// <param name="p_objMail"></param>
        /// <param name="p_objChilkatMail"></param>
        /// <param name="p_strParentmailId"></param>
        /// <param name="p_strMailPath"></param>
        /// <param name="p_iAttachIndex"></param>
        /// <param name="p_isAddToDT"></param>
        private void SetEmbededMsgProperty(ref Mail p_objMail, Chilkat.Email p_objChilkatMail, String p_strParentmailId, String p_strMailPath, int p_iAttachIndex, Boolean p_isAddToDT)
        {
            // Fills an embedded message's properties in place; with p_isAddToDT true each
            // attachment's id is also recorded in m_attachmentDTObj, and with false ids are only
            // looked up there.
            try
            {
                // Size is the Chilkat-parsed size of the embedded message.
                p_objMail.Size = p_objChilkatMail.Size;
                if (p_objChilkatMail.HasHtmlBody())
                    p_objMail.HTMLBody = p_objChilkatMail.GetHtmlBody();
                if (p_objChilkatMail.HasPlainTextBody())
                    p_objMail.Body = p_objChilkatMail.GetPlainTextBody();
                if (p_objChilkatMail.Subject != null)
                {
                    p_objMail.Subject = p_objChilkatMail.Subject;
                    p_objMail.ConversationTopic = p_objChilkatMail.Subject;
                }
                else
                {
                    p_objMail.Subject = "";
                    p_objMail.ConversationTopic = "";
                }
                p_objMail.SenderEmailAddress = p_objChilkatMail.From;
                p_objMail.SenderName = p_objChilkatMail.FromName;
                // Recipients are joined with "; " and trimmed, the same way
                // setMailPropertyByChilkatMail does it.
                if (p_objChilkatMail.NumTo > 0)
                {
                    string strTo = "";
                    for (int j = 0; j < p_objChilkatMail.NumTo; j++)
                    {
                        strTo += p_objChilkatMail.GetTo(j) + "; ";
                    }
                    strTo = strTo.Trim(' ');
                    strTo = strTo.TrimEnd(';');
                    p_objMail.To = strTo;
                }
                if (p_objChilkatMail.NumCC > 0)
                {
                    string strCc = "";
                    for (int j = 0; j < p_objChilkatMail.NumCC; j++)
                    {
                        strCc += p_objChilkatMail.GetCC(j) + "; ";
                    }
                    strCc = strCc.Trim(' ');
                    strCc = strCc.TrimEnd(';');
                    p_objMail.CC = strCc;
                }
                if (p_objChilkatMail.NumBcc > 0)
                {
                    string strBcc = "";
                    for (int j = 0; j < p_objChilkatMail.NumBcc; j++)
                    {
                        strBcc += p_objChilkatMail.GetBcc(j) + "; ";
                    }
                    strBcc = strBcc.Trim(' ');
                    strBcc = strBcc.TrimEnd(';');
                    p_objMail.BCC = strBcc;
                }
                p_objMail.ReplyTo = p_objChilkatMail.ReplyTo;
                p_objMail.CreationTime = p_objChilkatMail.LocalDate;
                p_objMail.SentOn = p_objChilkatMail.LocalDate;
                p_objMail.ReceivedDateTime = p_objChilkatMail.LocalDate;
                // A new list replaces whatever attachments the Mail held.
                p_objMail.Attachments = new ArrayList();
                //If there are Attachment Files
                if (p_objChilkatMail.NumAttachments > 0)
                {
                    Attachment oAttachment = null;
                    AttachmentID oAttachmentID = null;
                    for (int j = 0; j < p_objChilkatMail.NumAttachments; j++)
                    {
                        try
                        {
                            string strFilename = p_objChilkatMail.GetAttachmentFilename(j);
                            byte[] bytes = p_objChilkatMail.GetAttachmentData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = p_objChilkatMail.GetAttachmentContentID(j);
                            oAttachment.Hidden = false;
                            oAttachmentID = new AttachmentID();
                            // Rows are matched on the parent mail id, the embedded message's
                            // position (Index1) and the part's position inside it (Index2); e.g.
                            // the second attachment of the first embedded message uses Index1=0
                            // and Index2=1. Concatenating the enum inserts its member name, which
                            // matches the name stored below.
                            DataRow[] pAttDataRow = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(p_strParentmailId) + "' AND AttachmentType ='" +
                                AttachmentType.EMBEBED_NORMAL + "' AND Index1=" + p_iAttachIndex + " AND Index2 =" + (j));
                            if (pAttDataRow.Length > 0)
                            {
                                oAttachmentID.m_strAttachmentID = (string)pAttDataRow[0][1];
                            }
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = p_objMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            p_objMail.Attachments.Add(oAttachment);
                            // When recording, the attachment id stored is whatever the lookup
                            // above assigned, if anything.
                            if (p_isAddToDT)
                            {
                                DataRow pAttRow = m_attachmentDTObj.NewRow();
                                // Column layout used by every row: 0 parent mail id, 1 attachment
                                // id, 2 source file path, 3 type name, 4 Index1, 5 Index2.
                                pAttRow[0] = p_strParentmailId;
                                pAttRow[1] = oAttachment.Attachment_ID.m_strAttachmentID;
                                pAttRow[2] = p_strMailPath;
                                pAttRow[3] = AttachmentType.EMBEBED_NORMAL.ToString();
                                pAttRow[4] = p_iAttachIndex;
                                pAttRow[5] = j;
                                m_attachmentDTObj.Rows.Add(pAttRow);
                            }
                        }
                        catch (Exception exp)
                        {
                            // One failing part is logged and the others are still recorded.
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", exp);
                        }
                    }
                }
                // If there are Inline_Attachment files
                if (p_objChilkatMail.NumRelatedItems > 0)
                {
                    Attachment oAttachment = null;
                    AttachmentID oAttachmentID = null;
                    for (int j = 0; j < p_objChilkatMail.NumRelatedItems; j++)
                    {
                        try
                        {
                            string strFilename = p_objChilkatMail.GetRelatedFilename(j);
                            byte[] bytes = p_objChilkatMail.GetRelatedData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = p_objChilkatMail.GetRelatedContentID(j);
                            oAttachment.Hidden = true;
                            oAttachmentID = new AttachmentID();
                            // Same lookup for related parts, keyed by the EMBEBED_INLINE type
                            // name.
                            DataRow[] pAttDataRow = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(p_strParentmailId) + "' AND AttachmentType ='" +
                                AttachmentType.EMBEBED_INLINE + "' AND Index1=" + p_iAttachIndex + " AND Index2 =" + (j));
                            if (pAttDataRow.Length > 0)
                            {
                                oAttachmentID.m_strAttachmentID = (string)pAttDataRow[0][1];
                            }
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = p_objMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            p_objMail.Attachments.Add(oAttachment);
                            if (p_isAddToDT)
                            {
                                DataRow pAttRow = m_attachmentDTObj.NewRow();
                                pAttRow[0] = p_strParentmailId;
                                pAttRow[1] = oAttachment.Attachment_ID.m_strAttachmentID;
                                pAttRow[2] = p_strMailPath;
                                pAttRow[3] = AttachmentType.EMBEBED_INLINE.ToString();
                                pAttRow[4] = p_iAttachIndex;
                                pAttRow[5] = j;
                                m_attachmentDTObj.Rows.Add(pAttRow);
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", exp);
                        }
                    }
                }
            }
            catch (System.Exception exp)
            {
                // An error outside the per-part loops leaves the mail partly filled.
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", exp);
            }
        }
        /// <summary>
        /// Escapes a value used inside a quoted DataTable filter expression.
        /// </summary>
        /// <param name="p_strValue">string</param>
        /// <returns>string</returns>
        private static string EscapeFilterValue(string p_strValue)
        {
            // Doubles each single quote so the value can sit inside quotes in a DataTable filter;
            // e.g. a'b becomes a''b, and null becomes an empty string.
            return (p_strValue ?? string.Empty).Replace("'", "''");
        }
        /// <summary>
        /// Gets all the mail boxes of the given Mail Store.
        /// </summary>
        /// <returns>uint</returns>
        public uint GetAllMailBoxes()
        {
            // Only one mailbox exists per reader; 1 is returned only when it has been created and
            // a handler is attached to receive it.
            if (m_Mailbox != null && eGetMailbox != null)
            {
                eGetMailbox(m_Mailbox);

                return 1;
            }
            return 0;

        }
        /// <summary>
        /// Gets all the Folders of the given Mail Store.
        /// </summary>
        /// <returns>uint</returns>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            // Replays the folders registered by the scan or restored from a saved file, raising
            // eGetFolder for each and returning how many there were.
            m_objMSGAnalyserReaderLogger.LogInformation("In GetAllFolders Method.");
            uint iFolderCount = 0;
            TORTEZA.SysMessagingItems.Folder dummyFolder = null;
            // The mailbox id only has to be non-null with non-empty parts; every registered folder
            // is reported regardless of which mailbox it names.
            if (p_objMailBoxId == null) return 0;
            if (string.IsNullOrEmpty(p_objMailBoxId.m_strMailboxID)) return 0;
            if (string.IsNullOrEmpty(p_objMailBoxId.m_strReaderID)) return 0;
            // Returns 0 when no scan or restore has filled the dictionary.
            if (m_ScannedFolders == null || m_ScannedFolders.Count == 0) return 0;
            try
            {
                foreach (string key in m_ScannedFolders.Keys)
                {
                    dummyFolder = m_ScannedFolders[key].folder;
                    if (eGetFolder != null)
                        eGetFolder(dummyFolder);
                    // Counted whether or not a handler is attached.
                    iFolderCount++;
                }
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetAllFolders", exp);
            }
            m_objMSGAnalyserReaderLogger.LogInformation("In GetAllFolders Method.");
            dummyFolder = null;

            return iFolderCount;
        }
        /// <summary>
        /// GetReaderSubType()
        /// </summary>
        /// <returns>string</returns>
        public string GetReaderSubType()
        {
            // MSG readers report no sub-type, so callers always receive an empty string.
            var empty = string.Empty;
            return empty;
        }
        /// <summary>
        /// Serialize()
        /// </summary>
        /// <param name="p_strSerialiseFilePath"></param>
        /// <returns></returns>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            // Writes the reader guid, source path, destination path, scanned folders and mailbox
            // in that order; DeSerialize reads them back in the same order, so both must change
            // together.
            System.IO.Stream s = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter streamFormatter = null;
            string strSerialiseFilePath = null;
            try
            {                
                // A pending stop request prevents saving and returns false.
                if (m_bStopProcess)
                    return false;
                streamFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                strSerialiseFilePath = p_strSerialiseFilePath;
                // FileMode.Create overwrites an existing file at the path.
                s = System.IO.File.Open(strSerialiseFilePath, System.IO.FileMode.Create);
                streamFormatter.Serialize(s, this.m_ReaderGuid);
                streamFormatter.Serialize(s, this.m_strMSGFolderPathForMSG);
                streamFormatter.Serialize(s, this.m_DestFolderPath);
                // Holds every folder's disk path, display path and mail-id-to-file map, which is
                // what lets a restored reader resolve ids from the earlier scan.
                streamFormatter.Serialize(s, this.m_ScannedFolders);
                streamFormatter.Serialize(s, this.m_Mailbox);
                return true;
            }
            catch (System.Exception EXP)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "Serialize", EXP);
            }
            finally
            {
                // The stream is closed even after a failure, so a partly written file can remain
                // on disk.
                if (s != null)
                    s.Close();
                s = null;
            }
            return false;
        }

        /// <summary>
        /// DESC : Deserialises the object from the give file path.
        /// </summary>
        /// <param name="p_strDeSerialiseFilePath">string</param>
        /// <returns>boolean</returns>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            // Restores the state written by Serialize, reading the values in the same order;
            // returns false when the file is missing or any read fails.
            string ctionName = "DeSerialize";
            System.IO.FileStream FSAnalyser = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter StreamFormatter = null;
            string p_destPath = null;
            try
            {
                m_objMSGAnalyserReaderLogger.LogInformation("In DeSerialize Method.");
                StreamFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // Only the types Serialize saves: the Guid, the scanned folders and the Mailbox, with the types of
                // their fields.
                StreamFormatter.Binder = new CommonUtility.TypeListBinder(typeof(Guid), typeof(Dictionary<string, FolderItems>),
                    typeof(KeyValuePair<string, FolderItems>), typeof(KeyValuePair<string, FolderItems>[]), typeof(FolderItems), typeof(Dictionary<string, string>),
                    typeof(KeyValuePair<string, string>), typeof(KeyValuePair<string, string>[]), EqualityComparer<string>.Default.GetType(), typeof(Mailbox),
                    typeof(MailboxID), typeof(TORTEZA.SysMessagingItems.Folder), typeof(FolderID), typeof(FolderType));
                // Checked after the formatter is set up and before anything is opened; a missing
                // file changes no state.
                if (!System.IO.File.Exists(p_strDeSerialiseFilePath))
                    return false;
                FSAnalyser = System.IO.File.Open(p_strDeSerialiseFilePath, System.IO.FileMode.Open);
                this.m_ReaderGuid = (System.Guid)StreamFormatter.Deserialize(FSAnalyser);
                this.m_strMSGFolderPathForMSG = (string)StreamFormatter.Deserialize(FSAnalyser);
                // The stored destination goes to a local first, because a destination already set
                // on this reader takes priority.
                p_destPath = (string)StreamFormatter.Deserialize(FSAnalyser);
                this.m_ScannedFolders = (Dictionary<string, FolderItems>)StreamFormatter.Deserialize(FSAnalyser);
                this.m_Mailbox = (Mailbox)StreamFormatter.Deserialize(FSAnalyser);
                // The mailbox id is taken from the restored mailbox so mail and folder ids built
                // afterwards match those from the saved scan.
                if (m_Mailbox != null)
                {
                    m_mailBoxId = m_Mailbox.m_objMailboxID;
                }
                // An empty current destination is filled from the file; a non-empty one is kept.
                if (string.IsNullOrEmpty(m_DestFolderPath))
                    m_DestFolderPath = p_destPath;
                return true;
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, ctionName, exp);
                // Fields read before the failure stay assigned.
                return false;
            }
            finally
            {
                // Close the analyser File Stream.
                if (FSAnalyser != null)
                    FSAnalyser.Close();
                FSAnalyser = null;
                StreamFormatter = null;
                p_destPath = null;
            }
        }
        #endregion IReader2

        #endregion "Methods"
        /// <summary>
        /// Gets the specified list of messages from the given MailIds for the Mailbox.
        /// </summary>
        /// <param name="p_objGetParams">GetParams</param>
        /// <param name="p_objMailId">MailId</param>
        /// <returns>uint</returns>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            // Counts only mails actually raised through eGetMail, so with no handler the result is
            // 0 even when mails are found.
            uint iMailsCount = 0;
            Mail oMail;
            foreach (MailID p_objMailID in p_objMailId)
            {
                // This GetMail overload applies the object filter, so rejected mails come back
                // null and are neither raised nor counted.
                oMail = this.GetMail(p_objGetParams, p_objMailID);
                if (oMail != null)
                    if (eGetMail != null)
                    {
                        eGetMail(oMail);
                        iMailsCount++;
                    }
            }
            return iMailsCount;
        }
        /// <summary>
        /// Gets the specified list of messages from the given MailIds; each one found is raised through eGetMail.
        /// </summary>
        /// <param name="p_objMailIds">MailID[]</param>
        /// <returns>uint</returns>
        public uint GetMailList(MailID[] p_objMailIds)
        {
            // Counts every mail found, whether or not a handler is attached, unlike the overload
            // taking GetParams.
            uint iMailsCount = 0;
            Mail oMail;
            foreach (MailID p_objMailID in p_objMailIds)
            {
                oMail = this.GetMail(p_objMailID);
                if (oMail != null)
                {
                    iMailsCount++;
                    if (eGetMail != null)
                        eGetMail(oMail);
                }
            }
            return iMailsCount;
        }
        /// <summary>
        /// Gets the attachments of the given AttachmentIds; each one found is raised through eGetAttachment.
        /// </summary>
        /// <param name="p_objAttachmentIds">AttachmentID[]</param>
        /// <returns>uint</returns>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            // Each id reparses its owning mail in attachment-only mode; ids that do not resolve
            // are skipped and not counted.
            uint iAttachmentsCount = 0;
            Attachment oAttachment;
            foreach (AttachmentID p_objAttachmentID in p_objAttachmentIds)
            {
                oAttachment = this.GetAttachment(p_objAttachmentID);
                if (oAttachment != null)
                {
                    iAttachmentsCount++;
                    if (eGetAttachment != null)
                        eGetAttachment(oAttachment);
                }
            }
            return iAttachmentsCount;
        }
        /// <summary>
        /// Only mail items come from .msg folders; this and the other contact, distribution list,
        /// calendar, note, task and journal members all throw NotSupportedException.
        /// </summary>
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            throw new NotSupportedException();
        }
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            throw new NotSupportedException();
        }
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            throw new NotSupportedException();
        }
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            throw new NotSupportedException();
        }
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            throw new NotSupportedException();
        }
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotSupportedException();
        }
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotSupportedException();
        }
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            throw new NotSupportedException();
        }
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            throw new NotSupportedException();
        }
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            throw new NotSupportedException();
        }
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            throw new NotSupportedException();
        }
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Gets all the mails of the given folder.
        /// </summary>
        /// <param name="p_objGetParams">GetParams</param>
        /// <param name="p_objFolderIds">FolderID</param>
        /// <returns>uint</returns>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            // Synchronous folder read that returns the count to the caller instead of queuing work
            // on the thread pool.
            Folder oFolder = null;
            Mail oDocument = null;

            // A set m_StopFlag is cleared and this call returns 0 without reading, so exactly one
            // call is skipped.
            if (m_StopFlag == true) { m_StopFlag = false; return 0; }
            uint iTotalMails = 0;

            try
            {
                
                // For MessageId the directory's files are parsed directly; no entry is registered
                // in m_ScannedFolders, no stop check runs and no completion event is raised on
                // this branch.
                if (p_objFolderIds is MessageId)                
                {
                    MessageId objFolder = p_objFolderIds as MessageId;                    
                    
                    string FolderPath = objFolder.m_strFolderPath;
                    if (Directory.Exists(FolderPath))
                    {
                        string[] pAllMsgFilesPath = Directory.GetFiles(FolderPath, "*.msg");
                        // The count is the number of files found, not the number parsed.
                        iTotalMails = (uint)pAllMsgFilesPath.Length;
                        for (int j = 0; j < pAllMsgFilesPath.Length; j++)
                        {
                            try
                            {
                                // The raw folder id is used as the mail's folder path, and
                                // eGetMail is raised from inside getMailObj.
                                oDocument = getMailObj(pAllMsgFilesPath[j], p_objFolderIds.m_strFolderID, true);
                            }
                            catch (System.Exception exp2)
                            {
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", exp2.Message);
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", exp2.StackTrace);
                                continue;
                            }
                        }
                    }
                }
                else
                {
                    // Scanned folders are replayed and then reported through
                    // eFolderItemsCompletion.
                    iTotalMails = (uint)GetScannedFolderItems(p_objFolderIds);
                    if (eFolderItemsCompletion != null)
                    {
                        ClsFolderCompletion p_objClsFldrComp = new ClsFolderCompletion();
                        p_objClsFldrComp.m_objFolderID = p_objFolderIds;
                        p_objClsFldrComp.m_uiFolderItemsCnt = iTotalMails;
                        eFolderItemsCompletion(p_objClsFldrComp);
                    }
                }
            }
            catch (System.Exception Exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", Exp.Message);
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "GetFolderItems", Exp.StackTrace);
            }
            finally
            {
                // Set all object to null value.
                if (oFolder != null)
                    oFolder = null;
                if (oDocument != null)
                    oDocument = null;
            }
            // 0 when the folder was unknown, the directory was missing, or an error occurred.
            return iTotalMails;
        }
        #endregion Methods

        #region IReader

        /// <summary>
        /// Gets the specified Mail from the given MailId for the Mailbox.
        /// </summary>
        /// <param name="p_objGetParams">GetParams</param>
        /// <param name="p_objMailId">MailId</param>
        /// <returns>Mail</returns>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            // Resolves the mail through ProcessMail, then applies the object filter from the
            // parameters when one is given.
            Mail p_MailObj=ProcessMail(p_objMailId, p_objGetParams);
            SysReader2Helper.SysReader2CommanMethods p_objSysReader2CommanMethods =null;
            if (p_MailObj != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null)
            {
                try
                {
                    // In IMAGE mode the .eml made during parsing is deleted, while the mail keeps
                    // the now stale path.
                    if (p_objGetParams.EnumMode == Mode.IMAGE)
                    {
                        if (System.IO.File.Exists(p_MailObj.m_strEMLFilePath))
                        {
                            System.IO.File.Delete(p_MailObj.m_strEMLFilePath);
                        }
                    }
                    p_objSysReader2CommanMethods = new SysReader2Helper.SysReader2CommanMethods();
                    // applyFilter sets this to false to reject the mail, and a rejected mail
                    // returns null.
                    bool blnApply = true;
                    // An exception in the filter is swallowed, and the mail is returned
                    // unfiltered.
                    p_objSysReader2CommanMethods.applyFilter(ref blnApply, p_objGetParams, p_MailObj, SysReader2Helper.MailItemType.MAIL);
                    if (!blnApply)
                        return null;
                }
                catch (Exception)
                {
                }
            }
            return p_MailObj;
        }

        /// <summary>
        /// This private method scans folders items on the folder on the folder id given which has the files in MSGFilepath
        /// </summary>
        /// <param name="p_strFolderPath">string</param>
        /// <param name="p_objFolderId">FolderId</param>
        private void ScanFolderItems(string p_strFolderPath, FolderID p_objFolderId)
        {
            // Parses each .eml file in a directory, raises MailFound for each mail, records its id
            // and path in a table stored per folder id, and then raises eFolderItemCompletion with
            // the count.
            ClsFolderCompletion p_objClsFldrComp = null;
            uint p_uiFolderItemCnt = 0;
            System.Data.DataTable dt = null;
            try
            {
                dt = new System.Data.DataTable();
                dt.Columns.Add("MailId", typeof(string));
                dt.Columns.Add("MailPath", typeof(string));
                string[] strFilePaths = null;
                // Only .eml files directly in the folder are read; subdirectories are not visited.
                strFilePaths = Directory.GetFiles(p_strFolderPath, "*.eml");
                if (strFilePaths != null && strFilePaths.Length > 0)
                {
                    Mail oMail = null;
                    for (int iFileCounter = 0; iFileCounter < strFilePaths.Length; iFileCounter++)
                    {
                        try
                        {
                            oMail = null;
                            // The overload that records attachment rows is used, so later
                            // on-demand reads can find the same attachment ids.
                            this.SetMailProperty(ref oMail, p_objFolderId, strFilePaths[iFileCounter]);
                            if (oMail != null)
                            {
                                DataRow dr = dt.NewRow();
                                dr[0] = oMail.m_objMailID.m_strMailID;
                                dr[1] = strFilePaths[iFileCounter];
                                dt.Rows.Add(dr);
                                if (MailFound != null)
                                    MailFound(oMail);
                                p_uiFolderItemCnt = p_uiFolderItemCnt + 1;
                                // m_iEmlFound is a running total across every folder scanned by
                                // this reader.
                                this.m_iEmlFound = this.m_iEmlFound + 1;
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
                // A second scan of the same folder id throws here; the outer catch then ends the
                // method before the completion event.
                this.m_FolderId_DTMailId_MailPath.Add(p_objFolderId.m_strFolderID, dt);
                // This is the class's own completion event, separate from eFolderItemsCompletion
                // used by GetFolderItems.
                if (this.eFolderItemCompletion != null)
                {
                    p_objClsFldrComp = new ClsFolderCompletion();
                    p_objClsFldrComp.m_objFolderID = p_objFolderId;
                    p_objClsFldrComp.m_uiFolderItemsCnt = p_uiFolderItemCnt;
                    eFolderItemCompletion(p_objClsFldrComp);
                }
            }
            catch (System.Exception) { }
        }
        /// <summary>
        /// SetMailProperty method sets Mail properties from given .eml file path.
        /// </summary>
        /// <param name="p_objMail">Mail</param>
        /// <param name="p_objFolderId">FolderId</param>
        /// <param name="p_strMailPath">string</param>
        private void SetMailProperty(ref Mail p_objMail, FolderID p_objFolderId, string p_strMailPath)
        {
            // Scan-time parse of an .eml into a new Mail with a random id; every attachment,
            // related part and attached message gets a fresh guid id and a row in
            // m_attachmentDTObj, so the on-demand SetMailProperty can return the same ids.
            Mail oMail = null;
            string strTempMailPath = "";
            Chilkat.Email chilkatMail = null;
            try
            {
                chilkatMail = new Chilkat.Email();
                bool bLoaded = chilkatMail.LoadEml(p_strMailPath);
                if (bLoaded)
                {
                    oMail = new Mail();
                    oMail.m_objIPMClassType = IPMClassType.MAIL;
                    // For On demand Get Mail
                    MailID oMailId = new MailID();
                    oMailId.m_objFolderID = p_objFolderId;
                    // The random id doubles as the generic id, which the on-demand reads look up
                    // in the attachment rows.
                    oMailId.m_strMailID = System.Guid.NewGuid().ToString();
                    oMailId.m_strGenericID = oMailId.m_strMailID;
                    oMail.m_objMailID = oMailId;
                    // A random name under m_DestFolderPath, so a copy does not clash with an
                    // existing file.
                    strTempMailPath =  m_DestFolderPath +"\\" + System.Guid.NewGuid().ToString() + ".eml";
                    oMail.m_strEMLFilePath = strTempMailPath;
                    // If the copy throws, the outer catch runs before p_objMail is assigned, and
                    // the caller sees null and skips the file.
                    if (m_bCreateMsg)
                    {
                        System.IO.File.Copy(p_strMailPath, strTempMailPath);
                    }
                    oMail.Size = chilkatMail.Size;
                    if (chilkatMail.HasHtmlBody())
                        oMail.HTMLBody = chilkatMail.GetHtmlBody();
                    if (chilkatMail.HasPlainTextBody())
                        oMail.Body = chilkatMail.GetPlainTextBody();
                    if (chilkatMail.Subject != null)
                    {
                        oMail.Subject = chilkatMail.Subject;
                        oMail.ConversationTopic = chilkatMail.Subject;

                    }
                    else
                    {
                        oMail.Subject = "";
                        oMail.ConversationTopic = "";
                    }
                    oMail.SenderEmailAddress = chilkatMail.From;
                    oMail.SenderName = chilkatMail.FromName;
                    if (chilkatMail.NumTo > 0)
                    {
                        string strTo = "";
                        for (int j = 0; j < chilkatMail.NumTo; j++)
                        {
                            strTo += chilkatMail.GetTo(j) + "; ";
                        }
                        // Recipients are joined with "; " and trimmed, as in
                        // setMailPropertyByChilkatMail.
                        strTo = strTo.Trim(' ');
                        strTo = strTo.TrimEnd(';');
                        oMail.To = strTo;
                    }
                    if (chilkatMail.NumCC > 0)
                    {
                        string strCc = "";
                        for (int j = 0; j < chilkatMail.NumCC; j++)
                        {
                            strCc += chilkatMail.GetCC(j) + "; ";
                        }
                        strCc = strCc.Trim(' ');
                        strCc = strCc.TrimEnd(';');
                        oMail.CC = strCc;
                    }
                    if (chilkatMail.NumBcc > 0)
                    {
                        string strBcc = "";
                        for (int j = 0; j < chilkatMail.NumBcc; j++)
                        {
                            strBcc += chilkatMail.GetBcc(j) + "; ";
                        }
                        strBcc = strBcc.Trim(' ');
                        strBcc = strBcc.TrimEnd(';');
                        oMail.BCC = strBcc;
                    }
                    oMail.ReplyTo = chilkatMail.ReplyTo;
                    oMail.CreationTime = chilkatMail.LocalDate;
                    oMail.SentOn = chilkatMail.LocalDate;
                    oMail.ReceivedDateTime = chilkatMail.LocalDate;
                    //If there are Attachment Files
                    oMail.Attachments = new ArrayList();
                    if (chilkatMail.NumAttachments > 0)
                    {
                        Attachment oAttachment = null;
                        AttachmentID oAttachmentID = null;
                        for (int j = 0; j < chilkatMail.NumAttachments; j++)
                        {
                            string strFilename = chilkatMail.GetAttachmentFilename(j);
                            byte[] bytes = chilkatMail.GetAttachmentData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = chilkatMail.GetAttachmentContentID(j);
                            oAttachment.Hidden = false;
                            oAttachmentID = new AttachmentID();
                            // Each part gets a new guid id, which is stored in the row below.
                            oAttachmentID.m_strAttachmentID = System.Guid.NewGuid().ToString();
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = oMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            oMail.Attachments.Add(oAttachment);
                            DataRow pAttRow = m_attachmentDTObj.NewRow();
                            pAttRow[0] = oMail.m_objMailID.m_strMailID;
                            pAttRow[1] = oAttachment.Attachment_ID.m_strAttachmentID;
                            pAttRow[2] = p_strMailPath;
                            pAttRow[3] = AttachmentType.NORMAL.ToString();
                            pAttRow[4] = j;
                            // -1 in Index2 marks a part that belongs to the top-level message
                            // rather than to an embedded one.
                            pAttRow[5] = -1;
                            m_attachmentDTObj.Rows.Add(pAttRow);
                        }
                    }
                    //If there are Inline_Attachment files
                    if (chilkatMail.NumRelatedItems > 0)
                    {
                        Attachment oAttachment = null;
                        AttachmentID oAttachmentID = null;
                        for (int j = 0; j < chilkatMail.NumRelatedItems; j++)
                        {
                            string strFilename = chilkatMail.GetRelatedFilename(j);
                            byte[] bytes = chilkatMail.GetRelatedData(j);
                            oAttachment = new Attachment();
                            oAttachment.FileName = strFilename;
                            oAttachment.Extension = System.IO.Path.GetExtension(strFilename);
                            oAttachment.AsArray = bytes;
                            oAttachment.FileSize = bytes.Length;
                            oAttachment.DisplayName = strFilename;
                            oAttachment.ContentID = chilkatMail.GetRelatedContentID(j);
                            oAttachment.Hidden = true;
                            oAttachmentID = new AttachmentID();
                            oAttachmentID.m_strAttachmentID = System.Guid.NewGuid().ToString();
                            oAttachmentID.m_objItemType = IPMClassType.MAIL;
                            oAttachmentID.m_objItemID = oMail.m_objMailID;
                            oAttachment.Attachment_ID = oAttachmentID;
                            oMail.Attachments.Add(oAttachment);
                            DataRow pAttRow = m_attachmentDTObj.NewRow();
                            pAttRow[0] = oMail.m_objMailID.m_strMailID;
                            pAttRow[1] = oAttachment.Attachment_ID.m_strAttachmentID;
                            pAttRow[2] = p_strMailPath;
                            pAttRow[3] = AttachmentType.INLINE.ToString();
                            // Related parts are numbered separately from regular attachments, so
                            // both sequences start at 0.
                            pAttRow[4] = j;
                            pAttRow[5] = -1;
                            m_attachmentDTObj.Rows.Add(pAttRow);
                        }
                    }
                    //Attachment Messages If Any
                    if (chilkatMail.NumAttachedMessages > 0)
                    {
                        Chilkat.Email chilAttachMail = null;
                        Mail attachMail = null;
                        MailID attachMailID = null;
                        Attachment attachment = null;
                        AttachmentID attachmentID = null;
                        for (int j = 0; j < chilkatMail.NumAttachedMessages; j++)
                        {
                            try
                            {
                                chilAttachMail = chilkatMail.GetAttachedMessage(j);
                                if (chilAttachMail != null)
                                {
                                    attachMail = new Mail();
                                    attachMailID = new MailID();
                                    attachMailID.m_objFolderID = p_objFolderId;
                                    attachMailID.m_strMailID = System.Guid.NewGuid().ToString();
                                    attachMailID.m_strGenericID = attachMailID.m_strMailID;
                                    attachMail.m_objMailID = attachMailID;
                                    // True makes SetEmbededMsgProperty add rows for the embedded
                                    // message's own parts under this mail's id and position j.
                                    SetEmbededMsgProperty(ref attachMail, chilAttachMail, oMail.m_objMailID.m_strMailID, p_strMailPath, j, true);
                                    attachment = new Attachment();
                                    attachment.EmbeddedMessage = attachMail;
                                    attachment.IsEmbeded = true;
                                    attachmentID = new AttachmentID();
                                    attachmentID.m_strAttachmentID = System.Guid.NewGuid().ToString();
                                    attachmentID.m_objItemType = IPMClassType.MAIL;
                                    attachmentID.m_objItemID = oMail.m_objMailID;
                                    attachment.Attachment_ID = attachmentID;
                                    oMail.Attachments.Add(attachment);
                                    DataRow pAttRow = m_attachmentDTObj.NewRow();
                                    pAttRow[0] = oMail.m_objMailID.m_strMailID;
                                    pAttRow[1] = attachment.Attachment_ID.m_strAttachmentID;
                                    pAttRow[2] = p_strMailPath;
                                    pAttRow[3] = AttachmentType.EMBEBED.ToString();
                                    pAttRow[4] = j;
                                    pAttRow[5] = -1;
                                    m_attachmentDTObj.Rows.Add(pAttRow);
                                }
                            }
                            catch (System.Exception exp)
                            {
                                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetMailProperty", exp);
                            }
                        }
                    }

                }
                // Null when Chilkat could not load the file, which ScanFolderItems treats as a
                // skipped mail.
                p_objMail = oMail;
            }
            catch (System.Exception exp)
            {
                m_objMSGAnalyserReaderLogger.LogError(CLASS_NAME, "SetMailProperty", exp);
            }
        }

        #endregion IReader

        #region Class Members
        /// <summary>
        /// Enums for attahment types
        /// </summary>
        private enum AttachmentType
        {
            /// <summary>
            /// Stored by name through ToString in the type column and matched by name in the
            /// DataTable filters, so renaming a member changes both the stored text and every
            /// lookup.
            /// </summary>
            NORMAL = 0,
            INLINE = 1,
            EMBEBED = 2,
            EMBEBED_NORMAL = 3,
            EMBEBED_INLINE = 4,
        }
        #endregion
    }
    #endregion MSGReader Class
}

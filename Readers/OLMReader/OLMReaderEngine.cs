/*
 * Wraps a ZipFile object that reads an OLM archive and serves it through the IOLMReader, IReader2
 * and IReader interfaces, passing the items it finds on to this class's own events. A constructor
 * checks a fixed key, records the source and destination paths, and then either builds a Mailbox
 * for the source or restores saved state through DeSerialize. Scan or DeSerialize must run first,
 * because they create the ZipFile that the Get, Serialize, Reset and StopProcess calls use. Before
 * that, those calls hit a null ZipFile. Reset then stays silent, while the others log the error
 * and return null, zero or false. StopProcess raises the ZipFile's stop flag and creates a
 * ManualResetEvent, which the guarded calls signal once their ZipFile call returns with the flag
 * still raised.
 */
using System.Runtime.CompilerServices;
#region Using Directives
using System;
using System.IO;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using System.Threading;
using TORTEZA.Reader.Reader2;
using TORTEZA.Reader;
using TORTEZA.SysReader2Helper;
using Logger;
#endregion

namespace TORTEZA.OLMReader
{
    #region Internal Classes
    /// <summary>
    /// One instance serves one archive at a time. m_objZipFile is replaced by each Scan or
    /// DeSerialize. The log context fields belong to the instance, while the logger they feed is
    /// static and shared.
    /// </summary>
    internal class OLMReaderEngine : IOLMReader, IReader2, IReader
    #endregion
    {
        #region Private Variables

        /// <summary>
        /// Path of the archive. Scan opens its ZipFile over it through m_strSrcFilePath.
        /// DeSerialize may overwrite it by ref with the source path stored in the serialized file.
        /// </summary>
        private string m_strSrcPath;
        /// <summary>
        /// Destination folder. Scan and DeSerialize copy it into the ZipFile's m_sPathToSave. The
        /// restore in DeSerialize may also refill it by ref.
        /// </summary>
        private string m_strDestPath;
        /// <summary>
        /// Path of a serialized state file. DeSerialize_old reads this field rather than its own
        /// argument.
        /// </summary>
        private string m_strDeSerialiseFilePath;
        /// <summary>
        /// Built only by constructors that get a non-empty source path, and left null otherwise.
        /// Scan still hands m_objMailbox to eGetMailbox and to the ZipFile, so subscribers can
        /// receive null.
        /// </summary>
        private MailboxID m_objMailBoxID;
        private Mailbox m_objMailbox;
        /// <summary>
        /// Used only by DeSerialize_old.
        /// </summary>
        private ZipReader m_objZipReader;
        /// <summary>
        /// Created afresh by each StopProcess call. The stop checks signal it with Set after a
        /// ZipFile call returns with the stop flag raised, which releases any code waiting on it.
        /// </summary>
        private ManualResetEvent m_objManualResetEvent;

        #endregion

        #region Events

        /// <summary>
        /// Raised by the private forwarding handlers below when the ZipFile raises the matching
        /// event. Each is tested for null before raising, so having no subscriber is allowed.
        /// </summary>
        public event MailboxFound eGetMailbox = null;
        public event FolderFound eGetFolder = null;
        public event MailFound eGetMail = null;
        public event AttachmentFound eGetAttachment = null;
        public event UpdatePercentage eGetPercentage = null;
        public event CalendarFound eventCalendarFound = null;
        public event ContactFound eventContactFound = null;
        public event TaskFound eventTaskFound = null;
        public event NoteFound eventNoteFound = null;
        public event JournalFound eventJournalFound = null;
        /// <summary>
        /// Raised by GetFolderItems after its ZipFile call, and also by FolderCompletion_Method
        /// when the ZipFile reports a completion.
        /// </summary>
        public event FolderItemsCompletion eFolderItemsCompletion = null;
        public event DistributionListFound eventDistListFound = null;
        #endregion

        #region Public Variables
        /// <summary>
        /// Static, so one logger is shared by every instance. Errors are logged under CLASS_NAME
        /// and whatever METHOD_NAME holds at that moment.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("TORTEZA.OLMReader");
        public string CLASS_NAME;
        /// <summary>
        /// Set at the start of most public methods to label log entries, and cleared in their
        /// finally blocks. There is one field per instance, so it holds the name from whichever
        /// call set it last.
        /// </summary>
        public string METHOD_NAME;
       
        #endregion

        #region Private Variables

        /// <summary>
        /// Created by Scan or DeSerialize. Every Get, Serialize, Reset and StopProcess call goes
        /// through it, and each of them throws on it while it is null; where a catch exists, that
        /// exception is caught.
        /// </summary>
        private ZipFile m_objZipFile;
        /// <summary>
        /// Backing field for m_ReaderGuid. Serialize and DeSerialize pass this field by ref, which
        /// a property cannot be, so the ZipFile can write the stored GUID straight into it.
        /// </summary>
        internal Guid m_GUID;

        #endregion

        #region Constructor

        /// <summary>
        /// Key-only constructor. After the key check it sets no paths, reader GUID or mailbox, so
        /// the paths must be set through m_strSrcFilePath and m_strDestFolderPath before Scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMReaderEngine(string p_strkey)
        {
            m_strSrcPath = string.Empty;
            m_strDestPath = string.Empty;
            m_strDeSerialiseFilePath = string.Empty;
            CLASS_NAME = "OLMReaderEngine Class";
            METHOD_NAME = string.Empty;

            // Every constructor shares this key check. A null or empty key throws
            // ArgumentNullException. Any other value that is not exactly the fixed GUID string
            // throws a plain Exception. The comparison is ordinal and case-sensitive, so the same
            // GUID written in a different letter case is rejected.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Constructor for OLMReaderEngine 
        /// </summary>
        ///<param name="p_strSourcePath">p_strSourcePath. Path of the file to read</param>
        ///<param name="p_strDestPath">p_strDestPath. Folder to save the extracted items</param>
        ///<param name="p_strkey">p_strkey. Key that allows creating the reader</param>
        ///<returns> OLMReaderEngine object</returns>
        /// <example> This example shows how to create object of OLMReaderEngine.
        /// <code>
        /// TORTEZA.OLMReader.OLMReaderEngine obj = new TORTEZA.OLMReader.OLMReaderEngine(spath,spath, p_strkey:"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}");
        /// </code>
        /// </example>
        public OLMReaderEngine(string p_strSourcePath, string p_strDestPath,string p_strkey)
        {
            m_strSrcPath = string.Empty;
            m_strDestPath = string.Empty;
            m_strDeSerialiseFilePath = string.Empty;
            CLASS_NAME = "OLMReaderEngine Class";
            METHOD_NAME = string.Empty;


            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }



            // Each instance gets a fresh reader GUID, and the mailbox ID pairs its string form
            // with a second fresh GUID for the source file. The mailbox name is the file name
            // without its extension, so a source of /mail/archive.olm gives archive. A null or
            // empty source path builds no mailbox, but the path is still stored.
            this.m_ReaderGuid = System.Guid.NewGuid();
            if (!string.IsNullOrEmpty(p_strSourcePath))
            {
                string strSourcePath = System.IO.Path.GetFileNameWithoutExtension(p_strSourcePath);
                string strSrcFileGuid = System.Guid.NewGuid().ToString();
                m_objMailBoxID = new MailboxID(m_ReaderGuid.ToString(), strSrcFileGuid);
                m_objMailbox = new Mailbox(m_objMailBoxID, strSourcePath);
            }
            m_strSrcPath = p_strSourcePath;
            m_strDestPath = p_strDestPath;

        }

        /// <summary>
        /// Works the same as the three-argument constructor. p_strType is not read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMReaderEngine(string p_strSourcePath, string p_strDestPath, string p_strType, string p_strkey)
        {
            m_strSrcPath = string.Empty;
            m_strDestPath = string.Empty;
            m_strDeSerialiseFilePath = string.Empty;
            CLASS_NAME = "OLMReaderEngine Class";
            METHOD_NAME = string.Empty;


            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }
            this.m_ReaderGuid = System.Guid.NewGuid();
            if (!string.IsNullOrEmpty(p_strSourcePath))
            {
                string strSourcePath = System.IO.Path.GetFileNameWithoutExtension(p_strSourcePath);
                string strSrcFileGuid = System.Guid.NewGuid().ToString();
                m_objMailBoxID = new MailboxID(m_ReaderGuid.ToString(), strSrcFileGuid);
                m_objMailbox = new Mailbox(m_objMailBoxID, strSourcePath);
            }
            m_strSrcPath = p_strSourcePath;
            m_strDestPath = p_strDestPath;
        }

        /// <summary>
        /// Restores a reader from a serialized file. The paths come from the parameter object, and
        /// DeSerialize may then replace the source, the destination and the reader GUID with the
        /// stored ones. No fresh GUID or Mailbox is made here, and a null parameter object throws
        /// NullReferenceException out of the constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMReaderEngine(DeSerialiseParams p_ObjDeSerialiseFilePath, string p_strkey)
        {
            m_strSrcPath = string.Empty;
            m_strDestPath = string.Empty;
            m_strDeSerialiseFilePath = string.Empty;
            CLASS_NAME = "OLMReaderEngine Class";
            METHOD_NAME = string.Empty;


            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }

            m_strSrcPath = p_ObjDeSerialiseFilePath.m_strSourcePath;
            m_strDestPath = p_ObjDeSerialiseFilePath.m_strDestinationPath;
            m_strDeSerialiseFilePath = p_ObjDeSerialiseFilePath.m_strDeserialiseFilePath;

            // DeSerialize catches its own errors and its boolean result is discarded here. A
            // failed restore therefore does not stop construction and shows up only in the log.
            DeSerialize(p_ObjDeSerialiseFilePath.m_strDeserialiseFilePath);
        }

        /// <summary>
        /// Builds a mailbox in the same way as the path constructors. Then, if the parameter object
        /// carries a serialized file path, it restores from that file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OLMReaderEngine(TORTEZA.MailExaminerCommon.CreateParam p_objCreateInstaceParam, string p_strkey)
        {
            m_strSrcPath = string.Empty;
            m_strDestPath = string.Empty;
            m_strDeSerialiseFilePath = string.Empty;
            CLASS_NAME = "OLMReaderEngine Class";
            METHOD_NAME = string.Empty;


            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            else if ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey) == false)
            {
                throw new Exception();
            }
            this.m_ReaderGuid = System.Guid.NewGuid();
            if (!string.IsNullOrEmpty(p_objCreateInstaceParam.m_strSourcePath))
            {
                string strSourcePath = System.IO.Path.GetFileNameWithoutExtension(p_objCreateInstaceParam.m_strSourcePath);
                string strSrcFileGuid = System.Guid.NewGuid().ToString();
                m_objMailBoxID = new MailboxID(m_ReaderGuid.ToString(), strSrcFileGuid);
                m_objMailbox = new Mailbox(m_objMailBoxID, strSourcePath);
            }
            m_strSrcPath = p_objCreateInstaceParam.m_strSourcePath;
            m_strDestPath = p_objCreateInstaceParam.m_strDestinationPath;
            m_strDeSerialiseFilePath = p_objCreateInstaceParam.m_strDeSerialiseFilePath;
            // The restore runs after the mailbox ID was built. It may change m_GUID, while the
            // mailbox ID keeps the string of the GUID created above.
            if (string.IsNullOrEmpty(m_strDeSerialiseFilePath) == false)
            {
                DeSerialize(m_strDeSerialiseFilePath);
            }
        }

        #endregion

        #region Public Methods Implementation

        /// <summary>
        /// To handle the OLMReaderEngine reader guid
        /// </summary>
        public Guid m_ReaderGuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_GUID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_GUID = value; }
        }

        /// <summary>
        /// Passes the request to the ZipFile. On any exception, including a null m_objZipFile
        /// before Scan or DeSerialize, it logs and returns null. The Get methods below repeat this
        /// pattern: call the ZipFile, check the stop flag, catch and log, then clear METHOD_NAME.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Attachment GetAttachment(AttachmentID p_objAttachmentID)
        {

            METHOD_NAME = "GetAttachment";
            Attachment objAttachment = null;
            try
            {
                objAttachment = m_objZipFile.GetAttachment(p_objAttachmentID);

                #region stop process

                // The stop check follows the ZipFile call, so a stop raised mid-call is signalled
                // only after that call returns with whatever result it had. The flag stays raised
                // here, unlike in Scan.
                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objAttachment;
        }
        /// <summary>
        /// Returns the count the ZipFile reports, or 0 when it throws or no ZipFile exists yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {

            METHOD_NAME = "GetAttachmentFromAttachmentIds";
            uint uiAttachCount = 0;
            try
            {

                uiAttachCount = m_objZipFile.GetAttachmentsFromAttachmentIds(p_objAttachmentIds);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return uiAttachCount;
        }

        /// <summary>
        /// After the ZipFile returns, it raises eFolderItemsCompletion with the folder ID and that
        /// count, even when a stop was just signalled. If the ZipFile throws, the event is skipped
        /// and 0 is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFolderItems(FolderID p_objFolderIds)
        {
            METHOD_NAME = "GetFolderItems";
            uint iTotalItems = 0;

            ClsFolderCompletion objfolderCompletion = new ClsFolderCompletion();
            try
            {
                iTotalItems = m_objZipFile.GetFolderItems(p_objFolderIds);
                #region stop process
                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }
                #endregion

                objfolderCompletion.m_objFolderID = p_objFolderIds;
                objfolderCompletion.m_uiFolderItemsCnt = iTotalItems;
                if (eFolderItemsCompletion != null)
                {
                    eFolderItemsCompletion(objfolderCompletion);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }

            return iTotalItems;
        }

        /// <summary>
        /// Same flow as the other overload, except that the GetParams object is passed through to
        /// the ZipFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            METHOD_NAME = "GetFolderItems with GetParams object";
            uint iTotalItems = 0;

            ClsFolderCompletion objfolderCompletion = new ClsFolderCompletion();
            try
            {
                iTotalItems = m_objZipFile.GetFolderItems(p_objGetParams, p_objFolderIds);
                #region stop process
                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }
                #endregion

                objfolderCompletion.m_objFolderID = p_objFolderIds;
                objfolderCompletion.m_uiFolderItemsCnt = iTotalItems;
                if (eFolderItemsCompletion != null)
                {
                    eFolderItemsCompletion(objfolderCompletion);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }

            return iTotalItems;
        }

        /// <summary>
        /// Returns null if the ZipFile throws or no ZipFile has been created yet.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mail GetMail(MailID p_objMailId)
        {
            METHOD_NAME = "GetMail";
            Mail objMail = null;
            try
            {
                objMail = m_objZipFile.GetMail(p_objMailId);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objMail;
        }
        /// <summary>
        /// Same as the single-argument GetMail, with the GetParams object passed through to the
        /// ZipFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            METHOD_NAME = "GetMail with GetParams object";
            Mail objMail = null;
            try
            {
                objMail = m_objZipFile.GetMail(p_objGetParams, p_objMailId);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objMail;
        }

        /// <summary>
        /// Returns the count the ZipFile reports for the given IDs, or 0 when it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetMailList(MailID[] p_objMailId)
        {
            METHOD_NAME = "GetMailList";
            uint iMailCount = 0;
            try
            {

                iMailCount = m_objZipFile.GetMailList(p_objMailId);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return iMailCount;
        }
        /// <summary>
        /// Same as the single-argument GetMailList, with the GetParams object passed through.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            METHOD_NAME = "GetMailList with GetParams Object";
            uint iMailCount = 0;

            try
            {
                iMailCount = m_objZipFile.GetMailList(p_objGetParams, p_objMailId);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return iMailCount;
        }

        /// <summary>
        /// Unlike the Get methods, Scan has no catch. A COMMENTS_ONLY scan type throws
        /// NotSupportedException, and a null p_objScanParams throws at that first check. Any
        /// exception from the ZipFile reaches the caller with METHOD_NAME still set and the
        /// handlers still attached.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Scan(ScanParams p_objScanParams)
        {
            METHOD_NAME = "ReadZipEML";
            if (p_objScanParams.m_objScanType.Equals(ScanType.COMMENTS_ONLY))
            {
                throw new NotSupportedException();
            }

            // The mailbox is announced before the archive is opened. If the source path was empty
            // at construction, subscribers receive a null mailbox.
            if (eGetMailbox != null)
            {
                eGetMailbox(m_objMailbox);
            }

            // Each Scan replaces m_objZipFile, so later Get calls read from the archive of the
            // latest scan. The new ZipFile shares this reader's Mailbox object.
            m_objZipFile = new ZipFile(m_strSrcFilePath);
            m_objZipFile.m_objMailbox = m_objMailbox;

            // Handlers are attached before scan runs, so items found during the scan reach this
            // class's events. Which handlers are attached depends on the check list passed in; see
            // RegisterEvent.
            RegisterEvent(p_objScanParams.m_ObjScanObjectList, m_objZipFile);
            m_objZipFile.m_sPathToSave = m_strDestPath;
            bool bResult = m_objZipFile.scan(p_objScanParams);
            #region stop process

            // Scan lowers the stop flag before signalling, so the next operation on this ZipFile
            // starts without a pending stop.
            if (m_objZipFile.m_bStopProcess)
            {
                m_objZipFile.m_bStopProcess = false;
                m_objManualResetEvent.Set();
            }
            #endregion
            // Only the folder, percentage and mailbox handlers are removed. The mail, attachment,
            // calendar, contact, note, task and completion handlers stay on the ZipFile, so any of
            // those events it raises during later Get calls still reach this class's events.
            unRegisterEvent(ref m_objZipFile);
            METHOD_NAME = null;
            return bResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void unRegisterEvent(ref ZipFile m_objZipFile)
        {
            m_objZipFile.eFolder -= FolderFound_Method;
            m_objZipFile.ePecentage -= UpdatePercentageMethod;
            m_objZipFile.eGetMailBox -= GetMailboxMethod;
        }

        /// <summary>
        /// Removing each handler before adding it keeps at most one subscription from this class
        /// per event, however often registration runs on the same ZipFile. A null list, or one with
        /// bChkAll set, subscribes everything through registerAll.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterEvent(CheckItemType checkItemType, ZipFile m_objZipFile)
        {

            if (checkItemType == null)
            {
                registerAll(ref m_objZipFile);
            }

            else if (checkItemType.bChkAll == true)
            {
                registerAll(ref m_objZipFile);
                return;
            }
            else
            {
                // The folder, progress, mailbox and folder-completion handlers are attached
                // whatever item types are checked.
                m_objZipFile.eFolder -= FolderFound_Method;
                m_objZipFile.eFolder += FolderFound_Method;
                m_objZipFile.ePecentage -= UpdatePercentageMethod;
                m_objZipFile.ePecentage += UpdatePercentageMethod;
                m_objZipFile.eGetMailBox -= GetMailboxMethod;
                m_objZipFile.eGetMailBox += GetMailboxMethod;
                m_objZipFile.eGetFolderCompletion -= FolderCompletion_Method;
                m_objZipFile.eGetFolderCompletion += FolderCompletion_Method;
                // Attachments are forwarded only when mail is checked. For example, with only
                // bCkhContact set, the scan forwards folders, progress, mailbox, completions and
                // contacts, but no mail, attachments, calendar items, notes or tasks.
                if (checkItemType.bCkhMail == true)
                {
                    m_objZipFile.eMail -= MailFound_Method;
                    m_objZipFile.eMail += MailFound_Method;
                    m_objZipFile.eAttachment -= AttachmentFound_Method;
                    m_objZipFile.eAttachment += AttachmentFound_Method;
                }
                if (checkItemType.bCkhCalendar == true)
                {
                    m_objZipFile.eCalendar -= CalendarFound_Method;
                    m_objZipFile.eCalendar += CalendarFound_Method;
                }
                if (checkItemType.bCkhContact == true)
                {
                    m_objZipFile.eContact -= ContactFound_method;
                    m_objZipFile.eContact += ContactFound_method;
                }
                if (checkItemType.bCkhNote == true)
                {
                    m_objZipFile.eNote -= NoteFound_Method;
                    m_objZipFile.eNote += NoteFound_Method;
                }
                if (checkItemType.bCkhTask == true)
                {
                    m_objZipFile.eTask -= TaskFound_Method;
                    m_objZipFile.eTask += TaskFound_Method;
                }

            }
        }

        /// <summary>
        /// Attaches all ten handlers, removing each one first, so repeated calls never double a
        /// subscription. The parameter hides the field of the same name, and only the object's
        /// events are changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void registerAll(ref ZipFile m_objZipFile)
        {
            m_objZipFile.eMail -= MailFound_Method;
            m_objZipFile.eMail += MailFound_Method;
            m_objZipFile.eFolder -= FolderFound_Method;
            m_objZipFile.eFolder += FolderFound_Method;
            m_objZipFile.eAttachment -= AttachmentFound_Method;
            m_objZipFile.eAttachment += AttachmentFound_Method;
            m_objZipFile.eCalendar -= CalendarFound_Method;
            m_objZipFile.eCalendar += CalendarFound_Method;
            m_objZipFile.eContact -= ContactFound_method;
            m_objZipFile.eContact += ContactFound_method;
            m_objZipFile.eTask -= TaskFound_Method;
            m_objZipFile.eTask += TaskFound_Method;
            m_objZipFile.ePecentage -= UpdatePercentageMethod;
            m_objZipFile.ePecentage += UpdatePercentageMethod;
            m_objZipFile.eGetMailBox -= GetMailboxMethod;
            m_objZipFile.eGetMailBox += GetMailboxMethod;
            m_objZipFile.eNote -= NoteFound_Method;
            m_objZipFile.eNote += NoteFound_Method;
            m_objZipFile.eGetFolderCompletion -= FolderCompletion_Method;
            m_objZipFile.eGetFolderCompletion += FolderCompletion_Method;


        }

        /// <summary>
        /// Forwarding handlers raise the matching public event when it has subscribers. The typed
        /// ones cast the object first, so a value of another type throws InvalidCastException back
        /// to the raiser. The cast is skipped when nobody subscribes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void NoteFound_Method(object p_obj)
        {
            if (eventNoteFound != null)
            {
                eventNoteFound((NoteItem)p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FolderCompletion_Method(object p_obj)
        {
            if (eFolderItemsCompletion != null)
            {
                eFolderItemsCompletion((ClsFolderCompletion)p_obj);
            }
        }

        /// <summary>
        /// Mail, folder and attachment objects are passed on untyped, exactly as received.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MailFound_Method(Object p_obj)
        {
            if (eGetMail != null)
            {
                eGetMail(p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void FolderFound_Method(Object p_obj)
        {
            if (eGetFolder != null)
            {
                eGetFolder(p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AttachmentFound_Method(Object p_obj)
        {
            if (eGetAttachment != null)
            {
                eGetAttachment(p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CalendarFound_Method(Object p_obj)
        {
            if (eventCalendarFound != null)
            {
                eventCalendarFound((AppointmentItem)p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContactFound_method(Object p_obj)
        {
            if (eventContactFound != null)
            {
                eventContactFound((ContactItem)p_obj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskFound_Method(Object p_obj)
        {
            if (eventTaskFound != null)
            {
                eventTaskFound((TaskItem)p_obj);
            }
        }

        /// <summary>
        /// Unlike the item handlers, this one catches exceptions thrown by a subscriber and logs
        /// them, so they do not travel back into the ZipFile's progress report.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePercentageMethod(int p_intPercent)
        {

            try
            {
                if (eGetPercentage != null)
                {
                    eGetPercentage(p_intPercent);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }

        /// <summary>
        /// Forwards the ZipFile's mailbox event. As with progress, exceptions thrown by a
        /// subscriber are logged here instead of reaching the raiser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetMailboxMethod(Object p_objMailbox)
        {
            try
            {
                if (eGetMailbox != null)
                {
                    eGetMailbox(p_objMailbox);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }

        }

        /// <summary>
        /// Hooked only in DeSerialize_old, to the ZipReader's stop event. If StopProcess has not
        /// run, m_objManualResetEvent is null, and the resulting exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StopProcessMethod()
        {
            try
            {
                m_objManualResetEvent.Set();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
        }

        /// <summary>
        /// Writes state through the ZipFile, passing m_GUID by ref so the ZipFile can read or
        /// update the reader GUID. Returns false if it throws, which includes the case where
        /// neither Scan nor DeSerialize created a ZipFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Serialize(string p_strSerialiseFilePath)
        {
            METHOD_NAME = "Serialize";
            bool bResult = false;
            try
            {
                bResult = m_objZipFile.Serialize(p_strSerialiseFilePath, ref m_GUID);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            finally
            {
                METHOD_NAME = null;
            }
            return bResult;
        }

        /// <summary>
        /// Replaces m_objZipFile with a new ZipFile built from a null path before the argument is
        /// checked, so an empty path still drops any earlier scan state. All handlers are attached
        /// and then the progress handler is removed, so restore progress never reaches
        /// eGetPercentage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            METHOD_NAME = "DeSerialize";
            bool bResult = false;
            try
            {

                m_objZipFile = new ZipFile(null);

                registerAll(ref m_objZipFile);
                m_objZipFile.ePecentage -= UpdatePercentageMethod;
                // The save path is taken from the destination known before the restore. If the
                // restore then changes m_strDestPath by ref, m_sPathToSave is not updated here.
                m_objZipFile.m_sPathToSave = m_strDestPath;
                // The condition tests the path the caller passes. If that path is empty, nothing
                // is restored and false is returned.
                if (string.IsNullOrEmpty(p_strDeSerialiseFilePath) == false)
                {
                    // The ZipFile fills in the source path, destination path and reader GUID by
                    // ref from the file. Afterwards m_strSrcFilePath, m_strDestFolderPath and
                    // m_ReaderGuid report the stored values.
                    bResult = m_objZipFile.DeSerialize(p_strDeSerialiseFilePath, ref m_strSrcPath, ref m_strDestPath, ref m_GUID);
                }
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            finally
            {
                METHOD_NAME = null;
            }
            return bResult;
        }
        /// <summary>
        /// Restores through a ZipReader held in m_objZipReader, not m_objZipFile, so later Get
        /// calls still use whatever ZipFile existed before. It hooks the ZipReader's stop event to
        /// StopProcessMethod, but attaches no note or folder-completion handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DeSerialize_old(string p_strDeSerialiseFilePath)
        {
            METHOD_NAME = "DeSerialize";
            bool bResult = false;
            try
            {
                m_objZipReader = new ZipReader();

                m_objZipReader.eMail -= MailFound_Method;
                m_objZipReader.eMail += MailFound_Method;

                m_objZipReader.eFolder -= FolderFound_Method;
                m_objZipReader.eFolder += FolderFound_Method;

                m_objZipReader.eAttachment -= AttachmentFound_Method;
                m_objZipReader.eAttachment += AttachmentFound_Method;

                m_objZipReader.eCalendar -= CalendarFound_Method;
                m_objZipReader.eCalendar += CalendarFound_Method;

                m_objZipReader.eContact -= ContactFound_method;
                m_objZipReader.eContact += ContactFound_method;

                m_objZipReader.eTask -= TaskFound_Method;
                m_objZipReader.eTask += TaskFound_Method;

                m_objZipReader.ePecentage -= UpdatePercentageMethod;
                m_objZipReader.ePecentage += UpdatePercentageMethod;

                m_objZipReader.eGetMailBox -= GetMailboxMethod;
                m_objZipReader.eGetMailBox += GetMailboxMethod;

                m_objZipReader.eStopProcess -= StopProcessMethod;
                m_objZipReader.eStopProcess += StopProcessMethod;

                if (string.IsNullOrEmpty(m_strDeSerialiseFilePath) == false)
                {
                    // Here the restore runs only when the field
                    // m_strDeSerialiseFilePath is set, and the argument is not used.
                    bResult = m_objZipReader.DeSerialize(m_strDeSerialiseFilePath, m_strDestPath, ref m_strSrcPath, ref m_strDestPath, ref m_GUID);
                }


            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            finally
            {
                METHOD_NAME = null;
            }
            return bResult;
        }
        /// <summary>
        /// Returns m_GUID. After a restore this is the stored GUID rather than the one a
        /// constructor made.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Guid GetReaderGuid()
        {
            return this.m_ReaderGuid;
        }


        /// <summary>
        /// Lowers the stop flag, so later stop checks no longer signal. Before Scan or DeSerialize
        /// the null ZipFile throws, and that exception is swallowed without logging.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            try
            {
                m_objZipFile.m_bStopProcess = false;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Creates a fresh, unsignalled event before raising the flag, so a stop check that sees
        /// the flag finds the new event. Returns true only when both steps succeed. With no ZipFile
        /// yet, the event is still replaced but false is returned, and the log entry carries
        /// whatever METHOD_NAME is current.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopProcess()
        {
            bool bResult = false;
            try
            {
                m_objManualResetEvent = new ManualResetEvent(false);
                m_objZipFile.m_bStopProcess = true;
                bResult = true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            return bResult;
        }

        /// <summary>
        /// Fetches the task through the ZipFile's GetTaskObject. Returns null when that call
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            METHOD_NAME = "GetTask";
            TaskItem objTask = null;
            try
            {
                objTask = m_objZipFile.GetTaskObject(p_objGetParams, p_objTaskID);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objTask;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            METHOD_NAME = "GetCalendar";
            AppointmentItem objCalendar = null;
            try
            {
                objCalendar = m_objZipFile.GetCalendar(p_objGetParams, p_objCalendarID);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objCalendar;
        }

        /// <summary>
        /// p_objGetParams is not passed to the ZipFile; only the contact ID is used. Returns null
        /// when the call throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {

            METHOD_NAME = "GetContact";
            ContactItem objContact = null;
            try
            {
                objContact = m_objZipFile.GetContactObject(p_objContactID);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return objContact;
        }

        /// <summary>
        /// There is no finally block here, so METHOD_NAME keeps "GetNote" after the call until
        /// another method changes it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            METHOD_NAME = "GetNote";
            NoteItem objNote = null;
            try
            {
                objNote = m_objZipFile.getNote(p_objGetParams, p_objNoteID);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }

            return objNote;
        }

        /// <summary>
        /// Returns the number of tasks the ZipFile reports for the given IDs, or 0 on exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            METHOD_NAME = "GetTaskList";
            uint iTaskCount = 0;
            try
            {
                iTaskCount = m_objZipFile.GetTaskList(p_objGetParams, p_objTaskIDs);

                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }

            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return iTaskCount;

        }

        /// <summary>
        /// Declares a local METHOD_NAME that hides the field, so the log entry is labelled
        /// "getNoteList" and the field is left untouched. There is no stop check, so a raised stop
        /// flag is not signalled after this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            string METHOD_NAME = "getNoteList";
            uint iNoteCount = 0;
            try
            {
                iNoteCount = m_objZipFile.getNoteList(p_objGetParams, p_objNotesIDs);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            return iNoteCount;
        }

        /// <summary>
        /// Returns the calendar count from the ZipFile with the GetParams object passed through, or
        /// 0 on exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            METHOD_NAME = "GetCalendarList";
            uint iCalendarCount = 0;
            try
            {
                iCalendarCount = m_objZipFile.GetCalendarList(p_objGetParams, p_objCalendarIDs);

                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }

            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return iCalendarCount;

        }

        /// <summary>
        /// As in GetContact, the GetParams object is not passed on; only the ID array reaches the
        /// ZipFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            METHOD_NAME = "GetContactList";
            uint iContactCount = 0;
            try
            {
                iContactCount = m_objZipFile.GetContactList(p_objContactIDs);
                #region stop process

                if (m_objZipFile.m_bStopProcess)
                {
                    m_objManualResetEvent.Set();
                }

                #endregion
            }

            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);

            }
            finally
            {
                METHOD_NAME = null;
            }
            return iContactCount;

        }
        #endregion


        #region Public Properties Implementation

        /// <summary>
        /// Property to get and set Destination Folder Path.
        /// </summary>
        public string m_strDestFolderPath
        {
            // Reads and writes m_strDestPath directly. A value set after Scan does not reach the
            // current ZipFile's m_sPathToSave, which Scan and DeSerialize copy only when they run.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_strDestPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_strDestPath = value; }
        }
        /// <summary>
        /// Property to get and set Source File Path.
        /// </summary>
        public string m_strSrcFilePath
        {
            // Scan opens its ZipFile over this value, so setting it after construction changes
            // which archive the next Scan reads.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_strSrcPath; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_strSrcPath = value; }
        }

        #endregion

        /// <summary>
        /// Neither this method nor GetAllMailBoxes sets METHOD_NAME or checks the stop flag. Errors
        /// are logged with whatever method name is current, and 0 is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            uint uiTotalNoOfFolders = 0;
            try
            {
                uiTotalNoOfFolders = m_objZipFile.GetAllFolders(p_objMailBoxId);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            return uiTotalNoOfFolders;
        }
        /// <summary>
        /// Returns the count the ZipFile reports, or 0 when the ZipFile is missing or throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetAllMailBoxes()
        {
            uint uiTotalNoOfFolders = 0;
            try
            {
                uiTotalNoOfFolders = m_objZipFile.GetAllMailBoxes();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, objException);
            }
            return uiTotalNoOfFolders;
        }

        /// <summary>
        /// An OLM archive has one form only, so there is no sub type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        /// <summary>
        /// The archive's XML entries hold no journal entries or distribution lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Like GetJournal, this throws NotSupportedException on every call, whatever the
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws NotSupportedException on every call, so callers must not ask this reader for
        /// distribution lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Like GetDistributionList, this throws NotSupportedException for any input, including an
        /// empty ID array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objDistributionListIDs)
        {
            throw new NotSupportedException();
        }



    }
}

/*
 * Recovers mail from .dbx store files by scanning their raw bytes for block headers, without
 * reading any index in the file. Scan registers one mailbox and one folder per file. Each file is
 * then handled in a fixed order on worker threads. advanceSearch collects candidate block records
 * into m_allNormalObjects. identifyRecoverableMails links those records into chains and registers
 * each complete chain head as a MailInfo. ThreadProcWriteAllMailsInQ turns each MailInfo into a
 * Mail by writing its blocks to an EML file. The Get* methods reuse m_allMailsInfo afterwards,
 * Serialize and DeSerialize save and restore that state, and StopProcess sets a flag that the
 * loops poll.
 */
using TORTEZA.MessagingHelper;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.IO;
using System.Threading;
using Logger;
using TORTEZA.SysReader2Helper;
using System.Collections.Specialized;

namespace TORTEZA.DBXReader
{
    /// <summary>
    /// Serves as the reader for one source path through IReader and IReader2. Only mailbox, folder,
    /// mail and attachment requests are served; every calendar, contact, journal, note, task and
    /// distribution-list member throws NotSupportedException. Most results leave through events
    /// rather than return values. Several steps run on threads of their own, and the method that
    /// starts them blocks on a ManualResetEvent until they finish.
    /// </summary>
    class MailAnalyser : IReader2, IReader
    {
        internal class messageblock
        {
            public Int32 marker;
            public Int32 twohundred;
            public Int32 msglen;
            public Int32 nextblock;
            public char[] buffer;

            public messageblock()
            {
                buffer = new char[512];
            }
        }//end messageblock

        #region variables
        private readonly string CLASS_NAME = "TORTEZA.DbxEngine.MailAnalyser";
        /// <summary>
        /// Static, so every instance shares one logger. LogInfo and LogError check it for null
        /// before writing.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("TORTEZA.DbxEngine");
        /// <summary>
        /// The single mailbox this reader reports. RaiseMailBoxFoundEvent or DeSerialize sets it.
        /// GetNewFolder and identifyRecoverableMails copy its IDs, so it must exist before any file
        /// is turned into a folder.
        /// </summary>
        private Mailbox m_objMailbox = null;
        /// <summary>
        /// Maps a folder unique ID to a FolderInfo holding the Folder and its totalItemsCount.
        /// GetNewFolder creates the dictionary, InitiateScan adds one entry per scanned file, and
        /// DeSerialize replaces it. getMailFromMailInfo and the attachment paths look folders up
        /// here, so a mail whose folder key is absent cannot be built.
        /// </summary>
        private Dictionary<string, FolderInfo> m_objFolder = null;
        /// <summary>
        /// Counts mails produced by the GetMailList and folder-item worker threads.
        /// ResetCountVariables zeroes it before each such request, and the public methods return
        /// it.
        /// </summary>
        [NonSerialized]

        private uint m_uiSuccessMailCnt = 0;
        /// <summary>
        /// Counts attachments delivered through eGetAttachment by the attachment worker thread.
        /// GetAttachmentsFromAttachmentIds returns it, and ResetCountVariables leaves it unchanged.
        /// </summary>
        [NonSerialized]
        private uint m_uiSuccessAttachmentCnt = 0;
        /// <summary>
        /// Holds the length of the file advanceSearch is scanning. It bounds both the read position
        /// and the nextoffset values a header may carry, unlike m_lTotalFileSize, which sums all
        /// files and is used only for progress.
        /// </summary>
        [NonSerialized]
        long m_FileSize = 0L;
        /// <summary>
        /// The cancel flag. StopProcess sets it and Reset clears it. Loops check it between items,
        /// so a stop ends work at the next check and leaves whatever was already collected.
        /// </summary>
        [NonSerialized]
        private bool m_bStopProcess = false;
       
        /// <summary>
        /// The last progress value reported. The scan phases raise it only forward, because a new
        /// value must exceed it. The Get* worker threads overwrite it with their own 0 to 100
        /// figures.
        /// </summary>
        [NonSerialized]
        int m_iPercentage = 0;
        /// <summary>
        /// Number of records stored by the latest advanceSearch run. It is reset at the start of
        /// each run and only appears in log messages.
        /// </summary>
        [NonSerialized]
        int m_iSearchObjectsTotal = 0;
        /// <summary>
        /// ThreadFileScan clears this before linking, and identifyRecoverableMails sets it in its
        /// finally. AllThreadsCompleted reports it.
        /// </summary>
        [NonSerialized]
        private bool m_ThreadScanCompleted = false;
        [NonSerialized]
        private bool m_bPause = false;

        /// <summary>
        /// The states a record passes through while identifyRecoverableMails links records.
        /// OBJ_UNKNOWN is the initial state, OBJ_MSG_BEGIN marks a chain head, OBJ_MSG marks a
        /// block linked into a chain, and OBJ_MSG_END marks a block whose nextoffset is 0.
        /// SaveMailToEML only starts from an OBJ_MSG_BEGIN record. The enum is Serializable because
        /// the advanceobject lists that carry it are written by Serialize.
        /// </summary>
        [Serializable]
        public enum MsgType
        {
            OBJ_UNKNOWN,
            OBJ_BAD,
            OBJ_MSG,
            OBJ_MSG_END,
            OBJ_MSG_BEGIN,
            OBJ_MSG_CORRUPT,
            OBJ_MSG_DELETED_BEGIN,
            OBJ_MSG_DELETED,
            OBJ_MSG_DELETED_END
        }

        /// <summary>
        /// One candidate block found by advanceSearch. In the file, its 16-byte header holds four
        /// 4-byte fields in this order: offset, the 0x200 value the scan looks for, length and
        /// nextoffset. The payload follows the header. Records are kept per folder in the order
        /// found, and other records refer to them by their index in that list.
        /// </summary>
        [Serializable]
        internal class advanceobject
        {
            /// <summary>
            /// File position of the header's first byte. For example, a 0x200 value found at file
            /// position 100004 gives pos 100000, because the offset field sits four bytes before
            /// the value.
            /// </summary>
            public int pos;
            /// <summary>
            /// The first header field, read at pos. It is always above 0xeb73 for a stored record.
            /// Linking joins two blocks when one record's nextoffset equals another record's
            /// offset.
            /// </summary>
            public long offset;
            /// <summary>
            /// The fourth header field. It is 0 for the last block of a chain; otherwise it lies
            /// above 0xeb73 and below the file length, and it is matched against the offset of
            /// other records.
            /// </summary>
            public long nextoffset;
            /// <summary>
            /// Starts as OBJ_UNKNOWN and is rewritten while identifyRecoverableMails runs,
            /// sometimes more than once for the same record.
            /// </summary>
            public MsgType type;
            /// <summary>
            /// List index of the next block in the chain, or -1 when none is known. SaveMailToEML
            /// and the chain check both follow these indices until they reach -1.
            /// </summary>
            public int child;
            /// <summary>
            /// The third header field: the number of payload bytes in this block. The acceptance
            /// test in advanceSearch limits it to 1 through 0x200.
            /// </summary>
            public int length;
            /// <summary>
            /// Set once some other record links to this one. A record that is still unreferenced
            /// when its turn comes is treated as a possible chain head.
            /// </summary>
            public bool bref;
        }
        /// <summary>
        /// Maps a folder unique ID to that file's records in scan order. child and
        /// MailInfo.m_offset hold indices into these lists, so a list must keep its order while its
        /// mails are in use. InitiateScan replaces the whole dictionary at the start of each scan.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, List<advanceobject>> m_allNormalObjects = null;
        /// <summary>
        /// Maps a mail ID string to a MailInfo, across all folders. init or DeSerialize creates the
        /// dictionary, and identifyRecoverableMails fills it. Every Get* request looks mails up
        /// here by ID string.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, MailInfo> m_allMailsInfo = null;
        [NonSerialized]
        private bool isHelperLogEnabled = false;
        [NonSerialized]
        private ManualResetEvent m_QueueEnqueueResumeEvent = null;
        [NonSerialized]
        private Dictionary< string, Queue > m_objQMailObjToWrite = null;
        /// <summary>
        /// Taken from ScanParams in InitiateScan. In NORMAL_MODE each EML is deleted once it has
        /// been read. In PREVIEW_MODE, the default, the EML stays on disk and is reused on the next
        /// request.
        /// </summary>
        private Mode m_Mode = Mode.PREVIEW_MODE;
        #endregion

        #region global variables

        /// <summary>
        /// Either a directory, in which case every .dbx file directly inside it is scanned, or a
        /// single .dbx file. RaiseMailBoxFoundEvent and InitiateScan both branch on which of the
        /// two it is.
        /// </summary>
        private string strSrcFilePath = string.Empty;
        /// <summary>
        /// Where EML files and extracted attachments go. The worker-thread Get* requests refuse to
        /// run when this is empty or does not exist, whereas ProcessMail creates the directory
        /// itself.
        /// </summary>
        private string strDestFolderPath = string.Empty;

        public string m_strSrcFilePath
        {
            get { return strSrcFilePath; }
            set { strSrcFilePath = value; }
        }

        public string m_strDestFolderPath
        {
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }

        /// <summary>
        /// Identifies this reader instance. RaiseMailBoxFoundEvent copies it into the mailbox's
        /// reader ID, so every MailID built later carries it. Serialize saves it and DeSerialize
        /// restores it.
        /// </summary>
        private Guid ReaderGuid;
        public Guid m_ReaderGuid
        {
            get { return ReaderGuid; }
            set { ReaderGuid = value; }
        }

        #endregion

        #region EVENTS
        /// <summary>
        /// Events are raised on whatever thread runs the step. During a scan, and during the
        /// threaded Get* requests, that is a worker thread, not the caller's thread.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;

        public event AttachmentFound eGetAttachment;
        /// <summary>
        /// Reports progress in whole percent. During a scan, 0 to 25 covers byte scanning, 25 to 35
        /// linking, 35 to 40 checking chains and 40 to 100 writing mails; InitiateScan always
        /// finishes by reporting 100. The Get* worker threads report 0 to 99 for their own request.
        /// </summary>
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;

        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Checks the key only. init is not called, so m_allMailsInfo stays null and the reader
        /// GUID stays empty until DeSerialize fills them.
        /// </summary>
        public MailAnalyser(string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            // The key must equal this exact string under ordinal, case-sensitive comparison. Any
            // other non-empty key throws a plain Exception, so construction fails before any state
            // is set.
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }
            m_bStopProcess = false;
        }


        /// <summary>
        /// Restores an earlier scan. The paths from the parameters are stored first, then
        /// DeSerialize loads the saved records, mails, reader GUID, mailbox and folders. init is
        /// not called here, so the reader keeps the saved GUID rather than getting a new one.
        /// </summary>
        public MailAnalyser(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }
            m_bStopProcess = false;
            m_strSrcFilePath = p_objDeSerialiseParams.m_strSourcePath;
            m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;
            // If restoring fails, m_allMailsInfo and m_allNormalObjects remain null, because they
            // start out null and are only ever assigned from the stream.
            DeSerialize(p_objDeSerialiseParams);
        }

        /// <summary>
        /// Creates a fresh reader for a new scan. init gives it a new GUID and an empty mail
        /// dictionary, and only then are the paths stored.
        /// </summary>
        public MailAnalyser(String p_strSourcePath, String p_strDestFolderPath, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }
            init();
            m_strSrcFilePath = p_strSourcePath;
            m_strDestFolderPath = p_strDestFolderPath;
        }


        /// <summary>
        /// Init the  variable
        /// </summary>
        private void init()
        {
            string strMethodName = "init";

            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                m_bStopProcess = false;
                // A new GUID is made on every call. Mailboxes, and through them every MailID, take
                // their reader ID from this value.
                ReaderGuid = Guid.NewGuid();
                m_allMailsInfo = new Dictionary<string, MailInfo>();

            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);

            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }
        #endregion

        #region MAILBOX FUNCTIONS
        /// <summary>
        /// Raise MailBoxFound Event
        /// </summary>
        /// <returns></returns>
        private bool RaiseMailBoxFoundEvent()
        {
            String strMethodName = "RaiseMailBoxFoundEvent";
            
            string strMailboxName = string.Empty;
            String strFolderPath = m_strSrcFilePath;

            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                // Returns false, which makes Scan stop, when the source path is empty, names
                // nothing on disk, or yields an empty name.
                if (string.IsNullOrEmpty(strFolderPath))
                {
                    return false;
                }
                if (Directory.Exists(strFolderPath))
                {
                    // A directory is named after itself; for example, D:\Mail\Store gives the
                    // mailbox name Store.
                    strMailboxName = new DirectoryInfo(strFolderPath).Name;
                }
                else if (File.Exists(strFolderPath))
                {
                    // A single file gives its name without extension, so D:\Mail\Inbox.dbx gives
                    // Inbox. The folder made from that same file later gets the same name.
                    strMailboxName = Path.GetFileNameWithoutExtension(strFolderPath);
                }
                else
                {
                    return false;
                }
                if (string.IsNullOrEmpty(strMailboxName))
                {
                    return false;
                }
                // A new Mailbox is built on each call, with the reader ID taken from m_ReaderGuid
                // and a fresh mailbox GUID. GetNewFolder and the mail IDs copy both values, so
                // this must run before any file becomes a folder.
                m_objMailbox = new Mailbox();

                m_objMailbox.m_objMailboxID = new MailboxID();
                m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
                m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();

                m_objMailbox.m_strMailboxName = strMailboxName;

                if (eGetMailbox != null)
                {
                    eGetMailbox(m_objMailbox);
                }
                strMailboxName = null;
                strFolderPath = null;
                return true;

            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMailboxName = null;
                strFolderPath = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return false;
        }
        #endregion

        #region FOLDER FUNCTIONS
        /// <summary>
        /// Returns new folder with given source file path.
        /// </summary>
        /// <param name="p_strSourceFileName"></param>
        /// <returns></returns>
        private Folder GetNewFolder(string p_strSourceFileName)
        {
            String strMethodName = "GetNewFolder";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                // Returns null for an empty path, a file that does not exist, or an empty file
                // name. InitiateScan then logs the failure and abandons the remaining files.
                string strPath = p_strSourceFileName;
                if (string.IsNullOrEmpty(strPath)) { return null; }
                if (!File.Exists(strPath)) { return null; }
                string strFolderName = Path.GetFileNameWithoutExtension(strPath);
                if (string.IsNullOrEmpty(strFolderName))
                {
                    return null;
                }
                // The dictionary is created lazily here, but this method adds nothing to it.
                // InitiateScan adds the entry under the folder's unique ID.
                if (null == m_objFolder)
                {
                    m_objFolder = new Dictionary<string, FolderInfo>();
                }
                Folder objFolder = new Folder();
                objFolder.m_objFolderID = new FolderID();

                // The folder takes its mailbox ID and parent ID from m_objMailbox. The path joins
                // mailbox and folder names: a directory Store holding Inbox.dbx gives Store\Inbox,
                // and a single file Inbox.dbx gives Inbox\Inbox. If m_objMailbox is null, the
                // exception is logged and null is returned.
                objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
                objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();

                objFolder.m_strFolderName = strFolderName;
                objFolder.m_folderPath = Path.Combine(m_objMailbox.m_strMailboxName, strFolderName);
                objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;

                objFolder.m_FolderType = FolderType.MAIL_FOLDER;
                objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;
                strPath = null;
                return objFolder;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return null;
        }
        #endregion

        #region LOG HELPER FUNCTION
        #region LOG ERROR
        /// <summary>
        /// Passes the exception to the shared logger, or drops it when no logger exists.
        /// </summary>
        public void LogError(string className, string functionName, Exception ex)
        {
            if (m_objLogFile != null)
            {
                m_objLogFile.LogError(className, functionName, ex);
            }
        }
        #endregion

        #region LOG INFORMATION
        public void LogInfo(string className, string functionName, string msg)
        {
            if (m_objLogFile != null)
            {
                // Joins the parts into one line; for example, class A, method b and message Start
                // produce "A->b()-----> Start".
                m_objLogFile.LogInformation(className + "->" + functionName + "()" + "-----> " + msg);
            }
        }

        #endregion
        #endregion

        #region THREAD + SCAN FUNCTIONS

        /// <summary>
        /// Runs on its own thread for one file and fills that folder's list in m_allNormalObjects.
        /// The file is read in LOOKUP_SIZE chunks, and every byte position is tested for the 4-byte
        /// value 0x200. A hit is kept only when the fields around it pass range tests, giving one
        /// advanceobject per candidate block. InitiateScan handles files one at a time, so only one
        /// such thread appends to the dictionary at once.
        /// </summary>
        private void advanceSearch(Object p_objThreadParams)
        {

            String strMethodName = "advanceSearch";
            LogInfo(CLASS_NAME, strMethodName, "Advance Search Initialized");

            // Each chunk is LOOKUP_SIZE bytes, and consecutive chunks overlap by MSG_BLOCKS bytes
            // so that header fields lying on a chunk boundary can be read whole in the next chunk.
            const int MSG_BLOCKS = 16;
            const int LOOKUP_SIZE = 100000;


            // iOffset is the file position of tmpdataArray[0] for the current chunk, and index is
            // where the next read begins. The two advance together: after a full first chunk,
            // index moves from 100000 back to 99984, and iOffset becomes 99984.
            Int32 iOffset = 0;
            Int32 iReadBytes = 0;

            dbxScanThreadParams f_threadParams = null;
            Byte[] tmpdataArray = null;
            ArrayList alOffsets = null;
            ArrayList alNextOffsets = null;
            StringDictionary sdMarkerMap = null;

            try
            {
                m_iSearchObjectsTotal = 0;
                long lMarker, lZero, lOne, lOffset;
                int index = 0;

                Int32 iMaxRead = LOOKUP_SIZE;

                f_threadParams = (dbxScanThreadParams)p_objThreadParams;
                // The length of this file alone, as opposed to m_lTotalFileSize, limits the read
                // position and the accepted nextoffset values.
                m_FileSize = new FileInfo(f_threadParams.m_strSrcFilePath).Length;
                tmpdataArray = new Byte[LOOKUP_SIZE];

                alOffsets = new ArrayList();
                alNextOffsets = new ArrayList();
                sdMarkerMap = new StringDictionary();

                index = 0;

                // An existing list under the same folder key is appended to, not replaced.
                // InitiateScan starts each scan with an empty dictionary, and every folder key is
                // built from a new GUID.
                if (!m_allNormalObjects.ContainsKey(f_threadParams.folderId.GetUniqueFolderID()))
                {
                    m_allNormalObjects.Add(f_threadParams.folderId.GetUniqueFolderID(), new List<advanceobject>());
                }

                while (true)
                {
                    // Only a full chunk steps back by MSG_BLOCKS. A final short chunk is not
                    // re-read, so the next read starts at the end of the file, returns 0 and ends
                    // the loop.
                    if (iReadBytes == iMaxRead)
                    {
                        index -= MSG_BLOCKS;
                    }
                    try
                    {
                        // The file is opened again for every chunk and closed when the chunk has
                        // been read, so no handle stays open while the bytes are scanned.
                        using (FileStream objFileReader = File.OpenRead(f_threadParams.m_strSrcFilePath))
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            // Once index passes the file length, iMaxRead becomes 0 and the read
                            // is skipped entirely.
                            if (index > m_FileSize)
                            {
                                iMaxRead = 0;
                            }

                            if (0 < iMaxRead)
                            {
                                try
                                {
                                    objFileReader.Position = index;
                                    // Read may return fewer bytes than requested near the end. For
                                    // a 250000-byte file, chunks start at 0, 99984 and 199968; the
                                    // third returns 50032 bytes, bringing index to 250000, and the
                                    // next read returns 0.
                                    iReadBytes = objFileReader.Read(tmpdataArray, 0, iMaxRead);
                                    index += iReadBytes;
                                }
                                catch (ArgumentException)
                                {
                                }
                                catch (Exception)
                                {
                                }
                                finally
                                {
                                    objFileReader.Close();
                                }
                            }
                        }
                    }
                    catch (Exception exinner)
                    {
                        LogError(CLASS_NAME, strMethodName + "Error reading chunk of 1 lakh at offset= " + iOffset, exinner);
                        // Any failure while opening or reading marks the chunk as failed. The
                        // throw below then ends the whole scan through the outer catch, and
                        // records found up to that point stay in the list.
                        iReadBytes = -1;
                    }

                    if (iReadBytes < 0)
                    {
                        throw new Exception("Error reading file");
                    }

                    // Zero bytes read means the end of the data has been reached.
                    if (iReadBytes <= 0)
                    {
                        break;
                    }

                    LogInfo(CLASS_NAME, strMethodName, "Scanning from offset: " + iOffset + " to ReadCount: " + iReadBytes);

                    //start forbytes inside a chunk of 1 hundre thausand
                    for (int i = 0; i < iReadBytes - 13; i++)
                    {
                        // The loop bound i < iReadBytes - 13 keeps the widest read, four bytes at
                        // i + 8, inside the bytes actually read. Every byte position is tried, not
                        // only aligned ones, and a failure at one position is logged and scanning
                        // continues.
                        try
                        {
                            lMarker = -1;

                            if (m_bStopProcess)
                            {
                                break;
                            }
                            // BitConverter reads the value in the machine's byte order.
                            lMarker = System.BitConverter.ToInt32(tmpdataArray, i);

                            // Around a hit at i, the offset field lies at i - 4, the length at i +
                            // 4 and the next pointer at i + 8.
                            if (lMarker == 0x200)
                            {
                                // These defaults cause a rejection whenever a field cannot be
                                // read. In particular, a hit in the first four bytes of a chunk
                                // keeps lOffset at 1 and fails the offset test.
                                lZero = 0;
                                lOne = 1;
                                lOffset = 1;

                                if ((i - 4) >= 0) { lOffset = System.BitConverter.ToUInt32(tmpdataArray, i - 4); }

                                if ((i + 4) < iReadBytes)
                                {
                                    lZero = System.BitConverter.ToUInt32(tmpdataArray, i + 4);
                                }
                                if ((i + 8) < iReadBytes)
                                {
                                    lOne = System.BitConverter.ToUInt32(tmpdataArray, i + 8);
                                }
                                // Two shapes are accepted. One is a full block: length 0x200 with
                                // a next pointer strictly between 0xeb73 and the file length. The
                                // other is a last block: length 1 to 0x200 with a next pointer of
                                // 0. For a file of 0x40000 bytes, length 0x200 with next 0x1A000
                                // passes, length 0x150 with next 0 passes, and length 0x150 with
                                // next 0x1A000 fails.
                                if ((lZero == 0x200 && (lOne > 0xeb73 && lOne < m_FileSize)) ||
                                    (lZero > 0x00 && lZero <= 0x200 && lOne == 0x00))
                                {
                                    // The block's own offset field must also exceed 0xeb73, or the
                                    // hit is dropped.
                                    if (lOffset > 0xeb73)
                                    {
                                        advanceobject objAdvanceObj = new advanceobject();

                                        // pos points at the offset field, four bytes before the
                                        // hit. SaveMailToEML reads the payload from pos + 16.
                                        objAdvanceObj.pos = iOffset + i - 4;
                                        objAdvanceObj.offset = lOffset;
                                        objAdvanceObj.nextoffset = lOne;
                                        objAdvanceObj.type = MsgType.OBJ_UNKNOWN;
                                        objAdvanceObj.child = -1;
                                        objAdvanceObj.bref = false;
                                        // The acceptance test guarantees the length is at most
                                        // 0x200, so the conversion cannot overflow, and the block
                                        // fits the 512-byte buffer in SaveMailToEML.
                                        objAdvanceObj.length = System.Convert.ToInt32(lZero);
                                        // Records are appended in the order found, which follows
                                        // file position. identifyRecoverableMails depends on that
                                        // order when it compares each record with the one after
                                        // it.
                                        m_allNormalObjects[f_threadParams.folderId.GetUniqueFolderID()].Add(objAdvanceObj);
                                        alOffsets.Add(lOne);
                                        alNextOffsets.Add(lOffset);

                                        m_iSearchObjectsTotal++;
                                        objAdvanceObj = null;
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            // A failure at one byte position is logged, and the scan moves on to
                            // the next position.
                            LogError(CLASS_NAME, strMethodName + "Exception scanning bytes at offset= " + (iOffset + i), e);
                        }
                    }

                    //Calculate percentage
                    int denominator = 25;

                    // Maps scan progress onto 0 to 25, using the chunk start against the total
                    // size of all files. For example, iOffset 500000 of 2000000 gives (int)(0.25 *
                    // 25) = 6.
                    int iPercent = CalculatePercentage(iOffset, f_threadParams.m_lTotalFileSize,
                        denominator, 0);
                    if (iPercent < 0)
                    {
                        iPercent = 0;
                    }
                    // Progress is only reported when it rises, so the value handed to handlers
                    // never goes backwards within a phase.
                    if (iPercent <= denominator && iPercent >= 0
                        && m_iPercentage < iPercent)
                    {
                        m_iPercentage = iPercent;
                        if (null != eGetPercentage)
                        {
                            eGetPercentage(m_iPercentage);
                        }
                    }


                    // Advances by the bytes read minus the overlap, so iOffset stays equal to the
                    // next read position after that read steps back.
                    iOffset = iOffset + (iReadBytes - MSG_BLOCKS);
                }
                #region helper logs
                // Writes the records as CSV files for debugging, but only when isHelperLogEnabled
                // is set.
                if (isHelperLogEnabled)
                {
                    //Save log file
                    String strAllMarkerLocation = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "AllMarker" + f_threadParams.folderId + ".csv");
                    StringBuilder sb = new StringBuilder();
                    advanceobject objAdv = new advanceobject();
                    sb.AppendLine("pos,offset,nextoffset,length,child,ref,type");
                    foreach (advanceobject objAdvLocal in m_allNormalObjects[f_threadParams.folderId.GetUniqueFolderID()])
                    {
                        try
                        {
                            objAdv = null; objAdv = objAdvLocal;
                            string strType = "";
                            if (MsgType.OBJ_UNKNOWN == objAdv.type) { strType = "OBJ_UNKNOWN"; }
                            else if (MsgType.OBJ_BAD == objAdv.type) { strType = "OBJ_BAD"; }
                            else if (MsgType.OBJ_MSG == objAdv.type) { strType = "OBJ_MSG"; }
                            else if (MsgType.OBJ_MSG_END == objAdv.type) { strType = "OBJ_MSG_END"; }
                            else if (MsgType.OBJ_MSG_BEGIN == objAdv.type) { strType = "OBJ_MSG_BEGIN"; }
                            else if (MsgType.OBJ_MSG_CORRUPT == objAdv.type) { strType = "OBJ_MSG_CORRUPT"; }
                            else if (MsgType.OBJ_MSG_DELETED_BEGIN == objAdv.type) { strType = "OBJ_MSG_DELETED_BEGIN"; }
                            else if (MsgType.OBJ_MSG_DELETED == objAdv.type) { strType = "OBJ_MSG_DELETED"; }
                            else if (MsgType.OBJ_MSG_DELETED_END == objAdv.type) { strType = "OBJ_MSG_DELETED_END"; }
                            sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6}", objAdv.pos, objAdv.offset, objAdv.nextoffset, objAdv.length, objAdv.child, objAdv.bref, strType));
                            objAdv = null;
                        }
                        catch (Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName, ex);
                        }
                    }
                    File.WriteAllText(strAllMarkerLocation, sb.ToString());
                    sb = null;
                    objAdv = null;

                    String strMarkerMap = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "markerMap.csv");
                    String strNxtMarkerMap = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "nxtMarkerMap.csv");
                    sb = new StringBuilder();
                    sb.AppendLine("offset,index");
                    foreach (KeyValuePair<string, string> keyK in sdMarkerMap)
                    {
                        sb.AppendLine(string.Format("%s,%s", keyK.Key, keyK.Value));
                    }
                    File.WriteAllText(strMarkerMap, sb.ToString());
                    sb = null; sb = new StringBuilder();
                    sb.AppendLine("offset,index");
                    foreach (KeyValuePair<string, string> keyK in sdMarkerMap)
                    {
                        sb.AppendLine(string.Format("%s,%s", keyK.Key, keyK.Value));
                    }
                    File.WriteAllText(strNxtMarkerMap, sb.ToString());
                    sb = null;
                } 
            #endregion
                tmpdataArray = null;
                alOffsets = null;
                alNextOffsets = null;
                sdMarkerMap = null;

            }
            catch (Exception outofme)
            {
                LogError(CLASS_NAME, strMethodName + "Exception in searching objects after object= " + m_iSearchObjectsTotal, outofme);
            }
            finally
            {
                LogInfo(CLASS_NAME 
                    , strMethodName
                    , "END: before GC.collect");

                // The done event is set in finally, so the ThreadFileScan waiting on this thread
                // wakes even when the scan failed part-way.
                if (f_threadParams != null && f_threadParams.m_doneEvent != null)
                {
                    f_threadParams.m_doneEvent.Set();
                }
                
                f_threadParams = null;

                tmpdataArray = null;
                alOffsets = null;
                alNextOffsets = null;
                sdMarkerMap = null;

                GC.Collect();
            }
            LogInfo(CLASS_NAME, strMethodName, m_iSearchObjectsTotal + " Normal object found");
            
        }

        #region identifyRecoverableMails
        /// <summary>
        /// Links this folder's records into per-mail chains and registers each complete chain as a
        /// MailInfo. Pass one walks the records in file order, setting child and bref, and keeps
        /// two work lists of indices: typeBeginItems for records that currently start a chain, and
        /// danglingOffsets for records whose forward link is still open. Pass two follows each head
        /// to its end and keeps the chain only if the last nextoffset is 0. ThreadFileScan calls
        /// this directly after advanceSearch finishes.
        /// </summary>
        private void identifyRecoverableMails(object p_threadParams)
        {
            string strMethodName = "identifyRecoverableMails";
            FolderID folder;
            dbxScanThreadParams f_threadParams = null;
            int iLength = 0;
            int iObjects = 0;
            // Holds list indices of records currently believed to start a chain. An entry is
            // replaced when an earlier head turns out to be a continuation of a later record.
            List<int> typeBeginItems = new List<int>();
            string strFilePath=null;
            List<advanceobject> m_allNormalObjectsInFolder;
            string folderKeyAdvList = null;
            // Holds list indices of records whose nextoffset has not yet matched the offset of any
            // record, so that a later record can still claim them.
            ArrayList danglingOffsets = null;
            advanceobject obj = null, nxtobj = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                // A wrong parameter type returns at once, and the finally then has no done event
                // to set.
                if (!(p_threadParams is dbxScanThreadParams))
                {
                    return;
                }
                f_threadParams = (dbxScanThreadParams)p_threadParams;
                strFilePath = f_threadParams.m_strSrcFilePath;
                folder = f_threadParams.folderId;
                folderKeyAdvList = folder.GetUniqueFolderID();
                // Requires that advanceSearch has already created this folder's list. A missing
                // key throws, which the outer catch logs.
                m_allNormalObjectsInFolder = m_allNormalObjects[folderKeyAdvList];
                iLength = m_allNormalObjectsInFolder.Count;
                danglingOffsets = new ArrayList();

                bool bFlushBeginFlag = true;
                int bHeadObject = 0;
                int bMatched = 0;

                typeBeginItems.Clear();
                danglingOffsets.Clear();

                for (int i = 0; i < iLength; i++)
                {
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        obj = null; nxtobj = null; bHeadObject = bMatched = 0;
                        obj = m_allNormalObjectsInFolder[i];
                        if (i + 1 < iLength)
                        {
                            nxtobj = m_allNormalObjectsInFolder[i + 1];
                        }

                        bFlushBeginFlag = false;

                        // Fast path for blocks stored back to back. For example, R0 with offset
                        // 0x10000 and nextoffset 0x10200, followed by R1 with offset 0x10200,
                        // gives R0.child = R1's index and R1.bref = true. The child and bref tests
                        // stop this path from giving any record two successors or two
                        // predecessors.
                        if (null != nxtobj && obj.nextoffset == nxtobj.offset && obj.child == -1 && !nxtobj.bref) //Setting the child
                        {
                            obj.child = i + 1;
                            obj.type = MsgType.OBJ_MSG;
                            nxtobj.bref = true;
                            bFlushBeginFlag = false;
                        }
                        else if (obj.nextoffset > 0)
                        {
                            // The next block lies somewhere other than the following record, so
                            // the search step further down must look for it.
                            bFlushBeginFlag = true;

                        }
                        else if (obj.nextoffset == 0)
                        {
                            // A record with nextoffset 0 closes a chain. If nothing links to it,
                            // the head logic below can still turn it into a head.
                            obj.type = MsgType.OBJ_MSG_END;

                        }

                        // Nothing has linked to this record yet, so it is either the first block
                        // of a mail or a block whose predecessor comes later in the file.
                        if (!obj.bref)
                        {
                            #region obj.bref
                            //Head case
                            bHeadObject = 0;

                            // Found head case 
                            int j = 0;
                            // Checks whether this record points to a current head, meaning that
                            // head is really its continuation. The loop leaves j at the matched
                            // position, or at Count when nothing matched.
                            for (j = 0; j < typeBeginItems.Count; j++)
                            {
                                try
                                {
                                    if (typeBeginItems[j] < m_allNormalObjectsInFolder.Count && obj.nextoffset == m_allNormalObjectsInFolder[typeBeginItems[j]].offset)
                                    {
                                        bHeadObject = 1;

                                        m_allNormalObjectsInFolder[typeBeginItems[j]].bref = true;
                                        if (m_allNormalObjectsInFolder[typeBeginItems[j]].nextoffset == 0x00)
                                        {
                                            m_allNormalObjectsInFolder[typeBeginItems[j]].type = MsgType.OBJ_MSG_END;
                                        }
                                        else
                                        {
                                            m_allNormalObjectsInFolder[typeBeginItems[j]].type = MsgType.OBJ_MSG;
                                        }
                                        // The record adopts the head as its next block. This
                                        // overwrites any child that the fast path set earlier.
                                        obj.child = typeBeginItems[j];
                                        break;
                                    }
                                }
                                catch (Exception exCheckHead)
                                {
                                    LogError(CLASS_NAME, strMethodName + "Exception Check if head object", exCheckHead);
                                }
                            }

                            // Failed to get head case
                            bMatched = 0;
                            // Checks, newest first, whether an open record points to this one. On
                            // a match the open record gets this record as its child, and it is
                            // removed from danglingOffsets.
                            for (int index = danglingOffsets.Count - 1; index >= 0; index--)
                            {
                                try
                                {
                                    if ((long)obj.offset == m_allNormalObjectsInFolder[Convert.ToInt32(danglingOffsets[index])].nextoffset)
                                    {
                                        bMatched = 1;
                                        obj.type = MsgType.OBJ_MSG;
                                        obj.bref = true;
                                        m_allNormalObjectsInFolder[Convert.ToInt32(danglingOffsets[index])].child = i;
                                        danglingOffsets.Remove(danglingOffsets[index]);
                                        break;
                                    }
                                }
                                catch (Exception exCheckHanging)
                                {
                                    LogError(CLASS_NAME, strMethodName + "Exception in Check if any object in pending list is pointing to the current node", exCheckHanging);
                                }
                            }

                            // This record takes over the slot of the head it points to. For
                            // example, R0 at offset 0x20000 with nextoffset 0 became a head
                            // earlier; R1 with nextoffset 0x20000 matches it, so R0 becomes
                            // OBJ_MSG_END, R1.child points to R0, and R1 replaces R0 in
                            // typeBeginItems. Blocks stored out of file order are joined this way.
                            if (bHeadObject == 1 && bMatched == 0)
                            {
                                obj.type = MsgType.OBJ_MSG_BEGIN;
                                if (j < typeBeginItems.Count)
                                {
                                    typeBeginItems[j] = i;
                                }
                            }
                            // When nothing points to this record and it points to no head, it
                            // opens a new chain.
                            if (bHeadObject == 0 && bMatched == 0)
                            {
                                obj.type = MsgType.OBJ_MSG_BEGIN;
                                typeBeginItems.Add(i);
                            }
                            else
                            {
                                if (bHeadObject > 0)
                                {
                                    // Its forward link is already resolved through the head, so
                                    // the search step below is skipped for this record.
                                    continue;
                                }
                            }


                            #endregion
                        }

                        // Searches for the block this record's nextoffset names. If a head is
                        // found, it is demoted and removed from typeBeginItems. If no head matches
                        // and no open record points here, this record is parked in
                        // danglingOffsets.
                        if (bFlushBeginFlag)
                        {

                            bHeadObject = 0;
                            bMatched = 0;
                            int bFoundHeadObject = 0;
                            int bHead = 0;
                            if (typeBeginItems != null)
                            {
                                for (bHead = 0; bHead < typeBeginItems.Count; bHead++)
                                {
                                    try
                                    {
                                        if (m_bStopProcess)
                                        {
                                            break;
                                        }
                                        // A head whose offset equals this nextoffset becomes a
                                        // continuation: it is marked referenced and typed by its
                                        // own nextoffset, OBJ_MSG_END when that is 0 and OBJ_MSG
                                        // otherwise.
                                        if (obj.nextoffset == m_allNormalObjectsInFolder[typeBeginItems[bHead]].offset)
                                        {
                                            bFoundHeadObject = 1;
                                            m_allNormalObjectsInFolder[typeBeginItems[bHead]].bref = true;
                                            if (m_allNormalObjectsInFolder[typeBeginItems[bHead]].nextoffset == 0x00)
                                            {
                                                m_allNormalObjectsInFolder[typeBeginItems[bHead]].type = MsgType.OBJ_MSG_END;
                                            }
                                            else
                                            {
                                                m_allNormalObjectsInFolder[typeBeginItems[bHead]].type = MsgType.OBJ_MSG;

                                            }
                                            obj.child = typeBeginItems[bHead];
                                            // The demoted head no longer starts a chain, so its
                                            // index leaves the list.
                                            typeBeginItems.RemoveAt(bHead);

                                            break;
                                        }

                                    }
                                    catch (Exception exNorm)
                                    {
                                        LogError(CLASS_NAME, strMethodName, exNorm);
                                    }
                                }
                                bMatched = 0;
                                // Runs the same newest-first search for an open record pointing to
                                // this one, this time for records that reach this step.
                                for (int index = danglingOffsets.Count - 1; index >= 0; index--)
                                {
                                    //Dangling offsets
                                    if ((long)obj.offset == m_allNormalObjectsInFolder[Convert.ToInt32(danglingOffsets[index])].nextoffset)
                                    {
                                        bMatched = 1;
                                        obj.type = MsgType.OBJ_MSG;
                                        obj.bref = true;
                                        m_allNormalObjectsInFolder[Convert.ToInt32(danglingOffsets[index])].child = i;
                                        danglingOffsets.Remove(danglingOffsets[index]);
                                        break;
                                    }
                                }

                                // With neither kind of match, the record waits in danglingOffsets
                                // for a later record whose offset equals its nextoffset.
                                if (bFoundHeadObject == 0 && bMatched == 0)
                                {
                                    danglingOffsets.Add(i);
                                }
                            }
                        }
                        

                        obj = null;
                        nxtobj = null;
                    }
                    catch (Exception ex)
                    {
                        LogError(CLASS_NAME, strMethodName + "Exception in linking object= " + i, ex);
                    }

                    // Maps linking progress onto 25 to 35. For example, i = 500 of 2000 gives
                    // (int)(0.25 * 10) + 25 = 27. Because i stays below iLength, this phase tops
                    // out at 34.
                    int iPercent = CalculatePercentage(i, iLength, 10, 25);

                    if (iPercent < 0)
                    {
                        iPercent = 0;
                    }
                    if (iPercent <= 35 && iPercent >= 25
                        && m_iPercentage < iPercent)
                    {
                        m_iPercentage = iPercent;
                        if (null != eGetPercentage)
                        {
                            eGetPercentage(m_iPercentage);

                        }
                    }

                }
                LogInfo(CLASS_NAME, strMethodName, "Total " + iObjects + " suspecious object identified");
                #region helper logs
                if (isHelperLogEnabled)
                {
                    //Save log file
                    string strAllMarkerLocation = null; StringBuilder sb = null;
                    strAllMarkerLocation = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "AllMarkerLater1_" + folder + ".csv");
                    sb = new StringBuilder();
                    sb.AppendLine("pos,offset,nextoffset,length,child,ref,type");
                    string strType;
                    foreach (advanceobject objAdvLocal in m_allNormalObjectsInFolder)
                    {
                        strType = "";
                        if (MsgType.OBJ_UNKNOWN == objAdvLocal.type) { strType = "OBJ_UNKNOWN"; }
                        else if (MsgType.OBJ_BAD == objAdvLocal.type) { strType = "OBJ_BAD"; }
                        else if (MsgType.OBJ_MSG == objAdvLocal.type) { strType = "OBJ_MSG"; }
                        else if (MsgType.OBJ_MSG_END == objAdvLocal.type) { strType = "OBJ_MSG_END"; }
                        else if (MsgType.OBJ_MSG_BEGIN == objAdvLocal.type) { strType = "OBJ_MSG_BEGIN"; }
                        else if (MsgType.OBJ_MSG_CORRUPT == objAdvLocal.type) { strType = "OBJ_MSG_CORRUPT"; }
                        else if (MsgType.OBJ_MSG_DELETED_BEGIN == objAdvLocal.type) { strType = "OBJ_MSG_DELETED_BEGIN"; }
                        else if (MsgType.OBJ_MSG_DELETED == objAdvLocal.type) { strType = "OBJ_MSG_DELETED"; }
                        else if (MsgType.OBJ_MSG_DELETED_END == objAdvLocal.type) { strType = "OBJ_MSG_DELETED_END"; }
                        sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6}", objAdvLocal.pos, objAdvLocal.offset, objAdvLocal.nextoffset, objAdvLocal.length, objAdvLocal.child, objAdvLocal.bref, strType));
                    }
                    File.WriteAllText(strAllMarkerLocation, sb.ToString());
                    
                    //Save log file
                    strAllMarkerLocation = null; 
                    sb = null;

                    strAllMarkerLocation = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "AllHeader" + folder + ".csv");
                    sb = new StringBuilder();

                    sb.AppendLine("pos,offset,nextoffset,length,child,ref,type");

                    for (int i = 0; i < typeBeginItems.Count; i++)
                    {
                        obj = null;
                        obj = m_allNormalObjectsInFolder[typeBeginItems[i]];

                        strType = "";
                        if (MsgType.OBJ_UNKNOWN == obj.type) { strType = "OBJ_UNKNOWN"; }
                        else if (MsgType.OBJ_BAD == obj.type) { strType = "OBJ_BAD"; }
                        else if (MsgType.OBJ_MSG == obj.type) { strType = "OBJ_MSG"; }
                        else if (MsgType.OBJ_MSG_END == obj.type) { strType = "OBJ_MSG_END"; }
                        else if (MsgType.OBJ_MSG_BEGIN == obj.type) { strType = "OBJ_MSG_BEGIN"; }
                        else if (MsgType.OBJ_MSG_CORRUPT == obj.type) { strType = "OBJ_MSG_CORRUPT"; }
                        else if (MsgType.OBJ_MSG_DELETED_BEGIN == obj.type) { strType = "OBJ_MSG_DELETED_BEGIN"; }
                        else if (MsgType.OBJ_MSG_DELETED == obj.type) { strType = "OBJ_MSG_DELETED"; }
                        else if (MsgType.OBJ_MSG_DELETED_END == obj.type) { strType = "OBJ_MSG_DELETED_END"; }
                        sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6}", obj.pos, obj.offset, obj.nextoffset, obj.length, obj.child, obj.bref, strType));
                         
                        obj = null;
                    }
                    File.WriteAllText(strAllMarkerLocation, sb.ToString());
                    sb = null;
                    obj = null;
                } 
                #endregion
                // Pass two covers only the surviving heads.
                iLength = typeBeginItems.Count;

                int totalElementsInNormList = typeBeginItems.Count;
                int Loop = 0;

                // Walks the heads from the back, so removing the current entry does not shift any
                // entry that is still to be visited.
                for (int i = iLength - 1; i >= 0; i--)
                {
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        int iLocal = typeBeginItems[i];
                        // Follows child links to the last block of the chain. The loop stops at
                        // -1, at an index outside the list, or at a record that links to itself.
                        for (Loop = -1; iLocal >= 0 && iLocal < m_allNormalObjectsInFolder.Count && m_allNormalObjectsInFolder[iLocal].child != -1 && Loop != iLocal; Loop = iLocal, iLocal = m_allNormalObjectsInFolder[iLocal].child)
                        {
                        }

                        // A chain whose last block still names a successor is incomplete, so this
                        // head produces no mail.
                        if (m_allNormalObjectsInFolder[iLocal].child == -1 && m_allNormalObjectsInFolder[iLocal].nextoffset != 0)
                        {
                            typeBeginItems.Remove(typeBeginItems[i]);
                            LogInfo(CLASS_NAME, strMethodName, "Mail " + i + " rejected as last object in chain has nextoffset= " + m_allNormalObjectsInFolder[i].nextoffset);
                        }
                        else if (MsgType.OBJ_MSG_BEGIN == m_allNormalObjectsInFolder[typeBeginItems[i]].type)
                        {
                            // Only heads still typed OBJ_MSG_BEGIN become mails. A head that was
                            // demoted to OBJ_MSG without being removed is dropped here. Each mail
                            // gets a fresh GUID under this reader, mailbox and folder.
                            MailID mailId = new MailID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, f_threadParams.folderId.m_strFolderID, Guid.NewGuid().ToString());
                            // The second argument is the head's list index, not a file position.
                            // SaveMailToEML starts its walk there.
                            MailInfo mailInfo = new MailInfo(mailId, typeBeginItems[i], m_strDestFolderPath, strFilePath);
                            m_allMailsInfo.Add(mailInfo.m_mailId.m_strMailID, mailInfo);
                            mailId = null;
                            mailInfo = null;
                        }

                        // Maps this pass onto 35 to 40. The numerator runs from 1 up to the total,
                        // so with 8 heads, i = 5 gives (int)(3 / 8 * 5) + 35 = 36, and i = 0 gives
                        // 40.
                        int denominator = 35;
                        int iPercent = CalculatePercentage(totalElementsInNormList - i, totalElementsInNormList,
                            5, denominator);
                        if (iPercent < 0)
                        {
                            iPercent = 0;
                        }
                        if (iPercent <= 5 + denominator && iPercent >= denominator && m_iPercentage < iPercent)
                        {
                            m_iPercentage = iPercent;
                            if (null != eGetPercentage)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }

                    }
                    catch (Exception ex)
                    {
                        LogError(CLASS_NAME, strMethodName, ex);
                    }
                }
                #region helper logs
                if (isHelperLogEnabled)
                {
                    //Save log file
                    string strAllMarkerLocation = null; StringBuilder sb = null;

                    sb = new StringBuilder();
                    strAllMarkerLocation = Path.Combine(@"c:\\prinovex-debug-point-DBXConverter", "AllHeaderLater" + f_threadParams.folderId + ".csv"); 
                    sb.AppendLine("pos,offset,nextoffset,length,child,ref,type");

                    for (int i = 0; i < typeBeginItems.Count; i++)
                    {
                        obj = null;
                        obj = m_allNormalObjectsInFolder[typeBeginItems[i]];

                        string strType = "";
                        if (MsgType.OBJ_UNKNOWN == obj.type) { strType = "OBJ_UNKNOWN"; }
                        else if (MsgType.OBJ_BAD == obj.type) { strType = "OBJ_BAD"; }
                        else if (MsgType.OBJ_MSG == obj.type) { strType = "OBJ_MSG"; }
                        else if (MsgType.OBJ_MSG_END == obj.type) { strType = "OBJ_MSG_END"; }
                        else if (MsgType.OBJ_MSG_BEGIN == obj.type) { strType = "OBJ_MSG_BEGIN"; }
                        else if (MsgType.OBJ_MSG_CORRUPT == obj.type) { strType = "OBJ_MSG_CORRUPT"; }
                        else if (MsgType.OBJ_MSG_DELETED_BEGIN == obj.type) { strType = "OBJ_MSG_DELETED_BEGIN"; }
                        else if (MsgType.OBJ_MSG_DELETED == obj.type) { strType = "OBJ_MSG_DELETED"; }
                        else if (MsgType.OBJ_MSG_DELETED_END == obj.type) { strType = "OBJ_MSG_DELETED_END"; }
                        sb.AppendLine(string.Format("{0},{1},{2},{3},{4},{5},{6}", obj.pos, obj.offset, obj.nextoffset, obj.length, obj.child, obj.bref, strType));
                    }
                    File.WriteAllText(strAllMarkerLocation, sb.ToString());
                    
                    sb = null;
                    obj = null;
                } 
                #endregion
                LogInfo(CLASS_NAME, strMethodName, typeBeginItems.Count + " Mail headers identified");

                folder = (null);
                typeBeginItems = null;
                m_allNormalObjectsInFolder = null;

                folderKeyAdvList = null;
                danglingOffsets = null;
                obj = null;
                nxtobj = null;
                strFilePath = null;
                p_threadParams = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME
                    , strMethodName
                    , "END: before GC.collect");

                // Set in finally so that a waiter wakes even after a failure. The same event is
                // set again after the finally.
                if (f_threadParams != null && f_threadParams.m_doneEvent != null)
                {
                    f_threadParams.m_doneEvent.Set();
                    m_allNormalObjectsInFolder = null;
                }
                // Marks the linking step as finished for AllThreadsCompleted.
                m_ThreadScanCompleted = true;

                folder = null;
                typeBeginItems = null;
                m_allNormalObjectsInFolder = null;

                folderKeyAdvList = null;
                danglingOffsets = null;
                obj = null;
                nxtobj = null;
                strFilePath = null;
                p_threadParams = null;
                GC.Collect();
                LogInfo(CLASS_NAME, strMethodName, "END");
            }

            if (f_threadParams != null && f_threadParams.m_doneEvent != null)
            {
                f_threadParams.m_doneEvent.Set();
                f_threadParams = null;
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds one mail's raw bytes. Starting at the head record whose list index is
        /// MailInfo.m_offset, it follows child links and appends each block's payload to the EML
        /// file. It returns true when the file already exists or the walk finishes. It returns
        /// false for an empty EML path, a stop request, a head not typed OBJ_MSG_BEGIN, an index
        /// past the list, or a file error. A failure on a single block is logged and the walk
        /// continues.
        /// </summary>
        private bool SaveMailToEML(MailInfo p_mailInfo)
        {
            string strMethodName = "SaveMailToEML";
            List<advanceobject> alAllObjects = null;
            bool bResult = false;
            const int iAllocateReadAllBuffers = 5;
            const int iAllocateBlockSize = 512;
            byte[] arrBlockBuffer = null;
            byte[] arrSaveBuffer = null;

            try
            {
                string folderKeyAdvList = p_mailInfo.m_mailId.m_objFolderID.GetUniqueFolderID();
                alAllObjects = m_allNormalObjects[folderKeyAdvList];

                int iObjectIndex = 0;
                string strSavePath = string.Empty;
                int iObjectCountToWriteToDisk = 0;
                LogInfo(CLASS_NAME, strMethodName, "Start");

                // An EML already on disk is reused as it is. This check comes before the
                // empty-path and stop checks, so it wins even during a stop.
                if(File.Exists(p_mailInfo.m_strEmlPath))
                {
                    return true;
                }
                if (string.IsNullOrEmpty(p_mailInfo.m_strEmlPath) || m_bStopProcess)
                {
                    return false;
                }

                // m_offset is a list index set by identifyRecoverableMails, not a byte position in
                // the file.
                iObjectIndex = p_mailInfo.m_offset;
                try
                {

                    // Any record other than a chain head leaves bResult false, and no file is
                    // created.
                    if (alAllObjects[iObjectIndex].type == MsgType.OBJ_MSG_BEGIN)
                    {
                        if (!Directory.Exists(p_mailInfo.m_tempFolderPath))
                        {
                            Directory.CreateDirectory(p_mailInfo.m_tempFolderPath);
                        }
                        strSavePath = p_mailInfo.m_strEmlPath;

                        iObjectIndex = p_mailInfo.m_offset;

                        LogInfo(CLASS_NAME, strMethodName, "Mail " + p_mailInfo.m_mailId.GetUniqueID() + " Starts at " + alAllObjects[iObjectIndex].pos + " Offset");


                        // Holds up to five blocks, 5 x 512 = 2560 bytes, from the start of the
                        // message for ValidateMessageHeader.
                        arrBlockBuffer = new byte[iAllocateReadAllBuffers * iAllocateBlockSize];
                        int Blocks = iAllocateReadAllBuffers;
                        int Position = 0;
                        using (var fsRead = File.OpenRead(p_mailInfo.m_strSrcFilePath))
                        {
                            // Append mode always starts on a new file here, because an existing
                            // EML returned earlier.
                            using (var fsWrite = new FileStream(strSavePath, FileMode.Append))
                            {

                                // Walks the chain through child indices. The walk ends at -1, the
                                // value every record starts with and the one left on a chain's
                                // last block.
                                while (iObjectIndex >= 0)
                                {
                                    try
                                    {
                                        if (m_bStopProcess)
                                        {
                                            return false;
                                        }
                                        // A child index past the end of the list abandons the
                                        // mail. Part of the file may already have been written by
                                        // then.
                                        if (iObjectIndex >= alAllObjects.Count)
                                        {
                                            LogInfo(CLASS_NAME, strMethodName, "Mail rejected due to object index out of bound. Object index: " + iObjectIndex + 1 + " out of total: " + alAllObjects.Count);
                                            return false;
                                        }

                                        iObjectCountToWriteToDisk = alAllObjects[iObjectIndex].length;
                                        // Each payload follows its 16-byte header, so a record at
                                        // pos 100000 is read from 100016. Seek returns the new
                                        // position, which is positive for any such pos.
                                        if (0 < fsRead.Seek(alAllObjects[iObjectIndex].pos + 16/*Entry*/, SeekOrigin.Begin))
                                        {
                                            arrSaveBuffer = null;
                                            // Length is at most 0x200 by the acceptance test in
                                            // advanceSearch, so a 512-byte buffer always holds one
                                            // block.
                                            arrSaveBuffer = new byte[iAllocateBlockSize];

                                            if (0 < fsRead.Read(arrSaveBuffer, 0, alAllObjects[iObjectIndex].length))
                                            {
                                                // Only the first five blocks feed the header check.
                                                // Later blocks are only written to the file.
                                                if (0 < Blocks)
                                                {
                                                    Array.Copy(arrSaveBuffer, 0, arrBlockBuffer, Position, alAllObjects[iObjectIndex].length);
                                                    Position += alAllObjects[iObjectIndex].length;
                                                    Blocks--;
                                                }
                                                fsWrite.Write(arrSaveBuffer, 0, alAllObjects[iObjectIndex].length);
                                                arrSaveBuffer = null;
                                            }
                                            else
                                            {
                                                LogInfo(CLASS_NAME, strMethodName, "Error reading block No:" + iObjectIndex + " (offset=" + alAllObjects[iObjectIndex].pos + ") of Email id: " + p_mailInfo.m_mailId.GetUniqueID());
                                            }
                                        }
                                        else
                                        {
                                            LogInfo(CLASS_NAME, strMethodName, "Error while moving file pointer to offset:" + alAllObjects[iObjectIndex].pos + " of block: " + iObjectIndex + " of Email id: " + p_mailInfo.m_mailId.GetUniqueID());
                                        }
                                    }

                                    catch (Exception exinner)
                                    {
                                        LogError(CLASS_NAME, strMethodName + "; Exception for block No:" + iObjectIndex + " (offset=" + alAllObjects[iObjectIndex].pos + ") of Email id: " + p_mailInfo.m_mailId.GetUniqueID(), exinner);
                                        bResult = false;

                                    }
                                    // Moves to the next block. A block whose read failed still
                                    // hands on its child, so one bad block does not end the walk.
                                    iObjectIndex = alAllObjects[iObjectIndex].child;
                                }
                                // The check result is only logged. The mail is kept, and the
                                // method still returns true.
                                if (!ValidateMessageHeader(arrBlockBuffer, iObjectCountToWriteToDisk))
                                {
                                    LogInfo(CLASS_NAME, strMethodName, "Mail " + p_mailInfo.m_mailId.GetUniqueID() + " rejected as no valid mail header found in it.");
                                }
                                LogInfo(CLASS_NAME, strMethodName, "Mail:" + p_mailInfo.m_mailId.GetUniqueID() + " saved successfully to file:" + p_mailInfo.m_strSrcFilePath);
                                bResult = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(CLASS_NAME, strMethodName + "Exception while writing " + p_mailInfo.m_mailId.GetUniqueID() + " mail at " + p_mailInfo.m_strSrcFilePath, ex);
                    bResult = false;

                }
                folderKeyAdvList = null;
                strSavePath = null;
                alAllObjects = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME
                    , strMethodName
                    , "END: before GC.collect");

                if (alAllObjects != null)
                {
                    alAllObjects = null;
                }
                GC.Collect();
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            alAllObjects = null;
            arrBlockBuffer = null;
            arrSaveBuffer = null;
            return bResult;
        }

        private bool AllThreadsCompleted()
        {
            return m_ThreadScanCompleted;
        }

        /// <summary>
        /// Finally write all the posted mails into disk
        /// </summary>
        /// <param name="p_objThreadParam"></param>
        private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
        {
            string strMethodName = "ThreadProcWriteAllMailsInQ";
            // Runs directly at the end of ThreadFileScan for one folder. Every MailInfo of that
            // folder is turned into a Mail and sent through eGetMail, so the scan itself delivers
            // the mails. Mails of other folders are passed over by comparing folder ID strings.
            dbxThreadParams objGetMailListParams = (dbxThreadParams)p_objThreadParam;
            int iPercentage = -1;
            try
            {
                
                LogInfo(CLASS_NAME, strMethodName, "Start");

                // The loop reads m_allMailsInfo without changing it. Mails added by earlier files
                // are visited too, but the folder test skips them.
                foreach (MailInfo objMailInfo in m_allMailsInfo.Values)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }

                    if (null != objMailInfo && objMailInfo.m_mailId.m_objFolderID.m_strFolderID == objGetMailListParams.folderId.m_strFolderID)
                    {
                        // Passes a default AttachFilterOptions here, whereas the GetMailList and
                        // folder-item worker threads pass null.
                        Mail objMailNew = getMailFromMailInfo(objMailInfo, new AttachFilterOptions());
                        if (null == objMailNew)
                        {
                            continue;
                        }

                        if (null != eGetMail && null != objMailNew)
                        {
                            eGetMail(objMailNew);
                            // The folder count grows only when a handler received the mail.
                            // processFolderParams and ThreadFileScan later report this count.
                            m_objFolder[objMailNew.m_objMail_ID.m_objFolderID.GetUniqueFolderID()].totalItemsCount++;
                        }

                        int denominator = 40;

                        // Maps writing progress onto 40 to 100, measured against all mails of
                        // every folder. For example, 30 mails written of 120 gives (int)(0.25 *
                        // 60) + 40 = 55.
                        iPercentage = CalculatePercentage(
                            m_objFolder[objMailNew.m_objMail_ID.
                            m_objFolderID.GetUniqueFolderID()].totalItemsCount,
                            m_allMailsInfo.Count,
                            60, denominator);

                        if (iPercentage < 0)
                        {
                            iPercentage = 0;
                        }
                        if (iPercentage <= denominator + 60 && iPercentage >= denominator && m_iPercentage < iPercentage)
                        {
                            m_iPercentage = iPercentage;

                            if (null != eGetPercentage)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }

                        objMailNew = null;
                    }

                }
            } 
            catch (Exception ex) 
            { 
                LogError(CLASS_NAME, strMethodName, ex);
                
            }
            finally
            {
                LogInfo(CLASS_NAME
                    , strMethodName
                    , "END: Before GC");
                // Set in finally. Here the caller runs this method directly, so nothing waits on
                // the event.
                objGetMailListParams.m_doneEvent.Set();
                GC.Collect();

                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            p_objThreadParam = null;
            objGetMailListParams = null;
            GC.Collect();
        }

        /// <summary>
        /// Computes (int)(current / max * outOf) + initial. It returns -1 when max is 0 or less,
        /// when current is negative, or when current exceeds max, and callers clamp that -1 to 0.
        /// For example, (3, 12, 10, 25) gives (int)2.5 + 25 = 27, and (13, 12, 10, 25) gives -1.
        /// </summary>
        public int CalculatePercentage(long p_currentOffset, long maxElements, float p_percentageOutOf, int p_initialPercentage)
        {
            string strMethodName = "CalculatePercentage";
            LogInfo(CLASS_NAME, strMethodName, "Start");
            try
            {
                //Calculate percentage

                if (maxElements > 0 && p_currentOffset >= 0 && maxElements >= p_currentOffset)
                {

                    // The cast truncates toward zero, so a phase only reaches its top value when
                    // current equals max.
                    int iPercent = (int)(((double)p_currentOffset / (double)maxElements) * p_percentageOutOf) + p_initialPercentage;
                    return iPercent;

                }

            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                return -1;
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return -1;
        }

        /// <summary>
        /// Shared by both GetMail overloads. It looks up the MailInfo by ID string and builds the
        /// Mail with the attachment filter from GetParams, if any. It returns null for an empty ID
        /// or a failed build.
        /// </summary>
        private Mail ProcessMail(MailID p_objMailId, GetParams p_oGetParams)
        {
            string strMethodName = "ProcessMail";
            AttachFilterOptions objAttachFilter = null;

            MailInfo objMailInfo = null;
            // The eGetAttachment handlers are removed for the duration of the call and restored in
            // finally, whichever way the method exits.
            AttachmentFound objAttachmentHandlers = eGetAttachment;
            eGetAttachment = null;
            Mail objNewMail = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");

                if (null != p_oGetParams)
                {
                    objAttachFilter = p_oGetParams.AttachFilter;
                }
                if (string.IsNullOrEmpty(p_objMailId.m_strMailID))
                {
                    return null;
                }
                // The destination directory is created here if missing, whereas the worker-thread
                // variants refuse to run without it.
                if (!Directory.Exists(m_strDestFolderPath))
                {
                    Directory.CreateDirectory(m_strDestFolderPath);
                }
                // An unknown ID makes the Dictionary indexer throw. The catch logs the exception,
                // and the method returns null.
                objMailInfo = m_allMailsInfo[p_objMailId.m_strMailID];
                if (null == objMailInfo)
                {
                    return null;
                }
                objNewMail = getMailFromMailInfo(objMailInfo, objAttachFilter);

                p_objMailId = null;
                p_oGetParams = null;

                objMailInfo = null;
                objAttachFilter = null;
                return objNewMail;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                eGetAttachment = objAttachmentHandlers;
                objMailInfo = null;
                objAttachFilter = null;
                p_objMailId = null;
                p_oGetParams = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return null;
        }

        /// <summary>
        /// Turns a MailInfo into a Mail. SaveMailToEML writes or reuses the EML, and then
        /// MailManipulator.MailHeaderPropertiesMapping receives the EML path, folder path,
        /// destination and filter. The new Mail keeps the EML path, the MailID and the folder key.
        /// It returns null when the EML cannot be written or any step throws.
        /// </summary>
        private Mail getMailFromMailInfo(MailInfo p_objMailInfo, AttachFilterOptions p_oAttachFilter)
        {
            string strMethodName = "getMailFromMailInfo";
            MailManipulator objMailManupulator = new MailManipulator();
            Mail objMailLocal = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (true == SaveMailToEML(p_objMailInfo))
                {
                    objMailManupulator.m_objMail = new Mail();
                    objMailManupulator.m_objMail.m_strEMLFilePath = p_objMailInfo.m_strEmlPath;
                    objMailManupulator.m_objMail.m_objMailID = p_objMailInfo.m_mailId;
                    objMailManupulator.m_objMail.m_strFolderPath = p_objMailInfo.m_mailId.m_objFolderID.GetUniqueFolderID();
                    // Needs the mail's folder in m_objFolder to get the folder path. A missing key
                    // throws, and the method returns null.
                    objMailManupulator.MailHeaderPropertiesMapping(p_objMailInfo.m_strEmlPath, m_objFolder[p_objMailInfo.m_mailId.m_objFolderID.GetUniqueFolderID()].m_Folder.m_folderPath, m_strDestFolderPath, p_oAttachFilter);
                    objMailManupulator.m_objMail.m_objIPMClassType = IPMClassType.IPM_Note;
                    // m_Mode comes from the last InitiateScan. In NORMAL_MODE the EML is deleted
                    // once mapping is done, so the next request writes it again. In PREVIEW_MODE
                    // it stays, and the next SaveMailToEML for this mail returns at once.
                    if (m_Mode == Mode.NORMAL_MODE)
                    {
                        if (!string.IsNullOrEmpty(objMailManupulator.m_objMail.m_strEMLFilePath))
                        {
                            try
                            {
                                if (File.Exists(objMailManupulator.m_objMail.m_strEMLFilePath))
                                {
                                    File.Delete(objMailManupulator.m_objMail.m_strEMLFilePath);
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                    objMailLocal = objMailManupulator.m_objMail;
                    objMailManupulator.m_objMail = null;
                }
                else
                {
                    objMailLocal = null;
                }

                p_objMailInfo = null;
                p_oAttachFilter = null;
                if (null != objMailManupulator.m_objMail)
                {
                    objMailManupulator.m_objMail = null;
                }
                objMailManupulator = null;
                return objMailLocal;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                return null;
            }
            finally
            {
                p_objMailInfo = null;
                p_oAttachFilter = null;
                objMailManupulator = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }

        }

        /// <summary>
        /// Decides whether the first blocks of a message look like a mail header, judging by which
        /// header names appear. It returns true when the strong combination is present (Received,
        /// Delivered-To or Envelope-To, Return-Path or Reply-To, From, To and Subject), or when at
        /// least six names were counted. A length larger than the buffer throws in Array.Copy, and
        /// the result is then false.
        /// </summary>
        private bool ValidateMessageHeader(byte[] p_bufferdata, Int32 p_lengthOfFirstBlock)
        {
            string strMethodName = "ValidateMessageHeader";
            bool bMessageValid = true;
            int iOccurance = 0;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                byte[] databig = new byte[p_lengthOfFirstBlock];
                Array.Copy(p_bufferdata, 0, databig, 0, p_lengthOfFirstBlock);
                // The whole buffer is decoded with the platform default encoding and lower-cased,
                // so matching ignores case. The matches are plain substring tests, so "to:" also
                // matches inside "reply-to:" or "delivered-to:".
                string big = Encoding.Default.GetString(p_bufferdata).ToLower();
                if (big.Contains("from:")) { iOccurance++; }
                if (big.Contains("to:")) { iOccurance++; }
                if (big.Contains("subject:")) { iOccurance++; }
                if (big.Contains("date:")) { iOccurance++; }
                if (big.Contains("mime-version:")) { iOccurance++; }
                if (big.Contains("x-mimeole:")) { iOccurance++; }

                // The extra names are counted only after all six basic ones were found, so the
                // count can reach 6 only through From, To, Subject, Date, MIME-Version and
                // X-MimeOLE.
                if (6 == iOccurance)
                {

                    if (big.Contains("return-path:")) { iOccurance++; }
                    if (big.Contains("reply-to:")) { iOccurance++; }
                    if (big.Contains("envelope-to:")) { iOccurance++; }
                }
                // Received and Delivered-To are only counted once at least one extra name was
                // found.
                if (iOccurance >= 7)
                {
                    if (big.Contains("received:")) { iOccurance++; }
                    if (big.Contains("delivered-to:")) { iOccurance++; }
                }
                // For example, a buffer with only From, To and Subject counts 3 and fails the
                // strong test, so it is rejected. A buffer with those three plus Received,
                // Delivered-To and Return-Path also counts 3 but passes the strong test.
                if (!(big.Contains("received:") && (big.Contains("delivered-to:") || big.Contains("envelope-to:")) &&
                    (big.Contains("return-path:") || Encoding.Default.GetString(databig).ToLower().Contains("reply-to:")) &&
                    big.Contains("from:") && big.Contains("to:") && big.Contains("subject:")))
                {
                    if (!(big.Contains("received:") && (big.Contains("delivered-to:") || big.Contains("envelope-to:")) &&
                  (big.Contains("return-path:") || Encoding.Default.GetString(databig).ToLower().Contains("reply-to:")) &&
                  big.Contains("from:") && big.Contains("to:") && big.Contains("subject:")))
                    {
                        if (6 > iOccurance)
                        {
                            bMessageValid = false;
                        }
                    }
                }
                p_bufferdata = null;
                return bMessageValid;

            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                bMessageValid = false;
            }
            finally
            {
                p_bufferdata = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return bMessageValid;


        }
        #endregion

        #region New Threads

        /// <summary>
        /// Worker for GetMailList(MailID[]). It builds each requested mail in order, hands it to
        /// eGetMail and disposes it. Each of the early exits, for a stop, an empty ID list, an
        /// empty or missing destination, or no mails, sets the done event that the caller blocks
        /// on.
        /// </summary>
        private void ThreadProcGetMailList(object p_objGetMailListParams)
        {
            string strMethodName = "ThreadProcGetMailList";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                dbxMailListParams objGetMailListParams = (dbxMailListParams)p_objGetMailListParams;
                // Every return from here on sets the done event first, so GetMailList never keeps
                // waiting on a request that was refused.
                if (m_bStopProcess)
                {
                    objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                string strExportFolder = m_strDestFolderPath;

                if (objGetMailListParams.m_objMailIds.Length <= 0 || string.IsNullOrEmpty(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mail IDs OR Destination Path Cannot be NULL !!!");
                    objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (!Directory.Exists(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Path does not exists.");
                    objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (m_allMailsInfo.Count <= 0)
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mails not Found  !!!");
                    objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                try
                {
                    for (int iCntL = 0; iCntL < objGetMailListParams.m_objMailIds.Length; iCntL++)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            if (null != eGetPercentage)
                            {
                                try
                                {
                                    // Reported before each mail, so the first report is 0 and 100
                                    // is never reached in this loop. For example, 3 of 8 gives 300
                                    // / 8 = 37.
                                    m_iPercentage = iCntL * 100 / objGetMailListParams.m_objMailIds.Length;
                                    if (m_iPercentage >= 0 && m_iPercentage <= 100)
                                    {
                                        eGetPercentage(m_iPercentage);
                                    }
                                }
                                catch (Exception exinner)
                                {
                                    LogError(CLASS_NAME, strMethodName, exinner);
                                }
                            }
                            MailInfo objMailInfo = m_allMailsInfo[objGetMailListParams.m_objMailIds[iCntL].m_strMailID];
                            if (null == objMailInfo)
                            {
                                continue;
                            }
                            Mail objMail = getMailFromMailInfo(objMailInfo, null);
                            if (null != objMail)
                            {
                                // Counted before the handler check, so a mail counts even when no
                                // handler is attached.
                                m_uiSuccessMailCnt++;
                                if (eGetMail != null)
                                {
                                    eGetMail(objMail);
                                }
                                // The Mail is disposed as soon as the handler returns.
                                objMail.Dispose();
                            }
                            objMailInfo = null;
                            objMail = null;
                        }
                        catch (Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName, ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError(CLASS_NAME, strMethodName, ex);
                }
                finally
                {
                    objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                }
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                p_objGetMailListParams = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Worker for processFolderParams. It walks every MailInfo, builds those whose folder ID
        /// matches, and applies the object filter from GetParams when it carries an e-mail filter.
        /// Mails that survive are typed as notes, counted, sent through eGetMail and disposed. Each
        /// early exit, for a stop, a missing folder ID, no mails, or an empty or missing
        /// destination, sets the done event first.
        /// </summary>
        private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
        {
            string strMethodName = "ThreadProcGetFolderItems";
            int iCntL = 0;
            dbxFolderItemsParams objGetFolderItemsParams = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                objGetFolderItemsParams = (dbxFolderItemsParams)p_objGetFolderItemsParams;
                
                MailInfo objMailInfo = null;

                if (m_bStopProcess)
                {
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (null == objGetFolderItemsParams.m_objFolderId)
                {
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (null == objGetFolderItemsParams.m_objFolderId.m_strFolderID)
                {
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }

                string strExportFolder = m_strDestFolderPath;

                // Each refusal here sets the done event, so processFolderParams stops waiting.
                if (m_allMailsInfo.Count <= 0 || string.IsNullOrEmpty(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mail IDs OR Destination Path Cannot be NULL !!!");
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (!Directory.Exists(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Path does not exists.");
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (m_allMailsInfo.Count <= 0)
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mails not Found  !!!");
                    objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    return;
                }


                try
                {
                    foreach (object objMailInfoLocal in m_allMailsInfo.Values)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            if (null != eGetPercentage)
                            {
                                try
                                {
                                    // The percentage counts every mail in m_allMailsInfo,
                                    // including those of other folders, so a single folder may
                                    // finish well below 100.
                                    m_iPercentage = iCntL * 100 / m_allMailsInfo.Count;
                                    if (m_iPercentage >= 0 && m_iPercentage <= 100)
                                    {
                                        eGetPercentage(m_iPercentage);
                                    }
                                }
                                catch (Exception exinner)
                                {
                                    LogError(CLASS_NAME, strMethodName, exinner);
                                }
                            }
                            objMailInfo = (MailInfo)objMailInfoLocal;
                            // Folder membership is decided by comparing folder ID strings, not by
                            // the whole FolderID.
                            if(null != objMailInfo &&
                               objMailInfo.m_mailId.m_objFolderID.m_strFolderID.Equals(objGetFolderItemsParams.m_objFolderId.m_strFolderID))
                            {

                            if (null != objMailInfo.m_mailId)
                            {
                                Mail objMail = getMailFromMailInfo(objMailInfo, null);
                                if (null != objMail )
                                {
                                    SysReader2CommanMethods objSys = null;
                                    if (null != objGetFolderItemsParams.m_oGetParams)
                                    {
                                        try
                                        {
                                            // In NORMAL_MODE the EML is deleted before filtering.
                                            // The Mail still holds the path.
                                            if (objGetFolderItemsParams.m_oGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.NORMAL_MODE) && File.Exists(objMail.m_strEMLFilePath))
                                            {
                                                File.Delete(objMail.m_strEMLFilePath);
                                            }
                                            if (null != objGetFolderItemsParams.m_oGetParams && null != objGetFolderItemsParams.m_oGetParams.ObjectFilter &&
                                                objGetFolderItemsParams.m_oGetParams.ObjectFilter.bIsEmailFilter)
                                            {
                                                objSys = new SysReader2CommanMethods();
                                                bool blnRetValue = true;
                                                // applyFilter can clear blnRetValue, and the mail is
                                                // then dropped without being counted or sent.
                                                objSys.applyFilter(ref blnRetValue, objGetFolderItemsParams.m_oGetParams, objMail, MailItemType.STANDARD_MAILITEMTYPE);
                                                if (blnRetValue == false)
                                                {
                                                    objMail = null;
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        { }
                                    }
                                    if (null != objMail)
                                    {
                                        objMail.m_objIPMClassType = IPMClassType.IPM_Note;
                                        m_uiSuccessMailCnt++;
                                        if (eGetMail != null)
                                        {
                                            eGetMail(objMail);
                                        }
                                        objMail.Dispose();
                                    }
                                    objSys = null;
                                }
                                objMail = null;
                            }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName, ex);
                        }
                        // Incremented after the catch, so the percentage advances even for mails
                        // that failed.
                        iCntL++;
                    }

                    if (null != objGetFolderItemsParams)
                    {
                        objGetFolderItemsParams.clear();
                    }
                    objGetFolderItemsParams = null;
                }
                catch (Exception ex)
                {
                    LogError(CLASS_NAME, strMethodName, ex);
                }
                finally
                {
                    if (null != objGetFolderItemsParams)
                    {
                        objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                    }
                }
                p_objGetFolderItemsParams = null;
                objMailInfo = null;
                strExportFolder = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                p_objGetFolderItemsParams = null;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Worker for GetAttachmentsFromAttachmentIds. For each ID it finds the owning mail through
        /// the item's generic ID, makes sure the EML exists, and has MailManipulator extract the
        /// attachment, which goes to eGetAttachment and is then disposed. The early exits set the
        /// done event, as in the other workers.
        /// </summary>
        private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
        {
            string strMethodName = "ThreadProcGetAttachmentsFromAttachmentIds";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                dbxAttachmentsFromIdsParams objAttachmentIds = (dbxAttachmentsFromIdsParams)p_objGetAttachmentsFromIdsParams;
                if (m_bStopProcess)
                {
                    objAttachmentIds.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                string strExportFolder = m_strDestFolderPath;

                if (objAttachmentIds.m_objAttachmentIds.Length <= 0 || string.IsNullOrEmpty(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mail IDs OR Destination Path Cannot be NULL !!!");
                    objAttachmentIds.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (!Directory.Exists(strExportFolder))
                {
                    LogInfo(CLASS_NAME, strMethodName, "Path does not exists.");
                    objAttachmentIds.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                if (m_allMailsInfo.Count <= 0)
                {
                    LogInfo(CLASS_NAME, strMethodName, "Mails not Found  !!!");
                    objAttachmentIds.m_objThreadParam.m_doneEvent.Set();
                    return;
                }
                MailInfo objMailInfo = null;
                AttachmentID objAttachmentId = null;
                Attachment objAttachment = null;

                try
                {
                    // iCnt indexes the array alongside the foreach, so lookups by index and
                    // attchId refer to the same entry.
                    int iCnt = 0;
                    foreach (AttachmentID attchId in objAttachmentIds.m_objAttachmentIds)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            if (null != eGetPercentage)
                            {
                                try
                                {
                                    m_iPercentage = iCnt * 100 / objAttachmentIds.m_objAttachmentIds.Length;
                                    if (m_iPercentage >= 0 && m_iPercentage <= 100)
                                    {
                                        eGetPercentage(m_iPercentage);
                                    }
                                }
                                catch (Exception exinner)
                                {
                                    LogError(CLASS_NAME, strMethodName, exinner);
                                }
                            }
                            // An unknown mail ID makes the indexer throw. The per-attachment catch
                            // logs it and moves to the next ID.
                            objMailInfo = m_allMailsInfo[objAttachmentIds.m_objAttachmentIds[iCnt].m_objItemID.m_strGenericID];
                            objAttachmentId = objAttachmentIds.m_objAttachmentIds[iCnt];
                            // SaveMailToEML reuses an EML already on disk, so in PREVIEW_MODE
                            // several attachments of one mail write the file once. In NORMAL_MODE
                            // the file is deleted after each attachment and written again for the
                            // next one.
                            if (SaveMailToEML(objMailInfo))
                            {
                                MailManipulator objMailManipulator = new MailManipulator();
                                objAttachment = objMailManipulator.GetAttachment(objMailInfo.m_strEmlPath, objAttachmentId, m_objFolder[attchId.m_objItemID.m_objFolderID.GetUniqueFolderID()].m_Folder.m_folderPath, m_strDestFolderPath);
                                if (null != objAttachment && null != eGetAttachment)
                                {

                                    eGetAttachment(objAttachment);
                                    // Counted only when a handler received the attachment.
                                    m_uiSuccessAttachmentCnt++;
                                    objAttachment.Dispose();
                                    objAttachment = null;
                                }
                                if (null != objMailManipulator)
                                {
                                    objMailManipulator.m_objMail = null;
                                }
                                objMailManipulator = null;
                                if (m_Mode == Mode.NORMAL_MODE && File.Exists(objMailInfo.m_strEmlPath))
                                {
                                    File.Delete(objMailInfo.m_strEmlPath);
                                }
                            }
                            objMailInfo = null;
                            objAttachmentId = null;
                            objAttachment = null;
                        }
                        catch (Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName, ex);
                        }
                        finally
                        {
                            // Incremented in finally, so iCnt stays aligned with the foreach even
                            // when an item throws.
                            iCnt++;
                        }
                    }
                    objMailInfo = null;
                    objAttachmentId = null;
                    objAttachment = null;
                }
                catch (Exception ex)
                {
                    LogError(CLASS_NAME, strMethodName, ex);
                }
                finally
                {
                    objAttachmentIds.m_objThreadParam.m_doneEvent.Set();
                }
                p_objGetAttachmentsFromIdsParams = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }
        #endregion

        #region New Implementation

        /// <summary>
        /// Blocks until the folder's mails have gone through eGetMail. It returns how many mails
        /// passed the filter in this request.
        /// </summary>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            processFolderParams(p_objGetParams, p_objFolderIds);
            return m_uiSuccessMailCnt;
        }
        /// <summary>
        /// Method to process the folder params.
        /// </summary>
        /// <param name="p_oGetParams"></param>
        /// <param name="p_objFolderId"></param>
        private void processFolderParams(GetParams p_oGetParams, FolderID p_objFolderId)
        {
            string strMethodName = "processFolderParams";
            dbxFolderItemsParams objFolderItemsParams = null;
            dbxThreadParams objThreadParams = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                // ResetCountVariables runs first, so the returned count covers only this request.
                ResetCountVariables();
                objFolderItemsParams = new dbxFolderItemsParams();
                objThreadParams = new dbxThreadParams();
                objThreadParams.m_doneEvent = new ManualResetEvent(false);

                objFolderItemsParams.m_oGetParams = p_oGetParams;
                objFolderItemsParams.m_objThreadParam = objThreadParams;
                objFolderItemsParams.m_objFolderId = p_objFolderId;

                Thread objThreadGetFolderItems = new Thread(ThreadProcGetFolderItems);
                objThreadGetFolderItems.Start(objFolderItemsParams);

                // The caller's thread stays blocked here until the worker sets the done event.
                objThreadParams.m_doneEvent.WaitOne();
                if (null != eFolderItemsCompletion)
                {
                    ClsFolderCompletion objFolderCompletion = new ClsFolderCompletion();
                    objFolderCompletion.m_objFolderID = p_objFolderId;
                    // The reported count is totalItemsCount, which this class only increases while
                    // a scan writes mails. It does not reflect the mails sent by this request.
                    objFolderCompletion.m_uiFolderItemsCnt = m_objFolder[p_objFolderId.GetUniqueFolderID()].totalItemsCount;
                    eFolderItemsCompletion(objFolderCompletion);
                    objFolderCompletion = null;
                }
                if (null != objThreadParams)
                {
                    objThreadParams.clear();
                }
                objThreadParams = null;
                p_oGetParams = null;
                p_objFolderId = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Builds one mail on the caller's thread through ProcessMail, then applies the object
        /// filter when GetParams carries one. It returns null when the mail cannot be built or the
        /// filter rejects it.
        /// </summary>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            string strMethodName = "GetMail";
            Mail objMail = null;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                objMail = ProcessMail(p_objMailId, p_objGetParams);
                if (null != objMail)
                {
                    if (null != p_objGetParams && null != p_objGetParams.ObjectFilter)
                    {
                        try
                        {
                            
                            // In NORMAL_MODE the EML is deleted before filtering. The returned
                            // Mail keeps the path, and a later request writes the file again
                            // through SaveMailToEML.
                            if (p_objGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.NORMAL_MODE) && File.Exists(objMail.m_strEMLFilePath))
                            {
                                File.Delete(objMail.m_strEMLFilePath);
                            }
                            SysReader2CommanMethods objSys = new SysReader2CommanMethods();
                            bool blnRetValue = true;
                            objSys.applyFilter(ref blnRetValue, p_objGetParams, objMail, MailItemType.STANDARD_MAILITEMTYPE);
                            if (blnRetValue == false)
                            {
                                return null;
                            }
                        }
                        catch (Exception ex)
                        { }
                    }
                }
                p_objMailId = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return objMail;
        }

        /// <summary>
        /// Sequential variant on the caller's thread. Each ID goes through GetMail with the same
        /// GetParams, and each mail returned is handed to eGetMail. Only mails handed to a handler
        /// are counted, and the count is local to this call rather than m_uiSuccessMailCnt. A stop
        /// request ends the loop before the next ID.
        /// </summary>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            string strMethodName = "GetMailList";
            uint iTotalSuccessMailCount = 0;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                foreach (MailID objMailId in p_objMailId)
                {
                    Mail objMail= null;
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        objMail = GetMail(p_objGetParams, objMailId);
                        if (null != objMail)
                        {
                            if (null != eGetMail)
                            {
                                eGetMail(objMail);
                                iTotalSuccessMailCount++;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(CLASS_NAME, strMethodName, ex);
                    }
                    objMail = null;
                }
                p_objMailId = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return iTotalSuccessMailCount;
        }

        /// <summary>
        /// Writes seven objects with BinaryFormatter in a fixed order: records, mail infos, reader
        /// GUID, source path, destination path, mailbox and folders. DeSerialize reads them back by
        /// position, so the two orders must change together. FileMode.Create replaces an existing
        /// file. An empty path or any exception, which is logged, gives false.
        /// </summary>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            string strMethodName = "Serialize";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (string.IsNullOrEmpty(p_strSerialiseFilePath))
                {
                    return false;
                }
                Stream fstream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                using (fstream)
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    objBinaryFormatter.Serialize(fstream, m_allNormalObjects);
                    objBinaryFormatter.Serialize(fstream, m_allMailsInfo);
                    objBinaryFormatter.Serialize(fstream, m_ReaderGuid);
                    objBinaryFormatter.Serialize(fstream, m_strSrcFilePath);
                    objBinaryFormatter.Serialize(fstream, m_strDestFolderPath);
                    objBinaryFormatter.Serialize(fstream, m_objMailbox);
                    objBinaryFormatter.Serialize(fstream, m_objFolder);
                    objBinaryFormatter = null;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                return false;
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Stores the paths from the parameters and then loads the file they name. Because those
        /// paths are now set, the string overload keeps them and ignores the saved paths unless
        /// they are empty.
        /// </summary>
        private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
        {
            String strMethodName = "DeSerialize";

            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    return false;
                }
                m_strSrcFilePath = p_objDeSerialiseParams.m_strSourcePath;
                m_strDestFolderPath = p_objDeSerialiseParams.m_strDestinationPath;

                return DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return false;

        }

        /// <summary>
        /// Restores the state that Serialize wrote. A stop request or a missing file returns false
        /// before anything changes. Otherwise both dictionaries are cleared first, so a read
        /// failing part-way leaves them null or partly restored and returns false. A path read from
        /// the stream replaces the current one only when the current one is empty.
        /// </summary>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            string strMethodName = "DeSerialize";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (m_bStopProcess)
                {
                    return false;
                }
                if (!File.Exists(p_strDeSerialiseFilePath))
                {
                    return false;
                }
                // Cleared before reading, so no mix of old and new records can survive a failed
                // read.
                m_allMailsInfo = null;
                m_allNormalObjects = null;
                Stream fstream = File.Open(p_strDeSerialiseFilePath, FileMode.Open);
                using (fstream)
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // Only the types Serialize saves: the mail and folder dictionaries, the Guid and the Mailbox, with
                    // the types of their fields.
                    objBinaryFormatter.Binder = new CommonUtility.TypeListBinder(typeof(Dictionary<string, List<advanceobject>>),
                        typeof(KeyValuePair<string, List<advanceobject>>), typeof(KeyValuePair<string, List<advanceobject>>[]), typeof(List<advanceobject>),
                        typeof(advanceobject), typeof(advanceobject[]), typeof(MsgType), typeof(Dictionary<string, MailInfo>), typeof(KeyValuePair<string, MailInfo>),
                        typeof(KeyValuePair<string, MailInfo>[]), typeof(MailInfo), typeof(Dictionary<string, FolderInfo>), typeof(KeyValuePair<string, FolderInfo>),
                        typeof(KeyValuePair<string, FolderInfo>[]), typeof(FolderInfo), EqualityComparer<string>.Default.GetType(), typeof(Guid), typeof(MailID),
                        typeof(Mailbox), typeof(MailboxID), typeof(Folder), typeof(FolderID), typeof(FolderType));
                    m_allNormalObjects = (Dictionary<string, List<advanceobject>>)objBinaryFormatter.Deserialize(fstream);
                    m_allMailsInfo = (Dictionary<string, MailInfo>)objBinaryFormatter.Deserialize(fstream);
                    m_ReaderGuid = (Guid)objBinaryFormatter.Deserialize(fstream);
                    string strTempSrcFilePath = ((string)objBinaryFormatter.Deserialize(fstream));
                    // Paths given to the constructor take priority over the saved ones.
                    if (string.IsNullOrEmpty(m_strSrcFilePath))
                    {
                        this.m_strSrcFilePath = strTempSrcFilePath;
                    }
                    strTempSrcFilePath = null;
                    string strTempDstFolderPath = ((string)objBinaryFormatter.Deserialize(fstream));
                    if (string.IsNullOrEmpty(m_strDestFolderPath))
                    {
                        this.m_strDestFolderPath = strTempDstFolderPath;
                    }
                    strTempDstFolderPath = null;
                    this.m_objMailbox = (Mailbox)objBinaryFormatter.Deserialize(fstream);
                    this.m_objFolder = (Dictionary<string, FolderInfo>)objBinaryFormatter.Deserialize(fstream);
                    objBinaryFormatter = null;
                }
                p_strDeSerialiseFilePath = null;
                return true;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                return false;
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }

        }

        /// <summary>
        /// Raises eGetFolder for every known folder whose mailbox ID equals the given one, so it
        /// works after a scan or after a DeSerialize. A null ID, or an empty mailbox or reader ID,
        /// raises nothing; the reader ID is checked for emptiness but not compared. The return
        /// value is 0 on every path.
        /// </summary>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            string strMethodName = "GetAllFolders";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (null == p_objMailBoxId)
                {
                    return 0;
                }
                if (string.IsNullOrEmpty(p_objMailBoxId.m_strMailboxID))
                {
                    return 0;
                }
                if (string.IsNullOrEmpty(p_objMailBoxId.m_strReaderID))
                {
                    return 0;
                }
                if (null != m_objFolder)
                {
                    foreach (KeyValuePair<string, FolderInfo> keyKFolder in m_objFolder)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                            if (keyKFolder.Value.m_Folder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID))
                            {
                                if (null != eGetFolder)
                                {
                                    eGetFolder(keyKFolder.Value.m_Folder);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName, ex);
                        }
                    }
                }
                p_objMailBoxId = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return 0;
        }

        /// <summary>
        /// Raises eGetMailbox again for the stored mailbox and returns 1. Without a mailbox or a
        /// handler it returns 0.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            string strMethodName = "GetAllMailBoxes";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (null != m_objMailbox && null != eGetMailbox)
                {
                    eGetMailbox(m_objMailbox);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return 0;
        }

        /// <summary>
        /// Fetches one attachment on the caller's thread. It writes or reuses the owning mail's
        /// EML, found through the attachment's item ID, and has MailManipulator extract the
        /// attachment. It returns null for an empty attachment ID, no mails, an unknown mail, or a
        /// mail whose EML could not be written.
        /// </summary>
        public Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {
            String strMethodName = "GetAttachment";
            Attachment objAttachment = null;
            // eGetAttachment is removed for the duration of the call and put back in finally, so
            // its handlers are restored however the method exits.
            AttachmentFound objAttachmentHandlers = eGetAttachment;
            eGetAttachment = null;
            LogInfo(CLASS_NAME, strMethodName, "Start");

            try
            {
                if (string.IsNullOrEmpty(p_objAttachmentId.m_strAttachmentID))
                {
                    return null;
                }
                if (m_allMailsInfo.Count <= 0)
                {
                    return null;
                }
                // An unknown mail ID makes the indexer throw. The catch logs it and returns null.
                MailInfo objMailInfo = m_allMailsInfo[p_objAttachmentId.m_objItemID.m_strGenericID];
                if (null == objMailInfo)
                {
                    return null;
                }
                if (SaveMailToEML(objMailInfo))
                {
                    MailManipulator objMailManipulator = new MailManipulator();
                    objAttachment = objMailManipulator.GetAttachment(objMailInfo.m_strEmlPath, p_objAttachmentId,m_objFolder[p_objAttachmentId.m_objItemID.m_objFolderID.GetUniqueFolderID()].m_Folder.m_strFolderName, m_strDestFolderPath);
                }
                p_objAttachmentId = null;
                objMailInfo = null;
                return objAttachment;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
                return null;
            }
            finally
            {
                eGetAttachment = objAttachmentHandlers;
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Copies the IDs into the parameter object, runs ThreadProcGetAttachmentsFromAttachmentIds
        /// on a new thread, and blocks until its done event is set. Attachments reach the caller
        /// through eGetAttachment on that worker thread. A null array throws inside the try and is
        /// logged, and the counter is returned as it stands.
        /// </summary>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            string strMethodName = "GetAttachmentsFromAttachmentIds";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                ResetCountVariables();
                dbxAttachmentsFromIdsParams objAttachmentsParams = new dbxAttachmentsFromIdsParams();
                dbxThreadParams objThreadParams = new dbxThreadParams();
                objThreadParams.m_doneEvent = new ManualResetEvent(false);
                objAttachmentsParams.m_objThreadParam = objThreadParams;
                objAttachmentsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
                p_objAttachmentIds.CopyTo(objAttachmentsParams.m_objAttachmentIds, 0);
                Thread objThreadAttachmentss = new Thread(ThreadProcGetAttachmentsFromAttachmentIds);
                objThreadAttachmentss.Start(objAttachmentsParams);
                objThreadParams.m_doneEvent.WaitOne();
                if (null != objThreadParams)
                {
                    objThreadParams.clear();
                }
                if (null != objAttachmentsParams)
                {
                    objAttachmentsParams.clear();
                }
                objAttachmentsParams = null;
                objThreadParams = null;
                objThreadAttachmentss = null;

                p_objAttachmentIds = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            LogInfo(CLASS_NAME, strMethodName, "END");
            return m_uiSuccessAttachmentCnt;
        }

        /// <summary>
        /// Same as the GetParams overload with no parameters: the worker skips its own filter and
        /// delete step. getMailFromMailInfo still deletes the EML when the scan ran in NORMAL_MODE.
        /// </summary>
        public uint GetFolderItems(FolderID p_objFolderId)
        {
            String strMethodName = "GetFolderItems";
            try
            {
                processFolderParams(null, p_objFolderId);
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            return m_uiSuccessMailCnt;
        }

        /// <summary>
        /// No GetParams, so neither an attachment filter nor an object filter is applied.
        /// </summary>
        public Mail GetMail(MailID p_objMailId)
        {
            Mail objMailLocal = null;
            objMailLocal = ProcessMail(p_objMailId, null);
            return objMailLocal;
        }

        /// <summary>
        /// Zeroes only the mail counter that GetFolderItems and GetMailList return. The attachment
        /// counter is not touched here.
        /// </summary>
        private void ResetCountVariables()
        {
            m_uiSuccessMailCnt = 0;
        }

        /// <summary>
        /// Threaded variant. It copies the IDs, runs ThreadProcGetMailList on a new thread and
        /// waits for it. Mails arrive through eGetMail on that thread. The returned
        /// m_uiSuccessMailCnt counts every mail built, whether or not a handler is attached.
        /// </summary>
        public uint GetMailList(MailID[] p_objMailId)
        {
            string strMethodName = "GetMailList";
            try
            {
                ResetCountVariables();
                dbxMailListParams objMailsListParams = new dbxMailListParams();
                dbxThreadParams objThreadParams = new dbxThreadParams();
                objThreadParams.m_doneEvent = new ManualResetEvent(false);
                objMailsListParams.m_objThreadParam = objThreadParams;
                objMailsListParams.m_objMailIds = new MailID[p_objMailId.Length];
                p_objMailId.CopyTo(objMailsListParams.m_objMailIds, 0);
                Thread objThreadMailsListParams = new Thread(ThreadProcGetMailList);
                objThreadMailsListParams.Start(objMailsListParams);
                objThreadParams.m_doneEvent.WaitOne();
                if (null != objThreadParams)
                {
                    objThreadParams.clear();
                }
                if (null != objMailsListParams)
                {
                    objMailsListParams.clear();
                }
                objThreadMailsListParams = null;
                objThreadParams = null;
                p_objMailId = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            return m_uiSuccessMailCnt;
        }

        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// This reader reports no subtype.
        /// </summary>
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        /// <summary>
        /// Clears only the stop flag. Scanned records, mails and counters stay as they are, so
        /// requests can run again after a stop.
        /// </summary>
        public void Reset()
        {
            m_bStopProcess = false;
        }

        /// <summary>
        /// Entry point of a scan: announce the mailbox, then scan. It returns false when the
        /// mailbox cannot be made, when the scan was stopped, or when a FormatException came out of
        /// InitiateScan, which happens for a single-file source with a rejected header. Other
        /// exceptions are logged and still give true.
        /// </summary>
        public bool Scan(ScanParams p_objScanParams)
        {
            String strMethodName = "Scan";

            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (!RaiseMailBoxFoundEvent())
                {
                    return false;
                }
                InitiateScan(p_objScanParams);
                if (m_bStopProcess)
                {
                    return false;
                }
            }
            catch (FormatException fe) { return false; }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return true;
        }

        /// <summary>
        /// Builds the file list, turns each file into a folder, and scans the files one after
        /// another, each through ThreadFileScan and then advanceSearch on separate threads. A
        /// FormatException from ValidateFile is rethrown for a single-file source and skipped over
        /// for a directory. Other exceptions in one file's iteration are logged and the loop moves
        /// on. eGetPercentage(100) is raised in finally on every path.
        /// </summary>
        public void InitiateScan(object p_scanParams)
        {
            String strMethodName = "InitiateScan";

            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                // Each scan starts from empty record lists. m_allMailsInfo and m_objFolder are not
                // cleared here.
                m_allNormalObjects = new Dictionary<string, List<advanceobject>>();

                ScanParams objScanParams = (ScanParams)p_scanParams;
                // This sets the mode that getMailFromMailInfo and the attachment worker use later.
                m_Mode = objScanParams.m_objMode;
                m_QueueEnqueueResumeEvent = new ManualResetEvent(false);
                objScanParams.m_iNumOfThreadsInPool = 1; //as we are not using Thread pool, this should be always 1 else crash while left over write job and complete process begins

                #region geting Total File Size
                System.Collections.ArrayList alFilePaths = new System.Collections.ArrayList();
                FileInfo objFileTemp = null;
                long l_TotalFileSize = 0;
                // In directory mode only files directly in the directory are considered, and their
                // sizes are summed for progress.
                if (Directory.Exists(strSrcFilePath))
                {
                    string[] fileBlocks = Directory.GetFiles(strSrcFilePath);
                    foreach (String file in fileBlocks)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }
                        // The extension test ignores case, so INBOX.DBX matches, while
                        // inbox.dbx.bak does not, since its extension is .bak.
                        if (String.Compare(".dbx", Path.GetExtension(file), true) == 0)
                        {
                            objFileTemp = new FileInfo(file);
                            l_TotalFileSize = l_TotalFileSize + objFileTemp.Length;
                            alFilePaths.Add(file);
                        }
                        }
                        catch(Exception ex)
                        {
                            LogError(CLASS_NAME, strMethodName+", Calculating Total File Size", ex);
                        }
                        objFileTemp = null;
                    }
                }
                else if (File.Exists(strSrcFilePath))
                {
                    objFileTemp = new FileInfo(strSrcFilePath);
                    l_TotalFileSize = l_TotalFileSize + objFileTemp.Length;
                    alFilePaths.Add(strSrcFilePath);
                }
                else
                {
                    // Scan already rejects such a path in RaiseMailBoxFoundEvent, so this is
                    // reached only when the path disappears in between. The general catch logs the
                    // exception.
                    throw new Exception("dbx file not found: " + strSrcFilePath);
                }
                objFileTemp = null;
                #endregion
                // Start creating one thread per each file;
                dbxScanThreadParams[] threadArrParam = new dbxScanThreadParams[alFilePaths.Count];
                m_objQMailObjToWrite = new Dictionary<string, Queue>(alFilePaths.Count);
                FormatException objFEx = null;
                #region Start one thread per file
                for (int iCtr = 0; iCtr < alFilePaths.Count; iCtr++)
                {
                    objFileTemp = null;
                    Folder objFolderTemp = null;
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        threadArrParam[iCtr] = new dbxScanThreadParams();
                        threadArrParam[iCtr].m_iThreadContext = iCtr;
                        threadArrParam[iCtr].m_strSrcFilePath = Convert.ToString(alFilePaths[iCtr]);
                        threadArrParam[iCtr].m_lTotalFileSize = l_TotalFileSize;
                        objFileTemp = new FileInfo(threadArrParam[iCtr].m_strSrcFilePath);
                        threadArrParam[iCtr].m_currentFileSize = objFileTemp.Length;
                        // A file that cannot become a folder ends the whole method. The files
                        // after it are not scanned, and the finally still reports 100.
                        objFolderTemp = GetNewFolder(threadArrParam[iCtr].m_strSrcFilePath);
                        if (objFolderTemp == null)
                        {
                            LogError(CLASS_NAME, strMethodName, new Exception("Failed to GetNewFolder"));
                            return;
                        }
                        // Keys come from fresh folder GUIDs. m_objFolder exists at this point
                        // because GetNewFolder created it.
                        m_objQMailObjToWrite.Add(objFolderTemp.m_objFolderID.GetUniqueFolderID(), new Queue());
                        m_objFolder.Add(objFolderTemp.m_objFolderID.GetUniqueFolderID(), new FolderInfo(objFolderTemp));

                        if (eGetFolder != null)
                        {
                            eGetFolder(objFolderTemp);
                        }
                        threadArrParam[iCtr].folderId = objFolderTemp.m_objFolderID;
                        threadArrParam[iCtr].m_doneEvent = new ManualResetEvent(false);
                        // Checks the header before any thread starts. A rejected file throws
                        // FormatException into the catch below.
                        ValidateFile(threadArrParam[iCtr].m_strSrcFilePath);
                        ManualResetEvent objFileDone = threadArrParam[iCtr].m_doneEvent;
                        startThreadFileScan(threadArrParam[iCtr]);
                        // Waits for this file's thread before starting the next one, so the files
                        // are processed strictly one after another.
                        objFileDone.WaitOne();
                        objFileTemp = null;
                        objFolderTemp = null;
                    }
                    catch (FormatException fe)
                    {
                        // The file is not scanned. A file given alone fails the scan; in a store directory,
                        // Folders.dbx, Pop3uidl.dbx and Offline.dbx hold no messages and are passed over.
                        threadArrParam[iCtr].clear();
                        if (File.Exists(strSrcFilePath))
                        {
                            objFEx = fe;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogError(CLASS_NAME, strMethodName, ex);
                    }

                } // end for
                // Rethrown after the loop, so a single-file source reports its format failure to
                // Scan, which returns false.
                if (objFEx != null)
                {
                    LogInfo(CLASS_NAME, strMethodName, "Throw Format Exception: 1");
                    throw objFEx;
                }
                // Wait for all the threads to do their job by handle for all the threads
                LogInfo(CLASS_NAME, strMethodName, "Before Wait For Completion of FileScan Threads");
                // Waits on each remaining done event. Entries for files that were never started
                // are null and are skipped.
                foreach (dbxScanThreadParams objTemp in threadArrParam)
                {
                    if (null != objTemp && null != objTemp.m_doneEvent)
                    {
                        objTemp.m_doneEvent.WaitOne();
                    }
                }
                LogInfo(CLASS_NAME, strMethodName, "After Wait For Completion of FileScan Threads");
                #endregion
                alFilePaths = null;

                objScanParams = null;
            } 
            catch (FormatException objFEx) 
            { 
                LogInfo(CLASS_NAME, strMethodName, "Throw Format Exception: 2");
                throw objFEx;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                // Sent on every path, including failures and stops, so listeners always see the
                // scan end.
                if (null != eGetPercentage)
                {
                    eGetPercentage(100);

                }
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
        }

        /// <summary>
        /// Starts ThreadFileScan on a new thread and returns at once. InitiateScan waits on the
        /// parameter's done event instead.
        /// </summary>
        private void startThreadFileScan(dbxScanThreadParams f_param)
        {
            string strMethodName = "startThreadFileScan";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                LogInfo(CLASS_NAME, strMethodName, "Before Thread: ThreadFileScan");

                System.Threading.Thread threadFileScan = new System.Threading.Thread(ThreadFileScan);
                threadFileScan.Start(f_param);
                LogInfo(CLASS_NAME, strMethodName, "After Thread: ThreadFileScan");
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally { LogInfo(CLASS_NAME, strMethodName, "END"); }
        }

        /// <summary>
        /// Worker for one file. It runs advanceSearch on a further thread and waits for it, then
        /// calls identifyRecoverableMails and ThreadProcWriteAllMailsInQ directly. Each step reads
        /// the state the previous one built under this folder key, so the order cannot change. The
        /// folder-completion event fires after the mails are written.
        /// </summary>
        public void ThreadFileScan(Object p_scanParams)
        {
            String strMethodName = "ThreadFileScan";
            LogInfo(CLASS_NAME, strMethodName, "START");
            dbxScanThreadParams objScanThreadParams = null;
            dbxScanThreadParams objadvanceSearchParams = null;
            dbxThreadParams objThreadParams = null;
            try
            {
                objScanThreadParams = (dbxScanThreadParams)p_scanParams;
                objadvanceSearchParams = new dbxScanThreadParams();
                objadvanceSearchParams.folderId = objScanThreadParams.folderId;
                objadvanceSearchParams.m_doneEvent = new ManualResetEvent(false);
                objadvanceSearchParams.m_iThreadContext = objScanThreadParams.m_iThreadContext;
                objadvanceSearchParams.m_strSrcFilePath = objScanThreadParams.m_strSrcFilePath;
                objadvanceSearchParams.m_lTotalFileSize = objScanThreadParams.m_lTotalFileSize;
                objadvanceSearchParams.m_currentFileSize = objScanThreadParams.m_currentFileSize;
                // advanceSearch gets its own copy of the parameters and its own done event, and
                // this thread blocks until it finishes.
                Thread objThread = new Thread(advanceSearch);
                objThread.Start(objadvanceSearchParams);
                objadvanceSearchParams.m_doneEvent.WaitOne();
                
                // Cleared before linking. identifyRecoverableMails sets it back in its finally.
                m_ThreadScanCompleted = false;
                m_bPause = false;
                m_QueueEnqueueResumeEvent.Reset();
                dbxScanThreadParams objIdentifyParams = new dbxScanThreadParams();
                objIdentifyParams.folderId = objScanThreadParams.folderId;
                objIdentifyParams.m_doneEvent = new ManualResetEvent(false);
                objIdentifyParams.m_strSrcFilePath = objScanThreadParams.m_strSrcFilePath;
                // Runs on this thread, so linking starts only after scanning has finished.
                identifyRecoverableMails(objIdentifyParams);

                objThreadParams = new dbxThreadParams();
                objThreadParams.m_doneEvent = new ManualResetEvent(false);
                objThreadParams.folderId = objadvanceSearchParams.folderId;
                ThreadProcWriteAllMailsInQ(objThreadParams);

                if (null != eFolderItemsCompletion)
                {
                    ClsFolderCompletion objFolderCompletion = new ClsFolderCompletion();
                    objFolderCompletion.m_objFolderID = objScanThreadParams.folderId;
                    objFolderCompletion.m_uiFolderItemsCnt = m_objFolder[objScanThreadParams.folderId.GetUniqueFolderID()].totalItemsCount;
                    eFolderItemsCompletion(objFolderCompletion);
                    objFolderCompletion = null;
                }
                if (null != objScanThreadParams)
                {
                    objScanThreadParams.clear();
                }
                objScanThreadParams = null;
                if (null != objadvanceSearchParams)
                {
                    objadvanceSearchParams.clear();
                }
                objadvanceSearchParams = null;
                if (null != objThreadParams)
                {
                    objThreadParams.clear();
                }
                objThreadParams = null;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME
                    , strMethodName
                    , "END before GC");

                if (objScanThreadParams != null
                    && objScanThreadParams.m_doneEvent != null)
                {
                    objScanThreadParams.m_doneEvent.Set();
                }
                GC.Collect();
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            objScanThreadParams = null;
            objadvanceSearchParams = null;
            objThreadParams = null;
        }

        /// <summary>
        /// Validates the supplied file is valid .dbx file or not. If not throws Exception.
        /// </summary>
        /// <param name="p_strSrcFilePath">Mail Box File abs path.</param>
        private void ValidateFile(String p_strSrcFilePath)
        {
            // Reads the first two 4-byte values of the file and compares them with two fixed
            // constants. A first value that differs rejects the file as not a dbx file. A matching
            // first value with a different second value rejects it as a dbx file of another kind.
            // Both cases throw FormatException, which the catch passes on. A file shorter than
            // eight bytes passes, and other errors, such as a failed open, are logged and
            // swallowed.
            String strMethodName = "ValidateFile";
            UInt32[] bData = new UInt32[2];
            int loadsize = 0;
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "START");
                using (FileStream fstream = File.OpenRead(p_strSrcFilePath))
                {
                    fstream.Position = 0;

                    byte[] arrValidate = new byte[8];

                    loadsize = fstream.Read(arrValidate, 0, 4);
                    bData[0] = BitConverter.ToUInt32(arrValidate, 0);
                    loadsize += fstream.Read(arrValidate, 0, 4);
                    bData[1] = BitConverter.ToUInt32(arrValidate, 0);
                    // Both four-byte reads must succeed before either value is checked.
                    if (8 == loadsize)
                    {
                        if ((uint)4262637007 == bData[0])
                        {
                            if ((uint)1869938117 != bData[1])
                            {
                                String strError = p_strSrcFilePath + "File is not a valid Message.dbx File.\nProbably, You may have selected  Folder.dbx, Pop3uidl.dbx or Offline.dbx files";
                                FormatException objFEx = new FormatException(strError, new FormatException());
                                LogError(CLASS_NAME, strMethodName, objFEx);
                                throw objFEx;
                            }
                        }
                        else
                        {
                            String strError = p_strSrcFilePath + "File is not a valid dbx file Or File Header is corrupt.";
                            FormatException objFEx = new FormatException(strError, new FormatException());
                            LogError(CLASS_NAME, strMethodName, objFEx);
                            throw objFEx;
                        }
                    }

                    arrValidate = null;
                }
            }
            catch (FormatException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            bData = null;
        }

        /// <summary>
        /// Requests cancellation by setting m_bStopProcess. Running loops see it at their next
        /// check, so work stops between items rather than at once. Returns false when a stop was
        /// already requested and true otherwise. Reset clears the flag.
        /// </summary>
        public bool StopProcess()
        {
            string strMethodName = "StopProcess";
            try
            {
                LogInfo(CLASS_NAME, strMethodName, "Start");
                if (m_bStopProcess)
                {
                    return false;
                }
                m_bStopProcess = true;
            }
            catch (Exception ex)
            {

            }
            finally
            {
                LogInfo(CLASS_NAME, strMethodName, "END");
            }
            return true;
        }
        #endregion


        #region IReader2 implementation

        /// <summary>
        /// Only mail is read from these files. Each calendar, contact, journal, note and task
        /// request throws NotSupportedException.
        /// </summary>
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            throw new NotSupportedException();
        }
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            throw new NotSupportedException();
        }

        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            throw new NotSupportedException();
        }

        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            throw new NotSupportedException();
        }

        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotSupportedException();
        }

        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotSupportedException();
        }

        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            throw new NotSupportedException();
        }

        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            throw new NotSupportedException();
        }

        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            throw new NotSupportedException();
        }

        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Declared for IReader2. Nothing in this class raises them.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event JournalFound eventJournalFound;
        public event NoteFound eventNoteFound;
        public event TaskFound eventTaskFound;
        public event DistributionListFound eventDistListFound;

        #endregion

        #region IDBReader2 members

        /// <summary>
        /// Distribution lists are not read either, and both members throw NotSupportedException.
        /// </summary>
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            throw new NotSupportedException();
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}

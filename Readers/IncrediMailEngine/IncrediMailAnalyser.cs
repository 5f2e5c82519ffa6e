/*
 * Splits one mail-store file into per-message EML files and reports mailbox, folder, mail and
 * attachment objects through events. Scan reads the file start to choose one of three boundary
 * detectors and runs one detector per equal chunk on the thread pool. Each detector pushes
 * MboxMailInfo offset ranges into a synchronized queue and signals a shared event. A single writer
 * thread drains the queue, writes each range as an EML (rebuilt with Chilkat when attachment
 * markers appear), stores it in m_objAllMails and raises eGetMail. The Get* calls look mails up
 * there and regenerate missing EMLs, so they need a prior Scan or DeSerialize; m_bStopProcess
 * aborts every loop.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Text;
using System.Collections;
using System.Threading;
using TORTEZA.MboxHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader.Reader2;
using TORTEZA.Reader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.MessagingHelper;
using TORTEZA.SysReader2Helper;

namespace TORTEZA.IncrediMailEngine
{
    /// <summary>
    /// Implements both IReader and IReader2 over one source file. Mail, mailbox, folder and
    /// attachment requests do real work; the IReader2 members for other item kinds near the end
    /// return 0 or null. Every read of the file's bytes goes through a CFile that the operation
    /// creates for itself. Paths, file size, percentages, unique names and logging go through the
    /// one HelperClass held in m_objHelperClass.
    /// </summary>
    public class IncrediMailAnalyser : IReader2, IReader
    {
        /// <summary>
        /// SaveEmlWithExternalAttachmentsForEUDORA removes this text from the first or second line
        /// of a temporary EML and keeps the rest of that line as the fallback date text. If both
        /// lines start with it, the second line's remainder wins because it is assigned last.
        /// </summary>
        private const string MAIL_HEADER = "From ???@???";
        /// <summary>
        /// IsProcessForScanMode chooses this layout once per Scan from the first bytes of the file.
        /// Scan maps EUDORA to ThreadProcSearchMailsForEudora, OUTLOOK_EXPRESS to
        /// ThreadProcSearchMailsOutlookExpress and DEFAULT to ThreadProcSearchMails. Every chunk
        /// thread of one scan uses the same detector.
        /// </summary>
        private enum SCANMODE
        {
            DEFAULT = 0,
            OUTLOOK_EXPRESS,
            EUDORA
        }
        /// <summary>
        /// StopProcess and SetProcessFlag set this stop flag; Reset and SetProcessFlag(false) clear
        /// it. It is checked by the search loops, the writer, the Get* workers, the rebuild helpers
        /// and DeSerialize. Nothing in Scan or the Get* methods clears it, so after a stop it stays
        /// set until Reset is called.
        /// </summary>
        private bool m_bStopProcess;
        /// <summary>
        /// Every thread shares this object. It holds the source and destination paths, answers
        /// GetFileSize and CalculatePercentage, builds unique file names and owns the log. The
        /// search and writer threads do not read bytes through it; each opens its own CFile on
        /// GetSourceFilePath().
        /// </summary>
        private HelperClass m_objHelperClass;
        /// <summary>
        /// The key is a mail ID string: the reader GUID text immediately followed by the mail's
        /// start offset. The value is the MboxMailInfo for that mail. The writer thread fills the
        /// table during Scan, or DeSerialize replaces it. Every Get* path reads it, so those paths
        /// return nothing until one of the two has run.
        /// </summary>
        private Hashtable m_objAllMails;
        /// <summary>
        /// Every mail ID and every EML file name made by this instance starts with this GUID.
        /// DeSerialize restores the saved value, so IDs handed out before Serialize still find
        /// their entries in m_objAllMails.
        /// </summary>
        private Guid m_MailReaderGuid;
        /// <summary>
        /// Backing fields of the two path properties. They mirror the helper's paths but do not
        /// drive them: changing the properties does not change where files are read or written.
        /// </summary>
        private string strSrcFilePath;
        private string strDestFolderPath;
        /// <summary>
        /// Hand-off between the chunk search threads and ThreadProcWriteAllMailsInQ. The search
        /// threads enqueue MboxMailInfo offset ranges, and the writer is the only consumer. Several
        /// producers enqueue at once, which is why the constructors wrap the queue with
        /// Queue.Synchronized.
        /// </summary>
        private Queue m_objQMailObjToWrite;
        /// <summary>
        /// One ThreadParams per search thread of the current Scan, holding its chunk bounds and
        /// done event. AllThreadsCompleted reads this array, so Scan must fill it before queuing
        /// the writer, which it does.
        /// </summary>
        private ThreadParams[] m_objThreadParams;
        /// <summary>
        /// RaiseMailBoxFoundEvent and RaiseFolderFoundEvent create these during Scan, or
        /// DeSerialize restores them. There is exactly one of each per instance. Every Mail built
        /// later takes its folder ID and folder path from m_objFolder, so the Get* paths
        /// dereference it.
        /// </summary>
        private Mailbox m_objMailbox;
        private Folder m_objFolder;
        /// <summary>
        /// The writer raises eGetPercentage only when a newly computed value is larger than this
        /// one. The Get* workers overwrite it with their own progress share.
        /// </summary>
        private int m_iPercentage = 0; //Represents percentage mails read.
        /// <summary>
        /// ThreadProcGetAttachmentsFromAttachmentIds counts an attachment only when eGetAttachment
        /// has a subscriber. GetAttachmentsFromAttachmentIds returns this value after
        /// ResetCountVariables zeroed it.
        /// </summary>
        private UInt32 m_uiSuccessAttachmentCnt; //Represents number of attachments read successfully.
        /// <summary>
        /// The writer increments this only when eGetMail has subscribers, while the list workers
        /// increment it per mapped mail. The writer and ResetCountVariables zero it at the start of
        /// each run, and GetMailList, GetFolderItems and eFolderItemsCompletion report it.
        /// </summary>
        private UInt32 m_uiSuccessMailCnt; //Represents number of mails read successfully.
        /// <summary>
        /// Manual-reset wake-up signal that every Scan creates anew. Producers Set it after each
        /// enqueue and when they finish. The writer waits on it only when the queue is empty and
        /// Resets it after waking. It says that something changed, not how many items arrived, so
        /// the writer always re-checks the queue count.
        /// </summary>
        private ManualResetEvent m_objQOptimizationEvent;
        /// <summary>
        /// Starts as eEXPORT and every Scan overwrites it. Only the writer reads it: in eSCAN it
        /// deletes each EML right after building the Mail object. m_strEMLFilePath then names a
        /// removed file, which SaveEMLFile re-creates on demand.
        /// </summary>
        private Mode m_Mode;
        /// <summary>
        /// Scan takes this from ScanParams.m_objGetParams, and it is passed to
        /// MailHeaderPropertiesMapping for every mail written during that scan. A scan without
        /// GetParams leaves the previous value in place.
        /// </summary>
        private AttachFilterOptions m_oAttachFilter;
        /// <summary>
        /// Setting this only stores the text; it does not call SetSourceFilePath, so CFile readers
        /// keep using the helper's path. The two-path constructor and DeSerialize set both copies.
        /// </summary>
        public string m_strSrcFilePath
        {
            get
            {
                return strSrcFilePath;
            }
            set
            {
                strSrcFilePath = value;
            }
        }
        /// <summary>
        /// As with the source property, assignment does not reach m_objHelperClass, and the helper
        /// decides where EML files are written.
        /// </summary>
        public string m_strDestFolderPath
        {
            get
            {
                return strDestFolderPath;
            }
            set
            {
                strDestFolderPath = value;
            }
        }
        /// <summary>
        /// Changing this after Scan gives new EML names and IDs a different prefix from the keys
        /// already stored in m_objAllMails.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get
            {
                return m_MailReaderGuid;
            }
            set
            {
                m_MailReaderGuid = value;
            }
        }
        /// <summary>
        /// All of these are raised synchronously on whatever thread reaches them. eGetMailbox and
        /// eGetFolder run on the caller of Scan. eGetMail and eGetPercentage run on the thread-pool
        /// writer during Scan or on the dedicated worker threads of the list calls. eGetAttachment
        /// runs from MailManipulator callbacks or the attachment worker.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Constructor
        /// </summary>
        public IncrediMailAnalyser(string p_strKey)
        {
            // All three constructors check the key the same way before allocating the helper and
            // queue. An invalid key therefore throws before any reader state beyond these defaults
            // exists.
            strSrcFilePath = string.Empty;
            strDestFolderPath = string.Empty;
            m_Mode = Mode.eEXPORT;
            if (string.IsNullOrEmpty(p_strKey))
            {
                // The key itself is passed as the exception's parameter name, so a null or empty
                // key yields an ArgumentNullException naming that same null or empty value.
                throw (new ArgumentNullException(p_strKey));
            }
            // Any other non-empty key throws a bare Exception with no message. Construction
            // continues only on an exact, case-sensitive match of this literal.
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strKey))
            {
                throw new Exception();
            }
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            // Each instance gets a fresh GUID, which prefixes all mail IDs and EML names. This
            // overload gives m_objHelperClass no paths.
            m_ReaderGuid = Guid.NewGuid();
            m_objHelperClass = new HelperClass();
            m_objAllMails = new Hashtable();
            // The queue must be synchronized because several chunk threads enqueue while the
            // writer dequeues.
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public IncrediMailAnalyser(string p_strSourcePath, string p_strDestFolderPath, string p_strKey)
        {
            strSrcFilePath = string.Empty;
            strDestFolderPath = string.Empty;
            m_Mode = Mode.eEXPORT;
            if (string.IsNullOrEmpty(p_strKey))
            {
                throw (new ArgumentNullException(p_strKey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strKey))
            {
                throw new Exception();
            }
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            m_ReaderGuid = Guid.NewGuid();
            m_objHelperClass = new HelperClass();
            // The properties are assigned before the helper calls, so they keep the caller's text
            // even if the helper rewrites the ref arguments. Reading and writing use the helper's
            // copies.
            m_strSrcFilePath = p_strSourcePath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_objHelperClass.SetSourceFilePath(ref p_strSourcePath);
            m_objHelperClass.SetDestinationFilePath(ref p_strDestFolderPath);
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }
        /// <summary>
        /// Constructor
        /// </summary>
        public IncrediMailAnalyser(DeSerialiseParams p_objDeSerialiseParams, string p_strKey)
        {
            // Rebuilds a reader from a saved state file. The helper first gets any non-empty paths
            // from the params. DeSerialize then keeps them and uses the saved paths only for
            // whichever of the two is still empty.
            strSrcFilePath = string.Empty;
            strDestFolderPath = string.Empty;
            m_Mode = Mode.eEXPORT;
            if (string.IsNullOrEmpty(p_strKey))
            {
                throw (new ArgumentNullException(p_strKey));
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strKey))
            {
                throw new Exception();
            }
            m_bStopProcess = false;
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_objHelperClass = new HelperClass();
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath))
            {
                m_objHelperClass.SetSourceFilePath(ref p_objDeSerialiseParams.m_strSourcePath);
            }
            if (!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath))
            {
                m_objHelperClass.SetDestinationFilePath(ref p_objDeSerialiseParams.m_strDestinationPath);
            }
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
            // The boolean result is ignored. If the state file is unnamed, missing or unreadable,
            // the instance is still constructed but holds no mails, mailbox or folder, and the
            // Get* calls find nothing.
            DeSerialize(p_objDeSerialiseParams);
        }

        /// <summary>
        /// Method to Raise Folder FoundEvent
        /// </summary>
        /// <returns>
        /// True - If the event is raised successfully.
        /// False - Otherwise.
        /// </returns>
        private bool RaiseFolderFoundEvent()
        {
            // Must follow RaiseMailBoxFoundEvent, because the folder copies m_objMailbox's ID and
            // name. Scan calls the two in that order and stops if this returns false. The three
            // checks below repeat the mailbox method's checks.
            string l_strSourcePath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(l_strSourcePath))
            {
                return false;
            }
            if (!File.Exists(l_strSourcePath))
            {
                return false;
            }
            // The folder gets the same name as the mailbox, so its path is that name twice. A name
            // of Inbox gives the path Inbox\Inbox, which every Mail later carries as its folder
            // path.
            string l_objMboxName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(l_objMboxName))
            {
                return false;
            }
            m_objFolder = new Folder();
            m_objFolder.m_objFolderID = new FolderID();
            m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
            // Each Scan makes a new GUID, so folder IDs differ between scans.
            // ThreadProcGetFolderItems matches stored mails against this string.
            m_objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();
            m_objFolder.m_strFolderName = l_objMboxName;
            m_objFolder.m_folderPath = m_objMailbox.m_strMailboxName + "\\" + l_objMboxName;
            m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
            // The folder type is the same constant for every source file.
            m_objFolder.m_FolderType = FolderType.LOCAL_JUNK_MAIL;
            // The parent is the mailbox itself, so the tree is one folder under one mailbox.
            // GetAllFolders reports it only for that mailbox ID.
            m_objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;
            if (null != eGetFolder)
            {
                eGetFolder(m_objFolder);
            }
            return true;
        }
        /// <summary>
        /// Method to Raise Mail BoxFoundEvent
        /// </summary>
        /// <returns>
        /// True - If the event is raised successfully.
        /// False - Otherwise.
        /// </returns>
        private bool RaiseMailBoxFoundEvent()
        {
            // Returns false without raising anything when the helper has no source path, the file
            // is missing, or no name can be derived from the path. Scan then stops before any
            // thread starts.
            string l_strSourcePath = m_objHelperClass.GetSourceFilePath();

            if (string.IsNullOrEmpty(l_strSourcePath))
            {
                return false;
            }
            if (!File.Exists(l_strSourcePath))
            {
                return false;
            }
            string l_objMboxName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(l_objMboxName))
            {
                return false;
            }
            m_objMailbox = new Mailbox();
            m_objMailbox.m_objMailboxID = new MailboxID();
            // The reader ID ties the mailbox to this instance's GUID. GetAllFolders refuses IDs
            // whose reader or mailbox string is empty.
            m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
            m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
            m_objMailbox.m_strMailboxName = l_objMboxName;
            if (null != eGetMailbox)
            {
                eGetMailbox(m_objMailbox);
            }
            return true;
        }
        /// <summary>
        /// Handles Delegate m_objMailManipulator_eGetAttachment() event
        /// </summary>
        /// <param name="p_obj">
        /// Object to be passed
        /// </param>
        private void m_objMailManipulator_eGetAttachment(object p_obj)
        {
            // Bridges MailManipulator attachment callbacks to this reader's subscribers.
            // ProcessMail and GetAttachment clear eGetAttachment for the duration of their call,
            // so this forwarder does nothing while they run.
            if (null != this.eGetAttachment)
            {
                this.eGetAttachment(p_obj);
            }
        }
        /// <summary>
        /// Method to check if all the threads have completed
        /// </summary>
        /// <returns>
        /// True - If all the threads have completed.
        /// False - Otherwise.
        /// </returns>
        private bool AllThreadsCompleted()
        {
            // WaitOne(0, false) tests each done event without blocking, and the loop stops at the
            // first thread still running. The writer calls this on every pass, so the array must
            // exist before the writer starts.
            bool l_bRetStatus = false;
            for (int i = 0; i < m_objThreadParams.Length; i++)
            {
                if (m_objThreadParams[i].m_doneEvent.WaitOne(0, false))
                {
                    l_bRetStatus = true;
                }
                else
                {
                    l_bRetStatus = false;
                    break;
                }
            }
            return l_bRetStatus;
        }

        /// <summary>
        /// Method to search all maill-boxes in source Mbox.
        /// </summary>
        /// <param name="p_objThreadParams">
        /// Object that stores the chunk size.
        /// </param>
        /// <returns>
        /// True - If the process completes successfully.
        /// False - Otherwise.
        /// </returns>
        private void ThreadProcSearchMails(object p_objThreadParams)
        {
            #region Thread Processing to search for Mails in Source Mbox File
            // Detector for the DEFAULT layout. A mail opens at a Return-Path: or MIME-Version:
            // header at a line start. A boundary is committed only when a Message-ID: header
            // follows it; the mail before it is then queued as an offset range, and the boundary
            // becomes the next mail's start.
            ThreadParams l_objThreadParams = (ThreadParams)p_objThreadParams;
            try
            {
                // l_bStart means a mail start is known. l_bIsStartMarkerFound means the next
                // boundary has been seen but not yet confirmed by a Message-ID:. Offsets of -1
                // mean not set.
                bool l_bIsStartMarkerFound = false;
                bool l_bStart = false;
                long l_lStartMailOffset = -1;
                long l_lEndMailOffset = -1;
                string l_strDestinationPath = string.Empty;
                MboxMailInfo l_objMboxMailInfo = null;
                bool l_bReturnPathFlag = false;
                // lStartChunk always holds the file offset of l_bytMailData[l_iIndex], because the
                // for loop advances both together. That is why the offsets stored in MboxMailInfo
                // are absolute positions in the file.
                long lStartChunk = l_objThreadParams.m_lStartChunk;
                m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> ThreadProcSearchMails()");

                // Each search thread opens its own CFile, so parallel threads share no read
                // position. If opening fails, the finally block still signals done, and Scan's
                // wait returns.
                using (CFile l_objMemMapFileReader = new CFile(m_objHelperClass.GetSourceFilePath()))
                {
                    if (!l_objMemMapFileReader.OpenFile())
                    {
                        return;
                    }
                    //Here in for loop,the IncrediMail format follow below convention
                    //It contains two types of Markers at the beginning of each MAIL Block
                    //1.Return-Path: Marker.
                    //2.MIME-Version: Marker.
                    //Out of given two markers any one of them can exist at the begining of each block.
                    while (lStartChunk + 13 <= l_objThreadParams.m_lEndChunk && !m_bStopProcess)
                    {
                        byte[] l_bytMailData = null;
                        int l_iBufferSize = 1024 * 1024;
                        // Backing up 12 bytes lets a header split across two reads be tested
                        // whole. Example: a read at 0 returning 1,048,576 bytes stops at index
                        // 1,048,564, and lStartChunk is raised by 12 to 1,048,576. This line moves
                        // it back to 1,048,564, the first offset not yet tested. On a thread's
                        // first read the back-up also reaches 12 bytes into the previous chunk.
                        if (lStartChunk - 12 > 0) lStartChunk -= 12;
                        if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                        {
                            continue;
                        }
                        for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                        {
                            // The header tests read up to 12 bytes past the index (MIME-Version:
                            // ends at +12), so scanning stops 12 bytes before the buffer end. The
                            // +12 here is undone by the back-up before the next read.
                            if (l_iIndex + 12 >= l_bytMailData.Length || m_bStopProcess)
                            {
                                lStartChunk += 12;
                                break;
                            }
                            //Break if End of Mail header is found.
                            if (l_bStart && !l_bIsStartMarkerFound && l_lStartMailOffset >= 0 && l_lEndMailOffset == -1)
                            {
                                // if first mail marker is return-path then check for return-path and then check for MIME-Version
                                if (l_bReturnPathFlag && IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex))
                                {
                                    // l_bReturnPathFlag records which header opened the first
                                    // mail, and only that same kind counts as the next boundary. A
                                    // MIME-Version: inside a mail opened by Return-Path: therefore
                                    // does not split it. Once the flag is set, boundary tests stop
                                    // until a Message-ID: confirms this boundary.
                                    l_bIsStartMarkerFound = true;
                                    l_lEndMailOffset = lStartChunk - 1;
                                }
                                // if First mail marker is MIME-Version then check for only MIME-Version and then test for return-path
                                else if (!l_bReturnPathFlag && IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex))
                                {
                                    l_bIsStartMarkerFound = true;
                                    l_lEndMailOffset = lStartChunk - 1;
                                }
                            }
                            //Read Message ID
                            if (l_bStart && l_bIsStartMarkerFound != false && IsMessageIDMarkerFound(ref l_bytMailData, ref l_iIndex))
                            {
                                // The queued range runs from the mail start to the byte before the
                                // boundary header. Its size is end minus start, so the writer
                                // reads start through end - 1. Example: start 0 and a boundary
                                // header at 500 give end 499, size 499, and bytes 0 to 498.
                                if (l_lStartMailOffset < l_lEndMailOffset)
                                {
                                    l_objMboxMailInfo = new MboxMailInfo();
                                    l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                    l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                    l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;
                                    m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                    m_objQOptimizationEvent.Set();
                                }
                                else
                                {
                                    // A range with start >= end is logged and not queued; the scan
                                    // still moves on past the boundary.
                                    m_objHelperClass.m_objLogFile.Info("Read Error !!!");
                                }
                                // The next mail starts at the boundary header itself (end + 1),
                                // and the search for its end begins at once.
                                l_lStartMailOffset = l_lEndMailOffset + 1;
                                l_lEndMailOffset = -1;
                                l_bStart = true;
                                l_bIsStartMarkerFound = false;
                            }
                            //Check if mail start is found
                            else if (!(l_bStart))
                            {
                                //If first mail already contains a return-path header.
                                if (lStartChunk == 0)
                                {
                                    // Until a start is known, this thread ignores bytes, so text
                                    // before its first header is left to the previous chunk's tail
                                    // pass. Thread 0 is the exception: it treats file offset 0 as
                                    // a start whether or not a header is there. If no Return-Path:
                                    // is at 0, l_bReturnPathFlag stays false and MIME-Version:
                                    // becomes the boundary header.
                                    l_lStartMailOffset = lStartChunk;
                                    l_bStart = true;
                                    l_bIsStartMarkerFound = false;
                                    l_lEndMailOffset = -1;
                                }
                                // Return-Path: is tested first. A MIME-Version: cannot match at
                                // the same position, so the else branch runs only for a
                                // MIME-Version: start.
                                if (IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex))
                                {
                                    l_bReturnPathFlag = true;
                                    l_lStartMailOffset = lStartChunk;
                                    l_bStart = true;
                                    l_bIsStartMarkerFound = false;
                                    l_lEndMailOffset = -1;
                                }
                                else if (IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex))
                                {
                                    l_bReturnPathFlag = false;
                                    l_lStartMailOffset = lStartChunk;
                                    l_bStart = true;
                                    l_bIsStartMarkerFound = false;
                                    l_lEndMailOffset = -1;
                                }
                            }
                        }
                    }
                    #region End mail not found
                    // Tail pass. If the chunk ends inside an open mail with no boundary seen, the
                    // thread reads on from that mail's start toward end of file until one boundary
                    // is found. This closes the last mail of the chunk, which the next thread
                    // skips because it begins only at its own first header.
                    if (l_lStartMailOffset >= 0 && l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize && l_lEndMailOffset == -1)
                    {
                        if (l_bStart == true)
                        {
                            // When the open mail begins with its boundary header, the 12-byte
                            // back-up makes this rescan meet that header again. That match gives
                            // end = start - 1, fails the start < end test, and resets start to the
                            // same offset, after which the real search continues.
                            lStartChunk = l_lStartMailOffset;
                            l_bIsStartMarkerFound = false;
                            bool l_blnchilkflag = false;
                            while (lStartChunk + 13 <= l_objThreadParams.m_lTotalFileSize && !m_bStopProcess && !l_blnchilkflag)
                            {
                                byte[] l_bytMailData = null;
                                int l_iBufferSize = 1024 * 1024;
                                if (lStartChunk - 12 > 0) lStartChunk -= 12;
                                if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                                {
                                    continue;
                                }
                                for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                                {
                                    // The tail uses a 13-byte margin and adds 13 before the next
                                    // read's 12-byte back-up, so each read still overlaps the
                                    // previous one.
                                    if (l_iIndex + 13 >= l_bytMailData.Length || m_bStopProcess || l_blnchilkflag)
                                    {
                                        lStartChunk += 13;
                                        break;
                                    }
                                    //Break if End of Mail hedar is found.
                                    if (l_bStart && !l_bIsStartMarkerFound && l_lStartMailOffset >= 0 && l_lEndMailOffset == -1)
                                    {
                                        // if first mail marker is return-path then check for return-path and then check for MIME-Version
                                        if (l_bReturnPathFlag && IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex))
                                        {
                                            l_bIsStartMarkerFound = true;
                                            l_lEndMailOffset = lStartChunk - 1;
                                        }
                                        // if First mail marker is MIME-Version then check for only MIME-Version and then test for return-path
                                        else if (!l_bReturnPathFlag && IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex))
                                        {
                                            l_bIsStartMarkerFound = true;
                                            l_lEndMailOffset = lStartChunk - 1;
                                        }
                                    }
                                    // Unlike the first pass, the tail commits as soon as the
                                    // boundary header is seen, without waiting for a Message-ID:.
                                    // l_blnchilkflag then ends both loops after this one range.
                                    if (l_bStart)
                                    {
                                        if (l_bIsStartMarkerFound)
                                        {
                                            if (l_lStartMailOffset < l_lEndMailOffset)
                                            {
                                                l_objMboxMailInfo = new MboxMailInfo();
                                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                                l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                                l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;
                                                m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                                m_objQOptimizationEvent.Set();
                                                l_blnchilkflag = true;
                                            }
                                            else
                                            {
                                                m_objHelperClass.m_objLogFile.Info("Read Error !!!");
                                            }
                                            l_lStartMailOffset = l_lEndMailOffset + 1;
                                            l_lEndMailOffset = -1;
                                            l_bStart = true;
                                            l_bIsStartMarkerFound = false;
                                        }
                                    }
                                }
                            }

                            // If no boundary is found before end of file, the open mail is queued
                            // as running to m_lTotalFileSize.
                            if (l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize && !l_blnchilkflag)
                            {
                                l_objMboxMailInfo = new MboxMailInfo();
                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                l_objMboxMailInfo.m_lEndMailOffset = l_objThreadParams.m_lTotalFileSize;
                                l_objMboxMailInfo.m_lSize = l_objThreadParams.m_lTotalFileSize - l_lStartMailOffset;
                                m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                m_objQOptimizationEvent.Set();
                            }
                        }
                    }
                    #endregion

                }
            }
            catch (Exception l_objException)
            {
                // An exception ends this thread's scan after logging; ranges already queued stay
                // in the queue and are still written.
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                // Setting the done event in finally is what lets Scan's wait and
                // AllThreadsCompleted see this thread as finished on every exit path. The extra
                // Set wakes the writer so it re-checks that condition.
                l_objThreadParams.m_doneEvent.Set();
                m_objQOptimizationEvent.Set();
            }
            #endregion
        }

        /// <summary>
        /// Method to search all maill-boxes in source Mbox.
        /// </summary>
        /// <param name="p_objThreadParams">
        /// Object that stores the chunk size.
        /// </param>
        /// <returns>
        /// True - If the process completes successfully.
        /// False - Otherwise.
        /// </returns>
        private void ThreadProcSearchMailsOutlookExpress(object p_objThreadParams)
        {
            #region Thread Processing to search for Mails in Source Mbox File
            // Detector for the OUTLOOK_EXPRESS layout. A mail opens at a From: or Return-Path:
            // header. A later From: or Return-Path: more than 300 bytes past the start becomes the
            // candidate boundary, and a following Message-ID: or MIME-Version: confirms it. The
            // confirmed mail is queued, and the candidate, kept in l_lPreMailMark, becomes the
            // next mail's start.
            ThreadParams l_objThreadParams = (ThreadParams)p_objThreadParams;
            try
            {
                bool l_bIsStartMarkerFound = false;
                bool l_bStart = false;

                long l_lStartMailOffset = -1;
                long l_lEndMailOffset = -1;
                // l_lPreMailMark holds the offset where the next mail will start once the current
                // one is confirmed; it is -1 when none is known.
                long l_lPreMailMark = -1;
                string l_strDestinationPath = string.Empty;
                MboxMailInfo l_objMboxMailInfo = null;
                long lStartChunk = l_objThreadParams.m_lStartChunk;

                m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SearchMails()");

                using (CFile l_objMemMapFileReader = new CFile(m_objHelperClass.GetSourceFilePath()))
                {
                    if (!l_objMemMapFileReader.OpenFile())
                    {
                        return;
                    }

                    //Here in for loop we look for two kinds of markers at the beginning of a mail block in *.mbx file.
                    //1.some time it has FROM: marker at the beginning of the mail block followed by Return-Path:
                    //2. Sometimes it has only Return-Path: marker.
                    #region mail start marker
                    while (lStartChunk + 11 <= l_objThreadParams.m_lEndChunk && !m_bStopProcess)
                    {
                        byte[] l_bytMailData = null;
                        int l_iBufferSize = 1024 * 1024;
                        //Perform read from previous chunk to this chunk.
                        if (lStartChunk - 10 > 0) lStartChunk -= 10;
                        if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                        {
                            continue;
                        }

                        for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                        {
                            if (l_iIndex + 12 >= l_bytMailData.Length || m_bStopProcess)
                            {
                                lStartChunk += 12;
                                break;
                            }
                            //Break if End of Mail header is found.
                            if (l_bStart && !l_bIsStartMarkerFound && (IsStartFromMarkerFoundForOUTLOOKEXPRESS(l_bytMailData, l_iIndex) || IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex)))
                            {
                                // The 300-byte window keeps a header pair such as From: followed
                                // by Return-Path: inside one mail. Example: with start 1,000, a
                                // marker at 1,250 is ignored, while a marker at 1,400 sets end
                                // 1,399 and pre-marks 1,400 as the next start. From: is matched
                                // without a line-start test, so a header name ending in From: also
                                // counts.
                                if ((lStartChunk - l_lStartMailOffset) > 300) //To test for empty return-path content
                                {
                                    l_lEndMailOffset = lStartChunk - 1;
                                    l_lPreMailMark = l_lEndMailOffset + 1;
                                    l_bStart = true;
                                    l_bIsStartMarkerFound = true; //this flag is used for mail end marker as well.
                                }
                                else
                                {
                                    l_lEndMailOffset = -1;
                                }
                            }
                            else
                            {
                                //Break if End of Mail header is found.
                                if (l_bStart && l_lEndMailOffset > 0)
                                {
                                    // A Message-ID: or MIME-Version: after the candidate confirms
                                    // it. Here l_lEndMailOffset > 0 is the test for a candidate
                                    // having been seen.
                                    if (IsMessageIDMarkerFound(ref l_bytMailData, ref l_iIndex) || IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex))
                                    {
                                        l_bStart = false;
                                        l_bIsStartMarkerFound = false;
                                        if (l_lStartMailOffset < l_lEndMailOffset)
                                        {
                                            l_objMboxMailInfo = new MboxMailInfo();
                                            l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                            l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                            l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;

                                            m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                        }
                                        // With a pre-mark, the next mail starts there and scanning
                                        // goes on. Without one, all offsets are cleared and the
                                        // next From: or Return-Path: starts a mail.
                                        if (l_lPreMailMark >= 0)
                                        {
                                            l_bStart = true;
                                            l_lStartMailOffset = l_lPreMailMark;
                                            l_lEndMailOffset = -1;
                                            continue;
                                        }
                                        else
                                        {
                                            l_lEndMailOffset = l_lPreMailMark = l_lStartMailOffset = -1;
                                            continue;
                                        }
                                    }
                                }
                                //Check if mail start is found
                                if (!l_bStart && IsStartFromMarkerFoundForOUTLOOKEXPRESS(l_bytMailData, l_iIndex) || IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex))
                                {
                                    // The condition above groups as (!l_bStart && From:) ||
                                    // Return-Path:, so a Return-Path: inside an open mail also
                                    // arrives here. In that case it records a pre-mark one byte
                                    // before itself if none is set, and never restarts the mail.
                                    if (l_bStart == true)
                                    {
                                        if (l_lPreMailMark < 0)
                                            l_lPreMailMark = lStartChunk - 1;
                                    }
                                    else
                                    {
                                        // A fresh start clears any older pre-mark and begins the
                                        // search for this mail's candidate boundary.
                                        l_lPreMailMark = -1;
                                        l_lStartMailOffset = lStartChunk;
                                        l_bStart = true;
                                        l_bIsStartMarkerFound = false;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                    #region End mail not found
                    // Tail pass, as in the default detector, but entered whenever a mail is open
                    // at chunk end, even if a candidate was already seen. It rescans from the open
                    // mail's start and queues the first confirmed mail.
                    if (l_lStartMailOffset >= 0 && l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize)
                    {
                        if (l_bStart == true)
                        {
                            lStartChunk = l_lStartMailOffset;
                            l_bIsStartMarkerFound = false;
                            bool l_blnchilkflag = false;
                            while (lStartChunk + 11 <= l_objThreadParams.m_lTotalFileSize && !m_bStopProcess && !l_blnchilkflag)
                            {
                                byte[] l_bytMailData = null;
                                int l_iBufferSize = 1024 * 1024;
                                if (lStartChunk - 10 > 0) lStartChunk -= 10;
                                if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                                {
                                    continue;
                                }
                                for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                                {
                                    if (l_iIndex + 12 >= l_bytMailData.Length || m_bStopProcess || l_blnchilkflag)
                                    {
                                        lStartChunk += 12;
                                        break;
                                    }
                                    //Break if End of Mail header is found.
                                    if (l_bStart && !l_bIsStartMarkerFound && (IsStartFromMarkerFoundForOUTLOOKEXPRESS(l_bytMailData, l_iIndex) || IsReturnPathMarkerFound(ref l_bytMailData, ref l_iIndex)))
                                    {
                                        if ((lStartChunk - l_lStartMailOffset) > 300) //To test for empty return-path content
                                        {
                                            l_lEndMailOffset = lStartChunk - 1;
                                            l_lPreMailMark = l_lEndMailOffset + 1;
                                            l_bStart = true;
                                            l_bIsStartMarkerFound = true;
                                        }
                                        else
                                        {
                                            l_lEndMailOffset = -1;
                                        }
                                    }
                                    //Break if End of Mail hedar is found.
                                    else if (l_bStart && l_lEndMailOffset > 0)
                                    {
                                        // The tail has no start-detection branch. After a
                                        // confirmation it moves to the pre-mark or clears state,
                                        // and once a range is queued l_blnchilkflag ends the pass.
                                        if (IsMessageIDMarkerFound(ref l_bytMailData, ref l_iIndex) || IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex))
                                        {
                                            l_bStart = false;
                                            l_bIsStartMarkerFound = false;
                                            if (l_lStartMailOffset < l_lEndMailOffset)
                                            {
                                                l_objMboxMailInfo = new MboxMailInfo();
                                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                                l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                                l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;

                                                m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                                m_objQOptimizationEvent.Set();
                                                l_blnchilkflag = true;
                                            }
                                            if (l_lPreMailMark >= 0)
                                            {
                                                l_bStart = true;
                                                l_lStartMailOffset = l_lPreMailMark;
                                                l_lEndMailOffset = -1;
                                                l_bIsStartMarkerFound = false;
                                            }
                                            else
                                            {
                                                l_lEndMailOffset = l_lPreMailMark = l_lStartMailOffset = -1;
                                                l_bIsStartMarkerFound = false;
                                            }
                                        }
                                    }
                                }
                            }

                            // Reached when no confirmed boundary was queued before end of file;
                            // the mail at l_lStartMailOffset is queued as running to
                            // m_lTotalFileSize.
                            if (l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize && !l_blnchilkflag)
                            {
                                l_objMboxMailInfo = new MboxMailInfo();
                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                l_objMboxMailInfo.m_lEndMailOffset = l_objThreadParams.m_lTotalFileSize;
                                l_objMboxMailInfo.m_lSize = l_objThreadParams.m_lTotalFileSize - l_lStartMailOffset;
                                m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                m_objQOptimizationEvent.Set();
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                // As in ThreadProcSearchMails, done and wake-up are signalled on every exit,
                // including an early return when the file cannot be opened.
                l_objThreadParams.m_doneEvent.Set();
                m_objQOptimizationEvent.Set();
            }
            #endregion
        }

        /// <summary>
        /// Method to get Embedded content names from the mail data buffer.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Array of all bytes of mail to be searched.
        /// </param>
        /// <param name="p_objEmbededContentNames">
        /// List object to store Embedded names
        /// </param>
        private void GetEmbededContentNames(ref byte[] p_bytMailData, out ArrayList p_objEmbededContentNames)
        {
            // Collects the names from every Embedded Content: header and removes those header
            // lines from the buffer. The output list is null for a null or empty buffer, and
            // SaveEmlWithExternalAttachmentsForEUDORA treats null as no embedded files.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetEmbededContentNames()");
            p_objEmbededContentNames = null;
            if (p_bytMailData == null)
            {
                return;
            }
            if (p_bytMailData.Length <= 0)
            {
                return;
            }
            byte[] l_bytModifiedMailData = null;
            p_objEmbededContentNames = new ArrayList();

            try
            {
                if (p_bytMailData.Length <= 0 || m_bStopProcess) return;

                // The copy has the input's length, and both indexes step together. Each removed
                // header leaves one zero byte in its place, the bytes after it move left, and the
                // freed tail of the array stays zero.
                l_bytModifiedMailData = new byte[p_bytMailData.Length];
                int l_iCounter = 0;
                int l_iCounter_modified = 0;
                // Loop to read all the Headers of the Mail.

                while (l_iCounter < p_bytMailData.Length)
                {

                    // On a match, GetEmbededFileNames moves l_iCounter to the line break that ends
                    // the header, and the increment below then steps past it.
                    if (!GetEmbededFileNames(p_bytMailData, ref l_iCounter, ref p_objEmbededContentNames))
                    {
                        l_bytModifiedMailData[l_iCounter_modified] = p_bytMailData[l_iCounter];
                    }
                    l_iCounter++;
                    l_iCounter_modified++;
                }
                // The caller's buffer is replaced by the trimmed copy. On an exception it becomes
                // null instead, and the caller's following File.WriteAllBytes of that buffer
                // throws.
                p_bytMailData = l_bytModifiedMailData;
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                p_bytMailData = null;
            }
        }
        /// <summary>
        /// Method to Find EMBEDED_CONTENTNAME HEADER Marker in Mail Data.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte Array.
        /// </param>
        /// <returns>
        /// True - if the marker is found.
        /// False - Otherwise
        /// </returns>
        private bool IsEmbededMarkerFound(byte[] p_bytMailData, int p_iIndex)
        {
            // Matches a CR or LF at p_iIndex followed by embedded content: in any letter case, 18
            // bytes through p_iIndex+17. The leading line break means the header matches only at
            // the start of a line. The caller then reads the name from p_iIndex+18.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsEmbededMarkerFound()");
            if (p_bytMailData.Length < p_iIndex + 17)
            {
                return false;
            }
            if (p_bytMailData[p_iIndex] == 0x0A || p_bytMailData[p_iIndex] == 0x0D)
            {
                if (p_bytMailData[p_iIndex + 1] == 'e' || p_bytMailData[p_iIndex + 1] == 'E')
                {
                    if (p_bytMailData[p_iIndex + 2] == 'm' || p_bytMailData[p_iIndex + 2] == 'M')
                    {
                        if (p_bytMailData[p_iIndex + 3] == 'b' || p_bytMailData[p_iIndex + 3] == 'B')
                        {
                            if (p_bytMailData[p_iIndex + 4] == 'e' || p_bytMailData[p_iIndex + 4] == 'E')
                            {
                                if (p_bytMailData[p_iIndex + 5] == 'd' || p_bytMailData[p_iIndex + 5] == 'D')
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 'd' || p_bytMailData[p_iIndex + 6] == 'D')
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == 'e' || p_bytMailData[p_iIndex + 7] == 'E')
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 'd' || p_bytMailData[p_iIndex + 8] == 'D')
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 0x20)
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 'c' || p_bytMailData[p_iIndex + 10] == 'C')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 11] == 'o' || p_bytMailData[p_iIndex + 11] == 'O')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 12] == 'n' || p_bytMailData[p_iIndex + 12] == 'N')
                                                            {
                                                                if (p_bytMailData[p_iIndex + 13] == 't' || p_bytMailData[p_iIndex + 13] == 'T')
                                                                {
                                                                    if (p_bytMailData[p_iIndex + 14] == 'e' || p_bytMailData[p_iIndex + 14] == 'E')
                                                                    {
                                                                        if (p_bytMailData[p_iIndex + 15] == 'n' || p_bytMailData[p_iIndex + 15] == 'N')
                                                                        {
                                                                            if (p_bytMailData[p_iIndex + 16] == 't' || p_bytMailData[p_iIndex + 16] == 'T')
                                                                            {
                                                                                if (p_bytMailData[p_iIndex + 17] == ':')
                                                                                {
                                                                                    return true;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Method to get Embeded_Content Name from Embeded Content Name Marker.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte Array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of current position.
        /// </param>
        /// <param name="p_objEmbededContentNames">
        /// List object to store embedded content names.
        /// </param>
        /// <returns>
        /// True - if Embedded content name is found.
        /// False - Otherwise.
        /// </returns>
        private bool GetEmbededFileNames(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objEmbededContentNames)
        {
            // Example: at the line break before "Embedded Content: pic.jpg:0", the name is read
            // from p_iIndex+18 up to the next colon, trimmed to pic.jpg, and the index moves to
            // the CR or LF ending the line. If the line ends before any colon, nothing is added
            // and false is returned, though p_iIndex has already moved to that line break.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetEmbededFileNames()");
            //EMBEDDED CONTENT NAME HEADER
            if (IsEmbededMarkerFound(p_bytMailData, p_iIndex))
            {
                int l_iCounter = 0;
                int l_iPreCounter = -1;
                p_iIndex = p_iIndex + 18;
                l_iPreCounter = p_iIndex;
                while (!(p_bytMailData[p_iIndex] == ':' || p_bytMailData[p_iIndex] == 0x0A || p_bytMailData[p_iIndex] == 0x0D))
                {
                    l_iCounter++;
                    p_iIndex = p_iIndex + 1;
                }
                if (p_bytMailData[p_iIndex] == ':')
                {
                    string l_strContentName = System.Text.Encoding.ASCII.GetString(p_bytMailData, l_iPreCounter, l_iCounter);
                    l_strContentName = l_strContentName.Trim();
                    p_objEmbededContentNames.Add(l_strContentName);
                    while (!(p_bytMailData[p_iIndex] == 0x0A || p_bytMailData[p_iIndex] == 0x0D))
                    {
                        p_iIndex = p_iIndex + 1;
                    }
                }
                else
                {
                    return false;
                }
                return true;
            }
            return false;
        }
        //attachment|Mime-Attachment&Attachment-Id
        /// <summary>
        /// Method to find attachment in the Mail.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte Array.
        /// </param>
        /// <param name="p_objAttachmentPath">
        /// List object to store attachments
        /// </param>
        /// <returns>
        /// True - attachment is found.
        /// False - Otherwise
        /// </returns>
        private bool IsAttachmentPathFound1(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objAttachmentPath)
        {
            // Matches X-Attachments: plus a space, in any letter case, with no line-start test,
            // then splits the rest of the line on semicolons. Example: "X-Attachments: C:\a.txt;
            // C:\b.doc;" adds both paths. Each path ends at a ';', and the next starts two bytes
            // later, skipping "; ". A last path without a trailing ';' is not added, and true is
            // returned even when nothing was added.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsAttachmentPathFound1()");
            if (p_bytMailData.Length < p_iIndex + 15)
            {
                return false;
            }
            if (p_bytMailData[p_iIndex] == 'X' || p_bytMailData[p_iIndex] == 'x')
            {
                if (p_bytMailData[p_iIndex + 1] == '-')
                {
                    if (p_bytMailData[p_iIndex + 2] == 'A' || p_bytMailData[p_iIndex + 2] == 'a')
                    {
                        if (p_bytMailData[p_iIndex + 3] == 't' || p_bytMailData[p_iIndex + 3] == 'T')
                        {
                            if (p_bytMailData[p_iIndex + 4] == 't' || p_bytMailData[p_iIndex + 4] == 'T')
                            {
                                if (p_bytMailData[p_iIndex + 5] == 'a' || p_bytMailData[p_iIndex + 5] == 'A')
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 'c' || p_bytMailData[p_iIndex + 6] == 'C')
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == 'h' || p_bytMailData[p_iIndex + 7] == 'H')
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 'm' || p_bytMailData[p_iIndex + 8] == 'M')
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 'e' || p_bytMailData[p_iIndex + 9] == 'E')
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 'n' || p_bytMailData[p_iIndex + 10] == 'N')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 11] == 't' || p_bytMailData[p_iIndex + 11] == 'T')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 12] == 's' || p_bytMailData[p_iIndex + 12] == 'S')
                                                            {
                                                                if ((p_bytMailData[p_iIndex + 13] == ':') && (p_bytMailData[p_iIndex + 14] == 0x20))
                                                                {
                                                                    p_iIndex = p_iIndex + 15;
                                                                    // The line ends at a CR at the index or an LF just
                                                                    // after it. On return the index sits one past where
                                                                    // the scan stopped, on the LF of a CRLF, so the
                                                                    // caller's increment moves past the whole header
                                                                    // line.
                                                                    if (!((p_bytMailData[p_iIndex] == 0x0D) || (p_bytMailData[p_iIndex + 1] == 0x0A)))
                                                                    {
                                                                        int l_iStartCounter = p_iIndex;
                                                                        int l_iEndCounter = p_iIndex;
                                                                        while (!((p_bytMailData[p_iIndex] == 0x0D) || (p_bytMailData[p_iIndex + 1] == 0x0A)))
                                                                        {
                                                                            if (p_bytMailData[p_iIndex] == ';')
                                                                            {
                                                                                l_iEndCounter = p_iIndex;
                                                                                p_objAttachmentPath.Add(System.Text.Encoding.ASCII.GetString(p_bytMailData, l_iStartCounter, l_iEndCounter - l_iStartCounter));
                                                                                l_iStartCounter = p_iIndex + 2;
                                                                            }
                                                                            p_iIndex = p_iIndex + 1;
                                                                        }
                                                                    }
                                                                    p_iIndex = p_iIndex + 1;
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        //images|multiipart or senitive|Message-Id
        /// <summary>
        /// Method to find attachment in the Mail.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte Array.
        /// </param>
        /// <param name="p_objAttachmentPath">
        /// List object to store attachments
        /// </param>
        /// <returns>
        /// True - attachment is found.
        /// False - Otherwise
        /// </returns>
        private bool IsAttachmentPathFound2(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objAttachmentPath)
        {
            // Matches Attachment Converted: in any letter case, then reads a path starting 23
            // bytes in, two bytes after the colon. Example: Attachment Converted: "C:\x\a.pdf"
            // adds C:\x\a.pdf. The path is read up to the closing quote, a CR, or a byte followed
            // by LF, and the index is left on that stop byte.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsAttachmentPathFound2()");
            if (p_bytMailData.Length < p_iIndex + 21)
            {
                return false;
            }
            if (p_bytMailData[p_iIndex] == 'A' || p_bytMailData[p_iIndex] == 'a')
            {
                if (p_bytMailData[p_iIndex + 1] == 't' || p_bytMailData[p_iIndex + 1] == 'T')
                {
                    if (p_bytMailData[p_iIndex + 2] == 't' || p_bytMailData[p_iIndex + 2] == 'T')
                    {
                        if (p_bytMailData[p_iIndex + 3] == 'a' || p_bytMailData[p_iIndex + 3] == 'A')
                        {
                            if (p_bytMailData[p_iIndex + 4] == 'c' || p_bytMailData[p_iIndex + 4] == 'C')
                            {
                                if (p_bytMailData[p_iIndex + 5] == 'h' || p_bytMailData[p_iIndex + 5] == 'H')
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 'm' || p_bytMailData[p_iIndex + 6] == 'M')
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == 'e' || p_bytMailData[p_iIndex + 7] == 'E')
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 'n' || p_bytMailData[p_iIndex + 8] == 'N')
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 't' || p_bytMailData[p_iIndex + 9] == 'T')
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 0x20)
                                                    {
                                                        if (p_bytMailData[p_iIndex + 11] == 'c' || p_bytMailData[p_iIndex + 11] == 'C')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 12] == 'o' || p_bytMailData[p_iIndex + 12] == 'O')
                                                            {
                                                                if (p_bytMailData[p_iIndex + 13] == 'n' || p_bytMailData[p_iIndex + 13] == 'N')
                                                                {
                                                                    if (p_bytMailData[p_iIndex + 14] == 'v' || p_bytMailData[p_iIndex + 14] == 'V')
                                                                    {
                                                                        if (p_bytMailData[p_iIndex + 15] == 'e' || p_bytMailData[p_iIndex + 15] == 'E')
                                                                        {
                                                                            if (p_bytMailData[p_iIndex + 16] == 'r' || p_bytMailData[p_iIndex + 16] == 'R')
                                                                            {
                                                                                if (p_bytMailData[p_iIndex + 17] == 't' || p_bytMailData[p_iIndex + 17] == 'T')
                                                                                {
                                                                                    if (p_bytMailData[p_iIndex + 18] == 'e' || p_bytMailData[p_iIndex + 18] == 'E')
                                                                                    {
                                                                                        if (p_bytMailData[p_iIndex + 19] == 'd' || p_bytMailData[p_iIndex + 19] == 'D')
                                                                                        {
                                                                                            if ((p_bytMailData[p_iIndex + 20] == ':'))
                                                                                            {
                                                                                                int l_iStartCounter = -1;
                                                                                                int l_iEndCounter = -1;
                                                                                                p_iIndex = p_iIndex + 23;
                                                                                                l_iStartCounter = p_iIndex;
                                                                                                if (!((p_bytMailData[p_iIndex] == '"') || (p_bytMailData[p_iIndex] == 0x0D) || (p_bytMailData[p_iIndex + 1] == 0x0A)))
                                                                                                {
                                                                                                    while (!((p_bytMailData[p_iIndex] == '"') || (p_bytMailData[p_iIndex] == 0x0D) || (p_bytMailData[p_iIndex + 1] == 0x0A)))
                                                                                                    {
                                                                                                        l_iEndCounter = p_iIndex++;
                                                                                                    }
                                                                                                    if (l_iStartCounter < l_iEndCounter)
                                                                                                    {
                                                                                                        p_objAttachmentPath.Add(System.Text.Encoding.ASCII.GetString(p_bytMailData, l_iStartCounter, (l_iEndCounter + 1) - l_iStartCounter));
                                                                                                    }
                                                                                                }
                                                                                                // The result depends on the whole list, not on this
                                                                                                // header. Once any earlier path is in the list, a
                                                                                                // header that yields no path still returns true and
                                                                                                // is removed from the buffer.
                                                                                                if (p_objAttachmentPath.Count > 0) return true;
                                                                                                return false;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Method to get Attachments path from the mail data buffer.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Array of all bytes of mail to be searched.
        /// </param>
        /// <param name="p_objAttachmentNames">
        /// List object to store attachment
        /// </param>
        private void GetAttachmentsPath(ref byte[] p_bytMailData, out ArrayList p_objAttachmentNames)
        {
            // Builds the list of external attachment paths from both header styles and strips the
            // matched headers from a copy of the buffer. Each match steps l_iCounter_modified back
            // once, so the output closes up over the removed span with no gap. The array keeps its
            // original length, and the freed tail stays zero. A null buffer throws inside the try,
            // is logged, and leaves the caller's buffer null.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetAttachmentsPath()");
            byte[] l_bytModifiedMailData = null;
            p_objAttachmentNames = new ArrayList();

            try
            {
                if (p_bytMailData.Length <= 0 || m_bStopProcess) return;

                l_bytModifiedMailData = new byte[p_bytMailData.Length];
                int l_iCounter = 0;
                int l_iCounter_modified = 0;
                // Loop to read all the Headers of the Mail.

                while (l_iCounter < p_bytMailData.Length)
                {

                    // IsAttachmentPathFound1 is tried first; IsAttachmentPathFound2 runs only when
                    // the first did not match at this position.
                    if (!IsAttachmentPathFound1(p_bytMailData, ref l_iCounter, ref p_objAttachmentNames))
                    {
                        if (!IsAttachmentPathFound2(p_bytMailData, ref l_iCounter, ref p_objAttachmentNames))
                        {
                            l_bytModifiedMailData[l_iCounter_modified] = p_bytMailData[l_iCounter];
                        }
                        else
                        {
                            l_iCounter_modified--;
                        }
                    }
                    else
                    {
                        l_iCounter_modified--;
                    }
                    l_iCounter++;
                    l_iCounter_modified++;
                }
                p_bytMailData = l_bytModifiedMailData;
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                p_bytMailData = null;
            }
        }

        /// <summary>
        /// Thread to Function writes all the Mails in the Queue onto hard disk.
        /// </summary>
        /// <param name="p_objThreadParam">
        /// Object that contains the queue having Mail objects.
        /// </param>
        /// <returns>
        /// true - if all the objects are written successfully.
        /// false  - otherwise.
        /// </returns>
        private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
        {
            // Sole consumer of m_objQMailObjToWrite during a Scan. It loops until every search
            // thread has signalled done and the queue is empty. For each range it reads the bytes,
            // writes an EML, builds and registers a Mail, and raises eGetMail and eGetPercentage.
            // m_uiSuccessMailCnt is zeroed here, so Scan's count covers only this run.
            m_uiSuccessMailCnt = 0;
            MboxMailInfo l_objMailInfo = null;
            int l_iFileSize = -1;
            l_iFileSize = (int)m_objHelperClass.GetFileSize();
            byte[] l_bytMailData = null;
            string l_strEmlFileName = string.Empty;
            ThreadParams l_objThreadParams = (ThreadParams)p_objThreadParam;
            int l_iPercentage = -1;
            ArrayList l_objstrAttachments = null;
            ArrayList l_objalEmbededFileNames = null;
            string l_strTempFile = string.Empty;
            // This thread's own reader, disposed in the finally block.
            CFile l_objMemMapFileReader = new CFile(m_objHelperClass.GetSourceFilePath());
            MailManipulator l_objMailManipulator = new MailManipulator();
            // During Scan, attachments the manipulator reports while mapping go straight to this
            // reader's eGetAttachment subscribers.
            l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
            try
            {
                if (l_objMemMapFileReader == null)
                {
                    return;
                }
                if (!l_objMemMapFileReader.OpenFile())
                {
                    return;
                }
                // Exit needs both conditions, all producers done and nothing left, so ranges
                // queued just before the last producer finishes are still written.
                while (!AllThreadsCompleted() || m_objQMailObjToWrite.Count > 0)
                {
                    if (m_bStopProcess)
                    {
                        // Signalling done before the break lets Scan's wait on this thread return;
                        // the finally block signals again.
                        l_objThreadParams.m_doneEvent.Set();
                        break;
                    }
                    l_bytMailData = null;
                    l_objMailManipulator.m_objMail = null;
                    l_objMailInfo = null;
                    if (m_objQMailObjToWrite.Count <= 0)
                    {
                        // Waits only when the queue is empty and Resets right after waking. Every
                        // Set follows the enqueue or done signal it reports, so the Count and
                        // AllThreadsCompleted checks on the next pass see that change.
                        m_objQOptimizationEvent.WaitOne();
                        m_objQOptimizationEvent.Reset();
                    }
                    else
                    {
                        l_objMailInfo = (MboxMailInfo)m_objQMailObjToWrite.Dequeue();
                        if (l_objMailInfo != null)
                        {
                            // Ranges with start >= end are logged and skipped without reading.
                            if (l_objMailInfo.m_lStartMailOffset < l_objMailInfo.m_lEndMailOffset)
                            {
                                // Reads exactly m_lSize bytes from the start offset, the span the
                                // detector measured.
                                if (l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)l_objMailInfo.m_lStartMailOffset, (uint)l_objMailInfo.m_lSize))
                                {
                                    // Default temporary name, used by the non-EUDORA route when a
                                    // rebuild is needed; the EUDORA branch replaces it with a
                                    // unique name.
                                    l_strTempFile = m_objHelperClass.m_strDestinationPath + "Temp_MBOX.eml";
                                    // The final EML name is the destination, reader GUID, an
                                    // underscore and the start offset, so offset 4096 gives
                                    // <guid>_4096.eml. SaveEMLFile builds the same name, so a
                                    // later on-demand rebuild lands on this path.
                                    l_strEmlFileName = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + "_" + l_objMailInfo.m_lStartMailOffset.ToString() + ".eml";
                                    try
                                    {
                                        // At index 0 the EUDORA test has no line-start check. Any
                                        // mail whose first bytes are that From marker takes the
                                        // path-based attachment route; other mails take the
                                        // inline-marker route of GetAttachmentNames.
                                        if (IsStartFromMarkerFoundForEudora(l_bytMailData, 0))
                                        {
                                            l_objstrAttachments = null;
                                            l_objalEmbededFileNames = null;
                                            // Order matters: GetAttachmentsPath strips its headers
                                            // first, and GetEmbededContentNames then scans the
                                            // stripped copy.
                                            GetAttachmentsPath(ref l_bytMailData, out l_objstrAttachments);
                                            GetEmbededContentNames(ref l_bytMailData, out l_objalEmbededFileNames);
                                            l_strTempFile = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX" + System.Guid.NewGuid().ToString(), ".eml");
                                            // The stripped bytes go to a temporary file.
                                            // SaveEmlWithExternalAttachmentsForEUDORA reads it,
                                            // rebuilds it into the final EML and deletes it.
                                            System.IO.File.WriteAllBytes(l_strTempFile, l_bytMailData);
                                            l_bytMailData = null;
                                            SaveEmlWithExternalAttachmentsForEUDORA(l_strTempFile, l_strEmlFileName, l_objstrAttachments, l_objalEmbededFileNames);
                                        }
                                        else
                                        {
                                            l_objstrAttachments = null;
                                            GetAttachmentNames(ref l_bytMailData, out l_objstrAttachments);
                                            // With no attachment markers the buffer is
                                            // byte-for-byte unchanged and is written straight to
                                            // the final name, skipping Chilkat.
                                            if (l_objstrAttachments.Count > 0)
                                            {
                                                System.IO.File.WriteAllBytes(l_strTempFile, l_bytMailData);
                                                SaveEmlWithExternalAttachments(l_strTempFile, l_strEmlFileName, l_objstrAttachments);
                                            }
                                            else
                                            {
                                                System.IO.File.WriteAllBytes(l_strEmlFileName, l_bytMailData);
                                            }
                                            l_bytMailData = null;
                                        }
                                    }
                                    catch (Exception) { }

                                    try
                                    {
                                        l_objMailManipulator.m_objMail = new Mail();
                                        l_objMailManipulator.m_objMail.m_objMailID = new MailID();
                                        // The mail ID is the reader GUID text plus the start
                                        // offset with no separator. The generic ID and mail ID
                                        // hold the same string, so mail lookups and the attachment
                                        // lookup by m_strGenericID both hit the same m_objAllMails
                                        // key.
                                        l_objMailManipulator.m_objMail.m_objMailID.m_strGenericID = l_objMailManipulator.m_objMail.m_objMailID.m_strMailID = m_ReaderGuid.ToString() + l_objMailInfo.m_lStartMailOffset.ToString();
                                        l_objMailManipulator.m_objMail.m_objMailID.m_objFolderID = m_objFolder.m_objFolderID;
                                        // Reads the EML just written, so the file must exist at
                                        // this point; the scan's attachment filter is applied
                                        // here.
                                        l_objMailManipulator.MailHeaderPropertiesMapping(l_strEmlFileName, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), m_oAttachFilter);
                                        l_objMailManipulator.m_objMail.m_strEMLFilePath = l_strEmlFileName;
                                        // Stores the mail ID and EML path so later Get* calls can
                                        // find the file and regenerate it if needed. The Add that
                                        // follows throws on a key already present, such as a
                                        // second range with the same start offset. The catch below
                                        // logs that, and the mail is neither stored again nor
                                        // reported.
                                        l_objMailInfo.SetProperties(l_objMailManipulator.m_objMail.m_objMailID, l_objMailInfo.m_lStartMailOffset, l_objMailInfo.m_lEndMailOffset, l_objMailInfo.m_lEndMailOffset - l_objMailInfo.m_lStartMailOffset, l_strEmlFileName);

                                        //add mail object into hash table and call event
                                        m_objAllMails.Add(l_objMailManipulator.m_objMail.m_objMailID.m_strMailID, l_objMailInfo);
                                        if (null != this.eGetMail)
                                        {
                                            // In eSCAN the EML is removed right after mapping, so
                                            // only the Mail object survives; SaveEMLFile
                                            // re-creates the file if a later call needs it. This
                                            // deletion and the count run only when eGetMail has
                                            // subscribers.
                                            if (m_Mode == Mode.eSCAN && !string.IsNullOrEmpty(l_objMailManipulator.m_objMail.m_strEMLFilePath) && File.Exists(l_objMailManipulator.m_objMail.m_strEMLFilePath))
                                            {
                                                File.Delete(l_objMailManipulator.m_objMail.m_strEMLFilePath);
                                            }
                                            l_objMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.NOTE;
                                            this.eGetMail(l_objMailManipulator.m_objMail);
                                            m_uiSuccessMailCnt++;
                                        }
                                        // Progress comes from the mail's end offset, and a
                                        // negative value is clamped to 0. An event fires only when
                                        // the value rises and stays within 0 to 100: 38 after 40
                                        // is dropped, 41 after 40 is raised.
                                        l_iPercentage = m_objHelperClass.CalculatePercentage(ref l_objMailInfo.m_lEndMailOffset);
                                        if (l_iPercentage < 0)
                                        {
                                            l_iPercentage = 0;
                                        }
                                        if (l_iPercentage <= 100 && l_iPercentage >= 0 && m_iPercentage < l_iPercentage)
                                        {
                                            m_iPercentage = l_iPercentage;
                                            if (null != eGetPercentage)
                                            {
                                                eGetPercentage(m_iPercentage);
                                            }
                                        }

                                        continue;
                                    }
                                    catch (Exception l_objException)
                                    {
                                        m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                                        continue;
                                    }
                                }
                                else
                                {
                                    m_objHelperClass.m_objLogFile.Info("Read Error !!!");
                                }
                            }
                            else
                            {
                                m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                            }
                        }
                    }
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                if (l_objMemMapFileReader != null)
                {
                    l_objMemMapFileReader.Dispose();
                }
                // Scan blocks on this event after the search threads, so it is set on every exit
                // path, including failure to open the file.
                l_objThreadParams.m_doneEvent.Set();
                m_objQOptimizationEvent.Reset();
            }
        }

        /// <summary>
        /// Method to Open source Mbox File
        /// </summary>
        /// <param name="p_strSourceFile">
        /// Source Mbox File
        /// </param>
        /// <param name="p_strDestinationFilePath">
        /// Destination Folder to store EML Files.
        /// </param>
        /// <returns>
        /// True - if file opens successfully.
        /// False - Otherwise.
        /// </returns>
        private bool SysOpen(string p_strSourceFile, string p_strDestinationFilePath)
        {
            // Opens the source through the helper and stores the destination. Only the open result
            // is returned, and an exception from either call becomes false.
            bool l_bRetStatus = false;
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> SysOpen()");

            try
            {
                l_bRetStatus = m_objHelperClass.OpenFile(ref p_strSourceFile);
                m_objHelperClass.SetDestinationFilePath(ref p_strDestinationFilePath);
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                l_bRetStatus = false;
            }
            return l_bRetStatus;
        }
        /// <summary>
        /// Method to Close source Mbox File.
        /// </summary>
        /// <returns>
        /// True - if file closes successfully.
        /// False - Otherwise.
        /// </returns>
        private bool SysClose()
        {
            // Closes the helper's source handle; exceptions are logged and reported as false.
            bool l_bRetStatus = false;
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediIncrediMailAnalyser -> SYSCloseFile()");

            try
            {
                l_bRetStatus = m_objHelperClass.CloseFile();
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                l_bRetStatus = false;
            }
            return l_bRetStatus;
        }

        /// <summary>
        /// Method to find Start Mail Marker in Source MBOX File
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array with pointer of Source MBOX File.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte array.
        /// </param>
        /// <returns>
        /// True - if Start mail marker is found.
        /// False - otherwise.
        /// </returns>
        private bool IsReturnPathMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            // Matches Return-Path: in any letter case, 12 bytes through p_iIndex+11. When a
            // previous byte exists it must be CR or LF, so the header is found only at a line
            // start. At index 0 the previous byte lies in another read, so the rule is waived. The
            // ref parameters are never changed, and this log line is written on every call.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> IsStartMailMarkerFound()");
            if ((p_iIndex - 1) >= 0)
            {
                if (p_bytMailData[p_iIndex - 1] == 0x0A || p_bytMailData[p_iIndex - 1] == 0x0D)
                {
                    if (p_bytMailData[p_iIndex] == 'R' || p_bytMailData[p_iIndex] == 'r')
                    {
                        if (p_bytMailData[p_iIndex + 1] == 'E' || p_bytMailData[p_iIndex + 1] == 'e')
                        {
                            if (p_bytMailData[p_iIndex + 2] == 'T' || p_bytMailData[p_iIndex + 2] == 't')
                            {
                                if (p_bytMailData[p_iIndex + 3] == 'U' || p_bytMailData[p_iIndex + 3] == 'u')
                                {
                                    if (p_bytMailData[p_iIndex + 4] == 'R' || p_bytMailData[p_iIndex + 4] == 'r')
                                    {
                                        if (p_bytMailData[p_iIndex + 5] == 'N' || p_bytMailData[p_iIndex + 5] == 'n')
                                        {
                                            if (p_bytMailData[p_iIndex + 6] == '-')
                                            {
                                                if (p_bytMailData[p_iIndex + 7] == 'P' || p_bytMailData[p_iIndex + 7] == 'p')
                                                {
                                                    if (p_bytMailData[p_iIndex + 8] == 'A' || p_bytMailData[p_iIndex + 8] == 'a')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 9] == 'T' || p_bytMailData[p_iIndex + 9] == 't')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 10] == 'H' || p_bytMailData[p_iIndex + 10] == 'h')
                                                            {
                                                                if ((p_bytMailData[p_iIndex + 11] == ':'))
                                                                {
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                if (p_bytMailData[p_iIndex] == 'R' || p_bytMailData[p_iIndex] == 'r')
                {
                    if (p_bytMailData[p_iIndex + 1] == 'E' || p_bytMailData[p_iIndex + 1] == 'e')
                    {
                        if (p_bytMailData[p_iIndex + 2] == 'T' || p_bytMailData[p_iIndex + 2] == 't')
                        {
                            if (p_bytMailData[p_iIndex + 3] == 'U' || p_bytMailData[p_iIndex + 3] == 'u')
                            {
                                if (p_bytMailData[p_iIndex + 4] == 'R' || p_bytMailData[p_iIndex + 4] == 'r')
                                {
                                    if (p_bytMailData[p_iIndex + 5] == 'N' || p_bytMailData[p_iIndex + 5] == 'n')
                                    {
                                        if (p_bytMailData[p_iIndex + 6] == '-')
                                        {
                                            if (p_bytMailData[p_iIndex + 7] == 'P' || p_bytMailData[p_iIndex + 7] == 'p')
                                            {
                                                if (p_bytMailData[p_iIndex + 8] == 'A' || p_bytMailData[p_iIndex + 8] == 'a')
                                                {
                                                    if (p_bytMailData[p_iIndex + 9] == 'T' || p_bytMailData[p_iIndex + 9] == 't')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 10] == 'H' || p_bytMailData[p_iIndex + 10] == 'h')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 11] == ':')
                                                            {
                                                                return true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Method to find Message-ID in source Mbox file.
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array of source Mbox.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of byte array.
        /// </param>
        /// <returns>
        /// True - if Message-ID marker is found.
        /// False - Othwrwise.
        /// </returns>
        private bool IsMessageIDMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            // Same scheme as IsReturnPathMarkerFound for Message-ID: in any letter case, 11 bytes
            // through p_iIndex+10, with the same line-start rule and index-0 exception.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> IsMessageIDMarkerFound()");
            if ((p_iIndex - 1) >= 0)
            {
                if (p_bytMailData[p_iIndex - 1] == 0x0A || p_bytMailData[p_iIndex - 1] == 0x0D)
                {
                    if (p_bytMailData[p_iIndex] == 'M' || p_bytMailData[p_iIndex] == 'm')
                    {
                        if (p_bytMailData[p_iIndex + 1] == 'E' || p_bytMailData[p_iIndex + 1] == 'e')
                        {
                            if (p_bytMailData[p_iIndex + 2] == 'S' || p_bytMailData[p_iIndex + 2] == 's')
                            {
                                if (p_bytMailData[p_iIndex + 3] == 'S' || p_bytMailData[p_iIndex + 3] == 's')
                                {
                                    if (p_bytMailData[p_iIndex + 4] == 'A' || p_bytMailData[p_iIndex + 4] == 'a')
                                    {
                                        if (p_bytMailData[p_iIndex + 5] == 'G' || p_bytMailData[p_iIndex + 5] == 'g')
                                        {
                                            if (p_bytMailData[p_iIndex + 6] == 'E' || p_bytMailData[p_iIndex + 6] == 'e')
                                            {
                                                if (p_bytMailData[p_iIndex + 7] == '-')
                                                {
                                                    if (p_bytMailData[p_iIndex + 8] == 'I' || p_bytMailData[p_iIndex + 8] == 'i')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 9] == 'D' || p_bytMailData[p_iIndex + 9] == 'd')
                                                        {
                                                            if ((p_bytMailData[p_iIndex + 10] == ':'))
                                                            {
                                                                return true;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            else
            {
                if (p_bytMailData[p_iIndex] == 'M' || p_bytMailData[p_iIndex] == 'm')
                {
                    if (p_bytMailData[p_iIndex + 1] == 'E' || p_bytMailData[p_iIndex + 1] == 'e')
                    {
                        if (p_bytMailData[p_iIndex + 2] == 'S' || p_bytMailData[p_iIndex + 2] == 's')
                        {
                            if (p_bytMailData[p_iIndex + 3] == 'S' || p_bytMailData[p_iIndex + 3] == 's')
                            {
                                if (p_bytMailData[p_iIndex + 4] == 'A' || p_bytMailData[p_iIndex + 4] == 'a')
                                {
                                    if (p_bytMailData[p_iIndex + 5] == 'G' || p_bytMailData[p_iIndex + 5] == 'g')
                                    {
                                        if (p_bytMailData[p_iIndex + 6] == 'E' || p_bytMailData[p_iIndex + 6] == 'e')
                                        {
                                            if (p_bytMailData[p_iIndex + 7] == '-')
                                            {
                                                if (p_bytMailData[p_iIndex + 8] == 'I' || p_bytMailData[p_iIndex + 8] == 'i')
                                                {
                                                    if (p_bytMailData[p_iIndex + 9] == 'D' || p_bytMailData[p_iIndex + 9] == 'd')
                                                    {
                                                        if ((p_bytMailData[p_iIndex + 10] == ':'))
                                                        {
                                                            return true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Method to find MIME-Version in source Mbox file.
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array of source Mbox.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of byte array.
        /// </param>
        /// <returns>
        /// True - if MIME-Version marker is found.
        /// False - Othwrwise.
        /// </returns>
        private bool IsMIMEMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            // Matches MIME-Version: in any letter case, 13 bytes through p_iIndex+12. From index 2
            // on, both preceding bytes must be CR or LF. A CRLF or a blank line before it matches,
            // but "a" followed by LF does not, since "a" is not a line break. At index 0 or 1 no
            // preceding bytes are checked.
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediMailAnalyser -> IsMIMEMarkerFound()");
            if ((p_iIndex - 2) >= 0)
            {
                if (p_bytMailData[p_iIndex - 2] == 0x0A || p_bytMailData[p_iIndex - 2] == 0x0D)
                {
                    if (p_bytMailData[p_iIndex - 1] == 0x0A || p_bytMailData[p_iIndex - 1] == 0x0D)
                    {
                        if (p_bytMailData[p_iIndex] == 'M' || p_bytMailData[p_iIndex] == 'm')
                        {
                            if (p_bytMailData[p_iIndex + 1] == 'I' || p_bytMailData[p_iIndex + 1] == 'i')
                            {
                                if (p_bytMailData[p_iIndex + 2] == 'M' || p_bytMailData[p_iIndex + 2] == 'm')
                                {
                                    if (p_bytMailData[p_iIndex + 3] == 'E' || p_bytMailData[p_iIndex + 3] == 'e')
                                    {
                                        if (p_bytMailData[p_iIndex + 4] == '-')
                                        {
                                            if (p_bytMailData[p_iIndex + 5] == 'V' || p_bytMailData[p_iIndex + 5] == 'v')
                                            {
                                                if (p_bytMailData[p_iIndex + 6] == 'E' || p_bytMailData[p_iIndex + 6] == 'e')
                                                {
                                                    if (p_bytMailData[p_iIndex + 7] == 'R' || p_bytMailData[p_iIndex + 7] == 'r')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 8] == 'S' || p_bytMailData[p_iIndex + 8] == 's')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 9] == 'I' || p_bytMailData[p_iIndex + 9] == 'i')
                                                            {
                                                                if (p_bytMailData[p_iIndex + 10] == 'O' || p_bytMailData[p_iIndex + 10] == 'o')
                                                                {
                                                                    if (p_bytMailData[p_iIndex + 11] == 'N' || p_bytMailData[p_iIndex + 11] == 'n')
                                                                    {
                                                                        if (p_bytMailData[p_iIndex + 12] == ':')
                                                                        {
                                                                            return true;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return false;

            }
            else
            {
                if (p_bytMailData[p_iIndex] == 'M' || p_bytMailData[p_iIndex] == 'm')
                {
                    if (p_bytMailData[p_iIndex + 1] == 'I' || p_bytMailData[p_iIndex + 1] == 'i')
                    {
                        if (p_bytMailData[p_iIndex + 2] == 'M' || p_bytMailData[p_iIndex + 2] == 'm')
                        {
                            if (p_bytMailData[p_iIndex + 3] == 'E' || p_bytMailData[p_iIndex + 3] == 'e')
                            {
                                if (p_bytMailData[p_iIndex + 4] == '-')
                                {
                                    if (p_bytMailData[p_iIndex + 5] == 'V' || p_bytMailData[p_iIndex + 5] == 'v')
                                    {
                                        if (p_bytMailData[p_iIndex + 6] == 'E' || p_bytMailData[p_iIndex + 6] == 'e')
                                        {
                                            if (p_bytMailData[p_iIndex + 7] == 'R' || p_bytMailData[p_iIndex + 7] == 'r')
                                            {
                                                if (p_bytMailData[p_iIndex + 8] == 'S' || p_bytMailData[p_iIndex + 8] == 's')
                                                {
                                                    if (p_bytMailData[p_iIndex + 9] == 'I' || p_bytMailData[p_iIndex + 9] == 'i')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 10] == 'O' || p_bytMailData[p_iIndex + 10] == 'o')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 11] == 'N' || p_bytMailData[p_iIndex + 11] == 'n')
                                                            {
                                                                if (p_bytMailData[p_iIndex + 12] == ':')
                                                                {
                                                                    return true;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Method to find Start From Marker in Source MBOX File
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array with pointer of Source MBOX File.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte array.
        /// </param>
        /// <returns>
        /// True - if Start mail marker is found.
        /// False - otherwise.
        /// </returns>
        private bool IsStartFromMarkerFound(byte[] p_bytMailData, int p_iIndex)
        {
            // Matches From in any letter case followed by a fixed nine-byte sequence, 13 bytes in
            // all, with the same line-start rule and index-0 exception as the other header tests.
            // It returns false when fewer than 13 bytes remain. The test is identical to
            // IsStartFromMarkerFoundForEudora; the EUDORA detector uses this copy.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> IsStartFromMarkerFound()");
            if (p_iIndex + 13 <= p_bytMailData.Length)
            {
                if ((p_iIndex - 1) >= 0)
                {
                    if (p_bytMailData[p_iIndex - 1] == 0x0A || p_bytMailData[p_iIndex - 1] == 0x0D)
                    {
                        if (p_bytMailData[p_iIndex] == 'F' || p_bytMailData[p_iIndex] == 'f')
                        {
                            if (p_bytMailData[p_iIndex + 1] == 'r' || p_bytMailData[p_iIndex + 1] == 'R')
                            {
                                if (p_bytMailData[p_iIndex + 2] == 'o' || p_bytMailData[p_iIndex + 2] == 'O')
                                {
                                    if (p_bytMailData[p_iIndex + 3] == 'm' || p_bytMailData[p_iIndex + 3] == 'M')
                                    {
                                        if (p_bytMailData[p_iIndex + 4] == 0x20 && p_bytMailData[p_iIndex + 5] == 0x3F && p_bytMailData[p_iIndex + 6] == 0x3F && p_bytMailData[p_iIndex + 7] == 0x3F && p_bytMailData[p_iIndex + 8] == 0x40 && p_bytMailData[p_iIndex + 9] == 0x3F && p_bytMailData[p_iIndex + 10] == 0x3F && p_bytMailData[p_iIndex + 11] == 0x3F && p_bytMailData[p_iIndex + 12] == 0x20)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
                else
                {
                    if (p_bytMailData[p_iIndex] == 'F' || p_bytMailData[p_iIndex] == 'f')
                    {
                        if (p_bytMailData[p_iIndex + 1] == 'r' || p_bytMailData[p_iIndex + 1] == 'R')
                        {
                            if (p_bytMailData[p_iIndex + 2] == 'o' || p_bytMailData[p_iIndex + 2] == 'O')
                            {
                                if (p_bytMailData[p_iIndex + 3] == 'm' || p_bytMailData[p_iIndex + 3] == 'M')
                                {
                                    if (p_bytMailData[p_iIndex + 4] == 0x20 && p_bytMailData[p_iIndex + 5] == 0x3F && p_bytMailData[p_iIndex + 6] == 0x3F && p_bytMailData[p_iIndex + 7] == 0x3F && p_bytMailData[p_iIndex + 8] == 0x40 && p_bytMailData[p_iIndex + 9] == 0x3F && p_bytMailData[p_iIndex + 10] == 0x3F && p_bytMailData[p_iIndex + 11] == 0x3F && p_bytMailData[p_iIndex + 12] == 0x20)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Method to Raise Attachment Found Event
        /// </summary>
        private void m_objHelperClass_eGetAttachment(object p_obj)
        {
            // Forwards an attachment object to eGetAttachment subscribers, if there are any.
            if (null != this.eGetAttachment)
            {
                this.eGetAttachment(p_obj);
            }
        }

        /// <summary>
        /// Method to Read Mail from source Mbox file
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array of Source Mbox Pointer.
        /// </param>
        /// <param name="p_lStartOffset">
        /// Start Offset of Mail.
        /// </param>
        /// <param name="p_lEndOffset">
        /// End offset of Mail.
        /// </param>
        /// <returns>
        /// True - if reads successfully.
        /// False - Otherwise.
        /// </returns>
        private bool ReadMail(out byte[] p_bytMailData, ref long p_lStartOffset, ref long p_lEndOffset)
        {
            // Reads a span through the helper's handle rather than a CFile. The checks run in
            // order: file size readable and no stop requested, not both offsets past the end, not
            // both negative, end after start. Example: start 100 and end 100 return false. A span
            // over Int32.MaxValue bytes makes Convert.ToInt32 throw OverflowException, which is
            // logged and returns false.
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediIncrediMailAnalyser -> ReadMail()");
            Int32 l_iBytesToRead = -1;
            long l_lFileSize = -1;
            p_bytMailData = null;

            try
            {
                l_lFileSize = m_objHelperClass.GetFileSize();
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return false;
            }

            if (l_lFileSize < 0 || m_bStopProcess)
            {
                return false;
            }

            if ((l_lFileSize < p_lStartOffset) && (l_lFileSize < p_lEndOffset))
            {
                return false;
            }

            if ((p_lStartOffset < 0) && (p_lEndOffset < 0))
            {
                return false;
            }

            if (p_lEndOffset <= p_lStartOffset)
            {
                return false;
            }

            if ((p_lEndOffset - p_lStartOffset) <= 0)
            {
                return false;
            }

            try
            {
                l_iBytesToRead = System.Convert.ToInt32(p_lEndOffset - p_lStartOffset);

                if (m_objHelperClass.ReadData(out p_bytMailData, ref p_lStartOffset, ref l_iBytesToRead))
                {
                    m_objHelperClass.m_objLogFile.Info(" Mail Read Successfully!!! ");
                    return true;
                }
                else
                {
                    m_objHelperClass.m_objLogFile.Info(" Mail Read Error!!! ");
                    return false;
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method to get Attachment names from the mail data buffer.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Array of all bytes of mail to be searched.
        /// </param>
        /// <param name="p_objAttachmentNames">
        /// List object to store attachment
        /// </param>
        private void GetAttachmentNames(ref byte[] p_bytMailData, out ArrayList p_objAttachmentNames)
        {
            // Finds every inline attachment marker, collects an AttachmentInfo for each, and
            // copies the non-matching bytes into a same-length buffer that replaces the caller's.
            // A match moves l_iCounter to the CR ending the name, so the marker span is left out
            // and the output tail stays zero. An exception sets the caller's buffer to null.
            byte[] l_bytModifiedMailData = null;
            p_objAttachmentNames = new ArrayList();

            try
            {
                if (p_bytMailData.Length <= 0 || m_bStopProcess) return;

                l_bytModifiedMailData = new byte[p_bytMailData.Length];
                AttachmentInfo l_strAttachmentName = new AttachmentInfo();
                int l_iCounter = 0;
                int l_iCounter_modified = 0;
                // Loop to read all the Headers of the Mail.

                while (l_iCounter < p_bytMailData.Length)
                {
                    if (IsAttachmentNameMarkerFound(p_bytMailData, ref l_iCounter, out l_strAttachmentName))
                    {

                        // An entry is kept when its name or GUID is non-empty.
                        if (!string.IsNullOrEmpty(l_strAttachmentName.AttachmentName) || !string.IsNullOrEmpty(l_strAttachmentName.AttachmentGUID))
                        {
                            p_objAttachmentNames.Add(l_strAttachmentName);
                        }
                    }
                    else
                    {
                        l_bytModifiedMailData[l_iCounter_modified] = p_bytMailData[l_iCounter];
                    }
                    l_iCounter++;
                    l_iCounter_modified++;
                }
                p_bytMailData = l_bytModifiedMailData;
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                p_bytMailData = null;
            }
        }

        /// <summary>
        /// Method to Find DASH Marker in Mail Data.
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte Array.
        /// </param>
        /// <returns>
        /// True - if the DASH marker is found.
        /// False - Otherwise.
        /// </returns>
        private bool IsDashMarkerFound(byte[] p_bytMailData, int p_iIndex)
        {
            // Returns false when fewer than ten bytes remain from p_iIndex or as soon as a tested
            // byte is not a dash, and true otherwise. Any exception is logged and treated as no
            // match.
            try
            {
                bool l_bRetStatus = false;
                int i = 10;
                for (int j = 0, p_iIndexcopy = p_iIndex; j < i && (p_iIndexcopy + 10) <= p_bytMailData.Length; j++)
                {
                    if (p_bytMailData[p_iIndexcopy] != '-') //0x2d
                    {
                        return false;
                    }
                    l_bRetStatus = true;
                }
                return l_bRetStatus;
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Method to find attachment in the Mail.
        /// Format to read is
        /// \n---------------------------------(<Number of dashes as stored in Incredimail file>)
        /// \nContent-Type: application/<attach-file-extension>; name=<original-filename>
        /// \nContent-Transfer-Encoding: base64
        /// \nContent-ID: <{F9A504C5-92D3-11D5-86C3-0000C05D892D}>
        /// \nContent-Disposition: attachment; filename=<original-filename>
        /// \n
        /// </summary>
        /// <param name="p_bytMailData">
        /// Byte array to be searched.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte Array.
        /// </param>
        /// <param name="p_strAttachment">
        /// structure to store the attachment name.
        /// </param>
        /// <returns>
        /// True - if attachment is found.
        /// False - Otherwise
        /// </returns>
        private bool IsAttachmentNameMarkerFound(byte[] p_bytMailData, ref int p_iIndex, out AttachmentInfo p_strAttachment)
        {
            // Tests from p_iIndex: the dash test, then [%ImFilePath%] exactly, case-sensitive, at
            // +10 through +23, then the dash test again at +24. After ten more bytes, an optional
            // { with } 37 bytes later supplies a GUID. The rest of the line up to CRLF is the
            // attachment name. True requires a non-empty name, and exceptions are logged and give
            // false.
            int l_iCounter = 0;
            p_strAttachment = new AttachmentInfo();
            if (p_iIndex + 13 > p_bytMailData.Length)
            {
                return false;
            }
            try
            {
                if (IsDashMarkerFound(p_bytMailData, p_iIndex)) //"-----"
                {
                    if (p_bytMailData[p_iIndex + 10] == '['
                        && p_bytMailData[p_iIndex + 11] == '%' //0x25
                        && p_bytMailData[p_iIndex + 12] == 'I'
                        && p_bytMailData[p_iIndex + 13] == 'm'
                        && p_bytMailData[p_iIndex + 14] == 'F'
                        && p_bytMailData[p_iIndex + 15] == 'i'
                        && p_bytMailData[p_iIndex + 16] == 'l'
                        && p_bytMailData[p_iIndex + 17] == 'e'
                        && p_bytMailData[p_iIndex + 18] == 'P'
                        && p_bytMailData[p_iIndex + 19] == 'a'
                        && p_bytMailData[p_iIndex + 20] == 't'
                        && p_bytMailData[p_iIndex + 21] == 'h'
                        && p_bytMailData[p_iIndex + 22] == '%' //0x25
                        && p_bytMailData[p_iIndex + 23] == ']')
                    {
                        /*Read NEXT 10 Bytes to check for the marker*/
                        p_iIndex = p_iIndex + 24;
                        if (IsDashMarkerFound(p_bytMailData, p_iIndex))
                        {
                            p_iIndex = p_iIndex + 10;

                            if (p_bytMailData[p_iIndex] == '{'
                                && p_bytMailData[p_iIndex + 37] == '}')
                            {
                                p_iIndex = p_iIndex + 1;
                                // The 36 characters between the braces become the GUID. The index
                                // then moves two bytes past the }, so the one byte after the brace
                                // is skipped before the name begins.
                                p_strAttachment.AttachmentGUID = Encoding.ASCII.GetString(p_bytMailData, p_iIndex, 36);
                                p_iIndex = p_iIndex + 38;
                            }
                            /*Read Attachment Name*/
                            while (p_iIndex + 1 <= p_bytMailData.Length)
                            {
                                // The name ends at the first CRLF pair, and the index is left on
                                // its CR.
                                if (!(p_bytMailData[p_iIndex] == 0x0D && p_bytMailData[p_iIndex + 1] == 0x0A))
                                {
                                    l_iCounter++;
                                    p_iIndex = p_iIndex + 1;
                                    continue;
                                }
                                break;
                            }
                            if (l_iCounter > 0)
                            {
                                p_strAttachment.AttachmentName = Encoding.ASCII.GetString(p_bytMailData, p_iIndex - l_iCounter, l_iCounter);
                                return true;
                            }
                            return false;
                        }
                    }
                    return false;
                }
                return false;
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Method to get the Encoding of any eml.
        /// </summary>
        /// <param name="p_sBody">
        /// eml file body
        /// </param>
        private void getEncoding(ref string p_sBody)
        {
            // Re-decodes the body using the first charset it names. The regex takes the text after
            // charset= up to the next double quote on the same line, so content="text/html;
            // charset=windows-1252" yields windows-1252. A quoted charset="utf-8" yields an empty
            // match, which stops the search with no change. The string is turned back into bytes
            // with Encoding.Default and decoded with the found encoding; an unknown name makes
            // GetEncoding throw and leaves the body as it was.
            System.Text.Encoding l_encodingType = null;
            byte[] l_bSrc = null;
            try
            {
                string pattern = "(?<=charset=).*?(?=\")";
                RegexOptions options = RegexOptions.None;
                Regex regex = new Regex(pattern, options);
                try
                {
                    foreach (Match l_mMatch in regex.Matches(p_sBody))
                    {
                        if (l_mMatch.Success)
                        {
                            if (string.IsNullOrEmpty(l_mMatch.Value)) break;
                            l_encodingType = Encoding.GetEncoding(l_mMatch.Value);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    l_encodingType = null;
                    m_objHelperClass.m_objLogFile.Error("[getEncoding::Get charset] " + ex.Message + "\n" + ex.StackTrace);
                }
                if (l_encodingType != null)
                {
                    l_bSrc = Encoding.Default.GetBytes(p_sBody); //returns null if string is empty
                    if (l_bSrc != null)
                    {
                        p_sBody = l_encodingType.GetString(l_bSrc);
                    }
                }
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error("[getEncoding] " + e.Message + "\n" + e.StackTrace);
            }
            finally
            {
                l_encodingType = null;
                l_bSrc = null;
            }
        }
        /// <summary>
        /// Method to Save External Attachments in the Mail and Generate Eml file.
        /// </summary>
        /// <param name="p_strSourceEMLFileName">
        /// Source EML File Name
        /// </param>
        /// <param name="p_strDestinationEMLFileName">
        /// Destination EML file Name
        /// </param>
        /// <param name="p_objAttachments">
        /// Attachment paths to be added to the Mail.
        /// </param>
        /// <param name="p_objEmbedded">
        /// Embedded content names to be added to the Mail.
        /// </param>
        /// <returns>
        /// True - if EML file is generated successfully.
        /// False - Otherwise.
        /// </returns>
        public bool SaveEmlWithExternalAttachmentsForEUDORA(string p_strSourceEMLFileName,
            string p_strDestinationEMLFileName,
            ArrayList p_objAttachments,
            ArrayList p_objEmbedded)
        {

            // Rebuilds a temporary EML into the final file with Chilkat. It copies headers, adds
            // embedded files as related parts and external files as attachments, and sets date,
            // recipients and sender fields. It then re-decodes the body, adds it as an HTML
            // alternative, saves, and deletes the temporary file. Guard failures return false;
            // after them the method returns true even if an exception stops the rebuild, leaving
            // no final file and keeping the temporary one.
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SaveEmlWithExternalAttachments()");
            if (m_bStopProcess)
            {
                return false;
            }
            if (string.IsNullOrEmpty(p_strSourceEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Source EML File Name cannot be null!!!");
                return false;
            }
            if (string.IsNullOrEmpty(p_strDestinationEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Destination File Name cannot be null!!!");
                return false;
            }
            if (!File.Exists(p_strSourceEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Source Eml File Name does not exists!!!");
                return false;
            }

            Hashtable l_htCIDMap = new Hashtable(); //holds mapping between embedded attachment and Content-ID & <CID:somename>
            Chilkat.Email sourceM = new Chilkat.Email();
            Chilkat.Email destinationM = null;
            // Embedded files are looked up in an Embedded subfolder of the directory returned
            // here.
            String l_strFileName = m_objHelperClass.GetDirectoryPathFromSourcePath();//gets the destination path
            String l_strFilePath = string.Empty;
            string l_strRelatedFileCID = string.Empty;
            // This MailManipulator is used only for parseImgTagForInlineImages; its attachment
            // callback is forwarded like the others.
            MailManipulator l_objMailManipulator = new MailManipulator();
            //Read readmessage file and find the "created on" date format that would be used
            //while reading eudora   files.
            l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
            try
            {
                #region Read readmessage file to get date format

                StreamReader l_sReader = null;
                string l_strFormatInfo = null;
                // MaxValue marks that no date has been found yet.
                System.DateTime dt = System.DateTime.MaxValue;
                string l_strEmbeddedFile = null;
                try
                {
                    // finds the "created on" date to be used in date parsing 
                    l_sReader = new StreamReader(p_strSourceEMLFileName);
                    // An empty file makes ReadLine return null, so StartsWith throws. The catch
                    // logs it, and the fallback date text stays null.
                    l_strFormatInfo = l_sReader.ReadLine();
                    if (l_strFormatInfo.StartsWith(MAIL_HEADER))
                        l_strFormatInfo = l_strFormatInfo.Replace(MAIL_HEADER, "");
                    l_strEmbeddedFile = l_sReader.ReadLine();
                    if (l_strEmbeddedFile.StartsWith(MAIL_HEADER))
                        l_strFormatInfo = l_strEmbeddedFile.Replace(MAIL_HEADER, "");
                }
                catch (Exception ex)
                {
                    m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                }
                finally
                {
                    l_sReader.Close();
                    l_sReader.Dispose();
                    l_sReader = null;
                    l_strEmbeddedFile = null;

                }
                #endregion
                // A load failure throws with Chilkat's error text, ending the rebuild before
                // anything is saved.
                bool l_blnReadEmlFlag = sourceM.LoadEml(p_strSourceEMLFileName);

                if (l_blnReadEmlFlag != true)
                {
                    throw new Exception(sourceM.LastErrorText);
                }

                destinationM = new Chilkat.Email();
                // Headers are copied into a fresh Email. Related parts, attachments and the body
                // are added to it separately below.
                for (int i = 0; i < sourceM.NumHeaderFields; i++)
                {
                    destinationM.AddHeaderField(sourceM.GetHeaderFieldName(i), sourceM.GetHeaderFieldValue(i));
                }
                //process if the embeded list is not null
                if (p_objEmbedded != null)
                {
                    for (int i = 0; i < p_objEmbedded.Count; i++)
                    {
                        // uses Embedded folder in destination directory
                        l_strFilePath = l_strFileName + "Embedded\\" + (string)p_objEmbedded[i];
                        // Example: an embedded name pic.jpg is looked up as <dir>Embedded\pic.jpg.
                        // A missing file is skipped, and its index gets no CID entry.
                        if (!string.IsNullOrEmpty(l_strFilePath) && File.Exists(l_strFilePath))
                        {
                            try
                            {
                                // AddRelatedFile returns the Content-ID given to the part. The map
                                // is keyed by the name's index in p_objEmbedded and is passed with
                                // the body to parseImgTagForInlineImages.
                                l_strRelatedFileCID = destinationM.AddRelatedFile(l_strFilePath);
                                if (!string.IsNullOrEmpty(l_strRelatedFileCID))
                                    l_htCIDMap.Add(i, l_strRelatedFileCID);
                            }
                            catch (Exception e)
                            {
                                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                            }
                        }
                    }
                }

                // get the list of attachments and process each file.
                for (int i = 0; i < p_objAttachments.Count; i++)
                {
                    // Paths are used exactly as the header gave them, and files that no longer
                    // exist are skipped silently. GetAttachmentsPath always supplies a list,
                    // possibly empty.
                    l_strFilePath = (string)p_objAttachments[i];
                    if (File.Exists(l_strFilePath))
                    {
                        //process if it's an eml file. 
                        if (l_strFilePath.ToLower().Contains(".eml"))
                        {
                            // Any path containing .eml anywhere, such as note.eml.txt, is attached
                            // as a message. A file that fails to load throws and ends the whole
                            // rebuild.
                            Chilkat.Email l_objEmail = new Chilkat.Email();
                            if (l_objEmail.LoadEml(l_strFilePath) == true)
                            {
                                destinationM.AttachMessage(l_objEmail.GetMimeBinary());
                            }
                            else
                            {
                                throw new Exception(l_objEmail.LastErrorText);
                            }
                        }
                        //process if file attachment
                        else
                        {
                            destinationM.AddFileAttachment(l_strFilePath);
                        }
                    }
                }

                int l_count2 = sourceM.NumHeaderFields;
                try
                {
                    // The first header whose name contains date in any case, such as Date or
                    // Delivery-Date, supplies the date. If that value does not parse, the
                    // exception ends the search, and dt stays MaxValue.
                    for (int i = 0; i < l_count2; i++)
                    {
                        string l_hFieldName = sourceM.GetHeaderFieldName(i);
                        if (l_hFieldName.ToLower().Contains("date"))
                        {
                            string l_hFieldValue = sourceM.GetHeaderField(l_hFieldName);//as the value can be "", "-"
                            dt = System.Convert.ToDateTime(l_hFieldValue);
                            break;
                        }
                    }

                }
                catch (Exception)
                {
                }
                // Falls back to the text taken from the first lines. ParseExact with a null
                // provider uses the current culture, so day and month names must be in that
                // culture's language. A parse failure is logged, and LocalDate is left unset.
                if (dt.Equals(System.DateTime.MaxValue))
                {

                    // use "created on" date if the concerned header fields are not found.
                    try
                    {
                        if (!string.IsNullOrEmpty(l_strFormatInfo))
                            destinationM.LocalDate =
                                System.DateTime.ParseExact(
                                    l_strFormatInfo,
                                    "ddd MMM d HH:mm:ss yyyy", //   "Mon May 12 12:09:47 2008",
                                    null, // no IFormatProvider needed   
                                    System.Globalization.DateTimeStyles.AllowWhiteSpaces
                                );
                    }
                    catch (Exception ex)
                    {
                        m_objHelperClass.m_objLogFile.Error("[SaveEmlWithExternalAttachments:Set date value] " + ex.Message + "\n" + ex.StackTrace);
                    }

                }
                else
                {
                    destinationM.LocalDate = dt;
                }

                // for "bcc list"
                for (int j = 0; j < sourceM.NumBcc; j++)
                {
                    // Each recipient is added in its own try, so one bad address is logged without
                    // losing the rest; the same holds for the CC and To loops.
                    try
                    {
                        destinationM.AddBcc(sourceM.GetBccName(j), sourceM.GetBccAddr(j));
                    }
                    catch (Exception e)
                    {
                        m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                    }
                }
                // for "cc list"
                for (int j = 0; j < sourceM.NumCC; j++)
                {
                    try
                    {
                        destinationM.AddCC(sourceM.GetCcName(j), sourceM.GetCcAddr(j));
                    }
                    catch (Exception e)
                    {
                        m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                    }
                }
                // for "to list"
                for (int j = 0; j < sourceM.NumTo; j++)
                {
                    try
                    {
                        destinationM.AddTo(sourceM.GetToName(j), sourceM.GetToAddr(j));
                    }
                    catch (Exception e)
                    {
                        m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
                    }
                }
                // Sender, subject and signing-related properties are copied directly from the
                // source.
                destinationM.From = sourceM.From;
                destinationM.FromAddress = sourceM.FromAddress;
                destinationM.FromName = sourceM.FromName;
                destinationM.Mailer = sourceM.Mailer;
                destinationM.ReplyTo = sourceM.ReplyTo;
                destinationM.ReturnReceipt = sourceM.ReturnReceipt;
                destinationM.SendEncrypted = sourceM.SendEncrypted;
                destinationM.SendSigned = sourceM.SendSigned;
                destinationM.Subject = sourceM.Subject;
                destinationM.VerboseLogging = sourceM.VerboseLogging;
                destinationM.SigningHashAlg = sourceM.SigningHashAlg;
                destinationM.FileDistList = sourceM.FileDistList;
                if (!string.IsNullOrEmpty(sourceM.Body))
                {
                    //Modify the CID here.
                    string body = sourceM.Body;
                    string htmlBody = body;
                    // Only a non-empty body reaches this point. getEncoding may re-decode it, and
                    // the CID map is applied only when at least one embedded file was attached.
                    getEncoding(ref htmlBody);
                    if (l_htCIDMap.Count > 0)
                    {
                        l_objMailManipulator.parseImgTagForInlineImages(ref htmlBody, ref l_htCIDMap);
                    }

                    destinationM.AddHtmlAlternativeBody(htmlBody);
                }
                // The temporary file is deleted only after the final EML has been saved.
                destinationM.SaveEml(p_strDestinationEMLFileName);
                if (File.Exists(p_strSourceEMLFileName))
                {
                    File.Delete(p_strSourceEMLFileName);
                }
                sourceM.Dispose();
                destinationM.Dispose();
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }
            return true;

        }
        /// <summary>
        /// Method to Save External Attachments in the Mail and Generate Eml file.
        /// </summary>
        /// <param name="p_strSourceEMLFileName">
        /// Source EML File Name
        /// </param>
        /// <param name="p_strDestinationEMLFileName">
        /// Destination EML file Name
        /// </param>
        /// <param name="p_objstrAttachments">
        /// Attachment String to be checked in the Mail.
        /// </param>
        /// <returns>
        /// True - if EML file is generated successfully.
        /// False - Otherwise.
        /// </returns>
        private bool SaveEmlWithExternalAttachments(string p_strSourceEMLFileName, string p_strDestinationEMLFileName, ArrayList p_objstrAttachments)
        {
            // Rebuilds a temporary EML for the non-EUDORA route. The source MIME is copied, every
            // existing attachment and attached message is dropped, and the files named in the
            // AttachmentInfo list are attached from disk. If SetFromMimeObject fails or the
            // attachment directory is missing, nothing is saved and the temporary file remains.
            // The method returns true in those cases and after any logged exception.
            if (m_bStopProcess)
            {
                return false;
            }
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediIncrediMailAnalyser -> SaveEmlWithExternalAttachments()");
            if (string.IsNullOrEmpty(p_strSourceEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Source EML File Name cannot be null!!!");
                return false;
            }
            if (string.IsNullOrEmpty(p_strDestinationEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Destination File Name cannot be null!!!");
                return false;
            }
            if (!File.Exists(p_strSourceEMLFileName))
            {
                m_objHelperClass.m_objLogFile.Info("Source Eml File Name does not exists!!!");
                return false;
            }
            Chilkat.Email sourceM = new Chilkat.Email();
            Chilkat.Email destinationM = null;
            try
            {
                bool l_blnReadEmlFlag = sourceM.LoadEml(p_strSourceEMLFileName);
                if (l_blnReadEmlFlag != true)
                {
                    throw new Exception(sourceM.LastErrorText);
                }
                destinationM = new Chilkat.Email();
                for (int i = 0; i < sourceM.NumHeaderFields; i++)
                {
                    destinationM.AddHeaderField(sourceM.GetHeaderFieldName(i), sourceM.GetHeaderFieldValue(i));
                }
                // SetFromMimeObject replaces the new Email with the source's full MIME structure.
                // The loops below then strip what the source carried inline.
                if (destinationM.SetFromMimeObject(sourceM.GetMimeObject()) == true)
                {
                    for (int j = 0; j < sourceM.NumAttachedMessages; j++)
                    {
                        destinationM.RemoveAttachedMessage(j);
                    }
                    for (int j = 0; j < sourceM.NumAttachments; j++)
                    {
                        destinationM.SetAttachmentFilename(j, null);
                        destinationM.SetAttachmentDisposition(j, null);
                        destinationM.SetAttachmentCharset(j, null);
                        destinationM.RemoveAttachedMessage(j);
                    }
                    if (destinationM.NumAttachments > 0)
                    {
                        destinationM.DropAttachments();
                    }
                    // Attachment files are looked up under this directory plus
                    // m_strAttachDirectoryName.
                    string l_strDirPath = m_objHelperClass.GetDirectoryPathFromSourcePath();
                    if (Directory.Exists(l_strDirPath))
                    {
                        for (int i = 0; i < p_objstrAttachments.Count; i++)
                        {
                            string l_strFileName = ((AttachmentInfo)p_objstrAttachments[i]).AttachmentName;
                            // Two locations are tried for each entry. With GUID G and name a.pdf,
                            // it first tries <dir><attachdir>a.pdf, then <dir><attachdir>G\a.pdf.
                            // An entry found in neither place is skipped.
                            if (File.Exists(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + l_strFileName))
                            {
                                // Names containing .eml are loaded and attached as messages, and a
                                // load failure throws and ends the rebuild.
                                if (l_strFileName.ToLower().Contains(".eml"))
                                {
                                    Chilkat.Email l_objEmail = new Chilkat.Email();
                                    if (l_objEmail.LoadEml(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + l_strFileName) == true)
                                    {
                                        destinationM.AttachMessage(l_objEmail.GetMimeBinary());
                                    }
                                    else
                                    {
                                        throw new Exception(l_objEmail.LastErrorText);
                                    }
                                }
                                else
                                {
                                    destinationM.AddFileAttachment(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + l_strFileName);
                                }
                            }
                            else
                            {
                                if (File.Exists(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + ((AttachmentInfo)p_objstrAttachments[i]).AttachmentGUID + @"\" + l_strFileName))
                                {
                                    if (l_strFileName.ToLower().Contains(".eml"))
                                    {
                                        Chilkat.Email l_objEmail = new Chilkat.Email();
                                        if (l_objEmail.LoadEml(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + ((AttachmentInfo)p_objstrAttachments[i]).AttachmentGUID + @"\" + l_strFileName) == true)
                                        {
                                            destinationM.AttachMessage(l_objEmail.GetMimeBinary());
                                        }
                                        else
                                        {
                                            throw new Exception(l_objEmail.LastErrorText);
                                        }
                                    }
                                    else
                                    {
                                        destinationM.AddFileAttachment(l_strDirPath + m_objHelperClass.m_strAttachDirectoryName + ((AttachmentInfo)p_objstrAttachments[i]).AttachmentGUID + @"\" + l_strFileName);
                                    }
                                }
                            }
                        }
                        // Saves, then deletes the temporary file and releases both Chilkat
                        // objects. After an earlier exception none of these steps run.
                        destinationM.SaveEml(p_strDestinationEMLFileName);
                        if (File.Exists(p_strSourceEMLFileName))
                        {
                            File.Delete(p_strSourceEMLFileName);
                        }
                        if (destinationM != null)
                        {
                            destinationM.Dispose();
                        }
                        if (sourceM != null)
                        {
                            sourceM.Dispose();
                        }
                        sourceM = null;
                        destinationM = null;

                    }
                }
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }
            return true;
        }
        /// <summary>
        /// Method to save a mail read from Source MBOX into an EML File.
        /// </summary>
        /// <param name="p_strDstPath">
        /// Destination Path of the EML file.
        /// </param>
        /// <param name="p_objMailInfo">
        /// Structure that contains mail infomation.
        /// </param>
        /// <returns>
        /// True - if EML file is generated successfully.
        /// False - Otherwise.
        /// </returns>
        private bool SaveEMLFile(ref string p_strDstPath, ref MboxMailInfo p_objMailInfo)
        {
            // Produces the EML for a stored mail on demand. If the file in m_strEmlPath still
            // exists it returns true at once. Otherwise it re-reads the mail's range with its own
            // CFile and rebuilds the file as the writer does, under the same <guid>_<offset>.eml
            // name. That name is then stored back in m_strEmlPath, and rebuild errors are logged
            // but still return true.
            CFile l_objMemMapFileReader = null;
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediMailAnalyser -> SaveEMLFile()");
            // The fast path: a file left from export mode is reused without touching the source.
            if (File.Exists(p_objMailInfo.m_strEmlPath))
            {
                return true;
            }
            if (string.IsNullOrEmpty(p_objMailInfo.m_strEmlPath) || m_bStopProcess)
            {
                return false;
            }
            string l_strSourceFilePath = m_objHelperClass.GetSourceFilePath();

            if (string.IsNullOrEmpty(l_strSourceFilePath))
            {
                return false;
            }
            if (!File.Exists(l_strSourceFilePath))
            {
                return false;
            }
            l_objMemMapFileReader = new CFile(l_strSourceFilePath);
            if (!l_objMemMapFileReader.OpenFile())
            {
                return false;
            }
            // The returned name only has to be non-empty; the variable is overwritten with the
            // final EML name below.
            string l_strFileName = m_objHelperClass.GetNameFromSourceFilePath(ref p_objMailInfo.m_strEmlPath);
            if (string.IsNullOrEmpty(l_strFileName))
            {
                return false;
            }
            ArrayList l_objstrAttachment = null;
            ArrayList l_objalEmbededFileNames = null;
            byte[] l_bytMailData = null;
            string l_strEmlFileName;
            try
            {
                if (l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)p_objMailInfo.m_lStartMailOffset, (uint)p_objMailInfo.m_lSize))
                {
                    l_strEmlFileName = m_objHelperClass.m_strDestinationPath + "Temp_MBOX.eml";
                    // Same formula as the writer, so the rebuilt file has the path recorded at
                    // scan time.
                    l_strFileName = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + "_" + p_objMailInfo.m_lStartMailOffset.ToString() + ".eml";

                    try
                    {
                        if (IsStartFromMarkerFoundForEudora(l_bytMailData, 0))
                        {
                            //find attachments
                            l_objstrAttachment = null;
                            l_objalEmbededFileNames = null;
                            GetAttachmentsPath(ref l_bytMailData, out l_objstrAttachment);
                            GetEmbededContentNames(ref l_bytMailData, out l_objalEmbededFileNames);
                            // Both routes here take a unique temporary name from the helper
                            // instead of the fixed Temp_MBOX.eml.
                            l_strEmlFileName = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX", ".eml");
                            File.WriteAllBytes(l_strEmlFileName, l_bytMailData);
                            l_bytMailData = null;
                            SaveEmlWithExternalAttachmentsForEUDORA(l_strEmlFileName, l_strFileName, l_objstrAttachment, l_objalEmbededFileNames);
                        }
                        else
                        {
                            //find attachments
                            l_objstrAttachment = null;
                            GetAttachmentNames(ref l_bytMailData, out l_objstrAttachment);
                            if (l_objstrAttachment.Count > 0)
                            {
                                l_strEmlFileName = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX", ".eml");
                                File.WriteAllBytes(l_strEmlFileName, l_bytMailData);
                                SaveEmlWithExternalAttachments(l_strEmlFileName, l_strFileName, l_objstrAttachment);
                            }
                            else
                            {
                                File.WriteAllBytes(l_strFileName, l_bytMailData);
                            }
                            l_bytMailData = null;
                        }
                    }
                    catch (Exception l_objException)
                    {
                        m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                    }
                    // Set even when the rebuild failed, so the caller receives this path whether
                    // or not the file was written.
                    p_objMailInfo.m_strEmlPath = l_strFileName;
                }
                else
                {
                    m_objHelperClass.m_objLogFile.Info("Read Error!!!");
                    return false;
                }
            }
            catch (Exception e)
            {
                m_objHelperClass.m_objLogFile.Error(e.Message + "\n" + e.StackTrace);
            }
            finally
            {
                if (l_objMemMapFileReader != null)
                {
                    // The CFile is released on every exit after the read attempt.
                    l_objMemMapFileReader.Dispose();
                }
            }
            return true;
        }
        /// <summary>
        /// Method to Reset Attachments count
        /// </summary>
        private void ResetCountVariables()
        {
            // Each list-style Get* call runs this first, so the counts it returns cover only that
            // call.
            m_uiSuccessAttachmentCnt = 0; //Set Attachment count to zero
            m_uiSuccessMailCnt = 0; //Set Mail count to zero
        }

        /// <summary>
        /// Thread Function to Get mails Based on Mail IDs passed.
        /// </summary>
        /// <param name="p_objGetMailListParams">
        /// Object that contains all the parameters that need to be fetched.
        /// </param>
        /// <returns>
        /// true - if all the mails are fetched successfully.
        /// false - if mails are not fetched.
        /// </returns>
        private void ThreadProcGetMailList(object p_objGetMailListParams)
        {
            // Worker for GetMailList, run on its own thread while the caller blocks on
            // m_doneEvent, so every exit path sets that event. For each ID it looks up the stored
            // range, makes sure the EML exists, builds a Mail with no attachment filter, counts it
            // and raises eGetMail. IDs not in m_objAllMails are skipped.
            GetMailListParams l_objGetMailList = (GetMailListParams)p_objGetMailListParams;

            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> GetMailList()");
            if (m_bStopProcess)
            {
                l_objGetMailList.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string l_strDestinationPath = m_objHelperClass.GetDestinationPath();
            // An empty ID array, an empty or missing destination, or an empty m_objAllMails ends
            // the call with a count of 0.
            if (l_objGetMailList.m_objMailIds.Length <= 0 || string.IsNullOrEmpty(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                l_objGetMailList.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                l_objGetMailList.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                l_objGetMailList.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                MboxMailInfo l_objmbxMailInfo = null;
                for (int iMailIds = 0; iMailIds < l_objGetMailList.m_objMailIds.Length; iMailIds++)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Progress is the share of IDs already handled: index 3 of 10 gives
                            // 30.
                            m_iPercentage = (iMailIds * 100) / l_objGetMailList.m_objMailIds.Length;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                eGetPercentage(m_iPercentage);
                            }

                        }
                        catch (Exception l_objException)
                        {
                            m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                        }
                    }
                    try
                    {
                        l_objmbxMailInfo = (MboxMailInfo)m_objAllMails[l_objGetMailList.m_objMailIds[iMailIds].m_strMailID];
                        if (l_objmbxMailInfo == null)
                        {
                            continue;
                        }
                        if (SaveEMLFile(ref l_strDestinationPath, ref l_objmbxMailInfo))
                        {
                            MailManipulator l_objMailManipulator = new MailManipulator();
                            l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            l_objMailManipulator.m_objMail = new Mail();
                            l_objMailManipulator.m_objMail.m_strEMLFilePath = l_objmbxMailInfo.m_strEmlPath;
                            l_objMailManipulator.m_objMail.m_objMailID = l_objmbxMailInfo.m_objMail_ID;
                            // Maps with a null filter; GetMail(GetParams, MailID) is the filtered
                            // route.
                            l_objMailManipulator.MailHeaderPropertiesMapping(l_objmbxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), null);
                            l_objMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.NOTE;
                            // Counted whether or not eGetMail has subscribers, unlike the writer
                            // during Scan.
                            m_uiSuccessMailCnt++;
                            if (null != eGetMail)
                            {
                                eGetMail(l_objMailManipulator.m_objMail);
                            }
                        }
                    }
                    catch (Exception l_objException)
                    {
                        m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                    }
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                l_objGetMailList.m_objThreadParam.m_doneEvent.Set();
            }
        }
        /// <summary>
        /// Thread Function to Get all mails of the folder whose ID is passed.
        /// </summary>
        /// <param name="p_objGetFolderItemsParams">
        /// Object that contains all the parameters that need to be fetched.
        /// </param>
        /// <returns>
        /// true - if all the mails are fetched successfully.
        /// false - if mails are not fetched.
        /// </returns>
        private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
        {
            // Worker for both GetFolderItems overloads. It walks every stored mail and keeps those
            // whose folder ID string equals the requested one. For each it makes sure the EML
            // exists, maps it with the request's attachment filter and raises eGetMail. Hashtable
            // enumeration order is unspecified, so mails do not arrive in file order.
            int l_iCount = 0;
            TORTEZA.MboxHelper.GetFolderItemsParams l_objGetFolderItems = (TORTEZA.MboxHelper.GetFolderItemsParams)p_objGetFolderItemsParams;
            MboxMailInfo l_objmbxMailInfo = null;
            AttachFilterOptions l_oAttachFilter = null;
            // The attachment filter comes from GetParams when one is given. The single-argument
            // overload passes null and so maps without a filter.
            if (l_objGetFolderItems.m_oGetParams != null)
                l_oAttachFilter = l_objGetFolderItems.m_oGetParams.AttachFilter;
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> GetMailList()");
            if (m_bStopProcess)
            {
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (l_objGetFolderItems.m_objFolderId == null)
            {
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (l_objGetFolderItems.m_objFolderId.m_strFolderID == null)
            {
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string l_strDestinationPath = m_objHelperClass.GetDestinationPath();
            if (m_objAllMails.Count <= 0 || string.IsNullOrEmpty(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                SysReader2CommanMethods l_objSysMethods;
                foreach (Object l_objVal in m_objAllMails.Values)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Progress share of mails visited so far, including mails of other
                            // folders.
                            m_iPercentage = (l_iCount * 100) / m_objAllMails.Count;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch (Exception l_objException)
                        {
                            m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                        }
                    }
                    try
                    {
                        l_objmbxMailInfo = (MboxMailInfo)l_objVal;
                        if (l_objmbxMailInfo != null)
                        {
                            if (l_objmbxMailInfo.m_objMail_ID.m_objFolderID.m_strFolderID.Equals(l_objGetFolderItems.m_objFolderId.m_strFolderID))
                            {
                                if (l_objmbxMailInfo.m_objMail_ID != null)
                                {
                                    if (SaveEMLFile(ref l_strDestinationPath, ref l_objmbxMailInfo))
                                    {
                                        MailManipulator l_objMailManipulator = new MailManipulator();
                                        l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                                        l_objMailManipulator.m_objMail = new Mail();
                                        l_objMailManipulator.m_objMail.m_strEMLFilePath = l_objmbxMailInfo.m_strEmlPath;
                                        l_objMailManipulator.m_objMail.m_objMailID = l_objmbxMailInfo.m_objMail_ID;
                                        l_objMailManipulator.MailHeaderPropertiesMapping(l_objmbxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), l_oAttachFilter);

                                        l_objSysMethods = null;
                                        if (l_objGetFolderItems.m_oGetParams != null)
                                        {
                                            try
                                            {
                                                // In eSCAN, read here from GetParams.EnumMode rather
                                                // than m_Mode, the EML is deleted once mapped.
                                                if (l_objGetFolderItems.m_oGetParams.EnumMode.Equals(Mode.eSCAN))
                                                {
                                                    if (File.Exists(l_objMailManipulator.m_objMail.m_strEMLFilePath))
                                                    {
                                                        File.Delete(l_objMailManipulator.m_objMail.m_strEMLFilePath);
                                                    }
                                                }
                                                //Apply the filter.
                                                if (l_objGetFolderItems.m_oGetParams != null && l_objGetFolderItems.m_oGetParams.ObjectFilter != null && l_objGetFolderItems.m_oGetParams.ObjectFilter.bIsEmailFilter)
                                                {
                                                    // The e-mail filter runs only when GetParams carries
                                                    // an ObjectFilter with bIsEmailFilter set. A
                                                    // rejected mail is dropped and not counted.
                                                    l_objSysMethods = new SysReader2CommanMethods();
                                                    bool l_bFilterFlag = true;
                                                    l_objSysMethods.applyFilter(ref l_bFilterFlag, l_objGetFolderItems.m_oGetParams, l_objMailManipulator.m_objMail.m_strEMLFilePath, MailItemType.NOTE);
                                                    l_objSysMethods = null;
                                                    if (!l_bFilterFlag)
                                                    {
                                                        l_objMailManipulator.m_objMail = null;
                                                    }
                                                }
                                            }
                                            catch (Exception) { }
                                        }

                                        if (l_objMailManipulator.m_objMail != null)
                                        {
                                            l_objMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.NOTE;
                                            m_uiSuccessMailCnt++;
                                            if (null != eGetMail)
                                            {
                                                eGetMail(l_objMailManipulator.m_objMail);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception l_objException)
                    {
                        m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                    }
                    // Incremented for every stored mail, matched or not, so progress reflects the
                    // whole table.
                    l_iCount++;
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                l_objmbxMailInfo = null;
                l_oAttachFilter = null;
                l_objGetFolderItems.m_objThreadParam.m_doneEvent.Set();
            }
        }
        /// <summary>
        /// Thread Function to Get attachments Based on Attachment IDs passed. It stores all the attachement in a specified folder
        /// along with subfolder.
        /// </summary>
        /// <param name="p_objGetAttachmentsFromIdsParams">
        /// Object that contains all the parameters that need to be fetched.
        /// </param>
        /// <returns>
        /// true - if all the attachments are fetched successfully.
        /// false - if does not attempt to fetch attachments.
        /// </returns>
        private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
        {
            // Worker for GetAttachmentsFromAttachmentIds. For each attachment ID it finds the
            // owning mail through m_objItemID.m_strGenericID, makes sure the EML exists, and asks
            // MailManipulator.GetAttachment for that attachment. Found attachments are raised and
            // counted only when eGetAttachment has subscribers. An unknown mail ID leaves the
            // lookup null, so SaveEMLFile throws, and the per-item catch logs it and moves on.
            GetAttachmentsFromIdsParams l_objGetAttachmentsFromIds = (GetAttachmentsFromIdsParams)p_objGetAttachmentsFromIdsParams;
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> GetMailsFromMailIds()");
            if (m_bStopProcess)
            {
                l_objGetAttachmentsFromIds.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string l_strDestinationPath = m_objHelperClass.GetDestinationPath();
            if (l_objGetAttachmentsFromIds.m_objAttachmentIds.Length <= 0 || string.IsNullOrEmpty(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                l_objGetAttachmentsFromIds.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                l_objGetAttachmentsFromIds.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                l_objGetAttachmentsFromIds.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            MboxMailInfo l_objmbxMailInfo = null;
            AttachmentID l_objAttachmentId = null;
            Attachment l_objAttachment = null;
            try
            {
                for (int iMailIds = 0; iMailIds < l_objGetAttachmentsFromIds.m_objAttachmentIds.Length; iMailIds++)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Progress share of attachment IDs handled so far.
                            m_iPercentage = (iMailIds * 100) / l_objGetAttachmentsFromIds.m_objAttachmentIds.Length;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch (Exception l_objException)
                        {
                            m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                        }
                    }
                    try
                    {
                        l_objmbxMailInfo = (MboxMailInfo)m_objAllMails[l_objGetAttachmentsFromIds.m_objAttachmentIds[iMailIds].m_objItemID.m_strGenericID];
                        l_objAttachmentId = l_objGetAttachmentsFromIds.m_objAttachmentIds[iMailIds];
                        if (SaveEMLFile(ref l_strDestinationPath, ref l_objmbxMailInfo))
                        {

                            MailManipulator l_objMailManipulator = new MailManipulator();
                            l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            l_objAttachment = l_objMailManipulator.GetAttachment(l_objmbxMailInfo.m_strEmlPath, l_objAttachmentId, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());
                            if (l_objAttachment != null)
                            {
                                if (null != this.eGetAttachment)
                                {
                                    eGetAttachment(l_objAttachment);
                                    m_uiSuccessAttachmentCnt++;
                                }
                            }
                        }
                    }
                    catch (Exception l_objException)
                    {
                        m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                    }
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                l_objGetAttachmentsFromIds.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// Method to check if source mbox file is of type EUDORA
        /// or OUTLOOK EXPRESS.
        /// </summary>
        /// <returns>
        /// EUDORA if the file has Start-Marker is of format "From ????@????" .
        /// or
        /// OUTLOOK_EXPRESS if the file has Start-Marker is of format "From: ".
        /// Or
        /// DEFAULT for all others.
        /// </returns>
        private SCANMODE IsProcessForScanMode()
        {
            // Chooses the scan layout from the first 512 bytes only. The From marker of
            // IsStartFromMarkerFoundForEudora at offset 0 gives EUDORA; failing that, From: at
            // offset 0 gives OUTLOOK_EXPRESS; anything else gives DEFAULT. A failure to open or
            // read, or any exception, also gives DEFAULT, and the reader is disposed on every
            // path.
            byte[] l_bytSourceDataArray = null;
            CFile l_objSourceFileReader = null;
            string l_strSourceFilePath = m_objHelperClass.GetSourceFilePath();
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> IsProcessEudora()");

            try
            {
                if (string.IsNullOrEmpty(l_strSourceFilePath))
                {
                    return SCANMODE.DEFAULT;
                }
                l_objSourceFileReader = new CFile(m_objHelperClass.GetSourceFilePath());
                if (l_objSourceFileReader == null)
                {
                    return SCANMODE.DEFAULT;
                }
                if (!l_objSourceFileReader.OpenFile())
                {
                    return SCANMODE.DEFAULT;
                }
                if (l_objSourceFileReader.ReadData(out l_bytSourceDataArray, 0, 512))
                {
                    if (IsStartFromMarkerFoundForEudora(l_bytSourceDataArray, 0))
                    {
                        return SCANMODE.EUDORA;
                    }
                    else if (IsStartFromMarkerFoundForOUTLOOKEXPRESS(l_bytSourceDataArray, 0))
                    {
                        return SCANMODE.OUTLOOK_EXPRESS;
                    }
                    else
                    {
                        return SCANMODE.DEFAULT;
                    }
                }
                return SCANMODE.DEFAULT;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return SCANMODE.DEFAULT;
            }
            finally
            {
                if (l_objSourceFileReader != null)
                {
                    l_objSourceFileReader.Dispose();
                }
            }
        }
        /// <summary>
        /// Member function to reset stop process flag
        /// </summary>
        public void Reset()
        {
            // Clears the stop flag so the instance can be used again after StopProcess; Scan and
            // the Get* calls never clear it themselves.
            m_bStopProcess = false;
        }
        /// <summary>
        /// Represents the method that searches the mailbox passed 
        /// </summary>
        /// <param name="p_objScanParams">
        /// ScanParams Structure containing parameters needed to search mailbox.
        /// </param>
        /// <returns>
        /// True - If the scan is successful
        /// False - Otherwise
        /// </returns>
        public bool Scan(ScanParams p_objScanParams)
        {
            // Runs the whole extraction and blocks until it ends. It raises the mailbox then
            // folder events, sizes the file, picks the thread count and detector, and queues one
            // detector per chunk before the single writer. It waits for every detector, then the
            // writer, and raises 100 percent. Returns false if a setup step fails, the file is
            // empty, an exception occurs or a stop was requested.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> Scan()");

            if (p_objScanParams.m_objGetParams != null)
                m_oAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
            Mode l_objMode = p_objScanParams.m_objMode;
            m_Mode = p_objScanParams.m_objMode;
            if (!RaiseMailBoxFoundEvent())
            {
                return false;
            }
            if (!RaiseFolderFoundEvent())
            {
                return false;
            }
            long l_lFileSize = m_objHelperClass.GetFileSize();
            if (l_lFileSize <= 0)
            {
                return false;
            }

            // A non-positive thread count becomes 1, and files of 1 MiB or less always use one
            // thread. The value is written back into the ScanParams field.
            if (p_objScanParams.m_iNumOfThreadsInPool <= 0)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            if (1024 * 1024 >= l_lFileSize)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }

            // Created before any producer or the writer starts, since both use it from their first
            // step.
            m_objQOptimizationEvent = new ManualResetEvent(false);
            try
            {
                // Chunks are equal by integer division, and the last thread's tail pass, which
                // reads to m_lTotalFileSize, covers the remainder. Example: 10,000,003 bytes and 4
                // threads give chunks of 2,500,000, the last ending at 10,000,000.
                long l_lChunkSize = l_lFileSize / p_objScanParams.m_iNumOfThreadsInPool;
                long l_lSourceOffset = 0;
                SCANMODE l_TYPE = SCANMODE.DEFAULT;
                // IsProcessForScanMode opens and closes its own reader before any search thread
                // starts.
                l_TYPE = IsProcessForScanMode();
                m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
                for (int i = 0; i < p_objScanParams.m_iNumOfThreadsInPool; i++)
                {
                    m_objThreadParams[i] = new ThreadParams();
                    m_objThreadParams[i].m_iThreadContext = i;
                    m_objThreadParams[i].m_lTotalFileSize = l_lFileSize;
                    m_objThreadParams[i].m_lStartChunk = l_lSourceOffset;
                    m_objThreadParams[i].m_lEndChunk = l_lSourceOffset + l_lChunkSize;
                    m_objThreadParams[i].m_doneEvent = new ManualResetEvent(false);
                    if (l_TYPE == SCANMODE.EUDORA)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMailsForEudora), (Object)(m_objThreadParams[i]));
                    }
                    else if (l_TYPE == SCANMODE.OUTLOOK_EXPRESS)
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMailsOutlookExpress), (Object)(m_objThreadParams[i]));
                    }
                    else
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMails), (Object)(m_objThreadParams[i]));
                    }
                    l_lSourceOffset += l_lChunkSize;
                }
                ThreadParams l_objQOptimize = new ThreadParams();
                l_objQOptimize.m_doneEvent = new ManualResetEvent(false);
                // The writer is queued only after every detector, when m_objThreadParams is
                // already filled.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcWriteAllMailsInQ), (Object)l_objQOptimize);
                foreach (ThreadParams l_objThreadParams0 in m_objThreadParams)
                {
                    // Waiting on the detectors first and the writer second means Scan returns only
                    // after every queued range has been handled.
                    l_objThreadParams0.m_doneEvent.WaitOne();
                }
                l_objQOptimize.m_doneEvent.WaitOne();
                if (null != eGetPercentage)
                {
                    // 100 percent is raised even when the scan was stopped; the return value tells
                    // the caller which case occurred.
                    eGetPercentage(100);
                }
                if (m_bStopProcess)
                {
                    return false;
                }
                return true;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return false;
            }
            finally
            {
                // Forces a full garbage collection on every exit from Scan.
                GC.Collect();
            }
        }
        /// <summary>
        /// Represents the method that gets a unique ID for the current reader instance.
        /// </summary>
        /// <returns>
        /// returns the unique Guid of this Reader instance.
        /// </returns>
        public System.Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }
        /// <summary>
        /// Represents the method that sets flag to state to stop the current process.
        /// </summary>
        /// <param name="p_bStopProcess">
        /// Flag that is set to true if the process state is to be stopped.
        /// </param>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            // Unlike StopProcess, this also clears the flag when passed false.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> SetProcessFlag()");
            m_bStopProcess = p_bStopProcess;
        }
        /// <summary>
        /// Represents the method that stops the current reader process.
        /// </summary>
        /// <returns>
        /// True - If the reader process is stopped successfully.
        /// False - Otherwise
        /// </returns>
        public bool StopProcess()
        {
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> StopProcess()");
            // Only raises the flag. Running threads stop at their next check, and Scan or a
            // waiting list call returns when they finish. A second call while the flag is set
            // returns false.
            if (m_bStopProcess)
            {
                return false;
            }
            m_bStopProcess = true;
            return true;
        }

        /// <summary>
        /// Represents the method that fetches mail from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.MailID.
        /// TORTEZA.MailReaderLibrary.Mail.
        /// </summary>
        /// <param name="p_objMailId">
        /// Argument of type Structure that contains Mail ID to be fetched from Source.
        /// </param>
        /// <returns>
        /// Returns The Mail object is returned.
        /// </returns>
        private Mail ProcessMail(MailID p_objMailId, GetParams p_oGetParams)
        {
            // Builds one Mail for an ID. It looks the ID up in m_objAllMails, makes sure the EML
            // exists via SaveEMLFile, and maps it with the given attachment filter. While it runs,
            // all eGetAttachment subscribers are detached, so attachments met during mapping are
            // not raised as separate events. Returns null for an empty ID, a missing destination
            // directory or an unknown ID.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> GetMail()");
            AttachFilterOptions l_oAttachFilter = null;
            string l_strDestinationPath = m_objHelperClass.GetDestinationPath();
            if (p_oGetParams != null)
                l_oAttachFilter = p_oGetParams.AttachFilter;
            if (string.IsNullOrEmpty(p_objMailId.m_strMailID))
            {
                return null;
            }
            if (string.IsNullOrEmpty(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("input cannot be NULL !!!");
                return null;
            }
            if (!Directory.Exists(l_strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                return null;
            }
            MboxMailInfo l_objmbxMailInfo = (MboxMailInfo)m_objAllMails[p_objMailId.m_strMailID];
            if (l_objmbxMailInfo == null)
            {
                return null;
            }
            // Snapshot of the handler list. The finally block assigns it back to eGetAttachment on
            // every exit, replacing any handler added in between.
            AttachmentFound l_oAttachmentHandlers = eGetAttachment;
            eGetAttachment = null;
            try
            {
                if (SaveEMLFile(ref l_strDestinationPath, ref l_objmbxMailInfo))
                {
                    MailManipulator l_objMailManipulator = new MailManipulator();
                    l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    l_objMailManipulator.m_objMail = new Mail();
                    l_objMailManipulator.m_objMail.m_strEMLFilePath = l_objmbxMailInfo.m_strEmlPath;
                    l_objMailManipulator.m_objMail.m_objMailID = l_objmbxMailInfo.m_objMail_ID;
                    l_objMailManipulator.m_objMail.m_strFolderPath = m_objFolder.m_folderPath;

                    l_objMailManipulator.MailHeaderPropertiesMapping(l_objmbxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), l_oAttachFilter);
                    l_objMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.NOTE;
                    return l_objMailManipulator.m_objMail;
                }
                return null;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return null;
            }
            finally
            {
                eGetAttachment = l_oAttachmentHandlers;
            }
        }
        /// <summary>
        /// Represents the method that fetches mail from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.MailID.
        /// TORTEZA.MailReaderLibrary.Mail.
        /// Calls ProcessMail(MailID p_objMailId, GetParams p_oGetParams) method.
        /// </summary>
        /// <param name="p_objMailId">
        /// Argument of type Structure that contains Mail ID to be fetched from Source.
        /// </param>
        /// <returns>
        /// Returns The Mail object is returned.
        /// </returns>
        public Mail GetMail(MailID p_objMailId)
        {
            // Unfiltered fetch: no attachment filter and no object filter.
            return ProcessMail(p_objMailId, null);
        }
        /// <summary>
        /// Represents the method that fetches attachment from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.AttachmentID.
        /// TORTEZA.MailReaderLibrary.Attachment.
        /// </summary>
        /// <param name="p_objAttachmentId">
        /// Argument of type Structure that contains Attachment ID to be fetched from Source.
        /// </param>
        /// <returns>
        /// The Attachment object is returned.
        /// </returns>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_objAttachmentId)
        {
            // Finds the owning mail through m_objItemID.m_strGenericID, makes sure its EML exists,
            // and returns the attachment from MailManipulator.GetAttachment. As in ProcessMail,
            // eGetAttachment subscribers are detached meanwhile, so the result is only returned,
            // not raised. An empty attachment ID, an empty table or an unknown mail gives null.
            m_objHelperClass.m_objLogFile.Info("IncrediMailAnalyser -> GetAttachment()");
            if (string.IsNullOrEmpty(p_objAttachmentId.m_strAttachmentID))
            {
                return null;
            }

            if (m_objAllMails.Count <= 0)
            {
                return null;
            }
            MboxMailInfo l_objmbxMailInfo = (MboxMailInfo)m_objAllMails[p_objAttachmentId.m_objItemID.m_strGenericID];
            if (l_objmbxMailInfo == null)
            {
                return null;
            }
            if (m_objHelperClass == null)
            {
                return null;

            }
            string l_strDestinationPath = m_strDestFolderPath; ;
            AttachmentFound l_oAttachmentHandlers = eGetAttachment;
            eGetAttachment = null;
            try
            {
                if (SaveEMLFile(ref l_strDestinationPath, ref l_objmbxMailInfo))
                {
                    MailManipulator l_objMailManipulator = new MailManipulator();
                    l_objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    return (l_objMailManipulator.GetAttachment(l_objmbxMailInfo.m_strEmlPath, p_objAttachmentId, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath()));
                }
                return null;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return null;
            }
            finally
            {
                eGetAttachment = l_oAttachmentHandlers;
            }
        }
        /// <summary>
        /// Represents the method that fetches all mails from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.MailID.
        /// </summary>
        /// <param name="p_objMailIds">
        /// Argument of type Structure that contains All  Mail IDs to be fetched from Source.
        /// </param>
        /// <returns>
        /// Returns the number of mails written to destination successfully.
        /// </returns>
        public UInt32 GetMailList(MailID[] p_objMailIds)
        {
            // Synchronous from the caller's view: it copies the IDs, runs ThreadProcGetMailList on
            // a new thread, and blocks on its done event before returning the count. Because the
            // array is copied, later changes to the caller's array do not affect the run.
            ResetCountVariables();
            GetMailListParams l_oGetMailListParams = new GetMailListParams();
            ThreadParams l_oThreadparams = new ThreadParams();
            l_oThreadparams.m_doneEvent = new ManualResetEvent(false);
            l_oGetMailListParams.m_objThreadParam = l_oThreadparams;
            l_oGetMailListParams.m_objMailIds = new MailID[p_objMailIds.Length];
            p_objMailIds.CopyTo(l_oGetMailListParams.m_objMailIds, 0);
            Thread l_oGetMailListThread = new Thread(new ParameterizedThreadStart(ThreadProcGetMailList));
            l_oGetMailListThread.Start(l_oGetMailListParams);
            l_oThreadparams.m_doneEvent.WaitOne();
            return m_uiSuccessMailCnt;
        }
        /// <summary>
        /// Process folder params and raises eFolderItemsCompletion event.
        /// </summary>
        /// <param name="p_objGetParams">
        /// GetParams.
        /// </param>
        /// <param name="p_objFolderId">
        /// FolderID.
        /// </param>
        private void processFolderParams(GetParams p_objGetParams, FolderID p_objFolderId)
        {
            // Runs ThreadProcGetFolderItems on a new thread and waits for it. It then raises
            // eFolderItemsCompletion with the folder ID and the number of mails reported for it.
            ResetCountVariables();
            TORTEZA.MboxHelper.GetFolderItemsParams l_oGetFolderItemsParams = new TORTEZA.MboxHelper.GetFolderItemsParams();
            ThreadParams l_oThreadparams = new ThreadParams();
            l_oThreadparams.m_doneEvent = new ManualResetEvent(false);
            l_oGetFolderItemsParams.m_oGetParams = p_objGetParams;
            l_oGetFolderItemsParams.m_objThreadParam = l_oThreadparams;
            l_oGetFolderItemsParams.m_objFolderId = p_objFolderId;
            Thread l_oGetFolderItemsThread = new Thread(new ParameterizedThreadStart(ThreadProcGetFolderItems));
            l_oGetFolderItemsThread.Start(l_oGetFolderItemsParams);
            l_oThreadparams.m_doneEvent.WaitOne();
            if (eFolderItemsCompletion != null)
            {
                ClsFolderCompletion l_obj = new ClsFolderCompletion();
                l_obj.m_objFolderID = p_objFolderId;
                l_obj.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
                eFolderItemsCompletion(l_obj);
            }
        }
        /// <summary>
        /// Represents the method that fetches all mails of a folder from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.FolderID.
        /// </summary>
        /// <param name="p_objFolderId">
        /// Argument of type Structure that contains the Folder ID to be fetched from Source.
        /// </param>
        /// <returns>
        /// Returns the number of mails written to destination successfully.
        /// </returns>
        public UInt32 GetFolderItems(FolderID p_objFolderId)
        {
            // Folder fetch without GetParams: no attachment filter, no object filter, and EML
            // files are kept.
            processFolderParams(null, p_objFolderId);
            return m_uiSuccessMailCnt;
        }
        /// <summary>
        /// Represents the method that fetches all attachment. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.AttachmentID.
        /// </summary>
        /// <param name="p_objAttachmentIds">
        /// Argument of type Structure that contains all  Attachment IDs to be fetched from Source.
        /// </param>
        /// <returns>
        /// Returns the number of attachment written to destination successfully.
        /// </returns>
        public UInt32 GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            // Same blocking pattern as GetMailList, returning the attachment count.
            ResetCountVariables();
            GetAttachmentsFromIdsParams l_oGetAttachmentsFromIdsParams = new GetAttachmentsFromIdsParams();
            ThreadParams l_oThreadparams = new ThreadParams();
            l_oThreadparams.m_doneEvent = new ManualResetEvent(false);
            l_oGetAttachmentsFromIdsParams.m_objThreadParam = l_oThreadparams;
            l_oGetAttachmentsFromIdsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
            p_objAttachmentIds.CopyTo(l_oGetAttachmentsFromIdsParams.m_objAttachmentIds, 0);
            Thread l_oGetAttachmentsFromIdsThread = new Thread(new ParameterizedThreadStart(ThreadProcGetAttachmentsFromAttachmentIds));
            l_oGetAttachmentsFromIdsThread.Start(l_oGetAttachmentsFromIdsParams);
            l_oThreadparams.m_doneEvent.WaitOne();
            return m_uiSuccessAttachmentCnt;
        }
        /// <summary>
        /// Represents the method that fetches all mail boxes from source.
        /// 
        /// </summary>
        /// <returns>
        /// Returns the number of mail-boxes written to destination successfully.
        /// </returns>
        public UInt32 GetAllMailBoxes()
        {
            // Re-raises the mailbox created by Scan or DeSerialize. Returns 1 only when that
            // mailbox exists and someone subscribes, otherwise 0.
            if (m_objMailbox != null)
            {
                if (null != this.eGetMailbox)
                {
                    this.eGetMailbox(m_objMailbox);
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// Represents the method that fetches all mailbox folders from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.MailboxID.
        /// </summary>
        /// <param name="p_objMailBoxId">
        /// Argument of type Structure that contains the Mailbox ID.
        /// </param>
        /// <returns>
        /// Returns the number of Folders written to destination successfully.
        /// </returns>
        public UInt32 GetAllFolders(MailboxID p_objMailBoxId)
        {
            // Raises the single folder when the given mailbox ID matches its own. The return value
            // is 0 on every path, so callers learn of the folder only through eGetFolder.
            if (p_objMailBoxId == null)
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
            if (m_objFolder != null && m_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID))
            {
                if (null != this.eGetFolder)
                {
                    this.eGetFolder(m_objFolder);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the Read source sub type
        /// </summary>
        /// <returns>
        /// Read Source sub type version of the Reader.
        /// empty string in case of eml and .pst or .ost
        /// vendor name for all the other cases.
        /// </returns>
        public string GetReaderSubType()
        {
            // This reader reports no sub type.
            return string.Empty;
        }
        /// <summary>
        /// Method to de-serialise the current state of readers engine.
        /// </summary>
        /// <param name="p_strDeSerialiseFilePath">
        /// De-Serialisation file.
        /// </param>
        /// <returns>
        /// True - if de-serialisation is complete.
        /// False - otherwise.
        /// </returns>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            // The saved state is read as at construction.
            return DeSerialize(new DeSerialiseParams { m_strDeserialiseFilePath = p_strDeSerialiseFilePath });
        }

        /// <summary>
        /// Method to serialise the current state of readers engine.
        /// </summary>
        /// <param name="p_strSerialiseFilePath">
        /// Serialisation file.
        /// </param>
        /// <returns>
        /// True - if serialisation is complete.
        /// False - otherwise.
        /// </returns>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            // Writes six objects in a fixed order with BinaryFormatter: mail table, reader GUID,
            // source path, destination path, mailbox, folder. DeSerialize reads them back in the
            // same order, so the two methods must change together. FileMode.Create overwrites an
            // existing file.
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Serialize()");
            if (string.IsNullOrEmpty(p_strSerialiseFilePath))
            {
                return false;
            }
            Stream l_oStream = null;
            try
            {
                l_oStream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter l_oBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                l_oBinaryFormatter.Serialize(l_oStream, m_objAllMails);
                l_oBinaryFormatter.Serialize(l_oStream, m_ReaderGuid);
                l_oBinaryFormatter.Serialize(l_oStream, m_objHelperClass.GetSourceFilePath());
                l_oBinaryFormatter.Serialize(l_oStream, m_objHelperClass.GetDestinationPath());
                l_oBinaryFormatter.Serialize(l_oStream, m_objMailbox);
                l_oBinaryFormatter.Serialize(l_oStream, m_objFolder);
                return true;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return false;
            }
            finally
            {
                if (l_oStream != null)
                {
                    l_oStream.Close();
                }
            }
        }

        /// <summary>
        /// Method to de-serialise the current state of readers engine for struct.
        /// </summary>
        /// <param name="p_objDeSerialiseParams">
        /// De-Serialisation parameters.
        /// </param>
        /// <returns>
        /// True - if de-serialisation is complete.
        /// False - otherwise.
        /// </returns>
        private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
        {
            // Reads the six objects written by Serialize, in the same order. A binder built from
            // MboxMailInfo.StateTypes is installed before the first read. Returns false for an
            // empty path, a set stop flag, a missing file or any exception.
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");
            if (string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDeserialiseFilePath))
            {
                return false;
            }
            if (m_bStopProcess)
            {
                return false;
            }
            Stream l_oStream = null;
            try
            {
                if (!File.Exists(p_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    return false;
                }
                // The table is replaced first, so an exception while reading it leaves an empty
                // table. An exception later leaves the mails loaded but the remaining fields as
                // they were.
                m_objAllMails = new Hashtable();
                l_oStream = File.Open(p_objDeSerialiseParams.m_strDeserialiseFilePath, FileMode.Open);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter l_oBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                l_oBinaryFormatter.Binder = new CommonUtility.TypeListBinder(MboxMailInfo.StateTypes);
                m_objAllMails = (System.Collections.Hashtable)l_oBinaryFormatter.Deserialize(l_oStream);
                m_ReaderGuid = (Guid)l_oBinaryFormatter.Deserialize(l_oStream);
                // Paths already in the helper, such as those from the constructor's params, take
                // precedence, and saved paths fill only empty ones. Both saved strings are still
                // read so the stream stays in step for the mailbox and folder.
                m_strSrcFilePath = m_objHelperClass.GetSourceFilePath();
                m_strDestFolderPath = m_objHelperClass.GetDestinationPath();
                string l_strSrcFile = (string)l_oBinaryFormatter.Deserialize(l_oStream);
                if (string.IsNullOrEmpty(m_strSrcFilePath))
                {
                    m_objHelperClass.SetSourceFilePath(ref l_strSrcFile);
                    m_strSrcFilePath = l_strSrcFile; ;
                }
                string l_strFolder = (string)l_oBinaryFormatter.Deserialize(l_oStream);
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                {
                    m_objHelperClass.SetDestinationFilePath(ref l_strFolder);
                    m_strDestFolderPath = l_strFolder;
                }
                m_objMailbox = (Mailbox)l_oBinaryFormatter.Deserialize(l_oStream);
                m_objFolder = (Folder)l_oBinaryFormatter.Deserialize(l_oStream);
                return true;
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
                return false;
            }
            finally
            {
                if (l_oStream != null)
                {
                    l_oStream.Close();
                }
            }
        }

        /// <summary>
        /// Case-sensitive test for Message-Id: starting exactly 19 bytes after p_iIndex. The EUDORA
        /// detector passes the index of a MIME-Version: match, and "MIME-Version: 1.0" plus CRLF is
        /// 19 bytes. So this accepts a Message-Id: header on the very next line; other spacing or
        /// header order does not match.
        /// </summary>
        private bool IsMsgIdPresent(byte[] p_oData, int p_iIndex)
        {
            p_iIndex = p_iIndex + 19;

            if ((p_oData[p_iIndex] == 'M')
                && (p_oData[p_iIndex + 1] == 'e')
                && (p_oData[p_iIndex + 2] == 's')
                && (p_oData[p_iIndex + 3] == 's')
                && (p_oData[p_iIndex + 4] == 'a')
                && (p_oData[p_iIndex + 5] == 'g')
                && (p_oData[p_iIndex + 6] == 'e')
                && (p_oData[p_iIndex + 7] == '-')
                && (p_oData[p_iIndex + 8] == 'I')
                && (p_oData[p_iIndex + 9] == 'd')
                && (p_oData[p_iIndex + 10] == ':'))
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        /// <summary>
        /// Thread to Process two markers at a time
        /// For EUDORA values are From marker &amp; Mime-Version
        /// </summary>
        /// <param name="p_objThreadParams">
        /// Object that contains read data.
        /// </param>
        /// <returns>
        /// true - if processed successfully.
        /// false - otherwise.
        /// </returns>
        private void ThreadProcSearchMailsForEudora(object p_objThreadParams)
        {
            #region Thread Processing to search for Mails in Source Mbox File
            // Detector for the EUDORA layout. Mails open at a From marker at a line start. The
            // next From marker, or a MIME-Version: directly followed by Message-Id:, ends the
            // current mail, and a boundary within 38 bytes of the start is ignored. Each accepted
            // boundary queues the finished range immediately, with no confirming header, and
            // becomes the next start.
            ThreadParams l_objThreadParams = (ThreadParams)p_objThreadParams;
            try
            {
                bool l_bIsStartMarkerFound = false;
                bool l_bStart = false;

                long l_lStartMailOffset = -1;
                long l_lEndMailOffset = -1;
                string l_strDestinationPath = string.Empty;
                MboxMailInfo l_objMboxMailInfo = null;
                // l_bFromMarkFlag is true when the boundary just found was MIME-Version: rather
                // than From, and it selects whether the Message-Id: check applies.
                bool l_bFromMarkFlag = false;
                bool l_blnMsgIdPresent = false;
                bool l_bFirstMailQueued = false;
                long lStartChunk = l_objThreadParams.m_lStartChunk;

                m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> ThreadProcSearchMails()");

                using (CFile l_objMemMapFileReader = new CFile(m_objHelperClass.GetSourceFilePath()))
                {
                    if (!l_objMemMapFileReader.OpenFile())
                    {
                        return;
                    }
                    while (lStartChunk + 13 <= l_objThreadParams.m_lEndChunk && !m_bStopProcess)
                    {
                        byte[] l_bytMailData = null;
                        int l_iBufferSize = 1024 * 1024;
                        if (lStartChunk - 12 > 0) lStartChunk -= 12;
                        if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                        {
                            continue;
                        }
                        for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                        {
                            // Scanning stops when fewer than 12 bytes remain after the index. With
                            // the +12 here and the -12 before the next read, that read begins at
                            // the first offset not yet tested.
                            if (l_iIndex + 12 > l_bytMailData.Length || m_bStopProcess)
                            {
                                lStartChunk += 12;
                                break;
                            }
                            #region Mail End Mark Found
                            //Break if End of Mail hedar is found.
                            if (l_bStart && (!l_bIsStartMarkerFound) && l_lEndMailOffset == -1)
                            {
                                // Looks for the end of the current mail: a From marker first, then
                                // a MIME-Version:.
                                bool l_bMarkerFound = IsStartFromMarkerFound(l_bytMailData, l_iIndex);
                                if (!l_bMarkerFound)
                                {
                                    l_bFromMarkFlag = IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex);
                                    l_bMarkerFound = l_bFromMarkFlag;
                                }
                                if (l_bMarkerFound)
                                {
                                    if (l_bFromMarkFlag == true)
                                        l_blnMsgIdPresent = IsMsgIdPresent(l_bytMailData, l_iIndex);
                                    else
                                        l_blnMsgIdPresent = true;
                                    // A MIME-Version: without Message-Id: 19 bytes on is not a
                                    // boundary, and scanning moves on.
                                    if (l_blnMsgIdPresent == false)
                                    {
                                        continue;
                                    }
                                    l_bFromMarkFlag = false;
                                    l_blnMsgIdPresent = false;
                                    // Boundaries 38 bytes or fewer after the mail start are
                                    // skipped. Example: with start 1,000, a marker at 1,039 gives
                                    // 1,038 - 1,000 = 38 and is skipped, while a marker at 1,040
                                    // is accepted.
                                    if ((lStartChunk - 1 - l_lStartMailOffset) <= 38)
                                    {
                                        continue;
                                    }
                                    l_lEndMailOffset = lStartChunk - 1;
                                    if (l_lStartMailOffset < l_lEndMailOffset)
                                    {

                                        l_objMboxMailInfo = new MboxMailInfo();
                                        l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                        l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                        l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;
                                        m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                        m_objQOptimizationEvent.Set();
                                        // The boundary becomes the next start, so one pass chains
                                        // mail after mail without a separate start search.
                                        l_lStartMailOffset = l_lEndMailOffset + 1;
                                        l_lEndMailOffset = -1;
                                        l_bStart = true;
                                        l_bIsStartMarkerFound = false;

                                    }
                                    else
                                    {
                                        m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                                    }
                                    continue;
                                }
                            }
                            #endregion
                            #region Get Mail Start Mark
                            //Check if mail start is found
                            if (l_bStart == false && IsStartFromMarkerFound(l_bytMailData, l_iIndex) == true)
                            {
                                // Only the thread's first start is found here; after that l_bStart
                                // stays true, and the boundary branch supplies each later start.
                                l_lStartMailOffset = lStartChunk;
                                // Bytes from file offset 0 up to the first From marker this thread
                                // meets are queued as one range, so data before that marker is not
                                // dropped.
                                if (l_lStartMailOffset != 0 && l_bFirstMailQueued == false)
                                {
                                    l_bFirstMailQueued = true;
                                    MboxMailInfo l_objMboxMailInfoFirstMail = new MboxMailInfo();
                                    l_objMboxMailInfoFirstMail.m_lStartMailOffset = 0;
                                    l_objMboxMailInfoFirstMail.m_lEndMailOffset = l_lStartMailOffset;
                                    // The size equals the end offset because the range begins at
                                    // 0.
                                    l_objMboxMailInfoFirstMail.m_lSize = l_objMboxMailInfoFirstMail.m_lEndMailOffset; ;
                                    m_objQMailObjToWrite.Enqueue(l_objMboxMailInfoFirstMail);
                                    m_objQOptimizationEvent.Set();

                                }
                                l_bStart = true;
                                l_bIsStartMarkerFound = false;
                                l_lEndMailOffset = -1;
                            }
                            #endregion
                        }
                    }
                    #region End mail not found

                    //assumption read return-path immediately follows the From marker where as content-type need not be immediately followed by return --path before another mail-header is encountered
                    if (l_lStartMailOffset >= 0 && l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize && l_lEndMailOffset == -1)
                    {
                        // Tail pass, as in the default detector: it reads on from the open mail
                        // toward end of file until one boundary is accepted, then stops via
                        // l_blnchilkflag.
                        if (l_bStart == true)
                        {
                            lStartChunk = l_lStartMailOffset;
                            l_bIsStartMarkerFound = false;
                            bool l_blnchilkflag = false;
                            while (lStartChunk + 13 <= l_objThreadParams.m_lTotalFileSize && !m_bStopProcess && l_blnchilkflag == false)
                            {
                                byte[] l_bytMailData = null;
                                int l_iBufferSize = 1024 * 1024;
                                if (lStartChunk - 12 > 0) lStartChunk -= 12;
                                if (!l_objMemMapFileReader.ReadData(out l_bytMailData, (ulong)lStartChunk, (uint)l_iBufferSize))
                                {
                                    continue;
                                }
                                for (int l_iIndex = 0; l_iIndex < l_bytMailData.Length; l_iIndex++, lStartChunk++)
                                {
                                    if (l_iIndex + 12 > l_bytMailData.Length || m_bStopProcess || l_blnchilkflag)
                                    {
                                        lStartChunk += 12;
                                        break;
                                    }
                                    //Break if End of Mail hedar is found.
                                    if (l_bStart && (!l_bIsStartMarkerFound) && l_lEndMailOffset == -1)
                                    {
                                        bool l_bMarkerFound = IsStartFromMarkerFound(l_bytMailData, l_iIndex);
                                        if (!l_bMarkerFound)
                                        {
                                            l_bFromMarkFlag = IsMIMEMarkerFound(ref l_bytMailData, ref l_iIndex);
                                            l_bMarkerFound = l_bFromMarkFlag;
                                        }
                                        if (l_bMarkerFound)
                                        {
                                            if (l_bFromMarkFlag == true)
                                                l_blnMsgIdPresent = IsMsgIdPresent(l_bytMailData, l_iIndex);
                                            else
                                                l_blnMsgIdPresent = true;
                                            if (l_blnMsgIdPresent == false)
                                            {
                                                continue;
                                            }
                                            l_blnMsgIdPresent = false;
                                            l_bFromMarkFlag = false;
                                            // This rescan meets the mail's own opening marker
                                            // again. Its distance from the start is -1, under the
                                            // limit, so it is skipped instead of closing an empty
                                            // range.
                                            if ((lStartChunk - 1 - l_lStartMailOffset) <= 38)
                                            {
                                                continue;
                                            }
                                            l_lEndMailOffset = lStartChunk - 1;
                                            if (l_lStartMailOffset < l_lEndMailOffset)
                                            {

                                                l_objMboxMailInfo = new MboxMailInfo();
                                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                                l_objMboxMailInfo.m_lEndMailOffset = l_lEndMailOffset;
                                                l_objMboxMailInfo.m_lSize = l_lEndMailOffset - l_lStartMailOffset;
                                                m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                                m_objQOptimizationEvent.Set();
                                                l_lStartMailOffset = l_lEndMailOffset + 1;
                                                l_lEndMailOffset = -1;
                                                l_bStart = true;
                                                l_bIsStartMarkerFound = false;
                                                l_blnchilkflag = true;

                                            }
                                            else
                                            {
                                                m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                                            }

                                            continue;
                                        }
                                    }//end if
                                    #region Get Ignored Mail Start Mark 
                                    //Check if mail start is found
                                    if (l_bStart == false && IsStartFromMarkerFound(l_bytMailData, l_iIndex) == true)
                                    {
                                        l_lStartMailOffset = lStartChunk;
                                        if (l_lStartMailOffset != 0 && l_bFirstMailQueued == false)
                                        {
                                            l_bFirstMailQueued = true;
                                            MboxMailInfo l_objMboxMailInfoFirstMail = new MboxMailInfo();
                                            l_objMboxMailInfoFirstMail.m_lStartMailOffset = 0;
                                            l_objMboxMailInfoFirstMail.m_lEndMailOffset = l_lStartMailOffset;
                                            l_objMboxMailInfoFirstMail.m_lSize = l_objMboxMailInfoFirstMail.m_lEndMailOffset; ;

                                            m_objQMailObjToWrite.Enqueue(l_objMboxMailInfoFirstMail);
                                            m_objQOptimizationEvent.Set();
                                        }
                                        l_bStart = true;
                                        l_bIsStartMarkerFound = false;
                                        l_lEndMailOffset = -1;
                                    }
                                    #endregion
                                }//close reading for-loop.
                            }//end of last mail worker
                            // With no boundary before end of file, the open mail runs to
                            // m_lTotalFileSize, but it is queued only if that span exceeds 38
                            // bytes.
                            if (l_lStartMailOffset < l_objThreadParams.m_lTotalFileSize && l_blnchilkflag == false)
                            {
                                l_objMboxMailInfo = new MboxMailInfo();
                                l_objMboxMailInfo.m_lStartMailOffset = l_lStartMailOffset;
                                l_objMboxMailInfo.m_lEndMailOffset = l_objThreadParams.m_lTotalFileSize;
                                l_objMboxMailInfo.m_lSize = l_objThreadParams.m_lTotalFileSize - l_lStartMailOffset;
                                if (l_objThreadParams.m_lTotalFileSize - l_lStartMailOffset > 38)
                                {
                                    m_objQMailObjToWrite.Enqueue(l_objMboxMailInfo);
                                    m_objQOptimizationEvent.Set();
                                }
                            }
                        }
                    }

                    #endregion
                }
            }
            catch (Exception l_objException)
            {
                m_objHelperClass.m_objLogFile.Error(l_objException.Message + "\n" + l_objException.StackTrace);
            }
            finally
            {
                // Done and wake-up are signalled on every exit, as in the other detectors.
                l_objThreadParams.m_doneEvent.Set();
                m_objQOptimizationEvent.Set();
            }
            #endregion
        }
        /// <summary>
        /// Method to check subject marker
        /// </summary>
        /// <param name="p_byteMailData">
        /// Byte array to be checked.
        /// </param>
        /// <param name="p_iIndex">
        /// Position where the markernis to be found.
        /// </param>
        /// <returns>
        /// True if the subject marker present.
        /// False otherwise.
        /// </returns>
        private bool IsSubjectMarkerFound(byte[] p_byteMailData, int p_iIndex)
        {
            // Exact-case test for Subject: at p_iIndex, with no line-start rule and no length
            // check; an index within 7 bytes of the end throws IndexOutOfRangeException.
            if ((p_byteMailData[p_iIndex] == 'S')
                && (p_byteMailData[p_iIndex + 1] == 'u')
                && (p_byteMailData[p_iIndex + 2] == 'b')
                && (p_byteMailData[p_iIndex + 3] == 'j')
                && (p_byteMailData[p_iIndex + 4] == 'e')
                && (p_byteMailData[p_iIndex + 5] == 'c')
                && (p_byteMailData[p_iIndex + 6] == 't')
                && (p_byteMailData[p_iIndex + 7] == ':'))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Method to find Start From Marker in Source MBOX File
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array with pointer of Source MBOX File.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte array.
        /// </param>
        /// <returns>
        /// True - if Start mail marker is found.
        /// False - otherwise.
        /// </returns>
        private bool IsStartFromMarkerFoundForEudora(byte[] p_bytMailData, int p_iIndex)
        {
            // Same test as IsStartFromMarkerFound. IsProcessForScanMode calls it at offset 0 to
            // pick EUDORA. The writer and SaveEMLFile call it at index 0 of each mail's bytes to
            // choose the path-based attachment route.
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediIncrediMailAnalyser -> IsStartFromMarkerFound()");
            if ((p_iIndex + 13) <= p_bytMailData.Length)
            {
                if ((p_iIndex - 1) >= 0)
                {
                    if (p_bytMailData[p_iIndex - 1] == 0x0A || p_bytMailData[p_iIndex - 1] == 0x0D)
                    {
                        if (p_bytMailData[p_iIndex] == 'F' || p_bytMailData[p_iIndex] == 'f')
                        {
                            if (p_bytMailData[p_iIndex + 1] == 'r' || p_bytMailData[p_iIndex + 1] == 'R')
                            {
                                if (p_bytMailData[p_iIndex + 2] == 'o' || p_bytMailData[p_iIndex + 2] == 'O')
                                {
                                    if (p_bytMailData[p_iIndex + 3] == 'm' || p_bytMailData[p_iIndex + 3] == 'M')
                                    {
                                        if (p_bytMailData[p_iIndex + 4] == 0x20 && p_bytMailData[p_iIndex + 5] == 0x3F && p_bytMailData[p_iIndex + 6] == 0x3F && p_bytMailData[p_iIndex + 7] == 0x3F && p_bytMailData[p_iIndex + 8] == 0x40 && p_bytMailData[p_iIndex + 9] == 0x3F && p_bytMailData[p_iIndex + 10] == 0x3F && p_bytMailData[p_iIndex + 11] == 0x3F && p_bytMailData[p_iIndex + 12] == 0x20)
                                        {
                                            return true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return false;
                }
                else
                {
                    if (p_bytMailData[p_iIndex] == 'F' || p_bytMailData[p_iIndex] == 'f')
                    {
                        if (p_bytMailData[p_iIndex + 1] == 'r' || p_bytMailData[p_iIndex + 1] == 'R')
                        {
                            if (p_bytMailData[p_iIndex + 2] == 'o' || p_bytMailData[p_iIndex + 2] == 'O')
                            {
                                if (p_bytMailData[p_iIndex + 3] == 'm' || p_bytMailData[p_iIndex + 3] == 'M')
                                {
                                    if (p_bytMailData[p_iIndex + 4] == 0x20 && p_bytMailData[p_iIndex + 5] == 0x3F && p_bytMailData[p_iIndex + 6] == 0x3F && p_bytMailData[p_iIndex + 7] == 0x3F && p_bytMailData[p_iIndex + 8] == 0x40 && p_bytMailData[p_iIndex + 9] == 0x3F && p_bytMailData[p_iIndex + 10] == 0x3F && p_bytMailData[p_iIndex + 11] == 0x3F && p_bytMailData[p_iIndex + 12] == 0x20)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Method to find Start From Marker in Source MBOX File In Out look Express
        /// </summary>
        /// <param name="p_bytMailData">
        /// byte array with pointer of Source MBOX File.
        /// </param>
        /// <param name="p_iIndex">
        /// Index of the byte array.
        /// </param>
        /// <returns>
        /// True - if Start mail marker is found.
        /// False - otherwise.
        /// </returns>
        private bool IsStartFromMarkerFoundForOUTLOOKEXPRESS(byte[] p_bytMailData, int p_iIndex)
        {
            // Matches From in any case followed by a colon and a space, six bytes through
            // p_iIndex+5, with no line-start rule. It therefore also matches inside a line, for
            // example at the F of "Reply-From: ". IsProcessForScanMode uses it at offset 0, and
            // the OUTLOOK_EXPRESS detector uses it at every position.
            m_objHelperClass.m_objLogFile.Info("IncrediIncrediIncrediMailAnalyser -> IsStartFromMarkerFoundForOUTLOOKEXPRESS()");
            if ((p_iIndex + 6) <= p_bytMailData.Length)
            {
                if (p_bytMailData[p_iIndex] == 'F' || p_bytMailData[p_iIndex] == 'f')
                {
                    if (p_bytMailData[p_iIndex + 1] == 'r' || p_bytMailData[p_iIndex + 1] == 'R')
                    {
                        if (p_bytMailData[p_iIndex + 2] == 'o' || p_bytMailData[p_iIndex + 2] == 'O')
                        {
                            if (p_bytMailData[p_iIndex + 3] == 'm' || p_bytMailData[p_iIndex + 3] == 'M')
                            {
                                if (p_bytMailData[p_iIndex + 4] == ':' && p_bytMailData[p_iIndex + 5] == 0x20)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// These six events are required by IReader2; nothing in this class raises them.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;
        public event DistributionListFound eventDistListFound;

        /// <summary>
        /// The contact, distribution-list, calendar, note, task and journal members below do no
        /// work: list counts are 0 and single items are null.
        /// </summary>
        public UInt32 GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            return 0;
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            return null;
        }

        public UInt32 GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            return 0;
        }

        public UInt32 GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            return 0;
        }

        public UInt32 GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            return 0;
        }

        public UInt32 GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            return 0;
        }

        /// <summary>
        /// Runs on the caller's thread with one GetMail(GetParams, MailID) per ID, so object
        /// filters and eSCAN deletion apply to each mail. Only non-null mails with an eGetMail
        /// subscriber are raised and counted. The count is local, and m_uiSuccessMailCnt is not
        /// touched.
        /// </summary>
        public UInt32 GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            UInt32 l_uiMailCnt = 0;
            foreach (MailID l_objMailID in p_objMailId)
            {
                Mail l_objMail = GetMail(p_objGetParams, l_objMailID);
                if (l_objMail != null && null != eGetMail)
                {
                    eGetMail(l_objMail);
                    l_uiMailCnt++;
                }
            }
            return l_uiMailCnt;
        }

        /// <summary>
        /// Filtered folder fetch: GetParams supplies the attachment filter, EnumMode and the
        /// optional e-mail filter to ThreadProcGetFolderItems.
        /// </summary>
        public UInt32 GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            processFolderParams(p_objGetParams, p_objFolderIds);
            return m_uiSuccessMailCnt;
        }

        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            return null;
        }

        public UInt32 GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            return 0;
        }

        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            return null;
        }

        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            return null;
        }

        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            return null;
        }

        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            return null;
        }
        /// <summary>
        /// Method to Represents the method that fetches mail from source. 
        /// Structures used :
        /// TORTEZA.MailExaminerServerLib.CClass1.MailID.
        /// TORTEZA.MailReaderLibrary.Mail.
        /// </summary>
        /// <param name="p_objGetParams">
        /// GetParams.
        /// </param>
        /// <param name="p_objMailId">
        /// MailID.
        /// </param>
        /// <returns>
        /// Mail object.
        /// </returns>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            // Builds the Mail through ProcessMail with the request's attachment filter. Only when
            // an ObjectFilter is given does it delete the EML in eSCAN mode and run applyFilter on
            // the Mail object; a rejection returns null. An exception in that step is swallowed,
            // and the unfiltered Mail is returned.
            SysReader2CommanMethods l_objSysMethods = null;
            Mail l_objMail = ProcessMail(p_objMailId, p_objGetParams);
            if (l_objMail != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null)
            {
                try
                {
                    if (p_objGetParams.EnumMode.Equals(Mode.eSCAN))
                    {
                        if (File.Exists(l_objMail.m_strEMLFilePath))
                        {
                            File.Delete(l_objMail.m_strEMLFilePath);
                        }
                    }

                    //Apply the filter.
                    l_objSysMethods = new SysReader2CommanMethods();
                    bool l_bFilterFlag = true;
                    l_objSysMethods.applyFilter(ref l_bFilterFlag, p_objGetParams, l_objMail, MailItemType.NOTE);
                    if (!l_bFilterFlag)
                    {
                        return null;
                    }
                }
                catch (Exception) { }
            }
            return l_objMail;
        }
    }
}

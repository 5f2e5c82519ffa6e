/*
 * Scans a ZIP-format archive for entry boundaries in parallel and hands each entry to a single
 * consumer thread that classifies and processes it. scan reads the first local header to learn its
 * two extract-version bytes, starts DeQueueFileEntry on its own thread, splits the file into equal
 * byte ranges, and queues one ThreadProcSearchMails worker per range on the thread pool. Each
 * worker looks for the local header signature followed by those version bytes and enqueues offset
 * pairs (header, next header) into a shared locked queue, setting an event so the consumer wakes.
 * The consumer reads each entry's local header, routes it by name to mail, attachment, calendar,
 * task, contact or note handling, and reports progress. After every worker signals done, scan lets
 * the consumer drain the queue, waits for it, and then raises a per-folder item count for each
 * collected folder.
 */
#region Namespace

using TORTEZA.MboxHelper;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using TORTEZA.Logger;
using TORTEZA.MailExaminerCommon;

#endregion Namespace

namespace TORTEZA.OLMReader
{
    public partial class ZipFile
    {
        #region Data

        private const string MARKER = "504B03042D000008,504B030414000008";

        /// <summary>
        /// Files of this size or smaller (100 MiB, 104,857,600 bytes) are scanned by one worker
        /// whatever thread count the caller asks for; scan compares with &gt;=, so a file of
        /// exactly this size also gets one worker.
        /// </summary>
        public const int INT_MIN_SIZE_FOR_THREADING = 100 * 1024 * 1024;

        /// <summary>
        /// Bytes requested by each ReadData call while scanning for headers (1 MiB); consecutive
        /// windows overlap by a few bytes so a signature cut at a window edge is still seen whole.
        /// </summary>
        private const int CHUNKSIZE = 1048576;

        private const string SINGLEMODE = "true";

        private const int DEMOLIMIT = 50;

        private const int READ_PERCENT = 10;

        private const int DEQUEUE_PERCENT = 60;

        private const int SINGLEMODE_READ_PERCENT = 40;

        private const int LOCAL_HEADER_SIZE = 26;

        #endregion Data

        #region Events

        public event MailFoundDel eMail;

        public event FolderFoundDel eFolder;

        public event AttachmentFoundDel eAttachment;

        public event CalendarFoundDel eCalendar;

        public event ContactFoundDel eContact;

        public event TaskFoundDel eTask;

        public event NoteFoundDel eNote;

        public event JournalFoundDel eJournal;

        /// <summary>
        /// Raised by DeQueueFileEntry with a value from 1 to 100 taken from where the last
        /// processed entry ends in the file, and once more with 100 when the consumer finishes
        /// without a stop request.
        /// </summary>
        public event UpdatePercentage ePecentage;

        public event MailboxFound eGetMailBox;

        /// <summary>
        /// Raised by scan once per folder with a non-null list, only after every entry has been
        /// processed, carrying that folder's item count.
        /// </summary>
        public event FolderItemsCompletion eGetFolderCompletion;

        internal const string MAILBOX_PATH_SEP = @"\\";

        internal const string FOLDER_PATH_SEP = @"\";

        #endregion Events

        public string CLASS_NAME = "ZipFile Class";

        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("TORTEZA.OLMReader");

        /// <summary>
        /// Wake-up signal for the consumer: each worker sets it after every enqueue and again when
        /// it finishes, and scan sets it after clearing m_breadQueue so a waiting consumer notices
        /// that production has ended.
        /// </summary>
        ManualResetEvent m_objDqueueWaitEvent = new ManualResetEvent(false);

        internal string m_sPathToSave = string.Empty;

        internal string folderPath = string.Empty;

        internal string m_strCurrentEMLPath = string.Empty;

        public string FileName = string.Empty;

        internal string CurrentMBoxPath = string.Empty;

        private string[] f_strMarkers;

        /// <summary>
        /// Attachment entries collected by Read_FileEntry, keyed by the ZipEntryOffset object with
        /// the entry name as the value.
        /// </summary>
        public ListDictionary m_objAttachmentEntries;

        public ListDictionary m_objEmailAttachmentEntries;        

        public ArrayList objAttachTemp;

        private AttachmentProperties m_objAttachProp;

        /// <summary>
        /// True while workers may still add entries; the consumer's first loop runs only while it
        /// is set, and scan clears it only after every worker's done event has fired.
        /// </summary>
        private bool m_breadQueue = true;

        internal bool m_bAttachmentPending = false;        

        internal bool m_ObjIsSingleMode = true;

        private int m_intExitContext;

        public Mailbox m_objMailbox;

        /// <summary>
        /// Hand-off slots: Read_FileEntry stores the contact, calendar or task entry here just
        /// before calling its Create method and clears it right after, so they are null between
        /// entries.
        /// </summary>
        internal ZipEntryOffset m_objContactXML = null;
        internal ZipEntryOffset m_objCalendarXML = null;
        internal ZipEntryOffset m_objTaskXML = null;
        internal ZipEntryOffset m_objNoteXML = null;

        /// <summary>
        /// Holds ZipEntryOffset items passed from the workers to the consumer; every Enqueue and
        /// the consumer's first-loop Dequeue lock on the queue object itself.
        /// </summary>
        private Queue m_objQueue = new Queue();

        private object m_objCurrentPercent = 0;

        private ManualResetEvent m_objSingleEvent;

        /// <summary>
        /// Set by DeQueueFileEntry in its finally block; scan blocks on it so that folder counts
        /// are computed only after the consumer has stopped.
        /// </summary>
        private ManualResetEvent m_objDqueueEvent;

        private string m_strZone = "";

        private string m_strTimeToReturn = "00.00";

        public static int m_intErrorCount;
        /// <summary>
        /// Polled by the workers, the consumer and Read_FileEntry; once set they stop taking new
        /// work, and scan returns false.
        /// </summary>
        public bool m_bStopProcess = false;
        public int m_intPercentageCnt = 80;

        private char[] f_invalid = Path.GetInvalidFileNameChars();

        private bool bFirstTime = true;

        [System.Runtime.InteropServices.DllImport("PrinoVexZipLib.dll", ExactSpelling = true)]
        public static extern int uncompress(byte[] dest, ref int destLen, byte[] source, int sourceLen);        

        //maintain local collection of folders
        private LeafNodeDictionary<string, Folder> m_objFolderList;

        //maintain local collection of attachments
        private LeafNodeDictionary<string, AttachmentEntry> m_objAttachmentsList;

        //maintain collectionof mails in each folder, key:folder name
        private LeafNodeDictionary<string, ObjectList> m_objFolderWiseList;

        public ScanParams m_objScanParams;

        /// <summary>
        /// Stores the archive path and creates the empty collections; nothing is read until scan
        /// runs, and readFirstPKHeader, each worker and the consumer then open the file on their
        /// own.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ZipFile(string p_strFileName)
        {
            this.FileName = p_strFileName;
            this.m_objAttachmentEntries = new ListDictionary();
            this.m_objEmailAttachmentEntries = new ListDictionary();
            this.m_objFolderList = new LeafNodeDictionary<string, Folder>();
            this.m_objAttachmentsList = new LeafNodeDictionary<string, AttachmentEntry>();
            this.m_objFolderWiseList = new LeafNodeDictionary<string, ObjectList>();
        }

        #region scan

        /// <summary>
        /// One entry per worker, indexed by thread context; a worker compares its context with the
        /// array length to tell whether it holds the last range, the only one exempt from the early
        /// stop near its range end.
        /// </summary>
        private ThreadParams[] m_objThreadParams;
        /// <summary>
        /// Selects which item kinds are processed; filled by scan from the caller's list and read
        /// by Read_FileEntry to gate each branch.
        /// </summary>
        private scanObject m_objScanObject;

        /// <summary>
        /// Runs the whole pipeline and blocks until it finishes. Returns false for an empty file or
        /// when m_bStopProcess is set by the end, otherwise true, including after an error that was
        /// caught and logged. Folder counts are raised only once the consumer has processed the
        /// queue.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool scan(ScanParams p_objScanParams)
        {
            string MethodName = "scan";
            FileInfo objFileInfo = null;
            SysReader2CommanMethods objSysReader2Commons = null;

            try
            {
                this.m_objScanParams = p_objScanParams;

                objFileInfo = new FileInfo(this.FileName);

                long llTotalFileSize = objFileInfo.Length;

                objSysReader2Commons = new SysReader2CommanMethods();

                // A zero-length file has nothing to scan, so no thread is started.
                if (llTotalFileSize <= 0)
                {
                    return false;
                }

                // Keeps the count at least 1, since the file is divided by it below.
                if (p_objScanParams.m_iNumOfThreadsInPool <= 0)
                {
                    p_objScanParams.m_iNumOfThreadsInPool = 1;
                }

                // Example: a 60 MB file with 4 requested threads is scanned by one worker, while a
                // 400 MB file keeps all 4.
                if (INT_MIN_SIZE_FOR_THREADING >= llTotalFileSize)
                {
                    p_objScanParams.m_iNumOfThreadsInPool = 1;
                }

                objSysReader2Commons.GetScanObject(p_objScanParams.m_ObjScanObjectList, ref m_objScanObject);

                // Created before the consumer starts, because the consumer sets it on every exit
                // path and scan waits on it.
                m_objDqueueEvent = new ManualResetEvent(false);

                // To get first file header signature
                #region Fetch First PK Header
                readFirstPKHeader();
                #endregion

                // The single consumer processes entries in queue order while the workers are still
                // scanning.
                System.Threading.Thread DequeueFileEntryThread = new System.Threading.Thread(DeQueueFileEntry);
                DequeueFileEntryThread.Start();

                // Integer division: 250,000,000 bytes over 3 workers gives ranges of 83,333,333
                // bytes ending at 249,999,999; the leftover byte lies past the last range and is
                // reached by the last worker's tail pass, which runs to the file end.
                long thrChunkSize = llTotalFileSize / p_objScanParams.m_iNumOfThreadsInPool;

                long chunkStart = 0;

                this.m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];

                int iCounter = 0;

                // Each worker gets a contiguous range [start, start + size) and its own done
                // event; ranges are queued in order but may finish in any order.
                for (iCounter = 0; iCounter < p_objScanParams.m_iNumOfThreadsInPool; iCounter++)
                {
                    this.m_objThreadParams[iCounter] = new ThreadParams();
                    this.m_objThreadParams[iCounter].m_iThreadContext = iCounter;
                    this.m_objThreadParams[iCounter].m_lTotalFileSize = llTotalFileSize;
                    this.m_objThreadParams[iCounter].m_lStartChunk = chunkStart;
                    this.m_objThreadParams[iCounter].m_lEndChunk = chunkStart + thrChunkSize;
                    this.m_objThreadParams[iCounter].m_doneEvent = new System.Threading.ManualResetEvent(false);
                    chunkStart = chunkStart + thrChunkSize;

                    // call to thread-proc
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadProcSearchMails), this.m_objThreadParams[iCounter]);
                }

                // Waits for every worker, after which no further entries can be enqueued.
                foreach (TORTEZA.MboxHelper.ThreadParams p in this.m_objThreadParams)
                {
                    p.m_doneEvent.WaitOne();
                }
                m_objLogFile.LogInformation("Scan:enqueue entries completed.\n");
                // Order matters: the flag is cleared before the event is set, so a consumer woken
                // here sees it false, leaves its first loop and drains what is left.
                this.m_breadQueue = false;
                m_objDqueueWaitEvent.Set();
                // Blocks until the consumer has left both of its loops.
                m_objDqueueEvent.WaitOne();
                m_objLogFile.LogInformation("Scan:Dequeue entries completed.\n");

                try
                {
                    // Folder lists are filled while entries are processed, so counting has to come
                    // after the consumer has finished.
                    if (this.m_objFolderWiseList != null && this.m_objFolderWiseList.Count > 0)
                    {
                        #region Folder Level Count for Progress Bar

                        ObjectList folderObject = null;
                        ClsFolderCompletion objFolderComp = null;
                        FolderID objFolderID = null;
                        int intCnt = 0;
                        PrinoVexDictEnum<string, ObjectList> objEnum = this.m_objFolderWiseList.GetEnumerator();

                        objEnum.Reset();
                        while (objEnum.MoveNext())
                        {
                            intCnt = 0;
                            System.Collections.Generic.KeyValuePair<string, ObjectList> folderEntries = (System.Collections.Generic.KeyValuePair<string, ObjectList>)objEnum.Current;
                            folderObject = folderEntries.Value;
                            objFolderComp = new ClsFolderCompletion();

                            if (folderObject != null)
                            {
                                #region Folder ID

                                // The folder ID combines the mailbox's reader and mailbox IDs with
                                // the dictionary key and the folder type, so m_objMailbox must
                                // already be set by the time counting starts.
                                objFolderID = new FolderID(
                                   this.m_objMailbox.m_objMailboxID.m_strReaderID,
                                   this.m_objMailbox.m_objMailboxID.m_strMailboxID,
                                  folderEntries.Key,
                                   folderObject.folderType);

                                objFolderComp.m_objFolderID = objFolderID;

                                #endregion

                                try
                                {
                                    // Mail folders count their mail list; contact, calendar, note
                                    // and task folders sum the IDs held by their entries through
                                    // GetElementCount; any other type keeps zero.
                                    switch (folderObject.folderType)
                                    {

                                        case FolderType.MAIL: if (folderObject.m_objMailList != null) { intCnt = folderObject.m_objMailList.Count; } break;
                                        case FolderType.CONTACT: intCnt = GetElementCount(folderObject.m_objListContact); break;
                                        case FolderType.CALENDAR: intCnt = GetElementCount(folderObject.m_objListCalendar); break;
                                        case FolderType.NOTE: intCnt = GetElementCount(folderObject.m_objListNote); break;
                                        case FolderType.TASK: intCnt = GetElementCount(folderObject.m_objListTask); break;
                                    }
                                }
                                catch (Exception exp)
                                {

                                }
                                // A folder whose count could not be read is still reported, with
                                // zero items.
                                objFolderComp.m_uiFolderItemsCnt = (uint)intCnt;
                                if (this.eGetFolderCompletion != null) { this.eGetFolderCompletion(objFolderComp); }
                            }

                        }

                        #endregion
                        folderObject = null;
                        objFolderComp = null;
                        objFolderID = null;
                    }
                }
                catch (Exception exp)
                {
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            finally
            {
                objFileInfo = null;
                MethodName = null;
            }
            // A stop request turns the result into false even when the scan ran to its end.
            if (m_bStopProcess)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums the sizes of m_objIdList over every entry in the dictionary, skipping null entries
        /// and null or empty lists; three entries holding 2, 0 and 5 IDs give 7. An exception
        /// during enumeration ends the sum and returns what was counted so far.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetElementCount(LeafNodeDictionary<string, ZipFileObjectEntry> leafNodeDictionary)
        {
            int intRetCnt = 0;
            ZipFileObjectEntry tmpZipFileObjectEntry = null;
            try
            {
                PrinoVexDictEnum<string, ZipFileObjectEntry> objEnum = leafNodeDictionary.GetEnumerator();
                objEnum.Reset();
                while (objEnum.MoveNext())
                {
                    System.Collections.Generic.KeyValuePair<string, ZipFileObjectEntry> folderEntries = (System.Collections.Generic.KeyValuePair<string, ZipFileObjectEntry>)objEnum.Current;
                    tmpZipFileObjectEntry = folderEntries.Value;
                    if (tmpZipFileObjectEntry != null && tmpZipFileObjectEntry.m_objIdList != null && tmpZipFileObjectEntry.m_objIdList.Count > 0)
                    {
                        intRetCnt += tmpZipFileObjectEntry.m_objIdList.Count;
                    }
                }
            }
            catch (Exception exp)
            {
            }
            return intRetCnt;
        }

        /// <summary>
        /// Reads the first 8 bytes and, when they begin with the ZIP local file header signature 50
        /// 4B 03 04, keeps bytes 4 and 5, the version-needed-to-extract field, in
        /// m_BytArrExtractVer. It must run before any worker starts, because IsPKMarkerFound
        /// compares every candidate header with those two bytes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void readFirstPKHeader()
        {
            string MethodName = "readFirstPKHeader";
            CFile objFile = null;
            byte[] bytData = null;
            int iIndex = 0;
            try
            {
                objFile = new CFile(this.FileName);
                if (objFile.OpenFile() == true)
                {
                    objFile.ReadData(out bytData, (ulong)0, (uint)8);
                    if (bytData[iIndex] == 0x50 && bytData[iIndex + 1] == 0x4B &&
                        bytData[iIndex + 2] == 0x03 && bytData[iIndex + 3] == 0x04)
                    {
                        // Min ver. of extraction
                        m_BytArrExtractVer = new byte[2];
                        m_BytArrExtractVer[0] = bytData[iIndex + 4];
                        m_BytArrExtractVer[1] = bytData[iIndex + 5];
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            finally
            {
                if (objFile != null)
                {
                    objFile.Dispose();
                }
                objFile = null;
            }
        }


        /// <summary>
        /// Worker body: finds local headers in its byte range and enqueues one ZipEntryOffset per
        /// entry, running from the entry's header to the next header. The first header only opens
        /// an entry; each later one closes the open entry and opens a new one. A tail pass then
        /// scans on past the range end to close the entry still open, so an entry that straddles
        /// two ranges is completed by the worker that opened it. Both events are set in finally, so
        /// scan and the consumer are released even after a failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcSearchMails(object p_objThreadParams)
        {
            string MethodName = "ThreadProcSearchMails";
            ThreadParams localThreadParams = (ThreadParams)p_objThreadParams;
            CFile objFile = null;
            long ChunkStart = localThreadParams.m_lStartChunk;
            byte[] buffer = null;
            int intReadSize = CHUNKSIZE;
            bool bPkStartMarkerFound = false;
            bool bPKEndSearching = false;
            long lStartOffset = -1;
            long lEndOffset = -1;
            String strFileName = string.Empty;
            ZipEntryOffset FileEntry = null;
            try
            {
                objFile = new CFile(this.FileName);
                if (objFile.OpenFile() == false)
                {
                    // A file that cannot be opened leaves this range unscanned; the finally block
                    // still signals done.
                    return;
                }

                while (ChunkStart < localThreadParams.m_lEndChunk && m_bStopProcess == false)
                {
                    // Steps back 3 bytes before each read so that a signature cut by the previous
                    // window is read whole in this one.
                    if (ChunkStart - 3 > 0) //read some more data from the start, so as to get the left over PK data
                    {
                        ChunkStart = ChunkStart - 3;
                    }

                    if (objFile.ReadData(out buffer, (ulong)ChunkStart, (uint)intReadSize) == true)
                    {
                        int iCounter = 0;
                        while (iCounter < buffer.Length)
                        {
                            // The window ends when fewer than 5 bytes remain after the index, on a
                            // stop request, or, for every worker but the last, when the position
                            // comes within 3 bytes of the range end; the next range's worker
                            // starts 3 bytes early to cover that gap.
                            if (iCounter + 4 >= buffer.Length || m_bStopProcess || (localThreadParams.m_iThreadContext < this.m_objThreadParams.Length - 1 && ChunkStart + 3 >= localThreadParams.m_lEndChunk))
                            {
                                // ChunkStart is now the file offset of the stop index; adding 3
                                // here and subtracting 3 at the top of the loop makes a full
                                // window's next read begin exactly at that index, so its last
                                // bytes are rescanned. For a short window the net step is one byte
                                // past the stop index.
                                ChunkStart += (buffer.Length == intReadSize) ? 3 : 4;
                                break;
                            }

                            // A header while an entry is open closes it: headers at 100 and 5,000
                            // yield the entry (100, 5000), and 5,000 becomes the new start. The
                            // stored end is the next header's offset, not the entry's last byte.
                            if (bPKEndSearching && bPkStartMarkerFound == false && IsPKMarkerFound(ref buffer, ref iCounter))
                            {
                                lEndOffset = ChunkStart - 1;
                                //Check is the last our last entry in memory
                                if (lStartOffset < lEndOffset)
                                {
                                    FileEntry = new ZipEntryOffset(lStartOffset, ChunkStart);
                                    // Enqueued under the queue lock, and the consumer is woken at
                                    // once instead of after the whole range.
                                    lock (this.m_objQueue)
                                    {
                                        this.m_objQueue.Enqueue(FileEntry);
                                        FileEntry = null;
                                        m_objDqueueWaitEvent.Set();
                                    }
                                }

                                //End of this particular directory entry has been reached
                                bPKEndSearching = true;
                                bPkStartMarkerFound = false; //find for end marker
                                lStartOffset = ChunkStart;
                                lEndOffset = -1;
                            }
                            else if (bPKEndSearching == false && IsPKMarkerFound(ref buffer, ref iCounter) == true)
                            {
                                // First header seen by this worker: it opens an entry and enqueues
                                // nothing, since the bytes before it belong to the entry opened by
                                // the previous range's worker.
                                bPKEndSearching = true;
                                lStartOffset = ChunkStart;
                                bPkStartMarkerFound = false; //find for end marker
                                lEndOffset = -1;
                            }

                            // Both advance together, so ChunkStart is always the file offset of
                            // buffer[iCounter].
                            iCounter++;
                            ChunkStart++;
                        }
                    }

                }

                //Last entry left, which will go off, than check if atleast something has arrived and then read the last entry.
                if (lStartOffset >= 0 && lStartOffset < localThreadParams.m_lTotalFileSize && lEndOffset == -1)
                {
                    // Tail pass: restarts at the open entry's header and reads on, unbounded by
                    // this range, until the next header or the end of the file.
                    if (bPKEndSearching)
                    {
                        // Starting here, the open header is found again first; its computed end
                        // falls before its start, so nothing is enqueued and the entry simply
                        // reopens at the same offset.
                        ChunkStart = lStartOffset;
                        bPkStartMarkerFound = false; //find for end marker
                        bool bFoundLastEntry = false;

                        while (ChunkStart < localThreadParams.m_lTotalFileSize && m_bStopProcess == false && bFoundLastEntry == false)
                        {
                            if (ChunkStart - 3 > 0) //read some more data from the start, if we missed it.
                            {
                                ChunkStart = ChunkStart - 3;
                            }

                            if (objFile.ReadData(out buffer, (ulong)ChunkStart, (uint)intReadSize) == true)
                            {
                                int iCounter = 0;
                                while (iCounter < buffer.Length)
                                {
                                    // No range-end check here, so the tail pass may run well into
                                    // the next worker's range.
                                    if (iCounter + 4 >= buffer.Length || m_bStopProcess)
                                    {
                                        ChunkStart += (buffer.Length == intReadSize) ? 3 : 4;
                                        break;
                                    }
                                    if (bPKEndSearching == true && bPkStartMarkerFound == false && IsPKMarkerFound(ref buffer, ref iCounter))
                                    {
                                        lEndOffset = ChunkStart - 1; //we need to read upto 1 byte more since the file size checking is +1 to perform correctly

                                        //Check is the last our last entry in memory
                                        if (lStartOffset < lEndOffset)
                                        {
                                            FileEntry = new ZipEntryOffset(lStartOffset, ChunkStart);
                                            lock (this.m_objQueue)
                                            {
                                                this.m_objQueue.Enqueue(FileEntry);
                                                FileEntry = null;
                                                m_objDqueueWaitEvent.Set();
                                            }
                                            // Only the first entry closed in the tail pass is
                                            // enqueued; the pass stops there.
                                            bFoundLastEntry = true;
                                            break;
                                        }

                                        //End of this particular directory entry has been reached
                                        bPKEndSearching = true;
                                        bPkStartMarkerFound = false; //find for end marker
                                        lStartOffset = ChunkStart;
                                        lEndOffset = -1;
                                    }
                                    else if (bPKEndSearching == false && IsPKMarkerFound(ref buffer, ref iCounter) == true)
                                    {
                                        bPKEndSearching = true;
                                        lStartOffset = ChunkStart;
                                        bPkStartMarkerFound = false; //find for end marker
                                        lEndOffset = -1;
                                    }

                                    iCounter++;
                                    ChunkStart++;
                                }
                            }
                        }

                        // No closing header before the end of the file: the entry is enqueued with
                        // the file size as its end.
                        if (lStartOffset < localThreadParams.m_lTotalFileSize && bFoundLastEntry == false) //last entry to be exported
                        {
                            FileEntry = new ZipEntryOffset(lStartOffset, localThreadParams.m_lTotalFileSize);
                            lock (this.m_objQueue)
                            {
                                this.m_objQueue.Enqueue(FileEntry);
                                FileEntry = null;
                                m_objDqueueWaitEvent.Set();
                            }
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            finally
            {
                if (objFile != null)
                {
                    objFile.Dispose();
                }
                objFile = null;
                buffer = null;
                FileEntry = null;
                MethodName = null;
                buffer = null;

                // Set in finally so that scan's wait on this worker completes even after an
                // exception or an early return.
                localThreadParams.m_doneEvent.Set();

                // Wakes the consumer in case it is waiting on an empty queue, so it can re-check
                // m_breadQueue.
                m_objDqueueWaitEvent.Set();
            }
        }


        /// <summary>
        /// Extract-version bytes of the first local header, written by readFirstPKHeader before any
        /// worker starts and then read by IsPKMarkerFound on every worker thread.
        /// </summary>
        private byte[] m_BytArrExtractVer;
        /// <summary>
        /// True when the six bytes at p_iIndex are the local header signature followed by the same
        /// two version bytes as the file's first header; a signature followed by other version
        /// bytes is not taken as an entry boundary. Neither argument is changed, although both are
        /// passed by ref.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsPKMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            if (p_bytMailData[p_iIndex] == 0x50 && p_bytMailData[p_iIndex + 1] == 0x4B &&
                  p_bytMailData[p_iIndex + 2] == 0x03 && p_bytMailData[p_iIndex + 3] == 0x04 && p_bytMailData[p_iIndex + 4] == m_BytArrExtractVer[0] && p_bytMailData[p_iIndex + 5] == m_BytArrExtractVer[1])
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Consumer body, run on one dedicated thread: takes entries from the queue in order and
        /// passes each to Read_FileEntry over one read-only FileStream. Its first loop runs while
        /// workers may still enqueue and sleeps on m_objDqueueWaitEvent when the queue is empty;
        /// once scan clears m_breadQueue the second loop drains what remains. Its finally block
        /// reports 100 unless stopped and sets m_objDqueueEvent, which releases scan.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DeQueueFileEntry()
        {
            string MethodName = "DeQueueFileEntry";
            FileStream objFStream = null;
            ZipEntryOffset objFileEntry = null;
            try
            {
                objFStream = new FileStream(this.FileName, FileMode.Open, FileAccess.Read);
                while (this.m_breadQueue)
                {
                    try
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        if (this.m_objQueue != null && this.m_objQueue.Count > 0)
                        {
                            objFileEntry = null;
                            lock (this.m_objQueue)
                            {
                                objFileEntry = (ZipEntryOffset)this.m_objQueue.Dequeue();
                            }
                            if (objFileEntry != null)
                            {
                                Read_FileEntry(objFStream, objFileEntry);

                                // Progress is the end offset of the entry just processed as a
                                // share of the file length, truncated: an entry ending at
                                // 52,428,800 in a 104,857,600-byte file reports 50. A result of 0
                                // is not reported.
                                float flDivValue = (float)objFileEntry.EndOffset / (float)objFStream.Length;
                                int intValue = (int)(flDivValue * 100);

                                if (intValue > 0 && 100 >= intValue && ePecentage != null)
                                {
                                    ePecentage(intValue);
                                }
                                objFileEntry = null;
                            }
                        }
                        else
                        {
                            // Reset right after waking so that the next empty-queue check blocks
                            // until another Set; the queue is checked again on the next pass.
                            m_objDqueueWaitEvent.WaitOne();
                            m_objDqueueWaitEvent.Reset();
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, MethodName + "[1st while loop] :: ", exp);
                        if (objFileEntry.FileName != null) { m_objLogFile.LogError(CLASS_NAME, MethodName, "File Name::" + objFileEntry.FileName); }
                    }
                }

                // Reached after scan clears m_breadQueue once every worker is done, or after a
                // stop request, in which case the loop below exits at its first check.
                if (this.m_objQueue != null && this.m_objQueue.Count > 0)
                {
                    int intQueueCount = this.m_objQueue.Count;
                    while (this.m_objQueue.Count > 0)
                    {
                        try
                        {
                            if (m_bStopProcess)
                            {
                                break;
                            }

                            objFileEntry = null;
                            objFileEntry = (ZipEntryOffset)this.m_objQueue.Dequeue();
                            if (objFileEntry != null)
                            {
                                Read_FileEntry(objFStream, objFileEntry);

                                float flDivValue = (float)objFileEntry.EndOffset / (float)objFStream.Length;
                                int intValue = (int)(flDivValue * 100);

                                if (intValue > 0 && 100 >= intValue && ePecentage != null)
                                {
                                    ePecentage(intValue);
                                }
                                objFileEntry = null;
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, MethodName + "[2nd while loop]", exp);
                            if (objFileEntry.FileName != null) { m_objLogFile.LogError(CLASS_NAME, MethodName, "File Name::" + objFileEntry.FileName); }
                        }
                    }
                }
                m_objLogFile.LogInformation("-------------- Migration Stop Time ----------- ::" + DateTime.Now.ToString());
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName + "[Main Method]", exp);
            }
            finally
            {
                // Reports completion once at the end, but not after a stop request.
                if (ePecentage != null && m_bStopProcess == false)
                {
                    ePecentage(100);
                }
                if (objFStream != null)
                {
                    objFStream.Close();
                }
                objFStream = null;
                objFileEntry = null;
                MethodName = null;
                // Releases scan's wait; this runs on every exit path, including errors.
                m_objDqueueEvent.Set();
                m_objDqueueWaitEvent.Reset();
            }
        }

        #endregion scan


        #region Decode

        /// <summary>
        /// Passes this entry and a fresh ZipLocalHeader to init_ZipLocalHeader; Read_FileEntry
        /// calls this before it reads the entry's FileName. Any exception is logged here and not
        /// passed on, and the header object is dropped after the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetLocalHeader(ref ZipEntryOffset p_objOffsetEntry)
        {
            string MethodName = "SetLocalHeader";
            ZipLocalHeader objLocalHeader = null;
            try
            {
                objLocalHeader = new ZipLocalHeader();
                init_ZipLocalHeader(ref p_objOffsetEntry, ref objLocalHeader);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ SetLocalHeader]", exp);
            }
            finally
            {
                objLocalHeader = null;
            }
        }

        /// <summary>
        /// Classifies one entry by its name and hands it to the matching handler; only the first
        /// matching test applies, and each handler is skipped when the scan object has that kind
        /// turned off. Called from DeQueueFileEntry, one entry at a time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Read_FileEntry(FileStream p_objZipFileStream, ZipEntryOffset p_objOffsetEntry)
        {
            string MethodName = "Read_FileEntry";
            string strCurFileName = null;
            try
            {
                if (m_bStopProcess)
                {
                    return;
                }
                #region Read Entry

                if (p_objOffsetEntry != null)
                {
                    try
                    {
                        // Runs before the name tests, since every test below reads the entry's
                        // FileName.
                        SetLocalHeader(ref p_objOffsetEntry);
                        // Only the message test uses this cleaned name; the later tests read the
                        // raw FileName.
                        strCurFileName = ReplaceSpecialChar(p_objOffsetEntry.FileName);
                        // Tests only the last part of the path, so a message entry is recognised
                        // in any folder.
                        if (System.IO.Path.GetFileName(strCurFileName).StartsWith("__message_attachment__"))
                        {
                            try
                            {
                                if (m_objScanObject.m_bMail) { ReadMail(p_objZipFileStream, p_objOffsetEntry); }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In __message_attachment__]", exp);
                            }
                        }
                        else if (p_objOffsetEntry.FileName.Contains("com.microsoft.__Attachments") && !p_objOffsetEntry.FileName.EndsWith("/"))
                        {
                            try
                            {
                                // Attachment files are only recorded here, keyed by the entry
                                // object; names ending in '/' are ZIP directory entries and are
                                // skipped.
                                if (m_objScanObject.m_bMail) { m_objAttachmentEntries.Add(p_objOffsetEntry, p_objOffsetEntry.FileName); }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In com.microsoft.__Attachments]", exp);
                            }
                        }
                        else if (p_objOffsetEntry.FileName.Contains(@"Calendar.xml"))
                        {
                            try
                            {
                                if (m_objScanObject.m_bCalendar)
                                {
                                    // The handler gets the entry through this field rather than an
                                    // argument, so it is set just before the call and cleared
                                    // right after.
                                    this.m_objCalendarXML = p_objOffsetEntry;
                                    CreateCalendars(p_objZipFileStream);
                                    this.m_objCalendarXML = null;
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In Calendar.xml]", exp);
                            }
                        }
                        else if (p_objOffsetEntry.FileName.Contains(@"Tasks.xml"))
                        {
                            try
                            {
                                if (m_objScanObject.m_bTask)
                                {
                                    this.m_objTaskXML = p_objOffsetEntry;
                                    CreateTasks(p_objZipFileStream);
                                    this.m_objTaskXML = null;

                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In Tasks.xml]", exp);
                            }
                        }
                        else if (p_objOffsetEntry.FileName.Contains(@"Contacts.xml"))
                        {
                            try
                            {
                                if (m_objScanObject.m_bContact)
                                {
                                    this.m_objContactXML = p_objOffsetEntry;

                                    CreateContacts(p_objZipFileStream);
                                    this.m_objContactXML = null;

                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In Contacts.xml]", exp);
                            }
                        }
                        else if (p_objOffsetEntry.FileName.Contains(@"Notes.xml"))
                        {
                            try
                            {
                                if (m_objScanObject.m_bNote)
                                {
                                    // Unlike the three branches above, notes receive the entry
                                    // directly as an argument instead of through m_objNoteXML.
                                    createNote(p_objZipFileStream, p_objOffsetEntry);
                                }
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, MethodName + "[ In Notes.xml]", exp);
                            }
                        }
                    }

                    catch (Exception exp)
                    {
                        // Errors on attachment entries are not logged; any other error is logged
                        // together with the entry name.
                        if (p_objOffsetEntry.FileName.Contains(@"com.microsoft.__Attachments")) { }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, MethodName + "[Searching for object type]", exp + p_objOffsetEntry.FileName);
                        }
                    }
                    #endregion Read Entry
                }
                p_objZipFileStream = null;
                p_objOffsetEntry = null;
                strCurFileName = null;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName + "[Main Method]", exp);
            }
            MethodName = null; strCurFileName = null;
        }
        #endregion Decode
    }
}

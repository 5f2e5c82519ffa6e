/*
 * Reads a mail store in one of two modes and reports what it finds through events. In a full scan
 * the source is one mbox-style file: worker threads split it into byte ranges and queue the
 * offsets of each mail, and one writer thread turns each queued span into an .eml file, records it
 * in m_objAllMails and raises eGetMail. In a quick scan the source is a directory: folder index
 * files are walked to register folders, and a folder's binary TOC file is read only when its items
 * are requested. Scan must run before the fetch methods, which look items up in the tables it
 * fills. m_bStopProcess is polled throughout as a cooperative stop.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Globalization;
using System.Text.RegularExpressions;

using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.MboxHelper;
using TORTEZA.MessagingHelper;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.SysReader2Helper;

namespace TORTEZA.EudoraEngine
{
    public partial class EudoraMailAnalyser : IReader2, IReader
    {
        #region Variables

        /// <summary>
        /// Marker text that opens every mail in the full-scan source.
        /// SaveEmlWithExternalAttachments strips it from the first lines of a mail so that only the
        /// date text after it is left for parsing, and IsStartFromMarkerFound looks for the same
        /// text, plus a trailing space, in raw bytes.
        /// </summary>
        private const string MAIL_HEADER = "From ???@???";
        
        /// <summary>
        /// Byte sizes of the fixed records in the quick-scan TOC files: the header read before the
        /// entries, each message entry marshalled into MSGEntry, and each contact record marshalled
        /// into ContactEntry. Marshal.PtrToStructure reads from these buffers, so each value must
        /// cover the layout of its structure or the read goes past the copied bytes.
        /// </summary>
        private int TOC_HEADER_SIZE = 104;
        private int MSG_ENTRY_SIZE = 218;
        private int CONTACT_ENTRY_SIZE = 16;

        /// <summary>
        /// Cooperative stop flag. StopProcess and SetProcessFlag set it, Reset clears it, and the
        /// scanning and fetching loops check it between steps rather than being interrupted, so a
        /// stop takes effect at the next check.
        /// </summary>
        private bool m_bStopProcess = false;

        /// <summary>
        /// In a quick scan this holds the root directory that contains the folder index file; the
        /// full scan takes its source through m_objHelperClass instead.
        /// </summary>
        string strSrcFilePath = string.Empty;
        string strDestFolderPath = string.Empty;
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
        /// Producer/consumer queue of MboxMailInfo spans. It is wrapped with Queue.Synchronized
        /// because several ThreadProcSearchMails workers enqueue into it while
        /// ThreadProcWriteAllMailsInQ dequeues from it at the same time.
        /// </summary>
        private Queue m_objQMailObjToWrite;
        /// <summary>
        /// One entry per search worker, created by Scan; AllThreadsCompleted polls their done
        /// events to decide when the writer may stop.
        /// </summary>
        private ThreadParams[] m_objThreadParams;
        /// <summary>
        /// Set by RaiseMailBoxFoundEvent in a full scan or QuickScanMailbox in a quick scan; folder
        /// and mail IDs copy its reader and mailbox IDs.
        /// </summary>
        private Mailbox m_objMailbox;
        /// <summary>
        /// The single folder of a full scan. Its FolderID is stamped on each mail the writer
        /// creates, and its folder path is passed to the header mapping in every full-scan fetch.
        /// </summary>
        private Folder m_objFolder;
        private HelperClass m_objHelperClass;
        /// <summary>
        /// Full-scan index keyed by mail ID string, valued by MboxMailInfo (offsets, size, .eml
        /// path). The writer thread fills it; GetMail, GetAttachment and the list and folder
        /// threads look mails up in it, and Serialize persists it.
        /// </summary>
        private Hashtable m_objAllMails;
        private Guid m_MailReaderGuid;
        /// <summary>
        /// Highest progress value reported during a full scan; the writer only raises
        /// eGetPercentage when a new value is larger, so progress never moves backwards within a
        /// run.
        /// </summary>
        private int m_iPercentage;
        private uint m_uiSuccessAttachmentCnt;
        private uint m_uiSuccessMailCnt;
        /// <summary>
        /// Manual-reset event that wakes the writer thread. Search workers set it after every
        /// enqueue and when they finish, so the writer can sleep while the queue is empty.
        /// </summary>
        private ManualResetEvent m_objQOptimizationEvent;
        /// <summary>
        /// In enumeration mode the writer deletes each .eml after its properties are mapped and
        /// before eGetMail, leaving only the in-memory Mail; SaveEMLFile rebuilds the file later
        /// when needed.
        /// </summary>
        private Mode m_Mode = Mode.exporter;
        /// <summary>
        /// Attachment filter taken from the scan parameters and passed to
        /// MailHeaderPropertiesMapping for every mail the writer produces.
        /// </summary>
        private AttachFilterOptions m_oAttachFilter;

        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;

        /// <summary>
        /// Remembered from Scan; GetMail, GetMailList and GetFolderItems branch on it to use either
        /// the quick-scan TOC tables or the full-scan mail table.
        /// </summary>
        private ScanType m_objScanType = ScanType.full_scan;
        /// <summary>
        /// Quick-scan folder registry keyed by folder ID, holding the Folder, its directory and its
        /// file name; filled by FindEudoraFolders and getContactFolder and read by
        /// QuickScanGetFolderItems.
        /// </summary>
        private LeafNodeDictionary<string, FolderObject> m_objFolderList;
        /// <summary>
        /// Quick-scan item table: folder ID to an OrderedDictionary of item ID to MessageOffset or
        /// ContactOffset. A folder is added after its TOC is read the first time, and later reads
        /// of the same folder take item IDs from it by position.
        /// </summary>
        private LeafNodeDictionary<string, OrderedDictionary> m_objScannedFolderList;

        /// <summary>
        /// Zero-based position of the current entry within the TOC being read. Each TOC read resets
        /// it to -1 and it is incremented before each entry, so the first entry is 0; it indexes
        /// the OrderedDictionary to reuse IDs.
        /// </summary>
        private int m_iEntryIndex = -1;

        #endregion

        /// <summary>
        /// GUID of this reader instance. It becomes the reader ID of the mailbox and prefixes
        /// output .eml names and full-scan mail IDs, so two readers writing to one destination do
        /// not collide.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get { return m_MailReaderGuid; }
            set { m_MailReaderGuid = value; }
        }

        # region Constructor

        /// <summary>
        /// Creates a reader with no paths set; the key must match exactly. The mail table and the
        /// synchronized queue are created here because later methods use them without null checks.
        /// </summary>
        public EudoraMailAnalyser(string p_strkey)
        {
            // A null or empty key throws ArgumentNullException; any other key that differs from
            // the expected text, compared ordinally and case-sensitively, throws a plain Exception
            // before any state is built.
            if (string.IsNullOrEmpty(p_strkey))
            {
                #region ArgumentNullException

                throw new ArgumentNullException(p_strkey);

                #endregion
            }
            if (!("{READER-ACCESS-KEY}".Equals(p_strkey)))
            {
                #region Exception

                throw new Exception();

                #endregion
            }
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            m_ReaderGuid = Guid.NewGuid();
            m_objHelperClass = new HelperClass();
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }
        /// <summary>
        /// Same key check, then stores both paths in the properties and hands them by reference to
        /// the helper, which the full-scan methods use for reading and writing.
        /// </summary>
        public EudoraMailAnalyser(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                #region ArgumentNullException

                throw new ArgumentNullException(p_strkey);

                #endregion
            }
            if (!("{READER-ACCESS-KEY}".Equals(p_strkey)))
            {
                #region Exception

                throw new Exception();

                #endregion
            }
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            m_ReaderGuid = Guid.NewGuid();

            m_objHelperClass = new HelperClass();
            m_strSrcFilePath = p_strSourcePath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_objHelperClass.SetSourceFilePath(ref p_strSourcePath);
            m_objHelperClass.SetDestinationFilePath(ref p_strDestFolderPath);
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }
        /// <summary>
        /// Rebuilds a reader from saved state. Paths from the parameters are used only if the file
        /// or directory exists; DeSerialize then loads the mail table, reader GUID, mailbox and
        /// folder. m_ReaderGuid is not generated here, so it keeps its default value if the state
        /// file cannot be read.
        /// </summary>
        public EudoraMailAnalyser(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            if (string.IsNullOrEmpty(p_strkey))
            {
                #region ArgumentNullException

                throw new ArgumentNullException(p_strkey);

                #endregion
            }
            if (!("{READER-ACCESS-KEY}".Equals(p_strkey)))
            {
                #region Exception

                throw new Exception();

                #endregion
            }

            m_bStopProcess = false;
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_objHelperClass = new HelperClass();
            // The source is applied only when it is an existing file, so a moved source leaves the
            // helper empty and DeSerialize falls back to the saved path.
            if ((!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath)) && (File.Exists(p_objDeSerialiseParams.m_strSourcePath)))
            {
                m_objHelperClass.SetSourceFilePath(ref p_objDeSerialiseParams.m_strSourcePath);
            }
            if ((!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath)) && (Directory.Exists(p_objDeSerialiseParams.m_strDestinationPath)))
            {
                m_objHelperClass.SetDestinationFilePath(ref p_objDeSerialiseParams.m_strDestinationPath);
            }
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
            DeSerialize(p_objDeSerialiseParams);
        }

        # endregion

        # region Destructor

        /// <summary>
        /// The finalizer only drops references; nothing is disposed or closed here.
        /// </summary>
        ~EudoraMailAnalyser()
        {
            m_objQMailObjToWrite = null;
            m_objThreadParams = null;
            m_objMailbox = null;
            m_objFolder = null;
            m_objHelperClass = null;
            m_objAllMails = null;            
        }

        # endregion

        # region Private Methods

        /// <summary>
        /// Opens the source through the helper, then requires the destination to be an existing
        /// directory. An empty or missing destination gives false, as does any exception, which is
        /// logged.
        /// </summary>
        private bool SysOpen(string p_strSourceFile, string p_strDestinationFilePath)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SysOpen()");
            try
            {
                m_objHelperClass.OpenFile(ref p_strSourceFile);
                if (string.IsNullOrEmpty(p_strDestinationFilePath))
                {
                    m_objHelperClass.m_objLogFile.Info("Destination Folder Path does not Exists!!!");
                    return false;
                }
                if (Directory.Exists(p_strDestinationFilePath))
                {
                    m_objHelperClass.SetDestinationFilePath(ref p_strDestinationFilePath);
                }
                else
                {
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Closes the helper's source file and returns its result; an exception is logged and gives
        /// false.
        /// </summary>
        private bool SysClose()
        {
            bool bRet = false;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SYSCloseFile()");
            try
            {
                bRet = m_objHelperClass.CloseFile();
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                bRet = false;
            }
            return bRet;
        }
        /// <summary>
        /// Reads the bytes between two offsets of the helper's open file, with the end offset
        /// excluded. For example start 100 and end 350 read 250 bytes from offset 100. Fails when
        /// the file size is unknown, a stop was requested, or the offsets are unusable.
        /// </summary>
        private bool ReadMail(out byte[] p_bytMailData, ref long p_lStartOffset, ref long p_lEndOffset)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> ReadMail()");
            Int32 iMailRead = -1;
            Int64 iFileSize = -1;
            p_bytMailData = null;
            
            try
            {
                iFileSize = m_objHelperClass.GetFileSize();
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            if (iFileSize < 0)
            {
                return false;
            }
            if (m_bStopProcess == true)
            {
                return false;
            }      
            // Rejected only when both offsets lie past the end of the file; the later checks
            // handle an inverted or empty range.
            if ((iFileSize < p_lStartOffset) && (iFileSize < p_lEndOffset))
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
            if (p_lEndOffset - p_lStartOffset <= 0)
            {
                return false;
            }
            try
            {
                // Convert.ToInt32 throws OverflowException for a span of 2 GB or more; the catch
                // below turns that into false.
                iMailRead = Convert.ToInt32(p_lEndOffset - p_lStartOffset);
                if (m_objHelperClass.ReadData(out p_bytMailData, ref p_lStartOffset, ref iMailRead))
                {
                    m_objHelperClass.m_objLogFile.Info(" Mail Read Successfully!!! ");
                    return true;
                }
                m_objHelperClass.m_objLogFile.Info(" Mail Read Error!!! ");
                return false;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
        }
        /// <summary>
        /// Tests whether the marker text plus a trailing space begins at p_iIndex. The first four
        /// letters may be in either case, the rest must match exactly. At least 13 bytes must
        /// remain from the index, so with a 20-byte buffer an index of 8 gives false. Past the
        /// buffer start, the byte before the index must be CR or LF, so the marker counts only at
        /// the start of a line.
        /// </summary>
        private bool IsStartFromMarkerFound(byte[] p_bytMailData, int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsStartFromMarkerFound()");
            if ((p_iIndex + 13) <= p_bytMailData.Length)
            {
                // Past the first byte the preceding byte is checked for a line break; index 0
                // falls through to the same letter checks without that test, treating the buffer
                // start as a line start.
                if ((p_iIndex - 1) >= 0)
                {
                    if ((p_bytMailData[p_iIndex - 1] == 0x0A) || (p_bytMailData[p_iIndex - 1] == 0x0D))
                    {
                        if ((p_bytMailData[p_iIndex + 0] == 0x46) || (p_bytMailData[p_iIndex + 0] == 0x66))
                        {
                            if ((p_bytMailData[p_iIndex + 1] == 0x72) || (p_bytMailData[p_iIndex + 1] == 0x52))
                            {
                                if ((p_bytMailData[p_iIndex + 2] == 0x6F) || (p_bytMailData[p_iIndex + 2] == 0x4F))
                                {
                                    if ((p_bytMailData[p_iIndex + 3] == 0x6D) || (p_bytMailData[p_iIndex + 3] == 0x4D))
                                    {
                                        if ((p_bytMailData[p_iIndex + 4] == 0x20) &&
                                            (p_bytMailData[p_iIndex + 5] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 6] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 7] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 8] == 0x40) &&
                                            (p_bytMailData[p_iIndex + 9] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 10] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 11] == 0x3F) &&
                                            (p_bytMailData[p_iIndex + 12] == 0x20))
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
                if ((p_bytMailData[p_iIndex + 0] == 0x46) || (p_bytMailData[p_iIndex + 0] == 0x66))
                {
                    if ((p_bytMailData[p_iIndex + 1] == 0x72) || (p_bytMailData[p_iIndex + 1] == 0x52))
                    {
                        if ((p_bytMailData[p_iIndex + 2] == 0x6F) || (p_bytMailData[p_iIndex + 2] == 0x4F))
                        {
                            if ((p_bytMailData[p_iIndex + 3] == 0x6D) || (p_bytMailData[p_iIndex + 3] == 0x4D))
                            {
                                if ((p_bytMailData[p_iIndex + 4] == 0x20) &&
                                    (p_bytMailData[p_iIndex + 5] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 6] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 7] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 8] == 0x40) &&
                                    (p_bytMailData[p_iIndex + 9] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 10] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 11] == 0x3F) &&
                                    (p_bytMailData[p_iIndex + 12] == 0x20))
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
        /// Strips attachment header lines from a mail's raw bytes and returns the file paths they
        /// name. Bytes are copied into a buffer of the same length, skipping what
        /// IsAttachmentPathFound1 and IsAttachmentPathFound2 consume, so the array keeps its length
        /// and its tail stays zero-filled for as many bytes as were dropped. On an exception the
        /// data is set to null.
        /// </summary>
        private void GetAttachmentsPath(ref byte[] p_bytMailData, out ArrayList p_objAttachmentNames)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetAttachmentsPath()");
            byte[] bytTemp = null;

            p_objAttachmentNames = new ArrayList();
            try
            {
                if (p_bytMailData.Length <= 0)
                {
                    return;
                }
                if (m_bStopProcess == true)
                {
                    return;
                }
                // On a match the matcher has already moved iIndex across the header; decrementing
                // iTempIndex cancels the increment below, so nothing is written for the consumed
                // bytes.
                bytTemp = new byte[p_bytMailData.Length];
                int iIndex = 0, iTempIndex = 0;
                while (iIndex < p_bytMailData.Length)
                {
                    if (IsAttachmentPathFound1(p_bytMailData, ref iIndex, ref p_objAttachmentNames))
                    {
                        iTempIndex--;
                    }
                    else if (IsAttachmentPathFound2(p_bytMailData, ref iIndex, ref p_objAttachmentNames))
                    {
                        iTempIndex--;
                    }
                    else
                    {
                        bytTemp[iTempIndex] = p_bytMailData[iIndex];
                    }
                    iIndex++;
                    iTempIndex++;
                }
                p_bytMailData = bytTemp;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                p_bytMailData = null;
            }
        }
        /// <summary>
        /// Matches an X-Attachments header (letters in either case, colon and space exact, 15
        /// bytes) and collects its paths up to the end of the line. Each semicolon closes a path,
        /// and the next starts two bytes later to skip the separator. For example "X-Attachments:
        /// a.txt; b.doc;" yields a.txt and b.doc; text after the last semicolon is not added.
        /// </summary>
        private bool IsAttachmentPathFound1(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objAttachmentPath)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsAttachmentPathFound1()");
            int iFirstIndex = -1, iLastIndex = -1;
            if (p_bytMailData.Length < p_iIndex + 15)
            {
                return false;
            }
            if ((p_bytMailData[p_iIndex + 0] == 0x58) || (p_bytMailData[p_iIndex + 0] == 0x78))
            {
                if (p_bytMailData[p_iIndex + 1] == 0x2D)
                {
                    if ((p_bytMailData[p_iIndex + 2] == 0x41) || (p_bytMailData[p_iIndex + 2] == 0x61))
                    {
                        if ((p_bytMailData[p_iIndex + 3] == 0x74) || (p_bytMailData[p_iIndex + 3] == 0x54))
                        {
                            if ((p_bytMailData[p_iIndex + 4] == 0x74) || (p_bytMailData[p_iIndex + 4] == 0x54))
                            {
                                if ((p_bytMailData[p_iIndex + 5] == 0x61) || (p_bytMailData[p_iIndex + 5] == 0x41))
                                {
                                    if ((p_bytMailData[p_iIndex + 6] == 0x63) || (p_bytMailData[p_iIndex + 6] == 0x43))
                                    {
                                        if ((p_bytMailData[p_iIndex + 7] == 0x68) || (p_bytMailData[p_iIndex + 7] == 0x48))
                                        {
                                            if ((p_bytMailData[p_iIndex + 8] == 0x6D) || (p_bytMailData[p_iIndex + 8] == 0x4D))
                                            {
                                                if ((p_bytMailData[p_iIndex + 9] == 0x65) || (p_bytMailData[p_iIndex + 9] == 0x45))
                                                {
                                                    if ((p_bytMailData[p_iIndex + 10] == 0x6E) || (p_bytMailData[p_iIndex + 10] == 0x4E))
                                                    {
                                                        if ((p_bytMailData[p_iIndex + 11] == 0x74) || (p_bytMailData[p_iIndex + 11] == 0x54))
                                                        {
                                                            if ((p_bytMailData[p_iIndex + 12] == 0x73) || (p_bytMailData[p_iIndex + 12] == 0x53))
                                                            {
                                                                if ((p_bytMailData[p_iIndex + 13] == 0x3A) && (p_bytMailData[p_iIndex + 14] == 0x20))
                                                                {
                                                                    // Moves past the 15 header bytes to the first path
                                                                    // character.
                                                                    p_iIndex = p_iIndex + 15;
                                                                    if ((p_bytMailData[p_iIndex + 0] != 13) && (p_bytMailData[p_iIndex + 1] != 10))
                                                                    {
                                                                        iFirstIndex = p_iIndex;
                                                                        iLastIndex = p_iIndex;
                                                                        while ((p_bytMailData[p_iIndex + 0] != 13) && (p_bytMailData[p_iIndex + 1] != 10))
                                                                        {
                                                                            if (p_bytMailData[p_iIndex + 0] == 0x3B)
                                                                            {
                                                                                iLastIndex = p_iIndex;
                                                                                p_objAttachmentPath.Add(Encoding.ASCII.GetString(p_bytMailData, iFirstIndex, iLastIndex - iFirstIndex));
                                                                                iFirstIndex = p_iIndex + 2;
                                                                            }
                                                                            p_iIndex = p_iIndex + 1;
                                                                        }
                                                                    }
                                                                    // Leaves the index on the line-feed byte, so the
                                                                    // caller's increment moves past the whole header
                                                                    // line including its line break.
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
        /// <summary>
        /// Matches an Attachment Converted header (letters in either case, 21 bytes) and takes one
        /// path from it. The index jumps 23 bytes from the header start, past the colon and two
        /// following bytes such as a space and an opening quote, then runs to a closing quote or
        /// line end. For example the value "C:\x\f.pdf" in quotes yields C:\x\f.pdf. A
        /// one-character value is not added, but true is still returned.
        /// </summary>
        private bool IsAttachmentPathFound2(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objAttachmentPath)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsAttachmentPathFound2()");
            int iFirstIndex = -1, iLastIndex = -1;
            if (p_bytMailData.Length < p_iIndex + 21)
            {
                return false;
            }
            if ((p_bytMailData[p_iIndex + 0] == 0x41) || (p_bytMailData[p_iIndex + 0] == 0x61))
            {
                if ((p_bytMailData[p_iIndex + 1] == 0x54) || (p_bytMailData[p_iIndex + 1] == 0x74))
                {
                    if ((p_bytMailData[p_iIndex + 2] == 0x54) || (p_bytMailData[p_iIndex + 2] == 0x74))
                    {
                        if ((p_bytMailData[p_iIndex + 3] == 0x41) || (p_bytMailData[p_iIndex + 3] == 0x61))
                        {
                            if ((p_bytMailData[p_iIndex + 4] == 0x43) || (p_bytMailData[p_iIndex + 4] == 0x63))
                            {
                                if ((p_bytMailData[p_iIndex + 5] == 0x48) || (p_bytMailData[p_iIndex + 5] == 0x68))
                                {
                                    if ((p_bytMailData[p_iIndex + 6] == 0x4D) || (p_bytMailData[p_iIndex + 6] == 0x6D))
                                    {
                                        if ((p_bytMailData[p_iIndex + 7] == 0x45) || (p_bytMailData[p_iIndex + 7] == 0x65))
                                        {
                                            if ((p_bytMailData[p_iIndex + 8] == 0x4E) || (p_bytMailData[p_iIndex + 8] == 0x6E))
                                            {
                                                if ((p_bytMailData[p_iIndex + 9] == 0x54) || (p_bytMailData[p_iIndex + 9] == 0x74))
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 0x20)
                                                    {
                                                        if ((p_bytMailData[p_iIndex + 11] == 0x43) || (p_bytMailData[p_iIndex + 11] == 0x63))
                                                        {
                                                            if ((p_bytMailData[p_iIndex + 12] == 0x4F) || (p_bytMailData[p_iIndex + 12] == 0x6F))
                                                            {
                                                                if ((p_bytMailData[p_iIndex + 13] == 0x4E) || (p_bytMailData[p_iIndex + 13] == 0x6E))
                                                                {
                                                                    if ((p_bytMailData[p_iIndex + 14] == 0x56) || (p_bytMailData[p_iIndex + 14] == 0x76))
                                                                    {
                                                                        if ((p_bytMailData[p_iIndex + 15] == 0x45) || (p_bytMailData[p_iIndex + 15] == 0x65))
                                                                        {
                                                                            if ((p_bytMailData[p_iIndex + 16] == 0x52) || (p_bytMailData[p_iIndex + 16] == 0x72))
                                                                            {
                                                                                if ((p_bytMailData[p_iIndex + 17] == 0x54) || (p_bytMailData[p_iIndex + 17] == 0x74))
                                                                                {
                                                                                    if ((p_bytMailData[p_iIndex + 18] == 0x45) || (p_bytMailData[p_iIndex + 18] == 0x65))
                                                                                    {
                                                                                        if ((p_bytMailData[p_iIndex + 19] == 0x44) || (p_bytMailData[p_iIndex + 19] == 0x64))
                                                                                        {
                                                                                            if (p_bytMailData[p_iIndex + 20] == 0x3A)
                                                                                            {
                                                                                                iFirstIndex = -1;
                                                                                                iLastIndex = -1;
                                                                                                p_iIndex = p_iIndex + 23;
                                                                                                iFirstIndex = p_iIndex;
                                                                                                if ((p_bytMailData[p_iIndex] != 0x22) && (p_bytMailData[p_iIndex + 0] != 13) && (p_bytMailData[p_iIndex + 1] != 10))
                                                                                                {
                                                                                                    while ((p_bytMailData[p_iIndex] != 0x22) && ((p_bytMailData[p_iIndex + 0] != 13) && (p_bytMailData[p_iIndex + 1] != 10)))
                                                                                                    {
                                                                                                        iLastIndex = p_iIndex++;
                                                                                                    }
                                                                                                    if (iFirstIndex < iLastIndex)
                                                                                                    {
                                                                                                        // iLastIndex is the last character before the quote,
                                                                                                        // so one is added to make the length inclusive.
                                                                                                        p_objAttachmentPath.Add(Encoding.ASCII.GetString(p_bytMailData, iFirstIndex, iLastIndex + 1 - iFirstIndex));
                                                                                                    }
                                                                                                }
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
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Tests for a line break followed by an Embedded Content header with letters in either
        /// case and a closing colon. The leading CR or LF check means the header is matched only at
        /// the start of a line, and the whole marker spans 18 bytes from the index.
        /// </summary>
        private bool IsEmbededMarkerFound(byte[] p_bytMailData, int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> IsEmbededMarkerFound()");
            if (p_bytMailData.Length < p_iIndex + 17)
            {
                return false;
            }

            if ((p_bytMailData[p_iIndex] == 0xA) || (p_bytMailData[p_iIndex] == 13))
            {
                if ((p_bytMailData[p_iIndex + 1] == 'e') || (p_bytMailData[p_iIndex + 1] == 'E'))
                {
                    if ((p_bytMailData[p_iIndex + 2] == 'm') || (p_bytMailData[p_iIndex + 2] == 'M'))
                    {
                        if ((p_bytMailData[p_iIndex + 3] == 'b') || (p_bytMailData[p_iIndex + 3] == 'B'))
                        {
                            if ((p_bytMailData[p_iIndex + 4] == 'e') || (p_bytMailData[p_iIndex + 4] == 'E'))
                            {
                                if ((p_bytMailData[p_iIndex + 5] == 'd') || (p_bytMailData[p_iIndex + 5] == 'D'))
                                {
                                    if ((p_bytMailData[p_iIndex + 6] == 'd') || (p_bytMailData[p_iIndex + 6] == 'D'))
                                    {
                                        if ((p_bytMailData[p_iIndex + 7] == 'e') || (p_bytMailData[p_iIndex + 7] == 'E'))
                                        {
                                            if ((p_bytMailData[p_iIndex + 8] == 'd') || (p_bytMailData[p_iIndex + 8] == 'D'))
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 32)
                                                {
                                                    if ((p_bytMailData[p_iIndex + 10] == 'c') || (p_bytMailData[p_iIndex + 10] == 'C'))
                                                    {
                                                        if ((p_bytMailData[p_iIndex + 11] == 'o') || (p_bytMailData[p_iIndex + 11] == 'O'))
                                                        {
                                                            if ((p_bytMailData[p_iIndex + 12] == 'n') || (p_bytMailData[p_iIndex + 12] == 'N'))
                                                            {
                                                                if ((p_bytMailData[p_iIndex + 13] == 't') || (p_bytMailData[p_iIndex + 13] == 'T'))
                                                                {
                                                                    if ((p_bytMailData[p_iIndex + 14] == 'e') || (p_bytMailData[p_iIndex + 14] == 'E'))
                                                                    {
                                                                        if ((p_bytMailData[p_iIndex + 15] == 'n') || (p_bytMailData[p_iIndex + 15] == 'N'))
                                                                        {
                                                                            if ((p_bytMailData[p_iIndex + 16] == 't') || (p_bytMailData[p_iIndex + 16] == 'T'))
                                                                            {
                                                                                if ((p_bytMailData[p_iIndex + 17] == ':'))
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
        /// Removes embedded-content header lines from a mail's raw bytes and collects the names
        /// they carry, using the same copy-and-skip pass as GetAttachmentsPath. Unlike that method,
        /// null or empty data returns a null list instead of an empty one, and an exception sets
        /// the data to null.
        /// </summary>
        private void GetEmbededContentNames(ref byte[] p_bytMailData, out ArrayList p_objEmbededContentNames)
        {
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

            byte[] bytTemp = null;

            p_objEmbededContentNames = new ArrayList();
            try
            {
                if (p_bytMailData.Length <= 0)
                {
                    return;
                }
                if (m_bStopProcess == true)
                {
                    return;
                }
                bytTemp = new byte[p_bytMailData.Length];
                int iIndex = 0, iTempIndex = 0;
                while (iIndex < p_bytMailData.Length)
                {
                    if (GetEmbededFileNames(p_bytMailData, ref iIndex, ref p_objEmbededContentNames) == false)
                    {
                        bytTemp[iTempIndex] = p_bytMailData[iIndex];
                    }
                    iIndex++;
                    iTempIndex++;
                }
                p_bytMailData = bytTemp;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                p_bytMailData = null;
            }
        }
        /// <summary>
        /// When the marker is at p_iIndex, reads the name that follows it up to the next colon,
        /// trims it and adds it, then advances to the end of the line. For example a line "Embedded
        /// Content: logo.png:rest" yields logo.png. If the line ends before any colon, false is
        /// returned.
        /// </summary>
        private bool GetEmbededFileNames(byte[] p_bytMailData, ref int p_iIndex, ref ArrayList p_objEmbededContentNames)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetEmbededFileNames()");

            if (IsEmbededMarkerFound(p_bytMailData, p_iIndex))
            {
                int iFirstFoundTime = 0, iIndexOfEmbededFileName = -1;

                // Skips the line break and the 17 bytes of the header text, landing on the first
                // byte of the name.
                p_iIndex = p_iIndex + 18;
                iIndexOfEmbededFileName = p_iIndex;
                
                while ((p_bytMailData[p_iIndex] != ':')&&(p_bytMailData[p_iIndex] != 10) && (p_bytMailData[p_iIndex] != 13))
                {
                    iFirstFoundTime++;
                    p_iIndex = p_iIndex + 1;
                }
                if (p_bytMailData[p_iIndex] == ':')
                {
                    string sEmbededFile = Encoding.ASCII.GetString(p_bytMailData, iIndexOfEmbededFileName, iFirstFoundTime);
                    sEmbededFile = sEmbededFile.Trim();
                    p_objEmbededContentNames.Add(sEmbededFile);
                    while ((p_bytMailData[p_iIndex] != 10) && (p_bytMailData[p_iIndex] != 13))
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
        
        /// <summary>
        /// Relays an attachment object to eGetAttachment subscribers, if there are any.
        /// </summary>
        private void m_objHelperClass_eGetAttachment(object p_obj)
        {
            if (eGetAttachment != null)
            {
                eGetAttachment(p_obj);
            }
        }
        /// <summary>
        /// Rebuilds a mail read from the source into a new .eml. The temporary file is loaded with
        /// Chilkat, its headers are copied to a fresh message, external attachments and embedded
        /// files are added from disk, recipients and sender properties are copied, and the body is
        /// re-encoded and re-linked to inline images. The result is saved to the destination and
        /// the temporary file is deleted. Once the argument checks pass it returns true even if a
        /// later step threw, because that catch only logs.
        /// </summary>
        public bool SaveEmlWithExternalAttachments(string p_strSourceEMLFileName, string p_strDestinationEMLFileName, ArrayList p_objAttachments, ArrayList p_objEmbedded)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SaveEmlWithExternalAttachments()");
            if (m_bStopProcess == true)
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
            // Maps the position of each embedded name in p_objEmbedded to the content ID Chilkat
            // assigned it; keys keep list positions, so a missing file leaves a gap rather than
            // shifting later entries.
            Hashtable embededImages = null;
            embededImages = new Hashtable();
            Chilkat.Email objInMail = null;
            Chilkat.Email objOutMail = null;
            string strEmbededAbsPath = m_objHelperClass.GetDirectoryPathFromSourcePath();
            string strEmbededName = string.Empty;
            string strCidValue = string.Empty;
            TORTEZA.MessagingHelper.MailManipulator oMailManipImage = new TORTEZA.MessagingHelper.MailManipulator();
            oMailManipImage.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
            try
            {
                #region "Setting the message date within the eml."

                StreamReader fileEmlSource = null;
                string strFirstLine = null;
                DateTime dtMessageDate = DateTime.MaxValue;
                string strSecondline = null;

                try
                {
                    fileEmlSource = new StreamReader(p_strSourceEMLFileName);
                    strFirstLine = fileEmlSource.ReadLine();
                    // A first line such as the marker followed by a day name, month, day, time and
                    // year leaves only the date text once the marker is removed; it is parsed
                    // later if no Date header can be used.
                    if (strFirstLine.StartsWith(MAIL_HEADER))
                    {
                        strFirstLine = strFirstLine.Replace(MAIL_HEADER, "");
                    }
                    strSecondline = fileEmlSource.ReadLine();
                    // If the second line also starts with the marker, its date text replaces the
                    // first line's value. A file with fewer lines makes StartsWith throw on null,
                    // which the catch logs.
                    if (strSecondline.StartsWith(MAIL_HEADER))
                    {
                        strFirstLine = strSecondline.Replace(MAIL_HEADER, "");
                    }
                }
                catch (Exception exc)
                {
                    m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                }
                finally
                {
                    fileEmlSource.Close();
                    fileEmlSource.Dispose();
                    fileEmlSource = null;
                    strSecondline = null;
                }

                #endregion

                #region "Setting external Attachments..."

                objInMail = new Chilkat.Email();
                bool bLoadEmlSucc = objInMail.LoadEml(p_strSourceEMLFileName);
                if (!bLoadEmlSucc)
                {
                    throw new Exception(objInMail.LastErrorText);
                }
                objOutMail = new Chilkat.Email();
                int iHeaderFieldIndex;
                // Every header field of the source is copied verbatim before the explicit sender,
                // recipient and subject setters below.
                for (iHeaderFieldIndex = 0; iHeaderFieldIndex < objInMail.NumHeaderFields; iHeaderFieldIndex++)
                {
                    objOutMail.AddHeaderField(objInMail.GetHeaderFieldName(iHeaderFieldIndex), objInMail.GetHeaderFieldValue(iHeaderFieldIndex));
                }
                int i;
                for (i = 0; i < p_objEmbedded.Count; i++)
                {
                    // The directory string from the helper is joined by plain concatenation, so it
                    // must end in a path separator for the Embedded subfolder to resolve. Names
                    // whose files do not exist are skipped without a log entry.
                    strEmbededName = strEmbededAbsPath + "Embedded\\" + (string)p_objEmbedded[i];
                    if (!string.IsNullOrEmpty(strEmbededName))
                    {
                        if (File.Exists(strEmbededName))
                        {
                            try
                            {
                                strCidValue = objOutMail.AddRelatedFile(strEmbededName);
                                if (!string.IsNullOrEmpty(strCidValue))
                                {
                                    embededImages.Add(i, strCidValue);
                                }
                            }
                            catch (Exception exc)
                            {
                                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                            }
                        }
                    }
                }
                for (i = 0; i < p_objAttachments.Count; i++)
                {
                    string strAttPath = (string)p_objAttachments[i];
                    if (File.Exists(strAttPath))
                    {
                        // The test is a substring match on the lowercased path, so a name like
                        // notes.eml.txt is also attached as a message. A file that Chilkat cannot
                        // load throws, which abandons the whole rebuild and leaves no output file.
                        if (strAttPath.ToLower().Contains(".eml"))
                        {
                            Chilkat.Email objAttMail = new Chilkat.Email();
                            if (objAttMail.LoadEml(strAttPath))
                            {
                                objOutMail.AttachMessage(objAttMail.GetMimeBinary());
                            }
                            else
                            {
                                throw new Exception(objAttMail.LastErrorText);
                            }
                        }
                        else
                        {
                            objOutMail.AddFileAttachment(strAttPath);
                        }
                    }
                }

                #endregion

                #region Setting Date property

                // Uses the first header whose name contains date in any case. Convert.ToDateTime
                // parses with the current culture; a parse failure is swallowed and leaves
                // DateTime.MaxValue as the sign that no header date was found.
                int iNumHeaderFields = objInMail.NumHeaderFields;
                try
                {
                    for (int i1 = 0; i1 < iNumHeaderFields; i1++)
                    {
                        string strFldName = objInMail.GetHeaderFieldName(i1);
                        if (strFldName.ToLower().Contains("date"))
                        {
                            string strDate = objInMail.GetHeaderField(strFldName);
                            dtMessageDate = Convert.ToDateTime(strDate);
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                }
                if (dtMessageDate.Equals(DateTime.MaxValue))
                {
                    try
                    {
                        if (!string.IsNullOrEmpty(strFirstLine))
                        {
                            // The fallback parses the marker's date text with a fixed pattern of
                            // day name, month name, day, time and year. A null format provider
                            // means the current culture's day and month names are expected, and
                            // AllowWhiteSpaces tolerates the space left after the marker was
                            // removed.
                            objOutMail.LocalDate = DateTime.ParseExact(strFirstLine, @"ddd MMM d HH:mm:ss yyyy", null, DateTimeStyles.AllowWhiteSpaces);
                        }
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error("[SaveEmlWithExternalAttachments:Set date value] " + exc.Message + "\n" + exc.StackTrace);
                    }
                }
                else
                {
                    objOutMail.LocalDate = dtMessageDate;
                }
                #endregion

                #region Setting BCC property
                int iBCCIndex;
                for (iBCCIndex = 0; iBCCIndex < objInMail.NumBcc; iBCCIndex++)
                {
                    try
                    {
                        objOutMail.AddBcc(objInMail.GetBccName(iBCCIndex), objInMail.GetBccAddr(iBCCIndex));
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                }
                #endregion

                #region Setting CC property
                int iCCIndex;
                for (iCCIndex = 0; iCCIndex < objInMail.NumCC; iCCIndex++)
                {
                    try
                    {
                        objOutMail.AddCC(objInMail.GetCcName(iCCIndex), objInMail.GetCcAddr(iCCIndex));
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                }
                #endregion

                #region Setting TO property
                int iToIndex;
                for (iToIndex = 0; iToIndex < objInMail.NumTo; iToIndex++)
                {
                    try
                    {
                        objOutMail.AddTo(objInMail.GetToName(iToIndex), objInMail.GetToAddr(iToIndex));
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                }
                #endregion

                #region Setting other Properties
                objOutMail.From = objInMail.From;
                objOutMail.FromAddress = objInMail.FromAddress;
                objOutMail.FromName = objInMail.FromName;
                objOutMail.Mailer = objInMail.Mailer;
                objOutMail.ReplyTo = objInMail.ReplyTo;
                objOutMail.ReturnReceipt = objInMail.ReturnReceipt;
                objOutMail.SendEncrypted = objInMail.SendEncrypted;
                objOutMail.SendSigned = objInMail.SendSigned;
                objOutMail.Subject = objInMail.Subject;
                objOutMail.VerboseLogging = objInMail.VerboseLogging;
                objOutMail.SigningHashAlg = objInMail.SigningHashAlg;
                objOutMail.FileDistList = objInMail.FileDistList;
                #endregion

                #region Setting Body
                // The body is added only when non-empty and is always added as an HTML
                // alternative, whatever its original type.
                if (!string.IsNullOrEmpty(objInMail.Body))
                {
                    string strBody = objInMail.Body;
                    string strTemp = strBody;
                    // getEncoding re-decodes the body using the charset named inside it before the
                    // image tags are rewritten.
                    getEncoding(ref strTemp);
                    if (embededImages.Count > 0)
                    {
                        oMailManipImage.parseImgTagForInlineImages(ref strTemp, ref embededImages);
                    }
                    objOutMail.AddHtmlAlternativeBody(strTemp);
                }
                #endregion
                // The temporary source is deleted after the save call whether or not SaveEml
                // succeeded, since its return value is not checked.
                objOutMail.SaveEml(p_strDestinationEMLFileName);
                if (File.Exists(p_strSourceEMLFileName))
                {
                    File.Delete(p_strSourceEMLFileName);
                }
                objInMail.Dispose();
                objOutMail.Dispose();
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Quick-scan fetch of one mail from its .mbx file. p_iMSGSize bytes are read at
        /// p_iMBXOffset, attachment and embedded headers are stripped, the bytes go through a
        /// temporary file and SaveEmlWithExternalAttachments, and the resulting .eml is mapped into
        /// a Mail with the given ID. Null comes back if the file is missing, cannot be opened or
        /// cannot be read; an exception before the final assignment also leaves null.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail ReadMailFromMBX(MailID p_oMailId, string p_sFolderPath, string p_sFolderName, int p_iMBXOffset, int p_iMSGSize)
        {
            TORTEZA.MemoryMappedFiles.CFile oSource = null;
            byte[] oFetchData = null;
            string m_strDstPath = null;
            string strTempFilePath = null;
            ArrayList oAttachmentList = null;
            ArrayList oEmbededImgList = null;
            TORTEZA.SysMessagingItems.Mail oMail = null;
            TORTEZA.MessagingHelper.MailManipulator oMailManip = null;
            string sFileName = null;

            try
            {
                sFileName = Path.Combine(p_sFolderPath, p_sFolderName);

                if (!File.Exists(sFileName)) { return null; }
                oSource = new TORTEZA.MemoryMappedFiles.CFile(sFileName);
                if (!oSource.OpenFile()) { return null; }
                if (oSource.ReadData(out oFetchData, (ulong)p_iMBXOffset, (uint)p_iMSGSize))
                {
                    // Output name is reader GUID, mail ID and source offset joined by underscores;
                    // the helper's destination path is concatenated directly and so must end with
                    // a separator.
                    m_strDstPath = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + '_' + p_oMailId.m_strMailID + '_' + p_iMBXOffset.ToString() + ".eml";
                    GetAttachmentsPath(ref oFetchData, out oAttachmentList);
                    GetEmbededContentNames(ref oFetchData, out oEmbededImgList);
                    // A fresh GUID in the temporary name keeps concurrent or repeated fetches from
                    // sharing a file; the helper also picks a new name if one already exists.
                    strTempFilePath = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX" + Guid.NewGuid().ToString(), ".eml");
                    File.WriteAllBytes(strTempFilePath, oFetchData);
                    SaveEmlWithExternalAttachments(strTempFilePath, m_strDstPath, oAttachmentList, oEmbededImgList);

                    oMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                    (oMailManip as TORTEZA.MessagingHelper.MailManipulator).eGetAttachment += (TORTEZA.MessagingHelper.AttachmentFound1)m_objMailManipulator_eGetAttachment;
                    oMailManip.m_objMail = new Mail();

                    oMailManip.m_objMail.m_strEMLFilePath = m_strDstPath;
                    oMailManip.m_objMail.m_objMailID = p_oMailId;
                    // The folder path passed for mapping is the .mbx directory joined with the
                    // file name.
                    oMailManip.MailHeaderPropertiesMapping(m_strDstPath, (p_sFolderPath + "\\" + p_sFolderName), m_objHelperClass.GetDestinationPath(), null);

                    oMailManip.m_objMail.m_objIPMClassType = IPMClassType.Message;

                    oMail = oMailManip.m_objMail;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ReadMailFromMBX] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (oSource != null)
                {
                    oSource.Dispose();
                }
                oSource = null;
                oMailManip = null;
                oFetchData = null;
                m_strDstPath = null;
                sFileName = null;
            }
            return oMail;
        }

        /// <summary>
        /// Re-decodes a body string using the charset declared inside it. The regex takes the text
        /// after charset= up to the next double quote, lazily, so content="text/html;
        /// charset=iso-8859-1" gives iso-8859-1. The string is turned back into bytes with the
        /// system default encoding and decoded with the found encoding. With no match, an empty
        /// match or an unknown charset name the string is left unchanged.
        /// </summary>
        private void getEncoding(ref string p_sBody)
        {
            Encoding oEncoding = null;
            byte[] oByteArr = null;

            try
            {
                string strRegex = "(?<=charset=).*?(?=\")";
                RegexOptions myRegexOptions = RegexOptions.None;
                Regex myRegex = new Regex(strRegex, myRegexOptions);
                try
                {
                    foreach (Match myMatch in myRegex.Matches(p_sBody))
                    {
                        if (myMatch.Success)
                        {
                            if (string.IsNullOrEmpty(myMatch.Value))
                                break;
                            oEncoding = Encoding.GetEncoding(myMatch.Value);
                            break;
                        }
                    }
                }
                catch (Exception exc)
                {
                    oEncoding = null;
                    m_objHelperClass.m_objLogFile.Error("[getEncoding::Get charset] " + exc.Message + "\n" + exc.StackTrace);
                }

                if (oEncoding != null)
                {
                    oByteArr = Encoding.Default.GetBytes(p_sBody);
                    if (oByteArr != null)
                    {
                        p_sBody = oEncoding.GetString(oByteArr);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[getEncoding] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oEncoding = null;
                oByteArr = null;
            }
        }
        /// <summary>
        /// Quick-scan lookup for a single mail: the folder's OrderedDictionary, built by
        /// ReadTOCFile, gives the MessageOffset for the mail ID, which supplies the .mbx location
        /// for ReadMailFromMBX. A folder that has not been read yet or an unknown ID yields null,
        /// and any exception is logged and yields null.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail ProcessMail(MailID p_oMailId)
        {
            MessageOffset oEntry = null;
            TORTEZA.SysMessagingItems.Mail oMail = null;
            try
            {
                if (m_objScannedFolderList == null)
                    return null;

                oEntry = (MessageOffset)m_objScannedFolderList[p_oMailId.m_objFolderID.m_strFolderID][p_oMailId.m_strMailID];

                if (oEntry == null)
                    return null;

                oMail = this.ReadMailFromMBX(p_oMailId, oEntry.FolderPath, oEntry.FolderName, oEntry.MBXOffset, oEntry.MSGSize);
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ProcessMail] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oEntry = null;
            }
            return oMail;
        }

        /// <summary>
        /// Makes sure a full-scan mail has an .eml on disk. If the recorded path still exists it is
        /// reused; otherwise the span is read again from the source using the stored start offset
        /// and size, rebuilt, and the new path is written back into the entry. This is what lets
        /// enumeration mode delete files after the scan. The rebuilt name uses the same reader GUID
        /// and offset pattern as the writer thread, so it lands where the scan put it.
        /// </summary>
        private bool SaveEMLFile(ref string p_strDstPath, ref MboxMailInfo p_objMailInfo)
        {
            TORTEZA.MemoryMappedFiles.CFile pObjCFile = null;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SaveEMLFile()");
            ArrayList objEmbededFileList = null;
            if(m_bStopProcess == true)
            {
                return false;
            }
            // File.Exists returns false for a null or empty path, so the emptiness check that
            // follows is still reached for such entries.
            if (File.Exists(p_objMailInfo.m_strEmlPath))
            {
                return true;
            }
            if (string.IsNullOrEmpty(p_objMailInfo.m_strEmlPath))
            {
                return false;
            }
            string strDestinationEML = string.Empty;
            string strMBOXPath = m_objHelperClass.GetSourceFilePath();

            if (string.IsNullOrEmpty(strMBOXPath))
            {
                return false;
            }
            if (!File.Exists(strMBOXPath))
            {
                return false;
            }
            pObjCFile = new TORTEZA.MemoryMappedFiles.CFile(strMBOXPath);
            if (!pObjCFile.OpenFile())
            {
                return false;
            }

            ArrayList objAttachmentNames = null;
            byte[] bytMailData = null;
            
            try
            {
                if (pObjCFile.ReadData(out bytMailData, (ulong)p_objMailInfo.m_lStartMailOffset, (uint)p_objMailInfo.m_lSize))
                {
                    strDestinationEML = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + '_' + p_objMailInfo.m_lStartMailOffset + ".eml";

                    GetAttachmentsPath(ref bytMailData, out objAttachmentNames);
                    GetEmbededContentNames(ref bytMailData, out objEmbededFileList);
                    string strTempFilePath = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX", ".eml");
                    File.WriteAllBytes(strTempFilePath, bytMailData);
                    SaveEmlWithExternalAttachments(strTempFilePath, strDestinationEML, objAttachmentNames, objEmbededFileList);
                    p_objMailInfo.m_strEmlPath = strDestinationEML;
                }
                else
                {
                    m_objHelperClass.m_objLogFile.Info("Read Error!!!");
                    return false;
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (pObjCFile != null)
                {
                    pObjCFile.Dispose();
                }
            }
            return true;
        }
        /// <summary>
        /// Relays attachment objects raised by MailManipulator instances to this reader's
        /// eGetAttachment subscribers. Fetch methods that null eGetAttachment first make this relay
        /// a no-op for the duration of the call.
        /// </summary>
        private void m_objMailManipulator_eGetAttachment(object p_obj)
        {
            if (eGetAttachment != null)
            {
                eGetAttachment(p_obj);
            }
        }
        /// <summary>
        /// Creates the single full-scan folder, named after the source file and parented to the
        /// mailbox, and raises eGetFolder. It reads m_objMailbox, so RaiseMailBoxFoundEvent must
        /// have run first, as Scan does.
        /// </summary>
        private bool RaiseFolderFoundEvent()
        {
            string strMBOXPath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(strMBOXPath))
            {
                return false;
            }

            if (!File.Exists(strMBOXPath))
            {
                return false;
            }

            string strMBOXName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(strMBOXName))
            {
                return false;
            }

            m_objFolder = new Folder();
            m_objFolder.m_objFolderID = new FolderID();
            m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
            m_objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();
            m_objFolder.m_strFolderName = strMBOXName;
            // Folder path has the form mailbox name, backslash, file name; the fetch methods pass
            // this path to the header mapping.
            m_objFolder.m_folderPath = m_objMailbox.m_strMailboxName + "\\" + strMBOXName;
            m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
            m_objFolder.m_FolderType = FolderType.normal_folder;
            m_objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;
            if (eGetFolder != null)
            {
                eGetFolder(m_objFolder);
            }
            return true;
        }
        /// <summary>
        /// Creates the full-scan mailbox named after the source file with fresh reader and mailbox
        /// IDs, and raises eGetMailbox. Each call makes new IDs, so calling it twice gives two
        /// different mailboxes.
        /// </summary>
        private bool RaiseMailBoxFoundEvent()
        {
            string strMBOXPath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(strMBOXPath))
            {
                return false;
            }

            if (!File.Exists(strMBOXPath))
            {
                return false;
            }

            string strMBOXName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(strMBOXName))
            {
                return false;
            }
            m_objMailbox = new Mailbox();
            m_objMailbox.m_objMailboxID = new MailboxID();
            m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
            m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
            m_objMailbox.m_strMailboxName = strMBOXName;
            if (eGetMailbox != null)
            {
                eGetMailbox(m_objMailbox);
            }
            return true;
        }
        /// <summary>
        /// This function is used to check, if all the threads have processed the MBOX.
        /// Only the main thread is expected to call this function.
        /// </summary>
        private bool AllThreadsCompleted()
        {
            bool bRet = false;
            for (int i = 0; i < m_objThreadParams.Length; i++)
            {
                if (!m_objThreadParams[i].m_doneEvent.WaitOne(0, false))
                {
                    bRet = false;
                    break;
                }
                else
                {
                    bRet = true;
                }
            }
            return bRet;
        }
        /// <summary>
        /// This function is used to search for mail-markers ("From ???@???") in the MBOX
        /// and put the offset values of the mails in the Q.
        /// </summary>
        /// <param name="p_objThreadParams"></param>
        private void ThreadProcSearchMails(object p_objThreadParams)
        {
            ThreadParams objThreadParams1 = (ThreadParams)p_objThreadParams;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> ThreadProcSearchMails()");
            TORTEZA.MemoryMappedFiles.CFile objMemMapFile = null;
            long lCurrentOffset = objThreadParams1.m_lStartChunk;
            byte[] bytData = null;
            const int ciChunkSize = 1024 * 1024;//1MB
            bool bStartFromMarkerFound = false;
            bool bEndFromMarkerFound = false;
            long lStartMailMarkOffset = -1;
            long lEndMailMarkOffset = -1;
            MboxMailInfo oMailInfo = null;
            
            try
            {
                objMemMapFile = new TORTEZA.MemoryMappedFiles.CFile(m_objHelperClass.GetSourceFilePath());
                if (!objMemMapFile.OpenFile())
                {
                    return;
                }
                while ((lCurrentOffset < objThreadParams1.m_lEndChunk) && (m_bStopProcess == false))
                {
                    // Together with the twelve added when a pass stops short of the buffer end,
                    // this makes the next read begin at the first byte the previous pass could not
                    // test, so a marker split across a 1 MB boundary is seen whole in the next
                    // buffer. At offset 0 there is nothing to step back over.
                    if (lCurrentOffset - 12L > 0L)
                    {
                        lCurrentOffset = lCurrentOffset - 12L;
                    }
                    if (objMemMapFile.ReadData(out bytData, (ulong)lCurrentOffset, (uint)ciChunkSize))
                    {
                        for (int iMarkerCount = 0; iMarkerCount < bytData.Length; iMarkerCount++)
                        {
                            // The pass stops when fewer than 13 bytes would remain for the marker
                            // test, when a stop is requested, or when the range end is reached.
                            if (((iMarkerCount + 12) > bytData.Length) || (m_bStopProcess == true) || (lCurrentOffset >= objThreadParams1.m_lEndChunk))
                            {
                                lCurrentOffset = lCurrentOffset + 12L;
                                break;
                            }
                            if ((bStartFromMarkerFound == true) && (bEndFromMarkerFound == false) && (lEndMailMarkOffset == -1))
                            {
                                if (IsStartFromMarkerFound(bytData, iMarkerCount) == true)
                                {
                                    // A marker 38 bytes or less after the current start is not
                                    // accepted as the end of that mail.
                                    if (lCurrentOffset - 1L - lStartMailMarkOffset > 38L)
                                    {
                                        // The end is the byte before the marker, which
                                        // IsStartFromMarkerFound required to be a line break. With
                                        // a start at 0 and the next marker at 500 the end is 499,
                                        // the size 499, and the next mail starts at 500.
                                        lEndMailMarkOffset = lCurrentOffset - 1L;
                                        if (lStartMailMarkOffset < lEndMailMarkOffset)
                                        {
                                            oMailInfo = new MboxMailInfo();
                                            oMailInfo.m_lStartMailOffset = lStartMailMarkOffset;
                                            oMailInfo.m_lEndMailOffset = lEndMailMarkOffset;
                                            oMailInfo.m_lSize = lEndMailMarkOffset - lStartMailMarkOffset;
                                            m_objQMailObjToWrite.Enqueue(oMailInfo);
                                            m_objQOptimizationEvent.Set();
                                            lStartMailMarkOffset = lEndMailMarkOffset + 1;
                                            lEndMailMarkOffset = -1;
                                            bStartFromMarkerFound = true;
                                            bEndFromMarkerFound = false;
                                        }
                                        else
                                        {
                                            m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                                        }
                                    }
                                }
                            }
                            else if ((bStartFromMarkerFound == false) && (lCurrentOffset >= objThreadParams1.m_lStartChunk) && (IsStartFromMarkerFound(bytData, iMarkerCount) == true))
                            {
                                lStartMailMarkOffset = lCurrentOffset;
                                bStartFromMarkerFound = true;
                                bEndFromMarkerFound = false;
                                lEndMailMarkOffset = -1;
                            }
                            lCurrentOffset++;
                        }
                    }
                }
                // Tail pass: a mail was started in this range but no later marker closed it inside
                // the range, so reading continues from its start toward the end of the file.
                if ((lStartMailMarkOffset >= 0) && (lStartMailMarkOffset < objThreadParams1.m_lTotalFileSize) && (lEndMailMarkOffset == -1))
                {
                    if (bStartFromMarkerFound == true)
                    {
                        lCurrentOffset = lStartMailMarkOffset;
                        bEndFromMarkerFound = false;
                        bool bSuccess = false;
                        // Keeps reading while at least 13 bytes remain before the end of the file
                        // and the closing marker has not been found.
                        while ((lCurrentOffset + 13 <= objThreadParams1.m_lTotalFileSize) && (m_bStopProcess == false) && (bSuccess == false))
                        {
                            if (lCurrentOffset - 12L > 0L)
                            {
                                lCurrentOffset = lCurrentOffset - 12L;
                            }
                            if (objMemMapFile.ReadData(out bytData, (ulong)lCurrentOffset, (uint)ciChunkSize))
                            {
                                for (int iMarkerCount = 0; iMarkerCount < bytData.Length; iMarkerCount++)
                                {
                                    if (((iMarkerCount + 12) > bytData.Length) || (m_bStopProcess == true))
                                    {
                                        lCurrentOffset = lCurrentOffset + 12L;
                                        break;
                                    }
                                    if ((bStartFromMarkerFound == true) && (bEndFromMarkerFound == false) && (lEndMailMarkOffset == -1))
                                    {
                                        if (IsStartFromMarkerFound(bytData, iMarkerCount) == true)
                                        {
                                            if (lCurrentOffset - 1L - lStartMailMarkOffset > 38L)
                                            {
                                                lEndMailMarkOffset = lCurrentOffset - 1L;
                                                if (lStartMailMarkOffset < lEndMailMarkOffset)
                                                {
                                                    oMailInfo = new MboxMailInfo();
                                                    oMailInfo.m_lStartMailOffset = lStartMailMarkOffset;
                                                    oMailInfo.m_lEndMailOffset = lEndMailMarkOffset;
                                                    oMailInfo.m_lSize = lEndMailMarkOffset - lStartMailMarkOffset;
                                                    m_objQMailObjToWrite.Enqueue(oMailInfo);
                                                    m_objQOptimizationEvent.Set();
                                                    lStartMailMarkOffset = lEndMailMarkOffset + 1;
                                                    lEndMailMarkOffset = -1;
                                                    bStartFromMarkerFound = true;
                                                    bEndFromMarkerFound = false;
                                                    // Only the one open mail is closed; the marker just
                                                    // found opens the first mail of the next worker's
                                                    // range, which that worker queues.
                                                    bSuccess = true;
                                                    break;
                                                }
                                                else
                                                {
                                                    m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                                                }
                                            }
                                        }
                                    }
                                    else if ((bStartFromMarkerFound == false) && (IsStartFromMarkerFound(bytData, iMarkerCount) == true))
                                    {
                                        lStartMailMarkOffset = lCurrentOffset;
                                        bStartFromMarkerFound = true;
                                        bEndFromMarkerFound = false;
                                        lEndMailMarkOffset = -1;
                                    }
                                    lCurrentOffset++;
                                }
                            }
                        }
                        // No closing marker before the end of the file: the mail runs to the file
                        // size and is queued only if longer than 38 bytes.
                        if ((lStartMailMarkOffset < objThreadParams1.m_lTotalFileSize) && (bSuccess == false))
                        {
                            oMailInfo = new MboxMailInfo();
                            oMailInfo.m_lStartMailOffset = lStartMailMarkOffset;
                            oMailInfo.m_lEndMailOffset = objThreadParams1.m_lTotalFileSize;
                            oMailInfo.m_lSize = objThreadParams1.m_lTotalFileSize - lStartMailMarkOffset;
                            if ((objThreadParams1.m_lTotalFileSize - lStartMailMarkOffset) > 38L)
                            {
                                m_objQMailObjToWrite.Enqueue(oMailInfo);
                                m_objQOptimizationEvent.Set();
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (objMemMapFile != null)
                {
                    objMemMapFile.Dispose();
                }
                // Signalling both events in finally lets the writer's AllThreadsCompleted check
                // succeed and wakes it even when this worker failed or was stopped.
                objThreadParams1.m_doneEvent.Set();
                m_objQOptimizationEvent.Set();
            }
        }
        /// <summary>
        /// Single consumer of the mail queue during a full scan. It runs until every search worker
        /// has finished and the queue is empty, sleeping on m_objQOptimizationEvent when there is
        /// nothing to take. Each span is read from the source, stripped of attachment and embedded
        /// headers, rebuilt into an .eml, mapped into a Mail, recorded in m_objAllMails and raised
        /// through eGetMail, with progress derived from the span's end offset.
        /// </summary>
        private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
        {
            m_uiSuccessMailCnt = 0;
            TORTEZA.MemoryMappedFiles.CFile pObjCFile = null;
            MboxMailInfo pObjMailInfo = null;
            Int64 lSrcFileLength = m_objHelperClass.GetFileSize();
            byte[] bytMailData = null;
            string strDestinationEML = string.Empty;
            ThreadParams objThreadParams1 = (ThreadParams)p_objThreadParam;
            int iPercent = -1;
            ArrayList oAttachmentList = null;
            ArrayList oEmbededFileList = null;
            string strTempFilePath = string.Empty;
            TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
            (objMailManip as TORTEZA.MessagingHelper.MailManipulator).eGetAttachment += (TORTEZA.MessagingHelper.AttachmentFound1)m_objMailManipulator_eGetAttachment;
            try
            {
                pObjCFile = new TORTEZA.MemoryMappedFiles.CFile(m_objHelperClass.GetSourceFilePath());
                if (pObjCFile == null)
                {
                    return;
                }
                if (!pObjCFile.OpenFile())
                {
                    return;
                }
                while ((AllThreadsCompleted() == false) || (m_objQMailObjToWrite.Count > 0))
                {
                    objMailManip.m_objMail = null;
                    bytMailData = null;
                    if (m_objQMailObjToWrite.Count <= 0)
                    {
                        // Wait, then Reset, so the next empty-queue check blocks again until a
                        // worker enqueues or finishes.
                        m_objQOptimizationEvent.WaitOne();
                        m_objQOptimizationEvent.Reset();
                    }
                    else
                    {
                        pObjMailInfo = (MboxMailInfo)(m_objQMailObjToWrite.Dequeue());
                        if (pObjMailInfo != null)
                        {
                            if (pObjMailInfo.m_lStartMailOffset < pObjMailInfo.m_lEndMailOffset)
                            {
                                if (pObjCFile.ReadData(out bytMailData, (ulong)pObjMailInfo.m_lStartMailOffset, (uint)pObjMailInfo.m_lSize))
                                {
                                    strDestinationEML = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + '_' + pObjMailInfo.m_lStartMailOffset + ".eml";
                                    try
                                    {
                                        #region Code added to remove Internal Attachments

                                        oAttachmentList = null;
                                        oEmbededFileList = null;
                                        GetAttachmentsPath(ref bytMailData, out oAttachmentList);
                                        GetEmbededContentNames(ref bytMailData, out oEmbededFileList);
                                        strTempFilePath = m_objHelperClass.CreateNewFileNameIfFileAlreadyExists(m_objHelperClass.m_strDestinationPath, "Temp_MBOX" + Guid.NewGuid().ToString(), ".eml");
                                        try
                                        {
                                            File.WriteAllBytes(strTempFilePath, bytMailData);
                                        }
                                        catch (Exception e)
                                        {
                                            m_objHelperClass.m_objLogFile.Error("While writting the file:File.WriteAllBytes"+e);
                                        }
                                        bytMailData = null;

                                        SaveEmlWithExternalAttachments(strTempFilePath, strDestinationEML, oAttachmentList, oEmbededFileList);
                                        
                                        #endregion

                                        objMailManip.m_objMail = new Mail();
                                        objMailManip.m_objMail.m_objMailID = new MailID();
                                        // Mail ID and generic ID are the reader GUID string
                                        // followed directly by the start offset in decimal;
                                        // GetAttachment later finds the mail by an attachment's
                                        // generic ID, which depends on this match.
                                        objMailManip.m_objMail.m_objMailID.m_strGenericID = objMailManip.m_objMail.m_objMailID.m_strMailID = m_ReaderGuid.ToString() + pObjMailInfo.m_lStartMailOffset.ToString();
                                        objMailManip.m_objMail.m_objMailID.m_objFolderID = m_objFolder.m_objFolderID;
                                        objMailManip.MailHeaderPropertiesMapping(strDestinationEML, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), m_oAttachFilter);

                                        objMailManip.m_objMail.m_strEMLFilePath = strDestinationEML;

                                        // The stored size is recomputed as end minus start, and
                                        // the .eml path is recorded so SaveEMLFile can reuse the
                                        // file or rebuild it from the same span.
                                        pObjMailInfo.SetProperties(objMailManip.m_objMail.m_objMailID, pObjMailInfo.m_lStartMailOffset, pObjMailInfo.m_lEndMailOffset, (pObjMailInfo.m_lEndMailOffset - pObjMailInfo.m_lStartMailOffset), strDestinationEML);
                                        // Hashtable.Add throws on a duplicate ID; the catch below
                                        // logs it and that mail is not raised.
                                        m_objAllMails.Add(objMailManip.m_objMail.m_objMailID.m_strMailID, pObjMailInfo);

                                        if (eGetMail != null)
                                        {
                                            // In enumeration mode the file is removed after the
                                            // properties were mapped, so subscribers receive the
                                            // Mail object only; this happens only when eGetMail
                                            // has subscribers.
                                            if(m_Mode == Mode.enumeration)
                                            {
                                                if (!string.IsNullOrEmpty(objMailManip.m_objMail.m_strEMLFilePath) && File.Exists(objMailManip.m_objMail.m_strEMLFilePath))
                                                {
                                                    File.Delete(objMailManip.m_objMail.m_strEMLFilePath);
                                                }
                                            }
                                            objMailManip.m_objMail.m_objIPMClassType = IPMClassType.Message;
                                            eGetMail(objMailManip.m_objMail);
                                            m_uiSuccessMailCnt++;
                                        }
                                        // The helper derives a percentage from the end offset;
                                        // negatives are clamped to 0 and only values up to 100
                                        // that exceed the last reported one are raised.
                                        iPercent = m_objHelperClass.CalculatePercentage(ref pObjMailInfo.m_lEndMailOffset);
                                        if (iPercent < 0)
                                        {
                                            iPercent = 0;
                                        }
                                        if ((iPercent <= 100) && (iPercent >= 0) && (m_iPercentage < iPercent))
                                        {
                                            m_iPercentage = iPercent;
                                            if (eGetPercentage != null)
                                            {
                                                eGetPercentage(m_iPercentage);
                                            }
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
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
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (pObjCFile != null)
                {
                    pObjCFile.Dispose();
                }
                objThreadParams1.m_doneEvent.Set();
                m_objQOptimizationEvent.Reset();
            }
        }
        private void ResetCountVariables()
        {
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
        }
        /// <summary>
        /// Full-scan worker behind GetMailList(MailID[]). For each requested ID it finds the
        /// MboxMailInfo, ensures the .eml through SaveEMLFile, maps its headers without an
        /// attachment filter and raises eGetMail. Every exit path sets the done event, because the
        /// caller blocks on it.
        /// </summary>
        private void ThreadProcGetMailList(object p_objGetMailListParams)
        {
            GetMailListParams oGetMailListParams = (GetMailListParams)p_objGetMailListParams;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetMailList()");
            if (m_bStopProcess == true)
            {
                oGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            if ((oGetMailListParams.m_objMailIds.Length <= 0) || (string.IsNullOrEmpty(strDestinationPath)))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                oGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                oGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                oGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                for (int lMailId = 0; lMailId < oGetMailListParams.m_objMailIds.Length; lMailId++)
                {
                    if (m_bStopProcess == true)
                    {
                        break;
                    }
                    if (eGetPercentage != null)
                    {
                        try
                        {
                            // Progress is the share of IDs started so far and is raised only
                            // strictly between 0 and 100; with four IDs the values are 0, 25, 50
                            // and 75, of which 25, 50 and 75 are raised.
                            m_iPercentage = ((lMailId * 100) / oGetMailListParams.m_objMailIds.Length);
                            if ((m_iPercentage > 0) && (m_iPercentage < 100))
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch (Exception exc)
                        {
                            m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                        }
                    }
                    try
                    {
                        MboxMailInfo oEntry;
                        oEntry = ((MboxMailInfo)(m_objAllMails[oGetMailListParams.m_objMailIds[lMailId].m_strMailID]));

                        if (oEntry == null)
                        {
                            continue;
                        }
                        if (this.SaveEMLFile(ref  strDestinationPath, ref oEntry))
                        {
                            TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                            objMailManip.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            objMailManip.m_objMail = new Mail();
                            objMailManip.m_objMail.m_strEMLFilePath = oEntry.m_strEmlPath;
                            objMailManip.m_objMail.m_objMailID = oEntry.m_objMail_ID;
                            objMailManip.MailHeaderPropertiesMapping(oEntry.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), null);

                            objMailManip.m_objMail.m_objIPMClassType = IPMClassType.Message;
                            // The count rises for each mapped mail even when nobody subscribes to
                            // eGetMail.
                            m_uiSuccessMailCnt++;
                            if (eGetMail != null)
                            {
                                eGetMail(objMailManip.m_objMail);
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oGetMailListParams.m_objThreadParam.m_doneEvent.Set();
            }
        }
        /// <summary>
        /// Full-scan worker behind GetFolderItems. It walks every entry of m_objAllMails and
        /// handles those whose mail ID carries the requested folder ID. Matching mails are rebuilt
        /// if needed, mapped with the request's attachment filter, optionally deleted from disk in
        /// enumeration mode, passed through the object filter and raised. Hashtable enumeration
        /// order is not insertion order, so mails do not arrive in file order.
        /// </summary>
        private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
        {
            GetFolderItemsParams oGetFolderItemsParams = (GetFolderItemsParams)p_objGetFolderItemsParams;
            MboxMailInfo oEntry = null;
            AttachFilterOptions oAttachFilterOptions = null;
            if (oGetFolderItemsParams.m_oGetParams != null)
            {
                oAttachFilterOptions = oGetFolderItemsParams.m_oGetParams.AttachFilter;
            }
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetMailList()");
            if (m_bStopProcess == true)
            {
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (oGetFolderItemsParams.m_objFolderId == null)
            {
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (oGetFolderItemsParams.m_objFolderId.m_strFolderID == null)
            {
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            if ((m_objAllMails.Count <= 0) || (string.IsNullOrEmpty(strDestinationPath)))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                int lMailId = 0;
                foreach (MboxMailInfo oEntry1 in m_objAllMails.Values)
                {
                    lMailId = 0;
                    oEntry = oEntry1;
                    if (m_bStopProcess == true)
                    {
                        break;
                    }
                    if (eGetPercentage != null)
                    {
                        try
                        {
                            m_iPercentage = ((lMailId * 100) / m_objAllMails.Count);
                            if ((m_iPercentage > 0) && (m_iPercentage < 100))
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch (Exception exc)
                        {
                            m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                        }
                    }
                    try
                    {
                        if ((oEntry != null) && (oEntry.m_objMail_ID.m_objFolderID.m_strFolderID.Equals(oGetFolderItemsParams.m_objFolderId.m_strFolderID)))
                        {
                            if ((oEntry.m_objMail_ID != null) && (this.SaveEMLFile(ref strDestinationPath, ref oEntry)))
                            {
                                TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                                objMailManip.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                                objMailManip.m_objMail = new Mail();
                                objMailManip.m_objMail.m_strEMLFilePath = oEntry.m_strEmlPath;
                                objMailManip.m_objMail.m_objMailID = oEntry.m_objMail_ID;
                                objMailManip.MailHeaderPropertiesMapping(oEntry.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), oAttachFilterOptions);

                                TORTEZA.SysReader2Helper.SysReader2CommanMethods obj = null;

                                if (oGetFolderItemsParams.m_oGetParams != null)
                                {
                                    try
                                    {
                                        // In enumeration mode the .eml is deleted after mapping,
                                        // so subscribers receive the Mail object without a file
                                        // behind it.
                                        if (oGetFolderItemsParams.m_oGetParams.EnumMode.Equals(Mode.enumeration))
                                        {
                                            if (File.Exists(objMailManip.m_objMail.m_strEMLFilePath))
                                            {
                                                File.Delete(objMailManip.m_objMail.m_strEMLFilePath);
                                            }
                                        }
                                        if ((oGetFolderItemsParams.m_oGetParams != null) && (oGetFolderItemsParams.m_oGetParams.ObjectFilter != null) && (oGetFolderItemsParams.m_oGetParams.ObjectFilter.bIsEmailFilter))
                                        {
                                            obj = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                            bool bret = true;
                                            // applyFilter clears bret to reject the mail; a
                                            // rejected mail is dropped by nulling it, which skips
                                            // the count and event below. Exceptions from the
                                            // filter are swallowed and the mail is kept.
                                            obj.applyFilter(ref bret, oGetFolderItemsParams.m_oGetParams, (object)(objMailManip.m_objMail), TORTEZA.SysReader2Helper.MailItemType.MailItem);
                                            obj = null;
                                            if (!bret)
                                            {
                                                objMailManip.m_objMail = null;
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                                if (objMailManip.m_objMail != null)
                                {
                                    objMailManip.m_objMail.m_objIPMClassType = IPMClassType.Message;
                                    m_uiSuccessMailCnt++;
                                    if (eGetMail != null)
                                    {
                                        eGetMail(objMailManip.m_objMail);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                    lMailId++;
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oEntry = null;
                oAttachFilterOptions = null;
                oGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
            }
        }
        /// <summary>
        /// Full-scan worker behind GetAttachmentsFromAttachmentIds. Each attachment ID's item
        /// generic ID keys the mail table, the parent mail's .eml is ensured through SaveEMLFile,
        /// and MailManipulator.GetAttachment extracts the attachment. It is raised and counted only
        /// when there is a subscriber. An ID whose mail is not in the table makes the lookup yield
        /// null; the exception that follows is logged and that ID is skipped.
        /// </summary>
        private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
        {
            GetAttachmentsFromIdsParams oGetAttachmentsFromIdsParams = (GetAttachmentsFromIdsParams)p_objGetAttachmentsFromIdsParams;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetMailsFromMailIds()");
            if (m_bStopProcess == true)
            {
                oGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            if ((oGetAttachmentsFromIdsParams.m_objAttachmentIds.Length <= 0) || (string.IsNullOrEmpty(strDestinationPath)))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                oGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                oGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                oGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            MboxMailInfo oEntry = null;
            AttachmentID objAttachmentId = null;
            Attachment objAttachment = null;
            try
            {
                for (int lAttachmentId = 0; lAttachmentId < oGetAttachmentsFromIdsParams.m_objAttachmentIds.Length; lAttachmentId++)
                {
                    if (m_bStopProcess == true)
                    {
                        break;
                    }
                    if (eGetPercentage != null)
                    {
                        try
                        {
                            m_iPercentage = ((lAttachmentId * 100) / oGetAttachmentsFromIdsParams.m_objAttachmentIds.Length);
                            if ((m_iPercentage > 0) && (m_iPercentage < 100))
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch (Exception exc)
                        {
                            m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                        }
                    }
                    try
                    {
                        oEntry = ((MboxMailInfo)(m_objAllMails[oGetAttachmentsFromIdsParams.m_objAttachmentIds[lAttachmentId].m_objItemID.m_strGenericID]));
                        objAttachmentId = oGetAttachmentsFromIdsParams.m_objAttachmentIds[lAttachmentId];
                        if (this.SaveEMLFile(ref strDestinationPath, ref oEntry))
                        {
                            TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                            objMailManip.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            objAttachment = objMailManip.GetAttachment(oEntry.m_strEmlPath, objAttachmentId, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());
                            if ((objAttachment != null) && (this.eGetAttachment != null))
                            {
                                eGetAttachment(objAttachment);
                                m_uiSuccessAttachmentCnt++;
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        #endregion

        # region Public Methods
        /// <summary>
        /// Clears the stop flag so that a later scan or fetch can run after StopProcess.
        /// </summary>
        public void Reset()
        {
            m_bStopProcess = false;
        }

        /// <summary>
        /// Walks one level of the folder index file and recurses into subfolders. Each line is
        /// split on commas: the first field is the display name, the second the file or directory
        /// name. Each folder gets a new GUID ID, a FolderObject holding its directory and file
        /// name, and an eGetFolder event. A second field containing fol in any case names a
        /// subdirectory that is scanned the same way, with this folder as parent.
        /// </summary>
        void FindEudoraFolders(string p_sFilePath, string p_oParentFolderId, string p_sParentFolderPath)
        {
            StreamReader oFileStream = null;
            string sFileData = null;
            string[] sFoldersAndMailboxes = null;
            TORTEZA.SysMessagingItems.Folder oLocalFolder1 = null;
            TORTEZA.SysMessagingItems.FolderID oLocalFolderId1 = null;
            string szLocalFolderId = null;
            string szLocalTempFolderPath = null;
            string sParentFolderPath = null;

            try
            {
                if(!Directory.Exists(p_sFilePath)){ return; }
                if(!File.Exists(Path.Combine(p_sFilePath, "descmap.pce"))) { return; }  
              
                oFileStream = new StreamReader(Path.Combine(p_sFilePath, "descmap.pce"));
                while ((sFileData = oFileStream.ReadLine()) != null)
                {
                    FolderObject oFolderObject = null;
                    sFoldersAndMailboxes = sFileData.Split(',');

                    Guid oGuidLocal = Guid.NewGuid();
                    szLocalFolderId = oGuidLocal.ToString();
                    oLocalFolderId1 = new FolderID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, szLocalFolderId);
                    oLocalFolder1 = new Folder(oLocalFolderId1, m_objMailbox.m_strMailboxName, p_oParentFolderId, sFoldersAndMailboxes[0]);
                    oLocalFolder1.m_FolderType = FolderType.normal_folder;

                    szLocalTempFolderPath = p_sParentFolderPath + "\\" + sFoldersAndMailboxes[0];
                    // At the top level the parent path is null, so the joined path starts with a
                    // backslash; Replace removes every backslash, which at that level is the
                    // single leading one, turning \Inbox into Inbox.
                    if (szLocalTempFolderPath.StartsWith("\\"))
                    {
                        szLocalTempFolderPath = szLocalTempFolderPath.Replace("\\", "");
                    }
                    sParentFolderPath = szLocalTempFolderPath;
                    // Stored path has the form two backslashes, mailbox name, backslash, relative
                    // path, backslash; for mailbox M and relative path Work\Projects it is
                    // \\M\Work\Projects\.
                    szLocalTempFolderPath = @"\\" + m_objMailbox.m_strMailboxName + @"\" + szLocalTempFolderPath + @"\";
                    oLocalFolder1.m_folderPath = szLocalTempFolderPath;

                    #region "Adding folder Properties in CMailOut object"

                    // A line with fewer than two fields throws here or above; the catch logs it
                    // and the rest of that index file is not read.
                    oFolderObject = new FolderObject(oLocalFolder1, p_sFilePath, sFoldersAndMailboxes[1]);
                    m_objFolderList.Add(oLocalFolderId1.m_strFolderID, oFolderObject);
                    if (eGetFolder != null)
                    {
                        eGetFolder(oLocalFolder1);
                    }

                    #endregion

                    if (sFoldersAndMailboxes[1].ToLower().Contains("fol"))
                    {
                        FindEudoraFolders(p_sFilePath + "\\" + sFoldersAndMailboxes[1], oLocalFolderId1.m_strFolderID, sParentFolderPath);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [GetFolderList()] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oFileStream = null;
            }
        }
        /// <summary>
        /// Registers the contact folders for a quick scan. A root contact folder named Eudora
        /// Nicknames is created under the mailbox with the source directory as its path; each .toc
        /// file in the Nickname subdirectory then becomes a child contact folder named after the
        /// file. ReadContactTocFile later maps the root name to NNdbase.TOC in the source directory
        /// and each child to its own .toc in the Nickname directory.
        /// </summary>
        private void getContactFolder()
        {
            #region Declaration

            TORTEZA.SysMessagingItems.Folder objFolder = null;
            TORTEZA.SysMessagingItems.Folder oLocalFolder1 = null;
            TORTEZA.SysMessagingItems.FolderID oLocalFolderId = null;
            string m_strFolderID = null;
            string szFolderPath = null;
            FolderObject oFolderObject = null;
            string sEudoraBasePath = null;
            string[] sAllTocFiles = null;

            #endregion

            try
            {
                #region Setting Nickname Folder

                Guid oGuidLocal = Guid.NewGuid();
                m_strFolderID = oGuidLocal.ToString();

                oLocalFolderId = new FolderID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, m_strFolderID);
                objFolder = new Folder(oLocalFolderId, m_objMailbox.m_strMailboxName, m_objMailbox.m_objMailboxID.m_strMailboxID, "Eudora Nicknames");

                szFolderPath = "Eudora Nicknames";
                szFolderPath = @"\\" + m_objMailbox.m_strMailboxName + @"\" + szFolderPath + @"\";

                objFolder.m_folderPath = szFolderPath;
                objFolder.m_FolderType = FolderType.eudora_contact;
               
                oFolderObject = new FolderObject(objFolder, m_strSrcFilePath, null);

                m_objFolderList.Add(oLocalFolderId.m_strFolderID, oFolderObject);
                if (eGetFolder != null)
                {
                    eGetFolder(objFolder);
                }
                
                #endregion

                sEudoraBasePath = m_strSrcFilePath + @"\Nickname";
                if (Directory.Exists(sEudoraBasePath))
                {
                    sAllTocFiles = Directory.GetFiles(sEudoraBasePath, "*.toc");
                    foreach (string sFilePath in sAllTocFiles)
                    {
                        if (m_bStopProcess == true)
                        {
                            break;
                        }
                        m_strFolderID = null;

                        Guid oGuid1 = Guid.NewGuid();
                        m_strFolderID = oGuid1.ToString();

                        oLocalFolderId = new FolderID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, m_strFolderID);

                        oLocalFolder1 = new Folder(oLocalFolderId, m_objMailbox.m_strMailboxName, objFolder.m_objFolderID.m_strFolderID, Path.GetFileNameWithoutExtension(sFilePath));
                        szFolderPath = null;
                        szFolderPath = "Eudora Nicknames" + "\\" + Path.GetFileNameWithoutExtension(sFilePath);
                        szFolderPath = @"\\" + m_objMailbox.m_strMailboxName + @"\" + szFolderPath + @"\";
                        oLocalFolder1.m_folderPath = szFolderPath;
                        oLocalFolder1.m_FolderType = FolderType.eudora_contact;
                        oFolderObject = null;
                        oFolderObject = new FolderObject(oLocalFolder1, sEudoraBasePath, null);
                        m_objFolderList.Add(oLocalFolderId.m_strFolderID, oFolderObject);
                        if (eGetFolder != null)
                        {
                            eGetFolder(oLocalFolder1);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [GetFolderList()] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                objFolder = null;
                oLocalFolder1 = null;
                oLocalFolderId = null;
                m_strFolderID = null;
                szFolderPath = null;
                oFolderObject = null;
                sEudoraBasePath = null;
                sAllTocFiles = null;
            }
        }
        /// <summary>
        /// Quick-scan folder discovery: requires the source directory and the folder index file at
        /// its root, then registers mail folders recursively followed by the contact folders. Only
        /// an exception thrown here gives false, since both callees catch their own.
        /// </summary>
        private bool GetFolderList()
        {
            try
            {
                if (!Directory.Exists(m_strSrcFilePath))
                    return false;
              
                if (!File.Exists(Path.Combine(m_strSrcFilePath, "descmap.pce")))
                    return false;  
                
                FindEudoraFolders(m_strSrcFilePath, m_objMailbox.m_objMailboxID.m_strMailboxID, null);
                
                getContactFolder();
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [GetFolderList()] " + exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Creates the quick-scan mailbox with a fixed name and fresh IDs and raises eGetMailbox;
        /// it returns true in every case.
        /// </summary>
        private bool QuickScanMailbox()
        {
            #region Create Mailbox
            
            m_objMailbox = new Mailbox();
            
            m_objMailbox.m_objMailboxID = new MailboxID();
            m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
            m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
            m_objMailbox.m_strMailboxName ="Eudora";
            
            #endregion

            #region Raising GetMailBox Event
     
            if (eGetMailbox != null)
            {
                eGetMailbox(m_objMailbox);
            } 
      
            #endregion
            
            return true;
        }
        /// <summary>
        /// Quick scan only registers the mailbox and folders; no TOC or mail data is read until
        /// GetFolderItems. An exception is swallowed and still yields true.
        /// </summary>
        private bool QuickScan(ScanParams p_objScanParams)
        {
            try
            {
                if (!QuickScanMailbox())
                {
                    return false;
                }
                if (!GetFolderList())
                {
                    return false;
                }               
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Entry point for scanning. The scan type, attachment filter and mode are stored for later
        /// calls. A quick scan resets the folder tables and enumerates folders only. A full scan
        /// raises the mailbox and folder events, divides the source file among search workers,
        /// starts one writer thread, waits for all of them and finally reports 100 percent. It
        /// returns false when the mailbox, folder or file size cannot be established.
        /// </summary>
        public bool Scan(ScanParams p_objScanParams)
        {
            #region Logging
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> Scan()");
            #endregion
            m_objScanType = p_objScanParams.m_objScanType;
            if (p_objScanParams.m_objGetParams != null)
            {
                m_oAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
            }
            m_Mode = p_objScanParams.m_objMode;
            if (p_objScanParams.m_objScanType.Equals(ScanType.quick_scan))
            {
                m_objFolderList = new LeafNodeDictionary<string, FolderObject>();
                m_objScannedFolderList = new LeafNodeDictionary<string, OrderedDictionary>();
                return QuickScan(p_objScanParams);
            }
            #region To Raise Mailbox Found Event
            if (!RaiseMailBoxFoundEvent())
            {
                return false;
            }
            #endregion

            #region To Raise Folder Found Event
            if (!RaiseFolderFoundEvent())
            {
                return false;
            }
            #endregion

            #region To Get the total File size
            Int64 lTotalFileSize = m_objHelperClass.GetFileSize();
            if (lTotalFileSize <= 0)
            {
                return false;
            }
            #endregion

            #region Adjusting for Single Thread
            if (p_objScanParams.m_iNumOfThreadsInPool <= 0)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            // Files of 1 MiB or less are scanned by one worker, matching the size of a single
            // read.
            if (1048576L >= lTotalFileSize)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            #endregion

            #region To Prepare the MBOX Entries

            m_objQOptimizationEvent = new ManualResetEvent(false);
            Int64 iChunk = 0,iChunkSum = 0;
            ThreadParams objThreadParams1;
            try
            {
                // Integer division: with 10,000,001 bytes and 4 workers each range is 2,500,000
                // bytes, and the final byte lies after the last range, reached only by that
                // worker's tail pass. Fewer ranges than workers cannot occur because the thread
                // count was forced to at least 1.
                iChunk = lTotalFileSize / p_objScanParams.m_iNumOfThreadsInPool;
                iChunkSum = (Int64)0;
                m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
            
                for (int i = 0; i < p_objScanParams.m_iNumOfThreadsInPool; i++)
                {
                    m_objThreadParams[i] = new ThreadParams();
                    m_objThreadParams[i].m_iThreadContext = i;
                    m_objThreadParams[i].m_lTotalFileSize = lTotalFileSize;
                    m_objThreadParams[i].m_lStartChunk = iChunkSum;
                    m_objThreadParams[i].m_lEndChunk = iChunkSum + iChunk;
                    m_objThreadParams[i].m_doneEvent = new ManualResetEvent(false);
                    // Workers run on the thread pool; each receives its own ThreadParams so the
                    // offsets and done event are not shared.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadProcSearchMails), m_objThreadParams[i]);
                    iChunkSum += iChunk;
                }
                objThreadParams1 = new ThreadParams();
                objThreadParams1.m_doneEvent = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(new WaitCallback(this.ThreadProcWriteAllMailsInQ), objThreadParams1);
                // The workers are awaited first, then the writer, which keeps draining the queue
                // until it sees every worker finished and the queue empty.
                foreach (ThreadParams item in m_objThreadParams)
                {
                    item.m_doneEvent.WaitOne();
                }
                objThreadParams1.m_doneEvent.WaitOne();
                #region To Set Progress to 100
                if (eGetPercentage != null)
                {
                    eGetPercentage(100);
                }
                #endregion
                return true;

            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            finally
            {
                GC.Collect();
            }
            #endregion
        }
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }
        /// <summary>
        /// Sets the stop flag directly, either requesting a stop or clearing one.
        /// </summary>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> SetProcessFlag()");
            m_bStopProcess = p_bStopProcess;
        }
        /// <summary>
        /// Requests a stop; false means a stop was already pending.
        /// </summary>
        public bool StopProcess()
        {
            #region Logging
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> StopProcess()");
            #endregion
            if (m_bStopProcess == true)
            {
                return false;
            }
            m_bStopProcess = true;
            return true;
        }

        /// <summary>
        /// Shared core of both GetMail overloads. A quick scan is routed to ProcessMail without
        /// filters. A full scan clears eGetAttachment, finds the MboxMailInfo by mail ID, ensures
        /// the .eml through SaveEMLFile and maps it with the attachment filter. Any missing input
        /// or failure yields null.
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail ProcessMAIL(MailID p_objMailId, GetParams p_oGetParams)
        {
            AttachFilterOptions oAttachFilterOptions = null;
            if (m_objScanType.Equals(ScanType.quick_scan))
            {
                return this.ProcessMail(p_objMailId);
            }
            if (p_oGetParams != null)
            {
                oAttachFilterOptions = p_oGetParams.AttachFilter;
            }
            // Clearing the event means the attachment objects the mapping produces are not raised
            // during a single-mail fetch; both callers save the subscriber list before this call
            // and put it back afterwards.
            eGetAttachment = null;
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetMail()");
            #region "Local Variables"
            string strDestinationPath = m_objHelperClass.GetDestinationPath();

            if (string.IsNullOrEmpty(p_objMailId.m_strMailID))
            {
                return null;
            }
            if (string.IsNullOrEmpty(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("input cannot be NULL !!!");
                return null;
            }
            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                return null;
            }
            MboxMailInfo oEntry = ((MboxMailInfo)(m_objAllMails[p_objMailId.m_strMailID]));
            if (oEntry == null)
            {
                return null;
            }
            #endregion
            try
            {
                if (this.SaveEMLFile(ref strDestinationPath, ref oEntry))
                {
                    TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                    objMailManip.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    objMailManip.m_objMail = new Mail();
                    objMailManip.m_objMail.m_strEMLFilePath = oEntry.m_strEmlPath;
                    objMailManip.m_objMail.m_objMailID = oEntry.m_objMail_ID;
                    objMailManip.m_objMail.m_strFolderPath = m_objFolder.m_folderPath;

                    objMailManip.MailHeaderPropertiesMapping(oEntry.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), oAttachFilterOptions);

                    objMailManip.m_objMail.m_objIPMClassType = IPMClassType.Message;
                    return objMailManip.m_objMail;
                }
                return null;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Delegates are immutable, so keeping the reference preserves the subscriber list that
        /// ProcessMAIL clears, and it is restored once the mail has been built.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail GetMail(MailID p_objMailId)
        {
            AttachmentFound oAttachmentHandlers = eGetAttachment;
            TORTEZA.SysMessagingItems.Mail oMail = ProcessMAIL(p_objMailId, null);
            eGetAttachment = oAttachmentHandlers;
            return oMail;
        }
        /// <summary>
        /// Returns one attachment of a full-scan mail. The mail is found through the attachment's
        /// item generic ID, which the writer set equal to the mail ID; its .eml is ensured and
        /// MailManipulator extracts the attachment. Subscribers are detached during the call so the
        /// attachment is returned instead of raised, and the finally block restores them even on
        /// failure.
        /// </summary>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {
            m_objHelperClass.m_objLogFile.Info("EudoraMailAnalyser -> GetAttachment()");
            #region Local Variables
            if (string.IsNullOrEmpty(p_objAttachmentId.m_strAttachmentID))
            {
                return null;
            }
            if (m_objAllMails.Count <= 0)
            {
                return null;
            }
            MboxMailInfo oEntry = ((MboxMailInfo)(m_objAllMails[(string)p_objAttachmentId.m_objItemID.m_strGenericID]));
            if (oEntry == null)
            {
                return null;
            }
            if(m_objHelperClass == null)
            {
                return null;
            }
            string strDestinationPath = m_strDestFolderPath;
            #endregion
            #region Resetting Event Handlers
            AttachmentFound oAttachmentHandlers = eGetAttachment;
            eGetAttachment = null; 
            #endregion
            try
            {
                if (this.SaveEMLFile(ref strDestinationPath, ref oEntry))
                {
                    TORTEZA.MessagingHelper.MailManipulator objMailManip = new TORTEZA.MessagingHelper.MailManipulator();
                    objMailManip.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    return objMailManip.GetAttachment(oEntry.m_strEmlPath, p_objAttachmentId,m_objFolder.m_folderPath,m_objHelperClass.GetDestinationPath());
                }
                return null;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return null;
            }
            finally
            {
                eGetAttachment = oAttachmentHandlers;
            }
        }
    
        /// <summary>
        /// Fetches the listed mails and raises eGetMail for each. A quick scan does this on the
        /// calling thread and counts only when eGetMail has subscribers. A full scan copies the
        /// IDs, runs ThreadProcGetMailList on a new thread, blocks until it signals done, and
        /// returns the count that thread built after ResetCountVariables.
        /// </summary>
        public uint GetMailList(MailID[] p_objMailIds)
        {
            uint iSuccessMailCnt = 0;
            ResetCountVariables();
            if (m_objScanType.Equals(ScanType.quick_scan))
            {
                foreach (MailID p_objMailId in p_objMailIds)
                {
                    Mail objMail = this.GetMail(p_objMailId);
                    if (objMail != null)
                    {
                        if (eGetMail != null)
                        {
                            iSuccessMailCnt++;

                            eGetMail(objMail);
                        }
                    }
                }
                return iSuccessMailCnt;
            }
            GetMailListParams oGetMailListParams = new GetMailListParams();
            ThreadParams oThreadPara1 = new ThreadParams();
            oThreadPara1.m_doneEvent = new ManualResetEvent(false);
            oGetMailListParams.m_objThreadParam = oThreadPara1;
            oGetMailListParams.m_objMailIds = new MailID[p_objMailIds.Length];
            p_objMailIds.CopyTo(oGetMailListParams.m_objMailIds, 0);
            Thread th1 = new Thread(new ParameterizedThreadStart(ThreadProcGetMailList));
            th1.Start(oGetMailListParams);
            oThreadPara1.m_doneEvent.WaitOne();
            return m_uiSuccessMailCnt;
        }
        /// <summary>
        /// Handles one quick-scan message entry. The raw record is pinned and marshalled into
        /// MSGEntry, which gives the mail's offset and size in the .mbx file. If the folder was
        /// already scanned, the mail ID at position m_iEntryIndex is reused so IDs stay stable
        /// between reads; otherwise a new GUID ID is made and a MessageOffset is added to
        /// p_oMailList. The mail is read at once and raised.
        /// </summary>
        private void MessageEntry(byte[] p_oData, FolderID p_objFolderId, string p_sFolderPath, string p_sFolderName, ref OrderedDictionary p_oMailList)
        {
            MSGEntry oMsgEntry;
            TORTEZA.SysMessagingItems.Mail oMail = null;
            MailID oLocalMailId = null;
            string szLocalGuid = null;
            MessageOffset oMessageOffset = null;

            try
            {
                // Pinning keeps the garbage collector from moving the array while PtrToStructure
                // reads through its address; the handle is freed as soon as the structure has been
                // copied.
                GCHandle stuffHandle = GCHandle.Alloc(p_oData, GCHandleType.Pinned);
                object o = Marshal.PtrToStructure(stuffHandle.AddrOfPinnedObject(), typeof(MSGEntry));
                stuffHandle.Free();
                oMsgEntry = (MSGEntry)o;

                if(m_objScannedFolderList.ContainsKey(p_objFolderId.m_strFolderID))
                {
                    MessageOffset oOffset = (MessageOffset)m_objScannedFolderList[p_objFolderId.m_strFolderID][(int)m_iEntryIndex];
                    oLocalMailId = oOffset.mailId;
                }
                else
                {
                    szLocalGuid = Guid.NewGuid().ToString();
                    oLocalMailId = new MailID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, p_objFolderId.m_strFolderID, szLocalGuid);
                }

                oMail = ReadMailFromMBX(oLocalMailId, p_sFolderPath, p_sFolderName, oMsgEntry.MBXOffset, oMsgEntry.MSGSize);

                oMessageOffset = new MessageOffset(oLocalMailId, oMsgEntry.MBXOffset, oMsgEntry.MSGSize,p_sFolderPath,p_sFolderName);

                if (!m_objScannedFolderList.ContainsKey(p_objFolderId.m_strFolderID))
                {
                    p_oMailList.Add(oLocalMailId.m_strMailID, oMessageOffset);
                }
                if (eGetMail != null)
                {
                    eGetMail(oMail);
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ReadTOCFile] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oMail = null;
                oLocalMailId = null;
                szLocalGuid = null;
                oMessageOffset = null;
            }
        }
        /// <summary>
        /// Slices p_oData into consecutive fixed-size message records and hands each to
        /// MessageEntry. Each record's bytes are cleared in the source after copying, and
        /// m_iEntryIndex is advanced before each record so it matches that record's position in the
        /// folder. If the data is shorter than the count implies, Array.Copy throws and the
        /// remaining entries are skipped.
        /// </summary>
        private void ProcessEntry(byte[] p_oData, int p_iNumEntry, FolderID p_objFolderId, string p_sFolderPath, string p_sFolderName, ref OrderedDictionary p_oMailList)
        {
            byte[] btMsgEntry = null;
            int iStrIndex = 0;
            try
            {
                for (int i = 0; i < p_iNumEntry; i++)
                {
                    if (m_bStopProcess == true)
                    {
                        break;
                    }
                    m_iEntryIndex++;
                    btMsgEntry = new byte[MSG_ENTRY_SIZE];

                    Array.Copy(p_oData, iStrIndex, btMsgEntry, 0, MSG_ENTRY_SIZE);
                    Array.Clear(p_oData, iStrIndex, MSG_ENTRY_SIZE);
                    iStrIndex = iStrIndex + MSG_ENTRY_SIZE;
                    this.MessageEntry(btMsgEntry, p_objFolderId, p_sFolderPath, p_sFolderName, ref p_oMailList);
                    btMsgEntry = null;
                }
                
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ReadTOCFile] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally 
            {
                btMsgEntry = null;
            }
        }
        /// <summary>
        /// Reads a quick-scan mail folder's TOC file. A name containing .mbx is mapped to the same
        /// name with .TOC, compared case-sensitively. The fixed header is marshalled into
        /// TocFileHeader, and the entries are processed in two reads: NumMsgs / 2 records right
        /// after the header, then the rest of the file. With NumMsgs 5 the first read takes 2
        /// records at offset 104 and the second starts at 540 for the other 3.
        /// </summary>
        private void ReadTOCFile(FolderID p_objFolderId, string p_sFolderPath, string p_sFolderName)
        {
            TORTEZA.MemoryMappedFiles.CFile objCFile = null;
            byte[] btHeader = null;
            System.IO.FileInfo objFileInfo = null;
            int iStrIndex = 0;
            TocFileHeader oTocHeader ;
            int iMailNum = 0;
            string sFileName;
            string sTocFile = null;
            OrderedDictionary oMailList = null;

            try
            {
                m_iEntryIndex = -1;
                if (p_sFolderName.Contains(".mbx"))
                {
                    sFileName = p_sFolderName.Replace(".mbx", ".TOC");
                }
                else
                {
                    sFileName = p_sFolderName;
                }

                sTocFile = Path.Combine(p_sFolderPath, sFileName);
                if (!File.Exists(sTocFile))
                {
                    return;
                }
                objCFile = new TORTEZA.MemoryMappedFiles.CFile(sTocFile);
                objFileInfo = new FileInfo(sTocFile);
                if (!objCFile.OpenFile())
                {
                    return;
                }
                objCFile.ReadData(out btHeader, (ulong)iStrIndex, (uint)TOC_HEADER_SIZE);
                iStrIndex += TOC_HEADER_SIZE;

                GCHandle stuffHandle = GCHandle.Alloc(btHeader, GCHandleType.Pinned);
                object o = Marshal.PtrToStructure(stuffHandle.AddrOfPinnedObject(), typeof(TocFileHeader));
                stuffHandle.Free();
                btHeader = null;
                oTocHeader = (TocFileHeader)o;
             
                oMailList = new OrderedDictionary();
                if (oTocHeader.NumMsgs > 0)
                {
                    int bufferLength = (int)objFileInfo.Length - TOC_HEADER_SIZE;
                    iMailNum = oTocHeader.NumMsgs / 2;
                    int iMSG_size = iMailNum * MSG_ENTRY_SIZE;

                    objCFile.ReadData(out btHeader, (ulong)iStrIndex, (uint)iMSG_size);
                    this.ProcessEntry(btHeader, iMailNum, p_objFolderId, p_sFolderPath, p_sFolderName, ref oMailList);
                    btHeader = null;
                    objCFile.ReadData(out btHeader, (ulong)(iMSG_size + TOC_HEADER_SIZE), (uint)(bufferLength - iMSG_size));
                    this.ProcessEntry(btHeader, (oTocHeader.NumMsgs - iMailNum), p_objFolderId, p_sFolderPath, p_sFolderName, ref oMailList);
                }
                // The folder's ID table is stored only after the first read, so later reads reuse
                // those IDs by position instead of making new ones.
                if (!m_objScannedFolderList.ContainsKey(p_objFolderId.m_strFolderID))
                {
                    m_objScannedFolderList.Add(p_objFolderId.m_strFolderID, oMailList);
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ReadTOCFile] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (objCFile != null)
                {
                    objCFile.Dispose();
                }
                objCFile = null;
                btHeader = null;
                objFileInfo = null;
                sTocFile = null;
            }
        }

        /// <summary>
        /// Reads a line of text starting at p_iIndex and decodes it as UTF-8 into p_sAliasName,
        /// leaving p_iIndex just past the two-byte line break. Bytes spelling Bob followed by CR LF
        /// give Bob and advance the index by 5. If no line break is found before the end, the alias
        /// keeps its previous value.
        /// </summary>
        private void getAliasName(byte[] p_oData, ref int p_iIndex, ref string p_sAliasName)
        {
            byte[] btMsgEntry = null;
            int iCtr = 0;
            int iStrIndex = 0;
            try
            {
                iStrIndex = p_iIndex;
                while (p_iIndex < p_oData.Length)
                {
                    if ((p_oData[p_iIndex] != 13) && (p_oData[p_iIndex + 1] != 10))
                    {
                        iCtr++;
                        p_iIndex++;
                    }
                    else
                    {
                        p_iIndex += 2;
                        btMsgEntry = new byte[iCtr];
                        Array.Copy(p_oData, iStrIndex, btMsgEntry, 0, iCtr);

                        p_sAliasName = System.Text.Encoding.UTF8.GetString(btMsgEntry);
                        btMsgEntry = null;
                        break;
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[getAliasName] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                btMsgEntry = null;
            }
        }
        /// <summary>
        /// Handles one quick-scan contact record. The 16-byte record is pinned and marshalled into
        /// ContactEntry, which locates the contact's text in the folder's .txt file. An existing ID
        /// is reused by position for a folder scanned before; otherwise a new GUID ID is created
        /// and a ContactOffset recorded. ProcessContact builds the contact, the alias becomes its
        /// nickname, and eventContactFound is raised.
        /// </summary>
        private void ContactEntry(string f_sFolderId,byte[] p_oData, string p_sAliasName, string p_sFolderPath, string p_sFolderName,ref OrderedDictionary p_oContactList)
        {
            ContactEntry oContEntry;
            TORTEZA.SysMessagingItems.ContactItem oContact = null;
            TORTEZA.SysMessagingItems.ContactID oLocalContId = null;
            string szLocalGuid = null;
            ContactOffset oContactOffset = null;

            try
            {
                GCHandle stuffHandle = GCHandle.Alloc(p_oData, GCHandleType.Pinned);
                object o = Marshal.PtrToStructure(stuffHandle.AddrOfPinnedObject(), typeof(ContactEntry));
                stuffHandle.Free();
                oContEntry = (ContactEntry)o;

                if (m_objScannedFolderList.ContainsKey(f_sFolderId))
                {
                    ContactOffset oCont = (ContactOffset)m_objScannedFolderList[f_sFolderId][(int)m_iEntryIndex];
                    oLocalContId = oCont.ContactId;
                    oCont = null;
                }
                else
                {
                    szLocalGuid = Guid.NewGuid().ToString();
                    oLocalContId = new ContactID(m_objMailbox.m_objMailboxID.m_strReaderID, m_objMailbox.m_objMailboxID.m_strMailboxID, f_sFolderId, szLocalGuid);
                }
                oContact = ProcessContact(oLocalContId,p_sFolderPath,p_sFolderName,oContEntry);
                oContact.Contact_ID = oLocalContId;
                oContact.m_objIPMClassType = IPMClassType.Contact;
                oContact.NickName=p_sAliasName;

                oContactOffset = new ContactOffset(oContEntry,p_sFolderPath,p_sFolderName,oLocalContId);

                if (!m_objScannedFolderList.ContainsKey(f_sFolderId))
                {
                    p_oContactList.Add(oLocalContId.strContactID,oContactOffset);
                }
                               
                if (eventContactFound != null)
                {
                    eventContactFound(oContact);
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ContactEntry] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oContact = null;
                oLocalContId = null;
                szLocalGuid = null;
            }
        }
        /// <summary>
        /// Reads a contact folder's TOC file: NNdbase.TOC for the root folder, otherwise the folder
        /// name plus .TOC. The whole file is loaded, two leading bytes are skipped, and then each
        /// alias line terminated by CR LF is followed by one 16-byte record. For example alias
        /// bytes at 2 to 6 place the record at 7 to 22 and the next alias at 23. The folder's ID
        /// table is stored after the first read only.
        /// </summary>
        private void ReadContactTocFile(FolderID p_objFolderId, string p_sFolderPath, string p_sFolderName)
        {
            TORTEZA.MemoryMappedFiles.CFile objCFile = null;
            byte[] btHeader = null;
            string sTocFile = null;
            System.IO.FileInfo objFileInfo = null;
            string sAliasName = null;
            int iStrIndex = 0;
            byte[] btTemp = null;
            OrderedDictionary oContactList = null;

            try
            {
                m_iEntryIndex = -1;
                if (p_sFolderName.Equals("Eudora Nicknames"))
                {
                    sTocFile = Path.Combine(p_sFolderPath , "NNdbase.TOC");
                }
                else 
                {
                    sTocFile = Path.Combine(p_sFolderPath , p_sFolderName + ".TOC");
                }
                
                objCFile = new TORTEZA.MemoryMappedFiles.CFile(sTocFile);
                objFileInfo = new FileInfo(sTocFile);
                
                if (!objCFile.OpenFile())
                {
                    return;
                }
                
                if (objCFile.ReadData(out btHeader, 0, (uint)objFileInfo.Length))
                {
                    oContactList = new OrderedDictionary();
                    iStrIndex = 2; // 2 bytes to skip left at the beginning of TOC Nickname File.
                    while (iStrIndex < objFileInfo.Length)
                    {
                        if (m_bStopProcess == true)
                        {
                            break;
                        }
                        this.getAliasName(btHeader, ref iStrIndex, ref sAliasName);

                        btTemp = null;
                        btTemp = new byte[CONTACT_ENTRY_SIZE];
                        Array.Copy(btHeader, iStrIndex, btTemp, 0, CONTACT_ENTRY_SIZE);
                        iStrIndex += CONTACT_ENTRY_SIZE;
                        m_iEntryIndex++;
                        this.ContactEntry(p_objFolderId.m_strFolderID, btTemp,sAliasName, p_sFolderPath, p_sFolderName, ref oContactList);
                    }
                    if (!m_objScannedFolderList.ContainsKey(p_objFolderId.m_strFolderID))
                    {
                        m_objScannedFolderList.Add(p_objFolderId.m_strFolderID, oContactList);
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[ReadContactTocFile] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (objCFile != null)
                {
                    objCFile.Dispose();
                }
                objCFile = null;
                btHeader = null;
                sTocFile = null;
                objFileInfo = null;
                sAliasName = null;
                btTemp = null;
            }
        }

        /// <summary>
        /// Builds a contact from the folder's text file, NNdbase.txt for the root folder or the
        /// folder name plus .txt. Address_Length bytes at Address_Offset hold the e-mail addresses,
        /// decoded as UTF-8 and split on commas. A Note_Offset of -1 means there is no note;
        /// otherwise the note bytes are parsed into the other fields. A missing or unopenable file
        /// yields null.
        /// </summary>
        private TORTEZA.SysMessagingItems.ContactItem ProcessContact(TORTEZA.SysMessagingItems.ContactID p_objContactID,string p_sFolderPath,string p_sFolderName, ContactEntry p_oContactEntry)
        {
            TORTEZA.SysMessagingItems.ContactItem objContact = null;
            TORTEZA.MemoryMappedFiles.CFile objCFile = null;
            byte[] btData = null;
            string sTxtFile = null,sEmailAdd = null;
            try
            {

                if (p_sFolderName.Equals("Eudora Nicknames"))
                {
                    sTxtFile = Path.Combine(p_sFolderPath , "NNdbase.txt");
                }
                else 
                {
                    sTxtFile = Path.Combine(p_sFolderPath , p_sFolderName + ".txt");
                }

                if(!File.Exists(sTxtFile))
                {
                    return null;
                }
                objCFile = new TORTEZA.MemoryMappedFiles.CFile(sTxtFile);

                if (!objCFile.OpenFile())
                {
                    return null;
                }

                objContact = new ContactItem();
                objContact.Contact_ID = p_objContactID;
                objContact.m_objIPMClassType = IPMClassType.Contact;
               
                // Reading Email Address 

                objCFile.ReadData(out btData, (ulong)p_oContactEntry.Address_Offset , (uint)p_oContactEntry.Address_Length);
                sEmailAdd = System.Text.Encoding.UTF8.GetString(btData);
                btData = null;
                // Up to three comma-separated values are kept: a,b,c,d fills the three e-mail
                // fields with a, b and c and drops d.
                string[] split = sEmailAdd.Split(new char[] {','});
                if(split.Length > 0)
                {
                    objContact.Email1Address = split[0];
                }
                if (split.Length > 1)
                {
                    objContact.Email2Address = split[1];
                }
                if (split.Length > 2)
                {
                    objContact.Email3Address = split[2];
                }
          
                // Reading Note part of Nickname File.
             
                if (p_oContactEntry.Note_Offset != -1)
                {
                    objCFile.ReadData(out btData, (ulong)p_oContactEntry.Note_Offset, (uint)p_oContactEntry.Note_Length);
                    ParseContactProperties(btData, ref objContact);
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [ProcessContact] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                if (objCFile != null)
                {
                    objCFile.Dispose();
                }
                objCFile = null;
                btData = null;
                sTxtFile = null;
                sEmailAdd = null;
            }
            return objContact;
        }

        #endregion

        #region New Methods
        public event CalendarFound eventCalendarFound;

        /// <summary>
        /// Raised by ContactEntry during a folder read and by GetContactList for each contact
        /// found.
        /// </summary>
        public event ContactFound eventContactFound;

        public event TaskFound eventTaskFound;

        public event NoteFound eventNoteFound;

        public event JournalFound eventJournalFound;

        public event DistributionListFound eventDistListFound;

        
        /// <summary>
        /// Looks up each contact ID through GetContact and raises eventContactFound for each one
        /// found, counting only when there is a subscriber. An exception ends the loop silently,
        /// and the count so far is returned.
        /// </summary>
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            uint iSuccessContactCnt = 0;
            TORTEZA.SysMessagingItems.ContactItem objContact = null;
            try
            {
                foreach (ContactID p_objContactID in p_objContactIDs)
                {
                    objContact = this.GetContact(p_objGetParams, p_objContactID);
                    if (objContact != null)
                    {
                        if (eventContactFound != null)
                        {
                            eventContactFound(objContact);
                            iSuccessContactCnt++;
                        }
                    }
                }
            }
            catch (Exception) { }
            return iSuccessContactCnt;

        }

        /// <summary>
        /// This function fetches the requested mails from the MBOX.
        /// </summary>
        /// <param name="p_objGetParams"></param>
        /// <param name="p_objMailId"></param>
        /// <returns>Number of Mails actually written to HD.</returns>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            uint iSuccessMailCnt = 0;
            TORTEZA.SysMessagingItems.Mail objMail;
            foreach (MailID p_objId in p_objMailId)
            {
                objMail = this.GetMail (p_objGetParams, p_objId);
                if (objMail != null)
                {
                    if (eGetMail != null)
                    {
                        eGetMail(objMail);
                        iSuccessMailCnt++;
                    }
                }
            }
            return iSuccessMailCnt;
        }

        /// <summary>
        /// It fetches all the mails from the requested FolderId.
        /// </summary>
        /// <param name="p_objGetParams"></param>
        /// <param name="p_objFolderIds"></param>
        /// <returns></returns>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            processFolderParams(p_objGetParams, p_objFolderIds);
            return this.m_uiSuccessMailCnt;
        }

        /// <summary>
        /// It fetches the attachments with the requested attachment ids.
        /// </summary>
        /// <param name="p_objAttachmentIds"></param>
        /// <returns></returns>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            ResetCountVariables();
            GetAttachmentsFromIdsParams oGetAttachmentsFromIdsParams = new GetAttachmentsFromIdsParams();
            ThreadParams oThreadPara1 = new ThreadParams();
            oThreadPara1.m_doneEvent = new ManualResetEvent(false);
            oGetAttachmentsFromIdsParams.m_objThreadParam = oThreadPara1;
            oGetAttachmentsFromIdsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
            p_objAttachmentIds.CopyTo(oGetAttachmentsFromIdsParams.m_objAttachmentIds, 0);
            Thread th1 = new Thread(new ParameterizedThreadStart(ThreadProcGetAttachmentsFromAttachmentIds));
            th1.Start(oGetAttachmentsFromIdsParams);
            oThreadPara1.m_doneEvent.WaitOne();
            return m_uiSuccessAttachmentCnt;
        }

        /// <summary>
        /// Returns the number of mailboxes found in the source path.
        /// </summary>
        /// <returns></returns>
        public uint GetAllMailBoxes()
        {
            if (m_objMailbox != null)
            {
                if (eGetMailbox != null)
                {
                    eGetMailbox(m_objMailbox);
                    return 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// Raises the folder found event for the folder of the requested mailbox.
        /// </summary>
        /// <param name="p_objMailBoxId"></param>
        /// <returns></returns>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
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
            if ((m_objFolder != null) && (m_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID)))
            {
                if (eGetFolder != null)
                {
                    eGetFolder(m_objFolder);
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the reader sub type (always empty for this reader).
        /// </summary>
        /// <returns></returns>
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        #region Serialize/Deserialize
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            // The saved state is read as at construction.
            return DeSerialize(new DeSerialiseParams { m_strDeserialiseFilePath = p_strDeSerialiseFilePath });
        }
        /// <summary>
        /// Writes the full-scan state with BinaryFormatter in this order: mail table, reader GUID,
        /// source path, destination path, mailbox, folder. DeSerialize reads the values back in the
        /// same order, so a change to one must be made to the other. The quick-scan tables are not
        /// saved, and FileMode.Create replaces an existing file.
        /// </summary>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            #region Logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Serialize()");
            #endregion
            if (string.IsNullOrEmpty(p_strSerialiseFilePath))
            {
                return false;
            }
            Stream stream = null;
            try
            {
                stream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                bformatter.Serialize(stream, m_objAllMails);
                bformatter.Serialize(stream, m_ReaderGuid);
                bformatter.Serialize(stream, m_objHelperClass.GetSourceFilePath());
                bformatter.Serialize(stream, m_objHelperClass.GetDestinationPath());
                bformatter.Serialize(stream, m_objMailbox);
                bformatter.Serialize(stream, m_objFolder);
                return true;
            }

            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
        /// <summary>
        /// Restores the state that Serialize writes, in the same order. The binder limits
        /// deserialized types to MboxMailInfo.StateTypes. Saved paths are applied only where the
        /// helper has none, so existing paths given to the constructor take precedence. A stop
        /// request, a missing file or an exception gives false.
        /// </summary>
        private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
        {
            #region Logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");
            #endregion
            if (string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDeserialiseFilePath))
            {
                return false;
            }
            if (m_bStopProcess == true)
            {
                return false;
            }
            Stream stream = null;
            try
            {
                if (!File.Exists(p_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    return false;
                }
                // The table is replaced before reading, so a failure partway through can leave an
                // empty table rather than the previous contents.
                m_objAllMails = new Hashtable();
                stream = File.Open(p_objDeSerialiseParams.m_strDeserialiseFilePath, FileMode.Open);
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                bformatter.Binder = new CommonUtility.TypeListBinder(MboxMailInfo.StateTypes);
                m_objAllMails = (Hashtable)bformatter.Deserialize(stream);
                m_ReaderGuid = (Guid)bformatter.Deserialize(stream);

                m_strSrcFilePath = m_objHelperClass.GetSourceFilePath();
                m_strDestFolderPath = m_objHelperClass.GetDestinationPath();
                string strSourcePath = (string)bformatter.Deserialize(stream);
                if (string.IsNullOrEmpty(m_strSrcFilePath))
                {
                    m_objHelperClass.SetSourceFilePath(ref strSourcePath);
                    m_strSrcFilePath = strSourcePath;
                }
                string strDestinationPath = (string)bformatter.Deserialize(stream);
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                {
                    m_objHelperClass.SetDestinationFilePath(ref strDestinationPath);
                    m_strDestFolderPath = strDestinationPath;
                }
                m_objMailbox = (Mailbox)bformatter.Deserialize(stream);
                m_objFolder = (Folder)bformatter.Deserialize(stream);
                return true;
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(exc.Message + "\n" + exc.StackTrace);
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
            }
        }
        #endregion
        #endregion

        #region private methods
        private void ParseContactProperties(byte[] p_oData, ref ContactItem p_oContact)
        {
            string strBuffer = null;
            string[] splitArrayForAt = null;
            string[] splitArrayForCol = null;
            try
            {
                if(p_oData == null)
                {
                    return;
                }
                strBuffer = Encoding.UTF8.GetString(p_oData);
                p_oData = null;
                splitArrayForAt = strBuffer.Split(new char[] { '>' });
                foreach (String sValue in splitArrayForAt)
                {
                    if ((sValue != null) && (!string.IsNullOrEmpty(sValue)))
                    {
                        if (sValue.Contains(":"))
                        {
                            splitArrayForCol = sValue.Split(new char[] { ':' });
                        }
                        if (splitArrayForCol[0].Contains("<"))
                        {
                            splitArrayForCol[0] = splitArrayForCol[0].Replace("<", "");
                        }
                        switch (splitArrayForCol[0])
                        {
                            case "first":
                                p_oContact.FirstName = splitArrayForCol[1];
                                break;
                            case "last":
                                p_oContact.LastName = splitArrayForCol[1];
                                break;
                            case "name":
                                p_oContact.FullName = splitArrayForCol[1];
                                break;
                            case "address":
                                p_oContact.HomeAddressStreet = splitArrayForCol[1];
                                break;
                            case "city":
                                p_oContact.HomeAddressCity = splitArrayForCol[1];
                                break;
                            case "country":
                                p_oContact.HomeAddressCountry = splitArrayForCol[1];
                                break;
                            case "state":
                                p_oContact.HomeAddressState = splitArrayForCol[1];
                                break;
                            case "zip":
                                p_oContact.HomeAddressPostalCode = splitArrayForCol[1];
                                break;
                            case "phone":
                                p_oContact.HomeTelephoneNumber = splitArrayForCol[1];
                                break;
                            case "fax":
                                p_oContact.HomeFaxNumber = splitArrayForCol[1];
                                break;
                            case "mobile":
                                p_oContact.MobileTelephoneNumber = splitArrayForCol[1];
                                break;
                            case "web":
                                p_oContact.WebPage = splitArrayForCol[1];
                                break;
                            case "title":
                                p_oContact.Title = splitArrayForCol[1];
                                break;
                            case "company":
                                p_oContact.CompanyName = splitArrayForCol[1];
                                break;
                            case "address2":
                                p_oContact.BusinessAddressStreet = splitArrayForCol[1];
                                break;
                            case "city2":
                                p_oContact.BusinessAddressCity = splitArrayForCol[1];
                                break;
                            case "country2":
                                p_oContact.BusinessAddressCountry = splitArrayForCol[1];
                                break;
                            case "state2":
                                p_oContact.BusinessAddressState = splitArrayForCol[1];
                                break;
                            case "zip2":
                                p_oContact.BusinessAddressPostalCode = splitArrayForCol[1];
                                break;
                            case "phone2":
                                p_oContact.BusinessTelephoneNumber = splitArrayForCol[1];
                                break;
                            case "fax2":
                                p_oContact.BusinessFaxNumber = splitArrayForCol[1];
                                break;
                            case "mobile2":
                                p_oContact.Business2TelephoneNumber = splitArrayForCol[1];
                                break;
                            case "otheremail":
                                p_oContact.OtherAddress = splitArrayForCol[1];
                                break;
                            case "otherphone":
                                p_oContact.OtherTelephoneNumber = splitArrayForCol[1];
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [ParseContactProperties] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                strBuffer = null;
                splitArrayForAt = null;
                splitArrayForCol = null;
            }
        }
        /// <summary>
        /// Quick-scan folder fetch: contact folders are read by folder name through
        /// ReadContactTocFile and mail folders by file name through ReadTOCFile. Items are raised
        /// from inside those readers, and the request parameters are not used on this path.
        /// </summary>
        private void QuickScanGetFolderItems(TORTEZA.MailExaminerCommon.GetParams p_oGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderId)
        {
            FolderObject oFolderObject = null;
            try
            {
                oFolderObject = m_objFolderList[p_objFolderId.m_strFolderID];
                if (oFolderObject.m_oFolder.m_FolderType.Equals(FolderType.eudora_contact))
                {
                    ReadContactTocFile(p_objFolderId, oFolderObject.m_sFolderPath, oFolderObject.m_oFolder.m_strFolderName);
                }
                else
                {
                    ReadTOCFile(p_objFolderId, oFolderObject.m_sFolderPath, oFolderObject.m_sFileName);
                }
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error("[QuickScanGetFolderItems] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oFolderObject = null;
            }
        }
        /// <summary>
        /// Dispatches a folder fetch. Counters are reset first. A quick scan reads the folder's TOC
        /// synchronously and returns without a completion event. A full scan runs
        /// ThreadProcGetFolderItems on a new thread, waits for it, and then raises
        /// eFolderItemsCompletion with the number of mails raised.
        /// </summary>
        private void processFolderParams(GetParams p_oGetParams, FolderID p_objFolderId)
        {
            TORTEZA.MboxHelper.GetFolderItemsParams oGetFolderItemsParams;
            ResetCountVariables();
            if (m_objScanType.Equals(ScanType.quick_scan))
            {
                this.QuickScanGetFolderItems(p_oGetParams, p_objFolderId);
                return;
            }
            oGetFolderItemsParams = new GetFolderItemsParams();
            ThreadParams oThreadPara1 = new ThreadParams();
            oThreadPara1.m_doneEvent = new ManualResetEvent(false);
            oGetFolderItemsParams.m_oGetParams = p_oGetParams;
            oGetFolderItemsParams.m_objThreadParam = oThreadPara1;
            oGetFolderItemsParams.m_objFolderId = p_objFolderId;
            System.Threading.Thread th1 = new System.Threading.Thread(this.ThreadProcGetFolderItems);
            th1.Start(oGetFolderItemsParams);
            oThreadPara1.m_doneEvent.WaitOne();
            if (eFolderItemsCompletion != null)
            {
                ClsFolderCompletion oFolderCompletion = new ClsFolderCompletion();
                oFolderCompletion.m_objFolderID = p_objFolderId;
                oFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
                eFolderItemsCompletion(oFolderCompletion);
            }
        }
        #endregion

        #region New Methods For CMailOut

        /// <summary>
        /// Folder fetch without parameters, so no attachment filter, object filter or
        /// enumeration-mode deletion is applied.
        /// </summary>
        public uint GetFolderItems( FolderID p_objFolderId)
        {
            processFolderParams(null, p_objFolderId);
            return m_uiSuccessMailCnt;
        }

        /// <summary>
        /// Fetches one mail with its attachment subscribers kept intact. When the parameters carry
        /// an object filter, enumeration mode first deletes the .eml, and applyFilter may reject
        /// the mail, in which case null is returned. An exception from the filter step is swallowed
        /// and the mail is returned unfiltered.
        /// </summary>
        public SysMessagingItems.Mail GetMail(MailExaminerCommon.GetParams p_objGetParams, MailID p_objMailId)
        {
            TORTEZA.SysReader2Helper.SysReader2CommanMethods obj = null;
            AttachmentFound oAttachmentHandlers = eGetAttachment;
            TORTEZA.SysMessagingItems.Mail p_objMail = ProcessMAIL(p_objMailId, p_objGetParams);
            eGetAttachment = oAttachmentHandlers;
            if ((p_objMail != null) && (p_objGetParams != null) && (p_objGetParams.ObjectFilter != null))
            {
                try
                {
                    if (p_objGetParams.EnumMode.Equals(Mode.enumeration) && File.Exists(p_objMail.m_strEMLFilePath))
                    {
                        File.Delete(p_objMail.m_strEMLFilePath);
                    }
                    obj = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                    bool bret= true;
                    obj.applyFilter(ref bret, p_objGetParams, (object)p_objMail, TORTEZA.SysReader2Helper.MailItemType.MailItem);
                    obj = null;
                    if (bret == false)
                        return null;
                }
                catch (Exception) { }
            }
            return p_objMail;
        }
        /// <summary>
        /// Finds a contact through the quick-scan table, so its folder must have been read by
        /// GetFolderItems first; the contact is then rebuilt from the text file on each call. A
        /// missing table or entry yields null, and an exception is logged and also yields null.
        /// </summary>
        public SysMessagingItems.ContactItem GetContact(MailExaminerCommon.GetParams p_objGetParams, ContactID p_objContactID)
        {
            TORTEZA.SysMessagingItems.ContactItem objContact = null;
            ContactOffset oContactOffset = null;
            try
            {
                if (m_objScannedFolderList == null)
                    return null;
                oContactOffset = (ContactOffset)m_objScannedFolderList[p_objContactID.m_objFolderID.m_strFolderID][p_objContactID.strContactID];
                if (oContactOffset == null)
                    return null;
                objContact = ProcessContact(p_objContactID, oContactOffset.FolderPath, oContactOffset.FolderName, oContactOffset.ContactEntry);
            }
            catch (Exception exc)
            {
                m_objHelperClass.m_objLogFile.Error(" [GetContact] " + exc.Message + "\n" + exc.StackTrace);
            }
            finally
            {
                oContactOffset = null;
            }
            return objContact;
        }
        #endregion
    }
}

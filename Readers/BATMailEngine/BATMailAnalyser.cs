/*
 * Scans one source file for a fixed eight-byte marker, cuts the bytes between markers into
 * separate EML messages, and serves them to a host through events and lookup methods. Scan splits
 * the file into equal byte ranges with one pool thread per range; each search thread pushes offset
 * records onto a shared synchronized queue, while one writer thread drains it, writes each message
 * to the destination folder, rebuilds it with CreateNewEmlFile, stores it in m_objAllMails and
 * raises eGetMail. The retrieval methods look mails up in m_objAllMails, which only the writer
 * thread or DeSerialize fills, and re-extract a message from the source through SaveEMLFile when
 * its EML file is absent. Scan, or loaded saved state, must come first because it also creates the
 * single mailbox and folder that every mail points to. Stopping is cooperative: StopProcess sets
 * m_bStopProcess, which the scanning and retrieval loops poll.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

using TORTEZA.Logger;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;

namespace TORTEZA.BATMailEngine
{
    /// <summary>
    /// summary description of BATMailAnalyser.
    /// </summary>
    public class BATMailAnalyser : TORTEZA.Reader.Reader2.IReader2, TORTEZA.Reader.IReader
    {
        private const string MAIL_HEADER = "From ???@???";
        /// <summary>
        /// Cooperative stop flag. Search threads, SaveEMLFile, ReadMail, DeSerialize and the
        /// retrieval loops read it; StopProcess and SetProcessFlag set it, and Reset clears it.
        /// </summary>
        private bool m_bStopProcess;
        /// <summary>
        /// Owns the source and destination paths, the file size, the percentage calculation and the
        /// log. Scanning and retrieval read paths from here, not from the two string fields below.
        /// </summary>
        private TORTEZA.MboxHelper.HelperClass m_objHelperClass;
        /// <summary>
        /// Mail ID string (reader GUID followed by the start offset) mapped to that mail's
        /// MboxMailInfo. The writer thread adds to it during Scan, the retrieval methods read it,
        /// and Serialize and DeSerialize save and restore it.
        /// </summary>
        private Hashtable m_objAllMails;
        /// <summary>
        /// Prefixes every EML file name and mail ID the writer builds, so it must be set before
        /// Scan; the deserializing constructor takes it from the saved state.
        /// </summary>
        private Guid m_MailReaderGuid;
        /// <summary>
        /// Backing fields for the public path properties; they mirror the helper's paths at
        /// construction and DeSerialize, and nothing else in the class reads them for file access.
        /// </summary>
        private string strSrcFilePath;
        private string strDestFolderPath;
        /// <summary>
        /// Producer/consumer hand-off for one Scan: every search thread enqueues MboxMailInfo
        /// offset records and the single writer thread dequeues them, which is why the queue is
        /// wrapped with Queue.Synchronized.
        /// </summary>
        private Queue m_objQMailObjToWrite;
        /// <summary>
        /// One entry per search thread with its byte range and done event; AllThreadsCompleted
        /// polls these events, so the array has to be filled before the writer thread starts.
        /// </summary>
        private TORTEZA.MboxHelper.ThreadParams[] m_objThreadParams;
        /// <summary>
        /// Single mailbox and folder created by Scan; every mail's folder ID and folder path come
        /// from m_objFolder, so retrieval needs Scan or DeSerialize to have set them.
        /// </summary>
        private Mailbox m_objMailbox;
        private Folder m_objFolder;
        /// <summary>
        /// Highest percentage the writer has reported, used to keep Scan progress from moving
        /// backwards; the retrieval loops also overwrite it with their own values, and it is not
        /// reset between scans.
        /// </summary>
        private int m_iPercentage;
        /// <summary>
        /// Success counters returned by the GetMailList, GetFolderItems and
        /// GetAttachmentsFromAttachmentIds entry points; ResetCountVariables clears them before
        /// each of those runs.
        /// </summary>
        private uint m_uiSuccessAttachmentCnt;
        private uint m_uiSuccessMailCnt;
        /// <summary>
        /// Wake-up signal for the writer thread: producers set it after each enqueue and when they
        /// finish; the writer waits on it when the queue is empty and resets it afterwards.
        /// </summary>
        private ManualResetEvent m_objQOptimizationEvent;
        /// <summary>
        /// PERMANENT by default and replaced by the scan's mode; when it is CONTRAST, the writer
        /// deletes each EML file right after saving it.
        /// </summary>
        private TORTEZA.MailExaminerCommon.Mode m_Mode;
        /// <summary>
        /// Attachment filter passed from Scan's GetParams to every MailHeaderPropertiesMapping call
        /// in the writer thread; null when the scan has no GetParams.
        /// </summary>
        private TORTEZA.MailExaminerCommon.AttachFilterOptions m_oAttachFilter;

        /// <summary>
        /// source file path
        /// </summary>
        public string m_strSrcFilePath
        {
            // Plain field access: setting this does not pass the path to the helper, so it has no
            // effect on where Scan reads from.
            get { return strSrcFilePath; }
            set { strSrcFilePath = value; }
        }

        /// <summary>
        /// destination folder path
        /// </summary>
        public string m_strDestFolderPath
        {
            // Plain field access as well; the writer and SaveEMLFile take the destination from the
            // helper, not from this property.
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }

        /// <summary>
        /// reader guid
        /// </summary>
        public Guid m_ReaderGuid
        {
            // The setter replaces the GUID used for new file names and mail IDs; mails already in
            // m_objAllMails keep the IDs built from the old value.
            get { return m_MailReaderGuid; }
            set { m_MailReaderGuid = value; }
        }

        /// <summary>
        /// Raised by RaiseMailBoxFoundEvent during Scan and again by GetAllMailBoxes with the same
        /// stored mailbox.
        /// </summary>
        public event TORTEZA.Reader.MailboxFound eGetMailbox;
        /// <summary>
        /// Raised by RaiseFolderFoundEvent during Scan and again by GetAllFolders when the mailbox
        /// ID matches.
        /// </summary>
        public event TORTEZA.Reader.FolderFound eGetFolder;
        /// <summary>
        /// Raised from the writer thread during Scan and from the retrieval threads, so handlers
        /// may run on a worker thread and not on the caller's.
        /// </summary>
        public event TORTEZA.Reader.MailFound eGetMail;
        /// <summary>
        /// Forwarded from each MailManipulator through m_objMailManipulator_eGetAttachment, and
        /// raised directly by the attachment-ID thread; ProcessMail and GetAttachment detach it
        /// while they run.
        /// </summary>
        public event TORTEZA.Reader.AttachmentFound eGetAttachment;
        /// <summary>
        /// Progress in whole percent: Scan reports rising values from the writer and a final 100,
        /// and the retrieval threads report index-based values below 100.
        /// </summary>
        public event TORTEZA.Reader.UpdatePercentage eGetPercentage;
        /// <summary>
        /// Raised once per processFolderParams run, after its worker thread finishes, carrying the
        /// folder ID and the success count.
        /// </summary>
        public event TORTEZA.Reader.FolderItemsCompletion eFolderItemsCompletion;

        /// <summary>
        /// control structure required to deserialize
        /// </summary>
        /// <param name="p_objDeSerialiseParams">params required to deserialize</param>
        /// <param name="p_strkey">key</param>
        public BATMailAnalyser(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            //logging
            m_strSrcFilePath = string.Empty;
            // Paths start empty here and are filled by DeSerialize from the helper or from the
            // saved state.
            m_strDestFolderPath = string.Empty;

            // The key is checked before any other state is built: an empty key throws
            // ArgumentNullException and any string other than the fixed one throws a plain
            // Exception, so construction fails in both cases.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (false == ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)))
            {
                throw new Exception();
            }

            // Default mode until Scan replaces it; an object restored from saved state that never
            // runs Scan keeps PERMANENT.
            m_Mode = TORTEZA.MailExaminerCommon.Mode.PERMANENT;

            // No reader GUID is generated in this constructor; it is read from the saved state at
            // DeSerialize, so file names and IDs stay the same as in the saved session.
            m_bStopProcess = false;
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_objHelperClass = new MboxHelper.HelperClass();

            // The helper gets each path only when the file or folder exists; DeSerialize later
            // fills any path the helper still reports as empty from the saved state.
            if ((!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strSourcePath)) && (File.Exists(p_objDeSerialiseParams.m_strSourcePath)))
            {
                m_objHelperClass.SetSourceFilePath(ref p_objDeSerialiseParams.m_strSourcePath);
            }

            if ((!string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDestinationPath)) && (Directory.Exists(p_objDeSerialiseParams.m_strDestinationPath)))
            {
                m_objHelperClass.SetDestinationFilePath(ref p_objDeSerialiseParams.m_strDestinationPath);
            }

            // The table and queue must exist before DeSerialize, which replaces the table with the
            // restored one; if deserializing fails early, this empty table remains.
            m_objAllMails = new Hashtable();
            // Synchronized because several search threads enqueue while the writer thread dequeues
            // at the same time.
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
            //de-serialize all the variables
            this.DeSerialize(p_objDeSerialiseParams);
        }

        /// <summary>
        /// Constructor to Create object for BATMailAnalyser Class
        /// </summary>
        /// <param name="p_strkey">key</param>
        public BATMailAnalyser(string p_strkey)
        {
            //logging
            m_strSrcFilePath = string.Empty;
            // Both path fields start empty; this constructor gives the helper no paths, so Scan
            // returns false at RaiseMailBoxFoundEvent unless the helper reports an existing source
            // file.
            m_strDestFolderPath = string.Empty;

            // Same key check as the other constructors: empty key throws ArgumentNullException,
            // any other value than the fixed string throws Exception.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (false == ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)))
            {
                throw new Exception();
            }
            m_Mode = TORTEZA.MailExaminerCommon.Mode.PERMANENT;
            //initialize variables
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            // A fresh GUID per instance; it prefixes every EML file name and mail ID built by the
            // writer thread.
            m_ReaderGuid = Guid.NewGuid();
            m_objHelperClass = new MboxHelper.HelperClass();
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }

        /// <summary>
        /// Constructor to Create object for BATMailAnalyser Class
        /// </summary>
        /// <param name="p_strSourcePath">Original Source File or Path</param>
        /// <param name="p_strDestFolderPath">Destination Path</param>
        /// <param name="p_strkey">key</param>
        public BATMailAnalyser(string p_strSourcePath,string p_strDestFolderPath, string p_strkey)
        {
            //logging
            m_strSrcFilePath = string.Empty;
            // Cleared first so that a constructor that throws on the key check below leaves no
            // half-set paths.
            m_strDestFolderPath = string.Empty;

            // Key check identical to the other constructors, done before any helper or collection
            // is created.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (false == ("{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey)))
            {
                throw new Exception();
            }
            m_Mode = TORTEZA.MailExaminerCommon.Mode.PERMANENT;
            //initialize variables
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
            m_bStopProcess = false;
            m_ReaderGuid = Guid.NewGuid();
            m_objHelperClass = new MboxHelper.HelperClass();
            // Both paths are stored and handed to the helper without any existence check, unlike
            // the deserializing constructor; RaiseMailBoxFoundEvent checks later that the source
            // file exists.
            m_strSrcFilePath = p_strSourcePath;
            m_strDestFolderPath = p_strDestFolderPath;
            m_objHelperClass.SetSourceFilePath(ref p_strSourcePath);
            m_objHelperClass.SetDestinationFilePath(ref p_strDestFolderPath);
            m_objAllMails = new Hashtable();
            m_objQMailObjToWrite = Queue.Synchronized(new Queue());
        }

        /// <summary>
        /// Checks if all the threads are running
        /// </summary>
        /// <returns></returns>
        private bool AllThreadsCompleted()
        {
            // Polls each search thread's done event with a zero timeout, so it never blocks. It
            // returns true only when every event is set, and false at the first unset one or for
            // an empty array. The writer loop combines this with the queue count to decide when to
            // stop.
            bool m_bAllDone = false;
            //check all threads are completed
            for (int m_iIndex = 0; m_iIndex < m_objThreadParams.Length; m_iIndex++)
            {
                if (false == m_objThreadParams[m_iIndex].m_doneEvent.WaitOne(0, false))
                {
                    m_bAllDone = false;
                    break;
                }
                else
                {
                    m_bAllDone = true;
                }
            }
            return m_bAllDone;
        }

		/// <summary>
		/// Opens the file
		/// </summary>
		/// <param name="p_strSourceFile"></param>
		/// <param name="p_strDestinationFilePath"></param>
		/// <returns></returns>
		private bool SysOpen(string p_strSourceFile, string p_strDestinationFilePath)
		{
			// The result reflects only the open of the source file: a missing destination folder
			// is logged and skipped, and any exception turns the result into false.
			bool m_bSuccess = false;
			//logging
			m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> SysOpen()");
			try
			{
				m_bSuccess = m_objHelperClass.OpenFile(ref p_strSourceFile);
				if (true == Directory.Exists(p_strDestinationFilePath))
				{
					m_objHelperClass.SetDestinationFilePath(ref p_strDestinationFilePath);
				}
				else
				{
					//logging
					m_objHelperClass.m_objLogFile.Info("Path does not Exists.");
				}
			}
			catch(Exception m_excep)
			{
				//logging
				m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
				m_bSuccess = false;
			}
			return m_bSuccess;
		}

		/// <summary>
		/// Closes the file
		/// </summary>
		/// <returns></returns>
		private bool SysClose()
		{
			// Delegates closing to the helper; exceptions are logged and reported as false.
			bool m_bSuccess = false;
			//logging

			m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> SYSCloseFile()");
			try
			{
				//close file and flush all global variables if any
				m_bSuccess = m_objHelperClass.CloseFile();
			}
			catch(Exception m_excep)
			{
				//logging
				m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
				m_bSuccess = false;
			}
			return m_bSuccess;
		}

        /// <summary>
        /// pass the attachment event received from Mail Manipulator to the end user
        /// </summary>
        /// <param name="p_obj">Attachment Object</param>
        private void m_objMailManipulator_eGetAttachment(object p_obj)
        {
            // Every MailManipulator this class creates subscribes this handler. Because
            // ProcessMail and GetAttachment set eGetAttachment to null while they work, this null
            // check makes forwarding do nothing during those calls.
            if (null != this.eGetAttachment)
            {
                this.eGetAttachment(p_obj);
            }
        }

        /// <summary>
        /// Reads the data in the File 
        /// </summary>
        /// <param name="p_bytMailData">byte stream will be return of this parameter</param>
        /// <param name="p_lStartOffset">Helps in taking pointer to the start of mail</param>
        /// <param name="p_lEndOffset">Helps in taking pointer to the end of mail</param>
        /// <returns></returns>
        private bool ReadMail(out byte[] p_bytMailData,ref long p_lStartOffset,ref long p_lEndOffset)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> ReadMail()");

            // -1 marks values not read yet; the method returns false before reading unless the
            // file size and both offsets pass every check below.
            int m_ldatatoRead = -1;
            Int64 m_lFileSize = -1;
            p_bytMailData = null;
            try
            {
                // A failure to get the file size is logged and reported as false, not thrown.
                m_lFileSize = m_objHelperClass.GetFileSize();
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return false;
            }
            
            // A negative size or a raised stop flag rejects the read.
            if (m_lFileSize < 0 || true == m_bStopProcess)
            {
                return false;
            }
            // Rejects only when both offsets lie past the file size; a span with just its end past
            // the size is passed on to ReadData.
            if ((m_lFileSize < p_lStartOffset) && (m_lFileSize < p_lEndOffset))
            {
                return false;
            }
            // Likewise rejects only when both offsets are negative.
            if ((p_lStartOffset < 0) && (p_lEndOffset < 0))
            {
                return false;
            }
            // The end must be strictly after the start; for example, start 200 and end 200 returns
            // false.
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
                // Convert.ToInt32 throws OverflowException for spans above int.MaxValue, and the
                // catch below turns that into false. Example: start 100 and end 612 read 512 bytes
                // from offset 100.
                m_ldatatoRead = Convert.ToInt32(p_lEndOffset - p_lStartOffset);
                if (true == m_objHelperClass.ReadData(out p_bytMailData, ref p_lStartOffset, ref m_ldatatoRead))
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Info(" Mail Read Successfully!!! ");
                    return true;
                }
                else
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Info(" Mail Read Error!!! ");
                    return false;
                }
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// pass the attachment event received from Helper Class to the end user
        /// </summary>
        /// <param name="p_obj">Attachment Object</param>
        private void m_objHelperClass_eGetAttachment(object p_obj)
        {
            // Same forwarding pattern as m_objMailManipulator_eGetAttachment, for attachments
            // reported by the helper class; with no subscriber it does nothing.
            if (null != this.eGetAttachment)
            {
                this.eGetAttachment(p_obj);
            }
        }

        /// <summary>
        /// Checks if the give udata is a represents from: string
        /// </summary>
        /// <param name="p_bytMailData">Byte Stream of the mail</param>
        /// <param name="p_iIndex">Index to the string</param>
        /// <returns></returns>
        private bool IsFromMailMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> IsStartMailMarkerFound()");

            //From:
            if (p_bytMailData[p_iIndex] == 70 || p_bytMailData[p_iIndex] == 102)
            {
                // Tests the five bytes starting at p_iIndex: four letters, each accepted in either
                // of two byte values (upper or lower case), followed by an exact colon at p_iIndex
                // + 4. There is no bounds check, so the caller must keep p_iIndex + 4 inside the
                // array or an IndexOutOfRangeException is thrown. Neither ref argument is changed.
                if (p_bytMailData[p_iIndex + 1] == 114 || p_bytMailData[p_iIndex + 1] == 82)
                {
                    if (p_bytMailData[p_iIndex + 2] == 111 || p_bytMailData[p_iIndex + 2] == 79)
                    {
                        if (p_bytMailData[p_iIndex + 3] == 77 || p_bytMailData[p_iIndex + 3] == 109)
                        {
                            if (p_bytMailData[p_iIndex + 4] == 58)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// checks if Message ID
        /// </summary>
        /// <param name="p_bytMailData">byte stream</param>
        /// <param name="p_iIndex">index to the byte stream</param>
        /// <returns></returns>
        private bool IsMessageIDMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> IsMessageIDMarkerFound()");
            
            //Message-ID:
            if (p_bytMailData[p_iIndex] == 109 || p_bytMailData[p_iIndex] == 77)
            {
                // Tests eleven bytes from p_iIndex through p_iIndex + 10. Letters match in either
                // case, while the hyphen at +7 and the colon at +10 must match exactly. The caller
                // must keep p_iIndex + 10 inside the array, because nothing here checks the
                // length.
                if (p_bytMailData[p_iIndex + 1] == 101 || p_bytMailData[p_iIndex + 1] == 69)
                {
                    if (p_bytMailData[p_iIndex + 2] == 115 || p_bytMailData[p_iIndex + 2] == 83)
                    {
                        if (p_bytMailData[p_iIndex + 3] == 115 || p_bytMailData[p_iIndex + 3] == 83)
                        {
                            if (p_bytMailData[p_iIndex + 4] == 97 || p_bytMailData[p_iIndex + 4] == 65)
                            {
                                if (p_bytMailData[p_iIndex + 5] == 103 || p_bytMailData[p_iIndex + 5] == 71)
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 101 || p_bytMailData[p_iIndex + 6] == 69)
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == 45)
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 105 || p_bytMailData[p_iIndex + 8] == 73)
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 100 || p_bytMailData[p_iIndex + 9] == 68)
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 58)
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

            return false;
        }

        /// <summary>
        /// Checks if MIME-Version: marker is found in the byte stream
        /// </summary>
        /// <param name="p_bytMailData">byte stream</param>
        /// <param name="p_iIndex">index</param>
        /// <returns></returns>
        private bool IsMIMEMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> IsMIMEMarkerFound()");
            //MIME-Version:
            if (p_bytMailData[p_iIndex] == 77 || p_bytMailData[p_iIndex] == 109)
            {
                // Tests thirteen bytes from p_iIndex through p_iIndex + 12, letters in either
                // case, with an exact hyphen at +4 and an exact colon at +12. Without a bounds
                // check, the caller must leave at least thirteen bytes from p_iIndex.
                if (p_bytMailData[p_iIndex + 1] == 73 || p_bytMailData[p_iIndex + 1] == 105)
                {
                    if (p_bytMailData[p_iIndex + 2] == 77 || p_bytMailData[p_iIndex + 2] == 109)
                    {
                        if (p_bytMailData[p_iIndex + 3] == 69 || p_bytMailData[p_iIndex + 3] == 101)
                        {
                            if (p_bytMailData[p_iIndex + 4] == 45)
                            {
                                if (p_bytMailData[p_iIndex + 5] == 86 || p_bytMailData[p_iIndex + 5] == 118)
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 69 || p_bytMailData[p_iIndex + 6] == 101)
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == 82 || p_bytMailData[p_iIndex + 7] == 114)
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 83 || p_bytMailData[p_iIndex + 8] == 115)
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 73 || p_bytMailData[p_iIndex + 9] == 105)
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == 79 || p_bytMailData[p_iIndex + 10] == 111)
                                                    {
                                                        if (p_bytMailData[p_iIndex + 11] == 78 || p_bytMailData[p_iIndex + 11] == 110)
                                                        {
                                                            if (p_bytMailData[p_iIndex + 12] == 58)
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
        /// Saves EML File to Destination location
        /// </summary>
        /// <param name="p_strDstPath">Destination Path</param>
        /// <param name="p_objMailInfo">MboxMailInfo</param>
        /// <returns></returns>
        private bool SaveEMLFile(ref string p_strDstPath,ref TORTEZA.MboxHelper.MboxMailInfo p_objMailInfo)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> SaveEMLFile()");

            // An existing file short-circuits, so repeated requests reuse one extraction. In
            // CONTRAST mode the writer and the folder retrieval delete the file, so the next
            // request extracts it again from the source.
            if (true == File.Exists(p_objMailInfo.m_strEmlPath))
            {
                return true;
            }
            // The stop flag is checked after the existence test, so a mail whose file is already
            // on disk is still served while stopping.
            if ((string.IsNullOrEmpty(p_objMailInfo.m_strEmlPath)) || true == m_bStopProcess)
            {
                return false;
            }
            TORTEZA.MemoryMappedFiles.CFile m_objCFile = null;
            // The message bytes are re-read from the source file the helper holds, so the source
            // must still be at that path.
            string m_strSrcPath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(m_strSrcPath))
            {
                return false;
            }
            if (false == File.Exists(m_strSrcPath))
            {
                return false;
            }
            // A new CFile is opened for each call and disposed in the finally block once the read
            // has been attempted.
            m_objCFile = new TORTEZA.MemoryMappedFiles.CFile(m_strSrcPath);
            if (false == m_objCFile.OpenFile())
            {
                return false;
            }
            // The file name comes from the stored EML path (the writer's GUID_offset.eml name), so
            // a re-extracted file keeps its name but now lives under p_strDstPath.
            string m_strFileName = m_objHelperClass.GetNameFromSourceFilePath(ref p_objMailInfo.m_strEmlPath);
            if (string.IsNullOrEmpty(m_strFileName))
            {
                return false;
            }
            byte[] m_bytData = null;
            try
            {
                // Reads the same span the writer wrote: m_lSize bytes from m_lStartMailOffset, for
                // example 3951 bytes from 1048. The raw bytes are written, rebuilt in place by
                // CreateNewEmlFile, and then m_strEmlPath is updated. Because p_objMailInfo is the
                // same object stored in m_objAllMails, later lookups see the new path.
                if (true == m_objCFile.ReadData(out m_bytData, (ulong)p_objMailInfo.m_lStartMailOffset, (uint)p_objMailInfo.m_lSize))
                {
                    //saving file
                    File.WriteAllBytes(p_strDstPath + "\\" + m_strFileName, m_bytData);
                    //file is saved hence now say FromMson file is properly formed
                    CreateNewEmlFile(p_strDstPath + "\\" + m_strFileName);
                    //update to new path
                    p_objMailInfo.m_strEmlPath = p_strDstPath + "\\" + m_strFileName;
                }
                else
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Info("Read Error!!!");
                    return false;
                }
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                if (null != m_objCFile)
                {
                    m_objCFile.Dispose();
                }
                //logging
                m_objHelperClass.m_objLogFile.Info("Read Error!!!");
            }
            return true;
        }

        /// <summary>
        /// raises the folder found event
        /// </summary>
        /// <returns></returns>
        private bool RaiseFolderFoundEvent()
        {
            //check if file exists 
            string strSrcPath = m_objHelperClass.GetSourceFilePath();
            // Must run after RaiseMailBoxFoundEvent, because the folder copies the mailbox ID and
            // name from m_objMailbox.
            if (string.IsNullOrEmpty(strSrcPath))
            {
                return false;
            }

            if (false == File.Exists(strSrcPath))
            {
                return false;
            }

            string m_strFileName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(m_strFileName))
            {
                return false;
            }

            // Both the mailbox name and the folder name are the source file name, so for a name N
            // the folder path becomes N\N.
            m_objFolder = new Folder();
            //ID
            m_objFolder.m_objFolderID = new FolderID();
            m_objFolder.m_objFolderID.m_objMailboxId = this.m_objMailbox.m_objMailboxID;
            // A new GUID per Scan; the writer copies this folder ID into every mail ID, and
            // ThreadProcGetFolderItems matches mails against its string.
            m_objFolder.m_objFolderID.m_strFolderID = System.Guid.NewGuid().ToString();
            m_objFolder.m_strFolderName = m_strFileName;
            m_objFolder.m_folderPath = this.m_objMailbox.m_strMailboxName + "\\" + m_strFileName;
            m_objFolder.m_strMailboxName = this.m_objMailbox.m_strMailboxName;
            m_objFolder.m_FolderType = FolderType.NEW2;
            // The parent is the mailbox ID string, which makes this folder the only child of the
            // scan's mailbox.
            m_objFolder.m_parentFolderID = this.m_objMailbox.m_objMailboxID.m_strMailboxID;

            //raise event
            if (null != this.eGetFolder)
            {
                this.eGetFolder(m_objFolder);
            }
            //return
            return true;
        }

        /// <summary>
        /// raises the mail box found event
        /// </summary>
        /// <returns></returns>
        private bool RaiseMailBoxFoundEvent()
        {      
            //check if file exists 
            string strSrcPath = m_objHelperClass.GetSourceFilePath();
            // The mailbox is created only when the helper's source path names an existing file
            // with a non-empty name; otherwise Scan stops here with false.
            if (string.IsNullOrEmpty(strSrcPath))
            {
                return false;
            }

            if (false == File.Exists(strSrcPath))
            {
                return false;
            }

            string m_strFileName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(m_strFileName))
            {
                return false;
            }
            //create new mailbox and fill in the details
            m_objMailbox = new Mailbox();
            m_objMailbox.m_objMailboxID = new MailboxID();
            // The reader GUID is stored as the reader ID; GetAllFolders refuses mailbox IDs whose
            // reader ID is empty.
            m_objMailbox.m_objMailboxID.m_strReaderID = this.m_ReaderGuid.ToString();
            // Each Scan creates a new mailbox ID, so a second Scan on the same object replaces the
            // mailbox that retrieval and GetAllMailBoxes use.
            m_objMailbox.m_objMailboxID.m_strMailboxID = System.Guid.NewGuid().ToString();
            m_objMailbox.m_strMailboxName = m_strFileName;
            //raise event
            if (null != this.eGetMailbox)
            {
                this.eGetMailbox(m_objMailbox);
            }
            return true;
        }

        /// <summary>
        /// Checks if BAT marker in the byte stream
        /// </summary>
        /// <param name="p_bytMailData">byte stream</param>
        /// <param name="p_iIndex">index</param>
        /// <returns></returns>
        private bool IsBATMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> IsStartMailMarkerFound()");

            // Compares the eight bytes from p_iIndex through p_iIndex + 7 against a fixed pattern,
            // stopping at the first mismatch. The search loops break when p_iIndex + 7 reaches the
            // buffer length, which keeps every index here in range.
            if (p_bytMailData[p_iIndex] == 0x21 && p_bytMailData[p_iIndex + 1] == 0x09 && p_bytMailData[p_iIndex + 2] == 0x70 && p_bytMailData[p_iIndex + 3] == 0x19
                && p_bytMailData[p_iIndex + 4] == 0x30 && p_bytMailData[p_iIndex + 5] == 0x00 && p_bytMailData[p_iIndex + 6] == 0x00 && p_bytMailData[p_iIndex + 7] == 0x00)
            {  return true; }

            return false;
        }

        /// <summary>
        /// Seach Mails using Mail Start and End Regex
        /// </summary>
        /// <param name="p_objThreadContext"></param>
        private void ThreadProcSearchMails(object p_objThreadParams)
        {
            // Each search thread gets its own ThreadParams holding its half-open range
            // [m_lStartChunk, m_lEndChunk) and the total file size.
            MboxHelper.ThreadParams m_objThreadContext = (MboxHelper.ThreadParams)p_objThreadParams;

            //logging
            m_objHelperClass.m_objLogFile.Info("BATMailAnalyser -> SearchMails()");

            MemoryMappedFiles.CFile m_objCFile = null;
            // m_lStartchunk is the absolute file offset of m_bytData[m_iIndex] and advances
            // together with m_iIndex in the for loop.
            long m_lStartchunk = m_objThreadContext.m_lStartChunk;
            byte[] m_bytData = null;
            // A read window of 1 MB; near the file end a read may return fewer bytes, and the
            // loops use the actual array length.
            int m_bytReadchunksize = 1024*1024;//1 MB
            // The start flag begins true and the end flag is only ever assigned false, so the test
            // before each marker check always holds and every marker closes the current region and
            // opens the next one.
            bool m_foundStartHeaderFound = true;
            bool m_foundEndHeaderFound = false;
            // The region before the first marker is queued with start 0; the writer drops such
            // entries, and the previous thread's ending pass covers those bytes.
            long m_lMailStartOffset = 0;
            // -1 marks an open region; it is reset to -1 after every marker, so it is always -1
            // when the main loop ends.
            long m_lMailEndOffset = -1;
            string m_strFileName = string.Empty;
            MboxHelper.MboxMailInfo m_objMbxMailInfo = null;
            try
            {
                // If the open fails, the return still passes through the finally block, so the
                // done event and queue event are set and neither Scan nor the writer waits
                // forever.
                m_objCFile = new MemoryMappedFiles.CFile(m_objHelperClass.GetSourceFilePath());
                if (false == m_objCFile.OpenFile())
                {
                    return;
                }
                // Another window is read only while an eight-byte marker still fits before the
                // range end.
                while (m_lStartchunk + 7 <= m_objThreadContext.m_lEndChunk && false == m_bStopProcess)
                {
                    // Backs up six bytes; together with the +6 applied at each break, the next
                    // window starts exactly at the first offset the previous window did not test.
                    if (((m_lStartchunk - 6) > 0))
                    {
                        m_lStartchunk = m_lStartchunk - 6;
                    }
                    if (m_objCFile.ReadData(out m_bytData, (ulong)m_lStartchunk, (uint)m_bytReadchunksize))
                    {
                        // Once the window's tail offsets are reached the loop breaks without
                        // testing them, which is why the next window overlaps.
                        for (int m_iIndex = 0; m_iIndex < m_bytData.Length; m_iIndex++, m_lStartchunk++)
                        {
                            // Breaks when fewer than eight bytes remain in the window, when
                            // stopping, or at the range end. Example: a window at 0 of 1,048,576
                            // bytes stops at index 1,048,569, and +6 gives 1,048,575; the next
                            // pass subtracts 6 and reads from 1,048,569. At the range end, +6 puts
                            // the position past the while condition and ends the loop.
                            if ((m_iIndex + 7) >= m_bytData.Length || true == m_bStopProcess || m_lStartchunk >= m_objThreadContext.m_lEndChunk)
                            {
                                m_lStartchunk = m_lStartchunk + 6;
                                break;
                            }
                            //IF Mail End To be searched LookFor Mail end else Missing Mail To Be Recovered
                            if ((true == m_foundStartHeaderFound) && (false == m_foundEndHeaderFound))
                            {
                                // Markers in the six backed-up bytes before this thread's own
                                // start are ignored; the previous thread tests every offset below
                                // its end, which is this thread's start.
                                if (m_lStartchunk >= m_objThreadContext.m_lStartChunk && true == IsBATMarkerFound(ref m_bytData, ref m_iIndex))
                                {
                                    // The region ends one byte before the marker, and its size is
                                    // end minus start. Example: markers at 1000 and 5000 give {0,
                                    // 999}, which the writer drops, and then {1048, 4999, size
                                    // 3951}, covering bytes 1048 to 4998.
                                    m_lMailEndOffset = m_lStartchunk - 1;
                                    if (m_lMailStartOffset < m_lMailEndOffset)
                                    {
                                        // The 48-byte step past the marker applies only to
                                        // non-zero starts, so a region beginning at offset 0 keeps
                                        // start 0 and the writer skips it.
                                        if (m_lMailStartOffset > 0)
                                        {
                                            m_lMailStartOffset = m_lMailStartOffset + 48;
                                        }
                                        m_objMbxMailInfo = new MboxHelper.MboxMailInfo();
                                        m_objMbxMailInfo.m_lStartMailOffset = m_lMailStartOffset;
                                        m_objMbxMailInfo.m_lEndMailOffset = m_lMailEndOffset;
                                        m_objMbxMailInfo.m_lSize = (m_lMailEndOffset - m_lMailStartOffset);
                                        m_objQMailObjToWrite.Enqueue(m_objMbxMailInfo);
                                        // Wakes the writer thread if it is waiting on an empty
                                        // queue.
                                        m_objQOptimizationEvent.Set();
                                    }
                                    // The marker position becomes the next region's start, and the
                                    // end goes back to open.
                                    m_lMailStartOffset = m_lStartchunk;
                                    m_lMailEndOffset = -1;
                                    m_foundStartHeaderFound = true;
                                    m_foundEndHeaderFound = false;
                                }
                            }
                        }
                    }
                }//end While
                //lets see until end offset if mail data is not found - we have to mark it as a mail
                //this is ending case - the last mail of this range runs on to the next record, past the end offset if need be, or to the file end
                if (m_lMailStartOffset > 0 &&
                    m_lMailStartOffset < m_objThreadContext.m_lTotalFileSize &&
                    m_lMailEndOffset == -1
                    )
                {
                    // Reached when this range held a marker after offset 0. That last region is
                    // still open, so it is followed past m_lEndChunk to the next marker or to the
                    // file end. The next thread queues its own leading region with start 0 and the
                    // writer drops it, so this thread is the one that writes these bytes.
                    if (true == m_foundStartHeaderFound)
                    {
                        // The pass restarts at the open region's start. The first marker met is
                        // that same one, which yields end = start - 1, below the start, so nothing
                        // is queued and the start is set to the same offset again.
                        m_lStartchunk = m_lMailStartOffset;
                        m_foundEndHeaderFound = false;
                        bool m_bMailEndFound = false;

                        // Bounded by the total file size, not by this thread's range end.
                        while (m_lStartchunk + 7 <= m_objThreadContext.m_lTotalFileSize 
                                                    && false == m_bStopProcess 
                                                    && false == m_bMailEndFound)
                        {
                            if (((m_lStartchunk - 6) > 0))
                            {
                                m_lStartchunk = m_lStartchunk - 6;
                            }
                            if (m_objCFile.ReadData(out m_bytData, (ulong)m_lStartchunk, (uint)m_bytReadchunksize))
                            {
                                for (int m_iIndex = 0; m_iIndex < m_bytData.Length; m_iIndex++, m_lStartchunk++)
                                {
                                    // There is no range-end test in this pass; it stops at the
                                    // window end, on stop, or once a region has been queued past
                                    // the range end.
                                    if (((m_iIndex + 7) >= m_bytData.Length || true == m_bStopProcess || true == m_bMailEndFound))
                                    {
                                        m_lStartchunk = m_lStartchunk + 6;
                                        break;
                                    }
                                    if ((true == m_foundStartHeaderFound) && (false == m_foundEndHeaderFound))
                                    {
                                        // No range-start guard is needed, because this pass starts
                                        // just before the open region and not in the previous
                                        // thread's range.
                                        if (true == IsBATMarkerFound(ref m_bytData, ref m_iIndex))
                                        {
                                            m_lMailEndOffset = m_lStartchunk - 1;
                                            if (m_lMailStartOffset < m_lMailEndOffset)
                                            {
                                                if (m_lMailStartOffset > 0)
                                                {
                                                    m_lMailStartOffset = m_lMailStartOffset + 48;
                                                }

                                                m_objMbxMailInfo = new MboxHelper.MboxMailInfo();
                                                m_objMbxMailInfo.m_lStartMailOffset = m_lMailStartOffset;
                                                m_objMbxMailInfo.m_lEndMailOffset = m_lMailEndOffset;
                                                m_objMbxMailInfo.m_lSize = (m_lMailEndOffset - m_lMailStartOffset);
                                                m_objQMailObjToWrite.Enqueue(m_objMbxMailInfo);
                                                m_objQOptimizationEvent.Set();
                                                // The main loop already tested every offset below
                                                // m_lEndChunk, so the first region queued here
                                                // normally ends past it and finishes the pass.
                                                m_bMailEndFound = (m_lStartchunk >= m_objThreadContext.m_lEndChunk);
                                            }
                                            m_lMailStartOffset = m_lStartchunk;
                                            m_lMailEndOffset = -1;
                                            m_foundStartHeaderFound = true;
                                            m_foundEndHeaderFound = false;
                                        }
                                    }
                                }
                            }
                        }//end While
                        // No further marker up to the file end: the open region runs to the total
                        // size. Example: start 9,000,000 in a 10,000,000-byte file queues
                        // {9,000,048, 10,000,000, size 999,952}.
                        if (false == m_bMailEndFound && m_lMailStartOffset < m_objThreadContext.m_lTotalFileSize)
                        {
                            if (m_lMailStartOffset > 0)
                            {
                                m_lMailStartOffset = m_lMailStartOffset + 48;
                            }
                            m_objMbxMailInfo = new MboxHelper.MboxMailInfo();
                            m_objMbxMailInfo.m_lStartMailOffset = m_lMailStartOffset;
                            m_objMbxMailInfo.m_lEndMailOffset = m_objThreadContext.m_lTotalFileSize;
                            m_objMbxMailInfo.m_lSize = (m_objThreadContext.m_lTotalFileSize - m_lMailStartOffset);
                            m_objQMailObjToWrite.Enqueue(m_objMbxMailInfo);
                            m_objQOptimizationEvent.Set();
                        }
                    }
                }//end if loop for ending case
            }
            catch (Exception m_excep)
            {
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                if (null != m_objCFile)
                {
                    m_objCFile.Dispose();
                }
                // Sets both events even after an exception, so the writer wakes, rechecks
                // AllThreadsCompleted and can finish.
                m_objThreadContext.m_doneEvent.Set();
                m_objQOptimizationEvent.Set();
            }
        }

        /// <summary>
        /// Thread that processes Queue and processes the Mails to the specified location
        /// </summary>
        /// <param name="p_objThreadParam"></param>
        private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
        {
            // Each Scan restarts the mail count; it increases only when a mail is raised to an
            // eGetMail subscriber.
            m_uiSuccessMailCnt = 0;
            MboxHelper.MboxMailInfo m_objMboxMailInfo = null;
            Int64 m_lFileSize = m_objHelperClass.GetFileSize();
            byte[] m_bytMailData = null;
            MboxHelper.ThreadParams m_objThreadParam = (MboxHelper.ThreadParams)p_objThreadParam;
            int m_iPercentage = -1;
            // The writer has its own CFile and MailManipulator; the manipulator's attachment
            // events are forwarded through m_objMailManipulator_eGetAttachment.
            MemoryMappedFiles.CFile m_objCFile = new MemoryMappedFiles.CFile(m_objHelperClass.GetSourceFilePath());
            TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
            m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
            
            string strGuid = string.Empty;
            try
            {
                if (null == m_objCFile)
                {
                    return;
                }
                if (false == m_objCFile.OpenFile())
                {
                    return;
                }
                // Keeps running while any search thread is unfinished or records remain queued, so
                // records queued just before the last thread finished are still written.
                while (false == AllThreadsCompleted() || m_objQMailObjToWrite.Count > 0)
                {
                    m_bytMailData = null;
                    m_objLocalMailManipulator.m_objMail = null;
                    m_objMboxMailInfo = null;
                    // On an empty queue it blocks until a producer sets the event, then resets it
                    // for the next wait and re-evaluates the loop condition.
                    if (m_objQMailObjToWrite.Count <= 0)
                    {
                        m_objQOptimizationEvent.WaitOne();
                        m_objQOptimizationEvent.Reset();
                        continue;
                    }
                    else
                    {
                        // There is only one consumer, so a positive Count followed by Dequeue
                        // cannot be emptied by another reader in between.
                        m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_objQMailObjToWrite.Dequeue();
                    }
                    // Drops each search thread's leading region, which is queued with start 0 (see
                    // ThreadProcSearchMails).
                    if ((null == m_objMboxMailInfo) || (0 == m_objMboxMailInfo.m_lStartMailOffset))
                    {
                        continue;
                    }
                    // Defensive check that the record spans at least one byte; failing records are
                    // logged and skipped.
                    if (false == (m_objMboxMailInfo.m_lStartMailOffset < m_objMboxMailInfo.m_lEndMailOffset))
                    {
                        m_objHelperClass.m_objLogFile.Info("Mail Start and End Finding Error!!!");
                        continue;
                    }
                    // A failed read skips only this mail; the loop goes on with the next record.
                    if (false == m_objCFile.ReadData(out m_bytMailData, (ulong)(m_objMboxMailInfo.m_lStartMailOffset), (uint)m_objMboxMailInfo.m_lSize))
                    {
                        m_objHelperClass.m_objLogFile.Info("Read Error !!!");
                        continue;
                    }
                    else
                    {
                        //saving file
                        string m_strOriginalEMLPath = m_objHelperClass.m_strDestinationPath + this.m_ReaderGuid.ToString() + "_" + m_objMboxMailInfo.m_lStartMailOffset.ToString() + ".eml";
                        try
                        {
                            // The path is the helper's destination path, the reader GUID, an
                            // underscore, the start offset and .eml, joined with no separator
                            // added. The raw bytes are written first, header mapping runs on that
                            // raw file, and then CreateNewEmlFile rebuilds it in place.
                            File.WriteAllBytes(m_strOriginalEMLPath, m_bytMailData);
                            m_bytMailData = null;
                            m_objLocalMailManipulator.m_objMail = new TORTEZA.SysMessagingItems.Mail();
                            m_objLocalMailManipulator.m_objMail.m_objMailID = new TORTEZA.SysMessagingItems.MailID();
                            // Mail ID and generic ID are both the GUID followed by the start
                            // offset with no underscore; that string keys m_objAllMails, and
                            // attachment lookups by generic ID find the same entry.
                            m_objLocalMailManipulator.m_objMail.m_objMailID.m_strGenericID = m_objLocalMailManipulator.m_objMail.m_objMailID.m_strMailID = this.m_ReaderGuid.ToString() + m_objMboxMailInfo.m_lStartMailOffset.ToString();
                            // The folder ID comes from the folder created by this Scan, so
                            // RaiseFolderFoundEvent must have run first.
                            m_objLocalMailManipulator.m_objMail.m_objMailID.m_objFolderID = m_objFolder.m_objFolderID;
                            m_objLocalMailManipulator.MailHeaderPropertiesMapping(m_strOriginalEMLPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(),this.m_oAttachFilter);
                            //file is saved hence now say FromMson file is properly formed
                            CreateNewEmlFile(m_strOriginalEMLPath);                            
                            m_objLocalMailManipulator.m_objMail.m_strEMLFilePath = m_strOriginalEMLPath;
                            // Stores the ID, offsets, size and EML path on the record; the size is
                            // recomputed as end minus start, which equals the size queued by the
                            // search thread.
                            m_objMboxMailInfo.SetProperties(m_objLocalMailManipulator.m_objMail.m_objMailID, m_objMboxMailInfo.m_lStartMailOffset,
                                                                                   m_objMboxMailInfo.m_lEndMailOffset,
                                                                                   (m_objMboxMailInfo.m_lEndMailOffset - m_objMboxMailInfo.m_lStartMailOffset),
                                                                                   m_strOriginalEMLPath);
                            // Hashtable.Add throws on a duplicate key; the inner catch logs it,
                            // and that mail is neither raised nor counted.
                            m_objAllMails.Add(m_objLocalMailManipulator.m_objMail.m_objMailID.m_strMailID, m_objMboxMailInfo);
                            // With no eGetMail subscriber the mail is still stored for later
                            // retrieval but is not counted.
                            if (null != this.eGetMail)
                            {
                                // In CONTRAST mode the EML file is deleted before the event,
                                // though the Mail still carries its path; SaveEMLFile recreates it
                                // from the source when the mail is requested later.
                                if (TORTEZA.MailExaminerCommon.Mode.CONTRAST == m_Mode && 
                                    false == string.IsNullOrEmpty(m_objLocalMailManipulator.m_objMail.m_strEMLFilePath) && 
                                    true == File.Exists(m_objLocalMailManipulator.m_objMail.m_strEMLFilePath))
                                {
                                    File.Delete(m_objLocalMailManipulator.m_objMail.m_strEMLFilePath);
                                }
                                m_objLocalMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
                                this.eGetMail(m_objLocalMailManipulator.m_objMail);
                                m_uiSuccessMailCnt++;
                            }

                            // Progress comes from the mail's end offset. Records from several
                            // threads arrive out of order, so only a value above the last reported
                            // one is raised: 40, 25, 55 raises 40 and then 55.
                            m_iPercentage = m_objHelperClass.CalculatePercentage(ref m_objMboxMailInfo.m_lEndMailOffset);

                            if (m_iPercentage < 0)
                            {
                                m_iPercentage = 0;
                            }
                            if (m_iPercentage <= 100 && m_iPercentage >= 0 && m_iPercentage > this.m_iPercentage)
                            {
                                this.m_iPercentage = m_iPercentage;
                                if (null != eGetPercentage)
                                {
                                    eGetPercentage(this.m_iPercentage);
                                }
                            }
                        }
                        catch (Exception m_excep)
                        {//log
                            m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                        }
                    }
                }
            }
            catch (Exception m_excep)
            {//log
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                if (null != m_objCFile)
                {
                    // The file is closed and the done event set even after an exception, so Scan's
                    // wait on this thread ends.
                    m_objCFile.CloseFile();
                }
                m_objThreadParam.m_doneEvent.Set();
                m_objQOptimizationEvent.Reset();
            }
        }

        /// <summary>
        /// Creates a new EML file using Chilkat API. Chilkat API FromMmson Message done on top of this api's saved file
        /// </summary>
        /// <param name="p_strEMLFilePath">EML File Path</param>
        /// <returns></returns>
        public bool CreateNewEmlFile(string p_strEMLFilePath)
        {
            // Rebuilds an EML file in place: it loads the message, deletes the file, copies
            // headers, recipients, bodies, sender fields and attachments into a new Chilkat.Email,
            // and saves it under the same path. It returns false only for an empty path; a missing
            // file or a caught exception still returns true.
            string m_strTo = string.Empty;
            string m_NumOfRecipients = string.Empty;
            System.Text.Encoding m_objCharsetEncode = null;

            Chilkat.Email m_objOriginalMail = new Chilkat.Email();
            Chilkat.Email m_objNewMail = new Chilkat.Email();

            if (string.IsNullOrEmpty(p_strEMLFilePath))
            {
                return false;
            }
            
            if (File.Exists(p_strEMLFilePath))
            {
                try
                {
                    // A load failure is thrown to the outer catch before anything is deleted, so
                    // an unreadable file stays on disk unchanged.
                    bool m_bResult = m_objOriginalMail.LoadEml(p_strEMLFilePath);
                    if (! m_bResult)
                    {
                        throw new Exception(m_objOriginalMail.LastErrorText);
                    }

                    try
                    {
                        // Deletion errors are ignored; the rebuilt message is saved to this same
                        // path at the end.
                        File.Delete(p_strEMLFilePath);
                    }
                    catch (Exception)
                    {
                    }

                    #region Header List

                    try
                    {
                        // Every header is copied in order by name and value; a header that fails
                        // to copy is skipped without logging.
                        int m_iCnt = m_objOriginalMail.NumHeaderFields;
                        for (int m_iIndex = 0; m_iIndex < m_iCnt; m_iIndex++)
                        { 
                            try
                            {
                                m_objNewMail.AddHeaderField(m_objOriginalMail.GetHeaderFieldName(m_iIndex), m_objOriginalMail.GetHeaderFieldValue(m_iIndex));                            
                            }
                            catch(Exception)
                            {
                            }
                        }
                    
                    }
                    catch (Exception)
                    {
                    }
                    #endregion

                    #region Local Date            

                    m_objNewMail.LocalDate = m_objOriginalMail.LocalDate;

                    #endregion

                    #region AddTo

                    m_strTo = m_NumOfRecipients = string.Empty;
                    // All To addresses are joined with ", " and added in one AddTo call with a
                    // null name; for example two addresses give "a@x, b@x". The call is made even
                    // when the joined string is empty.
                    for (int m_iIndex = 0; m_iIndex < m_objOriginalMail.NumTo; m_iIndex++)
                    {
                        m_NumOfRecipients = m_objOriginalMail.GetTo(m_iIndex);
                        if (false == string.IsNullOrEmpty(m_NumOfRecipients))
                        {
                            m_strTo += m_NumOfRecipients;
                            if ((m_iIndex + 1) < m_objOriginalMail.NumTo)
                            {
                                m_strTo += ", ";
                            }
                        }
                    }
                    m_objNewMail.AddTo(null, m_strTo);
                    m_NumOfRecipients = null;
                    m_strTo = null;

                    #endregion

                    #region AddCc

                    m_strTo = m_NumOfRecipients = string.Empty;
                    // CC addresses are joined the same way and added with one AddCC call.
                    for (int m_iIndex = 0; m_iIndex < m_objOriginalMail.NumCC; m_iIndex++)
                    {
                        m_NumOfRecipients = m_objOriginalMail.GetCC(m_iIndex);
                        if (false == string.IsNullOrEmpty(m_NumOfRecipients))
                        {
                            m_strTo += m_NumOfRecipients;
                            if ((m_iIndex + 1) < m_objOriginalMail.NumCC)
                            {
                                m_strTo += ", ";
                            }
                        }
                    }
                    m_objNewMail.AddCC(null, m_strTo);
                    m_NumOfRecipients = null;
                    m_strTo = null;

                    #endregion

                    #region AddBCC 
                    m_strTo = m_NumOfRecipients = string.Empty;
                    // BCC addresses are joined the same way and added with one AddBcc call.
                    for (int m_iIndex = 0; m_iIndex <  m_objOriginalMail.NumBcc; m_iIndex++)
                    {
                        m_NumOfRecipients = m_objOriginalMail.GetBcc(m_iIndex);
                        if (false == string.IsNullOrEmpty(m_NumOfRecipients))
                        {
                            m_strTo += m_NumOfRecipients;
                            if ((m_iIndex + 1) < m_objOriginalMail.NumBcc)
                            {
                                m_strTo += ", ";
                            }
                        }
                    }
                    m_objNewMail.AddBcc(null, m_strTo);
                    m_NumOfRecipients = null;
                    m_strTo = null;

                    #endregion

                    #region body

                    // Body is copied first; when a charset is present, the HTML and plain-text
                    // bodies below are decoded with that charset and added as well.
                    m_objNewMail.Body = m_objOriginalMail.Body;                        
                    if (false == string.IsNullOrEmpty(m_objOriginalMail.Charset))
                    {
                        try
                        {
                            // Encoding.GetEncoding throws for a charset name .NET does not know;
                            // the encoding is then null.
                            m_objCharsetEncode = System.Text.Encoding.GetEncoding(m_objOriginalMail.Charset);
                        }
                        catch (Exception m_objexcep)
                        {
                            m_objCharsetEncode = null;
                            //logging
                            m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                        }
                        try
                        {
                            // Body bytes are fetched in the mail's own charset and decoded with
                            // the matching .NET encoding. If the lookup above failed, GetString on
                            // the null encoding throws into the catch below, and only the plain
                            // Body copy remains.
                            if (true == m_objOriginalMail.HasHtmlBody())
                            {
                                m_objNewMail.SetHtmlBody(m_objCharsetEncode.GetString(m_objOriginalMail.GetMbHtmlBody(m_objOriginalMail.Charset)));
                            }
                            if (true == m_objOriginalMail.HasPlainTextBody())
                            {
                                m_objNewMail.AddPlainTextAlternativeBody(m_objCharsetEncode.GetString(m_objOriginalMail.GetMbPlainTextBody(m_objOriginalMail.Charset)));
                            }
                        }
                        catch (Exception m_objexcep)
                        {
                            //logging
                            m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                        }
                    }

                    #endregion

                    #region from
            
                    // Sender name and address are copied directly; when the address comes back
                    // empty, the raw From header value is used in its place.
                    m_objNewMail.FromName = m_objOriginalMail.FromName;                        
                    m_objNewMail.FromAddress = m_objOriginalMail.FromAddress;

                    try
                    {
                        if (string.IsNullOrEmpty(m_objNewMail.FromAddress))
                        {
                            int m_iCnt = m_objOriginalMail.NumHeaderFields;
                            string m_strHeaderName = string.Empty;

                            for (int m_iIndex = 0; m_iIndex < m_iCnt; m_iIndex++)
                            {
                                m_strHeaderName = m_objOriginalMail.GetHeaderFieldName(m_iIndex);
                                // ToLower makes the name match case-insensitive; the first header
                                // named from is used, and the loop stops there.
                                if (m_strHeaderName.ToLower().Equals("from"))
                                {
                                    m_objNewMail.FromAddress = m_objOriginalMail.GetHeaderField(m_strHeaderName);
                                    break;
                                }
                                m_strHeaderName = null;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    #endregion

                    #region subject, mailer
                    
                    // Subject, reply-to and mailer are copied as plain strings.
                    m_objNewMail.Subject = m_objOriginalMail.Subject;                           
                    m_objNewMail.ReplyTo = m_objOriginalMail.ReplyTo;
                    m_objNewMail.Mailer = m_objOriginalMail.Mailer;

                    #endregion

                    #region attachments
                    // Each attachment is re-added from memory with its file name, data and content
                    // type, by index.
                    for (int m_iIndex = 0; m_iIndex < m_objOriginalMail.NumAttachments; m_iIndex++)
                    {
                        m_objNewMail.SetAttachmentFilename(m_iIndex, m_objOriginalMail.GetAttachmentFilename(m_iIndex));
                        m_objNewMail.AddDataAttachment2(m_objOriginalMail.GetAttachmentFilename(m_iIndex), m_objOriginalMail.GetAttachmentData(m_iIndex), m_objOriginalMail.GetAttachmentContentType(m_iIndex));
                    }
                    #endregion

                    #region Attach Message

                for (int m_iIndex = 0; 
                            m_iIndex < m_objOriginalMail.NumAttachedMessages; 
                            m_iIndex++)
                    {
                        // Each attached message with a file name is written to the helper's
                        // destination path, attached to the new mail as a file, and then left
                        // behind as an empty file.
                        string m_strFileName = m_objOriginalMail.GetAttachedMessageFilename(m_iIndex);

                        if (false == string.IsNullOrEmpty(m_strFileName))
                        {

                            byte[] m_bytMailData     = null;
                            FileStream m_objFileData = null;
                            try
                            {
                                //keep only the file name part so the file lands in the destination path
                                m_strFileName = Path.GetFileName(m_strFileName);
                                // A name that is empty after stripping directories skips this
                                // attached message.
                                if (string.IsNullOrEmpty(m_strFileName))
                                {
                                    continue;
                                }
                                //Extract from memory -> retain mime fields
                                Chilkat.Email m_objNewAttachedMessage = m_objOriginalMail.GetAttachedMessage(m_iIndex);

                                // The attached message's full MIME bytes are what gets written, so
                                // its own headers and parts stay inside the attachment.
                                m_bytMailData = m_objNewAttachedMessage.GetMimeBinary();
                                try
                                {
                                    // FileMode.Create overwrites any file of the same name already
                                    // in the destination path.
                                    m_objFileData = new FileStream(m_objHelperClass.m_strDestinationPath + "\\" + m_strFileName, FileMode.Create);
                                    m_objFileData.Write(m_bytMailData, 0, m_bytMailData.Length);
                                }
                                catch(Exception)
                                {
                                }
                                finally
                                {
                                    m_objFileData.Close();
                                    m_objFileData      = null;
                                    m_objNewAttachedMessage  = null;
                                    m_bytMailData      = null;
                                }
                                m_objNewMail.AddFileAttachment(m_objHelperClass.m_strDestinationPath + "\\" + m_strFileName);
                                //empty the file left in the destination path
                                try
                                {
                                    File.Create(m_objHelperClass.m_strDestinationPath + "\\" + m_strFileName).Close();
                                }
                                catch (Exception)
                                {
                                }
                                m_strFileName = null;
                            }
                            catch (Exception m_objexcep)
                            { 
                                //logging
                                m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                            }
                        }
                    }
                    #endregion

                    if (null != m_objOriginalMail)
                    {
                        // The loaded message is released before saving, since nothing below reads
                        // it.
                        m_objOriginalMail.Dispose();
                        m_objOriginalMail = null;
                    }
                    // Writes the rebuilt message to the same path the input was loaded from.
                    m_objNewMail.SaveEml(p_strEMLFilePath);

                    if (null != m_objNewMail)
                    {
                        m_objNewMail.Dispose();
                        m_objNewMail = null;
                    }
                }
                catch (Exception m_objexcep)
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                }
            }
            else
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("File does not Exists.");
            }
            return true;
        }

		/// <summary>
		/// adds attachments
		/// </summary>
		/// <param name="p_objMail">Mail Object</param>
		private void addAttachments(ref Chilkat.Email p_objMail)
		{
			// Walks attached messages depth-first: for each one it first handles that message's
			// own attached messages by recursion, then attaches its MIME bytes to p_objMail. A
			// failing message is logged and the loop continues; any other error is swallowed.
			try
			{
				//Inner most nesting
				for (int m_icntMsg = 0; m_icntMsg < p_objMail.NumAttachedMessages; m_icntMsg++)
				{
					string m_strMsgFileName = p_objMail.GetAttachedMessageFilename(m_icntMsg);
					if(false == string.IsNullOrEmpty(m_strMsgFileName))
					{
						byte[] m_bytMailData = null;
						try
						{
							//Extract from memory -> retain mime fields
							Chilkat.Email m_objAttachedMessage = p_objMail.GetAttachedMessage(m_icntMsg);

							//recursive call to extract the inner most nested attachments
							addAttachments(ref  m_objAttachedMessage);			

							m_bytMailData = m_objAttachedMessage.GetMimeBinary();
							p_objMail.AttachMessage(m_bytMailData);
							m_bytMailData = null;
						}
						catch(Exception m_objexcep)
						{
							m_bytMailData = null;
							//logging
							m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
						}
					}
				}
				
			}
			catch(Exception )
			{}
		}
        /// <summary>
        /// Saves EML File using Chilkat Api
        /// </summary>
        /// <param name="p_strSourceEMLFileName">Source File Name</param>
        /// <param name="p_strDestinationPath">Destination Path</param>
        /// <returns></returns>
        public bool SaveEml(string p_strSourceEMLFileName, string p_strDestinationPath)
        {
            Chilkat.Email m_objOriginalMail = new Chilkat.Email();
            Chilkat.Email m_objNewMail = new Chilkat.Email();
            // Returns false only when the source EML cannot be loaded.
            bool m_bResult = m_objOriginalMail.LoadEml(p_strSourceEMLFileName);
            if (!m_bResult)
            {
                return false;
            }
            // Bounce address, charset and body are copied onto the new message before the
            // charset-specific bodies below.
            m_objNewMail.BounceAddress = m_objOriginalMail.BounceAddress;
            m_objNewMail.Charset = m_objOriginalMail.Charset;
            m_objNewMail.Body       = m_objOriginalMail.Body;
            if (false == string.IsNullOrEmpty(m_objOriginalMail.Charset))
            {
                try
                {
                    System.Text.Encoding m_objCharsetEncode = System.Text.Encoding.GetEncoding(m_objOriginalMail.Charset);
                }
                catch (Exception m_objexcep)
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                }
                try
                {
                    if (true == m_objOriginalMail.HasHtmlBody())
                    {
                        m_objNewMail.SetMbHtmlBody(m_objOriginalMail.Charset, m_objOriginalMail.GetMbHtmlBody(m_objOriginalMail.Charset));
                    }
                    if (true == m_objOriginalMail.HasPlainTextBody())
                    {
                        m_objNewMail.SetMbPlainTextBody(m_objOriginalMail.Charset, m_objOriginalMail.GetMbPlainTextBody(m_objOriginalMail.Charset));
                    }
                }
                catch (Exception m_objexcep)
                {
                    //logging
                    m_objHelperClass.m_objLogFile.Error(m_objexcep.Message + "\n" + m_objexcep.StackTrace);
                }
            }
            for (int m_iIndex = 0; m_iIndex < m_objOriginalMail.NumHeaderFields; m_iIndex++)
            {
                m_objNewMail.AddHeaderField(m_objOriginalMail.GetHeaderFieldName(m_iIndex), m_objOriginalMail.GetHeaderFieldValue(m_iIndex));
                
            }
            m_objNewMail.EmailDate = m_objOriginalMail.EmailDate;
            m_objNewMail.FileDistList = m_objOriginalMail.FileDistList;
            m_objNewMail.From = m_objOriginalMail.From;
            m_objNewMail.FromAddress = m_objOriginalMail.FromAddress;
            m_objNewMail.FromName = m_objOriginalMail.FromName;
            m_objNewMail.LocalDate = m_objOriginalMail.LocalDate;
            m_objNewMail.Mailer = m_objOriginalMail.Mailer;
            
            for (int iCnt = 0; iCnt < m_objOriginalMail.NumAlternatives; iCnt++)
            {
            }

            return true;
        }

        /// <summary>
        /// resets all the control variables
        /// </summary>
        private void ResetCountVariables()
        {
            // Clears the counters returned by the list methods; Reset() does not call this and
            // touches only the stop flag.
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
        }

        /// <summary>
        /// gets mail list
        /// </summary>
        /// <param name="p_objGetMailListParams"> structure to perform, suspend, resume and quit threads</param>
        private void ThreadProcGetMailList(object p_objGetMailListParams)
        {
            // Every early return below sets the done event, because the calling method blocks on
            // it and would otherwise never return.
            MboxHelper.GetMailListParams m_objGetMailListParams = (MboxHelper.GetMailListParams)p_objGetMailListParams;
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailList()");
            if (true == m_bStopProcess)
            {
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string m_strDstFilePath = m_objHelperClass.GetDestinationPath();
            // An empty ID array or an empty destination path ends the run with a count of zero.
            if (m_objGetMailListParams.m_objMailIds.Length <= 0 || string.IsNullOrEmpty(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (false == Directory.Exists(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            // An empty table means neither Scan nor DeSerialize has filled it yet.
            if (m_objAllMails.Count <= 0)
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            try
            {
                for (int m_iIndex = 0; m_iIndex < m_objGetMailListParams.m_objMailIds.Length; m_iIndex++)
                {
                    if (true == m_bStopProcess)
                    {
                        break;
                    }
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Progress is the share of IDs done before this one: with 4 IDs it
                            // reports 0, 25, 50 and 75, and never 100. The shared field
                            // m_iPercentage is overwritten.
                            m_iPercentage = (int)((m_iIndex * 100) / m_objGetMailListParams.m_objMailIds.Length);
                            if (0 <= m_iPercentage && 100 >= m_iPercentage)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch(Exception m_excep)
                        {
                            //logging
                            m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                        }
                    }
                    try
                    {
                        // Looks up by m_strMailID; an unknown ID gives null and is skipped
                        // silently.
                        MboxHelper.MboxMailInfo m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_objAllMails[m_objGetMailListParams.m_objMailIds[m_iIndex].m_strMailID];
                        if (null != m_objMboxMailInfo)
                        {
                            // SaveEMLFile reuses or re-extracts the file and may update
                            // m_strEmlPath on the stored record.
                            if (true == SaveEMLFile(ref m_strDstFilePath, ref m_objMboxMailInfo))
                            {
                                TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                                m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
                                m_objLocalMailManipulator.m_objMail = new Mail();
                                m_objLocalMailManipulator.m_objMail.m_strEMLFilePath = m_objMboxMailInfo.m_strEmlPath;
                                m_objLocalMailManipulator.m_objMail.m_objMailID = m_objMboxMailInfo.m_objMail_ID;
                                // No attachment filter is passed on this path.
                                m_objLocalMailManipulator.MailHeaderPropertiesMapping(m_objMboxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(),null);                                

                                m_objLocalMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
                                // Counted even when nobody subscribes to eGetMail, unlike in the
                                // writer thread.
                                m_uiSuccessMailCnt++;
                                //send the data to front end user
                                if (null != this.eGetMail)
                                {
                                    this.eGetMail(m_objLocalMailManipulator.m_objMail);
                                }
                            }
                        }
                    }
                    catch (Exception m_excep)
                    {
                        //logging
                        m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                    }
                }

            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// get folder Items
        /// </summary>
        /// <param name="p_objGetMailListParams"> structure to perform, suspend, resume and quit threads</param>
        private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
        {
            // Counts every table entry visited, matching or not, for the progress value.
            int m_icnt = 0;
            MboxHelper.GetFolderItemsParams m_objGetFolderItemsParams = (MboxHelper.GetFolderItemsParams)p_objGetFolderItemsParams;
            MboxHelper.MboxMailInfo m_objMboxMailInfo = null;
            TORTEZA.MailExaminerCommon.AttachFilterOptions m_AttachFilterOptions = null;
            // The filter comes from GetParams; it is null when the call came through
            // GetFolderItems(FolderID).
            if (null != m_objGetFolderItemsParams.m_oGetParams) {m_AttachFilterOptions = m_objGetFolderItemsParams.m_oGetParams.AttachFilter;}
            //logging
            m_objHelperClass.m_objLogFile.Info("BatMailAnalyser -> GetMailList()");
            if (true == m_bStopProcess)
            {
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (null == m_objGetFolderItemsParams.m_objFolderId)
            {
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (null == m_objGetFolderItemsParams.m_objFolderId.m_strFolderID)
            {
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string m_strDstFilePath = m_objHelperClass.GetDestinationPath();
            // With an empty table or no destination path the run ends at once, and the completion
            // event reports zero.
            if (m_objAllMails.Count <= 0 || string.IsNullOrEmpty(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (false == Directory.Exists(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                // Hashtable order is not defined, so mails are raised in no fixed order.
                foreach(object m_enumerator in m_objAllMails.Values)
                {
                    if (true == m_bStopProcess) {break;}
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Progress over all entries: with 200 entries, entry 50 reports 25.
                            m_iPercentage = (int)((m_icnt * 100) / m_objAllMails.Count);
                            if (0 <= m_iPercentage && 100 >= m_iPercentage)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch(Exception m_excep)
                        {
                            //logging
                            m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                        }
                    }
                    try
                    {
                        m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_enumerator;
                        // Only mails whose folder ID string matches are extracted; because &&
                        // short-circuits, SaveEMLFile is not called for other folders. Each Scan
                        // creates one folder, so with that folder's ID every stored mail matches.
                        if (((null != m_objMboxMailInfo) && (m_objMboxMailInfo.m_objMail_ID.m_objFolderID.m_strFolderID.Equals(m_objGetFolderItemsParams.m_objFolderId.m_strFolderID)) && (null != m_objMboxMailInfo.m_objMail_ID)) &&  
                            (true == SaveEMLFile(ref m_strDstFilePath, ref m_objMboxMailInfo)))
                        {
                            TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                            m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            m_objLocalMailManipulator.m_objMail = new Mail();
                            m_objLocalMailManipulator.m_objMail.m_strEMLFilePath = m_objMboxMailInfo.m_strEmlPath;
                            m_objLocalMailManipulator.m_objMail.m_objMailID = m_objMboxMailInfo.m_objMail_ID;
                            m_objLocalMailManipulator.MailHeaderPropertiesMapping(m_objMboxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(),m_AttachFilterOptions);

                            #region Filters
                            TORTEZA.SysReader2Helper.SysReader2CommanMethods m_objwriteFroMailAltered = null;
                            if (null != m_objGetFolderItemsParams.m_oGetParams) 
                            {
                                //while filter operation we will be creating a temp file - at end this temp file to be deleted | from ProcessMail
                                try
                                {
                                    // applyFilter may set b_IsFilterOn to false; the mail is then
                                    // dropped and neither counted nor raised.
                                    if (null != m_objGetFolderItemsParams.m_oGetParams && null != m_objGetFolderItemsParams.m_oGetParams.ObjectFilter &&
                                        true == m_objGetFolderItemsParams.m_oGetParams.ObjectFilter.bIsEmailFilter)
                                    {
                                        m_objwriteFroMailAltered = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                                        bool b_IsFilterOn = true;
                                        m_objwriteFroMailAltered.applyFilter(ref b_IsFilterOn,m_objGetFolderItemsParams.m_oGetParams,m_objLocalMailManipulator.m_objMail.m_strEMLFilePath, TORTEZA.SysReader2Helper.MailItemType.MBOXFormat);
                                        m_objwriteFroMailAltered = null;
                                        if (false == b_IsFilterOn) {m_objLocalMailManipulator.m_objMail = null;}
                                    }
                                    // In CONTRAST mode the extracted file is deleted after mapping
                                    // and filtering; errors in this block are ignored.
                                    if (m_objGetFolderItemsParams.m_oGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.CONTRAST) && true == File.Exists(m_objMboxMailInfo.m_strEmlPath))
                                    {
                                        File.Delete(m_objMboxMailInfo.m_strEmlPath);
                                    }
                                }
                                catch (Exception){}
                            }
                            #endregion
                            // Counted whether or not eGetMail has subscribers.
                            if (null != m_objLocalMailManipulator.m_objMail)
                            {
                                m_objLocalMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
                                m_uiSuccessMailCnt++;
                                //send the data to front end user
                                if (null != this.eGetMail)
                                {
                                    this.eGetMail(m_objLocalMailManipulator.m_objMail);
                                }
                            }
                        }
                    }
                    catch (Exception m_excep)
                    {
                        //logging
                        m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                    }
                    // Incremented for every entry, including skipped and failing ones, so progress
                    // stays tied to table size.
                    m_icnt++;
                }
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                m_AttachFilterOptions = null;
                m_objMboxMailInfo = null;
                // The done event is set in finally so that processFolderParams is released even
                // after an exception.
                m_objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// thread gets attachements from attachment ids
        /// </summary>
        /// <param name="p_objGetAttachmentsFromIdsParams">structure to facilitate threading operation</param>
        private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
        {
            // Every early return below sets the done event, because
            // GetAttachmentsFromAttachmentIds blocks on it.
            MboxHelper.GetAttachmentsFromIdsParams m_objGetAttachmentsFromIdsParams = (MboxHelper.GetAttachmentsFromIdsParams)p_objGetAttachmentsFromIdsParams;
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailsFromMailIds()");
            if (true == m_bStopProcess)
            {
                m_objGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            string m_strDstFilePath = m_objHelperClass.GetDestinationPath();
            if (m_objGetAttachmentsFromIdsParams.m_objAttachmentIds.Length <= 0 || string.IsNullOrEmpty(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                m_objGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (false == Directory.Exists(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                m_objGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if (m_objAllMails.Count <= 0)
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                m_objGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            MboxHelper.MboxMailInfo m_objMboxMailInfo = null;
            AttachmentID m_objAttachmentID = null;
            Attachment m_objAttachment = null;

            try
            {
                for (int m_iIndex = 0; m_iIndex < m_objGetAttachmentsFromIdsParams.m_objAttachmentIds.Length; m_iIndex++)
                {
                    if (true == m_bStopProcess)
                    {
                        break;
                    }
                    if (null != eGetPercentage)
                    {
                        try
                        {
                            // Index-based progress: with 10 IDs it reports 0, 10, …, 90.
                            m_iPercentage = (int)((m_iIndex * 100) / m_objGetAttachmentsFromIdsParams.m_objAttachmentIds.Length);
                            if (0 <= m_iPercentage && 100 >= m_iPercentage)
                            {
                                eGetPercentage(m_iPercentage);
                            }
                        }
                        catch(Exception m_excep)
                        {
                            //logging
                            m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                        }
                    }
                    try
                    {
                        // The owning mail is looked up by the attachment's item generic ID, which
                        // the writer set equal to the mail ID key.
                        m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_objAllMails[m_objGetAttachmentsFromIdsParams.m_objAttachmentIds[m_iIndex].m_objItemID.m_strGenericID];
                        m_objAttachmentID = (AttachmentID)m_objGetAttachmentsFromIdsParams.m_objAttachmentIds[m_iIndex];
                        if (true == SaveEMLFile(ref m_strDstFilePath, ref m_objMboxMailInfo))
                        {
                            TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                            m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            
                            // The attachment is read from the mail's extracted EML file; it is
                            // counted only when it is found and eGetAttachment has a subscriber.
                            m_objAttachment = m_objLocalMailManipulator.GetAttachment(m_objMboxMailInfo.m_strEmlPath, m_objAttachmentID, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());
                            if (null != m_objAttachment && null != this.eGetAttachment)
                            {
                                //raise event
                                this.eGetAttachment(m_objAttachment);
                                this.m_uiSuccessAttachmentCnt++;
                            }
                        }
                    }
                    catch (Exception m_excep)
                    {
                        //logging
                        m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                    }
                }
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
            }
            finally
            {
                m_objGetAttachmentsFromIdsParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// resets all the control variables
        /// </summary>
        public void Reset()
        {
            //initialize variables
            m_bStopProcess = false;
        }
        /// <summary>
        /// reads data and create an unique database for Mbox data
        /// </summary>
        /// <param name="p_strSourceFile"></param>
        /// <param name="p_strDestinationPath"></param>
        /// <returns></returns>
        public bool Scan(TORTEZA.MailExaminerCommon.ScanParams p_objScanParams)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Scan()");
            TORTEZA.MailExaminerCommon.Mode m_objMode = p_objScanParams.m_objMode;

            // Stored for the writer thread's CONTRAST check.
            this.m_Mode = p_objScanParams.m_objMode;

            // A new unsignaled event for each scan, shared by the search threads and the writer.
            m_objQOptimizationEvent = new ManualResetEvent(false);

            // The mailbox must exist before the folder, since the folder copies its ID and name.
            if (false == RaiseMailBoxFoundEvent())
            {
                return false;
            }
            if (false == RaiseFolderFoundEvent())
            {
                return false;
            }
            // A size of zero or less, including an error value, ends the scan with false.
            long m_lSizeToScan = m_objHelperClass.GetFileSize();
            if (m_lSizeToScan <= 0)
            {
                return false;
            }
            // At least one thread; the corrected count is written back into the caller's
            // ScanParams object.
            if (0 >= p_objScanParams.m_iNumOfThreadsInPool)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }

            // Files of 1 MB or less always get one thread; for example 800,000 bytes with 4
            // requested threads uses 1.
            if ((uint)1048576 >= m_lSizeToScan)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }

            #region adding filter options
                if (null != p_objScanParams.m_objGetParams)
                {
                    // Every mail written by this scan is mapped with this attachment filter.
                    this.m_oAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                }
            #endregion
            try
            {
                //find number of chunks to process at every thread
                long m_lSizePerThread = (Int64)(m_lSizeToScan / p_objScanParams.m_iNumOfThreadsInPool);
                //now initialize threads with chunk size
                Int64 m_lStartChunk = 0;
                // Size per thread uses integer division. Example: 10,000,003 bytes over 4 threads
                // gives 2,500,000 each, with ranges ending at 10,000,000; the last 3 bytes lie in
                // no range and are reached only by the last thread's ending pass.
                m_objThreadParams = new MboxHelper.ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];

                for (int m_iIndex = 0; m_iIndex < p_objScanParams.m_iNumOfThreadsInPool; m_iIndex++)
                {
                    m_objThreadParams[m_iIndex] = new MboxHelper.ThreadParams();
                    m_objThreadParams[m_iIndex].m_iThreadContext = m_iIndex;
                    m_objThreadParams[m_iIndex].m_lTotalFileSize = m_lSizeToScan;
                    m_objThreadParams[m_iIndex].m_lStartChunk = m_lStartChunk;
                    // Each range ends where the next begins, so ranges never overlap and positions
                    // are assigned without gaps up to threads × size per thread.
                    m_objThreadParams[m_iIndex].m_lEndChunk = m_lStartChunk + m_lSizePerThread;
                    m_objThreadParams[m_iIndex].m_doneEvent = new ManualResetEvent(false);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMails), m_objThreadParams[m_iIndex]);
                    m_lStartChunk = m_lStartChunk + m_lSizePerThread;
                }

                //new thread to write mail in queue to each destination
                MboxHelper.ThreadParams  objThreadParamsWriteMailsToDestination = new MboxHelper.ThreadParams();
                objThreadParamsWriteMailsToDestination.m_doneEvent = new ManualResetEvent(false);
                // The writer is queued only after the thread parameter array is fully built,
                // because AllThreadsCompleted reads it.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcWriteAllMailsInQ), objThreadParamsWriteMailsToDestination);


                foreach (MboxHelper.ThreadParams m_objThreadParam in this.m_objThreadParams)
                {
                    // Waits for every search thread and then for the writer, so every queued mail
                    // has been processed before Scan returns.
                    m_objThreadParam.m_doneEvent.WaitOne();
                }
                //wait for the write mails to destination thread 
                objThreadParamsWriteMailsToDestination.m_doneEvent.WaitOne();

                if ((this.eGetPercentage != null))
                {
                    // 100 is reported at the end whatever the writer last reported.
                    this.eGetPercentage(100);
                }
                return true;
            }
            catch (Exception m_excep)
            {//logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return false;
            }
            finally
            {
                // A full collection runs after each scan, whether it succeeded or not.
                System.GC.Collect();
            }
        }

        /// <summary>
        /// returns the reader guid
        /// </summary>
        /// <returns></returns>
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Set Process Flag
        /// </summary>
        /// <param name="bStopProcess"></param>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SetProcessFlag()");
            // Sets the flag either way and, unlike StopProcess, reports nothing; passing false
            // clears a stop.
            m_bStopProcess = p_bStopProcess;
        }

        /// <summary>
        /// stops process
        /// </summary>
        /// <returns></returns>
        public bool StopProcess()
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> StopProcess()");
            // Returns false when a stop is already in effect and true when this call sets it.
            if (m_bStopProcess) { return false; }
            m_bStopProcess = true;
            return true;
        }

        /// <summary>
        /// Returns one mail as a Mail object without raising eGetMail, after making sure its EML
        /// file exists through SaveEMLFile; returns null for unknown IDs, a missing destination
        /// folder or any failure.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail ProcessMail(TORTEZA.SysMessagingItems.MailID p_objMailId, TORTEZA.MailExaminerCommon.GetParams p_objGetParams)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMail()");

            TORTEZA.MailExaminerCommon.AttachFilterOptions m_AttachFilterOptions  = null;
            if (null != p_objGetParams) {m_AttachFilterOptions = p_objGetParams.AttachFilter;}
                
            string m_strDstFilePath = m_objHelperClass.GetDestinationPath();
            // An empty mail ID or a missing destination returns null before any file work.
            if (string.IsNullOrEmpty(p_objMailId.m_strMailID))
            {
                return null;
            }
            if (string.IsNullOrEmpty(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("input cannot be NULL !!!");
                return null;
            }
            if (false == Directory.Exists(m_strDstFilePath))
            {
                //logging
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                return null;
            }
            // Keyed by m_strMailID, the same key the writer used.
            MboxHelper.MboxMailInfo m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_objAllMails[p_objMailId.m_strMailID];
            if (null == m_objMboxMailInfo)
            {
                return null;
            }
            // Attachment handlers are detached for this call, so attachments found while mapping
            // are not raised; the finally block restores them even after an exception.
            TORTEZA.Reader.AttachmentFound m_objAttachmentHandlers = this.eGetAttachment;
            this.eGetAttachment = null;
            try
            {
                if (true == SaveEMLFile(ref m_strDstFilePath, ref m_objMboxMailInfo))
                {
                    TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                    m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    m_objLocalMailManipulator.m_objMail = new Mail();
                    m_objLocalMailManipulator.m_objMail.m_strEMLFilePath = m_objMboxMailInfo.m_strEmlPath;
                    m_objLocalMailManipulator.m_objMail.m_objMailID = m_objMboxMailInfo.m_objMail_ID;
                    // Only this single-mail path sets the folder path on the Mail before mapping.
                    m_objLocalMailManipulator.m_objMail.m_strFolderPath = this.m_objFolder.m_folderPath;

                    m_objLocalMailManipulator.MailHeaderPropertiesMapping(m_objMboxMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), m_AttachFilterOptions);

                    m_objLocalMailManipulator.m_objMail.m_objIPMClassType = IPMClassType.IPM_NOTE;
                    return m_objLocalMailManipulator.m_objMail;
                }
                return null;
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return null;
            }
            finally
            {
                this.eGetAttachment = m_objAttachmentHandlers;
            }
        }

        /// <summary>
        /// gets mail
        /// </summary>
        /// <param name="p_objMailId"></param>
        /// <returns></returns>
        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            // Takes the same path as ProcessMail with no GetParams, so no attachment filter or
            // object filter applies.
            return ProcessMail(p_objMailId, null);
        }

        /// <summary>
        /// A pair of strings for an attachment's name and file path; both start as empty strings.
        /// </summary>
        public class AttachmentInfo
        {
            public string m_strAttachFileName;
            public string m_strFilePath;
            public AttachmentInfo()
            {
                m_strAttachFileName = string.Empty;
                m_strFilePath       = string.Empty;
            }
        }

        /// <summary>
        /// gets attachment
        /// </summary>
        /// <param name="p_objAttachmentId"></param>
        /// <returns></returns>
        public TORTEZA.SysMessagingItems.Attachment GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_objAttachmentId)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetAttachment()");
            // An empty attachment ID or an empty table returns null at once.
            if (string.IsNullOrEmpty(p_objAttachmentId.m_strAttachmentID))
            {
                return null;
            }
            if (m_objAllMails.Count <= 0)
            {
                return null;
            }
            // The owning mail is found by the item's generic ID, which equals the mail ID key.
            MboxHelper.MboxMailInfo m_objMboxMailInfo = (MboxHelper.MboxMailInfo)m_objAllMails[p_objAttachmentId.m_objItemID.m_strGenericID];
            if (null == m_objMboxMailInfo)
            {
                return null;
            }
            if (null == m_objHelperClass)
            {
                return null;
            }
            string m_strDstPath = m_objHelperClass.GetDestinationPath();

            // As in ProcessMail, subscribers get no attachment events during this call; the
            // handlers are restored in finally.
            TORTEZA.Reader.AttachmentFound m_objAttachmentHandlers = this.eGetAttachment;
            this.eGetAttachment = null;
            try
            {
                if (true == SaveEMLFile(ref m_strDstPath, ref m_objMboxMailInfo))
                {
                    TORTEZA.MessagingHelper.MailManipulator m_objLocalMailManipulator = new TORTEZA.MessagingHelper.MailManipulator();
                    m_objLocalMailManipulator.eGetAttachment += new TORTEZA.MessagingHelper.AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    // The attachment is read from the mail's EML file, which SaveEMLFile just
                    // reused or re-extracted.
                    return m_objLocalMailManipulator.GetAttachment(m_objMboxMailInfo.m_strEmlPath, p_objAttachmentId, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());
                }
                return null;
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return null;
            }
            finally
            {
                this.eGetAttachment = m_objAttachmentHandlers;
            }
        }

        /// <summary>
        /// gets mail list
        /// </summary>
        /// <param name="p_objMailIds"></param>
        /// <returns></returns>
        public uint GetMailList(MailID[] p_objMailIds)
        {
            //initialize the control structure
            ResetCountVariables();
            //initialize structure to perform, suspend, resume and quit threads
            MboxHelper.GetMailListParams m_objGetMailListParams = new TORTEZA.MboxHelper.GetMailListParams();
            //initialize threads
            MboxHelper.ThreadParams m_objThreadParams = new MboxHelper.ThreadParams();
            // The done event is how this caller learns the worker has finished; each of the
            // worker's exit paths sets it.
            m_objThreadParams.m_doneEvent = new ManualResetEvent(false);
            m_objGetMailListParams.m_objThreadParam = m_objThreadParams;
            //map references
            m_objGetMailListParams.m_objMailIds = new MailID[p_objMailIds.Length];
            // The IDs are copied, so changes the caller makes to its array after this point do not
            // affect the run.
            p_objMailIds.CopyTo(m_objGetMailListParams.m_objMailIds, 0);
            //create a single thread (not from thread pool - so that user interaction will not crash)
            Thread m_objNewThread = new Thread(new ParameterizedThreadStart(this.ThreadProcGetMailList));
            //start the thread            
            m_objNewThread.Start((object)m_objGetMailListParams);
            //wait for thread to complete
            m_objThreadParams.m_doneEvent.WaitOne();
            // The worker thread is joined through the event, so the call is synchronous and the
            // count is final here.
            return this.m_uiSuccessMailCnt;
        }

        /// <summary>
        /// Process EML file for MailExaminer Processing common method for all 4 versions
        /// </summary>
        /// <param name="p_oGetParams"></param>
        /// <param name="p_objFolderId"></param>
        private void processFolderParams(TORTEZA.MailExaminerCommon.GetParams p_oGetParams, FolderID p_objFolderId)
        {
            //initialize the control structure
            ResetCountVariables();
            //initialize structure to perform, suspend, resume and quit threads
            MboxHelper.GetFolderItemsParams m_objGetFolderItemsParams;
            // Resets the counters, runs ThreadProcGetFolderItems on a dedicated thread, blocks
            // until its done event, then reports the count through eFolderItemsCompletion.
            m_objGetFolderItemsParams = new MboxHelper.GetFolderItemsParams();
            //initialize threads
            MboxHelper.ThreadParams m_objThreadParams = new MboxHelper.ThreadParams();
            m_objThreadParams.m_doneEvent = new ManualResetEvent(false);
            m_objGetFolderItemsParams.m_oGetParams = p_oGetParams;

            m_objGetFolderItemsParams.m_objThreadParam = m_objThreadParams;
            //map references
            m_objGetFolderItemsParams.m_objFolderId = p_objFolderId;
            //create a single thread (not from thread pool - so that user interaction will not crash)
            Thread m_objNewThread = new Thread(new ParameterizedThreadStart(this.ThreadProcGetFolderItems));
            //start the thread            
            m_objNewThread.Start((object)m_objGetFolderItemsParams);
            //wait for thread to complete
            m_objThreadParams.m_doneEvent.WaitOne();
            if (null != this.eFolderItemsCompletion)
            {
                TORTEZA.MailExaminerCommon.ClsFolderCompletion m_objClsFolderCompletion = new MailExaminerCommon.ClsFolderCompletion();
                m_objClsFolderCompletion.m_objFolderID = p_objFolderId;
                // The completion count is the number of mails that passed the folder match and any
                // filter.
                m_objClsFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
                this.eFolderItemsCompletion(m_objClsFolderCompletion);
            }
        }

        /// <summary>
        /// gets folder list
        /// </summary>
        /// <param name="p_objFolderId"></param>
        /// <returns></returns>
        public uint GetFolderItems(FolderID p_objFolderId)
        {
            // No GetParams: no attachment filter, no object filter and no CONTRAST deletion apply.
            processFolderParams(null, p_objFolderId);
            return m_uiSuccessMailCnt;
        }

        /// <summary>
        /// gets attachment associated
        /// </summary>
        /// <param name="p_objAttachmentIds"></param>
        /// <returns></returns>
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            //initialize the control structure
            ResetCountVariables();
            //initialize structure to perform, suspend, resume and quit threads
            MboxHelper.GetAttachmentsFromIdsParams m_objGetAttachmentsFromIdsParams;
            // Same pattern as GetMailList: the IDs are copied, a dedicated thread does the work,
            // and this call blocks until it signals.
            m_objGetAttachmentsFromIdsParams = new MboxHelper.GetAttachmentsFromIdsParams();
            //initialize threads
            MboxHelper.ThreadParams m_objThreadParams = new MboxHelper.ThreadParams();
            m_objThreadParams.m_doneEvent = new ManualResetEvent(false);
            m_objGetAttachmentsFromIdsParams.m_objThreadParam = m_objThreadParams;
            //map references
            m_objGetAttachmentsFromIdsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
            p_objAttachmentIds.CopyTo(m_objGetAttachmentsFromIdsParams.m_objAttachmentIds, 0);
            //create a single thread (not from thread pool - so that user interaction will not crash)
            Thread m_objNewThread = new Thread(new ParameterizedThreadStart(this.ThreadProcGetAttachmentsFromAttachmentIds));
            //start the thread            
            m_objNewThread.Start((object)m_objGetAttachmentsFromIdsParams);
            //wait for thread to complete
            m_objThreadParams.m_doneEvent.WaitOne();
            // Counts only attachments that were found and raised to a subscriber.
            return this.m_uiSuccessAttachmentCnt;
        }

        /// <summary>
        /// gets all the mailboxes
        /// </summary>
        /// <returns></returns>
        public uint GetAllMailBoxes()
        {
            // Re-raises the mailbox stored by the last Scan or DeSerialize; returns 1 only when
            // there is a mailbox and a subscriber.
            if ((null != m_objMailbox) && (null != this.eGetMailbox))
            {
                eGetMailbox(this.m_objMailbox);
                return (uint)1;
            }
            return (uint)0;
        }

        /// <summary>
        /// gets all the folders in the mailbox
        /// </summary>
        /// <param name="p_objMailBoxId"></param>
        /// <returns></returns>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            // A null ID, or one with an empty mailbox or reader ID, returns 0 without raising
            // anything.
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
            // The stored folder is raised only when its mailbox ID matches; the method returns 0
            // in every case, even after raising it.
            if ((null != this.m_objFolder) && (this.m_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID)) && ((null != this.eGetFolder)))
            {
                eGetFolder(this.m_objFolder);
            }
            return 0;
        }

        #region added for reader2.0

        public string GetReaderSubType ()
        {
            // An empty string; callers get no subtype from this reader.
            return string.Empty;
        }

        /// <summary>
        /// Wraps the path so the private overload, with its stop flag and file checks, does the
        /// reading.
        /// </summary>
        public bool DeSerialize ( string p_strDeSerialiseFilePath )
        {
            // The saved state is read as at construction.
            return DeSerialize(new DeSerialiseParams { m_strDeserialiseFilePath = p_strDeSerialiseFilePath });
        }

        /// <summary>
        /// Writes six objects in a fixed order: mail table, reader GUID, source path, destination
        /// path, mailbox and folder. DeSerialize reads them back in that same order, so both must
        /// change together.
        /// </summary>
        public bool Serialize ( string p_strSerialiseFilePath )
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Serialize()");

            if (string.IsNullOrEmpty(p_strSerialiseFilePath))
            {
                return false;
            }

            Stream DataStream = null;
            try
            {
                // FileMode.Create overwrites any existing file at the path.
                DataStream = File.Open(@p_strSerialiseFilePath, FileMode.Create);
                BinaryFormatter converter = new BinaryFormatter();

                //main variables
                converter.Serialize(DataStream, m_objAllMails);
                converter.Serialize(DataStream, m_ReaderGuid);
                // Paths are taken from the helper, not from the public path properties.
                converter.Serialize(DataStream, m_objHelperClass.GetSourceFilePath());
                converter.Serialize(DataStream, m_objHelperClass.GetDestinationPath());

                converter.Serialize(DataStream,m_objMailbox);
                converter.Serialize(DataStream, m_objFolder);
                return true;
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return false;
            }
            finally
            {
                if (null != DataStream)
                {
                    DataStream.Close();
                }
            }
        }

        #endregion

        /// <summary>
        /// de-serializes the specified data from the file specified.
        /// </summary>
        /// <param name="p_strDeSerialiseFilePath">file path to de-serialize</param>
        /// <returns></returns>
        private bool DeSerialize(TORTEZA.MailExaminerCommon.DeSerialiseParams p_objDeSerialiseParams)
        {
            //logging
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");

            // An empty path, a raised stop flag or a missing file returns false without touching
            // state.
            if (string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDeserialiseFilePath))
            {
                return false;
            }

            if (true == this.m_bStopProcess)
            {
                return false;
            }

            Stream DataStream = null;
            try
            {
                if (!File.Exists(p_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    return false;
                }
                // The table is replaced before reading, so a failed read leaves an empty table; an
                // exception later on keeps the values already assigned.
                this.m_objAllMails = new Hashtable();
                //read the file
                DataStream = File.Open(@p_objDeSerialiseParams.m_strDeserialiseFilePath, FileMode.Open);
                BinaryFormatter converter = new BinaryFormatter();
                // Deserialization is given a binder built from the MboxMailInfo.StateTypes list.
                converter.Binder = new CommonUtility.TypeListBinder(MboxHelper.MboxMailInfo.StateTypes);
                //main variables
                this.m_objAllMails = (Hashtable)(converter.Deserialize(DataStream));
                // The restored GUID replaces the current one, so file names and IDs match the
                // saved session.
                m_ReaderGuid = (Guid)(converter.Deserialize(DataStream));

                // Paths already on the helper take precedence; the saved ones are used only when
                // the helper's are empty.
                m_strSrcFilePath = m_objHelperClass.GetSourceFilePath();
                m_strDestFolderPath = m_objHelperClass.GetDestinationPath();
                string strSrcFilePath = (string)(converter.Deserialize(DataStream));
                if (string.IsNullOrEmpty(m_strSrcFilePath))
                {
                    m_objHelperClass.SetSourceFilePath(ref strSrcFilePath);
                    m_strSrcFilePath = strSrcFilePath;
                }



                string strDestFolderPath = (string)(converter.Deserialize(DataStream));
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                {
                    m_objHelperClass.SetDestinationFilePath(ref strDestFolderPath);
                    m_strDestFolderPath = strDestFolderPath;
                }

                // Mailbox and folder are restored so that retrieval, GetAllMailBoxes and
                // GetAllFolders work without a new Scan.
                this.m_objMailbox = (Mailbox)(converter.Deserialize(DataStream));
                this.m_objFolder = (Folder)(converter.Deserialize(DataStream));


                return true;
            }
            catch (Exception m_excep)
            {
                //logging
                m_objHelperClass.m_objLogFile.Error(m_excep.Message + "\n" + m_excep.StackTrace);
                return false;
            }
            finally
            {
                if (null != DataStream)
                {
                    DataStream.Close();
                }
            }
        }
        #region IReader2

        public event TORTEZA.Reader.Reader2.CalendarFound eventCalendarFound;
        public event TORTEZA.Reader.Reader2.ContactFound eventContactFound;
        public event TORTEZA.Reader.Reader2.TaskFound eventTaskFound;
        public event TORTEZA.Reader.Reader2.NoteFound eventNoteFound;
        public event TORTEZA.Reader.Reader2.JournalFound eventJournalFound;
        public event TORTEZA.Reader.Reader2.DistributionListFound eventDistListFound;
        /// <summary>
        /// This reader handles mail only; each contact, calendar, note, task, journal and
        /// distribution-list method throws NotSupportedException.
        /// </summary>
        public uint GetContactList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID[] p_objContactIDs)
        {
            throw (new System.NotSupportedException());
        }

        public uint GetCalendarList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID[] p_objCalendarIDs)
        {
            throw (new System.NotSupportedException());
        }

        public uint GetNoteList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID[] p_objNotesIDs)
        {
            throw (new System.NotSupportedException());
        }

        public uint GetTaskList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID[] p_objTaskIDs)
        {
            throw (new System.NotSupportedException());
        }

        public uint GetJournalList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID[] p_objJournalIDs)
        {
            throw (new System.NotSupportedException());
        }


        /// <summary>
        /// Fetches each ID through GetMail with the given parameters and raises eGetMail itself;
        /// the count is local, covering only mails that came back non-null while a subscriber
        /// existed, and the shared counters are untouched.
        /// </summary>
        public uint GetMailList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            uint uiCount = 0;
            foreach (TORTEZA.SysMessagingItems.MailID msgId in p_objMailId)
            {
                TORTEZA.SysMessagingItems.Mail objMail = GetMail (p_objGetParams,msgId);
                if ((null != objMail) && (null != this.eGetMail))
                {
                    this.eGetMail (objMail);
                    uiCount++;
                }
            }
            return uiCount;
        }

        public uint GetFolderItems(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.FolderID p_objFolderIds)
        {
            // Same run as GetFolderItems(FolderID), but with GetParams, so attachment filtering,
            // object filtering and CONTRAST deletion apply.
            processFolderParams(p_objGetParams, p_objFolderIds);
            return m_uiSuccessMailCnt;
        }

        public TORTEZA.SysMessagingItems.DistListItem GetDistributionList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID p_objDistributionListID)
        {
            throw (new System.NotSupportedException());
        }

        public uint GetDistributionItemsList(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.DistributionListID[] p_objMailId)
        {
            throw (new System.NotSupportedException());
        }

        public TORTEZA.SysMessagingItems.JournalItem GetJournal(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.JournalID p_objJournalID)
        {
            throw (new System.NotSupportedException());
        }

        public TORTEZA.SysMessagingItems.NoteItem GetNote(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.NoteID p_objNoteID)
        {
            throw (new System.NotSupportedException());
        }

        public TORTEZA.SysMessagingItems.TaskItem GetTask(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.TaskID p_objTaskID)
        {
            throw (new System.NotSupportedException());
        }

        public TORTEZA.SysMessagingItems.ContactItem GetContact(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.ContactID p_objContactID)
        {
            throw (new System.NotSupportedException());   
        }

        public TORTEZA.SysMessagingItems.AppointmentItem GetCalendar(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.AppointmentID p_objCalendarID)
        {
            throw (new System.NotSupportedException());
        }

        public TORTEZA.SysMessagingItems.Mail GetMail(TORTEZA.MailExaminerCommon.GetParams p_objGetParams, TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            // ProcessMail does the extraction and mapping; this overload adds the object filter
            // and CONTRAST deletion when GetParams carries a filter.
            TORTEZA.SysReader2Helper.SysReader2CommanMethods m_objwriteFroMailAltered = null;
            //get folder items and other required properties
            TORTEZA.SysMessagingItems.Mail msgMessage = ProcessMail(p_objMailId,p_objGetParams);
            // Filtering runs only when an object filter is present; in CONTRAST mode the EML file
            // is deleted first, and applyFilter then gets the Mail object, not the file.
            if ((null != msgMessage) && (null != p_objGetParams) && (null != p_objGetParams.ObjectFilter))
            {
                //while filter operation we will be creating a temp file - at end this temp file to be deleted | from ProcessMail
                try
                {
                    if (p_objGetParams.EnumMode.Equals(TORTEZA.MailExaminerCommon.Mode.CONTRAST) && true == File.Exists(msgMessage.m_strEMLFilePath))
                    {
                        File.Delete(msgMessage.m_strEMLFilePath);
                    }
                    m_objwriteFroMailAltered = new TORTEZA.SysReader2Helper.SysReader2CommanMethods();
                    bool b_IsFilterOn = true;
                    m_objwriteFroMailAltered.applyFilter(ref b_IsFilterOn,p_objGetParams,msgMessage, TORTEZA.SysReader2Helper.MailItemType.MBOXFormat);
                    // A mail rejected by the filter returns null; an exception in this block is
                    // swallowed and the mail is returned unfiltered.
                    if (false == b_IsFilterOn) {return null;}                            
                }
                catch (Exception)
                {
                }
            }
            return msgMessage;
        }
        #endregion
    }
    //end of class BATMailAnalyser
}//end of namespace BATMailEngine

/*
 * Reads one mbox file as a single mailbox holding a single folder and hands its messages out as
 * Mail objects through events. Scan raises the mailbox and folder events and splits the file into
 * equal byte ranges. Pool threads search those ranges for "From " lines that a later Message-ID or
 * MIME-Version header confirms, and push each message's offset range onto a synchronized queue
 * that one writer thread drains. The writer copies each range to a temporary .eml, maps its
 * headers through MailManipulator, records the offsets in m_objAllMails under an ID built from the
 * reader GUID and the start offset, and raises the mail event. The retrieval methods look those
 * IDs up, cut the same bytes out of the source again with SaveEMLFile and re-parse them, while
 * Serialize and DeSerialize carry the table, GUID, paths, mailbox and folder across instances in a
 * fixed order.
 */
#region USING_DIRECTIVES

using TORTEZA.Exceptions;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MboxHelper;
using TORTEZA.MemoryMappedFiles;
using TORTEZA.MessagingHelper;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

#endregion USING_DIRECTIVES

namespace TORTEZA.MboxEngine
{
    public class MailAnalyser:IReader2, IReader
    {
        #region GLOBAL_DECLARATIONS

        /// <summary>
        /// Stop flag shared by every worker: the scanner, writer and retrieval loops poll it
        /// between steps and leave early when it is set. StopProcess and SetProcessFlag set it.
        /// Reset and the constructors clear it. Scan does not clear it, so after a stop, Reset must
        /// run before another scan does any work.
        /// </summary>
        bool                        m_bStopProcess;
        /// <summary>
        /// Holds the source and destination paths, the log, the file size and an open handle to the
        /// source. Most methods take their paths from here rather than from strSrcFilePath and
        /// strDestFolderPath, which are set apart from it.
        /// </summary>
        HelperClass                 m_objHelperClass;
        /// <summary>
        /// Maps a mail ID string (reader GUID text followed by the start offset) to the
        /// MboxMailInfo that holds the mail's offsets, size, ID and last EML path. The writer
        /// thread fills it during Scan and DeSerialize replaces it. Every retrieval method reads
        /// from it and treats an empty table as nothing to return. Hashtable.Add throws on a
        /// repeated key, so a second range with the same start offset is not stored.
        /// </summary>
        Hashtable                   m_objAllMails;
        /// <summary>
        /// Stamped into the mailbox's reader ID, every mail ID and every temporary EML name. The
        /// key-only and path constructors replace it with Guid.NewGuid, and DeSerialize replaces it
        /// with the saved value, so IDs stay valid after a restore.
        /// </summary>
        Guid                        m_MailReaderGuid =  new Guid();
        /// <summary>
        /// Backing field for m_strSrcFilePath. Only the path constructor and DeSerialize assign it.
        /// </summary>
        string strSrcFilePath;
        /// <summary>
        /// Mirrors the source path given to the path constructor or restored by DeSerialize. The
        /// scanning and extraction code reads the helper's copy instead.
        /// </summary>
        public string m_strSrcFilePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { strSrcFilePath = value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return strSrcFilePath; }
        }

        /// <summary>
        /// Backing field for m_strDestFolderPath. It starts as an empty string in every
        /// constructor.
        /// </summary>
        string strDestFolderPath;
        /// <summary>
        /// GetAttachment is the one method that reads this value, and it adds a trailing backslash
        /// when one is missing before using it as the EML destination. The other retrieval paths
        /// use the helper's destination path.
        /// </summary>
        public string m_strDestFolderPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { strDestFolderPath = value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return strDestFolderPath; }
        }

        /// <summary>
        /// Wraps m_MailReaderGuid. The constructors and DeSerialize assign through this property.
        /// </summary>
        public Guid m_ReaderGuid
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { m_MailReaderGuid = value; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return m_MailReaderGuid; }
        }

        /// <summary>
        /// Work queue between the scanner threads, which enqueue MboxMailInfo ranges, and the
        /// single writer thread, which dequeues them. Each constructor wraps it with
        /// Queue.Synchronized, so concurrent Enqueue and Dequeue calls from the pool threads are
        /// serialised.
        /// </summary>
        Queue                       m_objQMailObjToWrite;
        /// <summary>
        /// One entry per scanner thread, rebuilt on each Scan. AllThreadsCompleted tests their done
        /// events to tell the writer when no more ranges can arrive.
        /// </summary>
        ThreadParams[]              m_objThreadParams;
        /// <summary>
        /// The single mailbox built by RaiseMailBoxFoundEvent, named from the source file.
        /// RaiseFolderFoundEvent reads its ID and name, so it must be created first. Serialize
        /// saves it, DeSerialize restores it, and GetAllMailBoxes raises it again.
        /// </summary>
        Mailbox                     m_objMailbox;
        /// <summary>
        /// The single folder under the mailbox. Its ID is written into each scanned mail's ID, and
        /// its path is passed to every MailManipulator call. The retrieval methods dereference it,
        /// so a Scan or a successful DeSerialize must come before them.
        /// </summary>
        Folder                      m_objFolder;
        /// <summary>
        /// Last progress value reported. The writer raises the percentage event only when a newer
        /// value is larger, so progress during a scan never moves backwards. The retrieval loops
        /// overwrite it with their own item-count share.
        /// </summary>
        int                         m_iPercentage;
        /// <summary>
        /// Mails counted by the current operation. The writer zeroes it at its start and counts
        /// only mails that reached a mail subscriber. ResetCountVariables zeroes it before each
        /// list call, and the list methods return it.
        /// </summary>
        uint                        m_uiSuccessMailCnt;
        /// <summary>
        /// Attachments raised by GetAttachmentsFromAttachmentIds, which returns this value. It is
        /// reset together with the mail count.
        /// </summary>
        uint                        m_uiSuccessAttachmentCnt;
        /// <summary>
        /// Wake-up signal for the writer thread, created fresh by Scan before any thread starts.
        /// Producers Set it after each enqueue and once more when they finish. The writer waits on
        /// it when the queue is empty and then Resets it.
        /// </summary>
        ManualResetEvent            m_objQOptimizationEvent;


        /// <summary>
        /// Enumeration mode from Scan's parameters. In MODIFY the writer deletes the extracted EML
        /// before raising the mail event, not only after it.
        /// </summary>
        Mode                        m_Mode;
        /// <summary>
        /// Attachment filter from Scan's GetParams, passed to header mapping for every scanned
        /// mail. When Scan receives no GetParams it keeps whatever value it had before.
        /// </summary>
        AttachFilterOptions         m_oAttachFilter;

        /// <summary>
        /// Filled by GetListOfInvalidExtentions with lowercase, dot-prefixed extensions, the same
        /// form Path.GetExtension returns once it is lowercased. IsValidExtentionFile rejects a
        /// source whose extension is in this list.
        /// </summary>
        private ArrayList m_objListOfInvalideFileExtention; // used to store the Un exepected inputs to the reader thrugh UI.


        /// <summary>
        /// Backing delegate for eGetMailbox, raised by RaiseMailBoxFoundEvent and GetAllMailBoxes.
        /// </summary>
        MailboxFound                m_eMailboxFound;
        /// <summary>
        /// The add and remove accessors combine into the backing field under
        /// MethodImplOptions.Synchronized, which locks on this instance, so concurrent subscribe
        /// and unsubscribe calls don't overwrite each other. The other events in this class follow
        /// the same pattern.
        /// </summary>
        public event MailboxFound eGetMailbox
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eMailboxFound = (MailboxFound)Delegate.Combine(m_eMailboxFound, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eMailboxFound = (MailboxFound)Delegate.Remove(m_eMailboxFound, value); }
        }

        /// <summary>
        /// Backing delegate for eGetFolder, raised by RaiseFolderFoundEvent and GetAllFolders.
        /// </summary>
        FolderFound                 m_eFolderFound;
        public event FolderFound eGetFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eFolderFound = (FolderFound)Delegate.Combine(m_eFolderFound, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eFolderFound = (FolderFound)Delegate.Remove(m_eFolderFound, value); }
        }

        /// <summary>
        /// Backing delegate for eGetMail. During Scan, the writer deletes the temporary EML and
        /// increases the count only when this field has subscribers.
        /// </summary>
        MailFound                   m_eMailFound;
        public event MailFound eGetMail
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eMailFound = (MailFound)Delegate.Combine(m_eMailFound, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eMailFound = (MailFound)Delegate.Remove(m_eMailFound, value); }
        }

        /// <summary>
        /// Backing delegate for eGetAttachment. MailManipulator's attachment callbacks are
        /// forwarded here through m_objMailManipulator_eGetAttachment. ProcessMail and
        /// GetAttachment null it for the length of their call and put it back in finally.
        /// </summary>
        AttachmentFound             m_eAttachmentFound;
        public event AttachmentFound eGetAttachment
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eAttachmentFound = (AttachmentFound)Delegate.Combine(m_eAttachmentFound, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eAttachmentFound = (AttachmentFound)Delegate.Remove(m_eAttachmentFound, value); }
        }

        /// <summary>
        /// Backing delegate for eGetPercentage. During Scan the writer reports rising values, and
        /// Scan reports 100 once all threads are done.
        /// </summary>
        UpdatePercentage            m_eUpdatePercentage;
        public event UpdatePercentage eGetPercentage
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eUpdatePercentage = (UpdatePercentage)Delegate.Combine(m_eUpdatePercentage, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eUpdatePercentage = (UpdatePercentage)Delegate.Remove(m_eUpdatePercentage, value); }
        }

        /// <summary>
        /// Backing delegate for eFolderItemsCompletion. It fires from Scan's finally block and
        /// after folder item retrieval, carrying the folder ID and the success mail count.
        /// </summary>
        FolderItemsCompletion m_eFolderItemsCompletion;
        public event FolderItemsCompletion eFolderItemsCompletion
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add { m_eFolderItemsCompletion = (FolderItemsCompletion)Delegate.Combine(m_eFolderItemsCompletion, value); }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove { m_eFolderItemsCompletion = (FolderItemsCompletion)Delegate.Remove(m_eFolderItemsCompletion, value); }
        }

        #endregion GLOBAL_DECLARATIONS

        #region CONSTRUCTOR

        /// <summary>
        /// Key-only constructor: it creates an instance with a new reader GUID, no paths and an
        /// empty table.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailAnalyser(string p_strkey)
        {
            // Both path fields start empty, so the properties never return null before a path is
            // assigned.
            strSrcFilePath              = string.Empty;
            strDestFolderPath           = string.Empty;
            m_Mode                      = Mode.READING;
            // The extension list must exist before GetListOfInvalidExtentions runs, which is why
            // it is created ahead of the key checks.
            this.m_objListOfInvalideFileExtention = new ArrayList();
            // A null or empty key throws ArgumentNullException whose parameter name is the key
            // value itself.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            // The key must equal this exact string under case-sensitive ordinal comparison. Any
            // other value throws a bare Exception before any other state is set.
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            this.GetListOfInvalidExtentions();
            m_uiSuccessAttachmentCnt    = 0;
            m_uiSuccessMailCnt          = 0;
            m_bStopProcess              = false;
            // Each new instance gets its own reader GUID, so mail IDs and temporary EML names from
            // different instances don't collide.
            m_ReaderGuid                = Guid.NewGuid();
            m_objHelperClass            = new HelperClass();

            // No paths are given to the helper here. Paths must come from the helper's own setters
            // or from a later DeSerialize before any file work can happen.
            m_objAllMails               = new Hashtable();
            // Synchronized wrapper, so several scanner threads can Enqueue at once while the
            // writer Dequeues.
            m_objQMailObjToWrite        = Queue.Synchronized(new Queue());
        }

        /// <summary>
        /// Restores a saved state. Live paths in the parameters are applied first, and the
        /// remaining state, including the reader GUID, is read from the state file by DeSerialize.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailAnalyser(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            strSrcFilePath              = string.Empty;
            strDestFolderPath           = string.Empty;
            m_Mode                      = Mode.READING;
            this.m_objListOfInvalideFileExtention = new ArrayList();
            if ( string.IsNullOrEmpty( p_strkey ) )
            {
                throw new ArgumentNullException( p_strkey );
            }
            if ( !"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals( p_strkey ) )
            {
                throw ( new Exception() );
            }
            this.GetListOfInvalidExtentions();
            m_bStopProcess              = false;
            m_uiSuccessAttachmentCnt    = 0;
            m_uiSuccessMailCnt          = 0;
            m_objHelperClass            = new HelperClass();
            // The source path is applied only when it names an existing file. DeSerialize later
            // fills the source path from the saved state only if the helper still has none, so a
            // live path given here takes precedence.
            if ( !string.IsNullOrEmpty( p_objDeSerialiseParams.m_strSourcePath ) )
            {
                if ( File.Exists( p_objDeSerialiseParams.m_strSourcePath ) )
                {
                    m_objHelperClass.SetSourceFilePath( ref p_objDeSerialiseParams.m_strSourcePath );
                }
            }
            // The same rule as for the source path: the destination is taken only if the directory
            // exists. Otherwise the saved destination path is used.
            if ( !string.IsNullOrEmpty( p_objDeSerialiseParams.m_strDestinationPath ) )
            {
                if ( Directory.Exists( p_objDeSerialiseParams.m_strDestinationPath ) )
                {
                    m_objHelperClass.SetDestinationFilePath( ref p_objDeSerialiseParams.m_strDestinationPath );
                }
            }
            m_objAllMails               = new Hashtable();
            m_objQMailObjToWrite        = Queue.Synchronized(new Queue());
            // The boolean result is discarded. A missing or unreadable state file leaves an
            // instance whose table is empty or only partly restored, and no exception reaches the
            // caller.
            DeSerialize( p_objDeSerialiseParams );
        }

        /// <summary>
        /// Path constructor: checks the key, gives both paths to the helper, and then rejects a
        /// source that IsValidFile refuses by throwing an ExceptionHolder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MailAnalyser(string p_strSourcePath, string p_strDestFolderPath, string p_strkey)
        {
            strSrcFilePath              = string.Empty;
            strDestFolderPath           = string.Empty;
            m_Mode                      = Mode.READING;
            this.m_objListOfInvalideFileExtention = new ArrayList();
            ExceptionHolder m_objExpHolder =null;
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw (new Exception());
            }
            this.GetListOfInvalidExtentions();
            m_uiSuccessAttachmentCnt    = 0;
            m_uiSuccessMailCnt          = 0;
            m_bStopProcess              = false;
            m_ReaderGuid                = Guid.NewGuid();
            m_objHelperClass            = new HelperClass();

            // The properties keep the caller's paths as given. The helper receives its own copies
            // just below.
            m_strSrcFilePath            = p_strSourcePath;
            m_strDestFolderPath         = p_strDestFolderPath;

            // Both calls pass the arguments by ref, so IsValidFile below sees any change the
            // helper makes to p_strSourcePath.
            m_objHelperClass.SetSourceFilePath(ref p_strSourcePath);
            m_objHelperClass.SetDestinationFilePath(ref p_strDestFolderPath);
            m_objAllMails               = new Hashtable();
            m_objQMailObjToWrite        = Queue.Synchronized(new Queue());
            // IsValidFile returns false for a listed extension, for a file whose first five bytes
            // are not "From ", and for any exception such as a missing or unreadable file.
            if (!IsValidFile(p_strSourcePath)) // as we have found some log file as .mbox
            {
                // The ExceptionHolder carries a user-facing message and the Main reader name. It
                // is thrown after the helper already holds both paths.
                m_objExpHolder = new ExceptionHolder();
                m_objExpHolder.ERROR_MESSAGE = "Please select the valid file.";
                m_objExpHolder.READER_NAME = ExceptionHolder.READER_NAME_HOLDER.Main;
                throw m_objExpHolder;
            } 
        }
        #endregion CONSTRUCTOR

        #region INTERNAL_FUNCTIONS
        /// <summary>
        /// Zeroes both counters. Each list method calls it first, so its return value counts only
        /// the items of that call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ResetCountVariables()
        {
            m_uiSuccessAttachmentCnt = 0;
            m_uiSuccessMailCnt = 0;
        }

        /// <summary>
        /// Appends the rejected extensions. Each constructor calls it once on a new list, so the
        /// list holds no duplicates. Any exception is swallowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetListOfInvalidExtentions()
        {
            try
            {
                if (this.m_objListOfInvalideFileExtention != null)
                {
                    m_objListOfInvalideFileExtention.Add(".eml");
                    m_objListOfInvalideFileExtention.Add(".msg");
                    m_objListOfInvalideFileExtention.Add(".pdf");
                    m_objListOfInvalideFileExtention.Add(".rar");
                    m_objListOfInvalideFileExtention.Add(".exe");
                }
            }
            catch (Exception p_objException)
            {

            }
        }

        /// <summary>
        /// Checks the extension first, then opens the file and requires its first five bytes to be
        /// "From ". For example, a file "box.mbox" starting with "From x@y" passes: ".mbox" is not
        /// in the list, and the marker check at index 0 compares the five bytes without looking for
        /// a preceding line break. A file shorter than five bytes makes the marker check index past
        /// the array; the exception is caught and the result is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsValidFile(string p_strSourceFile)
        {
            bool bReturn = false;
            try
            {
                if (this.IsValidExtentionFile(p_strSourceFile))
                {
                    FileStream objFileStream = new FileStream(p_strSourceFile, FileMode.Open, FileAccess.Read);
                    BinaryReader objBinaryReader = new BinaryReader(objFileStream);
                    // ReadBytes returns fewer than five bytes when the file is shorter, and the
                    // marker check then throws into the catch below.
                    byte[] bByte = objBinaryReader.ReadBytes(5); // as the MBOX will always starts with 'From '
                    int iValue = 0;
                    // With index 0 the marker check takes its no-prefix branch and compares bytes
                    // 0 to 4 directly.
                    bReturn  = this.IsMBOXStartMarkerFound(ref bByte, ref iValue);
                }
            }
            catch (Exception p_objException)
            {

            }
            return bReturn;
        }

        /// <summary>
        /// Starts from true and turns false only when the lowercased extension is in the list. A
        /// path with no extension gives an empty string, which isn't listed, so it passes. A null
        /// path makes GetExtension return null, ToLower throws, and the catch leaves the result
        /// true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsValidExtentionFile(string p_strSourceFile)
        {
            bool bReturn    =   true;
            string sExtn    =   "";
            try
            {
                sExtn       =   Path.GetExtension(p_strSourceFile).ToLower();
                if (this.m_objListOfInvalideFileExtention.Contains(sExtn))
                {
                    bReturn = false;
                }
            }
            catch (Exception p_objException)
            {

            }
            return bReturn;
        }

        /// <summary>
        /// Opens the source through the helper and then requires an existing destination directory,
        /// which is handed to the helper. The source is opened even when the destination check then
        /// returns false. Exceptions are logged and reported as false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SysOpen(string p_strSourceFile, string p_strDestinationFilePath)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SysOpen()");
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
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Closes the helper's source handle and turns any exception into a logged false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SysClose()
        {
            bool bReturn = false;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SYSCloseFile()");
            try
            {
                bReturn = m_objHelperClass.CloseFile();
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                bReturn = false;
            }
            return bReturn;
        }

        /// <summary>
        /// Tests whether the 11 bytes at p_iIndex spell "Message-ID:". Letters match in either
        /// case; the hyphen and colon must match exactly. When p_iIndex is 2 or more, the byte
        /// before must be CR or LF, so the header counts only at a line start. The caller must
        /// leave at least 11 bytes from p_iIndex to the end of the buffer; the scanner's i + 12
        /// guard does that.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsMessageIDMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsMessageIDMarkerFound()");
            // Because the test is "- 1 > 0", indexes 0 and 1 both skip the line-start check and
            // fall through to the unprefixed comparison below.
            if (p_iIndex - 1 > 0)
            {
                if (p_bytMailData[p_iIndex - 1] == '\n' || p_bytMailData[p_iIndex - 1] == '\r')
                {
                    {
                        if (p_bytMailData[p_iIndex] == 'm' || p_bytMailData[p_iIndex] == 'M')
                        {
                            if (p_bytMailData[p_iIndex + 1] == 'e' || p_bytMailData[p_iIndex + 1] == 'E')
                            {
                                if (p_bytMailData[p_iIndex + 2] == 's' || p_bytMailData[p_iIndex + 2] == 'S')
                                {
                                    if (p_bytMailData[p_iIndex + 3] == 's' || p_bytMailData[p_iIndex + 3] == 'S')
                                    {
                                        if (p_bytMailData[p_iIndex + 4] == 'a' || p_bytMailData[p_iIndex + 4] == 'A')
                                        {
                                            if (p_bytMailData[p_iIndex + 5] == 'g' || p_bytMailData[p_iIndex + 5] == 'G')
                                            {
                                                if (p_bytMailData[p_iIndex + 6] == 'e' || p_bytMailData[p_iIndex + 6] == 'E')
                                                {
                                                    if (p_bytMailData[p_iIndex + 7] == '-')
                                                    {
                                                        if (p_bytMailData[p_iIndex + 8] == 'i' || p_bytMailData[p_iIndex + 8] == 'I')
                                                        {
                                                            if (p_bytMailData[p_iIndex + 9] == 'd' || p_bytMailData[p_iIndex + 9] == 'D')
                                                            {
                                                                if (p_bytMailData[p_iIndex + 10] == ':')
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
                // A preceding byte exists but the header isn't here at a line start, so the
                // unprefixed comparison is not tried.
                return false;
            }
            // Reached only at indexes 0 and 1, where the match may begin without a preceding line
            // break.
            if (p_bytMailData[p_iIndex] == 'm' || p_bytMailData[p_iIndex] == 'M')
            {
                if (p_bytMailData[p_iIndex + 1] == 'e' || p_bytMailData[p_iIndex + 1] == 'E')
                {
                    if (p_bytMailData[p_iIndex + 2] == 's' || p_bytMailData[p_iIndex + 2] == 'S')
                    {
                        if (p_bytMailData[p_iIndex + 3] == 's' || p_bytMailData[p_iIndex + 3] == 'S')
                        {
                            if (p_bytMailData[p_iIndex + 4] == 'a' || p_bytMailData[p_iIndex + 4] == 'A')
                            {
                                if (p_bytMailData[p_iIndex + 5] == 'g' || p_bytMailData[p_iIndex + 5] == 'G')
                                {
                                    if (p_bytMailData[p_iIndex + 6] == 'e' || p_bytMailData[p_iIndex + 6] == 'E')
                                    {
                                        if (p_bytMailData[p_iIndex + 7] == '-')
                                        {
                                            if (p_bytMailData[p_iIndex + 8] == 'i' || p_bytMailData[p_iIndex + 8] == 'I')
                                            {
                                                if (p_bytMailData[p_iIndex + 9] == 'd' || p_bytMailData[p_iIndex + 9] == 'D')
                                                {
                                                    if (p_bytMailData[p_iIndex + 10] == ':')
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
        /// Tests whether the 13 bytes at p_iIndex spell "MIME-Version:", with letters matching in
        /// either case. From index 1 upward, the preceding byte must be CR or LF. At least 13 bytes
        /// must remain from p_iIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsMIMEMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsMIMEMarkerFound()");
            // Unlike the Message-ID test, ">= 0" applies the line-start rule from index 1, so only
            // index 0 falls through to the unprefixed comparison.
            if (p_iIndex - 1 >= 0)
            {
                if (p_bytMailData[p_iIndex - 1] == '\n' || p_bytMailData[p_iIndex - 1] == '\r')
                {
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
                // The preceding byte exists but no line-start header is here, so the result is
                // false without the unprefixed test.
                return false;
            }
            // Only index 0 reaches this branch, as the first bytes of the buffer.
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
            return false;
        }

        /// <summary>
        /// Tests for a case-sensitive "From " whose two preceding bytes are each CR or LF. In a
        /// CRLF file, any line start qualifies ("\r\nFrom "). In an LF-only file, a blank line is
        /// needed ("\n\nFrom "), because after "text\nFrom " the byte two back is 't' and the test
        /// fails. At indexes 0 and 1 no preceding bytes are checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsStartMailMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsStartMailMarkerFound()");
            // Two preceding bytes must exist before the line-break rule applies. Otherwise only
            // the five marker bytes are compared.
            if (p_iIndex - 2 >= 0)
            {
                if (p_bytMailData[p_iIndex - 2] == '\n' || p_bytMailData[p_iIndex - 2] == '\r')
                {
                    if (p_bytMailData[p_iIndex - 1] == '\n' || p_bytMailData[p_iIndex - 1] == '\r')
                    {
                        if (p_bytMailData[p_iIndex] == 'F' &&
                            p_bytMailData[p_iIndex + 1] == 'r' &&
                            p_bytMailData[p_iIndex + 2] == 'o' &&
                            p_bytMailData[p_iIndex + 3] == 'm' &&
                            p_bytMailData[p_iIndex + 4] == ' ')
                        {
                            return true;
                        }
                    }
                }
                return false;
            }

            if (p_bytMailData[p_iIndex] == 'F' &&
                p_bytMailData[p_iIndex + 1] == 'r' &&
                p_bytMailData[p_iIndex + 2] == 'o' &&
                p_bytMailData[p_iIndex + 3] == 'm' &&
                p_bytMailData[p_iIndex + 4] == ' ')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The same "From " test as IsStartMailMarkerFound, but only the one byte before must be CR
        /// or LF, so "text\nFrom " matches. The scanner uses this form when the file itself begins
        /// with "From ". At indexes 0 and 1 no preceding byte is checked.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsMBOXStartMarkerFound(ref byte[] p_bytMailData, ref int p_iIndex)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> IsStartMailMarkerFound()");
            // The range test is on p_iIndex - 2 although only p_iIndex - 1 is read, so index 1
            // also takes the unprefixed comparison below.
            if (p_iIndex - 2 >= 0)
            {
                if (p_bytMailData[p_iIndex - 1] == '\n' || p_bytMailData[p_iIndex - 1] == '\r')
                {
                    if (p_bytMailData[p_iIndex] == 'F' &&
                        p_bytMailData[p_iIndex + 1] == 'r' &&
                        p_bytMailData[p_iIndex + 2] == 'o' &&
                        p_bytMailData[p_iIndex + 3] == 'm' &&
                        p_bytMailData[p_iIndex + 4] == ' ')
                    {
                        return true;
                    }
                }
                return false;
            }

            if (p_bytMailData[p_iIndex] == 'F' &&
                p_bytMailData[p_iIndex + 1] == 'r' &&
                p_bytMailData[p_iIndex + 2] == 'o' &&
                p_bytMailData[p_iIndex + 3] == 'm' &&
                p_bytMailData[p_iIndex + 4] == ' ')
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks ahead from p_startOffset to P_endOffset in windows of up to 1 MiB and decides
        /// whether a candidate "From " line starts a real message. It returns true if a Message-ID
        /// or MIME-Version header appears before any further From marker of either kind, and false
        /// if a From marker comes first, if neither is found, or if an exception is thrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isValidFrom(CFile P_File, long p_startOffset, long P_endOffset)
        {
            bool bFound = false;
            int iBufferSize = 1024 * 1024;  // 1MB = 1024*1024 = 1048576 bytes
            byte[] bytBuffer;

            try
            {
                // Windows follow each other without overlap: each pass moves the offset by the
                // size just read.
                while (p_startOffset < P_endOffset)
                {
                    // The last window is trimmed to what remains. For a range of 0 to 1,500,000,
                    // the reads are 1,048,576 and then 451,424 bytes.
                    if (p_startOffset + iBufferSize > P_endOffset)
                    {
                        iBufferSize = (int)(P_endOffset - p_startOffset);
                    }

                    P_File.ReadData(out bytBuffer, (ulong)p_startOffset, (uint)iBufferSize);

                    for (int iIndex = 0; iIndex < bytBuffer.Length; iIndex++)
                    {
                        // The first marker of either kind found at any index decides the result,
                        // so a header that appears before any new From line confirms the
                        // candidate.
                        if (IsMessageIDMarkerFound(ref bytBuffer, ref iIndex) ||
                            IsMIMEMarkerFound(ref bytBuffer, ref iIndex))
                        {
                            bFound = true;
                            return bFound;
                        }
                        // Any later From marker, with one or two line breaks before it, means the
                        // candidate had no headers of its own, so the result is false.
                        if (IsStartMailMarkerFound(ref bytBuffer, ref iIndex) || IsMBOXStartMarkerFound(ref bytBuffer, ref iIndex))
                        {
                            bFound = false;
                            return bFound;
                        }
                    }
                    p_startOffset += iBufferSize;
                }
            }
            catch (Exception ex)
            {

            }
            return bFound;
        }

        /// <summary>
        /// Reads the byte range [p_lStartOffset, p_lEndOffset) from the helper's open source after
        /// checking it against the file size and the stop flag. It returns false for a failed size
        /// query, a set stop flag, a range lying wholly past the file, two negative offsets, or an
        /// end not above the start. For example, offsets 100 and 100 give false because the range
        /// is empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ReadMail(out byte[] p_bytMailData, ref long p_lStartOffset, ref long p_lEndOffset)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> ReadMail()");
            int iSize = -1;

            long lFileSize = -1;
            p_bytMailData = null;
            try
            {
                lFileSize = m_objHelperClass.GetFileSize();
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }

            // A negative size marks a failed size query. A set stop flag also ends the read before
            // any I/O.
            if (lFileSize < 0 || m_bStopProcess)
            {
                return false;
            }
            // False only when both offsets lie past the file. A range that starts inside the file
            // and ends past it goes on to the read.
            if (lFileSize < p_lStartOffset && lFileSize < p_lEndOffset)
            {
                return false;
            }
            if (p_lStartOffset < 0 && p_lEndOffset < 0)
            {
                return false;
            }
            if (p_lEndOffset <= p_lStartOffset)
            {
                return false;
            }
            long lTemp = p_lEndOffset - p_lStartOffset;
            if (lTemp <= 0)
            {
                return false;
            }
            try
            {
                // Convert.ToInt32 throws OverflowException for a range longer than int.MaxValue
                // bytes. The catch below reports that as false.
                iSize = Convert.ToInt32(p_lEndOffset - p_lStartOffset);
                if (m_objHelperClass.ReadData(out p_bytMailData, ref p_lStartOffset, ref iSize))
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
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Cuts a recorded mail out of the source again and writes it as an EML under p_strDstPath.
        /// It opens its own CFile on the helper's source path, takes the file name from the mail's
        /// stored m_strEmlPath, and reads m_lSize bytes at m_lStartMailOffset. The stored path is
        /// then overwritten with the new full path, and because the MboxMailInfo object is shared
        /// with m_objAllMails, the table entry sees the new path too. The destination is joined by
        /// plain concatenation, so it must already end with a separator.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveEMLFile(ref string p_strDstPath, ref MboxMailInfo p_objMailInfo)
        {
            CFile m_objSrcCFile             = null;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SaveEMLFile()");
            // The stored EML path is set only by SetProperties in the writer thread, so a mail
            // with none cannot be extracted.
            if (string.IsNullOrEmpty(p_objMailInfo.m_strEmlPath))
            {
                return false;
            }
            string strSrcFilePath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(strSrcFilePath))
            {
                return false;
            }
            if (!File.Exists(strSrcFilePath))
            {
                return false;
            }
            // A private CFile, separate from the helper's open handle, so the retrieval threads
            // don't share a read position with it. The finally block disposes it.
            m_objSrcCFile = new CFile(strSrcFilePath);
            if (!m_objSrcCFile.OpenFile())
            {
                return false;
            }
            // The name comes from the last stored path. Because that path is replaced with a name
            // of the same form, repeated extractions keep the same file name.
            string strEMLFileName = m_objHelperClass.GetNameFromSourceFilePath(ref p_objMailInfo.m_strEmlPath);
            if (string.IsNullOrEmpty(strEMLFileName))
            {
                return false;
            }
            byte[] data = null;

            try
            {
                // The offset is cast to ulong and the size to uint for CFile.ReadData.
                if (m_objSrcCFile.ReadData(out data, (ulong)p_objMailInfo.m_lStartMailOffset, (uint)p_objMailInfo.m_lSize))
                {
                    File.WriteAllBytes(p_strDstPath + strEMLFileName, data);
                    // Records where the EML now lives, so the callers can hand this path to
                    // MailManipulator.
                    p_objMailInfo.m_strEmlPath = p_strDstPath + strEMLFileName;
                }
                else
                {
                    m_objHelperClass.m_objLogFile.Info("Read Error!!!");
                    return false;
                }
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                if (m_objSrcCFile != null)
                {
                    m_objSrcCFile.Dispose();
                }
                m_objSrcCFile = null;
                GC.Collect();
            }
            return true;
        }

        /// <summary>
        /// Forwards MailManipulator's attachment callbacks to this reader's eGetAttachment
        /// subscribers. While ProcessMail or GetAttachment have nulled m_eAttachmentFound, the
        /// callbacks reach nobody.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void m_objMailManipulator_eGetAttachment(object p_obj)
        {
            if (m_eAttachmentFound != null)
            {
                m_eAttachmentFound(p_obj);
            }
        }

        /// <summary>
        /// Builds the single folder for the scanned file and raises eGetFolder. The folder is named
        /// after the source file, including its extension. Its path is the mailbox name, a
        /// backslash and that file name, and its parent is the mailbox ID. For
        /// "C:\data\inbox.mbox", the folder name is "inbox.mbox". It needs m_objMailbox from
        /// RaiseMailBoxFoundEvent. It returns false only for a missing source path; other
        /// exceptions are logged and still return true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool RaiseFolderFoundEvent()
        {
            string strSrcPath = m_objHelperClass.GetSourceFilePath();
            String sFolderName = null;
            try
            {
                if (string.IsNullOrEmpty(strSrcPath))
                {
                    return false;
                }
                if (!File.Exists(strSrcPath))
                {
                    return false;
                }
                sFolderName = Path.GetFileName(strSrcPath);
                // create folder
                m_objFolder = new Folder();
                m_objFolder.m_objFolderID = new FolderID();

                m_objFolder.m_objFolderID.m_objMailboxId = m_objMailbox.m_objMailboxID;
                // A new folder ID on every Scan, which the writer copies into each mail's ID.
                // ThreadProcGetFolderItems matches on this string, so only IDs from the same scan,
                // or from the restored state, select its mails.
                m_objFolder.m_objFolderID.m_strFolderID = Guid.NewGuid().ToString();
                m_objFolder.m_strFolderName = sFolderName;
                m_objFolder.m_folderPath = m_objMailbox.m_strMailboxName + "\\" + sFolderName;
                m_objFolder.m_strMailboxName = m_objMailbox.m_strMailboxName;
                m_objFolder.m_FolderType = FolderType.MAIL;

                m_objFolder.m_parentFolderID = m_objMailbox.m_objMailboxID.m_strMailboxID;

                if (m_eFolderFound != null)
                {
                    m_eFolderFound(m_objFolder);
                }
             }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            return true;
        }

        /// <summary>
        /// Builds the single mailbox, named by the helper from the source path. Its mailbox ID is a
        /// new GUID and its reader ID is this reader's GUID. It then raises eGetMailbox. It returns
        /// false when the source path is empty or missing, or when the name comes back empty.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool RaiseMailBoxFoundEvent()
        {
            string strSrcPath = m_objHelperClass.GetSourceFilePath();
            if (string.IsNullOrEmpty(strSrcPath))
            {
                return false;
            }
            if (!File.Exists(strSrcPath))
            {
                return false;
            }
            string strFileName = m_objHelperClass.GetNameFromSourceFilePath();
            if (string.IsNullOrEmpty(strFileName))
            {
                return false;
            }
            //create mail box
            m_objMailbox = new Mailbox();
            m_objMailbox.m_objMailboxID = new MailboxID();
            m_objMailbox.m_objMailboxID.m_strReaderID = m_ReaderGuid.ToString();
            m_objMailbox.m_objMailboxID.m_strMailboxID = Guid.NewGuid().ToString();
            m_objMailbox.m_strMailboxName = strFileName;
            // raise event to transfer mail box to parent
            if (m_eMailboxFound != null)
            {
                m_eMailboxFound(m_objMailbox);
            }
            return true;
        }

        /// <summary>
        /// Polls each scanner's done event with a zero timeout, so it never blocks. It returns true
        /// only when every event is set. With two scanners where only the first has finished, the
        /// loop breaks at the second and returns false. An empty array leaves the result false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool AllThreadsCompleted()
        {
            bool bCompleted = false;
            for (int i = 0; i < m_objThreadParams.Length; i++)
            {
                if (!m_objThreadParams[i].m_doneEvent.WaitOne(0, false))
                {
                    bCompleted = false;
                    break;
                }
                bCompleted = true;
            }
            return bCompleted;
        }

        /// <summary>
        /// Scanner thread for one byte range. It finds each message by its "From " line and closes
        /// it when the next message's "From " line and a following Message-ID or MIME-Version
        /// header are both seen. The closed range is then queued. m_lStartChunk tracks the file
        /// offset of buff[i] throughout. A message still open at the end of the range is chased
        /// past the range by a tail pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcSearchMails(object p_objThreadParams)
        {
            ThreadParams objThreadParams = (ThreadParams)p_objThreadParams;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SearchMails()");
            CFile objCFile          = null;
            // Absolute file offset of the byte being examined. The inner loops increase it in step
            // with i.
            long m_lStartChunk      = objThreadParams.m_lStartChunk;
            byte[] buff             = null;
            // Each read asks for 1,048,576 bytes starting at m_lStartChunk.
            int iReadSize           = 1024 * 1024;  // 1MB = 1024*1024 = 1048576 bytes

            // True once a message start has been taken at lStartMailOffset.
            bool bFromFound         = false;
            // True once the next message's "From " line has been seen and passed isValidFrom,
            // which sets lEndMailOffset. While it is true, the scanner waits for a header to close
            // the pending mail.
            bool bMailStartFound    = false;

            // -1 means no open message. The same sentinel is used for the end and stored offsets.
            long lStartMailOffset   = -1;
            // Offset of the byte just before the next "From " line. The emitted size is end minus
            // start, so that byte is not written. A mail starting at 0 whose successor's "From "
            // is at 500 gets end 499 and size 499.
            long lEndMailOffset     = -1;
            // Start offset of the following message, kept so it becomes the next lStartMailOffset
            // once the current mail is queued.
            long lStoredOffset      = -1;

            MboxMailInfo objMailInfo = null;
            int iIndex = 0;
            // Set only when this thread reads offset 0 and the file begins with "From ". Only the
            // first range can start at 0, so the other threads always use the two-line-break test.
            bool bIsFileStartsWithFrom = false;
            try
            {
                objCFile = new CFile(m_objHelperClass.GetSourceFilePath());
                if (!objCFile.OpenFile())
                {
                    return;
                }

                // Runs while at least 11 bytes remain before this range's end, stopping early when
                // m_bStopProcess is set.
                while (m_lStartChunk + 11 <= objThreadParams.m_lEndChunk && !m_bStopProcess)
                {
                    // Every read after offset 0 starts 10 bytes back, so the bytes before a marker
                    // near a window edge are in the buffer for the line-break checks.
                    if (m_lStartChunk - 10 > 0)
                    {
                        m_lStartChunk = m_lStartChunk - 10;
                    }

                    buff = null;
                    // A failed read leaves m_lStartChunk unchanged, and the while condition is
                    // tested again.
                    if (objCFile.ReadData(out buff, (ulong)m_lStartChunk, (uint)iReadSize))
                    {
                        // iIndex is 0 here, so the file's first five bytes are compared directly.
                        if (m_lStartChunk == 0 && IsMBOXStartMarkerFound(ref buff,ref iIndex))
                        {
                            bIsFileStartsWithFrom = true;
                        }
                        for (int i = 0; i < buff.Length; i++, m_lStartChunk++)
                        {
                            // break conditions for better performance
                            if (i + 12 >= buff.Length || m_bStopProcess)
                            {
                                // Moves the offset to the end of the window. The 10-byte step back
                                // at the top of the next pass then places the next read 10 bytes
                                // before that point.
                                m_lStartChunk += 12;
                                break;
                            }

                            // Waiting for the "From " line that ends the open message.
                            if (bFromFound && !bMailStartFound)
                            {

                                // A candidate "From " line counts only if isValidFrom finds a
                                // header before another From line. The search starts two bytes in,
                                // so this same "From " is not matched again, and it is limited to
                                // this range's end.
                                if (((!bIsFileStartsWithFrom && IsStartMailMarkerFound(ref buff, ref i)) || (bIsFileStartsWithFrom && IsMBOXStartMarkerFound(ref buff, ref i))) && isValidFrom(objCFile, m_lStartChunk + 2, objThreadParams.m_lEndChunk))
                                {
                                    // The open message ends just before the "F". The new one is
                                    // remembered in lStoredOffset until a header confirms it.
                                    lEndMailOffset = m_lStartChunk - 1;
                                    lStoredOffset = lEndMailOffset + 1;
                                    bFromFound = true;
                                    bMailStartFound = true;
                                }
                            }
                            else
                            {
                                // lEndMailOffset above 0 means a confirmed successor "From " is
                                // pending, and a header now closes the previous mail.
                                if (bFromFound && lEndMailOffset > 0)
                                {
                                    if (IsMessageIDMarkerFound(ref buff, ref i) || IsMIMEMarkerFound(ref buff, ref i))
                                    {
                                        bFromFound = false;
                                        bMailStartFound = false;
                                        // Queues the range only when it has positive length.
                                        if (lStartMailOffset < lEndMailOffset)
                                        {
                                            objMailInfo = new MboxMailInfo();
                                            objMailInfo.m_lStartMailOffset = lStartMailOffset;
                                            objMailInfo.m_lEndMailOffset = lEndMailOffset;
                                            objMailInfo.m_lSize = lEndMailOffset - lStartMailOffset;
                                            // The queue is synchronized, so concurrent scanners
                                            // can add ranges safely. The Set below wakes a writer
                                            // waiting on an empty queue.
                                            m_objQMailObjToWrite.Enqueue(objMailInfo);
                                            m_objQOptimizationEvent.Set();
                                        }
                                        // The stored successor becomes the open message, and the
                                        // scanner goes back to looking for its terminating "From "
                                        // line.
                                        if (lStoredOffset >= 0)
                                        {
                                            bFromFound = true;
                                            lStartMailOffset = lStoredOffset;
                                            lEndMailOffset = -1;
                                        }
                                        else
                                        {
                                            lEndMailOffset = lStartMailOffset = lStoredOffset = -1;
                                        }
                                        // Skips the From test at this index. It already holds a
                                        // header.
                                        continue;
                                    }
                                }

                                // No open message yet: the first qualifying "From " line in the
                                // range opens one.
                                if (!bFromFound)
                                {
                                    if (((!bIsFileStartsWithFrom && IsStartMailMarkerFound(ref buff, ref i)) || (bIsFileStartsWithFrom && IsMBOXStartMarkerFound(ref buff, ref i))))
                                    {
                                        if (bFromFound)
                                        {
                                            if (lStoredOffset < 0)
                                            {
                                                lStoredOffset = m_lStartChunk - 1;
                                            }
                                        }
                                        else
                                        {
                                            // Opens a message at this "From " line. Any bytes
                                            // before it in the range are left to the previous
                                            // thread's tail pass.
                                            lStoredOffset = -1;
                                            lStartMailOffset = m_lStartChunk;
                                            bFromFound = true;
                                            bMailStartFound = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // After the range is done, a message still open with no end yet is carried past
                // the range by the tail pass below.
                if (lStartMailOffset >= 0 && lStartMailOffset < objThreadParams.m_lTotalFileSize)
                {
                    if (lEndMailOffset == -1)
                    {
                        if (bFromFound)
                        {
                            // The tail pass restarts at the open message's start and may read up
                            // to the end of the file, beyond this range.
                            m_lStartChunk = lStartMailOffset;
                            bMailStartFound = false;
                            bool break_loop = false;
                            // break_loop stops the tail pass once it has queued one mail, so each
                            // scanner queues at most one mail past its own range.
                            while (m_lStartChunk + 11 <= objThreadParams.m_lTotalFileSize && !(m_bStopProcess) && !break_loop)
                            {
                                if (m_lStartChunk - 10 > 0)
                                {
                                    m_lStartChunk = m_lStartChunk - 10;
                                }

                                if (objCFile.ReadData(out buff, (ulong)m_lStartChunk, (uint)iReadSize))
                                {
                                    for (int i = 0; i < buff.Length; i++, m_lStartChunk++)
                                    {
                                        // break conditions for better performance
                                        if (i + 12 >= buff.Length || m_bStopProcess || break_loop)
                                        {
                                            m_lStartChunk += 12;
                                            break;
                                        }

                                        if (bFromFound && !bMailStartFound)
                                        {
                                            // In the tail pass a "From " line is taken without the
                                            // isValidFrom look-ahead. A header must still follow
                                            // before the mail is queued.
                                            if (((!bIsFileStartsWithFrom && IsStartMailMarkerFound(ref buff, ref i)) || (bIsFileStartsWithFrom && IsMBOXStartMarkerFound(ref buff, ref i))))
                                            {
                                                lEndMailOffset = m_lStartChunk - 1;
                                                lStoredOffset = lEndMailOffset + 1;
                                                bFromFound = true;
                                                bMailStartFound = true;
                                            }
                                        }
                                        else
                                        {
                                            if (bFromFound && lEndMailOffset > 0)
                                            {
                                                if (IsMessageIDMarkerFound(ref buff, ref i) || IsMIMEMarkerFound(ref buff, ref i))
                                                {
                                                    bFromFound = false;
                                                    bMailStartFound = false;
                                                    if (lStartMailOffset < lEndMailOffset)
                                                    {
                                                        objMailInfo = new MboxMailInfo();
                                                        objMailInfo.m_lStartMailOffset = lStartMailOffset;
                                                        objMailInfo.m_lEndMailOffset = lEndMailOffset;
                                                        objMailInfo.m_lSize = lEndMailOffset - lStartMailOffset;
                                                        m_objQMailObjToWrite.Enqueue(objMailInfo);
                                                        m_objQOptimizationEvent.Set();
                                                        // The mail that crossed the range boundary has been
                                                        // queued, and the tail pass ends.
                                                        break_loop = true;
                                                    }
                                                    if (lStoredOffset >= 0)
                                                    {
                                                        bFromFound = true;
                                                        lStartMailOffset = lStoredOffset;
                                                        lEndMailOffset = -1;
                                                        bMailStartFound = false;
                                                    }
                                                    else
                                                    {
                                                        lEndMailOffset = lStartMailOffset = lStoredOffset = -1;
                                                        bMailStartFound = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // No closing "From " and header pair was found before the end of the
                            // file, or a stop was requested. The open message then runs to the
                            // file's end and is queued as the last mail.
                            if (lStartMailOffset < objThreadParams.m_lTotalFileSize && !break_loop)
                            {
                                objMailInfo = new MboxMailInfo();
                                objMailInfo.m_lStartMailOffset = lStartMailOffset;
                                objMailInfo.m_lEndMailOffset = objThreadParams.m_lTotalFileSize;
                                objMailInfo.m_lSize = objThreadParams.m_lTotalFileSize - lStartMailOffset;

                                m_objQMailObjToWrite.Enqueue(objMailInfo);
                                m_objQOptimizationEvent.Set();
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                if (objCFile != null)
                {
                    objCFile.Dispose();
                }
                // Setting this thread's done event lets AllThreadsCompleted, and Scan's wait, see
                // it as finished on every exit path, including exceptions.
                objThreadParams.m_doneEvent.Set();
                // A final wake-up, so a writer blocked on an empty queue re-checks
                // AllThreadsCompleted. Without it, the writer could wait forever after the last
                // scanner exits with nothing queued.
                m_objQOptimizationEvent.Set();
            }
        }

        /// <summary>
        /// Writes one mail's bytes to an EML file. Mails of 5,242,880 bytes (5 MiB) or more go
        /// through a FileStream in 1,048,576-byte reads. Smaller mails are read in one call and
        /// written with File.WriteAllBytes. It returns false for a null file, an empty name or null
        /// mail info, and when the single read fails.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveEML(CFile p_objCFile, string f_strEMLFileName, MboxMailInfo f_objMboxMailInfo)
        {
            byte[] abytData = null;
            int iBufferSize = 1024 * 1024;  // 1MB = 1024*1024 = 1048576 bytes
            FileStream fsTempReadWrite = null;
            // Running source offset for the chunked copy. It starts at the mail's first byte and
            // advances 1,048,576 bytes per read.
            long lTotalFileSize = f_objMboxMailInfo.m_lStartMailOffset;
            long lTempTotalFileSize = 0;
            if ((p_objCFile == null || string.IsNullOrEmpty(f_strEMLFileName)) || f_objMboxMailInfo == null)
            {
                return false;
            }
            // 5,242,880 bytes is the threshold between the chunked copy and the single read.
            if (f_objMboxMailInfo.m_lSize >= 5242880)
            {
                try
                {
                    fsTempReadWrite = new FileStream(f_strEMLFileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);

                    // iBufferSize counts the bytes covered so far, in 1,048,576-byte steps, and
                    // the loop runs while that count is below the mail size.
                    while (iBufferSize < f_objMboxMailInfo.m_lSize)
                    {
                        if (p_objCFile.ReadData(out abytData, (ulong)lTotalFileSize, (uint)1048576))
                        {
                            fsTempReadWrite.Write(abytData, 0, (Int32)1048576);
                            lTempTotalFileSize = lTempTotalFileSize + 1048576;
                            lTotalFileSize = lTotalFileSize + 1048576;
                            fsTempReadWrite.Position = fsTempReadWrite.Position + 1048576;
                        }
                        iBufferSize += 1048576;
                    }
                    if (iBufferSize > f_objMboxMailInfo.m_lSize)
                    {
                        iBufferSize = iBufferSize - (int)f_objMboxMailInfo.m_lSize;
                        if (p_objCFile.ReadData(out abytData, (ulong)lTotalFileSize, (uint)iBufferSize))
                        {
                            fsTempReadWrite.Write(abytData, 0, (Int32)1048576);
                            lTempTotalFileSize = lTempTotalFileSize + 1048576;
                        }
                    }
                }
                catch (Exception exa)
                {
                    m_objHelperClass.m_objLogFile.Error("MailAnalyser : SaveEML() ->" + exa.Message + "\n" + exa.StackTrace);
                }
                finally
                {
                    if (fsTempReadWrite != null)
                    {
                        fsTempReadWrite.Close();
                    }
                    fsTempReadWrite = null;
                }
            }
            else
            {       //for small files
                try
                {
                    // For small mails the whole range is read at once from m_lStartMailOffset.
                    if (p_objCFile.ReadData(out abytData, (ulong)f_objMboxMailInfo.m_lStartMailOffset, (uint)f_objMboxMailInfo.m_lSize))
                    {
                        File.WriteAllBytes(f_strEMLFileName, abytData);
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception ex)
                {
                    m_objHelperClass.m_objLogFile.Error("MailAnalyser : SaveEML() ->" + ex.Message + "\n" + ex.StackTrace);
                }
            }
            return true;
        }

        /// <summary>
        /// Single consumer of the scan queue. It drains ranges until every scanner is done and the
        /// queue is empty, or until a stop. For each range it writes a temporary EML named
        /// destination path + reader GUID + "_" + start offset + ".eml", rewrites it through a MIME
        /// load and save, and maps its headers. It then records the mail in m_objAllMails, raises
        /// eGetMail and deletes the EML. A mail at offset 2048 gets the ID "&lt;guid&gt;2048" and
        /// the file "&lt;dest&gt;&lt;guid&gt;_2048.eml".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcWriteAllMailsInQ(object p_objThreadParam)
        {
            // This count is what Scan reports in its folder completion event.
            m_uiSuccessMailCnt               = 0;
            MboxMailInfo objMailInfo         = null;
            MailManipulator objMailMntr      = null;
            long m_dlongFileSize            = m_objHelperClass.GetFileSize();
            string strEMLOutFile             = string.Empty;
            ThreadParams objThreadParams     = (ThreadParams)p_objThreadParam;
            int iPercentage                 = -1;
            // The writer's own CFile handle, so its reads don't share position with the scanners'
            // handles. The finally block disposes it.
            CFile m_objCFile                = new CFile(m_objHelperClass.GetSourceFilePath());
            objMailMntr                     = new MailManipulator();

            // Attachment callbacks raised during header mapping are forwarded to this reader's
            // subscribers.
            objMailMntr.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
            try
            {
                if(m_objCFile == null)
                {
                    return;
                }
                if (!m_objCFile.OpenFile())
                {
                    return;
                }
                // The loop keeps draining after the producers finish, until the queue is empty. A
                // stop request breaks out even with ranges still queued.
                while (!AllThreadsCompleted() || (m_objQMailObjToWrite.Count > 0))
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    objMailMntr.m_objMail = null;
                    objMailInfo = null;
                    if (m_objQMailObjToWrite.Count <= 0)
                    {
                        // Blocks until a scanner Sets the event, then Resets it. The loop checks
                        // the count again on the next pass rather than assuming an item arrived.
                        m_objQOptimizationEvent.WaitOne();
                        m_objQOptimizationEvent.Reset();
                        continue;
                    }
                    else
                    {
                        objMailInfo = (MboxMailInfo)m_objQMailObjToWrite.Dequeue();
                    }

                    if (objMailInfo != null)
                    {
                        // A range whose start is not below its end is logged and skipped.
                        if (objMailInfo.m_lStartMailOffset < objMailInfo.m_lEndMailOffset)
                        {
                            // The destination path is joined without a separator, so the helper's
                            // destination must already end in one.
                            strEMLOutFile = m_objHelperClass.m_strDestinationPath + m_ReaderGuid.ToString() + "_" + objMailInfo.m_lStartMailOffset + ".eml";

                            // writeDataToFile copies the range from the source into the temporary
                            // EML. On failure, "Read Error" is logged and the range is dropped.
                            if (writeDataToFile(m_objCFile, objMailInfo.m_lStartMailOffset, objMailInfo.m_lSize, strEMLOutFile))
                            {
                                try
                                {
                                    objMailMntr.m_objMail = new Mail();
                                    objMailMntr.m_objMail.m_objMailID = new MailID();
                                    ((TORTEZA.SysMessagingItems.GenericItemID)(objMailMntr.m_objMail.m_objMailID)).m_strGenericID = objMailMntr.m_objMail.m_objMailID.m_strMailID = m_ReaderGuid.ToString() + objMailInfo.m_lStartMailOffset;
                                    ((TORTEZA.SysMessagingItems.GenericItemID)((objMailMntr.m_objMail).m_objMailID)).m_objFolderID = m_objFolder.m_objFolderID;

                                    MailBee.Mime.MailMessage objTrimMail = null;
                                    try
                                    {
                                        // Loads the extracted bytes and saves them back to the
                                        // same path, so later parsing sees the library's
                                        // serialisation of the message.
                                        objTrimMail = new MailBee.Mime.MailMessage();
                                        objTrimMail.LoadMessage(strEMLOutFile);
                                        objTrimMail.SaveMessage(strEMLOutFile);
                                        objTrimMail.Dispose();
                                        objTrimMail = null;
                                        GC.Collect();
                                    }
                                    catch (Exception)
                                    {
                                        if (objTrimMail != null)
                                        {
                                            objTrimMail.Dispose();
                                            objTrimMail = null;
                                        }
                                    }

                                    // Fills the mail from the EML's headers, using the attachment
                                    // filter from Scan's GetParams.
                                    objMailMntr.MailHeaderPropertiesMapping(strEMLOutFile, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), m_oAttachFilter);

                                    objMailMntr.m_objMail.m_strEMLFilePath = strEMLOutFile;

                                    // Records the mail's ID, start, end, size and EML path.
                                    // SaveEMLFile later relies on the stored path for the file
                                    // name and on the offsets for the bytes.
                                    objMailInfo.SetProperties(objMailMntr.m_objMail.m_objMailID, objMailInfo.m_lStartMailOffset, objMailInfo.m_lEndMailOffset, (objMailInfo.m_lEndMailOffset - objMailInfo.m_lStartMailOffset), strEMLOutFile);
                                    // Hashtable.Add throws ArgumentException for a repeated ID,
                                    // meaning the same start offset twice. The catch below logs it
                                    // and moves on, so no event is raised for the repeat.
                                    m_objAllMails.Add(objMailMntr.m_objMail.m_objMailID.m_strMailID, objMailInfo);

                                    // With no mail subscriber, the EML is not deleted here and the
                                    // mail is not counted, although it is still stored in the
                                    // table.
                                    if (m_eMailFound != null)
                                    {
                                        // In MODIFY the EML is deleted before the event, so
                                        // subscribers receive a mail whose m_strEMLFilePath names
                                        // a file that is gone.
                                        if (m_Mode.Equals(Mode.MODIFY) && !string.IsNullOrEmpty(objMailMntr.m_objMail.m_strEMLFilePath) && File.Exists(objMailMntr.m_objMail.m_strEMLFilePath))
                                        {
                                            try
                                            {
                                                File.Delete(objMailMntr.m_objMail.m_strEMLFilePath);
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }

                                        ((TORTEZA.SysMessagingItems.GenericMessageItem)(objMailMntr.m_objMail)).m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.EMAIL;
                                        // A missing sent date is filled from the received date,
                                        // and the next test fills the reverse. When both are
                                        // DateTime.MinValue, both stay that way.
                                        if (objMailMntr.m_objMail.SentOn.Equals(DateTime.MinValue))
                                        {
                                            objMailMntr.m_objMail.SentOn = objMailMntr.m_objMail.ReceivedDateTime;
                                        }
                                        if (objMailMntr.m_objMail.ReceivedDateTime.Equals(DateTime.MinValue))
                                        {
                                            objMailMntr.m_objMail.ReceivedDateTime = objMailMntr.m_objMail.SentOn;
                                        }

                                        m_eMailFound(objMailMntr.m_objMail);
                                        // Counted only after the event returns without an
                                        // exception.
                                        m_uiSuccessMailCnt++;

                                        // Deletes the temporary EML in every mode once subscribers
                                        // have had it. Later retrieval cuts it from the source
                                        // again with SaveEMLFile.
                                        if (!string.IsNullOrEmpty(objMailMntr.m_objMail.m_strEMLFilePath) && File.Exists(objMailMntr.m_objMail.m_strEMLFilePath))
                                        {
                                            try
                                            {
                                                File.Delete(objMailMntr.m_objMail.m_strEMLFilePath);
                                            }
                                            catch (Exception ex)
                                            {
                                                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                                            }
                                        }
                                    }

                                    // The helper turns the mail's end offset into a percentage. A
                                    // negative result is clamped to 0, and a value above 100 is
                                    // not reported.
                                    iPercentage = m_objHelperClass.CalculatePercentage(ref objMailInfo.m_lEndMailOffset);
                                    if (iPercentage < 0)
                                    {
                                        iPercentage = 0;
                                    }
                                    if (iPercentage <= 100 && iPercentage >= 0)
                                    {
                                        // Reports only values above the last one, so out-of-order
                                        // ranges from different scanners don't make progress go
                                        // backwards.
                                        if (m_iPercentage < iPercentage)
                                        {
                                            m_iPercentage = iPercentage;
                                            if (m_eUpdatePercentage != null)
                                            {
                                                m_eUpdatePercentage(m_iPercentage);
                                            }
                                        }
                                    }
                                    continue; // not required but to follow the code flow I used it.
                                }
                                catch (Exception ex)
                                {
                                    m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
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
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                // Detaches from the manipulator before it is released. Setting the done event lets
                // Scan's final wait return.
                objMailMntr.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                objMailMntr.m_objMail = null;
                objMailInfo = null;
                objMailMntr = null;
                if (m_objCFile != null)
                {
                    m_objCFile.Dispose();
                }
                m_objCFile = null;
                objThreadParams.m_doneEvent.Set();
                GC.Collect();
            }
        }

        /// <summary>
        /// Copies p_size bytes from p_startOffset into p_strEMLFileName. Ranges over 4,194,304
        /// bytes are appended in 4 MiB reads through FileMode.Append, so they add to any existing
        /// file at that path. Smaller ranges replace the file with File.WriteAllBytes. Any
        /// exception makes the result false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool writeDataToFile(CFile p_objFile, long p_startOffset, long p_size, string p_strEMLFileName)
        {
            bool bRet = false;
            FileStream objFileStr = null;
            try
            {
                byte[] buff = null;
                // Exactly 4,194,304 bytes still takes the single-read branch, because the test is
                // strictly greater.
                if (p_size > 4194304 && !string.IsNullOrEmpty(p_strEMLFileName))
                {
                    objFileStr = new FileStream(p_strEMLFileName, FileMode.Append);
                    long lDataSize = p_size;
                    int iReadSize = 4 * 1024 * 1024;
                    long lStartOffset = p_startOffset;
                    // For 10,000,000 bytes: two full 4,194,304-byte reads leave 1,611,392, which
                    // is read in one last call before the break. An exact multiple, such as
                    // 8,388,608, ends when the count reaches zero.
                    while (0 != (lDataSize))
                    {
                        if (lDataSize < 4194304)
                        {
                            p_objFile.ReadData(out buff, (ulong)lStartOffset, (uint)lDataSize);
                            objFileStr.Write(buff, 0, buff.Length);
                            buff = null;
                            break;
                        }
                        else
                        {
                            p_objFile.ReadData(out buff, (ulong)lStartOffset, (uint)iReadSize);
                            objFileStr.Write(buff, 0, buff.Length);
                            buff = null;
                            lDataSize = (lDataSize - 4194304);
                            lStartOffset = (lStartOffset + 4194304);
                        }
                    }
                    objFileStr.Close();
                    objFileStr.Dispose();
                    objFileStr = null;
                    bRet = true;
                }
                else if(p_objFile.ReadData(out buff, (ulong)p_startOffset, (uint)p_size) && !string.IsNullOrEmpty(p_strEMLFileName))
                {
                    File.WriteAllBytes(p_strEMLFileName, buff);
                    bRet = true;
                }
            }
            catch (Exception ex)
            {
                bRet = false;
            }
            finally
            {
                if (objFileStr != null)
                {
                    objFileStr.Close();
                }
                objFileStr = null;
                GC.Collect();
            }
            return bRet;
        }

        /// <summary>
        /// Worker for GetMailList. For each requested ID it looks up the stored offsets, extracts
        /// the EML into the helper's destination with SaveEMLFile, maps its headers with no
        /// attachment filter and raises eGetMail. Unknown IDs are skipped. Every exit path sets the
        /// done event that GetMailList waits on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcGetMailList(object p_objGetMailListParams)
        {
            GetMailListParams m_objGetMailListParams = (GetMailListParams)p_objGetMailListParams;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailList()");
            // A pending stop ends the work before any file I/O, and the done event is still set.
            if (m_bStopProcess)
            {
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            // An empty ID list or an empty destination ends the work with nothing raised.
            if ((m_objGetMailListParams.m_objMailIds.Length == 0) || string.IsNullOrEmpty(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            // Without a prior Scan or DeSerialize there are no offsets to extract from.
            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                for (int iCnt = 0; iCnt < m_objGetMailListParams.m_objMailIds.Length; iCnt++)
                {
                    if (m_bStopProcess)
                        break;

                    if (m_eUpdatePercentage != null)
                    {
                        try
                        {
                            // Progress is the share of IDs handled so far. For example, 3 of 12
                            // IDs gives 25.
                            m_iPercentage = (iCnt * 100) / m_objGetMailListParams.m_objMailIds.Length;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                m_eUpdatePercentage(m_iPercentage);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        }
                    }

                    try
                    {
                        // The Hashtable indexer returns null for an unknown key, and the cast
                        // passes null through, so the test below skips unknown IDs.
                        MboxMailInfo objMailInfo = (MboxMailInfo)m_objAllMails[m_objGetMailListParams.m_objMailIds[iCnt].m_strMailID];
                        if (objMailInfo == null)
                        {
                            continue;
                        }

                        // SaveEMLFile also replaces the stored EML path with the file it just
                        // wrote, which the lines below read.
                        if (SaveEMLFile(ref strDestinationPath, ref objMailInfo))
                        {
                            MailManipulator objMailManipulator = new MailManipulator();
                            objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                            objMailManipulator.m_objMail = new Mail();
                            objMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
                            objMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
                            objMailManipulator.MailHeaderPropertiesMapping(objMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), null);
                            ((TORTEZA.SysMessagingItems.GenericMessageItem)(objMailManipulator.m_objMail)).m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.EMAIL;
                            // Counted whether or not anyone subscribes to eGetMail.
                            m_uiSuccessMailCnt++;
                            if (m_eMailFound != null)
                            {
                                m_eMailFound(objMailManipulator.m_objMail);
                            }
                            // Clears the references after the event. Subscribers that need the
                            // data must copy it during the callback.
                            objMailManipulator.m_objMail.m_strEMLFilePath = null;
                            objMailManipulator.m_objMail.m_objMailID = null;
                            objMailManipulator.m_objMail = null;
                            objMailManipulator.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                         }
                    }
                    catch (Exception ex)
                    {
                        m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                m_objGetMailListParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// Worker for GetFolderItems. It walks every stored mail, keeps those whose mail ID carries
        /// the requested folder ID, and extracts and maps each one with the attachment filter from
        /// GetParams. In MODIFY it deletes the EML, and when an email filter is set it drops mails
        /// the filter rejects before raising eGetMail. Hashtable values come out in no fixed order,
        /// so mails arrive in no particular sequence.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcGetFolderItems(object p_objGetFolderItemsParams)
        {
            GetFolderItemsParams objGetFolderItemsParams = (GetFolderItemsParams)p_objGetFolderItemsParams;
            AttachFilterOptions objAttachFilterOptions = null;
            if(objGetFolderItemsParams.m_oGetParams != null)
            {
                objAttachFilterOptions = objGetFolderItemsParams.m_oGetParams.AttachFilter;
            }

            MboxMailInfo objMailInfo = null;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailList()");
            if (m_bStopProcess)
            {
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            // A null folder ID, or a null ID string, ends the work at once, with the done event
            // set.
            if(objGetFolderItemsParams.m_objFolderId == null)
            {
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            if(objGetFolderItemsParams.m_objFolderId.m_strFolderID == null)
            {
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            // An empty table or an empty destination path ends the work. The table check repeats
            // below.
            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            if ((m_objAllMails.Count <= 0) || string.IsNullOrEmpty(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            try
            {
                int iCnt = 0;
                foreach (object objValue in m_objAllMails.Values)
                {
                    if (m_bStopProcess)
                        break;

                    if (m_eUpdatePercentage != null)
                    {
                        try
                        {
                            m_iPercentage = (iCnt * 100) / m_objAllMails.Count;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                m_eUpdatePercentage(m_iPercentage);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        }
                    }

                    try
                    {
                        objMailInfo = (MboxMailInfo)objValue;
                        // Matches on the folder ID string stored inside the mail's ID when it was
                        // scanned. Mails from a scan with a different folder ID never match.
                        if (objMailInfo != null && ((TORTEZA.SysMessagingItems.GenericItemID)objMailInfo.m_objMail_ID).m_objFolderID.m_strFolderID.Equals(objGetFolderItemsParams.m_objFolderId.m_strFolderID))
                        {
                            if (objMailInfo.m_objMail_ID != null && SaveEMLFile(ref strDestinationPath, ref objMailInfo))
                            {
                                MailManipulator objMailManipulator = new MailManipulator();
                                objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                                objMailManipulator.m_objMail = new Mail();
                                objMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
                                objMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
                                objMailManipulator.MailHeaderPropertiesMapping(objMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), objAttachFilterOptions);
                                SysReader2CommanMethods objCommanFunctions = null;
                                if(objGetFolderItemsParams.m_oGetParams != null )
                                {
                                    try
                                    {
                                        // In MODIFY the extracted EML is deleted before filtering
                                        // and raising, so subscribers get the mail without its
                                        // file.
                                        if (objGetFolderItemsParams.m_oGetParams.EnumMode.Equals(Mode.MODIFY))
                                        {
                                            if (File.Exists(objMailManipulator.m_objMail.m_strEMLFilePath))
                                            {
                                                File.Delete(objMailManipulator.m_objMail.m_strEMLFilePath);
                                            }
                                        }
                                        if ((objGetFolderItemsParams.m_oGetParams != null) && (objGetFolderItemsParams.m_oGetParams.ObjectFilter != null) && objGetFolderItemsParams.m_oGetParams.ObjectFilter.bIsEmailFilter)
                                        {
                                            objCommanFunctions = new SysReader2CommanMethods();
                                            // Starts as kept. applyFilter may turn it false, and a
                                            // false result drops the mail so no event is raised.
                                            bool bFiltered = true;
                                            objCommanFunctions.applyFilter(ref bFiltered, objGetFolderItemsParams.m_oGetParams, objMailManipulator.m_objMail, MailItemType.EMAIL);
                                            if (!bFiltered)
                                            {
                                                objMailManipulator.m_objMail = null;
                                            }
                                        }
                                    }
                                    catch(Exception)
                                    {

                                    }
                                }

                                if(objMailManipulator.m_objMail != null)
                                {
                                    ((TORTEZA.SysMessagingItems.GenericMessageItem)(objMailManipulator.m_objMail)).m_objIPMClassType =TORTEZA.SysMessagingItems.IPMClassType.EMAIL;
                                    // Counted whether or not eGetMail has subscribers, but only
                                    // for mails that survived the filter.
                                    m_uiSuccessMailCnt++;
                                    if(m_eMailFound != null)
                                    {
                                        m_eMailFound(objMailManipulator.m_objMail);
                                    }
                                }

                                objMailManipulator.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                                if (objMailManipulator.m_objMail != null)
                                {
                                    objMailManipulator.m_objMail.m_strEMLFilePath = null;
                                    objMailManipulator.m_objMail.m_objMailID = null;
                                    objMailManipulator.m_objMail = null;
                                }
                                objMailManipulator = null; // at the end
                                objCommanFunctions = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }
                    // Counts every stored mail, including those of other folders, so the progress
                    // share is over the whole table.
                    iCnt++;
                }
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                objAttachFilterOptions = null;
                objGetFolderItemsParams.m_objThreadParam.m_doneEvent.Set();
            }
        }

        /// <summary>
        /// Worker for GetAttachmentsFromAttachmentIds. Each attachment ID's item generic ID is the
        /// mail key. The mail is extracted again, MailManipulator returns the one attachment, and
        /// eGetAttachment carries it. An ID missing from the table leaves objMailInfo null, and the
        /// per-item catch logs the failure and moves on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ThreadProcGetAttachmentsFromAttachmentIds(object p_objGetAttachmentsFromIdsParams)
        {
            GetAttachmentsFromIdsParams m_objAttachmentIdsListParams = (GetAttachmentsFromIdsParams)p_objGetAttachmentsFromIdsParams;
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMailsFromMailIds()");
            if (m_bStopProcess)
            {
                m_objAttachmentIdsListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            string strDestinationPath = m_objHelperClass.GetDestinationPath();
            if ((m_objAttachmentIdsListParams.m_objAttachmentIds.Length == 0) || string.IsNullOrEmpty(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Mail IDs OR Destination Path Cannot be NULL !!!");
                m_objAttachmentIdsListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            if (!Directory.Exists(strDestinationPath))
            {
                m_objHelperClass.m_objLogFile.Info("Path does not exists.");
                m_objAttachmentIdsListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }

            if (m_objAllMails.Count <= 0)
            {
                m_objHelperClass.m_objLogFile.Info("Mails not Found  !!!");
                m_objAttachmentIdsListParams.m_objThreadParam.m_doneEvent.Set();
                return;
            }
            MboxMailInfo objMailInfo = null;
            AttachmentID objAttachmentID = null;
            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
            try
            {
                for (int iCnt = 0; iCnt < m_objAttachmentIdsListParams.m_objAttachmentIds.Length; iCnt++)
                {
                    if (m_bStopProcess)
                        break;

                    if (m_eUpdatePercentage != null)
                    {
                        try
                        {
                            m_iPercentage = (iCnt * 100) / m_objAttachmentIdsListParams.m_objAttachmentIds.Length;
                            if (m_iPercentage <= 0 && m_iPercentage >= 100)
                            {
                                m_eUpdatePercentage(m_iPercentage);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                        }
                    }

                    try
                    {
                        // The attachment's parent mail ID, in its generic form, is the key written
                        // by the scan writer.
                        objMailInfo = (MboxMailInfo)m_objAllMails[m_objAttachmentIdsListParams.m_objAttachmentIds[iCnt].m_objItemID.m_strGenericID];
                        objAttachmentID = m_objAttachmentIdsListParams.m_objAttachmentIds[iCnt];

                        if (SaveEMLFile(ref strDestinationPath, ref objMailInfo))
                        {
                            MailManipulator objMailManipulator = new MailManipulator();
                            objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);

                            // The EML path is the one SaveEMLFile just wrote.
                            objAttachment = objMailManipulator.GetAttachment(objMailInfo.m_strEmlPath, objAttachmentID, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());

                            if(objAttachment != null)
                            {
                                if (m_eAttachmentFound != null)
                                {
                                    m_eAttachmentFound(objAttachment);
                                    // Counted only when a subscriber received the attachment.
                                    m_uiSuccessAttachmentCnt++;
                                }
                            }

                            objMailManipulator.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
            }
            finally
            {
                m_objAttachmentIdsListParams.m_objThreadParam.m_doneEvent.Set();
            }
        }
        #endregion INTERNAL_FUNCTIONS

        #region INTERFACE_IMPLEMENTATION

        /// <summary>
        /// Clears only the stop flag. The table, counters, mailbox, folder and subscriptions are
        /// kept, so a stopped instance can scan again or serve retrieval calls.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Reset()
        {
            m_bStopProcess = false;
        }

        /// <summary>
        /// Full scan. It stores the mode and attachment filter and raises the mailbox and then the
        /// folder event; the folder needs the mailbox. It then starts one scanner per byte range
        /// and one writer thread, and blocks until all of them finish. It returns false for a
        /// failed mailbox or folder step or an empty file; those early returns come before the try,
        /// so no completion event fires for them. Otherwise the finally block reports the folder's
        /// mail count even after an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Scan(ScanParams p_objScanParams)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Scan()");
            Mode objMode = p_objScanParams.m_objMode;
            m_Mode = p_objScanParams.m_objMode;
            if (p_objScanParams.m_objGetParams != null)
            {
                m_oAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
            }
            if (!RaiseMailBoxFoundEvent())
            {
                return false;
            }
            if(!RaiseFolderFoundEvent())
            {
                return false;
            }
            long m_dlongFileSize = m_objHelperClass.GetFileSize();
            // A size of zero, or a negative size from a failed query, ends the scan before any
            // thread starts.
            if (m_dlongFileSize <= 0) // File is empty
            {
                return false;
            }
            // At least one thread, so the chunk division below cannot divide by zero.
            if (p_objScanParams.m_iNumOfThreadsInPool <= 0)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            // Files of 1,048,576 bytes or less are scanned by a single thread.
            if (1048576 >= m_dlongFileSize)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            // A new event on each scan, created before any thread, so every producer and the
            // writer share the same signal.
            m_objQOptimizationEvent = new ManualResetEvent(false);
            try
            {

                // The last range ends at the thread count times the chunk size. For 10,000,003
                // bytes and 4 threads the chunk is 2,500,000, so the ranges stop at 10,000,000.
                // The last 3 bytes are reached only when a tail pass carries an open mail to the
                // file's end.
                long lChunkSize = m_dlongFileSize / p_objScanParams.m_iNumOfThreadsInPool;
                long lStartChunk = 0;
                // The array is assigned before any entry is filled, but the writer is queued only
                // after the loop, so AllThreadsCompleted always sees every entry.
                m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
                for (int i = 0; i < p_objScanParams.m_iNumOfThreadsInPool; i++)
                {
                    m_objThreadParams[i] = new ThreadParams();
                    m_objThreadParams[i].m_iThreadContext = i;
                    m_objThreadParams[i].m_lTotalFileSize = m_dlongFileSize;
                    m_objThreadParams[i].m_lStartChunk = lStartChunk;
                    m_objThreadParams[i].m_lEndChunk = lStartChunk + lChunkSize;
                    m_objThreadParams[i].m_doneEvent = new ManualResetEvent(false);
                    // Each scanner gets its own ThreadParams, holding its range, the total file
                    // size and its done event.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMails), m_objThreadParams[i]);
                    lStartChunk += lChunkSize;
                }
                ThreadParams objThreadParam = new ThreadParams();
                objThreadParam.m_doneEvent = new ManualResetEvent(false);
                // The single writer is queued after all scanners, with a separate done event that
                // Scan waits on last.
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcWriteAllMailsInQ), objThreadParam);

                // Waits for every scanner first. The writer then ends once the queue is empty, and
                // the second wait covers that.
                foreach (ThreadParams threadParams in m_objThreadParams)
                {
                    threadParams.m_doneEvent.WaitOne();
                }
                objThreadParam.m_doneEvent.WaitOne();

                // 100 is reported once, after both waits, whatever the writer reported last.
                if (m_eUpdatePercentage != null)
                    m_eUpdatePercentage(100);

                return true;
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            finally
            {
                // Runs on success and on failure inside the try, reporting the scan's folder ID
                // and the number of mails raised.
                if (m_eFolderItemsCompletion != null)
                {
                    ClsFolderCompletion folderCompletion = new ClsFolderCompletion();
                    folderCompletion.m_objFolderID = m_objFolder.m_objFolderID;
                    folderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
                    m_eFolderItemsCompletion(folderCompletion);
                }
                GC.Collect();
            }
        }

        /// <summary>
        /// Same thread setup as Scan, but it first points the helper at the given file and raises
        /// no mailbox, folder or completion event. It returns false only for an empty file.
        /// Exceptions inside the setup are swallowed, and the result is then true.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ScanFile(string p_sourceFilePath, ScanParams p_objScanParams)
        {
            m_objHelperClass.SetSourceFilePath(ref p_sourceFilePath);
            long m_dlongFileSize = m_objHelperClass.GetFileSize();

            if (m_dlongFileSize <= 0) // File is empty
            {
                return false;
            }
            if (p_objScanParams.m_iNumOfThreadsInPool <= 0)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            if (1048576 >= m_dlongFileSize)
            {
                p_objScanParams.m_iNumOfThreadsInPool = 1;
            }
            m_objQOptimizationEvent = new ManualResetEvent(false);
            try
            {
                long lChunkSize = m_dlongFileSize / p_objScanParams.m_iNumOfThreadsInPool;
                long lStartChunk = 0;
                m_objThreadParams = new ThreadParams[p_objScanParams.m_iNumOfThreadsInPool];
                for (int i = 0; i < p_objScanParams.m_iNumOfThreadsInPool; i++)
                {
                    m_objThreadParams[i] = new ThreadParams();
                    m_objThreadParams[i].m_iThreadContext = i;
                    m_objThreadParams[i].m_lTotalFileSize = m_dlongFileSize;
                    m_objThreadParams[i].m_lStartChunk = lStartChunk;
                    m_objThreadParams[i].m_lEndChunk = lStartChunk + lChunkSize;
                    m_objThreadParams[i].m_doneEvent = new ManualResetEvent(false);
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcSearchMails), m_objThreadParams[i]);
                    lStartChunk += lChunkSize;
                }
                ThreadParams objThreadParam = new ThreadParams();
                objThreadParam.m_doneEvent = new ManualResetEvent(false);
                ThreadPool.QueueUserWorkItem(new WaitCallback(ThreadProcWriteAllMailsInQ), objThreadParam);

                foreach (ThreadParams threadParams in m_objThreadParams)
                {
                    threadParams.m_doneEvent.WaitOne();
                }
                objThreadParam.m_doneEvent.WaitOne();

                if (m_eUpdatePercentage != null)
                    m_eUpdatePercentage(100);
            }
            catch (Exception ex)
            {
            }
            return true;
        }

        /// <summary>
        /// Returns the GUID that prefixes this reader's mail IDs and EML names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Sets the stop flag to the given value. Passing false also re-enables work, in the same
        /// way as Reset.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetProcessFlag(bool p_bStopProcess)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> SetProcessFlag()");
            m_bStopProcess = p_bStopProcess;
        }

        /// <summary>
        /// Returns false when a stop is already pending, and otherwise sets the flag and returns
        /// true. Running workers see the flag at their next poll.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool StopProcess()
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> StopProcess()");
            if (m_bStopProcess)
            {
                return false;
            }
            m_bStopProcess = true;
            return true;
        }

        /// <summary>
        /// Shared body of both GetMail overloads. It looks the mail up and extracts it to the
        /// helper's destination. It then rewrites the EML through a MIME load and save, maps
        /// headers with the attachment filter from GetParams, and converts the mail with
        /// convertEmailItemToEml before returning it. It returns null for an empty ID, a missing
        /// destination, an unknown mail, a failed extraction or any exception. The helper's source
        /// file is closed in finally.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Mail ProcessMail(MailID p_objMailId, GetParams p_oGetParams)
        {
            AttachFilterOptions oAttachFilter = null;
            if (p_oGetParams != null)
            {
                oAttachFilter = p_oGetParams.AttachFilter;
            }
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetMail()");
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
            MboxMailInfo objMailInfo = (MboxMailInfo)m_objAllMails[p_objMailId.m_strMailID];
            if (objMailInfo == null)
            {
                return null;
            }
            // Attachment subscribers are set aside, so attachments met during mapping are not
            // raised as separate events. finally restores them even after an exception.
            AttachmentFound oAttachmentHandlers = m_eAttachmentFound;
            m_eAttachmentFound = null;
            try
            {
                if (SaveEMLFile(ref strDestinationPath, ref objMailInfo))
                {
                    MailManipulator objMailManipulator = new MailManipulator();
                    objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    objMailManipulator.m_objMail = new Mail();
                    objMailManipulator.m_objMail.m_strEMLFilePath = objMailInfo.m_strEmlPath;
                    objMailManipulator.m_objMail.m_objMailID = objMailInfo.m_objMail_ID;
                    // The folder path is set on the mail before mapping, in addition to being
                    // passed to it.
                    objMailManipulator.m_objMail.m_strFolderPath =  m_objFolder.m_folderPath;

                    MailBee.Mime.MailMessage objTrimMail = null;
                    try
                    {
                        // Same MIME load and save rewrite as in the writer. A failure keeps the
                        // raw extracted file.
                        objTrimMail = new MailBee.Mime.MailMessage();
                        objTrimMail.LoadMessage(objMailInfo.m_strEmlPath);
                        objTrimMail.SaveMessage(objMailInfo.m_strEmlPath);
                        objTrimMail.Dispose();
                        objTrimMail = null;
                    }
                    catch (Exception)
                    {
                        if (objTrimMail != null)
                        {
                            objTrimMail.Dispose();
                            objTrimMail = null;
                        }
                    }
                    objMailManipulator.MailHeaderPropertiesMapping(objMailInfo.m_strEmlPath, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath(), oAttachFilter);
                    ((TORTEZA.SysMessagingItems.GenericMessageItem)(objMailManipulator.m_objMail)).m_objIPMClassType = TORTEZA.SysMessagingItems.IPMClassType.EMAIL;
                    objMailManipulator.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);

                    // Passes the mail by ref, so the converter may replace the object before it is
                    // returned.
                    objMailManipulator.convertEmailItemToEml(ref objMailManipulator.m_objMail, (objMailInfo.m_strEmlPath), m_objFolder.m_folderPath);
                    
                    return objMailManipulator.m_objMail;
                }
                return null;
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return null;
            }
            finally
            {
                m_eAttachmentFound = oAttachmentHandlers;
                // Closes the helper's handle after every call, including failed ones.
                m_objHelperClass.CloseFile();
                GC.Collect();
            }
        }

        /// <summary>
        /// No GetParams, so the mail is mapped without an attachment filter and no object filter
        /// applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Mail GetMail(MailID p_objMailId)
        {  
            return ProcessMail(p_objMailId,null);
        }

        /// <summary>
        /// Returns one attachment of a stored mail. The EML is extracted to m_strDestFolderPath
        /// plus a trailing backslash, not to the helper's destination. Attachment subscribers are
        /// set aside during the call, so the attachment is only returned, not raised. It returns
        /// null for an empty attachment ID, an empty table, an unknown mail, a failed extraction or
        /// an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> GetAttachment()");
            if (string.IsNullOrEmpty(p_objAttachmentId.m_strAttachmentID))
            {
                return null;
            }

            if (m_objAllMails.Count <= 0)
            {
                return null;
            }
            // The attachment's parent item ID is the mail key written by the scan writer.
            MboxMailInfo objMailInfo = (MboxMailInfo)m_objAllMails[p_objAttachmentId.m_objItemID.m_strGenericID];
            if (objMailInfo == null)
            {
                return null;
            }
            if (m_objHelperClass == null)
            {
                return null;
            }
            string strDstFolderPath = m_strDestFolderPath;
            // SaveEMLFile joins by concatenation, so "C:\out" becomes "C:\out\" before the file
            // name is added.
            if (!strDstFolderPath.EndsWith("\\"))
            {
                strDstFolderPath += "\\";
            }
            
            AttachmentFound oAttachmentHandlers = m_eAttachmentFound;
            m_eAttachmentFound = null;
            try
            {
                if (SaveEMLFile(ref strDstFolderPath, ref objMailInfo))
                {
                    MailManipulator objMailManipulator = new MailManipulator();
                    objMailManipulator.eGetAttachment += new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    TORTEZA.SysMessagingItems.Attachment objAttachment = objMailManipulator.GetAttachment(objMailInfo.m_strEmlPath, p_objAttachmentId, m_objFolder.m_folderPath, m_objHelperClass.GetDestinationPath());
                    objMailManipulator.eGetAttachment -= new AttachmentFound1(m_objMailManipulator_eGetAttachment);
                    return objAttachment;
                }
                return null;
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return null;
            }
            finally
            {
                // Subscribers are restored on every path, including early returns from the try.
                m_eAttachmentFound = oAttachmentHandlers;
            }
        }

        /// <summary>
        /// Copies the IDs, runs ThreadProcGetMailList on a new dedicated thread and blocks until
        /// its done event is set. To the caller it is a synchronous call whose result is the number
        /// of mails raised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetMailList(MailID[] p_objMailIds)
        {
            // Zeroed before the worker starts, so the returned count covers this call only.
            ResetCountVariables();
            GetMailListParams objGetMailListParams = new GetMailListParams();
            ThreadParams objThreadParam = new ThreadParams();
            objThreadParam.m_doneEvent = new ManualResetEvent(false);
            objGetMailListParams.m_objThreadParam = objThreadParam;
            objGetMailListParams.m_objMailIds = new MailID[p_objMailIds.Length];
            p_objMailIds.CopyTo(objGetMailListParams.m_objMailIds, 0);
            Thread objThreadProcGetMailList = new Thread(new ParameterizedThreadStart(ThreadProcGetMailList));
            objThreadProcGetMailList.Start(objGetMailListParams);
            objThreadParam.m_doneEvent.WaitOne();
            return m_uiSuccessMailCnt;
        }

        /// <summary>
        /// Shared body of both GetFolderItems overloads. It runs ThreadProcGetFolderItems on a new
        /// thread, waits for it, and then raises the folder completion event with the requested
        /// folder ID and the count of mails raised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void processFolderParams(GetParams p_oGetParams, FolderID p_objFolderId)
        {
            ResetCountVariables();
            GetFolderItemsParams objGetFolderItemsParams = new GetFolderItemsParams();
            ThreadParams objThreadParam = new ThreadParams();
            objThreadParam.m_doneEvent = new ManualResetEvent(false);
            objGetFolderItemsParams.m_oGetParams = p_oGetParams;
            objGetFolderItemsParams.m_objThreadParam = objThreadParam;
            objGetFolderItemsParams.m_objFolderId = p_objFolderId;
            Thread objThreadProcGetFolderItems = new Thread(new ParameterizedThreadStart(ThreadProcGetFolderItems));
            objThreadProcGetFolderItems.Start(objGetFolderItemsParams);
            objThreadParam.m_doneEvent.WaitOne();

            if (m_eFolderItemsCompletion != null)
            {
                ClsFolderCompletion objClsFolderCompletion = new ClsFolderCompletion();
                objClsFolderCompletion.m_objFolderID = p_objFolderId;
                objClsFolderCompletion.m_uiFolderItemsCnt = m_uiSuccessMailCnt;
                m_eFolderItemsCompletion(objClsFolderCompletion);
            }

        }

        /// <summary>
        /// No GetParams, so no attachment filter, no object filter and no MODIFY deletion apply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetFolderItems(FolderID p_objFolderId)
        {
            processFolderParams(null,p_objFolderId);
            return m_uiSuccessMailCnt;
        }

        /// <summary>
        /// Copies the IDs, runs the attachment worker on a new thread, blocks until it is done and
        /// returns the number of attachments that reached a subscriber.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            ResetCountVariables();
            GetAttachmentsFromIdsParams objGetAttachmentsFromAttachmentsIdsParams = new GetAttachmentsFromIdsParams();
            ThreadParams objThreadParam = new ThreadParams();
            objThreadParam.m_doneEvent = new ManualResetEvent(false);
            objGetAttachmentsFromAttachmentsIdsParams.m_objThreadParam = objThreadParam;
            objGetAttachmentsFromAttachmentsIdsParams.m_objAttachmentIds = new AttachmentID[p_objAttachmentIds.Length];
            p_objAttachmentIds.CopyTo(objGetAttachmentsFromAttachmentsIdsParams.m_objAttachmentIds, 0);
            Thread objThreadProcGetAttachmentsFromAttachmentIds = new Thread(new ParameterizedThreadStart(ThreadProcGetAttachmentsFromAttachmentIds));
            objThreadProcGetAttachmentsFromAttachmentIds.Start(objGetAttachmentsFromAttachmentsIdsParams);
            objThreadParam.m_doneEvent.WaitOne();

            return m_uiSuccessAttachmentCnt;
        }

        /// <summary>
        /// Raises the stored mailbox again and returns 1. It returns 0 when there is no mailbox,
        /// from Scan or DeSerialize, or no subscriber.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetAllMailBoxes()
        {
            if (m_objMailbox != null && m_eMailboxFound != null )
            {
                m_eMailboxFound(m_objMailbox);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Raises the single folder when the given mailbox ID matches the one the folder belongs
        /// to. A null ID, or an empty mailbox or reader ID, returns at once. It returns 0 on every
        /// path, including when the folder was raised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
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
            if(m_objFolder != null && m_objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID.Equals(p_objMailBoxId.m_strMailboxID) && m_eFolderFound != null)
            {
                m_eFolderFound(m_objFolder);
            }

            return 0;
        }

        /// <summary>
        /// Always empty: this reader reports no subtype.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        /// <summary>
        /// Public entry for restoring a state file. It returns false for an empty path. With the
        /// stop flag set it returns true without loading anything, while the private overload
        /// returns false in that case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            if (string.IsNullOrEmpty(p_strDeSerialiseFilePath))
            {
                return false;
            }
            if (m_bStopProcess)
            {
                return true;
            }
            return DeSerialize(new DeSerialiseParams { m_strDeserialiseFilePath = p_strDeSerialiseFilePath });
        }

        /// <summary>
        /// Writes six objects in a fixed order: the mail table, the reader GUID, the helper's
        /// source path, the helper's destination path, the mailbox and the folder. DeSerialize
        /// reads them back in the same order, so the two must change together. FileMode.Create
        /// replaces an existing file. Exceptions are logged and return false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Serialize(string p_strSerialiseFilePath)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> Serialize()");
            if (string.IsNullOrEmpty(p_strSerialiseFilePath))
            {
                return false;
            }
            Stream objStream = null;
            try
            {
                objStream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                BinaryFormatter objBinary = new BinaryFormatter();
                objBinary.Serialize(objStream, m_objAllMails);
                objBinary.Serialize(objStream, m_ReaderGuid);
                objBinary.Serialize(objStream, m_objHelperClass.GetSourceFilePath());
                objBinary.Serialize(objStream, m_objHelperClass.GetDestinationPath());
                objBinary.Serialize(objStream, m_objMailbox);
                objBinary.Serialize(objStream, m_objFolder);
                return true;
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }
            }
        }

        /// <summary>
        /// Reads the state written by Serialize, in the same order. The formatter resolves types
        /// through a TypeListBinder built from MboxMailInfo.StateTypes. The saved paths are applied
        /// only where the helper has none, so live paths set by the constructor take precedence. It
        /// returns false for an empty path, a pending stop, a missing file or any exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool DeSerialize(DeSerialiseParams p_objDeSerialiseParams)
        {
            m_objHelperClass.m_objLogFile.Info("MailAnalyser -> DeSerialize()");
            if (string.IsNullOrEmpty(p_objDeSerialiseParams.m_strDeserialiseFilePath))
            {
                return false;
            }
            if (m_bStopProcess)
            {
                return false;
            }
            Stream objStream = null;
            try
            {
                if (!File.Exists(p_objDeSerialiseParams.m_strDeserialiseFilePath))
                {
                    return false;
                }
                // The old table is dropped before reading, so a load that fails from here on
                // leaves the instance with an empty table or the one read before the failure.
                m_objAllMails = new Hashtable();
                objStream = File.Open(p_objDeSerialiseParams.m_strDeserialiseFilePath, FileMode.Open);
                BinaryFormatter objBinary = new BinaryFormatter();
                objBinary.Binder = new CommonUtility.TypeListBinder(MboxMailInfo.StateTypes);
                m_objAllMails = (Hashtable)objBinary.Deserialize(objStream);
                // Restoring the saved GUID keeps the stored mail IDs and EML names consistent with
                // this instance.
                m_ReaderGuid = (Guid)objBinary.Deserialize(objStream);

                m_strSrcFilePath = m_objHelperClass.GetSourceFilePath();
                m_strDestFolderPath = m_objHelperClass.GetDestinationPath();

                string strSourceFile = (string)objBinary.Deserialize(objStream);

                // The saved source path is used only when the helper has none, and then it is
                // mirrored into the property.
                if (string.IsNullOrEmpty(m_strSrcFilePath))
                {
                    m_objHelperClass.SetSourceFilePath(ref strSourceFile);
                    m_strSrcFilePath = strSourceFile;
                }
                string strDestFile = (string)objBinary.Deserialize(objStream);

                // The same rule applies to the destination path, which GetAttachment reads through
                // m_strDestFolderPath.
                if (string.IsNullOrEmpty(m_strDestFolderPath))
                {
                    m_objHelperClass.SetDestinationFilePath(ref strDestFile);
                    m_strDestFolderPath = strDestFile;
                }

                // The mailbox and folder are restored last. The retrieval methods need
                // m_objFolder, and GetAllMailBoxes and GetAllFolders raise these objects again.
                m_objMailbox = (Mailbox)objBinary.Deserialize(objStream);
                m_objFolder  = (Folder)objBinary.Deserialize(objStream);

                return true;
            }
            catch (Exception ex)
            {
                m_objHelperClass.m_objLogFile.Error(ex.Message + "\n" + ex.StackTrace);
                return false;
            }
            finally
            {
                if (objStream != null)
                {
                    objStream.Close();
                }
                objStream = null;
            }
        }

        /// <summary>
        /// Backing delegate for eventCalendarFound. Subscriptions use the same synchronized add and
        /// remove pattern as the mail events.
        /// </summary>
        CalendarFound m_eCalendarFound;
        public event CalendarFound eventCalendarFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eCalendarFound = (CalendarFound)Delegate.Combine(m_eCalendarFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eCalendarFound = (CalendarFound)Delegate.Remove(m_eCalendarFound, value);
            }
        }

        /// <summary>
        /// Backing delegate for eventContactFound, kept with the same synchronized pattern.
        /// </summary>
        ContactFound m_eContactFound;
        public event ContactFound eventContactFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eContactFound = (ContactFound)Delegate.Combine(m_eContactFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eContactFound = (ContactFound)Delegate.Remove(m_eContactFound, value);
            }
        }

        /// <summary>
        /// Backing delegate for eventTaskFound, kept with the same synchronized pattern.
        /// </summary>
        TaskFound m_eTaskFound;
        public event TaskFound eventTaskFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eTaskFound = (TaskFound)Delegate.Combine(m_eTaskFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eTaskFound = (TaskFound)Delegate.Remove(m_eTaskFound, value);
            }
        }

        /// <summary>
        /// Backing delegate for eventNoteFound, kept with the same synchronized pattern.
        /// </summary>
        NoteFound m_eNoteFound;
        public event NoteFound eventNoteFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eNoteFound = (NoteFound)Delegate.Combine(m_eNoteFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eNoteFound = (NoteFound)Delegate.Remove(m_eNoteFound, value);
            }
        }

        /// <summary>
        /// Backing delegate for eventJournalFound, kept with the same synchronized pattern.
        /// </summary>
        JournalFound m_eJournalFound;
        public event JournalFound eventJournalFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eJournalFound = (JournalFound)Delegate.Combine(m_eJournalFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eJournalFound = (JournalFound)Delegate.Remove(m_eJournalFound, value);
            }
        }

        /// <summary>
        /// Backing delegate for eventDistListFound, kept with the same synchronized pattern.
        /// </summary>
        DistributionListFound m_eDistListFound;
        public event DistributionListFound eventDistListFound
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_eDistListFound = (DistributionListFound)Delegate.Combine(m_eDistListFound, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining|System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_eDistListFound = (DistributionListFound)Delegate.Remove(m_eDistListFound, value);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetContactList(GetParams p_objGetParams, ContactID[] p_objContactIDs)
        {
            // This reader produces only mail items. This and every other non-mail list or get
            // method below throws NotSupportedException.
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetCalendarList(GetParams p_objGetParams, AppointmentID[] p_objCalendarIDs)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetNoteList(GetParams p_objGetParams, NoteID[] p_objNotesIDs)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetTaskList(GetParams p_objGetParams, TaskID[] p_objTaskIDs)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetJournalList(GetParams p_objGetParams, JournalID[] p_objJournalIDs)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Filtered variant of GetMailList. It calls the filtered GetMail for each ID on the
        /// calling thread, raises eGetMail itself for each mail that comes back and returns how
        /// many did. The counters are not reset and no worker thread is used.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            uint iReturn = 0;
            Mail objMail;

            foreach(MailID oMailID in p_objMailId)
            {
                objMail = this.GetMail(p_objGetParams,oMailID);
                if(objMail != null)
                {
                    iReturn++;
                    if(m_eMailFound != null)
                    {
                        m_eMailFound(objMail);
                    }
                }
            }
            return iReturn;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            // Filtered variant: GetParams supplies the attachment filter, the MODIFY deletion and
            // the object filter used by ThreadProcGetFolderItems.
            processFolderParams(p_objGetParams, p_objFolderIds);
            return m_uiSuccessMailCnt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public JournalItem GetJournal(GetParams p_objGetParams, JournalID p_objJournalID)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public NoteItem GetNote(GetParams p_objGetParams, NoteID p_objNoteID)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TaskItem GetTask(GetParams p_objGetParams, TaskID p_objTaskID)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ContactItem GetContact(GetParams p_objGetParams, ContactID p_objContactID)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AppointmentItem GetCalendar(GetParams p_objGetParams, AppointmentID p_objCalendarID)
        {
            throw new NotSupportedException();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs ProcessMail with the given parameters, then applies the object filter when one is
        /// set. In MODIFY the EML is deleted only inside that branch, so without an object filter
        /// the file stays. A rejected mail returns null. An exception while deleting or filtering
        /// is swallowed and the mail is returned.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            SysReader2CommanMethods objCommanFunctions = null;
            Mail objMail = this.ProcessMail(p_objMailId,p_objGetParams);
            if(objMail != null)
            {
                if (p_objGetParams != null && p_objGetParams.ObjectFilter != null)
                {
                    try
                    {
                        if (p_objGetParams.EnumMode.Equals(Mode.MODIFY))
                        {
                            if (File.Exists(objMail.m_strEMLFilePath))
                            {
                                File.Delete(objMail.m_strEMLFilePath);
                            }
                        }
                        objCommanFunctions = new SysReader2CommanMethods();
                        // Starts as kept. applyFilter may turn it false, and a false result means
                        // the caller receives null.
                        bool bFiltered = true;
                        objCommanFunctions.applyFilter(ref bFiltered, p_objGetParams, objMail, MailItemType.EMAIL);
                        if (!bFiltered)
                        {
                            return null;
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }

            return objMail;
        }
        #endregion INTERFACE_IMPLEMENTATION
    }
}

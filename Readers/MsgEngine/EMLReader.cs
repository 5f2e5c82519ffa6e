/*
 * Treats a directory tree of .eml files as one mailbox and turns it into mailbox, folder, mail and
 * attachment objects that it hands out through events. Scan first walks the tree depth first
 * through FindAllFolders, storing one FolderEntry per directory in m_ScannedFolders under its
 * unique folder id. It then runs ScanFolderMails on each entry, which parses every .eml file and
 * records the unique mail id and file path in that entry's MailList. Later calls such as GetMail,
 * GetAttachment and GetFolderItems look ids up in that dictionary and parse the file again on
 * demand with Chilkat, trying MailBee only when Chilkat throws. Serialize and DeSerialize save and
 * restore the reader GUID, both paths, the folder dictionary and the mailbox in a fixed order, and
 * the stop flag set by StopProcess or SetProcessFlag is checked inside the scanning loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Threading;
using System.Linq;

using Logger;
using TORTEZA.Reader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using TORTEZA.SysReader2Helper;
using TORTEZA.MessagingHelper;
using TORTEZA.MsgEngine;

using TORTEZA.MailExaminerCommon;

using System.Runtime.Serialization.Formatters.Binary;

namespace TORTEZA.MsgEngine
{
    /// <summary>
    /// This class is an implementation of IReader. It reads EML files and their attachments.
    /// 
    /// @see : IReader
    /// </summary>
    internal class EMLReader : IReader2, IReader
    {
        /// <summary>
        /// Kinds written to the AttachmentType column of m_attachmentDTObj and matched in the
        /// Select filters. The member name itself is the stored text, both through ToString and
        /// through string concatenation, so renaming a member changes which rows later lookups
        /// find. EMBEBED marks an attached message, and EMBEBED_NORMAL and EMBEBED_INLINE mark
        /// parts inside one, with Index2 holding the part's own position.
        /// </summary>
        private enum AttachmentType
        {
            NORMAL,
            INLINE,
            EMBEBED, //EMBEBED_MESSAGE
            EMBEBED_NORMAL, //EMBEBED_MESSAGE_NORMAL_ATTACHMENT
            EMBEBED_INLINE, // EMBEBED_MESSAGE_INLINE_ATTACHMENT
        }

        /// <summary>
        /// Class label given to the logger and to most LogError calls, so log lines from this
        /// reader can be grouped by it.
        /// </summary>
        private const string CLASS_NAME = "EMLReader";

        /// <summary>
        /// Stop request checked by Scan, FindAllFolders, ScanFolderMails and the MessageId loop in
        /// GetFolderItem. StopProcess or SetProcessFlag(true) sets it, and Reset or
        /// SetProcessFlag(false) clears it. While it is set, Serialize writes nothing and returns
        /// false.
        /// </summary>
        private bool m_bStopProcess;
        /// <summary>
        /// Verbatim string, so it holds two backslash characters. It opens every display path that
        /// FindAllFolders builds for a folder.
        /// </summary>
        internal const string MAILBOX_PATH_SEP = @"\\";
        /// <summary>
        /// Single backslash used to join folder path segments and to build copy paths under
        /// m_DestFolderPath.
        /// </summary>
        internal const string FOLDER_PATH_SEP = @"\";

        /// <summary>
        /// Backed by strSrcFilePath. Both working constructors set it to the source directory, but
        /// Scan and Serialize read m_strEMLFolderPathForEML, so setting this property later does
        /// not change which directory is scanned or saved.
        /// </summary>
        public string m_strSrcFilePath
        {
            get { return strSrcFilePath; }
            set { strSrcFilePath = value; }
        }

        /// <summary>
        /// Backed by strDestFolderPath, which is a separate field from m_DestFolderPath. The eml
        /// copies made here go to MessageClass.TempMailPath or m_DestFolderPath, not to this value.
        /// </summary>
        public string m_strDestFolderPath
        {
            get { return strDestFolderPath; }
            set { strDestFolderPath = value; }
        }

        /// <summary>
        /// Backed by m_readerId. The three-argument constructor gives it a new GUID, and
        /// DeSerialize sets it from the saved state. Attachment ids are built from
        /// m_readerId.ToString(), while mail ids take the reader id stored in the mailbox id.
        /// </summary>
        public Guid m_ReaderGuid
        {
            get { return m_readerId; }
            set { m_readerId = value; }
        }

        /// <summary>
        /// Backed by m_mailBoxId, which FindAllFolders and the attachment builders read for the
        /// mailbox part of every id they create.
        /// </summary>
        public MailboxID M_MailBoxId
        {
            get { return m_mailBoxId; }
            set { m_mailBoxId = value; }
        }
        /// <summary>
        /// These are the events the scan and read paths actually raise. eGetMailbox fires once per
        /// Scan, eGetFolder fires once per registered directory, eGetMail fires per parsed mail,
        /// eGetPercentage reports progress, and eFolderItemsCompletion reports a folder's item
        /// count. Handlers run on whatever thread raised them, which for GetFolderItems(FolderID)
        /// is a thread-pool thread.
        /// </summary>
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;

        /// <summary>
        /// Events typed by the delegates declared at the end of this class. ScanFolderItems raises
        /// MailFound for each mail it loads and eFolderItemCompletion once per folder.
        /// </summary>
        public event OnMailboxFound MailboxFound;
        public event OnFolderFound FolderFound;
        public event OnMailFound MailFound;
        public event OnAttachmentFound AttachmentFound;
        public event PercentageUpdate eUpdatePercentage;
        public event OnFolderItemCompletion eFolderItemCompletion;

        private string strSrcFilePath = string.Empty;
        private string strDestFolderPath = string.Empty;

        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;
        public event DistributionListFound eventDistListFound;

        /// <summary>
        /// Running count of mails loaded by ScanFolderItems. Nothing in this class resets it
        /// between folders or scans.
        /// </summary>
        private int m_iEmlFound = 0;
        /// <summary>
        /// Destination folder saved by Serialize and used by both SetMailProperty overloads to name
        /// eml copies. The two working constructors set it directly or through DeSerialize.
        /// </summary>
        private string m_DestFolderPath = string.Empty;

        /// <summary>
        /// Attachment id table shared by the SetMailProperty overloads and SetEmbededMsgProperty.
        /// Rows are written by column position and read back by the column names MailId,
        /// AttachmentType, Index1 and Index2 in Select filters, so any table placed here must have
        /// those names at positions 0, 3, 4 and 5, with the attachment id at position 1.
        /// </summary>
        private System.Data.DataTable m_attachmentDTObj = null;
        /// <summary>
        /// Controls whether SetMailProperty(ref Mail, FolderID, string) copies the source file to
        /// the path it assigns. It starts as false.
        /// </summary>
        private bool m_bCreateMsg = false;

        private ExceptionLogger m_objLogger = null;

        /// <summary>
        /// Maps a plain folder id to a two-column table of MailId and MailPath rows filled by
        /// ScanFolderItems. Because ScanFolderItems uses Add, a folder id can be stored only once
        /// per instance.
        /// </summary>
        private Dictionary<string, System.Data.DataTable> m_FolderId_DTMailId_MailPath = new Dictionary<string, System.Data.DataTable>();

        /// <summary>
        /// Root directory that Scan walks. It is the second value Serialize writes, and DeSerialize
        /// restores it in the same position.
        /// </summary>
        private string m_strEMLFolderPathForEML = string.Empty;
        /// <summary>
        /// Text form of the reader GUID. It is used as the reader part of the mailbox id and of the
        /// folder ids made by FindAllFolders. Only the three-argument constructor assigns it, and
        /// DeSerialize does not, so after the deserialising constructor it keeps its empty initial
        /// value.
        /// </summary>
        private string m_ReaderID = string.Empty;

        /// <summary>
        /// Mailbox id for this instance. It is replaced by the id inside the saved Mailbox when
        /// DeSerialize restores a non-null mailbox.
        /// </summary>
        private MailboxID m_mailBoxId = null;
        /// <summary>
        /// Pending-stop flag that is separate from m_bStopProcess. Both GetFolderItem and the
        /// GetParams overload of GetFolderItems clear it when they start, but only the latter also
        /// returns early.
        /// </summary>
        protected bool m_StopFlag = false;
        /// <summary>
        /// Field behind m_ReaderGuid, converted to a string for the reader part of attachment ids.
        /// </summary>
        private Guid m_readerId = default(Guid);

        /// <summary>
        /// Folder objects kept in step with m_dTblFolders, so row i of the table belongs to element
        /// i of this list. GetFolderObject depends on that pairing.
        /// </summary>
        protected System.Collections.ArrayList m_FolderObj = null;
        /// <summary>
        /// Central index of scanned folders. Keys are unique folder ids from GetUniqueFolderID,
        /// except for entries that GetFolderItem adds for a MessageId, which use the plain folder
        /// id. Each FolderEntry holds the Folder, the physical directory, the display path and a
        /// MailList that maps a unique mail id to a file path.
        /// </summary>
        private Dictionary<string, FolderEntry> m_ScannedFolders = null;
        /// <summary>
        /// Mailbox created by Scan or restored by DeSerialize. Both getMailObj overloads and
        /// setMailPropertyByChilkatMail read its ids, so one of those two must have run before
        /// mails are parsed.
        /// </summary>
        private Mailbox m_Mailbox = null;
        /// <summary>
        /// Parameters from the most recent Scan. The attachment filter checks and the ADVANCED-mode
        /// copy in getMailObj(MailID, ...) read them, and the mode check there dereferences them
        /// without a null test.
        /// </summary>
        private ScanParams m_ScamParams;

        /// <summary>
        /// Serializes file reads in getMailObj(MailID, ...) and additions to MailList in
        /// ScanFolderMails, which can run while GetFolderItem replays mails on a thread-pool
        /// thread.
        /// </summary>
        private object m_objLock = new object();

        /// <summary>
        /// Single-column folder table searched by GetFolderObject. Its rows line up with
        /// m_FolderObj.
        /// </summary>
        protected System.Data.DataTable m_dTblFolders = null;

        /// <summary>
        /// Builds only the logger. The folder dictionary, mailbox and source path stay at their
        /// initial values, so Scan on such an instance returns false at the directory check,
        /// because Directory.Exists on an empty path is false.
        /// </summary>
        public EMLReader()
        {
            m_objLogger = new ExceptionLogger(CLASS_NAME);
        }

        public EMLReader(DeSerialiseParams p_objDeSerialiseParams, string p_strkey)
        {
            m_objLogger = new ExceptionLogger(CLASS_NAME);
            // A null or empty key throws before any state is set. The exception's parameter name
            // is the key value itself.
            if (string.IsNullOrEmpty(p_strkey))
            {
                throw new ArgumentNullException(p_strkey);
            }
            // Both the deserialising and the normal constructor accept only this exact key string.
            // Any other non-empty key throws a plain Exception.
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strkey))
            {
                throw new Exception();
            }

            // The source path from the parameters is kept before DeSerialize runs. DeSerialize
            // overwrites m_strEMLFolderPathForEML with the saved value, and that saved value is
            // what is written back to the parameters below.
            m_strEMLFolderPathForEML = p_objDeSerialiseParams.m_strSourcePath;
            // The Boolean result of DeSerialize is not checked. If the state file is missing, the
            // source path keeps the parameter value, the destination stays empty, and the folder
            // dictionary and mailbox stay null.
            DeSerialize(p_objDeSerialiseParams.m_strDeserialiseFilePath);
            // m_DestFolderPath is only set by DeSerialize here, since this constructor never
            // assigns it beforehand. The restored destination becomes the shared temp mail path.
            MessageClass.TempMailPath = m_DestFolderPath;
            p_objDeSerialiseParams.m_strDestinationPath = m_DestFolderPath;
            p_objDeSerialiseParams.m_strSourcePath = m_strEMLFolderPathForEML;
            // Setting the property keeps strSrcFilePath equal to the restored source path, which
            // is also written back into the parameters above.
            m_strSrcFilePath = m_strEMLFolderPathForEML;

            // Unlike init(), this path does not create m_ScannedFolders. It relies on DeSerialize
            // having restored it.
            m_dTblFolders = new System.Data.DataTable();
            // A fresh, empty folder list that matches the new folder table, so GetFolderObject
            // starts with no pairs even after a restore.
            m_FolderObj = new System.Collections.ArrayList();

            if (!(m_dTblFolders.Columns.Contains("Folder ID")))
            {
                m_dTblFolders.Columns.Add("Folder ID", typeof(string));
            }
        }

        public EMLReader(string p_strFolderPathForEML, string p_strDestFolderPath, string p_strParentReaderGuid)
        {
            m_objLogger = new ExceptionLogger(CLASS_NAME);
            if (string.IsNullOrEmpty(p_strParentReaderGuid))
            {
                throw new ArgumentNullException(p_strParentReaderGuid);
            }
            if (!"{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}".Equals(p_strParentReaderGuid))
            {
                throw new Exception();
            }


            // The reader id and mailbox id are new GUIDs on every construction, so mail, folder
            // and attachment ids from one instance never match those of another unless restored
            // through DeSerialize.
            m_strEMLFolderPathForEML = p_strFolderPathForEML;
            m_DestFolderPath = p_strDestFolderPath;
            m_strSrcFilePath = m_strEMLFolderPathForEML;
            // Setting the property assigns m_readerId. The same GUID in text form becomes
            // m_ReaderID on the next line, so mail ids and attachment ids carry the same reader
            // string on this path.
            m_ReaderGuid = Guid.NewGuid();
            m_ReaderID = m_ReaderGuid.ToString();
            var strMailBoxId = System.Guid.NewGuid().ToString();
            // The mailbox id pairs the reader id with a second, independent GUID. Scan later wraps
            // it in the Mailbox that the folder and mail ids are built from.
            m_mailBoxId = new MailboxID(m_ReaderID, strMailBoxId);
            // MessageClass.TempMailPath is a shared static value. The latest reader to be built
            // sets the folder where every reader copies eml files.
            MessageClass.TempMailPath = p_strDestFolderPath;
            m_DestFolderPath = p_strDestFolderPath;
            
                // init() creates the folder table with a "Folder ID" column and empty folder
                // collections. Scan and GetFolderItem expect m_ScannedFolders to be non-null.
                init();
            
        }
        /// <summary>
        /// Replaces the folder table, the folder list and the scanned-folder dictionary with empty
        /// ones. Only the three-argument constructor calls it, so any earlier folder data on the
        /// instance is dropped.
        /// </summary>
        private void init()
        {
            m_dTblFolders = new System.Data.DataTable();
            if (!(m_dTblFolders.Columns.Contains("Folder ID")))
            {
                m_dTblFolders.Columns.Add("Folder ID", typeof(string));
            }
            m_FolderObj = new System.Collections.ArrayList();
            m_ScannedFolders = new Dictionary<string, FolderEntry>();
        }

        #region IReader Members
        /// <summary>
        /// Clears the stop flag.
        /// </summary>
        public void Reset()
        {
            m_bStopProcess = false;
        }

        /// <summary>
        /// This method reads data belonging to a user mailbox.
        /// </summary>
        /// <param name="p_objScanParams">an instance of ScanParams containing info about how and what to read
        /// from the mailbox. See documentation of ScanParams class.</param>
        /// <returns>bool indicating whether reading was successful</returns>
        public bool Scan(ScanParams p_objScanParams)
        {
            // Returns false for a background request, a missing source directory, a stop before
            // the folder walk, a stop during the folder loop, or any exception. It returns true
            // when every folder was visited or none were found. m_ScannedFolders is not cleared
            // here, so entries from an earlier Scan on the same instance stay in it and are walked
            // again by the loop below, and they are also counted in the progress split.
            const string METHOD_NAME = "Scan";
            m_objLogger.LogInformation("In Scan method.");
            bool bLastSucceeded = false;
            string strMailboxName = null;
            DirectoryInfo objDirInfo = null;
            int iPercent = 0;
            try
            {
                // Only the foreground scan type is handled. A background request throws here, the
                // catch logs it, and Scan returns false.
                if (p_objScanParams.m_objScanType.Equals(ScanType.BACKGROUND))
                {
                    throw new NotSupportedException();
                }

                // A missing source folder returns false without raising the mailbox event.
                if (!Directory.Exists(m_strEMLFolderPathForEML))
                {
                    return bLastSucceeded;
                }
                // Scan parameters are stored before anything else reads them. getMailObj and the
                // attachment filter look at m_ScamParams, so messages read before the first Scan
                // see no parameters.
                m_ScamParams = p_objScanParams;
                
                objDirInfo = new DirectoryInfo(m_strEMLFolderPathForEML);
                // The mailbox name is the last segment of the source directory. For a source of
                // D:\Mail\Box it is "Box", which FindAllFolders also uses as the first parent
                // path.
                strMailboxName = objDirInfo.Name;

                // A new Mailbox object replaces any restored one. It keeps the existing mailbox
                // id, so folder and mail ids built afterward stay under the same mailbox.
                m_Mailbox = new Mailbox(m_mailBoxId, strMailboxName);

                if (eGetMailbox != null)
                    eGetMailbox(m_Mailbox);
                

                if (m_bStopProcess)
                {
                    return bLastSucceeded;
                }
                // Folder discovery finishes fully before any message is read. This fills
                // m_ScannedFolders, which the loop below walks.
                FindAllFolders(m_strEMLFolderPathForEML, null, strMailboxName);


                // 20 percent is reported once the folder tree has been walked, before any message
                // is read.
                iPercent = 20;
                
                if (eGetPercentage != null)
                {
                    eGetPercentage(iPercent);
                }
                
                // With no folders found, progress jumps straight from 20 to 100 and the scan
                // counts as a success.
                if (m_ScannedFolders.Count == 0)
                {
                    iPercent += 80;
                    
                        if (eGetPercentage != null)
                        {
                            eGetPercentage(iPercent);
                        }
                    return true;
                }
                // Scanning folders shares the remaining 80 percent. Each step is truncated to int,
                // so with 3 folders each step adds 26 and the total ends at 20 + 78 = 98, not 100.
                double iPercentFor = 80 / (double)m_ScannedFolders.Count;

                // Keys come from m_ScannedFolders in its enumeration order. No folder is added
                // during this loop, because ScanFolderMails only adds to a folder's MailList.
                foreach (string strFolder in m_ScannedFolders.Keys)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }


                    // ScanFolderMails catches and logs its own errors, so a failing folder still
                    // lets the loop add its progress step and move on to the next key.
                    ScanFolderMails(strFolder, m_ScannedFolders[strFolder]);
                    
                    iPercent += (int)iPercentFor;
                    
                    if (eGetPercentage != null)
                    {
                        eGetPercentage(iPercent);
                    }
                    
                }
                // A scan interrupted by the stop flag reports failure even though folders before
                // the stop were processed and their mails raised.
                if (m_bStopProcess)
                {
                    bLastSucceeded = false;
                }
                else
                {
                    bLastSucceeded = true;
                }
            }
            catch (Exception err)
            {

                m_objLogger.LogError(CLASS_NAME, METHOD_NAME, err.Message);
            }
            m_objLogger.LogInformation("Out Scan method.");
            return bLastSucceeded;
        }

        /// <summary>
        /// Replaces the characters that are invalid in file names, except the backslash, with an underscore.
        /// </summary>
        /// <param name="strString">String to remove invalid characters from.</param>
        /// <returns>The cleaned string.</returns>
        private string RemoveInvalidChar(string strString)
        {
            // Returns the input with invalid characters replaced. For "Box\Box\a:b" the result is
            // "Box\Box\a_b". A null input makes Replace throw, the catch logs it, and null is
            // returned.
            char[] chars = null;
            string strRet = null;
            try
            {
                strRet = strString;
                // The backslash is kept because the string being cleaned is a folder path joined
                // with backslashes. Every other invalid file-name character, including '/' and
                // ':', becomes '_'.
                chars = Path.GetInvalidFileNameChars();
                foreach (char c in chars)
                {
                    if (c != '\\')
                    {
                        strRet = strRet.Replace(c, '_');
                    }
                }
            }
            catch (Exception err)
            {
                m_objLogger.LogError(CLASS_NAME, " RemoveInvalidChar ", err.Message);
            }
            chars = null;
            return strRet;
        }
        /// <summary>
        /// Scans a directory for eml(s).
        /// </summary>
        /// <param name="folderIds">The unique id of the folder.</param>
        /// <param name="FolderPath">The scanned folder entry.</param>
        private void ScanFolderMails(string folderIds, FolderEntry FolderPath)
        {

            // Parses the .eml files of one directory, records each one in that folder's MailList,
            // and raises eGetMail for it. Errors are caught per file, so one unreadable file does
            // not stop the rest. A file that getMailObj could not read at all is still recorded
            // and raised, with a null mail object.
            m_objLogger.LogInformation("In ScanFolderMails method.");
            FolderID objFolderID = null;
            
            string strMailboxId = null;
            string strUniqueMailId = null;
            string[] arMailFiles = null;
            try
            {
                if (m_bStopProcess)
                {
                    return;
                }
                if (Directory.Exists(FolderPath.FolderPath))
                {
                    // Only files ending in .eml directly inside this directory are read.
                    // Subdirectories are handled as their own folder entries.
                    arMailFiles = Directory.GetFiles(FolderPath.FolderPath, "*.eml");
                    // Rebuilds the FolderID from the dictionary key, so every MailID created below
                    // carries this folder's own id.
                    objFolderID = FolderID.GetFolderObject(folderIds);
                    for (int i = 0; i < arMailFiles.Length; i++)
                    {
                        if (m_bStopProcess)
                        {
                            break;
                        }
                        try
                        {
                            // Each mail gets a fresh GUID as its id on every scan, so ids are
                            // stable only through the saved MailList, not across rescans.
                            Guid guid = Guid.NewGuid();
                            strMailboxId = guid.ToString();
                            // The MailID combines the mailbox's reader id, the mailbox id, the
                            // folder id and the new GUID. Its unique id becomes the MailList key
                            // that ProcessMail and GetAttachment look up later.
                            MailID objMail_ID = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID,
                                                            m_Mailbox.m_objMailboxID.m_strMailboxID,
                                                            objFolderID.m_strFolderID,
                                                            strMailboxId);
                            // Passing true for the attachment filter means that when the scan's
                            // GetParams asks for ExcludeAll, mails found by Scan carry attachment
                            // names and sizes but no bytes.
                            strUniqueMailId = objMail_ID.GetUniqueID();
                            // getMailObj raises no MailFound for a mail read by id; eGetMail is
                            // raised just below.
                            TORTEZA.SysMessagingItems.Mail objMailObj = getMailObj(objMail_ID, FolderPath.folderEntryPath, arMailFiles[i], true, true, false, 0);

                            // The lock guards MailList against GetFolderItem running on a
                            // thread-pool thread at the same time.
                            lock (m_objLock)
                            {
                                // Add throws if the unique id is already present. A GUID collision
                                // would be logged by the catch below and the mail skipped.
                                m_ScannedFolders[folderIds].MailList.Add(strUniqueMailId, arMailFiles[i]);
                            }
                            if (eGetMail != null)
                            {
                                eGetMail(objMailObj);
                            }
                        }
                        catch (Exception e)
                        {
                            m_objLogger.LogError(CLASS_NAME, " ScanFolderMails ", e.Message);
                        }
                    }
                }



            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, " ScanFolderMails ", e.Message);
            }
            finally
            {
                objFolderID = null;
                strMailboxId = null;
                strUniqueMailId = null;
                arMailFiles = null;
            }
            m_objLogger.LogInformation("Out ScanFolderMails method.");
        }

        /// <summary>
        /// Finds all the folders within a directory.
        /// </summary>
        /// <param name="FolderPath">Name of a directory to be processed.</param>
        /// <param name="ParentFolderId">Id of the parent folder, null for the root folder</param>
        /// <param name="pParentFolderPath">A path of parent</param>
        private void FindAllFolders(string FolderPath, FolderID ParentFolderId, string pParentFolderPath)
        {
            // Registers the directory at FolderPath as one folder, raises eGetFolder for it, and
            // then recurses into each subdirectory. Each child receives this folder's FolderID as
            // its parent and this folder's cleaned path as its parent path. Errors are caught per
            // call.
            m_objLogger.LogInformation("In GetAllFolders method.");
            DirectoryInfo objDirInfo = null;
            DirectoryInfo[] objSubDirInfo = null;
            TORTEZA.SysMessagingItems.Folder objFolder = null;
            FolderID childFolderId = null;
            string strFolderPath = null;
            string strUniqueFolderId = null;
            FolderEntry folderEntry = null;
            try
            {
                if (m_bStopProcess)
                {
                    return;
                }
                objDirInfo = new DirectoryInfo(FolderPath);
                String strMboxId = m_ReaderID;
                string strMailBoxID = m_mailBoxId.m_strMailboxID;
                int i;
                // Each folder gets a new GUID per walk. Folder ids therefore differ between two
                // Scan calls on the same tree.
                Guid folderId = Guid.NewGuid();
                // The folder id uses m_ReaderID, not the reader id stored in the mailbox. After
                // the deserialising constructor, m_ReaderID is empty, so folders found by a Scan
                // on that instance get an empty reader part.
                childFolderId = new FolderID(strMboxId, strMailBoxID, folderId.ToString());
                // The root folder's parent id is the mailbox id itself. Child folders point at the
                // FolderID of the directory above.
                if (null == ParentFolderId)
                {
                    // The root folder's display name is the mailbox name, and its own name is the
                    // directory name, which are the same text on the first call from Scan.
                    objFolder = new TORTEZA.SysMessagingItems.Folder(childFolderId, m_Mailbox.m_strMailboxName, m_Mailbox.m_objMailboxID.m_strMailboxID, objDirInfo.Name);
                }
                else
                {
                    string strParentFolderId = ParentFolderId.m_strFolderID;
                    objFolder = new TORTEZA.SysMessagingItems.Folder(childFolderId, m_Mailbox.m_strMailboxName, strParentFolderId, objDirInfo.Name);
                }
                objFolder.m_FolderType = FolderType.NORMAL_FOLDER;

                // On the first call the parent path is the mailbox name and the directory name is
                // also the mailbox name. For a root "Box" with a child "Sent", the paths become
                // "Box\Box" and "Box\Box\Sent".
                strFolderPath = pParentFolderPath + FOLDER_PATH_SEP + objDirInfo.Name;
                strFolderPath = RemoveInvalidChar(strFolderPath);

                // The path begins with a double backslash and ends with a single one. For mailbox
                // "Box" and path "Box\Box\Sent", it reads \\Box\Box\Box\Sent\.
                objFolder.m_folderPath = MAILBOX_PATH_SEP + m_Mailbox.m_strMailboxName + FOLDER_PATH_SEP + strFolderPath + FOLDER_PATH_SEP;
                // This unique id is the key in m_ScannedFolders. ScanFolderMails receives it back
                // and rebuilds the FolderID from it.
                strUniqueFolderId = childFolderId.GetUniqueFolderID();
                folderEntry = new FolderEntry();
                folderEntry.folder = objFolder;
                // FolderPath is the physical directory used for file listing and for Path.Combine
                // lookups. folderEntryPath is the display path copied into each mail's
                // m_strFolderPath.
                folderEntry.FolderPath = objDirInfo.FullName;
                folderEntry.folderEntryPath = objFolder.m_folderPath;
                // The dictionary is created here when no constructor or DeSerialize call has made
                // one, for example after the parameterless constructor.
                if (m_ScannedFolders == null)
                {
                    m_ScannedFolders = new Dictionary<string, FolderEntry>();
                }
                // A duplicate unique id keeps the first entry. The folder event below still fires
                // for the duplicate.
                if (!m_ScannedFolders.ContainsKey(strUniqueFolderId))
                {
                    m_ScannedFolders.Add(strUniqueFolderId, folderEntry);
                }
                // The folder is reported before its subfolders are walked, so listeners always see
                // a parent before its children.
                if (eGetFolder != null)
                {
                    eGetFolder(objFolder);
                }
                objSubDirInfo = objDirInfo.GetDirectories();
                objDirInfo = null;
                if (objSubDirInfo == null || objSubDirInfo.Length == 0)
                {
                    return;
                }

                // Recursion is depth first. An error in one branch is caught inside that call, so
                // its siblings are still walked.
                for (i = 0; i < objSubDirInfo.Length; i++)
                {
                    if (m_bStopProcess)
                    {
                        break;
                    }
                    // The child receives the already cleaned strFolderPath, so each level appends
                    // one cleaned name. For root "Box" with child "Sent" and grandchild "Old", the
                    // paths are "Box\Box", then "Box\Box\Sent", then "Box\Box\Sent\Old".
                    FindAllFolders(objSubDirInfo[i].FullName, childFolderId, strFolderPath);

                }
            }
            catch (Exception e)
            {

                m_objLogger.LogError(CLASS_NAME, "GetAllFolders", e.Message);

            }
            objDirInfo = null;
            objSubDirInfo = null;
            childFolderId = null;

            objFolder = null;
            m_objLogger.LogInformation("Out GetAllFolders method.");
        }

        /// <summary>
        /// Returns the value behind m_ReaderGuid, which is either the constructor's new GUID or the
        /// one restored by DeSerialize.
        /// </summary>
        public Guid GetReaderGuid()
        {
            return m_ReaderGuid;
        }

        /// <summary>
        /// Sets or clears the same stop flag that StopProcess sets. Passing false resumes scanning
        /// loops that check it on later calls.
        /// </summary>
        public void SetProcessFlag(bool p_bStopProcess)
        {
            m_bStopProcess = p_bStopProcess;
        }
        #endregion

        public bool StopProcess()
        {
            try
            {
                // Returns false when a stop was already requested and true when this call set it.
                // Reset or SetProcessFlag(false) clears the flag.
                if (m_bStopProcess)
                {
                    return false;
                }
                m_bStopProcess = true;
                return true;
            }
            catch (Exception)
            {
            }
            return true;
        }

        /// <summary>
        /// Resolves a MailID to a parsed mail through m_ScannedFolders. It returns null when the
        /// folder key is unknown, when the entry has no directory and no fallback entry exists, or
        /// when anything throws. The GetParams argument is not consulted in the lookup.
        /// </summary>
        private Mail ProcessMail(MailID p_objMailId, GetParams p_oGetParam)
        {
            Mail objMail = null;
            FolderEntry folderEntry = null;
            string strFolderId = null;
            string strMailId = null;
            try
            {
                // The mail id is looked up first by unique folder id and then by unique mail id in
                // that folder's MailList.
                strFolderId = p_objMailId.m_objFolderID.GetUniqueFolderID();
                
                strMailId = p_objMailId.GetUniqueID();
                
                if (m_ScannedFolders.TryGetValue(strFolderId, out folderEntry))
                {
                    
                    if (folderEntry != null && !string.IsNullOrEmpty(folderEntry.FolderPath))
                    {
                        // Mails found by Scan are read from their recorded path. Any other id is
                        // treated as a file name inside the folder's directory.
                        if (folderEntry.MailList.ContainsKey(strMailId))
                        {
                            // Mails recorded by Scan are read by id with false for the filter, so
                            // GetMail returns attachment bytes even when the scan excluded them,
                            // and no event is raised.
                            objMail = getMailObj(p_objMailId, folderEntry.folderEntryPath, folderEntry.MailList[strMailId], false, false, false, 0);
                        }
                        else
                        {
                            // The path-based overload gives the mail a new MailID whose mail part
                            // is the file name, so the returned id can differ from the one the
                            // caller passed in.
                            objMail = getMailObj(Path.Combine(folderEntry.FolderPath, p_objMailId.m_strMailID), p_objMailId.m_objFolderID.m_strFolderID, false);
                        }
                    }
                    else if (m_ScannedFolders.TryGetValue(p_objMailId.m_objFolderID.m_strFolderID, out folderEntry))
                    {
                        objMail = getMailObj(Path.Combine(folderEntry.FolderPath, p_objMailId.m_strMailID), p_objMailId.m_objFolderID.m_strFolderID, false);
                    }
                }
                else
                {
                    // An unknown folder throws, and the empty catch turns every failure here into
                    // a null return.
                    throw new Exception("Folder id not found.");
                }



            }
            catch (Exception)
            {
            }

            return objMail;
        }



        public Mail GetMail(MailID p_objMailId)
        {
            return ProcessMail(p_objMailId, null);
        }

        /// <summary>
        /// Parses the owning mail again in attachment mode, which fills only the requested slot,
        /// and returns Attachments[index]. It returns null after logging on any failure, including
        /// a bad index, an unknown folder, or an item id that is not a MailID.
        /// </summary>
        public Attachment GetAttachment(AttachmentID p_objAttachmentId)
        {

            Mail objMail = null;
            Attachment p_objAttachment = null;
            
            FolderEntry folderEntry = null;
            string strFolderUniqueId = null;
            string strMailUniqueId = null;
            try
            {

                strFolderUniqueId = p_objAttachmentId.m_objItemID.m_objFolderID.GetUniqueFolderID();
                // The cast to MailID throws InvalidCastException for any other item id type. The
                // catch then logs it and null is returned.
                strMailUniqueId = ((MailID)p_objAttachmentId.m_objItemID).GetUniqueID();

                // The attachment id must parse as a short. Ids made by the scan path are the
                // decimal position strings 0, 1, 2 and so on, so this holds for them.
                int indx = short.Parse(p_objAttachmentId.m_strAttachmentID);
                if (m_ScannedFolders.ContainsKey(strFolderUniqueId))
                {
                    if (m_ScannedFolders.TryGetValue(strFolderUniqueId, out folderEntry))
                    {
                        
                        if (folderEntry != null && !string.IsNullOrEmpty(folderEntry.FolderPath))
                        {
                            if (m_ScannedFolders[strFolderUniqueId].MailList != null && m_ScannedFolders[strFolderUniqueId].MailList.ContainsKey(strMailUniqueId))
                            {
                                // Passing true for the attachment flag makes the parser skip the
                                // header and body fields and fill only the requested attachment
                                // slot.
                                objMail = getMailObj((MailID)p_objAttachmentId.m_objItemID, folderEntry.folderEntryPath, folderEntry.MailList[strMailUniqueId], false, false, true, indx);
                            }
                            else
                            {
                                // This fallback parses the whole file, not in attachment mode. The
                                // index then selects from the full list of normal, inline and
                                // attached-message entries, which is the same numbering the scan
                                // produced.
                                objMail = getMailObj(Path.Combine(folderEntry.FolderPath, p_objAttachmentId.m_objItemID.m_strGenericID), p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, false);
                            }
                        }
                        else if (m_ScannedFolders.TryGetValue(p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, out folderEntry))
                        {
                            objMail = getMailObj(Path.Combine(folderEntry.FolderPath, p_objAttachmentId.m_objItemID.m_strGenericID), p_objAttachmentId.m_objItemID.m_objFolderID.m_strFolderID, false);
                        }
                    }
                }
                else
                {
                    throw new Exception("Folder id not found.");
                }

                // The index counts across normal, inline and attached-message entries in that
                // order, as numbered in setMailPropertyByChilkatMail. If objMail is null or the
                // index is past the end, this throws and the method returns null after logging.
                p_objAttachment = (Attachment)((GenericMessageItem)objMail).Attachments[indx];
            }
            catch (Exception err)
            {
                m_objLogger.LogError(CLASS_NAME, "GetAttachment", err.Message);
                m_objLogger.LogError(CLASS_NAME, "GetAttachment", err.StackTrace);
            }
            objMail = null;
            return p_objAttachment;
        }

        /// <summary>
        /// Only the GetParams overload of GetMailList reads ids. This one always throws.
        /// </summary>
        public uint GetMailList(MailID[] p_objMailIds)
        {
            throw new NotSupportedException("Method not implemented");
        }

        public uint GetFolderItems(FolderID p_objFolderId)
        {

            try
            {
                // Work is queued to the thread pool and 0 is returned at once. The item count
                // arrives later through eFolderItemsCompletion.
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(GetFolderItem), p_objFolderId);
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", "Error while starting the tread due to :- " + e.Message);
                m_objLogger.LogError("", "", e.StackTrace);
            }
            // The return value is 0 whether or not the work item was queued. Callers learn the
            // real count only from the completion event.
            return 0;
        }

        /// <summary>
        /// Thread-pool entry point for GetFolderItems(FolderID). A MessageId is handled by listing
        /// its directory directly. Any other FolderID is replayed from MailList. Both branches
        /// report the count through eFolderItemsCompletion, but the MessageId branch reports only
        /// when the directory exists.
        /// </summary>
        public void GetFolderItem(object p_objFolderID)
        {

            FolderID p_objFolderId = (FolderID)p_objFolderID;
            Folder objFolder = null;
            TORTEZA.SysMessagingItems.Mail objMailObj = null;
            FolderEntry folderEntry = null;
            // A set m_StopFlag is only cleared here and does not end the call, unlike the
            // GetParams overload, which returns 0.
            if (m_StopFlag)
            {
                m_StopFlag = false;
            }
            uint uiItemCount = 0;
            try
            {

                // A MessageId carries a raw directory path. It is registered under its plain
                // folder id so that later ProcessMail lookups by that id can find the directory.
                if (p_objFolderId is MessageId)
                {
                    MessageId p_messageId = p_objFolderId as MessageId;
                    // An existing entry under this plain id is kept even if its directory differs
                    // from the one in this MessageId.
                    if (!m_ScannedFolders.ContainsKey(p_messageId.m_strFolderID))
                    {
                        folderEntry = new FolderEntry();
                        folderEntry.FolderPath = p_messageId.m_strFolderPath;
                        m_ScannedFolders.Add(p_messageId.m_strFolderID, folderEntry);
                    }
                    string strFolderPath = p_messageId.m_strFolderPath;
                    if (Directory.Exists(strFolderPath))
                    {
                        string[] arMailFiles = Directory.GetFiles(strFolderPath, "*.eml");

                        for (int i = 0; i < arMailFiles.Length; i++)
                        {
                            try
                            {
                                if (m_bStopProcess)
                                {
                                    break;
                                }
                                // Each file is parsed with the path-based overload, which raises
                                // eGetMail itself because the flag is true.
                                objMailObj = getMailObj(arMailFiles[i], p_messageId.m_strFolderID, true);
                                if (null != objMailObj)
                                {
                                    // Only mails that getMailObj returned are counted. A file that
                                    // could not be read at all returns null and is left out of the
                                    // reported count.
                                    uiItemCount++;
                                }

                            }
                            catch (Exception e)
                            {

                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", e.Message);
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.StackTrace);
                            }

                        }

                        if (eFolderItemsCompletion != null)
                        {
                            ClsFolderCompletion fldrComp = new ClsFolderCompletion();
                            fldrComp.m_objFolderID = p_objFolderId;
                            fldrComp.m_uiFolderItemsCnt = uiItemCount;
                            eFolderItemsCompletion(fldrComp);
                        }
                    }

                }
                else
                {

                    // For a scanned folder the mails are replayed from MailList.
                    uiItemCount = (uint)GetScannedFolderItems(p_objFolderId);

                    if (eFolderItemsCompletion != null)
                    {
                        ClsFolderCompletion fldrComp = new ClsFolderCompletion();
                        fldrComp.m_objFolderID = p_objFolderId;
                        fldrComp.m_uiFolderItemsCnt = uiItemCount;
                        eFolderItemsCompletion(fldrComp);
                    }

                }
            }
            catch (Exception e)
            {

                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.StackTrace);
            }
            finally
            {
                if (objFolder != null)
                {
                    objFolder = null;
                }
                if (objMailObj != null)
                {
                    objMailObj = null;
                }
            }
        }


        /// <summary>
        /// Replays the mails recorded for one scanned folder: it parses each file again by id and
        /// raises eGetMail for it. The count includes mails whose parse returned null, since iCount
        /// increases after the event whatever the result.
        /// </summary>
        private int GetScannedFolderItems(FolderID p_objFolderId)
        {
            m_objLogger.LogInformation("In GetScannedFolderItems methods");
            string p_strUniqueFolderId = null;
            MailID objMailID = null;
            int iCount = 0;
            try
            {
                p_strUniqueFolderId = p_objFolderId.GetUniqueFolderID();
                // Throws KeyNotFoundException if the folder was never scanned. The catch logs it
                // and 0 is returned.
                foreach (string strMailID in m_ScannedFolders[p_strUniqueFolderId].MailList.Keys)
                {
                    // The MailID is rebuilt from its unique-id key, so replayed mails keep the ids
                    // that Scan gave them, not fresh GUIDs.
                    objMailID = MailID.GetMailIDObject(strMailID);
                    // The replay does not apply the attachment filter. getMailObj raises no event
                    // for a mail read by id, so each mail is raised here, as the scan does.
                    TORTEZA.SysMessagingItems.Mail objMail = getMailObj(objMailID, m_ScannedFolders[p_strUniqueFolderId].folderEntryPath,
                        m_ScannedFolders[p_strUniqueFolderId].MailList[strMailID], true, false, false, 0);
                    if (eGetMail != null)
                    {
                        eGetMail(objMail);
                    }
                    iCount++;
                }
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "GetScannedFolderItems", e);

            }
            m_objLogger.LogInformation("Out GetScannedFolderItems methods");
            return iCount;
        }


        /// <summary>
        /// Parses an eml at a known path into a Mail under p_folderId, copies the raw file into
        /// MessageClass.TempMailPath, and raises eGetMail when asked. Unlike the id overload, it
        /// takes no lock, copies in every scan mode, applies no attachment filter, and computes no
        /// MD5.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail getMailObj(string p_strMsgFilePath, string p_folderId, bool p_raiseMailFound)
        {
            m_objLogger.LogInformation("In getMailObj Method");
            TORTEZA.SysMessagingItems.Mail p_Mail = null;
            Chilkat.Email chilkatMail = null;
            byte[] btFile = null;
            string EMLFile = null;
            try
            {
                // The whole file is read into memory and decoded as UTF-8 before MIME parsing.
                // Bytes that are not valid UTF-8 become replacement characters in the text passed
                // to Chilkat.
                btFile = File.ReadAllBytes(p_strMsgFilePath);
                if (null != btFile)
                {

                    EMLFile = System.Text.Encoding.UTF8.GetString(btFile);
                    chilkatMail = new Chilkat.Email();
                    p_Mail = new TORTEZA.SysMessagingItems.Mail();
                    // setMailPropertyByChilkatMail replaces p_Mail with an object built from the
                    // MailID set on the next line. After a successful Chilkat parse, only the id
                    // values carry over from what is set here.
                    p_Mail.m_strFolderPath = p_folderId;
                    // For mails read by path, the mail id is the file name, so ProcessMail can
                    // rebuild the path with Path.Combine(folder, id).
                    p_Mail.m_objMailID = new TORTEZA.SysMessagingItems.MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, p_folderId, Path.GetFileName(p_strMsgFilePath));
                    try
                    {
                        // If Chilkat returns false, nothing is filled and no fallback runs.
                        // MailBee is tried only when Chilkat throws.
                        if (chilkatMail.SetFromMimeText(EMLFile))
                        {
                            // False for both flags and index 0 mean a full parse: headers, bodies
                            // and every attachment with its bytes.
                            setMailPropertyByChilkatMail(ref p_Mail, chilkatMail, false, false, 0);
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // The fallback receives the mail built above, so its ids stay in
                            // place. A false return is logged, and the mail still reaches the copy
                            // step below.
                            if (!setMailPropertyByMailbee(p_strMsgFilePath, ref p_Mail, false))
                            {
                                m_objLogger.LogError(CLASS_NAME, "getMailObj", "Can't Load Eml File :" + p_strMsgFilePath);
                            }
                        }
                        catch
                        {
                            m_objLogger.LogError(CLASS_NAME, "getMailObj", "Can't Load Eml File :" + p_strMsgFilePath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.Message);
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.StackTrace);
            }
            finally
            {
                if (chilkatMail != null)
                {
                    // The Chilkat object is disposed in the finally block, so it is released even
                    // when parsing or the fallback throws.
                    chilkatMail.Dispose();
                }
                chilkatMail = null;
                btFile = null;
                EMLFile = null;
            }
            if (p_Mail != null)
            {
                FileInfo objFileInfo = null;
                try
                {
                    objFileInfo = new FileInfo(p_strMsgFilePath);
                    // The size is the length of the file on disk, cast to Int32. A file over 2 GB
                    // would not fit.
                    p_Mail.Size = (Int32)objFileInfo.Length;

                    if (!Directory.Exists(MessageClass.TempMailPath))
                    {
                        Directory.CreateDirectory(MessageClass.TempMailPath);
                    }

                    // Each read creates a new copy under a fresh GUID name, so repeated reads of
                    // one mail leave one copy per call.
                    p_Mail.m_strEMLFilePath = MessageClass.TempMailPath + @"\" + Guid.NewGuid().ToString() + ".eml";
                    try
                    {
                        // If the raw copy fails, the mail is rebuilt as eml from the parsed object
                        // at the same target path.
                        File.Copy(p_strMsgFilePath, p_Mail.m_strEMLFilePath);
                    }
                    catch (Exception)
                    {

                        MailManipulator objMailManipulator = new MailManipulator();
                        objMailManipulator.convertEmailItemToEml(ref p_Mail, p_Mail.m_strEMLFilePath, MessageClass.TempMailPath);
                    }



                }
                catch (Exception ex)
                {
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", ex.Message);
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", ex.StackTrace);
                }
                finally
                {
                    objFileInfo = null;
                }

            }


            // Raised even when p_Mail is null, that is when the file could not be read.
            if (eGetMail != null)
            {
                if (p_raiseMailFound)
                {
                    eGetMail(p_Mail);
                }
            }
            m_objLogger.LogInformation("Out getMailObj Method");
            return p_Mail;
        }




        /// <summary>
        /// Parses a file recorded under a known MailID. The folder display path and id given by the
        /// caller end up on the result. p_IsApplyAttachmentFilter passes through to both parsers.
        /// With pIsGetAttachment set, only the attachment slot at p_AttachmentIndex is filled, and
        /// the size, copy and MD5 steps are skipped.
        /// </summary>
        public TORTEZA.SysMessagingItems.Mail getMailObj(MailID mailId, string FolderPath, string EMLFilePath, bool p_raiseMailFound, bool p_IsApplyAttachmentFilter, bool pIsGetAttachment, int p_AttachmentIndex)
        {
            TORTEZA.SysMessagingItems.Mail p_Mail = null;
            Chilkat.Email chilkatMail = null;
            byte[] btFile = null;
            string EMLFile = null;
            MailManipulator objMailManipulator = null;
            try
            {
                // Only the file read is serialized. Parsing runs outside the lock, so several
                // threads can parse at once.
                lock (m_objLock)
                {
                    btFile = File.ReadAllBytes(EMLFilePath);
                }
                if (null != btFile)
                {

                    EMLFile = System.Text.Encoding.UTF8.GetString(btFile);
                    chilkatMail = new Chilkat.Email();
                    p_Mail = new TORTEZA.SysMessagingItems.Mail();
                    p_Mail.m_strFolderPath = FolderPath;
                    p_Mail.m_objMailID = mailId;
                    try
                    {
                        if (chilkatMail.SetFromMimeText(EMLFile))
                        {
                            // In attachment mode this builds a list in which only the slot equal
                            // to p_AttachmentIndex has content, and GetAttachment then indexes
                            // straight into that list.
                            setMailPropertyByChilkatMail(ref p_Mail, chilkatMail, p_IsApplyAttachmentFilter, pIsGetAttachment, p_AttachmentIndex);
                        }
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // The MailBee fallback has no attachment-mode parameter. It builds the
                            // full list, without attached messages, so the requested index selects
                            // from that list.
                            if (!setMailPropertyByMailbee(EMLFilePath, ref p_Mail, p_IsApplyAttachmentFilter))
                            {
                                m_objLogger.LogError(CLASS_NAME, "getMailObj", "Can't Load Eml File :" + EMLFilePath);
                            }
                        }
                        catch
                        {
                            m_objLogger.LogError(CLASS_NAME, "getMailObj", "Can't Load Eml File :" + EMLFilePath);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.Message);
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.StackTrace);
            }
            finally
            {
                if (chilkatMail != null)
                {
                    chilkatMail.Dispose();
                }
            }
            chilkatMail = null;
            btFile = null;
            EMLFile = null;
            if (p_Mail != null)
            {
                FileInfo objFileInfo = null;
                objMailManipulator = null;
                try
                {
                    // The size, temp copy and hash are skipped when only one attachment is being
                    // fetched.
                    if (!pIsGetAttachment)
                    {
                        objFileInfo = new FileInfo(EMLFilePath);
                        // As in the path overload, the size is the byte length of the file on disk
                        // cast to Int32, not a size reported by the parser.
                        p_Mail.Size = (Int32)objFileInfo.Length;
                        // The temp eml copy is made only in ADVANCED mode. In other modes
                        // m_strEMLFilePath stays unset for mails read through this overload.
                        if (m_ScamParams.m_objMode.Equals(Mode.ADVANCED))
                        {
                            if (!Directory.Exists(MessageClass.TempMailPath))
                            {
                                Directory.CreateDirectory(MessageClass.TempMailPath);
                            }

                            p_Mail.m_strEMLFilePath = MessageClass.TempMailPath + @"\" + Guid.NewGuid().ToString() + ".eml";
                            try
                            {
                                File.Copy(EMLFilePath, p_Mail.m_strEMLFilePath);
                            }
                            catch (Exception)
                            {

                                objMailManipulator = new MailManipulator();
                                objMailManipulator.convertEmailItemToEml(ref p_Mail, p_Mail.m_strEMLFilePath, MessageClass.TempMailPath);
                            }
                        }



                    }
                }
                catch (Exception ex)
                {
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", ex.Message);
                    m_objLogger.LogError(CLASS_NAME, "getMailObj", ex.StackTrace);
                }
                finally
                {
                    objFileInfo = null;
                }

            }

            // The folder path and id are set again after parsing because
            // setMailPropertyByChilkatMail replaces p_Mail with a new object built from the id.
            // This is skipped when p_Mail is null.
            if (!pIsGetAttachment && p_Mail != null)
            {
                objMailManipulator = new MailManipulator();
                p_Mail.m_strFolderPath = FolderPath;
                p_Mail.m_objMailID = mailId;
                // The MD5 is taken after every field is filled, so it reflects the parsed content
                // and ids.
                p_Mail.MD5 = objMailManipulator.GetMD5Value(p_Mail);
                objMailManipulator = null;
            }

            return p_Mail;
        }

        #region OldLogic
        private string GetValidAddress(string Email_Address)
        {
            try
            {
                if (string.IsNullOrEmpty(Email_Address))
                {
                    return Email_Address;
                }
                if (Email_Address.Equals("<"))
                {
                    return null;
                }
                if (Email_Address.Contains("<<>"))
                {
                    Email_Address = Email_Address.Replace("<<>", "");
                    return Email_Address;
                }
            }
            catch (Exception err)
            {
                m_objLogger.LogError(CLASS_NAME, " isValidAddress ", err);
            }
            return Email_Address;
        }
        /// <summary>
        /// Builds a Mail from an Aspose MapiMessage. From the caller's mail it takes only the
        /// folder id, found in m_strFolderPath, and the mail id. Each attachment is saved into
        /// MessageClass.TempMailPath and numbered by position. An attachment that throws is skipped
        /// without taking a number, so later attachments shift down by one.
        /// </summary>
        private void setMailProperty(ref TORTEZA.SysMessagingItems.Mail p_MailObj, Aspose.Email.Outlook.MapiMessage p_asposeMailObj)
        {
            TORTEZA.SysMessagingItems.Mail p_Mail = null;
            TORTEZA.SysMessagingItems.Attachment p_oAttachment = null;
            try
            {
                if (p_Mail == null)
                {
                    p_Mail = new TORTEZA.SysMessagingItems.Mail();
                }
                // The folder id comes from m_strFolderPath, so the caller must put the folder id
                // there, not a display path.
                p_Mail.m_objMailID = new MailID(m_ReaderID, m_mailBoxId.m_strMailboxID, p_MailObj.m_strFolderPath, p_MailObj.m_objMailID.m_strMailID);
                p_Mail.m_objIPMClassType = IPMClassType.EMAIL;
                p_Mail.Subject = p_asposeMailObj.Subject;
                p_Mail.ConversationTopic = p_asposeMailObj.ConversationTopic;
                // Submit and delivery times are converted to local time. The Chilkat path uses
                // LocalDate instead, so both paths give local times.
                p_Mail.SentOn = p_asposeMailObj.ClientSubmitTime.ToLocalTime();

                p_Mail.ReceivedDateTime = p_asposeMailObj.DeliveryTime.ToLocalTime();


                p_Mail.HTMLBody = p_asposeMailObj.BodyHtml;
                p_Mail.RTFBody = p_asposeMailObj.BodyRtf;
                p_Mail.Body = p_asposeMailObj.Body;
                // The body type enum is stored as its integer value in BodyFormat.
                p_Mail.BodyFormat = Convert.ToInt32(p_asposeMailObj.BodyType);

                p_Mail.To = p_asposeMailObj.DisplayTo;

                p_Mail.CC = p_asposeMailObj.DisplayCc;
                p_Mail.BCC = p_asposeMailObj.DisplayBcc;
                p_Mail.SenderEmailAddress = p_asposeMailObj.SenderEmailAddress;
                p_Mail.SenderName = p_asposeMailObj.SenderName;
                p_Mail.SenderEmailType = p_asposeMailObj.SenderAddressType;
                // Attachments.Count is read before the null check below, so a null list throws
                // here and the catch returns the partly filled mail.
                p_Mail.AttachmentCount = p_asposeMailObj.Attachments.Count;



                if (p_asposeMailObj.Attachments != null)
                {
                    // start adding attachments

                    int iAttIndex = 0;
                    p_Mail.Attachments = new System.Collections.ArrayList();

                    foreach (Aspose.Email.Outlook.MapiAttachment oAttach in p_asposeMailObj.Attachments)
                    {
                        try
                        {
                            p_oAttachment = new TORTEZA.SysMessagingItems.Attachment();
                            p_oAttachment.FileName = oAttach.FileName;
                            p_oAttachment.DisplayName = oAttach.DisplayName;
                            p_oAttachment.AsArray = oAttach.BinaryData;
                            p_oAttachment.FileNameLong = oAttach.LongFileName;
                            // The extension comes first from the attachment's own Extension, then
                            // from FileName, then from LongFileName. For an empty Extension and
                            // FileName "a.pdf", it is ".pdf". If all three are empty, it stays
                            // unset.
                            if (String.IsNullOrEmpty(oAttach.Extension))
                            {
                                if (String.IsNullOrEmpty(oAttach.FileName))
                                {
                                    if (!String.IsNullOrEmpty(oAttach.LongFileName))
                                    {
                                        p_oAttachment.Extension = Path.GetExtension(oAttach.LongFileName);
                                    }
                                }
                                else
                                {
                                    p_oAttachment.Extension = Path.GetExtension(oAttach.FileName);
                                }
                            }
                            else
                            {
                                p_oAttachment.Extension = oAttach.Extension;
                            }

                            // The attachment id takes its folder and mail parts from the new
                            // mail's id and its position from iAttIndex as a decimal string.
                            p_oAttachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, p_Mail.m_objMail_ID.m_objFolderID.m_strFolderID, p_Mail.m_objMail_ID.m_strMailID, iAttIndex.ToString());
                            // The attachment is saved under its bare file name in the shared temp
                            // folder. Two attachments with the same name overwrite each other.
                            p_oAttachment.Attachment_Path = System.IO.Path.Combine(MessageClass.TempMailPath, System.IO.Path.GetFileName(oAttach.FileName));
                            oAttach.Save(p_oAttachment.Attachment_Path);
                            if (IsInlineAttachment(oAttach, p_asposeMailObj.BodyType))
                            {
                                p_oAttachment.Hidden = true;
                                // The content id is read only for attachments that
                                // IsInlineAttachment accepts. Other attachments keep whatever
                                // default ContentID the new Attachment has.
                                p_oAttachment.ContentID = oAttach.GetPropertyString(0x3712001FL);
                            }
                            // The size is read back from the saved file, so Save must complete
                            // before this line.
                            p_oAttachment.FileSize = Convert.ToInt32(new FileInfo(p_oAttachment.Attachment_Path).Length);

                            p_Mail.Attachments.Add(p_oAttachment);

                            iAttIndex++;
                        }
                        catch (Exception e)
                        {
                            m_objLogger.LogError(CLASS_NAME, "getMailObj", e.Message);
                            m_objLogger.LogError(CLASS_NAME, "getMailObj", e.StackTrace);
                        }

                    }
                }// end adding attachments
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.Message);
                m_objLogger.LogError(CLASS_NAME, "getMailObj", e.StackTrace);
            }
            // The caller's mail is always replaced with the new object, even after an error.
            p_MailObj = p_Mail;
        }

        private bool IsInlineAttachment(Aspose.Email.Outlook.MapiAttachment att, Aspose.Email.Outlook.BodyContentType messageBodyType)
        {
            // Decides whether an Aspose attachment counts as inline. Plain text bodies never have
            // inline items, and an unknown body type throws.
            long? paProperty;
            switch (messageBodyType)
            {
                case Aspose.Email.Outlook.BodyContentType.PlainText:
                    return false;
                case Aspose.Email.Outlook.BodyContentType.Html:
                    // The flag property is checked first. Only when it is absent does the method
                    // fall through to the string test in the outer else branch.
                    if (att.Properties.Contains(0x37140003L))
                    {
                        paProperty = att.GetPropertyLong(0x37140003L);
                        // The flag value is tested with masks 4 and 1. When either bit is set, any
                        // of the content id or location properties makes the attachment inline.
                        if (paProperty.HasValue && ((paProperty & 4) == 4 || (paProperty & 1) == 1))
                        {
                            if (att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID)
                             || att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                            {
                                return true;
                            }
                            if (att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID)
                             || att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_CONTENT_ID_W))
                            {
                                return true;
                            }
                            if (att.Properties.Contains(0x3713001EL) || att.Properties.Contains(0x3713001FL))
                            {
                                return true;
                            }
                        }
                        else if (
                            (att.Properties.Contains(0x3716001FL) && att.GetPropertyString(0x3716001FL) == "inline")
                                    || (att.Properties.Contains(0x3716001EL) && att.GetPropertyString(0x3716001EL) == "inline")
                            )
                        {
                            return true;
                        }
                    }
                    else if (
                        (att.Properties.Contains(0x3716001FL) && att.GetPropertyString(0x3716001FL) == "inline")
                                || (att.Properties.Contains(0x3716001EL) && att.GetPropertyString(0x3716001EL) == "inline")
                        )
                    {
                        return true;
                    }
                    return false;
                case Aspose.Email.Outlook.BodyContentType.Rtf:
                    if (att.Properties.Contains(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_METHOD))
                    {
                        paProperty = att.GetPropertyLong(Aspose.Email.Outlook.MapiPropertyTag.PR_ATTACH_METHOD);
                        // For RTF bodies, only the attachment method value 6 counts as inline.
                        return paProperty == 6 && paProperty.HasValue;
                    }
                    return false;
            }
            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Fills a mail object from a message parsed by Chilkat.
        /// </summary>
        /// <param name="p_MailObj"></param>
        /// <param name="p_chilkatMailObj"></param>
        private void setMailPropertyByChilkatMail(ref TORTEZA.SysMessagingItems.Mail p_MailObj, Chilkat.Email p_chilkatMailObj, bool p_IsApplyAttachmentFilter, bool pIsGetAttachment, int p_AttachmentIndex)
        {
            // The mail built here is assigned to p_MailObj at the end, even after an error. Each
            // field group below has its own try, so a header that cannot be read leaves only that
            // field unset while the rest are filled.
            TORTEZA.SysMessagingItems.Mail mail = null;
            TORTEZA.SysMessagingItems.Attachment attachment = null;

            byte[] chilkatMailAttachmentData = null;
            string chilkatMailAttachmentName = null;
            Chilkat.Email chilkatEmbededMail = null;
            TORTEZA.SysMessagingItems.Mail p_Mail = null;
            try
            {
                mail = new TORTEZA.SysMessagingItems.Mail();
                mail.m_objIPMClassType = IPMClassType.EMAIL;
                // The new id copies the folder and mail parts of the caller's id under this
                // reader's mailbox. Embedded messages reach here through recursion with their
                // parent's ids, so they share the parent's mail id.
                mail.m_objMailID = new MailID(m_Mailbox.m_objMailboxID.m_strReaderID, m_Mailbox.m_objMailboxID.m_strMailboxID, p_MailObj.m_objMailID.m_objFolderID.m_strFolderID, p_MailObj.m_objMailID.m_strMailID);
                #region General Email Properties
                // Header and body fields are skipped when only one attachment is being fetched.
                if (!pIsGetAttachment)
                {
                    try
                    {
                        // HTML wins. The plain text body is read only when there is no HTML body,
                        // so a mail with both keeps only HTMLBody.
                        if (p_chilkatMailObj.HasHtmlBody())
                        {
                            mail.HTMLBody = p_chilkatMailObj.GetHtmlBody();
                        }
                        else if (p_chilkatMailObj.HasPlainTextBody())
                        {
                            mail.Body = p_chilkatMailObj.GetPlainTextBody();
                        }
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while raeding or setting Html or plain body due to :-" + e.Message);
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", e.StackTrace);
                    }
                    try
                    {
                        if (p_chilkatMailObj.Subject != null)
                        {
                            mail.Subject = p_chilkatMailObj.Subject;
                            mail.ConversationTopic = p_chilkatMailObj.Subject;
                        }
                        else
                        {
                            mail.Subject = "";
                            mail.ConversationTopic = "";
                        }
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while Subject and Conversion Topic due to :-" + e.Message + Environment.NewLine + e.StackTrace);
                    }
                    try
                    {
                        // FromAddress goes through the same cleanup as the recipients. A sender of
                        // just "<" is stored as null.
                        string strEmailAddress = GetValidAddress(p_chilkatMailObj.FromAddress);
                        mail.SenderEmailAddress = strEmailAddress;
                        mail.SenderName = p_chilkatMailObj.FromName;
                        strEmailAddress = null;
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting form value due to :- " + e.Message + Environment.NewLine + e.StackTrace);
                    }
                    try
                    {
                        // Recipients that are empty after cleanup are dropped. The list is joined
                        // with "; " and then trimmed, so "a; b; " becomes "a; b".
                        if (p_chilkatMailObj.NumTo > 0)
                        {
                            string strTo = "";
                            for (int i = 0; i < p_chilkatMailObj.NumTo; i++)
                            {
                                string eAddress = GetValidAddress(p_chilkatMailObj.GetTo(i));
                                if (!string.IsNullOrEmpty(eAddress))
                                {
                                    strTo += eAddress + "; ";
                                }
                                eAddress = null;
                            }
                            strTo = strTo.Trim(' ');
                            strTo = strTo.TrimEnd(';');
                            mail.To = strTo;

                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting To property due to :- " + ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                    try
                    {
                        // Cc uses the same cleanup and "; " joining as To. For entries "a@x", "<"
                        // and "b@x", the result is "a@x; b@x", because the lone "<" becomes null
                        // and is dropped.
                        if (p_chilkatMailObj.NumCC > 0)
                        {
                            string strCc = "";
                            for (int i = 0; i < p_chilkatMailObj.NumCC; i++)
                            {
                                string eAddress = GetValidAddress(p_chilkatMailObj.GetCC(i));
                                if (!string.IsNullOrEmpty(eAddress))
                                {
                                    strCc += eAddress + "; ";
                                }
                                eAddress = null;
                            }
                            strCc = strCc.Trim(' ');
                            strCc = strCc.TrimEnd(';');
                            mail.CC = strCc;
                        }
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting the cc value due to:- " + e.Message);
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", e.StackTrace);
                    }
                    try
                    {
                        // Bcc follows the same rule. When the count is zero, BCC is left unset
                        // rather than set to an empty string.
                        if (p_chilkatMailObj.NumBcc > 0)
                        {
                            string strBcc = "";
                            for (int i = 0; i < p_chilkatMailObj.NumBcc; i++)
                            {
                                string eAddress = GetValidAddress(p_chilkatMailObj.GetBcc(i));
                                if (!string.IsNullOrEmpty(eAddress))
                                {
                                    strBcc += eAddress + "; ";
                                }
                                eAddress = null;
                            }
                            strBcc = strBcc.Trim(' ');
                            strBcc = strBcc.TrimEnd(';');
                            mail.BCC = strBcc;
                        }
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting bcc due to :- " + e.Message);
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", e.StackTrace);
                    }
                    try
                    {
                        mail.InternetMessageID = p_chilkatMailObj.GetHeaderField("Message-ID");
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while reading messageId due to " + e.Message);
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", e.StackTrace);
                    }
                    try
                    {
                        // ReplyTo is stored as Chilkat returns it, without the GetValidAddress
                        // cleanup applied to senders and recipients.
                        mail.ReplyTo = p_chilkatMailObj.ReplyTo;
                    }
                    catch (Exception e)
                    {
                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting ReplyTo property due to :- " + e.Message);
                    }
                    try
                    {
                        // Chilkat gives a single date, so creation, sent and received times are
                        // all the same value.
                        mail.CreationTime = p_chilkatMailObj.LocalDate;
                        mail.SentOn = p_chilkatMailObj.LocalDate;
                        mail.ReceivedDateTime = p_chilkatMailObj.LocalDate;
                    }
                    catch (Exception e)
                    {

                        m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", "Error while setting date due to :- " + e.Message);
                    }
                }

                #endregion General Email Properties

                #region Attachments
                // The list is created even in attachment mode and even when the message has no
                // parts, so callers get an empty list instead of null.
                mail.Attachments = new System.Collections.ArrayList();
                // attachIndex numbers the entries actually added, placeholders included, while
                // attCounter numbers the positions that were tried. An item that throws moves
                // attCounter forward but adds nothing and leaves attachIndex unchanged. If normal
                // attachment 0 throws, the next one gets id "0" at list position 0, while
                // attCounter is already 1.
                int attachIndex = 0;
                // One counter numbers normal attachments, then inline items, then attached
                // messages, across all three loops. The index passed by GetAttachment is matched
                // against this counter, so the order of the three loops must not change.
                int attCounter = -1;
                if (p_chilkatMailObj.NumAttachments > 0)
                {
                    attachment = null;
                    chilkatMailAttachmentData = null;
                    chilkatMailAttachmentName = null;

                    #region normal Attachments
                    for (int i = 0; i < p_chilkatMailObj.NumAttachments; i++)
                    {
                        try
                        {
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attCounter++;
                            // When only one attachment is wanted, every other position still gets
                            // a placeholder, so Attachments[index] in GetAttachment lands on the
                            // requested item. For example, with 2 normal attachments, 1 inline
                            // item and a requested index of 2, the list becomes [empty, empty,
                            // inline].
                            if (pIsGetAttachment && p_AttachmentIndex != attCounter)
                            {
                                attachIndex++;
                                mail.Attachments.Add(attachment);
                                continue;
                            }
                            chilkatMailAttachmentName = p_chilkatMailObj.GetAttachmentFilename(i);
                            chilkatMailAttachmentData = p_chilkatMailObj.GetAttachmentData(i);
                            attachment.FileName = chilkatMailAttachmentName;
                            // The extension keeps its dot, so "report.pdf" gives ".pdf". A name
                            // with no dot gives an empty string.
                            attachment.Extension = Path.GetExtension(chilkatMailAttachmentName);
                            // With ExcludeAll set and filtering requested, the bytes are dropped
                            // but FileSize below still reports the real length.
                            if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null
                                && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter == true)
                            {
                                attachment.AsArray = null;
                            }
                            else
                            {
                                attachment.AsArray = chilkatMailAttachmentData;
                            }
                            // If Chilkat returns no data for a part, this line throws, the catch
                            // logs it, and the part is left out of the list.
                            attachment.FileSize = chilkatMailAttachmentData.Length;
                            attachment.DisplayName = chilkatMailAttachmentName;
                            // Normal attachments keep Chilkat's content id, but they are still
                            // marked not hidden. Only the related items below are marked hidden.
                            attachment.ContentID = p_chilkatMailObj.GetAttachmentContentID(i);
                            attachment.Hidden = false;
                            // The attachment id is the decimal position in mail.Attachments,
                            // matching what GetAttachment parses back with short.Parse.
                            attachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_Mailbox.m_objMailboxID.m_strMailboxID, mail.m_objMail_ID.m_objFolderID.m_strFolderID, mail.m_objMail_ID.m_strMailID, attachIndex.ToString());
                            attachment.Attachment_ID.m_objItemType = IPMClassType.EMAIL;
                            mail.Attachments.Add(attachment);
                            attachIndex++;
                        }
                        catch (Exception e)
                        {

                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading normal attachment due to :- " + e.Message);
                        }
                        finally
                        {
                            // Clearing the working variables in finally keeps a failed part from
                            // leaking its name or bytes into the next iteration.
                            attachment = null;
                            chilkatMailAttachmentData = null;
                            chilkatMailAttachmentName = null;
                        }
                    }
                    #endregion normal Attachments

                }
                // Related items are the inline MIME parts, numbered after all normal attachments.
                // With 2 normal attachments, the first related item has position and id 2.
                if (p_chilkatMailObj.NumRelatedItems > 0)
                {
                    #region Inlines attachments
                    attachment = null;
                    chilkatMailAttachmentData = null;
                    chilkatMailAttachmentName = null;
                    for (int i = 0; i < p_chilkatMailObj.NumRelatedItems; i++)
                    {
                        try
                        {
                            attCounter++;
                            if (pIsGetAttachment && p_AttachmentIndex != attCounter)
                            {
                                attachIndex++;
                                // The placeholder added here is a null reference, not an empty
                                // Attachment as in the normal loop. It still takes a slot, so
                                // later indexes stay aligned.
                                mail.Attachments.Add(attachment);
                                continue;
                            }
                            chilkatMailAttachmentName = p_chilkatMailObj.GetRelatedFilename(i);
                            chilkatMailAttachmentData = p_chilkatMailObj.GetRelatedData(i);
                            // The Attachment is created only after the skip test. That is why the
                            // placeholder added above is the null left over from the previous
                            // iteration's finally block.
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = chilkatMailAttachmentName;
                            attachment.Extension = Path.GetExtension(chilkatMailAttachmentName);


                            if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null
                                && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter == true)
                            {
                                attachment.AsArray = null;
                            }
                            else
                            {
                                attachment.AsArray = chilkatMailAttachmentData;
                            }
                            attachment.FileSize = chilkatMailAttachmentData.Length;
                            attachment.DisplayName = chilkatMailAttachmentName;
                            attachment.ContentID = p_chilkatMailObj.GetRelatedContentID(i);
                            // Inline (related) items are marked hidden, and normal attachments are
                            // not.
                            attachment.Hidden = true;
                            attachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, mail.m_objMail_ID.m_objFolderID.m_strFolderID, mail.m_objMail_ID.m_strMailID, attachIndex.ToString());
                            attachment.Attachment_ID.m_objItemType = IPMClassType.EMAIL;
                            mail.Attachments.Add(attachment);
                            attachIndex++;
                        }
                        catch (Exception e)
                        {

                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading Inline attachment due to :- " + e.Message);
                        }
                        finally
                        {
                            attachment = null;
                            chilkatMailAttachmentData = null;
                            chilkatMailAttachmentName = null;
                        }
                    }
                    #endregion Inlines attachments
                }
                // Attached messages are numbered after both earlier loops. Each one is parsed into
                // its own Mail through the same method.
                if (p_chilkatMailObj.NumAttachedMessages > 0)
                {
                    #region Embeded messages attachments
                    chilkatEmbededMail = null;
                    p_Mail = null;
                    attachment = null;
                    for (int i = 0; i < p_chilkatMailObj.NumAttachedMessages; i++)
                    {
                        try
                        {
                            attCounter++;
                            if (pIsGetAttachment && p_AttachmentIndex != attCounter)
                            {
                                attachIndex++;
                                // The placeholder for a skipped attached message is null, which
                                // keeps the attached-message slots aligned with the shared
                                // counter.
                                mail.Attachments.Add(attachment);
                                continue;
                            }
                            chilkatEmbededMail = p_chilkatMailObj.GetAttachedMessage(i);
                            if (null != chilkatEmbededMail)
                            {
                                int iCountEmbededBytes = 0;
                                string strEmbededMessageName = null;
                                // Size is taken from the embedded message before it is parsed and
                                // disposed in the finally block.
                                iCountEmbededBytes = chilkatEmbededMail.Size;
                                strEmbededMessageName = p_chilkatMailObj.GetAttachedMessageFilename(i);
                                p_Mail = new TORTEZA.SysMessagingItems.Mail();
                                p_Mail.m_objIPMClassType = IPMClassType.EMAIL;
                                // The embedded mail starts with the parent's folder and mail ids,
                                // and the recursive call keeps those ids on the object it returns.
                                p_Mail.m_objMailID = new MailID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, mail.m_objMail_ID.m_objFolderID.m_strFolderID, mail.m_objMail_ID.m_strMailID);
                                #region setMailPropertyByChilkatMail (for Embeded Email attachments)
                                // Embedded messages are filled by the same routine with the same
                                // index and filter flags. An embedded message's own attachment
                                // list is therefore built against the requested index too.
                                setMailPropertyByChilkatMail(ref p_Mail, chilkatEmbededMail, p_IsApplyAttachmentFilter, pIsGetAttachment, p_AttachmentIndex);
                                #endregion Embeded Email Properties
                                attachment = new TORTEZA.SysMessagingItems.Attachment();
                                // Under ExcludeAll filtering, the whole embedded Mail is dropped,
                                // while its name, size and .eml extension are still reported.
                                if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null
                                    && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter == true)
                                {
                                    attachment.EmbeddedMessage = null;
                                }
                                else
                                {
                                    attachment.EmbeddedMessage = p_Mail;
                                }

                                attachment.IsEmbeded = true;
                                attachment.Attachment_ID = new AttachmentID(m_readerId.ToString(), m_mailBoxId.m_strMailboxID, mail.m_objMail_ID.m_objFolderID.m_strFolderID, mail.m_objMail_ID.m_strMailID, attachIndex.ToString());
                                attachment.Attachment_ID.m_objItemType = IPMClassType.EMAIL;
                                // Replace removes every ".eml" in the name, not only the ending.
                                // For example, "a.eml.eml" becomes "a".
                                if (!string.IsNullOrEmpty(strEmbededMessageName) && strEmbededMessageName.EndsWith(".eml"))
                                {
                                    string strMAilFileNAme = strEmbededMessageName.Replace(".eml", "");
                                    strEmbededMessageName = strMAilFileNAme;
                                }
                                attachment.FileName = strEmbededMessageName;
                                attachment.DisplayName = strEmbededMessageName;
                                attachment.FileSize = iCountEmbededBytes;
                                // Attached messages always report the .eml extension, whatever the
                                // original name was.
                                attachment.Extension = ".eml";
                                mail.Attachments.Add(attachment);
                                attachIndex++;
                            }
                        }
                        catch (Exception e)
                        {

                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", " Error while reading Embeded attachment due to :- " + e.Message);
                        }
                        finally
                        {
                            if (chilkatEmbededMail != null)
                            {
                                // Each embedded Chilkat object is disposed after its fields are
                                // copied into p_Mail.
                                chilkatEmbededMail.Dispose();
                            }
                        }
                        // Resetting these after every iteration keeps a skipped or failed message
                        // from adding the previous message's object as its placeholder.
                        chilkatEmbededMail = null;
                        p_Mail = null;
                        attachment = null;
                    }
                    #endregion Embeded messages attachments
                }
                #endregion Attachments
            }
            catch (Exception err)
            {
                m_objLogger.LogError(CLASS_NAME, "setMailPropertyByChilkatMail", err);
            }
            p_MailObj = mail;
        }

        /// <summary>
        /// Returns true with the paired Folder when a row with this folder id is found. Otherwise
        /// it returns false with a null folder, and errors are logged.
        /// </summary>
        public bool GetFolderObject(out Folder p_FolderObj, string p_strFolderID)
        {
            DataRow dtRow;
            p_FolderObj = null;
            try
            {
                if (m_dTblFolders != null && m_dTblFolders.Rows.Count > 0)
                {

                    // Rows.Contains needs a primary key on the table, and none is set in the shown
                    // code. The linear scan below relies on row i matching m_FolderObj[i].
                    if (m_dTblFolders.Rows.Contains(p_strFolderID))
                    {
                        for (int i = 0; i < m_dTblFolders.Rows.Count; i++)
                        {
                            if (m_dTblFolders.Rows[i]["Folder ID"] != System.DBNull.Value)
                            {
                                if ((string)m_dTblFolders.Rows[i]["Folder ID"] == p_strFolderID)
                                {
                                    p_FolderObj = (Folder)m_FolderObj[i];
                                    return true;
                                }
                            }
                        }
                    }


                }
                else
                {
                    // On an empty table, a blank row with DBNull in Folder ID is added and false
                    // is returned. Later calls then find a row count above zero, and the loop
                    // skips that blank row.
                    dtRow = m_dTblFolders.NewRow();
                    m_dTblFolders.Rows.Add(dtRow);
                }
            }
            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "GetFolderObject", e.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderObject", e.StackTrace);
            }
            return false;
        }

        private static string EscapeFilterValue(string p_strValue)
        {
            // Doubles single quotes so the value can sit inside a quoted DataTable.Select filter.
            // For example, O'Neil becomes O''Neil.
            return p_strValue == null ? null : p_strValue.Replace("'", "''");
        }

        /// <summary>
        /// Reads a mail again by path into the caller's Mail, keeping its id, and takes attachment
        /// ids from the rows that the FolderID overload recorded. On a failed load, p_objMail is
        /// set to null. On an exception, it is left as it was.
        /// </summary>
        private void SetMailProperty(ref Mail p_objMail, string p_strMailPath)
        {
            Mail mail = null;
            string strEMLFilePath = "";
            Chilkat.Email chilkatMail = null;
            try
            {
                chilkatMail = new Chilkat.Email();
                bool loaded = chilkatMail.LoadEml(p_strMailPath);
                if (loaded)
                {
                    mail = p_objMail;
                    mail.m_objIPMClassType = IPMClassType.EMAIL;
                    // A fresh GUID file name is assigned under m_DestFolderPath, but this method
                    // writes no file to that path.
                    strEMLFilePath = m_DestFolderPath + FOLDER_PATH_SEP + Guid.NewGuid().ToString() + ".eml";
                    mail.m_strEMLFilePath = strEMLFilePath;
                    mail.Size = chilkatMail.Size;
                    // Both bodies are stored here when both exist. setMailPropertyByChilkatMail
                    // keeps only the HTML body in that case.
                    if (chilkatMail.HasHtmlBody())
                    {
                        mail.HTMLBody = chilkatMail.GetHtmlBody();
                    }
                    if (chilkatMail.HasPlainTextBody())
                    {
                        mail.Body = chilkatMail.GetPlainTextBody();
                    }
                    if (chilkatMail.Subject != null)
                    {
                        mail.Subject = chilkatMail.Subject;
                    }
                    else
                    {
                        mail.Subject = "";
                    }
                    // This path uses the full From value and applies no GetValidAddress cleanup,
                    // so the sender address can include a display name.
                    mail.SenderEmailAddress = chilkatMail.From;
                    mail.SenderName = chilkatMail.FromName;
                    if (chilkatMail.NumTo > 0)
                    {
                        String strTo = "";
                        for (int i = 0; i < chilkatMail.NumTo; i++)
                        {
                            // Addresses are joined with ";" and no space. Two recipients give
                            // "a;b;", which the trim below turns into "a;b".
                            strTo += chilkatMail.GetTo(i) + ";";
                        }
                        // Trim semi colon from the end, if it has
                        strTo = strTo.TrimEnd(';');
                        mail.To = strTo;
                    }
                    if (chilkatMail.NumCC > 0)
                    {
                        String strCc = "";
                        for (int i = 0; i < chilkatMail.NumCC; i++)
                        {
                            strCc += chilkatMail.GetCC(i) + ";";
                        }
                        // Trim semi colon from the end, if it has
                        strCc = strCc.TrimEnd(';');
                        mail.CC = strCc;
                    }
                    if (chilkatMail.NumBcc > 0)
                    {
                        String strBcc = "";
                        for (int i = 0; i < chilkatMail.NumBcc; i++)
                        {
                            strBcc += chilkatMail.GetBcc(i) + ";";
                        }
                        // Trim semi colon from the end, if it has
                        strBcc = strBcc.TrimEnd(';');
                        mail.BCC = strBcc;
                    }
                    mail.CreationTime = chilkatMail.LocalDate;
                    mail.SentOn = chilkatMail.LocalDate;
                    mail.ReceivedDateTime = chilkatMail.LocalDate;


                    mail.Attachments = new System.Collections.ArrayList();


                    #region normal Attachments
                    if (chilkatMail.NumAttachments > 0)
                    {
                        string name = null;
                        TORTEZA.SysMessagingItems.Attachment attachment = null;
                        AttachmentID attachmentId = null;
                        for (int i = 0; i < chilkatMail.NumAttachments; i++)
                        {

                            name = chilkatMail.GetAttachmentFilename(i);
                            byte[] arByteAttachment = chilkatMail.GetAttachmentData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = chilkatMail.GetAttachmentContentID(i);
                            attachment.Hidden = false;
                            attachmentId = new AttachmentID();
                            // Attachment ids are looked up by parent mail id, kind and position,
                            // as recorded in SetMailProperty. If no row is found, the id stays
                            // unset.
                            DataRow[] foundRows = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(mail.m_objMailID.m_strMailID) +
                                                                                "' AND AttachmentType ='" + AttachmentType.NORMAL +
                                                                                "' AND Index1=" + i);
                            if (foundRows.Length > 0)
                            {
                                // Column 1 holds the attachment id recorded earlier. For the
                                // second normal attachment of mail "m1", the filter matches MailId
                                // 'm1', AttachmentType 'NORMAL' and Index1 1.
                                attachmentId.m_strAttachmentID = (string)foundRows[0][1];
                            }
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = mail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            mail.Attachments.Add(attachment);



                        }
                    }
                    #endregion normal Attachments

                    #region Inlines attachments
                    if (chilkatMail.NumRelatedItems > 0)
                    {
                        string name = null;
                        TORTEZA.SysMessagingItems.Attachment attachment = null;
                        AttachmentID attachmentId = null;
                        for (int i = 0; i < chilkatMail.NumRelatedItems; i++)
                        {
                            name = chilkatMail.GetRelatedFilename(i);
                            byte[] arByteAttachment = chilkatMail.GetRelatedData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = chilkatMail.GetRelatedContentID(i);
                            attachment.Hidden = true;
                            attachmentId = new AttachmentID();
                            DataRow[] foundRows = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(mail.m_objMailID.m_strMailID) +
                                                                                "' AND AttachmentType ='" + AttachmentType.INLINE +
                                                                                "' AND Index1=" + i);
                            if (foundRows.Length > 0)
                            {
                                attachmentId.m_strAttachmentID = (string)foundRows[0][1];
                            }
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = mail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            mail.Attachments.Add(attachment);
                        }
                    }
                    #endregion Inline Attachments


                    #region Embeded messages attachments
                    if (chilkatMail.NumAttachedMessages > 0)
                    {
                        Mail objTORTEZAEmbededMail = null;
                        MailID semAtt1MId = null;
                        TORTEZA.SysMessagingItems.Attachment semAtt1att = null;
                        AttachmentID semAtt1id = null;
                        Chilkat.Email semEm1 = null;
                        for (int maIndx = 0; maIndx < chilkatMail.NumAttachedMessages; maIndx++)
                        {
                            try
                            {



                                semEm1 = chilkatMail.GetAttachedMessage(maIndx);
                                if (null != semEm1)
                                {

                                    // The embedded mail receives a new GUID on every read, so its
                                    // id differs between this read and the FolderID overload's
                                    // read of the same file.
                                    objTORTEZAEmbededMail = new Mail();
                                    semAtt1MId = new MailID();
                                    semAtt1MId.m_objFolderID = p_objMail.m_objMailID.m_objFolderID;
                                    semAtt1MId.m_strMailID = Guid.NewGuid().ToString();
                                    semAtt1MId.m_strGenericID = semAtt1MId.m_strMailID;
                                    objTORTEZAEmbededMail.m_objMailID = semAtt1MId;
                                    // False means lookup only: the embedded message's part ids are
                                    // read from the rows written by the FolderID overload, and no
                                    // new rows are added.
                                    SetEmbededMsgProperty(ref objTORTEZAEmbededMail, semEm1, mail.m_objMailID.m_strMailID, p_strMailPath, maIndx, false);
                                    semAtt1att = new TORTEZA.SysMessagingItems.Attachment();
                                    semAtt1att.EmbeddedMessage = objTORTEZAEmbededMail;
                                    semAtt1att.IsEmbeded = true;
                                    semAtt1id = new AttachmentID();
                                    DataRow[] foundRows = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(mail.m_objMailID.m_strMailID) +
                                                                                "' AND AttachmentType ='" + AttachmentType.EMBEBED +
                                                                                "' AND Index1=" + maIndx);
                                    if (foundRows.Length > 0)
                                    {
                                        semAtt1id.m_strAttachmentID = (string)foundRows[0][1];
                                    }
                                    semAtt1id.m_objItemType = IPMClassType.EMAIL;
                                    semAtt1id.m_objItemID = mail.m_objMailID;
                                    semAtt1att.Attachment_ID = semAtt1id;
                                    mail.Attachments.Add(semAtt1att);

                                }

                            }
                            catch (Exception e)
                            {
                                m_objLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", e);
                            }

                        }
                    }
                    #endregion Embeded messages
                }
                p_objMail = mail;
            }

            catch (Exception e)
            {
                m_objLogger.LogError(CLASS_NAME, "SetMailPropertyOnDemand", e);
            }

        }


        public uint GetAttachmentsFromAttachmentIds(AttachmentID[] p_objAttachmentIds)
        {
            throw new NotSupportedException("Method not implemented");
        }

        /// <summary>
        /// Returns 1 after raising eGetMailbox when both a mailbox and a handler exist. Otherwise
        /// it returns 0, even if a mailbox exists but nobody is listening.
        /// </summary>
        public uint GetAllMailBoxes()
        {
            if (null != m_Mailbox && null != eGetMailbox)
            {
                eGetMailbox(m_Mailbox);
                return 1u;
            }
            return 0;
        }

        /// <summary>
        /// Raises eGetFolder again for every entry in m_ScannedFolders and counts the entries
        /// whether or not a handler is attached. The mailbox id argument is checked only for being
        /// non-null and having non-empty parts; it is not compared with this reader's mailbox.
        /// Entries registered by GetFolderItem for a MessageId have no Folder, so they are raised
        /// with null.
        /// </summary>
        public uint GetAllFolders(MailboxID p_objMailBoxId)
        {
            m_objLogger.LogInformation("In GetAllFolders Method.");
            uint uiRetValue = 0;
            TORTEZA.SysMessagingItems.Folder objFolder = null;
            try
            {
                if (null == p_objMailBoxId)
                {
                    return 0;
                }
                if (String.IsNullOrEmpty(p_objMailBoxId.m_strMailboxID))
                {
                    return 0;
                }
                if (String.IsNullOrEmpty(p_objMailBoxId.m_strReaderID))
                {
                    return 0;
                }
                if (m_ScannedFolders == null || m_ScannedFolders.Count == 0)
                {
                    return 0;
                }
                foreach (string strKey in m_ScannedFolders.Keys)
                {
                    objFolder = m_ScannedFolders[strKey].folder;
                    if (eGetFolder != null)
                    {
                        eGetFolder(objFolder);
                    }
                    uiRetValue++;
                }
            }
            catch (Exception e)
            {

                m_objLogger.LogError(CLASS_NAME, "GetAllFolders", e);
            }
            m_objLogger.LogInformation("In GetAllFolders Method.");
            objFolder = null;
            return uiRetValue;
        }

        /// <summary>
        /// Used to identify type of the reader the current reader is an instance of.
        /// </summary>
        /// <returns></returns>
        public string GetReaderSubType()
        {
            return string.Empty;
        }

        /// <summary>
        /// Restores the state written by Serialize. It returns false for a missing file or any read
        /// error, and true otherwise. Fields read before a failure keep their new values.
        /// </summary>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            string METHODNAME = "DeSerialize";
            FileStream fleStream = null;
            BinaryFormatter objBinaryFormatter = null;
            string strDestFolderPath = null;
            try
            {
                m_objLogger.LogInformation("In DeSerialize Method.");
                objBinaryFormatter = new BinaryFormatter();
                // Only the types Serialize saves: the Guid, the scanned folders and the Mailbox, with the types of
                // their fields.
                objBinaryFormatter.Binder = new CommonUtility.TypeListBinder(typeof(Guid), typeof(Dictionary<string, FolderEntry>),
                    typeof(KeyValuePair<string, FolderEntry>), typeof(KeyValuePair<string, FolderEntry>[]), typeof(FolderEntry), typeof(Dictionary<string, string>),
                    typeof(KeyValuePair<string, string>), typeof(KeyValuePair<string, string>[]), EqualityComparer<string>.Default.GetType(), typeof(Mailbox),
                    typeof(MailboxID), typeof(TORTEZA.SysMessagingItems.Folder), typeof(FolderID), typeof(FolderType));
                if (!File.Exists(p_strDeSerialiseFilePath))
                {
                    return false;
                }
                // File.Open with only a FileMode opens the file for reading and writing with no
                // sharing, so a read-only state file or one held open elsewhere makes this call
                // fail and return false.
                fleStream = File.Open(p_strDeSerialiseFilePath, FileMode.Open);
                // The read order must match Serialize exactly: reader GUID, source path,
                // destination path, folder dictionary, mailbox.
                m_ReaderGuid = (Guid)objBinaryFormatter.Deserialize(fleStream);
                m_strEMLFolderPathForEML = (string)objBinaryFormatter.Deserialize(fleStream);
                strDestFolderPath = (string)objBinaryFormatter.Deserialize(fleStream);
                m_ScannedFolders = (Dictionary<string, FolderEntry>)objBinaryFormatter.Deserialize(fleStream);
                m_Mailbox = (Mailbox)objBinaryFormatter.Deserialize(fleStream);
                // A null saved mailbox leaves m_mailBoxId as it was, so ids built later keep the
                // constructor's mailbox id.
                if (m_Mailbox != null)
                {
                    m_mailBoxId = m_Mailbox.m_objMailboxID;
                }
                // A destination already set on this instance takes priority over the saved one.
                if (String.IsNullOrEmpty(m_DestFolderPath))
                {
                    m_DestFolderPath = strDestFolderPath;
                }
                return true;
            }
            catch (Exception ex)
            {
                m_objLogger.LogError(CLASS_NAME, METHODNAME, ex);
                return false;
            }
            finally
            {
                if (fleStream != null)
                {
                    fleStream.Close();
                }
                fleStream = null;
                objBinaryFormatter = null;
                strDestFolderPath = null;
            }
        }

        /// <summary>
        /// Writes the five state values in sequence to the given path. A write that throws leaves
        /// the file partly written, and false is returned after the error is logged.
        /// </summary>
        public bool Serialize(string p_strSerialiseFilePath)
        {
            bool bRetValue = false;
            Stream fstream = null;
            BinaryFormatter objBinaryFormatter = null;
            string tempFilePath = null;
            try
            {
                // Nothing is saved once a stop has been requested, and false is returned.
                if (m_bStopProcess)
                {
                    return false;
                }
                objBinaryFormatter = new BinaryFormatter();
                tempFilePath = p_strSerialiseFilePath;
                // FileMode.Create truncates any existing state file before writing.
                fstream = File.Open(tempFilePath, FileMode.Create);
                // Write order is reader GUID, source path, destination path, folder dictionary,
                // mailbox. DeSerialize reads in that order, so both must change together.
                objBinaryFormatter.Serialize(fstream, m_ReaderGuid);
                objBinaryFormatter.Serialize(fstream, m_strEMLFolderPathForEML);
                objBinaryFormatter.Serialize(fstream, m_DestFolderPath);
                objBinaryFormatter.Serialize(fstream, m_ScannedFolders);
                objBinaryFormatter.Serialize(fstream, m_Mailbox);
                // True is returned from inside the try block. The finally block still closes the
                // stream before the caller gets the result.
                return true;
            }
            catch (Exception ex)
            {
                m_objLogger.LogError(CLASS_NAME, "Serialize", ex);
            }
            finally
            {
                if (fstream != null)
                {
                    fstream.Close();
                }
            }
            return bRetValue;
        }


        /// <summary>
        /// Contact, distribution list, calendar, note, task and journal requests are not supported
        /// by this reader. Each of the list methods and single-item getters for those kinds throws
        /// NotSupportedException.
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

        /// <summary>
        /// Ids are read one by one through GetMail with the given parameters, so the object filter
        /// can drop some. A mail is counted only when it passed the filter and a handler received
        /// it.
        /// </summary>
        public uint GetMailList(GetParams p_objGetParams, MailID[] p_objMailId)
        {
            // Results come through eGetMail; the return value counts them.
            uint uiRetValue = 0;
            foreach (MailID objMailID in p_objMailId)
            {
                Mail objMail = GetMail(p_objGetParams, objMailID);
                if (objMail != null && eGetMail != null)
                {
                    eGetMail(objMail);
                    uiRetValue++;
                }
            }
            return uiRetValue;
        }

        /// <summary>
        /// Runs synchronously on the caller's thread. For a MessageId, it parses and raises each
        /// file but registers no folder entry and raises no completion event, unlike GetFolderItem.
        /// For other ids, it replays MailList and raises the completion event.
        /// </summary>
        public uint GetFolderItems(GetParams p_objGetParams, FolderID p_objFolderIds)
        {
            Folder objFolder = null;
            Mail objMailObj = null;
            // A pending stop flag is cleared and makes this call return 0 without reading
            // anything.
            if (m_StopFlag)
            {
                m_StopFlag = false;
                return 0;
            }
            uint uiItemCount = 0;
            try
            {

                if (p_objFolderIds is MessageId)
                {
                    MessageId p_messageId = p_objFolderIds as MessageId;
                    string strFolderPath = p_messageId.m_strFolderPath;
                    if (Directory.Exists(strFolderPath))
                    {
                        // This overload lists .eml files. The count is the number of
                        // files found, whether or not each parses.
                        string[] arMailFiles = Directory.GetFiles(strFolderPath, "*.eml");
                        uiItemCount = (uint)arMailFiles.Length;
                        for (int i = 0; i < arMailFiles.Length; i++)
                        {
                            try
                            {
                                getMailObj(arMailFiles[i], p_objFolderIds.m_strFolderID, true);
                            }
                            catch (Exception e)
                            {

                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems=> Foreach", e.Message);
                                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.StackTrace);
                            }
                        }
                    }
                }
                else
                {
                    uiItemCount = (uint)GetScannedFolderItems(p_objFolderIds);
                    if (eFolderItemsCompletion != null)
                    {
                        ClsFolderCompletion fldrComp = new ClsFolderCompletion();
                        fldrComp.m_objFolderID = p_objFolderIds;
                        fldrComp.m_uiFolderItemsCnt = uiItemCount;
                        eFolderItemsCompletion(fldrComp);
                    }
                }
            }
            catch (Exception e)
            {

                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.Message);
                m_objLogger.LogError(CLASS_NAME, "GetFolderItems", e.StackTrace);
            }
            finally
            {
                if (objFolder != null)
                {
                    objFolder = null;
                }
                if (objMailObj != null)
                {
                    objMailObj = null;
                }
            }
            return uiItemCount;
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
        /// Looks the mail up through ProcessMail. The object filter and the file deletion run only
        /// when parameters with an ObjectFilter are given. Any exception from them is swallowed,
        /// and the mail is then returned unfiltered.
        /// </summary>
        public Mail GetMail(GetParams p_objGetParams, MailID p_objMailId)
        {
            SysReader2CommanMethods objSysReader2Oper = null;
            Mail p_Mail = ProcessMail(p_objMailId, p_objGetParams);
            if (p_Mail != null && p_objGetParams != null && p_objGetParams.ObjectFilter != null)
            {
                try
                {
                    //Delete files which are not required
                    if (p_objGetParams.EnumMode.Equals(Mode.NORMAL))
                    {
                        // In NORMAL mode the temp eml copy is deleted before the filter runs, so
                        // the returned mail's m_strEMLFilePath names a file that no longer exists.
                        if (File.Exists(p_Mail.m_strEMLFilePath))
                        {
                            File.Delete(p_Mail.m_strEMLFilePath);
                        }
                    }



                    objSysReader2Oper = new SysReader2CommanMethods();
                    bool bIsMatchCriteria = true;
                    // applyFilter clears the flag when the mail fails the criteria, and the mail
                    // is then dropped as null.
                    objSysReader2Oper.applyFilter(ref bIsMatchCriteria, p_objGetParams, p_Mail, MailItemType.MailItem);
                    if (!bIsMatchCriteria)
                    {
                        return null;
                    }
                }
                catch (Exception)
                {

                }
            }
            return p_Mail;
        }

        /// <summary>
        /// Builds a MailId and MailPath table for one folder with the FolderID overload of
        /// SetMailProperty. It raises MailFound for each mail that loads and eFolderItemCompletion
        /// with their count. A missing directory makes GetFiles throw, which the outer catch
        /// swallows, so no event is raised.
        /// </summary>
        private void ScanFolderItems(string p_strFolderPath, FolderID p_objFolderId)
        {
            DataTable dtMailIdPath = null;
            ClsFolderCompletion objClsFldrComp = null;
            uint uiRetCount = 0;
            try
            {

                dtMailIdPath = new DataTable();
                dtMailIdPath.Columns.Add("MailId", typeof(string));
                dtMailIdPath.Columns.Add("MailPath", typeof(string));

                String[] strMailFiles = Directory.GetFiles(p_strFolderPath, "*.eml");
                if (strMailFiles != null && strMailFiles.Length > 0)
                {
                    Mail objMailObj;
                    DataRow dtRow;
                    foreach (string strMAilPath in strMailFiles)
                    {
                        try
                        {
                            objMailObj = null;
                            // Mails that fail to load are skipped silently. Only loaded ones are
                            // counted and reported.
                            SetMailProperty(ref objMailObj, p_objFolderId, strMAilPath);
                            if (objMailObj != null)
                            {

                                dtRow = dtMailIdPath.NewRow();
                                // The table keeps the new GUID mail id next to the source path, so
                                // the file can be found again from that id.
                                dtRow[0] = objMailObj.m_objMailID.m_strMailID;
                                dtRow[1] = strMAilPath;
                                dtMailIdPath.Rows.Add(dtRow);
                                if (MailFound != null)
                                {
                                    MailFound(objMailObj);
                                }
                                uiRetCount++;
                                m_iEmlFound++;
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                // Add throws if the folder was already scanned into this dictionary. The outer
                // empty catch then swallows it, and no completion event is raised.
                m_FolderId_DTMailId_MailPath.Add(p_objFolderId.m_strFolderID, dtMailIdPath);
                if (eFolderItemCompletion != null)
                {
                    objClsFldrComp = new ClsFolderCompletion();
                    objClsFldrComp.m_objFolderID = p_objFolderId;
                    objClsFldrComp.m_uiFolderItemsCnt = uiRetCount;
                    eFolderItemCompletion(objClsFldrComp);
                }

            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// Loads an eml, gives it a new GUID mail id, and records each part with its own new GUID
        /// id in m_attachmentDTObj. That lets the path overload hand out the same attachment ids
        /// when it reads the same file again. The normal and inline loops have no try per part, so
        /// one failing part ends the whole mail and leaves p_objMail unchanged.
        /// </summary>
        private void SetMailProperty(ref Mail p_objMail, FolderID p_objFolderId, string p_strMailPath)
        {
            Mail mail = null;
            string strEMLFilePath = "";
            Chilkat.Email chilkatMail = null;
            try
            {
                chilkatMail = new Chilkat.Email();
                bool loaded = chilkatMail.LoadEml(p_strMailPath);
                if (loaded)
                {
                    mail = new Mail();
                    mail.m_objIPMClassType = IPMClassType.EMAIL;
                    MailID objMAil_ID = new MailID();
                    objMAil_ID.m_objFolderID = p_objFolderId;
                    objMAil_ID.m_strMailID = Guid.NewGuid().ToString();
                    objMAil_ID.m_strGenericID = objMAil_ID.m_strMailID;
                    mail.m_objMailID = objMAil_ID;
                    // The copy name is a fresh GUID under the destination folder. The file is
                    // written only when m_bCreateMsg is set, so otherwise the path names a file
                    // that does not exist.
                    strEMLFilePath = m_DestFolderPath + FOLDER_PATH_SEP + Guid.NewGuid().ToString() + ".eml";
                    mail.m_strEMLFilePath = strEMLFilePath;
                    if (m_bCreateMsg)
                    {
                        File.Copy(p_strMailPath, strEMLFilePath);
                    }
                    // The size is Chilkat's figure for the loaded message, not the length of the
                    // file on disk used by getMailObj.
                    mail.Size = chilkatMail.Size;
                    if (chilkatMail.HasHtmlBody())
                    {
                        mail.HTMLBody = chilkatMail.GetHtmlBody();
                    }
                    if (chilkatMail.HasPlainTextBody())
                    {
                        mail.Body = chilkatMail.GetPlainTextBody();
                    }
                    if (chilkatMail.Subject != null)
                    {
                        mail.Subject = chilkatMail.Subject;
                        mail.ConversationTopic = chilkatMail.Subject;
                    }
                    else
                    {
                        mail.Subject = "";
                        mail.ConversationTopic = "";
                    }
                    mail.SenderEmailAddress = chilkatMail.From;
                    mail.SenderName = chilkatMail.FromName;
                    if (chilkatMail.NumTo > 0)
                    {
                        String strTo = "";
                        for (int i = 0; i < chilkatMail.NumTo; i++)
                        {
                            strTo += chilkatMail.GetTo(i) + "; ";
                        }
                        // Trim semi colon from the end, if it has
                        strTo = strTo.Trim(' ');
                        strTo = strTo.TrimEnd(';');
                        mail.To = strTo;
                    }
                    if (chilkatMail.NumCC > 0)
                    {
                        String strCc = "";
                        for (int i = 0; i < chilkatMail.NumCC; i++)
                        {
                            strCc += chilkatMail.GetCC(i) + "; ";
                        }
                        // Trim semi colon from the end, if it has
                        strCc = strCc.Trim(' ');
                        strCc = strCc.TrimEnd(';');
                        mail.CC = strCc;
                    }
                    if (chilkatMail.NumBcc > 0)
                    {
                        String strBcc = "";
                        for (int i = 0; i < chilkatMail.NumBcc; i++)
                        {
                            strBcc += chilkatMail.GetBcc(i) + "; ";
                        }
                        // Trim semi colon from the end, if it has
                        strBcc = strBcc.Trim(' ');
                        strBcc = strBcc.TrimEnd(';');
                        mail.BCC = strBcc;
                    }
                    mail.ReplyTo = chilkatMail.ReplyTo;
                    mail.CreationTime = chilkatMail.LocalDate;
                    mail.SentOn = chilkatMail.LocalDate;
                    mail.ReceivedDateTime = chilkatMail.LocalDate;


                    mail.Attachments = new System.Collections.ArrayList();


                    #region normal Attachments
                    if (chilkatMail.NumAttachments > 0)
                    {
                        string name = null;
                        TORTEZA.SysMessagingItems.Attachment attachment = null;
                        DataRow dtRow = null;
                        AttachmentID attachmentId = null;
                        for (int i = 0; i < chilkatMail.NumAttachments; i++)
                        {
                            name = chilkatMail.GetAttachmentFilename(i);
                            byte[] arByteAttachment = chilkatMail.GetAttachmentData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = chilkatMail.GetAttachmentContentID(i);
                            attachment.Hidden = false;
                            attachmentId = new AttachmentID();
                            // Top-level normal and inline parts get a new GUID each. The row below
                            // records it, so later lookups by mail id, kind and position return
                            // this same id.
                            attachmentId.m_strAttachmentID = Guid.NewGuid().ToString();
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = mail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            mail.Attachments.Add(attachment);
                            // Each row holds mail id, attachment id, source path, kind name, index
                            // in the outer list, and index in the embedded list (-1 for top-level
                            // items). The Select lookups depend on this column order.
                            dtRow = m_attachmentDTObj.NewRow();
                            dtRow[0] = mail.m_objMailID.m_strMailID;
                            dtRow[1] = attachment.Attachment_ID.m_strAttachmentID;
                            dtRow[2] = p_strMailPath;
                            dtRow[3] = AttachmentType.NORMAL.ToString();
                            // Index1 holds the position within the normal or inline list, and
                            // Index2 is -1 for top-level parts, which sets them apart from the
                            // embedded rows with a real Index2.
                            dtRow[4] = i;
                            dtRow[5] = -1;
                            m_attachmentDTObj.Rows.Add(dtRow);
                        }
                    }
                    #endregion normal Attachments

                    #region Inlines attachments
                    if (chilkatMail.NumRelatedItems > 0)
                    {
                        string name = null;
                        TORTEZA.SysMessagingItems.Attachment attachment = null;
                        DataRow dtRow = null;
                        AttachmentID attachmentId = null;
                        for (int i = 0; i < chilkatMail.NumRelatedItems; i++)
                        {
                            name = chilkatMail.GetRelatedFilename(i);
                            byte[] arByteAttachment = chilkatMail.GetRelatedData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = chilkatMail.GetRelatedContentID(i);
                            attachment.Hidden = true;
                            attachmentId = new AttachmentID();
                            attachmentId.m_strAttachmentID = Guid.NewGuid().ToString();
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = mail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            mail.Attachments.Add(attachment);
                            dtRow = m_attachmentDTObj.NewRow();
                            dtRow[0] = mail.m_objMailID.m_strMailID;
                            dtRow[1] = attachment.Attachment_ID.m_strAttachmentID;
                            dtRow[2] = p_strMailPath;
                            dtRow[3] = AttachmentType.INLINE.ToString();
                            dtRow[4] = i;
                            dtRow[5] = -1;
                            m_attachmentDTObj.Rows.Add(dtRow);
                        }
                    }
                    #endregion Inline Attachments


                    #region Embeded messages attachments
                    if (chilkatMail.NumAttachedMessages > 0)
                    {
                        Mail objTORTEZAEmbededMail = null;
                        MailID semAtt1MId = null;
                        TORTEZA.SysMessagingItems.Attachment semAtt1att = null;
                        AttachmentID semAtt1id = null;
                        Chilkat.Email semEm1 = null;
                        for (int maIndx = 0; maIndx < chilkatMail.NumAttachedMessages; maIndx++)
                        {
                            try
                            {
                                semEm1 = chilkatMail.GetAttachedMessage(maIndx);
                                if (null != semEm1)
                                {
                                    objTORTEZAEmbededMail = new Mail();
                                    semAtt1MId = new MailID();
                                    semAtt1MId.m_objFolderID = p_objFolderId;
                                    semAtt1MId.m_strMailID = Guid.NewGuid().ToString();
                                    semAtt1MId.m_strGenericID = semAtt1MId.m_strMailID;
                                    objTORTEZAEmbededMail.m_objMailID = semAtt1MId;
                                    // true makes the embedded message's own attachments recorded
                                    // as well, with Index1 as the embedded position and Index2 as
                                    // their own position.
                                    SetEmbededMsgProperty(ref objTORTEZAEmbededMail, semEm1, mail.m_objMailID.m_strMailID, p_strMailPath, maIndx, true);
                                    semAtt1att = new TORTEZA.SysMessagingItems.Attachment();
                                    semAtt1att.EmbeddedMessage = objTORTEZAEmbededMail;
                                    semAtt1att.IsEmbeded = true;
                                    semAtt1id = new AttachmentID();
                                    semAtt1id.m_strAttachmentID = Guid.NewGuid().ToString();
                                    semAtt1id.m_objItemType = IPMClassType.EMAIL;
                                    semAtt1id.m_objItemID = mail.m_objMailID;
                                    semAtt1att.Attachment_ID = semAtt1id;
                                    mail.Attachments.Add(semAtt1att);
                                    DataRow dtRow = m_attachmentDTObj.NewRow();
                                    dtRow[0] = mail.m_objMailID.m_strMailID;
                                    dtRow[1] = semAtt1att.Attachment_ID.m_strAttachmentID;
                                    dtRow[2] = p_strMailPath;
                                    dtRow[3] = AttachmentType.EMBEBED.ToString();
                                    // For an attached message, Index1 is its position among
                                    // attached messages, counted separately from the normal and
                                    // inline positions.
                                    dtRow[4] = maIndx;
                                    dtRow[5] = -1;
                                    m_attachmentDTObj.Rows.Add(dtRow);
                                }

                            }
                            catch (Exception e)
                            {
                                m_objLogger.LogError(CLASS_NAME, "SetMailProperty", e);
                            }

                        }
                    }
                    #endregion Embeded messages
                }
                p_objMail = mail;
            }
            catch (Exception ex)
            {
                m_objLogger.LogError(CLASS_NAME, "SetMailProperty", ex);
            }
        }

        /// <summary>
        /// Fills an already created Mail for an attached message in place, reading the message's
        /// own normal and inline parts but not messages nested deeper inside it. Rows are keyed by
        /// the top-level mail's id, with Index1 as this message's position and Index2 as the part's
        /// position. For example, the second inline part of the first attached message has Index1
        /// 0, Index2 1 and kind EMBEBED_INLINE.
        /// </summary>
        private void SetEmbededMsgProperty(ref Mail p_objMail, Chilkat.Email p_objChilkatMail, string p_strParentmailId, string p_strMailPath, int p_iAttachIndex, bool p_isAddToDT)
        {
            try
            {
                // The size is Chilkat's figure for the attached message, and the outer attachment
                // entry does not store it.
                p_objMail.Size = p_objChilkatMail.Size;
                if (p_objChilkatMail.HasHtmlBody())
                {
                    // Both bodies are kept when both exist, as in the other SetMailProperty paths.
                    p_objMail.HTMLBody = p_objChilkatMail.GetHtmlBody();
                }
                if (p_objChilkatMail.HasPlainTextBody())
                {
                    p_objMail.Body = p_objChilkatMail.GetPlainTextBody();
                }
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
                if (p_objChilkatMail.NumTo > 0)
                {
                    String strTo = "";
                    for (int i = 0; i < p_objChilkatMail.NumTo; i++)
                    {
                        strTo += p_objChilkatMail.GetTo(i) + "; ";
                    }
                    // Trim semi colon from the end, if it has
                    strTo = strTo.Trim(' ');
                    strTo = strTo.TrimEnd(';');
                    p_objMail.To = strTo;
                }
                if (p_objChilkatMail.NumCC > 0)
                {
                    String strCc = "";
                    for (int i = 0; i < p_objChilkatMail.NumCC; i++)
                    {
                        strCc += p_objChilkatMail.GetCC(i) + "; ";
                    }
                    // Trim semi colon from the end, if it has
                    strCc = strCc.Trim(' ');
                    strCc = strCc.TrimEnd(';');
                    p_objMail.CC = strCc;
                }
                if (p_objChilkatMail.NumBcc > 0)
                {
                    String strBcc = "";
                    for (int i = 0; i < p_objChilkatMail.NumBcc; i++)
                    {
                        strBcc += p_objChilkatMail.GetBcc(i) + "; ";
                    }
                    // Trim semi colon from the end, if it has
                    strBcc = strBcc.Trim(' ');
                    strBcc = strBcc.TrimEnd(';');
                    p_objMail.BCC = strBcc;
                }
                p_objMail.ReplyTo = p_objChilkatMail.ReplyTo;
                p_objMail.CreationTime = p_objChilkatMail.LocalDate;
                p_objMail.SentOn = p_objChilkatMail.LocalDate;
                p_objMail.ReceivedDateTime = p_objChilkatMail.LocalDate;


                p_objMail.Attachments = new System.Collections.ArrayList();


                #region normal Attachments
                if (p_objChilkatMail.NumAttachments > 0)
                {
                    string name = null;
                    TORTEZA.SysMessagingItems.Attachment attachment = null;
                    AttachmentID attachmentId = null;
                    for (int i = 0; i < p_objChilkatMail.NumAttachments; i++)
                    {
                        try
                        {
                            name = p_objChilkatMail.GetAttachmentFilename(i);
                            byte[] arByteAttachment = p_objChilkatMail.GetAttachmentData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = p_objChilkatMail.GetAttachmentContentID(i);
                            attachment.Hidden = false;
                            attachmentId = new AttachmentID();
                            // The id for this part comes only from the Select lookup. When no
                            // matching row exists, the id is left unset and the part is still
                            // added.
                            DataRow[] foundRows = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(p_strParentmailId) +
                                                                            "' AND AttachmentType ='" + AttachmentType.EMBEBED_NORMAL +
                                                                            "' AND Index1=" + p_iAttachIndex + " AND Index2 =" + i);
                            if (foundRows.Length > 0)
                            {
                                attachmentId.m_strAttachmentID = (string)foundRows[0][1];
                            }
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = p_objMail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            p_objMail.Attachments.Add(attachment);
                            if (p_isAddToDT)
                            {
                                DataRow dtRow = m_attachmentDTObj.NewRow();
                                dtRow[0] = p_strParentmailId;
                                dtRow[1] = attachment.Attachment_ID.m_strAttachmentID;
                                dtRow[2] = p_strMailPath;
                                dtRow[3] = AttachmentType.EMBEBED_NORMAL.ToString();
                                dtRow[4] = p_iAttachIndex;
                                dtRow[5] = i;
                                m_attachmentDTObj.Rows.Add(dtRow);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing part is logged and skipped. The remaining parts of the
                            // same attached message are still read.
                            m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", ex);
                        }

                    }
                }
                #endregion normal Attachments

                #region Inlines attachments
                if (p_objChilkatMail.NumRelatedItems > 0)
                {
                    string name = null;
                    TORTEZA.SysMessagingItems.Attachment attachment = null;
                    AttachmentID attachmentId = null;
                    for (int i = 0; i < p_objChilkatMail.NumRelatedItems; i++)
                    {
                        try
                        {
                            name = p_objChilkatMail.GetRelatedFilename(i);
                            byte[] arByteAttachment = p_objChilkatMail.GetRelatedData(i);
                            attachment = new TORTEZA.SysMessagingItems.Attachment();
                            attachment.FileName = name;
                            attachment.Extension = Path.GetExtension(name);
                            attachment.AsArray = arByteAttachment;
                            attachment.FileSize = arByteAttachment.Length;
                            attachment.DisplayName = name;
                            attachment.ContentID = p_objChilkatMail.GetRelatedContentID(i);
                            attachment.Hidden = true;
                            attachmentId = new AttachmentID();
                            DataRow[] foundRows = m_attachmentDTObj.Select("MailId = '" + EscapeFilterValue(p_strParentmailId) +
                                                                            "' AND AttachmentType ='" + AttachmentType.EMBEBED_INLINE +
                                                                            "' AND Index1=" + p_iAttachIndex + " AND Index2 =" + i);
                            if (foundRows.Length > 0)
                            {
                                attachmentId.m_strAttachmentID = (string)foundRows[0][1];
                            }
                            attachmentId.m_objItemType = IPMClassType.EMAIL;
                            attachmentId.m_objItemID = p_objMail.m_objMailID;
                            attachment.Attachment_ID = attachmentId;
                            p_objMail.Attachments.Add(attachment);
                            if (p_isAddToDT)
                            {
                                DataRow dtRow = m_attachmentDTObj.NewRow();
                                dtRow[0] = p_strParentmailId;
                                dtRow[1] = attachment.Attachment_ID.m_strAttachmentID;
                                dtRow[2] = p_strMailPath;
                                dtRow[3] = AttachmentType.EMBEBED_INLINE.ToString();
                                dtRow[4] = p_iAttachIndex;
                                dtRow[5] = i;
                                m_attachmentDTObj.Rows.Add(dtRow);
                            }

                        }
                        catch (Exception ex)
                        {
                            m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", ex);
                        }

                    }
                }
                #endregion Inline Attachments
            }

            catch (Exception ex)
            {
                m_objLogger.LogError(CLASS_NAME, "SetEmbededMsgProperty", ex);
            }
        }

        /// <summary>
        /// Fallback parser, used when Chilkat throws. It returns false only for an empty path or a
        /// failed load. A missing file or a later error still returns true, with p_sysMail set to
        /// null or to the partly filled mail.
        /// </summary>
        public bool setMailPropertyByMailbee(string p_strEMLFilePath, ref TORTEZA.SysMessagingItems.Mail p_sysMail, bool p_IsApplyAttachmentFilter)
        {
            String strInternetHeaders = String.Empty;
            String strValue = String.Empty;
            System.Text.Encoding oEncoder = null;
            MailBee.Mime.MailMessage omessage = null;
            System.Collections.ArrayList omailAttachments = null;
            TORTEZA.SysMessagingItems.Mail sysMail = null;
            if (String.IsNullOrEmpty(p_strEMLFilePath))
            {
                return false;
            }
            // A missing file skips all parsing. sysMail stays null, and the caller's mail is then
            // replaced with null at the end.
            if (File.Exists(p_strEMLFilePath) == true)
            {
                try
                {
                    omessage = new MailBee.Mime.MailMessage();
                    bool loaded = omessage.LoadMessage(p_strEMLFilePath);
                    if (!loaded)
                    {
                        return false;
                    }
                    // Fields are written into the caller's existing object, so values the fallback
                    // does not set, such as the id and folder path, are kept.
                    sysMail = p_sysMail;
                    // Size, dates and headers are written straight into the caller's object, so if
                    // a later step throws, the mail keeps what was already filled.
                    sysMail.Size = omessage.Size;

                    // The message Date fills creation, sent and last-modified times at first. Sent
                    // time is overwritten below with DateSent and only falls back to Date when
                    // both sent and received are missing.
                    sysMail.CreationTime = omessage.Date;
                    sysMail.SentOn = omessage.Date;
                    sysMail.LastModificationTime = omessage.Date;


                    if (omessage.RawHeader != null)
                    {
                        sysMail.TransportMessageHeader = omessage.RawHeader;
                    }
                    if (omessage.MessageID != null)
                    {
                        sysMail.InternetMessageID = omessage.MessageID;
                    }
                    try
                    {
                        // Convert.ToInt32 succeeds only when the enum's text form is numeric.
                        // Otherwise the empty catch leaves Importance unset.
                        string outlookImportancevalue = omessage.Importance.ToString();
                        sysMail.Importance = Convert.ToInt32(outlookImportancevalue);
                    }
                    catch (Exception)
                    {
                    }

                    strInternetHeaders = strValue = string.Empty;

                    if (omessage.To != null)
                    {
                        for (int i = 0; i < omessage.To.Count; i++)
                        {
                            strValue = omessage.To[i].Email;
                            if (!String.IsNullOrEmpty(strValue))
                            {
                                strInternetHeaders += strValue;
                                // A separator is added only between entries. An empty last address
                                // can leave a trailing ", ".
                                if ((i + 1) < omessage.To.Count)
                                {
                                    strInternetHeaders += ", ";
                                }
                            }
                        }
                        // For To entries "a@x", "" and "b@x", the loop gives "a@x, b@x", because
                        // the empty middle entry adds neither text nor a separator.
                        sysMail.To = strInternetHeaders;
                    }
                    strInternetHeaders = strValue = string.Empty;
                    if (omessage.Cc != null)
                    {
                        for (int i = 0; i < omessage.Cc.Count; i++)
                        {
                            strValue = omessage.Cc[i].Email;
                            // For Cc only, the display name is used when the address is empty.
                            if (String.IsNullOrEmpty(strValue))
                            {
                                strValue = omessage.Cc[i].DisplayName;
                            }
                            if (!String.IsNullOrEmpty(strValue))
                            {
                                strInternetHeaders += strValue;
                                if ((i + 1) < omessage.Cc.Count)
                                {
                                    strInternetHeaders += ", ";
                                }
                            }
                        }
                        sysMail.CC = strInternetHeaders;
                    }
                    strInternetHeaders = strValue = string.Empty;
                    if (omessage.Bcc != null)
                    {
                        for (int i = 0; i < omessage.Bcc.Count; i++)
                        {
                            strValue = omessage.Bcc[i].Email;
                            if (!String.IsNullOrEmpty(strValue))
                            {
                                strInternetHeaders += strValue;
                                if ((i + 1) < omessage.Bcc.Count)
                                {
                                    strInternetHeaders += ", ";
                                }
                            }
                        }
                        sysMail.BCC = strInternetHeaders;
                    }
                    strInternetHeaders = strValue = string.Empty;
                    // to collect all recipients
                    if (omessage.ReplyTo != null)
                    {
                        for (int i = 0; i < omessage.ReplyTo.Count; i++)
                        {
                            strValue = omessage.ReplyTo[i].Email;
                            if (!String.IsNullOrEmpty(strValue))
                            {
                                strInternetHeaders += strValue;
                                if ((i + 1) < omessage.ReplyTo.Count)
                                {
                                    strInternetHeaders += ", ";
                                }
                            }
                        }
                        sysMail.ReplyTo = strInternetHeaders;
                    }

                    // Both bodies are taken as MailBee returns them, so a mail with both keeps
                    // both, unlike the Chilkat path.
                    sysMail.Body = omessage.BodyPlainText;
                    sysMail.HTMLBody = omessage.BodyHtmlText;
                    //body encoding
                    if (!String.IsNullOrEmpty(omessage.Charset))
                    {
                        try
                        {
                            // An unknown charset name makes GetEncoding throw. The error is
                            // logged, and InternetCodepage is left unset.
                            oEncoder = System.Text.Encoding.GetEncoding(omessage.Charset);
                            sysMail.InternetCodepage = oEncoder.CodePage;
                        }
                        catch (Exception ex)
                        {
                            oEncoder = null;
                            m_objLogger.LogError(CLASS_NAME, "setMailPropertyByMailbee", ex);
                        }
                    }

                    if (omessage.From != null)
                    {
                        sysMail.SenderName = omessage.From.DisplayName;
                        sysMail.SenderEmailAddress = omessage.From.Email;
                    }

                    sysMail.Subject = omessage.Subject;
                    sysMail.ReceivedDateTime = omessage.DateReceived;
                    sysMail.SentOn = omessage.DateSent;

                    // Date fallback order: received takes sent when missing, then sent takes
                    // received. If both are still missing, both take the message Date.
                    if (sysMail.ReceivedDateTime.Equals(DateTime.MinValue))
                    {
                        // For example, a missing received date and a sent date of 5 March give 5
                        // March for both. The second check then finds nothing to change.
                        sysMail.ReceivedDateTime = sysMail.SentOn;
                    }

                    if (sysMail.SentOn.Equals(DateTime.MinValue))
                    {
                        sysMail.SentOn = sysMail.ReceivedDateTime;
                    }

                    if (sysMail.ReceivedDateTime.Equals(DateTime.MinValue))
                    {
                        if (sysMail.SentOn.Equals(DateTime.MinValue))
                        {
                            sysMail.ReceivedDateTime = omessage.Date;
                            sysMail.SentOn = omessage.Date;
                        }
                    }


                    TORTEZA.SysMessagingItems.Attachment objAttachment = null;
                    omailAttachments = new System.Collections.ArrayList();
                    //Get the attachments
                    for (int index = 0; index < omessage.Attachments.Count; index++)
                    {
                        objAttachment = new TORTEZA.SysMessagingItems.Attachment();

                        objAttachment.Attachment_ID = new AttachmentID();
                        // The item id points at the mail's own MailID object, and its generic id
                        // is overwritten with the mail id.
                        objAttachment.Attachment_ID.m_objItemID = sysMail.m_objMailID;
                        objAttachment.Attachment_ID.m_objItemID.m_strGenericID = sysMail.m_objMailID.m_strMailID;
                        // Attachment ids here are new GUIDs, not positions, so GetAttachment's
                        // short.Parse cannot resolve them.
                        objAttachment.Attachment_ID.m_strAttachmentID = Guid.NewGuid().ToString();
                        objAttachment.Attachment_ID.m_objItemType = IPMClassType.EMAIL;

                        MailBee.Mime.Attachment attachment = omessage.Attachments[index];
                        if (attachment != null)
                        {
                            // Attached messages are skipped entirely in this path, so attachment
                            // counts can differ from the Chilkat path.
                            if (!attachment.IsMessageInside)
                            {
                                // AttachmentNo is the position in MailBee's full list, including
                                // skipped attached messages. For parts file, message, file, the
                                // two kept files get 0 and 2.
                                objAttachment.AttachmentNo = index;
                                objAttachment.FileName = attachment.Filename;
                                objAttachment.ContentID = attachment.ContentID;
                                // An attachment with a content id is treated as hidden (inline).
                                if (String.IsNullOrEmpty(objAttachment.ContentID))
                                {
                                    objAttachment.Hidden = false;
                                }
                                else
                                {
                                    objAttachment.Hidden = true;
                                }
                                objAttachment.FileSize = attachment.Size;
                                objAttachment.DisplayName = objAttachment.FileName;
                                objAttachment.IsEmbeded = false;
                                try
                                {

                                    if (!String.IsNullOrEmpty(objAttachment.FileName))
                                    {
                                        objAttachment.Extension = Path.GetExtension(objAttachment.FileName);
                                    }
                                    else
                                    {
                                        objAttachment.Extension = string.Empty;
                                    }
                                }
                                catch (Exception)
                                {
                                }
                                if (m_ScamParams != null && m_ScamParams.m_objGetParams != null && m_ScamParams.m_objGetParams.AttachFilter != null
                                    && m_ScamParams.m_objGetParams.AttachFilter.ExcludeAll && p_IsApplyAttachmentFilter == true)
                                {
                                    objAttachment.AsArray = null;
                                }
                                else
                                {
                                    // Bytes are copied from MailBee while the message is still
                                    // open, before the finally block disposes it.
                                    objAttachment.AsArray = attachment.GetData();
                                }
                                
                                omailAttachments.Add(objAttachment);
                                objAttachment = null;
                            }
                            attachment = null;
                        }
                    }

                    sysMail.Attachments = omailAttachments;
                }
                catch (Exception ex)
                {
                    m_objLogger.LogError(CLASS_NAME, "setMailPropertyByMailbee", ex);
                }
                finally
                {
                    if (omessage != null)
                    {
                        omessage.Dispose();
                        omessage = null;
                        omailAttachments = null;
                    }
                }
            }
            p_sysMail = sysMail;
            return true;
        }
        #endregion OldLogic


        /// <summary>
        /// Delegate types for the events declared near the top of the class. Each one passes a
        /// single item or value to its handler.
        /// </summary>
        public delegate void OnMailboxFound(Mailbox p_objMailbox);

        public delegate void OnFolderFound(Folder p_objFolder);

        public delegate void OnMailFound(TORTEZA.SysMessagingItems.Mail p_objMail);

        public delegate void OnAttachmentFound(Attachment p_objAttachment);

        public delegate void PercentageUpdate(int p_iPercent);

        public delegate void OnFolderItemCompletion(ClsFolderCompletion p_objClsFldrComp);
    }
}

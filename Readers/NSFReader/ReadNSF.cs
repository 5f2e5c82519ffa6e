/*
 * Reads an NSF mail database through the IReader and IReader2 interfaces and reports its mailbox,
 * folders, mails, attachments and other items as events. A constructor builds an inner NSFReader
 * over the source file and forwards each of that reader's events to this class's own events, after
 * casting where needed. Scan raises the mailbox and lists the folders into two dictionaries. In an
 * advanced scan it also has the inner reader fill m_FolderObjDict, whose per-folder MailList maps
 * each mail's unique ID to a file name. Later Get calls answer from those dictionaries by
 * converting the stored files back into Mail objects, or ask the inner reader for calendar,
 * contact, journal and task items by ID. Serialize and DeSerialize save and restore the scan state
 * in one fixed order, and nearly every method logs and swallows its errors, returning null, false
 * or a count instead.
 */
using System;
using System.Collections.Generic;
using Logger;
using TORTEZA.Reader;
using System.IO;
using TORTEZA.SysMessagingItems;
using TORTEZA.Reader.Reader2;
using System.Reflection;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using System.Runtime.Serialization.Formatters.Binary;
using TORTEZA.SysReader2Helper;


namespace TORTEZA.NSFReader
{
    /// <summary>
    /// Class Reads NSF File
    /// </summary>
    public class ReadNSF : IReader2, IReader
    {  
        #region Private Variable

        /// <summary>
        /// Two backslash characters, put in front of the mailbox name in every folder path that
        /// getNSFFolders builds, for example \\mail.nsf\Inbox\.
        /// </summary>
        internal const string MAILBOX_PATH_SEP = "\\\\";

        /// <summary>
        /// A single backslash, the separator inside the folder keys that getFolders returns; a key
        /// containing it is treated as a nested folder and split at its last occurrence.
        /// </summary>
        internal const string FOLDER_PATH_SEP = "\\";

        //File Where operations on NSF will be logged
        public ExceptionLogger m_objLogFile = new ExceptionLogger("ReadNSF Class");

        /// <summary>
        /// Prefix passed as the class name to every log call in this class.
        /// </summary>
        public string CLASS_NAME = "ReadNSF Class -> ";

        /// <summary>
        /// Inner reader that opens the NSF file, lists folders, reads items and raises the events
        /// this class forwards. It stays null when the deserializing constructor returns early or
        /// the key check throws, and the methods that use it then fail into their logged catch
        /// blocks.
        /// </summary>
        private NSFReader m_objNsfReader = null;

        /// <summary>
        /// Built and initialized on the source file only by the CreateParam constructor. It is
        /// passed to NSFReader.GetFolderItems and re-initialized on the decrypted copy by
        /// RemoveEncryption, which checks it for null because the other constructors leave it
        /// unset.
        /// </summary>
        private PrinoVexInternalLib.LotusNotesReader m_objNotesReader = null;
        
        /// <summary>
        /// It holds the absolute path of the nsf file
        /// </summary>
        private string m_strNSFFile = string.Empty;

        /// <summary>
        /// It holds the absolute path of destination folder
        /// </summary>
        private string m_strDestPath = string.Empty;

        /// <summary>
        /// It holds the absolute path , the folder where .eml files will be created
        /// </summary>
        private string m_strEmlFolder = string.Empty;

        /// <summary>
        /// Session returned by LoadDLLOnce. RemoveEncryptionNsfFiles hands it to the decryption
        /// helper, so it has to be loaded before a scan asks for encryption removal.
        /// </summary>
        private Domino.NotesSession m_objNotesSession = null;

        /// <summary>
        /// Identifies this reader. The CreateParam constructor replaces it with a fresh value and
        /// DeSerialize restores a saved one; Scan turns it into the mailbox ID.
        /// </summary>
        private System.Guid m_objGuid = new System.Guid();

        /// <summary>
        /// Guards only the Add into m_FolderObjDict in getNSFFolders; no other read or write of
        /// that dictionary takes this lock.
        /// </summary>
        private object m_LockObject = new object();

        Domino.NotesDatabase NoteDataBase = null;
        
        #endregion

        #region EVENT DECLARATION
        /// <summary>
        /// Outgoing events. Every raise in this class checks for a null subscriber list first, so
        /// when nobody listens the item is simply dropped.
        /// </summary>
        public event CalendarFound eventCalendarFound;
        public event ContactFound eventContactFound;
        public event TaskFound eventTaskFound;
        public event NoteFound eventNoteFound;
        public event JournalFound eventJournalFound;
        public event MailboxFound eGetMailbox;
        public event FolderFound eGetFolder;
        public event MailFound eGetMail;
        public event AttachmentFound eGetAttachment;
        public event UpdatePercentage eGetPercentage;
        public event FolderItemsCompletion eFolderItemsCompletion;
        /// <summary>
        /// Stop the process before completion
        /// </summary>
        public event StopProcess eStopProcess = null;
        /// <summary>
        /// Event to stop the scan process
        /// </summary>
        public delegate void StopProcess();
        #endregion

        #region Variable declaration for advance scan

        /// <summary>
        /// Maps each folder key from the NSF file (a view name, with backslashes for nested
        /// folders) to its FolderID. getNSFFolders fills it and Scan's advanced loop walks it.
        /// Serialize does not save it, so after DeSerialize it is the empty dictionary created
        /// here.
        /// </summary>
        private Dictionary<string, TORTEZA.SysMessagingItems.FolderID> m_FolderDict = new Dictionary<string, TORTEZA.SysMessagingItems.FolderID>();
       
        /// <summary>
        /// Maps a folder ID string to a MailItem. Its FolderObj is the Folder raised to the caller
        /// and its MailList maps mail unique IDs to file names. Serialize saves this state, and
        /// every later mail or attachment lookup reads it.
        /// </summary>
        private Dictionary<string, MailItem> m_FolderObjDict = new Dictionary<string, MailItem>();

        /// <summary>
        /// Stays Fast until Scan sets it from ScanParams or IReader2.GetFolderItems sets it from
        /// GetParams; it is passed on to NSFReader.GetFolderItems.
        /// </summary>
        private Mode m_Mode = Mode.Fast;

        /// <summary>
        /// Mailbox built by RaiseMailBox. IReader.GetAllMailBoxes raises it again and Serialize
        /// saves it.
        /// </summary>
        private Mailbox m_MailBoxObj = null;

        /// <summary>
        /// Set only by an advanced Scan or restored by DeSerialize. When true, both GetFolderItems
        /// methods replay stored mails through convertToMail instead of asking the inner reader to
        /// read the folder.
        /// </summary>
        private bool m_IsAdvancedScan = false;
        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// Builds only an empty inner reader: no paths are set, no events are wired and no session
        /// is loaded.
        /// </summary>
        public ReadNSF()
        {
            m_objNsfReader = new NSFReader();
        }

        /// <summary>
        /// Prepares a fresh scan of Params.m_strSourcePath with output under
        /// Params.m_strDestinationPath. The order matters: the inner NSFReader must exist before
        /// LoadDLLOnce, which calls its ReadRegistry and LoadDominoAssembly, and the inner events
        /// must be wired before any scan so that items reach this class's events. Any exception is
        /// logged and leaves a partly built reader.
        /// </summary>
        public ReadNSF(CreateParam Params, string p_Key)
        {
            string strFuncName = "ReadNSF() [CTR] :";
            
            try
            {
                // A null or empty key throws here and is caught below, so none of the later setup
                // runs and m_objNsfReader stays null.
                if (string.IsNullOrEmpty(p_Key))
                {
                    throw new ArgumentNullException(p_Key);
                }
                            
                m_objNotesReader = new PrinoVexInternalLib.LotusNotesReaderClass();
                m_objLogFile.LogError(CLASS_NAME, strFuncName, "Path::" + Params.m_strSourcePath);
                m_objNotesReader.Initialize(null, Params.m_strSourcePath, null);
                // m_strEmlFolder is the folder handed to every Conversion object and saved by
                // Serialize; the notes reader uses it as its temporary folder too.
                m_strEmlFolder = Params.m_strDestinationPath;
                m_objNotesReader.TempFolderPath = m_strEmlFolder;
                // Creates an Attachments subfolder of the destination if it is absent; for
                // example, a destination of D:\out gives D:\out\Attachments.
                string AttachmentPath = m_strEmlFolder + "\\Attachments";
                if (!Directory.Exists(AttachmentPath))
                {
                    Directory.CreateDirectory(AttachmentPath);
                }
               
                m_strNSFFile = Params.m_strSourcePath;
                // A new Guid for each instance; Scan builds the mailbox ID from it and
                // GetReaderGuid returns it.
                m_objGuid = Guid.NewGuid();
                m_objNsfReader = new NSFReader(Params.m_strSourcePath, m_strEmlFolder, m_objGuid);



                // Read and load notes shared dll
                LoadDLLOnce();

                //Mail events
                m_objNsfReader.eEmailFound+=new NSFReader.NSFEmailFound(m_objNsfReader_eEmailFound);

                //for calendar
                m_objNsfReader.eCalendarFound += new NSFReader.NSFCalendarFound(m_objNsfReader_eCalendarFound);
                
                //for task
                m_objNsfReader.eTaskFound += new NSFReader.NSFTaskFound(m_objNsfReader_eTaskFound);
                
                //for contact
                m_objNsfReader.eContactFound += new NSFReader.NSFContactFound(m_objNsfReader_eContactFound);
                
                //for journal
                m_objNsfReader.eJournalFound += new NSFReader.NSFJournalFound(m_objNsfReader_eJournalFound);
                
                //fire event to update progress bar 
                m_objNsfReader.eGetPercent += new NSFReader.GetPercent(m_objNsfReader_eGetPercent);
                
                // Attachment and folder-completion events are forwarded as they come, with no
                // cast.
                m_objNsfReader.OnAttachmentFound+=new NSFReader.AttachmentFound(m_objNsfReader_OnAttachmentFound);
                m_objNsfReader.OnFolderCompletion += new NSFReader.FolderCompletion(m_objNsfReader_OnFolderCompletion);
               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        /// <summary>
        /// Rebuilds a reader from a file written by Serialize, so the caller can fetch items from
        /// an earlier scan without reading the NSF file again. DeSerialize restores the flag, Guid,
        /// mailbox, folder items, NSF path and output folder; the inner reader is then rebuilt from
        /// them and its events are wired. Unlike the CreateParam constructor, it builds no notes
        /// reader and does not call LoadDLLOnce. An empty key or file path, or a failed
        /// DeSerialize, ends it early with m_objNsfReader left null.
        /// </summary>
        public ReadNSF(DeSerialiseParams Params, string p_Key, ref string srcPath, ref string DestPath)
        {
            string strFuncName = "ReadNSF() [CTR] :";
            
            try
            {
                if (string.IsNullOrEmpty(p_Key))
                {
                    throw new ArgumentNullException(p_Key);
                }
                
                if (string.IsNullOrEmpty(Params.m_strDeserialiseFilePath))
                {
                    return;
                }

                if (!DeSerialize(Params.m_strDeserialiseFilePath))
                {
                    return;
                }
                m_objLogFile.LogError(CLASS_NAME, strFuncName, "Path::" + Params.m_strSourcePath);
                string AttachmentPath = m_strEmlFolder + "\\Attachments";
                if (!Directory.Exists(AttachmentPath))
                {
                    Directory.CreateDirectory(AttachmentPath);
                }
               // This inner reader gets the Attachments subfolder as its output folder, while the
               // CreateParam constructor passes the destination folder itself.
               m_objNsfReader = new NSFReader(m_strNSFFile, AttachmentPath, m_objGuid);

                //Mail events
                m_objNsfReader.eEmailFound += new NSFReader.NSFEmailFound(m_objNsfReader_eEmailFound);

                //for calendar
                m_objNsfReader.eCalendarFound += new NSFReader.NSFCalendarFound(m_objNsfReader_eCalendarFound);

                //for task
                m_objNsfReader.eTaskFound += new NSFReader.NSFTaskFound(m_objNsfReader_eTaskFound);

                //for contact
                m_objNsfReader.eContactFound += new NSFReader.NSFContactFound(m_objNsfReader_eContactFound);

                //for journal
                m_objNsfReader.eJournalFound += new NSFReader.NSFJournalFound(m_objNsfReader_eJournalFound);

                //fire event to update progress bar 
                m_objNsfReader.eGetPercent += new NSFReader.GetPercent(m_objNsfReader_eGetPercent);

                m_objNsfReader.OnAttachmentFound += new NSFReader.AttachmentFound(m_objNsfReader_OnAttachmentFound);
                m_objNsfReader.OnFolderCompletion += new NSFReader.FolderCompletion(m_objNsfReader_OnFolderCompletion);

                // Reached only when restoring and rewiring both succeeded; after any early return
                // or exception the caller's srcPath and DestPath keep the values passed in.
                srcPath = m_strNSFFile;
                DestPath = m_strEmlFolder;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

      
        #endregion

      
        #region Event Handler
        /// <summary>
        /// Passes folder-completion notices from the inner reader straight through. It has no
        /// try/catch, so an exception thrown by a subscriber propagates back into the inner reader.
        /// </summary>
        private void m_objNsfReader_OnFolderCompletion(ClsFolderCompletion p_obj)
        {
            if (this.eFolderItemsCompletion != null)
            {
                this.eFolderItemsCompletion(p_obj);
            }
        }

        /// <summary>
        /// Forwards attachments unchanged. Like the completion handler it has no try/catch, so
        /// subscriber exceptions reach the inner reader.
        /// </summary>
        private void m_objNsfReader_OnAttachmentFound(TORTEZA.SysMessagingItems.Attachment p_obj)
        {
            string strImagePath = string.Empty;
            if (this.eGetAttachment != null)
            {
                this.eGetAttachment(p_obj);
            }
        }
        /// <summary>
        /// Forwards the progress percentage as given. A subscriber's exception is logged here
        /// instead of reaching the inner reader.
        /// </summary>
        private void m_objNsfReader_eGetPercent(int p_intPercent)
        {
            string strFuncName = "m_objNsfReader_eGetPercent()";
            try
            {
                if (this.eGetPercentage != null)
                {
                    this.eGetPercentage(p_intPercent);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Handles the Journal event
        /// </summary>
        /// <param name="p_obj"></param>
        private void m_objNsfReader_eJournalFound(object p_obj)
        {
            string strFuncName = "m_objNsfReader_eJournalFound()";
            try
            {
                // The inner reader passes items as object. A value that is not a JournalItem
                // throws InvalidCastException here, which is logged, and that item is not
                // forwarded.
                JournalItem Journalc = (JournalItem)p_obj;
                if (this.eventJournalFound != null)
                {
                    this.eventJournalFound(Journalc);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Handles the Contact event
        /// </summary>
        /// <param name="p_obj"></param>
        private void m_objNsfReader_eContactFound(object p_obj)
        {
            string strFuncName = "m_objNsfReader_eContactFound()";
            try
            {
                // Same cast-then-forward pattern: only a ContactItem reaches eventContactFound,
                // and a wrong type is logged and dropped.
                ContactItem contactc = (ContactItem)p_obj;
                if (this.eventContactFound != null)
                {
                    this.eventContactFound(contactc);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Handles the Task event
        /// </summary>
        /// <param name="p_obj"></param>
        private void m_objNsfReader_eTaskFound(object p_obj)
        {
            string strFuncName = "m_objNsfReader_eTaskFound()";
            try
            {
                // Only a TaskItem is forwarded; any other object fails the cast and is logged.
                TaskItem taskc = (TaskItem)p_obj;
                if (this.eventTaskFound != null)
                {
                    this.eventTaskFound(taskc);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        /// <summary>
        /// Handles the Calendar event
        /// </summary>
        /// <param name="p_obj"></param>
        private void m_objNsfReader_eCalendarFound(object p_obj)
        {
            string strFuncName = "m_objNsfReader_eCalendarFound()";
            try
            {
                // Only an AppointmentItem is forwarded to eventCalendarFound; a failed cast is
                // logged and the item is dropped.
                AppointmentItem calender = (AppointmentItem)p_obj;
                if (this.eventCalendarFound != null)
                {
                    this.eventCalendarFound(calender);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        /// <summary>
        /// Handles the Email event
        /// </summary>
        /// <param name="p_obj"></param>
        private void m_objNsfReader_eEmailFound(object p_obj)
        {
            string strFuncName = "m_objNsfReader_eEmailFound()";
            try
            {
                // Mails found during a live folder read arrive here and go out through eGetMail,
                // the same event that convertToMail uses when it replays stored mails.
                TORTEZA.SysMessagingItems.Mail objMail = (TORTEZA.SysMessagingItems.Mail)p_obj;
                if (this.eGetMail != null)
                {
                    this.eGetMail(objMail);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// <Name>SetFilter</Name>
        /// <Returns>Filter</Returns>
        /// <Purpose>Set the filter object</Purpose>
        /// </summary>
        private Filter SetFilter(FilterOption p_objFilterOption)
        {
            string strFuncName = "SetFilter()";

            Filter objFilter = null;
            try
            {
                // With an options object, every field is copied onto a new Filter, including the
                // per-type item switches. If ObjChkItemType is null, the copy fails at that point:
                // the exception is logged and the Filter is returned without ObjChkItem, because
                // it was assigned before the failure. Scan fills ObjChkItemType before calling
                // this for that reason.
                if (p_objFilterOption != null)
                {
                    objFilter = new Filter();
                    objFilter.bAllDocument = p_objFilterOption.bAllDocument;
                    objFilter.bExcludeDelItem = p_objFilterOption.bExcludeDelItem;
                    objFilter.bExcludeSentItem = p_objFilterOption.bExcludeSentItem;
                    objFilter.bInternetHeader = p_objFilterOption.bInternetHeader;
                    objFilter.bIsEmailFilter = p_objFilterOption.bIsEmailFilter;
                    objFilter.bIsCalFilter = p_objFilterOption.bIsCalFilter;
                    objFilter.bIsTaskFilter = p_objFilterOption.bIsTaskFilter;
                    objFilter.bIsHTML = p_objFilterOption.bIsHTML;
                    objFilter.ObjDateCalFrom = p_objFilterOption.ObjDateCalFrom;
                    objFilter.ObjDateCalTo = p_objFilterOption.ObjDateCalTo;
                    objFilter.ObjDateMailFrom = p_objFilterOption.ObjDateMailFrom;
                    objFilter.ObjDateMailTo = p_objFilterOption.ObjDateMailTo;
                    objFilter.ObjDateTaskFrom = p_objFilterOption.ObjDateTaskFrom;
                    objFilter.ObjDateTaskTo = p_objFilterOption.ObjDateTaskTo;
                    CheckItemType objChkItem = new CheckItemType();
                    objChkItem.bCkhCalendar = p_objFilterOption.ObjChkItemType.bCkhCalendar;
                    objChkItem.bCkhContact = p_objFilterOption.ObjChkItemType.bCkhContact;
                    objChkItem.bCkhJournal = p_objFilterOption.ObjChkItemType.bCkhJournal;
                    objChkItem.bCkhMail = p_objFilterOption.ObjChkItemType.bCkhMail;
                    objChkItem.bCkhTask = p_objFilterOption.ObjChkItemType.bCkhTask;
                    objChkItem.bCkhAll = p_objFilterOption.ObjChkItemType.bChkAll;
                    objFilter.ObjChkItem = objChkItem;
                }
                else
                {
                    // With no options, every item type is enabled and HTML is on, while the date
                    // ranges and exclusion flags keep the Filter defaults. Scan uses this as its
                    // starting filter.
                    objFilter = new Filter();
                    CheckItemType objChkItem = new CheckItemType();
                    objChkItem.bCkhCalendar = true;
                    objChkItem.bCkhContact = true;
                    objChkItem.bCkhJournal = true;
                    objChkItem.bCkhMail = true;
                    objChkItem.bCkhTask = true;
                    objChkItem.bCkhAll = true;
                    objFilter.ObjChkItem = objChkItem;
                    objFilter.bIsHTML = true;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return objFilter;
        }
        #endregion
        /// <summary>
        /// Gets a path from the registry through the inner reader, loads the Domino assembly from
        /// it and keeps the resulting session for encryption removal. On failure the error is
        /// logged and the field's current value is returned, which is null if nothing was loaded
        /// before. m_objNsfReader must already exist.
        /// </summary>
        internal Domino.NotesSession LoadDLLOnce()
        {
            string strFuncName = "LoadDLLOnce()";
            string strPath = string.Empty;
            try
            {
                strPath = m_objNsfReader.ReadRegistry();
              
                m_objNotesSession = m_objNsfReader.LoadDominoAssembly(strPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return m_objNotesSession;
        }
        /// <summary>
        /// Asks the inner reader to load the system time zones. Scan calls this before an advanced
        /// folder loop, or after the folder listing in a fast scan.
        /// </summary>
        private void ReadSystemTimeZones()
        {
            string strFuncName = "ReadSystemTimeZones() :";
            try
            {
                 m_objNsfReader.GetAllTimeZones();
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Makes a timestamped copy of the NSF file and removes encryption from the copy with the
        /// given password. Only if the copy exists are the inner reader and the notes reader
        /// pointed at it. The original file is not written to here, and if the copy could not be
        /// made, scanning keeps reading the original.
        /// </summary>
        internal void RemoveEncryption(string p_objFileNames, string Password)
        {
            string strFuncName = "RemoveEncryption";
            string NsfFileName=null;
            try
            {
                 NsfFileName = CopyNsfFiles(p_objFileNames);
                RemoveEncryptionNsfFiles(NsfFileName,Password);
                // The scan reads the copy without its encryption, where one was made.
                if (File.Exists(NsfFileName))
                {
                    m_objNsfReader.m_strNSFName = NsfFileName;
                    if (m_objNotesReader != null)
                        m_objNotesReader.Initialize(null, NsfFileName, null);
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        /// <summary>
        /// Creates EncryptFolderName beside the running assembly and forms the target name from the
        /// source base name, an underscore, the getNextSequence text and .nsf; mail.nsf becomes
        /// mail_&lt;stamp&gt;.nsf. It copies only when checkFreeSpace allows, but it returns the
        /// target path either way, which is why the caller checks that the file exists. File.Copy
        /// throws if that name already exists, and the error is logged.
        /// </summary>
        private string CopyNsfFiles(string p_strNsfFileName)
        {
            string strFuncName = "CopyNsfFiles";
            string strDriveName = null;
            string EncryptedNsfFolder = null;
            string strEncryptNsfFileName = null;
            string strFileName = null;
            bool bCanCopy = false;

            try
            {
                EncryptedNsfFolder = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "EncryptFolderName");
                if (!Directory.Exists(EncryptedNsfFolder))
                {
                    Directory.CreateDirectory(EncryptedNsfFolder);
                }
                strFileName = Path.GetFileNameWithoutExtension(p_strNsfFileName) + "_" + getNextSequence() + ".nsf";
                strEncryptNsfFileName = EncryptedNsfFolder + "\\" + strFileName;
                checkFreeSpace(p_strNsfFileName, out bCanCopy, out strDriveName);
                if (bCanCopy)
                {
                    File.Copy(p_strNsfFileName, strEncryptNsfFileName);
                }
                else
                {
                    m_objLogFile.LogDebug("Not enough space available in " + strDriveName + "Drive.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            finally
            {
                strFuncName = null;
                strDriveName = null;
                EncryptedNsfFolder = null;
            }
            return strEncryptNsfFileName;
        }

        /// <summary>
        /// Gives the helper the session loaded by LoadDLLOnce, then asks it to remove encryption
        /// from the copied file with the password. A failure is only logged, and the caller still
        /// switches to the copy if the file exists.
        /// </summary>
        private void RemoveEncryptionNsfFiles(string EncryptedNsfFileName,string Password)
        {
            string strFuncName = "RemoveEncryptionNsfFiles";
            RemoveEncryption objRdeNsf = null;
            try
            {
                objRdeNsf = new RemoveEncryption();
                objRdeNsf._EncryptionNotesSession = m_objNotesSession;
                objRdeNsf.removeEncryption(EncryptedNsfFileName, Password);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Compares the file's size with the free space on the root drive of
        /// Application.StartupPath. Any error, such as a missing file, leaves bCanCopy false;
        /// DriveName may already be set by then, because it is taken first.
        /// </summary>
        private void checkFreeSpace(string f_strNsfFilePath, out bool bCanCopy, out string DriveName)
        {
            string strFuncName = "checkFreeSpace";
            bCanCopy = false;
            DriveName = null;
            long lngDiskSpace = 0;
            long lngFileSpace = 0;

            try
            {
                DriveName = Path.GetPathRoot(Application.StartupPath);
                FileInfo objFile = new FileInfo(f_strNsfFilePath);
                lngFileSpace = objFile.Length;
                DriveInfo objDrive = new DriveInfo(DriveName);
                lngDiskSpace = objDrive.AvailableFreeSpace;
                // The size must be strictly smaller than the free space: a 500 MB file with
                // exactly 500 MB free is refused.
                if (lngFileSpace < lngDiskSpace)
                {
                    bCanCopy = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }
        /// <summary>
        /// Turns the default string of the current local time into part of a file name: spaces
        /// become underscores, and colons and slashes become hyphens, so text shaped like a/b c:d
        /// becomes a-b_c-d. The shape follows the current culture, and calls made close together
        /// can produce the same text. On an error, null is returned.
        /// </summary>
        private string getNextSequence()
        {
            string strFuncName = "getNextSequence";
            string strSeqNum = null;
            string strInitialSecNum = null;
            try
            {
                strInitialSecNum = System.DateTime.Now.ToString();
                strSeqNum = strInitialSecNum.Replace(" ", "_");
                strSeqNum = strSeqNum.Replace(":", "-");
                strSeqNum = strSeqNum.Replace("/", "-");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return strSeqNum;
        }        

        #region Get Folders
        /// <summary>
        /// <Name>getNSFFolders</Name>
        /// <Returns>bool</Returns>
        /// <Purpose>To create a list of all folders available in NSF File</Purpose>
        /// </summary>
        /// <returns></returns>
        public bool getNSFFolders(MailboxID p_objMailBoxId, string p_MailboxName)
        {
              // Asks the inner reader for the folder map. For each folder it builds a Folder with
              // its name, parent ID, type and full path, stores it in m_FolderObjDict under its
              // folder ID and raises eGetFolder. It returns false only when the map is null. An
              // error inside one folder is logged and the loop moves on, and any other error still
              // returns true.
              Domino.NotesView nView = null;
            string strFuncname = "getNSFFolders()";
            try
            {
                
                m_FolderDict = m_objNsfReader.getFolders(p_objMailBoxId);
                if (m_FolderDict == null)
                {
                    return false;
                }
                foreach (string strKey in m_FolderDict.Keys)
                {
                    try
                    {
                        // The view is a COM object, released at the end of each pass; if GetView
                        // throws, this folder is skipped.
                        nView = m_objNsfReader.m_objNotesDB.GetView(strKey);
                        Folder objFolder = new Folder();
                        string strHashKey = null;
                        strHashKey = strKey;
                        objFolder.m_folderPath = strHashKey;
                        objFolder.m_objFolderID = (FolderID)m_FolderDict[strKey];
                        objFolder.m_strMailboxName = Path.GetFileNameWithoutExtension(m_strNSFFile);
                        //Set ParentFolderId
                        if (strKey.Contains(FOLDER_PATH_SEP))
                        {
                            // A nested key such as Projects\Alpha splits at its last backslash
                            // into the parent key Projects and the name Alpha. The parent's
                            // FolderID is looked up by key in m_FolderDict; if it is missing, the
                            // folder is still raised, only without a parent ID. m_folderPath keeps
                            // the whole key.
                            string strParentFolder = strKey.Substring(0, strKey.LastIndexOf(@"\"));
                            objFolder.m_strFolderName =  strKey.Substring(strKey.LastIndexOf('\\') + 1);
                            FolderID objParentFolderId = null;
                            objParentFolderId = getParentFolderID(strParentFolder);
                            if (objParentFolderId != null)
                            {
                                objFolder.m_parentFolderID = objParentFolderId.m_strFolderID;
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, strFuncname, "parent folder is null of folder" + strKey, null);
                            }
                        }
                       else
                        {
                            // A top-level folder hangs from the mailbox ID. A name containing ($
                            // and ) is unwrapped: ($Inbox) loses the ) and then the ( and the $ to
                            // give Inbox, and that short name also becomes the folder path.
                            objFolder.m_strFolderName = strKey;
                            if (objFolder.m_strFolderName.Contains("($") && objFolder.m_strFolderName.Contains(")"))
                            {
                                objFolder.m_strFolderName = objFolder.m_strFolderName.TrimEnd(')');
                                objFolder.m_strFolderName = objFolder.m_strFolderName.TrimStart('(');
                                objFolder.m_strFolderName = objFolder.m_strFolderName.TrimStart('$');
                            }
                            objFolder.m_folderPath = objFolder.m_strFolderName;
                           objFolder.m_parentFolderID = p_objMailBoxId.m_strMailboxID;
                        }
                        switch (strKey)
                        {
                            
                            case "($People)":
                                objFolder.m_FolderType=FolderType.CONTACTS_FOLDER;
                                break;
                            case "($Contacts)":
                                objFolder.m_FolderType = FolderType.CONTACTS_FOLDER;
                                break;
                            case "($Meetings)":
                                objFolder.m_FolderType = FolderType.CALENDAR_FOLDER;
                                break;
                            case "Calendar":
                                objFolder.m_FolderType = FolderType.CALENDAR_FOLDER;
                                break;
                            case "($ToDo)":
                                objFolder.m_FolderType = FolderType.TASK_FOLDER;
                                break;
                            case "($Journal)":
                                objFolder.m_FolderType = FolderType.JOURNAL_FOLDER;
                                break;
                            case "($All)":
                                objFolder.m_FolderType = FolderType.USER_CREATED_FOLDER;
                                break;
                            default:
                                objFolder.m_FolderType = FolderType.USER_CREATED_FOLDER;
                                break;
                        }
                        string strFolderId = objFolder.m_objFolderID.m_strFolderID;
                        MailItem objMailObj = new MailItem();
                        // Path example: with mailbox mail.nsf, folder Inbox gives
                        // \\mail.nsf\Inbox\, and nested Projects\Alpha gives
                        // \\mail.nsf\Projects\Alpha\.
                        objFolder.m_folderPath = MAILBOX_PATH_SEP + p_MailboxName + "\\" + objFolder.m_folderPath + "\\";
                        objMailObj.FolderObj = objFolder;
                        // Folder IDs must be unique. Add throws on a repeat, including when Scan
                        // runs twice on one instance; the error is caught below, and that folder
                        // is neither stored again nor raised.
                        lock (m_LockObject)
                        {
                            m_objLogFile.LogInformation("folder id-----" + strFolderId);
                            m_FolderObjDict.Add(strFolderId, objMailObj);
                        }
                      
                        // The folder is stored even when nobody listens; a missing subscriber is
                        // only logged.
                        if (this.eGetFolder != null)
                        {
                            this.eGetFolder(objFolder);
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, strFuncname, "eGetFolder event is null :", null);
                        }
                        // Releases the COM view for this pass, so that handles do not pile up over
                        // many folders.
                        if (nView != null)
                        {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(nView);
                        }
                        nView = null;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME,strFuncname + "[For Loop] :", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncname, ex);
            }

            return true;
        }

        /// <summary>
        /// Returns the FolderID recorded for the parent key, or null for an empty key or a key that
        /// getFolders did not return.
        /// </summary>
        private FolderID getParentFolderID(string p_ParentFolder)
        {
            FolderID objFolderId = null;
            string strParentFolderID = string.Empty;
            if (!string.IsNullOrEmpty(p_ParentFolder) && m_FolderDict.ContainsKey(p_ParentFolder))
            {
                objFolderId = m_FolderDict[p_ParentFolder];
            }
            return objFolderId;
        }

        #endregion
            
        #region IReader2 Members

        /// <summary>
        /// Finds the mail in the folder named by its MailID and converts its stored file, passing
        /// the attachment filter from the params when there are params. It returns null when the
        /// folder or mail is unknown or anything throws. It only finds mails once m_FolderObjDict
        /// holds mail lists, from an advanced scan or from DeSerialize.
        /// </summary>
        TORTEZA.SysMessagingItems.Mail IReader2.GetMail(GetParams p_objParams, MailID p_objMailID)
        {
            string strFuncName = "IReader.GetMail()";
            TORTEZA.SysMessagingItems.Mail objMail = null;
            string UniqMailId = string.Empty;
            string strFolderId = string.Empty;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_objParams != null)
                {
                    objAttachFilter = p_objParams.AttachFilter;
                }
                strFolderId = p_objMailID.m_objFolderID.m_strFolderID;
                UniqMailId = p_objMailID.GetUniqueID();
                objMail = convertToMail(UniqMailId, strFolderId, objAttachFilter);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return objMail;
        }

        /// <summary>
        /// Converts the listed mails one by one. The return value is the number of IDs passed in,
        /// set before the loop, whatever the conversions yield; an exception on one ID is logged
        /// and ends the loop.
        /// </summary>
        uint IReader2.GetMailList(GetParams p_objParams, MailID[] p_objMailIDs)
        {
            string strFuncName = "IReader.GetMailList()";
            string strFolderId = string.Empty;
            string UniqMailId = string.Empty;
            uint uiCount = 0;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                uiCount = (uint)p_objMailIDs.Length;
                if (p_objParams != null)
                {
                    objAttachFilter = p_objParams.AttachFilter;
                }
                foreach (MailID objMailId in p_objMailIDs)
                {
                    strFolderId = objMailId.m_objFolderID.m_strFolderID;
                    UniqMailId = objMailId.GetUniqueID();
                    convertToMail(UniqMailId, strFolderId, objAttachFilter);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return uiCount;
        }

        /// <summary>
        /// In fast mode, the inner reader reads the folder live unless the filter excludes it as
        /// trash or sent items, and only folders recorded by getNSFFolders are read. Those items
        /// are gathered into a throwaway dictionary, so m_FolderObjDict is not updated. After an
        /// advanced scan, the folder's stored mails are replayed through convertToMail instead.
        /// m_Mode is also taken from the params and kept for later calls.
        /// </summary>
        uint IReader2.GetFolderItems(GetParams p_objGetParam, FolderID p_objFolderID)
        {
            string strFuncName = "IReader2.GetFolderItems()";
            Filter objFilter = null;
            string strFolderID = string.Empty;
            uint uiCount = 0;
            Dictionary<string, MailItem> objFolderObjDict = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                objFilter = SetFilter(p_objGetParam.ObjectFilter);
                strFolderID = p_objFolderID.m_strFolderID;
                m_Mode = p_objGetParam.EnumMode;

                if (p_objGetParam != null)
                {
                     objAttachFilter = p_objGetParam.AttachFilter;
                }
                objFolderObjDict = new Dictionary<string, MailItem>();
                if (!m_IsAdvancedScan)
                {
                    if (p_objFolderID != null)
                    {
                        string strId = p_objFolderID.m_strFolderID;
                        if (m_FolderObjDict.ContainsKey(strId))
                        {
                            MailItem objMailItem = (MailItem)m_FolderObjDict[strId];
                            Folder objfolder = objMailItem.FolderObj;
                            // This is the full path built by getNSFFolders, such as
                            // \\mail.nsf\Inbox\, while Scan's advanced loop passes the raw folder
                            // key instead.
                            string strFolderPath = objfolder.m_folderPath;
                            if (!IsFolderExclude(objFilter, p_objFolderID))
                            {
                                uiCount = m_objNsfReader.GetFolderItems(p_objFolderID, objFilter, m_Mode, m_objNotesReader, strFolderPath, ref objFolderObjDict, objAttachFilter);
                            }
                        }

                    }
                    
                }
                else
                {
                    uiCount = convertToMail(p_objFolderID,p_objGetParam);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            finally
            {
                objFolderObjDict = null;
            }
            return uiCount;
        }
        /// <summary>
        /// <Name>convertToMail</Name>
        /// <Returns>uint</Returns>
        /// <Purpose>to convert eml to Mail object</Purpose>
        /// </summary>
        private uint convertToMail(FolderID p_FolderID, GetParams m_GetParms)
        {
            // Replays one folder of an advanced scan: the file of each MailList entry is converted
            // to a Mail and raised through eGetMail. The return value counts only mails actually
            // raised, while the completion event reports every entry; a list of 10 with no
            // eGetMail subscriber returns 0 yet reports 10. The completion event fires for any
            // non-null folder ID, with a count of 0 when the folder is unknown. An exception on
            // one mail ends the loop and skips the completion event.
            string strFuncName = "converToMail";
            Conversion objConversion = null;
            int uiMailItemCount = 0;
            int uiTempCount = 0;

            string strFolderHashKey = string.Empty;

            AttachFilterOptions objAttachFilter = null;
            try
            {
                objConversion = new Conversion(m_strNSFFile, m_strEmlFolder);
                
                if (m_GetParms != null)
                {
                     objAttachFilter = m_GetParms.AttachFilter;
                }
                if (p_FolderID != null)
                {
                    strFolderHashKey = p_FolderID.m_strFolderID;
                    if (m_FolderObjDict.ContainsKey(strFolderHashKey))
                    {
                        MailItem objMailItem = (MailItem)m_FolderObjDict[strFolderHashKey];
                        Dictionary<string, string> objMailIdDict = new Dictionary<string, string>();
                        objMailIdDict = objMailItem.MailList;
                        uiMailItemCount = objMailIdDict.Count;
                        if (uiMailItemCount != 0)
                        {
                            string strFileName = null;
                            foreach (string strMailuniqueId in objMailIdDict.Keys)
                            {
                                strFileName = objMailIdDict[strMailuniqueId];
                                TORTEZA.SysMessagingItems.Mail objMailobj = objConversion.EMlToMailObject(strFileName, strMailuniqueId, objAttachFilter);
                                if (eGetMail != null)
                                {
                                    eGetMail(objMailobj);
                                    uiTempCount++; 
                                }
                            }
                        }
                    }
                    //Raise All Item completed event.
                    if (eFolderItemsCompletion != null)
                    {
                        ClsFolderCompletion objFolderItems = new ClsFolderCompletion();
                        objFolderItems.m_objFolderID = p_FolderID;
                        objFolderItems.m_uiFolderItemsCnt = (uint)uiMailItemCount;
                        this.eFolderItemsCompletion(objFolderItems);
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName,"advance scan ", ex);
            }
            finally
            {
                objConversion = null;
            }
            return (uint)uiTempCount;
        }
        /// <summary>
        /// <Name>convertToMail</Name>
        /// <Returns>uint</Returns>
        /// <Purpose>to convert eml to Mail object</Purpose>
        /// </summary>
        private TORTEZA.SysMessagingItems.Mail convertToMail(string p_UniqMailId,string p_FolderID,AttachFilterOptions p_ObjAttach)
        {
            // Looks up one mail by folder ID and then by unique ID, and converts its file. It sets
            // the mail ID from the unique ID and the folder path from the stored folder, such as
            // \\mail.nsf\Inbox\. It returns null when either lookup misses, and a failure during
            // conversion is logged and also yields null.
            string strFuncName = "converToMail";
            string strfileName = string.Empty;
            TORTEZA.SysMessagingItems.Mail objMailobj = null;
            Conversion objConversion = new Conversion(m_strNSFFile, m_strEmlFolder);
            Dictionary<string, string> objMailIdDict = new Dictionary<string, string>();
            try
            {
                
                if (m_FolderObjDict.ContainsKey(p_FolderID))
                {
                    MailItem objMailItem = (MailItem)m_FolderObjDict[p_FolderID];
                    objMailIdDict = objMailItem.MailList;
                    if (objMailIdDict.ContainsKey(p_UniqMailId))
                    {
                        strfileName = objMailIdDict[p_UniqMailId];
                        objMailobj = objConversion.EMlToMailObject(strfileName, p_UniqMailId,p_ObjAttach);
                        objMailobj.m_objMail_ID=MailID.GetMailIDObject(p_UniqMailId);
                        objMailobj.m_strFolderPath = objMailItem.FolderObj.m_folderPath;
                    }
                }
               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, "advance scan ", ex);
            }
            finally
            {
                objConversion = null;
            }
            return objMailobj;
        }

        private void ConversionObj_OnMailFound(SysMessagingItems.Mail p_MailObj)
        {
            if (eGetMail != null)
            {
                eGetMail(p_MailObj);
            }
        }
        private void ConversionObj_OnAttachmentFound(SysMessagingItems.Attachment p_AttachObj)
        {
            if (eGetAttachment != null)
            {
                eGetAttachment(p_AttachObj);
            }
        }
        #endregion

        #region IReader Members

        /// <summary>
        /// Clears the inner stop flag that StopProcess sets, so a stopped reader can scan again;
        /// Scan checks this flag but never clears it.
        /// </summary>
        void IReader.Reset()
        {
            string strFuncName = "Reset";
            try
            {
                m_objNsfReader.m_bStopFlag = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
        }

        /// <summary>
        /// Finds the owning mail's file by its unique ID across all folders, then extracts the
        /// attachment from it. The attachment's item ID must be a MailID, otherwise the cast throws
        /// and null is returned; null is also returned when no folder lists the mail.
        /// </summary>
        TORTEZA.SysMessagingItems.Attachment IReader.GetAttachment(TORTEZA.SysMessagingItems.AttachmentID p_objAttachmentID)
        {
            string strFuncName = "IReader.GetAttachment()";
            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
            string UniqMailId = string.Empty;
            string strEmlPath = string.Empty;
            Conversion objConversion = null;
            try
            {
                MailID objMailId = (MailID)p_objAttachmentID.m_objItemID;
                UniqMailId = objMailId.GetUniqueID();
                strEmlPath = getEmlPathFromMailId(UniqMailId);
                objConversion = new Conversion(m_strNSFFile, m_strEmlFolder);
                if (!string.IsNullOrEmpty(strEmlPath))
                {
                    objAttachment = objConversion.getAttachmentFromID(p_objAttachmentID, strEmlPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            finally
            {
                objConversion = null;
            }
            return objAttachment;
        }

        /// <summary>
        /// <Name>getEmlPathFromMailId</Name>
        /// <Returns>string</Returns>
        /// <Purpose>To find the eml file of a mail in all folders</Purpose>
        /// </summary>
        private string getEmlPathFromMailId(string p_MailID)
        {
            // Searches every folder's MailList and returns the first file name stored for the ID;
            // if one ID appears in two folders, the dictionary's enumeration order decides which
            // wins. It returns an empty string for an empty ID, an empty folder map or no match.
            string strFuncName = "getEmlPathFromMailId()";
            string strEmlPath = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(p_MailID) && m_FolderObjDict != null && m_FolderObjDict.Count != 0)
                {
                    Dictionary<string, string> objMailIdDict = null;
                    foreach (MailItem objMailItem in m_FolderObjDict.Values)
                    {
                        objMailIdDict = objMailItem.MailList;
                        if (objMailIdDict.ContainsKey(p_MailID))
                        {
                            strEmlPath = objMailIdDict[p_MailID];
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return strEmlPath;
        }

        /// <summary>
        /// Resolves and raises each attachment in turn and counts only those actually raised; one
        /// whose mail has no file, whose extraction gives null or that has no subscriber is not
        /// counted. One Conversion serves the whole list, and an exception on any ID ends the loop
        /// with the count reached so far.
        /// </summary>
        uint IReader.GetAttachmentsFromAttachmentIds(TORTEZA.SysMessagingItems.AttachmentID[] p_objAttachmentIds)
        {
            Conversion objConversion = null;
            TORTEZA.SysMessagingItems.Attachment objAttachment = null;
            uint intCount = 0;
            string strFuncName = "IReader.GetAttachmentsFromAttachmentIds()";
            try
            {
                objConversion = new Conversion(m_strNSFFile, m_strEmlFolder);
                foreach (TORTEZA.SysMessagingItems.AttachmentID objAttachmentId in p_objAttachmentIds)
                {
                    MailID objMailId = (MailID)objAttachmentId.m_objItemID;
                    string UniqMailId = objMailId.GetUniqueID();
                    string strEmlPath = getEmlPathFromMailId(UniqMailId);
                    objAttachment = null;
                    if (!string.IsNullOrEmpty(strEmlPath))
                    {
                        objAttachment = objConversion.getAttachmentFromID(objAttachmentId, strEmlPath);
                    }
                    if (eGetAttachment != null && objAttachment != null)
                    {
                        eGetAttachment(objAttachment);
                        intCount++;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return intCount;
        }

        /// <summary>
        /// Works like the IReader2 version but with no filter, no attachment filter and the current
        /// m_Mode. Fast mode reads the folder live and returns 0 whatever it found; advanced mode
        /// replays the stored mails and returns the number raised. Null or unknown folder IDs
        /// return 0.
        /// </summary>
        uint IReader.GetFolderItems(TORTEZA.SysMessagingItems.FolderID p_objFolderID)
        {
            string strFuncName = "IReader.GetFolderItems()";
            uint uiCount = 0;
            try
            {
                if (p_objFolderID != null)
                {
                    string strId = p_objFolderID.m_strFolderID;
                    if (m_FolderObjDict.ContainsKey(strId))
                    {
                        MailItem objMailItem = m_FolderObjDict[strId];
                        Folder objfolder = objMailItem.FolderObj;
                        string strFolderPath = objfolder.m_folderPath;
                        Dictionary<string, MailItem> objFolderObjDict = new Dictionary<string, MailItem>();
                        if (!m_IsAdvancedScan)
                        {
                            m_objNsfReader.GetFolderItems(p_objFolderID, null, m_Mode, m_objNotesReader, strFolderPath, ref objFolderObjDict, null);
                        }
                        else
                        {
                            uiCount = convertToMail(p_objFolderID, (GetParams)null);
                        }
                        objFolderObjDict = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            finally
            {
                p_objFolderID = null;
            }
            return uiCount;
        }

        /// <summary>
        /// <Name>GetReaderGuid</Name>
        /// <Returns>System.Guid</Returns>
        /// <Purpose>To get the current reader GUID</Purpose>
        /// </summary>
        public System.Guid GetReaderGuid()
        {
           return m_objGuid;
        }

        /// <summary>
        /// Raises again the mailbox made by RaiseMailBox or restored by DeSerialize. It returns 1
        /// in every case, even with no mailbox or no subscriber.
        /// </summary>
        uint IReader.GetAllMailBoxes()
        {
            string strFuncName = "IReader.GetAllMailBoxes()";
            try
            {
                if (m_MailBoxObj != null)
                {
                    if (eGetMailbox != null)
                    {
                        eGetMailbox(m_MailBoxObj);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return 1;
        }
        /// <summary>
        /// Raises each stored folder again from m_FolderObjDict without opening the NSF file, so it
        /// also works after DeSerialize. The count returned is the number stored, whether or not
        /// anyone listens.
        /// </summary>
        uint IReader.GetAllFolders(TORTEZA.SysMessagingItems.MailboxID p_objMailBoxId)
        {
            int iCounter=0;
            string strFuncName = "IReader.GetAllFolders";
            try
            {
               
                if (m_FolderObjDict.Count != 0)
                {
                    iCounter = m_FolderObjDict.Values.Count;
                    foreach (MailItem objItem in m_FolderObjDict.Values)
                    {
                        Folder objFolder = objItem.FolderObj;
                        if (eGetFolder != null)
                        {
                            eGetFolder(objFolder);
                        }
                    }
                }

            }
                catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME,strFuncName , ex);
            }
            return (uint)iCounter;
        }
        string IReader.GetReaderSubType()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Works like the IReader2 version but with no attachment filter. When the folder or mail
        /// is unknown, the error is logged and null is returned.
        /// </summary>
        TORTEZA.SysMessagingItems.Mail IReader.GetMail(TORTEZA.SysMessagingItems.MailID p_objMailId)
        {
            string strFuncName = "IReader.GetMail()";
            TORTEZA.SysMessagingItems.Mail objMail = null;

            string UniqMailId = string.Empty;
            string strMailId = string.Empty;
            string strFolderId = string.Empty;
            try
            {
                string strUniqFolderId = string.Empty;

                UniqMailId = p_objMailId.GetUniqueID();
                strFolderId = p_objMailId.m_objFolderID.m_strFolderID;
                strMailId = p_objMailId.m_strMailID;
                objMail = convertToMail(UniqMailId, strFolderId,null);
                objMail.m_objMail_ID = MailID.GetMailIDObject(UniqMailId);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return objMail;
        }

        /// <summary>
        /// Converts each mail and raises the ones found through eGetMail, skipping IDs that resolve
        /// to nothing. It returns the number of IDs passed in, not the number raised: 5 IDs with 2
        /// unknown return 5 and raise 3.
        /// </summary>
        uint IReader.GetMailList(TORTEZA.SysMessagingItems.MailID[] p_objMailId)
        {
            string strFuncName = "IReader.GetMailList()";
            string UniqMailId = string.Empty;
            string strFolderId = string.Empty;
            TORTEZA.SysMessagingItems.Mail objMail = null;
            int iTempcount = 0;
            try
            {
                iTempcount= p_objMailId.Length;
                        
 
                foreach (MailID objMailId in p_objMailId)
                {
                    strFolderId = objMailId.m_objFolderID.m_strFolderID;
                    UniqMailId = objMailId.GetUniqueID();
                    objMail = convertToMail(UniqMailId, strFolderId,null);
                    if (objMail == null)
                    {
                        continue;
                    }
                    objMail.m_objMail_ID = MailID.GetMailIDObject(UniqMailId);
                    if (eGetMail != null)
                    {
                        eGetMail(objMail);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return (uint)iTempcount;
        }        

#endregion

        #region IReader2 Members


        /// <summary>
        /// Asks the inner reader for the appointment by ID, with flag false and the mode from the
        /// params. A null params object throws, and the error is logged before null is returned.
        /// </summary>
        TORTEZA.SysMessagingItems.AppointmentItem IReader2.GetCalendar(GetParams p_objParams, AppointmentID p_objCalendarID)
        {
            string strFuncName = "IReader2.GetCalendar()";
            TORTEZA.SysMessagingItems.AppointmentItem appCalenderItem = null;
            try
            {
                Mode enMode = p_objParams.EnumMode;
                appCalenderItem = m_objNsfReader.GetCalendarFromID(p_objCalendarID, false,enMode);
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return appCalenderItem;
        }

        /// <summary>
        /// Asks the inner reader for each ID with flag true and keeps none of the returned items.
        /// It returns the array length, even when an exception ends the loop early.
        /// </summary>
        uint IReader2.GetCalendarList(GetParams p_objParams, AppointmentID[] p_objCalendarIDs)
        {
            string strFuncName = "IReader2.GetCalendarList()";
            try
            {
                Mode enMode = p_objParams.EnumMode;
                foreach (TORTEZA.SysMessagingItems.AppointmentID obj in p_objCalendarIDs)
                {
                    m_objNsfReader.GetCalendarFromID(obj, true,enMode);
                }
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return (uint)p_objCalendarIDs.Length;
        }

        /// <summary>
        /// Asks the inner reader for the contact by ID, with flag true and the mode from the
        /// params; any error is logged and gives null.
        /// </summary>
        TORTEZA.SysMessagingItems.ContactItem IReader2.GetContact(GetParams p_objParams, ContactID p_objContactID)
        {
            string strFuncName = "IReader2.GetContact()";
            TORTEZA.SysMessagingItems.ContactItem objContact = null;
            try
            {
                 Mode enMode = p_objParams.EnumMode;
                objContact=m_objNsfReader.GetContactFromID(p_objContactID, true,enMode);
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return objContact;
        }

        /// <summary>
        /// Same pattern as the calendar list: one lookup per ID with flag true, returning the input
        /// length.
        /// </summary>
        uint IReader2.GetContactList(GetParams p_objParams, ContactID[] p_objContactIDs)
        {
            string strFuncName = "IReader2.GetContactList()";
            try
            {
                 Mode enMode = p_objParams.EnumMode;
                foreach (TORTEZA.SysMessagingItems.ContactID obj in p_objContactIDs)
                {
                    m_objNsfReader.GetContactFromID(obj, true,enMode);
                }
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return (uint)p_objContactIDs.Length;
        }

        /// <summary>
        /// Journal lookups take no mode. The entry is fetched by ID with flag false, and errors
        /// give null.
        /// </summary>
        TORTEZA.SysMessagingItems.JournalItem IReader2.GetJournal(GetParams p_objParams, JournalID p_objJournalID)
        {
            string strFuncName = "IReader2.GetJournal()";
            TORTEZA.SysMessagingItems.JournalItem objJournalItem = null;
            try
            {
                 objJournalItem =m_objNsfReader.GetJournalFromID(p_objJournalID, false);
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return objJournalItem;
        }
       
        /// <summary>
        /// One lookup per ID with flag true; it returns the input length even after an error.
        /// </summary>
        uint IReader2.GetJournalList(GetParams p_objParams, JournalID[] p_objJournalIDs)
        {
            string strFuncName = "IReader2.GetJournalList()";
            try
            {
                foreach (TORTEZA.SysMessagingItems.JournalID obj in p_objJournalIDs)
                {
                    m_objNsfReader.GetJournalFromID(obj, true);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return (uint)p_objJournalIDs.Length;
        }

        TORTEZA.SysMessagingItems.NoteItem IReader2.GetNote(GetParams p_objParams, NoteID p_objNoteID)
        {
            throw new Exception("The method or operation is not implemented.");
        }
     
        uint IReader2.GetNoteList(GetParams p_objParams, NoteID[] p_objNotesIDs)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    
        /// <summary>
        /// Fetches the task by ID with flag false; errors are logged and give null.
        /// </summary>
        TORTEZA.SysMessagingItems.TaskItem IReader2.GetTask(GetParams p_objParams, TaskID p_objTaskID)
        {
            string strFuncName = "IReader2.GetTask()";
            TORTEZA.SysMessagingItems.TaskItem objTaskItem = null;
            try
            {
                  objTaskItem=m_objNsfReader.GetTaskFromID(p_objTaskID, false);
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return objTaskItem;
        }

        /// <summary>
        /// One lookup per ID with flag true; the count returned is the input length.
        /// </summary>
        uint IReader2.GetTaskList(GetParams p_objParams, TaskID[] p_objTaskIDs)
        {
            string strFuncName = "IReader2.GetTaskList()";
            try
            {
                foreach (TORTEZA.SysMessagingItems.TaskID obj in p_objTaskIDs)
                {
                    m_objNsfReader.GetTaskFromID(obj, true);
                }
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            return  (uint)p_objTaskIDs.Length;
        }

        #endregion



        #region IReader Members


        /// <summary>
        /// Starts from the all-types filter, optionally switches to a decrypted copy, raises the
        /// mailbox and lists the folders; an advanced scan then reads every folder's items into
        /// m_FolderObjDict. A fast scan returns the result of getNSFFolders, which is true unless
        /// the folder map was null. An advanced scan returns the inner reader's m_bIsScanStopped
        /// after the loop. The finally block closes the inner reader's session on every path.
        /// </summary>
        bool IReader.Scan(ScanParams p_objScanParams)
        {
            string strFuncName = "IReader.Scan()";
            bool bStopFlag = false;
            MailboxID objMailBoxID = null;
            m_objLogFile.LogError(CLASS_NAME,strFuncName, "in scan");
            Filter objFilter = null;
            AttachFilterOptions objAttachFilter = null;
            try
            {
                if (p_objScanParams != null)
                {
                    objFilter = SetFilter(null);
                }
                m_objLogFile.LogError(CLASS_NAME, strFuncName, "after set filters");
                // Encryption removal is requested through ObjectFilter.bIsEncryption and uses an
                // empty password. It runs before the mailbox and folders are read, so both come
                // from the copy when one was made.
                if (p_objScanParams.m_objGetParams != null && p_objScanParams.m_objGetParams.ObjectFilter != null)
                {
                    if (p_objScanParams.m_objGetParams.ObjectFilter.bIsEncryption == true)
                    {
                        RemoveEncryption(m_strNSFFile, "");
                    }
                }
                m_objLogFile.LogError(CLASS_NAME, strFuncName, "Encryption");
                string strMailboxGuid = this.GetReaderGuid().ToString();
                // The mailbox ID joins the reader Guid with the hash code of the NSF path string;
                // the mailbox's display name is the file name, such as mail.nsf.
                objMailBoxID = new MailboxID(strMailboxGuid, Convert.ToString(m_strNSFFile.GetHashCode()));
                RaiseMailBox(objMailBoxID);
                // The folder listing's result becomes the return value of a fast scan.
                bStopFlag = this.getNSFFolders(objMailBoxID, Path.GetFileName(m_strNSFFile));
                m_objNsfReader.m_MailBoxName = Path.GetFileName(m_strNSFFile);
                // Only an advanced scan reads items here; a fast scan stops after the folder list
                // and leaves item reading to GetFolderItems.
                if (p_objScanParams.m_objScanType == ScanType.Advanced)
                {
                    ReadSystemTimeZones();
                    m_IsAdvancedScan = true;
                    m_objNsfReader.m_CurrentItemCount = 0;
                    // For each folder, the loop stops if StopProcess was called. Otherwise it
                    // makes sure the options carry item types, builds the Filter, and lets the
                    // inner reader fill m_FolderObjDict for folders that the trash and sent
                    // exclusions keep. Without GetParams nothing is read, and an error is logged
                    // for each folder.
                    foreach (string strKey in m_FolderDict.Keys)
                    {
                        Dictionary<string, string> mailIDDic = new Dictionary<string, string>();
                        // A stop request clears m_bIsScanStopped and leaves the loop, so an
                        // advanced scan stopped this way returns false.
                        if (m_objNsfReader.m_bStopFlag)
                        {
                            m_objNsfReader.m_bIsScanStopped = false;
                            break;
                        }
                        if (p_objScanParams.m_objGetParams != null)
                        {
                            if (p_objScanParams.m_objGetParams != null)
                            {
                                objAttachFilter = p_objScanParams.m_objGetParams.AttachFilter;
                                // Missing options are created with just the scan's item-type list,
                                // and options that lack only the type list get it filled in.
                                // Either way, SetFilter then sees a non-null ObjChkItemType.
                                if (p_objScanParams.m_objGetParams == null || p_objScanParams.m_objGetParams.ObjectFilter == null)
                                {
                                    if (p_objScanParams.m_objGetParams == null)
                                    {
                                        p_objScanParams.m_objGetParams = new GetParams();
                                    }
                                    p_objScanParams.m_objGetParams.ObjectFilter = new FilterOption();
                                    p_objScanParams.m_objGetParams.ObjectFilter.ObjChkItemType = p_objScanParams.m_ObjScanObjectList;

                                }
                                else if (p_objScanParams.m_objGetParams.ObjectFilter.ObjChkItemType == null)
                                {
                                    p_objScanParams.m_objGetParams.ObjectFilter.ObjChkItemType = p_objScanParams.m_ObjScanObjectList;
                                }
                                
                                objFilter = SetFilter(p_objScanParams.m_objGetParams.ObjectFilter);
                         
                            }
                            m_Mode = p_objScanParams.m_objMode;
                            if (objFilter != null)
                            {
                                // Here the raw key, such as Projects\Alpha, is passed as the
                                // folder path, unlike GetFolderItems, which passes the built
                                // \\mailbox\...\ path. Items land in m_FolderObjDict by ref, where
                                // the later Get calls find them.
                                FolderID objfolderID = (FolderID)m_FolderDict[strKey];
                                string strFolderID = objfolderID.m_strFolderID;
                                if (objfolderID != null)
                                {
                                    if (!IsFolderExclude(objFilter, objfolderID))
                                    {
                                            string strFolderPath = strKey;
                                            m_objNsfReader.GetFolderItems(objfolderID, objFilter, m_Mode, m_objNotesReader, strFolderPath,ref m_FolderObjDict,objAttachFilter);
                                    }
                                }
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, strFuncName, "Filter object is null");
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, strFuncName, "getparams  object is null");
                        }
                      

                    }
                    // Whatever the inner reader left in m_bIsScanStopped becomes the advanced
                    // result; false returns at once and skips the second time-zone read.
                    bStopFlag = m_objNsfReader.m_bIsScanStopped;
                }
                if (!bStopFlag)
                {
                    return bStopFlag;
                } 
                // Time zones are read here only for a fast scan; the advanced path already read
                // them before its loop.
                if (!m_IsAdvancedScan)
                {
                    ReadSystemTimeZones();
                } 

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            finally
            {
                m_objNsfReader.CloseSession();
            }
            
            return bStopFlag;
        }

        /// <summary>
        /// A folder is excluded only when its ID string is exactly ($Trash) with deleted items
        /// excluded, or exactly ($Sent) with sent items excluded. Any other ID, or a null filter,
        /// gives false.
        /// </summary>
        private bool IsFolderExclude(Filter p_objFilter, FolderID p_objFolderId)
        {
            string strFuncName = "IsFolderExclude";
            bool blnIsfolderExclude = false;
            try
            {
                if (p_objFilter.bExcludeDelItem)
                {
                    if (p_objFolderId.m_strFolderID == "($Trash)")
                    {
                        blnIsfolderExclude = true;
                    }
                }
                if (p_objFilter.bExcludeSentItem)
                {
                    if (p_objFolderId.m_strFolderID == "($Sent)")
                    {
                        blnIsfolderExclude = true;
                    }
                }

            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
            finally
            {
                strFuncName = null;
                p_objFilter = null;
            }
            return blnIsfolderExclude;
        }

        /// <summary>
        /// Builds the Mailbox named after the NSF file name and keeps it for GetAllMailBoxes and
        /// Serialize, then raises it if anyone listens.
        /// </summary>
        internal void RaiseMailBox(MailboxID p_objMailBoxID)
        {
            string strFuncName = "RaiseMailBox";
            try
            {
                m_MailBoxObj = new Mailbox(p_objMailBoxID, Path.GetFileName(m_strNSFFile));
                if (this.eGetMailbox != null)
                {
                    this.eGetMailbox(m_MailBoxObj);
                }
            }
            catch (Exception ex)
            {
            	m_objLogFile.LogError(CLASS_NAME,strFuncName,ex);
            }
        }

        /// <summary>
        /// Writes six values in a fixed order: the advanced-scan flag, the Guid, the Mailbox,
        /// m_FolderObjDict, the NSF path and the output folder path. DeSerialize reads them back in
        /// the same order, so the two must change together. m_FolderDict, m_strDestPath and m_Mode
        /// are not written. An existing file is overwritten, errors are logged and give false, and
        /// the stream is closed on every path.
        /// </summary>
        bool IReader.Serialize(string p_strSerialiseFilePath)
        {
            string strFuncName = "IReader.Scan()";
            if (string.IsNullOrEmpty(p_strSerialiseFilePath))
            {
                return false;
            }
            Stream objSourceStream = null;
            try
            {
                objSourceStream = File.Open(p_strSerialiseFilePath, FileMode.Create);
                BinaryFormatter objBinFormatter = new BinaryFormatter();
                objBinFormatter.Serialize(objSourceStream, m_IsAdvancedScan);
                objBinFormatter.Serialize(objSourceStream, m_objGuid);
                objBinFormatter.Serialize(objSourceStream, m_MailBoxObj);
                objBinFormatter.Serialize(objSourceStream, m_FolderObjDict);
                objBinFormatter.Serialize(objSourceStream, m_strNSFFile);
                objBinFormatter.Serialize(objSourceStream, m_strEmlFolder);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
                return false;
            }
            finally
            {
                if (objSourceStream != null)
                {
                    objSourceStream.Close();
                }
            }
        }

        /// <summary>
        /// Clears the restored fields first, so after a failure the mailbox, folder items and both
        /// paths are null instead of holding their earlier values. It then reads the six values in
        /// the order Serialize wrote them. A missing file, a value of the wrong type in a slot, or
        /// a type outside the binder's list throws, and the method returns false.
        /// </summary>
        public bool DeSerialize(string p_strDeSerialiseFilePath)
        {
            string strFuncName = "IReader.Scan()";
            if (string.IsNullOrEmpty(p_strDeSerialiseFilePath))
            {
                return false;
            }
            Stream objSourceStream = null;
            try
            {
                m_MailBoxObj = null;
                m_FolderObjDict = null;
                m_strNSFFile = null;
                m_strEmlFolder = null;
                objSourceStream = File.Open(p_strDeSerialiseFilePath, FileMode.Open);
                BinaryFormatter objBinFormatter = new BinaryFormatter();
                // Only the types Serialize saves: the scan flag, the Guid, the Mailbox and the folder items, with
                // the types of their fields.
                objBinFormatter.Binder = new CommonUtility.TypeListBinder(typeof(bool), typeof(Guid), typeof(Mailbox), typeof(MailboxID),
                    typeof(Dictionary<string, MailItem>), typeof(KeyValuePair<string, MailItem>), typeof(KeyValuePair<string, MailItem>[]), typeof(MailItem),
                    typeof(Dictionary<string, string>), typeof(KeyValuePair<string, string>), typeof(KeyValuePair<string, string>[]),
                    EqualityComparer<string>.Default.GetType(), typeof(Folder), typeof(FolderID), typeof(FolderType));
                m_IsAdvancedScan = (bool)objBinFormatter.Deserialize(objSourceStream);
                m_objGuid = (Guid)objBinFormatter.Deserialize(objSourceStream);
                m_MailBoxObj = (Mailbox)objBinFormatter.Deserialize(objSourceStream);
                m_FolderObjDict = (Dictionary<string, MailItem>)objBinFormatter.Deserialize(objSourceStream);
                m_strNSFFile = (string)objBinFormatter.Deserialize(objSourceStream);
                m_strEmlFolder = (string)objBinFormatter.Deserialize(objSourceStream);
                return true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
                return false;
            }
            finally
            {
                if (objSourceStream != null)
                {
                    objSourceStream.Close();
                }
            }
        }

        /// <summary>
        /// Stop the scan process.
        /// </summary>
        /// <returns></returns>
        bool IReader.StopProcess()
        {
            // Only sets the inner stop flag and always returns true; Scan's advanced loop checks
            // the flag before each folder, and Reset clears it.
            string strFuncName = "StopProcess()";

            try
            {
                m_objNsfReader.m_bStopFlag = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFuncName, ex);
            }
            return true;
        }

        #endregion 

        #region IReader Members

        /// <summary>
        /// Setting this changes the mailbox ID of the next Scan and the value Serialize saves, but
        /// not the Guid the inner reader was built with.
        /// </summary>
        System.Guid IReader.m_ReaderGuid
        {
            get
            {
                return m_objGuid;
            }
            set
            {
                m_objGuid = value;
            }
        }

        /// <summary>
        /// Backed by m_strDestPath. Conversions and Serialize use m_strEmlFolder, not this value.
        /// </summary>
        string IReader.m_strDestFolderPath
        {
            get
            {
                return this.m_strDestPath;
            }
            set
            {
                m_strDestPath = value;
            }
        }

        /// <summary>
        /// Setting this changes the path used by Scan, the conversions and Serialize, but not the
        /// file that the already built inner reader and notes reader opened.
        /// </summary>
        string IReader.m_strSrcFilePath
        {
            get
            {
                return m_strNSFFile;
            }
            set
            {
                m_strNSFFile = value;
            }
        }

        #endregion

        public uint GetDistributionItemsList(GetParams p_objGetParams, DistributionListID[] p_objMailId)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DistListItem GetDistributionList(GetParams p_objGetParams, DistributionListID p_objDistributionListID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public event DistributionListFound eventDistListFound;
    }
    
}

/*
 * Runs one service instance's mail-evidence work through a manager object: it registers source
 * files in a case database, scans a source with a reader the manager creates, records what the
 * reader reports, and runs keyword searches on the thread pool. A scan goes through
 * AddFileDetailsToSourceFileTable for the source's key and then Scan. During Scan the manager's
 * mailbox, folder and mail events reach the handlers here, which fill per-folder tallies that
 * UpdateFolderCountInDB writes later. Progress on the source-file row uses 0–70 for the scan and
 * 70–100 for StartSearch. The handlers read the case ID and source MD5 fields, so those must be
 * set first, and database writes share objLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data;
using System.IO;
using System.Xml;
using System.Reflection;
using Logger;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using SQLITE_OPERATOR = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;


using System.Security.Cryptography;
using CommonUtility;

using MailExaminerManager;

namespace VelmeNia
{
    /// <summary>
    /// One instance carries the state of the source file in progress: the case ID and source MD5
    /// set through the properties, the running counters raised by the mail handler, and the keyword
    /// table read by the search threads. These are plain fields, so two scans sharing one instance
    /// would mix their counts and row keys.
    /// </summary>
    class Methods
    {
        const string CLASS_NAME = "Methods";
        /// <summary>
        /// Every database, reader and search call goes through this object. Only the parameterless
        /// constructor subscribes to its events, so only instances built that way receive mailbox,
        /// folder, mail and progress callbacks.
        /// </summary>
        MailExaminerManager.MailExaminerManager m_objManager;
        /// <summary>
        /// Used for every log line, plain progress messages included, and in each catch block. Most
        /// methods here log a failure and return their default value instead of throwing.
        /// </summary>
        Logger.ExceptionLogger m_objLogFile;

        /// <summary>
        /// Holds an empty string from construction. AddFileDetailsToSourceFileTable and GetDllName
        /// each take their own ReaderName parameter, which hides this field inside them.
        /// </summary>
        internal string ReaderName;
        /// <summary>
        /// Keys are the unique folder IDs and unique mailbox IDs taken from each mail, and each
        /// value is the number of mails seen under that key. The mail handler increments them and
        /// UpdateFolderCountInDB writes them to the ItemCount columns.
        /// </summary>
        internal Dictionary<string, int> FolderItemCount;
        /// <summary>
        /// Maps an XML file path to a List&lt;string&gt; of the file paths it lists. RemoveXmlEntry
        /// casts each value to List&lt;string&gt;, so any other value type stored here makes that
        /// cast throw.
        /// </summary>
        internal Hashtable XmlWithContent;
        /// <summary>
        /// Maps KeywordId to keyword text. GetAllKeywordsFromDB replaces it, StartSearch queues one
        /// search per key, and each search thread looks up its text here and uses the key count as
        /// its progress denominator.
        /// </summary>
        internal Hashtable KeywordList;
        /// <summary>
        /// Incremented once per mail by the mail handler and written to the source row's MailCount
        /// in batches. This value, not TotalMailCount, is what reaches the database.
        /// </summary>
        internal int TotalFileItemCount;
        /// <summary>
        /// Also incremented once per mail. Its only use here is to request a collection through
        /// Gc_Handler on every tenth mail.
        /// </summary>
        internal int TotalMailCount;
        /// <summary>
        /// Scan progress is scaled into the range from 0 to this value, and keyword progress starts
        /// from it. It is set together with Search_Percentage_30 so that the two add up to 100.
        /// </summary>
        internal int Percentage_70;
        internal int Search_Percentage_30;
        /// <summary>
        /// Counts mails since the last MailCount write. The mail handler writes the count and
        /// resets this to 0 once it passes 100.
        /// </summary>
        internal int UpdateMailCount;

        /// <summary>
        /// Holds the case ID as a string despite its prefix. The CurrentCaseID setter keeps it in
        /// step with the manager's copy, and the handlers tag every row with it.
        /// </summary>
        string m_intCaseID;
        string m_strSrcFileMD5;
        string m_strSrcFilePath;
        /// <summary>
        /// Name of the subfolder under the destination path that Scan uses for .nsf sources.
        /// Path.Combine throws when it is null, so it must be set before an .nsf scan; otherwise
        /// Scan logs the error and returns an empty GUID.
        /// </summary>
        public string NsfTempFolderPath;

        /// <summary>
        /// Created unset. Scan blocks on it after a deep scan, and only the indexing handler sets
        /// it.
        /// </summary>
        private ManualResetEvent WaitForIndexCompletion;
        /// <summary>
        /// Passed to SaveMD5ToDB for each mail and to SaveAllMD5Values for the batch save; it is
        /// set through IsCalculateDuplicate.
        /// </summary>
        bool m_IsCalculateDup;
        bool m_RemoveDuplicates;
        /// <summary>
        /// Stays off until Scan starts a scan; the mail handler reads it once for each attachment.
        /// </summary>
        bool m_IsAttachmentFilter = false;
        bool m_PerformGlobalSearchOnSingleConcatenatedField = false;
        public string E01FolderPath;

        /// <summary>
        /// Serialises database writes. Both UpdateRecord wrappers, the per-mail MD5 saves, the
        /// batch save, the source-row insert and the reader-architecture inserts all lock it.
        /// </summary>
        object objLock = new object();
        /// <summary>
        /// Created in both constructors and recreated by the mail handler if it is null. Its only
        /// use is to request a collection on every tenth mail.
        /// </summary>
        private GCHandler Gc_Handler = null;

        /// <summary>
        /// Number of queued keyword searches that have not yet finished. It changes only through
        /// Interlocked, so the thread-pool workers and StartSearch all see one consistent count.
        /// </summary>
        public int ThreadCounter;
        /// <summary>
        /// Replaced with a new unset event at each StartSearch. The worker whose decrement brings
        /// the counter to zero sets it.
        /// </summary>
        public ManualResetEvent ThreadEvent;
        /// <summary>
        /// Taken only around each keyword thread's KEYWORD_INFO update.
        /// </summary>
        object oLock = new object();

        /// <summary>
        /// Its signature matches WaitCallback, so StartSearch can wrap keywordSearchThread in it
        /// and queue it on the thread pool.
        /// </summary>
        public delegate void Searchdel(object param);

        #region Checking for Special Chars

        /// <summary>
        /// Checks for a double quote, '&lt;' or '&gt;' and stops at the first one found: "a&lt;b"
        /// gives true and "abc" gives false. Null or empty input gives false without any check, and
        /// a failure inside is logged and reported as false.
        /// </summary>
        internal bool CheckIfInvalidCharsArePresent(string str)
        {
            bool IsInvalidds = false;
            string[] invalidarray;
            try
            {
                invalidarray = new string[] { @"""", "<", ">" };
                if (!string.IsNullOrEmpty(str))
                {
                    for (int i = 0; i < invalidarray.Length; i++)
                    {
                        if (invalidarray[i] != null)
                        {
                            string strval = Convert.ToString(invalidarray[i]);
                            if (str.Contains(strval))
                            {
                                IsInvalidds = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                this.m_objLogFile.LogError(CLASS_NAME, "CheckIfInvalidCharsArePresent", ex);
            }
            return IsInvalidds;
        }
        #endregion

        #region Case Related Methods

        ///<summary>
        /// Checks whether the case exists in DB.
        /// </summary>
        internal bool CreateCase(string p_CaseName, string CurrentCaseID)
        {
            // Nothing is written here. The result is true only when CaseDetails has at least one
            // row for CurrentCaseID; a refused name, a result with no tables and any exception all
            // leave it false.
            string strCommon = "CreateCase";
            bool IsCreated = false;
            DataSet ds = null;
            try
            {
                bool isInCaseName = false;

                if (!string.IsNullOrEmpty(p_CaseName))
                {
                    // Names containing a double quote or angle bracket are refused, likely because
                    // they would break XML or markup built from the name.
                    isInCaseName = this.CheckIfInvalidCharsArePresent(p_CaseName);

                    if (isInCaseName == true)
                    {
                        // The invalid-name message and the name go to the log, and false is
                        // returned as though the case were absent.
                        this.m_objLogFile.LogError(CLASS_NAME, strCommon, MessageClass.ErrMsg_InvalidCharsInCaseName + " CaseName:" + p_CaseName);

                        return IsCreated;
                    }

                    // CurrentCaseID becomes the filter value exactly as given, so a null or empty
                    // ID still reaches the query.
                    Filter objNameFilter = GetFilter("CaseID", SQLITE_OPERATOR.EQUAL, CurrentCaseID);
                    Filter[] objNameFilt = { objNameFilter };
                    // The check is by CaseID only; the name serves only for the character test. An
                    // empty name returns false without touching the DB.
                    ds = GetRecordsFromDB(string.Empty, "", TableType.CaseDetails, objNameFilt);
                    if (ds != null && ds.Tables.Count > 0)
                    {
                        DataTable dt = ds.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            IsCreated = true;
                        }
                        else
                        {
                            IsCreated = false;
                        }
                    }
                    else
                        IsCreated = false;
                }
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                p_CaseName = null;
                strCommon = null;
                ds = null;
            }
            return IsCreated;
        }

        #endregion

        #region Reader,Filters and Folders

        internal void AssignAppStoragePath_DB(string AppStoragePath)
        {
            string strCommon = "AssignAppStoragePath_DB";
            try
            {
                // Hands the storage path to the manager's InitialiseCase. A failure is only
                // logged, so a caller cannot tell that the case database was not set up.
                m_objManager.InitialiseCase(AppStoragePath);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                strCommon = null;
            }
        }


        internal void InitialiseReaderDB(string p_strFileName)
        {
            string strCommon = "InitialiseReaderDB";
            try
            {
                // Scan calls this with a path built from the reader GUID and an MD5 of the source
                // name. It does so before it updates or clears any rows for the source. Failures
                // are only logged.
                m_objManager.InitialiseReader(p_strFileName);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                strCommon = null;
            }
        }

        /// <summary>
        /// The input is hashed as UTF-8, so every character of it takes part in the hash. Output is
        /// 32 upper-case hex characters.
        /// </summary>
        internal string createMD5Hash(string input)
        {
            // The builder is created outside the try, so when hashing fails the result is an empty
            // string rather than null.
            StringBuilder sb = new StringBuilder();
            try
            {
                MD5 md5 = System.Security.Cryptography.MD5.Create();
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                byte[] hash = md5.ComputeHash(inputBytes);

               
                for (int i = 0; i < hash.Length; i++)
                {
                    // Each of the 16 hash bytes becomes two upper-case hex digits; for example,
                    // byte 10 gives "0A" and byte 255 gives "FF".
                    sb.Append(hash[i].ToString("X2"));
                }
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "createMD5Hash", ex);
            }
            return sb.ToString();
        }

        /// <summary>
        /// To log an event in DB.
        /// </summary>
        internal void AddLog(string p_CaseID, string p_strDescription, Table_Column.EventLabel p_objLabel)
        {
            string strCommon = "AddLog";
            try
            {
                // Forwards to the manager's LogInfoInDB with label and text in its order and both
                // trailing flags false. Scan makes the same call for its start message.
                m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, false, false);              
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                strCommon = null;
            }
        }



        /// <summary>
        /// To Update Mail Count In DB.
        /// </summary>
        internal void UpdateMailCountInDB(int TotalMailCount,string p_ReaderMD5,string p_iCaseId)
        {
            string strCommon = "UpdateMailCountInDB";
            string[] fields = null;
            string[] data = null;
            try
            {
                // A single column, MailCount, is set to the number as text on the
                // SOURCE_FILES_DETAILS row whose MD5Value equals p_ReaderMD5. The manager is
                // called directly rather than through this class's UpdateRecord, so objLock is not
                // taken.
                fields = (new string[] { "MailCount" });
                data = (new string[] { Convert.ToString(TotalMailCount) });

                this.m_objManager.UpdateRecord("", p_iCaseId, TableType.SOURCE_FILES_DETAILS, fields, data, "MD5Value", p_ReaderMD5);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                strCommon = null;
            }
        }


        /// <summary>
        /// This function is used for update MD5 values of dedup mails.
        /// </summary>
        /// <param name="p_ReaderMD5"></param>
        /// <param name="CaseID"></param>
        /// <returns></returns>
        internal bool UpdateDeDupDtatus(string p_ReaderMD5, string CaseID)
        {
            string strCommon = "UpdateDeDupDtatus";
            bool IsUpdated = false;
            try
            {
                // All the work happens in the manager's UpdateMD5Status for the given reader MD5
                // and case.
                this.m_objManager.UpdateMD5Status(p_ReaderMD5, CaseID);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                strCommon = null;
            }
            return IsUpdated;
        }

        internal string InitialiseCaseDBPath(string p_intCurrentID)
        {
            string strCommon = "InitialiseCaseDBPath";
            string casepath = string.Empty;
            try
            {
                // Returns the manager's database path for the case, or an empty string when the
                // call throws.
                casepath = m_objManager.GetCaseDBPath(p_intCurrentID);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            return casepath;
        }


        /// <summary>
        /// Before scanning, removes all entries of the given source file.
        /// </summary>
        internal bool RemoveEntrieOfFileBeforeScan(string p_ReaderMD5, string p_iCaseId, string p_ReaderMd5)
        {
            // Tables are cleared in this order: mail details, recipients, attachments, folders,
            // mailboxes. IsRemoved is overwritten by each call, so the returned value is the
            // result of the mailbox delete. Scan passes the source's MD5 for both MD5 parameters.
            string strCommon = "RemoveEntrieOfFileBeforeScan";
            bool IsRemoved = false;
            Filter[] filter = null;
            try
            {
                //Removing MailDetails from DB
                IsRemoved = this.m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.MAIL_DETAILS, filter);


                //Removing MailReceipient from DB
                filter = new Filter[] { new Filter("ReaderMD5", SQLITE_OPERATOR.EQUAL, p_ReaderMd5) };
                // Recipient rows are found by their ReaderMD5 column under an empty reader key,
                // while the other tables are addressed through p_ReaderMD5 as the reader key. The
                // same filter is then passed on unchanged to the attachment delete.
                IsRemoved = this.m_objManager.DeleteRecords(string.Empty, p_iCaseId, TableType.MAIL_RECEIPIENT_INFO, filter);

                //Removing AttachList from DB
                IsRemoved = this.m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.ATTACHMENT_INFO, filter);

                //Removing MailFolders from DB
                IsRemoved = this.m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.MAIL_FOLDERS_INFO, null);

                //Removing MailBoxes from DB
                IsRemoved = this.m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.MAILBOX_INFO, null);

            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }

            return IsRemoved;
        }



        /// <summary>
        /// To get CaseDetails from DB .
        /// </summary>
        internal TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.CaseTabValue GetCaseDetails(string p_CaseName,int CaseID)
        {
            string strCommon = "GetCaseDetails";
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.CaseTabValue objCaseTabvalue = null;
            try
            {
                // Nothing is read from the database. A new value gets the given name, the open
                // status, and the current local time as both creation and modification time,
                // formatted by the current culture.
                objCaseTabvalue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.CaseTabValue();
                objCaseTabvalue.CaseName = p_CaseName;
                objCaseTabvalue.CaseCreationDate = System.DateTime.Now.ToString();
                objCaseTabvalue.LastModifiedDate = System.DateTime.Now.ToString();
                objCaseTabvalue.CaseStatus = Convert.ToString(MessageClass.CASE_STATUS_OPEN);
            }
            catch(Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
          
            return objCaseTabvalue;
        }


        /// <summary>
        /// Creates the application level search instance.
        /// </summary>
        internal void CreateSearchInstance(string p_dllPath, string p_AppdestinationPath)
        {
            // Has no try block, so unlike most methods here a failure in the manager reaches the
            // caller.
            this.m_objManager.CreateSearchInstance(MailXaminerCommonUtility.SearchInstanceType.AppLevel, p_dllPath, p_AppdestinationPath);
        }

       

        #endregion

        #region Properties

        /// <summary>
        /// For get and set the CaseID.
        /// <param name="p_intCaseId"></param>
        /// </summary>
        public string CurrentCaseID
        {
            get
            {
                return this.m_intCaseID;
            }
            set
            {
                this.m_intCaseID = value;
                // The ID is pushed into the manager too, so both sides keep the same case.
                this.m_objManager.CaseId = value;
            }
        }

        /// <summary>
        /// For get and set the Source_FileMD5.
        /// <param name="p_strSrcFileMD5"></param>
        /// </summary>
        public string Source_FileMD5
        {
            get
            {
                return this.m_strSrcFileMD5;
            }
            set
            {
                this.m_strSrcFileMD5 = value;
                // As with the case ID, the manager needs the same source MD5 for its own records.
                this.m_objManager.SourceFileMD5 = value;
            }
        }

        /// <summary>
        /// For get and set the Source_FilePath.
        /// <param name="p_strSrcFileMD5"></param>
        /// </summary>
        public string Source_FilePath
        {
            get
            {
                return this.m_strSrcFilePath;
            }
            set
            {
                // Unlike the case ID and MD5 setters, this one does not forward to the manager.
                // The mail handler passes the path itself with each attachment and MD5 save.
                this.m_strSrcFilePath = value;
            }
        }

        /// <summary>
        /// For get and set the Boolean for Calculation of md5 or not.
        /// <value>true or false</value>
        /// </summary>
        public bool IsCalculateDuplicate
        {
            get
            {
                return this.m_IsCalculateDup;
            }
            set
            {
                // Read by the mail handler's per-mail MD5 save and by SaveAllTransActionValues.
                this.m_IsCalculateDup = value;
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initilization for the methods class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Methods(bool IsOnlyInitialise)
        {

            // This variant hooks no manager events and sets no index XML path, so a scan run
            // through it writes no mailbox, folder or mail rows from this class. It also has no
            // try block, so a failing manager constructor throws to the caller.
            this.m_objLogFile = new ExceptionLogger("");
            this.ReaderName = string.Empty;
            // 70 and 30 split progress between the scan and the keyword search;
            // m_objManager_eGetPercentage and keywordSearchThread scale each part.
            this.Percentage_70 = 70;
            this.Search_Percentage_30 = 30;
            
            this.UpdateMailCount = 100;
            this.m_intCaseID = string.Empty;
            this.m_strSrcFileMD5 = string.Empty;
            this.m_strSrcFilePath = string.Empty;
            this.WaitForIndexCompletion = new ManualResetEvent(false);
            
                                    

            this.XmlWithContent = new Hashtable();
            this.KeywordList = new Hashtable();
            this.m_objManager = new MailExaminerManager.MailExaminerManager(true); 
            this.Gc_Handler = new GCHandler();

        }

        /// <summary>
        /// Initilization for the methods class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Methods()
        {

            // Fields that cannot throw are set before the try, so the logger and the progress
            // constants exist even if building the manager fails.
            this.m_objLogFile = new ExceptionLogger("");
            this.ReaderName = string.Empty;
            this.Percentage_70 = 70;
            this.Search_Percentage_30 = 30;

            this.UpdateMailCount = 100;
            this.m_intCaseID = string.Empty;
            this.m_strSrcFileMD5 = string.Empty;
            this.m_strSrcFilePath = string.Empty;
            this.WaitForIndexCompletion = new ManualResetEvent(false);

            // A failure while building the manager or hooking its events is logged, not thrown.
            // Construction therefore always completes, and the instance may end up without a
            // working manager.
            try
            {

                this.XmlWithContent = new Hashtable();
                this.KeywordList = new Hashtable();
                this.m_objManager = new MailExaminerManager.MailExaminerManager();
                this.Gc_Handler = new GCHandler();

                // Handlers are attached once per instance. Attaching them again would run each
                // handler twice per event and double every count and row.
                this.m_objManager.eGetMailbox += new MailExaminerManager.MailExaminerManager.Mailbox_Found(m_objManager_eGetMailbox);
                this.m_objManager.eGetFolder += new MailExaminerManager.MailExaminerManager.Folder_Found(m_objManager_eGetFolder);
                this.m_objManager.eGetMail += new MailExaminerManager.MailExaminerManager.Mail_Found(m_objManager_eGetMail);
                this.m_objManager.eGetContact += new MailExaminerManager.MailExaminerManager.Contact_Found(m_objManager_eGetContact);
                this.m_objManager.eGetAttachment += new MailExaminerManager.MailExaminerManager.Attachment_Found(m_objManager_eGetAttachment);
                this.m_objManager.eIndexingThreadRunning += new MailExaminerManager.MailExaminerManager.IndexingThreadRunning(m_objManager_eIndexingThreadRunning);
                // The index field list is read from an XML folder next to the service binary.
                this.m_objManager.m_IndexingFieldsXmlFilePath = this.GetServiceStartUpPath() + "\\XML\\IndexAttribute.xml";

                // Progress reports from the reader arrive in m_objManager_eGetPercentage, which
                // scales them into the scan's share.
                this.m_objManager.eGetPercentage +=new TORTEZA.Reader.UpdatePercentage(m_objManager_eGetPercentage);
                // Runs last, after all handlers and the index XML path are set.
                this.m_objManager.SetXmlFilePath(MailXaminerCommonUtility.SearchInstanceType.AppLevel);
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Methods [Ctor]", ex);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetPropertiesOfManager(bool PerformGlobalSearchOnSingleConcatenatedField)
        {
            m_objManager.PerformGlobalSearchOnSingleConcatenatedField = PerformGlobalSearchOnSingleConcatenatedField;
        }

        #endregion

        #region ManagerCalled Functions

        /// <summary>
        /// To recieve folder of a file .
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetFolder(object p_obj)
        {
            string strCommon = "m_objManager_eGetFolder";
            TORTEZA.SysMessagingItems.Folder objTempFolder = null;
            try
            {
                // A null item is ignored. An object of another type makes the cast throw and is
                // logged, so one bad item does not stop the scan.
                if (p_obj != null)
                {
                    objTempFolder = (TORTEZA.SysMessagingItems.Folder)p_obj;

                    // The folder row is tagged with the current source MD5 and case ID, which must
                    // therefore be set before the scan starts.
                    this.m_objManager.AddFolderToDB(objTempFolder, m_strSrcFileMD5, this.m_intCaseID);
                }
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
        }

        /// <summary>
        /// To recieve mailbox of a file .
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetMailbox(object p_obj)
        {
            string strCommon = "m_objManager_eGetMailbox";
            TORTEZA.SysMessagingItems.Mailbox objTempMailbox = null;
            try
            {
                if (p_obj != null)
                {
                    objTempMailbox = (TORTEZA.SysMessagingItems.Mailbox)p_obj;

                    // Mailbox rows carry the same source MD5 and case ID tags as folders;
                    // UpdateFolderCountInDB later finds them by UniqueMailBoxId.
                    this.m_objManager.AddMailBoxToDB(objTempMailbox, m_strSrcFileMD5, this.m_intCaseID);
                }
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetContact(object p_obj)
        {
            string strCommon = "m_objManager_eGetContact";

            try
            {
                
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
        }

        /// <summary>
        /// To recieve scan percentage of a file .
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetPercentage(int p_iPercentatge)
        {
            // The reader reports 0–100 for the scan alone; scaling by Percentage_70 maps it into
            // the first 70 points of the file's progress, leaving 70–100 for keyword search.
            // Example: reader reports 50, so 0.5 * 70 = 35 is stored as "35 %".
            float percent = (float)(p_iPercentatge / 100.00F);
            // The cast truncates. A report of 99 gives 0.99 × 70 = 69.3, stored as "69 %"; a
            // report of 100 gives exactly 70.
            p_iPercentatge = (int)(percent * Percentage_70);
            
            // The row is picked by the current case ID field and the current source MD5.
            UpdatePercentageInSourceFileTable(p_iPercentatge.ToString() + " %", m_intCaseID);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eIndexingThreadRunning(bool p_isRunning, string p_folderID, string p_filePath)
        {
            m_objLogFile.LogError(CLASS_NAME, "m_objManager_eIndexingThreadRunning", "+++++++++++++ Indexing complition event. +++++++++++++");

            // Only the "not running" notification releases Scan; a true value only logs.
            if (p_isRunning == false)
            {
                // A ManualResetEvent stays set until it is reset, so a Scan that reaches its wait
                // after this has fired still returns at once.
                WaitForIndexCompletion.Set();
                m_objLogFile.LogError(CLASS_NAME, "m_objManager_eIndexingThreadRunning", "+++++++++++++ WaitForIndexCompletion.Set() +++++++++++++");
            }
        }

        #region Unwanted

        /// <summary>
        /// To recieve attachment of file .
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetAttachment(object p_obj)
        {
        }

        /// <summary>
        /// To recieve mail of a file .
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_objManager_eGetMail(object p_obj)
        {
            string folderid = string.Empty;
            string fileInfo=string.Empty;
            // Starts at 1, so a folder key seen for the first time is stored with one mail.
            int count = 1;
            try
            {
                TORTEZA.SysMessagingItems.Mail objTempMailbox = p_obj as TORTEZA.SysMessagingItems.Mail;
                // These counters are never reset in this class, so one Methods instance must not
                // be reused across source files without resetting them. The handler also assumes
                // FolderItemCount was assigned by the caller, since it is never created here.
                TotalFileItemCount++;
                TotalMailCount++;
                UpdateMailCount++;
                // A null or non-Mail item makes objTempMailbox null; this line then throws and the
                // whole item is skipped through the outer catch, so it is not counted toward
                // folders.
                folderid = objTempMailbox.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                // Despite its name, fileInfo holds the mailbox's unique ID; it is the second key
                // counted below.
                fileInfo = objTempMailbox.m_objMail_ID.m_objFolderID.m_objMailboxId.GetUniqueID();

                #region Attachment Save
                // A mail with no attachment list, or an empty one, skips this block entirely.
                if (objTempMailbox.Attachments != null && objTempMailbox.Attachments.Count > 0)
                {
                    foreach (TORTEZA.SysMessagingItems.Attachment objTempAttachment in objTempMailbox.Attachments)
                    {
                        if (objTempAttachment != null)
                        {
                            if (this.m_IsAttachmentFilter)
                            {
                                // The mail size grows by its attachments' sizes only when the
                                // attachment filter is on.
                                objTempMailbox.Size = objTempMailbox.Size + objTempAttachment.FileSize;
                            }
                            // An attachment takes the mail's sent time, or its received time when
                            // the sent time is DateTime.MinValue, meaning unset.
                            if (objTempMailbox.SentOn != DateTime.MinValue)
                            {
                                objTempAttachment.CreationTime = objTempMailbox.SentOn;
                            }
                            else
                            {
                                objTempAttachment.CreationTime = objTempMailbox.ReceivedDateTime;
                            }

                            // Each attachment is saved with the source MD5, the case, the source
                            // path, the mail subject and the mail's unique ID, so its row can be
                            // traced back to the mail.
                            this.m_objManager.SaveAttachToDB(m_strSrcFileMD5, objTempAttachment, m_intCaseID, m_strSrcFilePath, objTempMailbox.Subject, objTempMailbox.m_objMail_ID.GetUniqueID());
                        }
                    }

                }

                #endregion

                #region MD5 Save
                // The global CalculateMd5Value flag decides whether a per-mail MD5 row is saved at
                // all; m_IsCalculateDup is passed on for the manager to use.
                if (MessageClass.CalculateMd5Value)
                {
                        // MD5 saving shares objLock with the batch save in
                        // SaveAllTransActionValues and with the DB updates, so they do not
                        // interleave.
                        lock (objLock)
                        {
                            this.m_objManager.SaveMD5ToDB(m_strSrcFileMD5, objTempMailbox, m_intCaseID, m_strSrcFilePath, m_IsCalculateDup);
                        }
                }
                #endregion

                #region Update File TItem Count
                // UpdateMailCount starts at 100, so the first mail pushes it to 101 and writes the
                // count at once; after the reset to 0 the next write happens on the 101st
                // following mail. The stored value is the total item count, not the batch size.
                if (UpdateMailCount > 100)
                {
                    UpdateMailCount = 0;
                    // For example, writes happen after mails 1, 102 and 203, and each stores that
                    // same number.
                    UpdateMailCountInDB(TotalFileItemCount, m_strSrcFileMD5, m_intCaseID);
                }
                #endregion

                #region Item Count

                // Each mail is counted twice: once under its folder's unique ID and once under its
                // mailbox's unique ID. UpdateFolderCountInDB later matches these keys against the
                // folder and mailbox rows.
                if (FolderItemCount.ContainsKey(folderid))
                {
                    count = Convert.ToInt32(FolderItemCount[folderid]);
                    // Reads the current count, adds one and stores it back, so a key at 4 becomes
                    // 5.
                    count = ++count;
                    FolderItemCount[folderid] = count;
                }
                else
                {
                    // count still holds its starting 1 here, because nothing earlier in this call
                    // has changed it.
                    FolderItemCount.Add(folderid, count);
                }

                if (FolderItemCount.ContainsKey(fileInfo))
                {
                    count = Convert.ToInt32(FolderItemCount[fileInfo]);
                    count = ++count;
                    FolderItemCount[fileInfo] = count;
                }
                else
                {
                    // A literal 1 is used because count may already hold the folder's new total
                    // from the branch above.
                    FolderItemCount.Add(fileInfo, 1);
                }
                #endregion

                #region GC Colllect
                /// Force garbage collection of GenericMessageItem after every 10 items are scanned.

                if (this.TotalMailCount % 10 == 0)
                {
                    // Recreated if missing so that no collection is skipped; a collection is
                    // requested when TotalMailCount is 10, 20, 30 and so on.
                    if (Gc_Handler == null)
                        Gc_Handler = new GCHandler();
                    Gc_Handler.GC_Collect();
                }


                #endregion
                try
                {
                    // The temporary EML extracted for this mail is removed once its data is
                    // recorded; a failed delete is ignored so the mail is still counted.
                    if (objTempMailbox != null && !string.IsNullOrEmpty(objTempMailbox.m_strEMLFilePath)
                        && System.IO.File.Exists(objTempMailbox.m_strEMLFilePath))
                    {
                        System.IO.File.Delete(objTempMailbox.m_strEMLFilePath);
                    }
                }
                catch (Exception) { }
                objTempMailbox = null;
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "m_objManager_eGetMail", ex);
            }
        }

        /// <summary>
        /// Reads every mailbox row for the reader, then every folder row. For each row whose unique
        /// ID is a key in p_FilenFolderCount, it writes that count to ItemCount. Rows without a
        /// matching key keep their stored value.
        /// </summary>
        internal bool UpdateFolderCountInDB(string p_ReaderMd5, string p_CaseId, Dictionary<string, int> p_FilenFolderCount)
        {
            bool IsUpdated = false;
            DataSet objDataSet = null;
            Filter[] filter = null;
            string[] fields = null;
            string[] data = null;
            string UniqueFolderId = string.Empty; ;

            try
            {
                //Update ItemCount for File
                objDataSet = GetRecordsFromDB(p_ReaderMd5, p_CaseId, TableType.MAILBOX_INFO, null);
     
                // A null filter reads all mailbox rows under this reader key. Each row has its own
                // try, so one failing update does not stop the others.
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        try
                        {
                            UniqueFolderId = Convert.ToString(dr["UniqueMailBoxId"]);
                            if (p_FilenFolderCount.ContainsKey(UniqueFolderId))
                            {
                                fields = (new string[] { "ItemCount" });
                                data = (new string[] { p_FilenFolderCount[UniqueFolderId].ToString() });
                                filter = new Filter[] { new Filter("UniqueMailBoxId", SQLITE_OPERATOR.EQUAL, UniqueFolderId) };
                                // The locked UpdateRecord overload is used, so these writes wait
                                // for any scan-side write that holds objLock.
                                UpdateRecord(p_ReaderMd5, p_CaseId, TableType.MAILBOX_INFO, fields, data, filter, Logical_Operator.AND);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop MailBox]", ex);
                        }
                    }

                }

                //Update ItemCount for Folders
                objDataSet = GetRecordsFromDB(p_ReaderMd5, p_CaseId, TableType.MAIL_FOLDERS_INFO, null);

                // The same dataset variable is reused for folders. When the folder query returns
                // nothing, this block is skipped and the mailbox updates already made stay.
                if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                {
                    foreach (System.Data.DataRow dr in objDataSet.Tables[0].Rows)
                    {
                        try
                        {
                            // Folder rows match keys by UniqueFolderId, the same value the mail
                            // handler took from GetUniqueFolderID.
                            UniqueFolderId = Convert.ToString(dr["UniqueFolderId"]);
                            if (p_FilenFolderCount.ContainsKey(UniqueFolderId))
                            {
                                fields = (new string[] { "ItemCount" });
                                data = (new string[] { p_FilenFolderCount[UniqueFolderId].ToString() });
                                filter = new Filter[] { new Filter("UniqueFolderId", SQLITE_OPERATOR.EQUAL, UniqueFolderId) };
                                UpdateRecord(p_ReaderMd5, p_CaseId, TableType.MAIL_FOLDERS_INFO, fields, data, filter, Logical_Operator.AND);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop Folder]", ex);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB", ex);
            }

            return IsUpdated;
        }

        #endregion

        #endregion

        #region UpdateValueMethods

        /// <summary>
        /// To Update Keyword search percentage.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateKeywordSearchPercentage(string p_iCaseId, int p_iPercentatge)
        {
            // The number becomes the same "N %" text that UpdatePercentageInSourceFileTable parses
            // back, so 85 becomes "85 %".
            this.UpdatePercentageInSourceFileTable(p_iPercentatge.ToString() + " %",p_iCaseId);
        }

        /// <summary>
        /// To Update the completed percentage of the source file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdatePercentageInSourceFileTable(string Percentage, string CaseID)
        {
            string strCommon = "UpdatePercentageInSourceFileTable";
            bool IsUpdated = false;
            string percent = string.Empty;
            Filter[] filts = null;
            int num = 0;
            string[] fields = new string[1];
            string[] data = new string[1];            
            fields[0] = "PercentCompleted";
            
            // Two filters joined with AND pick the row: CaseID must equal the argument, and
            // MD5Value must equal the source MD5 field rather than a parameter. The row updated is
            // therefore the one set through Source_FileMD5.
            filts = new Filter[2];
            Filter FilterCaseID = new Filter();
           
            FilterCaseID.FieldName = "CaseID";
            FilterCaseID.Operator = SQLITE_OPERATOR.EQUAL;
            FilterCaseID.Value = CaseID;
            filts[0] = FilterCaseID;

            Filter FilterMD5Value = new Filter();
            FilterMD5Value.FieldName = "MD5Value";
            FilterMD5Value.Operator = SQLITE_OPERATOR.EQUAL;
            FilterMD5Value.Value = this.m_strSrcFileMD5;
            filts[1] = FilterMD5Value;

            try
            {
                // Only the exact " %" suffix is removed before parsing, so "35 %" gives 35 while
                // "35%" makes the parse throw.
                percent = Percentage.Replace(" %", "");
                num = Convert.ToInt32(percent);

                // Any value of 100 or more is stored as "99 %", so this method never reports a
                // file as complete; 100 can only be written through
                // UpdateStatusAndPercentageInSourceFileTable together with a status. A value
                // without a number before " %" makes Convert.ToInt32 throw and the update is
                // skipped and logged.
                if (num >= 100)
                {
                    Percentage = "99 %";
                }
                data[0] = Percentage;
                // Goes through the locked UpdateRecord overload with an empty reader key, like
                // every source-file update in this class.
                IsUpdated = this.UpdateRecord(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, fields, data, filts, Logical_Operator.AND);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                strCommon = null;
                percent = null;
                filts = null;
            }
            return IsUpdated;
        }


        /// <summary>
        /// To Update the status and completed percentage of the source file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdateStatusAndPercentageInSourceFileTable(string Status, string Percentage, string CaseID)
        {
            string strCommon = "UpdateStatusAndPercentageInSourceFileTable";
            bool IsUpdated = false;
            string[] fields = null;
            string[] data = null;            
            // Fields and values pair by position: PercentCompleted with Percentage and ScanStatus
            // with Status. Both are written exactly as passed, with no parsing or capping.
            fields = new string[] {"PercentCompleted","ScanStatus"};
            data = new string[] {Percentage,Status };
            Filter[] filts = null;
            try
            {
                // Only MD5Value is filtered here, unlike the percentage update, which also filters
                // by case ID.
                filts = new Filter[] { new Filter("MD5Value", SQLITE_OPERATOR.EQUAL, this.m_strSrcFileMD5) };

                IsUpdated = this.UpdateRecord(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, fields, data, filts, Logical_Operator.AND);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                strCommon = null;
                filts = null;
            }
            return IsUpdated;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdateFileUploadStatus(string Status, string CaseID)
        {
            string strCommon = "UpdateFileUploadStatus";
            bool IsUpdated = false;
            string[] fields = null;
            string[] data = null;
            // Only UploadStatus is set, on the row whose MD5Value equals the current source MD5
            // field; CaseID selects the case database.
            fields = new string[] { "UploadStatus" };
            data = new string[] { Status };
            Filter[] filts = null;

            try
            {
                filts = new Filter[] { new Filter("MD5Value", SQLITE_OPERATOR.EQUAL, this.m_strSrcFileMD5) };

                IsUpdated = this.UpdateRecord(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, fields, data, filts, Logical_Operator.AND);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                strCommon = null;
                filts = null;
            }
            return IsUpdated;
        }

        /// <summary>
        /// To update the human image entries.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateHumanImageEntries(string Path, string casId)
        {
            // Passes straight to the manager without a try block, so failures reach the caller.
            this.m_objManager.UpdateHumanImageEntries(Path, casId);
        }
       
        /// <summary>
        /// Insert MD5 and Attachment values in DB.
        /// </summary>
        /// <returns>Save all MD5 values</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SaveAllTransActionValues(string p_ReaderMD5, string p_iCaseId)
        {
            string strCommon = "SaveAllMD5Values";
            bool IsSaved = false;
            try
            {
                // The MD5 batch and the attachment batch run under one lock, so no per-mail MD5
                // save or locked update runs between them. IsSaved ends up holding only the
                // attachment save's result.
                lock (objLock)
                {
                    IsSaved = this.m_objManager.SaveAllMD5Values(p_ReaderMD5, p_iCaseId, m_IsCalculateDup);
                    IsSaved = this.m_objManager.SaveAllAttachValues(p_ReaderMD5,p_iCaseId);
                }
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }

            return IsSaved;
        }
        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool CreateIndex(string p_ReaderMD5, string CaseId)
        {
            string strCommon = "CreateIndex";
            bool IsIndexCreated = false;
            string[] columnName = null;

            try
            {
                // Three single-column indexes go on MAIL_DETAILS (folder, bookmark and deleted
                // flags) and one on the Extension column of ATTACHMENT_INFO. IsIndexCreated keeps
                // only the last call's result, and an exception skips the indexes that remain.
                columnName = new string[] { "FolderId" };
                IsIndexCreated = this.m_objManager.CreateIndex(p_ReaderMD5, CaseId, "Index_Folder", TableType.MAIL_DETAILS, columnName);

                columnName = new string[] { "IsBookmark" };
                IsIndexCreated = this.m_objManager.CreateIndex(p_ReaderMD5, CaseId, "Index_BookMark", TableType.MAIL_DETAILS, columnName);

                columnName = new string[] { "IsDeleted" };
                IsIndexCreated = this.m_objManager.CreateIndex(p_ReaderMD5, CaseId, "Index_Delete", TableType.MAIL_DETAILS, columnName);

                columnName = new string[] { "Extension" };
                IsIndexCreated = this.m_objManager.CreateIndex(p_ReaderMD5, CaseId, "Index_Ext", TableType.ATTACHMENT_INFO, columnName);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            return IsIndexCreated;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CreateHotUploaderPath()
        {
            string strCommon = "CreateHotFolderWith";
            try
            {
                // The shared static path is rebuilt on each call from the service folder and the
                // configured name. On failure, whatever value the static last held is returned.
                MessageClass.str_HotUploaderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.str_HotUploaderName;
                if (Directory.Exists(MessageClass.str_HotUploaderPath) == false)
                {
                    Directory.CreateDirectory(MessageClass.str_HotUploaderPath);
                }               
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);                
            }
            return MessageClass.str_HotUploaderPath;
        }


        /// <summary>
        /// Removes Xml entry while file deletion is in progress.
        /// </summary>
        /// <param name="XmlFilePath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void RemoveXmlEntry(string XmlFilePath, string FilePathToRemove)
        {
            string strCommon = "RemoveXmlEntry";
            List<string> Filelist = null;
            try
            {
                
                // An XML path that is not in the table is left alone, and nothing on disk is
                // touched.
                if (XmlWithContent.ContainsKey(XmlFilePath))
                {

                    // The list is changed in place inside the table, so any other holder of the
                    // same list sees the removal.
                    Filelist = (List<string>)XmlWithContent[XmlFilePath];

                    // List.Remove drops only the first occurrence, so a path listed twice needs
                    // two calls before the count can reach zero.
                    if (Filelist.Contains(FilePathToRemove))
                    {
                        Filelist.Remove(FilePathToRemove);
                    }

                    // The XML file is deleted once its last listed path is removed; an XML not in
                    // the table is left alone.
                    if (Filelist.Count == 0)
                    {
                        XmlWithContent.Remove(XmlFilePath);
                        m_objLogFile.LogError("Removed file path :: " + FilePathToRemove + " **** Deleted file :: " + XmlFilePath, "", "");
                        if (File.Exists(XmlFilePath))
                            File.Delete(XmlFilePath);
                    }
                }
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                Filelist = null;
            }

        }


        #endregion


        /// <summary>
        /// To get the directory of the running service.
        /// </summary>        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetServiceStartUpPath()
        {
            // Gives the folder of the assembly that contains this class. The index XML path and
            // the upload folder are built from it.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        #region >> DB Operations <<

        /// <summary>
        /// Builds a Filter from a column, an operator and a value; getFilter further down builds
        /// the same object.
        /// </summary>
        internal Filter GetFilter(string p_ColumnName, SQLITE_OPERATOR p_operator, object p_Value)
        {
            Filter temp = new Filter();
            try
            {

                temp.FieldName = p_ColumnName;
                temp.Operator = p_operator;
                temp.Value = p_Value;

            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "GetFilter", ex);
            }
            finally
            {
                p_Value = null;
            }

            return temp;
        }


        internal DataSet GetRecordsFromDB(string p_ReaderMD5, string p_iCaseId, TableType p_objType, Filter[] p_objFilter)
        {
            DataSet objds = null;
            try
            {
                // Returns null when the manager throws. Callers here check for null, and for an
                // empty set of tables, before reading rows.
                objds = m_objManager.GetFilteredDS(p_ReaderMD5, p_iCaseId, p_objType, p_objFilter);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "GetRecordsFromDB", ex);
            }

            return objds;
        }

        internal ArrayList GetAllSupportedSourceTypes()
        {
            // Starts as an empty list, so a call that throws returns an empty list rather than
            // null; otherwise whatever the manager returns is passed through.
            ArrayList sourceTypes = new ArrayList();
            try
            {
                sourceTypes = this.m_objManager.GetAllSupportedSourceTypes();

            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", ex);
            }

            return sourceTypes;
        }

        #endregion


        #region Deleting Temporary Files
        /// <summary>
        /// This method deletes the given files.  
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DeleteFiles(string[]FilesPaths)
        {
            
            try
            {
                // Each delete has its own try, so a file that is locked does not stop the
                // remaining deletes and is not reported.
                if(FilesPaths!=null && FilesPaths.Length>0)
                {
                    for(int i=0; i<FilesPaths.Length; i++)
                    {
                        try
                        {
                            if (FilesPaths[i] != null)
                            {
                                File.Delete(FilesPaths[i]);
                            }
                        }
                        catch(Exception)
                        {
                        }
                    }
                }               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteFiles", ex);
            }
        }


        /// <summary>
        /// This method deletes all *.eml files from AppDirectory.  
        /// </summary>
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void DeleteTemporaryCaseFiles(string p_strAppDestPath)
        {
            try
            {
                if (Directory.Exists(p_strAppDestPath))
                {
                    // Only .eml files directly in the folder match; subfolders and other file
                    // types stay. A missing folder is skipped without logging.
                    string[] str_Emlfilepath = Directory.GetFiles(p_strAppDestPath, "*.eml", SearchOption.TopDirectoryOnly);
                    DeleteFiles(str_Emlfilepath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteTemporaryCaseFiles", ex);
            }
        }

        #endregion

        /// <summary>
        /// Scan Source File
        /// </summary>
        /// <returns>return Reader Guid</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal String Scan(CaseDetails p_CaseDetail, string DllPath, string f_dllXmlPath, MessageClass.ScanType objScanType, out bool IsSuccess)
        {
            string strCommon = "Scan";
           
            object objReader = null;
            TORTEZA.MailExaminerCommon.CreateParam objCreateParam = new TORTEZA.MailExaminerCommon.CreateParam();
            string readerGuid = string.Empty;
           // Set first so the out parameter is false on any early return or exception. Only the
           // manager's Scan result changes it otherwise.
           IsSuccess = false;

            string destinationPath = String.Empty;
            FileInfo sourceFileInfo = null;

            try
            {
                destinationPath = p_CaseDetail.AppDestinationPath;

                // FileInfo is used here only to read the extension; the file does not have to
                // exist.
                sourceFileInfo = new FileInfo(p_CaseDetail.FileName);
                // NSF sources get their own subfolder under the destination. The comparison is
                // case-sensitive, so ".NSF" takes the normal path.
                if (sourceFileInfo.Extension.Equals(".nsf"))
                {
                    destinationPath = Path.Combine(destinationPath, NsfTempFolderPath);
                    if (!Directory.Exists(destinationPath))
                    {
                        Directory.CreateDirectory(destinationPath);
                    }
                }

                // The event must be cleared before the scan starts; the indexing-finished callback
                // sets it, and a set left over from the previous file would let WaitOne below
                // return at once.
                WaitForIndexCompletion.Reset();
                // CreateInstance receives the create parameters first and a fixed GUID string
                // second.
                object[] args = new object[2];
                objCreateParam.m_strDestinationPath = destinationPath;
                
                // E01 sources read from the image file and the chosen file object inside it; other
                // readers read the source path directly.
                if (!string.IsNullOrEmpty(p_CaseDetail.ReaderType) && p_CaseDetail.ReaderType.Equals(Convert.ToString(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader)))
                {
                    objCreateParam.m_strSourcePath = p_CaseDetail.E01FileName;
                    objCreateParam.m_objFileObject = p_CaseDetail.m_objFileObject;
                }
                else
                {
                    objCreateParam.m_strSourcePath = p_CaseDetail.FileName;
                }

                args[0] = objCreateParam;
                args[1] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

                // The manager loads the reader from DllPath and the XML list, using the class
                // name, the source MD5 and the case ID from the case details.
                objReader = m_objManager.CreateInstance(p_CaseDetail.FileName, DllPath, f_dllXmlPath, p_CaseDetail.ClassName, p_CaseDetail.MD5Value, p_CaseDetail.CaseID, args);

                if (objReader == null)
                {
                    // With no reader, no source row is touched and nothing is deleted.
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "create instance failed");
                    
                }
                else
                {

                    // The returned instance must implement TORTEZA.Reader.IReader; any other type
                    // throws here and is caught below with an empty GUID returned.
                    readerGuid = Convert.ToString(((TORTEZA.Reader.IReader)objReader).m_ReaderGuid); // reader guid 

                    TORTEZA.MailExaminerCommon.CheckItemType objItemType = new TORTEZA.MailExaminerCommon.CheckItemType();
                    // Only mail items are requested from the reader.
                    objItemType.bCkhMail = true;

                    #region Architecture 2

                    // The reader database sits under the reader's GUID folder and is named by the
                    // MD5 of the source path, so the same path always maps to the same file name
                    // inside that folder.
                    string readerDBPath = Path.Combine(readerGuid, this.createMD5Hash(p_CaseDetail.FileName) + ".db");

                    this.InitialiseReaderDB(readerDBPath);

                    // Every SOURCE_FILES_DETAILS update in this class passes an empty reader key;
                    // the row itself is picked by MD5Value.
                    string ReaderMD5 = string.Empty; 
                    string caseId = p_CaseDetail.CaseID; 
                    TableType tableType = TableType.SOURCE_FILES_DETAILS;
                    string[] fields = new string[1]{"SourceFileDBPath"};

                    // The database path is stored on the source-file row before the old entries
                    // are removed and the scan starts, so the row points at the new reader
                    // database even if the scan fails.
                    this.UpdateRecord(ReaderMD5, caseId, tableType, fields, new string[1] { readerDBPath }, "MD5Value", p_CaseDetail.MD5Value);

                    //before scanning make sure that all intries of this file is removed.

                    this.RemoveEntrieOfFileBeforeScan(p_CaseDetail.MD5Value, p_CaseDetail.CaseID, p_CaseDetail.MD5Value);
                    

                    TORTEZA.MailExaminerCommon.ScanType objScanTypeOfInstance;
                    // Only MessageClass.ScanType.Advance maps to a deep scan. Every other value
                    // becomes a quick scan, which does not wait for indexing.
                    if (objScanType == MessageClass.ScanType.Advance)
                    {
                        objScanTypeOfInstance = TORTEZA.MailExaminerCommon.ScanType.DEEPSCAN;
                    }
                    else
                    {
                        objScanTypeOfInstance = TORTEZA.MailExaminerCommon.ScanType.QUICKSCAN;
                    }


                    TORTEZA.MailExaminerCommon.GetParams objGetParams = new TORTEZA.MailExaminerCommon.GetParams();

                    objGetParams.AttachFilter = new TORTEZA.MailExaminerCommon.AttachFilterOptions();
                    objGetParams.AttachFilter.ExcludeAll = true;

                    objGetParams.m_caseID = p_CaseDetail.CaseID;
                    // The reader's per-mail MD5 calculation follows the same global flag that the
                    // mail handler checks before saving MD5 rows.
                    objGetParams.IsCalculateMD5 = MessageClass.CalculateMd5Value;

                    // ExcludeAll is always set just above, so the attachment filter flag is always
                    // on after a scan starts, and mail handlers add each attachment's size to the
                    // mail size.
                    if (objGetParams.AttachFilter.ExcludeAll == true)
                    {
                        m_IsAttachmentFilter = true;
                    }

                    String str_Message = "Scanning started :" + p_CaseDetail.FileName;
                    m_objManager.LogInfoInDB(p_CaseDetail.CaseID, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.KeyValue, str_Message, false, false);
                    // ScanStartTime is stamped just before scanning; this method does not write
                    // ScanEndTime.
                    UpdateScanTimeInSourceFile(p_CaseDetail.MD5Value, p_CaseDetail.CaseID, true);
                   
                    // The parameters bundle the scan type, a count of 1, FullStop mode, the
                    // mail-only item type and the get parameters, in the order ScanParams takes
                    // them.
                    TORTEZA.MailExaminerCommon.ScanParams objScanParams = new TORTEZA.MailExaminerCommon.ScanParams(objScanTypeOfInstance, 1, TORTEZA.MailExaminerCommon.Mode.FullStop, objItemType, objGetParams);

                    // The mailbox, folder, mail and progress events raised while the manager reads
                    // go to this class's handlers, which use the case ID and source MD5 fields.
                    IsSuccess = m_objManager.Scan(DllPath, p_CaseDetail.FileName, readerGuid, (object)(objScanParams));
                   
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "+++++++++++++After scan and before complition indexing.+++++++++++++");
                    try
                    {
                        // A collection after the read frees reader objects before the wait for
                        // indexing. A failure here is logged and the method continues.
                        System.GC.Collect();
                    }
                    catch (Exception objExcep)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
                    }
                    // Only a deep scan waits for indexing to finish, so for a deep scan Scan
                    // returns only after the indexing event reports the thread has stopped. If
                    // that event never arrives with false, this call blocks for good.
                    if (objScanTypeOfInstance == TORTEZA.MailExaminerCommon.ScanType.DEEPSCAN)
                    {
                        WaitForIndexCompletion.WaitOne();
                    }
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "+++++++++++++ after complition indexing.+++++++++++++");

                    #endregion
                }
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            finally
            {
                objReader = null;
                sourceFileInfo = null;
            }
            // An empty string means the reader could not be created or failed before its GUID was
            // read; IsSuccess stays false in those cases.
            return readerGuid;
        }

        /// <summary>
        ///  To Stop the Scanning.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void StopScanning(string FilePath)
        {
            string strCommon = "StopScanning";
            try
            {
                // A null or empty path does nothing at all, so indexing keeps running as well.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    // Indexing is stopped after reading; a Scan waiting on indexing depends on the
                    // indexing-finished event to return.
                    m_objManager.StopProcess(FilePath);
                    m_objManager.StopIndexingProcess();
                }
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateScanStatusToCancel(string CaseID, string p_ReaderMd5)
        {
            string strCommon = "UpdateScanStatusToCancel";
            try
            {
                // The row is picked by the MD5 argument rather than the source MD5 field, and the
                // manager is called directly without objLock. The status text is the description
                // of the Cancelled value.
                Filter[] filter = new Filter[] { new Filter("MD5Value", SQLITE_OPERATOR.EQUAL, p_ReaderMd5) };
                string[] fields = new string[] { "ScanStatus" };
                string[] data = new string[] { MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Cancelled) };

                this.m_objManager.UpdateRecord("", CaseID, TableType.SOURCE_FILES_DETAILS, fields, data, filter, Logical_Operator.AND);
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }

        }
        
        /// <summary>
        /// To Add source file details to DB.
        /// </summary>
        internal bool AddFileDetailsToSourceFileTable(string SourceFilePath_DB, string ReaderName, bool FileInUse, string SourceFilePath, string ScanStatus, string ScanType, string PercentCompleted, string CaseID, out string MD5Value, CaseDetails p_caseDetails)
        {
            string strCommon = "AddFileDetailsToSourceFileTable";
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesValue TobjMBox = null;
            bool ISMailBoxAdded = false;
            Filter[] filter = null;
            System.IO.FileInfo objFileInfo = null;
            // Set first so the out value is defined on every path, exceptions included.
            MD5Value = string.Empty;
            bool IsFile = false;

            try
            {
                #region Adding soruce file to Table.

                TobjMBox = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesValue();

                if (!string.IsNullOrEmpty(p_caseDetails.ReaderType) && p_caseDetails.ReaderType.Equals(Convert.ToString(MailExaminerManager.MailExaminerManager.ReaderType.E01Reader)))
                {
                    objFileInfo = new System.IO.FileInfo(p_caseDetails.E01FileName);
                    // For E01 sources the size comes from the selected file object's SizeOnDisk.
                    // This requires m_objFileObject to be a SysFile; any other type makes the cast
                    // throw and the method return false.
                    TobjMBox.FileSize = GetFileSizeInMB(((TORTEZA.FileSystemItems.SysFile)p_caseDetails.m_objFileObject).SizeOnDisk);
                    // For E01 the stored "MD5" is a hash of the current user name plus the image
                    // path and selected file name, not of the file contents. So the same source
                    // added by another user gets a different key.
                    TobjMBox.MD5Value = this.CalculateMD5_File((Environment.UserName) + p_caseDetails.E01FileName + p_caseDetails.E01SelectedFileName);
                }
                else
                {
                    // GetAttributes throws for a path that does not exist. That is logged, and the
                    // method returns false with an empty MD5Value.
                    System.IO.FileAttributes attr = System.IO.File.GetAttributes(SourceFilePath);
                    // The Directory bit decides the branch: a plain file gets its size and a
                    // path-based key, and a folder gets a pattern-filtered size and a random key.
                    if ((attr & System.IO.FileAttributes.Directory) != System.IO.FileAttributes.Directory)
                    {
                        IsFile = true;
                    }
                    else
                    {
                        IsFile = false;
                    }

                    objFileInfo = new System.IO.FileInfo(SourceFilePath);

                    if (IsFile)
                    {
                        TobjMBox.FileSize = GetFileSizeInMB(objFileInfo.Length);
                        // As with E01, the key is a hash of user name plus path, so rescanning the
                        // same path as the same user yields the same MD5Value.
                        TobjMBox.MD5Value = this.CalculateMD5_File((Environment.UserName) + SourceFilePath);
                    }
                    else
                    {
                        // Only readers whose name contains "eml" or "msg" get a filter; any other
                        // folder reader passes an empty pattern to GetFolderSize.
                        string pattern = string.Empty;
                        // The ReaderName parameter is tested, not the field. A null name makes
                        // ToLower throw and the method return false.
                        if (ReaderName.ToLower().Contains("eml"))
                        {
                            pattern = "*.eml";
                        }
                        else if (ReaderName.ToLower().Contains("msg"))
                        {
                            pattern = "*.msg";
                        }
                        TobjMBox.FileSize = GetFolderSize(SourceFilePath, pattern);
                        // A folder source gets a random key, so each time the same folder is added
                        // it gets a new identity.
                        TobjMBox.MD5Value = this.CalculateMD5_Directory();
                    }
                }
                // The out value is taken before the duplicate check. When an unfinished row
                // already exists, it is replaced below by that row's MD5Value.
                MD5Value = TobjMBox.MD5Value;
                TobjMBox.CaseID = Convert.ToString(CaseID);
                TobjMBox.ReaderName = ReaderName;
                TobjMBox.SrcIsInUse = FileInUse;
                TobjMBox.ScanStatus = ScanStatus;
                TobjMBox.ScanType = ScanType;
                TobjMBox.PercentCompleted = PercentCompleted;
                TobjMBox.SourceFileDBPath = SourceFilePath_DB;
                // ReaderType is set to the EmailReader description for every source, E01 included.
                TobjMBox.ReaderType = MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.EmailReader);
                TobjMBox.SrcFileName = SourceFilePath;

                // An existing row for this path that is not yet Completed blocks a new row and the
                // method returns true as though added. A Completed row does not block, so a
                // finished file can be added again.
                filter = new Filter[] 
                { 
                    new Filter("SrcFileName", SQLITE_OPERATOR.EQUAL, TobjMBox.SrcFileName),
                    new Filter("ScanStatus", SQLITE_OPERATOR.NOT_EQUAL, MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                };

                ISMailBoxAdded = m_objManager.CheckForGivenEntry_DB(string.Empty, CaseID, TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType.SOURCE_FILES_DETAILS, filter);
                if (ISMailBoxAdded == true)
                {
                    // Only the MD5Value column of the first matching row is read, so the caller
                    // goes on with the key that is already stored.
                    DataSet dsExisting = m_objManager.GetFilteredDS(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, new string[] { "MD5Value" }, filter, Logical_Operator.AND);
                    if (dsExisting != null && dsExisting.Tables.Count > 0 && dsExisting.Tables[0].Rows.Count > 0)
                    {
                        MD5Value = Convert.ToString(dsExisting.Tables[0].Rows[0]["MD5Value"]);
                    }
                    return true;
                }

                int count = 0;
                // The insert holds objLock so it does not overlap the locked updates on the same
                // database.
                lock (objLock)
                {
                    // Save's return value is treated as a row count; anything above zero means the
                    // row went in.
                    count = this.m_objManager.Save(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, TobjMBox, false);
                }
                if (count > 0)
                {
                    ISMailBoxAdded = true;
                }
                #endregion
            }
            catch (Exception objExce)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExce);
            }
            return ISMailBoxAdded;
        }


        #region << GENERATE_HASH_OF_EML >>

        /// <summary>
        /// Generates the hash of given eml file, as MD5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public byte[] ComputeMD5HashForFile(string pPath, long pStartOffset, long pSize)
        {
             NPS.Libewfcs.StreamService.EWFImageStream objEWFStream = null;
             NPS.Libewfcs.EWFImageReader objEWFReader = null;
             NPS.Libewfcs.EWFSegmentFileStreamProvider objEWFSegmentProvider = null;

            int lastReadbyte = 0;
            int currentReadbyte = 0;
            long totalReadbytes = 0;
            int blockSize = 0;
            MD5 objInstMD5 = null;
            byte[] readBuffer = null;
            byte[] previousBuffer = null;
            byte[] hash = null;

            try
            {
                // Reads are made in blocks of 1,024,000 bytes.
                blockSize = 1024000;

                objInstMD5 = MD5.Create();

                // Use a smaller block when less data is requested
                if (blockSize > pSize)
                {
                    // The cast cannot overflow because pSize is below the block size here. A pSize
                    // of 0 gives a zero-length buffer and the hash of no data.
                    blockSize = (int)pSize;
                }

                readBuffer = new byte[blockSize];

                objEWFSegmentProvider = new NPS.Libewfcs.EWFSegmentFileStreamProvider();
                // The segment provider feeds the image reader for pPath, and the stream wraps the
                // reader so it can be seeked and read like a file. All three are closed in
                // finally, stream first.
                objEWFReader = new NPS.Libewfcs.EWFImageReader(objEWFSegmentProvider, pPath);
                //Instantiate the wrapper class
                objEWFStream = new NPS.Libewfcs.StreamService.EWFImageStream(objEWFReader);

                //Go to user defined offset
                objEWFStream.Seek(pStartOffset, SeekOrigin.Begin);

                // Read first block
                lastReadbyte = objEWFStream.Read(readBuffer, 0, readBuffer.Length);
                totalReadbytes += lastReadbyte;

                //If total bytes read are less than required bytes then proceed.
                if (totalReadbytes < pSize)
                {
                    // Resize block size for last iteration.
                    blockSize = 1024000;

                    // Worked case with pSize 2,500,000: the first read takes 1,024,000 bytes. The
                    // loop reads 1,024,000 more and hashes the first block. It then trims the
                    // block to 452,000, reaches 2,500,000, and hashes the second block and then
                    // the third as the final one.
                    do
                    {
                        currentReadbyte = lastReadbyte;
                        previousBuffer = readBuffer;

                        // The last read is trimmed so the hash never covers more than pSize bytes
                        // past pStartOffset.
                        if (blockSize > (pSize - totalReadbytes))
                        {
                            blockSize = (int)(pSize - totalReadbytes);
                        }

                        readBuffer = new byte[blockSize];
                        lastReadbyte = objEWFStream.Read(readBuffer, 0, readBuffer.Length);

                        totalReadbytes += lastReadbyte;

                        // Each block is hashed one step late so the final block can go to
                        // TransformFinalBlock. A zero-byte read ends the hash early at end of
                        // stream, so a short image yields the hash of the bytes actually present.
                        if ((lastReadbyte == 0) || (totalReadbytes == pSize))
                        {
                            objInstMD5.TransformBlock(previousBuffer, 0, currentReadbyte, previousBuffer, 0);
                            objInstMD5.TransformFinalBlock(readBuffer, 0, lastReadbyte);
                        }
                        else
                            objInstMD5.TransformBlock(previousBuffer, 0, currentReadbyte, previousBuffer, 0);

                    } while (totalReadbytes < pSize && lastReadbyte > 0);
                }
                else
                {
                    // When the first block already covers pSize, that block alone is hashed as the
                    // final block.
                    currentReadbyte = lastReadbyte;
                    objInstMD5.TransformFinalBlock(readBuffer, 0, currentReadbyte);
                }

                // Hash is filled only after TransformFinalBlock has run, which each completed path
                // above does.
                hash = objInstMD5.Hash;
            }
            catch (Exception objEx)
            {
                m_objLogFile.LogError(CLASS_NAME, "[ComputeMD5HashForFile]", objEx);
            }
            finally
            {
                if (objEWFStream != null)
                    objEWFStream.Close();
                if (objEWFReader != null)
                    objEWFReader.Close();
                if (objEWFSegmentProvider != null)
                    objEWFSegmentProvider.Close();
            }
            // Null is returned if any step throws; CalculateMD5_E01File then throws in
            // BitConverter and returns an empty string.
            return hash;
        }


        /// <summary>
        /// Calculate md5 of File
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CalculateMD5_File(string p_FilePath)
        {
            string strCommon = "CalculateMD5_File";
            string md5value = string.Empty;
            MD5HashCalculator objHashCalc = null;
            try
            {
                objHashCalc = new MD5HashCalculator();                
                // The argument is hashed as text through ComputeMD5HashForString; no file is
                // opened, whatever the path names.
                md5value = objHashCalc.ComputeMD5HashForString(p_FilePath);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objException);
            }
            return md5value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CalculateMD5_E01File(string p_FilePath, long pStartOffset, long pSize)
        {
            string strCommon = "CalculateMD5_File";
            string md5value = string.Empty;
            byte[] hash=null;
            try
            {
                MD5HashCalculator objHashCalc = new MD5HashCalculator();
                // Hashes pSize bytes of the image, starting at pStartOffset.
                hash = this.ComputeMD5HashForFile(p_FilePath, pStartOffset, pSize);
                // BitConverter gives dash-separated upper-case pairs, e.g. "0A-1B-…", unlike
                // createMD5Hash which gives pairs without dashes.
                md5value = BitConverter.ToString(hash);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objException);
            }
            return md5value;
        }
        
        /// <summary>
        /// calculate md5 of Directory
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CalculateMD5_Directory()
        {
            string strCommon = "CalculateMD5_Directory";
            string md5value = string.Empty;
            MD5HashCalculator objHashCalc = null;
            try
            {
                objHashCalc = new MD5HashCalculator();
                md5value = objHashCalc.GetRandomMD5();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objException);
            }
            return md5value;
        }
        #endregion


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CreateContractXml_Upload(CaseDetails p_objCaseDetail,string p_ReaderGuid)
        {
            String strFilePath = string.Empty;
            MailXaminerUploaderClient.UploaderClientHelper objUploderClientHelper = null;
            MailXaminerContracts.RequestToSubmitScannedFileDataContract objRequestContratct = null;
            try
            {
                objUploderClientHelper = new MailXaminerUploaderClient.UploaderClientHelper();
                objRequestContratct = new MailXaminerContracts.RequestToSubmitScannedFileDataContract();
                strFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // The request carries the source MD5, the case ID as text, the reader folder
                // (AppDestinationPath joined with the reader GUID) and the GUID itself.
                objRequestContratct.MD5HashOfFile = p_objCaseDetail.MD5Value;
                objRequestContratct.CaseID = p_objCaseDetail.CaseID.ToString();
                objRequestContratct.ReaderDirectoryAbsolutePath = Path.Combine(p_objCaseDetail.AppDestinationPath, p_ReaderGuid);
                objRequestContratct.ReaderID = p_ReaderGuid;
                
                // Builds and creates the upload folder the same way CreateHotUploaderPath does, so
                // this works even if that method was never called.
                MessageClass.str_HotUploaderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.str_HotUploaderName;
                if (Directory.Exists(MessageClass.str_HotUploaderPath) == false)
                {
                    Directory.CreateDirectory(MessageClass.str_HotUploaderPath);
                }
                strFilePath = Path.Combine(MessageClass.str_HotUploaderPath, "CDTPL_Batch.xml");

                int incr = 1;
                // A numbered name is chosen so an earlier batch XML not yet taken by the uploader
                // is never overwritten: CDTPL_Batch.xml, then CDTPL_Batch1.xml, CDTPL_Batch2.xml
                // and so on.
                while (File.Exists(strFilePath))
                {
                    strFilePath = Path.Combine(MessageClass.str_HotUploaderPath, "CDTPL_Batch" + incr++.ToString() + ".xml");
                }

                // Writing the XML is left to the uploader helper. Any failure, including one in
                // the folder steps, is only logged.
                objUploderClientHelper.SerializeRequestDataContractToXML(strFilePath,objRequestContratct);
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateContractXml_Upload", objExcep);
            }
        }


        /// <summary>
        /// Get the size of directory.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetFolderSize(string DirPath, string FilePattern)
        {
            long sizeinbytes = 0;
            string filesize = string.Empty;
            try
            {
                DirectoryInfo dir= new DirectoryInfo(DirPath);
                // AllDirectories makes the total include every matching file in all subfolders.
                var files = Directory.GetFiles(DirPath, FilePattern, System.IO.SearchOption.AllDirectories);
                sizeinbytes= files.Select(file => new FileInfo(file).Length).Sum();
                // On failure an empty string is returned instead of a size.
                filesize = GetFileSizeInMB(sizeinbytes);
            }
            catch(Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFolderSize", objExcep);
            }
            return filesize;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetFileSizeInMB(long FileSizeInBytes)
        {
            // Starts as the plain byte count in text, so if the division or formatting throws, the
            // raw byte count is returned.
            string Filesize = Convert.ToString(FileSizeInBytes);
            try
            {
               // Bytes are shown as megabytes with two decimals; 1,572,864 bytes gives "1.50". The
               // decimal separator follows the current culture.
               Filesize=(Convert.ToDouble(FileSizeInBytes) / 1024 / 1024).ToString("0.00");
            }
            catch(Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFileSizeInMB", objExcep);
            }
            return Filesize;
        }

        #region Architecture 2

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateStatusOfSourceFilesAsInUse(string CaseID, string p_ReaderMd5)
        {
            string strCommon = "UpdateStatusOfSourceFilesAsInUse";
            Filter[] filter = null;
            DataSet conPathDetds = null;
            try
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, "FilePath:'" + p_ReaderMd5 + "'");

                // All source rows of the case are fetched only to check that the case has any. The
                // update itself targets one row by case ID and the given MD5.
                conPathDetds = getAllSourceFilesForCurrentCase(CaseID);

                // Tables[0] is read without checking the table count, so an empty DataSet throws
                // and is logged.
                if (conPathDetds != null && conPathDetds.Tables[0] != null && conPathDetds.Tables[0].Rows.Count > 0)
                {
                    string[] fields = new string[1];
                    string[] data = new string[1];
                    fields[0] = "SrcIsInUse";
                    // SrcIsInUse is written as the description text of the TRUE status.
                    data[0] = MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.SQLite_Bool_Status.TRUE);


                    filter = new Filter[2];
                    Filter FilterCaseID = new Filter();
                    FilterCaseID.FieldName = "CaseID";
                    FilterCaseID.Operator = SQLITE_OPERATOR.EQUAL;
                    FilterCaseID.Value = CaseID;
                    filter[0] = FilterCaseID;

                    Filter FilterMD5Value = new Filter();
                    FilterMD5Value.FieldName = "MD5Value";
                    FilterMD5Value.Operator = SQLITE_OPERATOR.EQUAL;
                    FilterMD5Value.Value = p_ReaderMd5;
                    filter[1] = FilterMD5Value;

                    this.UpdateRecord(string.Empty, CaseID, TableType.SOURCE_FILES_DETAILS, fields, data, filter, Logical_Operator.AND);
                }

            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                strCommon = null;
                filter = null;
                conPathDetds = null;

            }

        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsSourceFileInUse(string p_ReaderMd5, string CaseID)
        {
            string strCommon = "UpdateStatusOfSourceFilesAsInUse";
            Filter[] filter = null;
            string ScanStatus = string.Empty;
            bool IsInUse = false;
            DataSet conPathDetds = null;
            try
            {
                conPathDetds = getAllSourceFilesForCurrentCase(CaseID);

                // A null DataSet leaves IsInUse false, unlike a missing row below.
                if (conPathDetds != null && conPathDetds.Tables[0] != null)
                {
                    // Single quotes are doubled so the MD5 text stays one literal in the DataTable
                    // filter expression.
                    DataRow[] dr = conPathDetds.Tables[0].Select("MD5Value='" + Convert.ToString(p_ReaderMd5).Replace("'", "''") + "'");
                    // A file with no row for this MD5 is treated as in use, so callers do not act
                    // on an unknown file.
                    if (dr == null || dr.Length == 0)
                    {
                        IsInUse = true;
                    }
                    else
                    {
                        for (int i = 0; i < dr.Length; i++)
                        {
                            try
                            {
                                ScanStatus = Convert.ToString(dr[i]["ScanStatus"]);
                                // Cancelled always means in use. For other non-Completed rows the
                                // stored flag decides, and Completed rows leave the value
                                // unchanged; with several rows the last matching one wins.
                                if (ScanStatus.Equals(MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Cancelled)))
                                {
                                    IsInUse = true;
                                }
                                else if (ScanStatus != MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                                {
                                    // The direct cast needs a boolean column value. Anything else
                                    // throws for that row, is logged, and leaves IsInUse as it
                                    // was.
                                    IsInUse = (bool)dr[i]["SrcIsInUse"];
                                }

                            }
                            catch (Exception ex1)
                            {
                                this.m_objLogFile.LogError(CLASS_NAME, strCommon + "[For Loop]", ex1);

                            }
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                strCommon = null;
                filter = null;
                conPathDetds = null;

            }
            return IsInUse;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdateRecord(string p_ReaderMD5, string p_iCaseId, TableType p_objTableType, string[] p_objFields, string[] p_objData, string p_ColumnName, string p_objID)
        {
            string strCommon = "UpdateRecord";
            bool IsUpdated = false;
            try
            {
                // Single-column overload: rows whose p_ColumnName equals p_objID are updated while
                // objLock is held.
                lock (objLock)
                {
                    IsUpdated = m_objManager.UpdateRecord(p_ReaderMD5, p_iCaseId, p_objTableType, p_objFields, p_objData, p_ColumnName, p_objID);
                }
            }
            catch (Exception objExec)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExec);

            }
            finally
            {
                strCommon = null;

            }

            return IsUpdated;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdateRecord(string p_ReaderMD5, string p_iCaseId, TableType tableType, string[] fields, string[] data, Filter[] p_objFilt, Logical_Operator p_objLogOper)
        {
            string strCommon = "UpdateRecord";
            bool IsUpdated = false;
            try
            {
                // Filters are combined with p_objLogOper, and every caller in this class passes
                // AND. The lock is the same objLock that the scan-side saves take.
                lock (objLock)
                {
                    IsUpdated = this.m_objManager.UpdateRecord(p_ReaderMD5, p_iCaseId, tableType, fields, data, p_objFilt, p_objLogOper);
                }
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);

            }
            finally
            {
                strCommon = null;
            }

            return IsUpdated;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetDllName(ArrayList p_AllReaders, string ReaderName, out string DllName, out string Category, out string ClassName)
        {
            DllName = null;
            Category = null;
            ClassName = null;
            try
            {
                // A null or empty reader list is logged, and all three outputs stay null.
                if (p_AllReaders != null && p_AllReaders.Count > 0)
                {
                    // Each element is cast to ReaderDetails. An element of another type throws,
                    // which is logged and leaves the outputs as they were when the loop stopped.
                    foreach (MailExaminerManager.MailExaminerManager.ReaderDetails objReaderDetails in p_AllReaders)
                    {
                        if (string.IsNullOrEmpty(objReaderDetails.Name) == false)
                        {
                            // Matching ignores case. ReaderName passed here is a local copy, so
                            // the caller's value does not change; if no reader matches all outputs
                            // stay null.
                            if (objReaderDetails.Name.ToLower() == ReaderName.ToLower())
                            {
                                DllName = objReaderDetails.DllName;
                                Category = objReaderDetails.Category;
                                ClassName = objReaderDetails.ClassName;
                                ReaderName = objReaderDetails.Name;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    this.m_objLogFile.LogError(CLASS_NAME, "GetDllName", MessageClass.ErrMsg_AllReadetsListIsEmpty);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllName", ex);
            }
        }


        #endregion

        #region Create Case Folder Structure

        /// <summary>
        /// To create appication directory in common applicationdata in environment.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CreateAppDirectory()
        {
            string strCommon = "CreateAppDirectory";

            try
            {
                // Case data lives under the common application-data folder in CDTPL\MailXaminer;
                // the app-wide startup step needs this path set first.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CDTPL");
                // Each level is created only if it is missing, so repeated calls simply return
                // true.
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                path = path.TrimEnd('\\') + "\\" + "MailXaminer";
                if (Directory.Exists(path) == false)
                {
                    Directory.CreateDirectory(path);
                }
                // The static value is shared by every instance. On any failure the method returns
                // false, and this static may then still be unset.
                MessageClass.AppDestinationPathWithoutCase = path;

                m_objManager.InitialiseApp_Startup();
                return true;
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
                return false;
            }
        }


        /// <summary>
        /// To Create an App Storage Path.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CreateAppStoragePathAccordingToCase(string CurrentCaseID)
        {
            string strCommon = "CreateAppStoragePathAccordingToCase";
            string AppStoragePath = string.Empty;
            string[] fields = null;
            Filter[] filter = null;
            DataSet ds = null;
            try
            {
                // An empty ID returns an empty path without any query.
                if (!string.IsNullOrEmpty(CurrentCaseID))
                {
                    fields = new string[] { "CaseDirectoryPath" };
                    filter = new Filter[] { new Filter("CaseID", SQLITE_OPERATOR.EQUAL, CurrentCaseID) };
                    // The case folder path comes from the case row; if the case is missing the
                    // path stays empty and CreateDirectory throws, which is logged and an empty
                    // string returned.
                    ds = m_objManager.GetFilteredDS(string.Empty, string.Empty, TableType.CaseDetails, fields, filter, Logical_Operator.AND);

                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // The CaseDirectoryPath of the first matching row is taken.
                        AppStoragePath = Convert.ToString(ds.Tables[0].Rows[0]["CaseDirectoryPath"]);
                    }
                    if (Directory.Exists(AppStoragePath) == false)
                    {
                        Directory.CreateDirectory(AppStoragePath);
                    }
                }
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
            return AppStoragePath;
        }

        #endregion

        /// <summary>
        /// To dispose all the open instances of readers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ClearReaderMapping()
        {
            // A null manager is skipped.
            if (m_objManager != null)
            {
                m_objManager.ClearReaderMapping();
            }
        }

        /// <summary>
        /// To save the reader architecture of the given source file.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SerailizeAllReaders(string CurrentCaseID, string p_AppDestPath, string readerGuid, string p_sourceFilePath)
        {
            string strCommon = "SerailizeAllReaders";
            bool IsSuccess = false;
            
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.ReaderArchValue objReaderArchValue = null;
            try
            {
                // Walks every table and row of the case's source files and acts only on rows that
                // match the given path, so one call can write several rows if the path appears
                // more than once. IsSuccess becomes true once any row is written.
                DataSet allSourceFilesSet = getAllSourceFilesForCurrentCase(CurrentCaseID);
                if (allSourceFilesSet != null && allSourceFilesSet.Tables.Count > 0)
                {
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "allSourceFilesSet.Tables.Count: " + allSourceFilesSet.Tables.Count.ToString());
                    foreach (DataTable currTable in allSourceFilesSet.Tables)
                    {
                        if (currTable != null && currTable.Rows.Count > 0)
                        {
                            m_objLogFile.LogError(CLASS_NAME, strCommon, "currTable.Rows.Count: " + currTable.Rows.Count.ToString());
                            foreach (DataRow row in currTable.Rows)
                            {
                                string f_sourceFilePath = Convert.ToString(row["SrcFileName"]);
                                string f_readerName = Convert.ToString(row["ReaderName"]);
                                // Convert.ToBoolean accepts a bool or text such as "True". Any
                                // other value throws and ends the whole walk, which is logged,
                                // with IsSuccess as it stood.
                                bool objInUse = Convert.ToBoolean(row["SrcIsInUse"]);
                                string f_sourceFileMD5 = Convert.ToString(row["MD5Value"]);
                                m_objLogFile.LogError(CLASS_NAME, strCommon, "f_sourceFilePath == p_sourceFilePath: " + f_sourceFilePath + " == " + p_sourceFilePath);
                                m_objLogFile.LogError(CLASS_NAME, strCommon, "objInUse: " + objInUse.ToString());                                
                                // Only rows for this exact path that are not in use get their
                                // reader architecture written; the path comparison is exact and
                                // case-sensitive.
                                if (objInUse == false && f_sourceFilePath == p_sourceFilePath)
                                {
                                    if (string.IsNullOrEmpty(p_AppDestPath))
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, strCommon, "AppDestination path is null. So creating in temp folder.");
                                        p_AppDestPath = CreateTempFolder();
                                    }                                    
                                    // The subtype comes from the manager for the row's path and
                                    // ends up in the XML's SubType attribute.
                                    string readerSubType = m_objManager.GetReaderSubType(f_sourceFilePath);
                                    bool IsReaderIdPresent = CheckIfReaderIdIsPresent(CurrentCaseID, f_sourceFileMD5);

                                    // A new architecture row is inserted when none exists for this
                                    // MD5; otherwise the existing row's reader ID and XML are
                                    // replaced.
                                    if (IsReaderIdPresent == false)
                                    {
                                        objReaderArchValue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.ReaderArchValue();
                                        objReaderArchValue.ReaderID = readerGuid;
                                        objReaderArchValue.SrcFileMd5 = f_sourceFileMD5;
                                        // For example, a reader named Abc with subtype Xyz is
                                        // stored as a Reader element with Name="Abc",
                                        // SubType="Xyz" and ScanType="DEEPSCAN".
                                        objReaderArchValue.XmlString = getXmlString(f_readerName, readerSubType);
                                        objReaderArchValue.ReaderArchiveFileDeleted = MessageClass.GetEnumDescription(SQLite_Bool_Status.FALSE);

                                        lock (objLock)
                                        {
                                            m_objManager.Save(string.Empty, CurrentCaseID, TableType.READER_ARCHITECTURE, objReaderArchValue, false);
                                        }
                                        IsSuccess = true;
                                        // continue skips the update branch, so a newly inserted
                                        // row is not also updated.
                                        continue;
                                    }

                                    String[] fields = { "ReaderID","XmlString" };
                                    String[] data = {readerGuid, getXmlString(f_readerName, readerSubType) };
                                    Filter[] filter = { new Filter("MD5Value", SQLITE_OPERATOR.EQUAL, f_sourceFileMD5) };
                                    // The update goes through the locked UpdateRecord, so both
                                    // branches hold objLock while they write.
                                    this.UpdateRecord("", CurrentCaseID, TableType.READER_ARCHITECTURE, fields, data, filter, Logical_Operator.AND);
                                    
                                    IsSuccess = true;
                                }
                            }
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "*************** allSourceFilesSet = null or Count < 0 ****************: ");
                }
            }
            catch (Exception objE)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objE);
            }
            return IsSuccess;
        }
        

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string CreateTempFolder()
        {
            string tempPath = null;
            try
            {
                // The fallback is a Temp folder at the root of the drive holding the service
                // binary.
                tempPath = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location);
                tempPath = tempPath.TrimEnd('\\') + "\\" + "Temp";
                if (Directory.Exists(tempPath) == false)
                {
                    Directory.CreateDirectory(tempPath);
                }
            }
            catch(Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateTempFolder", objExcep);
            }
            return tempPath;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool CheckIfReaderIdIsPresent(string CurrentCaseID, string p_SrcFileMD5)
        {
            string strCommon = "CheckIfReaderIdIsPresent";
            bool IsPresent = false;

            DataSet ds = null;
            DataTable dt = null;

            Filter[] filter = null;

            try
            {
                filter = new Filter[] { new Filter("MD5Value", SQLITE_OPERATOR.EQUAL, p_SrcFileMD5) };
                // Any READER_ARCHITECTURE row that matches the MD5 counts as present. A null
                // result or one with no tables gives false and a log line.
                ds = GetRecordsFromDB(string.Empty, CurrentCaseID, TableType.READER_ARCHITECTURE, filter);

                if (ds != null && ds.Tables.Count > 0)
                {
                    dt = ds.Tables[0];
                    if (dt.Rows.Count > 0)
                    {
                        IsPresent = true;
                    }
                    else
                    {
                        IsPresent = false;
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strCommon, "f_objDS == null or f_objDS.Count < 0");
                }

            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }

            return IsPresent;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool SerializeHash_ItemCount(object p_objDictionary,string p_AppDestPath)
        {
            string strCommon = "SerializeHash_ItemCount";
            bool IsSerailize = false;
            try
            {
                // The file sits directly in the destination folder under the configured name, and
                // an existing file of that name is replaced.
                string path = p_AppDestPath + "\\" + MessageClass.FolderCountFileName;

                // p_objDictionary is typed object, so the private object overload of Serialize is
                // chosen rather than the KeywordSearchResult one.
                this.Serialize(p_objDictionary, path);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            return IsSerailize;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Dictionary<String, Hashtable> DeserializeHash_ItemCount(String p_AppDestPath)
        {
            string strCommon = "DeserializeHash_ItemCount";

            Dictionary<String, Hashtable> hash_ItemCount = null;
            object ob = null;
            try
            {
                string path = p_AppDestPath + "\\" + MessageClass.FolderCountFileName;
                
                ob = this.DeSerialize(path);
                if (ob != null)
                {
                    // Anything other than a Dictionary<String, Hashtable> makes the cast throw,
                    // which is logged, and null is returned.
                    hash_ItemCount = (Dictionary<String, Hashtable>)ob;
                }
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                ob = null;
            }
            return hash_ItemCount;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool Serialize(object p_obj, String Path)
        {
            string strCommon = "Serialize";
            bool IsSerailize = false;
            FileStream f_objFStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = null;
            try
            {                
                // FileMode.Create replaces any earlier file of the same name.
                f_objFStream = new FileStream(Path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // BinaryFormatter needs every object in the graph to be serializable. A failure is
                // logged, and the stream is still closed in finally.
                bFormatter.Serialize(f_objFStream, p_obj);
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                if (f_objFStream != null)
                    f_objFStream.Close();
                f_objFStream = null;
                bFormatter = null;
            }
            return IsSerailize;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        private object DeSerialize(String Path)
        {
            string strcommom = "DeSerialize";
            FileStream f_objFStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFormatter = null;
            object obj = null;
            try
            {
                // A missing file gives null, which DeserializeHash_ItemCount passes on as a null
                // dictionary.
                if (File.Exists(Path) == true)
                {
                    f_objFStream = new FileStream(Path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    bFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The stream is closed in finally whether or not deserializing succeeds.
                    obj = bFormatter.Deserialize(f_objFStream);
                }

            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strcommom, ex);
            }
            finally
            {
                if (f_objFStream != null)
                    f_objFStream.Close();
                f_objFStream = null;
                bFormatter = null;
            }
            return obj;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string getXmlString(string readerType, string ReaderSubType)
        {
            StringBuilder xmlString = null;
            try
            {
                // Built by plain string joins into one line: a declaration, a ReaderInfo root and
                // one self-closing Reader element.
                xmlString = new StringBuilder(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
                xmlString.Append("<ReaderInfo> ");
                xmlString.Append(@" <Reader Name =""" + readerType + @""" ");
                xmlString.Append(@" SubType=""" + ReaderSubType + @""" ");
                // The saved architecture always records a deep scan, whatever scan type was used.
                // Reader name and subtype are inserted without escaping, so a quote or '<' in them
                // breaks the XML.
                xmlString.Append(@" ScanType=""" + TORTEZA.MailExaminerCommon.ScanType.DEEPSCAN.ToString() + @"""   />");
                xmlString.Append(" </ReaderInfo>");
            }
            catch (Exception)
            {
            }
            return Convert.ToString(xmlString);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal DataSet getAllSourceFilesForCurrentCase(string p_iCurrCaseID)
        {            
            DataSet tm = null;
            try
            {
                // Returns null when the manager throws; callers check for null before reading
                // tables.
                tm = m_objManager.getAllSourceFilesForCurrentCase(p_iCurrCaseID);
            }
            catch (Exception objExcep)
            {
                this.m_objLogFile.LogError(CLASS_NAME, "getAllSourceFilesForCurrentCase", objExcep);
            }
            return tm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void GetAllKeywordsFromDB(string p_iCaseId)
        {
            string strCommon = "GetAllKeywordsFromDB";
            DataSet objKeyordDS = new DataSet();
            try
            {
                // A null filter reads every keyword row of the case.
                objKeyordDS = GetRecordsFromDB(string.Empty, p_iCaseId, TableType.KEYWORD_INFO, null);

                if (objKeyordDS != null && objKeyordDS.Tables[0] != null && objKeyordDS.Tables[0].Rows.Count > 0)
                {
                    this.KeywordList = null;
                    this.KeywordList = new Hashtable();
                    for (int i = 0; i < objKeyordDS.Tables[0].Rows.Count; i++)
                    {
                        // Hashtable.Add throws on a duplicate KeywordId, which stops filling the
                        // list partway and is logged. The list is only replaced when the table has
                        // rows, so an empty keyword table keeps the previous case's keywords.
                        this.KeywordList.Add((objKeyordDS.Tables[0].Rows[i]["KeywordId"]), (objKeyordDS.Tables[0].Rows[i]["Keyword"]));
                    }
                }
            }
            catch (Exception objex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, objex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void StartSearch(string iCaseId, string ReaderGUID,string appPathWithCase)
        {
            string strCommon = "StartSearch";

            int keywordIndex = 0;
            SearchThreadParams objSearchThreadParams=null;
            Searchdel objSearchdel=null;
            ArrayList readerGuids = null;
            try
            {
                // A fresh unset event and a zero counter are needed for each call, because the
                // event from a previous search is left set once its counter reached zero.
                ThreadEvent = new ManualResetEvent(false);
                ThreadCounter = 0;
                // A null KeywordList returns without touching progress, unlike an empty one.
                if (KeywordList == null)
                {
                    return;
                }
                else if (KeywordList.Count == 0)
                {
                    // With no keywords there is no search phase, so progress jumps straight to 70
                    // + 30 = 100, which UpdatePercentageInSourceFileTable stores as "99 %".
                    UpdateKeywordSearchPercentage(iCaseId, Percentage_70 + Search_Percentage_30);
                    return;
                }
                objSearchdel = new Searchdel(keywordSearchThread);
                readerGuids = new ArrayList();
                // One list holding only this reader's GUID is handed to every queued search.
                readerGuids.Add(ReaderGUID);

                // Keys are cast to string; a KeywordId column of another type throws here.
                foreach (string keywordId in this.KeywordList.Keys)
                {
    
                     objSearchThreadParams = new SearchThreadParams();
                    
                    keywordIndex++;
                    objSearchThreadParams.ReaderGUID = readerGuids;
                    // Each work item gets its own parameter object, so a running thread's keyword
                    // ID, index and case cannot change under it.
                    objSearchThreadParams.keywordId = keywordId;
                    objSearchThreadParams.appPathWithCase = appPathWithCase;
                    // Indexes start at 1. With three keywords the items get 1, 2 and 3, which
                    // keywordSearchThread turns into 80, 90 and 100; the last of these is stored
                    // as "99 %".
                    objSearchThreadParams.keywordIndex = keywordIndex;
                    objSearchThreadParams.CaseId = iCaseId;
                    // The counter is raised before the work item is queued, so an early-finishing
                    // thread cannot drop it to zero while other keywords are still being queued.
                    Interlocked.Increment(ref ThreadCounter);

                    WaitCallback objCallBack = new WaitCallback(objSearchdel);
                    // QueueUserWorkItem returns at once, so the loop queues every keyword before
                    // the wait below.
                    ThreadPool.QueueUserWorkItem(objCallBack, objSearchThreadParams);
                }

                //Wait for all keyword searches to be completed
                ThreadEvent.WaitOne();


            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
            }
            finally
            {
                 objSearchThreadParams = null;
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void keywordSearchThread(object param)
        {
            string strCommon = "keywordSearchThread";
            List<PrinoVex.ISearch.ISearch.Result> segmentResults = null;
            List<PrinoVex.ISearch.ISearch.Result> mailResults = null;
            PrinoVex.ISearch.ISearch.KeywordSearchResult objTempkyRes = null;
            PrinoVex.ISearch.ISearch.KeywordSearchResult keywordSerialize = null;
            string deSerialisePath = null;
            string fCaseId = string.Empty;
            List<PrinoVex.ISearch.ISearch.Result> f_objMailRes = null;
            List<PrinoVex.ISearch.ISearch.Result> f_objAttchRes = null;
            int totalCount = 0;

            SearchThreadParams objSearchThread = null;
            PrinoVex.ISearch.SearchReturnTypeParams table = null;
            PrinoVex.ISearch.SearchReturnTypeParams table2 = null;
            int totalMailHits = 0;
            int totalAttachmentHits = 0;            
            try
            {
                segmentResults = null;
                mailResults = null;
                segmentResults = null;
                deSerialisePath = null;
                objTempkyRes = null;
                keywordSerialize = null;

                #region Deserialize and Serialize Search Results
                bool isOkay = false;
                // A param of another type makes this cast throw into the outer catch; the finally
                // still counts down.
                objSearchThread = (SearchThreadParams)param;
                Filter[] filter = null;
                // The denominator is KeywordList.Count as read when this thread runs.
                totalCount = KeywordList.Count;
                fCaseId = objSearchThread.CaseId;
                f_objMailRes = new List<PrinoVex.ISearch.ISearch.Result>();
                f_objAttchRes = new List<PrinoVex.ISearch.ISearch.Result>();

                ArrayList searchedReaderGuids = null;

                try
                {
                    // Each keyword's results file is named by its keyword ID directly in the case
                    // folder, so IDs must be unique and usable as file names.
                    deSerialisePath = Path.Combine(objSearchThread.appPathWithCase, objSearchThread.keywordId);                    
                    keywordSerialize = this.DeSerializeKeyword(deSerialisePath);

                    // Hits from an earlier search saved at this path are added to, so totals build
                    // up across source files searched one after another.
                    if (keywordSerialize != null)
                    {
                        totalMailHits = keywordSerialize.TotalMailHits;
                        totalAttachmentHits = keywordSerialize.TotalAttachmentHits;
                    }
                    // FOR MAIL
                    table = m_objManager.SearchMails(this.KeywordList[objSearchThread.keywordId].ToString(), objSearchThread.ReaderGUID, this.m_RemoveDuplicates, true, MailXaminerCommonUtility.SearchInstanceType.AppLevel);
                    if (table != null)
                    {
                        // The TotalHits of each search is added to the carried-over total for
                        // mails or attachments; a null result adds nothing.
                        totalMailHits = totalMailHits + table.TotalHits;
                    }
                    
                    if (segmentResults != null) segmentResults = null;
                    // FOR ATTACHMENT
                    table2 = m_objManager.SearchAttachments(this.KeywordList[objSearchThread.keywordId].ToString(), objSearchThread.ReaderGUID, this.m_RemoveDuplicates, true, MailXaminerCommonUtility.SearchInstanceType.AppLevel);
                    
                    if (table2 != null)
                    {
                        totalAttachmentHits = totalAttachmentHits + table2.TotalHits;
                    }
                    if (mailResults != null) mailResults = null;
                    if (objSearchThread.ReaderGUID != null)
                    {
                        objTempkyRes = new PrinoVex.ISearch.ISearch.KeywordSearchResult();
                    }
                    // objTempkyRes is only created when ReaderGUID is set; otherwise this line
                    // throws and the keyword's DB row is not updated, though progress is still
                    // reported.
                    objTempkyRes.MailResult = f_objMailRes;
                    objTempkyRes.AttachmentResult = f_objAttchRes;
                    objTempkyRes.TotalMailHits = totalMailHits;
                    objTempkyRes.TotalAttachmentHits = totalAttachmentHits;
                    objTempkyRes.SearchedReaderId = searchedReaderGuids;
                    f_objMailRes = null;
                    f_objAttchRes = null;

                    if (objTempkyRes != null)
                    {
                        // objTempkyRes is typed KeywordSearchResult, so the public overload is
                        // used, which returns true on success. The results file is replaced with
                        // the new totals.
                        isOkay = this.Serialize(objTempkyRes, deSerialisePath);
                    }
                    
                    if (isOkay == true)
                    {
                        int keygountnew = 0;
                        if (objTempkyRes.MailResult != null)
                            keygountnew = objTempkyRes.MailResult.Count;
                        if (objTempkyRes.AttachmentResult != null)
                            keygountnew += objTempkyRes.AttachmentResult.Count;

                        string[] fields = new string[2];
                        string[] data = new string[2];
                        fields[0] = "Client_SerializePath";
                        fields[1] = "Client_HitCount";
                        data[0] = deSerialisePath;
                        // The stored hit count is the running mail plus attachment total, not the
                        // count of stored result entries, which are always empty lists here.
                        data[1] = Convert.ToString(objTempkyRes.TotalMailHits + objTempkyRes.TotalAttachmentHits);
                        
                        // The keyword row is found by KeywordId alone, and fCaseId selects the
                        // case database.
                        Filter FilterKeywordId = getFilter("KeywordId", SQLITE_OPERATOR.EQUAL, objSearchThread.keywordId);

                        filter = new Filter[] { FilterKeywordId };
                        // oLock only serialises the keyword threads among themselves; UpdateRecord
                        // also takes objLock against the scan-side writers.
                        lock (oLock)
                        {
                            this.UpdateRecord(string.Empty, fCaseId, TableType.KEYWORD_INFO, fields, data, filter, Logical_Operator.AND);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, strCommon, ex);
                }
                #endregion

                // Keyword progress fills the last 30 points after the scan's 70. keywordIndex is
                // the queue order, not the finishing order, so threads finishing out of order can
                // write a lower value after a higher one. Example: 4 keywords, index 2 gives 2/4 *
                // 30 + 70 = 85.
                float tempPercentatge =(float )(  (float)objSearchThread.keywordIndex /(float) totalCount);
                // The value is truncated. With 4 keywords, index 1 gives 0.25 × 30 = 7.5, which is
                // cut to 7, so 77 is stored.
                int percentag = (int)((tempPercentatge) * Search_Percentage_30) + Percentage_70;
                UpdateKeywordSearchPercentage(fCaseId, percentag);
            }
            catch (Exception objError)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objError);

            }
            finally
            {
                segmentResults = null;
                mailResults = null;
                segmentResults = null;
                deSerialisePath = null;
                keywordSerialize = null;
                
                // The last search thread to finish releases StartSearch. The decrement sits in
                // finally so a failing search still counts down; otherwise ThreadEvent.WaitOne in
                // StartSearch would block forever.
                if (Interlocked.Decrement(ref ThreadCounter) == 0)
                    ThreadEvent.Set();
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal Filter getFilter(string ColumnName, SQLITE_OPERATOR p_operator, object p_Value)
                {
                    Filter temp ;
                    temp=new Filter();
                    try                
                    {
                        temp.FieldName = ColumnName;
                        temp.Operator = p_operator;
                        temp.Value = p_Value;
                    }
                    catch (Exception ex)
                    {
                        this.m_objLogFile.LogError(CLASS_NAME, "GetFilter", ex);
                    }
                    return temp;
                }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool Serialize(PrinoVex.ISearch.ISearch.KeywordSearchResult results, string path)
        {
            string strcommon = "Serialize";
            Stream stream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = null;
            try
            {
                formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                // A null or empty path returns false before any file is opened.
                if (string.IsNullOrEmpty(path) == true)
                {
                    return false;
                }
                // FileMode.Create replaces an existing results file at this path.
                stream = File.Open(path, System.IO.FileMode.Create);
                formatter.Serialize(stream, results);
                return true;
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strcommon, ex);
                return false;
            }

            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                stream = null;
                formatter = null;
                strcommon = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PrinoVex.ISearch.ISearch.KeywordSearchResult DeSerializeKeyword(string p_strDeSerialiseFilePath)
        {
            string strcommom = "DeSerialize";
            FileStream stream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormatter = null;
            PrinoVex.ISearch.ISearch.KeywordSearchResult objResult = null;
            try
            {
                objBinaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                if (File.Exists(p_strDeSerialiseFilePath) == false)
                {
                    return objResult;
                }
                stream = File.Open(p_strDeSerialiseFilePath, System.IO.FileMode.Open);
                // A file that holds another type makes the cast throw. That is logged and null is
                // returned, so the search starts its totals from zero.
                objResult = (PrinoVex.ISearch.ISearch.KeywordSearchResult)objBinaryFormatter.Deserialize(stream);
                return objResult;
            }
            catch (Exception ex)
            {
                this.m_objLogFile.LogError(CLASS_NAME, strcommom, ex);

            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                stream = null;
                objBinaryFormatter = null;
            }
            strcommom = null;            
            return objResult;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateScanTimeInSourceFile(string pMD5Value, string CaseId ,bool IsStartScan)
        {
            string strCommon = "UpdateScanTimeInSourceFile";
            string[] field = null;
            string[] data = null;
            try
            {
                // IsStartScan picks the column: true writes ScanStartTime and false writes
                // ScanEndTime.
                if (IsStartScan)
                    field = new string[] { "ScanStartTime" };
                else
                    field = new string[] { "ScanEndTime" };

                // Stored as text in the current culture, for example "Mon 3 Jun 2024 4:05:06 PM";
                // it does not sort as a date.
                DateTime dtDate = DateTime.Now;
                string dateFormat = "ddd d MMM yyyy h:mm:ss tt";
                data = new string[] { dtDate.ToString(dateFormat) };
                // The row is matched on MD5Value through the locked single-column UpdateRecord.
                this.UpdateRecord(string.Empty, CaseId, TableType.SOURCE_FILES_DETAILS, field, data, "MD5Value", pMD5Value);
            }
            catch (Exception objExcep)
            {
                m_objLogFile.LogError(CLASS_NAME, strCommon, objExcep);
            }
        }

    }

}

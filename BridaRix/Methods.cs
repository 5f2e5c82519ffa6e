/*
 * Drives one mail source file through a MailExaminerManager: it scans the file, stores what the
 * scan finds, then searches it for stored keywords and records progress. The constructor
 * subscribes this object's handlers to the manager's events. While Scan runs, the manager raises
 * events for each mailbox, folder and mail, and the handlers save them using the current case id,
 * source MD5 and source path held in instance fields. Those fields and FolderItemCount must
 * therefore be set before Scan starts. Progress is written to the source-file row as text:
 * indexing fills 0 to 70 % and keyword search fills 70 to 100 %. StartSearch queues one
 * thread-pool search per keyword and blocks until all of them finish, and most database updates
 * are serialized on ObjLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using TORTEZA;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using PrinoVex.ISearch;
using CommonUtility;
using Logger;
using MailXaminerCommonUtility;
using MailXaminerContracts;
using MailXaminerUploaderClient;
using System.Diagnostics;
using Microsoft.Win32;
using System.Threading;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Result = PrinoVex.ISearch.ISearch.Result;
using KeywordSearchResult = PrinoVex.ISearch.ISearch.KeywordSearchResult;



namespace BridaRix
{
    /// <summary>
    /// Each instance keeps the state of the file being scanned in its fields. The event handlers
    /// read that state when the manager calls them, so it must describe the file that Scan is
    /// working on.
    /// </summary>
    class Methods
    {
        
        /// <summary>
        /// Passed as the class label on every log entry that this class writes.
        /// </summary>
        private const string CLASS_NAME = "Methods";
        /// <summary>
        /// Built in the constructor. Every database, scan, index and search call in this class goes
        /// through it, and the events it raises feed the m_objManager_* handlers below.
        /// </summary>
        MailExaminerManager.MailExaminerManager m_objManager;
        /// <summary>
        /// This class logs through its own ExceptionLogger instance, not through the shared one on
        /// MessageClass.
        /// </summary>
        ExceptionLogger m_objLogFile;
        internal string ReaderName = string.Empty;
        /// <summary>
        /// Counts mails per unique folder id and per unique mailbox id. The field is null until a
        /// caller assigns it. m_objManager_eGetMail fills it, and the dictionary can then be handed
        /// to UpdateFolderCountInDB to write the ItemCount columns.
        /// </summary>
        internal Dictionary<string, int> FolderItemCount;
        /// <summary>
        /// Maps an XML file path to the list of file paths it still lists. RemoveXmlEntry casts
        /// each value to List&lt;string&gt;, so a value of any other type makes that method throw
        /// and log.
        /// </summary>
        internal Hashtable XmlWithContent;
        /// <summary>
        /// Maps keyword id to keyword text. GetAllKeywordsFromDB replaces it. Each search thread
        /// reads its keyword text by id and uses Count as the total when it works out progress.
        /// </summary>
        internal Hashtable KeywordList;
        
        /// <summary>
        /// Raised once per mail by m_objManager_eGetMail and written to the source-file MailCount
        /// column. This class only ever increments it, so its value covers every mail seen since a
        /// caller last set it.
        /// </summary>
        internal int TotalFileItemCount = 0;
        /// <summary>
        /// Raised alongside TotalFileItemCount for each mail. Unlike that counter, this class never
        /// writes it to the database.
        /// </summary>
        internal int TotalMailCount = 0;
        
        /// <summary>
        /// Part of overall progress given to indexing. Together with Search_Percentage_30 it adds
        /// up to 100, and StartSearch writes that total at once when there are no keywords to
        /// search.
        /// </summary>
        internal int Percentage_70 = 70;
        /// <summary>
        /// Part of overall progress given to keyword search, which sits above the indexing part.
        /// The keyword threads scale their keyword index into this band.
        /// </summary>
        internal int Search_Percentage_30 = 30;

        /// <summary>
        /// Counts mails since the last MailCount write. The starting value of 100 is what makes the
        /// first mail of a scan cause a write at once.
        /// </summary>
        internal int UpdateMailCount = 100;
        
        /// <summary>
        /// Holds the current case id as a string. The mail, mailbox and folder handlers and the
        /// indexing progress handler all read this field, not a parameter.
        /// </summary>
        string m_intCaseID = string.Empty;
        /// <summary>
        /// Setting the id also writes it to the manager. If the constructor failed and left
        /// m_objManager null, the setter throws after the local field has already changed.
        /// </summary>
        public string CurrentCaseID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_intCaseID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_intCaseID = value;
                // The case id is passed on to the manager as well, which keeps both in step.
                m_objManager.CaseId = value;
            }
        }

        /// <summary>
        /// MD5 key of the current source file. Each SourceFile update that filters on MD5Value with
        /// this field, and each row the handlers save, belongs to whichever file was set here last.
        /// </summary>
        string m_strSrcFileMd5 = string.Empty;
        public string Source_FileMd5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_strSrcFileMd5;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strSrcFileMd5 = value;
                // The source MD5 is passed on to the manager as well. The event handlers use the
                // local copy.
                m_objManager.SourceFileMD5 = value;
            }
        }

        /// <summary>
        /// Path of the current source file. It is passed with each saved attachment and MD5 row.
        /// Unlike the case id and MD5, it is not passed on to the manager.
        /// </summary>
        string m_strSrcFilePath = string.Empty;
        public string Source_FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_strSrcFilePath;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_strSrcFilePath = value;
            }
        }
        
        /// <summary>
        /// Name of the subfolder placed under the case destination for ".nsf" input. If it is null,
        /// Path.Combine throws in Scan, the error is logged and Scan returns an empty folder name.
        /// </summary>
        public string NsfTempFolderPath;
        
        /// <summary>
        /// Released by m_objManager_eIndexingThreadRunning when indexing stops. Scan replaces it
        /// with a new, unsignalled event on each call.
        /// </summary>
        private ManualResetEvent WaitForIndexCompletion;
        /// <summary>
        /// Guards database writes made through UpdateRecord, the MD5 save in the mail handler and
        /// Save calls. This keeps the event-handler thread and the keyword search threads from
        /// writing at the same time.
        /// </summary>
        private object ObjLock;

        /// <summary>
        /// Passed to SaveMD5ToDB for each mail and to SaveAllMD5Values, where it tells the manager
        /// whether to compute duplicates.
        /// </summary>
        bool m_IsCalculateDup = false;
        public bool IsCalculateDuplicate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_IsCalculateDup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_IsCalculateDup = value;
            }
        }

        /// <summary>
        /// This field is private and nothing in this class assigns it again, so every keyword
        /// search passes false for it.
        /// </summary>
        bool m_RemoveDuplicates = false;
        
        //For Attachment filter
        bool m_IsAttachmentFilter = false;

        /// <summary>
        /// Number of keyword searches still running. StartSearch sets it to zero and raises it for
        /// each keyword, and each thread lowers it with Interlocked in its finally block.
        /// </summary>
        public int ThreadCounter;
        /// <summary>
        /// Signalled by the thread that lowers ThreadCounter to zero. StartSearch creates a new
        /// event before it queues any work.
        /// </summary>
        public ManualResetEvent ThreadEvent;
        
        /// <summary>
        /// The logger and both lock objects are created before the try block, so they exist even
        /// when building or wiring the manager fails. After such a failure m_objManager may be
        /// null, and later calls that use it fail inside their own catch blocks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Methods()
        {
            m_objLogFile = new ExceptionLogger("");
            ObjLock = new object();
            oLock = new object();

            try
            {
                XmlWithContent = new Hashtable();
                KeywordList = new Hashtable();
                m_objManager = new MailExaminerManager.MailExaminerManager();
                // All six handlers run on whichever thread the manager raises its events from.
                // Each one reads the current-file fields at that moment.
                m_objManager.eGetMailbox += new MailExaminerManager.MailExaminerManager.Mailbox_Found(m_objManager_eGetMailbox);
                m_objManager.eGetFolder += new MailExaminerManager.MailExaminerManager.Folder_Found(m_objManager_eGetFolder);
                m_objManager.eGetMail += new MailExaminerManager.MailExaminerManager.Mail_Found(m_objManager_eGetMail);
                m_objManager.eGetContact += new MailExaminerManager.MailExaminerManager.Contact_Found(m_objManager_eGetContact);
                m_objManager.eGetAttachment += new MailExaminerManager.MailExaminerManager.Attachment_Found(m_objManager_eGetAttachment);
                m_objManager.eIndexingThreadRunning += new MailExaminerManager.MailExaminerManager.IndexingThreadRunning(m_objManager_eIndexingThreadRunning);
                
                // The index field definitions are read from an XML subfolder next to the service
                // assembly.
                m_objManager.m_IndexingFieldsXmlFilePath = GetServiceStartUpPath() + @"\XML\IndexAttribute.xml";
                m_objManager.eGetPercentage += new UpdatePercentage(m_objManager_eGetPercentage);
                m_objManager.SetXmlFilePath(SearchInstanceType.PrimarySearch);
            }
            catch (Exception Ex)
            {
                // Construction does not throw. The failure is only logged, and the object may be
                // left with no manager or with only some handlers attached.
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, Ex);
            }
        }
        
        /// <summary>
        /// Saves each folder the reader reports under the current source MD5 and case id. A null
        /// argument is ignored. A non-Folder argument makes the cast throw, and that is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetFolder(object p_obj)
        {
            string strFunctionName = "m_objManager_eGetFolder";
            Folder objFold = null;
            try
            {
                if (p_obj != null)
                {
                    objFold = (Folder)p_obj;
                    m_objManager.AddFolderToDB(objFold, m_strSrcFileMd5, m_intCaseID);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
        }

        /// <summary>
        /// Saves each mailbox the reader reports, keyed the same way as folders. A null argument is
        /// skipped and a failed cast or save is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetMailbox(object p_obj)
        {
            string strFunctionName = "m_objManager_eGetMailbox";
            Mailbox objMailBox = null;
            try
            {
                if (p_obj!=null)
                {
                    objMailBox = (Mailbox)p_obj;
                    m_objManager.AddMailBoxToDB(objMailBox, m_strSrcFileMd5, m_intCaseID);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
        }
       
        /// <summary>
        /// Contacts the reader reports are accepted here, but nothing is stored for them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetContact(object p_obj)
        {
            string strFunctionName = "m_objManager_eGetContact";
            try
            {


            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetPercentage(int p_iPercentatge)
        {
            // The reader reports 0 to 100 for indexing, and this maps it into the first 70 % of
            // overall progress. For example, 50 becomes 0.5 * 70 = 35 %.
            float flLoc = (float)(((float)p_iPercentatge) / 100);

            p_iPercentatge = (int)(flLoc * Percentage_70);

            // Written as text such as "35 %" to the row for the current case and current MD5. The
            // scaled value can be at most 70, so the over-100 clamp in the callee never applies
            // here.
            UpdatePercentageInSourceFileTable(p_iPercentatge + " %", m_intCaseID);

        }
        
        /// <summary>
        /// Only a report that indexing has stopped does anything. A true value, meaning indexing is
        /// still running, is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eIndexingThreadRunning(bool p_isRunning, string p_folderID, string p_filePath)
        {
            if (p_isRunning == false)
            {
                // The indexing thread reports that it has stopped, which releases Scan when it is
                // waiting on an Advance scan.
                WaitForIndexCompletion.Set();
            }
        }
        
        /// <summary>
        /// Attachments are not saved from this event. m_objManager_eGetMail saves them from each
        /// mail's own Attachments list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetAttachment(object p_obj)
        {

        }

        /// <summary>
        /// Runs once for each mail the reader finds. It saves the mail's attachments and, when
        /// enabled, its MD5 row, writes the running mail count at intervals, and counts the mail
        /// against its folder and its mailbox.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objManager_eGetMail(object p_obj)
        {
            string StrMailBoxId = string.Empty;
            string StrFolderID = string.Empty;
            // Starts at 1 so that a folder seen for the first time is stored with a count of one.
            int iItemsCount = 1;
            try
            {
                // The as-cast gives null for a null or non-Mail argument. The three counters below
                // are still raised before the id lookup throws, and that exception is logged.
                Mail objMail = p_obj as Mail;

                // This runs once per mail found. The attachment save, the MD5 save and the count
                // updates below all depend on m_strSrcFileMd5 and m_intCaseID already being set
                // for the current file.
                TotalFileItemCount++;
                TotalMailCount++;
                UpdateMailCount++;
                
                // Folder and mailbox ids both come from the mail's own id chain, so every mail is
                // counted against exactly one folder and one mailbox.
                StrFolderID = objMail.m_objMail_ID.m_objFolderID.GetUniqueFolderID();
                
                StrMailBoxId = objMail.m_objMail_ID.m_objFolderID.m_objMailboxId.GetUniqueID();
                
                if (objMail.Attachments != null && objMail.Attachments.Count > 0)
                {
                    foreach (Attachment objAttachment in objMail.Attachments)
                    {

                        if (objAttachment != null)
                        {
                            // An attachment takes the mail's sent time. It falls back to the
                            // received time when the sent time is the MinValue placeholder.
                            if (objMail.SentOn != DateTime.MinValue)
                            {
                                objAttachment.CreationTime = objMail.SentOn;
                            }
                            else
                            {
                                objAttachment.CreationTime = objMail.ReceivedDateTime;
                            }
                            
                            // Each non-null attachment row is linked to its mail by the mail's
                            // unique id and subject, under the current MD5, case and source path.
                            m_objManager.SaveAttachToDB(m_strSrcFileMd5, objAttachment, m_intCaseID, m_strSrcFilePath, objMail.Subject, objMail.m_objMail_ID.GetUniqueID());
                        }
                    }
                }
                
                if (MessageClass.CalculateMd5Value == true)
                {
                    // Only the MD5 save is taken under ObjLock here. The attachment saves above
                    // run without it.
                    lock (ObjLock)
                    {
                        m_objManager.SaveMD5ToDB(m_strSrcFileMd5, objMail, m_intCaseID, m_strSrcFilePath, m_IsCalculateDup);
                    }
                }

                // The mail count is written to the database once about every 101 mails instead of
                // once per mail. The counter starts at 100, so the first mail triggers a write at
                // once.
                if (UpdateMailCount > 100)
                {
                    UpdateMailCount = 0;
                    UpdateMailCountInDB(TotalFileItemCount, m_strSrcFileMd5, m_intCaseID);
                }

                // FolderItemCount must be assigned before scanning starts. The first mail seen in
                // a folder or mailbox stores 1, and each later mail adds one.
                if (FolderItemCount.ContainsKey(StrFolderID))
                {
                    // Example: with 4 stored for a folder, the next mail reads 4 and stores 5.
                    iItemsCount = Convert.ToInt32(FolderItemCount[StrFolderID]);
                    FolderItemCount[StrFolderID] = ++iItemsCount;
                }
                else
                {
                    FolderItemCount.Add(StrFolderID, iItemsCount);
                }

                // Mailbox ids and folder ids share this one dictionary. They are told apart only
                // by their different unique id strings.
                if (FolderItemCount.ContainsKey(StrMailBoxId))
                {
                    iItemsCount = Convert.ToInt32(FolderItemCount[StrMailBoxId]);
                    FolderItemCount[StrMailBoxId] = ++iItemsCount;
                }
                else
                {
                    FolderItemCount.Add(StrMailBoxId, 1);
                }

                objMail = null;
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objManager_eGetMail", Ex);
            }
        }
        
        /// <summary>
        /// Writes ItemCount for each mailbox row and then each folder row of the reader whose
        /// unique id is in the dictionary. Rows with no entry are logged and skipped. The return
        /// value is the result of the last update made, and it is false when no row matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateFolderCountInDB(string p_ReaderMd5, string p_CaseId, Dictionary<string, int> p_FilenFolderCount)
        {
            bool blReturn = false;
            DataSet dsResults = null;
            Filter[] arrLocFilter = null;
            string[] arrLocFields = null;
            string[] arrLocData = null;
            string StrLocVal = string.Empty;
            try
            {
                // A null filter reads every mailbox row of this reader.
                dsResults = GetRecordsFromDB(p_ReaderMd5, p_CaseId, TableType.Mailbox, null);
                
                if (dsResults != null && dsResults.Tables.Count > 0 && dsResults.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in dsResults.Tables[0].Rows)
                    {
                        try
                        {
                            StrLocVal = Convert.ToString(dr["UniqueMailBoxId"]);
                            // A failure on one row is logged and the loop goes on with the rest.
                            if (p_FilenFolderCount.ContainsKey(StrLocVal))
                            {
                                // Example: with the dictionary holding the mailbox id mapped to
                                // 12, that row's ItemCount is set to "12".
                                arrLocFields = new string[] { "ItemCount" };
                                arrLocData = new string[] { p_FilenFolderCount[StrLocVal].ToString() };
                                arrLocFilter = new Filter[]{   
                                                    new Filter("UniqueMailBoxId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, StrLocVal)
                                                  
                                                                         };
                                blReturn = UpdateRecord(p_ReaderMd5, p_CaseId, TableType.Mailbox, arrLocFields, arrLocData, arrLocFilter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop MailBox]", StrLocVal + " not present");
                            }
                        }
                        catch (Exception Ex)
                        { 
                          m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop MailBox]", Ex);
                        }
                    }
                }
                // The folder pass runs even when the mailbox pass found no rows or failed.
                dsResults = GetRecordsFromDB(p_ReaderMd5, p_CaseId, TableType.Folder, null);
                
                if (dsResults != null && dsResults.Tables.Count>0 && dsResults.Tables[0].Rows.Count>0)
                {
                    foreach (DataRow dr in dsResults.Tables[0].Rows)
                    {
                        try
                        {
                            StrLocVal = Convert.ToString(dr["UniqueFolderId"]);

                            if (p_FilenFolderCount.ContainsKey(StrLocVal))
                            {
                                arrLocFields = new string[] { "ItemCount" };
                                arrLocData = new string[] { p_FilenFolderCount[StrLocVal].ToString() };
                                arrLocFilter = new Filter[]{   
                                                    new Filter("UniqueFolderId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, StrLocVal)
                                                                         };
                                // Each update overwrites blReturn, so an earlier failed update
                                // does not show in the result if a later one succeeds.
                                blReturn = UpdateRecord(p_ReaderMd5, p_CaseId, TableType.Folder, arrLocFields, arrLocData, arrLocFilter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop Folder]", StrLocVal + " not present");
                            }
                        }
                        catch (Exception Ex)
                        { 
                          m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB[For loop Folder]", Ex);
                        }
                      
                       
                    }
                }
             }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateFolderCountInDB", ex);
            }
            return blReturn;
        }

        /// <summary>
        /// Registers the given file with regsvr32 and blocks the caller until that process exits.
        /// The exit code is not checked, and any exception is swallowed without a log entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Registar_Dlls(string filePath)
        {
            try
            {
                // regsvr32 is run silently with the path in quotes. Failures are ignored.
                string Args = "/s " + "\"" + filePath + "\"";
                
                Process P = new Process();

                P.StartInfo.FileName = "regsvr32.exe";
                P.StartInfo.Arguments = Args;
                P.StartInfo.UseShellExecute = false;
                P.StartInfo.CreateNoWindow = true;

                P.StartInfo.RedirectStandardOutput = true;

                P.Start();
                // The call returns only after regsvr32 has finished.
                P.WaitForExit();

                P.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Formats the percentage as "n %", the shape that UpdatePercentageInSourceFileTable
        /// parses. The row is still picked by the current source MD5 field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateKeywordSearchPercentage(string p_iCaseId, int p_iPercentatge)
        {
            UpdatePercentageInSourceFileTable(p_iPercentatge + " %", p_iCaseId);

        }
        
        /// <summary>
        /// Example: "85 %" parses to 85 and is stored as given, while "150 %" is stored as "99 %".
        /// Returns the update result, or false when parsing or the update fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdatePercentageInSourceFileTable(string Percentage, string CaseID)
        {
            string strFunctionName = "UpdatePercentageInSourceFileTable";
            bool blReturn = false;
            string strPercent = string.Empty;
            string[] Fields = null;
            string[] Data = null;
            int iPercent = 0;
            Filter[] filter = null;
            try
            {
                strPercent = Percentage.Replace(" %", "");
                // The input must be an integer followed by " %". Anything else throws here, which
                // is logged, and no update is made.
                iPercent = Convert.ToInt32(strPercent);

                // A value over 100 is written as 99 %, not 100 %. Only the value that is over 100
                // is replaced; any other input is stored as given.
                if (iPercent > 100)
                {
                    Percentage = "99 %";
                }

                Fields = new string[1] { "PercentCompleted" };
                Data = new string[1] { Percentage };
                // The two filters are joined with And, so only the row of this case whose MD5Value
                // is the current file's is changed.
                filter = new Filter[2];
                
                Filter tempFilter = new Filter();
                tempFilter.FieldName = "CaseID";
                tempFilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                tempFilter.Value = CaseID;
                filter[0] = tempFilter;
                
                tempFilter = new Filter();
                tempFilter.FieldName = "MD5Value";
                tempFilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                // The MD5 comes from the field, not from a parameter. A call therefore updates
                // whichever source file is current when it runs, keyword search threads included.
                tempFilter.Value = m_strSrcFileMd5;
                filter[1] = tempFilter;
                
                blReturn = UpdateRecord(string.Empty, CaseID, TableType.SourceFile, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
                strPercent = null;
                filter = null;
            }
            return blReturn;
        }

        /// <summary>
        /// Writes status and percentage together in a single update. Unlike
        /// UpdatePercentageInSourceFileTable, it does not parse or clamp the percentage.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateStatusAndPercentageInSourceFileTable(string Status, string Percentage, string CaseID)
        {
            string strFunctionName = "UpdateStatusAndPercentageInSourceFileTable";
            bool blReturn = false;
            Filter[] filter = null;
            try
            {
                string[] Fields = new string[2] { "PercentCompleted", "ScanStatus" };
                string[] Data = new string[2] { Percentage, Status };
                filter = new Filter[2];
                
                Filter tempFilter = new Filter();
                tempFilter.FieldName = "CaseID";
                tempFilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                tempFilter.Value = CaseID;
                filter[0] = tempFilter;
                
                tempFilter = new Filter();
                tempFilter.FieldName = "MD5Value";
                tempFilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                tempFilter.Value = m_strSrcFileMd5;
                filter[1] = tempFilter;

                blReturn = UpdateRecord(string.Empty, CaseID, TableType.SourceFile, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
                filter = null;
            }
            return blReturn;
        }
        
        /// <summary>
        /// Sets UploadStatus on the current file's row. Unlike the other source-file updates, its
        /// filter has only MD5Value and no CaseID condition.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateFileUploadStatus(string Status, string CaseID)
        {
            string strFunctionName = "UpdateFileUploadStatus";
            string[] Fields = null;
            string[] Data = null;
            bool blReturn = false;
            Filter[] filter = null;
            try
            {
                Fields = new string[1] { "UploadStatus" };
                Data = new string[1] { Status };
                filter = new Filter[1]{   
                                                    new Filter ("MD5Value",Operator.Equal, m_strSrcFileMd5)
                                                                         };
                blReturn = UpdateRecord(string.Empty, CaseID, TableType.SourceFile, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Passes the call straight to the manager, with no try block, so a failure there reaches
        /// the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateHumanImageEntries(string p_ReaderMd5, string casId)
        {
            m_objManager.UpdateHumanImageEntries(p_ReaderMd5, casId);
        }
        
        /// <summary>
        /// Creates four single-column indexes: three on the mail table and one on the attachment
        /// table. Each call overwrites blReturn, so the result reflects only the last index,
        /// Extension on the attachment table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CreateIndex(string p_ReaderMD5, string CaseId)
        {
            string strFunctionName = "CreateIndex";

            bool blReturn = false;
            string[] Fields = null;
            try
            {
                Fields = new string[1] { "FolderId" };
                blReturn = m_objManager.CreateIndex(p_ReaderMD5,CaseId, "Index_Folder", TableType.EmailInfo, Fields);
                
                Fields = new string[1] { "IsBookmark" };
                blReturn = m_objManager.CreateIndex(p_ReaderMD5,CaseId, "Index_BookMark", TableType.EmailInfo, Fields);
                
                Fields = new string[1] { "IsDeleted" };
                blReturn = m_objManager.CreateIndex(p_ReaderMD5,CaseId, "Index_Delete", TableType.EmailInfo, Fields);

                Fields = new string[1] { "Extension" };
                blReturn = m_objManager.CreateIndex(p_ReaderMD5,CaseId, "Index_Ext", TableType.Attach, Fields);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Flushes pending MD5 rows and then attachment rows to the database. The return value is
        /// only the attachment result, and the MD5 result is overwritten.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SaveAllTransActionValues(string p_ReaderMd5, string p_iCaseId)
        {
            string strFunctionName = "SaveAllMD5Values";
            bool blReturn = false;
            try
            {
               
                blReturn = m_objManager.SaveAllMD5Values(p_ReaderMd5, p_iCaseId, m_IsCalculateDup);
                blReturn = m_objManager.SaveAllAttachValues(p_ReaderMd5, p_iCaseId);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Example: a file listing [a, b] loses a and is kept. Removing b then empties the list,
        /// drops the entry and deletes the XML file. An XML path with no entry is ignored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void RemoveXmlEntry(string XmlFilePath, string FilePathToRemove)
        {
            string strFunctionName = "RemoveXmlEntry";
            List<string> FileContent = null;
            try
            {
                if (XmlWithContent.ContainsKey(XmlFilePath))
                {
                    FileContent = (List<string>)XmlWithContent[XmlFilePath];
                    if (FileContent.Contains(FilePathToRemove))
                    {
                        FileContent.Remove(FilePathToRemove);
                    }
                    if (FileContent.Count == 0)
                    {
                        XmlWithContent.Remove(XmlFilePath);
                        if (File.Exists(XmlFilePath))
                        {
                            // The XML file is deleted only after the last path listed for it has
                            // been removed.
                            File.Delete(XmlFilePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                FileContent = null;
            }
        }
       
        /// <summary>
        /// Gives the folder of the running assembly. The constructor builds the index-fields XML
        /// path from it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string GetServiceStartUpPath()
        {
            string StrStartUpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return StrStartUpPath;
        }
        
        /// <summary>
        /// Builds a filter from its three parts. Clearing p_Value in finally only clears the local
        /// parameter; the filter keeps the value it was given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Filter GetFilter(string p_ColumnName, Operator p_operator, object p_Value)
        {
            Filter objFilter = new Filter();
            try
            {
                objFilter.FieldName = p_ColumnName;
                objFilter.Operator = p_operator;
                objFilter.Value = p_Value;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilter", ex);
            }
            finally
            {
                p_Value = null;
            }
            return objFilter;
        }
        
        /// <summary>
        /// Returns null when the manager call throws, and every caller in this class checks for
        /// null before reading tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSet GetRecordsFromDB(string p_ReaderMd5, string p_iCaseId, TableType p_objType, Filter[] p_objFilter)
        {
            DataSet objDs = null;
            try
            {
                objDs = m_objManager.GetFilteredDS(p_ReaderMd5, p_iCaseId, p_objType, p_objFilter);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetRecordsFromDB", Ex);
            }
            return objDs;
        }

        /// <summary>
        /// A manager failure leaves the empty list created above, but a null from the manager is
        /// returned as null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetAllSupportedSourceTypes()
        {
            ArrayList ALReaders = new ArrayList();
            try
            {
                ALReaders = m_objManager.GetAllSupportedSourceTypes();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedSourceTypes", ex);
            }
            return ALReaders;
        }

        /// <summary>
        /// Each path is deleted on its own. Null entries are skipped and a failure on one file is
        /// swallowed, so the rest are still tried.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteFiles(string[] FilesPaths)
        {
            try
            {
                if (FilesPaths != null)
                {
                    if (FilesPaths.Length > 0)
                    {
                        for (int i = 0; i < FilesPaths.Length; i++)
                        {
                            try
                            {
                                if (FilesPaths[i] != null)
                                {
                                    File.Delete(FilesPaths[i]);
                                }
                            }
                            catch (Exception ex)
                            {

                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteFiles", Ex);
            }
        }

        /// <summary>
        /// Deletes only the ".eml" files at the top level of the folder. Subfolders and other file
        /// types are left alone. A missing folder does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DeleteTemporaryCaseFiles(string p_strAppDestPath)
        {
            try
            {

                if (Directory.Exists(p_strAppDestPath))
                {
                    string[] FilesPaths = Directory.GetFiles(p_strAppDestPath, "*.eml",  SearchOption.TopDirectoryOnly);
                    DeleteFiles(FilesPaths);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteTemporaryCaseFiles", Ex);
            }
        }
        
        /// <summary>
        /// Scans one source file. It creates a reader for it, opens the reader database, records
        /// where that database is, clears rows from any earlier scan, stamps the start time and
        /// runs the manager's scan with the chosen scan type. It returns the reader GUID as text,
        /// which is also the reader's folder name, and sets IsSuccess from the manager's result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string Scan(CaseDetails p_CaseDetail, string DllPath, string f_dllXmlPath, MessageClass.ScanType objScanType, out bool IsSuccess)
        {
            const string strFunctionName = "Scan";
            object objReader = null;
            CreateParam m_objCreateParams = new CreateParam();
            string StrReaderFolderName = string.Empty;
            IsSuccess = false;
            string AppDestinationPath = string.Empty;
            FileInfo objFileInfo = null;
            try
            {
                AppDestinationPath = p_CaseDetail.AppDestinationPath;
                
                // Only the extension is used, so the file need not exist for this step.
                objFileInfo =  new FileInfo(p_CaseDetail.FileName);
                // The comparison is case sensitive, so only the lowercase ".nsf" extension gets
                // the extra temporary folder.
                if (objFileInfo.Extension.Equals(".nsf"))
                {
                    AppDestinationPath = Path.Combine(AppDestinationPath, NsfTempFolderPath);
                    if (!Directory.Exists(AppDestinationPath))
                    {
                        Directory.CreateDirectory(AppDestinationPath);
                    }
                }
                // A new event is created for each scan, before the reader is created, so a stop
                // signal left over from an earlier scan cannot release this one.
                WaitForIndexCompletion = new ManualResetEvent(false);
                
                // The reader gets the source path, the destination folder picked above and a fixed
                // third value, in that order.
                object[] CustomParams = new object[3];
                CustomParams[0] = p_CaseDetail.FileName;
                CustomParams[1] = AppDestinationPath;
                CustomParams[2] = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";      // Custom Params for NSF Reader
                // CreateInstance can return null. In that case the failure is logged, IsSuccess
                // stays false and the returned folder name is empty.
                objReader = m_objManager.CreateInstance(p_CaseDetail.FileName, DllPath, f_dllXmlPath , p_CaseDetail.ClassName, p_CaseDetail.MD5Value, p_CaseDetail.CaseID, CustomParams);
                if (objReader == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, strFunctionName, "create instance failed");
                }
                else
                {
                    // The returned object must implement IReader. Otherwise the cast throws, the
                    // error is logged and an empty folder name is returned.
                    StrReaderFolderName = Convert.ToString(((IReader)objReader).m_ReaderGuid);
                    CheckItemType m_objCheckType = new CheckItemType();
                    m_objCheckType.bCkhMail = true;
                    
                    // The reader database is named by the MD5 of the source path inside the
                    // reader's folder. The same path therefore always maps to the same database
                    // file name.
                    string SourceFilePath_DB = Path.Combine(StrReaderFolderName, createMD5Hash(p_CaseDetail.FileName)+".db");
                    
                    // The reader database is opened before the deletes and the scan that follow.
                    InitialiseReaderDB(SourceFilePath_DB);
                    
                    // Stores the reader database path on the source-file row chosen by this file's
                    // MD5.
                    UpdateRecord(string.Empty, p_CaseDetail.CaseID, TableType.SourceFile, new string[1] { "SourceFileDBPath" }, new string[1] { SourceFilePath_DB }, "MD5Value", p_CaseDetail.MD5Value);

                    // Existing mail, MD5, attachment, folder and mailbox rows for this file are
                    // deleted before the rescan, so items are not counted twice.
                    RemoveEntrieOfFileBeforeScan(p_CaseDetail.MD5Value, p_CaseDetail.CaseID, p_CaseDetail.MD5Value);
                    
                    // Only Advance is passed on as Advance; every other value becomes the
                    // manager's Default scan type.
                    TORTEZA.MailExaminerCommon.ScanType objTypeOfScan;
                    if (objScanType == MessageClass.ScanType.Advance)
                    {
                        objTypeOfScan = TORTEZA.MailExaminerCommon.ScanType.Advance;
                    }
                    else
                    {
                        objTypeOfScan = TORTEZA.MailExaminerCommon.ScanType.Default;
                    }

                    GetParams objCommonUtilParam = new GetParams();
                    // Attachment filtering is fixed to exclude all, so the check further down
                    // always takes its branch.
                    objCommonUtilParam.AttachFilter = new AttachFilterOptions();
                    
                    //Attachment filter : 
                    objCommonUtilParam.AttachFilter.ExcludeAll = true;

                    // Scan parameters carry the case id and the global MD5 setting, not values
                    // chosen by the caller.
                    objCommonUtilParam.m_caseID = p_CaseDetail.CaseID;

                    objCommonUtilParam.IsCalculateMD5 = MessageClass.CalculateMd5Value;

                    string LocLogInfo = "Scanning started :" + p_CaseDetail.FileName;
                    
                    m_objManager.LogInfoInDB(p_CaseDetail.CaseID, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.Message, LocLogInfo,false, false);
                    
                    // Only the start time is stamped here. ScanEndTime is written when
                    // UpdateScanTimeInSourceFile is called with false.
                    UpdateScanTimeInSourceFile(p_CaseDetail.MD5Value,p_CaseDetail.CaseID, true);
                   
                    if (objCommonUtilParam.AttachFilter.ExcludeAll == true)
                    {
                        m_IsAttachmentFilter = true;
                    }
                    
                    // Mail is the only item type the CheckItemType object enables.
                    TORTEZA.MailExaminerCommon.ScanParams m_objScanParam = new TORTEZA.MailExaminerCommon.ScanParams(objTypeOfScan, 1, Mode.Indexing, m_objCheckType, objCommonUtilParam);
                    // IsSuccess is the manager's own result. It stays false if any earlier step
                    // threw.
                    IsSuccess = m_objManager.Scan(DllPath, p_CaseDetail.FileName, StrReaderFolderName, m_objScanParam);
                    
                    // Only an Advance scan indexes on a separate thread. Scan waits here for that
                    // thread to report that it has stopped, so callers see finished indexing when
                    // Scan returns.
                    if (objTypeOfScan == TORTEZA.MailExaminerCommon.ScanType.Advance)
                    {
                        // The wait has no timeout, so Scan does not return until the stop report
                        // arrives.
                        WaitForIndexCompletion.WaitOne();
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                objReader = null;
                objFileInfo = null;
            }
            // Empty when the reader could not be created or something threw before its GUID was
            // read.
            return StrReaderFolderName;
        }

        /// <summary>
        /// Stamps either ScanStartTime or ScanEndTime on the row for the given MD5. The flag picks
        /// the column and the local clock gives the time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateScanTimeInSourceFile(string pStrMD5Value, string pCaseId, bool IsStartScan)
        {
            string strFunctionName = "UpdateScanTimeInSourceFile";
            string[] Fields = null;
            string[] Data = null;
            try
            {
                if (IsStartScan)
                {
                    Fields = new string[1] { "ScanStartTime" };
                }
                else
                {
                    Fields = new string[1] { "ScanEndTime" };
                }
                DateTime dtTime = DateTime.Now;

                // The time is stored as formatted text, for example "Mon 3 Jun 2024 4:05:06 PM".
                // The text follows the current culture.
                string StrDate = "ddd d MMM yyyy h:mm:ss tt";
                Data = new string[1] { dtTime.ToString(StrDate) };
                
                UpdateRecord("", pCaseId, TableType.SourceFile, Fields, Data, "MD5Value", pStrMD5Value);

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
        }
        
        /// <summary>
        /// Passes the search setting straight to the manager, which applies it to later searches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetPropertiesOfManager(bool PerformGlobalSearchOnSingleConcatenatedField)
        {
            m_objManager.PerformGlobalSearchOnSingleConcatenatedField = PerformGlobalSearchOnSingleConcatenatedField;
        }
        
        /// <summary>
        /// Adds a source-file row for the path unless a row for the same path already reports a
        /// scan status, and returns true in either case. MD5Value is filled before the check, so
        /// the caller gets the key even when the file is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddFileDetailsToSourceFileTable(string SourceFilePath_DB, string ReaderName, bool FileInUse, string SourceFilePath, string ScanStatus, string ScanType, string PercentCompleted, string CaseID,  out string MD5Value)
        {
            string strFunctionName = "AddFileDetailsToSourceFileTable";
            MD5Value = string.Empty;
            Table_Column.SourceFilesValue objValue = null;
            bool blReturn = false;
            Filter[] filter;
            FileInfo objFileInfo = null;
            try
            {
                // If the file is missing, reading Length throws. MD5Value has already been set by
                // then, so the method logs, returns false and still hands back the key.
                objFileInfo = new FileInfo(SourceFilePath);
                objValue = new Table_Column.SourceFilesValue();
                // The source file key is an MD5 of the current user name joined to the path, not
                // of the file's content. The same path added under another account gets a
                // different key.
                objValue.MD5Value = CalculateMD5_File(Environment.UserName + SourceFilePath);
                MD5Value = objValue.MD5Value;
                objValue.CaseID = Convert.ToString(CaseID);
                objValue.ReaderName = ReaderName;
                // The size is kept as megabyte text, for example "1.50", not as a byte count.
                objValue.FileSize = GetFileSizeInMB(objFileInfo.Length);
                objValue.SrcIsInUse = FileInUse;
                objValue.SrcFileName = SourceFilePath;
                objValue.ScanStatus = ScanStatus;
                objValue.ScanType = ScanType;
                objValue.PercentCompleted = PercentCompleted;
                //Storing Db file path
                
                objValue.SourceFileDBPath = SourceFilePath_DB;

                // Each row added through this method is tagged with the description of the Import
                // reader type.
                objValue.ReaderType = MessageClass.GetEnumDescription(MailExaminerManager.MailExaminerManager.ReaderType.Import);
               
                //Check if without case read file is present
                filter = new Filter[2]{   
                                                    new Filter("SrcFileName",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, objValue.SrcFileName),
                                                    new Filter("ScanStatus",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.IsNotNull, MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.CompleteIndexing))
                                                                         };
                //if Yes return true and don't update database as file is already Scanned
                blReturn = m_objManager.CheckForGivenEntry_DB(string.Empty, CaseID, TableType.SourceFile, filter);
                if (blReturn == true)// no need of scanning
                {
                    return blReturn;
                }

                int NoOfRecordsUpdate = 0;
                lock (ObjLock)
                {
                    // The row counts as added only when the manager reports at least one record
                    // written.
                    NoOfRecordsUpdate = m_objManager.Save(string.Empty, CaseID, TableType.SourceFile, objValue, false);
                }

                if (NoOfRecordsUpdate > 0)
                {
                    blReturn = true;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Hashes the given text through MD5HashCalculator, not the file at that path. It returns
        /// an empty string if hashing throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CalculateMD5_File(string p_FilePath)
        {
            string strFunctionName = "CalculateMD5_File";
            string MD5String = string.Empty;
            MD5HashCalculator m_objCalculator = null;
            try
            {
                m_objCalculator = new MD5HashCalculator();
                MD5String = m_objCalculator.ComputeMD5HashForString(p_FilePath);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            return MD5String;
        }
        
        /// <summary>
        /// Writes an upload request for one scanned reader as an XML batch file in the Hot_Uploader
        /// folder next to the assembly. This also sets the shared MessageClass.str_HotUploaderPath
        /// as a side effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateContractXml_Upload(CaseDetails p_objCaseDetail, string p_ReaderGuid)
        {
            string strFilepath = string.Empty;
            UploaderClientHelper objUploaderClientHelper = null;
            RequestToSubmitScannedFileDataContract objRequestSubmitDC = null;
            try
            {
                objUploaderClientHelper = new UploaderClientHelper();
                objRequestSubmitDC = new RequestToSubmitScannedFileDataContract();
                strFilepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                objRequestSubmitDC.MD5HashOfFile = p_objCaseDetail.MD5Value;
                objRequestSubmitDC.CaseID = p_objCaseDetail.CaseID.ToString();
                // The reader folder is the case destination joined with the reader GUID that Scan
                // returned.
                objRequestSubmitDC.ReaderDirectoryAbsolutePath = Path.Combine(p_objCaseDetail.AppDestinationPath, p_ReaderGuid);
                objRequestSubmitDC.ReaderID = p_ReaderGuid;
                
                MessageClass.str_HotUploaderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.str_HotUploaderName;
                if (!Directory.Exists(MessageClass.str_HotUploaderPath))
                {
                    Directory.CreateDirectory(MessageClass.str_HotUploaderPath);
                }
                strFilepath = Path.Combine(MessageClass.str_HotUploaderPath, "BRASATRO_Batch.xml");
                int Counter = 1;
                // Picks the first free name, for example BRASATRO_Batch.xml, then
                // BRASATRO_Batch1.xml, then BRASATRO_Batch2.xml, so that a batch still waiting for
                // upload is not overwritten.
                while (File.Exists(strFilepath))
                {
                    strFilepath = Path.Combine(MessageClass.str_HotUploaderPath, "BRASATRO_Batch"+Counter++ +".xml");
                }


                // A serialization failure is logged and no batch file may be left behind. The
                // caller is not told.
                objUploaderClientHelper.SerializeRequestDataContractToXML(strFilepath, objRequestSubmitDC);
            }
            catch (Exception Ex) { 
               m_objLogFile.LogError(CLASS_NAME, "CreateContractXml_Upload", Ex);
            }
        }
        
        /// <summary>
        /// Marks the given file's row as in use, but only when the case has at least one
        /// source-file row. A dataset with no tables makes the Tables[0] check throw, and that is
        /// logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateStatusOfSourceFilesAsInUse(string CaseID, string p_ReaderMd5)
        {
            string strFunctionName = "UpdateStatusOfSourceFilesAsInUse";
            Filter[] filter = null;
            Filter myfilter;
            DataSet ds = null;
            try
            {
                ds = getAllSourceFilesForCurrentCase(CaseID);
                if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                {
                    string[] Fields = new string[1] { "SrcIsInUse" };
                    // The value stored is the description text of SQLite_Bool_Status.TRUE.
                    string[] Data = new string[1] { MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.SQLite_Bool_Status.TRUE) };
                    filter = new Filter[2];
                    myfilter = new Filter();
                    myfilter.FieldName = "CaseID";
                    myfilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                    myfilter.Value = CaseID;
                    filter[0] =myfilter;
                    myfilter = new Filter();
                    myfilter.FieldName = "MD5Value";
                    myfilter.Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal;
                    myfilter.Value = p_ReaderMd5;
                    filter[1] = myfilter;
                    UpdateRecord(string.Empty, CaseID, TableType.SourceFile, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
                filter = null;
                ds = null;
            }
        }
        
        /// <summary>
        /// Falls back to the raw byte count as text if formatting fails. A file of 0 bytes gives
        /// "0.00".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetFileSizeInMB(long FileSizeInBytes)
        {
            string strFileSize = FileSizeInBytes.ToString();
            try
            {
                // Megabytes with two decimals. For example, 1572864 bytes gives "1.50".
                strFileSize = ((double)FileSizeInBytes / (1024 * 1024)).ToString("0.00");
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFileSizeInMB", Ex);
            }
            return strFileSize;
        }
        
        /// <summary>
        /// Example: if the last row for the MD5 has status Deleted, the result is true. If the last
        /// row has any status other than Deleted or CompleteIndexing, its SrcIsInUse value decides.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool IsSourceFileInUse(string p_ReaderMd5, string CaseID)
        {
            string strFunctionName = "IsSourceFileInUse";
            string StrScanStatus = string.Empty;
            bool IsInUse = false;
            DataSet ds = null;
            try
            {
                ds = getAllSourceFilesForCurrentCase(CaseID);
                if (ds != null && ds.Tables[0] != null)
                {
                    // Single quotes are doubled so that the MD5 value can sit inside a
                    // DataTable.Select string literal.
                    DataRow[] dr = ds.Tables[0].Select("MD5Value='" + (p_ReaderMd5 ?? string.Empty).Replace("'", "''") + "'");
                    
                    // A file with no row for this MD5 is reported as in use.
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
                                StrScanStatus = Convert.ToString(dr[i]["ScanStatus"]);
                                // When several rows match, the last row decides the result. A
                                // Deleted row counts as in use. A CompleteIndexing row leaves the
                                // earlier result unchanged.
                                if (StrScanStatus.Equals(MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Deleted)))
                                {
                                    IsInUse = true;
                                }
                                else if (StrScanStatus != MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.CompleteIndexing))
                                {
                                    // A DBNull in SrcIsInUse makes this cast throw. That row is
                                    // logged and skipped, and the earlier result stands.
                                    IsInUse = (bool)dr[i]["SrcIsInUse"];
                                }
                            }
                            catch (Exception eex) {
                                m_objLogFile.LogError(CLASS_NAME, strFunctionName + "[For Loop]", eex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
                ds = null;
            }
            return IsInUse;
        }
        
        /// <summary>
        /// Updates rows where one column equals the given id. The return value is the manager's
        /// result, or false when it throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateRecord(string p_ReaderMd5, string p_iCaseId, TableType p_objTableType, string[] p_objFields, string[] p_objData, string p_ColumnName, string p_objID)
        {
            string strFunctionName = "UpdateRecord";
            bool blReturn = false;
            try
            {
                // Every database update made through this class is serialized on ObjLock.
                lock (ObjLock) 
                {
                    blReturn = m_objManager.UpdateRecord(p_ReaderMd5, p_iCaseId, p_objTableType, p_objFields, p_objData, p_ColumnName, p_objID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
            }
            return blReturn;
        }

        /// <summary>
        /// Filter-based form used by most updates in this class. It takes ObjLock in the same way
        /// as the single-column form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateRecord(string p_ReaderMd5, string p_iCaseId, TableType tableType, string[] fields, string[] data, Filter[] p_objFilt, Logical_Operator p_objLogOper)
        {
            string strFunctionName = "UpdateRecord";
            bool blReturn = false;
            try
            {
                lock (ObjLock) 
                {
                    blReturn = m_objManager.UpdateRecord(p_ReaderMd5, p_iCaseId, tableType, fields, data, p_objFilt, p_objLogOper);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return blReturn;
        }

        /// <summary>
        /// Example: ".pst" becomes "*.pst" and matches a reader whose Extensions value is "*.PST".
        /// A list item that is not ReaderDetails makes the foreach cast throw, which is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetDllName(ArrayList p_AllReaders, string p_Extension, out string ReaderName, out string DllName, out string Category, out string ClassName)
        {
            DllName = null;
            Category = null;
            ClassName = null;
            ReaderName = null;
            try
            {
                // A reader is matched by comparing its whole Extensions string, ignoring case,
                // against "*" plus the extension. An empty extension is matched against "*.*". The
                // first match wins, and the out values stay null when nothing matches.
                if (string.IsNullOrEmpty(p_Extension))
                {
                    p_Extension = "*.*";
                }
                else
                {
                    p_Extension = "*" + p_Extension;
                }
                if (p_AllReaders != null && p_AllReaders.Count > 0)
                {
                    
                    foreach (MailExaminerManager.MailExaminerManager.ReaderDetails RD in p_AllReaders)
                    {
                        if (RD.Extensions.ToLower() == p_Extension.ToLower())
                        {
                            DllName = RD.DllName;
                            Category = RD.Category;
                            ClassName = RD.ClassName;
                            ReaderName = RD.Name;
                            break;
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetDllName", MessageClass.ErrMsg_AllReadetsListIsEmpty);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllName", ex);
            }
        }
        
        /// <summary>
        /// Creates the BRASATRO folder in common application data and the MailXaminer folder under
        /// it. It records that path in shared state and then starts the manager. Returns false if
        /// any step throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CreateAppDirectory()
        {
            string strFunctionName = "CreateAppDirectory";
            string p_strDirectoryPath;
            bool blreturn = false;
            try
            {
                p_strDirectoryPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRASATRO");
                {
                    if (!Directory.Exists(p_strDirectoryPath))
                    {
                        Directory.CreateDirectory(p_strDirectoryPath);
                    }
                }

                // Gives the MailXaminer folder under the BRASATRO folder in common application
                // data. This path becomes the storage root used when no case is set.
                p_strDirectoryPath = p_strDirectoryPath.TrimEnd('\\') + "\\MailXaminer";
                {
                    if (!Directory.Exists(p_strDirectoryPath))
                    {
                        Directory.CreateDirectory(p_strDirectoryPath);
                    }
                }

                MessageClass.AppDestinationPathWithoutCase = p_strDirectoryPath;

                // Called only after both folders exist and the shared path is set.
                m_objManager.InitialiseApp_Startup();
                
                blreturn = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
                blreturn = false;
            }
            return blreturn;
        }

        /// <summary>
        /// Looks up CaseDirectoryPath for the case and makes sure that folder exists. An empty case
        /// id returns an empty path without a database query.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string CreateAppStoragePathAccordingToCase(string CurrentCaseID)
        {
            string strFunctionName = "CreateAppStoragePathAccordingToCase";
            string strCasePath = string.Empty;
            string[] Fields = null;
            Filter[] filter = null;
            DataSet dsResult = null;
            try
            {
                if (!string.IsNullOrEmpty(CurrentCaseID))
                {
                    Fields = new string[1] { "CaseDirectoryPath" };
                    filter = new Filter[1]{   
                                                    new Filter("CaseID",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal,CurrentCaseID)

                                             };
                    dsResult = m_objManager.GetFilteredDS(string.Empty, string.Empty, TableType.Case, Fields, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);

                    if (dsResult != null && dsResult.Tables.Count > 0 && dsResult.Tables[0].Rows.Count > 0)
                    {
                        // Only the first matching row is read.
                        strCasePath = Convert.ToString(dsResult.Tables[0].Rows[0]["CaseDirectoryPath"]);
                    }
                    // When no case row is found the path stays empty and CreateDirectory throws.
                    // That is logged, and an empty path is returned.
                    if (!Directory.Exists(strCasePath))
                    {
                        Directory.CreateDirectory(strCasePath);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return strCasePath;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearReaderMapping()
        {
            if (m_objManager != null)
            {
                m_objManager.ClearReaderMapping();
            }
        }
        
        /// <summary>
        /// For the row whose path equals p_sourceFilePath and that is not in use, it inserts or
        /// updates the ReaderArchive record with the reader GUID and a reader XML description.
        /// Returns true when at least one such row was handled, even if the save itself failed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SerailizeAllReaders(string CurrentCaseID, string p_AppDestPath, string readerGuid, string p_sourceFilePath)
        {
            string strFunName = "SerailizeAllReaders";
            bool blReturn = false;
            Table_Column.ReaderArchValue objReaderVal = null;

            try
            {
                DataSet dsAll = getAllSourceFilesForCurrentCase(CurrentCaseID);
                if (dsAll != null && dsAll.Tables.Count > 0)
                {
                    foreach (DataTable dsCases in dsAll.Tables)
                    {
                        if (dsCases != null && dsCases.Rows.Count > 0)
                        {
                            
                            foreach (DataRow dr in dsCases.Rows)
                            {
                                

                                string sourceFilePathFromDB = Convert.ToString(dr["SrcFileName"]);
                                string readerNameFromDB = Convert.ToString(dr["ReaderName"]);
                                // Convert.ToBoolean throws on DBNull. That ends the whole loop
                                // through the outer catch, not just this row.
                                bool SrcFileIsInUse = Convert.ToBoolean(dr["SrcIsInUse"]);
                                string MD5ValueOfSrcfile = Convert.ToString(dr["MD5Value"]);
                                // Only a row for the given path that is not in use gets a reader
                                // archive record. The record is inserted when none exists for its
                                // MD5, and updated otherwise.
                                if (SrcFileIsInUse == false)
                                {
                                    if (sourceFilePathFromDB == p_sourceFilePath)
                                    {
                                        if (string.IsNullOrEmpty(p_AppDestPath))
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, strFunName, "AppDestination path is null. So creating in temp folder.");
                                            // Falls back to a Temp folder at the root of the drive
                                            // the service runs from.
                                            p_AppDestPath = CreateTempFolder();
                                        }
                                        // The sub type comes from the manager, looked up by the
                                        // source path stored in the row.
                                        string strReaderSubType = m_objManager.GetReaderSubType(sourceFilePathFromDB);

                                        bool IsECMReaderId = CheckIfReaderIdIsPresent(CurrentCaseID, MD5ValueOfSrcfile);
                                        if (!IsECMReaderId)
                                        {
                                            objReaderVal = new Table_Column.ReaderArchValue();
                                            objReaderVal.ReaderID = readerGuid;
                                            objReaderVal.SrcFileMd5 = MD5ValueOfSrcfile;
                                            objReaderVal.XmlString = getXmlString(readerNameFromDB, strReaderSubType);

                                            // A new archive record stores the description of
                                            // SQLite_Bool_Status.True in ReaderArchiveFileDeleted.
                                            objReaderVal.ReaderArchiveFileDeleted = MessageClass.GetEnumDescription(SQLite_Bool_Status.True);
                                            lock (ObjLock)
                                            {
                                                m_objManager.Save(string.Empty, CurrentCaseID, TableType.ReaderArchive, objReaderVal, false);
                                            }
                                        }
                                        else
                                        {
                                            // An existing record keeps its other columns; only the
                                            // reader id and XML text are replaced.
                                            string[] Fields = { "ReaderID", "XmlString" };
                                            string[] Data = { readerGuid, getXmlString(readerNameFromDB, strReaderSubType) };
                                            Filter[] filter = new Filter[1]{
                                                        new Filter("MD5Value",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal,MD5ValueOfSrcfile)            
                                                                            };

                                            UpdateRecord(string.Empty, CurrentCaseID, TableType.ReaderArchive, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
                                        }
                                        blReturn = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, Ex);
            }
            return blReturn;
        }

        /// <summary>
        /// Example: an assembly on drive D gives "D:\Temp". If the first step throws, null is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string CreateTempFolder()
        {
            string FilePath = null;
            try
            {
                FilePath = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location);
                FilePath = FilePath.TrimEnd('\\') + "\\Temp";
                if (!Directory.Exists(FilePath))
                {
                    Directory.CreateDirectory(FilePath);
                }


                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateTempFolder", ex);
            }
            return FilePath;
        }
        
        /// <summary>
        /// True only when the ReaderArchive table has a row for the MD5. A null dataset, no rows or
        /// a failed query all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckIfReaderIdIsPresent(string CurrentCaseID, string p_SrcFileMd5)
        {
            string strFunctionName = "CheckIfReaderIdIsPresent";
            bool blReturn = false;
            DataSet dsResult = null;
            DataTable dtResult = null;
            Filter[] filter = null;
            try
            {
                filter = new Filter[1]{   
                                                    new Filter("MD5Value",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal,p_SrcFileMd5)

                                         };

                dsResult = GetRecordsFromDB(string.Empty, CurrentCaseID, TableType.ReaderArchive, filter);

                if (dsResult != null && dsResult.Tables.Count > 0)
                {
                    dtResult = dsResult.Tables[0];
                    if (dtResult.Rows.Count > 0)
                    {
                        blReturn = true;
                    }
                    else
                    {
                        blReturn = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Writes the object with BinaryFormatter to the item-count file in the given folder,
        /// replacing any earlier file. Write failures are logged only, and the caller cannot tell
        /// them apart from success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SerializeHash_ItemCount(object p_objDictionary, string p_AppDestPath)
        {
            string strFunctionName = "SerializeHash_ItemCount";
            bool blReturn = false;
            try
            {
                string pStrFile = p_AppDestPath + "\\" + MessageClass.FolderCountFileName;
                Serialize(p_objDictionary, pStrFile);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            // This method always returns false.
            return blReturn;
        }
        
        /// <summary>
        /// Reads the item-count file written by SerializeHash_ItemCount. A missing file or a failed
        /// read gives null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, Hashtable> DeserializeHash_ItemCount(string p_AppDestPath)
        {
            string strFunctionName = "DeserializeHash_ItemCount";
            Dictionary<string, Hashtable> dictObj = null;
            object objTemp = null;
            try
            {
                string filePath = p_AppDestPath + "\\" + MessageClass.FolderCountFileName;
                objTemp = DeSerialize(filePath);
                if (objTemp != null)
                {
                    // The file must hold a Dictionary<string, Hashtable>. Any other type throws
                    // here, which is logged, and null is returned.
                    dictObj = (Dictionary<string, Hashtable>)objTemp;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                objTemp = null;
            }
            return dictObj;
        }
        
        /// <summary>
        /// FileMode.Create replaces any existing file, and the stream is closed in finally even
        /// when serialization throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Serialize(object p_obj, string Path)
        {
            string strFunctionName = "Serialize";
            bool blReturn = false;
            FileStream objFileStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormat = null;
            try
            {
                objFileStream = new FileStream(Path, FileMode.Create, FileAccess.Write);
                objBinaryFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                objBinaryFormat.Serialize(objFileStream, p_obj);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
                objFileStream = null;
                objBinaryFormat = null;
            }
            // This method always returns false, even after a successful write.
            return blReturn;
        }
        
        /// <summary>
        /// Returns null when the file is missing or when reading it throws. Both cases are logged
        /// only when an exception occurs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private object DeSerialize(string Path)
        {
            string strFunctionName = "DeSerialize";
            FileStream objFileStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormat = null;
            object objReturn = null;
            try
            {
                if (File.Exists(Path))
                {
                    objFileStream = new FileStream(Path, FileMode.Open, FileAccess.Read);
                    objBinaryFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    objReturn = objBinaryFormat.Deserialize(objFileStream);
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
                objFileStream = null;
                objBinaryFormat = null;
            }
            return objReturn;
        }
        
        /// <summary>
        /// Builds a one-element reader description such as &lt;Reader Name ="X" SubType="Y"
        /// ScanType="Advance" /&gt;. ScanType is always Advance, whatever scan was run. The values
        /// are inserted as given.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string getXmlString(string readerType, string ReaderSubType)
        {
            StringBuilder strBuilder = null;
            try
            {
                strBuilder = new StringBuilder(@"<?xml version=""1.0"" encoding=""utf-8"" ?>");
                strBuilder.Append("<ReaderInfo> ");
                strBuilder.Append(" <Reader Name =\"" + readerType + "\" ");
                strBuilder.Append(" SubType=\"" + ReaderSubType + "\" ");
                strBuilder.Append(" ScanType=\"" + TORTEZA.MailExaminerCommon.ScanType.Advance.ToString() + "\"   />");
               
                
                strBuilder.Append(" </ReaderInfo>");
            }
            catch (Exception ex)
            {

            }
            return Convert.ToString(strBuilder);
        }

        /// <summary>
        /// Returns null when the manager call throws. Callers check for null before they read the
        /// tables.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataSet getAllSourceFilesForCurrentCase(string p_iCurrCaseID)
        {
            DataSet ds = null;
            try
            {
                ds = m_objManager.getAllSourceFilesForCurrentCase(p_iCurrCaseID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getAllSourceFilesForCurrentCase", ex);
            }
            return ds;
        }

        /// <summary>
        /// Loads the case's keywords into KeywordList keyed by KeywordId. StartSearch reads that
        /// list, so this must run first for new keywords to be searched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GetAllKeywordsFromDB(string p_iCaseId)
        {
            string strFunctionName = "GetAllKeywordsFromDB";
            DataSet dsKeywords = new DataSet();
            try
            {
                dsKeywords = GetRecordsFromDB(string.Empty, p_iCaseId, TableType.CaseSearchInfo, null);
                if (dsKeywords != null && dsKeywords.Tables[0] != null && dsKeywords.Tables[0].Rows.Count > 0)
                {
                    // The list is replaced only when the table has rows. With no rows the previous
                    // keywords are kept. A duplicate KeywordId throws on Add, which stops filling
                    // the list partway.
                    KeywordList = null;
                    KeywordList = new Hashtable();
                    for (int i = 0; i < dsKeywords.Tables[0].Rows.Count; i++)
                    {
                        KeywordList.Add(dsKeywords.Tables[0].Rows[i]["KeywordId"], dsKeywords.Tables[0].Rows[i]["Keyword"]);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }

        /// <summary>
        /// Runs every keyword search for one reader and blocks until all are done. The progress
        /// written by the threads ends somewhere between 70 and 100 %.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StartSearch(string iCaseId, string ReaderGUID, string appPathWithCase)
        {
            string strFunctionName = "StartSearch";
            int keywordIndex = 0;
            SearchThreadParams param = null;
            try
            {
                // Both the event and the counter are reset before the early returns, so a later
                // wait never sees a signal left from an earlier run.
                ThreadEvent = new ManualResetEvent(false);
                ThreadCounter = 0;
                
                // A null list means no keyword search runs, and the progress is left as it is.
                if (KeywordList == null)
                {
                    return;
                }
                
                if (KeywordList.Count == 0)
                {
                    //file will not folder if there is no file, skip search and mark search for all files as done
                    UpdateKeywordSearchPercentage(iCaseId, Percentage_70 + Search_Percentage_30);
                    return;
                }

                Searchdel objSearchDel = keywordSearchThread;
                ArrayList readersIdList = new ArrayList();
                // Every keyword thread searches the same one-element list holding this reader's
                // GUID.
                readersIdList.Add(ReaderGUID);

                foreach (string keywordID in KeywordList.Keys)
                {
                    param = new SearchThreadParams();
                    keywordIndex++;
                    param.ReaderGUID = readersIdList;
                    param.keywordId = keywordID;
                    param.appPathWithCase = appPathWithCase;
                    param.keywordIndex = keywordIndex;
                    // keywordIndex runs from 1 to the keyword count in dictionary order, and each
                    // thread uses it to work out its progress value.
                    param.CaseId = iCaseId;
                    // The counter is raised before the work item is queued, so a thread that
                    // finishes quickly cannot drive the count to zero and set ThreadEvent while
                    // other keywords are still being queued.
                    Interlocked.Increment(ref ThreadCounter);
                    WaitCallback queueSearch = new WaitCallback(objSearchDel);
                    
                    // Each keyword runs on its own thread-pool thread, so several searches and
                    // their database updates can run at once.
                    ThreadPool.QueueUserWorkItem(queueSearch, param);
                }
                // Blocks until every queued keyword thread has decremented ThreadCounter to zero.
                // With no keywords queued this would never return, which is why the empty-list
                // case returns earlier.
                ThreadEvent.WaitOne();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                param = null;
            }

        }

        /// <summary>
        /// Searches mails and attachments for one keyword and adds the new hit counts to those
        /// stored earlier. It serializes the totals to a file named after the keyword id and
        /// records that path and the hit total on the keyword's row.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void keywordSearchThread(Object param)
        {
            string StrFunctionName = "keywordSearchThread";
            List<Result> MailResults = null;
            List<Result> AttachResults = null;
            KeywordSearchResult resultsCurrent = null;
            KeywordSearchResult resultsSerialized = null;
            string serializedKeywordSearchFileObject = null;
            string CaseId = string.Empty;
            List<Result> MailRes = new List<Result>();
            List<Result> AttachRes = new List<Result>();
            int keywordsCount = 0;
            SearchThreadParams csarame = null;
            ArrayList ReaderIdList = null;
            SearchReturnTypeParams sparams = null;
            SearchReturnTypeParams spAttParams = null;
            int totalHitsMail = 0;
            int totalHitsAtt = 0;
                
            try
            {
                MailResults = null;
                AttachResults = null;
                serializedKeywordSearchFileObject = null;
                resultsCurrent = null;
                resultsSerialized = null;
                bool serializeCurrent = false;

                csarame = (SearchThreadParams)param;
                Filter[] fltarr = null;
                
                // The total is read when the thread runs. If KeywordList is replaced meanwhile,
                // progress is worked out against the new count.
                keywordsCount = KeywordList.Count;
                
                CaseId = csarame.CaseId;
                
                MailRes = new List<Result>();
                AttachRes = new List<Result>();
                
                ReaderIdList = new ArrayList();

                try
                {
                    // Path is the case folder joined with the keyword id. A null case folder makes
                    // Path.Combine throw, which is logged before progress is still written.
                    serializedKeywordSearchFileObject = Path.Combine(csarame.appPathWithCase, csarame.keywordId);

                    // Hits from an earlier serialized result for this keyword are carried forward
                    // and the new search hits are added to them, so the stored totals build up
                    // across runs.
                    resultsSerialized = DeSerializeKeyword(serializedKeywordSearchFileObject);
                    if (resultsSerialized != null)
                    {
                        totalHitsMail = resultsSerialized.TotalMailHits;
                        totalHitsAtt = resultsSerialized.TotalAttachmentHits;
                    }

                    // The keyword text is looked up by id at this point and then passed with the
                    // reader list and the fixed duplicate flag.
                    sparams = m_objManager.SearchMails(KeywordList[csarame.keywordId].ToString(), csarame.ReaderGUID, m_RemoveDuplicates, true, SearchInstanceType.PrimarySearch);

                    if (sparams != null)
                    {
                        totalHitsMail = totalHitsMail + sparams.TotalHits;
                    }
                    if (MailResults != null)
                    {
                        MailResults = null;
                    }
                    
                    spAttParams = m_objManager.SearchAttachments(KeywordList[csarame.keywordId].ToString(), csarame.ReaderGUID, m_RemoveDuplicates, true, SearchInstanceType.PrimarySearch);
                    
                    if (spAttParams != null)
                    {
                        totalHitsAtt = totalHitsAtt + spAttParams.TotalHits;
                    }
                    if (AttachResults != null)
                    {
                        AttachResults = null;
                    }
                    

                    if (csarame.ReaderGUID != null)
                    {
                        ReaderIdList.AddRange(csarame.ReaderGUID);
                    }

                    resultsCurrent = new KeywordSearchResult();
                    
                    // The stored mail and attachment result lists are new empty lists. Only the
                    // totals and the reader list carry search data.
                    resultsCurrent.MailResult = MailRes;
                    resultsCurrent.AttachmentResult = AttachRes;
                    resultsCurrent.TotalMailHits = totalHitsMail;
                    resultsCurrent.TotalAttachmentHits = totalHitsAtt;
                    resultsCurrent.SearchedReaderId = ReaderIdList;

                    MailRes = null;
                    AttachRes = null;

                    if (resultsCurrent != null)
                    {
                        // The result file is named by the keyword id inside the case folder and is
                        // overwritten on each run. The database row is updated only when this
                        // write succeeds.
                        serializeCurrent = Serialize(resultsCurrent, serializedKeywordSearchFileObject);
                    }

                    if (serializeCurrent == true)
                    {
                        //Getting number of rows in Results of mail and attachment : 
                        int LocRecords = 0;
                        if (resultsCurrent.MailResult != null)
                        {
                            LocRecords = resultsCurrent.MailResult.Count;
                        }
                        if (resultsCurrent.AttachmentResult != null)
                        {
                            LocRecords = LocRecords + resultsCurrent.AttachmentResult.Count;
                        }



                        // Example: earlier totals of 5 mail and 2 attachment hits plus new hits of
                        // 3 and 1 store 8 and 3, and Client_HitCount is written as "11".
                        string[] Fields = new string[] { 
                                                            "Client_SerializePath",
                                                            "Client_HitCount"  
                                                     };

                        string[] Data = new string[] { serializedKeywordSearchFileObject,
                                                        Convert.ToString(resultsCurrent.TotalMailHits + resultsCurrent.TotalAttachmentHits)
                                                     };

                        // The row is chosen only by KeywordId within the case passed to
                        // UpdateRecord.
                        Filter ClFilter = getFilter("KeywordId", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, csarame.keywordId);
                        
                        fltarr = new Filter[1]{   
                                                    ClFilter

                                             };
                        // This lock on oLock nests outside the ObjLock taken by UpdateRecord. Both
                        // locks are always taken in that order here.
                        lock (oLock)
                        {
                            this.UpdateRecord(string.Empty, CaseId, TableType.CaseSearchInfo, Fields, Data, fltarr, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);
                        }
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, StrFunctionName, ex);
                }
                // Keyword search progress fills the band above the 70 % used by indexing. For
                // example, keyword 3 of 6 gives (3/6)*30 + 70 = 85 %. Threads can finish out of
                // order, so a lower value may be written after a higher one.
                float flLoc = (float)((float)csarame.keywordIndex / (float)keywordsCount);

                int intLoc = (int)(flLoc * Search_Percentage_30) + Percentage_70;

                UpdateKeywordSearchPercentage(CaseId, intLoc);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, StrFunctionName, ex);
            }
            finally
            {
                resultsSerialized = null;
                resultsCurrent = null;
                AttachResults = null;
                MailResults = null;
                AttachResults = null;
                serializedKeywordSearchFileObject = null;
                // Only the thread that brings the counter to zero releases StartSearch. This runs
                // in finally, so a failed search still counts as finished.
                if (Interlocked.Decrement(ref ThreadCounter) == 0)
                {
                    ThreadEvent.Set();
                }
            }
        }

        /// <summary>
        /// Created in the constructor and used only around the keyword-row update in the search
        /// threads.
        /// </summary>
        private object oLock;

        /// <summary>
        /// Same as GetFilter, without the finally block. The search threads use it to build the
        /// keyword filter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Filter getFilter(string ColumnName, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator p_operator, object p_Value)
        {
            Filter objFilter = new Filter();
            try
            {
                objFilter.FieldName = ColumnName;
                objFilter.Operator = p_operator;
                objFilter.Value = p_Value;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilter", ex);
            }
            return objFilter;
        }
        
        /// <summary>
        /// Matches WaitCallback's signature, which lets StartSearch wrap keywordSearchThread for
        /// the thread pool.
        /// </summary>
        public delegate void Searchdel(Object param);

        /// <summary>
        /// Overload that the search thread calls because resultsCurrent is typed
        /// KeywordSearchResult. It returns true only after the write completes, and FileMode.Create
        /// replaces any earlier result file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Serialize(KeywordSearchResult results, string path)
        {
            string strFunctionName = "Serialize";
            Stream stream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatForResults = null;
            try
            {
                binaryFormatForResults = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                if (string.IsNullOrEmpty(path))
                {
                    // An empty path is treated as failure, so no database update follows in the
                    // search thread.
                    return false;
                }
                stream = File.Open(path, FileMode.Create);
                binaryFormatForResults.Serialize(stream, results);
                return true;
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
                return false;
            }
            finally
            {
                if (stream != null)
                {
                    stream.Close();
                }
                stream = null;
                binaryFormatForResults = null;
                strFunctionName = null;
            }
        }
        
        /// <summary>
        /// Asks the manager to stop the reader working on the path and then to stop indexing. A
        /// null or empty path does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void StopScanning(string FilePath)
        {
            string strFunctionName = "StopScanning";
            try
            {
                if (!string.IsNullOrEmpty(FilePath))
                {
                    m_objManager.StopProcess(FilePath);
                    m_objManager.StopIndexingProcess();
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
        }

        /// <summary>
        /// Sets the file's ScanStatus to the Deleted description. IsSourceFileInUse then reports
        /// the file as in use. The manager is called directly, so this update does not take
        /// ObjLock.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateScanStatusToCancel(string CaseID, string p_ReaderMd5)
        {
            string strFunctionName = "UpdateScanStatusToCancel";
            try
            {

                Filter[] filter = new Filter[1]{   
                                                    new Filter("MD5Value",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal,p_ReaderMd5)

                                         };

                string[] Fields = new string[1] { "ScanStatus" };

                string[] Data = new string[1] { MessageClass.GetEnumDescription(TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.SourceFilesInfo.FileScanStatus.Deleted) };

                m_objManager.UpdateRecord(string.Empty, CaseID, TableType.SourceFile, Fields, Data, filter, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator.And);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }

        /// <summary>
        /// Returns null when no result file exists yet, which lets the first search for a keyword
        /// start its totals at zero. A file of another type fails the cast, which is logged, and
        /// null is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeywordSearchResult DeSerializeKeyword(string p_strDeSerialiseFilePath)
        {
            string strFunctionName = "DeSerialize";
            FileStream objFileStream = null;
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter objBinaryFormat = null;
            KeywordSearchResult result = null;
            try
            {
                objBinaryFormat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                if (!File.Exists(p_strDeSerialiseFilePath))
                {
                    return result;
                }
                objFileStream = File.Open(p_strDeSerialiseFilePath, FileMode.Open);
                result = (KeywordSearchResult)objBinaryFormat.Deserialize(objFileStream);
                
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                if (objFileStream != null)
                {
                    objFileStream.Close();
                }
                objFileStream = null;
                objBinaryFormat = null;
            }
            strFunctionName = null;
            return result;
        }
        
        /// <summary>
        /// Example: "Case&lt;1&gt;" gives true at the "&lt;" check. A null or empty name gives
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckIfInvalidCharsArePresent(string str)
        {
            bool blReturn = false;
            // A case name containing a double quote, "<" or ">" is refused.
            string[] arrInvalidChars = { "\"" ,"<" ,">" };
            try
            {
                if (!string.IsNullOrEmpty(str))
                {
                    for (int i = 0; i < arrInvalidChars.Length; i++)
                    {
                        if (arrInvalidChars[i] != null)
                        {
                            string strInvalidLetter = Convert.ToString(arrInvalidChars[i]);
                            if (str.Contains(strInvalidLetter))
                            {
                                blReturn = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfInvalidCharsArePresent", ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// The name is used only to check for forbidden characters. The lookup itself is by
        /// CurrentCaseID, so a valid name with an existing id returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CreateCase(string p_CaseName, string CurrentCaseID)
        {
            string strFunctionName = "CreateCase";
            bool blReturn = false;
            DataSet dsResults = null;
            try
            {
                // This only reports whether a case row with CurrentCaseID already exists. It
                // creates nothing and returns false for an empty name.
                if (!string.IsNullOrEmpty(p_CaseName))
                {
                    bool blInvalidStrPresentInCaseName = CheckIfInvalidCharsArePresent(p_CaseName);

                    if (blInvalidStrPresentInCaseName == true)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strFunctionName, MessageClass.ErrMsg_InvalidCharsInCaseName + " CaseName:" + p_CaseName);
                        return blReturn;
                    }

                    Filter objFilter = GetFilter("CaseID", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, CurrentCaseID);
                    Filter[] filter = new Filter[1]{   
                                                     objFilter               
                                                 };
                    dsResults = GetRecordsFromDB(string.Empty, string.Empty, TableType.Case, filter);
                    if (dsResults != null && dsResults.Tables.Count > 0)
                    {
                        DataTable dt = dsResults.Tables[0];
                        if (dt.Rows.Count > 0)
                        {
                            blReturn = true;
                        }
                        else
                        {
                            blReturn = false;
                        }
                    }
                    else
                    {
                        blReturn = false;
                    }
                }
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                p_CaseName = null;
                strFunctionName = null;
                dsResults = null;
            }
            return blReturn;
            
        }
        
        /// <summary>
        /// Passes the case storage folder to the manager's case setup. Failures are logged only.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AssignAppStoragePath_DB(string AppStoragePath)
        {
            string strFunctionName = "AssignAppStoragePath_DB";
            try
            {
                m_objManager.InitialiseCase(AppStoragePath);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
            }
        }
        
        /// <summary>
        /// Opens or prepares the reader database at the given path through the manager. Scan calls
        /// this before any rows for the file are deleted or saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitialiseReaderDB(string p_strFileName)
        {
            string strFunName = "InitialiseReaderDB";
            try
            {
                m_objManager.InitialiseReader(p_strFileName);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, Ex);
            }
            finally
            {
                strFunName = null;
            }
        }
        
        /// <summary>
        /// Example: any input gives 16 hash bytes and so 32 hex characters. Paths that differ only
        /// in letter case hash differently. An empty string is returned if hashing throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string createMD5Hash(string input)
        {
            StringBuilder Sb = new StringBuilder();
            try
            {
                MD5 md5 = System.Security.Cryptography.MD5.Create();

                // The path is encoded as UTF-8, so every character of it takes part in the hash.
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);

                byte[] hash = md5.ComputeHash(inputBytes);

                for (int i = 0; i < hash.Length; i++)
                {
                    // Gives 32 uppercase hex characters.
                    Sb.Append(hash[i].ToString("X2"));
                }
            }
            catch(Exception ex)
            {
              m_objLogFile.LogError(CLASS_NAME, "createMD5Hash", ex);
            }
            return Sb.ToString();
        }
        
        /// <summary>
        /// Writes a case log entry with the given label. The two false flags are passed unchanged,
        /// as they are in Scan.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddLog(string p_CaseID, string p_strDescription, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel p_objLabel)
        {
            string strFunctionName = "AddLog";
            try
            {
                m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription,false, false);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
            }
        }
        
        /// <summary>
        /// Writes MailCount on the row for the given MD5. The manager is called directly, so this
        /// write does not take ObjLock, although the mail handler calls it while other threads may
        /// be updating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateMailCountInDB(int TotalMailCount, string p_strReaderMd5, string p_iCaseId)
        {
            string strFunctionName = "UpdateMailCountInDB";
            string[] arrLocFields = null;
            string[] arrLocData = null;
            try
            {
                arrLocFields = new string[1] { "MailCount" };
                arrLocData = new string[1] { TotalMailCount.ToString() };
                m_objManager.UpdateRecord(string.Empty, p_iCaseId, TableType.SourceFile, arrLocFields, arrLocData, "MD5Value", p_strReaderMd5);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
            }
        }
        
        /// <summary>
        /// Asks the manager to update the MD5 status rows for the reader. Success is not reported,
        /// and the return value is always false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool UpdateDeDupDtatus(string p_ReaderMd5, string CaseID)
        {
            string strFunctionName = "UpdateDeDupDtatus";
            bool blreturn = false;
            try
            {
                m_objManager.UpdateMD5Status(p_ReaderMd5,CaseID);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
            }
            // This method always returns false.
            return blreturn;
        }
        
        /// <summary>
        /// Returns the manager's database path for the case, or an empty string if the lookup
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string InitialiseCaseDBPath(string p_intCurrentID)
        {
            string strFunctionName = "InitialiseCaseDBPath";
            string strDBPath = string.Empty;
            try
            {
                strDBPath = m_objManager.GetCaseDBPath(p_intCurrentID);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            return strDBPath;
        }

        /// <summary>
        /// Deletes the reader's mail, attachment, folder and mailbox rows and its MD5 rows in the
        /// case. The return value is only the result of the last delete, on the mailbox table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool RemoveEntrieOfFileBeforeScan(string p_ReaderMD5, string p_iCaseId, string p_ReaderMd5)
        {
            string strFunctionName = "RemoveEntrieOfFileBeforeScan";
            bool blReturn = false;
            Filter[] filter = null;
            try
            {
                // A null filter is passed, and DeleteRecords receives no filter for the mail table
                // of this reader.
                blReturn = m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.EmailInfo, filter);

                filter = new Filter[1]{
                                                    new Filter("ReaderMD5",TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal,p_ReaderMd5)
                                         };
                // MD5 rows are matched by their ReaderMD5 column, so only this reader's entries
                // are removed from the case-level table.
                blReturn = m_objManager.DeleteRecords(string.Empty, p_iCaseId, TableType.MD5, filter);
                blReturn = m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.Attach, filter);
                blReturn = m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.Folder, (Filter[])null);
                blReturn = m_objManager.DeleteRecords(p_ReaderMD5, p_iCaseId, TableType.Mailbox, (Filter[])null);
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            return blReturn;
        }
        
        /// <summary>
        /// Builds a case value with the given name, the current time as text for both dates and the
        /// Open status. It is not saved here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Table_Column.CaseTabValue GetCaseDetails(string p_CaseName, string CaseID)
        {
            string strFunctionName = "GetCaseDetails";
            Table_Column.CaseTabValue objReturn = null;
            try
            {
                objReturn = new Table_Column.CaseTabValue();
                objReturn.CaseName = p_CaseName;
                objReturn.CaseCreationDate = System.DateTime.Now.ToString();
                objReturn.LastModifiedDate = System.DateTime.Now.ToString();
                objReturn.CaseStatus = MessageClass.CASE_STATUS_OPEN.ToString();


            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, Ex);
            }
            finally
            {
                strFunctionName = null;
            }
            return objReturn;
        }

        /// <summary>
        /// Sets up the primary search instance from the given DLL and destination folder. The
        /// keyword searches need it to have been created first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CreateSearchInstance(string p_dllPath, string p_AppdestinationPath)
        {
            m_objManager.CreateSearchInstance(SearchInstanceType.PrimarySearch, p_dllPath, p_AppdestinationPath);
        }
    }
}

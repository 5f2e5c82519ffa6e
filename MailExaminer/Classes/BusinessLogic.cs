/*
 * Part of the BusinessLogic class that sits between the forms and the examiner manager. It exposes
 * synchronized events and fetches single journal and contact items from a source file found
 * through the reader ID. On first run it locates an installation directory, copies support
 * libraries there and registers one of them with regsvr32. It also keeps a privileged-mail list on
 * disk in step with the manager, grows an in-memory contact evidence table with duplicate checks
 * and a reader-to-tab map, sorts mixed ID lists by type, and routes send-for-review requests.
 * State shared between calls lives in fields such as m_dTblContactEvidences, m_dictReaderToTabMap
 * and m_objUploadPrg, and in static fields of MessageClass.
 */
namespace MailExaminer.Classes
{
    #region "using"

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.SysMessagingItems;
    using MailExaminer;
    using MailExaminer.Classes;
    using MailExaminer.Forms;
    using MailExaminerManager;
    using Microsoft.Win32;
    using SysFramework.Tools;

    #endregion "using"
 
    public partial class BusinessLogic
    {
        /// <summary>
        /// The Synchronized attribute makes each add and remove accessor in this group lock on the
        /// BusinessLogic instance. Subscriptions from different threads are therefore applied one
        /// at a time, and none is lost in a concurrent += or -=.
        /// </summary>
        internal event OnGettingContact eOnGettingContact
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cp += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cp -= value; }
        }
       
        internal event OnGettingJournal eOnGettingJournal
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cq += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cq -= value; }
        }

        internal event OnEvidenceDelete eOnDeleteEvidence
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cr += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cr -= value; }
        }

        internal event OnAddEvidence eOnAddEvidence
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cs += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cs -= value; }
        }

        internal event ExportCheckedItems e_ExportCheckedItems
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { ct += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { ct -= value; }
        }

        internal event ExportSingleItem eExportSingleitem
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cu += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cu -= value; }
        }

        internal event OnSendForReview eOnSendForReview
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cv += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cv -= value; }
        }

        internal event OnPrivilege_UpdateEvidence_Search eUpdateEvidence_Search
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { cw += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { cw -= value; }
        }


        #region "Events"

        /// <summary>
        /// This is used for calendar for Outlook client.
        /// Worker Dequeue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DequeueCalendar(object p_obj)
        {
            string MethodName = "DequeueCalendar";
            try
            {
                
            }
            finally
            {
                p_obj = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DequeueJournal(object p_obj)
        {
            string MethodName = "DequeueJournal";
            JournalItem objJournalItem = null;
            BLDequeParam objParam = null;
            try
            {
                // p_obj must be a BLDequeParam whose objItem holds a JournalItem. Any other shape
                // throws InvalidCastException, which the catch below only logs, so no handler
                // runs.
                objParam = (BLDequeParam)p_obj;
                objJournalItem = (JournalItem)(objParam.objItem);

                // Handlers subscribed through the eOnGettingJournal accessors are invoked here.
                // The null check skips the call when nobody has subscribed.
                if (this.cq != null)
                {
                    this.cq(objJournalItem);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            finally
            {
                objJournalItem = null;
                p_obj = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal JournalItem GetJournal(object objJournalID)
        {
            JournalItem objJournal = null;
            string MethodName = "GetJournal";
            JournalID objJournalId = null;
            try
            {
                // The argument is typed object but must be a JournalID. The reader ID nested
                // inside its folder and mailbox IDs selects which source file the manager opens.
                objJournalId = (JournalID)objJournalID;
                string strSourceFilePath = GetSourceFilePathFromReaderGUID(objJournalId.m_objFolderID.m_objMailboxId.m_strReaderID);
                TORTEZA.MailExaminerCommon.GetParams objpGetparams = new TORTEZA.MailExaminerCommon.GetParams();
                objpGetparams.EnumMode = TORTEZA.MailExaminerCommon.Mode.STANDALONE;
                // Null comes back when the cast, the path lookup or the manager call throws,
                // because the exception is only logged and objJournal keeps its initial value.
                objJournal = this.m_objManager.GetJournal(strSourceFilePath, objpGetparams, objJournalId);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            return objJournal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ContactItem GetContact(object objContactID)
        {

            ContactItem objContact = null;
            string MethodName = "GetContact";
            ContactID objObjectId = null;
            try
            {
                // The same pattern as GetJournal, but with a ContactID; a wrong argument type is
                // logged and null is returned.
                objObjectId = (ContactID)objContactID;
                string strSourceFilePath = GetSourceFilePathFromReaderGUID(objObjectId.m_objFolderID.m_objMailboxId.m_strReaderID);
                TORTEZA.MailExaminerCommon.GetParams objpGetparams = new TORTEZA.MailExaminerCommon.GetParams();
                objpGetparams.EnumMode = TORTEZA.MailExaminerCommon.Mode.STANDALONE;
                // Unlike GetJournal, this request carries an attachment filter set to exclude
                // every attachment.
                objpGetparams.AttachFilter = new AttachFilterOptions();
                objpGetparams.AttachFilter.ExcludeAll = true;
                objContact = this.m_objManager.GetContact(strSourceFilePath, objpGetparams, objObjectId);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            return objContact;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Image f_objMenuClass_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
        {
            string MethodName = "f_objMenuClass_GetImageEvent";
            Image objImage = null;
            try
            {
                // Forwards the menu's image request to the GetImageEvent handler. The caller gets
                // null when there is no handler or when the handler throws.
                if (GetImageEvent != null)
                {
                    objImage = GetImageEvent(objImageRequired);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            return objImage;
        }
        /// <summary>
        /// Loads Lotus notes DLL i.e. LCPPN.DLL 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadNotesDLL()
        {
            string strLNPrerequisitePath = string.Empty;

            try
            {
                // The marker file LNPrerequisite.txt beside the running assembly records that
                // setup has already run. While it exists, the whole block is skipped, whatever
                // IsFirstRun says.
                string strStartUpPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                strLNPrerequisitePath = strStartUpPath + "\\LNPrerequisite.txt";

                FileInfo fileLNPrerequisite = new FileInfo(strLNPrerequisitePath);

                if (!fileLNPrerequisite.Exists)
                {
                    // A missing IsFirstRun setting makes ToUpper throw on null; that lands in the
                    // outer catch and is only logged. The comparison is case-insensitive, so true,
                    // True or TRUE all pass.
                    var strRunTimeConfig = ConfigurationManager.AppSettings["IsFirstRun"].ToUpper();
                    if (strRunTimeConfig.ToUpper() == "TRUE".ToUpper())
                    {
                        #region //Mnanually selecting Lotus DLLs at first start of App
                        // Registry.GetValue returns the given null default when the installer key
                        // or its PROGDIR value is absent. That null sends the user to the manual
                        // path dialog instead.
                        object keyvalue = Registry.GetValue("HKEY_CURRENT_USER\\Software\\Lotus\\Notes\\Installer", "PROGDIR", null);
                        LotusNotesPath objLotusNotesPath;
                        if (keyvalue == null)
                        {
                            objLotusNotesPath = new LotusNotesPath();
                            // ShowDialog blocks until the dialog closes, so the LotusNotesPath
                            // read below happens only afterwards.
                            objLotusNotesPath.ShowDialog();
                        }
                        else
                        {
                            string strFileName = Application.ExecutablePath;
                            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                            // The registry path is written into the exe configuration and
                            // IsFirstRun is cleared. RefreshSection drops the cached appSettings,
                            // so the read below sees the value just saved rather than the one
                            // loaded at startup.
                            config.AppSettings.Settings["LotusNotesPath"].Value = keyvalue.ToString();
                            config.AppSettings.Settings["IsFirstRun"].Value = "false";
                            config.Save(ConfigurationSaveMode.Modified);
                            ConfigurationManager.RefreshSection("appSettings");
                        }
                        // Both the dialog branch and the registry branch arrive here, so this one
                        // read covers either source of the path.
                        string strLotusNotesPath = ConfigurationManager.AppSettings["LotusNotesPath"].ToString();
                        if (!string.IsNullOrEmpty(strLotusNotesPath))
                        {
                            // On successful registration IsFirstRun is saved as false again, this
                            // time opening the configuration by executable path. On failure the
                            // setting is left as it was.
                            bool blResult = loadLNComDLL(strLotusNotesPath);
                            if (blResult == true)
                            {
                                Configuration config = ConfigurationManager.OpenExeConfiguration(Application.ExecutablePath);
                                config.AppSettings.Settings["IsFirstRun"].Value = "false";
                                config.Save(ConfigurationSaveMode.Modified);
                                ConfigurationManager.RefreshSection("appSettings");
                                Application.DoEvents();
                            }
                            // The marker is created whether or not loadLNComDLL succeeded, so on
                            // later starts the first-run block is skipped either way.
                            fileLNPrerequisite.Create(); 

                        }
                        else
                        {
                            // With an empty path no marker is written, so the same first-run steps
                            // run again on the next start.
                            m_objLogFile.LogError(CLASS_NAME, "LoadNotesDLL", "LotusNotesPath is empty", null);
                        }
                        #endregion
                    }
                } 
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadNotesDLL", objException);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool loadLNComDLL(string p_strLotusNotesPath)
        {
            string MethodName = "loadLNComDLL";
            try
            {
                m_objLogFile.LogInformation("LN Path1::");

                // The target directory is held as object, so each use below converts it back with
                // ToString.
                object strLotusMapiPath = p_strLotusNotesPath;

                m_objLogFile.LogInformation("App Path1::" + Application.StartupPath);
                m_objLogFile.LogInformation("Root Path1::" + strLotusMapiPath);
                // Each support file is copied from the startup folder only if present there,
                // overwriting any copy at the target. A failure in any of the first three copies
                // jumps to the outer catch and returns false without registering anything.
                if (File.Exists(Path.Combine(Application.StartupPath, "ChilkatRelDll.lib")))
                {
                    File.Copy(Path.Combine(Application.StartupPath, "ChilkatRelDll.lib"),
                   Path.Combine(strLotusMapiPath.ToString(), "ChilkatRelDll.lib"), true);
                }

                m_objLogFile.LogInformation("App Path2::" + Application.StartupPath);
                m_objLogFile.LogInformation("Root Path2::" + strLotusMapiPath);
                if (File.Exists(Path.Combine(Application.StartupPath, "CkBaseRelDll.lib")))
                {
                    File.Copy(Path.Combine(Application.StartupPath, "CkBaseRelDll.lib"),
                 Path.Combine(strLotusMapiPath.ToString(), "CkBaseRelDll.lib"), true);
                }

                m_objLogFile.LogInformation("App Path3::" + Application.StartupPath);
                m_objLogFile.LogInformation("Root Path3::" + strLotusMapiPath);
                if (File.Exists(Path.Combine(Application.StartupPath, "lcppn.dll")))
                {
                    File.Copy(Path.Combine(Application.StartupPath, "lcppn.dll"),
               Path.Combine(strLotusMapiPath.ToString(), "lcppn.dll"), true);
                }

                m_objLogFile.LogInformation("App Path4::" + Application.StartupPath);
                m_objLogFile.LogInformation("Root Path4::" + strLotusMapiPath);
                // This copy has its own try, so an error here is logged and the method still goes
                // on to register whatever file already sits at the target path.
                try
                {
                    if (File.Exists(Path.Combine(Application.StartupPath.ToString(), "PrinoVexInternal.dll")))
                    {
                        File.Copy(Path.Combine(Application.StartupPath, "PrinoVexInternal.dll"),
                   Path.Combine(strLotusMapiPath.ToString(), "PrinoVexInternal.dll"), true);
                    }

                    m_objLogFile.LogInformation("App Path5::" + Application.StartupPath);
                    m_objLogFile.LogInformation("Root Path5::" + strLotusMapiPath);

                }
                catch (Exception e1)
                {
                    m_objLogFile.LogError(CLASS_NAME, MethodName, e1);
                }
                m_objLogFile.LogInformation("LN Path::" + strLotusMapiPath.ToString());
                bool blResult;

                // Registration targets the copy in the target directory, not the one in the
                // startup folder. The method's result is exactly registerCOMdll's result.
                blResult = registerCOMdll(Path.Combine(strLotusMapiPath.ToString(), "PrinoVexInternal.dll"));
                if (blResult == true)
                {
                    return true;
                }
                return false;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool registerCOMdll(string dllName)
        {
            try
            {
                // Path.Combine returns its second argument when that argument is rooted. For the
                // absolute path passed in by loadLNComDLL, fullPath is therefore just dllName, for
                // example C:\Notes\PrinoVexInternal.dll.
                string fullPath = Path.Combine(Application.StartupPath, dllName);
                m_objLogFile.LogInformation("dllName" + dllName.ToString());
                // The path is wrapped in quotes so that a directory with spaces stays one
                // argument. The /s switch makes regsvr32 run without its message boxes, e.g. /s
                // "C:\Program Files\App\lib.dll".
                string arg = "/s \"" + fullPath + "\"";


                Process myProc = new Process();

                myProc.StartInfo.FileName = "regsvr32.exe";
                myProc.StartInfo.Arguments = arg;
                // UseShellExecute must be false for RedirectStandardOutput to be allowed.
                // CreateNoWindow keeps a console window from appearing.
                myProc.StartInfo.UseShellExecute = false;
                myProc.StartInfo.CreateNoWindow = true;
                myProc.StartInfo.RedirectStandardOutput = true;
                myProc.Start();
                // WaitForExit blocks the caller until regsvr32 finishes. True is returned after
                // the process exits; false comes only from an exception thrown in this block, such
                // as the executable failing to start.
                myProc.WaitForExit();
                myProc.Close();
                return true;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "registerCOMdll", objException);
                return false;
            }
        }
        #endregion "Events"

        #region " v1.1.0.0 "
     
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool MarkGivenMailAsPrivilege(List<string> CompleteMailIDs, string p_ReaderMd5, bool IsMarkPrivilege)
        {
            string MethodName = "MarkGivenMailAsPrivilege";
            string filePath = string.Empty;
            List<string> list = null; bool bl;
            bool blResult = false;
            try
            {
               // The privileged list is a serialized List<string> of complete mail IDs kept in the
               // application destination folder. When the file is missing, the method starts from
               // an empty list.
               filePath = MessageClass.str_AppDestinationPath + "\\" + MessageClass.str_PrivilegeMailFileName;

                if (File.Exists(filePath))
                {
                    list = (List<string>)this.Deserialise(filePath);
                }
                else
                {
                    list = new List<string>();                   
                }

                // Marking adds only IDs not yet present and unmarking removes only present ones,
                // so repeated IDs are harmless. E.g. stored [A, B] with input [B, C]: marking
                // gives [A, B, C], unmarking gives [A].
                foreach (string item in CompleteMailIDs)
                {
                    if (IsMarkPrivilege)
                    {
                        if (!list.Contains(item))
                            list.Add(item);
                    }
                    else
                    {
                        if (list.Contains(item))
                            list.Remove(item);
                    }                        
                }

                // The file is rewritten before the manager is called, so the local list is already
                // updated even if the calls below throw.
                this.Serialize(list, filePath);
            
                // Holding MessageClass.objLock means two calls of this method cannot run their
                // manager updates at the same time.
                lock (MessageClass.objLock)
                {
                    bl = false;
                    if (ISConnected())                    
                        bl = true;

                    // The first call always goes through the existing manager and is told whether
                    // a connection exists. When connected, a freshly initialised manager repeats
                    // the same call, and its result replaces blResult.
                    blResult = m_objManager.MarkAsPrivilege_GivenMails(p_ReaderMd5, MessageClass.i_CurrentCaseID, CompleteMailIDs, IsMarkPrivilege,bl);
                    if (ISConnected())
                    {
                        global::MailExaminerManager.MailExaminerManager objManager = new global::MailExaminerManager.MailExaminerManager();
                        objManager.InitialiseApp_Startup();
                        blResult = objManager.MarkAsPrivilege_GivenMails(p_ReaderMd5, MessageClass.i_CurrentCaseID, CompleteMailIDs, IsMarkPrivilege,bl);
                    }
                }

                // Handlers subscribed through eUpdateEvidence_Search receive the same IDs and
                // flag. They run only when nothing above threw, since an exception skips straight
                // to the catch.
                if (cw != null)
                {
                    cw(CompleteMailIDs, IsMarkPrivilege);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            
            finally
            {
                MethodName = null;
                filePath = null;
                list = null;
            }
            return blResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal DataTable GetGivenMD5EntriesFromDB(string p_MD5Value, string p_iCaseId)
        {
            string MethodName = "GetGivenMD5EntriesFromDB";           
           DataTable dtblResultSet = null;
            try
            {
                // A thin pass-through to the manager; any failure is logged and null is returned.
                dtblResultSet = m_objManager.GetGivenMD5EntriesFromDB(p_MD5Value, p_iCaseId);                        
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }
            finally
            {
                MethodName = null;
            }

            return dtblResultSet;
        }
 
  
        #endregion " v1.1.0.0 "

        #region " v1.9.0.2 "
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Dictionary<string, string> getReaderToTabMapping()
        {
            // Returns the live dictionary rather than a copy, so a caller's changes show up in
            // this object's mapping.
            return this.m_dictReaderToTabMap;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearReaderToTabMapping()
        {
            this.m_dictReaderToTabMap.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool AddReaderToTabMapping(string readerGuid, string tabName)
        {
            bool retVal = false;
            // The first tab recorded for a reader wins. An empty argument, a missing dictionary or
            // an already known reader GUID leaves the map unchanged and returns false.
            if (!string.IsNullOrEmpty(readerGuid) && !string.IsNullOrEmpty(tabName)
                    && this.m_dictReaderToTabMap != null && !this.m_dictReaderToTabMap.ContainsKey(readerGuid))
            {
                this.m_dictReaderToTabMap.Add(readerGuid, tabName);
                retVal = true;
            }
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int AddSingleContactToEvidence(DataRow contactRow, MessageClass.EvidenceType p_objEvidenceType)
        {
            int iExisting = 0;

            try
            {
                string readerMd5 = string.Empty;
                // The evidence table is created lazily. It is then given every column of the
                // incoming row's table plus the reviewer columns, so the copy loop below never
                // meets a missing column.
                if (this.m_dTblContactEvidences == null)
                {
                    this.m_dTblContactEvidences = new DataTable();
                }
                this.AddColsToEvidenceTab(contactRow.Table);

                string uqColName = "UniqueContactID";
                // UniqueContactID must hold a string. A DBNull or any other type throws; the catch
                // logs it and the method returns 0, as it does for a successful add.
                string uniqueContactId = (string)contactRow[uqColName];

                DataRow[] existingRows = null;
                if (this.m_dTblContactEvidences.Rows.Count > 0)
                {
                    // Single quotes are doubled so the value is a valid DataTable filter literal,
                    // e.g. O'Neil becomes 'O''Neil'. With an empty table the lookup is skipped.
                    existingRows = this.m_dTblContactEvidences.Select(uqColName + " = '" + uniqueContactId.Replace("'", "''") + "'");
                }

                // The return value is a duplicate count: 1 when the contact is already in the
                // evidence table and nothing is added, otherwise 0.
                if (existingRows != null && existingRows.Length > 0)
                {
                    iExisting++;
                }
                else
                {
                    DataRow newRow = this.m_dTblContactEvidences.NewRow();
                    foreach (DataColumn col in contactRow.Table.Columns)
                    {
                        newRow[col.ColumnName] = contactRow[col.ColumnName];
                    }

                    // A new evidence row starts unchecked. This needs a CheckBox column in the
                    // source table; without one, the assignment throws before the row is added.
                    newRow["CheckBox"] = false;

                    this.m_dTblContactEvidences.Rows.Add(newRow);

                    {
                        // The reader MD5 is the part of the unique ID before the first underscore,
                        // e.g. abc_17 gives abc, and it is mapped to the contacts tab. Later
                        // contacts from the same reader leave that mapping unchanged.
                        readerMd5 = uniqueContactId.Split('_')[0];
                        this.AddReaderToTabMapping(readerMd5, MessageClass.constants.EvidenceListConstants.ContactsTabName);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddContactToEvidenceList", objException);
            }

            return iExisting;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int AddContactsToEvidence(DataTable p_dtblContacts, MessageClass.EvidenceType p_objEvidenceType)
        {
            // Returns how many input contacts were already present. E.g. three rows, one of them
            // already in the table, adds two rows and returns 1.
            int iExisting = 0;

            try
            {
                string readerMd5 = string.Empty;
                if (this.m_dTblContactEvidences == null)
                {
                    this.m_dTblContactEvidences = new DataTable();
                }
                foreach (DataRow contactRow in p_dtblContacts.Rows)
                {
                    // Column syncing runs on every pass but only adds what is missing, so after
                    // the first row it changes nothing.
                    this.AddColsToEvidenceTab(p_dtblContacts);

                    string uqColName = "UniqueContactID";
                    string uniqueContactId = (string)contactRow[uqColName];

                    DataRow[] existingRows = null;
                    // This clears CheckBox on the caller's own row as well, and it throws for a
                    // table that has no such column.
                    contactRow["CheckBox"] = false;

                    if (this.m_dTblContactEvidences.Rows.Count > 0)
                    {
                        existingRows = this.m_dTblContactEvidences.Select(uqColName + " = '" + uniqueContactId.Replace("'", "''") + "'");
                    }

                    if (existingRows != null && existingRows.Length > 0)
                    {
                        iExisting++;
                    }
                    else
                    {
                        DataRow newRow = this.m_dTblContactEvidences.NewRow();
                        foreach (DataColumn col in p_dtblContacts.Columns)
                        {
                            newRow[col.ColumnName] = contactRow[col.ColumnName];
                            // Values are copied as they are, except CheckBox, which is forced to
                            // false so that new evidence starts unchecked.
                            if (col.ColumnName == "CheckBox")
                            {
                                newRow[col.ColumnName] = false;
                            }
                        }

                        this.m_dTblContactEvidences.Rows.Add(newRow);
                        
                        {
                            readerMd5 = uniqueContactId.Split('_')[0];
                            this.AddReaderToTabMapping(readerMd5, MessageClass.constants.EvidenceListConstants.ContactsTabName);
                        }
                    }
                }
                // This runs even for an empty input table, so a freshly created evidence table
                // still gets the comments, review-status and importance columns.
                this.AddReviewerCols();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddContactsToEvidence", objException);
            }

            return iExisting;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddReviewerCols()
        {
            // Does nothing before the evidence table exists. Otherwise it adds whichever of the
            // two string columns and the one boolean reviewer column are missing.
            if (this.m_dTblContactEvidences == null)
            {
                return;
            }

            try
            {
                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.COMMENTS))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.COMMENTS, Type.GetType("System.String"));
                }

                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.REVIEW_STATUS))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.REVIEW_STATUS, Type.GetType("System.String"));
                }

                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.IMPORTANCE))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.IMPORTANCE, Type.GetType("System.Boolean"));
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddContactsToEvidence", objException);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddColsToEvidenceTab(DataTable p_dtblContacts)
        {
            // Only columns whose names are missing are copied, each with the source type. A
            // same-named column with a different type is left as it is.
            if (this.m_dTblContactEvidences != null && p_dtblContacts != null)
            {
                foreach (DataColumn col in p_dtblContacts.Columns)
                {
                    if (!this.m_dTblContactEvidences.Columns.Contains(col.ColumnName))
                    {
                        this.m_dTblContactEvidences.Columns.Add(col.ColumnName, col.DataType);
                    }
                }

                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.COMMENTS))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.COMMENTS, Type.GetType("System.String"));
                }

                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.REVIEW_STATUS))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.REVIEW_STATUS, Type.GetType("System.String"));
                }

                if (!this.m_dTblContactEvidences.Columns.Contains(MessageClass.constants.ContactEvidenceCols.IMPORTANCE))
                {
                    this.m_dTblContactEvidences.Columns.Add(MessageClass.constants.ContactEvidenceCols.IMPORTANCE, Type.GetType("System.Boolean"));
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddColumn(DataTable p_dtblContacts, string CurrColName, Type objColType)
        {
            // The column is added only when no column of that name exists, so repeated calls are
            // harmless.
            if (!p_dtblContacts.Columns.Contains(CurrColName))
            {
                p_dtblContacts.Columns.Add(CurrColName, objColType);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataRow[] getSelectedContactEvidences()
        {
            DataRow[] arrRows = null;
            string CONST_CheckBox = "CheckBox";
            // Null is returned, not an empty array, when there is no evidence table, no rows or no
            // CheckBox column, so callers must check for null.
            if (this.m_dTblContactEvidences != null && this.m_dTblContactEvidences.Rows.Count > 0 &&
                    this.m_dTblContactEvidences.Columns.Contains(CONST_CheckBox))
            {
                arrRows = this.m_dTblContactEvidences.Select(CONST_CheckBox + "= true");
            }
            return arrRows;
        }

        /// <summary>
        /// function to classify mixed arrayList by item types.
        /// for ex., ArrayList = [Mail,Mail, Contact, Mail, Appointment, Appointment ....]
        /// fills a dictionary of IDs keyed by the lower case type name, e.g.
        ///  [{torteza.sysmessagingitems.mailid , [m1, m3, m4]}, 
        ///   {torteza.sysmessagingitems.contactid, [c1, c2]} ,
        ///   {torteza.sysmessagingitems.appointmentid, [a1]}]
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool ClassifyIDsByType(ArrayList p_arrMixedIDs, out Dictionary<string, ArrayList> p_dictClassifiedObjects)
        {
            bool retVal = false;
            p_dictClassifiedObjects = new Dictionary<string, ArrayList>();

            try
            {
                // Only the first match in the else-if chain is recorded, in the order attachment,
                // mail, contact, appointment, task, journal. The NoteID test stands alone, so an
                // item matching it is also added under noteid. Null entries and items of other
                // types are dropped.
                foreach (var item in p_arrMixedIDs)
                {
                    if (item is AttachmentID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.attachmentid", item);
                    }
                    else if (item is MailID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.mailid", item);
                    }
                    else if (item is ContactID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.contactid", item);
                    }
                    else if (item is AppointmentID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.appointmentid", item);
                    }
                    else if (item is TaskID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.taskid", item);
                    }
                    else if (item is JournalID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.journalid", item);
                    }
                    if (item is NoteID)
                    {
                        AddtoDict(p_dictClassifiedObjects, "torteza.sysmessagingitems.noteid", item);
                    }
                }
            }
            catch (Exception)
            {
            }

            // An exception stops classification but leaves whatever was already added in the out
            // dictionary. That dictionary is always a new instance, even for empty or failing
            // input.
            return retVal;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddtoDict(Dictionary<string, ArrayList> p_dictClassifiedObjects, string key, object objID)
        {
            ArrayList arrayList = null;
            // A list is created for a key on first use, so every key present maps to a list
            // holding at least one ID.
            if (p_dictClassifiedObjects.TryGetValue(key, out arrayList))
            {
                arrayList.Add(objID);
            }
            else
            {
                arrayList = new ArrayList();
                arrayList.Add(objID);
                p_dictClassifiedObjects.Add(key, arrayList);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetIDListByTypeFromDict(Dictionary<string, ArrayList> p_dictClassifiedObjects, string key)
        {
            ArrayList arrayList = null;

            // Null comes back when the dictionary is null or empty or lacks the key, so an absent
            // type and an empty classification look the same to the caller.
            if (p_dictClassifiedObjects != null && p_dictClassifiedObjects.Count > 0)
            {
                p_dictClassifiedObjects.TryGetValue(key, out arrayList);
            }

            return arrayList;
        }
     
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendForReview(MessageClass.ReviewType p_objType, DataRow SelectedRow, DataTable p_CurrentContextDT)
        {

            string MethodName = "MarkGivenMailAsPrivilege";
            try
            {
                // Smart review goes straight to SendForSmartReview with the current table and
                // skips the mail-settings check that the other review types need.
                if (p_objType == MessageClass.ReviewType.SmartReview)
                {
                      SendForSmartReview(p_CurrentContextDT);

                }
                else if (!MailSettingsEntered())
                {
                    // Without saved mail settings, the user is told to enter them and nothing is
                    // sent.
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_ENTER_SETTING, Choice.OK, IconType.INFORMATION);
                    return;
                }
                else
                {
                    // The export flag is set before dispatch. A review type other than mail or
                    // shared location sets it and then does nothing else.
                    MessageClass.m_bIsExportViaSendForReview = true;
                
                    if (p_objType == MessageClass.ReviewType.Mail)
                    {
                        SendForReviewViaMail(SelectedRow);
                    }
                    else if (p_objType == MessageClass.ReviewType.SharedLocation)
                    {
                        SendForReviewViaSharedLocation();
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, objException);
            }            
            finally
            {
                MethodName = null;
            }
           
        }

        /// <summary>
        /// EXPERT REVIEW FIRST PHASE
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SendForReviewViaSharedLocation()
        {
            try
            {
                // The dialog opens pre-filled with the last reviewer address and shared location
                // from MessageClass, so earlier entries carry over between sends.
                SendReviewForm objdeliveryForm = new SendReviewForm(MessageClass.str_SendForReviewReviewerEmail,
                    MessageClass.str_SendForReviewSharedLocation, m_objSYSLocal, this, m_font);
                objdeliveryForm.ShowDialog();

                if (objdeliveryForm.m_blCancel == true)
                {
                    return;
                }

                // The dialog's fields are copied into static MessageClass fields before the worker
                // starts, which is how the entered values are kept for the next send.
                MessageClass.str_SendForReviewReviewerEmail = objdeliveryForm.textBox_To.Text;
                MessageClass.str_SendForReviewSharedLocation = objdeliveryForm.textBox_Location.Text;
                MessageClass.str_SendForReviewSubject = objdeliveryForm.textBox_Subject.Text;
                MessageClass.str_SendForReviewMessage = objdeliveryForm.richTextBox_Message.Text;

                BackgroundWorker objBackGrndWorker_SendForReview = new BackgroundWorker();
                objBackGrndWorker_SendForReview.DoWork += new DoWorkEventHandler(f_objBackGrndWorker_DoWork_SendForReview);
                objBackGrndWorker_SendForReview.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_objBackGrndWorker_RunWorkerCompleted_SendForReview);

                // The progress form is built once and kept in m_objUploadPrg. Later sends reuse it
                // and only reset its label colour.
                if (m_objUploadPrg == null)
                {

                    MailExaminer.Forms.SendForReviewProgress.ProgressDetails objProgressDetails = GetProgressDetailsObject();
                    m_objUploadPrg = new SendForReviewProgress(objProgressDetails);
                    m_objUploadPrg.ProgressLabelForeColor = Color.Black;
                }
                else
                {
                    m_objUploadPrg.ProgressLabelForeColor = Color.Black;
                }

                // The worker must start before ShowDialog because the modal progress form blocks
                // this thread until it closes. Started afterwards, the work would not begin until
                // the form was gone.
                objBackGrndWorker_SendForReview.RunWorkerAsync();

                m_objUploadPrg.ShowDialog();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SendForReviewViaSharedLocation", objException);
            }            
        }
        #endregion " v1.9.0.2 "
    }
}

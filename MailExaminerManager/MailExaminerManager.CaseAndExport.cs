/*
 * Wraps the storage manager, the optional service client and the reader, writer and search
 * managers behind one class for searches, case and reader database setup, record updates and
 * exports. Search calls build a filter map, pass it to Search, and cast the result to
 * SearchReturnTypeParams. Setup must run in order: InitialiseApp_Startup creates master database
 * files beside the executing assembly, InitialiseCase sets the case database path, and
 * InitialiseReader creates reader-level files. Save, UpdateRecordINClause and
 * getAllSourceFilesForCurrentCase go to m_Client when it is connected and otherwise to the local
 * storage manager. Exports run a mail pass and then an attachment pass. Both passes share counters
 * and flags held on this class and on m_objReaderManager, and a fifty-item cap applies in demo
 * mode.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Threading;

using PrinoVex.ISearch;
using TORTEZA.SysMessagingItems;
using TORTEZA.MailExaminerCommon;      //BugID 57544
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using MailXaminerClient;
using MailXaminerCommonUtility;
using MailExaminerManager.Classes;

namespace MailExaminerManager
{
    /// <summary>
    /// an wrapper interface for clinet
    /// </summary>
    public partial class MailExaminerManager
    {
        #region Public Methods

        /// <summary>
        /// Runs a mail search for the keyword over the given readers. The NoInlining attribute,
        /// repeated on every method here, stops the JIT from inlining the method into its callers.
        /// The method returns null when Search returns null or when any step throws.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SearchReturnTypeParams SearchMails(string keyWord, ArrayList readerId, bool RemoveDuplicateResults, bool ThreadSafe, SearchInstanceType p_SearchInstanceType)
        {
            // The filter map is built fresh for each call and released in the finally block, so no
            // filter state carries over between searches.
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> Filter_Object = null;   
            SearchReturnTypeParams objSearchQueryRslt = null;
            try
            {
                // Filters are built for the MAIL item type so that the search covers only mail
                // records of the requested instance type.
                Filter_Object = getFilters(keyWord, readerId, MessagingItemType.MAIL, p_SearchInstanceType);

                SearchParams objSrchParam = new SearchParams();
                objSrchParam.DicFilterObj = Filter_Object;
                // The assignment below replaces this false value with the caller's flag, so Search
                // sees the caller's choice.
                objSrchParam.RemoveDuplicateResults = false;
                objSrchParam.itemType = ISearch.MessagingItemType.MAIL;
                objSrchParam.ThreadSafe = ThreadSafe;
                objSrchParam.RemoveDuplicateResults = RemoveDuplicateResults;

                // Search returns a plain object. A result that is not a SearchReturnTypeParams
                // raises InvalidCastException at the cast, which the catch logs, and the method
                // then returns null.
                object rslt = Search(objSrchParam, p_SearchInstanceType);

                if (rslt != null)
                {
                    objSearchQueryRslt = (SearchReturnTypeParams)rslt;
                }
            }
            catch (Exception ex)
            {
                // Any failure in filter building or searching is logged, and the caller receives
                // null rather than an exception.
                m_objLogFile.LogError(CLASS_NAME, "SearchMails", ex);
            }
            finally
            {
                Filter_Object = null;
            }
            return objSearchQueryRslt;
        }

        /// <summary>
        /// Runs the same sequence as SearchMails, but with filters and the search item type set to
        /// ATTACHMENT so that attachment records are searched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SearchReturnTypeParams SearchAttachments(string keyWord, ArrayList readerId, bool RemoveDuplicateResults,bool ThreadSafe, SearchInstanceType p_SearchInstanceType)
        {
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> Filter_Object = null;   
            SearchReturnTypeParams objSearchQueryRslt = null;
            try
            {
                // The ATTACHMENT item type passed here decides which records the filters apply to.
                Filter_Object = getFilters(keyWord, readerId, MessagingItemType.ATTACHMENT, p_SearchInstanceType);

                SearchParams objSrchParam = new SearchParams();
                objSrchParam.DicFilterObj = Filter_Object;
                objSrchParam.RemoveDuplicateResults = false;
                objSrchParam.itemType = ISearch.MessagingItemType.ATTACHMENT;
                objSrchParam.ThreadSafe = ThreadSafe;

                // The result is cast the same way as in SearchMails, so a null or failed search
                // gives a null return.
                object rslt = Search(objSrchParam, p_SearchInstanceType);

                if (rslt != null)
                {
                    objSearchQueryRslt = (SearchReturnTypeParams)rslt;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchMails", ex);
            }
            finally
            {
                Filter_Object = null;
            }
            return objSearchQueryRslt;
        }

        /// <summary>
        /// To get the Case Database path from master database.
        /// </summary>
        /// <param name="p_intCurrentID">Case Id</param>
        /// <returns>case database path</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetCaseDBPath(string p_intCurrentID)
        {
            string strFunName = "GetCaseDBPath";
            string strCaseDBPath = string.Empty;
            DataSet dsCaseDBPaths = null;
            try
            {
                // Matches rows whose CaseID column equals the given id string exactly.
                TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter Fltr = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter("CaseID", Operator.Equal_To, p_intCurrentID);
                TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] Fltrs = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] { Fltr };

                // Empty reader MD5 and case id arguments are passed, and the case details table is
                // queried with the single CaseID filter.
                dsCaseDBPaths = GetFilteredDS("", "", TableType.TBL_PST_CASE_DETAILS, Fltrs);
                if (dsCaseDBPaths != null && dsCaseDBPaths.Tables.Count > 0)
                {
                    // Only the first matching row is read, so when rows are duplicated the first
                    // one wins. When the table has no rows, Rows[0] throws, the catch logs it, and
                    // the empty string is returned.
                    strCaseDBPath = Convert.ToString(dsCaseDBPaths.Tables[0].Rows[0]["CaseDatabasePath"]);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            finally
            {
                strFunName = null;
                dsCaseDBPaths = null;
            }

            return strCaseDBPath;
        }

        /// <summary>
        /// To create master DB files, Log Files, create log directory
        /// At the PreRequest/Startup of application .
        /// </summary>
        /// <returns>Information of DB files or Table Creation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InitialiseApp_Startup()
        {
            string strFnName = "InitialiseApp_Startup";
            string MasterDBPath = string.Empty;
            bool bRslt = false;
            try
            {
                // Without a storage manager nothing is created and the method returns false.
                if (m_objStorageManager != null)
                {
                    // The master database folder is the directory of the executing assembly. For
                    // example, an assembly at C:\App\MailExaminerManager.dll gives C:\App.
                    MasterDBPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    // The path is stored on the storage manager before CreateMasterDBFiles runs,
                    // so later master-database calls use the same folder the files were created
                    // in.
                    m_objStorageManager.MasterDBPath = MasterDBPath;
                    bRslt = m_objStorageManager.CreateMasterDBFiles(MasterDBPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFnName, ex);
            }
            finally
            {
                strFnName = null;
            }
            return bRslt;
        }

        /// <summary>
        /// To initialize case database and table values.
        /// OnCreate button button click.
        /// </summary>
        /// <param name="p_CaseDbPath">Caser wise database path</param>
        /// <returns>Information of CaseDB file or Table Creation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InitialiseCase(string p_CaseDbPath)
        {
            string strFnName = "InitialiseCase";
            bool bRslt = false;

            try
            {
                if (m_objStorageManager != null)
                {
                    // A null or empty path is logged and the method returns false without changing
                    // CaseDBPath, so the previous case path stays in effect.
                    if (string.IsNullOrEmpty(p_CaseDbPath) == false)
                    {
                        // The path is set before the case files are created, matching the order
                        // used for the master database.
                        m_objStorageManager.CaseDBPath = p_CaseDbPath;
                        bRslt = m_objStorageManager.CreateCaseWiseDBFiles(p_CaseDbPath);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, strFnName, "****** CaseWise database path is null or empty ******");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFnName, ex);
            }
            finally
            {
                strFnName = null;
            }
            return bRslt;
        }

        /// <summary>
        /// To initialize the Reader DB Path in StoraveManager.
        /// Adding new data.
        /// </summary>
        /// <param name="p_strsrcFilePath">Source file path.</param>
        /// <returns>true or fasle</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool InitialiseReader(string p_strsrcFilePath)
        {
            string strFnName = "InitialiseReader";
            bool bRslt = false;

            try
            {
                if (m_objStorageManager != null)
                {
                    // The source file path is passed through unchecked, and the storage manager's
                    // boolean result is returned as given.
                    bRslt = m_objStorageManager.CreateReaderWiseDBFiles(p_strsrcFilePath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFnName, ex);
            }
            finally
            {
                strFnName = null;
            }
            return bRslt;
        }

        /// <summary>
        /// To clear the Reader database path in StorageManager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearReaderDBPath()
        {
            try
            {
                // There is no null check here. A missing storage manager raises
                // NullReferenceException, which is only logged.
                m_objStorageManager.ClearReaderDBPath();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearReaderDBPath", ex);
            }
        }

        /// <summary>
        /// To update record in storage manager
        /// </summary>
        /// <param name="p_ReaderMD5">it may be null in case of CaseDataBase</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="p_objFields">Coloum which are to be updated</param>
        /// <param name="p_objData">Data which has to be updated</param>
        /// <param name="p_ColumnName">Column name</param>
        /// <param name="p_ID">Value(ID) of row to be updated</param>
        /// <returns>Status of updation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateRecord(string p_ReaderMD5, string p_iCaseId, TableType p_objTableType, string[] p_objFields, string[] p_objData, string p_ColumnName,string p_ID)
        {
            bool bResult = false;
            try
            {
                // A null storage manager throws below, so the catch logs it and false is returned,
                // the same as a failed update.
                if (m_objStorageManager != null)
                {
                    // Updates the rows whose p_ColumnName column equals p_ID, writing each field
                    // name in p_objFields with the value at the same index in p_objData.
                    bResult = m_objStorageManager.UpdateRecord(p_ReaderMD5, p_iCaseId, p_objTableType, p_objFields, p_objData, p_ColumnName, p_ID);
                }
                else
                {
                    throw new Exception("StorageManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateRecord", ex);
            }
            return bResult;
        }

        /// <summary>
        /// Update Record method overloading to use the filter and loging operator.
        /// </summary>
        /// <param name="tableType">TableType is Enum value.</param>
        /// <param name="fields">What Fields u wanted to updated.</param>
        /// <param name="data">What data u wanted to updated.</param>
        /// <param name="p_objFilter">Filter Array</param>
        /// <param name="p_objLogOper">Loging Operator</param>
        /// <returns>Boolen value.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateRecord(string p_ReaderMD5, string p_iCaseId, TableType tableType, string[] fields, string[] data, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] p_objFilter, Logical_Operator p_objLogOper)
        {
            string strFunName = "UpdateRecord";
            bool bResult = false;
            try
            {
                // A missing storage manager is turned into a logged exception, so the caller sees
                // false.
                if (m_objStorageManager == null)
                {
                    throw new Exception("StorageManager object is null.");
                }
                // The filters are combined with p_objLogOper, for example AND or OR across several
                // Filter entries, to select the rows to update.
                bResult = m_objStorageManager.UpdateRecord(p_ReaderMD5, p_iCaseId, tableType, fields, data, p_objFilter, p_objLogOper);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            finally
            {
                strFunName = null;
            }
            return bResult;
        }

        /// <summary>
        /// This overload takes the new values as one object instead of parallel field and data
        /// arrays. There is no null check, so a missing storage manager ends in a logged exception
        /// and false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateRecord(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, object p_objVal, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] p_objFilter, Logical_Operator p_objLog_Oper)
        {
            string strFunName = "UpdateRecord";
            bool bRslt = false;
            try
            {
                bRslt = m_objStorageManager.UpdateRecord(p_ReaderMD5, p_CaseId, p_objTableType, p_objVal, p_objFilter, p_objLog_Oper);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            return bRslt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool UpdateRecordINClause(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, string[] fields, string[] data, List<string> p_objFilter, string p_CoulmnName)
        {
            string strFunName = "UpdateRecordINClause";
            bool bRslt = false;
            try
            {
                // TBL_MASTER_PST_INFO is always updated locally. Other tables go to the service
                // only when m_Client exists and reports a live connection, and otherwise fall back
                // to the storage manager.
                if (p_objTableType != TableType.TBL_MASTER_PST_INFO && m_Client != null && m_Client.IsConnectedToService())
                {
                    // Updates rows whose p_CoulmnName value is in the p_objFilter list, for
                    // example every row whose id is one of three listed ids.
                    bRslt = m_Client.UpdateRecordINClause(p_ReaderMD5, p_CaseId, p_objTableType, fields, data, p_objFilter, p_CoulmnName);
                }
                else
                {
                    bRslt = m_objStorageManager.UpdateRecordINClause(p_ReaderMD5, p_CaseId, p_objTableType, fields, data, p_objFilter, p_CoulmnName);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            return bRslt;
        }

        /// <summary>
        /// To create Fileds array and Data array of datatype-string using class object.
        /// </summary>
        /// <param name="p_obj">Object of class.</param>
        /// <param name="Fields">Object(class) properties.</param>
        /// <param name="Data">property values.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CreateArrayFromObjectProp(object p_obj, out string[] Fields, out string[] Data)
        {
            string strFunName = "CreateArrayFromObjectProp";
            // Out parameters must be assigned on every path, so both arrays start as null and stay
            // null when the storage manager call throws.
            Fields = null;
            Data = null;
            try
            {
                // Fields receives the property names of p_obj and Data receives the matching
                // values as strings, in the same order.
                m_objStorageManager.Create_Fields_Array_Object(p_obj, out Fields, out Data);                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            finally
            {
                strFunName = null;
            }
        }

        /// <summary>
        /// Save Ceated Entry to DataBase
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Save(string p_ReaderMD5, string p_iCaseID, TableType p_objTableType, object p_objTable, bool p_bCheckinServer)
        {
            // A result of 0 is returned when neither branch runs or when the save throws.
            int Rslt = 0;
            try
            {
                // The service is used only when the caller asks for it with p_bCheckinServer and
                // the client is connected. Otherwise the record is saved through the local storage
                // manager when it exists.
                if (p_bCheckinServer && m_Client != null && m_Client.IsConnectedToService())
                {
                    Rslt = m_Client.Save(p_ReaderMD5, p_iCaseID, p_objTableType, p_objTable);
                }
                else if (m_objStorageManager != null)
                {
                    Rslt = m_objStorageManager.Save(p_ReaderMD5, p_iCaseID, p_objTableType, p_objTable);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Save", ex);
            }
            return Rslt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CreateIndex(string p_ReaderMD5, string CaseId, string p_IndexName, TableType p_TBType, string[] p_ColumnNames)
        {
            string strFunName = "CreateIndex";
            bool bRslt = false;
            try
            {
                // Creates an index named p_IndexName over p_ColumnNames in the given table. A
                // failure is logged and false is returned.
                bRslt = m_objStorageManager.CreateIndex(p_ReaderMD5, CaseId, p_IndexName, p_TBType, p_ColumnNames);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            return bRslt;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckForGivenEntry_DB(string p_ReaderMD5, string CaseId, TableType p_objTBType, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter[] p_objFilter)
        {
            string strFunName = "CheckForGivenEntry_DB";
            bool bResult = false;
            DataSet dsClmns = null;
            DataTable dtClmns = null;
            try
            {
                // The same reader MD5, case id and filters select the table, so an existence check
                // sees the same rows a filtered read would.
                dsClmns = GetFilteredDS(p_ReaderMD5, CaseId, p_objTBType, p_objFilter);
                if (dsClmns != null && dsClmns.Tables.Count > 0)
                {
                    dtClmns = dsClmns.Tables[0];
                    // The result is true only when the first table has at least one row. A missing
                    // data set, an empty table or an exception all give false.
                    if (dtClmns != null && dtClmns.Rows.Count > 0)
                    {
                        bResult = true;
                    }
                    else
                    {
                        bResult = false;
                    }
                }
                else
                {
                    bResult = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, ex);
            }
            finally
            {
                dsClmns = null;
                dtClmns = null;
                strFunName = null;
            }
            return bResult;
        }

        /// <summary>
        /// To get all source files for selected Case ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataSet getAllSourceFilesForCurrentCase(string iCaseID)
        {
            DataSet dsRes = null;
            try
            {
                // Uses the service when the client is connected. Otherwise the local storage
                // manager is asked, with an empty reader MD5, since the lookup is per case.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    dsRes = m_Client.getAllSourceFilesForCurrentCase(iCaseID);
                }
                else
                {
                    // take dt from local
                    dsRes =  m_objStorageManager.GetAllSourceFilesForCurrentCase(string.Empty, iCaseID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "getAllSourceFilesForCurrentCase", ex);
            }
            return dsRes;
        }

        /// <summary>
        /// To get mail meta data(source file id, reader id, start index) according to MD5 value.
        /// </summary>
        /// <param name="p_strMD5Value">MD5 Value of reader.</param>
        /// <param name="p_iCaseId">Case Id.</param>
        /// <returns>Mail meta data (source file id, reader id, start index)</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataTable GetGivenMD5EntriesFromDB(string p_strMD5Value, string p_iCaseId)
        {
            string strFunName = "GetGivenMD5EntriesFromDB";
            DataTable dtFilteredTbl = null;
            try
            {
                // A failure is logged and null is returned, so callers must handle a null table.
                dtFilteredTbl = m_objStorageManager.GetGivenMD5EntriesFromDB(p_strMD5Value, p_iCaseId);
            }
            catch (Exception p_objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunName, p_objException);
            }
            finally
            {
                strFunName = null;
            }
            return dtFilteredTbl;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        public void ResetWriterObject()
        {
            try
            {
                // No null check is made on the writer manager. An exception is logged and not
                // rethrown.
                m_objWriterManager.ResetWriterObject();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetWriterObject", ex);
            }
        }

        /// <summary>
        /// To Reset the all private Variables in MailExaminer manager.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        public void ResetVariables()
        {
            try
            {
                // Each sub-manager is reset only when it exists, so this is callable before all
                // managers are created.
                if (m_objReaderManager != null)
                    m_objReaderManager.ResetVariables();
                if (m_objSearchManager != null)
                    m_objSearchManager.ResetVariables();
                if (m_objWriterManager != null)
                    m_objWriterManager.ResetVariables();
                // Clearing the index folder path means the next operation must set it again before
                // using it.
                m_IndexFolderPath = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetVariables", ex);
            }
        }
        
        /// <summary>
        /// Returns only the new file name with its extension, not the full path. The name is the
        /// original one or the original with a sequence suffix such as "(1)", chosen so that no
        /// file or folder of that name exists in the same folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetNewFileName(string FilePath)
        {
            string FilName = null;
            int iSquenceNo = 0;
            string DestStorageFolPath = null;
            try
            {
                // The folder is everything before the last backslash. A path with no backslash
                // makes Substring throw, the catch logs it, and null is returned, because FilName
                // is still null at that point.
                DestStorageFolPath = FilePath.Substring(0, FilePath.LastIndexOf('\\'));
                DestStorageFolPath = DestStorageFolPath.TrimEnd('\\');

                string FileName = Path.GetFileNameWithoutExtension(FilePath);

                // Path.GetExtension returns the extension with its leading dot, or an empty string
                // when there is none. A non-empty value without a dot gets one added.
                string Extension = Path.GetExtension(FilePath);
                if (Extension.Contains(".") == false && string.IsNullOrEmpty(Extension) == false)
                {
                    Extension = "." + Extension;
                }

                //Check if the location already contains the file, if so add the sequence number at the end of the file name
                string sNewFileName = FileName;
                // FilName holds the bare name, without extension, only until the uniqueness check
                // finishes below.
                FilName = FileName;

                //Check if a file/folder exist with the same name as the one being creatd, if so increment the sequence number and and recreate the File/folder name
                ChkFileOrFolderExist(DestStorageFolPath, ref sNewFileName, Extension, FileName, ref iSquenceNo);

                // For example, "C:\Out\report.pdf" with report.pdf already present gives
                // "report(1).pdf".
                FilName = sNewFileName + Extension;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNewFileName", ex);
            }
            return FilName;
        }

        /// <summary>
        /// Raises SequenceNumber until FileName plus Extension names neither a file nor a folder in
        /// the storage path, and returns the result through the ref parameters. Each candidate is
        /// built from OriginalFileName, so suffixes replace each other rather than stack: report,
        /// then report(1), then report(2).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ChkFileOrFolderExist(string OriginalFileStoragePath, ref string FileName, string Extension, string OriginalFileName, ref int SequenceNumber)
        {
            // Each name that clashes with a file moves to the next number. For example, with
            // report.pdf and report(1).pdf present, the number rises to 2 and the name becomes
            // report(2).
            while (File.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
            {
                SequenceNumber = SequenceNumber + 1;

                FileName = OriginalFileName + "(" + SequenceNumber + ")";
                // A candidate name that matches a folder is also skipped, and the recursive call
                // checks the new name against files and folders again.
                while (Directory.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
                {
                    SequenceNumber = SequenceNumber + 1;
                    
                    FileName = OriginalFileName + "(" + SequenceNumber + ")";
                    //Need to use recursive method   
                    ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref  SequenceNumber);
                }
            }
            // The folder check also runs after the file loop, because the first candidate may
            // clash only with a folder and never enter the file loop.
            while (Directory.Exists(OriginalFileStoragePath.TrimEnd('\\') + "\\" + FileName + Extension))
            {
                SequenceNumber = SequenceNumber + 1;
                
                FileName = OriginalFileName + "(" + SequenceNumber + ")";

                //Need to use recursive method   
                ChkFileOrFolderExist(OriginalFileStoragePath, ref FileName, Extension, OriginalFileName, ref  SequenceNumber);
            }
        }

        /// <summary>
        /// To export evidences.
        /// </summary>
        /// <param name="p_objExpArgs">Participating Argugements.</param>
        /// <param name="p_dicExpEvidenceMails">Mail Ids.</param>
        /// <param name="p_arrLstAttachmentIds">Attachment Ids</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExportEvidences(ExportArguments p_objExpArgs, Dictionary<string, ExportValue> p_dicExpEvidenceMails, Dictionary<string, ExportValue> p_arrLstAttachmentIds, bool p_isInitializeVar, string p_CaseId)
        {
            bool Result = false;
            try
            {
                // When the caller asks for initialisation, the export counters and the reader
                // manager's running mail count start from zero. Otherwise counts from an earlier
                // export keep accumulating.
                if (p_isInitializeVar)
                {
                    m_uintExpItemCnt = 0;//[20/5/2012] This lines Added for re-export of forensic Writer Export
                    m_uintFailedExpCnt = 0;
                    m_uintSuccessExpCnt = 0;
                    m_objReaderManager.m_uintTotalMailCnt = 0;
                }
                
                // The evidence flag stays true while ExportAttachments runs, which stops it from
                // resetting the counters the mail pass has just built.
                m_blExportEvidence = true;
                // The demo flag is copied into the shared MessageClass setting, which later demo
                // checks read.
                if (p_objExpArgs.IsDemoVersion == true)
                    MessageClass.IsDemoVersion = true;
                else
                    MessageClass.IsDemoVersion = false;
                // Mails are exported first, and the mail count they leave on the reader manager
                // decides whether attachments still fit in the demo allowance.
                if (p_dicExpEvidenceMails.Count > 0)
                {
                    ExportGenericMsgItem(p_objExpArgs, p_dicExpEvidenceMails, p_isInitializeVar);
                }
                // Once the mails have used up the fifty-item demo allowance, attachments are
                // skipped. The counts so far are reported through m_ExportComplete before returning.
                if (MessageClass.IsDemoVersion == true && m_objReaderManager.m_uintTotalMailCnt >= 50)
                {
                    //Bug ID 57544 added
                    WriterExportInfo objExportTypeInfo = new WriterExportInfo();
                    objExportTypeInfo.ExportType = p_objExpArgs.ExportType;
                    objExportTypeInfo.DestinationFolderPath = p_objExpArgs.Destination;
                    objExportTypeInfo.FailedExpCnt = m_uintFailedExpCnt;
                    objExportTypeInfo.SuccessExpCnt = m_uintSuccessExpCnt;
                    objExportTypeInfo.TotalExportCnt = m_uintExpItemCnt;
                    // Raised only on the demo-limit path. It reports the export type, the
                    // destination and the success, failure and total counts gathered so far.
                    m_ExportComplete(objExportTypeInfo);
                    return Result;
                }
                // Attachments are exported only when the dictionary is non-null and non-empty.
                if (p_arrLstAttachmentIds != null && p_arrLstAttachmentIds.Count > 0)
                {
                    ExportAttachments(p_objExpArgs, p_arrLstAttachmentIds, p_CaseId);
                }
                // The evidence flag is cleared after both passes, so a standalone
                // ExportAttachments call resets its counters again.
                m_blExportEvidence = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportEvidences", ex);
            }
            finally
            {
                p_objExpArgs = null;
                p_dicExpEvidenceMails = null;
                p_arrLstAttachmentIds = null;
            }
            return Result;
        }

        /// <summary>
        /// Follows the same sequence as ExportEvidences, for search results: an optional counter
        /// reset, the mail pass, the demo-limit check and then attachments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExportSearch(ExportArguments p_objExpArgs, Dictionary<string, ExportValue>  p_dicExpSearchMails, Dictionary<string, ExportValue>  p_arrLstAttachmentIds, bool p_bInitialzeVar, string p_CaseId)
        {
            bool Result = false;
            try
            {
                if (p_bInitialzeVar)
                {
                    m_uintExpItemCnt = 0;//[20/5/2012] This lines Added for re-export of forensic Writer Export
                    m_uintFailedExpCnt = 0;
                    m_uintSuccessExpCnt = 0;
                    m_objReaderManager.m_uintTotalMailCnt = 0;
                }                

                // Set for the same reason as in ExportEvidences, so that the attachment pass keeps
                // the counters from the mail pass.
                m_blExportEvidence = true;
                if (p_objExpArgs.IsDemoVersion == true)
                    MessageClass.IsDemoVersion = true;
                else
                    MessageClass.IsDemoVersion = false;
                if (p_dicExpSearchMails.Count> 0)
                {
                    ExportGenericMsgItem(p_objExpArgs, p_dicExpSearchMails, p_bInitialzeVar);
                }
                if (MessageClass.IsDemoVersion == true && m_objReaderManager.m_uintTotalMailCnt >= 50)
                {
                    //Bug ID 57544 added
                    WriterExportInfo objExportTypeInfo = new WriterExportInfo();
                    objExportTypeInfo.ExportType = p_objExpArgs.ExportType;
                    objExportTypeInfo.DestinationFolderPath = p_objExpArgs.Destination;
                    objExportTypeInfo.FailedExpCnt = m_uintFailedExpCnt;
                    objExportTypeInfo.SuccessExpCnt = m_uintSuccessExpCnt;
                    objExportTypeInfo.TotalExportCnt = m_uintExpItemCnt;
                    m_ExportComplete(objExportTypeInfo);
                    return Result;
                }
                // Attachments are skipped when the export type is Print, compared in lower case,
                // so "PRINT" and "print" match alike.
                if (p_arrLstAttachmentIds != null && p_arrLstAttachmentIds.Count > 0 && p_objExpArgs.ExportType.ToLower() != MessageClass.Print.ToLower()) //BugID:48296
                {
                    //BugID:35279
                    ExportAttachments(p_objExpArgs, p_arrLstAttachmentIds, p_CaseId);
                }
                m_blExportEvidence = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportEvidences", ex);
            }
            finally
            {
                p_objExpArgs = null;
                p_dicExpSearchMails = null;
                p_arrLstAttachmentIds = null;
            }
            return Result;
        }

        /// <summary>
        /// To Export mails in a specified format.
        /// </summary>
        /// <param name="p_objExpArgs">Export Arguments.</param>
        /// <param name="p_dicExpMails">Dictionary iterator.</param>
        /// <param name="p_bInitialzeVar">InitializeVariable(Visible/Search/Evidence)</param>
        /// <returns>true/false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExportGenericMsgItem(ExportArguments p_objExpArgs, Dictionary<string, ExportValue> p_dicExpMails, bool p_bInitialzeVar)
        {
            bool blResult = false;
            try
            {
                // Clearing the exported MD5 list starts each mail export with an empty record of
                // exported items.
                if (m_ExportedMD5List != null)
                {
                    m_ExportedMD5List.Clear();
                }
                // Counters reset only on request, so a caller exporting in several batches can
                // keep running totals.
                if (p_bInitialzeVar)
                {
                    m_uintExpItemCnt = 0;//[20/5/2012] this line added for Reexport of forensic Writer
                    m_uintFailedExpCnt = 0;
                    m_uintSuccessExpCnt = 0;
                    m_objReaderManager.m_uintTotalMailCnt = 0;
                }
                // These per-run values reset on every call: the planned mail total, the folder
                // completion count, the attachment count and the completion flags.
                m_uintTotalMailsToExport = 0;
                m_intCurrentFolderCompleteCount = 0;
                m_objReaderManager.m_uintTotalAttachmentCnt = 0;
                m_bComplete = false;
                m_bExportCallOnce = false;
                m_blMailExportStarted = false;
                if (m_objExpArgs != null)
                {
                    m_objExpArgs = null;
                }
                // The shared export arguments and the mail dictionary are stored on the class
                // before any mails are queued, so that other methods of the class read them from
                // these fields.
                m_objExpArgs = p_objExpArgs;
                m_ObjDicExpMails = p_dicExpMails;
                m_objReaderManager.m_objMailManualResetEvt.Reset();   //for threadsafe when use the multithread concept so that create the event to know when the written has written all the data and then export again....
                // Queued mails from a previous export are discarded before new ones are loaded.
                m_objReaderManager.m_objMailsQueue.Clear();
                if (ExportCompleted != null)
                    ExportCompleted = null;
                // A new, unsignaled ManualResetEvent replaces any earlier one, so a waiter from
                // this run does not see an old signal.
                ExportCompleted = new ManualResetEvent(false);
                if (p_objExpArgs.IsDemoVersion == true)
                    MessageClass.IsDemoVersion = true;
                else
                    MessageClass.IsDemoVersion = false;
                // With a null or empty dictionary the loop is skipped, m_bComplete stays false,
                // the mail event is not set, and the finally block still raises the completion
                // event.
                if (p_dicExpMails != null && p_dicExpMails.Count > 0)
                {
                    foreach (KeyValuePair<string, ExportValue> enmrtr in  p_dicExpMails)
                    {
                      
                        try
                        {
                            // Checked before each entry, so a stop request takes effect between
                            // entries, not in the middle of one.
                            if (m_blStopExport == true)
                                break;
                            // In demo mode the loop stops once the running mail count has reached
                            // fifty.
                            if (p_objExpArgs.IsDemoVersion == true && m_objReaderManager.m_uintTotalMailCnt >= 50)
                                break;
                            // Only the Mail export type does any work here. Any other type leaves
                            // the entry untouched.
                            exportType ExportItmTpe = p_objExpArgs.exportItemType;
                            switch (ExportItmTpe)
                            {
                                case exportType.Mail:
                                    // Entries with an empty mail id list are skipped without
                                    // touching the counters.
                                    if (enmrtr.Value.MailIdList.Count > 0) //BugID 57544
                                    {
                                        // An empty FilePath leaves SourceFileName with the value
                                        // it already had, which may come from an earlier entry.
                                        if (!string.IsNullOrEmpty(enmrtr.Value.FilePath))//File path will contain either file path or the database path
                                        {
                                            m_objExpArgs.SourceFileName = enmrtr.Value.FilePath;
                                        }
                                        //BugID 57544
                                        if (p_objExpArgs.IsDemoVersion == true)
                                        {
                                            // In demo mode the planned total is capped at fifty.
                                            // For example, with 40 mails counted and 15 in this
                                            // entry, 55 exceeds 50, so the total becomes 50 if
                                            // nothing was planned yet, and otherwise grows by 50 -
                                            // 40 = 10.
                                            if (m_objReaderManager.m_uintTotalMailCnt + enmrtr.Value.MailIdList.Count > 50)
                                            {
                                                if (m_uintTotalMailsToExport == 0)
                                                    m_uintTotalMailsToExport = 50;
                                                else
                                                    m_uintTotalMailsToExport += (int)(50 - m_objReaderManager.m_uintTotalMailCnt);
                                            }
                                            else
                                                m_uintTotalMailsToExport += enmrtr.Value.MailIdList.Count;
                                        }
                                        else
                                        m_uintTotalMailsToExport += enmrtr.Value.MailIdList.Count;
                                        // The ids are copied into an array because GetMailList_DB
                                        // takes an array of MailID.
                                        MailID[] arrID = new MailID[enmrtr.Value.MailIdList.Count];
                                        enmrtr.Value.MailIdList.CopyTo(arrID);
                                        if (arrID.Length > 0)
                                        {
                                            // Mails are fetched by the entry's reader MD5 and case
                                            // id, so each dictionary entry may point at a
                                            // different reader database.
                                            GetMailList_DB(enmrtr.Value.ReaderMd5, enmrtr.Value.CaseId, arrID);
                                        }
                                    }
                                    break;
                            }
                        }
                        catch (Exception exMail)
                        {
                            // A failure on one entry is logged and the loop moves on, so the other
                            // entries are still exported.
                            m_objLogFile.LogError(CLASS_NAME, "ExportMails [In Switch case ] ", exMail);
                        }
                    }
                    // Setting the mail event after the loop signals the threads that wait on it
                    // that no more mails will be queued for this run.
                    m_bComplete = true;
                    m_objReaderManager.m_objMailManualResetEvt.Set();   //BugID 34503
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportMails", ex);
            }
            finally
            {
                // The completion event is raised in the finally block, so it fires whether the
                // export succeeds, stops early or throws.
                RaiseExportCompleteEvent();
            }
            return blResult;
        }

        /// <summary>
        /// Returns how many of p items still fit under the fifty-item demo cap. For example, with
        /// 45 counted and p = 10 the result is 5, and with p = 3 it is 3, because 48 does not
        /// exceed 50.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        private int getDifference(int p)
        {
            try
            {
                // The running mail count also counts attachments in demo mode, so mails and
                // attachments share one allowance.
                if (m_objReaderManager.m_uintTotalMailCnt + p > 50)
                    return (50 - (int)m_objReaderManager.m_uintTotalMailCnt);
                else
                    return p;
            }
            catch (Exception) { }
            return p;
        }

        /// <summary>
        /// To Export attachment in a specified format.
        /// </summary>
        /// <param name="p_objExpArgs">Export Arguments.</param>
        /// <param name="p_arrLstAttachmentIds">Dictionary iterator.</param>
        /// <returns>true/false</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ExportAttachments(ExportArguments p_objExpArgs, Dictionary<string, ExportValue>  p_arrLstAttachmentIds, string p_CaseId)
        {
            bool blResult = false;
            try
            {
                // The completion event is reused when it already exists and is reset to
                // unsignaled. It is created only when no event exists yet.
                if (ExportCompleted == null)
                    ExportCompleted = new ManualResetEvent(false);
                else
                    ExportCompleted.Reset();
                if (p_objExpArgs.IsDemoVersion == true)
                    MessageClass.IsDemoVersion = true;
                else
                    MessageClass.IsDemoVersion = false;

                // When not called as part of an evidence or search export, this pass resets the
                // counters and the running mail count itself.
                if (m_blExportEvidence == false)
                {
                    m_uintExpItemCnt = 0;//[20/5/2012] this line added for Reexport of forensic Writer
                    m_uintFailedExpCnt = 0;
                    m_uintSuccessExpCnt = 0;
                    m_objReaderManager.m_uintTotalMailCnt = 0;
                }
                // The per-run values are reset on every call: the attachment count, the completion
                // flag, the started flag and the reader manager's stop flag.
                m_objReaderManager.m_uintTotalAttachmentCnt = 0;
                m_bComplete = false;
                m_blAttachmentExportStarted = false;
                m_objReaderManager.m_blStopExport = false;
                if (m_objExpArgs != null)
                {
                    m_objExpArgs = null;
                }
                // The arguments and the attachment id dictionary are kept on the class for use by
                // the rest of the export.
                m_objExpArgs = p_objExpArgs;
                m_dicAttachIds = p_arrLstAttachmentIds;
                if (p_arrLstAttachmentIds != null && p_arrLstAttachmentIds.Count > 0)
                {
                    // In demo mode the count is limited by getDifference to the part of the
                    // fifty-item allowance that is still unused.
                    int iExportCount = 0; //BugID 57544
                    if(p_objExpArgs.IsDemoVersion==true)
                         iExportCount = getDifference(p_arrLstAttachmentIds.Count);
                    else
                        iExportCount = p_arrLstAttachmentIds.Count; 

                    string[] arrstrAttchmntIds = new string[p_arrLstAttachmentIds.Count];  //BugID 57544

                    // The dictionary keys are the attachment ids, copied into an array in the
                    // dictionary's enumeration order.
                    p_arrLstAttachmentIds.Keys.CopyTo(arrstrAttchmntIds, 0);
                    if (p_objExpArgs.IsDemoVersion == true)
                    {
                        // In demo mode the id array is replaced by the array
                        // GetAttachIdAccordingDemoLimit returns for the allowed count.
                        arrstrAttchmntIds = GetAttachIdAccordingDemoLimit(arrstrAttchmntIds, iExportCount );
                    }
                    
                    // All chosen ids are fetched under the one case id passed in, unlike mails,
                    // which carry their own case id per entry.
                    GetAttachment_DB(arrstrAttchmntIds, p_CaseId);
                    // In demo mode the running count grows by the allowed attachment count, so a
                    // later pass sees the allowance as used up.
                    if (p_objExpArgs.IsDemoVersion == true)
                        m_objReaderManager.m_uintTotalMailCnt = m_objReaderManager.m_uintTotalMailCnt + (uint)iExportCount;
                    m_bComplete = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportAttachments", ex);
            }
            finally
            {
                RaiseExportCompleteEvent();
            }
            return blResult;
        }
        #endregion

    }
}

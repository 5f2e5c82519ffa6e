/*
 * Maps a reader MD5 and a case ID to a SQLite database file, then forwards reads, counts, inserts,
 * updates, deletes, index creation and queued transactions to a StorageBusiness instance for that
 * file. Most methods pass their keys to GetDatabaseFilePath and call StorageBusiness only when the
 * resolved path exists as a file, so an unresolved path gives null, 0 or false instead of an
 * exception. GetDatabaseFilePath keeps the case row from GLB.db and the reader's source-file row
 * in fields between calls, and drops them when the case ID or reader MD5 changes. The cross-file
 * methods build an MD5-to-path map with GetAllDBFileFromCaseID and loop over it, merging or
 * summing per-file results. Each method catches its own exceptions and logs them through the
 * shared static logger.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

namespace MailExaminerManager.Classes
{
    /// <summary>
    /// Holds one StorageBusiness plus the path and cache state that turns (reader MD5, case ID)
    /// into a database path. The cache fields belong to the instance, so two instances resolve and
    /// cache independently, while the logger is shared by all of them. MasterDBPath must be set
    /// before any call that takes a case ID, because every case row is read from GLB.db in that
    /// folder.
    /// </summary>
    internal class StorageManager
    {
        #region Class Declarations

        private const string CLASS_NAME = "StorageManager";

        /// <summary>
        /// Static, so every StorageManager instance writes to the same logger; each catch block
        /// passes CLASS_NAME and a method name so entries can be traced to the method that failed.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");

        /// <summary>
        /// Stays null if its construction throws in the constructor. GetFilterDS, Save and the
        /// UpdateRecord overloads test for that and throw an exception of their own that their
        /// catch logs; the other methods reach a NullReferenceException that their own catch logs
        /// instead.
        /// </summary>
        private StorageBusiness m_objStorageBusiness;

        private const string STR_UNTITLED = "Untitled ";

        private const Int32 DEFAULT_CASE_ID = 0;
        /// <summary>
        /// Folder holding GLB.db. Paths are built by appending "\\GLB.db" to this value, so a
        /// trailing separator would give a doubled backslash.
        /// </summary>
        private String m_strMasterDBPath;
        /// <summary>
        /// Base folder for reader-wise database files and for the relative AttachmentPath values
        /// joined in GetAttachmentObject and GetMailAttachments. GetDatabaseFilePath doesn't use
        /// it; it takes the case directory from the GLB.db row instead, so the two are set
        /// independently.
        /// </summary>
        private String m_strCaseDBPath;
        /// <summary>
        /// Reader MD5 whose source-file row sits in CurrentCaseDB_DT; a different non-empty MD5
        /// arriving in GetDatabaseFilePath drops that cached row.
        /// </summary>
        private String m_PreviousMD5;
        /// <summary>
        /// Cached SourceFileDetails rows for the reader in m_PreviousMD5, read from the case
        /// database; its first row's SourceFileDBPath names that reader's own database relative to
        /// the case directory.
        /// </summary>
        private DataTable CurrentCaseDB_DT;
        /// <summary>
        /// Cached CaseDetail rows from GLB.db for m_PreviousCaseID, supplying CaseDirectoryPath,
        /// CaseDatabasePath and CaseDupMD5Path; only the first row is read. It is reused across
        /// calls until the case ID changes, and GetDatabaseFilePath also reloads it when it holds
        /// no rows.
        /// </summary>
        private DataTable MasterDB_DT;
        /// <summary>
        /// Case ID whose CaseDetail rows are in MasterDB_DT; each incoming case ID is compared to
        /// it to decide whether both caches must be dropped.
        /// </summary>
        private String m_PreviousCaseID;
        #endregion

        #region Public Members

        /// <summary>
        /// Sets/ Gets the MasterDB Database File Path
        /// </summary>
        public String MasterDBPath
        {
            get { return this.m_strMasterDBPath; }
            // Plain assignment: changing the folder doesn't clear MasterDB_DT, so a case row
            // already cached from the old GLB.db stays in use until the case ID changes or
            // ClearReaderDBPath-style resets happen elsewhere.
            set { this.m_strMasterDBPath = value; }
        }

        /// <summary>
        /// Sets/Gets the  CaseDataBase File Path
        /// </summary>
        public String CaseDBPath
        {
            get { return this.m_strCaseDBPath; }
            // Changing this affects only later reader-file creation and attachment path joins;
            // paths already resolved through GetDatabaseFilePath don't depend on it.
            set { this.m_strCaseDBPath = value; }
        }
        #endregion Public Members
        /// <summary>
        /// Constructor
        /// </summary>
        public StorageManager()
        {
            // Paths and cache keys start empty rather than null, so the string comparisons in
            // GetDatabaseFilePath begin from a known value and the first non-empty case ID always
            // counts as a change.
            m_strMasterDBPath = string.Empty;
            m_strCaseDBPath = string.Empty;
            m_PreviousMD5 = string.Empty;
            m_PreviousCaseID = string.Empty;
            try
            {
                // If this throws, the error is logged and construction still completes with
                // m_objStorageBusiness left null.
                m_objStorageBusiness = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.StorageBusiness();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StorageManager [CTOR]", ex);
            }
        }

        /// <summary>
        /// Get the SQLite Database File Path (File Path is determined by the Database Type,Reader MD5 Hash ,CaseID
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseID">CaseID of the current Case</param>
        /// <param name="IsDuplicateTable">If true the table is DM.db(Used to add Parent Store ID ,Mail ID for Duplicates)</param>
        /// <returns>string</returns>
        private string GetDatabaseFilePath(string p_ReaderMD5, string p_CaseID, bool IsDuplicateTable)
        {
            // Picks the file from which keys are set. Empty MD5 with a case ID gives the case
            // database, or the duplicates database when IsDuplicateTable is true; both set gives
            // the reader's own database listed in the case's SourceFileDetails; both empty gives
            // GLB.db. A non-empty MD5 with an empty case ID matches no branch and null is
            // returned, which File.Exists in the callers treats as a missing file.
            string strMethodName = "GetDatabaseFilePath";
            string strDBFileName = null;
            string strCaseDBPath = null;
            string strCaseDirectoryPath = null;
            string strSourceFileMD5 = null;
            DataSet objDataSetTemp = null;
            try
            {
                // A duplicates request drops the reader MD5, so it always takes the case-level
                // branch below and reads CaseDupMD5Path instead of CaseDatabasePath, whatever MD5
                // the caller passed.
                if (IsDuplicateTable)
                    p_ReaderMD5 = string.Empty;

                //Master DB Table Data Clear Condition
                if (!string.IsNullOrEmpty(p_CaseID) && p_CaseID != m_PreviousCaseID)
                {
                    // A new case invalidates both caches. m_PreviousMD5 is updated here as well,
                    // so the MD5 check below doesn't fire a second time for the same call.
                    // Example: case A with MD5 X, then case B with MD5 X, reloads the case row and
                    // the source-file row once each.
                    MasterDB_DT = null;
                    m_PreviousCaseID = p_CaseID;

                    CurrentCaseDB_DT = null;
                    m_PreviousMD5 = p_ReaderMD5;
                }

                // Only a non-empty MD5 can replace the cached reader, so duplicate and case-level
                // calls, which arrive with an empty MD5, keep the source-file row of the last
                // reader for the next reader call.
                if (!string.IsNullOrEmpty(p_ReaderMD5) && p_ReaderMD5 != m_PreviousMD5)
                {
                    CurrentCaseDB_DT = null;
                    m_PreviousMD5 = p_ReaderMD5;
                }
                if (string.IsNullOrEmpty(p_ReaderMD5) && !string.IsNullOrEmpty(p_CaseID)) //Non-Case DB
                {
                    // The case row is loaded when absent and also when an earlier lookup found no
                    // row, so a case added to GLB.db after a failed lookup is picked up on the
                    // next call instead of staying empty.
                    if (MasterDB_DT == null || MasterDB_DT.Rows.Count == 0)
                    {
                        Filter objFilter = new Filter();
                        objFilter.FieldName = "CaseID";
                        objFilter.Operator = Operator.Equals;
                        objFilter.Value = p_CaseID;
                        // The query returns every CaseDetail row with the matching CaseID; only
                        // the first row is used below.
                        objDataSetTemp = m_objStorageBusiness.GetFilteredTable(m_strMasterDBPath + "\\GLB.db", TableType.CaseDetail, new Filter[] { objFilter });
                        if (objDataSetTemp != null && objDataSetTemp.Tables.Count > 0)
                        {
                            MasterDB_DT = objDataSetTemp.Tables[0];
                        }
                    }
                    if (MasterDB_DT.Rows.Count > 0)
                    {
                        strCaseDirectoryPath = Convert.ToString(MasterDB_DT.Rows[0]["CaseDirectoryPath"]);
                        // The duplicates database comes from its own column of the same case row;
                        // both names are relative to CaseDirectoryPath.
                        if (!IsDuplicateTable)
                            strDBFileName = Convert.ToString(MasterDB_DT.Rows[0]["CaseDatabasePath"]);
                        else
                            strDBFileName = Convert.ToString(MasterDB_DT.Rows[0]["CaseDupMD5Path"]);
                        // Joined with a literal backslash, unlike the Path.Combine used in the
                        // reader branch. Example: CaseDirectoryPath Dir and CaseDatabasePath
                        // Case.db give Dir\Case.db.
                        strDBFileName = strCaseDirectoryPath + "\\" + strDBFileName;
                    }
                }
                else if (!string.IsNullOrEmpty(p_ReaderMD5) && !string.IsNullOrEmpty(p_CaseID))//Case DB
                {
                    // Same load-or-reload rule for the case row as in the case-level branch above,
                    // so either branch can be the first call for a case.
                    if (MasterDB_DT == null || MasterDB_DT.Rows.Count == 0)
                    {
                        Filter objFilter = new Filter();
                        objFilter.FieldName = "CaseID";
                        objFilter.Operator = Operator.Equals;
                        objFilter.Value = p_CaseID;
                        objDataSetTemp = m_objStorageBusiness.GetFilteredTable(m_strMasterDBPath + "\\GLB.db", TableType.CaseDetail, new Filter[] { objFilter });
                        if (objDataSetTemp != null && objDataSetTemp.Tables.Count > 0)
                        {
                            MasterDB_DT = objDataSetTemp.Tables[0];
                        }
                    }
                    if (MasterDB_DT.Rows.Count > 0)
                    {
                        strCaseDBPath = Convert.ToString(MasterDB_DT.Rows[0]["CaseDatabasePath"]);
                        strCaseDirectoryPath = Convert.ToString(MasterDB_DT.Rows[0]["CaseDirectoryPath"]);
                        // Path.Combine returns the second part unchanged when it is rooted, so an
                        // absolute CaseDatabasePath ignores the case directory here.
                        strCaseDBPath = Path.Combine(strCaseDirectoryPath, strCaseDBPath);
                    }
                    // Both parts come from the case row; if no row was found they stay null, the
                    // condition is logged and null is returned.
                    if (!string.IsNullOrEmpty(strCaseDBPath) && !string.IsNullOrEmpty(strCaseDirectoryPath))
                    {
                        // Reuses the cached source-file row for this MD5 when present, avoiding a
                        // query against the case database on repeated calls for the same reader.
                        if (CurrentCaseDB_DT != null && CurrentCaseDB_DT.Rows.Count > 0)
                        {
                            strDBFileName = Convert.ToString(CurrentCaseDB_DT.Rows[0]["SourceFileDBPath"]);
                        }
                        // Queries the case database only when no row is cached or the cached row's
                        // SourceFileDBPath is empty. A query that finds no row leaves
                        // CurrentCaseDB_DT as it was, so an unknown MD5 is looked up again on
                        // every call.
                        if (CurrentCaseDB_DT == null || string.IsNullOrEmpty(strDBFileName))
                        {
                            Filter objFilter = new Filter();
                            objFilter.FieldName = "MD5Value";
                            objFilter.Operator = Operator.Equals;
                            objFilter.Value = p_ReaderMD5;
                            objDataSetTemp = m_objStorageBusiness.GetFilteredTable(strCaseDBPath, TableType.SourceFileDetails, new Filter[] { objFilter });
                            if (objDataSetTemp != null && objDataSetTemp.Tables.Count > 0 && objDataSetTemp.Tables[0].Rows.Count > 0)
                            {
                                CurrentCaseDB_DT = objDataSetTemp.Tables[0];
                                strDBFileName = Convert.ToString(CurrentCaseDB_DT.Rows[0]["SourceFileDBPath"]);
                            }
                        }
                        // When no SourceFileDBPath is found, the case directory itself is
                        // returned; File.Exists is false for a directory, so callers skip their
                        // operation. Example: MD5 X with row Readers\X.db under Dir gives
                        // Dir\Readers\X.db, while an unknown MD5 gives Dir.
                        if (!string.IsNullOrEmpty(strDBFileName))
                            strDBFileName = Path.Combine(strCaseDirectoryPath, strDBFileName);
                        else
                            strDBFileName = strCaseDirectoryPath;
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName, "**** CaseDBPath Or CaseDirPath is empty ****");
                    }
                }
                else if (string.IsNullOrEmpty(p_ReaderMD5) && string.IsNullOrEmpty(p_CaseID))
                {
                    //General Settings
                    strDBFileName = this.m_strMasterDBPath + "\\GLB.db";
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing column in the cached rows, is logged and whatever
                // path was built so far, often null, is returned.
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return strDBFileName;
        }

        /// <summary>
        /// Forgets which reader is cached without clearing CurrentCaseDB_DT itself. The next
        /// GetDatabaseFilePath call with any non-empty MD5 sees a change, drops the cached
        /// source-file row and queries the case database again; calls with an empty MD5 leave the
        /// cache alone.
        /// </summary>
        internal void ClearReaderDBPath()
        {
            try
            {
                this.m_PreviousMD5 = string.Empty;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearReaderDBPath", ex);
            }
        }

        /// <summary>
        /// Database file GLB.db will be created in the given path
        /// </summary>
        /// <param name="p_strDBPath">Path where database has to be created</param>
        internal bool CreateMasterDBFiles(string p_strDBPath)
        {
            // Builds the same p_strDBPath + "\\GLB.db" name that GetDatabaseFilePath reads, so
            // later case lookups find this file only if MasterDBPath names the same folder.
            // Returns Create_DataBase_Tables' result, or false when it throws.
            string strMthodName = "CreateMasterDBFiles";
            string DbFilename = string.Empty;
            bool bResult = false;
            try
            {
                DbFilename = p_strDBPath + "\\GLB.db";
                bResult = m_objStorageBusiness.Create_DataBase_Tables(DbFilename, DatabaseType.MasterDatabase);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;
            }
            return bResult;
        }

        /// <summary>
        /// Database files CM.db and DM.db will be created in the given path
        /// </summary>
        /// <param name="p_strDBPath">Path where database has to be created</param>
        internal bool CreateCaseWiseDBFiles(string p_strDBPath)
        {
            // Creates CM.db with the Casewise table set, then DM.db with the Casewise_Duplicates
            // set in the same folder. The first call's return value is discarded, so the result
            // reflects DM.db alone; if the first call throws, DM.db is not attempted and false is
            // returned.
            string strMthodName = "CreateCaseWiseDBFiles";
            string DbFilename = string.Empty;
            bool bResult = false;
            try
            {
                DbFilename = p_strDBPath + "\\CM.db";
                m_objStorageBusiness.Create_DataBase_Tables(DbFilename, DatabaseType.Casewise);
                DbFilename = p_strDBPath + "\\DM.db";
                bResult = m_objStorageBusiness.Create_DataBase_Tables(DbFilename, DatabaseType.Casewise_Duplicates);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;
            }
            return bResult;
        }

        /// <summary>
        /// Reader wise database file will be created in the case database path
        /// </summary>
        /// <param name="p_strReaderFile">Relative path of the database file to be created</param>
        internal bool CreateReaderWiseDBFiles(string p_strReaderFile)
        {
            // p_strReaderFile is relative to m_strCaseDBPath, which must be set first; the two are
            // joined with a literal backslash.
            string strMethodName = "CreateReaderWiseDBFiles";
            string strDBFileName = string.Empty;
            bool bFlagQuery = false;
            try
            {
                strDBFileName = this.m_strCaseDBPath + "\\" + p_strReaderFile;
                // Directory.CreateDirectory also creates every missing intermediate folder.
                // Example: Sub\R.db under the case path creates the Sub folder first, then the
                // md5path table set in R.db.
                if (!Directory.Exists(Path.GetDirectoryName(strDBFileName)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(strDBFileName));
                }
                bFlagQuery = m_objStorageBusiness.Create_DataBase_Tables(strDBFileName, DatabaseType.md5path);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
            }
            return bFlagQuery;
        }

        /// <summary>
        /// Method to get a filtered datatable from database for the specified condition
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseID">CaseID</param>
        /// <param name="p_objTableType">Required TableType</param>
        /// <param name="p_objFilter">Contains fieldname,Operator and value</param>
        /// <returns>Returns a dataset which will contain the data for the required condition</returns>
        internal DataSet GetFilterDS(string p_ReaderMD5, string p_CaseID, TableType p_objTableType, Filter[] p_objFilter)
        {
            // Resolves the file, using the duplicates database only for Duplicate_Mapping, and
            // returns GetFilteredTable's DataSet. Returns null when the storage object is missing,
            // the path doesn't exist as a file, or any step throws.
            DataSet objDataSet1 = null;
            string strDBFilePath = null;
            bool strDuplicate = false;
            try
            {
                if (m_objStorageBusiness == null)
                {
                    // Thrown only to reach the catch below, which logs it and returns null.
                    throw new Exception("StorageBusiness object is null.");
                }
                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    strDuplicate = true;
                }
                strDBFilePath = GetDatabaseFilePath(p_ReaderMD5, p_CaseID, strDuplicate);
                if (File.Exists(strDBFilePath))
                {
                    objDataSet1 = m_objStorageBusiness.GetFilteredTable(strDBFilePath, p_objTableType, p_objFilter);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilterDS", ex);
            }
            return objDataSet1;
        }

        /// <summary>
        /// Get count of table records in the given DB file of the given table type for the given criteries
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_TbType">Table Type</param>
        /// <param name="p_Filter">Filter[]</param>
        /// <param name="p_Operator">Logical_Operator</param>
        /// <returns>count of correct records</returns>
        public int GetCount(string p_ReaderMD5, string p_CaseId, TableType p_TbType, Filter[] p_Filter, Logical_Operator p_Operator)
        {
            // Returns 0 for a missing file or a failure, so 0 alone doesn't tell an empty table
            // from an unresolved path; the missing-file case is logged with both keys to tell them
            // apart. p_Operator joins the filters.
            string strMethodName = "GetCount";
            string strDbPath = string.Empty;            
            int iCount = 0;

            try
            {
                if (p_TbType == TableType.Duplicate_Mapping)
                {
                    strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, true);
                }
                else
                {
                    strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                }

                if (File.Exists(strDbPath))
                {
                    iCount = m_objStorageBusiness.ReadCount(strDbPath, p_TbType, p_Filter, p_Operator);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "File Not Exists: " + strDbPath + " ReaderMd5: " + p_ReaderMD5 + " CaseId: " + p_CaseId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return iCount;
        }

        /// <summary>
        /// Counts with a list of values and one column name instead of Filter objects. Unlike the
        /// overload above, a missing file is not logged and simply gives 0.
        /// </summary>
        internal int GetCount(string p_ReaderMD5, string p_CaseId, TableType p_TbType, List<string> p_strFilter, string p_ColumnName)
        {
            string strMethodName = "GetCount 2";
            string strDbPath = string.Empty;          
            int iCount = 0;

            try
            {
                if (p_TbType == TableType.Duplicate_Mapping)
                {
                    strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, true);
                }
                else
                {
                    strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                }

                if (File.Exists(strDbPath))
                {
                    iCount = m_objStorageBusiness.ReadCount(strDbPath, p_TbType, p_strFilter, p_ColumnName);
                }
             

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return iCount;
        }

        /// <summary>
        /// Get the filtered record from database for the specified condition ,LogicalOperation will be used for multiple filter conditions
        /// </summary>
        /// <param name="p_TableType">Required TableType</param>
        /// <param name="fields">Fields names which are required</param>
        /// <param name="p_Filter">required conditions</param>
        /// <param name="p_objLogOper">AND/OR</param>
        /// <returns>Return required filtered data</returns>
        internal DataSet GetRecords(string p_ReaderMD5, string p_CaseId, TableType p_TableType, string[] fields, Filter[] p_Filter, Logical_Operator p_objLogOper)
        {
            // fields picks the returned columns and p_objLogOper joins multiple filters. Returns
            // null when the file is missing or any step throws, so callers must test for null
            // before reading Tables.
            string strMethodName = "GetRecords";
            string strDbPath = string.Empty;
            bool p_def = false;
            DataSet objDataSet = null;

            try
            {
                if (p_TableType == TableType.Duplicate_Mapping)
                {
                    p_def = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, p_def);

                if (File.Exists(strDbPath))
                {
                    objDataSet = m_objStorageBusiness.ReadRecords(strDbPath, p_TableType, fields, p_Filter, p_objLogOper);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return objDataSet;
        }

        /// <summary>
        /// Get the filtered record from database for the specified condition ,LogicalOperation will be used for multiple filter conditions
        /// </summary>
        /// <param name="p_TableType">Required TableType</param>
        /// <param name="fields">Fields names which are required</param>
        /// <param name="p_Filter">required conditions</param>
        /// <param name="p_objLogOper">AND/OR</param>
        /// <returns>Return required filtered data</returns>
        internal DataSet GetRecords(string p_ReaderMD5, string p_CaseId, TableType p_TableType, string[] fields, Filter[] p_Filter, Logical_Operator p_objLogOper, Like_Placeholder p_objHolder)
        {
            // Same resolution and null cases as the overload above; p_objHolder is passed through
            // unchanged to ReadRecords.
            string strMethodName = "GetRecords";
            string strDbPath = string.Empty;
            bool p_def = false;
            DataSet objDataSet = null;

            try
            {              

                if (p_TableType == TableType.Duplicate_Mapping)
                {
                    p_def = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, p_def);

                if (File.Exists(strDbPath))
                {
                    objDataSet = m_objStorageBusiness.ReadRecords(strDbPath, p_TableType, fields, p_Filter, p_objLogOper, p_objHolder);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return objDataSet;
        }

        /// <summary>
        /// Returns the DataTable from StorageBusiness.GetLastNRecords, or null when the file is
        /// missing or a step throws; the order column, field list and p_NumberOfCol are passed
        /// through unchanged.
        /// </summary>
        internal DataTable GetLastNRecords(string p_ReaderMD5, string p_CaseId, TableType p_TableType, string p_orderbyCol, string[] fields, int p_NumberOfCol)
        {
            string strMethodName = "GetLastNRecords";
            string strDbPath = string.Empty;
            bool p_def = false;
            DataTable objDataTableCounts = null;

            try
            {
                if (p_TableType == TableType.Duplicate_Mapping)
                {
                    p_def = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, p_def);

                if (File.Exists(strDbPath))
                {
                    objDataTableCounts = m_objStorageBusiness.GetLastNRecords(strDbPath, p_TableType, p_orderbyCol, fields, p_NumberOfCol);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return objDataTableCounts;
        }


        /// <summary>
        /// Delete the records from the specified Database table.
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_TBType">Required TableType</param>
        /// <param name="ObjFilter">Condition for required records to be deleted from database</param>
        /// <returns>Boolean value Indicating whether records got deleted or not</returns>
        internal bool DeleteRecords(string p_ReaderMD5, string p_CaseId, TableType p_TBType, Filter[] ObjFilter)
        {
            // Filters are always joined with OR, so a row matching any one filter is deleted.
            // Example: filters Mail_ID = a and Mail_ID = b remove both mails. Returns false when
            // the file is missing.
            string strMethodName = "DeleteRecords";
            string strDbPath = string.Empty;
            bool Conv = false;
            bool bdef = false;

            try
            {            

                if (p_TBType == TableType.Duplicate_Mapping)
                {
                    bdef = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, bdef);

                if (File.Exists(strDbPath))
                {
                    Conv = m_objStorageBusiness.DeleteRecords(strDbPath, p_TBType, ObjFilter, Logical_Operator.OR);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
            }
            return Conv;
        }

        /// <summary>
        /// Save object to the database  (this will insert new recodes and override the existing ones)
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseID">CaseID</param>
        /// <param name="p_enumTabType">TableType</param>
        /// <param name="p_objClass">Instance of the class whose members needs to be saved</param>
        /// <returns>int value indicating the number of records successfully updated</returns>
        internal int Save(string p_ReaderMD5, string p_CaseID, TableType p_enumTabType, Object p_objClass)
        {
            // Returns the InsertRecords count; 0 when the storage object is null, the resolved
            // file doesn't exist, or the insert throws. The target file must already exist, as
            // Save creates none.
            string strMethod = "Save";
            string strDbPath = string.Empty;
            bool p_def = false;
            int ConvData = 0;

            try
            {
                if (m_objStorageBusiness != null)
                {
                    if (p_enumTabType == TableType.Duplicate_Mapping)
                    {
                        p_def = true;
                    }
                    strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseID, p_def);
                    if (File.Exists(strDbPath))
                    {
                        ConvData = m_objStorageBusiness.InsertRecords(strDbPath, p_enumTabType, p_objClass);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethod, ex);
            }
            finally
            {
                strMethod = null;
                strDbPath = null;
            }
            return ConvData;
        }

        /// <summary>
        /// Always resolves with IsDuplicateTable false, so p_TBType doesn't choose the file: the
        /// index is created in the file the MD5 and case ID resolve to, even for Duplicate_Mapping.
        /// </summary>
        internal bool CreateIndex(string p_ReaderMD5, string p_CaseId, string p_IndexName, TableType p_TBType, string[] p_ColumnNames)
        {
            string strMethod = "CreateIndex";
            
            string strDbPath = string.Empty;
            bool bFlagQuery = false;
            try
            {
                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                if (File.Exists(strDbPath))
                {
                    bFlagQuery = m_objStorageBusiness.CreateIndex(strDbPath, p_TBType, p_IndexName, p_ColumnNames);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethod, ex);
            }
            finally
            {
                strMethod = null;              
                strDbPath = null;
            }
            return bFlagQuery;
        }

        /// <summary>
        /// Update  value in  given database
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_objTableType">TableType to be updated</param>
        /// <param name="p_fields">fields name</param>
        /// <param name="p_data">Updated values</param>
        /// <param name="p_ColumnName">Updated ColumnName</param>
        /// <param name="p_id">Unique Value</param>
        /// <returns>Returns TRUE if the update was success,Else returns False</returns>
        internal bool UpdateRecord(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, string[] p_fields, string[] p_data, string p_ColumnName, string p_id)
        {
            // Builds one equality WHERE clause from a single column and value, and passes the
            // field and value arrays positionally to StorageBusiness.UpdateRecord, so p_fields and
            // p_data must line up index by index.
            string strMethod = "UpdateRecord";          
            string strWhereCondition = string.Empty;
            string strdbFile = string.Empty;
            bool bFlag = false, bDuplicate = false;

            try
            {
                if (m_objStorageBusiness == null)
                {
                    throw new Exception("StorageBusiness object is null.");
                }
                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    bDuplicate = true;
                }

                strdbFile = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, bDuplicate);
                if (File.Exists(strdbFile))
                {
                    // A null id becomes empty and each single quote is doubled so the value stays
                    // inside one SQL string literal. Example: column Mail_ID with id a'b gives
                    // Mail_ID = 'a''b'. p_ColumnName is inserted exactly as given.
                    strWhereCondition = p_ColumnName + " = '" + (p_id ?? string.Empty).Replace("'", "''") + "'";

                    bFlag = m_objStorageBusiness.UpdateRecord(strdbFile, p_objTableType, p_fields, p_data, strWhereCondition);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethod, ex);
            }
            finally
            {
                strMethod = null;
                strWhereCondition = null;               
                strdbFile = null;
            }
            return bFlag;
        }

        /// <summary>
        /// Updated the records of the given filters with the given values in the given database
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="fields">Required field name</param>
        /// <param name="data">required field values</param>
        /// <param name="p_objFilter">Condition for the records to be updated</param>
        /// <param name="p_objLog_Oper">AND/OR</param>
        /// <returns>Returns TRUE if the update was success,Else returns False</returns>
        internal bool UpdateRecord(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, string[] fields, string[] data, Filter[] p_objFilter, Logical_Operator p_objLog_Oper)
        {
            // Same path rules as the other overloads; the filters are joined by p_objLog_Oper and
            // fields and data are passed through unchanged, paired by index.
            string strMthodName = "UpdateRecord";
            string strDbPath = string.Empty;            
            bool conv = false, bDuplicate = false;

            try
            {
                if (m_objStorageBusiness == null)
                {
                    throw new Exception("StorageBusiness object is null.");
                }

                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    bDuplicate = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, bDuplicate);
                if (File.Exists(strDbPath))
                {

                    conv = m_objStorageBusiness.UpdateRecord(strDbPath, p_objTableType, fields, data, p_objFilter, p_objLog_Oper);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;                
                strDbPath = null;
            }
            return conv;
        }

        /// <summary>
        /// Updated the records of the given filters with the given objects in the given database
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="p_objVal">Object Type</param>
        /// <param name="p_objFilter">Used Filter for which the update has to happen</param>
        /// <param name="p_objLog_Oper">Logical operator to between the filters</param>
        /// <returns>bool value indicating whether successfull execution or not</returns>
        internal bool UpdateRecord(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, object p_objVal, Filter[] p_objFilter, Logical_Operator p_objLog_Oper)
        {
            // Passes the whole object instead of field and value arrays; the filters select the
            // rows to change. Only path resolution and the file check happen here.
            string strMthodName = "UpdateRecord";
            string strDbPath = string.Empty;

            bool conv = false, bIsDuplicate = false;

            try
            {
                if (m_objStorageBusiness == null)
                {
                    throw new Exception("StorageBusiness object is null.");
                }

                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    bIsDuplicate = true;
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, bIsDuplicate);
                if (File.Exists(strDbPath))
                {
                    conv = m_objStorageBusiness.UpdateRecord(strDbPath, p_objTableType, p_objVal, p_objFilter, p_objLog_Oper);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;
                strDbPath = null;
            }
            return conv;
        }


        /// <summary>
        /// Updated the records of the given filters with the given values in the given database
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="fields">Required field name</param>
        /// <param name="data">required field values</param>
        /// <param name="p_objFilter">Values of the column for the records to be updated</param>
        /// <param name="p_CoulmnName">Column compared with the values</param>
        /// <returns>Returns TRUE if the update was success,Else returns False</returns>
        internal bool UpdateRecordINClause(string p_ReaderMD5, string p_CaseId, TableType p_objTableType, string[] fields, string[] data, List<string> p_objFilter, string p_CoulmnName)
        {
            // Updates, within one resolved file, the rows whose p_CoulmnName value is among
            // p_objFilter; a missing file is logged with both keys and false is returned.
            string strMthodName = "UpdateRecordINClause";
            string strDbPath = string.Empty;

            bool conv = false, bIsDuplicate = false;

            try
            {
                if (m_objStorageBusiness == null)
                {
                    throw new Exception("StorageBusiness object is null.");
                }

                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, bIsDuplicate);
                if (File.Exists(strDbPath))
                {

                    conv = m_objStorageBusiness.UpdateRecordINClause(strDbPath, p_objTableType, fields, data, p_objFilter, p_CoulmnName);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strMthodName, "*** DBFile Path Not Exists :" + strDbPath + " ReaderMd5 :" + p_ReaderMD5 + " " + p_CaseId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;
                strDbPath = null;

            }
            return conv;

        }
        /// <summary>
        /// This method will be used to get source file details of current case
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseID">CaseID</param>
        /// <returns>Object</returns>
        internal DataSet GetAllSourceFilesForCurrentCase(string p_ReaderMD5, string p_CaseID)
        {
            // Filters SourceFileDetails by CaseID through GetFilterDS. With an empty MD5 the query
            // reads the case database; with a non-empty MD5 it reads the file that reader resolves
            // to, so the result depends on which keys are passed.
            string strMethod = "GetAllSourceFilesForCurrentCase";
            DataSet objSourceDataset = null;
            try
            {
                Filter[] ObjFilter = new Filter[1];
                ObjFilter[0] = new Filter("CaseID", Operator.Equals, p_CaseID);
                objSourceDataset = GetFilterDS(p_ReaderMD5, p_CaseID, TableType.SourceFileDetails, ObjFilter);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethod, exp);
            }
            finally
            {
                strMethod = null;                
            }
            return objSourceDataset;
        }

        /// <summary>
        /// Method to get Array(fields,Data) for the required table type objects
        /// </summary>
        /// <param name="p_obj">Table type Object</param>
        /// <param name="Fields">Fields Name</param>
        /// <param name="Data">Data</param>
        internal void Create_Fields_Array_Object(object p_obj, out string[] Fields, out string[] Data)
        {
            // Both outputs are nulled first so they are definitely assigned on every return and
            // callers receive null arrays when Create_Fields_Data throws.
            string strMthodName = "Create_Fields_Array_Object";
            Fields = null;
            Data = null;
            try
            {
                m_objStorageBusiness.Create_Fields_Data(p_obj, out Fields, out Data);
            }

            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMthodName, ex);
            }
            finally
            {
                strMthodName = null;
            }
        }

        internal bool MarkAsPrivilegeInDB(string p_ReaderMD5, string p_CaseID, List<string> p_objMailIdList, bool IsPrivilege, bool IsCommit)
        {
            // Resolves the non-duplicate file for the keys and hands the mail ID list and both
            // flags to RunTransAction_Privilege; false when that file is missing.
            string strMethodName = "MarkAsPrivilegeInDB";
            string strDbPath = string.Empty;
            bool bResult = false;

            try
            {
                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseID, false);
                if (File.Exists(strDbPath))
                {
                    bResult = m_objStorageBusiness.RunTransAction_Privilege(strDbPath, p_objMailIdList, IsPrivilege, IsCommit);
                }                              
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {                
                strMethodName = null;
                strDbPath = null;
            }

            return bResult;
        }

        /// <summary>
        /// This method will be used to add the logs to the log table in a transaction
        /// </summary>
        /// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
        /// <param name="p_CaseId">CaseID</param>
        /// <param name="p_objValueToAdd">Log values to add</param>
        /// <returns>Boolean</returns>
        internal bool AddLogsToDB_Transaction(string p_ReaderMD5, string p_CaseId, Table_Column.LogValue[] p_objValueToAdd)
        {
            // Writes the whole LogValue array to LogTable in the resolved non-duplicate file
            // through RunTransaction_Logs; a missing file is logged with both keys and false is
            // returned.
            string strMethodName = "AddLogsToDB_Transaction";
            string strDbPath = string.Empty;
            bool bResult = false;

            try
            {
                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);

                if (File.Exists(strDbPath))
                {
                    bResult = m_objStorageBusiness.RunTransaction_Logs(strDbPath, TableType.LogTable, p_objValueToAdd);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "Database file not found : ReaderMd5 :" + p_ReaderMD5 + " CaseId :" + p_CaseId);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
            }

            return bResult;
        }

        /// <summary>
        /// This method will be used to get the Mail object
        /// </summary>
        /// <param name="p_UniqueMailId">Unique Mail ID</param>
        /// <param name="p_ReadAttachData">If true the attachment data is read too</param>
        /// <returns>Mail Object</returns>
        public object GetMailObject(string p_ReaderMD5, string p_CaseId, string p_UniqueMailId, bool p_ReadAttachData)
        {
            // Reads the Mail_Object column by Mail_ID from MailObjectTable, converts the stored
            // bytes with MessageClass.GetObjectFromByte and casts the result to Mail. Attachment
            // data is loaded only when requested and the mail lists attachments. Returns null for
            // an empty ID, a missing file, a missing row or any failure, including a failed cast.
            string strMethodName = "GetMailObject";
            string strTempDBPath = string.Empty;
            string[] strFields = null;
            object objMail = null;
            Mail objTempMail = null;
            byte[] objbyte = null;
            Filter[] objFilter = null;

            try
            {

                if (string.IsNullOrEmpty(p_UniqueMailId))
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- MailId is null Or Empty --------");
                    return objTempMail;
                }

                strTempDBPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                if (!File.Exists(strTempDBPath))
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- Database file not found --------");
                    return null;
                }

                strFields = new string[] { "Mail_Object" };

                objFilter = new Filter[] {
                                                 new Filter("Mail_ID",Operator.Equals,p_UniqueMailId)
                                              };

                // The value comes back through the out argument; OR joins the filters, but there
                // is only one.
                m_objStorageBusiness.ReadRecord(strTempDBPath, TableType.MailObjectTable, strFields, objFilter, Logical_Operator.OR, out objMail);
                if (objMail != null)
                {
                    // The column must hold a byte array; any other type makes this cast throw, the
                    // catch logs it and objTempMail, still null, is returned.
                    objbyte = (byte[])objMail;
                    objMail = MessageClass.GetObjectFromByte(objbyte);
                    objTempMail = (Mail)objMail;
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "---------- Object is null ----------");
                    return null;
                }

                // GetMailAttachments fills bytes in place on objTempMail's attachment objects; its
                // boolean result isn't checked, so a failed load still returns the mail without
                // attachment data.
                if (p_ReadAttachData)
                {
                    if (objTempMail.Attachments != null && objTempMail.Attachments.Count > 0)
                    {
                        GetMailAttachments(p_ReaderMD5, p_CaseId, ref objTempMail);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            return objTempMail;
        }

        /// <summary>
        /// This method will be used to get the Attachment object
        /// </summary>
        /// <param name="p_UniqueAttachId">AttachID</param>
        /// <returns>Attachment Object</returns>
        public Attachment GetAttachmentObject(string p_ReaderMD5, string p_CaseId, string p_UniqueAttachId)
        {
            // Builds an Attachment from the first AttachmentDetails row whose CompAttachId
            // matches, then reads the file bytes from disk when the file exists. Returns null for
            // an empty ID, a missing database or no matching row.
            string strMethodName = "GetAttachmentObject";
            string strTempDBPath = string.Empty;
            string strAttachmentFilePath = string.Empty;            
            string[] strFields = null;
            DataSet objDataSet = null;
            DataTable objDataTable = null;
            Filter[] objFilter = null;
            Attachment objTempAttach = null;

            try
            {
                if (string.IsNullOrEmpty(p_UniqueAttachId))
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- Attachment Id is null Or Empty --------");
                    return null;
                }

                strTempDBPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                if (!File.Exists(strTempDBPath))
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- Database file not found --------");
                    return null;
                }

                strFields = new string[] {
                                                  "FileName",
                                                  "AttachSize",
                                                  "AttachmentPath",
                                                  "DateTime",
                                                  "EmbeddedAttach",
                                                  "Extension",
                                                  "CompAttachId"
                };

                objFilter = new Filter[] {
                                                 new Filter("CompAttachId",Operator.Equals,p_UniqueAttachId)
                                              };

                objDataSet = m_objStorageBusiness.ReadRecords(strTempDBPath, TableType.AttachmentDetails, strFields, objFilter, Logical_Operator.OR);
                if (objDataSet != null && objDataSet.Tables.Count > 0)
                {
                    objDataTable = objDataSet.Tables[0];
                    if (objDataTable.Rows.Count > 0)
                    {
                        System.Globalization.CultureInfo provider = System.Globalization.CultureInfo.InvariantCulture;
                        // The object exists from here on, so a conversion failure in the lines
                        // below leaves a partly filled attachment that is still returned after the
                        // catch logs the error.
                        objTempAttach = new Attachment();

                        objTempAttach.FileName = Convert.ToString(objDataTable.Rows[0]["FileName"]);
                        // DisplayName takes the same FileName column as FileName.
                        objTempAttach.DisplayName = Convert.ToString(objDataTable.Rows[0]["FileName"]);
                        objTempAttach.IsEmbeded = Convert.ToBoolean(objDataTable.Rows[0]["EmbeddedAttach"]);
                        // Convert.ToInt32 throws for DBNull or a size above Int32.MaxValue, ending
                        // the fill at this point.
                        objTempAttach.FileSize = Convert.ToInt32(objDataTable.Rows[0]["AttachSize"]);
                        // The stored text must match yyyy-MM-dd HH:mm:ss exactly under the
                        // invariant culture; any other form throws, and the attachment is returned
                        // without CreationTime and the fields after it.
                        objTempAttach.CreationTime = DateTime.ParseExact(Convert.ToString(objDataTable.Rows[0]["DateTime"])
                                                                    , "yyyy-MM-dd HH:mm:ss", provider);
                        objTempAttach.Extension = Convert.ToString(objDataTable.Rows[0]["Extension"]);
                        // The attachment ID object is rebuilt from the caller's ID string, not
                        // from the CompAttachId column.
                        objTempAttach.Attachment_ID = AttachmentID.GetAttachmentIDObject(p_UniqueAttachId);

                        strAttachmentFilePath = Convert.ToString(objDataTable.Rows[0]["AttachmentPath"]);
                        // The relative AttachmentPath is joined to m_strCaseDBPath, not to the
                        // case directory from GLB.db; a missing file is logged and the attachment
                        // comes back without AsArray.
                        strAttachmentFilePath = Path.Combine(m_strCaseDBPath, strAttachmentFilePath);
                        if (File.Exists(strAttachmentFilePath))
                        {
                            objTempAttach.AsArray = File.ReadAllBytes(strAttachmentFilePath);
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, strMethodName, "attachment File not exists");
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }

            return objTempAttach;
        }



        /// <summary>
        /// This method will be used to read the attachment data of the Mail
        /// </summary>
        /// <param name="p_objMail">Mail Object</param>
        /// <returns>Boolean</returns>
        public bool GetMailAttachments(string p_ReaderMD5, string p_CaseId, ref Mail p_objMail)
        {
            // For each AttachmentDetails row whose CompMailId_Attach equals the mail's unique ID,
            // finds the attachment in p_objMail.Attachments with the same FileName and loads its
            // bytes from the file under m_strCaseDBPath. The mail's own attachment objects are
            // changed; the ref parameter itself is never reassigned.
            string strMethodName = "GetMailAttachments";
            string strTempDBPath = string.Empty;
            string strAttachmentFilePath = string.Empty;
            string strAttachmentFileName = string.Empty;
            string[] strFields = null;
            bool bResult = false;
            DataSet objStoreDetailSet = null;
            DataTable objDataTable = null;
            Filter[] objFilter = null;
            Attachment objTempAttach;


            try
            {
                if (p_objMail == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- Mail object is null Or Empty --------");
                    return bResult;
                }

                strTempDBPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                if (!File.Exists(strTempDBPath))
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "----- Database file not found --------");
                    return false;
                }
                strFields = new string[] {

                                                  "FileName",
                                                  "AttachSize",
                                                  "AttachmentPath",
                                                  "DateTime",
                                                  "EmbeddedAttach",
                                                  "Extension",
                                                  "CompAttachId"
                };

                // Rows are keyed by the mail's unique ID string, so only attachments stored under
                // this mail are read.
                objFilter = new Filter[] {
                                                 new Filter("CompMailId_Attach",
                                                            Operator.Equals,
                                                            p_objMail.m_objMail_ID.GetUniqueID())
                                              };

                objStoreDetailSet = m_objStorageBusiness.ReadRecords(strTempDBPath, TableType.AttachmentDetails, strFields, objFilter, Logical_Operator.OR);
                if (objStoreDetailSet != null && objStoreDetailSet.Tables.Count > 0)
                {
                    objDataTable = objStoreDetailSet.Tables[0];
                    if (objDataTable != null && objDataTable.Rows.Count > 0)
                    {
                        foreach (DataRow dr in objDataTable.Rows)
                        {
                            // Each row has its own try, so one unreadable attachment is logged and
                            // the remaining rows are still processed.
                            try
                            {
                                strAttachmentFilePath = Convert.ToString(dr["AttachmentPath"]);
                                strAttachmentFileName = Convert.ToString(dr["FileName"]);
                                strAttachmentFilePath = Path.Combine(m_strCaseDBPath, strAttachmentFilePath);

                                // First() throws when the mail has no attachment with that file
                                // name; the row's catch logs it and the loop moves on.
                                objTempAttach = (from val in p_objMail.Attachments.Cast<Attachment>()
                                                 where val.FileName == strAttachmentFileName
                                                 select val).First();
                                // File.ReadAllBytes throws for a missing file, which the same
                                // per-row catch handles.
                                objTempAttach.AsArray = File.ReadAllBytes(strAttachmentFilePath);
                                bResult = true;
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", ex);
                            }
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName, "Attachment DataTabale is null or empty");
                        bResult = false;
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, strMethodName, "Attachment dataset is null or empty");
                    bResult = false;
                }

                bResult = true;

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
            }

            return bResult;
        }

        /// <summary>
        /// Get complete Duplicate MD5 Hash from all case DB for duplicates table
        /// </summary>
        public Dictionary<string, List<DataRow>> GetDuplicateMD5FromDB(string p_CaseID)
        {
            // Collects duplicate MD5 rows from every source-file database of the case, without any
            // open-file filter, merges them into the first table read and groups by MD5Text.
            // Example: rows with MD5Text A, A and B give A mapped to two rows and B to one.
            // Returns null when no rows are found or an outer step fails.
            string strMethodName = "GetDuplicateMD5FromDB";
            string strDBFilepath = string.Empty;
            DataTable objDataTable = null;
            DataTable objDataTableTemp = null;
            Dictionary<string, string> objDuplicateDBFiles = null;
            Dictionary<string, List<DataRow>> objDupMD5Hash = null;
            try
            {
                // A null filter is passed, so the map covers every source-file row the case
                // database lists.
                objDuplicateDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string p_DuplicateDbPath in objDuplicateDBFiles.Values)
                {
                    try
                    {
                        // A file that throws is logged and skipped; the rest are still read and
                        // merged.
                        objDataTableTemp = m_objStorageBusiness.GetDuplicateMD5FromDB(p_DuplicateDbPath);
                        if (objDataTable == null)
                        {
                            objDataTable = objDataTableTemp;
                        }
                        else
                        {
                            // Merge adds each later file's rows into the first file's table, which
                            // becomes the combined result.
                            objDataTable.Merge(objDataTableTemp);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }

                // If no file was read, objDataTable is still null and AsEnumerable throws; the
                // outer catch logs it and null is returned.
                var results = objDataTable.AsEnumerable()
                                        .GroupBy(data => data["MD5Text"])
                                        .Select(gData => new
                                        {
                                            ChNo = gData.Key,
                                            ChData = gData.ToList()
                                        });

                if (results.Count() > 0)
                {
                    objDupMD5Hash = new Dictionary<string, List<DataRow>>();
                    foreach (var gData in results)
                    {
                        // Each group key's ToString becomes the dictionary key, and the group's
                        // rows are kept as DataRow references from the merged table.
                        objDupMD5Hash.Add(gData.ChNo.ToString(), gData.ChData);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDBFilepath = null;
                objDataTable = null;
                objDataTableTemp = null;
                objDuplicateDBFiles = null;
            }

            return objDupMD5Hash;
        }

        /// <summary>
        /// Method to get all Attachment details of DB based on given criteria ,filtered by MD5 Open File Hash
        /// </summary>
        /// <param name="p_OpenFileMD5">File open in Case</param>
        /// <returns>Returns Data table containing all the attachments matching criteria ,NULL if exception occurs</returns>
        public DataTable GetAllAttachmentFromDB(string p_CaseID, string[] Fields, List<string> p_OpenFileMD5, Filter[] p_objFilter)
        {
            // Reads AttachmentDetails from each case database whose MD5 is in p_OpenFileMD5, with
            // filters joined by AND, and merges the rows into the first table read. Returns null
            // when no listed file yields a table.
            string strMethodName = "GetAllAttachmentFromDB";
            string strDBFilepath = string.Empty;
            DataSet objDataset = null;
            DataTable objDataTable = null;
            DataTable objDataTableTemp = null;
            Dictionary<string, string> objDBFiles = null;
            try
            {
                objDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string strKey in objDBFiles.Keys)
                {
                    try
                    {
                        // List.Contains compares strings ordinally and case-sensitively, so each
                        // MD5 must match the stored MD5Value exactly, including letter case.
                        if (p_OpenFileMD5.Contains(strKey))
                        {
                            objDataset = m_objStorageBusiness.ReadRecords(objDBFiles[strKey], TableType.AttachmentDetails, Fields, p_objFilter, Logical_Operator.AND);
                            if (objDataset != null && objDataset.Tables.Count > 0)
                            {
                                objDataTable = objDataset.Tables[0];

                                if (objDataTableTemp == null)
                                {
                                    // The first table read becomes the accumulator that later
                                    // tables are merged into, so the returned table is the first
                                    // file's own DataTable.
                                    objDataTableTemp = objDataTable;
                                }
                                else
                                {
                                    objDataTableTemp.Merge(objDataTable);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDBFiles = null;
            }

            return objDataTableTemp;
        }

        /// <summary>
        /// Method to get count of record matching particular criteria,from all DB files of coressponding case
        /// </summary>
        /// <param name="p_OpenFileMD5">Open file MD5 Hash</param>
        /// <param name="p_ArrFilter">Filter Condition</param>
        /// <param name="p_TBType">Table Type</param>
        /// <param name="p_Operator">Logical operator</param>
        public int GetAllCountFromDB(string p_CaseID, List<string> p_OpenFileMD5, Filter[] p_ArrFilter, TableType p_TBType, Logical_Operator p_Operator)
        {
            // Sums ReadCount over the case databases whose MD5 is in p_OpenFileMD5. Example:
            // counts 3 and 5 in two listed files give 8; a file that throws adds nothing and the
            // sum continues with the next.
            string strMethodName = "GetAllCountFromDB";
            string strDBFilepath = string.Empty;
            int iTemp = 0;
            int iOutputCount = 0;
            Dictionary<string, string> objDBFiles = null;
            try
            {
                objDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string strKey in objDBFiles.Keys)
                {
                    try
                    {
                        if (p_OpenFileMD5.Contains(strKey))
                        {
                            iTemp = m_objStorageBusiness.ReadCount(objDBFiles[strKey], p_TBType, p_ArrFilter, p_Operator);
                            // iTemp is added only after ReadCount returns, so a throwing file
                            // leaves the running total unchanged.
                            iOutputCount += iTemp;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDBFiles = null;
            }

            return iOutputCount;
        }

        /// <summary>
        /// Method to get Mail list from each coresponding file DB ,and loading into one datatable
        /// </summary>
        /// <param name="p_OpenFileMD5">Open File MD5 Hash</param>
        /// <returns>Datatable</returns>
        public DataTable GetMailsOfAllFileFromDB(string p_CaseID, string[] Fields, List<string> p_OpenFileMD5, TableType p_objTBType, Filter[] p_Filters)
        {
            // Same listing and merge steps as GetAllAttachmentFromDB, but the table type comes
            // from the caller; filters are joined with AND in every file.
            string strMethodName = "GetMailsOfAllFileFromDB";
            string strDBFilepath = string.Empty;
            DataSet objDataset = null;
            DataTable objDataTable = null;
            DataTable objDataTableTemp = null;
            Dictionary<string, string> objDBFiles = null;
            try
            {
                objDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string strKey in objDBFiles.Keys)
                {
                    try
                    {
                        if (p_OpenFileMD5.Contains(strKey))
                        {
                            // Each listed MD5's database is read with the same fields and filters,
                            // so the merged rows share one column layout.
                            objDataset = m_objStorageBusiness.ReadRecords(objDBFiles[strKey], p_objTBType, Fields, p_Filters, Logical_Operator.AND);
                            if (objDataset != null && objDataset.Tables.Count > 0)
                            {
                                objDataTable = objDataset.Tables[0];

                                if (objDataTableTemp == null)
                                {
                                    objDataTableTemp = objDataTable;
                                }
                                else
                                {
                                    objDataTableTemp.Merge(objDataTable);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDBFiles = null;
            }

            return objDataTableTemp;
        }

        /// <summary>
        /// Method to UpdateRecordINClause ,From each coresponding DB file
        /// Purpose : To Update DeleteFlag
        /// </summary>
        /// <param name="p_objTBType">Table Type</param>
        /// <param name="Fields">Records of Fields</param>
        /// <param name="Data">Values for the Fields</param>
        /// <param name="p_OpenFileMD5">Open File MD5 list</param>
        /// <param name="p_FilterValues">Mail IDs</param>
        /// <param name="p_ColumnName">Mail ID</param>
        /// <returns>Boolean flag Based on Success or Failure</returns>
        internal bool UpdateAllRecordsINClause(string p_CaseID, TableType p_objTBType, string[] Fields, string[] Data, List<string> p_OpenFileMD5, List<string> p_FilterValues, string p_ColumnName)
        {
            // Applies UpdateRecordINClause to each listed case database. bResult is overwritten on
            // every file, so the returned value is that of the last file updated, and false when
            // no listed MD5 belongs to the case.
            string strMethodName = "UpdateAllRecordsINClause";
            string strDBFilepath = string.Empty;
            bool bResult = false;
            Dictionary<string, string> objDBFiles = null;
            try
            {
                objDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string strKey in objDBFiles.Keys)
                {
                    try
                    {
                        if (p_OpenFileMD5.Contains(strKey))
                        {
                            bResult = m_objStorageBusiness.UpdateRecordINClause(objDBFiles[strKey], p_objTBType, Fields, Data, p_FilterValues, p_ColumnName);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDBFiles = null;
            }
            return bResult;
        }

        /// <summary>
        /// Method to UpdateAllAttachmentFromDB ,From each coresponding DB file
        /// Purpose : To Delete attachment or change to  Mark as viewed
        /// </summary>
        /// <param name="p_CaseID">Case ID</param>
        /// <param name="Fields">Record Field</param>
        /// <param name="Data">Values for the corresponding Fields</param>
        /// <param name="p_OpenFileMD5">Open File MD5 numbers</param>
        public bool UpdateAllAttachmentFromDB(string p_CaseID, string[] Fields, string[] Data, List<string> p_OpenFileMD5)
        {
            // Passes a null filter array with AND to StorageBusiness.UpdateRecord for each listed
            // database, so which attachment rows change is decided by that call's handling of a
            // missing filter.
            string strMethodName = "UpdateAllAttachmentFromDB";
            string strDBFilepath = string.Empty;
            bool bResult = false;
            Dictionary<string, string> objDBFiles = null;
            try
            {
                objDBFiles = GetAllDBFileFromCaseID(p_CaseID, null);
                foreach (string strKey in objDBFiles.Keys)
                {
                    try
                    {
                        if (p_OpenFileMD5.Contains(strKey))
                        {
                            m_objStorageBusiness.UpdateRecord(objDBFiles[strKey], TableType.AttachmentDetails, Fields, Data, null, Logical_Operator.AND);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop 1]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDBFiles = null;
            }

            return bResult;
        }
        /// <summary>
		/// This method is used to update the de-duplication entries of the case
		/// </summary>
		/// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
		/// <param name="p_CaseId">Case ID</param>
		/// <returns>bool</returns>
        internal bool UpdateMD5Status(string p_ReaderMD5, string p_CaseId)
        {
            // Resolves the duplicates database of the case, since GetDatabaseFilePath drops the
            // MD5 for it, and runs UpdateDeDupEntries there; false when that file is missing.
            string strMethodName = "UpdateMD5Status";
            string strDBPath = string.Empty;
            bool bResult = false;
            try
            {
                strDBPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, true);
                if (File.Exists(strDBPath))
                {
                    bResult = m_objStorageBusiness.UpdateDeDupEntries(strDBPath);
                }
                               
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                strDBPath = null;
            }
            return bResult;
        }
        /// <summary>
        /// Method to Get Matching MD5 Entries from all Case DB file.
        /// </summary>
        /// <param name="p_MD5Value">Matching MD5 Value</param>
        /// <returns>Returns Consolited data matching criteria ,Return NULL on Failure</returns>
        internal DataTable GetGivenMD5EntriesFromDB(string p_MD5Value, string p_CaseId)
        {
            // Works in two steps: first lists the case databases whose SrcIsInUse equals the enum
            // description of SQLite_Bool_Status.int_0, then queries MD5Table in each for MD5Text
            // equal to p_MD5Value and merges the rows. Returns null when nothing matches or the
            // listing fails.
            string strMethodName = "GetGivenMD5EntriesFromDB";
            DataTable objTableConsolidatedResult = null;
            DataTable objDataTableTemp = null;
            DataSet consolidate = null;

            Filter[] objFilter = null;
            Filter objTempFilter = new Filter();
            Dictionary<string, string> objDBFiles = null;

            try
            {
                objFilter = new Filter[1] { new Filter("SrcIsInUse", Operator.Equals, MessageClass.GetEnumDescription(SQLite_Bool_Status.int_0)) };
                objDBFiles = GetAllDBFileFromCaseID(p_CaseId, objFilter);
                objTempFilter.FieldName = "MD5Text";
                objTempFilter.Operator = Operator.Equals;
                objTempFilter.Value = p_MD5Value;
                // objFilter is replaced after the listing call, so the SrcIsInUse filter only
                // chooses the files and the MD5Text filter only applies to the per-file query.
                objFilter = new Filter[1];
                objFilter[0] = objTempFilter;
                foreach (string strDBFile in objDBFiles.Values)
                {
                    try
                    {
                        // A file that fails is logged in the loop's catch and skipped; the rows
                        // already merged are kept.
                        consolidate = m_objStorageBusiness.GetFilteredTable(strDBFile, TableType.MD5Table, objFilter);

                        if (consolidate != null && consolidate.Tables.Count > 0)
                        {
                            objDataTableTemp = consolidate.Tables[0];

                            if (objTableConsolidatedResult == null)
                            {
                                objTableConsolidatedResult = objDataTableTemp;
                            }
                            else
                            {
                                objTableConsolidatedResult.Merge(objDataTableTemp);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                objDataTableTemp = null;
                consolidate = null;
                objFilter = null;
                objDBFiles = null;
            }

            return objTableConsolidatedResult;
        }
        /// <summary>
		/// Method to Add data to Queue in Transaction is based on the DB Create in the Given Path
		/// </summary>
		/// <param name="p_ReaderMD5">MD5 Hash of the Reader</param>
		/// <param name="p_CaseId">CaseID</param>
		/// <param name="p_objVal">Values of the Structure need to be Added in the Transaction Queue</param>
		/// <param name="p_objTableType">Table Type</param>
		/// <returns>Boolean</returns>
        internal bool AddToTransaction(string p_ReaderMD5, string p_CaseId, object p_objVal, TableType p_objTableType)
        {
            // Queues a value for the resolved file through one of the StorageBusiness
            // Add*ToTransaction calls; SaveAllTransaction then runs RunTransaction for the same
            // keys and table type.
            string strMethodName = "AddToTransaction";
            string strDBPath = string.Empty;
            bool bResult = false, p_IsDuplicate = false;

            try
            {
                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    p_IsDuplicate = true;
                }

                strDBPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, p_IsDuplicate);
                if (File.Exists(strDBPath))
                {
                    // Only these four table types are handled; any other leaves bResult false.
                    // p_objVal must be the matching Table_Column type, or the cast throws and the
                    // catch returns false.
                    switch (p_objTableType)
                    {
                        case TableType.MD5Table:
                            Table_Column.MD5Values md5 = (Table_Column.MD5Values)p_objVal;
                            bResult = m_objStorageBusiness.AddMD5ToTransaction(strDBPath, md5);
                            break;

                        case TableType.AttachmentDetails:
                            Table_Column.AttachmentValue att = (Table_Column.AttachmentValue)p_objVal;
                            bResult = m_objStorageBusiness.AddAttachToTransaction(strDBPath, att);
                            break;

                        case TableType.Duplicate_Mapping:
                            Table_Column.Duplicate_MD5Values dmd5 = (Table_Column.Duplicate_MD5Values)p_objVal;
                            bResult = m_objStorageBusiness.AddDupMailToTransaction(strDBPath, dmd5);
                            break;

                        case TableType.MailObjectTable:
                            Table_Column.MailValue dobj = (Table_Column.MailValue)p_objVal;
                            bResult = m_objStorageBusiness.AddMailToTransaction(strDBPath, dobj);
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
            }
            return bResult;
        }

        /// <summary>
        /// Method to Saves the Particular Attachment Path and iSIndexed value.
        /// </summary>
        /// <param name="p_UniqAttachId">Unique Attachment ID</param>
        /// <param name="p_AttachmentPath">Attachment Path</param>
        /// <param name="p_Isdexed">Index Update</param>
        /// <returns>Boolean</returns>
        internal bool UpdateAttachTransaction(string p_ReaderMD5, string p_CaseId, string p_UniqAttachId, string p_AttachmentPath, bool p_Isdexed)
        {
            // Targets the non-duplicate file for the keys and passes the attachment ID, path and
            // indexed flag through unchanged; false when the file is missing.
            string strMethodName = "UpdateAttachTransaction";
            string strDbPath = string.Empty;
            bool bFlag = false;

            try
            {
                strDbPath = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, false);
                if (File.Exists(strDbPath))
                {
                    bFlag = m_objStorageBusiness.UpdateAttachTransaction(strDbPath, p_UniqAttachId, p_AttachmentPath, p_Isdexed);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;                
                strDbPath = null;
            }

            return bFlag;
        }

        /// <summary>
        /// Method to SaveAll the Transaction to Database
        /// This Method is used for Transaction
        /// </summary>
        /// <param name="p_objTableType">Table Type is used to target the table</param>
        /// <returns>Boolean</returns>
        internal bool SaveAllTransaction(string p_ReaderMD5, string p_CaseId, TableType p_objTableType)
        {
            // Must resolve to the same file AddToTransaction used, which holds as long as the
            // reader MD5, case ID and table type match between the two calls.
            string strMethodName = "SaveAllTransaction";
            string strDBFile = string.Empty;
            bool conv = false;
            bool p_IsDuplicate = false;

            try
            {

                if (p_objTableType == TableType.Duplicate_Mapping)
                {
                    p_IsDuplicate = true;
                }

                strDBFile = GetDatabaseFilePath(p_ReaderMD5, p_CaseId, p_IsDuplicate);

                if (File.Exists(strDBFile))
                {
                    conv = m_objStorageBusiness.RunTransaction(strDBFile, p_objTableType);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                strDBFile = null;
            }
            return conv;
        }
        /// <summary>
        /// This method is to Merge all Case Database and Returns Dictionary of MD5Hash and File path
        /// </summary>
        /// <param name="p_CaseId">Case ID</param>
        /// <param name="p_objFilter">Array where the filter condition is to go.</param>
        /// <returns>Dictionary containing MD5Hash and File Path</returns>
        internal Dictionary<string, string> GetAllDBFileFromCaseID(string p_CaseId, Filter[] p_objFilter)
        {
            // Maps each source-file MD5 of a case to the full path of its database by reading
            // SourceFileDetails from the case database. Example: rows (X, Readers\X.db) and (Y,
            // Readers\Y.db) under case directory Dir give X to Dir\Readers\X.db and Y to
            // Dir\Readers\Y.db. The dictionary is empty, not null, when the query gives no table,
            // and null only if a step throws before it is created.
            string strMethodName = "GetAllDBFileFromCaseID";
            Dictionary<string, string> objTempResult = null;
            Filter objTemp;
            string strLocationPath = string.Empty;
            string strMD5 = string.Empty;
            string strCaseDirectoryPath = string.Empty;
            // p_CaseID is Case ID Based on the Master DB
            DataTable objDataTable;
            DataSet objDataset;
            try
            {
                // The case row is loaded when nothing is cached or the cache holds another case. A
                // cached empty table is kept as is, unlike the empty-check in GetDatabaseFilePath.
                if (MasterDB_DT == null || p_CaseId != m_PreviousCaseID)
                {
                    objTemp = new Filter();
                    objTemp.FieldName = "CaseID";
                    objTemp.Operator = Operator.Equals;
                    objTemp.Value = p_CaseId;
                    objDataset = m_objStorageBusiness.GetFilteredTable(m_strMasterDBPath + "\\GLB.db", TableType.CaseDetail, new Filter[] { objTemp });
                    if (objDataset != null && objDataset.Tables.Count > 0)
                    {
                        MasterDB_DT = objDataset.Tables[0];
                    }

                }
                // Without a case row the directory stays empty, and the map holds the stored
                // SourceFileDBPath values as they are.
                if (MasterDB_DT.Rows.Count > 0)
                {
                    strCaseDirectoryPath = Convert.ToString(MasterDB_DT.Rows[0]["CaseDirectoryPath"]);
                }
                // An empty MD5 makes GetDatabaseFilePath return the case database path; that call
                // also updates m_PreviousCaseID and may reload MasterDB_DT for a new case.
                strLocationPath = GetDatabaseFilePath(string.Empty, p_CaseId, false);

                // p_objFilter narrows which source-file rows are listed; the cross-file methods
                // above pass null, GetGivenMD5EntriesFromDB passes its SrcIsInUse filter.
                objDataset = m_objStorageBusiness.GetFilteredTable(strLocationPath, TableType.SourceFileDetails, p_objFilter);

                objTempResult = new Dictionary<string, string>();
                if (objDataset != null && objDataset.Tables.Count > 0)
                {
                    objDataTable = objDataset.Tables[0];
                    foreach (DataRow objRow in objDataTable.Rows)
                    {
                        strMD5 = Convert.ToString(objRow["MD5Value"]);
                        strLocationPath = Path.Combine(strCaseDirectoryPath, Convert.ToString(objRow["SourceFileDBPath"]));

                        // The first row for an MD5 wins; later rows with the same MD5 are ignored
                        // instead of making Add throw on a duplicate key.
                        if (!objTempResult.ContainsKey(strMD5))
                        {
                            objTempResult.Add(strMD5, strLocationPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                strMethodName = null;
                strLocationPath = null;
                strMD5 = null;
                strCaseDirectoryPath = null;
                objDataTable = null;
                objDataset = null;
            }
            return objTempResult;
        }

        /// <summary>
        /// Create the review DB file RD.db in the given path
        /// </summary>
        /// <param name="p_strDBPath">Path of the Database to be created</param>
        /// <returns>String Value containing file name</returns>
        internal string CreateReviewDB(string p_strDBPath)
        {
            // Returns the RD.db path it built even when Create_DataBase_Tables fails or throws,
            // because the name is set before that call; the Review table set is requested.
            string strDbFileName = string.Empty;
            try
            {                
                strDbFileName = p_strDBPath + "\\RD.db";
                m_objStorageBusiness.Create_DataBase_Tables(strDbFileName, DatabaseType.Review);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateReviewDB", ex);
            }

            return strDbFileName;
        }

        /// <summary>
        /// This method will be used to insert Review Mail Object
        /// </summary>
        /// <param name="p_DBPath">Path of the Database</param>
        /// <param name="p_objVal">Object to Insert</param>
        /// <returns>true or false</returns>
        internal bool AddReviewToTransaction(string p_DBPath, Table_Column.MailValue p_objVal)
        {
            // Takes the database path directly and skips GetDatabaseFilePath, so the path returned
            // by CreateReviewDB can be queued to with AddMailToTransaction.
            bool bConv = false;

            try
            {
                bConv = m_objStorageBusiness.AddMailToTransaction(p_DBPath, p_objVal);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewToTransaction", exp);
            }

            return bConv;
        }

        /// <summary>
        /// This method will be used to save all the transaction to DB
        /// </summary>
        /// <param name="p_DBPath">Path of the DB</param>
        /// <returns>true or false</returns>
        internal bool SaveAllReviewToDB(string p_DBPath)
        {
            // Runs the queued MailObjectTable transaction for the given path; it pairs with
            // AddReviewToTransaction called with the same path.
            bool bConv = false;

            try
            {
                bConv = m_objStorageBusiness.RunTransaction(p_DBPath, TableType.MailObjectTable);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveAllReviewToDB", exp);
            }

            return bConv;
        }
    }
}

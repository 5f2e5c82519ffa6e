/*
 * Wraps the shared manager object m_objManager for the rest of the business logic, covering reader
 * and writer plugin lookup from XML files, reader creation and deserialization, database save,
 * update, query and delete, event logging, temporary folder cleanup, single-file E01 scanning and
 * on-demand keyword search. Nearly every wrapper catches its own exceptions, logs them through
 * m_objLogFile under CLASS_NAME and returns a default such as null, false, 0 or an empty string,
 * so callers must treat those defaults as failure. ScanE01File clears m_dtE01SingleFileDetails,
 * runs the scan, and only on success hands the same table first to SerializeE01File and then to
 * SaveE01FileInDB. Keyword search coordinates its background work through ThreadCounter and
 * m_KeywordResetEvent, and CacheFolderIDAndFolderPath fills m_dictFolderIDAndFolderPath.
 */
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
namespace MailExaminer.Classes
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Threading;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.FileSystemItems;
    using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
    using MailExaminerManager;
    using MailXaminerCommonUtility;
    #endregion

    public partial class BusinessLogic
    {
        #region Methods

        #region  Scan Methods
        /// <summary>
        /// GetDllNameAndCategoryForReaderFromXmlFile
        /// </summary>
        /// <param name="SelectedFileType">SelectedFileType</param>
        /// <param name="Category">Category</param>
        /// <returns>Returns  p_strDllName </returns>
        internal string GetDllNameAndCategoryAndClassNameForReaderFromXmlFile(string SelectedFileType, out string Category, out string ClassName, out bool Status)
        {
            // The out parameters are set before the try because the catch path also returns, and
            // C# requires every out parameter to be assigned on every exit path. On failure the
            // caller therefore gets null, null and false.
            string p_strDllName = null;
            Category = null;
            Status = false;
            ClassName = null;
            try
            {
                // The lookup file is always XML\Reader.xml under the folder of the running
                // assembly, not the working directory, so it works no matter where the process was
                // started from.
                p_strDllName = m_objManager.GetDllNameAndCategoryAndClassNameFromXmlFile(SelectedFileType,
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\XML\\Reader.xml", out Category, out ClassName, out Status);
            }
            #region  catch
            catch (Exception exp)
            {
                // Any failure in the lookup, such as a missing XML file, is only logged, and the
                // caller sees a null DLL name.
                m_objLogFile.LogError(CLASS_NAME, "GetDllNameAndCategoryForReaderFromXmlFile", exp);
            }
            #endregion
            return p_strDllName;
        }

        /// <summary>
        /// CreateInstance
        /// </summary>
        /// <param name="SelectedFilePath">SelectedFilePath</param>
        /// <param name="p_DllPath">p_DllPath</param>
        /// <param name="p_DllsXmlFilePath">p_DllsXmlFilePath</param>
        /// <param name="ClassName">ClassName</param>
        /// <param name="p_objParams">p_objParams</param>
        /// <returns>Returns ReaderinfaceObjRef</returns>
        internal object CreateInstance(string SelectedFilePath, string p_DllPath, string p_DllsXmlFilePath, string ClassName, string p_caseID, object[] p_objParams, string p_ReaderMd5)
        {
            object ReaderinfaceObjRef = null;
            try
            {
                // These three checks throw into this method's own catch, so a missing DLL, a null
                // parameter array or a missing XML file ends up logged and returned as null rather
                // than thrown to the caller.
                if (!File.Exists(p_DllPath))
                {
                    throw new Exception("unable to find dll at location '" + p_DllPath + "'");
                }
                if (p_objParams == null)
                {
                    throw new Exception("source and destination path is null.");
                }
                if (!File.Exists(p_DllsXmlFilePath))
                {
                    throw new Exception("Unable to find dlls xml file at location '" + p_DllsXmlFilePath + "'");
                }
                // The manager receives the reader MD5 before the case ID, which is the reverse of
                // this method's own parameter order.
                ReaderinfaceObjRef = m_objManager.CreateInstance(SelectedFilePath, p_DllPath, p_DllsXmlFilePath, ClassName, p_ReaderMd5, p_caseID, p_objParams);
            }
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", exp);
            }
            #endregion
            // A null result means either that a precondition failed or that the manager could not
            // create the reader. Both cases look the same to the caller.
            return ReaderinfaceObjRef;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="SelectedFilePath">SelectedFilePath</param>
        /// <returns>Returns the deserialized reader object</returns>
        internal object Deserialize(string SelectedFilePath, string p_DllPath, string ClassName, string p_ReaderMd5, string p_caseID, object[] p_objParams)
        {
            object ReaderObjRef = null;
            try
            {
                // Only the parameter array is checked here. Unlike CreateInstance, the DLL path is
                // not checked for existence before the manager is called.
                if (p_objParams == null)
                {
                    throw new Exception("source and destination path is null.");
                }
                // The case ID is passed ahead of the reader MD5 in this call.
                ReaderObjRef = m_objManager.DeserializeReader(SelectedFilePath, p_DllPath, ClassName, p_caseID, p_ReaderMd5, p_objParams);
            }
            #region   catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "Deserialize", exp);
            }
            #endregion
            return ReaderObjRef;
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <param name="SelectedFilePath">SelectedFilePath</param>
        /// <returns>Returns true or false</returns>
        internal bool Deserialize(string SelectedFilePath, string p_ReaderGuid, string p_ReaderMd5, string p_caseID)
        {
            string MethodName = "Deserialize";
            bool status = false;
            #region  try
            try
            {

                // This overload identifies the reader by GUID instead of by DLL and class, and
                // reports only success or failure.
                status = m_objManager.DeserializeReader(SelectedFilePath, p_ReaderGuid, p_ReaderMd5, p_caseID);
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            return status;
        }
        #endregion

        #region  Export
        /// <summary>
        /// GetDllNameAndCategoryForWriterFromXmlFile
        /// </summary>
        /// <param name="SelectedFileType">p_strFileType</param>
        /// <param name="Category">Category</param>
        /// <returns>Returns  p_strDllName</returns>
        internal string GetDllNameAndCategoryForWriterFromXmlFile(string SelectedFileType, out string Category, out string ClassName, out bool Status)
        {
            // Mirrors the reader lookup but reads XML\Writer.xml. The out parameters are pre-set
            // for the same definite-assignment reason.
            string p_strDllName = null;
            Category = null;
            Status = false;
            ClassName = null;
            try
            {
                p_strDllName = m_objManager.GetDllNameAndCategoryAndClassNameFromXmlFile(SelectedFileType,
                    System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\XML\\Writer.xml",
                     out Category, out ClassName, out Status);
            }
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllNameAndCategoryForWriterFromXmlFile", exp);
            }
            #endregion
            return p_strDllName;
        }

        #endregion
        #region  DB RELATED

        /// <summary>
        /// GetCaseNameMd5
        /// </summary>
        /// <param name="p_CaseName">caseName</param>
        /// <returns>returns hash code of case name</returns>
        internal string GetCaseNameMd5(string p_CaseName)
        {
            string MD5OfDLL = string.Empty;
            #region  try
            try
            {

                // The result is the decimal string of the .NET string hash code of the case name,
                // not an MD5 digest. For example, -1234 would become "-1234". A null name throws
                // inside the try, and the method then returns an empty string.
                MD5OfDLL = Convert.ToString(p_CaseName.GetHashCode());

            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCaseNameMd5", exp);
            }
            #endregion
            return MD5OfDLL;
        }

        /// <summary>
        /// Updates the rows whose p_ColumnName equals p_objID, setting each field in p_objFields to
        /// the value at the same index in p_objData. Returns false if the manager throws.
        /// </summary>
        internal bool Update(string p_ReaderMd5, string p_iCaseId, TableType p_objTableType, string[] p_objFields, string[] p_objData, string p_ColumnName, string p_objID)
        {
            bool Status = false;
            #region try
            try
            {
                Status = m_objManager.UpdateRecord(p_ReaderMd5, p_iCaseId, p_objTableType, p_objFields, p_objData, p_ColumnName, p_objID);
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "Update", exp);
            }
            #endregion
            return Status;

        }

        /// <summary>
        /// Update 
        /// </summary>
        /// <param name="p_ReaderMD5">p_ReaderMD5</param>
        /// <param name="p_iCaseId">p_iCaseId</param>
        /// <param name="tableType">tableType</param>
        /// <param name="fields">fields</param>
        /// <param name="data">data</param>
        /// <param name="p_objFilter">p_objFilter</param>
        /// <param name="p_objLogOper">p_objLogOper</param>
        /// <returns>Returns Status</returns>
        public bool Update(string p_ReaderMD5, string p_iCaseId, TableType tableType,
                                string[] fields, string[] data, Filter[] p_objFilter,
                                Logical_Operator p_objLogOper)
        {
            // This overload selects rows through a filter array joined by p_objLogOper instead of
            // a single column and ID match.
            bool Status = false;
            #region try
            try
            {
                Status = m_objManager.UpdateRecord(p_ReaderMD5, p_iCaseId, tableType, fields, data, p_objFilter, p_objLogOper);
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "Update", exp);
            }
            #endregion
            return Status;

        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="p_ReaderMD5">p_ReaderMD5</param>
        /// <param name="p_iCaseId">p_iCaseId</param>
        /// <param name="p_objTableType">p_objTableType</param>
        /// <param name="p_obj">p_obj</param>
        /// <returns>Returns status</returns>
        internal int Save(string p_ReaderMD5, string p_iCaseId, TableType p_objTableType, Object p_obj, bool p_checkinServer)
        {
            string MethodName = "Save";
            int status = 0;
            global::MailExaminerManager.MailExaminerManager SearchObjManager = null;
            #region  try
            try
            {

                // The primary save always happens first. Its status is the return value unless the
                // keyword branch below replaces it.
                status = m_objManager.Save(p_ReaderMD5, p_iCaseId, p_objTableType, p_obj, p_checkinServer);

                // Keyword definitions are saved a second time only while the main manager reports
                // a connection.
                if (p_objTableType == TableType.ManageKeywords && m_objManager.IsConnected())
                {
                    // The second save goes through a separately created and initialised manager
                    // with check-in set to false. Its status overwrites the first, so a failed
                    // primary save followed by a successful second save still returns the second
                    // status.
                    SearchObjManager = new global::MailExaminerManager.MailExaminerManager();
                    SearchObjManager.InitialiseApp_Startup();

                    status = SearchObjManager.Save(p_ReaderMD5, p_iCaseId, p_objTableType, p_obj, false);
                }
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            finally
            {
                MethodName = null;
            }
            return status;
        }

        /// <summary>
        /// GetRecordsFromDB
        /// </summary>
        /// <param name="p_strReaderMD5">p_strReaderMD5</param>
        /// <param name="p_iCaseId">p_iCaseId</param>
        /// <param name="p_objType">p_objType</param>
        /// <param name="p_objFilter">p_objFilter</param>
        /// <returns>Returns filtered dataset</returns>
        internal DataSet GetRecordsFromDB(string p_strReaderMD5, string p_iCaseId, TableType p_objType, Filter[] p_objFilter)
        {
            string MethodName = "GetRecordsFromDB";
            DataSet DSSearchTemp = null;
            #region  try
            try
            {
                // Returns null if the manager throws. Callers must check both for null and for an
                // empty Tables collection.
                DSSearchTemp = m_objManager.GetFilteredDS(p_strReaderMD5, p_iCaseId, p_objType, p_objFilter);
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            finally
            {
                MethodName = null;
            }
            return DSSearchTemp;
        }

        /// <summary>
        /// DeleteRecords_DB
        /// </summary>
        /// <param name="p_ReaderMD5">p_ReaderMD5</param>
        /// <param name="p_CaseId">p_CaseId</param>
        /// <param name="p_TBType">p_TBType</param>
        /// <param name="p_Filters">p_Filters</param>
        /// <returns>Returns status</returns>
        internal bool DeleteRecords_DB(string p_ReaderMD5, string p_CaseId,
                            TableType p_TBType, Filter[] p_Filters)
        {
            string MethodName = "DeleteRecords_DB";
            bool status = false;
            #region  try
            try
            {
                // The rows to delete are chosen by p_Filters. False is returned both when the
                // manager reports failure and when it throws.
                status = m_objManager.DeleteRecords(p_ReaderMD5, p_CaseId, p_TBType, p_Filters);
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            return status;
        }


        internal void AddLog(string p_CaseID, string p_strDescription, Table_Column.EventLabel p_objLabel)
        {
            string MethodName = "AddLog";
            #region try
            try
            {
                // When connected, the event is written twice, differing only in the third flag
                // (false, then true). When disconnected, it is written once with both flags false.
                if (ISConnected() == true)
                {
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, false, true);
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, true, true);
                }
                else
                {
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, false, false);
                }

            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            finally
            {
                MethodName = null;
            }

        }

        /// <summary>
        /// This batch overload passes the whole label and description lists in each call, following
        /// the same connected and disconnected branching as the single-entry overload.
        /// </summary>
        internal void AddLog(string p_CaseID, List<string> p_strDescription, List<Table_Column.EventLabel> p_objLabel)
        {
            string MethodName = "AddLog Transaction";
            #region try
            try
            {
                if (ISConnected() == true)
                {
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, false, true);
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, true, true);
                }
                else
                {
                    this.m_objManager.LogInfoInDB(p_CaseID, p_objLabel, p_strDescription, false, false);
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, exp);
            }
            #endregion
            finally
            {
                MethodName = null;
            }

        }

        /// <summary>
        /// GetFilter
        /// </summary>
        /// <param name="ColumnName">ColumnName</param>
        /// <param name="p_operator">p_operator</param>
        /// <param name="p_Value">p_Value</param>
        /// <returns>Returns Filter</returns>
        internal Filter GetFilter(string ColumnName, TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator p_operator, object p_Value)
        {
            // The Filter is created before the try, so the method always returns a non-null filter
            // even if setting a property throws.
            Filter FilterGUID = new Filter();
            #region  try
            try
            {
                FilterGUID.FieldName = ColumnName;
                FilterGUID.Operator = p_operator;
                FilterGUID.Value = p_Value;
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilter", exp);
            }
            #endregion
            return FilterGUID;
        }

        /// <summary>
        /// CheckIfCaseAlreadyExists
        /// </summary>
        /// <param name="p_CaseName">p_CaseName</param>
        /// <returns>Returns</returns>
        internal bool CheckIfCaseAlreadyExists(string p_CaseName)
        {
            global::MailExaminerManager.MailExaminerManager ObjMExManager = null;
            bool caseExist = false;
            Filter[] filter = null;
            DataSet NewDataSet = null;
            #region  try
            try
            {
                // A fresh manager is created and initialised here instead of using m_objManager,
                // and empty reader MD5 and case ID values are passed because the case table is
                // queried globally.
                ObjMExManager = new global::MailExaminerManager.MailExaminerManager(true);
                ObjMExManager.InitialiseApp_Startup();
                filter = new Filter[1];
                // The match is an exact Equal comparison on CaseName. Whether case differences
                // matter depends on the storage layer.
                filter[0] = new Filter("CaseName", TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator.Equal, p_CaseName);
                NewDataSet = ObjMExManager.GetFilteredDS(string.Empty, string.Empty, TableType.ManageCaseTable, filter);
                // True only when the first table has at least one row. A null dataset, no tables,
                // zero rows or an exception all give false.
                if (NewDataSet != null)
                {
                    if (NewDataSet.Tables.Count > 0)
                    {
                        if (NewDataSet.Tables[0].Rows.Count > 0)
                        {
                            caseExist = true;
                        }
                        else
                        {
                            caseExist = false;
                        }
                    }
                    else
                    {
                        caseExist = false;
                    }
                }
                else
                {
                    caseExist = false;
                }
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckIfCaseAlreadyExists", exp);
            }
            #endregion
            return caseExist;
        }

        #endregion
        #region Common

        /// <summary>
        /// CacheFolderIDAndFolderPath
        /// </summary>
        /// <param name="p_Folder">p_Folder</param>
        /// <param name="p_foldID">p_foldID</param>
        internal void CacheFolderIDAndFolderPath(FolderID p_foldID, Folder p_Folder)
        {
            #region  try
            try
            {
                // A null FolderID throws into the catch and is only logged, so nothing is cached.
                if (p_foldID == null)
                {
                    throw new Exception("FolderID object is null.");
                }
                // The first Folder stored for an ID wins. Later calls with the same ID leave the
                // cached entry unchanged instead of replacing it or throwing on a duplicate key. A
                // null Folder is accepted and cached.
                if (!m_dictFolderIDAndFolderPath.ContainsKey(p_foldID.m_strFolderID))
                {

                    m_dictFolderIDAndFolderPath.Add(p_foldID.m_strFolderID, p_Folder);
                }

            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CacheFolderIDAndFolderPath", exp);
            }
            #endregion
        }

        /// <summary>
        /// DeleteFoldersOfPrevDate
        /// </summary>
        /// <param name="p_DeleteTempStorageDetails">p_DeleteTempStorageDetails</param>
        internal void DeleteFoldersOfPrevDate(object p_DeleteTempStorageDetails)
        {
            string FolderName = null;
            #region  try
            try
            {
                if (p_DeleteTempStorageDetails != null)
                {
                    // The argument is typed as object, which fits thread-start style callbacks.
                    // Passing anything other than a DeleteTempStorageDetails throws an invalid
                    // cast that the outer catch logs.
                    DeleteTempStorageDetails OBJdeleteTempStorageDetails = (DeleteTempStorageDetails)p_DeleteTempStorageDetails;
                    if (OBJdeleteTempStorageDetails.ParentDirectoryPath != null)
                    {
                        FolderName = Convert.ToString(OBJdeleteTempStorageDetails.ParentDirectoryPath);
                        if (!string.IsNullOrEmpty(FolderName))
                        {
                            if (!string.IsNullOrEmpty(OBJdeleteTempStorageDetails.TodaysDateFolderName))
                            {
                                DirectoryInfo objCaseDirInfo = new DirectoryInfo(FolderName);
                                // Only the immediate subfolders of the parent directory are
                                // examined, and each one is handled in its own try so that one
                                // failure does not stop the rest.
                                foreach (DirectoryInfo objDirInfo in objCaseDirInfo.GetDirectories())
                                {
                                    try
                                    {
                                        string eachFolderName = objDirInfo.Name;
                                        // The parsed value is discarded. The call only acts as a
                                        // filter, because a folder whose name does not parse as a
                                        // date throws here and skips the delete.
                                        Convert.ToDateTime(eachFolderName);
                                        {
                                            // Names are compared as exact strings, so every
                                            // date-named folder other than today's, including
                                            // future dates, is deleted recursively with its
                                            // contents.
                                            if (eachFolderName != OBJdeleteTempStorageDetails.TodaysDateFolderName)
                                            {
                                                objDirInfo.Delete(true);
                                            }
                                        }
                                    }
                                    #region catch
                                    catch (Exception exp)
                                    {
                                        // Parse failures are expected for folders whose names are
                                        // not dates, so exceptions whose lowercased message
                                        // contains that text are ignored. Any other error, such as
                                        // a locked folder, is logged and the loop continues.
                                        if (!exp.Message.ToLower().Contains("the string was not recognized as a valid datetime."))
                                        {
                                            m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate:: inside foreach loop ::", exp);
                                        }
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                // Each missing input is logged with its own message and nothing is
                                // deleted.
                                m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate", "TodaysDateFolderName is null.");
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate", "ParentDirectory Path is null.");
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate", "ParentDirectoryPath Path is null.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate", "p_DeleteTempStorageDetails is null.");
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteFoldersOfPrevDate", exp);
            }
            #endregion
        }
        /// <summary>
        /// ValidateCaseDirectoryPath
        /// </summary>
        /// <param name="CaseDirectoryPath">CaseDirectoryPath</param>
        /// <returns>Returns status</returns>
        bool ValidateCaseDirectoryPath(string CaseDirectoryPath)
        {
            bool ValidationStatus = false;
            try
            {
                if (!string.IsNullOrEmpty(CaseDirectoryPath))
                {
                    // Both markers must appear somewhere in the path, and the match is
                    // case-sensitive. This acts as a guard so that file deletion only runs inside
                    // the application's own folder tree.
                    if (CaseDirectoryPath.Contains("CDTPL") && CaseDirectoryPath.Contains("MailPro+"))
                    {
                        ValidationStatus = true;
                    }
                    else
                    {
                        ValidationStatus = false;
                    }
                }
                else
                {
                    ValidationStatus = false;
                    m_objLogFile.LogError(CLASS_NAME, "ValidateCaseDirectoryPath", "CaseDirectoryPath is null.");
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "ValidateCaseDirectoryPath", exp);
            }
            return ValidationStatus;
        }

        /// <summary>
        /// CreateTodaysDateFolderInCaseFolder
        /// </summary>
        /// <param name="CasePath">CasePath</param>
        /// <returns>Returns TodaysDateFolderPath</returns>
        internal string CreateTodaysDateFolderInCaseFolder(string CasePath)
        {
            string TodaysDateFolderPath = null;

            try
            {
                if (!string.IsNullOrEmpty(CasePath))
                {
                    // Trailing backslashes are trimmed before appending so the result has exactly
                    // one separator. For example, "cases\one\\" and "cases\one" both become
                    // "cases\one\" followed by m_TodaysDateFolderName.
                    if (!Directory.Exists(CasePath.TrimEnd(new char[] { '\\' }) + "\\" + m_TodaysDateFolderName))
                    {
                        Directory.CreateDirectory(CasePath.TrimEnd(new char[] { '\\' }) + "\\" + m_TodaysDateFolderName);
                        TodaysDateFolderPath = (CasePath.TrimEnd(new char[] { '\\' }) + "\\" + m_TodaysDateFolderName);
                    }
                    else
                    {
                        // An existing folder is reused as is. Both branches return the same
                        // combined path.
                        TodaysDateFolderPath = (CasePath.TrimEnd(new char[] { '\\' }) + "\\" + m_TodaysDateFolderName);
                    }
                }
                else
                {
                    // An empty or null CasePath, or a failure while creating the folder, leaves
                    // the result null. Callers must check for null before using it as a path.
                    m_objLogFile.LogError(CLASS_NAME, "CreateTodaysDateFolderInCaseFolder", "CasePath is null.");
                }

            }

            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateTodaysDateFolderInCaseFolder", exp);
            }
            return TodaysDateFolderPath;
        }

        /// <summary>
        /// DeleteTemporaryCaseFiles
        /// </summary>
        internal void DeleteTemporaryCaseFiles()
        {
            bool ValidationStatus = false;
            #region  try
            try
            {
                // The preview path must pass the marker check before any files are deleted, and it
                // must also exist on disk.
                ValidationStatus = ValidateCaseDirectoryPath(MessageClass.str_AppFilePreviewPath);
                if (ValidationStatus && Directory.Exists(MessageClass.str_AppFilePreviewPath))
                {
                    // Only files directly in the preview folder are matched. Subfolders and their
                    // contents are not touched.
                    string[] FilesPaths = Directory.GetFiles(MessageClass.str_AppFilePreviewPath, "*.*");
                    DeleteFiles(FilesPaths);
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteTemporaryCaseFiles", exp);
            }
            #endregion
        }
        /// <summary>
        /// ResetCSVFilePath
        /// </summary>
        internal void ResetCSVFilePath()
        {
            #region  try
            try
            {
                m_objManager.ResetCSVFilePath();
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetCSVFilePath", exp);
            }
            #endregion
        }

        /// <summary>
        /// DeletePreviewFiles
        /// </summary>
        internal void DeletePreviewFiles()
        {
            #region  try
            try
            {
                // Unlike DeleteTemporaryCaseFiles, this path is not checked with
                // ValidateCaseDirectoryPath, only for existence, before its top-level files are
                // deleted.
                if (Directory.Exists(MessageClass.str_AppFilePreviewPath))
                {
                    string[] FilesPaths = Directory.GetFiles(MessageClass.str_AppFilePreviewPath, "*.*");
                    DeleteFiles(FilesPaths);

                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeletePreviewFiles", exp);
            }
            #endregion
        }

        /// <summary>
        /// DeleteFile
        /// </summary>
        /// <param name="FilePath">FilePath</param>
        internal void DeleteFile(string FilePath)
        {
            FileInfo objFileInfo = null;
            #region  try
            try
            {

                if (File.Exists(FilePath))
                {
                    objFileInfo = new FileInfo(FilePath);
                    // The file is deleted only when its containing folder is exactly the
                    // application destination path, using a case-sensitive string comparison. A
                    // destination path stored with a trailing backslash never matches, because
                    // DirectoryName carries none.
                    if (objFileInfo.DirectoryName.Equals(MessageClass.str_AppDestinationPath))
                    {
                        File.Delete(FilePath);
                    }
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteFile", exp);
            }
            #endregion
        }

        /// <summary>
        /// DeleteFiles
        /// </summary>
        /// <param name="FilesPaths">FilesPaths</param>
        void DeleteFiles(string[] FilesPaths)
        {
            #region  try
            try
            {
                // A null or empty array is a no-op.
                if (FilesPaths != null && FilesPaths.Length > 0)
                {
                    for (int count = 0; count < FilesPaths.Length; count++)
                    {
                        // Each deletion has its own try with an empty catch, so a locked or
                        // vanished file is skipped silently and the remaining files are still
                        // processed.
                        try
                        {
                            if (FilesPaths[count] != null && File.Exists(FilesPaths[count]))
                            {

                                FileInfo objFileInfo = new FileInfo(FilesPaths[count]);
                                File.Delete(FilesPaths[count]);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteFiles", exp);
            }
            #endregion
        }

        /// <summary>
        /// GetReaderGUID_FilePath
        /// </summary>
        /// <param name="SourceFilePath">SourceFilePath</param>
        /// <returns>Returns status</returns>
        internal string GetReaderGUID_FilePath(string SourceFilePath)
        {
            string SourceFileID = null;
            #region  try
            try
            {
                // Returns null if the manager throws.
                SourceFileID = m_objManager.GetReaderGUID_FilePath(SourceFilePath);
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FilePath", exp);
            }
            #endregion
            return SourceFileID;
        }

        /// <summary>
        /// GetReaderGUID_FileMd5
        /// </summary>
        /// <param name="p_ReaderMd5">p_ReaderMd5</param>
        /// <returns>Returns status</returns>
        internal string GetReaderGUID_FileMd5(string p_ReaderMd5)
        {
            string SourceFileID = null;
            #region  try
            try
            {
                // Looks up the reader GUID by the reader's MD5 instead of by the file path.
                // Returns null on failure.
                SourceFileID = m_objManager.GetReaderGUID_FileMd5(p_ReaderMd5);
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderGUID_FilePath", exp);
            }
            #endregion
            return SourceFileID;
        }



        #endregion


        #region E01ScanRegion

        /// <summary>
        /// Runs one complete E01 scan. It resolves the reader plugin, creates it, scans with EDB,
        /// PST and OST enabled, and on success writes the collected rows to a .dat file and records
        /// the source file in the database.
        /// </summary>
        internal bool ScanE01File(object p_Params)
        {
            string category = null, DllFileName = null, DllsXmlPath = null, ClassName = null;
            bool status = false;
            string FilterFilePath = null, StartUpPath = null;
            object[] objParam = null;
            FileSystemReaderParams readerParams = null;
            StorageParams sparms = new StorageParams();
            bool ReaderStatus = false;
            ScanFileParams objScanFileParams = null;
            object m_readerInterfaceObj = null;
            #region try
            try
            {
                objScanFileParams = (ScanFileParams)p_Params;
                // The Status output of the XML lookup is not checked. An empty DLL name still
                // flows into the path built below.
                DllFileName = GetDllNameAndCategoryAndClassNameForReaderFromXmlFile(objScanFileParams.FileType, out category, out ClassName, out status);

                if (!string.IsNullOrEmpty(DllFileName))
                {
                    // The suffix test is case-insensitive. For example, "abc" becomes "abc.dll",
                    // while "abc.DLL" is left unchanged.
                    if (!DllFileName.ToLower().EndsWith("dll"))
                    {
                        DllFileName = DllFileName + ".dll";
                    }
                }

                // The shared results table is emptied before scanning, so the serialize and save
                // steps after the scan see only rows added from this point on.
                m_dtE01SingleFileDetails.Clear();
                StartUpPath = GetStartUpPath();
                FilterFilePath = StartUpPath.TrimEnd(new char[] { '\\' }) + "\\" + DllFileName;
                DllsXmlPath = StartUpPath.TrimEnd(new char[] { '\\' }) + "\\XML\\Reader.xml";

                readerParams = new FileSystemReaderParams();
                sparms = new StorageParams();
                readerParams.DriveFilePath = objScanFileParams.SelectedFilePath;
                sparms.FileSystemReaderParams = readerParams;
                objParam = new object[1];
                objParam[0] = sparms;

                // The manager is called directly, so the existence checks in this class's
                // CreateInstance wrapper are not applied. The empty string takes the reader MD5
                // position.
                m_readerInterfaceObj = m_objManager.CreateInstance(objScanFileParams.SelectedFilePath, FilterFilePath, DllsXmlPath, ClassName, "", objScanFileParams.CaseID, objParam);

                if (m_readerInterfaceObj != null)
                {
                    FSReaderScanParams readerscanparams = new FSReaderScanParams();
                    SCAN_FILTER objScan_Filter;
                    objScan_Filter = new SCAN_FILTER();
                    objScan_Filter.EDB = true;
                    objScan_Filter.PST = true;
                    objScan_Filter.OST = true;
                    readerscanparams.ScanFilter = objScan_Filter;
                    readerscanparams.ScanType = ScanType.STANDARD;
                    // The scan is addressed by the plugin DLL path, not by the created instance.
                    // That instance is only checked for null.
                    ReaderStatus = m_objManager.Scan(FilterFilePath, objScanFileParams.SelectedFilePath, "", readerscanparams);
                    if (ReaderStatus == true)
                    {
                        // Serialization and saving run only when the scan reports success. A
                        // failed or thrown scan leaves nothing written for this file.
                        SerializeE01File();
                        SaveE01FileInDB(objScanFileParams.SelectedFilePath, objScanFileParams);
                    }
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, 
                    "ScanE01File", exp);
            }
            #endregion
            // The method returns the scan status alone. A failure inside the serialize or save
            // steps does not change it.
            m_readerInterfaceObj = null;
            return ReaderStatus;
        }

        private void SaveE01FileInDB(string E01File, ScanFileParams ScanFileParams)
        {
            m_objLogFile.LogInformation("BusinessLogic---In SaveE01FileInDB");
            SourceFilesValue objSrcFilesValues = null;
            System.IO.FileInfo objFileInfo = null;
            string ScanEndTime = null;

            #region try
            try
            {
                if (m_dtE01SingleFileDetails == null)
                {
                    return;
                }
                DateTime objTime = DateTime.Now;
                var DateTimeFormat = "ddd d MMM yyyy h:mm:ss tt";

                ScanEndTime = objTime.ToString(DateTimeFormat);

                objFileInfo = new System.IO.FileInfo(E01File);
                objSrcFilesValues = new SourceFilesValue();
                objSrcFilesValues.ScanStatus = Common_Message.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Finished);
                objSrcFilesValues.CaseID = Convert.ToString(MessageClass.i_CurrentCaseID);
                objSrcFilesValues.ReaderName = ScanFileParams.FileType;
                // The size is truncated to whole megabytes by integer division. For example,
                // 5,000,000 bytes gives 4882 and then 4, stored as "4".
                objSrcFilesValues.FileSize = (objFileInfo.Length / 1024 / 1024).ToString();
                objSrcFilesValues.SrcIsInUse = true;
                objSrcFilesValues.SrcFileName = E01File;
                objSrcFilesValues.PercentCompleted = "100 %";
                objSrcFilesValues.ScanStartTime = ScanFileParams.StartDate;
                objSrcFilesValues.ScanEndTime = ScanEndTime;

                if (m_dtE01SingleFileDetails != null)
                {
                    // The mail count is the number of rows in the shared results table.
                    objSrcFilesValues.MailCount = m_dtE01SingleFileDetails.Rows.Count.ToString();
                }
                else
                {
                    objSrcFilesValues.MailCount = " 0 ";
                }
                objSrcFilesValues.ReaderType = MessageClass.GetEnumDescription(global::MailExaminerManager.MailExaminerManager.ReaderType.FileSystemReader);
                try
                {
                    // With an empty table, Rows[0] throws. The empty catch swallows this, so the
                    // record is still saved, just without an MD5Value.
                    if (m_dtE01SingleFileDetails.Rows[0] != null)
                    {
                        objSrcFilesValues.MD5Value = ((SysFile)m_dtE01SingleFileDetails.Rows[0]["Tag"]).FileID.ParentFolderID.ReaderID;
                    }
                }
                catch (Exception )
                {
                }
                // The record is saved under the current case with an empty reader MD5 and check-in
                // set to false.
                m_objManager.Save("", MessageClass.i_CurrentCaseID, TableType.SourceFilesInfo, objSrcFilesValues, false);

            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, " SaveE01FileInDB ", exp);
            }
            #endregion
            m_objLogFile.LogInformation("BusinessLogic---In SaveE01FileInDB");
        }

        private void SerializeE01File()
        {
            m_objLogFile.LogInformation("BusinessLogic---In SerializeE01File");
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bFrmtr = null;
            string SerializeFilePath = null;
            string ReaderGuid = null;
            #region try
            try
            {
                // Nothing is written for an empty table, because the output file name comes from
                // the first row.
                if (m_dtE01SingleFileDetails == null || m_dtE01SingleFileDetails.Rows.Count == 0)
                {
                    return;
                }
                // The first row's Tag must hold a SysFile. Its reader ID names the output file, so
                // each reader gets one .dat file, and a rescan of the same reader overwrites it.
                ReaderGuid = ((SysFile)m_dtE01SingleFileDetails.Rows[0]["Tag"]).FileID.ParentFolderID.ReaderID;
                SerializeFilePath = MessageClass.str_AppDestinationPath + "\\" + MessageClass.E01FolderName + "\\" + ReaderGuid + ".dat";

                // The DataTable is set to binary remoting format so BinaryFormatter writes it in a
                // compact binary layout instead of XML.
                m_dtE01SingleFileDetails.RemotingFormat = System.Data.SerializationFormat.Binary;
                bFrmtr = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                
                // FileMode.Create truncates any existing file at the path. The E01 subfolder must
                // already exist under the destination path.
                FileStream E01Serialize = File.Open(SerializeFilePath, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
                bFrmtr.Serialize(E01Serialize, m_dtE01SingleFileDetails);
                E01Serialize.Close();
                E01Serialize = null;

            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, " SerializeE01File ", exp);
            }
            #endregion
            m_objLogFile.LogInformation("BusinessLogic---Out SerializeE01File");
        }
        #endregion
        #region Scanning Functions

        /// <summary>
        /// GetScanningFileCountFrmCrntCase
        /// </summary>
        /// <param name="p_CaseID">p_CaseID</param>
        /// <returns>Returns ScanningFileCount</returns>
        internal int GetScanningFileCountFrmCrntCase(string p_CaseID)
        {
            int ScanningFileCount = 0;
            #region  try
            try
            {
                // The source files are read again from the database on each call, not taken from a
                // cache.
                DataSet sourceFileDetails = m_objManager.getAllSourceFilesForCurrentCase(p_CaseID);//Get it again from DB
                if (sourceFileDetails != null)
                {
                    if (sourceFileDetails.Tables.Count > 0)
                    {
                        DataTable srcfiledts = sourceFileDetails.Tables[0];
                        DataView srcFileview = new DataView(srcfiledts);
                        // The row filter keeps only rows whose ScanStatus equals the description
                        // text of the Scanning enum value. The count of those rows is the result.
                        srcFileview.RowFilter = "ScanStatus='" + MessageClass.GetEnumDescription(SourceFilesInfo.FileScanStatus.Scanning) + "'";
                        DataTable scanningFilesDetails = srcFileview.ToTable();
                        ScanningFileCount = scanningFilesDetails.Rows.Count;
                    }
                }
            }
            #endregion
            #region catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetScanningFileCountFrmCrntCase", exp);
            }
            #endregion
            return ScanningFileCount;
        }

        /// <summary>
        /// DeleteAllFileRecursively
        /// </summary>
        /// <param name="p_FolderPath">p_FolderPath</param>
        internal void DeleteAllFileRecursively(string p_FolderPath)
        {
            try
            {
                // Works depth first. Each subfolder's contents are removed before
                // Directory.Delete, which is non-recursive, tries to remove the now-empty folder.
                // The folder passed in is kept.
                string[] dirs = Directory.GetDirectories(p_FolderPath);
                foreach (string dir in dirs)
                {
                    try
                    {
                        DeleteAllFileRecursively(dir);
                        // If anything inside the subfolder could not be deleted, this call throws
                        // because the folder is not empty. The empty catch skips it and moves on.
                        Directory.Delete(dir);
                    }
                    catch
                    {
                    }
                }
                // Files at this level are removed after the subfolders, each one independently.
                // All failures, including a missing root folder, are ignored silently.
                string[] fils = Directory.GetFiles(p_FolderPath);
                foreach (string fil in fils)
                {
                    try
                    {
                        File.Delete(fil);
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// StartOnDemandKeywordSearch
        /// </summary>
        /// <param name="KeywordList">KeywordList</param>
        /// <param name="p_ReaderList">p_ReaderList</param>
        /// <param name="ThreadSafe">ThreadSafe</param>
        public void StartOnDemandKeywordSearch(string[] KeywordList, ArrayList p_ReaderList, bool ThreadSafe)
        {
            SearchThreadParam param = null;
            // Each new keyword runs keywordSearchThread asynchronously through the delegate's
            // BeginInvoke.
            Searchdel objSrchDel = new Searchdel(keywordSearchThread);
            DataSet dsKeywords = null;
            string temp_keyword = null;
            #region  try
            try
            {
                // The manager is switched to the searching XML configuration before any lookups or
                // searches start.
                m_objManager.SetXmlFilePath(SearchInstanceType.Searching);
                string[] TmpKeywordList = null;
                // Exact duplicates are removed before trimming. Variants that differ only in
                // quotes, surrounding spaces or case can still reach the loop separately, where
                // the database check below filters them out. A null KeywordList throws here and is
                // logged by the catch.
                TmpKeywordList = KeywordList.Select(p => p).Distinct().ToArray();
                KeywordList = TmpKeywordList;

                if (KeywordList != null && KeywordList.Length > 0)
                {
                    // The event is reset before any work is queued, so the wait below cannot be
                    // satisfied by a signal left over from an earlier search.
                    m_KeywordResetEvent.Reset();
                    foreach (string keyword in KeywordList)
                    {
                        #region  trim "
                        // Surrounding double quotes are stripped first and whitespace second. For
                        // example, "  \"Invoice\" " only loses its outer spaces, because it does
                        // not start with a quote, while "\" Invoice \"" becomes "Invoice".
                        temp_keyword = keyword.Trim('"');
                        temp_keyword = temp_keyword.Trim();
                        #endregion
                        if (!String.IsNullOrEmpty(temp_keyword))
                        {
                            // The keyword ID is the hash of the lowercased text, so "Invoice" and
                            // "invoice" map to the same ID and share one database record.
                            string keywordMD5 = createMD5Hash(temp_keyword.ToLower());

                            #region  set filter

                            Filter[] p_objFilter = new Filter[]{ 
                        new Filter("KeywordId",Operator.Equal,keywordMD5)
                    };
                            #endregion
                            dsKeywords = GetRecordsFromDB(string.Empty, MessageClass.i_CurrentCaseID, TableType.ManageKeywords, p_objFilter);

                            // A search starts only when no stored keyword with this ID exists for
                            // the current case. Keywords that are already known are skipped. A
                            // dataset with no tables throws here and ends the loop through the
                            // catch.
                            if (dsKeywords != null && dsKeywords.Tables[0] != null && dsKeywords.Tables[0].Rows.Count == 0)
                            {

                                param = new SearchThreadParam();
                                param.keyword = temp_keyword;
                                param.keywordID = keywordMD5;
                                // Each search gets its own clone of the reader list, so later
                                // changes to the caller's list do not affect searches already
                                // running.
                                param.ReaderGUID = (ArrayList)p_ReaderList.Clone();
                                param.IsUpdate = false;
                                // The search is always flagged as thread safe, whatever value was
                                // passed in ThreadSafe.
                                param.ThreadSafe = true;
                                param.AddKeyword = true;
                                // ThreadCounter is incremented atomically, and its new value
                                // becomes the keyword's index.
                                Interlocked.Increment(ref ThreadCounter);
                                param.keywordIndex = ThreadCounter;
                                // The original, untrimmed keyword is passed as the async state
                                // object, and no completion callback is given.
                                objSrchDel.BeginInvoke(param, null, keyword);
                            }
                        }

                    }
                    if (ThreadCounter > 0)
                    {
                        // Blocks the calling thread until m_KeywordResetEvent is signalled. This
                        // method only resets the event and never sets it.
                        m_KeywordResetEvent.WaitOne();
                    }
                }
            }
            #endregion
            #region  catch
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "StartOnDemandKeywordSearch", exp);
            }
            #endregion
            finally
            {
                // Runs whether the search succeeded or threw: it hides the status-strip progress
                // and re-enables the keyword tree view events.
                HideToolStripProgressOnStatucStrip();
                EnableOrDisableKeywordTreeviewEvent(true);
            }
        }

        #endregion

        #endregion
    }
}

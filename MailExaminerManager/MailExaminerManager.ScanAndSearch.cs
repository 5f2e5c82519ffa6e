/*
 * Public side of the manager for scanning evidence files, feeding indexing, running full-text
 * searches and reading case records. Most methods forward to a reader, writer, storage or search
 * manager held in fields, log any exception, and return null or false instead of throwing. Search
 * calls choose one of two search managers by SearchInstanceType. When a service client is
 * connected they go to the service instead, and record reads do the same except for the
 * file-reference table. Scan works with indexing through m_FolderHT (a per-reader flag that is
 * true while that reader scans), a dequeue thread started for each scan, and
 * myIndexAutoResetEvent, which is set when the scan ends.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

using MailExaminerManager.Classes;
using MailXaminerCommonUtility;
using MailXaminerClient;

using PrinoVex.ISearch;
using Result = PrinoVex.ISearch.ISearch.Result;
#endregion

namespace MailExaminerManager
{
    // tortezaClass: Added the class to factor out the MailExaminer Adapter
    public partial class MailExaminerManager
    {
        #region Public Methods

        /// <summary>
        /// This method return the search Item
        /// </summary>
        /// <returns>object</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object GetSearchItem(object p_ItemId, String p_CaseId)
        {
            string strMethodName = "GetSearchItem() DB: ";
            string strSourceFileMD5 = string.Empty;
            AttachmentID objAttachmentId = null;
            MailID objMailId = null;
            // Stays null, and null is returned, for an ID that is neither an AttachmentID nor a
            // MailID, or when a lookup throws.
            object obj = null;

            try
            {
                // AttachmentID is tested first. Both branches need the reader ID held by the
                // mailbox, which is one level deeper for an attachment (attachment, item, folder,
                // mailbox) than for a mail (mail, folder, mailbox).
                if (p_ItemId is AttachmentID)
                {
                    objAttachmentId = (AttachmentID)p_ItemId;
                    // The reader ID is turned into the source file's MD5. That MD5, with the case
                    // ID and the item's unique ID, is what the attachment lookup uses.
                    strSourceFileMD5 =
                        GetSourceFileMD5FromReaderGUID(objAttachmentId.m_objItemID.m_objFolderID.m_objMailboxId.m_strReaderID);
                    obj = GetAttachment(strSourceFileMD5, p_CaseId, objAttachmentId.GetUniqueID());
                }
                else if (p_ItemId is MailID)
                {
                    objMailId = (MailID)p_ItemId;
                    // Same lookup for a mail. A null anywhere along the ID chain throws
                    // NullReferenceException, which is logged and gives null.
                    strSourceFileMD5 =
                        GetSourceFileMD5FromReaderGUID(objMailId.m_objFolderID.m_objMailboxId.m_strReaderID);
                    obj = GetMail(strSourceFileMD5, p_CaseId, objMailId.GetUniqueID(), false);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                p_ItemId = null;
            }
            return obj;
        }

        //tortezaNote: Get Source File type from the reader using file path
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetReaderSubType(string FilePath)
        {
            string rSubType = null;
            // Every exception is swallowed here without a log entry. Null therefore means either
            // that the reader manager had no sub-type for the path or that the call failed,
            // including when m_objReaderManager is null.
            try
            {
                rSubType = m_objReaderManager.GetReaderSubType(FilePath);
            }
            catch
            {

            }
            return rSubType;
        }

        /// <summary>
        /// This method serializes the reader Object that contains the source file that is processed
        /// </summary>
        /// <param name="FilePath">Path of the source file</param>
        /// <param name="SerializeFilePath">Path where the serialized file is to be saved.</param>
        /// <returns>true if the operation is successful else false</returns>

        //tortezaNote: Serialize the reader object
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Serialize(string FilePath, string SerializeFilePath)
        {
            bool retVal = false;
            try
            {
                // Success is whatever the reader manager reports; a missing manager and any
                // exception both end as false.
                if (m_objReaderManager != null)
                {
                    retVal = m_objReaderManager.Serialize(FilePath, SerializeFilePath);
                }
                else
                {
                    // Throwing here only sends the null-manager case into the catch below, so it
                    // is logged like a failure inside the reader manager. The caller never sees
                    // the exception, only false.
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Serialize", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method deserialize the source file
        /// </summary>
        /// <param name="ReaderName">Name of the Reader dll that is to be deserialized</param>
        /// <param name="FilePath">Path of the source file</param>
        /// <returns>returns true if the operation is successful else false</returns>

        //tortezaNote: Deserialize the reader using reader name and file path
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean DeSerialize(string ReaderName, string FilePath)
        {
            bool retVal = false;
            try
            {
                if (m_objReaderManager != null)
                {
                    // The reader DLL name and source path are passed on unchanged. False covers a
                    // failed deserialization, a missing reader manager and any exception alike.
                    retVal = m_objReaderManager.DeSerialize(ReaderName, FilePath);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeSerialize", ex);
            }
            return retVal;
        }

        ///<summary>
        ///this method returns all the source files from reader mapping along with their reader id's
        /// </summary>

        //tortezaNote: Get all source files from the Reader Mapping and return it.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetAllSourceFilePathsFromReaderMapping()
        {
            // Null, not an empty list, when the reader manager is missing or throws, so callers
            // must test for null before counting entries.
            ArrayList retVal = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    retVal = m_objReaderManager.GetAllSourceFilePathsFromReaderMapping();
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSourceFilePathsFromReaderMapping", ex);
            }
            return retVal;
        }

        /// <summary>
        /// this method stops the scanning of source file
        /// </summary>
        /// <param name="ReaderMD5">reader md5 of the source file</param>
        /// <returns></returns>

        //tortezaNote: Stop the scanning of No-Pst Evidence
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean StopProcess(string ReaderMD5)
        {
            bool retVal = false;
            try
            {
                if (m_objReaderManager != null)
                {
                    // The reader manager stops a scan by source file path, so the reader's MD5 is
                    // first mapped back to that path.
                    string FilePath = GetSourceFilePathFromMD5(ReaderMD5);
                    retVal = m_objReaderManager.StopProcess(FilePath);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopProcess", ex);
            }
            return retVal;
        }

        //tortezaNote: Added the below methods for stopping the indexing threads
        /// <summary>
        /// Stop indexing process
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopIndexingProcess()
        {
            try
            {
                // Skipped when no reader has a flag yet; the queue is checked separately below.
                if (m_FolderHT != null && m_FolderHT.Count > 0)
                {
                    // Keys are copied to an array first. Setting a value through the Hashtable
                    // indexer changes its version, and a live Keys enumerator would then throw
                    // InvalidOperationException on its next step.
                    string[] keys = new string[m_FolderHT.Count];
                    m_FolderHT.Keys.CopyTo(keys, 0);
                    for (int i = 0; i < keys.Length; i++)
                    {
                        // Puts every reader's flag in the same state Scan leaves it in when a scan
                        // ends. The entries stay in the table instead of being removed.
                        m_FolderHT[keys[i]] = false;
                    }
                }
                if (m_IndexingQueue != null && m_IndexingQueue.Count > 0)
                {
                    // Items still waiting in the queue are dropped and never indexed.
                    m_IndexingQueue.Clear();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopIndexingProcess", ex);
            }
        }
        /// <summary>
        /// Start dequeue Thread
        /// </summary>
        /// <param name="f_strFolderID">Folder ID</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartDequeueThread(string f_strFolderID, string p_filePath)
        {
            try
            {
                // Folder ID and file path travel in one object because a thread started with a
                // ParameterizedThreadStart receives a single argument.
                FolderClickDequeueThread objThread = new FolderClickDequeueThread();
                objThread.m_FolderID = f_strFolderID;
                objThread.m_FilePath = p_filePath;
                // A new thread for each call, foreground by default, so the process stays alive
                // until DequeueMailForIndexing has returned for every scan started.
                Thread obj = new Thread(DequeueMailForIndexing);
                obj.Start(objThread);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StartDequeueThread", ex);
            }
        }

        //tortezaNote: Get the attachments for the attachment Ids passed
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetAttachmentFromAttachmentIDs(string FilePath, AttachmentID[] p_objAttachmentIDs)
        {
            try
            {
                if (m_objReaderManager != null)
                {
                    // Nothing is returned here; the attachments are fetched inside the reader
                    // manager, and a failure is only logged.
                    m_objReaderManager.GetAttachmentFromAttachmentIDs(FilePath, p_objAttachmentIDs);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentFromAttachmentIDs", ex);
            }
        }

        /// <summary>
        /// This method Initiates the scanning of source file
        /// </summary>
        /// <param name="p_Name">Name of the Reader dll that is to be deserialized</param>
        /// <param name="FilePath">Path of the source file</param>
        /// <param name="p_ReaderId">ReaderId</param>
        /// <returns>true if the scan is successful else false</returns>

        //tortezaNote: Scan the evidence, using the reader name matching the file and the file path. 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Scan(string p_Name, string FilePath, string p_ReaderId, object p_ScanParameters)
        {
            bool retVal = false;
            try
            {
                if (m_objReaderManager != null)
                {
                    // The reader's flag is made true before its dequeue thread starts. A reader
                    // scanned again reuses its entry, so Add never meets a duplicate key.
                    if (!m_FolderHT.Contains(p_ReaderId))
                    {
                        m_FolderHT.Add(p_ReaderId, true);
                    }
                    else
                    {
                        m_FolderHT[p_ReaderId] = true;
                    }
                    // Started before the reader's Scan call below, so the dequeue thread runs
                    // alongside the scan carried out on this thread.
                    StartDequeueThread(p_ReaderId, FilePath);

                    // An exact type test: a class derived from ScanParams does not match and skips
                    // the attachment-filter check. A null p_ScanParameters throws here, so Scan
                    // returns false without reaching the reader.
                    if (p_ScanParameters.GetType() == typeof(ScanParams))
                    {

                        ScanParams objScanParam = (ScanParams)p_ScanParameters;
                        if (objScanParam.m_objGetParams != null && objScanParam.m_objGetParams.AttachFilter != null)
                        {
                            // Only ExcludeAll turns m_IsAttachmentFilter on; an attachment filter
                            // without it leaves the field as it was.
                            if (objScanParam.m_objGetParams.AttachFilter.ExcludeAll)
                            {
                                m_IsAttachmentFilter = true;
                            }
                        }
                    }

                    // retVal is the reader manager's own result for this file and scan parameters.
                    retVal = m_objReaderManager.Scan(p_Name, FilePath, p_ScanParameters);
                    // After the reader returns, the flag goes back to false and the event is set.
                    // That releases one thread waiting on it or, if none is waiting, stays
                    // signalled for the next WaitOne. If the reader's Scan throws, the catch skips
                    // both steps.
                    if (m_FolderHT.Contains(p_ReaderId))
                    {
                        m_FolderHT[p_ReaderId] = false;
                    }
                    myIndexAutoResetEvent.Set();

                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Scan", ex);
            }
            return retVal;
        }




        /// <summary>
        /// This method Clears the reader mapping file.
        /// </summary>

        //tortezaNote: Clears all reader objects.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearReaderMapping()
        {
            string strMethodName = "ClearReaderMapping";
            try
            {
                if (m_objReaderManager != null)
                {
                    // A missing reader manager, like any failure while clearing, is only logged;
                    // the caller gets no result either way.
                    m_objReaderManager.ClearReaderMapping();
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        ///<summary>
        ///this method returns the particular row of ReaderMapping datatable that matches the condition
        /// </summary>
        ///<param name="WherCondition">the condition on which the data is to be filtered</param>
        ///<returns>ReaderMapping datarow on which the condition matches</returns>

        //tortezaNote: Get a particular entry in the Reader Mapping using a where condition - Query
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataRow GetReaderMapping(string WhereCondition)
        {
            DataRow retVal = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    // The condition string goes to the reader manager as given, together with
                    // true. A single DataRow comes back, or null when the manager is missing or
                    // the query throws.
                    retVal = m_objReaderManager.GetReaderMapping(WhereCondition, true);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReaderMapping", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method returns the ReaderMappingDataTable 
        /// </summary>
        /// <returns>System.Data.DataTable ReaderMapping</returns>

        //tortezaNote: Return the Reader Mapping table
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetAllEntriesOfReaderMappingDT()
        {
            DataTable retVal = null;
            try
            {
                if (m_objReaderManager != null)
                {
                    retVal = m_objReaderManager.GetAllEntriesOfReaderMappingDT();
                }
                else
                {
                    // A missing reader manager is logged directly here instead of being thrown
                    // into the catch; the result is null either way.
                    m_objLogFile.LogError(CLASS_NAME, "GetAllEntriesOfReaderMappingDT", "reader manager obj is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllEntriesOfReaderMappingDT", ex);
            }
            return retVal;
        }

        //tortezaNote: Get names, types and other details about the writers.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetAllSupportedDestinationTypes()
        {
            ArrayList retVal = null;
            try
            {
                // A missing writer manager gives null silently, with nothing logged; only an
                // exception from GetAllWriters is logged.
                if (m_objWriterManager != null)
                {
                    retVal = m_objWriterManager.GetAllWriters();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSupportedDestinationTypes", ex);
            }
            return retVal;
        }

        //tortezaNote: Get all the naming rules for the writers
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ArrayList GetNamingConventions()
        {
            ArrayList retVal = null;
            try
            {
                // Same as above: null without a log entry when there is no writer manager.
                if (m_objWriterManager != null)
                {
                    retVal = m_objWriterManager.GetAllNamingConventions();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNamingConventions", ex);
            }
            return retVal;
        }


        /// <summary>
        /// Index folder of each search instance, set by CreateSearchInstance. Search prefers these
        /// to m_IndexFolderPath, which holds the folder of whichever instance was created last.
        /// </summary>
        private string m_IndexThreadFolderPath;
        private string m_KeywordIndexThreadFolderPath;

        /// <summary>
        /// This method create instance for search manager
        /// </summary>
        /// <param name="DllPath"> library path</param>
        /// <param name="IndexFolderPath"> index folder path</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateSearchInstance(SearchInstanceType searchInstanceType, string DllPath, string IndexFolderPath)
        {
            try
            {
                // Only the two known instance types do anything; any other value returns without
                // loading an engine or logging.
                if (searchInstanceType == SearchInstanceType.IndexThread)
                {
                    if (m_objSearchManager != null)
                    {
                        // The index folder, with any missing parents, is created first, so it
                        // exists by the time the engine is loaded with it.
                        if (!Directory.Exists(IndexFolderPath))
                        {
                            Directory.CreateDirectory(IndexFolderPath);
                        }
                        // m_IndexFolderPath and m_IndexDllPath are shared by both instance types,
                        // so after both are created they hold the later call's values. The
                        // per-type folder field keeps each instance's own path.
                        m_IndexFolderPath = IndexFolderPath;
                        m_IndexThreadFolderPath = IndexFolderPath;
                        m_IndexDllPath = DllPath;
                        // CreateInstance keeps an engine already loaded from the same DLL path,
                        // and RegisterEvent removes handlers before adding them. Repeating this
                        // call therefore updates the paths without attaching handlers twice.
                        m_objSearchManager.CreateInstance(DllPath, IndexFolderPath);
                        m_objSearchManager.RegisterEvent();
                    }
                    else
                    {
                        throw new Exception("m_objSearchManager object is null.");
                    }
                }
                else if (searchInstanceType == SearchInstanceType.KeywordIndexThread)
                {
                    if (m_objKeywordSearchManager != null)
                    {
                        // The keyword instance follows the same steps against its own search
                        // manager and folder field.
                        if (!Directory.Exists(IndexFolderPath))
                        {
                            Directory.CreateDirectory(IndexFolderPath);
                        }
                        m_IndexFolderPath = IndexFolderPath;
                        m_KeywordIndexThreadFolderPath = IndexFolderPath;
                        m_IndexDllPath = DllPath;
                        m_objKeywordSearchManager.CreateInstance(DllPath, IndexFolderPath);
                        m_objKeywordSearchManager.RegisterEvent();
                    }
                    else
                    {
                        throw new Exception("m_objKeywordSearchManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateSearchInstance", ex);
            }
        }

        /// <summary>
        /// This method cancels the search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopSearch(SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                // Never goes to the service client, unlike Search; it always stops the local
                // manager of the given type. An unknown type is ignored, and a missing manager is
                // thrown into the catch and logged.
                if (p_SearchInstanceType == SearchInstanceType.IndexThread)
                {
                    if (m_objSearchManager != null)
                    {
                        m_objSearchManager.StopSearch();
                    }
                    else
                    {
                        throw new Exception("SearchManager object is null.");
                    }
                }
                else if (p_SearchInstanceType == SearchInstanceType.KeywordIndexThread)
                {
                    if (m_objKeywordSearchManager != null)
                    {
                        m_objKeywordSearchManager.StopSearch();
                    }
                    else
                    {
                        throw new Exception("m_objKeywordSearchManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "StopSearch", ex);
            }
        }

        /// <summary>
        /// Search the string in the required index path
        /// </summary>
        /// <param name="p_SearchParams"></param>
        /// <returns>returns handle to the instance of the results</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Search(SearchParams p_SearchParams, SearchInstanceType p_SearchInstanceType)
        {
            // Whatever the engine or service returns for the search, passed back without being
            // inspected. It is null when nothing ran or an exception was logged.
            object handle = null;
            try
            {
                // A connected service client takes precedence, and the local managers are not
                // used. The search goes to the service with the filters, the caller's own index
                // path, the mode, the duplicate flag, the instance type and the item type. The
                // connection is checked on each call, so routing can change between calls.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    handle = m_Client.Search(p_SearchParams.DicFilterObj, p_SearchParams.IndexPath,
                        p_SearchParams.objSearchMode, p_SearchParams.RemoveDuplicateResults, p_SearchInstanceType, p_SearchParams.itemType);
                }
                else
                {
                    if (p_SearchInstanceType == SearchInstanceType.IndexThread)
                    {
                        if (m_objSearchManager != null)
                        {
                            // The caller's IndexPath is replaced by this instance's folder,
                            // falling back to m_IndexFolderPath when CreateSearchInstance has not
                            // run for this type. The caller's SearchParams object sees the new
                            // value.
                            p_SearchParams.IndexPath = m_IndexThreadFolderPath ?? m_IndexFolderPath;
                            // SearchManager.Search throws when no engine is loaded; that is logged
                            // below and the handle stays null.
                            handle = m_objSearchManager.Search(p_SearchParams);
                        }
                        else
                        {
                            throw new Exception("SearchManager object is null.");
                        }
                    }
                    else if (p_SearchInstanceType == SearchInstanceType.KeywordIndexThread)
                    {
                        if (m_objKeywordSearchManager != null)
                        {
                            p_SearchParams.IndexPath = m_KeywordIndexThreadFolderPath ?? m_IndexFolderPath;
                            handle = m_objKeywordSearchManager.Search(p_SearchParams);
                        }
                        else
                        {
                            throw new Exception("m_objKeywordSearchManager object is null.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Search", ex);
            }
            return handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Search_Service(object p_objDicFilter, string p_IndexPath, object p_SearchMode,
            bool p_RemoveDupResult, SearchInstanceType p_InstanceType, object p_ItemType)
        {
            object handle = null;
            SearchParams objSearchParams = null;

            try
            {
                // A SearchParams is rebuilt from loosely typed arguments and passed to Search, so
                // the same routing applies. A connected client receives the call from here as
                // well.
                objSearchParams = new SearchParams();
                objSearchParams.IndexPath = p_IndexPath;
                objSearchParams.RemoveDuplicateResults = p_RemoveDupResult;
                // The casts throw InvalidCastException on a wrong type, and unboxing a null into
                // either enum throws NullReferenceException. Both are logged and null is returned.
                objSearchParams.DicFilterObj = (Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]>)p_objDicFilter;
                objSearchParams.objSearchMode = (ISearch.SearchMode)p_SearchMode;
                objSearchParams.itemType = (ISearch.MessagingItemType)p_ItemType;
                handle = Search(objSearchParams, p_InstanceType);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Search_Service", ex);
            }
            return handle;
        }

        /// <summary>
        /// Get the trimmed results
        /// </summary>
        /// <param name="objParams"></param>
        /// <returns>result class with the trimmed results</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<Result> GetSearchResults(GetResultsParams objParams, SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                // With a connected client, a null reply falls through to the final return without
                // trying the local managers. A non-null reply that is not a List<Result> fails the
                // cast and is logged.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    object o = m_Client.GetSearchResults(objParams, p_SearchInstanceType);
                    if (o != null)
                    {
                        return (List<Result>)o;
                    }
                }
                else
                {
                    // Missing managers are logged here instead of thrown, and an unknown instance
                    // type returns null with nothing logged.
                    if (p_SearchInstanceType == SearchInstanceType.IndexThread)
                    {
                        if (m_objSearchManager != null)
                        {
                            // Null when that manager has no engine loaded.
                            return m_objSearchManager.GetSearchResults(objParams);
                        }
                        else
                            m_objLogFile.LogError(CLASS_NAME, "GetSearchResults", "SearchManager object is null.");
                    }
                    else if (p_SearchInstanceType == SearchInstanceType.KeywordIndexThread)
                    {
                        if (m_objKeywordSearchManager != null)
                        {
                            return m_objKeywordSearchManager.GetSearchResults(objParams);
                        }
                        else
                            m_objLogFile.LogError(CLASS_NAME, "GetSearchResults", "m_objKeywordSearchManager object is null.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSearchResults", ex);
            }
            // Reached after a null service reply, an unknown instance type, a missing manager or a
            // logged exception.
            return null;
        }

        /// <summary>
        /// Reset search
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetSearch(SearchInstanceType p_SearchInstanceType)
        {
            try
            {
                // Goes to the service when a client is connected, otherwise to the local manager
                // of the given type. A missing manager or an unknown type is skipped without a log
                // entry.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    m_Client.ResetSearch(p_SearchInstanceType);
                }
                else
                {
                    switch (p_SearchInstanceType)
                    {
                        case SearchInstanceType.IndexThread:
                            if (m_objSearchManager != null)
                            {
                                m_objSearchManager.ResetSearch();
                            }
                            break;
                        case SearchInstanceType.KeywordIndexThread:
                            if (m_objKeywordSearchManager != null)
                            {
                                m_objKeywordSearchManager.ResetSearch();
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetSearch", ex);
            }
        }

        /// <summary>
        ///  Call to get the highlighted token 
        /// </summary>
        /// <param name="Body"></param>
        /// <returns> string with highlighted token</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetHighlightedToken(SearchInstanceType p_SearchInstanceType, string Body, ISearch.MessagingItemType ItemType)
        {
            string strToken = null;
            try
            {
                // Same routing as ResetSearch. strToken stays null when nothing handled the call,
                // the engine returned null, or an exception was logged.
                if (m_Client != null && m_Client.IsConnectedToService())
                {
                    strToken = m_Client.GetHighlightedToken(p_SearchInstanceType, Body, ItemType);
                }
                else
                {
                    switch (p_SearchInstanceType)
                    {
                        case SearchInstanceType.IndexThread:
                            if (m_objSearchManager != null)
                            {
                                strToken = m_objSearchManager.GetHighlightedToken(Body, ItemType);
                            }
                            break;
                        case SearchInstanceType.KeywordIndexThread:
                            if (m_objKeywordSearchManager != null)
                            {
                                strToken = m_objKeywordSearchManager.GetHighlightedToken(Body, ItemType);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetHighlightedToken", ex);
            }
            return strToken;
        }

        //tortezaNote: This method is public and can be accessed from other classes.
        /// <summary>
        /// This method imports the Dll file to the application
        /// </summary>
        /// <param name="DllPath">Path of the Dll file</param>
        /// <param name="XmlPath">Path of the Xml file</param>
        /// <returns>TRUE if the Dll is successfully imported to the application else FALSE</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ImportDll(string DllPath, string XmlPath)
        {
            bool Status = false;
            try
            {
                // Both files must exist before anything is loaded; each message carries the path
                // that was missing, for the log.
                if (!File.Exists(DllPath))
                {
                    throw new Exception("dll cound not be found at location '" + DllPath + "'");
                }
                if (!File.Exists(XmlPath))
                {
                    throw new Exception("dlls xml file path could not be found at location '" + XmlPath + "'");
                }
                // The DLL is checked before the XML name is looked at, and IsValidDll loads it
                // into the process with Assembly.LoadFile.
                bool valid = IsValidDll(DllPath);
                if (valid)
                {
                    string xml_file = XmlPath;
                    // Only the file name, not its folder, decides whether the DLL goes to the
                    // reader or the writer manager.
                    xml_file = Path.GetFileName(XmlPath);
                    if (string.IsNullOrEmpty(xml_file))
                    {
                        throw new Exception("Invalid xml file.");
                    }
                    // The extension must be .xml in any letter case. For example, Reader.XML
                    // passes, while Reader.txt or a name with no extension throws.
                    string extension = Path.GetExtension(XmlPath);
                    if (string.IsNullOrEmpty(extension))
                    {
                        throw new Exception("Invalid xml file.");
                    }
                    else if (extension.ToLower() != ".xml")
                    {
                        throw new Exception("Invalid xml file.");
                    }
                    // Compared ignoring case with the reader XML name first, then the writer one;
                    // a name matching neither throws. Status is the add result from that manager,
                    // and stays false on every thrown path.
                    if (xml_file.ToLower() == MessageClass.Reader.XML_File_NAME.ToLower())
                    {
                        Status = m_objReaderManager.AddReader(DllPath, XmlPath);
                    }
                    else if (xml_file.ToLower() == MessageClass.Writer.XML_File_NAME.ToLower())
                    {
                        Status = m_objWriterManager.AddWriter(DllPath, XmlPath);
                    }
                    else
                    {
                        throw new Exception("Invalid xml file.");
                    }
                }
                else
                {
                    throw new Exception("Invalid dll.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ImportDll", ex);
            }
            return Status;
        }

        //tortezaNote: This method removes a particular entry from the Reader Mapping datagrid.
        /// <summary>
        /// This method removes a particular entry from ReaderMapping DataTable
        /// </summary>
        /// <param name="SourceFilePath">source file name </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveEntryFromReaderMappingDataTable(string SourceFilePath)
        {
            try
            {
                if (m_objReaderManager != null)
                {
                    m_objReaderManager.RemoveEntryFromReaderMappingDataTable(SourceFilePath);
                }
                else
                {
                    throw new Exception("ReaderManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveEntryFromReaderMappingDataTable", ex);
            }
        }

        //tortezaNote: Get the details about the Reader or Writer dll, from its XML file.
        /// <summary>
        /// This method gets the readers details from the xml file as DLL_NAME MODULE_NAME CLASS_NAME
        /// </summary>
        /// <param name="XmlFilePath">xml file path</param>
        /// <param name="Category">Name of the Category</param>
        /// <param name="ClassName">Name of the class</param>
        /// <param name="Status">status if able to process successfully or not</param>
        /// <returns>Dll name</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDllNameAndCategoryAndClassNameFromXmlFile(string p_Name, string XmlFilePath, out string Category, out string ClassName, out bool Status)
        {
            string DllName = null;
            // Outputs get defaults first, so an exception thrown before a manager is called leaves
            // Category and ClassName null and Status false.
            Status = false;
            Category = null;
            ClassName = null;
            try
            {
                if (File.Exists(XmlFilePath))
                {
                    // The name without its extension must be "reader" or "writer" in any case, so
                    // Reader.xml and WRITER.config both pass. ImportDll, by contrast, compares the
                    // full file name with the constants.
                    string XML_File_NAME = Path.GetFileNameWithoutExtension(XmlFilePath);
                    if (XML_File_NAME.ToLower() == "reader")
                    {
                        if (m_objReaderManager != null)
                        {
                            // The path reaches the reader manager only through the static
                            // XML_File_PATH, so it is set just before the call and stays set for
                            // later callers. The writer branch does the same with its own static.
                            MessageClass.Reader.XML_File_PATH = XmlFilePath;
                            DllName = m_objReaderManager.GetDllNameAndCategoryAndClassNameFromXmlFile(p_Name, out Category, out ClassName, out Status);
                        }
                        else
                        {
                            throw new Exception("ReaderManager object is null.");
                        }
                    }
                    else if (XML_File_NAME.ToLower() == "writer")
                    {
                        if (m_objWriterManager != null)
                        {
                            MessageClass.Writer.XML_File_PATH = XmlFilePath;
                            DllName = m_objWriterManager.GetDllNameAndCategoryFromXmlFile(p_Name, out Category, out ClassName, out Status);
                        }
                        else
                        {
                            throw new Exception("WriterManager object is null.");
                        }
                    }
                    else
                    {
                        throw new Exception("Invalid xml file.");
                    }
                }
                else
                {
                    throw new Exception("XML File cannot be found at location '" + XmlFilePath + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetDllNameAndCategoryAndClassNameFromXmlFile", ex);
            }
            return DllName;
        }

        //tortezaNote: Verify if the Dll imported is a validated, TORTEZA approved DLL.
        /// <summary>
        /// This method checks whether the dll imported is valid or not.
        /// </summary>
        /// <param name="DllPath">Path of the Dll file</param>
        /// <returns>Returns true if valid</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Boolean IsValidDll(string DllPath)
        {
            bool retStatus = false;
            try
            {
                // Loads the file from its exact path. A missing file, or one that is not an
                // assembly, throws, which the outer catch logs and turns into false.
                Assembly assembly = Assembly.LoadFile(DllPath);
                // Each assembly-level attribute object is built here; true also asks for inherited
                // ones.
                object[] attrib = assembly.GetCustomAttributes(true);
                if (attrib != null && attrib.Length > 0)
                {
                    for (int j = 0; j < attrib.Length; j++)
                    {
                        try
                        {
                            if (attrib[j] != null)
                            {
                                Attribute objAttrib = (Attribute)attrib[j];
                                // The attribute is matched by the text of its type name, compared
                                // in lower case. By default an attribute's TypeId is its own Type,
                                // so ToString gives the full type name.
                                if (objAttrib != null && objAttrib.TypeId != null && objAttrib.TypeId.ToString().ToLower().Contains("System.Reflection.AssemblyCompanyAttribute".ToLower()))
                                {
                                    AssemblyCompanyAttribute companyAttrib = (AssemblyCompanyAttribute)attrib[j];
                                    string companyName = companyAttrib.Company;
                                    // An empty company throws inside the per-attribute try, so it
                                    // is only logged and the loop goes on. The result stays false
                                    // unless a later attribute matches.
                                    if (string.IsNullOrEmpty(companyName))
                                    {
                                        throw new Exception("Not valid dll.");
                                    }
                                    else if (companyName.ToLower().Contains(MessageClass.DllAttributes.COMPANY_NAME.ToLower()))
                                    {
                                        retStatus = true;
                                        // The first match ends the loop.
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "IsValidDll", "for", Ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsValidDll", ex);
            }
            // False when loading fails, the assembly has no attributes, or no company attribute
            // matches.
            return retStatus;
        }

        /// <summary>
        /// This method gets all the records of p_objTableType for the corresponding p_iCaseId based on the filter provided.
        /// </summary>
        /// <param name="iCaseId">Case Id</param>
        /// <param name="p_objTableType"></param>
        /// <param name="p_objFilter">Filter Array</param>
        /// <returns>data set</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet GetFilteredDS(string p_ReaderMD5, string p_CaseID, TableType p_objTableType, Filter[] p_objFilter)
        {
            DataSet retVal = null;
            try
            {
                // The storage manager is required even when the query goes to the service, so a
                // missing one fails on both routes.
                if (m_objStorageManager != null)
                {
                    // File-reference table queries always stay local; every other table goes to
                    // the service when a client is connected.
                    if (p_objTableType != TableType.FileReferenceTable && m_Client != null && m_Client.IsConnectedToService())
                    {
                        retVal = m_Client.GetFilteredDS(p_ReaderMD5, p_CaseID, p_objTableType, p_objFilter);
                    }
                    else
                    {
                        // The local route goes through GetFilterDS here, while the overloads that
                        // take fields and a logical operator call GetRecords.
                        retVal = m_objStorageManager.GetFilterDS(p_ReaderMD5, p_CaseID, p_objTableType, p_objFilter);
                    }
                }
                else
                {
                    throw new Exception("StorageManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilteredDS", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method gets all the records of p_objTableType for the corresponding p_iCaseId
        /// based on the Filter and the Logical Operator 
        /// </summary>
        /// <param name="p_iCaseId">Case Id</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="p_objFilter">Filter Array</param>
        /// <param name="p_objLogOper">Logical Operator</param>
        /// <param name="Fields">Fields to be retrieved</param>
        /// <returns>Data Set</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet GetFilteredDS(string p_ReaderMD5, string p_CaseID, TableType p_objTableType, string[] Fields, Filter[] p_objFilter, Logical_Operator p_objLogOper)
        {
            DataSet retVal = null;
            try
            {
                if (m_objStorageManager != null)
                {
                    // Same routing rule as above, with the requested fields and the logical
                    // operator passed along unchanged.
                    if (p_objTableType != TableType.FileReferenceTable && m_Client != null && m_Client.IsConnectedToService())
                    {
                        retVal = m_Client.GetFilteredDS(p_ReaderMD5, p_CaseID, p_objTableType, Fields, p_objFilter, p_objLogOper);
                    }
                    else
                    {
                        retVal = m_objStorageManager.GetRecords(p_ReaderMD5, p_CaseID, p_objTableType, Fields, p_objFilter, p_objLogOper);
                    }
                }
                else
                {
                    throw new Exception("StorageManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilteredDS", ex);
            }
            return retVal;
        }

        /// <summary>
        /// This method gets all the records of p_objTableType for the corresponding p_iCaseId
        /// based on the Filter and the Logical Operator 
        /// </summary>
        /// <param name="p_iCaseId">Case Id</param>
        /// <param name="p_objTableType">Table Type</param>
        /// <param name="p_objFilter">Filter Array</param>
        /// <param name="p_objLogOper">Logical Operator</param>
        /// <param name="Fields">Fields to be retrieved</param>
        /// <param name="p_objHolder">Like Place Holder</param>
        /// <returns>Data Set</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataSet GetFilteredDS(string p_ReaderMD5, string p_CaseID, TableType p_objTableType, string[] Fields, Filter[] p_objFilter, Logical_Operator p_objLogOper, Like_Placeholder p_objHolder)
        {
            DataSet retVal = null;
            try
            {
                if (m_objStorageManager != null)
                {
                    // This overload adds the LIKE placeholder and passes it unchanged along either
                    // route.
                    if (p_objTableType != TableType.FileReferenceTable && m_Client != null && m_Client.IsConnectedToService())
                    {
                        retVal = m_Client.GetFilteredDS(p_ReaderMD5, p_CaseID, p_objTableType, Fields, p_objFilter, p_objLogOper, p_objHolder);
                    }
                    else
                    {
                        retVal = m_objStorageManager.GetRecords(p_ReaderMD5, p_CaseID, p_objTableType, Fields, p_objFilter, p_objLogOper, p_objHolder);
                    }
                }
                else
                {
                    throw new Exception("StorageManager object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFilteredDS", ex);
            }
            return retVal;
        }

        //torteza_Note: These methods are overrided to enable lastN records both in remote and local mode.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataTable GetLastNRecords(string p_ReaderMD5, String p_iCaseId, TableType p_TableType, string p_orderbyCol, string[] fields, int p_NumberOfCol)
        {
            string strMethodName = "GetLastNRecords";

            DataTable objDatatable = null;
            try
            {
                // Same routing as GetFilteredDS, but m_objStorageManager is not checked first. A
                // null one on the local route throws NullReferenceException, which is logged, and
                // null is returned.
                if (p_TableType != TableType.FileReferenceTable && m_Client != null && m_Client.IsConnectedToService())
                {
                    objDatatable = m_Client.GetLastNRecords(p_ReaderMD5, p_iCaseId, p_TableType, p_orderbyCol, fields, p_NumberOfCol);
                }
                else
                {
                    objDatatable = m_objStorageManager.GetLastNRecords(p_ReaderMD5, p_iCaseId, p_TableType, p_orderbyCol, fields, p_NumberOfCol);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return objDatatable;
        }


        /// <summary>
        /// Get filters
        /// </summary>
        /// <param name="keyword">keyword</param>
        /// <param name="readerId">reader id</param>
        /// <param name="p_oItemType">item type</param>
        /// <param name="p_SearchInstanceType">search instance type</param>
        /// <returns>returns dictionary of search filters</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> getFilters(string keyword,
            ArrayList readerId, MessagingItemType p_oItemType, SearchInstanceType p_SearchInstanceType)
        {
            String strMethodName = "getFilters";
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> retVal = null;
            try
            {
                // Any instance type other than IndexThread goes to the keyword manager. Neither
                // manager is checked for null, so a missing one throws and null is returned. The
                // filters come from that manager's criteria dictionary, which its setCriteria
                // fills.
                if (p_SearchInstanceType == SearchInstanceType.IndexThread)
                {
                    retVal = m_objSearchManager.getFilters(keyword, readerId, p_oItemType);
                }
                else
                {
                    retVal = m_objKeywordSearchManager.getFilters(keyword, readerId, p_oItemType);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            return retVal;
        }




        #endregion
    }
}

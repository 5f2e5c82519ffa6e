/*
 * Runs keyword searches over the case's sources and keeps the keyword table and each keyword's
 * result file in step. keywordSearchThread searches mails and then attachments through the engine
 * and writes the combined KeywordSearchResult with BinaryFormatter to a file named after the
 * keyword's MD5 ID. It then inserts or updates the keyword row with the hit total and file path,
 * in Server_ or Client_ columns depending on ISConnected. UpdateLocalKeywordHitCount walks every
 * stored keyword and, through CheckNUpdateKeyword, searches again any keyword whose saved results
 * cover a different number of readers than have finished scanning. Keywords enter the table from a
 * comma list or a CSV file with zero counts, and ThreadCounter with m_KeywordResetEvent signals
 * when a batch of new-keyword searches has ended.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using CommonUtility;
using Logger;
using static MailExaminer.Forms.SendForReviewProgress;
using MailExaminerManager;
using MailXaminerCommonUtility;
using PrinoVex.ISearch;
using eIS = PrinoVex.ISearch.ISearch;
using f_Filter = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Filter;
using f_Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Operator;
using f_Logical_Operator = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Logical_Operator;
using f_TableColumn = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using f_TableType = TORTEZA.PrinoVex.MailExaminer.StorageFramework.TableType;

#endregion
namespace MailExaminer.Classes
{
    public partial class BusinessLogic
    {
        #region MethodsAndFunctions
        /// <summary>
        /// Searches the Configured Mail and Attachment Reader for entered Keyword.
        /// </summary>
        /// <param name="param">
        /// Variable containing all required objects for search.
        /// </param>
        /// <returns>
        /// Keyword, its total hit count and the path of the
        /// serialized search results.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BusinessLogic.KeywordSearchReturnParams keywordSearchThread(object param)
        {
            string f_strMethodName = "keywordSearchThread";
            List<eIS.Result> f_MailResults = null;
            List<eIS.Result> f_attachmentResult = null;
            eIS.KeywordSearchResult f_KeywordSearchResults = null;
            string f_Path = null;
            ArrayList f_CompleteReaderIds = null;
            SearchThreadParam param_pTmp = null;
            TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue f_objKeywordValue = null;
            int totalCount = 0;
            BusinessLogic.KeywordSearchReturnParams f_KeywordReturnParams = null;
            int f_iMailCount = 0;
            int f_iAttachmentCount = 0;

            try
            {
                // Disables the keyword tree and shows the loading strip before searching. This
                // method never re-enables the tree; on the refresh path,
                // UpdateLocalKeywordHitCount's finally block does.
                if (EnableOrDisableKeywordTreeviewEvent != null)
                    EnableOrDisableKeywordTreeviewEvent(false);
                if (EnableLoadingToolStrip != null)
                    EnableLoadingToolStrip();
                bool resultStatus = false;
                // The argument must be a SearchThreadParam.
                param_pTmp = (SearchThreadParam)param;// SearchThreadParam
                f_MailResults = new List<eIS.Result>();
                f_attachmentResult = new List<eIS.Result>();
                f_CompleteReaderIds = new ArrayList();
                try
                {
                    // Results are stored under the case folder's keyword-search folder, in a file
                    // named by the keyword ID. "Server" is appended when connected, so server and
                    // local results never overwrite each other: ID AB12 gives the files AB12 and
                    // AB12Server.
                    string path = Path.Combine(MessageClass.str_AppDestinationPath, MessageClass.KeywordSearchFolder);
                    if (ISConnected())
                        f_Path = Path.Combine(path, param_pTmp.keywordID + "Server");
                    else
                        f_Path = Path.Combine(path, param_pTmp.keywordID);

                    path = null;

                    DeSerializeKeyword(f_Path);
                    // Points the engine at the keyword-search settings before both searches below.
                    // Both run with the same keyword, readers, duplicate-removal setting and
                    // ThreadSafe flag.
                    m_objManager.SetXmlFilePath(SearchInstanceType.KeywordSearch);
                    SearchReturnTypeParams searchReturnMail = null;
                    // Mails are searched first, then attachments. Each search returns a result
                    // list and a TotalHits figure, and the hit counts stored later come from
                    // TotalHits rather than from the list lengths.
                    searchReturnMail = m_objManager.SearchMails(param_pTmp.keyword, param_pTmp.ReaderGUID, MessageClass.ShowRemoveDuplicatesButton, param_pTmp.ThreadSafe, SearchInstanceType.KeywordSearch);

                    SearchReturnTypeParams searchReturnAttachment = null;
                    searchReturnAttachment = m_objManager.SearchAttachments(param_pTmp.keyword, param_pTmp.ReaderGUID, MessageClass.ShowRemoveDuplicatesButton, param_pTmp.ThreadSafe, SearchInstanceType.KeywordSearch);

                    // A null return from the engine counts as zero hits for that half of the
                    // search.
                    if (searchReturnMail != null)
                    {
                        f_MailResults = searchReturnMail.Results;
                        f_iMailCount = searchReturnMail.TotalHits;
                    }
                    else
                    {
                        f_MailResults = null;
                        f_iMailCount = 0;
                    }

                    if (f_MailResults != null)
                    {
                        f_MailResults = null;
                    }

                    if (searchReturnAttachment != null)
                    {
                        f_attachmentResult = searchReturnAttachment.Results;
                        f_iAttachmentCount = searchReturnAttachment.TotalHits;
                    }
                    else
                    {
                        f_attachmentResult = null;
                        f_iAttachmentCount = 0;
                    }

                    if (f_attachmentResult != null)
                    {
                        f_attachmentResult = null;
                    }

                    // The searched reader IDs are stored with the results.
                    // UpdateLocalKeywordHitCount later compares their number with the readers
                    // scanned by then to decide whether this keyword must be searched again.
                    if (param_pTmp.ReaderGUID != null)
                    {
                        f_CompleteReaderIds.AddRange(param_pTmp.ReaderGUID);
                    }

                    f_KeywordSearchResults = new eIS.KeywordSearchResult();
                    // An empty result list is stored as null, so code reading the file checks for
                    // null rather than for zero items.
                    if (searchReturnMail != null && searchReturnMail.Results != null && searchReturnMail.Results.Count > 0)
                    {
                        f_KeywordSearchResults.MailResult = searchReturnMail.Results;
                    }
                    else
                    {
                        f_KeywordSearchResults.MailResult = null;
                    }
                    if (searchReturnAttachment != null && searchReturnAttachment.Results != null && searchReturnAttachment.Results.Count > 0)
                    {
                        f_KeywordSearchResults.AttachmentResult = searchReturnAttachment.Results;
                    }
                    else
                    {
                        f_KeywordSearchResults.AttachmentResult = null;
                    }
                    f_KeywordSearchResults.SearchedReaderId = f_CompleteReaderIds;
                    f_KeywordSearchResults.TotalMailHits = f_iMailCount;
                    f_KeywordSearchResults.TotalAttachmentHits = f_iAttachmentCount;

                    if (f_KeywordSearchResults != null)
                    {
                        // SerializeKeyword returns false on an empty path or a write error, which
                        // sends the run to the zero-count save below. The path is copied back onto
                        // the parameter so CheckNUpdateKeyword can read where the results went.
                        resultStatus = SerializeKeyword(f_KeywordSearchResults, f_Path);
                        param_pTmp.DeserialisePath = f_Path;
                    }
                    if (resultStatus)
                    {
                        new Compressor();
                        int ResultCount = 0;
                        if (f_KeywordSearchResults.MailResult != null)
                        {
                            ResultCount = f_KeywordSearchResults.MailResult.Count;
                        }
                        if (f_KeywordSearchResults.AttachmentResult != null)
                        {
                            ResultCount += f_KeywordSearchResults.AttachmentResult.Count;
                        }

                        // The total covers both searches: 12 mail hits and 3 attachment hits store
                        // 15.
                        totalCount = f_iMailCount + f_iAttachmentCount;

                        f_objKeywordValue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue();
                        // An update, as started by CheckNUpdateKeyword, rewrites only the
                        // hit-count and path columns of the side in use. The field and data arrays
                        // are matched by position, so the first field gets the count and the
                        // second gets the path.
                        if (param_pTmp.IsUpdate)
                        {
                            List<string> fieldList = new List<string>();
                            List<string> dataList = new List<string>();
                            if (ISConnected())
                            {
                                fieldList.Add("Server_HitCount");
                                fieldList.Add("Server_SerializePath");
                            }
                            else
                            {
                                fieldList.Add("Client_HitCount");
                                fieldList.Add("Client_SerializePath");
                            }
                            dataList.Add(totalCount.ToString());
                            dataList.Add(f_Path);
                            UpdateKeywordReader(param_pTmp.keyword, fieldList.ToArray(), dataList.ToArray());
                        }
                        else
                        {
                            // A new keyword gets a full row, with only the connected side's count
                            // and path set.
                            if (ISConnected())
                            {
                                f_objKeywordValue.ServerHitCount = f_KeywordSearchResults.TotalMailHits + f_KeywordSearchResults.TotalAttachmentHits;
                                f_objKeywordValue.Server_SerializePath = f_Path;
                            }
                            else
                            {
                                f_objKeywordValue.ClientHitCount = f_KeywordSearchResults.TotalMailHits + f_KeywordSearchResults.TotalAttachmentHits;
                                f_objKeywordValue.Client_SerializePath = f_Path;
                            }
                            f_objKeywordValue.CaseID = MessageClass.i_CurrentCaseID.ToString();
                            string f_strTmpKeyword = param_pTmp.keyword;
                            // Single quotes are doubled before saving, so it's is stored as it''s.
                            if (f_strTmpKeyword.Contains("'"))
                            {
                                f_strTmpKeyword = f_strTmpKeyword.Replace("'", "''");
                            }
                            f_objKeywordValue.Keyword = f_strTmpKeyword;
                            f_objKeywordValue.KeywordId = param_pTmp.keywordID;

                            Save(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, f_objKeywordValue, true);// Adding To Keyword Reader.
                        }

                    }
                    else
                    {
                        // When the results could not be written, the keyword row is saved with
                        // zero counts and null paths. A later refresh then finds no results file
                        // and searches it again.
                        f_objKeywordValue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue();
                        string f_strTmpKeyword = param_pTmp.keyword;
                        if (f_strTmpKeyword.Contains("'"))
                        {
                            f_strTmpKeyword = f_strTmpKeyword.Replace("'", "''");
                        }
                        f_objKeywordValue.CaseID = MessageClass.i_CurrentCaseID.ToString();
                        f_objKeywordValue.ClientHitCount = 0;
                        f_objKeywordValue.ServerHitCount = 0;
                        f_objKeywordValue.Keyword = f_strTmpKeyword;
                        f_objKeywordValue.KeywordId = param_pTmp.keywordID;
                        f_objKeywordValue.Client_SerializePath = null;
                        f_objKeywordValue.Server_SerializePath = null;
                        Save(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, f_objKeywordValue, true);// Adding To Keyword Reader.
                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, f_strMethodName, ex);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, f_strMethodName, ex);
            }
            finally
            {
                // Only new-keyword runs touch ThreadCounter. Update runs come inline from
                // CheckNUpdateKeyword and leave it alone. Each other run decrements it, and the
                // run that takes it to zero or below sets m_KeywordResetEvent for the batch.
                if (!param_pTmp.IsUpdate && Interlocked.Decrement(ref ThreadCounter) <= 0)
                {
                    m_KeywordResetEvent.Set();
                }
            }
            // The return value is built even after a failure: with no results object TotalCount is
            // 0, and Path is null if the failure came before the path was set.
            BusinessLogic.KeywordSearchReturnParams f_objReturn = new BusinessLogic.KeywordSearchReturnParams();
            f_objReturn.Keyword = param_pTmp.keyword;
            f_objReturn.TotalCount = f_KeywordSearchResults != null ? f_KeywordSearchResults.TotalMailHits + f_KeywordSearchResults.TotalAttachmentHits : 0;
            f_objReturn.Path = f_Path;
            // eKeywordCompletion fires only for runs started with AddKeyword set. It runs on the
            // thread doing the search, so handlers that touch controls must marshal to the
            // window's thread.
            if (param_pTmp.AddKeyword && eKeywordCompletion != null)
            {
                eKeywordCompletion(f_objReturn);
            }

            return f_objReturn;

        }

        /// <summary>
        /// Serialize KeywordSearchResult Object.
        /// </summary>
        /// <param name="results">
        /// KeywordSearchResult Object to be Serialized.
        /// </param>
        /// <param name="p_strPath">
        /// Path where object is to be serialised.
        /// </param>
        /// <returns>
        /// Boolean Value Specifying Whether Object is Serialized
        /// or not.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool SerializeKeyword(eIS.KeywordSearchResult results, string p_strPath)
        {
            string f_strMethodName = "SerializeKeyword";
            string f_strPath = string.Empty;
            bool f_bReturnVal = false;
            try
            {
                // An empty path returns false without touching the disk.
                if (string.IsNullOrEmpty(p_strPath))
                {
                    return false;
                }
                // The parent folder is created first because FileStream cannot create missing
                // directories.
                f_strPath = Path.GetDirectoryName(p_strPath);
                if (!Directory.Exists(f_strPath))
                {
                    Directory.CreateDirectory(f_strPath);
                }
                f_bReturnVal = Serialize(results, p_strPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, f_strMethodName, ex);
            }
            return f_bReturnVal;
        }

        /// <summary>
        /// DeSerialize KeywordSearchResult Object.
        /// </summary>
        /// <param name="p_strDeSerialiseFilePath">
        /// Path from where object is to be Deserialized.
        /// </param>
        /// <returns>
        /// Deserialized KeywordSearchResult Object.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public eIS.KeywordSearchResult DeSerializeKeyword(string p_strDeSerialiseFilePath)
        {
            string f_strMetholName = "DeSerializeKeyword";
            eIS.KeywordSearchResult f_SerializeKeywordSearchResults = null;
            try
            {
                // Gives null when the file is missing, since Deserialise returns null, or when the
                // file holds another type, where the cast throws and is logged.
                f_SerializeKeywordSearchResults = (eIS.KeywordSearchResult)Deserialise(p_strDeSerialiseFilePath);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, f_strMetholName, ex);
            }
            return f_SerializeKeywordSearchResults;
        }

        /// <summary>
        /// Method to check whether Keyword has been searched or not, based 
        /// on its database value. If yes, Keyword is searched again on the
        /// given Reader GUIDs, and updated value is returned.
        /// </summary>
        /// <param name="p_strKeyword">
        /// Keyword to Search.
        /// </param>
        /// <param name="p_CompleteReaderIds">
        /// List of Reader GUIDs on which Search was Completed.
        /// </param>
        /// <param name="DeserialisePath">
        /// Path of the serialized search results.
        /// </param>
        /// <returns>
        /// Updated Keyword HitCount if keyword exists in database,
        /// otherwise 0.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal int CheckNUpdateKeyword(string p_strKeyword, ArrayList p_CompleteReaderIds, out string DeserialisePath)
        {
            string f_strMethodName = "CheckNUpdateKeyword";
            DeserialisePath = string.Empty;
            int f_iTotalCount = 0;
            SearchThreadParam f_pTmp = null;
            ArrayList f_SearchedReaderID = null;
            f_Filter[] f_objFilter = null;
            DataSet f_DSKeyword = null;
            try
            {
                // Searching Current Keyword in Database.
                f_objFilter = new f_Filter[1] { new f_Filter("Keyword", f_Operator.Equal, p_strKeyword) };
                // Looks the keyword up by its exact text in the current case. If it is not in the
                // table, or the reader list is empty, the method returns 0 with an empty path and
                // runs no search.
                f_DSKeyword = m_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, f_objFilter);

                // If Keyword Already Exists in Database.
                if (f_DSKeyword != null && f_DSKeyword.Tables.Count > 0 && f_DSKeyword.Tables[0].Rows.Count > 0 && p_CompleteReaderIds.Count > 0)
                {
                    // Recomputes the ID the way the insert methods do, with quotes trimmed and the
                    // text lower-cased before hashing, so "Invoice" and "\"invoice\"" map to the
                    // same result file.
                    string f_strKeyWordId = createMD5Hash(p_strKeyword.Trim('\"').ToLower());

                    // Now Updating the Data in Reader By Passing ARGUID and Keyword 
                    f_pTmp = new SearchThreadParam();
                    f_pTmp.keyword = p_strKeyword;
                    f_pTmp.keywordID = f_strKeyWordId;
                    // Cloned so the search works on its own list rather than the caller's.
                    f_pTmp.ReaderGUID = (ArrayList)p_CompleteReaderIds.Clone();
                    // IsUpdate makes keywordSearchThread update the existing row and leave
                    // ThreadCounter unchanged.
                    f_pTmp.IsUpdate = true; // true here
                    f_pTmp.SearchedReaderID = f_SearchedReaderID;
                    // keywordIndex takes the counter's current value, and ThreadSafe false is
                    // passed on to both engine searches.
                    f_pTmp.keywordIndex = ThreadCounter;
                    f_pTmp.ThreadSafe = false;
                    // Runs the search on this thread and waits for it. The result file path comes
                    // back through f_pTmp.DeserialisePath.
                    KeywordSearchReturnParams keywordReturnParams = keywordSearchThread(f_pTmp);
                    DeserialisePath = f_pTmp.DeserialisePath;
                    if (keywordReturnParams != null)
                    {
                        f_iTotalCount = keywordReturnParams.TotalCount; // this will give total count
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, f_strMethodName, ex);
            }
            return f_iTotalCount;
        }

        /// <summary>
        /// saving DataBase With New Values...
        /// </summary>
        /// <param name="p_Keyword">
        /// Keyword for which record is to be Updated.
        /// </param>
        /// <param name="p_Fields">
        /// Fields to be Assigned a Value for...
        /// </param>
        /// <param name="p_Data">
        /// Value of respectively Fields
        /// </param>
        /// <returns>
        /// Returns true or false depending upon successfullness of the 
        /// operation.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool UpdateKeywordReader(string p_Keyword, string[] p_Fields, string[] p_Data)
        {
            bool f_bStatus = false;
            MailExaminerManager.MailExaminerManager f_objManager = null;
            try
            {
                // Each update uses a new engine instance, initialised here, rather than
                // m_objManager.
                f_objManager = new MailExaminerManager.MailExaminerManager();
                f_objManager.InitialiseApp_Startup();
                f_Filter[] f_Filter = new f_Filter[1] { new f_Filter("Keyword", f_Operator.Equal, p_Keyword) };
                // Updates every keyword row of the current case whose Keyword equals p_Keyword,
                // giving p_Fields[i] the value p_Data[i]. Any exception leaves the result false.
                f_bStatus = f_objManager.UpdateRecord(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, p_Fields, p_Data, f_Filter, f_Logical_Operator.AND);
            }
            catch (Exception)
            {
            }
            return f_bStatus;
        }

        /// <summary>
        /// Serializes an object to a respective File...
        /// </summary>
        /// <param name="p_obj">
        /// Object to be Serialized...
        /// </param>
        /// <param name="Path">
        /// Path to Which object is to be Serialized.
        /// </param>
        /// <returns>
        /// Returns true or false Depending Upon Successfullness
        /// of the Task.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool Serialize(object p_obj, string Path)
        {
            string methodName = "Serialize";
            bool ret = false;
            FileStream fs = null;
            BinaryFormatter bf = null;
            try
            {
                // FileMode.Create truncates an existing file, so each save replaces the previous
                // results whole.
                fs = new FileStream(Path, FileMode.Create, FileAccess.Write);
                bf = new BinaryFormatter();
                bf.Serialize(fs, p_obj);
                // True only after the whole object graph was written. The stream is closed in the
                // finally block either way.
                ret = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                fs = null;
                bf = null;
            }
            return ret;
        }

        /// <summary>
        /// Method to DeSerialize the Stored Files.
        /// </summary>
        /// <param name="Path">
        /// Path to the File which is to be DeSerialised.
        /// </param>
        /// <returns>
        /// Returns Respective DeSerialized object.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal object Deserialise(string Path)
        {
            string methodName = "Deserialise";
            FileStream fs = null;
            BinaryFormatter bf = null;
            object returnObj = null;
            try
            {
                // A missing file returns null without logging. A read or format error is logged
                // and also returns null.
                if (File.Exists(Path))
                {
                    fs = new FileStream(Path, FileMode.Open, FileAccess.Read);
                    bf = new BinaryFormatter();
                    returnObj = (object)bf.Deserialize(fs);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
                fs = null;
                bf = null;
            }
            return returnObj;
        }

        /// <summary>
        /// Starts the thread to Insert Keywords to the database
        /// </summary>
        /// <param name="p_InsertKeywordsParams">
        /// All the parameters.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertKeywordsToDB(object p_InsertKeywordsParams)
        {
            try
            {
                // Reset before any keyword is inserted.
                m_InsertKeywordsResetEvent.Reset();
                if (p_InsertKeywordsParams != null)
                {
                    // The argument arrives as object and must be an InsertKeywordsParams.
                    InsertKeywordsParams objInsertKeywordParams = (InsertKeywordsParams)p_InsertKeywordsParams;

                    if (objInsertKeywordParams != null)
                    {
                        // Both sources may be given in one call; the typed list is saved before
                        // the CSV file.
                        if (!string.IsNullOrEmpty(objInsertKeywordParams.CommaSeperatedKeywordsList))
                        {
                            InsertCommaSeparatedKeywordsToDB(objInsertKeywordParams.CommaSeperatedKeywordsList);
                        }

                        if (!string.IsNullOrEmpty(objInsertKeywordParams.CSVFilePath))
                        {
                            InsertKeywordsToDBFromCSV(objInsertKeywordParams.CSVFilePath);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InsertKeywordsToDB", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void AddSearchOptionFromXML(ref DataTable f_SearchOptionDataTable)
        {
            try
            {
                // The options file sits in an XML folder beside the running assembly and is stored
                // encrypted. FileProtection decrypts it to text before parsing.
                string ServerIconToolXMLFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\FilesSearchOption.xml";
                if (File.Exists(ServerIconToolXMLFilePath))
                {
                    TORTEZA.MailExaminerCommon.FileProtection fileProtection = new TORTEZA.MailExaminerCommon.FileProtection();
                    string xmlData = fileProtection.DecryptXMLFile(ServerIconToolXMLFilePath);
                    if (!String.IsNullOrEmpty(xmlData))
                    {
                        XmlDocument Subdocument = new XmlDocument();
                        // With XmlResolver set to null, no external entities or DTDs are fetched
                        // while loading.
                        Subdocument.XmlResolver = null;
                        Subdocument.LoadXml(xmlData);
                        XmlNodeList nodelist = Subdocument.GetElementsByTagName("Reader");
                        // If there are no Reader elements, this throws to the outer catch, which
                        // logs it and leaves the table unchanged.
                        if (nodelist == null || nodelist.Count == 0)
                            throw new Exception("Tag Type could not be found in SupportedSourceTypesAndIconXmlFile");
                        foreach (XmlNode tempNode in nodelist)
                        {
                            try
                            {
                                if (tempNode.Attributes["Name"] != null)
                                {
                                    // Rows are added by position, so the table needs three columns
                                    // in this order: an unticked flag, the reader name and its
                                    // extensions. A Reader without an Extensions attribute throws
                                    // here; the error is logged for that node and the loop goes
                                    // on.
                                    f_SearchOptionDataTable.Rows.Add(false, tempNode.Attributes["Name"].Value, tempNode.Attributes["Extensions"].Value);
                                }
                            }
                            catch (System.Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "AddSearchOptionFromXML", "foreach", ex);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddSearchOptionFromXML", ex);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string GetFileType(string p_FileName)
        {
            string FileTypeString = "";
            try
            {
                // Case-insensitive suffix checks run in a fixed order and the first match wins;
                // .tbb maps to FileTypeConstant.BAT. An unknown extension gives an empty string:
                // "Box.OST" gives OST, "notes.txt" gives "", and a null name throws, is logged and
                // also gives "".
                if (p_FileName.ToLower().EndsWith(".pst"))
                    return FileTypeConstant.PST;
                if (p_FileName.ToLower().EndsWith(".ost"))
                    return FileTypeConstant.OST;
                if (p_FileName.ToLower().EndsWith(".edb"))
                    return FileTypeConstant.EDB;
                if (p_FileName.ToLower().EndsWith(".dbx"))
                    return FileTypeConstant.DBX;
                if (p_FileName.ToLower().EndsWith(".tbb"))
                    return FileTypeConstant.BAT;
                if (p_FileName.ToLower().EndsWith(".eml"))
                    return FileTypeConstant.EML;
                if (p_FileName.ToLower().EndsWith(".mbx"))
                    return FileTypeConstant.Eudora;
                if (p_FileName.ToLower().EndsWith(".imm"))
                    return FileTypeConstant.IncrediMail;
                if (p_FileName.ToLower().EndsWith(".mbox"))
                    return FileTypeConstant.MBOX;
                if (p_FileName.ToLower().EndsWith(".msg"))
                    return FileTypeConstant.MSG;
                if (p_FileName.ToLower().EndsWith(".nsf"))
                    return FileTypeConstant.NSF;
                if (p_FileName.ToLower().EndsWith(".olm"))
                    return FileTypeConstant.OLM;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetFileType", ex);
            }
            return FileTypeString;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal ProgressDetails GetProgressDetailsObject(MessageClass.ProgressType p_ProgressType)
        {
            ProgressDetails f_objProgressDetails = new ProgressDetails();
            // Each known type gets a title and label localized for the selected language, plus the
            // shared font and the animated image. Any other type returns a ProgressDetails with
            // nothing set.
            if (p_ProgressType == MessageClass.ProgressType.BookMark)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("BOOKMARK_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("BOOKMARK_PROGRESS_LABEL1", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.Keywords)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("KEYWORD_PROGRESS_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("KEYWORD_PROGRESS_SEARCHING", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.CreateCase)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("CREATE_CASE_PROGRESS_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("CREATE_CASE_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.ViewIndexed)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("VIEW_INDEXED_PROGRESS_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("VIEW_INDEXED_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.DeleteCase)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("DELETE_CASE_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("DELETE_CASE_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.ExportCase)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("EXPORT_CASE_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("EXPORT_CASE_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            }
            else if (p_ProgressType == MessageClass.ProgressType.ImportCase)
            {
                f_objProgressDetails.FormTitle = m_objSYSLocal.GetString("IMPORT_CASEPROGRESS_TITLE", MessageClass.str_SelectedLanguage);
                f_objProgressDetails.objFont = m_font;
                f_objProgressDetails.ProgressImage = MailExaminer.Properties.Resources.gears_an;
                f_objProgressDetails.ProgressLabel = m_objSYSLocal.GetString("IMPORT_CASEPROGRESS_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            }
            return f_objProgressDetails;
        }

        /// <summary>
        /// Insert the Comma seperated keywords to Keywords Table
        /// </summary>
        /// <param name="KeywordList"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertCommaSeparatedKeywordsToDB(string KeywordList)
        {
            StreamReader objStreamReader = null;
            ListDictionary f_objKeywords = null;
            string f_strKeyword = null;
            try
            {
                // Splits on commas only. "a,,b" gives a, an empty piece that is skipped, and b.
                // Spaces are not trimmed, so "a, b" saves " b" with its leading space.
                string[] keywordsList = KeywordList.Split(',');

                f_objKeywords = new ListDictionary();
                f_objKeywords.Add("KeywordId", " string");

                foreach (string keyword in keywordsList)
                {
                    if (!string.IsNullOrEmpty(keyword))
                    {
                        f_strKeyword = null;
                        //Trim extra quotes
                        f_strKeyword = keyword.Trim('\"');

                        // The ID hashes the lower-cased keyword, so keywords that differ only in
                        // case share an ID while the row keeps the text as typed.
                        string MD5Hash = createMD5Hash(f_strKeyword.ToLower());

                        TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue f_objKeywordValue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue();
                        f_objKeywordValue.CaseID = MessageClass.i_CurrentCaseID.ToString();
                        f_objKeywordValue.ClientHitCount = 0;
                        f_objKeywordValue.ServerHitCount = 0;
                        f_objKeywordValue.Keyword = f_strKeyword;
                        f_objKeywordValue.KeywordId = MD5Hash;
                        f_objKeywordValue.Client_SerializePath = null;
                        f_objKeywordValue.Server_SerializePath = null;

                        // Saves go through MessageClass.objLock, the same lock the CSV import
                        // takes, so inserts from several threads reach the table one at a time.
                        lock (MessageClass.objLock)
                        {
                            Save(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, f_objKeywordValue, true);// Adding To Keyword Reader.
                        }

                        MD5Hash = null;
                    }
                }

                keywordsList = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InsertKeywordsToDBFromCSV", ex);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                    objStreamReader = null;
                }
                f_objKeywords = null;
                f_strKeyword = null;
            }
        }


        /// <summary>
        /// Insert the keywords to Keywords Table from CSV file.
        /// </summary>
        /// <param name="CSVPath">
        /// Path of the CSV file from which to Insert 
        /// keywords.
        /// </param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void InsertKeywordsToDBFromCSV(string CSVPath)
        {
            StreamReader objStreamReader = null;
            ListDictionary f_objKeywords = null;
            string f_strKeyword = null;
            try
            {
                // A missing CSV file inserts nothing and logs nothing.
                if (File.Exists(CSVPath))
                {
                    // Reads line by line and splits each line like the comma list, so one keyword
                    // per line and several per line are both accepted.
                    objStreamReader = new StreamReader(File.OpenRead(CSVPath));
                    while (!objStreamReader.EndOfStream)
                    {
                        String line = objStreamReader.ReadLine();
                        // The split ignores CSV quoting: a quoted field "a,b" becomes two pieces,
                        // and once their outer quotes are trimmed they save as keywords a and b.
                        String[] keywordsList = line.Split(',');

                        f_objKeywords = new ListDictionary();
                        f_objKeywords.Add("KeywordId", " string");

                        foreach (string keyword in keywordsList)
                        {
                            if (!string.IsNullOrEmpty(keyword))
                            {
                                f_strKeyword = null;
                                //Trim extra quotes
                                f_strKeyword = keyword.Trim('\"');

                                string MD5Hash = createMD5Hash(f_strKeyword.ToLower());

                                TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue f_objKeywordValue = new TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.KeywordValue();
                                // Every keyword starts with zero hit counts and no result files.
                                // Once some reader has finished scanning, the next
                                // UpdateLocalKeywordHitCount run finds no results for it and
                                // searches it.
                                f_objKeywordValue.CaseID = MessageClass.i_CurrentCaseID.ToString();
                                f_objKeywordValue.ClientHitCount = 0;
                                f_objKeywordValue.ServerHitCount = 0;
                                f_objKeywordValue.Keyword = f_strKeyword;
                                f_objKeywordValue.KeywordId = MD5Hash;
                                f_objKeywordValue.Client_SerializePath = null;
                                f_objKeywordValue.Server_SerializePath = null;

                                // The same lock as the comma-list insert.
                                lock (MessageClass.objLock)
                                {
                                    Save(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, f_objKeywordValue, true);// Adding To Keyword Reader.
                                }

                                MD5Hash = null;
                            }
                        }

                        line = null;
                        keywordsList = null;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InsertKeywordsToDBFromCSV", ex);
            }
            finally
            {
                if (objStreamReader != null)
                {
                    objStreamReader.Close();
                    objStreamReader = null;
                }
                f_objKeywords = null;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateLocalKeywordHitCount(object p_objParam)
        {
            string f_strKeyword = string.Empty;
            string f_strSerializePath = string.Empty;
            string DeserialisePath = string.Empty;
            int f_iHitCount = 0;
            DataSet f_objDS = null;
            ArrayList f_objArrarlist = null;
            KeywordSearchParams f_objKeywordSearchParams = null;
            eIS.KeywordSearchResult f_objKeywordSearchResult = null;
            try
            {
                // A null argument returns at once; the finally block still runs and re-enables the
                // controls.
                if (p_objParam == null)
                    return;

                // Shows the loading strip and disables adding keywords for the whole refresh. The
                // finally block undoes both and also re-enables the keyword tree that
                // keywordSearchThread disables.
                if (EnableLoadingToolStrip != null)
                    EnableLoadingToolStrip();
                if (eEnblDsblAddKeyword != null)
                    eEnblDsblAddKeyword(false);

                f_objKeywordSearchParams = (KeywordSearchParams)p_objParam;

                // Reads all keyword rows of the current case, through a separate engine instance.
                f_objDS = GetKeywordAndHitCntFromDB();

                if (f_objDS != null && f_objDS.Tables.Count > 0 && f_objDS.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in f_objDS.Tables[0].Rows)
                    {
                        f_strKeyword = Convert.ToString(dr["Keyword"]);
                        
                        // Reads the result path for the side in use, matching the file name
                        // keywordSearchThread wrote.
                        if (ISConnected())
                            f_strSerializePath = Convert.ToString(dr["Server_SerializePath"]);
                        else
                            f_strSerializePath = Convert.ToString(dr["Client_SerializePath"]);

                        f_objArrarlist = new ArrayList();
                        // Rebuilt for every keyword from the readers table in the argument, so
                        // each comparison uses the readers scanned at that moment.
                        getScanCompletedReaderIdList(ref f_objArrarlist, f_objKeywordSearchParams.f_ObjDTReaders);
                        f_objKeywordSearchResult = DeSerializeKeyword(f_strSerializePath);

                        // Searches again when there are no saved results, when the results lack a
                        // reader list, or when the number of scanned readers differs. Results
                        // saved over 2 readers, with 3 now scanned, trigger a new search over all
                        // 3.
                        if (f_objKeywordSearchResult == null 
                            || f_objKeywordSearchResult.SearchedReaderId == null 
                            || f_objArrarlist.Count != f_objKeywordSearchResult.SearchedReaderId.Count)
                        {
                            f_iHitCount = CheckNUpdateKeyword(f_strKeyword, f_objArrarlist, out DeserialisePath);
                            // The new count reaches the tree through eUpdateNodeCount. Keywords
                            // whose results are current raise nothing.
                            if (eUpdateNodeCount != null)
                                eUpdateNodeCount(f_objKeywordSearchParams.f_objTreeView, f_strKeyword, f_iHitCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateLocalKeywordHitCount", ex);
            }
            finally
			{
            if( DisableLoadingToolStrip != null )
                 DisableLoadingToolStrip( ) ;

                if (eEnblDsblAddKeyword != null)
                    eEnblDsblAddKeyword(true);

                 if( EnableOrDisableKeywordTreeviewEvent != null )
                     EnableOrDisableKeywordTreeviewEvent( true ) ;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string createMD5Hash(string input)
        {
            StringBuilder sb = new StringBuilder();
            try
            {
                // Hashes the UTF-8 bytes with MD5 and writes two upper-case hex digits per byte,
                // 32 characters in all. On failure it returns the text built so far, which is
                // empty if hashing itself failed.
                System.Security.Cryptography.MD5 md5Hash = System.Security.Cryptography.MD5.Create();

                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
                byte[] hash = md5Hash.ComputeHash(inputBytes);


                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("X2"));
                }

                inputBytes = null;
                hash = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "createMD5Hash", ex);
            }
            return sb.ToString();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DataSet GetKeywordAndHitCntFromDB()
        {
            DataSet f_DS = null;
            MailExaminerManager.MailExaminerManager f_objManager = null;
            try
            {
                f_objManager = new MailExaminerManager.MailExaminerManager();
                f_objManager.InitialiseApp_Startup();
                // A null filter returns every keyword row of the current case; a failure returns
                // null.
                f_DS = f_objManager.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, f_TableType.KeywordTable, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetKeywordAndHitCntFromDB", ex);
            }
            return f_DS;
        }

        /// <summary>
        /// Method to Calculate MD5 Hash Values of a File...
        /// </summary>
        /// <param name="p_FilePath">
        /// File path to calculate hash value.
        /// </param>
        /// <param name="pStartOffset">
        /// Start Offset of File.
        /// </param>
        /// <param name="pSize">
        /// File Size.
        /// </param>
        /// <returns>
        /// Returns Hash Value.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal string CalculateMD5_E01File(string p_FilePath, long pStartOffset, long pSize)
        {
            string methodName = "CalculateMD5_File";

            string hash = string.Empty;

            byte[] f_CheckSum = null;

            try
            {
                CommonUtility.MD5HashCalculator md5HashCalc = new MD5HashCalculator();

                hash = System.BitConverter.ToString(f_CheckSum);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
            return hash;
        }

        /// <summary>
        /// Checks whether Client is connected to server or not.
        /// </summary>
        /// <returns>
        /// true or false depending upon whether client is
        /// connected to server or not...
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool ISConnected()
        {
            try
            {
                // A failing check counts as not connected, so keyword paths and columns fall back
                // to the Client_ side.
                return m_objManager.IsConnected();
            }
            catch (Exception Ex)
            {               
                m_objLogFile.LogError(CLASS_NAME, "ISConnected", Ex);
            }
            return false;
        }
        #endregion
    }
}

/*
 * Wraps a full-text search engine that is loaded at run time from an assembly and reached only
 * through ISearch. CreateInstance must succeed first. Until then m_objSearch is null, and each
 * forwarding method does nothing or returns null, except Search, which throws. RegisterEvent
 * relays the engine's attachment-data requests and attachment notices to this object's own events,
 * which the owning manager subscribes to. Field names read from the indexing XML leave their index
 * types in a shared synchronized table, and Index gives the engine a copy of it when a call brings
 * none. Index and CloseIndex raise their ready and complete events on every call, whether the
 * engine call succeeded, failed or was skipped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using Logger;
using PrinoVex.ISearch;

namespace MailExaminerManager.Classes
{
    /// <summary>
    /// The manager's hold on the full-text search engine: loads the engine from its DLL, reads the
    /// indexed fields from the indexing XML, builds the search filters and hands indexing and
    /// searching on to the engine.
    /// </summary>
    internal class SearchManager
    {
        /// <summary>
        /// Class name passed to every log entry written from this type.
        /// </summary>
        private const string CLASS_NAME = "SearchManager";
        /// <summary>
        /// Static, so one logger is shared by every SearchManager instance. Each catch block here
        /// logs through it and swallows the exception, so callers see only a null or default
        /// result.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        internal event Action eventPauseIndex;
        internal event Action eventResumeIndex;
        /// <summary>
        /// Raised by CloseIndex with the folder ID and the file path it was given.
        /// </summary>
        internal event Action<string, string> eventIndexComplete;
        /// <summary>
        /// Target of the relay for the engine's attachment-data requests. With several subscribers,
        /// the engine gets the value returned by the last handler invoked, as with any multicast
        /// Func.
        /// </summary>
        internal event Func<object, object> EventGetIndexAttachmentData;
        /// <summary>
        /// Raised once at the end of every Index call.
        /// </summary>
        internal event Action eventReadytToIndex;
        internal event Action<AttachmentCreatedParam> eventAttachmentCreated;

        internal string m_IndexingFieldsXmlFilePath;
        /// <summary>
        /// Null until setCriteria succeeds; getFilters passes it to SearchQuery as it stands.
        /// </summary>
        internal Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>> m_FilterCriteriaMainDictionary;

        /// <summary>
        /// Null means no engine: never loaded, failed to load, or dropped by ResetVariables.
        /// </summary>
        private ISearch m_objSearch;
        /// <summary>
        /// Compared with the next CreateInstance path to decide whether the loaded engine can be
        /// kept.
        /// </summary>
        private string m_strDllPath;
        private string m_strIndexFolderPath;
        /// <summary>Field name to its IndexType (Analyzed / NotAnalyzed), from every tag read.</summary>
        private readonly Hashtable m_htFieldsAndIndexType = Hashtable.Synchronized(new Hashtable());

        /// <summary>
        /// Loads the engine from the DLL: the first class in it that implements ISearch. The engine is
        /// kept while the DLL stays the same, so its events stay registered.
        /// </summary>
        internal void CreateInstance(string p_DllPath, string p_IndexFolderPath)
        {
            try
            {
                // Updated even when the engine is kept below, so the folder always follows the
                // latest call.
                m_strIndexFolderPath = p_IndexFolderPath;
                // Paths are compared ignoring case, so C:\Lib\Search.dll and c:\lib\search.dll
                // count as the same DLL. The existing engine is kept, and with it the handlers
                // RegisterEvent attached and any search state it holds.
                if (m_objSearch != null && string.Equals(m_strDllPath, p_DllPath, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                // First throws InvalidOperationException when the assembly has no concrete class
                // implementing ISearch, and GetTypes can throw when some type fails to load.
                // Either is logged, and the previous engine and path stay as they were.
                Type objType = Assembly.LoadFrom(p_DllPath).GetTypes().First(t => typeof(ISearch).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
                m_objSearch = (ISearch)Activator.CreateInstance(objType);
                // The path is recorded only after the instance is built, so a failed load never
                // makes a later call with the same path skip loading.
                m_strDllPath = p_DllPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateInstance", ex);
            }
        }

        internal bool IsSearchObjectInstantiated()
        {
            return m_objSearch != null;
        }

        /// <summary>Passes the engine's attachment events on to the manager.</summary>
        internal void RegisterEvent()
        {
            if (m_objSearch != null)
            {
                // Removing before adding keeps each handler attached once, so calling
                // RegisterEvent again on a kept engine does not make events fire twice. Removing a
                // handler that is not attached does nothing.
                m_objSearch.EventGetIndexAttachmentData -= m_objSearch_EventGetIndexAttachmentData;
                m_objSearch.eventAttachmentCreated -= m_objSearch_eventAttachmentCreated;
                m_objSearch.EventGetIndexAttachmentData += m_objSearch_EventGetIndexAttachmentData;
                m_objSearch.eventAttachmentCreated += m_objSearch_eventAttachmentCreated;
            }
        }

        private object m_objSearch_EventGetIndexAttachmentData(object p_AttachID)
        {
            // Copied to a local so a handler removed between the null test and the call cannot
            // cause a NullReferenceException. With no subscriber, the engine receives null.
            Func<object, object> objHandler = EventGetIndexAttachmentData;
            return objHandler != null ? objHandler(p_AttachID) : null;
        }

        private void m_objSearch_eventAttachmentCreated(AttachmentCreatedParam p_objParam)
        {
            // Same local copy as above; with no subscriber, the notice is dropped.
            Action<AttachmentCreatedParam> objHandler = eventAttachmentCreated;
            if (objHandler != null)
            {
                objHandler(p_objParam);
            }
        }

        /// <summary>Loads the search filter fields from the indexing XML file.</summary>
        internal void setCriteria()
        {
            try
            {
                // The builder below is created with no arguments, so the path reaches it only
                // through this static field. Being static, it is shared with every other user of
                // SearchMessage.
                SearchMessage.m_FiltersXMLFileName = m_IndexingFieldsXmlFilePath;
                // If this throws, the previous dictionary stays in place and the error is only
                // logged.
                m_FilterCriteriaMainDictionary = new KeywordQueryBuilder().m_FilterCriteriaMainDictionary;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "setCriteria", ex);
            }
        }

        /// <summary>Close Case: the engine goes with the case, so the next case's CreateInstance loads it with its index folder.</summary>
        internal void ResetVariables()
        {
            // ResetSearch runs while the engine is still referenced. Clearing m_objSearch
            // afterwards makes CreateInstance's same-path test fail, so the next call loads the
            // DLL again.
            ResetSearch();
            m_objSearch = null;
            m_strIndexFolderPath = null;
        }

        /// <summary>
        /// The fields of one tag of the indexing XML, each with a null value for the caller to fill:
        /// date fields apart, the others with the item type; the Analyzed ones are the searchable names.
        /// </summary>
        internal Hashtable GetListOfFieldsForIndexing(string p_XmlFilePath, string p_TagName, out Hashtable p_DateTimeFields, out List<string> p_SearchableFieldNames)
        {
            // If decryption or parsing fails, all three results come back null. A failure later,
            // while walking the tags, returns whatever was added up to then.
            Hashtable htFields = null;
            p_DateTimeFields = null;
            p_SearchableFieldNames = null;
            try
            {
                XmlDocument objDoc = new XmlDocument();
                // The file's content goes through DecryptXMLFile, and the returned string, not the
                // file itself, is parsed.
                objDoc.LoadXml(new TORTEZA.MailExaminerCommon.FileProtection().DecryptXMLFile(p_XmlFilePath));
                htFields = new Hashtable();
                p_DateTimeFields = new Hashtable();
                p_SearchableFieldNames = new List<string>();
                // The item-type field is always present in the result, even when no element
                // matches the tag.
                htFields[SearchMessage.ITEMTYPE] = null;
                // Takes every element with this tag name, at any depth in the document.
                foreach (XmlElement objNode in objDoc.GetElementsByTagName(p_TagName))
                {
                    string strName = objNode.GetAttribute(FilterCriteria_XMLTag.NAME);
                    if (string.IsNullOrEmpty(strName))
                    {
                        // Elements without a name attribute are skipped entirely, including for
                        // the shared index-type table.
                        continue;
                    }
                    string strIndexType = objNode.GetAttribute("IndexType");
                    // Recorded for every named field, date fields included, and kept across calls.
                    // A name seen again, under any tag, overwrites its earlier index type.
                    m_htFieldsAndIndexType[strName] = strIndexType;
                    // Compared with the Date member's name ignoring case, so FieldType "date"
                    // counts. Date fields go only to p_DateTimeFields and are never listed as
                    // searchable.
                    if (string.Equals(objNode.GetAttribute(FilterCriteria_XMLTag.FIELD_TYPE), ISearch.SearchType.Date.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        p_DateTimeFields[strName] = null;
                    }
                    else
                    {
                        // A name repeated in the file appears once here, since the indexer
                        // overwrites, but each repeat is added to the searchable list again.
                        htFields[strName] = null;
                        // Only IndexType Analyzed, in any letter case, makes a field searchable.
                        // For example, a text field with IndexType NotAnalyzed is in htFields but
                        // not in the list.
                        if (string.Equals(strIndexType, "Analyzed", StringComparison.OrdinalIgnoreCase))
                        {
                            p_SearchableFieldNames.Add(strName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetListOfFieldsForIndexing", ex);
            }
            return htFields;
        }

        internal object GetFieldsAndItsIndexType()
        {
            // Hands out a copy, so later reads of the XML do not change a table already given to
            // an Index call.
            return new Hashtable(m_htFieldsAndIndexType);
        }

        internal void CreateIndex(string p_IndexPath, string p_FolderID, string p_FilePath, out WorkerCounter p_WorkerCounter)
        {
            // Stays null when no engine is loaded or the engine throws. Index and CloseIndex then
            // skip the engine, because they require a non-null counter.
            p_WorkerCounter = null;
            try
            {
                if (m_objSearch != null)
                {
                    p_WorkerCounter = m_objSearch.CreateIndex(p_IndexPath);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateIndex", ex);
            }
        }

        /// <summary>Indexes one item, then tells the manager that the next one can be queued.</summary>
        internal void Index(IndexParams p_Params)
        {
            try
            {
                // Indexing needs both a loaded engine and the worker counter from CreateIndex;
                // otherwise the item is skipped.
                if (m_objSearch != null && p_Params.objWorkerCount != null)
                {
                    // Filled only when missing, so an index-type table supplied by the caller wins
                    // over the shared one.
                    if (p_Params.FieldAndItsIndexType == null)
                    {
                        p_Params.FieldAndItsIndexType = GetFieldsAndItsIndexType();
                    }
                    m_objSearch.Index(p_Params);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "Index", ex);
            }
            // Outside the try block, so the ready event fires once per call whether the item was
            // indexed, failed or was skipped.
            Action objReady = eventReadytToIndex;
            if (objReady != null)
            {
                objReady();
            }
        }

        /// <summary>Closes the index and reports the folder's indexing complete.</summary>
        internal void CloseIndex(WorkerCounter p_WorkerCounter, string p_FolderID, string p_FilePath)
        {
            try
            {
                if (m_objSearch != null && p_WorkerCounter != null)
                {
                    m_objSearch.CloseIndex(p_WorkerCounter);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseIndex", ex);
            }
            // Like Index, the complete event fires even when no counter was given or closing the
            // index threw.
            Action<string, string> objComplete = eventIndexComplete;
            if (objComplete != null)
            {
                objComplete(p_FolderID, p_FilePath);
            }
        }

        internal object Search(SearchParams p_Params)
        {
            // Unlike the other forwarders, a missing engine is an exception here, so the caller's
            // catch handles it as an error.
            if (m_objSearch == null)
            {
                throw new Exception("Search engine is not loaded.");
            }
            return m_objSearch.Search(p_Params);
        }

        internal List<ISearch.Result> GetSearchResults(GetResultsParams p_Params)
        {
            // Null when no engine is loaded, which callers cannot tell apart from the engine
            // returning null.
            return m_objSearch != null ? m_objSearch.GetSearchResults(p_Params) : null;
        }

        internal void ResetSearch()
        {
            if (m_objSearch != null)
            {
                m_objSearch.ResetSearch();
            }
        }

        internal void StopSearch()
        {
            if (m_objSearch != null)
            {
                m_objSearch.StopSearch();
            }
        }

        internal string GetHighlightedToken(string p_Body, ISearch.MessagingItemType p_ItemType)
        {
            return m_objSearch != null ? m_objSearch.GetHighlightedToken(p_Body, p_ItemType) : null;
        }

        internal Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> getFilters(string p_Keyword, ArrayList p_ReaderIds, MessagingItemType p_ItemType)
        {
            // A new SearchQuery on each call. It gets the criteria dictionary, which is null until
            // setCriteria has succeeded.
            return new SearchQuery().GetFilters(p_Keyword, p_ReaderIds, m_FilterCriteriaMainDictionary, p_ItemType);
        }
    }
}

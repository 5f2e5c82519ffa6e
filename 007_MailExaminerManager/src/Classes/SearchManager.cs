using System;
using System.Collections;
using System.Collections.Generic;
using PrinoVex.ISearch;

namespace MailExaminerManager.Classes
{
    /// <summary>
    /// The manager's hold on the full-text search engine. Only the members the manager calls are
    /// here; no engine is loaded yet, so nothing is indexed and searches find nothing.
    /// </summary>
    internal class SearchManager
    {
        internal event Action eventPauseIndex;
        internal event Action eventResumeIndex;
        internal event Action<string, string> eventIndexComplete;
        internal event Func<object, object> EventGetIndexAttachmentData;
        internal event Action eventReadytToIndex;
        internal event Action<AttachmentCreatedParam> eventAttachmentCreated;

        internal string m_IndexingFieldsXmlFilePath;
        internal Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>> m_FilterCriteriaMainDictionary;

        private string m_strDllPath;
        private string m_strIndexFolderPath;

        internal void CreateInstance(string p_DllPath, string p_IndexFolderPath)
        {
            m_strDllPath = p_DllPath;
            m_strIndexFolderPath = p_IndexFolderPath;
        }

        internal bool IsSearchObjectInstantiated()
        {
            return false;
        }

        internal void RegisterEvent()
        {
        }

        internal void setCriteria()
        {
        }

        internal void ResetVariables()
        {
        }

        internal Hashtable GetListOfFieldsForIndexing(string p_XmlFilePath, string p_TagName, out Hashtable p_DateTimeFields, out List<string> p_SearchableFieldNames)
        {
            p_DateTimeFields = null;
            p_SearchableFieldNames = null;
            return null;
        }

        internal object GetFieldsAndItsIndexType()
        {
            return null;
        }

        internal void CreateIndex(string p_IndexPath, string p_FolderID, string p_FilePath, out WorkerCounter p_WorkerCounter)
        {
            p_WorkerCounter = new WorkerCounter();
        }

        internal void Index(IndexParams p_Params)
        {
        }

        internal void CloseIndex(WorkerCounter p_WorkerCounter, string p_FolderID, string p_FilePath)
        {
        }

        internal object Search(SearchParams p_Params)
        {
            return null;
        }

        internal List<ISearch.Result> GetSearchResults(GetResultsParams p_Params)
        {
            return null;
        }

        internal void ResetSearch()
        {
        }

        internal void StopSearch()
        {
        }

        internal string GetHighlightedToken(string p_Body, ISearch.MessagingItemType p_ItemType)
        {
            return null;
        }

        internal Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> getFilters(string p_Keyword, ArrayList p_ReaderIds, MessagingItemType p_ItemType)
        {
            return null;
        }
    }
}

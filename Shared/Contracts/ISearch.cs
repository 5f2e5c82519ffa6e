using System;
using System.Collections;
using System.Collections.Generic;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.ISearch
{
    /// <summary>The full-text search contract: the search engine's shared data types.</summary>
    public interface ISearch
    {
        /// <summary>Asks the manager for an attachment (with its bytes) by its AttachmentID.</summary>
        event Func<object, object> EventGetIndexAttachmentData;

        /// <summary>An attachment file was written to the attachment folder (and its text indexed or not).</summary>
        event Action<AttachmentCreatedParam> eventAttachmentCreated;

        /// <summary>Opens (or creates) the index at the path for adding items.</summary>
        WorkerCounter CreateIndex(string p_IndexPath);

        /// <summary>Adds one item (and its attachments) to the index opened for p_Params.objWorkerCount.</summary>
        void Index(IndexParams p_Params);

        /// <summary>Commits and closes the index.</summary>
        void CloseIndex(WorkerCounter p_WorkerCounter);

        /// <summary>Searches every index under p_Params.IndexPath.</summary>
        SearchReturnTypeParams Search(SearchParams p_Params);

        /// <summary>The hits of the last search.</summary>
        List<Result> GetSearchResults(GetResultsParams p_Params);

        /// <summary>The text with the words of the last search of the item type marked.</summary>
        string GetHighlightedToken(string p_Body, MessagingItemType p_ItemType);

        void ResetSearch();

        void StopSearch();

        /// <summary>Kinds of indexed items.</summary>
        public enum MessagingItemType
        {
            MAIL = 0,
            ATTACHMENT = 1,
            CONTACTITEM = 2,
        }

        /// <summary>The item kind stored in an index document's ItemType field.</summary>
        public enum ItemType
        {
            MAIL = 0,
            Mail = 0,
            Outlook = 0,
            CONTACT = 1,
            Contact = 1,
            ATTACHMENT = 2,
        }

        /// <summary>How a filter joins the filters before it.</summary>
        public enum Conjuntions
        {
            And = 0,
            Or = 1,
            Not = 2,
        }

        /// <summary>How a filter's operands are matched.</summary>
        public enum SearchType
        {
            Equals = 0,
            Date = 1,
        }

        /// <summary>How the search runs.</summary>
        public enum SearchMode
        {
            SIMPLE = 0,
            ADVANCED = 1,
            PREDEFINED = 2,
        }

        /// <summary>Groups of filters.</summary>
        public enum SearchFilterItem
        {
            FACTUAL_FILTERS = 0,
            FILE_TYPE_FILTERS = 1,
            WATCH_FOLDER_FILTERS = 2,
            WATCH_READER_FILTERS = 3,
        }

        /// <summary>One condition: field (Operand1), value (Operand2) and an upper value (Operand3).</summary>
        [Serializable]
        public class Filter
        {
            public string Operand1;
            public string Operand2;
            public string Operand3;
            public Conjuntions Conjuntion;
            public SearchType Type;
        }

        /// <summary>One hit.</summary>
        [Serializable]
        public class Result
        {
            /// <summary>The unique ID of the item hit (mail, contact or attachment).</summary>
            public string ItemID;
        }

        /// <summary>The hits of one keyword.</summary>
        [Serializable]
        public class KeywordSearchResult
        {
            public List<Result> MailResult;
            public List<Result> AttachmentResult;
            public int TotalMailHits;
            public int TotalAttachmentHits;
            public ArrayList SearchedReaderId;
        }

        /// <summary>An attachment handed to the indexer with its item.</summary>
        [Serializable]
        public class AttachField
        {
            public object AttachID;
            public string AttachName;
            public string AttachExt;
        }
    }

    /// <summary>What to search.</summary>
    [Serializable]
    public class SearchParams
    {
        public Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> DicFilterObj;
        public string IndexPath;
        public ISearch.SearchMode objSearchMode;
        public bool RemoveDuplicateResults;
        public ISearch.MessagingItemType itemType;
        public bool ThreadSafe;
    }

    /// <summary>What a search returns.</summary>
    [Serializable]
    public class SearchReturnTypeParams
    {
        public int TotalHits;
        public List<ISearch.Result> Results;
    }

    /// <summary>Which page of the hits to get.</summary>
    [Serializable]
    public class GetResultsParams
    {
    }

    /// <summary>An attachment file the indexer wrote: its unique id, path and whether it was indexed.</summary>
    public class AttachmentCreatedParam
    {
        public string p_UniqAttachId;
        public string p_AttachFilePath;
        public bool IsIndexed;
    }

    /// <summary>Counts the indexing work of one folder.</summary>
    public class WorkerCounter
    {
        /// <summary>The engine's open index.</summary>
        public object Index;
    }

    /// <summary>One item to index.</summary>
    public class IndexParams
    {
        public string FilePath;
        public object Id;
        public Hashtable Fields;
        public Hashtable DateFields;
        public ISearch.AttachField[] AttachmentObj;
        public WorkerCounter objWorkerCount;
        public string FolderID;
        public List<string> SearchableFieldNames;
        public bool ConcatAllSearchableFieldsIntoNewField;
        public string AttachFolderPath;
        public bool IsDeleteAttachFile;
        public bool IsCreate_Unsupported_Attach;
        public object FieldAndItsIndexType;
    }
}

/*
 * Builds and searches Lucene full-text indexes of mail items and their attachments. A scan calls
 * CreateIndex once per index folder, Index once per item with the returned WorkerCounter inside
 * IndexParams, and CloseIndex last, which commits everything written. Search opens every index
 * found under a root folder as one MultiReader and turns the filter groups into a single
 * BooleanQuery. It keeps the hit list and the words query per item type under m_objLock.
 * GetSearchResults and GetHighlightedToken read that kept state later, and ResetSearch clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Search.Highlight;
using Lucene.Net.Store;
using Lucene.Net.Util;
using TORTEZA.SysMessagingItems;

namespace PrinoVex.ISearch.EMLSearch
{
    /// <summary>
    /// The search engine the manager loads from PrinoVex.ISearch.EMLSearch.dll: one Lucene index per
    /// folder of the case, written while a source is scanned, and searched all together.
    /// </summary>
    public class EMLSearch : ISearch
    {
        /// <summary>
        /// The same version drives the writer config, the query parser, the tokenizer and the
        /// lower-case filter, so indexing and searching split text alike.
        /// </summary>
        private const LuceneVersion VERSION = LuceneVersion.LUCENE_48;
        /// <summary>Stored fields every document gets besides the item's own.</summary>
        private const string ITEM_TYPE = "ItemType";
        /// <summary>
        /// Indexed as one exact term and stored; Search returns only this field of each hit.
        /// </summary>
        private const string ITEM_ID = "ItemID";
        /// <summary>
        /// Stored but not indexed, so it can be read back but never searched.
        /// </summary>
        private const string FILE_PATH = "FilePath";
        /// <summary>
        /// Hex MD5 of an item's content, compared across hits when duplicate results are to be
        /// dropped.
        /// </summary>
        private const string CONTENT_KEY = "ContentKey";
        /// <summary>
        /// Holds the values of all searchable fields joined together, indexed but not stored.
        /// </summary>
        private const string ALL = "All";
        /// <summary>
        /// Holds an attachment's name followed by its extracted text.
        /// </summary>
        private const string ATTACHMENT = "ATTACHMENT";
        /// <summary>
        /// The FieldAndItsIndexType value that marks a field to be kept as one exact term; it is
        /// compared ignoring case.
        /// </summary>
        private const string NOT_ANALYZED = "NotAnalyzed";
        /// <summary>Attachment types whose bytes are read as text.</summary>
        private static readonly string[] TEXT_EXTENSIONS = { ".txt", ".csv", ".log", ".xml", ".htm", ".html", ".eml", ".ics", ".vcf", ".json", ".md", ".ini" };

        /// <summary>
        /// One analyzer is shared by indexing, query parsing and highlighting, so a word is split
        /// and lower-cased the same way in each.
        /// </summary>
        private readonly Analyzer m_objAnalyzer = new WordAnalyzer();
        /// <summary>
        /// Guards m_lstLastResults and m_dicLastQuery, which Search, GetSearchResults,
        /// GetHighlightedToken and ResetSearch all touch.
        /// </summary>
        private readonly object m_objLock = new object();
        /// <summary>
        /// A null entry means the last search of that type had no words, and it turns highlighting
        /// off for that type.
        /// </summary>
        private readonly Dictionary<ISearch.MessagingItemType, Query> m_dicLastQuery = new Dictionary<ISearch.MessagingItemType, Query>();
        private List<ISearch.Result> m_lstLastResults;
        /// <summary>
        /// Volatile so that a StopSearch call from another thread is seen by the hit loop.
        /// </summary>
        private volatile bool m_bStop;

        /// <summary>
        /// Asked for an attachment's bytes by attachment ID; any result that is not an Attachment
        /// counts as no bytes.
        /// </summary>
        public event Func<object, object> EventGetIndexAttachmentData;
        /// <summary>
        /// Raised once per indexed attachment, after its document is added and any file delete has
        /// run.
        /// </summary>
        public event Action<AttachmentCreatedParam> eventAttachmentCreated;

        #region Indexing

        /// <summary>
        /// Creates the folder if needed and opens a writer that appends to an index already there,
        /// so a folder can be indexed in several runs.
        /// </summary>
        public WorkerCounter CreateIndex(string p_IndexPath)
        {
            System.IO.Directory.CreateDirectory(p_IndexPath);
            IndexWriterConfig objConfig = new IndexWriterConfig(VERSION, m_objAnalyzer);
            objConfig.OpenMode = OpenMode.CREATE_OR_APPEND;
            WorkerCounter objCounter = new WorkerCounter();
            // The writer holds the folder's write lock until CloseIndex disposes it.
            objCounter.Index = new IndexWriter(FSDirectory.Open(new DirectoryInfo(p_IndexPath)), objConfig);
            return objCounter;
        }

        public void Index(IndexParams p_Params)
        {
            IndexWriter objWriter = (IndexWriter)p_Params.objWorkerCount.Index;
            IDictionary objIndexTypes = p_Params.FieldAndItsIndexType as IDictionary;
            Document objDoc = new Document();
            StringBuilder sbContent = new StringBuilder();
            // Fields are visited in ordinal key order, so the content text, and with it the
            // content key, is the same whatever order the dictionary enumerates in.
            string strItemID = UniqueID(p_Params.Id);
            objDoc.Add(new StringField(ITEM_ID, strItemID, Field.Store.YES));
            objDoc.Add(new StoredField(FILE_PATH, p_Params.FilePath ?? string.Empty));

            // The ID fields (not analysed) go on the item's attachments too, so reader and folder filters reach them.
            List<IIndexableField> lstIdFields = new List<IIndexableField>();
            if (p_Params.Fields != null)
            {
                foreach (string strName in p_Params.Fields.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal))
                {
                    object objValue = p_Params.Fields[strName];
                    // A null value is neither indexed nor part of the content key.
                    if (objValue == null)
                        continue;
                    if (strName == ITEM_TYPE)
                    {
                        // Stored by number through ItemTypeValue, so Search can match it against
                        // the same conversion.
                        objDoc.Add(new StringField(ITEM_TYPE, ItemTypeValue(objValue), Field.Store.YES));
                    }
                    else if (objIndexTypes != null && string.Equals(Convert.ToString(objIndexTypes[strName]), NOT_ANALYZED, StringComparison.OrdinalIgnoreCase))
                    {
                        StringField objField = new StringField(strName, Convert.ToString(objValue), Field.Store.YES);
                        objDoc.Add(objField);
                        lstIdFields.Add(objField);
                    }
                    else
                    {
                        // Analysed for word search but not stored; the name=value line feeds the
                        // content key.
                        objDoc.Add(new TextField(strName, Convert.ToString(objValue), Field.Store.NO));
                        sbContent.Append(strName).Append('=').Append(objValue).Append('\n');
                    }
                }
            }
            if (p_Params.DateFields != null)
            {
                foreach (string strName in p_Params.DateFields.Keys.Cast<string>().OrderBy(k => k, StringComparer.Ordinal))
                {
                    // Dates that DateValue rejects (unparseable, MinValue, MaxValue) are skipped
                    // entirely.
                    string strDate = DateValue(p_Params.DateFields[strName]);
                    if (strDate != null)
                    {
                        objDoc.Add(new StringField(strName, strDate, Field.Store.YES));
                        sbContent.Append(strName).Append('=').Append(strDate).Append('\n');
                    }
                }
            }
            // Each named field's value is converted with Convert.ToString, which turns a null into
            // an empty string, and the values are joined with newlines.
            if (p_Params.ConcatAllSearchableFieldsIntoNewField && p_Params.SearchableFieldNames != null && p_Params.Fields != null)
            {
                objDoc.Add(new TextField(ALL, string.Join("\n", p_Params.SearchableFieldNames.Select(n => Convert.ToString(p_Params.Fields[n]))), Field.Store.NO));
            }
            // Same content under another ID (the same mail in two sources) gives the same key.
            objDoc.Add(new StringField(CONTENT_KEY, Md5(sbContent.ToString()), Field.Store.YES));
            // The item's document is added before its attachments' documents.
            objWriter.AddDocument(objDoc);

            if (p_Params.AttachmentObj != null)
            {
                foreach (ISearch.AttachField objAttach in p_Params.AttachmentObj)
                {
                    if (objAttach != null)
                        IndexAttachment(objWriter, objAttach, lstIdFields, p_Params);
                }
            }
        }

        /// <summary>
        /// One document per attachment: its name and, for text types, its text in the ATTACHMENT field.
        /// The bytes come from the manager; the file is written to the attachment folder.
        /// </summary>
        private void IndexAttachment(IndexWriter p_objWriter, ISearch.AttachField p_objAttach, List<IIndexableField> p_lstIdFields, IndexParams p_Params)
        {
            string strAttachID = UniqueID(p_objAttach.AttachID);
            // An extension without a dot gets one, so "pdf" becomes ".pdf" before the text-type
            // check and the file name use it.
            string strExt = p_objAttach.AttachExt ?? Path.GetExtension(p_objAttach.AttachName ?? string.Empty);
            if (!string.IsNullOrEmpty(strExt) && !strExt.StartsWith("."))
                strExt = "." + strExt;
            byte[] arrData = null;
            Func<object, object> objGetData = EventGetIndexAttachmentData;
            // No bytes are fetched when no handler is attached or the attachment has no ID; the
            // attachment is then indexed by name only.
            if (objGetData != null && p_objAttach.AttachID != null)
            {
                Attachment objAttachment = objGetData(p_objAttach.AttachID) as Attachment;
                if (objAttachment != null)
                    arrData = objAttachment.AsArray;
            }
            string strText = arrData != null ? AttachmentText(strExt, arrData) : null;
            string strPath = null;
            // A file is written only when there are bytes and a folder, and either its text was
            // extracted or unsupported attachments are wanted.
            if (arrData != null && !string.IsNullOrEmpty(p_Params.AttachFolderPath) && (strText != null || p_Params.IsCreate_Unsupported_Attach))
            {
                // Splitting on the invalid file-name characters and joining the pieces drops them,
                // so an ID "12/3" with ".txt" becomes "123.txt".
                strPath = Path.Combine(p_Params.AttachFolderPath, string.Concat(strAttachID.Split(Path.GetInvalidFileNameChars())) + strExt);
                File.WriteAllBytes(strPath, arrData);
            }

            Document objDoc = new Document();
            objDoc.Add(new StringField(ITEM_TYPE, ((int)ISearch.ItemType.ATTACHMENT).ToString(), Field.Store.YES));
            objDoc.Add(new StringField(ITEM_ID, strAttachID, Field.Store.YES));
            objDoc.Add(new StoredField(FILE_PATH, strPath ?? string.Empty));
            // New fields copied from the parent item's exact-term fields let the reader and folder
            // filters match attachments as well.
            foreach (IIndexableField objField in p_lstIdFields)
                objDoc.Add(new StringField(objField.Name, objField.GetStringValue(), Field.Store.YES));
            // A null text concatenates as empty, leaving just the name and a newline to search.
            objDoc.Add(new TextField(ATTACHMENT, p_objAttach.AttachName + "\n" + strText, Field.Store.NO));
            // Keyed on the name and the full bytes, so the same file attached to two items gives
            // one key and is dropped as a duplicate.
            objDoc.Add(new StringField(CONTENT_KEY, Md5(p_objAttach.AttachName + "\n" + (arrData != null ? Convert.ToBase64String(arrData) : string.Empty)), Field.Store.YES));
            p_objWriter.AddDocument(objDoc);

            // The file is removed after indexing when asked, and the event then reports a null
            // path.
            if (strPath != null && p_Params.IsDeleteAttachFile)
            {
                File.Delete(strPath);
                strPath = null;
            }
            Action<AttachmentCreatedParam> objCreated = eventAttachmentCreated;
            if (objCreated != null)
            {
                AttachmentCreatedParam objParam = new AttachmentCreatedParam();
                objParam.p_UniqAttachId = strAttachID;
                objParam.p_AttachFilePath = strPath;
                // True only for attachments whose text was extracted, that is, text types with
                // bytes.
                objParam.IsIndexed = strText != null;
                objCreated(objParam);
            }
        }

        public void CloseIndex(WorkerCounter p_WorkerCounter)
        {
            // A null counter, or one whose writer was already closed, makes this call do nothing,
            // so calling it twice is harmless.
            IndexWriter objWriter = p_WorkerCounter == null ? null : p_WorkerCounter.Index as IndexWriter;
            if (objWriter != null)
            {
                // Commit makes the documents visible to readers opened later; Search opens new
                // readers on every call.
                objWriter.Commit();
                objWriter.Dispose();
                p_WorkerCounter.Index = null;
            }
        }

        #endregion

        #region Searching

        /// <summary>
        /// Searches all indexes under p_Params.IndexPath. The filter groups all have to hold:
        /// FACTUAL (the words), FILE_TYPE (the kind of item; when empty, the item type searched),
        /// WATCH_FOLDER and WATCH_READER (any one of the folders / readers).
        /// </summary>
        public SearchReturnTypeParams Search(SearchParams p_Params)
        {
            // The flag is cleared here, so a StopSearch that comes before the call does not cut
            // this search short.
            m_bStop = false;
            SearchReturnTypeParams objReturn = new SearchReturnTypeParams();
            objReturn.Results = new List<ISearch.Result>();
            List<string> lstIndexes = FindIndexes(p_Params.IndexPath);
            // With no index or no filters, an empty list and a null words query are kept,
            // replacing the previous search's state.
            if (lstIndexes.Count == 0 || p_Params.DicFilterObj == null)
            {
                KeepResults(p_Params.itemType, null, objReturn.Results);
                return objReturn;
            }

            IndexReader[] arrReaders = lstIndexes.Select(d => (IndexReader)DirectoryReader.Open(FSDirectory.Open(new DirectoryInfo(d)))).ToArray();
            // The MultiReader disposes the per-folder readers when the using block ends.
            using (MultiReader objReader = new MultiReader(arrReaders, true))
            {
                // The merged field infos tell FieldQuery which fields were indexed as exact terms.
                FieldInfos objFieldInfos = MultiFields.GetMergedFieldInfos(objReader);
                ISearch.Filter[] arrFilters;
                BooleanQuery objQuery = new BooleanQuery();
                Query objWords = null;
                if (p_Params.DicFilterObj.TryGetValue(ISearch.SearchFilterItem.FACTUAL_FILTERS, out arrFilters) && arrFilters != null && arrFilters.Length > 0)
                {
                    objWords = FactualQuery(arrFilters, objFieldInfos);
                    objQuery.Add(objWords, Occur.MUST);
                }

                // The item-type group names the kind of item searched for; its conjunction is not applied.
                BooleanQuery objTypes = new BooleanQuery();
                // Type filters are SHOULD clauses inside one MUST clause, so an item of any one
                // listed type matches.
                if (p_Params.DicFilterObj.TryGetValue(ISearch.SearchFilterItem.FILE_TYPE_FILTERS, out arrFilters) && arrFilters != null)
                {
                    foreach (ISearch.Filter objFilter in arrFilters.Where(f => f != null && !string.IsNullOrEmpty(f.Operand2)))
                        objTypes.Add(new TermQuery(new Term(ITEM_TYPE, ItemTypeValue(objFilter.Operand2))), Occur.SHOULD);
                }
                if (objTypes.Clauses.Count == 0)
                    objTypes.Add(new TermQuery(new Term(ITEM_TYPE, ((int)ItemTypeOf(p_Params.itemType)).ToString())), Occur.SHOULD);
                objQuery.Add(objTypes, Occur.MUST);

                // Within each group any one filter may match, while each group that is present
                // must hold.
                foreach (ISearch.SearchFilterItem enmGroup in new[] { ISearch.SearchFilterItem.WATCH_FOLDER_FILTERS, ISearch.SearchFilterItem.WATCH_READER_FILTERS })
                {
                    if (p_Params.DicFilterObj.TryGetValue(enmGroup, out arrFilters) && arrFilters != null && arrFilters.Length > 0)
                    {
                        BooleanQuery objAny = new BooleanQuery();
                        foreach (ISearch.Filter objFilter in arrFilters.Where(f => f != null))
                            objAny.Add(FieldQuery(objFilter, objFieldInfos), Occur.SHOULD);
                        objQuery.Add(objAny, Occur.MUST);
                    }
                }

                if (objWords == null)
                {
                    // Nothing to look for: no hits.
                    KeepResults(p_Params.itemType, null, objReturn.Results);
                    return objReturn;
                }

                IndexSearcher objSearcher = new IndexSearcher(objReader);
                // Asks for as many hits as there are documents, so every match comes back in score
                // order. The count must be at least 1, and MaxDoc is 0 for empty indexes.
                TopDocs objTop = objSearcher.Search(objQuery, Math.Max(1, objReader.MaxDoc));
                HashSet<string> setContent = new HashSet<string>();
                foreach (ScoreDoc objHit in objTop.ScoreDocs)
                {
                    // A stop keeps the hits gathered so far; they are still returned and kept.
                    if (m_bStop)
                        break;
                    Document objDoc = objSearcher.Doc(objHit.Doc);
                    // Hits arrive by score, so the highest-scoring copy of each content key is the
                    // one kept. Documents with no key all share the empty key.
                    if (p_Params.RemoveDuplicateResults && !setContent.Add(objDoc.Get(CONTENT_KEY) ?? string.Empty))
                        continue;
                    ISearch.Result objResult = new ISearch.Result();
                    objResult.ItemID = objDoc.Get(ITEM_ID);
                    objReturn.Results.Add(objResult);
                }
                // Counts the results returned after duplicates and any stop, not Lucene's full hit
                // count.
                objReturn.TotalHits = objReturn.Results.Count;
                KeepResults(p_Params.itemType, objWords, objReturn.Results);
            }
            return objReturn;
        }

        /// <summary>
        /// The words group. The global keyword arrives as one filter per field with the same value, so a
        /// run of filters with the same value and conjunction is one condition: the value in any of the
        /// fields. Conditions join by their conjunction (And: must, Or: may, Not: must not).
        /// </summary>
        private Query FactualQuery(ISearch.Filter[] p_arrFilters, FieldInfos p_objFieldInfos)
        {
            BooleanQuery objQuery = new BooleanQuery();
            BooleanQuery objRun = null;
            ISearch.Filter objRunFilter = null;
            foreach (ISearch.Filter objFilter in p_arrFilters.Where(f => f != null && !string.IsNullOrEmpty(f.Operand1)))
            {
                // A new condition starts when the value or the conjunction changes, and every date
                // filter is a condition of its own. For example, Subject "tax" And, Body "tax"
                // And, From "bob" Or give MUST(Subject:tax or Body:tax) and SHOULD(From:bob).
                // Under Lucene's rules a SHOULD next to a MUST only raises the score.
                if (objRunFilter == null || objRunFilter.Operand2 != objFilter.Operand2 || objRunFilter.Conjuntion != objFilter.Conjuntion || objFilter.Type == ISearch.SearchType.Date)
                {
                    objRun = new BooleanQuery();
                    objRunFilter = objFilter;
                    objQuery.Add(objRun, objFilter.Conjuntion == ISearch.Conjuntions.Not ? Occur.MUST_NOT : objFilter.Conjuntion == ISearch.Conjuntions.Or ? Occur.SHOULD : Occur.MUST);
                }
                objRun.Add(FieldQuery(objFilter, p_objFieldInfos), Occur.SHOULD);
            }
            return objQuery;
        }

        /// <summary>
        /// One filter on its field: a date range, an exact value for fields indexed whole, else the
        /// words of the value (query syntax allowed; taken literally when it does not parse).
        /// </summary>
        private Query FieldQuery(ISearch.Filter p_objFilter, FieldInfos p_objFieldInfos)
        {
            string strField = p_objFilter.Operand1;
            string strValue = (p_objFilter.Operand2 ?? string.Empty).Trim();
            if (p_objFilter.Type == ISearch.SearchType.Date)
            {
                // The range includes both ends; an empty Operand3 leaves it open above, and a
                // value DateValue cannot read is used as given.
                return TermRangeQuery.NewStringRange(strField, DateValue(strValue) ?? strValue,
                    string.IsNullOrEmpty(p_objFilter.Operand3) ? null : DateValue(p_objFilter.Operand3) ?? p_objFilter.Operand3, true, true);
            }
            FieldInfo objInfo = p_objFieldInfos.FieldInfo(strField);
            // Exact-term fields were indexed without analysis, so the value must equal the stored
            // one, case included. Fields no index has fall through to parsing.
            if (objInfo != null && objInfo.IndexOptions == IndexOptions.DOCS_ONLY)
            {
                return new TermQuery(new Term(strField, strValue));
            }
            QueryParser objParser = new QueryParser(VERSION, strField, m_objAnalyzer);
            // With AND as the default, every word of the value must occur in the field.
            objParser.DefaultOperator = Operator.AND;
            try
            {
                return objParser.Parse(strValue);
            }
            catch (ParseException)
            {
                // Text that breaks the query syntax, such as an unbalanced "a(b", is parsed again
                // with its special characters escaped.
                return objParser.Parse(QueryParserBase.Escape(strValue));
            }
        }

        public List<ISearch.Result> GetSearchResults(GetResultsParams p_Params)
        {
            lock (m_objLock)
            {
                // The kept list itself is returned, not a copy; it is null before any search and
                // after ResetSearch, and the parameters are not used.
                return m_lstLastResults;
            }
        }

        /// <summary>
        /// The text with each word the last search of this item type looked for set in &lt;B&gt;...&lt;/B&gt;;
        /// the text unchanged when none is in it.
        /// </summary>
        public string GetHighlightedToken(string p_Body, ISearch.MessagingItemType p_ItemType)
        {
            Query objQuery;
            lock (m_objLock)
            {
                m_dicLastQuery.TryGetValue(p_ItemType, out objQuery);
            }
            if (objQuery == null || string.IsNullOrEmpty(p_Body))
                return p_Body;
            Highlighter objHighlighter = new Highlighter(new SimpleHTMLFormatter("<B>", "</B>"), new QueryScorer(objQuery));
            // The null fragmenter treats the whole body as one fragment, and the character limit
            // set to the body's length lets words near the end be marked too.
            objHighlighter.TextFragmenter = new NullFragmenter();
            objHighlighter.MaxDocCharsToAnalyze = p_Body.Length;
            // The analyzer ignores the field name, so the empty name splits the body as indexing
            // did. GetBestFragment gives null when no word is found, and the body then comes back
            // unchanged.
            return objHighlighter.GetBestFragment(m_objAnalyzer, string.Empty, p_Body) ?? p_Body;
        }

        public void ResetSearch()
        {
            lock (m_objLock)
            {
                m_lstLastResults = null;
                m_dicLastQuery.Clear();
            }
        }

        public void StopSearch()
        {
            // Only the hit-collecting loop of a running Search reads this flag.
            m_bStop = true;
        }

        private void KeepResults(ISearch.MessagingItemType p_ItemType, Query p_objWords, List<ISearch.Result> p_lstResults)
        {
            lock (m_objLock)
            {
                m_lstLastResults = p_lstResults;
                m_dicLastQuery[p_ItemType] = p_objWords;
            }
        }

        #endregion

        #region Helpers

        /// <summary>The folders under the root (and the root) that hold an index.</summary>
        private static List<string> FindIndexes(string p_strRoot)
        {
            List<string> lstIndexes = new List<string>();
            if (string.IsNullOrEmpty(p_strRoot) || !System.IO.Directory.Exists(p_strRoot))
                return lstIndexes;
            // The root and every folder below it at any depth are checked.
            foreach (string strDir in new[] { p_strRoot }.Concat(System.IO.Directory.GetDirectories(p_strRoot, "*", SearchOption.AllDirectories)))
            {
                // The cheap check for a segments file runs first, so the index check opens only
                // folders that may hold an index.
                if (System.IO.Directory.GetFiles(strDir, "segments*").Length > 0 && DirectoryReader.IndexExists(FSDirectory.Open(new DirectoryInfo(strDir))))
                    lstIndexes.Add(strDir);
            }
            return lstIndexes;
        }

        private static string UniqueID(object p_objID)
        {
            if (p_objID is GenericItemID)
                return ((GenericItemID)p_objID).GetUniqueID();
            if (p_objID is AttachmentID)
                return ((AttachmentID)p_objID).GetUniqueID();
            // Other IDs are turned into text; Convert.ToString makes a null an empty string.
            return Convert.ToString(p_objID);
        }

        /// <summary>Item types are kept by number: an ItemType value or any of its names.</summary>
        private static string ItemTypeValue(object p_objValue)
        {
            // An enum becomes its number, a name of ISearch.ItemType in any case becomes that
            // member's number, and a numeric string such as "3" parses straight through to "3".
            if (p_objValue is Enum)
                return Convert.ToInt32(p_objValue).ToString();
            ISearch.ItemType enmType;
            if (Enum.TryParse(Convert.ToString(p_objValue), true, out enmType))
                return ((int)enmType).ToString();
            return Convert.ToString(p_objValue);
        }

        private static ISearch.ItemType ItemTypeOf(ISearch.MessagingItemType p_enmType)
        {
            switch (p_enmType)
            {
                case ISearch.MessagingItemType.ATTACHMENT:
                    return ISearch.ItemType.ATTACHMENT;
                case ISearch.MessagingItemType.CONTACTITEM:
                    return ISearch.ItemType.CONTACT;
                default:
                    return ISearch.ItemType.MAIL;
            }
        }

        /// <summary>A date as yyyyMMddHHmmss (UTC), so ranges compare as text; null when it is none.</summary>
        private static string DateValue(object p_objValue)
        {
            DateTime dtValue;
            if (p_objValue is DateTime)
                dtValue = (DateTime)p_objValue;
            else if (p_objValue == null || !DateTime.TryParse(Convert.ToString(p_objValue), out dtValue))
                return null;
            // MinValue and MaxValue are treated as no date.
            if (dtValue == DateTime.MinValue || dtValue == DateTime.MaxValue)
                return null;
            // Fourteen digits in UTC, so text order equals time order. A value of unspecified kind
            // is taken as local time by ToUniversalTime.
            return DateTools.DateToString(dtValue.ToUniversalTime(), DateResolution.SECOND);
        }

        private static string AttachmentText(string p_strExt, byte[] p_arrData)
        {
            if (!TEXT_EXTENSIONS.Contains((p_strExt ?? string.Empty).ToLowerInvariant()))
                return null;
            string strText;
            // UTF-8 is assumed, but a byte-order mark at the start selects its own encoding.
            using (StreamReader objReader = new StreamReader(new MemoryStream(p_arrData), Encoding.UTF8, true))
                strText = objReader.ReadToEnd();
            // Matches ".htm" and ".html" alike; tags become spaces and entities are then decoded.
            if (p_strExt.StartsWith(".htm", StringComparison.OrdinalIgnoreCase))
                strText = System.Net.WebUtility.HtmlDecode(Regex.Replace(strText, "<[^>]*>", " "));
            return strText;
        }

        private static string Md5(string p_strText)
        {
            // 32 upper-case hex digits; the dashes BitConverter puts between bytes are removed.
            using (MD5 objMd5 = MD5.Create())
                return BitConverter.ToString(objMd5.ComputeHash(Encoding.UTF8.GetBytes(p_strText))).Replace("-", "");
        }

        #endregion

        /// <summary>Words are runs of letters and digits, lower-cased: "report.pdf" gives report, pdf.</summary>
        private sealed class WordAnalyzer : Analyzer
        {
            protected override TokenStreamComponents CreateComponents(string p_strFieldName, TextReader p_objReader)
            {
                Tokenizer objTokenizer = new WordTokenizer(p_objReader);
                // Lower-casing after splitting lets "Report" and "report" give the same term at
                // indexing and at search.
                return new TokenStreamComponents(objTokenizer, new LowerCaseFilter(VERSION, objTokenizer));
            }
        }

        private sealed class WordTokenizer : CharTokenizer
        {
            internal WordTokenizer(TextReader p_objReader) : base(VERSION, p_objReader)
            {
            }

            protected override bool IsTokenChar(int p_iChar)
            {
                // Code points above 0xFFFF always count as word characters, while others count
                // only when they are letters or digits, so "Re: Q3-Report" gives re, q3, report.
                return p_iChar > char.MaxValue ? true : char.IsLetterOrDigit((char)p_iChar);
            }
        }
    }
}

/*
 * Turns a keyword, a list of reader ids and per-item-type filter criteria into a dictionary of
 * filter arrays keyed by SearchFilterItem for the search engine. GetFilters creates a
 * KeywordQueryBuilder and sets its keyword and reader filters. It then dispatches on item type, to
 * BuildItemQueryForSearchEngine for mail or BuildAttachmentQueryForSearchEngine for attachments.
 * Only the mail path passes the keyword through CheckWhetherStringContainsOnlySpecialChars.
 * Exceptions are logged through the shared static logger, and the caller receives null or whatever
 * dictionary was built before the failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Logger;
using PrinoVex.ISearch;

namespace MailExaminerManager.Classes
{
    class SearchQuery
    {
        /// <summary>
        /// This is file name of this class
        /// </summary>
        private const string CLASS_NAME = "SearchQuery";
        /// <summary>
        /// this log file will needed for maintaining log of this class
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");

        public SearchQuery()
        {
        }

        /// <summary>
        /// This function will create a new query using all filters and calculate filters based on keyword
        /// and type of items which need to be searched from advance search UI
        /// keyword = keyword which need to be searched
        /// ReaderId = selected reader filters
        /// p_FilterCriteriaMainDictionary = filter criteria for each item type
        /// p_oItemType = type of items to search
        /// return Dictionary contains 1) Search filter item 2) Filters for it
        /// </summary>
        public Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> GetFilters(string keyword, ArrayList ReaderId, Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>> p_FilterCriteriaMainDictionary, MessagingItemType p_oItemType)
        {
            // Stays null for CONTACTITEM, NONE, or an attachment search with no keyword, so
            // callers must handle a null result rather than an empty dictionary.
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> FiltersDic = null;
            KeywordQueryBuilder objQueryBuilder = null;
            try
            {
                objQueryBuilder = new KeywordQueryBuilder(p_FilterCriteriaMainDictionary);
                // The keyword and the reader filters are set before dispatch because both builders
                // read m_globalFilter and m_ReaderFilters from the builder.
                objQueryBuilder.m_globalFilter = keyword;
                objQueryBuilder.AddReaderFilter(ReaderId);
                try
                {                    
                    switch (p_oItemType)
                    {
                        case MessagingItemType.ATTACHMENT:
                            // A null or empty keyword skips the attachment query entirely, leaving
                            // the result null.
                            if (!string.IsNullOrEmpty(objQueryBuilder.m_globalFilter))
                            {
                                FiltersDic = BuildAttachmentQueryForSearchEngine(objQueryBuilder, p_oItemType);
                            }
                            break;
                        case MessagingItemType.MAIL:
                            FiltersDic = BuildItemQueryForSearchEngine(objQueryBuilder, p_oItemType);
                            break;

                    }
                }
                catch (Exception ex)
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetFilters", ex);
                }

            }
            catch (Exception ex)
            {
                
            }
            return FiltersDic;
        }
        /// <summary>
        /// Checks whether search query contains only special chars
        /// </summary>
        /// <param name="searchString">Search string</param>
        /// <returns>Trimmed search string, or null if it contains only special chars</returns>
        internal string CheckWhetherStringContainsOnlySpecialChars(string searchString)
        {
            string strFunctionName = "CheckWhetherStringContainsOnlySpecialChars";
            // \w matches a letter, digit or underscore. "#$%" has no match and yields null, while
            // "_!" counts as searchable because the underscore is a word character.
            string strPattern = @"\w";
            bool blnContainsOnlySpecialChars = false;
            string strReturnValue = searchString;
            try
            {
                // BuildItemQueryForSearchEngine only calls this with a non-null string, so the
                // match runs on real text.
                System.Text.RegularExpressions.Match objMatch = System.Text.RegularExpressions.Regex.Match(searchString, strPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (objMatch.Success) // If match is successful, that means search string contains alphabets/numbers
                {
                    blnContainsOnlySpecialChars = false;
                }
                else // search string only contains special chars
                {
                    blnContainsOnlySpecialChars = true;
                }  
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            // If the regex threw, the flag keeps its false value and the trimmed string is still
            // returned; for example "  mail  " comes back as "mail".
            if (blnContainsOnlySpecialChars)
            {
                strReturnValue = null;
                // Don't do any processing as searching with special characters is not possible.
            }
            else
            {
                strReturnValue = searchString.Trim();
            }
            return strReturnValue;
        }       
        /// <summary>
        /// Building query for items
        /// </summary>
        /// <param name="p_objQueryBuilder">Query builder</param>
        /// <param name="p_messaingItemType">Item type</param>
        /// <returns>Query builder collection</returns>
        public Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> BuildItemQueryForSearchEngine(KeywordQueryBuilder p_objQueryBuilder, MessagingItemType p_messaingItemType)
        {
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> objFilters = null;

            ArrayList arrlistTextFilters = null;

            try
            {
                // A null builder gives a null result, not an empty dictionary.
                if (p_objQueryBuilder == null )
                {
                    return objFilters;
                }

                // Called while m_globalFilter still holds the raw keyword, before the next lines
                // replace it with the normalised value.
                p_objQueryBuilder.AddGolobalFilter(p_messaingItemType);                

                // A null keyword stays null, a keyword of only special characters becomes null,
                // and any other keyword is trimmed.
                string strSearchString = p_objQueryBuilder.m_globalFilter == null ? null : CheckWhetherStringContainsOnlySpecialChars(p_objQueryBuilder.m_globalFilter);

                p_objQueryBuilder.m_globalFilter = strSearchString;
                // When this flag is set, a text filter on field "All" is added with the normalised
                // keyword, item type MAIL and FilterType.None, whatever p_messaingItemType is.
                if (MessageClass.PerformGlobalSearchOnSingleConcatenatedField)
                {
                    (p_objQueryBuilder).AddTextFilterToFiltersList("All", strSearchString, "0", MessagingItemType.MAIL, FilterType.None);
                }
                // With no UI filters for this item type the method returns null, and any folder or
                // reader filters on the builder are not returned.
                if (p_objQueryBuilder.m_filtersFromUI == null || !p_objQueryBuilder.m_filtersFromUI.ContainsKey(p_messaingItemType))
                {
                    return objFilters;
                }
                objFilters = new Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]>();
                arrlistTextFilters = new ArrayList();
                // Global filters are added before None filters in one factual list; a missing key
                // is skipped, so the array may be empty.
                if (p_objQueryBuilder.m_filtersFromUI[p_messaingItemType].ContainsKey(FilterType.Global))
                {
                    arrlistTextFilters.AddRange(p_objQueryBuilder.m_filtersFromUI[p_messaingItemType][FilterType.Global]);
                }
                if (p_objQueryBuilder.m_filtersFromUI[p_messaingItemType].ContainsKey(FilterType.None))
                {
                    arrlistTextFilters.AddRange(p_objQueryBuilder.m_filtersFromUI[p_messaingItemType][FilterType.None]);
                }
                // ToArray with an element type builds a real Filter[], so the as cast yields the
                // array rather than null.
                objFilters.Add(ISearch.SearchFilterItem.FACTUAL_FILTERS, arrlistTextFilters.ToArray(typeof(ISearch.Filter)) as ISearch.Filter[]);
                arrlistTextFilters = null;

                // Unlike the attachment path, this list is used without a null check; a null
                // return makes ToArray throw, and the catch logs it, leaving objFilters with only
                // the factual entry.
                arrlistTextFilters = p_objQueryBuilder.GetItemTypeFilter(p_messaingItemType);

                objFilters.Add(ISearch.SearchFilterItem.FILE_TYPE_FILTERS, arrlistTextFilters.ToArray(typeof(ISearch.Filter)) as ISearch.Filter[]);
                arrlistTextFilters = null;

                // The folder and reader entries are added only when the builder holds those lists;
                // the reader list comes from AddReaderFilter in GetFilters.
                if (p_objQueryBuilder.m_FolderFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.WATCH_FOLDER_FILTERS, p_objQueryBuilder.m_FolderFilters.ToArray());
                }

                if (p_objQueryBuilder.m_ReaderFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.WATCH_READER_FILTERS, p_objQueryBuilder.m_ReaderFilters.ToArray());
                }    
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "BuildItemQueryForSearchEngine", ex);
            }
            finally
            {
                // Setting the parameter to null only clears the local reference; the caller's
                // builder object is unchanged.
                p_objQueryBuilder = null;
                arrlistTextFilters = null;
            }
            return objFilters;
        }
        /// <summary>
        /// Building query for attachment
        /// </summary>
        /// <param name="p_objQueryBuilder">Query builder</param>
        /// <param name="p_messaingItemType">Item type</param>
        /// <returns>Query builder collection</returns>
        private Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> BuildAttachmentQueryForSearchEngine(KeywordQueryBuilder p_objQueryBuilder, MessagingItemType p_messaingItemType)
        {
            Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]> objFilters = null;
            ArrayList arrlistTextFilters = null;
            try
            {
                if (p_objQueryBuilder == null)
                {
                    return objFilters;
                }
                // The dictionary exists before any list is read, so a non-null builder always
                // yields a non-null, possibly empty, result.
                objFilters = new Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]>();
                // Attachment searches take their factual filters from GetAttachmentFilters rather
                // than the UI filter map, and the keyword is not normalised on this path.
                arrlistTextFilters = p_objQueryBuilder.GetAttachmentFilters();
                // Each list is null-checked, so a missing part is left out instead of raising an
                // exception.
                if (arrlistTextFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.FACTUAL_FILTERS, arrlistTextFilters.ToArray(typeof(ISearch.Filter)) as ISearch.Filter[]);
                }
                arrlistTextFilters = null;

                arrlistTextFilters = p_objQueryBuilder.GetItemTypeFilter(p_messaingItemType);
                if (arrlistTextFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.FILE_TYPE_FILTERS, arrlistTextFilters.ToArray(typeof(ISearch.Filter)) as ISearch.Filter[]);
                }
                arrlistTextFilters = null;

                // As in the item path, folder and reader entries appear only when the builder
                // holds those lists.
                if (p_objQueryBuilder.m_FolderFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.WATCH_FOLDER_FILTERS, p_objQueryBuilder.m_FolderFilters.ToArray());
                }

                if (p_objQueryBuilder.m_ReaderFilters != null)
                {
                    objFilters.Add(ISearch.SearchFilterItem.WATCH_READER_FILTERS, p_objQueryBuilder.m_ReaderFilters.ToArray());
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "BuildAttachmentQueryForSearchEngine", ex);
            }
            finally
            {
                arrlistTextFilters = null;
                p_objQueryBuilder = null;
            }

            return objFilters;
        }

    }
}

/*
 * Builds lists of ISearch.Filter objects that describe a keyword search over messaging items.
 * User-entered filters are grouped by item type and filter kind in m_filtersFromUI, while folder
 * and reader filters are kept in their own lists. The default constructor loads the filterable
 * field definitions from a decrypted XML file into m_FilterCriteriaMainDictionary, with one inner
 * dictionary per item type keyed by field name. Those definitions drive the date and boolean
 * lookups and the global filter, which repeats one value across every non-date field of an item
 * type. Most methods catch and log exceptions to the shared static logger instead of throwing, so
 * failures surface as null, false or empty results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PrinoVex.ISearch;
using Logger;

namespace MailExaminerManager.Classes
{
    [Serializable]
    class KeywordQueryBuilder
    {
        #region Constants
        /// <summary>
        /// Tag passed as the class name to every LogError call made in this class.
        /// </summary>
        private const string CLASS_NAME = "ReaderManager";
        /// <summary>
        /// Static logger shared by all instances; the static constructor creates it before any
        /// instance method can log.
        /// </summary>
        public static ExceptionLogger m_objLogFile;
        #endregion

        #region Properties

        /// <summary>
        /// Free-text value used by AddGolobalFilter and GetAttachmentFilters. Both call Trim on it,
        /// so a null value makes them throw, log and add no filters.
        /// </summary>
        internal string m_globalFilter { get; set; }
        /// <summary>
        /// User filters nested as item type, then filter kind, then an ArrayList of ISearch.Filter.
        /// The field is null until the first filter is added, and Reset sets it back to null.
        /// </summary>
        internal Dictionary<MessagingItemType, Dictionary<FilterType, ArrayList>> m_filtersFromUI { get; set; }
        /// <summary>
        /// Rebuilt from an empty list by every call of AddFolderAndReaderFiltersToFiltersList;
        /// Reset sets it to null.
        /// </summary>
        internal List<ISearch.Filter> m_FolderFilters { get; set; }
        /// <summary>
        /// Replaced as a whole by AddReaderFilter or AddFolderAndReaderFiltersToFiltersList. Reset
        /// does not clear it.
        /// </summary>
        internal List<ISearch.Filter> m_ReaderFilters { get; set; }
        /// <summary>
        /// Field definitions per item type, keyed by field Name. The lookups index it by item type
        /// directly, so a type missing here makes them throw, log and return false.
        /// </summary>
        internal Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>> m_FilterCriteriaMainDictionary { get; set; }
        #endregion

        #region public methods
        /// <summary>
        /// Resets the current query object so that it can be used again
        /// </summary>
        internal void Reset()
        {
            // The field definitions and m_ReaderFilters survive a reset, so the builder is reused
            // with the same definitions.
            try
            {
                m_FolderFilters = null;
                m_filtersFromUI = null;
                m_globalFilter = null;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "Reset", exp);
            }
        }


        /// <summary>
        /// Runs once, before the first instance is created or a static member is used.
        /// </summary>
        static KeywordQueryBuilder()
        {
            m_objLogFile = new ExceptionLogger("");
        }


        /// <summary>
        /// Initialise a query object
        /// </summary>
        public KeywordQueryBuilder()
        {

            // Reads and decrypts the filters XML during construction. A failure is logged rather
            // than thrown, so the builder is still created.
            setFilterCriteria();
        }


        /// <summary>
        /// Initialise a query object
        /// </summary>
        public KeywordQueryBuilder(Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>> p_FilterCriteriaMainDictionary)
        {

            // Keeps a reference to the caller's dictionary and reads no XML. Changes made through
            // either reference are seen by both.
            m_FilterCriteriaMainDictionary = p_FilterCriteriaMainDictionary;

        }


        /// <summary>
        /// Returns the field definitions found in every element named p_TagName in the decrypted
        /// XML. Elements lacking Name, Display_name or Type are skipped silently. The result is
        /// null when the file is missing, the decrypted text or tag name is empty, the tag is
        /// absent, or document-level parsing throws.
        /// </summary>
        private Dictionary<string, FilterCriteria> CreateFilterCriteriaDictionary(string p_TagName, MessagingItemType p_ItemType)
        {
            const string funcName = "CreateFilterCriteriaDictionary";
            Dictionary<string, FilterCriteria> p_FilterCriteriaDictionary = null;
            System.Xml.XmlDocument g_doc = null;
            System.Xml.XmlNodeList _NodeToParse = null;
            TORTEZA.MailExaminerCommon.FileProtection mobjXMLDecrypt = null;
            string stContents = null;
            string g_filePath = null;
            try
            {
                // The path is a static on SearchMessage, so every builder reads the same file.
                g_filePath = SearchMessage.m_FiltersXMLFileName;

                // The thrown exception is caught by the outer catch, which logs it, and null is
                // returned.
                if (!System.IO.File.Exists(g_filePath))
                {
                    throw new Exception("Indexing fields xml file could not be found at locaiton '" + g_filePath + "'");
                }

                mobjXMLDecrypt = new TORTEZA.MailExaminerCommon.FileProtection();
                stContents = mobjXMLDecrypt.DecryptXMLFile(g_filePath);
                // An empty decrypted text or tag name skips parsing and leaves the result null
                // without logging anything.
                if (!string.IsNullOrEmpty(stContents) && !string.IsNullOrEmpty(p_TagName))
                {
                    g_doc = new System.Xml.XmlDocument();
                    g_doc.LoadXml(stContents);
                    // GetElementsByTagName matches elements with this name at any depth in the
                    // document.
                    _NodeToParse = g_doc.GetElementsByTagName(p_TagName);
                    if (_NodeToParse == null || _NodeToParse.Count == 0)
                    {
                        throw new Exception("Unable to find tag '" + p_TagName + "' in xml file.");
                    }

                    // Created only after at least one matching element was found.
                    p_FilterCriteriaDictionary = new Dictionary<string, FilterCriteria>();
                    FilterCriteria objFilterCriteria;
                    foreach (System.Xml.XmlNode nodeToParse in _NodeToParse)
                    {
                        objFilterCriteria = null;
                        // Each element has its own try, so one bad element is logged and the loop
                        // goes on with the next.
                        try
                        {
                            // The Attributes indexer yields null for a missing attribute. All
                            // three attributes must be present, or the element is skipped without
                            // logging.
                            if (nodeToParse != null && nodeToParse.Attributes["Name"] != null && nodeToParse.Attributes["Name"].Value != null && nodeToParse.Attributes["Display_name"] != null && nodeToParse.Attributes["Display_name"].Value != null && nodeToParse.Attributes["Type"] != null && nodeToParse.Attributes["Type"].Value != null)
                            {
                                objFilterCriteria = new FilterCriteria();
                                objFilterCriteria.Name = nodeToParse.Attributes["Name"].Value;
                                objFilterCriteria.Display_name = nodeToParse.Attributes["Display_name"].Value;
                                objFilterCriteria.FieldType = nodeToParse.Attributes["Type"].Value;
                                // Every loaded field starts as not yet added to the tool strip.
                                objFilterCriteria.isAddedInToolStrip = false;
                                objFilterCriteria.ItemType = p_ItemType;

                                // The first definition of a name wins. For example, two elements
                                // with Name="Subject" keep the first; the second is only logged.
                                if (!p_FilterCriteriaDictionary.ContainsKey(objFilterCriteria.Name))
                                {
                                    p_FilterCriteriaDictionary.Add(objFilterCriteria.Name, objFilterCriteria);
                                }
                                else
                                {
                                    m_objLogFile.LogError(CLASS_NAME, funcName, new Exception("Duplicate Filter Criteria encounterd, criteria name: " + objFilterCriteria.Name));
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, funcName + ", iterating FilterCriteria from XML", exp);
                        }
                        finally
                        {
                            objFilterCriteria = null;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, exp);
            }
            finally
            {
                g_doc = null;
                _NodeToParse = null;
                mobjXMLDecrypt = null;
                stContents = null;
                g_filePath = null;
            }
            return p_FilterCriteriaDictionary;
        }

        private void setFilterCriteria()
        {
            try
            {
                // Replaced by a new dictionary on each call, so earlier definitions are dropped.
                m_FilterCriteriaMainDictionary = new Dictionary<MessagingItemType, Dictionary<string, FilterCriteria>>();

                // The MAIL key is added even when the loader returned null. Lookups for MAIL then
                // hit a null inner dictionary, throw, log and return false.
                m_FilterCriteriaMainDictionary.Add(MessagingItemType.MAIL, CreateFilterCriteriaDictionary("Index", MessagingItemType.MAIL));

                // Contact fields load only when this static flag is set. Without them there is no
                // CONTACTITEM key, so contact lookups throw KeyNotFoundException, log and return
                // false.
                if (SearchMessage.ShowContacts)
                {
                    m_FilterCriteriaMainDictionary.Add(MessagingItemType.CONTACTITEM, CreateFilterCriteriaDictionary("ContactField", MessagingItemType.CONTACTITEM));
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "setFilterCriteria", exp);
            }
        }

        /// <summary>
        /// Tells if a criteria is a date filter as specified in the XML
        /// </summary>
        /// <param name="p_criteria">the criteria to check</param>
        /// <returns>returns true if its a date filter</returns>
        internal bool isDateFilter(FilterCriteria p_criteria)
        {
            try
            {
                if (p_criteria != null)
                {
                    // FieldType is compared with the name of SearchType.Date, ignoring case, so
                    // "DATE" and "date" both match.
                    if (string.Equals(p_criteria.FieldType, ISearch.SearchType.Date.ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "isDateFilter", exp);
            }

            return false;
        }

        /// <summary>
        /// Tells if a criteria is a date filter as specified in the XML
        /// </summary>
        /// <param name="p_name">filed name of the criteria</param>
        /// <returns>returns true if its a date filter</returns>
        internal bool isDateFilter(string p_name, MessagingItemType p_itemType)
        {
            try
            {
                FilterCriteria selectedCriteria = null;
                // An unknown item type throws KeyNotFoundException, which is logged and gives
                // false. Field names are matched with the dictionary's default, case-sensitive
                // string comparison.
                Dictionary<string, FilterCriteria> objFilterCriteriaDictionary = m_FilterCriteriaMainDictionary[p_itemType];
                if (objFilterCriteriaDictionary.TryGetValue(p_name, out selectedCriteria))
                {
                    return isDateFilter(selectedCriteria);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "isDateFilter", exp);
            }

            return false;
        }

        internal bool isBooleanFilter(FilterCriteria p_criteria)
        {
            try
            {
                if (p_criteria != null)
                {
                    // Compared with the literal "Boolean", ignoring case, rather than with an enum
                    // name.
                    if (string.Equals(p_criteria.FieldType, "Boolean", StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }

                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "isBooleanFilter", exp);
            }

            return false;
        }

        /// <summary>
        /// Uses the same lookup path as the string overload of isDateFilter: an unknown type or
        /// name gives false. Errors are logged under the name "isBoolFilter".
        /// </summary>
        internal bool qisBooleanFilter(string p_name,  MessagingItemType p_itemType)
        {
            try
            {
                FilterCriteria selectedCriteria = null;
                Dictionary<string, FilterCriteria> objFilterCriteriaDictionary = m_FilterCriteriaMainDictionary[p_itemType];

                if (objFilterCriteriaDictionary.TryGetValue(p_name, out selectedCriteria))
                {
                    return isBooleanFilter(selectedCriteria);
                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "isBoolFilter", exp);
            }
            return false;

        }

        #endregion
        #region private methods
        /// <summary>
        /// Add a filter to the query object
        /// </summary>
        /// <param name="p_Operand1">Column name</param>
        /// <param name="p_Operand2">value to be searched</param>
        /// <param name="p_Operand3">searches will be performed between p_2 and p_3 (in case of Date filter)</param>
        /// <param name="p_Conjuntion">and, or, not</param>
        /// <param name="p_SearchType">type of filter</param>
        private void AddToFiltersList(string p_Operand1, string p_Operand2, string p_Operand3, ISearch.Conjuntions p_Conjuntion, ISearch.SearchType p_SearchType, MessagingItemType p_messagingItemType, FilterType p_filterType)
        {
            try
            {
                // A null or empty value adds nothing, not even the empty containers for the item
                // type.
                if(string.IsNullOrEmpty(p_Operand2)){
                    return;
                }

                // The containers are created lazily, so m_filtersFromUI may still be null until
                // something is added.
                if (m_filtersFromUI == null)
                {
                    m_filtersFromUI = new Dictionary<MessagingItemType, Dictionary<FilterType, ArrayList>>();
                }

                if (!m_filtersFromUI.ContainsKey(p_messagingItemType))
                {
                    m_filtersFromUI.Add(p_messagingItemType, new Dictionary<FilterType, ArrayList>());
                }

                // With an empty field name, the item type's container is created but no filter is
                // added. For example, ("", "x") leaves an empty inner dictionary for that type.
                if (!string.IsNullOrEmpty(p_Operand1))
                {
                    // Only the value is trimmed; the field name and p_Operand3 are passed on
                    // unchanged.
                    ISearch.Filter objFilter = CreateFilterObject(p_Operand1, p_Operand2.Trim(), p_Operand3, p_Conjuntion, p_SearchType);

                    if (!m_filtersFromUI[p_messagingItemType].ContainsKey(p_filterType))
                    {
                        m_filtersFromUI[p_messagingItemType].Add(p_filterType, new ArrayList());
                    }

                    m_filtersFromUI[p_messagingItemType][p_filterType].Add(objFilter);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddToFiltersList", exp);
            }
            finally
            {
                p_Operand1 = null;
                p_Operand2 = null;
                p_Operand3 = null;
            }
        }

        /// <summary>
        /// Copies the five arguments into a new Filter. It never returns null, because the object
        /// is created before the try.
        /// </summary>
        internal ISearch.Filter CreateFilterObject(string p_Operand1, string p_Operand2, string p_Operand3, ISearch.Conjuntions p_Conjuntion, ISearch.SearchType p_Type)
        {
            ISearch.Filter objFilter = new ISearch.Filter();
            try
            {
                objFilter.Operand1 = p_Operand1;
                objFilter.Operand2 = p_Operand2;
                objFilter.Operand3 = p_Operand3;
                objFilter.Conjuntion = p_Conjuntion;
                objFilter.Type = p_Type;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreateFilterObject", exp);
            }

            return objFilter;
        }

        /// <summary>
        /// Replaces m_ReaderFilters with one Equals filter per ID, all joined by Or. A null or
        /// non-string element throws inside the loop, which is logged, and the filters built so far
        /// are kept.
        /// </summary>
        internal void AddReaderFilter(ArrayList ReaderId)
        {
            const string funcName = "AddReaderFilter";
            try
            {
                m_ReaderFilters = new List<ISearch.Filter>();
                ISearch.Filter objFilter;
                foreach (string s in ReaderId)
                {
                    // Reader IDs are matched against the READER_ID field, joined by Or.
                    objFilter = CreateFilterObject(SearchMessage.READER_ID, s.Trim(), null, ISearch.Conjuntions.Or, ISearch.SearchType.Equals);
                    m_ReaderFilters.Add(objFilter);
                    objFilter = null;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, exp);
            }
        }
        #endregion

        #region Folder and Reader Filter Information

        /// <summary>
        /// Rebuilds the folder and reader filter lists from FolderID objects. Reader IDs are
        /// deduplicated, so three folders belonging to one reader give three folder filters and one
        /// reader filter. An element that is not a FolderID is logged and skipped.
        /// </summary>
        internal void AddFolderAndReaderFiltersToFiltersList(List<object> m_folderIdArray)
        {
            List<string> lstReaderIds = null;
            try
            {
                // Both lists are replaced before the null check, so a null argument leaves them
                // empty rather than holding earlier filters.
                m_FolderFilters = new List<ISearch.Filter>();
                lstReaderIds = new List<string>();
                m_ReaderFilters = new List<ISearch.Filter>();

                if (m_folderIdArray == null)
                    return;

                TORTEZA.SysMessagingItems.FolderID objFolderID;
                ISearch.Filter objFilter, objFilter2;
                foreach (object folderID in m_folderIdArray)
                {
                    try
                    {
                        objFolderID = (TORTEZA.SysMessagingItems.FolderID)folderID;
                        // Inner try, so a folder whose ID fails to build still has its reader ID
                        // recorded.
                        try
                        {
                            objFilter = CreateFilterObject(SearchMessage.FOLDER_ID, objFolderID.GetUniqueFolderID().Trim(), null, ISearch.Conjuntions.Or, ISearch.SearchType.Equals);
                            m_FolderFilters.Add(objFilter);
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "AddFolderAndReaderFiltersToFiltersList", exp);
                        }

                        // The ID is recorded before its filter is built. If building fails, later
                        // folders of the same reader do not retry it.
                        if (!lstReaderIds.Contains(objFolderID.m_objMailboxId.m_strReaderID))
                        {
                            lstReaderIds.Add(objFolderID.m_objMailboxId.m_strReaderID);
                            try
                            {
                                objFilter2 = CreateFilterObject(SearchMessage.FOLDER_ID, objFolderID.m_objMailboxId.m_strReaderID.Trim(), null, ISearch.Conjuntions.Or, ISearch.SearchType.Equals);
                                m_ReaderFilters.Add(objFilter2);
                            }
                            catch (Exception exp)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "AddFolderAndReaderFiltersToFiltersList", exp);
                            }
                        }
                    }
                    catch (Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "AddFolderAndReaderFiltersToFiltersList", exp);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddFolderAndReaderFiltersToFiltersList", exp);
            }
        }
        #endregion

        #region toolstrip filter results

        /// <summary>
        /// Adds text filter to the query strubg
        /// </summary>
        /// <param name="p_Operand1">column name</param>
        /// <param name="p_Operand2">search value</param>
        /// <param name="p_strConjuntion">and, or, not</param>
        internal void AddTextFilterToFiltersList(string p_Operand1, string p_Operand2, string p_strConjuntion, MessagingItemType p_itemType, FilterType p_filterType)
        {
            try
            {
                // Maps the conjunction code first; unrecognised codes become And.
                ISearch.Conjuntions enumConjuntion = stringToConjuntion(p_strConjuntion);
                // A null p_Operand2 throws here, which is logged, and nothing is added.
                string strChk = p_Operand2.Trim();
                // Values made only of quote marks are skipped: "\"\"" trims to empty. The
                // untrimmed value is still passed on, so "  \"tax\"  " is stored as "\"tax\"",
                // keeping its quotes.
                if (!string.IsNullOrEmpty(strChk.Trim(new char[] { '"' })))
                {
                    AddToFiltersList(p_Operand1, p_Operand2, null, enumConjuntion, ISearch.SearchType.Equals, p_itemType, p_filterType);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddTextFilterToFiltersList", exp);
            }
        }

        /// <summary>
        /// Add global filter to the search query
        /// </summary>
        /// <param name="p_messagingItemType"></param>
        internal void AddGolobalFilter(MessagingItemType p_messagingItemType)
        {
            // Replaces this item type's Global list with one Equals filter per non-date field, all
            // holding the same trimmed value joined by And.
            try
            {
                //As we are displaying the attachments within each mail, we need to add textbox filters only
                ISearch.Conjuntions enumConjuntion = ISearch.Conjuntions.And;
                // A null global filter throws here; the exception is logged and no Global list is
                // created.
                string strValue = m_globalFilter.Trim();

                if (!string.IsNullOrEmpty(strValue))
                {
                    // Values made only of quote marks, and item types without loaded definitions,
                    // are skipped and leave any earlier Global list untouched.
                    if (!string.IsNullOrEmpty(strValue.Trim(new char[] { '"' })) && m_FilterCriteriaMainDictionary.ContainsKey(p_messagingItemType))
                    {
                        if (m_filtersFromUI == null)
                        {
                            m_filtersFromUI = new Dictionary<MessagingItemType, Dictionary<FilterType, ArrayList>>();
                        }

                        if (!m_filtersFromUI.ContainsKey(p_messagingItemType))
                        {
                            m_filtersFromUI[p_messagingItemType] = new Dictionary<FilterType, ArrayList>();
                        }

                        // The previous Global list is discarded, so repeated calls replace the
                        // filters rather than accumulate them.
                        if (m_filtersFromUI[p_messagingItemType].ContainsKey(FilterType.Global))
                        {
                            m_filtersFromUI[p_messagingItemType].Remove(FilterType.Global);
                        }

                        // The empty list is added even when the concatenated-field flag is set, so
                        // in that mode the Global key exists with no filters.
                        m_filtersFromUI[p_messagingItemType].Add(FilterType.Global, new ArrayList());

                        // Setting a global search should search in all fields.
                        if (!MessageClass.PerformGlobalSearchOnSingleConcatenatedField)
                        {
                            // With fields Subject, Body and Received (Date), this loop adds
                            // Subject=value and Body=value, each with an empty Operand3, and skips
                            // Received.
                            string strKey;
                            ISearch.Filter objGlobalFilter;
                            // A null inner dictionary throws here and is caught by the outer
                            // catch, leaving the Global list empty.
                            foreach (FilterCriteria objFilterCriteria in m_FilterCriteriaMainDictionary[p_messagingItemType].Values)
                            {
                                try
                                {
                                    strKey = objFilterCriteria.Name;

                                    if (!isDateFilter(objFilterCriteria))
                                    {
                                        objGlobalFilter = CreateFilterObject(strKey, strValue, "", enumConjuntion, ISearch.SearchType.Equals);
                                        m_filtersFromUI[p_messagingItemType][FilterType.Global].Add(objGlobalFilter);
                                    }
                                }
                                catch (Exception exp)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "AddGolobalFilter: apply filter to all criteria", exp);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddGolobalFilter", exp);
            }
        }

        /// <summary>
        /// Returns a list holding at most one Or filter on the ATTACHMENT field. The list is empty
        /// when the global filter is empty, made only of quote marks, or null.
        /// </summary>
        internal ArrayList GetAttachmentFilters()
        {
            ArrayList lstFilters = null;
            string strChk = null;
            try
            {
                lstFilters = new ArrayList();
                strChk = m_globalFilter.Trim();
                if (!string.IsNullOrEmpty(strChk))
                {
                    if (!string.IsNullOrEmpty(strChk.Trim(new char[] { '"' })))
                    {
                        ISearch.Filter attachmentFilter = CreateFilterObject(SearchMessage.ATTACHMENT, m_globalFilter.Trim(), null, ISearch.Conjuntions.Or, ISearch.SearchType.Equals);
                        lstFilters.Add(attachmentFilter);
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAttachmentFilters", exp);
            }
            finally
            {
                strChk = null;
            }

            return lstFilters;
        }

        /// <summary>
        /// Returns a list holding at most one filter on the ITEMTYPE field with the Not
        /// conjunction. Item types other than MAIL and CONTACTITEM give an empty list.
        /// </summary>
        internal ArrayList GetItemTypeFilter(MessagingItemType p_itemType)
        {
            ArrayList lstFilters = null;
            string strChk = null;
            try
            {
                lstFilters = new ArrayList();
                strChk = Map_ISearchItemTypeToMessagingItemType(p_itemType);

                if (!string.IsNullOrEmpty(strChk))
                {

                    ISearch.Filter objItemTypeFilter = CreateFilterObject(SearchMessage.ITEMTYPE, strChk, null, ISearch.Conjuntions.Not, ISearch.SearchType.Equals);
                    lstFilters.Add(objItemTypeFilter);

                }

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetItemTypeFilter", exp);
            }
            finally
            {
                strChk = null;
            }

            return lstFilters;
        }


        /// <summary>
        /// Maps MAIL and CONTACTITEM to the names of ISearch.ItemType MAIL and CONTACT. Any other
        /// type gives string.Empty, which GetItemTypeFilter treats as no filter.
        /// </summary>
        private string Map_ISearchItemTypeToMessagingItemType(MessagingItemType p_itemType)
        {
            string itemType = null;
            try
            {
                switch (p_itemType)
                {
                    case MessagingItemType.CONTACTITEM:
                        itemType = ISearch.ItemType.CONTACT.ToString();
                        break;
                    case MessagingItemType.MAIL:
                        itemType = ISearch.ItemType.MAIL.ToString();
                        break;
                    default:
                        itemType = string.Empty;
                        break;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "Map_ISearchItemTypeToMessagingItemType", exp);
            }

            return itemType;
        }


        /// <summary>
        /// String to conjuntion
        /// </summary>
        /// <param name="p_strConjuntion"></param>
        /// <returns></returns>
        private ISearch.Conjuntions stringToConjuntion(string p_strConjuntion)
        {
            // Maps "0", "1" and "2" to And, Or and Not. Any other string, including null, falls to
            // the default of And.
            const string funcName = "stringToConjuntion";
            ISearch.Conjuntions _conjunct = ISearch.Conjuntions.And;
            try
            {
                switch (p_strConjuntion)
                {
                    case "0":
                        _conjunct = ISearch.Conjuntions.And;
                        break;
                    case "1":
                        _conjunct = ISearch.Conjuntions.Or;
                        break;
                    case "2":
                        _conjunct = ISearch.Conjuntions.Not;
                        break;
                    default:
                        _conjunct = ISearch.Conjuntions.And;
                        break;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, exp);
            }
            return _conjunct;
        }

        /// <summary>
        /// Date filters are always filed under FilterType.None, not a kind chosen by the caller. An
        /// empty start value adds nothing, because AddToFiltersList returns early.
        /// </summary>
        internal void AddDateFilterToFiltersList(string p_Operand1, string p_Operand2, string p_Operand3, string p_strConjuntion, MessagingItemType p_itemType)
        {
            ISearch.Conjuntions _conjunct = stringToConjuntion(p_strConjuntion);
            AddToFiltersList(p_Operand1, p_Operand2, p_Operand3, _conjunct, ISearch.SearchType.Date, p_itemType, FilterType.None);
        }

        #endregion
    }

}

// The search panel (full-text search over the case): the members the main window uses; the search UI itself is the search issue's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PrinoVex.ISearch;
using SelriVel.Tools.SearchUI.Classes;
using SelriVel.UI.MailPreview;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using SYSLocalLibrary;
using TORTEZA.MailExaminerCommon;

namespace SelriVel.Tools.SearchUI
{
    public class SearchUserControl : UserControl
    {
        public enum SearchType { SIMPLE, ADVANCED, PREDEFINED }

        public enum Conjunction { AND, OR, NOT }

        /// <summary>What the panel is built with.</summary>
        public class SearchUserControlParams
        {
            public string IndexingFields_XML_FileName;
            public string GridViewHeaders_XML_FileName;
            public string AppStoragePath;
            public string searchResultsArchivePath;
            public ClassResourceManager LocalLibrary;
            public string SelectedLang;
            public bool ShowContacts;
            public bool ShowFilterControl;
            public SearchUserControlDisplayOptions DispalyOptions;
            public bool ShowStemSearch;
            public bool ShowWildCardSearch;
            public bool ShowFuzzySearch;
            public bool ShowIsPrevilage;
            public bool PerformGlobalSearchOnSingleConcatenatedField;
            public bool ShowUniqueResults;
        }

        public class SearchIn
        {
            public bool Mails;
            public bool Attachments;
            public bool Contacts;
        }

        public class FieldDetails
        {
            public string FieldName;
            public string SearchString;
            public string RegexTemplate;
            public string Category;
            public string SubCategory;
            public Conjunction objConjunction;
        }

        /// <summary>One search as the user set it up (for the case log).</summary>
        public class SearchDetails
        {
            public SearchIn objSearchIn = new SearchIn();
            public Dictionary<string, FieldDetails> objDictFilterDetails = new Dictionary<string, FieldDetails>();
            public SearchType objSearchType;
        }

        public delegate void StartSearchEventHandler(SearchParams p_Params, out SearchReturnTypeParams objSearchReturnTypeParam);
        public delegate void requestResultObjectEventHandler(object p_itemID, out object objResult);
        public delegate void GetFolderIDs(out List<object> p_folderIdArray);
        public delegate void GetReaderIDs(out List<string> p_ReaderIdArray);
        public delegate void SelectFolders(List<string> p_folderIdArray);
        public delegate void SearchProcessStarted();
        public delegate void SearchProcessCompleted();
        public delegate void ShowProcessing();
        public delegate void HideProcessing();
        public delegate void StopSearchEngine();
        public delegate void SearchProcessKeywordStart(string Keyword);
        public delegate void SearchProcessKeywordComplete();
        public delegate void KeywordCSVNameAndList(string p_CSVFileName, string p_KeywordList);
        public delegate List<PrinoVex.ISearch.ISearch.Result> OnGetSearchResultsDelegate(GetResultsParams objParams);
        public delegate void ResetSearchDelegate();
        public delegate void AddLog(SearchDetails objSearchDetails);
        public delegate List<string> GetFieldsToSearchIn(RegularExpressionDetails p_ExpressionDetails);
        public delegate string GetOriginalFieldName(string FieldName);
        public delegate RegularExpressionTemplate GetRegexTemplateObject(string RegexTemplate);
        public delegate object GetProperFieldName(object p_FieldName, object SelectedTemplate);
        public delegate string GetHighlightedToken(string Body, PrinoVex.ISearch.ISearch.MessagingItemType ItemType);

        public event StartSearchEventHandler OnSearchClick;
        public event requestResultObjectEventHandler OnResultRequest;
        public event GetFolderIDs OnGetFolderID;
        public event GetReaderIDs OnGetReaderID;
        public event SelectFolders OnSelectFolders;
        public event SearchProcessStarted OnSearchStarted;
        public event SearchProcessCompleted OnSearchCompleted;
        public event ShowProcessing OnShowProcessing;
        public event HideProcessing OnHideProcessing;
        public event StopSearchEngine OnStopSearchEngine;
        public event SearchProcessKeywordStart OnProcessKeywordStart;
        public event SearchProcessKeywordComplete OnProcessKeywordComplete;
        public event KeywordCSVNameAndList KeywordCSVNameAndKeywordList;
        public event OnGetSearchResultsDelegate OnGetSearchResults;
        public event ResetSearchDelegate OnResetSearch;
        public event AddLog AddLogEvent;
        public event GetFieldsToSearchIn GetFieldsToSearchInEvent;
        public event GetOriginalFieldName GetOriginalFieldNameEvent;
        public event GetRegexTemplateObject GetRegexTemplateObjectEvent;
        public event GetProperFieldName GetProperFieldNameEvent;
        public event GetHighlightedToken OnGetHighlightedTokenEvent;

        public string AppStoragePath;
        public string SaveSearchResultsStoragePath;
        public string PreviewFolderPath;
        public string AttachmentIconPathXML;
        public string Image_NoPreviewAvailableFilePath;
        public string ProductName;
        public Dictionary<string, Image> ColumnNamesAndTheirHeaderImages;
        public ContextMenuStrip GridViewContextMenu;
        public SysPreviewTabControl.TabsVisibilityDetails MailTabs;
        public SysPreviewTabControl.TabsVisibilityDetails AttachmentTabs;
        public bool ShowAdvanceSearch;
        public bool ShowPreDefinedSearch;
        public bool ShowProximitySearch;

        private readonly SearchUserControlParams m_objParams;
        private readonly Label m_lblCaption;
        private readonly DataGridView m_dgvResults;

        public SearchUserControl(SearchUserControlParams p_objParams)
        {
            m_objParams = p_objParams;
            if (p_objParams != null)
            {
                AppStoragePath = p_objParams.AppStoragePath;
            }
            m_lblCaption = new Label { Dock = DockStyle.Top, Height = 24 };
            m_dgvResults = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            Controls.Add(m_dgvResults);
            Controls.Add(m_lblCaption);
        }

        public void SetSearchControlCaption(string p_strCaption)
        {
            m_lblCaption.Text = p_strCaption;
        }

        public void initLocalizationStrings(string p_strLanguage, bool p_blApply)
        {
            if (m_objParams != null)
            {
                m_objParams.SelectedLang = p_strLanguage;
            }
        }

        /// <summary>The ids of the ticked result rows.</summary>
        public ArrayList GetSelectedItems()
        {
            ArrayList arrItems = new ArrayList();
            foreach (DataGridViewRow row in m_dgvResults.SelectedRows)
            {
                if (row.Tag != null) arrItems.Add(row.Tag);
            }
            return arrItems;
        }

        /// <summary>The id of the result row under the cursor.</summary>
        public ArrayList GetCurrentSelectedItem()
        {
            ArrayList arrItems = new ArrayList();
            if (m_dgvResults.CurrentRow != null && m_dgvResults.CurrentRow.Tag != null)
            {
                arrItems.Add(m_dgvResults.CurrentRow.Tag);
            }
            return arrItems;
        }

        public object GetCellValue(object p_ItemId, string p_ColumnName)
        {
            DataGridViewRow row = FindRow(p_ItemId);
            return (row != null && m_dgvResults.Columns.Contains(p_ColumnName)) ? row.Cells[p_ColumnName].Value : null;
        }

        public void SetCellValue(object p_ItemId, string p_ColumnName, object p_Value)
        {
            DataGridViewRow row = FindRow(p_ItemId);
            if (row != null && m_dgvResults.Columns.Contains(p_ColumnName)) row.Cells[p_ColumnName].Value = p_Value;
        }

        public bool CheckIfSearchResultsArePresent()
        {
            return m_dgvResults.Rows.Count > 0;
        }

        /// <summary>Clears the results; with p_blStopEngine the search engine is told to stop.</summary>
        public void CloseSearch(bool p_blStopEngine)
        {
            m_dgvResults.Rows.Clear();
            if (p_blStopEngine && OnStopSearchEngine != null) OnStopSearchEngine();
        }

        public void ResetValues()
        {
            m_dgvResults.Rows.Clear();
            if (OnResetSearch != null) OnResetSearch();
        }

        /// <summary>The file the saved search results are kept in (under the save path).</summary>
        public string GetSavedSearchResultStoreName()
        {
            return System.IO.Path.Combine(SaveSearchResultsStoragePath ?? AppStoragePath ?? string.Empty, "SearchResults.dat");
        }

        public void EnableAddKeyword(bool p_bVal)
        {
        }

        public void ProcessKeyWordSearchResult(string Keyword, string Path)
        {
        }

        public void LoadKeywordResults(string Keyword, string Path)
        {
        }

        private DataGridViewRow FindRow(object p_ItemId)
        {
            foreach (DataGridViewRow row in m_dgvResults.Rows)
            {
                if (row.Tag != null && row.Tag.Equals(p_ItemId)) return row;
            }
            return null;
        }
    }
}

namespace SelriVel.Tools.SearchUI.Classes
{
    /// <summary>A field search with a regular-expression template (starts with, ends with…).</summary>
    public class RegularExpressionDetails
    {
    }
}

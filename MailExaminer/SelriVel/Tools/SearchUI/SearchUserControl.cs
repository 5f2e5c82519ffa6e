// The search panel (full-text search over the case): searches through the window's events, lists the hits and previews one with the searched words highlighted.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using PrinoVex.ISearch;
using SelriVel.Tools.SearchUI.Classes;
using SelriVel.UI.MailPreview;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using SYSLocalLibrary;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;

namespace SelriVel.Tools.SearchUI
{
    /// <summary>
    /// Searches run on m_bwSearch, a background worker, and their hits come back to the UI thread
    /// in m_bwSearch_RunWorkerCompleted, which alone fills the grid. The IDs of chosen rows are
    /// copied under a lock so other threads can read them.
    /// </summary>
    public class SearchUserControl : UserControl
    {
        public enum SearchType { SIMPLE, ADVANCED, PREDEFINED }

        /// <summary>
        /// Conjunction is stored only in the logged FieldDetails; the engine filters built in
        /// NewFilter use the engine's own conjunction values.
        /// </summary>
        public enum Conjunction { AND, OR, NOT }

        /// <summary>What the panel is built with.</summary>
        public class SearchUserControlParams
        {
            /// <summary>
            /// The path of an encrypted XML file, which GetMailFields decrypts and parses to find
            /// the searched mail fields.
            /// </summary>
            public string IndexingFields_XML_FileName;
            public string GridViewHeaders_XML_FileName;
            public string AppStoragePath;
            public string searchResultsArchivePath;
            public ClassResourceManager LocalLibrary;
            /// <summary>
            /// Overwritten by every initLocalizationStrings call; GetText reads it on each lookup.
            /// </summary>
            public string SelectedLang;
            public bool ShowContacts;
            public bool ShowFilterControl;
            /// <summary>
            /// When this is null, the constructor uses default options, which decide whether the
            /// close and remove-duplicates controls are shown.
            /// </summary>
            public SearchUserControlDisplayOptions DispalyOptions;
            public bool ShowStemSearch;
            public bool ShowWildCardSearch;
            public bool ShowFuzzySearch;
            public bool ShowIsPrevilage;
            /// <summary>
            /// When true, a mail search uses one filter on the concatenated field instead of one
            /// filter per analyzed field.
            /// </summary>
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
            /// <summary>
            /// Keyed by field name, so each field has at most one entry. A simple search stores
            /// only the concatenated field.
            /// </summary>
            public Dictionary<string, FieldDetails> objDictFilterDetails = new Dictionary<string, FieldDetails>();
            public SearchType objSearchType;
        }

        /// <summary>
        /// The out parameter lets a handler return its results directly. m_bwSearch_DoWork uses
        /// them only when OnGetSearchResults gives nothing.
        /// </summary>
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

        /// <summary>
        /// OnSearchClick, OnGetSearchResults, and OnResultRequest when called from AddHits, are
        /// raised on the worker thread. OnResultRequest is also raised on the UI thread by
        /// ShowPreview, so its handler must cope with both threads.
        /// </summary>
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

        /// <summary>
        /// Copied from the parameters in the constructor. GetSavedSearchResultStoreName falls back
        /// to it when no save path is set.
        /// </summary>
        public string AppStoragePath;
        public string SaveSearchResultsStoragePath;
        public string PreviewFolderPath;
        public string AttachmentIconPathXML;
        public string Image_NoPreviewAvailableFilePath;
        public string ProductName;
        /// <summary>
        /// Only the COL_PRIVILEGE entry is read. If it is present, its image is placed in
        /// privileged mail rows and the privilege column is made visible.
        /// </summary>
        public Dictionary<string, Image> ColumnNamesAndTheirHeaderImages;
        /// <summary>
        /// Shown at the cursor when a result row is right-clicked.
        /// </summary>
        public ContextMenuStrip GridViewContextMenu;
        public SysPreviewTabControl.TabsVisibilityDetails MailTabs;
        public SysPreviewTabControl.TabsVisibilityDetails AttachmentTabs;
        public bool ShowAdvanceSearch;
        public bool ShowPreDefinedSearch;
        public bool ShowProximitySearch;

        #region Private

        /// <summary>Grid columns; Subject and FileName keep the names the window asks GetCellValue for.</summary>
        private const string COL_SELECT = "Select";
        private const string COL_TYPE = "ItemType";
        private const string COL_SUBJECT = "Subject";
        private const string COL_FROM = "MailFrom";
        private const string COL_TO = "Recipient";
        private const string COL_SENT = "Sent";
        private const string COL_NAME = "FileName";
        private const string COL_PRIVILEGE = "IsMarkAsPrivilage";

        /// <summary>Index fields: the concatenated field, an attachment's text, the reader and folder of an item.</summary>
        private const string FIELD_ALL = "All";
        private const string FIELD_ATTACHMENT = "ATTACHMENT";
        private const string FIELD_READER = "m_strReaderID";
        private const string FIELD_FOLDER = "m_strFolderID";

        /// <summary>One hit as listed: its ID object and what the row shows.</summary>
        private class Hit
        {
            public object ID;
            public ISearch.MessagingItemType ItemType;
            public string Subject;
            public string From;
            public string To;
            public string Sent;
            public string FileName;
            public bool IsPrivilege;
        }

        /// <summary>
        /// A job is either a typed search, with Params filled and Details set for the log, or a
        /// keyword file to read, with KeywordFile set and Params empty. DoWork handles both kinds.
        /// </summary>
        private class SearchJob
        {
            public List<SearchParams> Params = new List<SearchParams>();
            public SearchDetails Details;
            public KeywordSearchResultsFile KeywordFile;
        }

        private class KeywordSearchResultsFile
        {
            public string Keyword;
            public string Path;
        }

        private readonly SearchUserControlParams m_objParams;
        private readonly Label m_lblCaption;
        private readonly Label m_lblSearch;
        private readonly TextBox m_txtSearch;
        private readonly Button m_btnSearch;
        private readonly Button m_btnStop;
        private readonly Button m_btnClose;
        private readonly CheckBox m_chkMails;
        private readonly CheckBox m_chkAttachments;
        private readonly CheckBox m_chkRemoveDuplicates;
        private readonly Label m_lblStatus;
        private readonly DataGridView m_dgvResults;
        private readonly MailControl m_objPreview;
        /// <summary>
        /// Only one job runs at a time: the search click and the keyword load both return while the
        /// worker is busy.
        /// </summary>
        private readonly BackgroundWorker m_bwSearch;
        /// <summary>
        /// Guards m_arrSelected and m_objCurrent, which are written on the UI thread and may be
        /// read from other threads.
        /// </summary>
        private readonly object m_objSelectionLock = new object();
        /// <summary>The IDs of the chosen rows, kept on the UI thread for readers on other threads (export).</summary>
        private ArrayList m_arrSelected = new ArrayList();
        /// <summary>
        /// The Tag of the grid's current row, which GetCurrentSelectedItem returns.
        /// </summary>
        private object m_objCurrent;
        /// <summary>
        /// Volatile because the UI thread sets it while the worker polls it between engine calls
        /// and between hits. It cannot interrupt an engine call that is already running.
        /// </summary>
        private volatile bool m_bStop;
        /// <summary>
        /// Filled on the first read of the indexing file and reused afterwards; it is never
        /// reloaded.
        /// </summary>
        private List<string> m_lstMailFields;
        /// <summary>
        /// The job started last. Its Details are logged when it completes.
        /// </summary>
        private SearchJob m_objLastJob;
        /// <summary>
        /// The ID now previewed. It is compared by reference, so the same row Tag does not reload
        /// the preview.
        /// </summary>
        private object m_objPreviewed;

        #endregion

        public SearchUserControl(SearchUserControlParams p_objParams)
        {
            m_objParams = p_objParams;
            if (p_objParams != null)
            {
                AppStoragePath = p_objParams.AppStoragePath;
            }
            // Missing parameters or display options fall back to a default options object, so the
            // Visible settings below never read through null.
            SearchUserControlDisplayOptions objOptions = (p_objParams != null ? p_objParams.DispalyOptions : null) ?? new SearchUserControlDisplayOptions();

            m_lblCaption = new Label { Dock = DockStyle.Top, Height = 22, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft };
            m_lblSearch = new Label { AutoSize = true, Margin = new Padding(3, 7, 3, 3) };
            m_txtSearch = new TextBox { Name = "txtSearch", Width = 260 };
            m_btnSearch = new Button { Name = "btnSearch", AutoSize = true };
            // Stop is enabled only while a job runs. StartJob and m_bwSearch_RunWorkerCompleted
            // toggle the Search and Stop buttons in opposite directions.
            m_btnStop = new Button { Name = "btnStop", AutoSize = true, Enabled = false };
            m_btnClose = new Button { Name = "btnClose", AutoSize = true, Visible = objOptions.btnCloseSearchResult };
            m_chkMails = new CheckBox { Name = "chkMails", AutoSize = true, Checked = true, Margin = new Padding(10, 6, 3, 3) };
            m_chkAttachments = new CheckBox { Name = "chkAttachments", AutoSize = true, Checked = true, Margin = new Padding(3, 6, 3, 3) };
            m_chkRemoveDuplicates = new CheckBox { Name = "chkRemoveDuplicates", AutoSize = true, Margin = new Padding(3, 6, 3, 3), Visible = objOptions.btnRemoveDuplicates };
            FlowLayoutPanel pnlSearch = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 32, WrapContents = false };
            pnlSearch.Controls.AddRange(new Control[] { m_lblSearch, m_txtSearch, m_btnSearch, m_btnStop, m_btnClose, m_chkMails, m_chkAttachments, m_chkRemoveDuplicates });
            m_lblStatus = new Label { Name = "lblStatus", Dock = DockStyle.Top, Height = 20, TextAlign = ContentAlignment.MiddleLeft };

            m_dgvResults = new DataGridView
            {
                Name = "dgvResults", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            // Columns are added in the order in which CreateCells fills them in
            // m_bwSearch_RunWorkerCompleted. Reordering these lines would put values under the
            // wrong headers.
            m_dgvResults.Columns.Add(new DataGridViewCheckBoxColumn { Name = COL_SELECT, HeaderText = "", FillWeight = 10 });
            // Hidden until a search finds a privilege image in ColumnNamesAndTheirHeaderImages.
            m_dgvResults.Columns.Add(new DataGridViewImageColumn { Name = COL_PRIVILEGE, HeaderText = "", FillWeight = 10, Visible = false, ImageLayout = DataGridViewImageCellLayout.Zoom });
            m_dgvResults.Columns.Add(COL_TYPE, "");
            m_dgvResults.Columns.Add(COL_SUBJECT, "");
            m_dgvResults.Columns.Add(COL_FROM, "");
            m_dgvResults.Columns.Add(COL_TO, "");
            m_dgvResults.Columns.Add(COL_SENT, "");
            m_dgvResults.Columns.Add(COL_NAME, "");
            // Only the tick column is editable; every other cell is display only.
            foreach (DataGridViewColumn objColumn in m_dgvResults.Columns)
            {
                objColumn.ReadOnly = objColumn.Name != COL_SELECT;
            }
            m_dgvResults.Columns[COL_TYPE].FillWeight = 25;

            m_objPreview = new MailControl { Dock = DockStyle.Fill };
            SplitContainer objSplit = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            objSplit.Panel1.Controls.Add(m_dgvResults);
            objSplit.Panel2.Controls.Add(m_objPreview);

            // Docking lays out the last added control first. The caption takes the top, the search
            // bar goes below it, then the status line, and the split container fills the rest.
            Controls.Add(objSplit);
            Controls.Add(m_lblStatus);
            Controls.Add(pnlSearch);
            Controls.Add(m_lblCaption);

            // Stopping uses m_bStop rather than CancelAsync, so e.Cancelled is never set.
            // m_bwSearch_RunWorkerCompleted therefore always receives either a result or an error.
            m_bwSearch = new BackgroundWorker { WorkerSupportsCancellation = true };
            m_bwSearch.DoWork += m_bwSearch_DoWork;
            m_bwSearch.RunWorkerCompleted += m_bwSearch_RunWorkerCompleted;
            m_btnSearch.Click += m_btnSearch_Click;
            m_btnStop.Click += m_btnStop_Click;
            m_btnClose.Click += m_btnClose_Click;
            m_txtSearch.KeyDown += m_txtSearch_KeyDown;
            // Committing a dirty cell at once makes a tick raise CellValueChanged straight away,
            // which refreshes the chosen IDs.
            m_dgvResults.CurrentCellDirtyStateChanged += m_dgvResults_CurrentCellDirtyStateChanged;
            m_dgvResults.CellValueChanged += m_dgvResults_CellValueChanged;
            // Mono ticks a box without marking the cell dirty, so the tick is committed on the click itself.
            m_dgvResults.CellContentClick += delegate { m_dgvResults.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            m_dgvResults.SelectionChanged += m_dgvResults_SelectionChanged;
            m_dgvResults.CellMouseDown += m_dgvResults_CellMouseDown;

            // Stores the language and applies the texts. When the parameters object is null,
            // GetText always returns the English defaults.
            initLocalizationStrings(p_objParams != null ? p_objParams.SelectedLang : null, true);
        }

        #region Public members

        public void SetSearchControlCaption(string p_strCaption)
        {
            m_lblCaption.Text = p_strCaption;
        }

        public void initLocalizationStrings(string p_strLanguage, bool p_blApply)
        {
            // The language is recorded even when p_blApply is false; the visible texts then keep
            // their old values until a later call applies them.
            if (m_objParams != null)
            {
                m_objParams.SelectedLang = p_strLanguage;
            }
            if (!p_blApply)
            {
                return;
            }
            m_lblSearch.Text = GetText("SEARCHUSERCONTROL_LABEL_SEARCH", "Search for:");
            m_btnSearch.Text = GetText("SEARCHUSERCONTROL_TOOLSTRIPBUTTON_SEARCH", "Search");
            m_btnStop.Text = GetText("SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_STOPSEARCH", "Stop");
            m_btnClose.Text = GetText("SEARCHUSERCONTROL_TOOLSTRIPMENUITEM_CLOSESEARCHRESULT", "Close results");
            m_chkMails.Text = GetText("SEARCHUSERCONTROL_LABEL_MAILS", "Mails");
            m_chkAttachments.Text = GetText("SEARCHUSERCONTROL_LABEL_ATTACHMENTS", "Attachments");
            // This label and the column headers are not looked up in the string table and stay
            // English in every language.
            m_chkRemoveDuplicates.Text = "Remove duplicates";
            m_dgvResults.Columns[COL_TYPE].HeaderText = "Type";
            m_dgvResults.Columns[COL_SUBJECT].HeaderText = "Subject";
            m_dgvResults.Columns[COL_FROM].HeaderText = "From";
            m_dgvResults.Columns[COL_TO].HeaderText = "To";
            m_dgvResults.Columns[COL_SENT].HeaderText = "Sent";
            m_dgvResults.Columns[COL_NAME].HeaderText = "Attachment";
        }

        /// <summary>
        /// The IDs (MailID / AttachmentID) of the ticked rows, else of the selected rows. Safe to
        /// call from any thread: the window reads it on a pool thread while its UI thread waits.
        /// </summary>
        public ArrayList GetSelectedItems()
        {
            lock (m_objSelectionLock)
            {
                // A copy is returned, so the caller can change or keep the list without touching
                // the panel's own list.
                return new ArrayList(m_arrSelected);
            }
        }

        /// <summary>The ID of the result row under the cursor.</summary>
        public ArrayList GetCurrentSelectedItem()
        {
            // The result is empty, not null, when no row is current.
            ArrayList arrItems = new ArrayList();
            lock (m_objSelectionLock)
            {
                if (m_objCurrent != null)
                {
                    arrItems.Add(m_objCurrent);
                }
            }
            return arrItems;
        }

        public object GetCellValue(object p_ItemId, string p_ColumnName)
        {
            // The row is found by the item's unique ID string, so an ID object equal in value to a
            // row's Tag matches even when it is a different instance. An unknown ID or column
            // gives null.
            DataGridViewRow row = FindRow(p_ItemId);
            return (row != null && m_dgvResults.Columns.Contains(p_ColumnName)) ? row.Cells[p_ColumnName].Value : null;
        }

        public void SetCellValue(object p_ItemId, string p_ColumnName, object p_Value)
        {
            // Grid cells may only be changed on the UI thread. Invoke blocks the caller until the
            // change is done.
            if (InvokeRequired)
            {
                Invoke(new Action<object, string, object>(SetCellValue), p_ItemId, p_ColumnName, p_Value);
                return;
            }
            DataGridViewRow row = FindRow(p_ItemId);
            if (row == null || !m_dgvResults.Columns.Contains(p_ColumnName))
            {
                return;
            }
            // Image cells get the picture the bytes hold.
            if (p_Value is byte[] && m_dgvResults.Columns[p_ColumnName] is DataGridViewImageColumn)
            {
                // For example, a byte array sent for COL_PRIVILEGE is decoded into an Image before
                // it is stored. Other columns store the value as given.
                p_Value = Image.FromStream(new MemoryStream((byte[])p_Value));
            }
            row.Cells[p_ColumnName].Value = p_Value;
        }

        public bool CheckIfSearchResultsArePresent()
        {
            // Also true when a stopped search listed the hits it had gathered so far.
            return m_dgvResults.Rows.Count > 0;
        }

        /// <summary>Clears the results; with p_blStopEngine the search engine is told to stop.</summary>
        public void CloseSearch(bool p_blStopEngine)
        {
            if (p_blStopEngine)
            {
                // Sets the stop flag and tells the engine before the rows are cleared.
                StopSearch();
            }
            ClearResults();
            m_lblStatus.Text = string.Empty;
        }

        public void ResetValues()
        {
            // Unlike CloseSearch, this also clears the typed text and tells the host through
            // OnResetSearch. It does not stop a running job.
            ClearResults();
            m_txtSearch.Text = string.Empty;
            m_lblStatus.Text = string.Empty;
            if (OnResetSearch != null) OnResetSearch();
        }

        /// <summary>The file the saved search results are kept in (under the save path).</summary>
        public string GetSavedSearchResultStoreName()
        {
            // Uses the save path, else the app path, else a bare file name. For example, a save
            // path of Results gives Results\SearchResults.dat.
            return Path.Combine(SaveSearchResultsStoragePath ?? AppStoragePath ?? string.Empty, "SearchResults.dat");
        }

        public void EnableAddKeyword(bool p_bVal)
        {
        }

        /// <summary>A keyword search has finished: lists its hits.</summary>
        public void ProcessKeyWordSearchResult(string Keyword, string Path)
        {
            // Keyword results may arrive from the host on another thread; LoadKeywordResults moves
            // the work to the UI thread.
            LoadKeywordResults(Keyword, Path);
        }

        /// <summary>Lists the hits of a keyword search saved at Path (a KeywordSearchResult).</summary>
        public void LoadKeywordResults(string Keyword, string Path)
        {
            if (InvokeRequired)
            {
                // Invoke blocks the calling thread until the load has been started on the UI
                // thread.
                Invoke(new Action<string, string>(LoadKeywordResults), Keyword, Path);
                return;
            }
            // A keyword result that arrives while a job runs is dropped, not queued. An empty path
            // is ignored.
            if (m_bwSearch.IsBusy || string.IsNullOrEmpty(Path))
            {
                return;
            }
            // The job has no Details, so nothing is logged when it finishes.
            SearchJob objJob = new SearchJob();
            objJob.KeywordFile = new KeywordSearchResultsFile { Keyword = Keyword, Path = Path };
            // Putting the keyword in the box also means a later Search click re-runs it as typed
            // text.
            m_txtSearch.Text = Keyword;
            StartJob(objJob);
        }

        #endregion

        #region Searching

        private void m_txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // SuppressKeyPress keeps the Enter key from reaching the single-line TextBox,
                // which would otherwise beep.
                e.SuppressKeyPress = true;
                m_btnSearch.PerformClick();
            }
        }

        private void m_btnSearch_Click(object sender, EventArgs e)
        {
            // Ignored while a job runs, so repeated Enter presses cannot queue searches.
            if (m_bwSearch.IsBusy)
            {
                return;
            }
            string strText = m_txtSearch.Text.Trim();
            // As the search manager does: a text without a letter or digit (empty, blanks, only
            // quotes or signs) is no search.
            if (!Regex.IsMatch(strText, @"\w"))
            {
                m_lblStatus.Text = "Enter a word to search for.";
                m_txtSearch.Focus();
                return;
            }
            // When both kinds are unticked, mails are ticked, so at least one SearchParams is
            // built.
            if (!m_chkMails.Checked && !m_chkAttachments.Checked)
            {
                m_chkMails.Checked = true;
            }

            // Details describe the search for the log; the Params added below are what actually
            // runs.
            SearchJob objJob = new SearchJob();
            objJob.Details = new SearchDetails();
            objJob.Details.objSearchType = SearchType.SIMPLE;
            objJob.Details.objSearchIn.Mails = m_chkMails.Checked;
            objJob.Details.objSearchIn.Attachments = m_chkAttachments.Checked;
            objJob.Details.objDictFilterDetails[FIELD_ALL] = new FieldDetails { FieldName = FIELD_ALL, SearchString = strText, objConjunction = Conjunction.AND };

            // The files open in the window (and any folders it names) limit the search. The folders
            // are asked for first: that request notes the sources ticked in the window's tree, which
            // the reader request then hands on.
            List<string> lstReaderIds = null;
            List<object> lstFolderIds = null;
            // Without handlers the lists stay null, and no reader or folder filters are added.
            if (OnGetFolderID != null) OnGetFolderID(out lstFolderIds);
            if (OnGetReaderID != null) OnGetReaderID(out lstReaderIds);
            // One SearchParams is built for each ticked kind. DoWork runs them in this order,
            // mails first.
            if (m_chkMails.Checked)
            {
                objJob.Params.Add(CreateSearchParams(strText, ISearch.MessagingItemType.MAIL, lstReaderIds, lstFolderIds));
            }
            if (m_chkAttachments.Checked)
            {
                objJob.Params.Add(CreateSearchParams(strText, ISearch.MessagingItemType.ATTACHMENT, lstReaderIds, lstFolderIds));
            }
            StartJob(objJob);
        }

        private void StartJob(SearchJob p_objJob)
        {
            // The order matters: results are cleared and m_bStop is reset before the worker
            // starts, so a stop left over from the previous job cannot end this one.
            ClearResults();
            m_bStop = false;
            m_objLastJob = p_objJob;
            m_btnSearch.Enabled = false;
            m_btnStop.Enabled = true;
            m_lblStatus.Text = GetText("SEARCHUSERCONTROL_LABEL_LOADING", "Searching...");
            if (OnSearchStarted != null) OnSearchStarted();
            if (OnShowProcessing != null) OnShowProcessing();
            // Both callers check IsBusy first, because RunWorkerAsync throws on a busy worker.
            m_bwSearch.RunWorkerAsync(p_objJob);
        }

        /// <summary>
        /// The filters of one search: the words in every searched field of the item type (or in the
        /// one concatenated field), and any of the given readers and folders.
        /// </summary>
        private SearchParams CreateSearchParams(string p_strText, ISearch.MessagingItemType p_enmType, List<string> p_lstReaderIds, List<object> p_lstFolderIds)
        {
            List<ISearch.Filter> lstWords = new List<ISearch.Filter>();
            // Attachments are searched in the one attachment text field. Mails are searched in
            // either the concatenated field or every analyzed field.
            if (p_enmType == ISearch.MessagingItemType.ATTACHMENT)
            {
                lstWords.Add(NewFilter(FIELD_ATTACHMENT, p_strText, ISearch.Conjuntions.Or));
            }
            else if (m_objParams != null && m_objParams.PerformGlobalSearchOnSingleConcatenatedField)
            {
                lstWords.Add(NewFilter(FIELD_ALL, p_strText, ISearch.Conjuntions.And));
            }
            else
            {
                foreach (string strField in GetMailFields())
                {
                    // For example, "invoice" with three analyzed fields gives three Equals filters
                    // on the mail, each with And.
                    lstWords.Add(NewFilter(strField, p_strText, ISearch.Conjuntions.And));
                }
            }

            SearchParams objParams = new SearchParams();
            // Words, readers and folders go under separate filter groups of the dictionary.
            objParams.DicFilterObj = new Dictionary<ISearch.SearchFilterItem, ISearch.Filter[]>();
            objParams.DicFilterObj.Add(ISearch.SearchFilterItem.FACTUAL_FILTERS, lstWords.ToArray());
            if (p_lstReaderIds != null && p_lstReaderIds.Count > 0)
            {
                // One Or filter per reader ID. For example, two readers give two filters on the
                // reader field.
                objParams.DicFilterObj.Add(ISearch.SearchFilterItem.WATCH_READER_FILTERS, p_lstReaderIds.ConvertAll(id => NewFilter(FIELD_READER, id, ISearch.Conjuntions.Or)).ToArray());
            }
            if (p_lstFolderIds != null && p_lstFolderIds.Count > 0)
            {
                List<ISearch.Filter> lstFolders = new List<ISearch.Filter>();
                foreach (object objFolder in p_lstFolderIds)
                {
                    // Entries that are not FolderID objects are skipped. If none of them is a
                    // FolderID, the folder group is still added, but empty.
                    if (objFolder is FolderID)
                    {
                        lstFolders.Add(NewFilter(FIELD_FOLDER, ((FolderID)objFolder).GetUniqueFolderID(), ISearch.Conjuntions.Or));
                    }
                }
                objParams.DicFilterObj.Add(ISearch.SearchFilterItem.WATCH_FOLDER_FILTERS, lstFolders.ToArray());
            }
            objParams.objSearchMode = ISearch.SearchMode.SIMPLE;
            objParams.itemType = p_enmType;
            // Duplicates are removed only when the box is both shown and ticked, so a hidden
            // checkbox never changes the search.
            objParams.RemoveDuplicateResults = m_chkRemoveDuplicates.Visible && m_chkRemoveDuplicates.Checked;
            objParams.ThreadSafe = true;
            return objParams;
        }

        private static ISearch.Filter NewFilter(string p_strField, string p_strValue, ISearch.Conjuntions p_enmConjunction)
        {
            // Every filter compares with SearchType.Equals; the field goes in Operand1 and the
            // value in Operand2.
            ISearch.Filter objFilter = new ISearch.Filter();
            objFilter.Operand1 = p_strField;
            objFilter.Operand2 = p_strValue;
            objFilter.Conjuntion = p_enmConjunction;
            objFilter.Type = ISearch.SearchType.Equals;
            return objFilter;
        }

        /// <summary>The mail fields searched by words: the Analyzed text fields of the indexing XML.</summary>
        private List<string> GetMailFields()
        {
            // The XML is decrypted and parsed only once; later calls return the cached list.
            if (m_lstMailFields == null)
            {
                List<string> lstFields = new List<string>();
                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(new FileProtection().DecryptXMLFile(m_objParams.IndexingFields_XML_FileName));
                foreach (XmlElement objField in objDoc.SelectNodes("//Mail/Index"))
                {
                    // A field qualifies when IndexType is Analyzed and Type is not Date, both
                    // compared ignoring case. For example, an Analyzed Date field is left out.
                    if (string.Equals(objField.GetAttribute("IndexType"), "Analyzed", StringComparison.OrdinalIgnoreCase) &&
                        !string.Equals(objField.GetAttribute("Type"), "Date", StringComparison.OrdinalIgnoreCase))
                    {
                        lstFields.Add(objField.GetAttribute("Name"));
                    }
                }
                m_lstMailFields = lstFields;
            }
            return m_lstMailFields;
        }

        /// <summary>Runs the searches (or reads the keyword results) and fetches each hit.</summary>
        private void m_bwSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on a pool thread and must not touch controls, so all grid work waits for
            // m_bwSearch_RunWorkerCompleted.
            SearchJob objJob = (SearchJob)e.Argument;
            List<Hit> lstHits = new List<Hit>();
            if (objJob.KeywordFile != null)
            {
                ISearch.KeywordSearchResult objResult;
                // The file holds a serialized KeywordSearchResult. Its mail hits are listed before
                // its attachment hits.
                using (FileStream objStream = File.OpenRead(objJob.KeywordFile.Path))
                {
                    objResult = (ISearch.KeywordSearchResult)new BinaryFormatter().Deserialize(objStream);
                }
                AddHits(lstHits, objResult.MailResult, ISearch.MessagingItemType.MAIL);
                AddHits(lstHits, objResult.AttachmentResult, ISearch.MessagingItemType.ATTACHMENT);
            }
            foreach (SearchParams objParams in objJob.Params)
            {
                // Checked before each engine call. A stop ends the loop, and with no search
                // handler nothing runs, so only file hits are listed.
                if (m_bStop || OnSearchClick == null)
                {
                    break;
                }
                SearchReturnTypeParams objReturn;
                OnSearchClick(objParams, out objReturn);
                // Results come from OnGetSearchResults when it is subscribed. Only a null answer
                // falls back to the results given by OnSearchClick; an empty list is kept as is.
                List<ISearch.Result> lstResults = OnGetSearchResults != null ? OnGetSearchResults(new GetResultsParams()) : null;
                if (lstResults == null && objReturn != null)
                {
                    lstResults = objReturn.Results;
                }
                // Hits take the item type of their params, so attachment params produce attachment
                // IDs.
                AddHits(lstHits, lstResults, objParams.itemType);
            }
            // Also reached after a stop, so the hits gathered so far are returned and listed.
            e.Result = lstHits;
        }

        private void AddHits(List<Hit> p_lstHits, List<ISearch.Result> p_lstResults, ISearch.MessagingItemType p_enmType)
        {
            if (p_lstResults == null)
            {
                return;
            }
            foreach (ISearch.Result objResult in p_lstResults)
            {
                // Checked for every hit, so a stop takes effect after at most one more item fetch.
                if (m_bStop)
                {
                    return;
                }
                Hit objHit = new Hit();
                objHit.ItemType = p_enmType;
                // The engine's ItemID is turned into an attachment or a mail ID object according
                // to the item type.
                objHit.ID = p_enmType == ISearch.MessagingItemType.ATTACHMENT ? (object)AttachmentID.GetAttachmentIDObject(objResult.ItemID) : MailID.GetMailIDObject(objResult.ItemID);
                object objItem = RequestItem(objHit.ID);
                // An item that is neither a Mail nor an Attachment, or is null, still adds a row
                // with empty texts.
                Mail objMail = objItem as Mail;
                Attachment objAttachment = objItem as Attachment;
                if (objMail != null)
                {
                    objHit.Subject = objMail.Subject;
                    // Name N and address A give "N <A>". With no name, or when the address already
                    // starts with "N <", the address is shown alone.
                    objHit.From = string.IsNullOrEmpty(objMail.SenderName) || (objMail.SenderEmailAddress ?? string.Empty).StartsWith(objMail.SenderName + " <") ? objMail.SenderEmailAddress : objMail.SenderName + " <" + objMail.SenderEmailAddress + ">";
                    objHit.To = objMail.To;
                    // DateTime.MinValue stands for no sent date and shows as empty. Any other time
                    // shows in a fixed 24-hour form, so a quarter past two in the afternoon ends
                    // in 14:15.
                    objHit.Sent = objMail.SentOn == DateTime.MinValue ? string.Empty : objMail.SentOn.ToString("yyyy-MM-dd HH:mm");
                    objHit.IsPrivilege = objMail.IsMarkAsPrivilage;
                }
                else if (objAttachment != null)
                {
                    objHit.FileName = objAttachment.FileName;
                    // An attachment shows its file name in both the subject column and the
                    // attachment column.
                    objHit.Subject = objAttachment.FileName;
                }
                p_lstHits.Add(objHit);
            }
        }

        private object RequestItem(object p_objID)
        {
            // Null when no handler is attached or the handler finds nothing; callers treat null as
            // an unknown item.
            object objItem = null;
            if (OnResultRequest != null)
            {
                OnResultRequest(p_objID, out objItem);
            }
            return objItem;
        }

        private void m_bwSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread. The buttons are restored first, so they come back even when
            // the search failed.
            m_btnSearch.Enabled = true;
            m_btnStop.Enabled = false;
            // When there is an error, e.Result must not be read because reading it rethrows the
            // error. The hits are therefore taken only when there is no error.
            List<Hit> lstHits = e.Error == null ? e.Result as List<Hit> : null;
            if (e.Error != null)
            {
                m_lblStatus.Text = e.Error.Message;
            }
            else if (lstHits == null || lstHits.Count == 0)
            {
                m_lblStatus.Text = GetText("SEARCHUSERCONTROL_LABEL_NORESULTFOUND", "No result found.");
            }
            else
            {
                Image objPrivilegeImage = null;
                // When the key is absent, TryGetValue leaves the image null, and privileged rows
                // get no image.
                if (ColumnNamesAndTheirHeaderImages != null && ColumnNamesAndTheirHeaderImages.TryGetValue(COL_PRIVILEGE, out objPrivilegeImage))
                {
                    m_dgvResults.Columns[COL_PRIVILEGE].Visible = true;
                }
                int iMails = 0;
                // The rows are made first and added in one call: added one at a time, 10,000 hits took minutes.
                List<DataGridViewRow> lstRows = new List<DataGridViewRow>(lstHits.Count);
                foreach (Hit objHit in lstHits)
                {
                    // Anything that is not an attachment counts as a mail. For example, 7 hits
                    // with 2 attachments give 5 mails.
                    bool bMail = objHit.ItemType != ISearch.MessagingItemType.ATTACHMENT;
                    if (bMail) iMails++;
                    DataGridViewRow objRow = new DataGridViewRow();
                    // The values follow the column order: tick false, privilege image, type text,
                    // subject, from, to, sent, file name. The type text reuses the localized
                    // checkbox labels.
                    objRow.CreateCells(m_dgvResults, false, objHit.IsPrivilege ? objPrivilegeImage : null,
                        bMail ? m_chkMails.Text : m_chkAttachments.Text, objHit.Subject, objHit.From, objHit.To, objHit.Sent, objHit.FileName);
                    // The ID object travels on the row Tag. Selection, preview and FindRow all
                    // read it from there.
                    objRow.Tag = objHit.ID;
                    lstRows.Add(objRow);
                }
                m_dgvResults.Rows.AddRange(lstRows.ToArray());
                // For example, 7 hits with 5 mails show as "Found items: 7 (5 Mails, 2
                // Attachments)" with the English texts.
                m_lblStatus.Text = string.Format("{0} {1} ({2} {3}, {4} {5})", GetText("SEARCHUSERCONTROL_LABEL_FOUNDITEMS", "Found items:"), lstHits.Count,
                    iMails, m_chkMails.Text, lstHits.Count - iMails, m_chkAttachments.Text);
                // The grid makes the first row current as the rows are added: preview it if it is not shown yet.
                m_dgvResults_SelectionChanged(m_dgvResults, EventArgs.Empty);
            }
            if (OnHideProcessing != null) OnHideProcessing();
            if (OnSearchCompleted != null) OnSearchCompleted();
            // A search typed in the panel goes to the case log.
            if (AddLogEvent != null && lstHits != null && m_objLastJob != null && m_objLastJob.Details != null)
            {
                // Reached only for a typed search that did not fail. An error leaves lstHits null,
                // and a keyword load has no Details. A search that found nothing is still logged.
                AddLogEvent(m_objLastJob.Details);
            }
        }

        private void m_btnStop_Click(object sender, EventArgs e)
        {
            StopSearch();
        }

        private void StopSearch()
        {
            // The flag is set before the engine is told, so the worker's loops see the stop as
            // soon as the current engine call returns.
            m_bStop = true;
            if (OnStopSearchEngine != null) OnStopSearchEngine();
        }

        private void m_btnClose_Click(object sender, EventArgs e)
        {
            // A running job is left running; the host is then told to reset.
            CloseSearch(false);
            if (OnResetSearch != null) OnResetSearch();
        }

        #endregion

        #region Results and preview

        private void ClearResults()
        {
            m_dgvResults.Rows.Clear();
            // Clearing the previewed ID makes the next current row load its preview even if it is
            // the same ID object.
            m_objPreviewed = null;
            m_objPreview.ResetMailControl();
            // Refreshes the chosen IDs, so an export after a clear sees an empty selection.
            UpdateSelection();
        }

        private void m_dgvResults_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (m_dgvResults.IsCurrentCellDirty)
            {
                // Commits the tick at once; otherwise CellValueChanged would wait until the cell
                // loses focus.
                m_dgvResults.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void m_dgvResults_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateSelection();
        }

        private void m_dgvResults_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click chooses the row under the cursor before the window's menu opens.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                // Setting CurrentCell moves the selection to that row. That raises
                // SelectionChanged, which updates the chosen IDs and the preview before the menu
                // opens.
                m_dgvResults.CurrentCell = m_dgvResults.Rows[e.RowIndex].Cells[COL_SUBJECT];
                if (GridViewContextMenu != null)
                {
                    // The menu opens at the cursor's screen position.
                    GridViewContextMenu.Show(Cursor.Position);
                }
            }
        }

        private void m_dgvResults_SelectionChanged(object sender, EventArgs e)
        {
            // The selection is refreshed on every change. The preview reloads only when the
            // current row's Tag differs from the one shown.
            UpdateSelection();
            object objID = m_dgvResults.CurrentRow != null ? m_dgvResults.CurrentRow.Tag : null;
            if (!ReferenceEquals(objID, m_objPreviewed))
            {
                ShowPreview(objID);
            }
        }

        /// <summary>Keeps the chosen IDs: the ticked rows, else the selected ones.</summary>
        private void UpdateSelection()
        {
            ArrayList arrTicked = new ArrayList();
            ArrayList arrSelected = new ArrayList();
            foreach (DataGridViewRow objRow in m_dgvResults.Rows)
            {
                // Rows without a Tag are skipped.
                if (objRow.Tag == null) continue;
                // Convert.ToBoolean treats a tick cell that was never set (null) as false.
                if (Convert.ToBoolean(objRow.Cells[COL_SELECT].Value)) arrTicked.Add(objRow.Tag);
                if (objRow.Selected) arrSelected.Add(objRow.Tag);
            }
            // The lists are built outside the lock and swapped in under it, so readers only ever
            // see a complete list.
            lock (m_objSelectionLock)
            {
                // Ticks win over selection. For example, with rows 2 and 5 ticked and row 3
                // selected, the list holds rows 2 and 5; with no ticks it holds row 3.
                m_arrSelected = arrTicked.Count > 0 ? arrTicked : arrSelected;
                m_objCurrent = m_dgvResults.CurrentRow != null ? m_dgvResults.CurrentRow.Tag : null;
            }
        }

        /// <summary>Shows the hit with the words the search found set off in colour.</summary>
        private void ShowPreview(object p_objID)
        {
            // Recorded before the fetch, so a null or unknown item is not requested again while
            // its row stays current.
            m_objPreviewed = p_objID;
            m_objPreview.ResetMailControl();
            if (p_objID == null)
            {
                return;
            }
            object objItem = RequestItem(p_objID);
            Mail objMail = objItem as Mail;
            Attachment objAttachment = objItem as Attachment;
            if (objMail != null)
            {
                // One token set is built from the subject, body, sender and recipients joined by
                // newlines, and it is reused for every field shown.
                HighlightTokens[] arrTokens = GetTokens(objMail.Subject + "\n" + objMail.Body + "\n" + objMail.SenderEmailAddress + "\n" + objMail.To, ISearch.MessagingItemType.MAIL);
                m_objPreview.AddValue(MailControl.AttributeName.FROM, objMail.SenderEmailAddress ?? string.Empty, arrTokens);
                m_objPreview.AddValue(MailControl.AttributeName.TO, objMail.To ?? string.Empty, arrTokens);
                m_objPreview.AddValue(MailControl.AttributeName.CC, objMail.CC ?? string.Empty, arrTokens);
                m_objPreview.AddValue(MailControl.AttributeName.SUBJECT, objMail.Subject ?? string.Empty, arrTokens);
                // The date is shown without highlighting and in the current culture's format,
                // unlike the fixed grid format.
                m_objPreview.AddValue(MailControl.AttributeName.SENT_DATE, objMail.SentOn == DateTime.MinValue ? string.Empty : objMail.SentOn.ToString(), null);
                m_objPreview.AddBody(objMail.Body ?? string.Empty, MailControl.BodyType.NORMAL, arrTokens);
                // Entries in the list that are not Attachment objects are skipped.
                foreach (object objAttach in objMail.Attachments)
                {
                    Attachment objMailAttachment = objAttach as Attachment;
                    if (objMailAttachment != null)
                    {
                        m_objPreview.AddAttachment(objMailAttachment.FileName, objMailAttachment.Attachment_ID, false, Color.Empty);
                    }
                }
            }
            else if (objAttachment != null)
            {
                // The attachment bytes are read as UTF-8 text; null bytes give an empty body.
                string strText = objAttachment.AsArray != null ? Encoding.UTF8.GetString(objAttachment.AsArray) : string.Empty;
                HighlightTokens[] arrTokens = GetTokens(objAttachment.FileName + "\n" + strText, ISearch.MessagingItemType.ATTACHMENT);
                m_objPreview.AddValue(MailControl.AttributeName.SUBJECT, objAttachment.FileName ?? string.Empty, arrTokens);
                m_objPreview.AddBody(strText, MailControl.BodyType.NORMAL, arrTokens);
            }
        }

        /// <summary>The words the engine marks (&lt;B&gt;…&lt;/B&gt;) in the text for the last search of the item type.</summary>
        private HighlightTokens[] GetTokens(string p_strText, ISearch.MessagingItemType p_enmType)
        {
            List<HighlightTokens> lstTokens = new List<HighlightTokens>();
            string strMarked = OnGetHighlightedTokenEvent != null ? OnGetHighlightedTokenEvent(p_strText, p_enmType) : null;
            if (!string.IsNullOrEmpty(strMarked))
            {
                HashSet<string> setWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                // The lazy .*? stops at the first </B>. For example, "<B>tax</B> and <B>Tax</B>"
                // yields tax and Tax, and the case-insensitive set keeps only the first one, tax.
                foreach (Match objMatch in Regex.Matches(strMarked, "<B>(.*?)</B>", RegexOptions.Singleline))
                {
                    if (setWords.Add(objMatch.Groups[1].Value))
                    {
                        // Every word found gets the same yellow highlight.
                        lstTokens.Add(new HighlightTokens(objMatch.Groups[1].Value, Color.Yellow));
                    }
                }
            }
            return lstTokens.ToArray();
        }

        private DataGridViewRow FindRow(object p_ItemId)
        {
            // A linear scan that compares unique ID strings, so each lookup makes one pass over
            // all rows.
            string strId = UniqueID(p_ItemId);
            foreach (DataGridViewRow row in m_dgvResults.Rows)
            {
                if (row.Tag != null && UniqueID(row.Tag) == strId) return row;
            }
            return null;
        }

        private static string UniqueID(object p_objID)
        {
            // GenericItemID and AttachmentID give their own unique IDs. Anything else is compared
            // by its string form, and null gives an empty string.
            if (p_objID is GenericItemID) return ((GenericItemID)p_objID).GetUniqueID();
            if (p_objID is AttachmentID) return ((AttachmentID)p_objID).GetUniqueID();
            return Convert.ToString(p_objID);
        }

        /// <summary>A text of the program's string table, else the English one.</summary>
        private string GetText(string p_strKey, string p_strDefault)
        {
            string strText = null;
            if (m_objParams != null && m_objParams.LocalLibrary != null)
            {
                // Looked up in the selected language on every call. A null or empty text falls
                // back to the English default.
                strText = m_objParams.LocalLibrary.GetString(p_strKey, m_objParams.SelectedLang);
            }
            return string.IsNullOrEmpty(strText) ? p_strDefault : strText;
        }

        #endregion
    }
}

namespace SelriVel.Tools.SearchUI.Classes
{
    /// <summary>A field search with a regular-expression template (starts with, ends with…).</summary>
    public class RegularExpressionDetails
    {
    }
}

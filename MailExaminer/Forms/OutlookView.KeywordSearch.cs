/*
 * Wires a search control to this form and handles what it raises: keyword lists, search start and
 * stop, and building a search log entry. It also loads the evidence tree selection into the bottom
 * evidence panel, keeps the navigation splitter within bounds, and re-applies UI language. The
 * evidence path works in steps. trvEvidence_AfterSelect starts a thread that marshals back to the
 * UI thread, resets the export selections, works out the evidence type and calls
 * trvEvidenceNodeUpdate. That calls selectEvidenceTreeNode, which reads the node Tag shape that
 * assignEvidenceTreeNodeTag writes. Cross-thread helpers use Invoke so the control work runs on
 * the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

using CG.Controls.NavigationBar;
using SelriVel.Tools.SearchUI;
using MailExaminer.UserControls;
using MailExaminer.Classes;



using MRG.Controls.UI;

using MailXaminerCommonUtility;

using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysTreeView;
using SysFramework.Widgets.SysMessagingPreviewList;
using SysFramework.Widgets.SysMessagingPreviewList.Journals;




using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;


namespace MailExaminer.Forms
{
    /// <summary>
    /// This class holds the Evidences information like the Mails, Attachments and Contacts.
    /// Purpose of this class is to hold and view the Mail information from the evidences, it holds
    /// the different methods to perform operation like Add Evidence, Remove Evidence, Create PST from selections,
    /// Refresh existing evidence data be Reloading from the source or by Rebuilding the Evidence information,
    /// </summary>
    public partial class OutlookView : SysForm
    {
      #region Eventhandler RegisterKeywordSearchEvents                
        /// <summary>
        /// This will attached the Keyword specific events with the SearchUserControl
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterKeywordSearchEvents(SearchUserControl p_SearchUserControl)
        {
            // Options object declared outside the try so the catch below covers its construction
            // and every later wiring step.
            ContextMenuOptions conCtrlobj = null;
            try
            {
                // The three flags set next select which entries the context menu built from these
                // options will hold: export, add to evidence, and single-item display.
                conCtrlobj = new ContextMenuOptions();
                //load the context menus for the Keywords tab
                conCtrlobj.ExportMenuItem = true;
                conCtrlobj.AddToEvidenceMenuItem = true;
                conCtrlobj.ShowSingleItem = true;
                // ContextMenuClass builds its menu from the options set above, so the flags must
                // be set before this constructor runs.
                ContextMenuClass conCtrlObjForSearchResult = new ContextMenuClass(conCtrlobj);
                // The image handler is attached before SetContextMenuImage runs, so any image
                // request raised while the menu images are set reaches
                // m_objBusinessLogic_GetImageEvent.
                conCtrlObjForSearchResult.GetImageEvent += new ContextMenuClass.GetImageDelegate(m_objBusinessLogic_GetImageEvent);
                conCtrlObjForSearchResult.SetContextMenuImage(conCtrlobj);
                // Entries chosen under the mark-as-privilege submenu are routed to
                // m_markAsPrivilegeItem_DropDownItemClicked.
                conCtrlObjForSearchResult.m_markAsPrivilegeItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(m_markAsPrivilegeItem_DropDownItemClicked);

                // The menu built above is assigned to the search control's result grid; its items
                // do what the toolbar's Export and Add to Evidence buttons do.
                conCtrlObjForSearchResult.m_exportMenuItem.Click += new EventHandler(toolStripBtn_Export_Click);
                conCtrlObjForSearchResult.m_addToEvidenceMenuItem.Click += new EventHandler(toolStrip_AddToEvidenceList_Click);
                // Hands the finished menu to the search control; every menu item handler is
                // attached before this assignment.
                p_SearchUserControl.GridViewContextMenu = conCtrlObjForSearchResult.m_objContextMenu;

                //Register Events
                p_SearchUserControl.OnSearchClick += new SearchUserControl.StartSearchEventHandler(m_objSearchControl_OnSearchClick);
                // The remaining subscriptions connect the control's search lifecycle to handlers
                // in this form: search click, result and folder requests, start and complete
                // notices, processing indicators, per-keyword start and complete, and keyword list
                // submission.
                p_SearchUserControl.OnResultRequest += new SearchUserControl.requestResultObjectEventHandler(m_objSearchControl_OnResultRequest);
                p_SearchUserControl.OnGetFolderID += new SearchUserControl.GetFolderIDs(m_objSearchControl_OnGetFolderID);
                p_SearchUserControl.OnSelectFolders += new SearchUserControl.SelectFolders(m_SearchUserControl_OnSelectFolders);
                p_SearchUserControl.OnSearchStarted += new SearchUserControl.SearchProcessStarted(p_KeywordSearchUserControl_OnSearchStarted);
                p_SearchUserControl.OnSearchCompleted += new SearchUserControl.SearchProcessCompleted(p_KeywordSearchUserControl_OnSearchCompleted);
                p_SearchUserControl.OnShowProcessing += new SearchUserControl.ShowProcessing(p_SearchUserControl_OnShowProcessing);
                p_SearchUserControl.OnHideProcessing += new SearchUserControl.HideProcessing(p_SearchUserControl_OnHideProcessing);
                // Removing the stop handler before adding it means repeated registration on the
                // same control leaves one subscription, so StopSearch runs once per stop request
                // rather than once per registration.
                p_SearchUserControl.OnStopSearchEngine -= new SearchUserControl.StopSearchEngine(this.p_SearchUserControl_OnStopSearchEngine);
                p_SearchUserControl.OnStopSearchEngine += new SearchUserControl.StopSearchEngine(p_SearchUserControl_OnStopSearchEngine);
                p_SearchUserControl.OnProcessKeywordStart += new SearchUserControl.SearchProcessKeywordStart(p_SearchUserControl_OnProcessKeywordStart);
                p_SearchUserControl.OnProcessKeywordComplete += new SearchUserControl.SearchProcessKeywordComplete(p_SearchUserControl_OnProcessKeywordComplete);
                p_SearchUserControl.KeywordCSVNameAndKeywordList += new SearchUserControl.KeywordCSVNameAndList(p_SearchUserControl_KeywordCSVNameAndKeywordList);
                // The preview folder and the attachment icon XML path are read from MessageClass
                // and from the running assembly's folder. For an assembly in a folder D, the icon
                // path becomes D\XML\ followed by the configured XML file name.
                p_SearchUserControl.PreviewFolderPath = MessageClass.str_AppFilePreviewPath;
                p_SearchUserControl.AttachmentIconPathXML = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\XML\\" + MessageClass.Attachment.XML_File_NAME;
                p_SearchUserControl.OnGetSearchResults += new SearchUserControl.OnGetSearchResultsDelegate(p_SearchUserControl_OnGetSearchResults);
                p_SearchUserControl.OnResetSearch += new SearchUserControl.ResetSearchDelegate(p_SearchUserControl_OnResetSearch);
                // Fallback image path, built the same way from the assembly folder plus
                // Images\NoPreviewAvailable.gif.
                p_SearchUserControl.Image_NoPreviewAvailableFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\NoPreviewAvailable.gif";
                // Display name is the company and product strings joined by one space.
                p_SearchUserControl.ProductName = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
                // Column header images and the mail and attachment tab visibility objects come
                // from helper methods of this form and are computed once, at registration time.
                p_SearchUserControl.ColumnNamesAndTheirHeaderImages = GetHeaderColNameAndImgForSearchControl();
                p_SearchUserControl.MailTabs = GetSearchTabsVisibilityObjForMail();
                p_SearchUserControl.AttachmentTabs = GetSearchTabsVisibilityObjForAttachment();
                // Advanced and predefined search are hidden on this control, so only the simple
                // search mode is offered from it.
                p_SearchUserControl.ShowAdvanceSearch = false;
                p_SearchUserControl.ShowPreDefinedSearch = false;
            }
            catch (System.Exception ex)
            {
                // A failure here is logged, and every registration after the failing line is
                // skipped, so the control may be partly wired.
                m_objLogFile.LogError(CLASS_NAME, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region "SearchControl Events"
        /// <summary>
        /// This function will add log
        /// </summary>
        /// <param name="objSearchDetails">object of SearchDetails</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void p_SearchUserControl_AddLogEvent(SearchUserControl.SearchDetails objSearchDetails)
        {
            // The method name is held as a literal and used as the logging key, including the
            // "[For Loop]" suffix for per-entry failures.
            string ms_CurrentMethodName = "p_SearchUserControl_AddLogEvent";            
            string strEventnField = String.Empty;
            string searchCategory = String.Empty;
            string strSearchQuery = String.Empty;
            bool IsPredefSearch=false;

            try
            {
                // A null details object yields no log entry at all; the method just falls through.
                if (objSearchDetails != null)
                {
                    strEventnField = "Search for : ";
                    // Categories are appended in a fixed order (Mails, Attachments, Contacts),
                    // each after the first with a leading comma and space.
                    if (objSearchDetails.objSearchIn.Mails)
                    {
                        searchCategory += "Mails";
                    }
                    if (objSearchDetails.objSearchIn.Attachments)
                    {
                        searchCategory += ", Attachments";
                    }

                    if (objSearchDetails.objSearchIn.Contacts)
                    {
                        searchCategory += ", Contacts";
                    }

                    // Trim only strips commas, not spaces. With only Attachments selected, ",
                    // Attachments" becomes " Attachments", giving "Search for :  Attachments ".
                    // With Mails and Contacts it is "Search for : Mails, Contacts ".
                    searchCategory = searchCategory.Trim(',');
                    strEventnField += searchCategory + " ";

                    // A log entry is written only when at least one filter exists; a category-only
                    // search with an empty filter dictionary adds nothing to the case log.
                    if (objSearchDetails.objDictFilterDetails != null && objSearchDetails.objDictFilterDetails.Count > 0)
                    {

                        strSearchQuery = "Search query :";

                        // Iterates the filter values in dictionary order, appending one
                        // parenthesised clause per filter according to the search type.
                        foreach (SearchUserControl.FieldDetails objDictFilterDetails in objSearchDetails.objDictFilterDetails.Values)
                        {
                            try
                            {
                                // Simple: field and search string, then the conjunction's enum
                                // name. For example, field Subject with string invoice gives
                                // "(Subject invoice) " followed by the conjunction name and a
                                // space. Advanced adds the RegexTemplate between field and string.
                                switch (objSearchDetails.objSearchType)
                                {
                                    case SearchUserControl.SearchType.SIMPLE:
                                        strSearchQuery += "(" + objDictFilterDetails.FieldName + " " + objDictFilterDetails.SearchString + ") " + objDictFilterDetails.objConjunction.ToString() + " ";
                                        break;
                                    case SearchUserControl.SearchType.ADVANCED:
                                        strSearchQuery += "(" + objDictFilterDetails.FieldName + " " + objDictFilterDetails.RegexTemplate + " " + objDictFilterDetails.SearchString + ") " + objDictFilterDetails.objConjunction.ToString() + " ";
                                        break;
                                    // Predefined clauses use category and subcategory with no
                                    // conjunction, and set the flag that ends the loop after this
                                    // first entry.
                                    case SearchUserControl.SearchType.PREDEFINED:
                                        strSearchQuery += "(" + objDictFilterDetails.Category + " " + objDictFilterDetails.SubCategory + ") ";
                                        IsPredefSearch = true;
                                        break;
                                }

                                // Exits the foreach after the first predefined entry, so only one
                                // category and subcategory pair is logged for a predefined search.
                                if (IsPredefSearch)
                                    break;
                            }
                            catch (System.Exception exFor)
                            {
                                // A failing entry is logged and skipped; the loop continues with
                                // the next filter, so the query text can omit clauses.
                                m_objLogFile.LogError(CLASS_NAME, ms_CurrentMethodName + "[For Loop]", exFor);
                            }
                        }

                        // The trailing conjunction of the last clause stays in the text as built;
                        // the whole string is logged against the current case ID under the SEARCH
                        // label.
                        strEventnField += strSearchQuery;
                        m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, strEventnField, EventLabel.SEARCH);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, ms_CurrentMethodName, ex);
            }
            finally
            {
                // Runs whether or not an exception was thrown.
                ms_CurrentMethodName = null;                
            }
        }
        #endregion

        #region "Context Menu"
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_markAsPrivilegeItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string ms_CurrentMethodName = "m_markAsPrivilegeItem_DropDownItemClicked";
        }
        /// <summary>
        /// This function invokes when the evidence context menu item selected.
        /// if the selected menu's datatext is equal to the 'Add current items to evidence list'
        /// or if it is 'Add selected items to evidence list' then AddToEvidenceList function is called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains information of selected menu item</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void f_addToEvidenceMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Menu entries are matched by their displayed Text against the context menu constants.
            if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.addCurrentItem_Evid)
            {
                MessageClass.SelectedSearchContextMenuItem = "Add selected items to evidence list";
                // The current-item entry passes false to AddToEvidenceList and the selected-items
                // entry passes true, both with the current context string from MessageClass.
                AddToEvidenceList(false, MessageClass.m_strCurrentContext);
            }
            else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.addSelectedItem_Evid)
            {
                MessageClass.SelectedSearchContextMenuItem = "Add selected items to evidence list";

                AddToEvidenceList(true, MessageClass.m_strCurrentContext);
            }
        }
        /// <summary>
        /// This function invokes when the export context menu item selected.
        /// if the selected menu's datatext is equal to 'Export selected items'
        /// then toolStripBtn_Export_Click() function is called.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">contains information of selected menu item</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void f_exportMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The current-item export entry returns without action.
            if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.exportCurrentItem)
            {
                return;
            }
            else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.exportSelectedItems)
            {
                // Only the selected-items entry exports, by calling the toolbar Export handler
                // directly with a null sender and null args.
                toolStripBtn_Export_Click(null, null);
            }
        }
        #endregion

        #region Eventhandler p_SearchUserControl_KeywordCSVNameAndKeywordList                
        /// <summary>
        /// This will read the CSV file given  
        /// </summary>
        /// <param name="p_CSVFileName">CSV File Name</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void p_SearchUserControl_KeywordCSVNameAndKeywordList(string p_CSVFileName, string p_KeywordList)
        {
            // Keywords come from two sources, the CSV file and a comma-separated text list, and
            // are merged into one array for the background worker.
            string[] keywords = null;
            string[] s_keywordlist = null;
            List<string> finalList = new List<string>();
            List<string> l_newlist = new List<string>();
            try
            {
                // ReadCSVFile's result may be null or empty; both cases are checked before it is
                // used.
                keywords = m_objBusinessLogic.ReadCSVFile(p_CSVFileName);
                if (!string.IsNullOrEmpty(p_KeywordList))
                {
                    // RemoveEmptyEntries drops blank pieces, so "alpha,,beta," yields two
                    // keywords, alpha and beta. Entries are not trimmed, so "alpha, beta" keeps "
                    // beta" with its space.
                    s_keywordlist = p_KeywordList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                }
                //Check if the keywords has some values
                if (keywords != null && keywords.Length > 0)
                {
                    // CSV keywords go first, then the typed ones. Duplicates across the two
                    // sources are kept, so a word in both appears twice.
                    l_newlist = keywords.ToList();
                    finalList.AddRange(l_newlist);
                }
                //Check if the keywords has some values
                if (s_keywordlist != null && s_keywordlist.Length > 0)
                {
                    l_newlist = s_keywordlist.ToList();
                    finalList.AddRange(l_newlist);
                }
                // When the keyword worker is already running, the new request is not queued; the
                // merged list is discarded with no message to the user.
                if (!backgroundWorker_KeywordSearch.IsBusy)
                {
                    if (finalList.Count > 0)
                    {
                        // DoEvents pumps pending UI messages before the worker starts and the
                        // progress dialog is shown.
                        Application.DoEvents();
                        // The worker receives a copy of the merged list as a string array through
                        // RunWorkerAsync's argument.
                        backgroundWorker_KeywordSearch.RunWorkerAsync(finalList.ToArray());
                        // The progress dialog is shown after the worker has started, with the
                        // m_KeywordsSearching text.
                        ShowProgressDialog(m_KeywordsSearching);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, "backgroundWorker_KeywordSearch is busy");
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        #endregion

        #region ProcessKeywordEvent , SearchEngine

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnProcessKeywordComplete()
        {
            // Re-enables the keywords tree through the thread-safe helper, so this can be raised
            // from a non-UI thread.
            EnableOrDisableTreeViewControl(trv_Keywords, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnProcessKeywordStart(string Keyword)
        {
            try
            {
                // Collects reader IDs for scan-completed files: the completed-files table feeds
                // getScanCompletedReaderIdList, which fills reader_list by reference.
                ArrayList reader_list = new ArrayList();
                //Getting AllCompletedFiles_DT 
                DataTable dt_Cases = m_objAllFileData.GetAllCompletedFiles_DT();
                //Calling getScanCompletedReaderIdList to get all Reader
                m_objBusinessLogic.getScanCompletedReaderIdList(ref reader_list, dt_Cases);                
                // Wraps the single keyword that was started into a one-element array.
                string[] KeywordsArr = new string[1];
                KeywordsArr[0] = Keyword;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnStopSearchEngine()
        {
            try
            {
                // Stops only the search instance of type Search through the business logic;
                // failures are logged rather than passed back to the search control.
                m_objBusinessLogic.StopSearch(SearchInstanceType.Search);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnHideProcessing()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnShowProcessing()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_KeywordSearchUserControl_OnSearchStarted()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_KeywordSearchUserControl_OnSearchCompleted()
        {
        }

        /// <summary>
        /// Indicates the search are completed and hande the required UI changes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnSearchCompleted()
        {
            // Re-enables the search tree once a search finishes, through the same thread-safe
            // helper used when it was disabled.
            EnableOrDisableTreeViewControl(trv_Search, true);            
        }

        /// <summary>
        /// Indicates the begining of the search process, so handle the UI Changes
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void p_SearchUserControl_OnSearchStarted()
        {
            try
            {
                // Disables the search tree while a search runs, so a folder selection cannot
                // change mid-search.
                EnableOrDisableTreeViewControl(trv_Search, false);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
            
        }

        #endregion

        #region Treeview control
        #region Private Methods
               /// <summary>
        /// For Enabling or Disabling the tree that is accessed in search control
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableTreeViewControl(TreeView p_treeView, bool Enabled)
        {
            // Invoke is synchronous: a worker-thread caller waits until the UI thread has set
            // Enabled. The re-entered call then takes the else branch, because InvokeRequired is
            // false on the UI thread.
            try
            {
                if (this.InvokeRequired)
                {
                    // The EnablerOrDisableTreeView delegate must match this method's signature
                    // (TreeView, bool) for Invoke to bind the two arguments.
                    this.Invoke(new EnablerOrDisableTreeView(EnableOrDisableTreeViewControl), p_treeView, Enabled);
                }
                else
                {
                    p_treeView.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
        #region "Evidence Treeview control Events"

        /// <summary>
        /// fire when evidence treeview node selected
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvEvidence_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The node's Name is treated as the reader MD5 and is used only to show the
                // selected file name in the label.
                string readerMD5 = e.Node.Name;
                SetCurrentlySelectedFileNameInUI(lblSelectedFileName, readerMD5);

                // loads selected evidence to bottom panel
                Thread nodeEvidenceThread = null;
                // Loading is started on a new STA thread, which hands the work to the UI thread
                // through Invoke, as GetSelectedEvidenceTreeNode and SetSelectedFolderNodeInUIOfMailList do.
                nodeEvidenceThread = new Thread(trvEvidenceNodeThreadCall);
                // STA is set before Start, since apartment state can only be chosen for a thread
                // that has not started.
                nodeEvidenceThread.SetApartmentState(ApartmentState.STA);
                // The TreeNode is passed in and read on the UI thread, so loads run one at a time.
                nodeEvidenceThread.Start(e.Node);    
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvEvidenceNodeThreadCall(object treeNode)
        {
            try
            {
                // From the worker thread this re-enters itself on the UI thread and returns, so
                // the body below runs exactly once, on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Action<object>(trvEvidenceNodeThreadCall), treeNode);
                    return;
                }
                // Fresh dictionaries discard the mail and attachment export selections of the
                // previously shown evidence before the new node is loaded.
                m_objBusinessLogic.m_dicExpEvidenceMails = new Dictionary<string, ExportValue>();
                m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId = new Dictionary<string, ExportValue>();

                // The evidence type is worked out from the node's Text, not from its Tag; the Tag
                // is read later in selectEvidenceTreeNode.
                MessageClass.EvidenceTab objSelectedEvidence = m_objBusinessLogic.GetEvidenceType(((TreeNode)treeNode).Text);

                //updating mail and attachment tabs of the bottom evidence panel
                trvEvidenceNodeUpdate((TreeNode)treeNode, objSelectedEvidence);                                                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Reloads the selected evidence node when it holds more items than are currently listed
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshBookMarks()
        {
            try
            {
                // The selected node is fetched through the Invoke-aware getter, so this can run
                // off the UI thread; with no selection nothing is reloaded.
                TreeNode m_SelectedNode = GetSelectedEvidenceTreeNode();
                if (m_SelectedNode != null)
                {
                    MessageClass.EvidenceTab objSelectedEvidence = m_objBusinessLogic.GetEvidenceType(m_SelectedNode.Text);

                    // checks which type of evidence is currently selected
                    if (objSelectedEvidence == MessageClass.EvidenceTab.Mails)
                    {
                        // compares the count of the selected evidence node with the listed rows
                        int NodeItemCount = m_objBusinessLogic.GetCountFromNode(m_SelectedNode);
                        // A reload happens only when the node reports more items than the mail
                        // grid lists. For example, a count of 12 against 10 rows reloads, while 10
                        // against 10 does nothing. A lower count never reloads.
                        if (NodeItemCount > m_objEvidenceList.ObjMailList.GetTotalRowsCount())
                        {
                            // selects evidence from database and bind the selected evidence data grid view record to bottom mail tab                        
                            trvEvidenceNodeUpdate(m_SelectedNode, objSelectedEvidence);
                        }                        
                    }
                    else if (objSelectedEvidence == MessageClass.EvidenceTab.Attachment)
                    {
                        // compares the count of the selected evidence node with the listed rows
                        int NodeItemCount = m_objBusinessLogic.GetCountFromNode(m_SelectedNode);
                        // Same rule for the attachment grid. Evidence types other than Mails and
                        // Attachment fall through with no refresh.
                        if (NodeItemCount > m_objEvidenceList.ObjAttachList.GetTotalRowsCount())
                        {
                            // selects evidence from database and bind the selected evidence data grid view record to bottom attachment tab                        
                            trvEvidenceNodeUpdate(m_SelectedNode, objSelectedEvidence);
                        }
                    }                    
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }



        /// <summary>
        /// Returns the evidence tree's selected node from any thread, or null when nothing is
        /// selected or the read fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode GetSelectedEvidenceTreeNode()
        {
            TreeNode m_Node = null;
            try
            {
                if (this.InvokeRequired)
                {
                    // Invoke returns the delegate's return value, so the UI-thread result comes
                    // back here and is cast to TreeNode.
                    m_Node = (TreeNode)this.Invoke(new GetSelectedEvidenceTreeNodeDelgate(GetSelectedEvidenceTreeNode));
                }
                else
                {
                    m_Node = trvEvidence.SelectedNode;
                }                
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
            return m_Node;
        }


        /// <summary>
        /// Calls selectEvidenceTreeNode for the selected evidence node
        /// for updating tabs of bottom evidence panel
        /// </summary>
        /// <param name="p_treeNode">object of TreeNode</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvEvidenceNodeUpdate(TreeNode p_treeNode, MessageClass.EvidenceTab objEvidenceType)
        {
            try
            {

                // Without a conversation view, the tabs are loaded directly from the node (flag
                // true).
                if (!m_objEvidenceList.ObjMailList.IsConversationViewAdded())
                {
                    selectEvidenceTreeNode(p_treeNode, objEvidenceType, true);
                }
                else
                {
                    // With a conversation view, the node selects the tab but does not load it
                    // (flag false); the mail list's view is then switched instead.
                    selectEvidenceTreeNode(p_treeNode, objEvidenceType, false);

                    // Attachment evidence puts the mail tab in normal view; every other evidence
                    // type puts it in conversation view.
                    if (objEvidenceType == MessageClass.EvidenceTab.Attachment)
                    {
                        // moves mail tab to normal view
                        m_objEvidenceList.ObjMailList.SwitchView(MailsList.View.NormalView);
                    }
                    else
                    {
                        // moves mail tab to conversation view
                        m_objEvidenceList.ObjMailList.SwitchView(MailsList.View.ConversationView);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Method to set Cursor
        /// </summary>
        /// <param name="p_cursor">object of Cursor</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setCursor(Cursor p_cursor)
        {
            try
            {
                // Sets the form's cursor directly, with no thread marshalling, so it must be
                // called on the UI thread.
                this.Cursor = p_cursor;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Loads the tag value of the node to the tab control
        /// </summary>
        /// <param name="p_node">object of TreeNode</param>
        /// <param name="LoadTabsWithEvidence">boolean value defining whether to load the Tabs with selected evidence or not</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void selectEvidenceTreeNode(TreeNode p_node, MessageClass.EvidenceTab objSelectedEvidence, bool LoadTabsWithEvidence)
        {
            try
            {
                // The exact-type check means a Tag of a type derived from TagValue is ignored, and
                // so is any other Tag; such a node changes nothing.
                if (p_node.Tag != null && p_node.Tag.GetType().Equals(typeof(BusinessLogic.TagValue)))
                {
                    BusinessLogic.TagValue p_TagValue = (BusinessLogic.TagValue)p_node.Tag;
                    // The nested Tag shape is TagValue, then NodeDetails, then the reader MD5
                    // string, as assignEvidenceTreeNodeTag writes it. A different shape throws a
                    // cast exception, which the catch below logs.
                    BusinessLogic.NodeDetails m_objFileDetailValue = (BusinessLogic.NodeDetails)p_TagValue.Tag;
                    string m_readerMD5 = (string)m_objFileDetailValue.Tag;
                    string foldertype = p_TagValue.FolderType;

                    if (foldertype != null)
                    {
                        // Folder type is compared with the attachment tab name ignoring case. Any
                        // other non-null folder type is treated as mails, and a null folder type
                        // clears the evidence controls.
                        if (foldertype.Equals(MessageClass.constants.EvidenceListConstants.AttachmentTabName, StringComparison.OrdinalIgnoreCase))
                        {
                            m_objEvidenceList.selectTabPage(MessageClass.EvidenceTab.Attachment);
                            // The attachment grid is docked to fill, then its
                            // data-binding-complete handler is run by hand.
                            m_objEvidenceList.ObjAttachList.dataGridView_AttachmentsItems.Dock = DockStyle.Fill;
                            m_objEvidenceList.ObjAttachList.dataGridView_Attachments_OnDataBindingComplete();
                        }
                        else
                        {
                            m_objEvidenceList.selectTabPage(MessageClass.EvidenceTab.Mails);
                            
                            // Set the selected Folder in the UI
                            SetSelectedFolderNodeInUIOfMailList();

                        }

                    }
                    else
                    {
                        m_objEvidenceList.ClearControls();
                    }
                    // Loading still runs after ClearControls when the folder type is null, as long
                    // as the MD5 is non-empty and the caller asked for loading.
                    if (!String.IsNullOrEmpty(m_readerMD5))
                    {
                        if (LoadTabsWithEvidence)
                            m_objEvidenceList.LoadTabsWithEvidenceList(m_readerMD5, objSelectedEvidence);
                    }
                }
            }

            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Set the Selected folder node or the mail folder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetSelectedFolderNodeInUIOfMailList()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-enters on the UI thread, since it reads trvEvidence.SelectedNode and
                    // updates the mail list control.
                    this.Invoke(new NoParamDelegate(SetSelectedFolderNodeInUIOfMailList));
                }
                else
                {
                    // The folder name passed on is the selected node's text with its count
                    // stripped by GetTreeNodeTextWithoutCount.
                    m_objEvidenceList.ObjMailList.SetSelectedFolder(GetTreeNodeTextWithoutCount(trvEvidence.SelectedNode));
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// This will assign tag data for the Evidence treenode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void assignEvidenceTreeNodeTag(TreeNode p_treeNode, string p_ReaderMd5, string p_NodeType)
        {
            try
            {
                // Builds the nested Tag shape that selectEvidenceTreeNode reads: an outer TagValue
                // holding the folder type, which wraps a NodeDetails.
                BusinessLogic.TagValue m_objTagValue = new BusinessLogic.TagValue();
                BusinessLogic.NodeDetails m_objFileDetailValue = new BusinessLogic.NodeDetails();

                // FileMD5 and the inner Tag both hold the reader MD5; selectEvidenceTreeNode reads
                // the MD5 from Tag.
                m_objFileDetailValue.FileMD5 = p_ReaderMd5;
                // Count display starts off for a newly tagged node.
                m_objFileDetailValue.isCountShown = false;
                m_objFileDetailValue.Tag = p_ReaderMd5;

                // The node type becomes FolderType, which selectEvidenceTreeNode compares with the
                // attachment tab name to choose the tab.
                m_objTagValue.FolderType = p_NodeType;
                m_objTagValue.Tag = m_objFileDetailValue;
                p_treeNode.Tag = m_objTagValue;
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
        #endregion

        #region ExNavigationBar Events
        /// <summary>
        /// This event is used to handle the OnExpansionStateChanged event to perform the required 
        /// activies on expand collaseed of that event having the container control.
        /// </summary>
        /// <param name="sender">Object returns execution control</param>
        /// <param name="e">Relevent Args for this Event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void exNavigationBar_ExpansionStateChanged(object sender, EventArgs e)
        {
            try
            {
                // On collapse, the current splitter position is saved, the left panel shrinks to
                // the navigation bar's width, and the splitter is locked.
                if (!exNavigationBar.Expanded)
                {
                    m_saveLastSplitterDistance = splitContainer1.SplitterDistance;
                    splitContainer1.SplitterDistance = exNavigationBar.Width;
                    splitContainer1.IsSplitterFixed = true;
                }
                else
                {
                    // On expand, the saved position is restored but never below the initial
                    // distance. With an initial 250, a saved 180 becomes 250, while a saved 300
                    // stays 300. The splitter is then unlocked.
                    if (m_saveLastSplitterDistance <= m_initalSplitterDistance)
                    {
                        m_saveLastSplitterDistance = m_initalSplitterDistance;
                    }
                    splitContainer1.SplitterDistance = m_saveLastSplitterDistance;
                    splitContainer1.IsSplitterFixed = false;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion        

        #region SplitContainer Events
        /// <summary>
        /// Event fired when user moves the splitter
        /// </summary>
        /// <param name="sender">Object returns execution control</param>
        /// <param name="e">Relevent Args for this Event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
        {
            try
            {
                // The splitter is capped at half the main table's width, using integer division. A
                // width of 901 gives a cap of 450.
                if (splitContainer1.SplitterDistance > tableLayoutPanelMain.Width / 2)
                {
                    splitContainer1.SplitterDistance = tableLayoutPanelMain.Width / 2;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Event fired when user moves the splitter
        /// </summary>
        /// <param name="sender">Object returns execution control</param>
        /// <param name="e">Relevent Args for this Event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            try
            {
                // The same cap is applied after the move ends, so a position that got past the
                // check in SplitterMoving is pulled back to half width.
                if (splitContainer1.SplitterDistance > tableLayoutPanelMain.Width / 2)
                {
                    splitContainer1.SplitterDistance = tableLayoutPanelMain.Width / 2;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker_Export_DoWork(object sender, DoWorkEventArgs e)
        {
        }
        #endregion
                   
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void enUSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Sets en-US as the selected language, applies it to the UI, saves it through the
                // business logic and shows a success alert, in that order.
                MessageClass.str_SelectedLanguage = "en-US";
                ApplyLanguage("en-US");
                m_objBusinessLogic.SaveAppliedLanguage(MessageClass.str_SelectedLanguage);
                UtilShowAlert(MessageClass.constants.UTIL_MSG_LANGUAGE_APPLIED_SUCCESSFULLY, Choice.OK, IconType.Information);
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyLanguage(string LanguageToApply)
        {
            try
            {
                // Stored first, so code below that reads MessageClass.str_SelectedLanguage,
                // including the keyword search control, sees the new language.
                MessageClass.str_SelectedLanguage = LanguageToApply;

                // The menu item is looked up by its key. Only its Text is replaced with the
                // localized string, so the same key still finds it on later language changes.
                if (trvFolder != null && trvFolder.ContextMenu != null && trvFolder.ContextMenu.MenuItems != null
                    && trvFolder.ContextMenu.MenuItems.ContainsKey("Show recursive listing of mails"))
                {
                    trvFolder.ContextMenu.MenuItems["Show recursive listing of mails"].Text = MessageClass.constants.CONTEXT_MENUITEM_RECURSIVE_LISTING_MAILS;
                }

                // Each direct child of the right-hand panel is matched by exact runtime type, but
                // the localization is applied to the form's own fields, not to the matched control
                // instance.
                foreach (Control controlPanel in splitContainer1.Panel2.Controls)
                {
                    // An EvidenceList panel refreshes its mail and attachment sub-lists here, then
                    // also reaches the EvidenceList branch of the chain below, which refreshes the
                    // evidence list's own strings.
                    if (controlPanel.GetType() == typeof(EvidenceList))
                    {
                        if (m_objEvidenceList != null)
                        {
                            if (m_objEvidenceList.ObjMailList != null)
                            {
                                // Strings are reloaded before the data-binding-complete handler
                                // runs, so the refreshed grid picks up the new text.
                                m_objEvidenceList.ObjMailList.initLocalizationStrings();
                                m_objEvidenceList.ObjMailList.OnDataBindingComplete();
                            }

                            if (m_objEvidenceList.ObjAttachList != null)
                            {
                                m_objEvidenceList.ObjAttachList.initLocalizationStrings();
                                m_objEvidenceList.ObjAttachList.dataGridView_Attachments_OnDataBindingComplete();
                            }
                        }
                    }
                    // The if / else-if chain handles one type per control; the two search controls
                    // are both refreshed when any SearchUserControl panel is present.
                    if (controlPanel.GetType() == typeof(MailExaminer.UserControls.MailsList))
                    {
                        if (m_objMailsList != null)
                        {
                            m_objMailsList.initLocalizationStrings();
                            m_objMailsList.OnDataBindingComplete();
                        }
                    }
                    else if (controlPanel.GetType() == typeof(MailExaminer.UserControls.AttachmentsList))
                    {
                        if (m_objAttachmentList != null)
                        {
                            m_objAttachmentList.initLocalizationStrings();
                            m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
                        }
                    }
                    else if (controlPanel.GetType() == typeof(MailExaminer.UserControls.EvidenceList))
                    {
                        
                        if (m_objEvidenceList != null)
                        {
                            m_objEvidenceList.initLocalizationStrings();
                        }
                      }
                    else if (controlPanel.GetType() == typeof(SelriVel.Tools.SearchUI.SearchUserControl))
                    {
                        if (m_objSearchControl != null)
                        {
                            // The main search control gets LanguageToApply and the keyword control
                            // gets the stored language. These are the same value after the
                            // assignment at the top of this method.
                            m_objSearchControl.initLocalizationStrings(LanguageToApply, true);
                            m_objSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_SEARCH_CONTROL_CAPTION);
                        }
                        if (m_objKeywordSearchControl != null)
                        {
                            m_objKeywordSearchControl.initLocalizationStrings(MessageClass.str_SelectedLanguage, true);
                            m_objKeywordSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_KEYWORDSEARCH_CONTROL_CAPTION);
                        }
                    }
                    else if (controlPanel.GetType() == typeof(MailExaminer.UserControls.ContactList))
                    {
                        if (m_objContactList != null)
                        {
                            // Contact and journal controls take the language code directly through
                            // ChangeLanguage, rather than the initLocalizationStrings pattern.
                            m_objContactList.ChangeLanguage(LanguageToApply);
                        }
                    }
                    else if (controlPanel.GetType() == typeof(SysFramework.Widgets.SysMessagingPreviewList.Journals.SysJournalControl))
                    {
                        if(m_SysJournalControlObj != null)
                        {
                            m_SysJournalControlObj.ChangeLanguage(LanguageToApply);
                        }
                    }
                }
                // After the panel loop, the file data view and the form's own strings are
                // refreshed, whichever controls were found in the panel.
                if (m_objAllFileData != null)
                {
                    m_objAllFileData.ChangeLanguage();
                }
                initLocalizationStrings();
            }
            catch (Exception ex)
            {
                // A failure part way through is logged, and the controls not yet reached keep
                // their previous language.
                m_objLogFile.LogError(CLASS_NAME, System.Reflection.MethodBase.GetCurrentMethod().Name, ex);
            }
        }

    }
}

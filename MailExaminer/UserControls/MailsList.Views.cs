/*
 * Partial-class methods of the MailsList control switch between the normal mail grid and the
 * conversation view, feed the preview tab control with items and comments, and handle right-clicks
 * on rows in both views. SwitchView is the central path: it flips menu options, shows one view and
 * hides the other, reloads the conversation data, and then replays a row click so the preview
 * follows the selection. Many methods re-invoke themselves on the UI thread when called from
 * another thread. They share the grid, the conversation view and static selection and progress
 * flags on MessageClass, which the right-click handlers read before and after replaying a click.
 * Nearly every method logs its exceptions instead of rethrowing them, so callers see a default or
 * null result rather than an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;

using MailExaminer.Classes;

using Logger;
using TORTEZA.SysMessagingItems;
using SysFramework.Tools;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace MailExaminer.UserControls
{
    public partial class MailsList :UserControl
    {
        #region Methods

        /// <summary>
        /// Calls when the selected folder is scan folder
        /// </summary>
        public void DisableDataGridAction()
        {
            const string METHOD_NAME = "DisableDataGridAction";
            try
            {
                // Called from a worker thread, the method re-enters itself through a synchronous
                // Invoke and then returns, so the grid is only changed on the thread that owns the
                // control. The same pattern recurs in the other methods below that check
                // InvokeRequired.
                if (this.InvokeRequired)
                {
                    this.Invoke(new dSetContexForPreviwing(DisableDataGridAction));
                    return;
                }
                // This method only disables the mail grid; it never sets Enabled back to true, so
                // some other call has to re-enable it.
                dataGridView_MailItems.Enabled = false;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// This method adds the Conversation control to one Panel of the SplitControl
        /// </summary>
        private void AddConversationContol()
        {
            const string METHOD_NAME = "AddConversationContol";
            try
            {
                // The conversation view is added hidden and docked to fill Panel1, so it stays out
                // of sight until SwitchView calls ShowOrHideConversationView(true).
                m_objConversationView.Visible = false;
                m_objConversationView.Dock = DockStyle.Fill;
                nonFlickerSplitContainer1.Panel1.Controls.Add(m_objConversationView);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// This event handler is called when a row is Added to the caching Datatable
        /// </summary>
        /// <param name="row"></param>
        private void p_objBusibessLogic_RowAddedInCacheDTEvent(DataRow row)
        {
        }

        /// <summary>
        /// Initialises the background worker of the preview area control
        /// </summary>
        private void initialiseBgWorkerFileList()
        {
            // A new worker is created on each call. DoWork runs on a thread-pool thread once
            // RunWorkerAsync is called, and RunWorkerCompleted is raised back on the starting
            // thread when that thread has a UI synchronization context, so the completion handler
            // may update controls.
            m_objBgWorkerFileListOnSysGrid = new BackgroundWorker();
            m_objBgWorkerFileListOnSysGrid.DoWork += new System.ComponentModel.DoWorkEventHandler(m_objBgWorkerFileListOnSysGrid_DoWork);
            m_objBgWorkerFileListOnSysGrid.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_objBgWorkerFileListOnSysGrid_RunWorkerCompleted);
        }

        /// <summary>
        /// This method is called when the User Control is visible
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailsList_Load(object sender, EventArgs e)
        {
            const string METHOD_NAME = "MailsList_Load";
            try
            {
                // Localized strings are loaded first, then the common font is applied to every
                // child control. SetDefaultFontOfSelectedFolder runs after SetFont, so if SetFont
                // also reaches the folder label, this later call decides the label's final font.
                initLocalizationStrings();
                m_objBusinessLogic.SetFont(m_objCommonFont, Controls);

                SetDefaultFontOfSelectedFolder();

                SetPropertiesofSysGridView();
            }
            catch (Exception e1)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, e1);
            }
        }

        /// <summary>
        /// Sets the properties of Grid
        /// </summary>
        private void SetPropertiesofSysGridView()
        {
            const string METHOD_NAME = "SetPropertiesofSysGridView";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(SetPropertiesofSysGridView));
                    return;
                }

                // With resizing disabled, the header row keeps a fixed height and users cannot
                // drag it taller or shorter.
                dataGridView_MailItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Initiates the Language change
        /// </summary>
        internal void ChangeLanguage()
        {
            const string METHOD_NAME = "ChangeLanguage";
            try
            {
                // Each caption is looked up by resource key in the language currently held in
                // MessageClass.str_SelectedLanguage.
                toolStripDropDownBtn_SwitchView.Text = MessageClass.LocaleManager.GetString("MAILLIST_TOOLSTRIP_SWITCHVIEW", MessageClass.str_SelectedLanguage);

                conversationToolStripMenuItem.Text = MessageClass.LocaleManager.GetString("MAILLIST_TOOLSTRIPMENU_CONVERSATION", MessageClass.str_SelectedLanguage);
                normalToolStripMenuItem.Text = MessageClass.LocaleManager.GetString("MAILLIST_TOOLSTRIPMENU_NORMAL", MessageClass.str_SelectedLanguage);

                // Display names come from whichever handler is attached to
                // GetColumnNamesAndDisplayNamesEvent. With no handler attached, null is passed to
                // the conversation view's ChangeLanguage.
                Dictionary<string, string> columnDisplayNames = null;
                if (GetColumnNamesAndDisplayNamesEvent != null)
                    columnDisplayNames = GetColumnNamesAndDisplayNamesEvent();

                m_objConversationView.ChangeLanguage(columnDisplayNames);
                columnDisplayNames = null;

            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Sets the Font of Label which currently shows the name of selected node
        /// </summary>
        internal void SetDefaultFontOfSelectedFolder()
        {
            const string METHOD_NAME = "SetDefaultFontOfSelectedFolder";
            try
            {
                if (InvokeRequired)
                {
                    Invoke(new EnableOrDisableControl(SetDefaultFontOfSelectedFolder));
                    return;
                }
                // A new bold 11-point Tahoma font object is created on every call and assigned to
                // the label.
                lblSelectedFolder.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        internal void SetDataSource(DataTable dt)
        {
            // The table is forwarded only when the conversation view is added. Otherwise dt is
            // ignored, and this method does not touch the normal grid.
            if (IsConversationViewAdded())
            {
                m_objConversationView.LoadConversationMails(dt);
            }
        }

        /// <summary>
        /// Enables or Disables the grid of the Conversation View
        /// </summary>
        /// <param name="Enable"></param>
        internal void EnableOrDisableTreeListView(bool Enable)
        {
            const string METHOD_NAME = "EnableOrDisableWholeControl";

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableTreeListView), Enable);
                    return;
                }
                // Only the conversation view's own grid is enabled or disabled;
                // dataGridView_MailItems is left as it is.
                m_objConversationView.EnableOrDisableGridView(Enable);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Clears the data in Conversation View object
        /// </summary>
        internal void ClearDataOfConversationView()
        {
            const string METHOD_NAME = "ClearDataOfConversationView";
            try
            {
                // The cached comments of the selected conversation mail are reset even when the
                // view object is null.
                if (m_objConversationView != null)
                    m_objConversationView.ClearData();
                m_SelectedConversationMailComments = null;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// This method updates the data when the conversation view is added
        /// </summary>
        internal void UpdateConversationView()
        {
            // Refresh is skipped entirely when the conversation view has not been added.
            if (IsConversationViewAdded())
            {
                m_objConversationView.RefreshConversationView();
            }
        }

        /// <summary>
        /// Adds a row to Conversation View
        /// </summary>
        /// <param name="row"></param>
        internal bool AddRowToConversationView(DataRow row)
        {
            // This method forwards the row directly with no try/catch, so an exception thrown by
            // AddRow reaches the caller. The bool returned is whatever AddRow returns.
            return m_objConversationView.AddRow(row);
        }

        /// <summary>
        /// This function returns the Unique folder ID of the 1st row from the
        /// Grid view of the Mail
        /// </summary>
        /// <returns></returns>
        internal string GetUniqueFolderIDFrom1stRowOfConversationView()
        {
            const string METHOD_NAME = "GetUniqueFolderIDFrom1stRowOfConversationView";
            // UniqueFolderID stays null when the view is not added, has no rows, the first cell is
            // null, or parsing throws (the exception is logged).
            string UniqueFolderID = null;
            try
            {
                if (IsConversationViewAdded())
                {
                    int Cnt = m_objConversationView.GetTotalRowsCount();
                    // Only row 0 is read, so the result is the folder of whichever mail currently
                    // sits first in the view's row order.
                    if (Cnt > 0)
                    {
                        object completemailID = m_objConversationView.GetCellValue(0, Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID);
                        if (completemailID != null)
                        {
                            // The complete mail ID string is parsed into a MailID, and the folder
                            // part of that ID supplies the unique folder ID.
                            MailID mailID = MailID.GetMailIDObject(Convert.ToString(completemailID));
                            UniqueFolderID = mailID.m_objFolderID.GetUniqueFolderID();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            return UniqueFolderID;
        }

        /// <summary>
        /// This method shows the Error Popup Message
        /// </summary>
        /// <param name="p_strMessage"></param>
        private DialogResult UtilShowAlert(string p_strMessage, Choice p_objChoice, IconType p_objIcon)
        {
            const string METHOD_NAME = "UtilShowAlert";
            // rt starts as OK, so if showing the alert throws, the caller receives OK.
            DialogResult rt = DialogResult.OK;
            try
            {
                if (InvokeRequired)
                {
                    // Called from another thread, the alert is shown on the UI thread and the
                    // user's choice from that call is returned.
                    rt = (DialogResult)Invoke(new UtilShowPopup(UtilShowAlert), p_strMessage, p_objChoice, p_objIcon);
                    return rt;
                }
                // The company and product name fields are passed along with the message, choice
                // set and icon; the user's answer becomes the return value.
                rt = SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, p_strMessage, p_objChoice, p_objIcon);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            return rt;
        }

        private string GetNodeTextWithoutCount(TreeNode node)
        {
            string nodeText = null;
            try
            {
                // The node's Tag must be a TagValue whose own Tag is a NodeDetails. Any other
                // shape throws a cast exception, which is logged, and null is returned.
                var nodedetails = (BusinessLogic.NodeDetails)((BusinessLogic.TagValue)node.Tag).Tag;
                if (nodedetails.isCountShown)
                {
                    // The text is cut at the last "(", so "Inbox (12)" gives "Inbox " with its
                    // trailing space kept, and "Re (draft) (3)" gives "Re (draft) ". If the text
                    // has no "(", LastIndexOf returns -1, Substring throws, and the method returns
                    // null.
                    nodeText = node.Text.Substring(0, node.Text.LastIndexOf("("));
                }
                else
                {
                    nodeText = node.Text;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNodeTextWithoutCount", exp);
            }
            return nodeText;
        }

        /// <summary>
        /// This method switchs the view of the mail as per the view 
        /// passed in the Arguments
        /// </summary>
        /// <param name="p_View"></param>
        internal void SwitchView(View p_View)
        {
            try
            {
                // Tree nodes are unchecked before either view is shown.
                if (UnCheckTreeNodeEvent != null)
                    UnCheckTreeNodeEvent();

                // For the conversation view, privilege options are turned off, and the menu offers
                // only the normal view as the next switch.
                if (p_View == View.ConversationView)
                {
                    if (EnableOrDisablePrevilegeOptionEvent != null)
                    {
                        EnableOrDisablePrevilegeOptionEvent(false);
                    }

                    EnableOrDisableConversationOption(false);
                    EnableOrDisableNormalOption(true);

                    // Properties are copied onto the conversation view before it is shown, so
                    // hidden columns, grouping, sorting and header labels are in place when it
                    // becomes visible.
                    SetPropertiesOfConversationView();
                    ShowOrHideDataGridView(false);
                    // BusinessLogic.ViewSwitched is true only for the duration of the show call
                    // and of the data fetch below, so handlers that run inside those calls can
                    // tell that a view switch is under way.
                    BusinessLogic.ViewSwitched = true;
                    ShowOrHideConversationView(true);
                    BusinessLogic.ViewSwitched = false;
                    SetNullObjectToSysMailPreviewTabControl();

                    if (GetSelectedNodesDT_Event != null)
                    {
                        BusinessLogic.ViewSwitched = true;
                        // The selected nodes' table for the current context is fetched first. The
                        // old conversation data and cached comments are then cleared, and the new
                        // table is loaded.
                        DataTable dt = GetSelectedNodesDT_Event(MessageClass.m_strCurrentContext);
                        BusinessLogic.ViewSwitched = false;
                        ClearDataOfConversationView();
                        LoadDatatable_ConvView(dt);
                        // Column headers are relabelled again after the load, so rows loaded into
                        // new groups also get localized captions.
                        if (GetColumnNamesAndDisplayNamesEvent != null)
                        {
                            Dictionary<string, string> columnDisplayNames = GetColumnNamesAndDisplayNamesEvent();
                            m_objConversationView.ChangeLanguage(columnDisplayNames);
                            columnDisplayNames = null;
                        }
                        // A row click is replayed so the preview shows the conversation row that
                        // is now selected.
                        CallTreeListViewRowClickOfrConversationView();
                    }
                    if (ViewSwitchedEvent != null)
                        ViewSwitchedEvent(View.ConversationView);
                }
                else
                {
                    // Returning to the normal view turns the privilege options back on and offers
                    // only the conversation view as the next switch.
                    if (EnableOrDisablePrevilegeOptionEvent != null)
                    {
                        EnableOrDisablePrevilegeOptionEvent(true);
                    }

                    EnableOrDisableNormalOption(false);
                    EnableOrDisableConversationOption(true);

                    // The preview control is cleared before the grid is shown, so it does not keep
                    // showing the mail from the conversation view.
                    SetNullObjectToSysMailPreviewTabControl();
                    ShowOrHideDataGridView(true);
                    ShowOrHideConversationView(false);

                    if (ViewSwitchedEvent != null)
                    {
                        ViewSwitchedEvent(View.NormalView);

                        // The grid refresh runs only when ViewSwitchedEvent has a subscriber and
                        // the current context is not the evidence list.
                        if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
                        {
                            dataGridView_MailItems.UpdateSysGridView();
                        }
                    }

                    // CallCelllClick runs in the normal-view branch whether or not
                    // ViewSwitchedEvent has subscribers.
                    CallCelllClick();
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SwitchView", exp);
            }
        }

        internal void SetSelectedFolder(string FolderText)
        {
            const string METHOD_NAME = "SetSelectedFolder";
            try
            {
                if (this.InvokeRequired)
                {
                    // The folder text is passed through Invoke as the single argument of the
                    // re-entered call.
                    this.Invoke(new ChangeFolderText(SetSelectedFolder), FolderText);
                    return;
                }
                lblSelectedFolder.Text = FolderText;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        private void ShowOrHideDataGridView(bool Visible)
        {
            const string METHOD_NAME = "ShowOrHideDataGridView";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(ShowOrHideDataGridView), Visible);
                    return;
                }
                // Only the mail grid's visibility changes here; the conversation view is toggled
                // separately by ShowOrHideConversationView.
                dataGridView_MailItems.Visible = Visible;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        internal void ShowOrHideConversationView(bool Visible)
        {
            const string METHOD_NAME = "ShowOrHideConversationView";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(ShowOrHideConversationView), Visible);
                    return;
                }
                m_objConversationView.Visible = Visible;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        internal void CallTreeListViewRowClickOfrConversationView()
        {
            // The click is forwarded with no null or added check on the conversation view.
            m_objConversationView.CallGridViewRowClick();
        }

        /// <summary>
        /// This method provides the Language Translation in Conversation View
        /// </summary>
        /// <param name="ColumnNamesAndTheirDisplayNames"></param>
        internal void ChangeLanguage(Dictionary<string, string> ColumnNamesAndTheirDisplayNames)
        {
            try
            {
                // Unlike the parameterless ChangeLanguage overload, this one applies the display
                // names it is given and does not query GetColumnNamesAndDisplayNamesEvent.
                m_objConversationView.ChangeLanguage(ColumnNamesAndTheirDisplayNames);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "ChangeLanguage", exp);
            }
        }

        /// <summary>
        /// This method sets the properties of Conversation View
        /// </summary>
        private void SetPropertiesOfConversationView()
        {
            try
            {
                // Each setting is copied only when its event has a handler. Without one, the
                // conversation view keeps whatever value it already had.
                if (GetColumnsToHideEvent != null)
                    m_objConversationView.HideColumns = GetColumnsToHideEvent();
                if (GetHeaderColumnImagesEvent != null)
                    m_objConversationView.HeaderColumnImages = GetHeaderColumnImagesEvent();
                if (GetTagColumnNameEvent != null)
                    m_objConversationView.TagColName = GetTagColumnNameEvent();
                if (GetGroupByColumnsEvent != null)
                    m_objConversationView.GroupByColumns = GetGroupByColumnsEvent();
                if (GetSortByColumnEvent != null)
                    m_objConversationView.SortByColNames = GetSortByColumnEvent();
                if (GetSelectColumnNameEvent != null)
                    m_objConversationView.SelectColumnName = GetSelectColumnNameEvent();

                // These values are fixed rather than taken from events: the shared font,
                // descending item sort, and 50 as the view's row refresh interval.
                m_objConversationView.Font = m_font;
                m_objConversationView.SortColumnDirection = SortDirection.Descending;
                m_objConversationView.RefreshGridViewAfterNRows = 50;

                // Header checkbox details are taken only when that event has a handler.
                if (GetHeaderCheckBoxDetails != null)
                    m_objConversationView.HeaderChkBoxDetails = GetHeaderCheckBoxDetails();

                if (GetColumnNamesAndDisplayNamesEvent != null)
                {
                    Dictionary<string, string> columnDisplayNames = GetColumnNamesAndDisplayNamesEvent();
                    m_objConversationView.ChangeLanguage(columnDisplayNames);
                    columnDisplayNames = null;
                }

                // Groups are sorted ascending while the items inside them were set to sort
                // descending.
                m_objConversationView.GroupsSortColumnDirection = SortDirection.Ascending;
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetPropertiesOfConversationView", exp);
            }
        }

        /// <summary>
        /// This method helps to Add control to the Spliter Control panel
        /// </summary>
        /// <param name="p_objSplitContainer"></param>
        /// <param name="p_objControl"></param>
        /// <param name="PanelIndexOnWhichToAdd"></param>
        private void AddControlToSplitterControlPanel(SplitContainer p_objSplitContainer, Control p_objControl, int PanelIndexOnWhichToAdd)
        {
            const string METHOD_NAME = "AddControlToSplitterControlPanel";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddControlToSplitterDelegate(AddControlToSplitterControlPanel), p_objSplitContainer, p_objControl, PanelIndexOnWhichToAdd);
                    return;
                }

                // Panel 1 is emptied first (any exception from Clear is swallowed), and the
                // control is made visible before being added. Panel 2 gets the control added
                // without clearing it or changing Visible, so existing controls stay. Any other
                // index does nothing.
                if (PanelIndexOnWhichToAdd == 1)
                {
                    try
                    {
                        p_objSplitContainer.Panel1.Controls.Clear();
                    }
                    catch (Exception)
                    {
                    }

                    p_objControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    p_objControl.Visible = true;
                    p_objSplitContainer.Panel1.Controls.Add(p_objControl);
                }
                else if (PanelIndexOnWhichToAdd == 2)
                {
                    p_objControl.Dock = System.Windows.Forms.DockStyle.Fill;
                    p_objSplitContainer.Panel2.Controls.Add(p_objControl);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Register the events of MailPreviewTabControl
        /// </summary>
        private void RegisterEvents_MailPreviewTabControl()
        {
            const string METHOD_NAME = "RegisterEvents_MailPreviewTabControl";
            try
            {
                // Three preview events are wired to the handlers below: comment submission,
                // comment retrieval and loading an item by ID.
                m_sysMailPreviewTabControl.OnSubmitComments += new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.SubmitComments(MailPreviewTabControl_OnSubmitComments);
                m_sysMailPreviewTabControl.OnGetComments += new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.GetComments(MailPreviewTabControl_OnGetComments);
                m_sysMailPreviewTabControl.OnRequestItem += new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.RequestItem(MailPreviewTabControl_OnRequestItem);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
        }

        /// <summary>
        /// Returns the visibility details of the control based on to Evidence or Search
        /// </summary>
        /// <param name="IsCalledFromEvidence"></param>
        /// <returns></returns>
        private SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails GetTabsVisibility(bool IsCalledFromEvidence)
        {
            SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails tabPageVisibleDetails = null;
            try
            {
                // Both branches build the same set of tabs except for comments. Outside evidence
                // the comments tab is always hidden; in evidence it is hidden only in mail
                // conversion mode. Attachment properties and both contact tabs are always hidden,
                // and the email hop tab is hidden in conversion mode.
                if (!IsCalledFromEvidence)
                {
                    tabPageVisibleDetails = new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails();

                    tabPageVisibleDetails.CommentsView = false;
                    tabPageVisibleDetails.AttachmentPropertiesView = false;
                    tabPageVisibleDetails.AttachmentView = true;
                    tabPageVisibleDetails.ContactPropertyView = false;
                    tabPageVisibleDetails.ContactView = false;

                    // Mail conversion mode hides the email hop tab for search results.
                    if (Features.IsMailConversionMode)
                    {
                        tabPageVisibleDetails.EmailHopView = false;
                    }
                    else
                    {
                        tabPageVisibleDetails.EmailHopView = true;
                    }

                    tabPageVisibleDetails.HexView = true;
                    tabPageVisibleDetails.HTMLView = true;
                    tabPageVisibleDetails.MailPropertiesView = true;
                    tabPageVisibleDetails.MessageHeaderView = true;
                    tabPageVisibleDetails.MIMEView = true;
                    tabPageVisibleDetails.NormalMailView = true;
                    tabPageVisibleDetails.RTFView = true;
                }
                else
                {
                    tabPageVisibleDetails = new SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl.TabsVisibilityDetails();
                    tabPageVisibleDetails.AttachmentPropertiesView = false;
                    tabPageVisibleDetails.AttachmentView = true;
                    // In evidence, conversion mode hides both the comments tab and the email hop
                    // tab together.
                    if (Features.IsMailConversionMode)
                    {
                        tabPageVisibleDetails.CommentsView = false;
                        tabPageVisibleDetails.EmailHopView = false;
                    }
                    else
                    {
                        tabPageVisibleDetails.CommentsView = true;
                        tabPageVisibleDetails.EmailHopView = true;
                    }
                    tabPageVisibleDetails.ContactPropertyView = false;
                    tabPageVisibleDetails.ContactView = false;
                    tabPageVisibleDetails.HexView = true;
                    tabPageVisibleDetails.HTMLView = true;
                    tabPageVisibleDetails.MailPropertiesView = true;
                    tabPageVisibleDetails.MessageHeaderView = true;
                    tabPageVisibleDetails.MIMEView = true;
                    tabPageVisibleDetails.NormalMailView = true;
                    tabPageVisibleDetails.RTFView = true;
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTabsVisibility", exp);
            }
            // Null is returned only if building the details object throws.
            return tabPageVisibleDetails;
        }

        /// <summary>
        /// Loads the Item
        /// </summary>
        /// <param name="p_itemID"></param>
        /// <returns></returns>
        private object MailPreviewTabControl_OnRequestItem(object p_itemID)
        {
            const string METHOD_NAME = "MailPreviewTabControl_OnRequestItem";
            object objItem = null;
            try
            {
                // The preview's requested ID is passed straight to the business logic's database
                // lookup; on an exception, null is returned.
                objItem = m_objBusinessLogic.GetSearchItem_DB(p_itemID);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, exp);
            }
            finally
            {
                // Assigning null here changes only this method's copy of the parameter; the
                // caller's reference is unaffected.
                p_itemID = null;
            }
            return objItem;
        }

        /// <summary>
        /// Submits comments
        /// </summary>
        /// <param name="p_strComment"></param>
        private void MailPreviewTabControl_OnSubmitComments(string p_strComment)
        {
            string selectedID = null;
            try
            {
                if (!IsConversationViewAdded())
                {
                    // In the normal view, the comment goes to the first selected row. If no row is
                    // selected, SelectedRows[0] throws, the exception is logged, nothing is saved
                    // and no alert appears.
                    selectedID = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);

                    // The filter has the form <COMPLETE_MAIL_ID column>='<id>', and the first
                    // matching cache row's COMMENTS cell is updated in memory so the grid's cache
                    // matches what is saved.
                    DataRow[] dtcache = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + selectedID + "'");
                    if (dtcache != null && dtcache.Length > 0)
                    {
                        dtcache[0][Mail_DataStore.MailsDTCols.COMMENTS] = p_strComment;
                    }
                }
                else
                {
                    // In the conversation view, the selected item's complete mail ID is used to
                    // write the comment into that row's cell and also becomes the ID that is
                    // saved.
                    object CurrentlySelectedCompleteMailID = m_objConversationView.GetCurrentlySelectedItem();
                    m_objConversationView.SetCellValue(CurrentlySelectedCompleteMailID, Mail_DataStore.MailsDTCols.COMMENTS, p_strComment);
                    selectedID = Convert.ToString(CurrentlySelectedCompleteMailID);
                }
                // The comment is written to the evidence store together with the grid's cache
                // table, whichever view supplied the ID.
                m_objBusinessLogic.AddcommentsToEvidence_DB(MessageClass.EvidenceType.Mails, dataGridView_MailItems.m_dtCacheSource, selectedID, p_strComment);

                // The success alert is shown only when every earlier step completed without an
                // exception.
                SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_COMMENTS_ADDED_SUCCESSFULLY, Choice.Ok, IconType.Info);
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "MailPreviewTabControl_OnSubmitComments", exp);
            }
        }

        /// <summary>
        /// returns the comments
        /// </summary>
        /// <returns></returns>
        private string MailPreviewTabControl_OnGetComments()
        {
            try
            {
                // The lookup reads ReviewMailDT when it has rows and the grid's cache table
                // otherwise. If ReviewMailDT has rows but none match, the cache is not consulted
                // and null is returned.
                if (!IsConversationViewAdded())
                {
                    DataGridViewSelectedRowCollection dataGridViewSelectedRows = dataGridView_MailItems.SelectedRows;
                    if (dataGridViewSelectedRows != null && dataGridViewSelectedRows.Count > 0)
                    {
                        // In the normal view, the first selected grid row supplies the complete
                        // mail ID used in the filter.
                        if (m_objBusinessLogic.ReviewMailDT != null && m_objBusinessLogic.ReviewMailDT.Rows.Count > 0)
                        {
                            DataRow[] drow = m_objBusinessLogic.ReviewMailDT.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + Convert.ToString(dataGridViewSelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value) + "'");
                            if (drow != null && drow.Length > 0)
                            {
                                return Convert.ToString(drow[0][Mail_DataStore.MailsDTCols.COMMENTS]);
                            }
                        }
                        else if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                        {
                            DataRow[] drow = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + Convert.ToString(dataGridViewSelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value) + "'");
                            if (drow != null && drow.Length > 0)
                            {
                                return Convert.ToString(drow[0][Mail_DataStore.MailsDTCols.COMMENTS]);
                            }
                        }
                    }
                }
                else
                {
                    // In the conversation view, the selected item's ID is used; null means no
                    // selection, and the method returns null.
                    object CurrentlySelectedCompleteMailID = m_objConversationView.GetCurrentlySelectedItem();
                    if (CurrentlySelectedCompleteMailID != null)
                    {
                        if (m_objBusinessLogic.ReviewMailDT != null && m_objBusinessLogic.ReviewMailDT.Rows.Count > 0)
                        {
                            DataRow[] drow = m_objBusinessLogic.ReviewMailDT.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + Convert.ToString(CurrentlySelectedCompleteMailID) + "'");
                            if (drow != null && drow.Length > 0)
                            {
                                return Convert.ToString(drow[0][Mail_DataStore.MailsDTCols.COMMENTS]);
                            }
                        }
                        else if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                        {
                            DataRow[] drow = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + Convert.ToString(CurrentlySelectedCompleteMailID) + "'");
                            if (drow != null && drow.Length > 0)
                            {
                                return Convert.ToString(drow[0][Mail_DataStore.MailsDTCols.COMMENTS]);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "MailPreviewTabControl_OnGetComments()", exp);
            }
            // Null is returned when nothing is selected, no table has rows, no row matches, or an
            // exception occurs.
            return null;
        }

        /// <summary>
        /// Returns whether the Grid holds a PictureBox or a CheckBox control
        /// </summary>
        /// <param name="p_bPicBox"></param>
        /// <param name="p_bChkBox"></param>
        internal void CheckGridColumnForPBoxNChkBox(out bool p_bPicBox, out bool p_bChkBox)
        {
            // Both outputs are set before the try so they are defined even if reading the grid
            // throws.
            p_bPicBox = false;
            p_bChkBox = false;
            try
            {
                // The loop walks the grid's hosted child controls, not its columns.
                var grdCol = dataGridView_MailItems.Controls;
                if (grdCol != null && grdCol.Count > 0)
                {
                    foreach (var col in grdCol)
                    {
                        try
                        {
                            // Types are compared by full name, ignoring case, so only a control of
                            // exactly PictureBox or CheckBox type matches; a derived type has a
                            // different name. A failure on one control is logged and the loop
                            // continues.
                            if (col.GetType().ToString().ToLower() == typeof(PictureBox).ToString().ToLower())
                            {
                                p_bPicBox = true;
                            }
                            else if (col.GetType().ToString().ToLower() == typeof(CheckBox).ToString().ToLower())
                            {
                                p_bChkBox = true;
                            }
                        }
                        catch (Exception exp)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "CheckGridColumnForPBoxNChkBox()", exp);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckGridColumnForPBoxNChkBox()", exp);
            }
        }

        /// <summary>
        /// This method is called on Mouse right click of each cell of dataGridView_MailItems
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dataGridView_MailItems_MouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            DataGridViewCellEventArgs e1;
            DataGridViewRow dgvRow = null;
            int cnt = -1;

            try
            {
                // Clicks are ignored while a mail preview is loading.
                if (MessageClass.MailPreviewInProgress)
                {
                    return;
                }

                cnt = dataGridView_MailItems.Rows.Count;
                // Only a right button press on a grid that has rows goes further.
                if ((cnt > 0) && (e.Button == MouseButtons.Right))
                {
                    MessageClass.m_bIsExportViaSendForReview = false;
                    // A right-click on a row other than the last one selected first replays a cell
                    // click on the IsHiddenTag column, so that row's mail is loaded as with a left
                    // click.
                    if (e.RowIndex != MessageClass.LastMailListDGVRowIndexSelected)
                    {
                        e1 = new DataGridViewCellEventArgs((int)GridStaticColumns.IsHiddenTag, e.RowIndex);
                        dataGridView_MailItems_CellClick(sender, e1);
                        dgvRow = dataGridView_MailItems.Rows[e.RowIndex];

                        // An existing multi-row selection is kept when the clicked row is part of
                        // it. With at most one row selected, or a click outside the selection, the
                        // selection is cleared before the clicked row is selected.
                        if (dataGridView_MailItems.SelectedRows.Count <= 1 || !dataGridView_MailItems.SelectedRows.Contains(dataGridView_MailItems.Rows[e.RowIndex]))
                        {
                            dataGridView_MailItems.ClearSelection();
                        }

                        dataGridView_MailItems.Rows[e.RowIndex].Selected = true;
                    }

                    // The progress flag is checked again because the replayed cell click may have
                    // started a preview; in that case no context menu is shown.
                    if (MessageClass.MailPreviewInProgress)
                    {
                        return;
                    }

                    dgvRow = dataGridView_MailItems.Rows[e.RowIndex];
                    // The row index is stored so that the next right-click on the same row skips
                    // the replayed click.
                    MessageClass.LastMailListDGVRowIndexSelected = e.RowIndex;
                    bool isContextCalled;
                    // The context menu gets false for the normal grid, the row's complete mail ID
                    // cell, and the row itself.
                    ShowContextMenu(false, dgvRow.Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID], ref dgvRow, out isContextCalled);
                    if (isContextCalled)
                    {
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_MailItems_MouseClick", exp);
            }
        }

        /// <summary>
        /// Called when mouse right click on each row of Conversation View
        /// </summary>
        /// <param name="TagValue"></param>
        private void ConversationViewMouseRightClick(object TagValue)
        {
            DataGridViewRow dgvRow = null;
            int rowcount = -1;

            try
            {
                try
                {
                    // Right-clicks are ignored while a conversation preview is loading.
                    if (MessageClass.ConversationMailPreviewInProgress)
                        return;

                    rowcount = m_objConversationView.GetTotalRowsCount();

                    if (rowcount > 0)
                    {
                        MessageClass.m_bIsExportViaSendForReview = false;
                        // Both sides are typed as object, so != compares references. A tag equal
                        // in value but held in a different instance counts as a new row and
                        // triggers the replayed click.
                        if (TagValue != MessageClass.LastConversationRowTagSelected)
                        {
                            // The replayed click loads the mail for this tag, which may set the
                            // preview-in-progress flag checked just below.
                            Conversation_CellClick_GetMail(TagValue, null);
                        }
                        if (MessageClass.ConversationMailPreviewInProgress)
                        {
                            return;
                        }

                        // The tag is recorded as the last selected row, so a second right-click on
                        // the same row skips the replayed click.
                        MessageClass.LastConversationRowTagSelected = TagValue;

                        bool isContextCalled;
                        // For the conversation view the tag is passed instead of a grid cell, and
                        // dgvRow stays null.
                        ShowContextMenu(true, TagValue, ref dgvRow, out isContextCalled);
                        if (isContextCalled)
                        {
                            return;
                        }
                    }
                }
                catch (Exception exp)
                {
                    m_objLogFile.LogError(CLASS_NAME, "ConversationViewMouseRightClick", exp);
                }
            }
            finally
            {
                // Clearing TagValue affects only this method's parameter, not the caller's
                // reference.
                TagValue = null;
            }
        }

        #endregion
    }
}

/*
 * Connects the form to events raised by its evidence list and its all-file grid, and does the work
 * those events ask for. The evidence list gets its column setup, its sort and group columns, the
 * selected evidence node and the loading state from the form through handlers that
 * RegisterEvidenceEvents subscribes. It also reports removed items so that the counts in the
 * evidence tree go down. The all-file grid raises events to queue files picked from E01 containers
 * for scanning, to read their cached file tables, to edit case details and to open chosen files.
 * Opening a file switches the form to the mails or search tab and hands the file set to a
 * thread-pool thread, which shows the loading strip and calls AddSelectedFiles. A mails-tree
 * background worker disables the folder tree while it loads a folder and enables it again when it
 * finishes.
 */
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
namespace MailExaminer.Forms
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using TORTEZA.MailExaminerCommon;
    using TORTEZA.SysMessagingItems;
    using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
    using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;

    using CG.Controls.NavigationBar;

    using DevComponents.DotNetBar;

    using MailExaminer.Classes;
    using MailExaminer.UserControls;

    using MailExaminerManager;

    using MRG.Controls.UI;

    using SYSLocalLibrary;
    using System.Runtime.Serialization.Formatters.Binary;
    using Logger;
    using SysFramework.Tools.SysForm;
    using SysFramework.Tools;
    using SysFramework.Tools.SysTreeView;
    using TORTEZA;

    #endregion Namespaces

    /// <summary>
    /// This is the user interface for Outlook View. Outlook View allows user to view his files
    /// in easy way.
    /// </summary>
    public partial class OutlookView : SysForm
    {
        #region Background Worker for Mails Tree View

        /// <summary>
        /// Handles the RunWorkerCompleted event of the m_MailsTreeViewBackgroundWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_MailsTreeViewBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs once DoWork has returned. DoWork catches and logs its own errors, so this
            // handler also runs after a failed load, and the folder tree that DoWork disabled is
            // enabled again either way.
            try
            {
                EnableOrDisableTreeView(trvFolder, true);
            }
            catch (Exception objException)
            {
                // Errors are logged and not rethrown, so nothing escapes the event handler.
                m_objLogFile.LogError(CLASS_NAME, "m_MailsTreeViewBackgroundWorker_RunWorkerCompleted", objException);
            }
        }

        /// <summary>
        /// Handles the DoWork event of the m_MailsTreeViewBackgroundWorker control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_MailsTreeViewBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The tree is disabled first and enabled again by
            // RunWorkerCompleted, so the user cannot pick another folder while this one loads.
            try
            {
                EnableOrDisableTreeView(trvFolder, false);
                // Whoever starts the worker must pass a FolderAfterSelectParams as the argument.
                // Any other type makes this cast throw. The error is logged, no folder is loaded,
                // and the completed handler still enables the tree.
                FolderAfterSelectParams objParams = (FolderAfterSelectParams)e.Argument;
                // The whole folder load runs here, off the UI thread.
                MailsTreeViewFolderAfterSelect(objParams);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_MailsTreeViewBackgroundWorker_DoWork", objException);
            }
        }

        #endregion Background Worker for Mails Tree View

        #region Evidence related events

        /// <summary>
        /// This method will register the events with the object of Evidence UserControl.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterEvidenceEvents()
        {
            // Must run after m_objEvidenceList exists. Each line adds one handler to a multicast
            // event, so a second call would subscribe every handler twice. A single removal would
            // then, for example, lower the evidence counts twice.
            this.m_objEvidenceList.eDisableToolStripButtons += new MailExaminer.UserControls.EvidenceList.EnableDisableAddFileNExportButton(m_objEvidenceList_eDisableToolStripButtons);
            this.m_objEvidenceList.eDisableEvidenceTreeView += new UserControls.EvidenceList.EnableDisableEvidenceTreeView(m_objEvidenceList_eDisableEvidenceTreeView);
            this.m_objEvidenceList.e_ExportCheckedItems += new UserControls.EvidenceList.ExportCheckedItems(m_objEvidenceList_e_ExportCheckedItems);
            this.m_objEvidenceList.IsEvidenceViewEvent += new UserControls.EvidenceList.IsEvidenceView(m_objEvidenceList_IsEvidenceViewEvent);
            // The evidence list shares its image lookup with the all-file grid, which subscribes
            // the same m_objBusinessLogic_GetImageEvent handler in AllFileDataInitialisation.
            this.m_objEvidenceList.GetImageEvent += new UserControls.EvidenceList.GetImageDelegate(m_objBusinessLogic_GetImageEvent);
            this.m_objEvidenceList.eEnableAddToEvidence += new UserControls.EvidenceList.EnableAddToEvidenceDel(m_objEvidenceList_eEnableAddToEvidence);
            // Exports of checked attachments in the evidence list go to the same handler that the
            // attachment list's export event uses.
            this.m_objEvidenceList.e_ExportAttachmentCheckedItems += new UserControls.EvidenceList.ExportAttachmentCheckedItems(m_objAttachmentList_e_ExportCheckedItems);
            // The following query events let the evidence list read its group-by, sort, tag,
            // hidden, header-image and select column settings from the form on demand, instead of
            // keeping its own copies.
            this.m_objEvidenceList.GetGroupByColumnsEvent += new UserControls.EvidenceList.GetGroupByColumnsDelegate(m_objEvidenceList_GetGroupByColumnsEvent);
            this.m_objEvidenceList.GetSortByColumnEvent += new UserControls.EvidenceList.GetSortByColumnDelegate(m_objEvidenceList_GetSortByColumnEvent);
            this.m_objEvidenceList.GetTagColumnNameEvent += new UserControls.EvidenceList.GetTagColumnNameDelegate(m_objEvidenceList_GetTagColumnNameEvent);
            this.m_objEvidenceList.GetColumnsToHideEvent += new UserControls.EvidenceList.GetColumnsToHideDelegate(m_objEvidenceList_GetColumnsToHideEvent);
            this.m_objEvidenceList.GetHeaderColumnImagesEvent += new UserControls.EvidenceList.GetHeaderColumImagesDelegate(m_objEvidenceList_GetHeaderColumnImagesEvent);
            this.m_objEvidenceList.GetSelectColumnNameEvent += new UserControls.EvidenceList.GetSelectColumnNameDelegate(m_objEvidenceList_GetSelectColumnNameEvent);
            this.m_objEvidenceList.GetSelectedTreeNodeEvent += new UserControls.EvidenceList.GetSelectedTreeNodeDelegate(m_objEvidenceList_GetSelectedTreeNodeEvent);
            this.m_objEvidenceList.GetSelectedEvidenceTreeNodeEvent += new UserControls.EvidenceList.GetSelectedEvidenceTreeNodeDelegate(m_objEvidenceList_GetSelectedEvidenceTreeNodeEvent);
            this.m_objEvidenceList.GetTotalNumberOfRecordsToShowInConversationViewEvent += new UserControls.EvidenceList.GetTotalNumberOfRecordsToShowInConversationViewDelegate(m_objEvidenceList_GetTotalNumberOfRecordsToShowInConversationViewEvent);
            this.m_objEvidenceList.GetColNamesAndDisNamesEvent += new UserControls.EvidenceList.GetColNamesAndDisNamesDelegate(m_objEvidenceList_GetColNamesAndDisNamesEvent);
            // The show/hide pair only toggles the loading strip. The pair that follows also
            // disables or enables the navigation bar.
            this.m_objEvidenceList.ShowLoadingEvent += new UserControls.EvidenceList.ShowLoadingDelegate(m_objEvidenceList_ShowLoadingEvent);
            this.m_objEvidenceList.HideLoadingEvent += new UserControls.EvidenceList.HideLoadingDelegate(m_objEvidenceList_HideLoadingEvent);
            this.m_objEvidenceList.DisableNavigationBarAndShowLoadingEvent += new UserControls.EvidenceList.DisableNavigationBarAndShowLoadingDelegate(m_objEvidenceList_DisableNavigationBarAndShowLoadingEvent);
            this.m_objEvidenceList.EnableNavigationBarAndHideLoadingDelegateEvent += new UserControls.EvidenceList.EnableNavigationBarAndHideLoadingDelegate(m_objEvidenceList_EnableNavigationBarAndHideLoadingDelegateEvent);
            // Raised when items leave the evidence list. The handler lowers the counts in
            // trvEvidence.
            this.m_objEvidenceList.DecrementEvidenceNodeCountEvent += new UserControls.EvidenceList.DecrementEvidenceNodeCountDelegate(m_objEvidenceList_DecrementEvidenceNodeCountEvent);
        }

        /// <summary>
        /// Handles the DecrementEvidenceNodeCountEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <param name="ReaderID">The object id.</param>
        /// <param name="p_EvidenceType">The evidence type.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objEvidenceList_DecrementEvidenceNodeCountEvent(string ReaderID, MessageClass.EvidenceType p_EvidenceType)
        {
            // Looks up the evidence tree node for the reader ID and lowers its counts. If no node
            // matches, the lookup returns null and nothing changes.
            try
            {
                TreeNode selectedNode = m_objBusinessLogic.findEvidenceTreeNode(trvEvidence, ReaderID);

                if (selectedNode != null)
                {
                    // The false flag makes updateEvidenceTreeNode lower the counts, not raise
                    // them.
                    updateEvidenceTreeNode(selectedNode, p_EvidenceType, false);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_DecrementEvidenceNodeCountEvent", ex);
            }
        }

        /// <summary>
        /// Updates the evidence tree node.
        /// </summary>
        /// <param name="p_Node">The tree node.</param>
        /// <param name="p_EvidenceType">Type of the evidence.</param>
        /// <param name="p_incrementCount">If set to <c>true</c> [p_increment count].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateEvidenceTreeNode(TreeNode p_Node, MessageClass.EvidenceType p_EvidenceType, bool p_incrementCount)
        {
            // Changes the count on two nodes for every evidence type: the given source node and
            // the m_objEvidenceAll root. For mails and attachments it also changes the matching
            // child under each of them, so four nodes change. A null node changes nothing.
            try
            {
                if (p_Node != null)
                {
                    // The parent nodes are updated before the children are indexed. If a child is
                    // missing, these two changes are already made when the exception is caught
                    // below.
                    m_objBusinessLogic.UpdateTreeNodeMailsCount(p_Node, p_incrementCount);
                    m_objBusinessLogic.UpdateTreeNodeMailsCount(m_objEvidenceAll, p_incrementCount);

                    // Children are reached by position: index 0 holds the mails count and index 1
                    // the attachments count, under both p_Node and m_objEvidenceAll. For example,
                    // removing one attachment with p_incrementCount false lowers p_Node,
                    // m_objEvidenceAll, p_Node.Nodes[1] and m_objEvidenceAll.Nodes[1]. A node with
                    // fewer children makes the indexer throw, and that error is logged.
                    if (p_EvidenceType == Classes.MessageClass.EvidenceType.Mails)
                    {
                        m_objBusinessLogic.UpdateTreeNodeMailsCount(p_Node.Nodes[0], p_incrementCount);
                        m_objBusinessLogic.UpdateTreeNodeMailsCount(m_objEvidenceAll.Nodes[0], p_incrementCount);
                    }
                    else if (p_EvidenceType == Classes.MessageClass.EvidenceType.Attachment)
                    {
                        m_objBusinessLogic.UpdateTreeNodeMailsCount(p_Node.Nodes[1], p_incrementCount);
                        m_objBusinessLogic.UpdateTreeNodeMailsCount(m_objEvidenceAll.Nodes[1], p_incrementCount);
                    }
                }
            }
            catch (Exception ex)
            {
                // Count errors are logged only. The tree can then show counts that do not match
                // the evidence list.
                m_objLogFile.LogError(CLASS_NAME, "updateEvidenceTreeNode", ex);
            }
        }

        /// <summary>
        /// Handles the EnableNavigationBarAndHideLoadingDelegateEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objEvidenceList_EnableNavigationBarAndHideLoadingDelegateEvent()
        {
            // Can be raised from a worker thread. When InvokeRequired is true, the method calls
            // itself on the UI thread through Invoke, which blocks the caller until that call
            // finishes. On the second pass InvokeRequired is false and the else branch touches the
            // controls.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(m_objEvidenceList_EnableNavigationBarAndHideLoadingDelegateEvent));
                }
                else
                {
                    // Mirrors the disable handler below. The navigation bar comes back before the
                    // loading strip is hidden.
                    this.exNavigationBar.Enabled = true;
                    m_objBusinessLogic_DisableLoadingToolStrip();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_EnableNavigationBarAndHideLoadingDelegateEvent", ex);
            }
        }

        /// <summary>
        /// Handles the DisableNavigationBarAndShowLoadingEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objEvidenceList_DisableNavigationBarAndShowLoadingEvent()
        {
            // Same thread handling as the enable handler. The bar is disabled so the user cannot
            // change views while the evidence list is busy.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(m_objEvidenceList_DisableNavigationBarAndShowLoadingEvent));
                }
                else
                {
                    // Disabling exNavigationBar blocks switching panels until
                    // EnableNavigationBarAndHideLoadingDelegateEvent is raised.
                    this.exNavigationBar.Enabled = false;
                    m_objBusinessLogic_EnableLoadingToolStrip();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_DisableNavigationBarAndShowLoadingEvent", ex);
            }
        }

        /// <summary>
        /// Handles the HideLoadingEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objEvidenceList_HideLoadingEvent()
        {
            // Unlike the navigation-bar pair, this handler makes no thread check. The call runs on
            // whichever thread raised the event.
            m_objBusinessLogic_DisableLoadingToolStrip();
        }

        /// <summary>
        /// Handles the ShowLoadingEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objEvidenceList_ShowLoadingEvent()
        {
            // Also runs on the raising thread, without its own InvokeRequired check.
            m_objBusinessLogic_EnableLoadingToolStrip();
        }

        /// <summary>
        /// Handles the GetColNamesAndDisNamesEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, string> m_objEvidenceList_GetColNamesAndDisNamesEvent()
        {
            // The evidence list gets the map of column names to display names from the same
            // handler that serves the mails list.
            return m_objMailsList_GetColumnNamesAndDisplayNamesEvent();
        }

        /// <summary>
        /// Handles the GetTotalNumberOfRecordsToShowInConversationViewEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>The total number of records in conversation view.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int m_objEvidenceList_GetTotalNumberOfRecordsToShowInConversationViewEvent()
        {
            // Returns the current value of the field. Nothing in this handler computes or changes
            // the limit.
            return this.m_TotalRecordsToShowInConversationView;
        }

        /// <summary>
        /// Handles the GetSelectedEvidenceTreeNodeEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode m_objEvidenceList_GetSelectedEvidenceTreeNodeEvent()
        {
            // Returns the node selected in trvEvidence, or null when nothing is selected or
            // reading the selection throws.
            try
            {
                if (this.trvEvidence.SelectedNode != null)
                {
                    return this.trvEvidence.SelectedNode;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_GetSelectedEvidenceTreeNodeEvent", ex);
            }
            return null;
        }

        /// <summary>
        /// Handles the GetSelectedTreeNodeEvent event of the m_objEvidenceList control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode m_objEvidenceList_GetSelectedTreeNodeEvent()
        {
            // Reads the same trvEvidence selection as the handler above, so both events give the
            // evidence list the same node or null.
            try
            {
                if (this.trvEvidence.SelectedNode != null)
                {
                    return this.trvEvidence.SelectedNode;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_GetSelectedTreeNodeEvent", ex);
            }
            return null;
        }

        /// <summary>
        /// Handles the GetSelectColumnNameEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Returns the tooltip column name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string m_objEvidenceList_GetSelectColumnNameEvent()
        {
            return this.GetSelectColumnName();
        }

        /// <summary>
        /// Handles the GetHeaderColumnImagesEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Returns a dictionary of image values for selected column</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<string, Image> m_objEvidenceList_GetHeaderColumnImagesEvent()
        {
            return this.GetHeaderColumnImages();
        }

        /// <summary>
        /// Handles the GetColumnsToHideEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Returns the list of coloumns to hide.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> m_objEvidenceList_GetColumnsToHideEvent()
        {
            // Hidden columns come from GetEvidenceColumnsToHide. The other column queries here
            // pass straight through to the form's GetSelectColumnName, GetHeaderColumnImages,
            // GetTagColName, GetSortByCols and GetGroupByCols.
            return this.GetEvidenceColumnsToHide();
        }

        /// <summary>
        /// Handles the GetTagColumnNameEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Tag Column name</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string m_objEvidenceList_GetTagColumnNameEvent()
        {
            return this.GetTagColName();
        }

        /// <summary>
        /// Handles the GetSortByColumnEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Returns the list of coloumns.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> m_objEvidenceList_GetSortByColumnEvent()
        {
            return GetSortByCols();
        }

        /// <summary>
        /// Handles the GetGroupByColumnsEvent event of the m_objEvidenceList control.
        /// </summary>
        /// <returns>Returns the list of coloumns name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<string> m_objEvidenceList_GetGroupByColumnsEvent()
        {
            return GetGroupByCols();
        }

        /// <summary>
        /// Handles the SetObjectForPreviewEvent event of the m_objConvView control.
        /// </summary>
        /// <param name="p_objMail">Mail Object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objConvView_SetObjectForPreviewEvent(Mail p_objMail)
        {
            // The conversation view hands a mail to the mails list for preview. When the mails
            // list has not been created yet, the mail is dropped without an error.
            try
            {
                if (this.m_objMailsList != null)
                {
                    this.m_objMailsList.SetObjectToViewOnRunWorkerCOmpleted(p_objMail, true);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "objConvView_SetObjectForPreviewEvent", ex);
            }
        }
        #endregion Evidence related events

        #region Other Events

        /// <summary>
        /// This event is used to get the the tree node from the province path while redirecting from the evidence list
        /// </summary>
        /// <param name="p_Path"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private TreeNode m_objBusinessLogic_GetAttachmentTreeNodeEvent(string p_Path)
        {
            // Returns null when FindTreeNodeByPath finds no match or throws, so callers must check
            // the result before using it.
            TreeNode xNode = null;
            try
            {
                // Searches treeView_Attachments, not the mails tree, by the given path with the
                // extra flag set to true.
                xNode = m_objBusinessLogic.FindTreeNodeByPath(treeView_Attachments, p_Path, true);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_GetTreeNodeEvent", objException);
            }
            return xNode;
        }

        /// <summary>
        /// This method will call when user clicks on any Add to Evidence button.
        /// </summary>
        /// <param name="addOption">The chosen add option.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eOnAddEvidence(string addOption)
        {
            // The option is matched by exact text. The "current item" text passes false and the
            // "selected items" text passes true to AddToEvidenceList, and both use
            // MessageClass.m_strCurrentContext. Any other text, or null, matches no case and does
            // nothing.
            string strMethodName = "m_objBusinessLogic_eOnAddEvidence";
            try
            {
                switch (addOption)
                {
                    case "Add current item to evidence":
                        AddToEvidenceList(false, MessageClass.m_strCurrentContext);
                        break;
                    case "Add selected items to evidence":
                        AddToEvidenceList(true, MessageClass.m_strCurrentContext);
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }
        #endregion Other Events
        #region Initialisation

        /// <summary>
        /// This method will create a new instance of the ControlView User Control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ContactListInitialisation()
        {
            // Creates a new ContactList on every call, replacing any earlier instance held in the
            // field. It is docked to fill but not added to any container here.
            string strMethodName = "ContactListInitialisation";
            try
            {
                m_objContactList = new ContactList(this.m_objBusinessLogic);
                this.m_objContactList.Dock = DockStyle.Fill;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
        }

        #endregion Initialisation

        /// <summary>
        /// This method will hide the Split container and show the all file data view.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAllFileData()
        {
            // Hides the split container and shows the all-file grid in its place.
            // AllFileDataInitialisation must have run first, because m_objAllFileData is used here
            // without a null check.
            string strMethodName = "LoadAllFileData";
            try
            {
                this.splitContainer1.Visible = false;
                m_objAllFileData.Visible = true;
                ToolStrip_Status_OnAllFile_Load();
                m_objAllFileData.Refresh_Sort_UI();
                // The form's status strip is hidden after the grid's status and sort display have
                // been refreshed, while the all-file view is showing.
                this.tableLayout_StatusStrip.Visible = false;
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
        }

        /// <summary>
        /// Initialises the AllFile.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AllFileDataInitialisation()
        {
            string strMethodName = "AllFileDataInitialisation";
            try
            {
                // The grid is built only once, so later calls do nothing and its handlers are
                // never subscribed twice. It starts hidden inside pnlBody until LoadAllFileData
                // shows it.
                if (m_objAllFileData == null)
                {
                    m_objAllFileData = new AllFileData(m_objBusinessLogic, m_font);
                    m_objAllFileData.Dock = DockStyle.Fill;
                    m_objAllFileData.Visible = false;
                    this.pnlBody.Controls.Add(this.m_objAllFileData);

                    // Six grid events are wired to handlers in this form: image lookup, search
                    // right-click, view, link click, reading cached E01 tables and scanning E01
                    // files.
                    m_objAllFileData.GetImageEvent += new AllFileData.GetImageDelegate(m_objBusinessLogic_GetImageEvent);
                    m_objAllFileData.e_OnSearchRightClick += new AllFileData.OnSearchRightClick(m_objAllFileData_e_OnSearchRightClick);
                    m_objAllFileData.e_OnViewClick += new AllFileData.OnViewClickDelegate(m_objAllFileData_OnViewAllClick);
                    m_objAllFileData.eOnLinkClick += new AllFileData.OnLinkClick(m_objAllFileData_eOnLinkClick);
                    m_objAllFileData.GetE01FilesDTEvent += new AllFileData.GetE01FilesDTDelegate(m_objAllFileData_GetE01FilesDTEvent);
                    m_objAllFileData.ScanFilesEvent += new AllFileData.ScanFilesDelegate(m_objAllFileData_ScanFilesEvent);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Handles the ScanFilesEvent event of the m_objAllFileData control.
        /// </summary>
        /// <param name="SelectedFilesFromE01">The selected files from E01.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objAllFileData_ScanFilesEvent(Dictionary<string, E01FileDetails.E01FileInfo> SelectedFilesFromE01)
        {
            // Two dictionaries receive the same entries. Only m_dxmlFileValues goes on to the demo
            // check, the XML file and the grid.
            Dictionary<string, MessageClass.XMLFileValues> m_dxmlFileValues = new Dictionary<string, MessageClass.XMLFileValues>();
            Dictionary<string, MessageClass.XMLFileValues> m_dxmlOtherFileValues = new Dictionary<string, MessageClass.XMLFileValues>();
            try
            {
                // A null or empty selection returns at once and nothing is queued.
                if (SelectedFilesFromE01 != null && SelectedFilesFromE01.Count > 0)
                {
                    foreach (var item in SelectedFilesFromE01)
                    {
                        string strExtension = null;
                        // Files whose path is already in the grid are skipped, so choosing the
                        // same file again does not queue it twice.
                        if (!m_objAllFileData.CheckIfFileIsPresent(item.Value.FilePath))
                        {
                            // Builds a wildcard pattern for the reader lookup. For example, a
                            // FilePath ending in "inbox.mbox" gives "*.mbox", and a path with no
                            // extension gives just "*", since Path.GetExtension then returns an
                            // empty string.
                            strExtension = "*";
                            strExtension += Path.GetExtension(item.Value.FilePath);
                            // The key joins the container path and the inner path with a comma.
                            // The same inner path inside two different E01 files therefore gets
                            // two separate keys.
                            string guid = item.Value.E01FilePath + "," + item.Value.FilePath;

                            // Each new file is recorded as Queued, as a user scan, with the FILE
                            // reader type and the size reported by the container.
                            m_objAllFilePresenter.AddXmlFieldValues(ref m_dxmlFileValues, guid, m_objBusinessLogic.GetReaderNameFromExtension(strExtension), MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Queued), ScanType.User_Scan.ToString(), item.Value.FileSize, global::MailExaminerManager.MailExaminerManager.ReaderType.FILE);
                            m_objAllFilePresenter.AddXmlFieldValues(ref m_dxmlOtherFileValues, guid, m_objBusinessLogic.GetReaderNameFromExtension(strExtension), MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Queued), ScanType.User_Scan.ToString(), item.Value.FileSize, global::MailExaminerManager.MailExaminerManager.ReaderType.FILE);
                        }
                    }

                    // The XML and the grid are touched only when at least one file was not already
                    // present.
                    if (m_dxmlFileValues != null && m_dxmlFileValues.Count > 0)
                    {
                        bool demoVersion;
                        // In a demo build with limits turned on, CheckDemoLimitation may return a
                        // smaller dictionary. That result replaces the list before anything is
                        // written.
                        if (MessageClass.IsDemoVersion && MessageClass.DemoVersionLimitations.ChkDemoLimitations)
                        {
                            demoVersion = false;
                            m_dxmlFileValues = CheckDemoLimitation(ref m_dxmlFileValues, ref demoVersion);
                        }
                        // The XML goes to the hot folder first, then the grid gets the same
                        // dictionary, so the grid lists exactly the files written to the XML.
                        m_objAllFilePresenter.CreateXML(MessageClass.str_HotFolderName, m_dxmlFileValues);
                        m_objAllFileData.AddFileToGridView(m_dxmlFileValues);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objAllFileData_ScanFilesEvent", ex);
            }
        }

        /// <summary>
        /// Handles the GetE01FilesDTEvent event of the m_objAllFileData control.
        /// </summary>
        /// <param name="E01FilePaths">The e01 file paths.</param>
        /// <returns>
        /// Data Table
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DataTable m_objAllFileData_GetE01FilesDTEvent(List<string> E01FilePaths)
        {
            // For each E01 path, finds its source-file record, takes the MD5Value of the first
            // matching row, and reads a cached DataTable named after that hash. All the tables
            // found are merged into one. The result is null for a null or empty list; otherwise it
            // is a table that stays empty when nothing is found.
            DataTable dtE01 = null;
            DataTable dtTemp = null;
            Filter[] filters = null;
            string strHashValue = null;
            BinaryFormatter objBinaryFormatter = null;
            FileStream objFileStream = null;
            string strPath = null;
            try
            {
                if (E01FilePaths != null && E01FilePaths.Count > 0)
                {
                    dtE01 = new DataTable();
                    foreach (var item in E01FilePaths)
                    {
                        // Each path has its own try block, so one failed lookup or unreadable
                        // cache file is logged and the loop moves on to the next path.
                        try
                        {
                            // Matches source-file records whose SrcFileName equals the E01 path
                            // exactly, within the current case.
                            filters = new Filter[] { new Filter("SrcFileName", Operator.EqualTo, item) };
                            DataSet ds = m_objBusinessLogic.GetFilteredDS(string.Empty, MessageClass.i_CurrentCaseID, TableType.Source_File_Info, filters);
                            // Only the first matching row is used. A path with no record is
                            // skipped.
                            if (ds != null && ds.Tables[0] != null && ds.Tables[0].Rows.Count > 0)
                            {
                                strHashValue = ds.Tables[0].Rows[0]["MD5Value"].ToString();
                                // With hash value H, the cache file is
                                // AppDestinationPath\E01FolderName\H.dat.
                                strPath = MessageClass.str_AppDestinationPath + "\\" + MessageClass.E01FolderName + "\\" + strHashValue + ".dat";
                                objBinaryFormatter = new BinaryFormatter();
                                // A record whose cache file does not exist adds nothing to the
                                // result and raises no error.
                                if (File.Exists(strPath))
                                {
                                    // The file is opened with read/write sharing and closed by the
                                    // using block before the merge.
                                    using (objFileStream = File.Open(strPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                                    {
                                        dtTemp = (DataTable)objBinaryFormatter.Deserialize(objFileStream);
                                    }
                                    // dtE01 starts without columns. Merge brings in the schema and
                                    // rows of each cached table, so tables from several containers
                                    // end up in one result.
                                    dtE01.Merge(dtTemp);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "m_objAllFileData_GetE01FilesDTEvent", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objAllFileData_GetE01FilesDTEvent", ex);
            }
            return dtE01;
        }

        /// <summary>
        /// Handles the eOnLinkClick event of the m_objAllFileData control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objAllFileData_eOnLinkClick()
        {
            // Opens the case dialog in editing mode, filled in from the stored details of the
            // current case. After the dialog closes, the details are read again so the grid shows
            // what is stored now.
            string strMethodName = "m_objAllFileData_eOnLinkClick";
            NewCase objNewCase = null;
            MessageClass.CaseDetailsUI objCaseDetails = null;
            try
            {
                objNewCase = new NewCase(m_objBusinessLogic, "Save Collection", this.m_font, m_objSYSLocal);
                // The dialog's progress events are hooked before it opens, so the create-case
                // progress window can be shown while the dialog works.
                objNewCase.HideProgresEvent += new NewCase.HideProgressDelegate(objNewCase_HideProgresEvent);
                objNewCase.ShowProgresEvent += new MailExaminer.Forms.NewCase.ShowProgressDelegate(objNewCase_ShowProgresEvent);
                objNewCase.IsCaseEditing = true;
                objCaseDetails = m_objAllFileData.GetCaseFileDetails(MessageClass.i_CurrentCaseID);
                objNewCase.AssignValues(objCaseDetails);
                // ShowDialog blocks here until the user closes the dialog.
                objNewCase.ShowDialog();
                if (objNewCase.CancelButtonClicked)
                {
                    // Cancel leaves the grid as it was. The finally block still runs on this
                    // return.
                    return;
                }
                // Reading the details again, rather than reusing the object passed to the dialog,
                // picks up whatever the dialog saved.
                objCaseDetails = m_objAllFileData.GetCaseFileDetails(MessageClass.i_CurrentCaseID);
                m_objAllFileData.UpdateCaseInfo(objCaseDetails);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                objCaseDetails = null;
            }

        }

        /// <summary>
        /// Handles the ShowProgresEvent event of the objNewCase control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void objNewCase_ShowProgresEvent()
        {
            try
            {
                // Builds the progress details for the CreateCase type. The window is kept in
                // m_CreateCaseProgress, replacing any earlier one, so it can still be reached
                // after this handler returns.
                SendForReviewProgress.ProgressDetails objProgress = m_objBusinessLogic.GetProgressDetailsObject(MessageClass.ProgressType.CreateCase);

                m_CreateCaseProgress = new SendForReviewProgress(objProgress);
                m_CreateCaseProgress.ShowHeaderAndFooters = false;
                ShowProgressDialog(m_CreateCaseProgress);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "objNewCase_ShowProgresEvent", objException);
            }
        }

        /// <summary>
        /// Handles the OnViewAllClick event of the m_objAllFileData control.
        /// </summary>
        /// <param name="p_objClicked">The object type</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objAllFileData_OnViewAllClick(ClickedType p_objClicked)
        {
            // Picks the file set for the clicked action. ViewAll takes every completed file. View
            // takes the checked files and falls back to the focused row. Preview takes only the
            // focused row. A non-empty set opens the mails tab and loads in the background; an
            // empty set shows one explanatory alert.
            string strMethodName = "m_objAllFileData_OnViewAllClick";

            Dictionary<string, string> dSelected = null;
            string strStatus = null;
            bool FilesFound = false;
            try
            {
                if (p_objClicked == ClickedType.ViewAll)
                {
                    dSelected = m_objAllFileData.GetAllCompletedFiles_Dic();
                }
                else if (p_objClicked == ClickedType.View)
                {
                    dSelected = m_objAllFileData.GetSelectedFiles(out FilesFound);
                    // When no file is checked, View falls back to the focused row, which also
                    // reports its scan status through strStatus.
                    if (dSelected.Count == 0)
                    {
                        dSelected = m_objAllFileData.GetCurrentlySelectedFile(out strStatus);
                    }
                }
                else if (p_objClicked == ClickedType.Preview)
                {
                    dSelected = m_objAllFileData.GetCurrentlySelectedFile(out strStatus);
                }
                // Non-empty case: the file set is handed to a pool thread. The alerts below are
                // only shown when the set is empty.
                if (dSelected.Count > 0)
                {
                    // The tab switch happens on the UI thread before the work is queued, so the
                    // mails view is in place when loading starts.
                    LoadSplitter_WithGivenTab(exNavigationPanel_Mails);
                    // The dictionary is passed as the work-item state, and AddSelectedFilesThread
                    // casts it back.
                    System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(AddSelectedFilesThread), dSelected);
                }
                else
                {
                    // The empty-case check comes first, so a case with no files always gets the
                    // no-file alert, whatever was clicked.
                    if (m_objAllFileData.GetTotalFileCount_CurrentCase() == 0)
                    {
                        UtilShowAlert(MessageClass.constants.UTIL_NO_FILE_PRESENT, Choice.OK, IconType.Information);
                    }
                    else if (p_objClicked == ClickedType.ViewAll)
                    {
                        if (strStatus != MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                        {
                            UtilShowAlert(MessageClass.constants.UTIL_MSG_NO_FILE_COMPLETED, Choice.OK, IconType.Information);
                        }
                        else if (strStatus == MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                        {
                            UtilShowAlert(MessageClass.constants.UTIL_MSG_UNABLE_TO_VIEW_SCANNING_FAILED, Choice.OK, IconType.Information);
                        }
                    }
                    else if (strStatus != null)
                    {
                        // A focused row that is not completed gives the scanning-in-progress
                        // alert. A completed row that still yielded no files gives the
                        // unable-to-view alert.
                        if (strStatus != MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                        {
                            UtilShowAlert(MessageClass.constants.UTIL_MSG_SCANNING_IN_PROGRESS, Choice.OK, IconType.Information);
                        }
                        else if (strStatus == MessageClass.GetEnumDescription(Table_Column.SourceFilesInfo.FileScanStatus.Completed))
                        {
                            UtilShowAlert(MessageClass.constants.UTIL_MSG_UNABLE_TO_VIEW_SCANNING_FAILED, Choice.OK, IconType.Information);
                        }
                    }
                    else if (FilesFound == false)
                    {
                        UtilShowAlert(MessageClass.constants.UTIL_MSG_SELECT_FILE, Choice.OK, IconType.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Threads the method to add a selected file/files.
        /// </summary>
        /// <param name="obj">The object.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddSelectedFilesThread(object obj)
        {
            // Runs on a thread-pool thread. It shows the loading strip and then calls
            // AddSelectedFiles. State that is not a Dictionary<string, string> is ignored. The
            // loading strip is not hidden in this method.
            string strMethodName = "AddSelectedFilesThread";
            try
            {
                m_objBusinessLogic_EnableLoadingToolStrip();
                Dictionary<string, string> dSelected = obj as Dictionary<string, string>;
                if (dSelected != null)
                {
                    AddSelectedFiles(dSelected);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Handles the OnAllFileData_SearchClick event of the m_objAllFileData control.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objAllFileData_e_OnSearchRightClick()
        {
            // Search on right-click uses only the focused row and opens the search tab instead of
            // the mails tab. An empty result always gives the scanning-in-progress alert, without
            // checking the row's status.
            string strMethodName = "m_objAllFileData_e_OnSearchRightClick";
            Dictionary<string, string> dSelected = null;
            string strStatus = null;
            try
            {
                dSelected = m_objAllFileData.GetCurrentlySelectedFile(out strStatus);
                if (dSelected.Count > 0)
                {
                    LoadSplitter_WithGivenTab(exNavigationPanel_Search);
                    // The load runs on a pool thread through AddSelectedFilesThread, the same way
                    // as the view path.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(AddSelectedFilesThread), dSelected);
                }
                else
                {
                    UtilShowAlert(MessageClass.constants.UTIL_MSG_SCANNING_IN_PROGRESS, Choice.OK, IconType.Information);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                dSelected = null;
            }
        }
    }
}

/*
 * Event handlers and helpers for the main mail-review form: opening a case, building the root
 * nodes of its trees, product activation, evidence export and tree-node text handling. Opening a
 * case runs in a set order: OpenCase points the case paths at the chosen case, starts
 * DeserializeOn_OpenCase on a new thread and blocks on m_OpenCaseEvent until that thread signals,
 * then loads file data. Most state is shared through static MessageClass fields, such as the
 * destination path, current case ID, demo flag and in-progress flags, which other code also reads.
 * Helpers that can be reached from worker threads check InvokeRequired and re-run themselves on
 * the UI thread before touching controls. Every method catches its own exceptions and logs them
 * under its method name rather than passing them to the caller.
 */
namespace MailExaminer.Forms
{
    using MailExaminer.Classes;
    using static MailExaminer.Classes.BusinessLogic;
    using MailExaminer.UserControls;
    using MailXaminerCommonUtility;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using SysFramework.Tools;
    using SysFramework.Tools.SysForm;
    using SeltaLio;

    public partial class OutlookView : SysForm
    {
        /// <summary>
        /// Returns the node's text with its trailing "(count)" removed, but only when the node's
        /// Tag is a TagValue whose inner Tag is a NodeDetails with isCountShown set. For example
        /// "Inbox (12)" becomes "Inbox ", keeping the space, because the cut is at the last '('. A
        /// null node gives null. A node whose Tag has another type fails the cast, and the catch
        /// logs it and returns the full text already stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetTreeNodeTextWithoutCount(TreeNode node)
        {
            string nodeText = null;

            try
            {
                if (node != null)
                {
                    nodeText = node.Text;
                    if (!string.IsNullOrEmpty(nodeText) && node.Tag != null)
                    {
                        var TagValue = ((TagValue)node.Tag);
                        if (TagValue != null)
                        {
                            if (TagValue.Tag != null)
                            {
                                var nodeDetails = ((NodeDetails)TagValue.Tag);
                                // Nodes built with isCountShown false, such as the case node, keep
                                // any brackets that are part of their real name.
                                if (nodeDetails.isCountShown == true)
                                {
                                    // The Contains check keeps LastIndexOf from returning -1 and
                                    // making Substring throw when a counted node has no count yet.
                                    if (node.Text.Contains("("))
                                    {
                                        nodeText = node.Text.Substring(0, node.Text.LastIndexOf('('));
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTreeNodeTextWithoutCount", ex);
            }
            return nodeText;
        }

        /// <summary>
        /// Empties the mail grid's cached DataTable when it holds any rows. The first row's
        /// complete mail ID is parsed into a mail-ID object and its folder ID is read before the
        /// clear. A throw during that parsing is logged and leaves the rows in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearSysGridViewDTIfFolderSerialized()
        {
            string strMethodName = "ClearSysGridViewDTIfFolderSerialized";
            string CompleteMailID = string.Empty;
            try
            {
                // With zero rows nothing is parsed or cleared, so an empty cache is left
                // untouched.
                if (m_objMailsList.dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                {
                    DataRow dr = m_objMailsList.dataGridView_MailItems.m_dtCacheSource.Rows[0];
                    CompleteMailID = Convert.ToString(dr[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                    var objMailID = TORTEZA.SysMessagingItems.MailID.GetMailIDObject(CompleteMailID);
                    string str_UniqueFolderID = objMailID.m_objFolderID.GetUniqueFolderID();
                    m_objMailsList.dataGridView_MailItems.m_dtCacheSource.Clear();
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Resets the mail list for a selection that has no mails of its own. The selected-file
        /// label is blank when the root node is selected and shows the selected node's text
        /// otherwise. The grid is then rebound to a fresh table from GetBlankMailsDataTable, and
        /// its check boxes, rows and detail controls are cleared.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetFileNameAndBindDTIfCaseNodeOrFileNode(string SelectedNodeText, string RootTreeNodeText)
        {
            string str_FilePath = "";
            try
            {
                // When the selected node is the root node, no file is named, so the label text is
                // left empty.
                if (RootTreeNodeText == SelectedNodeText)
                {
                    str_FilePath = "";
                }
                else
                {
                    str_FilePath = SelectedNodeText;
                }
                SetCurrentlySelectedFileNameInUI(this.lblSelectedFileName, str_FilePath);
                DataTable dt = new DataTable();
                dt = m_objBusinessLogic.GetBlankMailsDataTable(dt, false);
                m_objMailsList.BindDataTableToDataGridView(dt);
                m_objMailsList.UnCheckTopCkBox();
                m_objMailsList.DisableHeaderCheckBox();
                m_objMailsList.ClearAllControlsData();
                m_objMailsList.ClearGridViewRows();
                m_objMailsList.UnCheckAllDataGridViewRows();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetFileNameAndBindDTIfCaseNodeOrFileNode", ex);
            }
        }

        /// <summary>
        /// Second way of stripping the count, which unwraps the Tag one level at a time. If the Tag
        /// is a TagValue, its inner Tag is tested next. If that is a NodeDetails with isCountShown,
        /// the text is cut at the last "(", so "Sent (3)" gives "Sent ". Any other tag type returns
        /// the plain text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNodeTextWithoutCount(TreeNode node)
        {
            String returnValue = String.Empty;
            TagValue valueTag = null;
            NodeDetails detailTag = null;
            Object tag = null;
            try
            {
                // Set before any tag checks so the full text is returned if a later step throws. A
                // null node throws here, and String.Empty is returned after the log.
                returnValue = node.Text;
                tag = node.Tag;
                // A null Tag makes GetType throw, and the catch returns the text already assigned.
                if (tag.GetType().Equals(typeof(TagValue)))
                {
                    valueTag = (TagValue)node.Tag;
                    tag = valueTag.Tag;
                }
                if (tag.GetType().Equals(typeof(NodeDetails)))
                {
                    detailTag = (NodeDetails)tag;
                    if (detailTag.isCountShown)
                    {
                        // There is no check for "(" here. A counted node whose text lacks one
                        // makes Substring throw on -1, and the catch returns the full text.
                        returnValue = node.Text.Substring(0, node.Text.LastIndexOf("("));
                    }
                    else
                    {
                        returnValue = node.Text;
                    }
                }
                else
                {
                    returnValue = node.Text;
                }
            }
            catch (Exception ex)
            { m_objLogFile.LogError(CLASS_NAME, "GetNodeTextWithoutCount", ex); }
            return returnValue;
        }

        /// <summary>
        /// Handler raised by the business-logic object to select the first mail. It replays a cell
        /// click on row 0, so the preview and details panes show that mail. It does nothing when
        /// the cache table is null or empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void m_objBusinessLogic_OnSelectDataGridView1stRow()
        {
            string METHOD_NAME = "m_objBusinessLogic_OnSelectDataGridView1stRow";
            try
            {
                if (this.m_objMailsList.dataGridView_MailItems.m_dtCacheSource != null)
                {
                    if (this.m_objMailsList.dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                    {
                        m_objMailsList.CallDataGridViewCellClickFor1stRow();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// This function is used to return the checked row count of datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetCheckedRowsCountForMails(DataTable dt)
        {
            // Stays 0 for a null table, an empty table or no matching rows.
            int rowscount = 0;
            try
            {
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow[] foundRows;
                        // Concatenating true gives "True", so the filter reads <select-all
                        // column>='True' and counts only rows whose check column holds true.
                        foundRows = dt.Select(Mail_DataStore.MailsDTCols.SELECT_ALL + "='" + true + "'");

                        if (foundRows != null)
                        {
                            if (foundRows.Length > 0)
                            {
                                rowscount = foundRows.Length;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCheckedRowsCount", ex);
            }
            return rowscount;
        }

        /// <summary>
        /// This function is used to return the checked row count of datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetCheckedRowsCountForAttachment(DataTable dt)
        {
            // Same counting as GetCheckedRowsCountForMails, but it filters on the attachments
            // table's select-all column instead.
            int rowscount = 0;
            try
            {
                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow[] foundRows;
                        // The filter compares the attachment select-all column with the text
                        // 'True'.
                        foundRows = dt.Select(Mail_DataStore.AttachmentsDTCols.SELECT_ALL + "='" + true + "'");

                        if (foundRows != null)
                        {
                            if (foundRows.Length > 0)
                            {
                                rowscount = foundRows.Length;
                            }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCheckedRowsCountForAttachment", ex);
            }
            return rowscount;
        }

        /// <summary>
        /// This is to show the activate dialog box and activate the product based on user input like license or network
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void activateProductToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // ShowDialog blocks until the activation dialog closes, so the flags tested below
                // already hold its result.
                SysActivation objSysActivation = new SysActivation(m_objSYSLocal, MessageClass.TestBuild);
                objSysActivation.ShowDialog();
                // Both conditions must hold: the dialog was not cancelled and the licence
                // activation flag was set. Otherwise the demo state and the buy and activate
                // controls stay as they were.
                if (objSysActivation.CancelClicked == false && MessageClassLic.ActivalteLic == true)
                {
                    // Clearing the demo flag and hiding every activate and buy entry point,
                    // including the buttons, menu items and separators, keeps activation from
                    // being offered again in this session.
                    MessageClass.IsDemoVersion = false;
                    toolStripButtonActivate.Visible = false;
                    activateProductToolStripMenuItem1.Visible = false;
                    toolSeparator_Activate.Visible = false;
                    tlSrpMenuItmBuy.Visible = false;
                    tssBuy.Visible = false;
                    tlStpBtnBuy.Visible = false;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "activateProductToolStripMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// Opens a saved case. With case creation enabled, it refuses while a case is loaded, shows
        /// a notice when no case is saved in the database, and otherwise lets the user pick a case
        /// in the RecentCases dialog. With case creation off, it opens the case directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripLabel_OpenCase_Click(object sender, EventArgs e)
        {
            try
            {
                if (Features.IsCaseCreation)
                {
                    // A case counts as open when the folder tree has any node or a current case
                    // name is set.
                    if (((this.trvFolder != null && this.trvFolder.Nodes.Count > 0)) || !string.IsNullOrEmpty(MessageClass.str_CurrentCaseName))
                    {
                        UtilShowAlert(MessageClass.constants.UTIL_PLEASE_CLOSE_EXISTING_CASE, Choice.OK, IconType.Information);
                    }
                    else
                    {
                        // Returns early so an empty recent-cases dialog is never shown.
                        if (!m_objBusinessLogic.IsThereAnySavedCaseInDB())
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_NO_CASE_CREATED, Choice.OK, IconType.Information);
                            return;
                        }
                        RecentCases objRecentCases = new RecentCases(m_objBusinessLogic, m_font, m_objSYSLocal);
                        // The dialog calls objRecentCases_SaveAndCloseCase, which reports a cancel
                        // while another case is still open.
                        objRecentCases.SaveAndCloseCase += new RecentCases.CloseCaseAndSave(objRecentCases_SaveAndCloseCase);
                        DialogResult dlgRes = objRecentCases.ShowDialog();
                        // OpenCase is run only on OK, and it relies on the dialog having set the
                        // current case ID.
                        if (dlgRes == DialogResult.OK)
                        {
                            OpenCase();
                        }
                    }
                }
                else
                {
                    OpenCase();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStrip_OpenExistingCase_Click", ex);
            }
        }

        /// <summary>
        /// Prepares the chosen case and loads its data, and the order of these steps matters. Paths
        /// are resolved first, because the search controls, the temp storage and the folder cleanup
        /// all build on MessageClass.str_AppDestinationPath and today's dated folder. The UI thread
        /// then blocks until deserialization finishes, so that LoadAllFileData sees the restored
        /// structures.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenCase()
        {
            object obj = null;
            try
            {
                // Logged before the next line reassigns the path, so the log records the path held
                // before this case was opened.
                m_objLogFile.LogError(CLASS_NAME, "OpenCase", "App destination path: " + MessageClass.str_AppDestinationPath);
                // The destination path comes from the current case ID, and
                // CreateTodaysDateFolderInCaseFolder must run after it so that
                // m_TodaysDateFolderName exists for the path joins below.
                MessageClass.str_AppDestinationPath = m_objBusinessLogic.GetCurrentCaseAppDeatPath(MessageClass.i_CurrentCaseID);
                m_objBusinessLogic.CreateTodaysDateFolderInCaseFolder(MessageClass.str_AppDestinationPath);
                EnableOrDisableToolStripMenuItem(ImportReviewtoolStripMenuItem, true);
                this.EnableOrDisableToolStripMenuItem(this.closeCaseToolStripMenuItem, true);
                this.EnableOrDisableToolStripMenuItem(this.importCaseToolStripMenuItem, false);
                m_objBusinessLogic.CreateAppStoragePathAccordingToCase(true);
                SetPropertiesOfSearchUserControl();
                // Temp storage is the case path plus the dated folder name. The trailing backslash
                // is trimmed first so the joined path never has a doubled separator.
                m_objBusinessLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName);
                SetAppStoragePathForSysMessagingPreviewList();
                DeleteTempStorageDetails objDeleteTempStorageDetails = new DeleteTempStorageDetails();
                objDeleteTempStorageDetails.ParentDirectoryPath = MessageClass.str_AppDestinationPath;
                objDeleteTempStorageDetails.TodaysDateFolderName = m_objBusinessLogic.m_TodaysDateFolderName;
                // Folders from earlier dates are deleted on a pool thread so the open is not
                // delayed. The details object passes the parent path and today's folder name,
                // which is kept.
                ThreadPool.QueueUserWorkItem(new WaitCallback(m_objBusinessLogic.DeleteFoldersOfPrevDate), objDeleteTempStorageDetails);
                // Deserialization runs on its own thread, and its finally block sets
                // m_OpenCaseEvent, which the WaitOne below waits for.
                Thread NewCaseThread = new Thread(DeserializeOn_OpenCase);
                NewCaseThread.Start();
                // Syncing with the server is started only while connected, and nothing here waits
                // for it.
                if (m_objBusinessLogic.ISConnected())
                {
                    Thread syncThread = new Thread(m_objBusinessLogic.SyncOnConnectToServer);
                    syncThread.Start();
                }
                // Blocks the UI thread until DeserializeOn_OpenCase signals. The signal also comes
                // after a failure, because it is set in a finally block.
                m_OpenCaseEvent.WaitOne();
                // Re-arms the event so that a later OpenCase waits again for its own
                // deserialization.
                m_OpenCaseEvent.Reset();
                LoadAllFileData();
                // Loads file rows into the grid on a pool thread and passes a null state object.
                ThreadPool.QueueUserWorkItem(new WaitCallback(m_objAllFileData.LoadFileToGridView), obj);
                // Resetting the remembered row index to -1 and the conversation tag to null keeps
                // a selection from a previous case from being restored.
                MessageClass.LastMailListDGVRowIndexSelected = -1;
                MessageClass.LastConversationRowTagSelected = null;
            }
            catch (Exception ex)
            { m_objLogFile.LogError(CLASS_NAME, "OpenCase", ex); }
        }

        /// <summary>
        /// Tells each preview list that exists to refresh its storage path. A list that has not
        /// been created yet is skipped and left unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAppStoragePathForSysMessagingPreviewList()
        {
            if (m_objMailsList != null)
            {
                m_objMailsList.SetAppStoragePathOfSysMessagingPreviewList();
            }
            if (m_objAttachmentList != null)
            {
                m_objAttachmentList.SetAppStoragePathOfSysMessagingPreviewList();
            }
        }

        /// <summary>
        /// Points the search and keyword controls at the current case. Temporary results go under
        /// today's dated folder, and saved results go under the case root. A control that is null
        /// is skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPropertiesOfSearchUserControl()
        {
            if (m_objSearchControl != null)
            {
                // As for the keyword control below, a backslash is added between the case path
                // and the dated folder name here.
                m_objSearchControl.AppStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;
                m_objSearchControl.SaveSearchResultsStoragePath = MessageClass.str_AppDestinationPath;
            }
            if (m_objKeywordSearchControl != null)
            {
                m_objKeywordSearchControl.AppStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;
                m_objKeywordSearchControl.SaveSearchResultsStoragePath = MessageClass.str_AppDestinationPath;
            }
        }

        /// <summary>
        /// Runs on the thread started by OpenCase. It restores the UI data structures and then the
        /// E01 data, in that order, and always signals m_OpenCaseEvent so the waiting UI thread is
        /// released.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeserializeOn_OpenCase()
        {
            string strMethodName = "DeserializeOn_OpenCase";
            try
            {
                m_objBusinessLogic.DeSerializeUIDataStructures();
                DeserializeE01();
            }
            catch (Exception ex)
            { m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
            finally
            {
                // Without this Set in a finally block, an exception during deserialization would
                // leave OpenCase blocked on WaitOne.
                m_OpenCaseEvent.Set();
            }
        }

        /// <summary>
        /// Callback from the RecentCases dialog. CancelClicked comes back true only when a case is
        /// already loaded, after the user has been told to close it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void objRecentCases_SaveAndCloseCase(out bool CancelClicked)
        {
            // An out parameter must be assigned on every path, including the return after a caught
            // exception, so it starts as false.
            CancelClicked = false;
            try
            {
                if (((this.trvFolder != null && this.trvFolder.Nodes.Count > 0)) || !string.IsNullOrEmpty(MessageClass.str_CurrentCaseName))
                {
                    UtilShowAlert(MessageClass.constants.UTIL_PLEASE_CLOSE_EXISTING_CASE, Choice.OK, IconType.Information);
                    CancelClicked = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "objRecentCases_SaveAndCloseCase", ex);
            }
        }

        /// <summary>
        /// This function is used to create first node of the treeview
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreatefirstNode_Deserialize()
        {
            try
            {
                if (m_objBusinessLogic.IsSearchObjectInstianted(SearchInstanceType.EMLAndMBOX) == false)
                {
                    // The EML/MBOX and PST search instances are created with the same search DLL
                    // from the dynamic DLL folder, each only when not already instantiated.
                    m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" + "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath, SearchInstanceType.EMLAndMBOX);
                }
                if (m_objBusinessLogic.IsSearchObjectInstianted(SearchInstanceType.PST) == false)
                {
                    m_objBusinessLogic.CreateSearchInstance(MessageClass.str_DynamicDllsPath + "\\" + "PrinoVex.ISearch.EMLSearch.dll", MessageClass.str_AppDestinationPath, SearchInstanceType.PST);
                }

                // This flag and the disabled tool strip keep the user from starting other actions
                // while the case is restored.
                MessageClass.IsDeserializationInProgress = true;
                DisableToolStripControlsWhileDeserialization();
                m_objBusinessLogic_EnableLoadingToolStrip(false);

                if (m_objCaseNode == null)
                {
                    // The case node is built with isCountShown false and wrapped in TagValue, then
                    // NodeDetails. This is the layout that the count-stripping methods above
                    // unwrap.
                    NodeDetails nodeDetail = new NodeDetails();
                    nodeDetail.isCountShown = false;
                    nodeDetail.Tag = MessageClass.CaseNode;
                    TagValue tag = new TagValue();
                    tag.Tag = nodeDetail;
                    m_objCaseNode = m_objBusinessLogic.addFirstNode(ref trvFolder, MessageClass.str_CaseName, tag, m_objBusinessLogic.m_CaseNodeImageIndex);
                    // Once the case node exists, the attachment tree is loaded too. The three
                    // nulls and true are passed as given.
                    LoadAttachmentTreeView(this.treeView_Attachments, null, null, null, true);
                }

                if (m_objEvidenceCaseNode == null)
                {
                    // The evidence tree is laid out as case, then "All", then Mail and Attachment,
                    // and Contacts when that tab is shown.
                    m_objEvidenceCaseNode = m_objBusinessLogic.addFirstNode(ref trvEvidence, MessageClass.str_CaseName, null, m_objBusinessLogic.m_CaseNodeImageIndex);
                    m_objEvidenceAll = new TreeNode(MessageClass.constants.EvidenceListConstants.AllNodeName);
                    m_objEvidenceAll.Name = MessageClass.constants.EvidenceListConstants.AllNodeName;
                    this.AddNodeToTreeView(m_objEvidenceCaseNode, m_objEvidenceAll);
                    // Each evidence node gets a tag from the shared all-node file path plus its
                    // tab name. The "All" node gets no tab name, since it covers every tab.
                    assignEvidenceTreeNodeTag(m_objEvidenceAll, MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath, null);

                    TreeNode m_objMailNode = new TreeNode(MessageClass.constants.EvidenceListConstants.MailTabName);
                    m_objMailNode.ImageIndex = (int)Mail_Explorer.Finalised_Evidence_Mails;
                    m_objMailNode.SelectedImageIndex = (int)Mail_Explorer.Finalised_Evidence_Mails;
                    m_objMailNode.Name = MessageClass.constants.EvidenceListConstants.MailTabName;
                    this.AddNodeToTreeView(m_objEvidenceAll, m_objMailNode);
                    assignEvidenceTreeNodeTag(m_objMailNode, MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath, MessageClass.constants.EvidenceListConstants.MailTabName);

                    TreeNode m_objAttachmentNode = new TreeNode(MessageClass.constants.EvidenceListConstants.AttachmentTabName);
                    m_objAttachmentNode.ImageIndex = (int)Mail_Explorer.Finalised_Evidence_Attach;
                    m_objAttachmentNode.SelectedImageIndex = (int)Mail_Explorer.Finalised_Evidence_Attach;
                    m_objAttachmentNode.Name = MessageClass.constants.EvidenceListConstants.AttachmentTabName;
                    this.AddNodeToTreeView(m_objEvidenceAll, m_objAttachmentNode);
                    assignEvidenceTreeNodeTag(m_objAttachmentNode, MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath, MessageClass.constants.EvidenceListConstants.AttachmentTabName);

                    if (MessageClass.ShowContacts)
                    {
                        // The Contacts node is given no Name, unlike Mail and Attachment, so a
                        // lookup by key does not find it.
                        TreeNode m_objContactNode = new TreeNode(MessageClass.constants.EvidenceListConstants.ContactsTabName);
                        m_objContactNode.ImageIndex = (int)Mail_Explorer.Finalised_Evidence_Contact; ;
                        m_objContactNode.SelectedImageIndex = (int)Mail_Explorer.Finalised_Evidence_Contact;
                        this.AddNodeToTreeView(m_objEvidenceAll, m_objContactNode);
                        assignEvidenceTreeNodeTag(m_objContactNode, MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath, MessageClass.constants.EvidenceListConstants.ContactsTabName);
                    }
                }

                // The search, contacts and keyword trees get a bare root with a null tag. Contacts
                // and keywords are added only when their feature flags are on.
                if (m_objSearchCaseNode == null)
                    m_objSearchCaseNode = m_objBusinessLogic.addFirstNode(ref trv_Search, MessageClass.str_CaseName, null, m_objBusinessLogic.m_CaseNodeImageIndex);

                if (MessageClass.ShowContacts)
                {
                    if (m_objContactCaseNode == null)
                        m_objContactCaseNode = m_objBusinessLogic.addFirstNode(ref trv_Contact, MessageClass.str_CaseName, null, m_objBusinessLogic.m_CaseNodeImageIndex);
                }

                if (MessageClass.ShowKeyword)
                {
                    if (m_objKeywordCaseNode == null)
                    {
                        m_objKeywordCaseNode = m_objBusinessLogic.addFirstNode(ref trv_Keywords, MessageClass.str_CaseName, null, m_objBusinessLogic.m_CaseNodeImageIndex);
                        // The keyword root gets its own icon after it is created, replacing the
                        // default case image.
                        SetImageToKeywordTreeView();
                    }
                }

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CreatefirstNode_Deserialize", ex);
            }
        }

        /// <summary>
        /// Adds or updates the "Duplicate" node under the case node. A worker thread is re-routed
        /// through Invoke. The node is created once and kept in m_objDuplicateNode. A count of "5"
        /// gives the text "Duplicate (5)", and a null or empty count gives plain "Duplicate".
        /// m_objCaseNode must already exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDuplicateNode(string Count)
        {
            string strMethodName = "AddDuplicateNode";
            try
            {
                if (trvFolder.InvokeRequired)
                {
                    trvFolder.Invoke(new AddDupNodeToTreeView(AddDuplicateNode), new object[] { Count });
                }
                else
                {
                    if (m_objDuplicateNode == null)
                    {
                        TagValue tg = new TagValue();
                        NodeDetails nd = new NodeDetails();
                        // isCountShown is true so that the text helpers strip " (5)" and return
                        // "Duplicate ".
                        nd.isCountShown = true;
                        tg.Tag = nd;
                        m_objDuplicateNode = new TreeNode("Duplicate");
                        m_objDuplicateNode.Name = MessageClass.str_CaseName + "_Duplicate";
                        m_objDuplicateNode.Tag = tg;
                        m_objDuplicateNode.ImageIndex = (int)Mail_Explorer.Folder;
                    }
                    if (String.IsNullOrEmpty(Count) == true)
                    {
                        m_objDuplicateNode.Text = "Duplicate";
                    }
                    else
                    {
                        m_objDuplicateNode.Text = "Duplicate" + " (" + Count + ")";
                    }
                    // Removing and then inserting at Nodes.Count moves an existing node to the
                    // end, so it stays the last child and is never added twice.
                    if (m_objCaseNode.Nodes.Contains(m_objDuplicateNode) == true)
                    {
                        m_objCaseNode.Nodes.Remove(m_objDuplicateNode);
                    }
                    m_objCaseNode.Nodes.Insert(m_objCaseNode.Nodes.Count, m_objDuplicateNode);
                }
            }
            catch (System.Exception ex)
            { m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
        }

        /// <summary>
        /// Same pattern as AddDuplicateNode, this time for the "Deleted" node. It runs on the UI
        /// thread, the node is created once, the count is shown in brackets, and the node is moved
        /// to the end of the case node's children.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddDeletedNode(string Count)
        {
            string strMethodName = "AddDeletedNode";
            try
            {
                if (trvFolder.InvokeRequired)
                {
                    trvFolder.Invoke(new AddDupNodeToTreeView(AddDeletedNode), new object[] { Count });
                }
                else
                {
                    if (m_objDeletedNode == null)
                    {
                        TagValue tg = new TagValue();
                        NodeDetails nd = new NodeDetails();
                        // The node's NodeDetails carries a Folder whose type is FOLDER_DELETED, so
                        // code reading this tag can tell the node is a folder of deleted items.
                        TORTEZA.SysMessagingItems.Folder folder = new TORTEZA.SysMessagingItems.Folder();
                        folder.m_FolderType = TORTEZA.SysMessagingItems.FolderType.FOLDER_DELETED;

                        nd.isCountShown = true;
                        nd.Tag = folder;
                        tg.Tag = nd;
                        m_objDeletedNode = new TreeNode("Deleted");
                        m_objDeletedNode.Name = MessageClass.str_CaseName + "_Deleted";
                        m_objDeletedNode.Tag = tg;
                        m_objDeletedNode.ImageIndex = (int)Mail_Explorer.Folder;
                    }
                    if (String.IsNullOrEmpty(Count) == true)
                    {
                        m_objDeletedNode.Text = "Deleted";
                    }
                    else
                    {
                        m_objDeletedNode.Text = "Deleted" + " (" + Count + ")";
                    }
                    if (m_objCaseNode.Nodes.Contains(m_objDeletedNode) == true)
                    {
                        m_objCaseNode.Nodes.Remove(m_objDeletedNode);
                    }
                    // Inserting at the end after the remove keeps "Deleted" after any node added
                    // earlier, such as "Duplicate".
                    m_objCaseNode.Nodes.Insert(m_objCaseNode.Nodes.Count, m_objDeletedNode);
                }
            }
            catch (System.Exception ex)
            { m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
        }

        /// <summary>
        /// Sets the keyword-search icon on the keyword tree's root, marshalling to the UI thread
        /// when needed. Update and Refresh redraw the tree right away. m_objKeywordCaseNode must
        /// not be null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetImageToKeywordTreeView()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    // The parameterless DisableToolStipControls delegate is used only to call this
                    // method again on the UI thread.
                    this.Invoke(new DisableToolStipControls(SetImageToKeywordTreeView));
                }
                else
                {
                    m_objKeywordCaseNode.ImageIndex = (int)Mail_Explorer.KeyboardSearch;
                    m_objKeywordCaseNode.SelectedImageIndex = (int)Mail_Explorer.KeyboardSearch;
                    trv_Keywords.Update();
                    trv_Keywords.Refresh();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetImageToKeywordTreeView", ex);
            }
        }

        /// <summary>
        /// This is to exit the application when user clicks the exit menu item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void exitToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The second Exit menu item just forwards to the main exit handler, so both items
            // behave the same.
            exitToolStripMenuItem_Click(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aboutUSToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Forwards to the main About handler.
            aboutUsToolStripMenuItem_Click(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void helpContentsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the help documentation with the system's default handler. If that fails,
                // for example because no handler is registered, the error is logged and no message
                // is shown.
                System.Diagnostics.Process.Start("http://docs.example/mail-pro-plus/");
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "helpContentsToolStripMenuItem1_Click", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void activateProductToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Forwards to the main activation handler, so both activation menu items behave the
            // same.
            activateProductToolStripMenuItem_Click(sender, e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStrip_AddToEvidenceList_Click(object sender, EventArgs e)
        {
            try
            {
                // The toolbar button adds the selected items, using the context recorded in
                // MessageClass.
                AddToEvidenceList(true, MessageClass.m_strCurrentContext);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStrip_AddToEvidenceList_Click", ex);
            }
        }

        /// <summary>
        /// Internal, so other classes and worker threads can call it. The DisableExport delegate
        /// runs the method again on the UI thread before the button is changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DisableExportOption()
        {
            string strMethodName = "DisableExportOption";
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new DisableExport(DisableExportOption));
                }
                else
                {
                    toolStripBtn_Export.Enabled = false;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Counterpart of DisableExportOption, marshalled the same way through the DisableExport
        /// delegate type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void EnableExportOption()
        {
            string strMethodName = "EnableExportOption";
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new DisableExport(EnableExportOption));
                }
                else
                {
                    toolStripBtn_Export.Enabled = true;
                }
            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Starts adding items to the evidence list in the background. It disables the add-file
        /// controls and the export button, sets IsAddToEvidenceisGoingOn, and hands the flags to a
        /// new BackgroundWorker. The work and completion steps are done by the
        /// f_objAddEvidenceWorker handlers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddToEvidenceList(bool AddSelectedItems, string CurrentContext)
        {
            // A new worker is made on every call, so its handlers are attached only once per run.
            BackgroundWorker m_objAddEvidenceWorker = new BackgroundWorker();
            try
            {
                this.EnableOrDisableToolSrtipButton(toolStripButton_AddFile, false);
                this.EnableOrDisableToolStripMenuItem(this.addFileToolStripMenuItem, false);
                m_objAddEvidenceWorker.DoWork += new DoWorkEventHandler(f_objAddEvidenceWorker_DoWork);
                m_objAddEvidenceWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(f_objAddEvidenceWorker_RunWorkerCompleted);

                string context;

                // When the Attachments panel is active but the attachment list has never been
                // built, it is created and wired here so the background work has a list to use.
                // The assignment inside the condition stores the panel name before it is compared.
                if ((context = this.exNavigationBar.SelectedPanel.Name) != null && context == "exNavigationPanel_Attachments" && m_objAttachmentList == null)
                {
                    m_objAttachmentList = new AttachmentsList(m_objBusinessLogic, m_font, m_objSYSLocal, false);
                    m_objAttachmentList.AddColumnsToAttachmentListDataGrid();
                    m_objAttachmentList.Dock = DockStyle.Fill;
                    m_objAttachmentList.e_ExportCheckedItems += m_objAttachmentList_e_ExportCheckedItems;
                    m_objAttachmentList.AddSelectedItemsToEvidenceListEvent += m_objAttachmentList_AddSelectedItemsToEvidenceListEvent;
                    m_objAttachmentList.AddCurrentItemToEvidenceListEvent += m_objAttachmentList_AddCurrentItemToEvidenceListEvent;
                    m_objAttachmentList.GetImageEvent += m_objBusinessLogic_GetImageEvent;
                    m_objAttachmentList.EnableAddToEvidenceListEvent += m_objAttachmentList_EnableAddToEvidenceListEvent;
                    m_objAttachmentList.GetSelectedAttachmentTreeNodeEvent += m_objAttachmentList_GetSelectedAttachmentTreeNodeEvent;
                }

                m_objBusinessLogic_EnableLoadingToolStrip();
                DisableAddToEvidence();
                // The in-progress flag and the disabled export are set before the worker starts,
                // so there is no gap in which export could begin.
                MessageClass.IsAddToEvidenceisGoingOn = true;
                DisableExportOption();
                EvidenceListArguments evidenceListArgs = new EvidenceListArguments
                {
                    AddSelectedItems = AddSelectedItems,
                    CurrentContext = CurrentContext
                };
                // RunWorkerAsync returns at once, and DoWork receives these arguments on a pool
                // thread.
                m_objAddEvidenceWorker.RunWorkerAsync(evidenceListArgs);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddToEvidenceList", ex);
            }
        }
    }
}

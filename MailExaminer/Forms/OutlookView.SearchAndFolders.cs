/*
 * Connects the main form's tree views to the search, keyword, attachment and mail-list controls.
 * Keyword rows from the database become nodes under the keyword case node. The ticked folders of
 * the Search panel tree become the folder and reader-ID scope of a search, and a saved folder
 * selection can be ticked back onto that tree. Clicking a node in the folder tree starts a
 * background worker, and the selection is then turned into a mail table that is bound to the mail
 * list. Mailbox nodes load their folders the first time they are expanded. Most handlers catch
 * every exception, log it under the method's name and return a default result.
 */
#region Using Directives

using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Diagnostics.CodeAnalysis;
using MailXaminerAmazonReviewerClient;
using MailExaminer;
using MailExaminer.Classes;
using SysFramework.Tools.SysForm;
using MailXaminerCommonUtility;
using SysFramework.Tools.SysSplashScreen;
using CSysSplashScreen = SysFramework.Tools.SysSplashScreen.SysSplashScreen;
using SysFramework.Tools.SysTreeView;
using TORTEZA.SysMessagingItems;
using PrinoVex.ISearch;

#endregion

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        #region Search Keyword Functions

        /// <summary>
        /// Builds one keyword node for each row of the first table from the database and returns
        /// true only when that table has at least one row. A null DataSet, an empty table or a
        /// missing table (the exception is caught and logged) all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool addKeywordToTreeView()
        {
            string strDataUsageOfSearchInMB = "";
            string Keyword = string.Empty;
            string strPath = string.Empty;
            bool blnReturnValue = false;
            DataSet dsKeywordNodes = null;
            try
            {
                dsKeywordNodes = m_objBusinessLogic.GetKeywordAndHitCntFromDB();
                // A null DataSet returns false at once, before any table is indexed.
                if (dsKeywordNodes == null) return blnReturnValue;
                if (dsKeywordNodes != null && dsKeywordNodes.Tables[0] != null &&
                     dsKeywordNodes.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < dsKeywordNodes.Tables[0].Rows.Count; i++)
                    {
                        Keyword = Convert.ToString(dsKeywordNodes.Tables[0].Rows[i]["Keyword"]);
                        // The connection state is checked again for every row, so each node takes
                        // either the Server_ pair of columns or the Client_ pair of columns.
                        if (m_objBusinessLogic.ISConnected())
                        {
                            strPath = dsKeywordNodes.Tables[0].Rows[i]["Server_SerializePath"].ToString();
                            // This holds the hit count, which becomes the number shown in brackets
                            // after the keyword, not a size.
                            strDataUsageOfSearchInMB = Convert.ToString(dsKeywordNodes.Tables[0].Rows[i]["Server_HitCount"]);
                        }
                        else
                        {
                            strPath = dsKeywordNodes.Tables[0].Rows[i]["Client_SerializePath"].ToString();
                            strDataUsageOfSearchInMB = Convert.ToString(dsKeywordNodes.Tables[0].Rows[i]["Client_HitCount"]);
                        }
                        AddSingleKeywordToTreeView(Keyword, strPath, strDataUsageOfSearchInMB);
                    }
                    // Set only after the loop finishes. If any row throws, the catch skips this
                    // line and the method returns false, although the nodes already added stay in
                    // the tree.
                    blnReturnValue = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "addKeywordToTreeView", ex);
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Makes one keyword node and places it under m_objKeywordCaseNode. The node's Tag holds a
        /// NodeDetails object, and the serialized-result path is stored in its FileMD5 field.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddSingleKeywordToTreeView(string p_Keyword, string p_FilePath, string p_Count)
        {
            TreeNode newNode = null;
            MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = null;
            try
            {
                objNodeDetails = new MailExaminer.Classes.BusinessLogic.NodeDetails();
                objNodeDetails.FileMD5 = p_FilePath;
                objNodeDetails.Tag = p_Keyword;
                // isCountShown marks the node text as carrying a "(count)" suffix.
                objNodeDetails.isCountShown = true;
                // For example, keyword "invoice" with count "12" gives the text "invoice (12)".
                // The node's Name stays the bare keyword so the node can be looked up by key.
                newNode = new TreeNode(p_Keyword + " (" + p_Count + ")");
                newNode.Name = p_Keyword;
                newNode.Tag = objNodeDetails;

                AddNodeToTreeView(m_objKeywordCaseNode, newNode);
                // The icon is set after the node has been added to the tree.
                ChangeKeywordImageIndex(newNode);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddSingleKeywordToTreeView", ex);
            }
        }

        /// <summary>
        /// Gives a keyword node a fixed icon, index 28, for both its normal and its selected state.
        /// It can be called from any thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChangeKeywordImageIndex(TreeNode keywordNode)
        {
            try
            {
                // When called off the UI thread, the method calls itself again through Invoke.
                // Invoke waits until the icon has been set on the form's thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new Attach_TreeViewUpdate(ChangeKeywordImageIndex), new object[] { keywordNode });
                }
                else
                {
                    // A null node is skipped without an error.
                    if (keywordNode != null)
                    {
                        keywordNode.ImageIndex = 28;
                        keywordNode.SelectedImageIndex = 28;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ChangeKeywordImageIndex", ex);
            }
        }

        #endregion

        #region AttachmentList Event Methods

        /// <summary>
        /// Runs when the attachment list finishes adding to the evidence list. It clears the shared
        /// in-progress flag first. The Add to Evidence commands are turned back on only when the
        /// current view is not the evidence list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objAttachmentList_EnableAddToEvidenceListEvent()
        {
            MessageClass.IsAddToEvidenceisGoingOn = false;
            if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
            {
                EnableAddToEvidence();
            }
        }


        /// <summary>
        /// Adds only the current attachment-list item (false) to the evidence list, within the
        /// current navigation context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objAttachmentList_AddCurrentItemToEvidenceListEvent()
        {
            AddToEvidenceList(false, MessageClass.m_strCurrentContext);
        }

        /// <summary>
        /// Same as the handler above, but true asks for all selected items to be added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objAttachmentList_AddSelectedItemsToEvidenceListEvent()
        {
            AddToEvidenceList(true, MessageClass.m_strCurrentContext);
        }

        /// <summary>
        /// Passes the chosen export submenu as a string in the sender slot of the toolbar export
        /// handler, with null event arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objAttachmentList_e_ExportCheckedItems(object p_SubMenuSelected)
        {
            toolStripBtn_Export_Click(Convert.ToString(p_SubMenuSelected), null);
        }

        #endregion

        #region search

        /// <summary>
        /// Search callback that returns the folder IDs to search. The list is always non-null, even
        /// when the walk fails. Reader IDs are collected in the form field m_ReaderIDs as a side
        /// effect, and the field is emptied at the start of each call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objSearchControl_OnGetFolderID(out List<object> p_folderIdArray)
        {
            p_folderIdArray = new List<object>();
            try
            {
                // The folders ticked in the Search panel's tree (and their files' reader IDs) limit the search.
                m_ReaderIDs.Clear();
                // An empty tree gives an empty list. Only the first root node and the nodes below
                // it are walked.
                if (trv_Search.Nodes.Count > 0)
                    GetNodeRecursive(trv_Search.Nodes[0], ref p_folderIdArray, ref m_ReaderIDs);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objSearchControl_OnGetFolderID", ex);
            }
        }

        /// <summary>
        /// Walks the tree depth-first in pre-order. Every checked node that carries a TagValue adds
        /// data to the lists. Children are always visited, so a ticked subfolder under an unticked
        /// parent is still collected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetNodeRecursive(TreeNode treeNode, ref List<object> p_objFolderIds, ref List<string> p_objReaderIds)
        {
            try
            {
                // String tags are left out. The type-name test ignores case. Any other tag is cast
                // to TagValue, and a tag of a different type throws, which is caught and logged.
                if (treeNode != null && treeNode.Checked && treeNode.Tag != null &&
                    treeNode.Tag.GetType().ToString().ToLower() != typeof(String).ToString().ToLower())
                {
                    MailExaminer.Classes.BusinessLogic.TagValue objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)treeNode.Tag;
                    MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;
                    // Any tag whose type name differs from MessageClass.MailBoxObjectNamespace is
                    // cast to Folder. A matching tag falls to the Mailbox branch below.
                    if (objNodeDetails.Tag.GetType().ToString().ToLower() != (MessageClass.MailBoxObjectNamespace.ToLower()))
                    {
                        Folder objFolder = (Folder)objNodeDetails.Tag;
                        // The folder's image index with the false flag. Folders whose node shows
                        // this same image index are not added.
                        int foldercount = m_objBusinessLogic.GetImageIndex(objFolder, false);

                        string strUniqueFolderName = objFolder.m_objFolderID.GetUniqueFolderID();

                        // A folder is added only when its unique ID is non-empty, its node image
                        // differs from the computed index, and its ID does not contain "dummy" in
                        // any case.
                        if (strUniqueFolderName != "" && treeNode.ImageIndex != foldercount && !strUniqueFolderName.ToLower().Contains("dummy"))
                        {
                            p_objFolderIds.Add(objFolder.m_objFolderID);

                            // Reader IDs are kept free of duplicates, so two folders from the same
                            // mailbox add that reader once.
                            if (!p_objReaderIds.Contains(objFolder.m_objFolderID.m_objMailboxId.m_strReaderID))
                                p_objReaderIds.Add(objFolder.m_objFolderID.m_objMailboxId.m_strReaderID);
                        }
                    }
                    else
                    if (objNodeDetails.Tag.GetType() == typeof(Mailbox) && treeNode.Checked)
                    {
                        // A ticked mailbox node adds only its reader ID, not any folder ID.
                        Mailbox objMB = (Mailbox)objNodeDetails.Tag;
                        if (!p_objReaderIds.Contains(objMB.m_objMailboxID.m_strReaderID))
                            p_objReaderIds.Add(objMB.m_objMailboxID.m_strReaderID);
                    }
                }
                // A null node reaches this loop and throws. The exception is caught and logged,
                // and that branch of the walk ends.
                foreach (TreeNode node in treeNode.Nodes)
                {
                    GetNodeRecursive(node, ref p_objFolderIds, ref p_objReaderIds);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetNodeRecursive", ex);
            }
        }

        /// <summary>
        /// Restores a saved folder selection on the Search tree. All non-mailbox checks are cleared
        /// first, and then the tree is walked once for each ID. With an empty tree, Nodes[0] throws
        /// and the exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_SearchUserControl_OnSelectFolders(List<string> p_folderIdArray)
        {
            try
            {
                DeselectFoldersRecursive(trv_Search.Nodes[0]);

                foreach (string FolderID in p_folderIdArray)
                {
                    // Order matters here. Checking a folder unchecks every folder below it, so if
                    // a parent's ID comes after its child's ID in the list, the child ends up
                    // unchecked.
                    SelectFoldersRecursive(trv_Search.Nodes[0], FolderID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_SearchUserControl_OnSelectFolders", ex);
            }
        }

        /// <summary>
        /// Unchecks every non-mailbox node under and including the given node. Mailbox nodes keep
        /// their check state.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeselectFoldersRecursive(TreeNode treeNode)
        {
            try
            {
                if (treeNode != null && treeNode.Tag != null && !(treeNode.Tag is String))
                {
                    MailExaminer.Classes.BusinessLogic.TagValue objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)treeNode.Tag;
                    MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;

                    if (!(objNodeDetails.Tag is Mailbox))
                    {
                        // Invoke runs checkTreeNode on the form's UI thread and waits for it to
                        // finish, so the method can be called from a worker thread.
                        Invoke(new delegate_checkTreeNode(checkTreeNode), new object[] { treeNode, false });
                    }
                }

                foreach (TreeNode node in treeNode.Nodes)
                {
                    DeselectFoldersRecursive(node);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SelectFoldersRecursive", ex);
            }
        }

        /// <summary>
        /// Sets a node's check state. Checking a node also clears the checks of all its non-mailbox
        /// descendants, so a ticked folder does not also leave its subfolders ticked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkTreeNode(TreeNode p_treeNode, bool p_checkState)
        {
            try
            {
                p_treeNode.Checked = p_checkState;

                // Unchecking (false) changes only the node itself.
                if (p_checkState && p_treeNode.Nodes != null)
                {
                    foreach (TreeNode node in p_treeNode.Nodes)
                    {
                        DeselectFoldersRecursive(node);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkTreeNode", ex);
            }
        }

        /// <summary>
        /// Checks each non-mailbox node whose unique folder ID matches p_objFolderId, ignoring
        /// case, and keeps searching the whole tree after a match.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SelectFoldersRecursive(TreeNode treeNode, string p_objFolderId)
        {
            try
            {
                if (treeNode != null && treeNode.Tag != null && !(treeNode.Tag is String))
                {
                    MailExaminer.Classes.BusinessLogic.TagValue objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)treeNode.Tag;
                    MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;

                    if (!(objNodeDetails.Tag is Mailbox))
                    {
                        Folder objFolder = (Folder)objNodeDetails.Tag;
                        String strUniqueFolderId = objFolder.m_objFolderID.GetUniqueFolderID();
                        if (String.Compare(strUniqueFolderId, p_objFolderId, true) == 0)
                        {
                            // When the match is checked, checkTreeNode unchecks its subtree. The
                            // walk then goes on into that subtree, so a descendant with the same
                            // ID would be checked again.
                            Invoke(new delegate_checkTreeNode(checkTreeNode), new object[] { treeNode, true });
                        }
                    }
                }

                if (treeNode.Nodes != null)
                {
                    foreach (TreeNode node in treeNode.Nodes)
                    {
                        SelectFoldersRecursive(node, p_objFolderId);
                    }
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SelectFoldersRecursive", ex);
            }
        }

        #endregion

        /// <summary>
        /// Search context-menu Export forwards its own sender and arguments to the toolbar export
        /// handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SearchContextMenu_Export_Click(object sender, EventArgs e)
        {
            try
            {
                toolStripBtn_Export_Click(sender, e);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SearchContextMenu_Export_Click", ex);
            }
        }

        #region search Events

        /// <summary>
        /// Search callback that loads one result item by ID. objResult is null whenever the ID is
        /// null, the lookup finds nothing or anything throws. These cases are only logged and never
        /// reach the caller as exceptions.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objSearchControl_OnResultRequest(object p_itemID, out Object objResult)
        {
            objResult = null;

            try
            {
                // A null ID is turned into an exception so that the catch logs it and objResult
                // stays null.
                if (p_itemID == null)
                {
                    throw new Exception("id is null.");
                }

                objResult = m_objBusinessLogic.GetSearchItem_DB(p_itemID);

                // Only items whose runtime type is exactly Mail are checked against the
                // privileged-mail list.
                if (objResult != null && objResult.GetType() == typeof(Mail))
                {
                    Mail objMail = (Mail)objResult;
                    bool blnIsprivilegedMail = isPrivilegeMail(objMail.m_objMailID.GetUniqueID());
                    // The flag is only ever set here and never cleared, so a mail that is not in
                    // the list keeps the value it came with.
                    if (blnIsprivilegedMail)
                    {
                        objMail.IsMarkAsPrivilage = true;
                        objResult = objMail;
                    }
                    objResult = objMail;
                }
                // A missing item is thrown and logged, and the out value stays null.
                if (objResult == null)
                {
                    throw new Exception("Unable to get Item for id '" + p_itemID + "'");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objSearchControl_OnResultRequest", ex);
            }
            finally
            {
                p_itemID = null;
            }
        }

        /// <summary>
        /// Returns true only when the serialized privileged-mail list contains the given complete
        /// mail ID, compared exactly. A missing file, an empty list, an object of a different type
        /// (InvalidCastException) or any other failure all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isPrivilegeMail(string CompleteMailID)
        {
            List<string> privilegeMailCompleteIds = null;
            string privilegeMailIdFile = null;
            bool isPrivilegedMail = false;

            try
            {
                // The path is the application destination folder, a backslash and the file name.
                // The file is read and deserialized again on every call.
                privilegeMailIdFile = MessageClass.str_AppDestinationPath + "\\" + MessageClass.str_PrivilegeMailFileName;
                privilegeMailCompleteIds = (List<string>)m_objBusinessLogic.Deserialise(privilegeMailIdFile);
                if (privilegeMailCompleteIds != null && privilegeMailCompleteIds.Count > 0 && privilegeMailCompleteIds.Contains(CompleteMailID))
                {
                    isPrivilegedMail = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "isPrivilegeMail", ex);
            }
            return isPrivilegedMail;
        }

        /// <summary>
        /// Runs the search with the relatedfolders instance type. On failure the out result is null
        /// and the error is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objSearchControl_OnSearchClick(SearchParams p_Params, out SearchReturnTypeParams objSearchReturnTypeParam)
        {
            objSearchReturnTypeParam = null;

            try
            {
                objSearchReturnTypeParam = m_objBusinessLogic.Search(p_Params, MailXaminerCommonUtility.SearchInstanceType.relatedfolders);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objSearchControl_OnSearchClick", ex);
            }
        }

        #endregion

        #region Case In Explorer view

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvFolder_AfterSelect(object sender, TreeViewEventArgs e)
        {

        }

        /// <summary>
        /// Left click starts a non-recursive mail load for the clicked node. Right click shows a
        /// menu with one item for a recursive load. Both are ignored while the mail worker is busy,
        /// so the click neither loads anything nor changes the selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvFolder_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            var funcName = "trvFolder_NodeMouseClick";
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    if (!m_MailsTreeViewBackgroundWorker.IsBusy)
                    {
                        // The node is selected before the worker starts, so the tree shows the
                        // node whose mails are loading.
                        trvFolder.SelectedNode = e.Node;

                        FolderAfterSelectParams r_FolderAfterSelectParams = new FolderAfterSelectParams();
                        r_FolderAfterSelectParams.SelectedTreeNode = e.Node;
                        // Non-recursive means only the mails of this node itself, not the mails of
                        // its subfolders.
                        r_FolderAfterSelectParams.RecursiveListing = false;

                        m_MailsTreeViewBackgroundWorker.RunWorkerAsync(r_FolderAfterSelectParams);
                    }
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    if (!m_MailsTreeViewBackgroundWorker.IsBusy)
                    {
                        // A new single-item menu is built on every right click and replaces the
                        // tree's ContextMenu.
                        MenuItem item = new MenuItem();
                        item.Name = "Show recursive listing of mails";
                        item.Text = MessageClass.constants.CONTEXT_MENUITEM_RECURSIVE_LISTING_MAILS;
                        item.Click += new EventHandler(menuItem_Click);

                        ContextMenu menu = new ContextMenu();
                        menu.MenuItems.Add(item);

                        trvFolder.ContextMenu = menu;
                        trvFolder.ContextMenu.Show(trvFolder, e.Location);
                        // menuItem_Click reads trvFolder.SelectedNode, so the right-clicked node
                        // is made the selected node.
                        trvFolder.SelectedNode = e.Node;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
            finally
            {
                funcName = null;
            }
        }

        /// <summary>
        /// Starts a recursive mail load for the selected node. The worker is not checked for being
        /// busy here. If it is already running, RunWorkerAsync throws InvalidOperationException and
        /// the request is only logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void menuItem_Click(Object sender, EventArgs e)
        {
            try
            {
                FolderAfterSelectParams r_FolderAfterSelectParams = new FolderAfterSelectParams();
                r_FolderAfterSelectParams.SelectedTreeNode = trvFolder.SelectedNode;
                r_FolderAfterSelectParams.RecursiveListing = true;

                m_MailsTreeViewBackgroundWorker.RunWorkerAsync(r_FolderAfterSelectParams);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "menuItem_Click", ex);
            }
        }

        /// <summary>
        /// Loads a mailbox's folders lazily. A mailbox node holds a placeholder child whose Name
        /// contains "Dummy" until its first expansion. The placeholder is then removed and the
        /// folders are loaded from the database. On later expansions there is no placeholder, so
        /// the folders are not loaded again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvFolder_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var funcName = "trvFolder_BeforeExpand";

            Mailbox objMailbox = null;
            try
            {
                var ob = e.Node.Tag;

                if (ob != null)
                {
                    MailExaminer.Classes.BusinessLogic.TagValue objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)ob;
                    var treeNodeType = objTagValue.Tag;
                    MailExaminer.Classes.BusinessLogic.NodeDetails nodeInfo = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;

                    // A node without children throws on Nodes[0], and the exception is logged. The
                    // Name test is case-sensitive.
                    if (nodeInfo.Tag.GetType() == typeof(Mailbox) && e.Node.Nodes[0].Name.Contains("Dummy"))
                    {
                        e.Node.Nodes.Clear();
                        objMailbox = (Mailbox)nodeInfo.Tag;
                        // The last argument is false for the folder tree. The Search tree passes
                        // true for the same call.
                        m_objBusinessLogic.GetAllFolders_DB(objMailbox.m_objMailboxID.GetUniqueID(), nodeInfo.FileMD5, false);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
        }

        /// <summary>
        /// Same lazy folder load as trvFolder_BeforeExpand, but for the Search panel tree, so
        /// GetAllFolders_DB is called with true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trv_Search_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var funcName = "trv_Search_BeforeExpand";

            Mailbox objMailbox = null;
            try
            {
                var ob = e.Node.Tag;

                if (ob != null)
                {
                    MailExaminer.Classes.BusinessLogic.TagValue objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)ob;
                    var treeNodeType = objTagValue.Tag;
                    MailExaminer.Classes.BusinessLogic.NodeDetails nodeInfo = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;

                    if (nodeInfo.Tag.GetType() == typeof(Mailbox) && e.Node.Nodes[0].Name.Contains("Dummy"))
                    {
                        e.Node.Nodes.Clear();
                        objMailbox = (Mailbox)nodeInfo.Tag;
                        m_objBusinessLogic.GetAllFolders_DB(objMailbox.m_objMailboxID.GetUniqueID(), nodeInfo.FileMD5, true);
                    }

                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
        }
        /// <summary>
        /// Entry point for a folder-tree selection. It resets the remembered mail-list row (-1) and
        /// conversation row (null) before loading, so no earlier selection carries over to the new
        /// list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MailsTreeViewFolderAfterSelect(FolderAfterSelectParams p_FolderAfterSelectParams)
        {
            try
            {
                MessageClass.LastMailListDGVRowIndexSelected = -1;
                MessageClass.LastConversationRowTagSelected = null;
                TreeViewFolderAfterSelect(p_FolderAfterSelectParams);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "MailsTreeViewFolderAfterSelect", ex);
            }

        }
        /// <summary>
        /// Loads the mails for the chosen node into the mail list. The node kind and the recursive
        /// flag pick the data source: duplicate, case, mail-file, mailbox, contact, deleted or
        /// ordinary folder. Every return and the exception path still run the finally block, which
        /// turns the list, the close-case menu item and the cursor back on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TreeViewFolderAfterSelect(FolderAfterSelectParams p_FolderAfterSelectParams)
        {
            var funcName = "TreeViewFolderAfterSelect";
            String path = string.Empty;
            DataTable dt = null;
            try
            {
                // A repeat of the same node name with the same recursive flag is ignored. For
                // example, clicking "Inbox" twice non-recursively loads once, but a later
                // recursive listing of "Inbox" reloads.
                if (m_strPrevious_SelectedNode.Equals(p_FolderAfterSelectParams.SelectedTreeNode.Name) && m_Previous_SelectedNode_RecursiveListing.Equals(p_FolderAfterSelectParams.RecursiveListing))
                    return;
                // The selection is remembered before any loading. If the load then fails,
                // selecting the same node again returns at once and does not retry.
                m_strPrevious_SelectedNode = p_FolderAfterSelectParams.SelectedTreeNode.Name;
                m_Previous_SelectedNode_RecursiveListing = p_FolderAfterSelectParams.RecursiveListing;

                if (m_objBusinessLogic.m_dicExpMails != null)
                {
                    m_objBusinessLogic.m_dicExpMails.Clear();
                }

                // The tree, the close-case item and the mail list are disabled for the whole load.
                // The finally block turns the close-case item and the list back on.
                EnableOrDisableTreeView(trvFolder, false);
                EnableOrDisableToolStripMenuItem(closeCaseToolStripMenuItem, false);

                // Read before the lists are cleared, because this flag decides which header check
                // box and conversation calls are used later.
                bool isConversationAdded = m_objMailsList.IsConversationViewAdded();

                m_objMailsList.UnCheckTopCkBox();
                m_objMailsList.UnCheckHeaderCheckBoxOnlyOfConversationView();
                m_objMailsList.EnableOrDisableMailListControl(false);
                m_objMailsList.EnableOrDisableHeaderCheckBoxOfConversationView(false);
                m_objMailsList.ClearGridViewRows();
                m_objMailsList.ClearAllControlsData();

                m_objBusinessLogic_DisableLoadingToolStrip();

                if (isConversationAdded)
                {
                    m_objMailsList.ClearDataOfConversationView();
                }

                TreeNode objNode = p_FolderAfterSelectParams.SelectedTreeNode;
                var selTreeNodeTag = objNode.Tag;

                // The duplicates node is found by name (case name + "_Duplicate"). It loads
                // through InitialiseDupMails and returns early.
                if (objNode.Name == MessageClass.str_CaseName + "_Duplicate")
                {
                    InitialiseDupMails();

                    m_objMailsList.SetSelectedFolder(GetTreeNodeTextWithoutCount(objNode));

                    return;
                }
                else
                {
                    // Every other node turns off duplicate mode and turns view switching back on,
                    // which undoes InitialiseDupMails.
                    m_objMailsList.Add_RemoveDupControl(false);
                    m_objMailsList.EnableOrDisableSwitchViewOption(true);
                }

                MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = null;
                MailExaminer.Classes.BusinessLogic.TagValue objTagValue = null;

                // A node tag that is not a TagValue (for example, a string) throws here. The
                // exception is logged, and the finally block restores the UI.
                objTagValue = (MailExaminer.Classes.BusinessLogic.TagValue)selTreeNodeTag;
                var objFolderId = objTagValue.Tag;

                objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)objTagValue.Tag;

                // The case root selected non-recursively shows its file-level table. The following
                // throw leaves the method through the catch, which logs it, and the finally block.
                if (objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag.ToString().ToLower() == (MessageClass.CaseNode.ToLower()) && !p_FolderAfterSelectParams.RecursiveListing)
                {
                    SetFileNameAndBindDTIfCaseNodeOrFileNode(objNode.Text, trvFolder.Nodes[0].Text);

                    m_objMailsList.SetSelectedFolder(GetTreeNodeTextWithoutCount(objNode));

                    throw new Exception("Selected nodes tag property is null. SelectedNodeText:'" + objNode.Text + "'");
                }
                // The wait cursor is set only after the case-node branch. The finally block always
                // resets it to Default.
                Cursor.Current = Cursors.WaitCursor;
                // A mail-file node selected non-recursively binds its table the same way as the
                // case node and then returns.
                if (objNodeDetails != null && objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag.ToString().ToLower() == (MessageClass.MailFileNodeTag.ToLower()) && !p_FolderAfterSelectParams.RecursiveListing && objNodeDetails.Tag.ToString().ToLower() == (MessageClass.MailFileNodeTag.ToLower()))
                {
                    SetFileNameAndBindDTIfCaseNodeOrFileNode(objNode.Text, trvFolder.Nodes[0].Text);
                    m_objMailsList.SetSelectedFolder(GetTreeNodeTextWithoutCount(objNode));
                    return;
                }

                if (objNodeDetails != null)
                {
                    // The node's FileMD5 is turned into the source file path, which is shown in
                    // the selected-file label.
                    path = m_objBusinessLogic.GetSourceFilePathFromMd5(objNodeDetails.FileMD5);

                    ///set the label info
                    SetCurrentlySelectedFileNameInUI(lblSelectedFileName, path);
                }
                // A mailbox selected non-recursively shows an empty mail table with its header
                // check box disabled, because the mails sit in its folders.
                if (objNodeDetails != null && objNodeDetails.Tag.GetType() == typeof(Mailbox) && !p_FolderAfterSelectParams.RecursiveListing)
                {
                    m_objBusinessLogic_EnableLoadingToolStrip();

                    DataTable blankDt = new DataTable();
                    blankDt = m_objBusinessLogic.GetBlankMailsDataTable(blankDt, false);
                    m_objMailsList.BindDataTableToDataGridView(blankDt);
                    m_objMailsList.ClearGridViewRows();

                    m_objMailsList.UnCheckTopCkBox();
                    m_objMailsList.DisableHeaderCheckBox();

                    m_objMailsList.SetSelectedFolder(GetTreeNodeTextWithoutCount(objNode));
                    m_objMailsList.ClearAllControlsData();

                    m_objMailsList.UnCheckAllDataGridViewRows();
                    m_objMailsList.m_objBusibessLogic_UpdateGridView();

                    m_objBusinessLogic_DisableLoadingToolStrip();

                    if (m_objAttachmentList != null)
                    {
                        m_objAttachmentList.ClearAllControlsData();
                    }

                    return;
                }

                m_objMailsList.SetSelectedFolder(GetTreeNodeTextWithoutCount(objNode));

                if (objNodeDetails != null && objNodeDetails.Tag != null && objNodeDetails.Tag.GetType() == typeof(Folder))
                {
                    var rrr = objNodeDetails.Tag;
                    Folder objSelFolder = (Folder)rrr;

                    // A contact folder that has already been scanned returns without binding a
                    // table. The mail grid was cleared earlier, so it stays empty.
                    if (objSelFolder.m_FolderType == FolderType.Contact && !p_FolderAfterSelectParams.RecursiveListing)
                    {
                        if (m_objContactList.IsFolderScanned(objSelFolder.m_objFolderID.GetUniqueFolderID()))
                        {
                            return;
                        }
                    }


                    m_objBusinessLogic_EnableLoadingToolStrip();

                    // The deleted-items node is found by name (case name + "_Deleted"). It lists
                    // deleted mails across all source files in the tree, whatever the recursive
                    // flag is.
                    if (objNode.Name == MessageClass.str_CaseName + "_Deleted")
                    {
                        dt = m_objBusinessLogic.GetDeletedMails_ViewedFiles(m_SourceFilesInTreeView, false);
                    }
                    else if (!p_FolderAfterSelectParams.RecursiveListing)
                    {
                        dt = m_objBusinessLogic.GetMailsOfGivenFolder(objSelFolder.m_objFolderID);
                    }
                    else
                    {
                        // The recursive form also passes the folder path and true, so the mails of
                        // subfolders are included.
                        dt = m_objBusinessLogic.GetMailsOfGivenFolder(objSelFolder.m_objFolderID, objSelFolder.m_folderPath, true);
                    }
                }
                else if (objNodeDetails != null && objNodeDetails.Tag != null && objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag.ToString().ToLower() == (MessageClass.MailFileNodeTag.ToLower()))
                {
                    m_objBusinessLogic_EnableLoadingToolStrip();
                    // Only the recursive case reaches this branch, because the non-recursive
                    // mail-file node returned earlier. The file's MD5 is passed with an empty
                    // path.
                    dt = m_objBusinessLogic.GetMailsOfGivenFolder(objNodeDetails.FileMD5, String.Empty, true);
                }
                else if (objNodeDetails != null && objNodeDetails.Tag != null && objNodeDetails.Tag.GetType() == typeof(Mailbox))
                {
                    m_objBusinessLogic_EnableLoadingToolStrip();
                    dt = m_objBusinessLogic.GetMailsOfGivenFolder(((Mailbox)objNodeDetails.Tag).m_objMailboxID, String.Empty, true);
                }
                else if (objNodeDetails != null && objNodeDetails.Tag != null && objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag.ToString().ToLower() == (MessageClass.CaseNode.ToLower()))
                {
                    m_objBusinessLogic_EnableLoadingToolStrip();
                    // Recursive case listing: the mails of all files open in the tree.
                    dt = m_objBusinessLogic.GetMailsOfGivenFolder(m_objBusinessLogic.OpenFilesInTreeView, String.Empty, true);
                }

                // dt stays null when no branch matches, and null is still passed to the grid.
                m_objMailsList.BindDataTableToDataGridView(dt);

                // The conversation view gets the same table after its old data is cleared, so both
                // views show the same mails.
                if (isConversationAdded)
                {
                    m_objMailsList.ClearDataOfConversationView();
                    m_objMailsList.SetDataSource(dt);
                }

                // With no rows, the header check boxes are unchecked and disabled. With rows, they
                // are enabled and the first row is clicked so that its preview loads.
                if (dt == null || dt.Rows.Count == 0)
                {
                    if (!isConversationAdded)
                    {
                        m_objMailsList.UnCheckTopCkBox();
                        m_objMailsList.ClearAllControlsData();

                        //on an empty mail list the header check box is unchecked and disabled
                        m_objMailsList.UnCheckTopCkBox();
                        m_objMailsList.DisableHeaderCheckBox();
                    }
                    else
                    {
                        m_objMailsList.UnCheckHeaderCheckBoxOnlyOfConversationView();
                        // With an empty conversation view, the preview control is given a null
                        // item.
                        m_objMailsList.SetNullObjectToSysMailPreviewTabControl();
                        m_objMailsList.EnableOrDisableHeaderCheckBoxOfConversationView(false);
                    }
                }
                else
                {
                    m_objMailsList.EnableHeaderCheckBox();
                    m_objMailsList.EnableOrDisableHeaderCheckBoxOfConversationView(true);

                    m_objMailsList.CallDataGridViewCellClickFor1stRow();
                    if (isConversationAdded)
                    {
                        m_objMailsList.CallTreeListViewRowClickOfrConversationView();
                    }
                }
                m_objMailsList.m_objBusibessLogic_UpdateGridView();

                // The attachment list is cleared after every load, because it belonged to the mail
                // selected before.
                if (m_objAttachmentList != null)
                {
                    m_objAttachmentList.ClearAllControlsData();
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
            finally
            {
                m_objMailsList.OnDataBindingComplete();
                EnableOrDisableToolStripMenuItem(closeCaseToolStripMenuItem, true);
                m_objMailsList.EnableOrDisableMailListControl(true);
                m_objBusinessLogic_DisableLoadingToolStrip();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Switches the mail list into duplicate mode and turns off view switching. It then loads
        /// the duplicate mails found among the source files currently in the tree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialiseDupMails()
        {
            var funcName = "InitialiseDupMails";
            DataTable dt = null;

            try
            {
                m_objMailsList.Add_RemoveDupControl(true);
                m_objMailsList.EnableOrDisableSwitchViewOption(false);

                // dt stays null if the lookup fails, and LoadDupMailsDT_dgv then receives null.
                GetFilteredDupMails_ViewedFiles(ref dt, m_SourceFilesInTreeView);

                m_objMailsList.LoadDupMailsDT_dgv(dt);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
        }

        /// <summary>
        /// This method will get the duplicate mails of the viewed files.
        /// </summary>
        /// <param name="DupMailDT">Table In which the duplicate mail should go</param>
        /// <param name="p_OpenFileMD5">MD5 values of the opened mail files</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GetFilteredDupMails_ViewedFiles(ref DataTable DupMailDT, List<String> p_OpenFileMD5)
        {
            var funcName = "GetFilteredDupMails_ViewedFiles";
            var sqlConditionString = string.Empty;
            var sqlStringWhere = string.Empty;
            try
            {
                // On failure the reference is not assigned, so the caller's table keeps the value
                // it had before.
                DupMailDT = m_objBusinessLogic.GetFilteredDupMails_ViewedFiles(p_OpenFileMD5);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, funcName, ex);
            }
            finally
            {
                funcName = null;
            }
        }
        #endregion

    }
}

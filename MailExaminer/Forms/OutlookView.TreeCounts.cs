/*
 * Keeps the form's tree views in step with deserialized source files, attachment counts and export
 * progress. A single-file event adds an evidence node with mail, attachment and optional contact
 * children, and clears the three per-file root fields. The mailbox events that follow then create
 * fresh roots in the case, search and contact trees and hang each mailbox under them. Attachment
 * counts are filled in off the UI thread: a worker thread updates the global category, then queues
 * one pool item per source file, and each count is written back through a method that marshals
 * onto the UI thread. Node text carries counts as a trailing "(n)", which the owner-draw handler
 * paints in blue, and export events are marshalled to the UI thread to update the progress form
 * and, on completion, show alerts, copy helper files and open the report.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;

using Logger;


using TORTEZA.SysMessagingItems;

using static SysFramework.Common;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysTreeView;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using MailExaminer;
using MailExaminer.UserControls;
using MailExaminer.Forms;
using MailExaminer.Classes;
using CG.Controls.NavigationBar;

using EvidenceListConstants = MailExaminer.Classes.MessageClass.constants.EvidenceListConstants;

using DevComponents.DotNetBar;

using System.Linq.Expressions;
using AppDomain = System.AppDomain;
using System.Runtime.CompilerServices;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysForm
    {
        /// <summary>
        /// Handles one deserialized source file. Nodes are added only when IsDeserialize is true:
        /// the case file counter grows by one, an evidence root named after the source file and
        /// keyed by its MD5 goes under the evidence case node, and Mail, Attachments and, if
        /// contacts are shown, Contacts children are added beneath it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_SingleFileDeserialized(string p_ReaderMd5, string SelectedFileType, string ScanType, Boolean IsDeserialize)
        {
            try
            {
                m_objBusinessLogic.GetReaderGUID_FileMd5(p_ReaderMd5);

                string SourceFilePath = m_objBusinessLogic.GetSourceFilePathFromMd5(p_ReaderMd5);

                // Clearing these three roots makes the next MailboxFoundAfterDeserialize call
                // build new root nodes for this file instead of adding its mailboxes under the
                // previous file's roots; the clearing happens even when IsDeserialize is false.
                m_RootNode = null;
                m_objSearchRootNode = null;
                m_objContactRootNode = null;

                if (IsDeserialize)
                {
                    // Counted before the label update below, so the label already includes this
                    // file.
                    m_TotalSourceFilesInCaseCounter++;
                    m_objEvidenceRootNode = new TreeNode(Path.GetFileName(SourceFilePath));
                    m_objEvidenceRootNode.ImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(SelectedFileType);
                    m_objEvidenceRootNode.Name = p_ReaderMd5;

                    AddNodeToTreeView(m_objEvidenceCaseNode, m_objEvidenceRootNode);

                    // The root is tagged with the MD5 and a null tab name; each child below is
                    // tagged with the same MD5 plus its own tab name.
                    assignEvidenceTreeNodeTag(m_objEvidenceRootNode, p_ReaderMd5, null);

                    TreeNode m_objEvidenceMailNode = new TreeNode(EvidenceListConstants.MailTabName);
                    m_objEvidenceMailNode.ImageIndex =  18;
                    m_objEvidenceMailNode.SelectedImageIndex = 18;
                    m_objEvidenceMailNode.Name = EvidenceListConstants.MailTabName;

                    AddNodeToTreeView(m_objEvidenceRootNode, m_objEvidenceMailNode);

                    assignEvidenceTreeNodeTag(m_objEvidenceMailNode, p_ReaderMd5, EvidenceListConstants.MailTabName);

                    TreeNode objAttachments_Node = new TreeNode(EvidenceListConstants.AttachmentTabName);
                    objAttachments_Node.ImageIndex = 16;
                    objAttachments_Node.SelectedImageIndex = 16;
                    objAttachments_Node.Name = EvidenceListConstants.AttachmentTabName;

                    AddNodeToTreeView(m_objEvidenceRootNode, objAttachments_Node);

                    assignEvidenceTreeNodeTag(objAttachments_Node, p_ReaderMd5, EvidenceListConstants.AttachmentTabName);

                    // Unlike the Mail and Attachments nodes, the Contacts node is given no Name.
                    if (MessageClass.ShowContacts == true)
                    {
                        TreeNode m_objEvidenceContactNode = new TreeNode(EvidenceListConstants.ContactsTabName);
                        m_objEvidenceContactNode.ImageIndex = 13;
                        m_objEvidenceContactNode.SelectedImageIndex = 13;

                        AddNodeToTreeView(m_objEvidenceRootNode, m_objEvidenceContactNode);

                        assignEvidenceTreeNodeTag(m_objEvidenceContactNode, p_ReaderMd5, EvidenceListConstants.ContactsTabName);
                    }

                    // Loads this file's attachment categories into the attachments tree with
                    // LoadGlobal false; errors there are logged inside LoadAttachmentTreeView and
                    // do not stop the steps below.
                    LoadAttachmentTreeView(treeView_Attachments, p_ReaderMd5, SourceFilePath, SelectedFileType, false);
                   
                    SetTotalFilesCountInUI(lblTotalFilesCountValue, Convert.ToString(m_TotalSourceFilesInCaseCounter));

                    UpdateEvidenceTreeNodeCount(p_ReaderMd5);
                    
                    SysPreviewTabControl.IsFirstImage = false;
                }
            }
            catch (Exception ex)
            {
                // A failure in any step above is logged and the remaining steps are skipped,
                // leaving the nodes added so far in place.
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_SingleFileDeserialized", ex);
            }
        }


        //For configure attachments treeview
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAttachmentTreeView(SysTreeView treeView_Attachments, string p_ReaderMd5, string SourceFilePath, string SelectedFileType, bool LoadGlobal)
        {
            //Calls function in BusinessLogic class
            try
            {
                // The tree is passed by ref, but the ref refers to this method's parameter, so a
                // replacement by the business logic would not reach the form's field of the same
                // name.
                m_objBusinessLogic.LoadTreeViewWithAttachmentCategories(ref treeView_Attachments, p_ReaderMd5, SelectedFileType, SourceFilePath, LoadGlobal);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadAttachmentTreeView", ex);
            }
        }



        /// <summary>
        /// Update Attachment Count in Global Category
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCountOfGlobalCategory()
        {
            string MethodName = "UpdateCountOfGlobalCategory";
            TreeNode objNode = null;
            int AttachmentCount = 0;

            try
            {
                // The global category is refreshed only while m_bUpdateAttachNodeCount is set, and
                // the flag is cleared afterwards, so later runs recount just the per-file nodes.
                if (m_bUpdateAttachNodeCount)
                {
                    // Finds the node at path "global". If it is missing, UpdateTreeNodeCountText
                    // fails on the null node and logs the error, and the child loop is skipped.
                    objNode = m_objBusinessLogic.FindTreeNodeByPath(treeView_Attachments, "global", true);

                    // Total across every file listed in m_SourceFilesInTreeView, with null as the
                    // second argument.
                    AttachmentCount = m_objBusinessLogic.GetAllAttach_Count_SourceFiles(m_SourceFilesInTreeView, null);

                    UpdateTreeNodeCountText(ref objNode, AttachmentCount);
                    if (objNode != null)
                    {
                        if (objNode.Nodes.Count > 0)
                        {
                            for (int i = 0; i < objNode.Nodes.Count; i++)
                            {
                                // Children of the global node are counted with the literal
                                // "global" in place of a file MD5.
                                UpdateRecursiveGlobalAttachNodeCount(objNode.Nodes[i], "global");
                            }
                        }
                    }
                    m_bUpdateAttachNodeCount = false;
                }
                // Caps the pool at three worker and three completion-port threads for the whole
                // process, not just this loop, which limits how many per-file counts run at once.
                ThreadPool.SetMaxThreads(3, 3);

                // Queues one work item per source file MD5. The items run in no set order, and
                // this method returns without waiting for them.
                for (int i = 0; i < m_SourceFilesInTreeView.Count; i++)
                {
                    try
                    {
                        ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateFileAttachmentCount), m_SourceFilesInTreeView[i]);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, MethodName + "[For Loop]", ex);
                        m_objLogFile.LogError(CLASS_NAME, MethodName + "[For File :" + m_SourceFilesInTreeView[i] + "]", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }




        /// <summary>
        /// Pool callback for one source file. It reads the count already shown on that file's node
        /// and queries the business logic only when that count is zero. For "name (1,250)" the
        /// extracted "1,250" loses its comma, 1250 &gt; 0, and the method returns at once. For
        /// "name (0)" the file total is fetched and written, then every category beneath is
        /// recounted.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateFileAttachmentCount(object Obj)
        {
            string MethodName = "UpdateFileAttachmentCount";
            string strFileMD5 = string.Empty;
            string strCountFromTreeNodeText = string.Empty;
            TreeNode objNode = null;
            int AttachmentCount = 0;
            
            try
            {
                strFileMD5 = Convert.ToString(Obj);

                // A missing node leaves objNode null; reading its Text then throws and the catch
                // logs it, so the method never reaches the null check below with null.
                objNode = m_objBusinessLogic.FindTreeNodeByPath(treeView_Attachments, strFileMD5, true);
                strCountFromTreeNodeText = m_objBusinessLogic.GetCountFromTreeNodeText(objNode.Text);

                strCountFromTreeNodeText = strCountFromTreeNodeText.Replace(",", "");
                // Convert.ToInt32 throws on empty or non-numeric text, which also ends in the
                // catch without updating the node.
                if (Convert.ToInt32(strCountFromTreeNodeText) > 0)
                {
                    return;
                }

                AttachmentCount = m_objBusinessLogic.GetAttachmentCount(strFileMD5);
                UpdateTreeNodeCountText(ref objNode, AttachmentCount);
                if (objNode != null)
                {
                    if (objNode.Nodes.Count > 0)
                    {
                        for (int i = 0; i < objNode.Nodes.Count; i++)
                        {
                            UpdateRecursiveGlobalAttachNodeCount(objNode.Nodes[i], strFileMD5);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }



        /// <summary>
        /// Walks a subtree post-order: children are recounted first, then this node. Each node's
        /// Tag must be a NodeDetails whose Tag is a CategoryDetails, and its count comes from that
        /// category's extension for the given MD5 or "global". A child that fails is logged and its
        /// siblings still run; a failed cast on this node skips only its own count.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateRecursiveGlobalAttachNodeCount(TreeNode p_objNode, string p_ReaderMD5)
        {
            string MethodName = "UpdateRecursiveGlobalAttachNodeCount";

            try
            {
                if (p_objNode.Nodes.Count > 0)
                {
                    for (int i = 0; i < p_objNode.Nodes.Count; i++)
                    {
                        try
                        {
                            UpdateRecursiveGlobalAttachNodeCount(p_objNode.Nodes[i], p_ReaderMD5);
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, MethodName + "[ForLoop]", ex);
                        }
                    }
                }

                BusinessLogic.NodeDetails objNodeDetails = (BusinessLogic.NodeDetails)p_objNode.Tag;
                BusinessLogic.CategoryDetails objCategorydetails = (BusinessLogic.CategoryDetails)objNodeDetails.Tag;

                int AttachmentCount = m_objBusinessLogic.GetAttachmentCountForCategory(p_ReaderMD5, objCategorydetails.Extension);

                UpdateTreeNodeCountText(ref p_objNode, AttachmentCount);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }



        /// <summary>
        /// Replaces everything from the first "(" with "(Count)", so "Images (0)" with Count 42
        /// becomes "Images (42)" and keeps the space. Off the UI thread the method re-enters itself
        /// through Invoke, which blocks until the UI thread has set the text. With no "(" in the
        /// text, IndexOf returns -1, Substring throws, and the catch logs it, leaving the text
        /// unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateTreeNodeCountText(ref TreeNode p_objTreeNode, int Count)
        {
            string MethodName = "UpdateTreeNodeCountText";
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateTreeNodeCount(UpdateTreeNodeCountText), new object[] { p_objTreeNode, Count });
                }
                else
                {
                    p_objTreeNode.Text = p_objTreeNode.Text.Substring(0, p_objTreeNode.Text.IndexOf("(")) + "(" + Count + ")";
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            finally
            {
                MethodName = null;
            }
        }


        /// <summary>
        /// Starts the count refresh on a new thread only when m_AttachmentCountIsinProgress is true
        /// and the attachments tree has nodes, then clears the flag. Later calls do nothing until
        /// something sets the flag true again, and the thread is not waited on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateCountOfAllAttachmentNodes()
        {
            string MethodName = "UpdateCountOfAllAttachmentNodes";
            Thread WorkerThd;
            try
            {
                if (m_AttachmentCountIsinProgress == true)
                {
                    if (treeView_Attachments.Nodes.Count > 0)
                    {
                        WorkerThd = new Thread(UpdateCountOfGlobalCategory);
                        WorkerThd.Start();
                        m_AttachmentCountIsinProgress = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
        }


        /// <summary>
        /// Adds one found mailbox to the case, search and contact trees. All three mailbox nodes
        /// share one TagValue, so its NodeDetails, holding the mailbox and file MD5, is the same
        /// object everywhere. Each tree gets one root per source file, created for the first
        /// mailbox after SingleFileDeserialized cleared the roots and reused by later mailboxes of
        /// that file. Nothing happens when the parameters are null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_MailboxFoundAfterDeserialize(MailBoxEventParams p_objMBoxParams)
        {
            string methodName = "m_objBusinessLogic_MailboxFoundAfterDeserialize";
            string SourceFileName = string.Empty;
            string p_strMailboxUniqueID = string.Empty;
            string FileMd5 = string.Empty;
            string FilePath = string.Empty;

            TORTEZA.SysMessagingItems.Mailbox objMailbox = null;
            TORTEZA.SysMessagingItems.MailboxID objMailboxID = null;


            try
            {
                if (p_objMBoxParams != null)
                {

                    objMailbox = p_objMBoxParams.MailBoxObj;

                    SourceFileName = objMailbox.m_strMailboxName;
                    objMailboxID = objMailbox.m_objMailboxID;
                    p_strMailboxUniqueID = objMailboxID.GetUniqueID();
                    // The reader GUID in the mailbox ID is mapped back to the source file's MD5
                    // and path; the MD5 names the roots and goes into the node details.
                    FileMd5 = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(objMailboxID.m_strReaderID);
                    FilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(objMailboxID.m_strReaderID);

                    int iSourceImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);

                    BusinessLogic.NodeDetails objNodeDetails = new BusinessLogic.NodeDetails();

                    objNodeDetails.Tag = objMailbox;
                    objNodeDetails.FileMD5 = FileMd5;

                        m_objMailBoxNode = new TreeNode();
                        String ScanType = m_objBusinessLogic.GetScanTypeFromReaderID(objMailboxID.m_strReaderID);

                        // Counts are shown only for scans whose type contains the Advance enum
                        // name, compared case-insensitively, and only when non-zero. isCountShown
                        // then lets trvFolder_DrawNode paint the "(n)" in blue. The mailbox count
                        // is appended unformatted, while the root count below goes through
                        // GetNumberInFormat.
                        if (ScanType.ToLower().Contains(MessageClass.ScanType.Advance.ToString().ToLower()))
                        {
                            if (p_objMBoxParams.MailBoxItemCount != 0)
                            {
                                m_objMailBoxNode.Text = SourceFileName + " (" + p_objMBoxParams.MailBoxItemCount.ToString() + ")";
                                objNodeDetails.isCountShown = true;
                            }
                            else
                            {
                                m_objMailBoxNode.Text = SourceFileName;
                            }
                        }
                        else
                        {
                            m_objMailBoxNode.Text = SourceFileName;
                        }

                        BusinessLogic.TagValue objTagValForMailBox = new BusinessLogic.TagValue();
                        objTagValForMailBox.Tag = objNodeDetails;
                        m_objMailBoxNode.Tag = objTagValForMailBox;

                        m_objMailBoxNode.Name = p_strMailboxUniqueID;
                        m_objMailBoxNode.ImageIndex = iSourceImageIndex;
                        m_objMailBoxNode.SelectedImageIndex = iSourceImageIndex;

                        // m_RootNode is null for the first mailbox after SingleFileDeserialized,
                        // so the file's root is built here and tagged with MailFileNodeTag and the
                        // file MD5, with isCountShown false unless a count is added below.
                        if (m_RootNode == null)
                        {
                            m_RootNode = new TreeNode(Path.GetFileName(FilePath));
                            m_RootNode.ImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                            m_RootNode.SelectedImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                            m_RootNode.Name = FileMd5;

                            BusinessLogic.TagValue objTagRootNode = new BusinessLogic.TagValue();
                            objTagRootNode.FolderType = null;

                            BusinessLogic.NodeDetails objNodeDetail = new BusinessLogic.NodeDetails();
                            objNodeDetail.FileMD5 = FileMd5;
                            objNodeDetail.isCountShown = false;
                            objNodeDetail.Tag = MailExaminer.Classes.MessageClass.MailFileNodeTag;

                            if (ScanType.ToLower().Contains(MessageClass.ScanType.Advance.ToString().ToLower()))
                            {
                                if (p_objMBoxParams.FileItemCount != 0)
                                {

                                    m_RootNode.Text = m_RootNode.Text + " (" + m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(p_objMBoxParams.FileItemCount)) + ")";
                                    objNodeDetail.isCountShown = true;
                                    // Adds this file's item count to the case node, so with
                                    // several files the case node shows their sum.
                                    ShowCountForCaseNode(p_objMBoxParams.FileItemCount);
                                }
                            }

                            objTagRootNode.Tag = objNodeDetail;
                            m_RootNode.Tag = objTagRootNode;
                            AddNodeToTreeView(m_objCaseNode, m_RootNode);
                        }

                        // For later mailboxes of the same file m_RootNode is still set, so the new
                        // mailbox node goes under the existing root.
                        AddNodeToTreeView(m_RootNode, m_objMailBoxNode);

                        // To expand all nodes when a file is deserialized
                        ExpandNode(m_objCaseNode);

                    ///Search Tree
                    m_objSearchMailBoxNode = new TreeNode();

                    // Same TagValue instance as the case tree's mailbox node, not a copy, so
                    // changes to it show in every tree.
                    m_objSearchMailBoxNode.Tag = objTagValForMailBox;
                    m_objSearchMailBoxNode.Text = SourceFileName;
                    m_objSearchMailBoxNode.Name = p_strMailboxUniqueID;
                    m_objSearchMailBoxNode.ImageIndex = iSourceImageIndex;
                    m_objSearchMailBoxNode.SelectedImageIndex = iSourceImageIndex;
                    m_objSearchMailBoxNode.Checked = true;

                    if (m_objSearchRootNode == null)
                    {
                        // Search and contact roots get no Tag, unlike the case root, so
                        // trvFolder_DrawNode paints them without a blue count.
                        m_objSearchRootNode = new TreeNode(Path.GetFileName(FilePath));
                        m_objSearchRootNode.ImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                        m_objSearchRootNode.SelectedImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                        m_objSearchRootNode.Name = FileMd5;

                        AddNodeToTreeView(m_objSearchCaseNode, m_objSearchRootNode);
                    }

                    AddNodeToTreeView(m_objSearchRootNode, m_objSearchMailBoxNode);

                    ExpandNode(m_objSearchCaseNode);
                    ExpandNode(m_objSearchRootNode);
                    ExpandNode(m_objSearchMailBoxNode);

                    ///Contact Tree
                    m_objContactMailBoxNode = new TreeNode();

                    m_objContactMailBoxNode.Tag = objTagValForMailBox;

                    m_objContactMailBoxNode.Text = SourceFileName;
                    m_objContactMailBoxNode.Name = p_strMailboxUniqueID;
                    m_objContactMailBoxNode.ImageIndex = iSourceImageIndex;
                    m_objContactMailBoxNode.SelectedImageIndex = iSourceImageIndex;

                    if (m_objContactRootNode == null)
                    {
                        m_objContactRootNode = new TreeNode(Path.GetFileName(FilePath));
                        m_objContactRootNode.ImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                        m_objContactRootNode.SelectedImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(MessageClass.str_SelectedFileType);
                        m_objContactRootNode.Name = FileMd5;

                        AddNodeToTreeView(m_objContactCaseNode, m_objContactRootNode);
                    }

                    AddNodeToTreeView(m_objContactRootNode, m_objContactMailBoxNode);

                    ExpandNode(m_objContactCaseNode);
                    ExpandNode(m_objContactRootNode);
                    ExpandNode(m_objContactMailBoxNode);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }

        /// <summary>
        /// Adds Count to the case node's displayed total; a zero Count changes nothing. The first
        /// non-zero call appends " (Count)" and sets isCountShown. Later calls strip the old count
        /// and write the node's current count plus Count, so a case showing 10 becomes "(15)" after
        /// a file of 5. The case Tag must be a TagValue wrapping a NodeDetails, or the casts fail
        /// and the error is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowCountForCaseNode(int Count)
        {
            try
            {
                BusinessLogic.TagValue objCaseValue = (BusinessLogic.TagValue)m_objCaseNode.Tag;
                BusinessLogic.NodeDetails objCaseNodeDetails = (BusinessLogic.NodeDetails)objCaseValue.Tag;
                if (Count != 0)
                {
                    if (!objCaseNodeDetails.isCountShown)
                    {
                        string newCaseText = m_objCaseNode.Text;
                        newCaseText += " (" + Count + ")";
                        objCaseNodeDetails.isCountShown = true;
                        objCaseValue.Tag = objCaseNodeDetails;
                        // objCaseValue is a TagValue, so this picks the UpdateNode overload that
                        // marshals onto the UI thread when needed.
                        UpdateNode(m_objCaseNode, newCaseText, objCaseValue);
                    }
                    else
                    {
                        string newCaseText = GetTreeNodeTextWithoutCount(m_objCaseNode);
                        int TotalCount = 0;

                        TotalCount = m_objBusinessLogic.GetCountFromNode(m_objCaseNode);

                        TotalCount = TotalCount + Count;

                        newCaseText += " (" + TotalCount + ")";
                        objCaseNodeDetails.isCountShown = true;
                        objCaseValue.Tag = objCaseNodeDetails;
                        UpdateNode(m_objCaseNode, newCaseText, objCaseValue);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowCountForCaseNode", ex);
            }
        }

        /// <summary>
        /// Returns true only when the navigation bar's selected panel has the evidence list panel's
        /// name, compared case-insensitively. Any exception, such as having no selected panel, is
        /// logged and yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool m_objEvidenceList_IsEvidenceViewEvent()
        {
            bool isEvidenceViewEvent = false;
            try
            {
                if (exNavigationBar.SelectedPanel.Name.ToUpper() == exNavigationPanel_EvidenceList.Name.ToUpper())
                {
                    isEvidenceViewEvent = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objEvidenceList_IsEvidenceViewEvent", ex);
            }

            return isEvidenceViewEvent;
        }

        /// <summary>
        /// Raised by the business logic during export. Invoke runs SetExportStatus on the UI thread
        /// and blocks the raising thread until it finishes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eExportStatus(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                this.Invoke(new ExportStatus(SetExportStatus), new object[] { p_objWriterExpInfo });
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eExportStatus", ex);
            }
        }

        /// <summary>
        /// Forwards progress to the export progress form; updates are dropped while no progress
        /// form exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetExportStatus(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                if (m_objBusinessLogic.m_objExpPrg != null)
                {
                    m_objBusinessLogic.m_objExpPrg.SetExpStatus(p_objWriterExpInfo);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetExportStatus", ex);
            }
        }



        #region node drawing
        /// <summary>
        /// Owner-draw handler for the folder trees; a node whose bounds start at X 0 and Top 0 is
        /// not drawn. The count is painted in blue only when the text matches the pattern and the
        /// node's details say isCountShown. A Tag that is itself a NodeDetails always counts as
        /// shown; otherwise the Tag is read as a TagValue wrapping NodeDetails. Other text is drawn
        /// whole in the tree's fore colour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trvFolder_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            Boolean isDrawNeeded = true;
            Boolean bIsCountShow = false;
            // Matches text ending in whitespace and a parenthesised run of digits and commas, such
            // as "Inbox (1,234)", but not "Inbox" or "Inbox (abc)".
            string pattern = @"^.*\s+\((\d[,]*)+\)$";
            SolidBrush TxtDrawColor = null;
            SolidBrush DefaultDrawColor = null;
            try
            {
                TxtDrawColor = new SolidBrush(Color.Blue);
                DefaultDrawColor = new SolidBrush(e.Node.TreeView.ForeColor);

                if (e.Node.Bounds.X == 0)
                {
                    if (e.Node.Bounds.Top == 0)
                    {
                        isDrawNeeded = false;
                    }
                }

                if (isDrawNeeded && e.Node.Tag != null)
                {
                    // Compared by type name alone. A tag of neither type throws on the cast below,
                    // and the outer catch logs it, leaving the node undrawn.
                    if (e.Node.Tag.GetType().Name.ToUpper() == "NODEDETAILS")
                    {
                        bIsCountShow = true;
                    }
                    else if (((BusinessLogic.TagValue)e.Node.Tag).Tag != null &&
                        ((BusinessLogic.NodeDetails)((BusinessLogic.TagValue)e.Node.Tag).Tag) != null)
                    {
                        bIsCountShow = ((BusinessLogic.NodeDetails)((BusinessLogic.TagValue)e.Node.Tag).Tag).isCountShown;
                    }
                }

                if (isDrawNeeded)
                {
                    if ((Regex.IsMatch(e.Node.Text, pattern, RegexOptions.Compiled)) && (bIsCountShow != false))
                    {
                        // Splitting on spaces puts the count last: "Inbox (1,234)" gives "Inbox"
                        // as strData and "(1,234)" as strCount. The blue count is drawn at the
                        // node's left plus the measured width of strData, so it follows the name
                        // directly. If the whitespace before the count is not a space, temp has
                        // one part and nothing is drawn.
                        string[] temp = e.Node.Text.Split(' ');
                        string strCount = string.Empty;
                        string strData = string.Empty;
                        float width = 0;

                        if (temp.Length > 1)
                        {
                            strCount = temp[temp.Length - 1];
                            strData = string.Join(" ", temp, 0, temp.Length - 1);
                            width = e.Graphics.MeasureString(strData, e.Node.TreeView.Font).Width;
                            try
                            {
                                e.Graphics.DrawString(strData, e.Node.TreeView.Font, DefaultDrawColor, e.Node.Bounds.X, e.Node.Bounds.Top);
                                // The regular-style copy of the tree font is disposed after each
                                // draw.
                                using (Font StyledFont = new System.Drawing.Font(e.Node.TreeView.Font, FontStyle.Regular))
                                {
                                    e.Graphics.DrawString(strCount, StyledFont, TxtDrawColor, e.Bounds.Left + width, e.Node.Bounds.Top);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "trvFolder_DrawNode", ex);
                            }
                        }
                    }
                    else
                    {
                        e.Graphics.DrawString(e.Node.Text, e.Node.TreeView.Font, DefaultDrawColor, e.Node.Bounds.X, e.Node.Bounds.Top);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "trvFolder_DrawNode", ex);
            }
            finally
            {
                // Both brushes are created on every call and disposed here even when drawing
                // fails.
                if (TxtDrawColor != null)
                {
                    TxtDrawColor.Dispose();
                }
                if (DefaultDrawColor != null)
                {
                    DefaultDrawColor.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// Invoke runs ExportCompleted on the UI thread, and the raising thread waits for it,
        /// including any modal report dialog it shows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_eExportComplete(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                this.Invoke(new ExportComplete(ExportCompleted), new object[] { p_objWriterExpInfo });
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eExportComplete", ex);
            }
        }

        /// <summary>
        /// Closes the export progress form, reports how many items were exported, and resets export
        /// state. When the send-for-review flag is set the method returns at once, but the finally
        /// block still re-enables the export button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExportCompleted(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo)
        {
            try
            {
                if (MessageClass.m_bIsExportViaSendForReview == true)
                {
                    return;
                }
                if ((m_objBusinessLogic.m_objExpPrg != null))
                {
                    m_objBusinessLogic.m_objExpPrg.ManuallyStopped = true;
                    m_objBusinessLogic.m_objExpPrg.Close();
                    m_objBusinessLogic.m_objExpPrg.Dispose();
                }

                // Print exports are recognised by a case-insensitive search for "PRINT" in the
                // export type; every other type gets the generic completion message. Both messages
                // end with the formatted success count.
                if (p_objWriterExpInfo.ExportType.ToUpper().Contains("Print".ToUpper()))
                {
                    this.UtilShowAlert(MailExaminer.Classes.MessageClass.constants.UTIL_MSG_PRINT_COMPLETED + m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(p_objWriterExpInfo.SuccessExpCnt)), Choice.OK, IconType.Information);
                }
                else
                {

                    this.UtilShowAlert(MailExaminer.Classes.MessageClass.constants.UTIL_MSG_EXPORT_COMPLETION + m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(p_objWriterExpInfo.SuccessExpCnt)), Choice.OK, IconType.Information);

                }
                m_objBusinessLogic.ResetStopExport();

                // For this one export type, a readme from the ReadMe subfolder and a second file
                // from the running assembly's folder are copied into the destination, with any
                // trailing backslash trimmed from the destination path. File.Copy without
                // overwrite throws if a file of that name already exists; that error, like a
                // missing source, is only logged, and the instruction alert is still shown.
                if (p_objWriterExpInfo.ExportType != null && p_objWriterExpInfo.ExportType.ToLower() == "concordance")
                {
                    string dllPath = null;
                    try
                    {

                        dllPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                        if (File.Exists(dllPath + "\\ReadMe\\Concordance_Readme.txt"))
                        {
                            File.Copy(dllPath + "\\ReadMe\\Concordance_Readme.txt", p_objWriterExpInfo.DestinationFolderPath.TrimEnd('\\') + "\\Concordance_Readme.txt");
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "ExportComplete", "Unable to find file named 'Concordance_Readme.txt' at path '" + dllPath+ "\\ReadMe\\");
                        }

                        if (File.Exists(dllPath + "\\Createhyperlinks_V10.00.Cpt"))
                        {
                            File.Copy(dllPath + "\\Createhyperlinks_V10.00.Cpt", p_objWriterExpInfo.DestinationFolderPath.TrimEnd('\\') + "\\Createhyperlinks_V10.00.Cpt");
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "ExportComplete", "Unable to find file named 'Createhyperlinks_V10.00.Cpt' at path '" + dllPath);
                        }

                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "ExportComplete", ex);
                    }

                    this.UtilShowAlert(MailExaminer.Classes.MessageClass.constants.UTIL_MSG_UTIL_MSG_CONCORDANCE_INSTRUCTIONS, Choice.OK, IconType.Information, "Concordance_ReadMe.txt", p_objWriterExpInfo.DestinationFolderPath.TrimEnd('\\') + "\\Concordance_Readme.txt", true);
                }
                // Export is re-enabled and ExportFlag cleared before the report dialog opens, so
                // both are already reset while it is showing.
                toolStripBtn_Export.Enabled = true;
                MailExaminer.Classes.MessageClass.ExportFlag = false;

                // The report dialog appears only when the total is non-zero, and it is modal. The
                // report rows are cleared after it closes, and also when no dialog was shown.
                if (p_objWriterExpInfo.TotalExportCnt != 0)
                {
                    
                    ExportReport objExportReport = new ExportReport(m_objBusinessLogic.m_objExportReportDt, m_objBusinessLogic.m_ExportReport_LongPathDT,
                        p_objWriterExpInfo.ExportType, p_objWriterExpInfo.TotalExportCnt.ToString(), p_objWriterExpInfo.SuccessExpCnt.ToString(), p_objWriterExpInfo.FailedExpCnt.ToString(),
                        m_objSYSLocal, m_font, m_objBusinessLogic);
                    objExportReport.ShowDialog();
                }
                m_objBusinessLogic.ClearRowsOfExportReportDT();

                // The extension comparison is case-sensitive, so ".XLSX" does not match. For these
                // preview types, processes of the named application are killed, and the attachment
                // list's last cell click is replayed with its stored arguments.
                string extension = Path.GetExtension(m_objBusinessLogic.m_strExportExcelPreviewPath);
                if (extension == ".csv" || extension == ".xlsx" || extension == ".xls")
                {
                    m_objBusinessLogic.KillProcessByName("EXCEL");
                    m_objAttachmentList.dataGridView_AttachmentsItems_CellClick(m_objAttachmentList.m_objCellClick, m_objAttachmentList.m_objCellEvent);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportComplete", ex);
            }

            finally
            {
                // Runs on every path, including the send-for-review return and any exception.
                EnableOrDisableToolSrtipButton(toolStripBtn_Export, true);
            }
        }
        /// <summary>
        /// Sets one fixed regular font on every control in the collection and, recursively, on all
        /// their children, each control getting its own new Font. A control whose font can't be set
        /// is skipped silently together with its children. Only failures outside the loop are
        /// logged, under the name "setControlFont", and a null collection does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setDefaultControlFontOnFormLoad(Control.ControlCollection p_objControls)
        {
            try
            {
                if (p_objControls != null)
                {
                    foreach (Control objControl in p_objControls)
                    {
                        try
                        {
                            objControl.Font = new Font("Segoe UI", 8.75f, FontStyle.Regular);

                            if (objControl.Controls.Count > 0)
                            {
                                setDefaultControlFontOnFormLoad(objControl.Controls);
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "setControlFont", ex);
            }
        }

        /// <summary>
        /// Handler for node updates coming from the business logic. It marshals to the UI thread
        /// when needed, then applies the new text and TagValue through UpdateNode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBusinessLogic_UpdateNode(TreeNode p_treeNode, string NewText, BusinessLogic.TagValue objTagValue)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateTreeNode(UpdateNode), new object[] { p_treeNode, NewText, objTagValue });
                }
                else
                {
                    UpdateNode(p_treeNode, NewText, objTagValue);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_UpdateNode", ex);
            }
        }

        /// <summary>
        /// Sets Tag before Text on the UI thread, re-entering itself through Invoke when called
        /// from another thread. Callers on other threads block until the node is updated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateNode(TreeNode p_treeNode, string NewText, BusinessLogic.TagValue objTagValue)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new UpdateNodeDelegate(UpdateNode), new object[] { p_treeNode, NewText, objTagValue });
                }
                else
                {
                    p_treeNode.Tag = objTagValue;
                    p_treeNode.Text = NewText;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateNode", ex);
            }
        }

        /// <summary>
        /// This NodeDetails overload stores the details directly as the Tag, the form
        /// trvFolder_DrawNode recognises by type name, and does not marshal, so it has to be called
        /// on the UI thread. It forces the tree to repaint at once and pumps pending messages with
        /// DoEvents, which can run other queued handlers before it returns. A node not in a tree
        /// has a null TreeView, so the repaint fails and is logged after Tag and Text are already
        /// set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateNode(TreeNode p_treeNode, string NewText, BusinessLogic.NodeDetails objNodeDetails)
        {
            try
            {
                p_treeNode.Tag = objNodeDetails;
                p_treeNode.Text = NewText;
                p_treeNode.TreeView.Update();
                p_treeNode.TreeView.Refresh();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateNode", ex);
            }
        }
    }
}

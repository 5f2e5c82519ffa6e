/*
 * Declares the delegate types nested in the OutlookView form. Each one fixes a method signature,
 * meaning its parameter list and return type, that a method must match before a delegate of that
 * type can reference it. The declarations create no instances and run no code, so which methods
 * they point to, and when they are called, is decided wherever these types are used.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using CG.Controls.NavigationBar;
using TORTEZA.MailExaminerCommon;
using MailExaminer.Classes;
using static MailExaminer.Classes.BusinessLogic;
using SysFramework.Tools.SysTreeView;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
    {
        /// <summary>
        /// Both parameters are strings, so passing them in the wrong order still compiles. The
        /// context must come first and the folder id second.
        /// </summary>
        delegate void UncheckTreeViewNode(string p_strCurrentContext, string p_strUniqueFolderId);

        /// <summary>
        /// The int return value lets the caller get a count back from the call.
        /// </summary>
        delegate int Del_TreeViewCount(SysTreeView p_objTreeView);

        /// <summary>
        /// Returning DialogResult lets the caller branch on what the user chose in the popup.
        /// </summary>
        private delegate DialogResult UtilShowPopup(string p_strMessage, SysFramework.Tools.Choice p_objChoice, SysFramework.Tools.IconType p_objIcon);

        /// <summary>
        /// This one is internal rather than private, so code elsewhere in the assembly can also
        /// name this type.
        /// </summary>
        internal delegate void OnKeywordComplition();

        private delegate void OnTreeViewFolderAfterSelect(object p_objSelectedNode);

        private delegate void ExportComplete(WriterExportInfo p_objWriterExpInfo);

        private delegate void ExportStatus(WriterExportInfo p_objWriterExpInfo);

        private delegate void SetCursor(Cursor p_cursor);

        /// <summary>
        /// Because the parameter is passed by ref, a target can assign a new object or null to it.
        /// The caller's variable then changes as well.
        /// </summary>
        private delegate void CloseProgressFormDelegate(ref SendForReviewProgress p_progress);

        private delegate void ShowProgressDialogDelegate(SendForReviewProgress p_Progress);

        private delegate void UpdateJournalUI(object p_objJournal);

        private delegate void ExportDriveFullInfo();

        private delegate void UpdateContactUI(object p_objContact);

        private delegate void ToolStripVisibleUI(MessageClass.ToolStrip_VisibleItems p_objItems);

        private delegate void EnableOrDisableNavigationBarDelegate(ExNavigationBar objNavigationBar, bool Enabled);

        private delegate void UpdateNodeDelegate(TreeNode p_treeNode, string NewText, TagValue objTagValue);

        private delegate void RemoveTreeNodeDelegate(TreeView p_TreeView, TreeNode p_TreeNodeToRemove);

        private delegate void SelectedNode(SysTreeView treeView, TreeNode FolderScanCompletedNode);

        private delegate void UpdateAttachmentTreeNodeDelegate(TreeNode p_objTreeNode, string NewText, NodeDetails p_objNodeDetails);

        private delegate void LoadAttachmentTreeViewDelegate(SysTreeView treeView_Attachments, string SourceFilePath, string SelectedFileType);

        private delegate void UpdateScanPercentage(ProgressBar p_objProgressBar, Label p_objStatusLabel, int p_Percentage);

        /// <summary>
        /// The node is passed by ref, so a target may replace the caller's TreeNode reference and
        /// not only edit the node.
        /// </summary>
        private delegate void UpdateTreeNodeCount(ref TreeNode p_objTreeNode, int Count);

        /// <summary>
        /// The node is found by its name string, not by a TreeNode reference, together with the
        /// tree view that holds it.
        /// </summary>
        private delegate void UpdateTreeNodeCount_Name(SysTreeView treeView, string p_treeNodeName, int p_iCount);

        private delegate void ExpandTreeNode(TreeNode p_TreeNode);

        private delegate void UpdateAttachmentCategoryCount(TreeNode p_objTreeNode, string p_NewText);

        private delegate void RefreshCpuPercentageDelegate(string CpuPercent);

        private delegate void EnableToolStripControls();

        private delegate void EnableToolStripControlsIndexLoading(bool p_showIndexLoading);

        private delegate void DisableToolStipControls();

        private delegate void EnableExport();

        private delegate void DisableExport();

        private delegate void EnableOrDisableToolStripButton(ToolStripButton toolStripBtn, bool Enabled);

        private delegate void EnableOrDiableToolStripMenuItem(ToolStripMenuItem p_MenuItem, bool Enabled);

        private delegate void UpdateLabelValue(Label lbl, string Text);

        private delegate void UpdateDataGridView(DataGridView p_objDataGridView);

        private delegate void UpdateEvidenceTreeNode(TreeNode p_TreeNode, int StartIndex, bool ClearGridBeforeAddingEvidence, MessageClass.EvidenceTab objSelectedEvidenceType);

        private delegate void ShowAlertDelegate(string Msg);

        private delegate void ShowIndexLoadingControl(bool p_isRunning);

        private delegate void SelectNode(TreeView p_treeView, TreeNode p_TreeNode);

        private delegate void EnableDisableAddFileNExportButton(bool p_bIsEnable);

        private delegate void EnableDisableAddKeyword(bool p_bVal);

        private delegate void SortTreeViewDelegate(SysTreeView treeView);

        /// <summary>
        /// Any method with no parameters and a void return matches this general-purpose signature.
        /// </summary>
        private delegate void NoParamDelegate();

        private delegate void delegate_checkTreeNode(TreeNode p_treeNode, bool p_checkState);

        private delegate void EnablerOrDisableTreeView(TreeView p_treeView, bool Enabled);

        private delegate void HideOrShowStatusBarControls(ProgressBar p_objProgressBar, Label p_objStatusLabel, bool p_Enable);

        private delegate void UpdateTreeNode(TreeNode p_objTreeNode, string NewText, TagValue p_objTagValue);

        private delegate void OnPrivilege_UpdateEvidence_Search(List<string> p_objMailIds, bool IsPrivilege);

        /// <summary>
        /// ArrayList is untyped, so callers must cast each returned element themselves.
        /// </summary>
        private delegate ArrayList GetSelectedItemsDeleagte();

        private delegate TreeNode GetSelectedEvidenceTreeNodeDelgate();

        /// <summary>
        /// Both the input and the result are wrapped in parameter objects, so several values travel
        /// as a single argument each way.
        /// </summary>
        private delegate ImportCaseReturnParams ImportCaseDelegate(ImportCaseParams p_ImportCaseParams);

        private delegate void delegate_initSearchUserControl(string SearchResultsArchivePath);

        /// <summary>
        /// This has the same signature as EnablerOrDisableTreeView, but the two are still distinct
        /// delegate types. An instance of one cannot be assigned to a variable of the other without
        /// wrapping it.
        /// </summary>
        private delegate void EnableOrDisableTreeViewDelegate(TreeView treeView, bool Enable);
    }
}

/*
 * Declares, inside the partial BusinessLogic class, delegate signatures for tree-view updates,
 * evidence counts, export progress, keyword search, file scanning and review-progress dialogs. It
 * also declares small nested classes that carry parameters and results through those calls. The
 * nested classes are plain field holders. Only some of them set defaults in their constructors, so
 * their other fields start as null, zero or false. NodeDetails implements IXmlSerializable with
 * empty WriteXml and ReadXml bodies, so XML serialization through that interface writes and reads
 * none of its fields.
 */
namespace MailExaminer.Classes
{
    using TORTEZA.FileSystemItems;
    using TORTEZA.MailExaminerCommon;
    using TORTEZA.MessagingHelper;
    using Logger;
    using MailExaminer.Forms;
    using SysFramework.Tools.SysDataGridView;
    using SysFramework.Tools.SysTreeView;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.IO;
    using System.ServiceProcess;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    public partial class BusinessLogic
    {
        /// <summary>
        /// The parent node is passed by ref, so the target method can replace the caller's parent
        /// reference as well as add the child to it; AddChildNodeeDelegate below has the same
        /// signature.
        /// </summary>
        internal delegate void AddChildNode(ref TreeNode p_ParentNode, TreeNode p_ChildNode);

        internal delegate void AddChildNodeeDelegate(ref TreeNode p_ParentNode, TreeNode p_ChildNode);

        /// <summary>
        /// The SysTreeView is passed by ref, so the target can reassign the caller's tree-view
        /// variable.
        /// </summary>
        internal delegate void AddNodeDelegate(ref SysTreeView p_sysTreeView, TreeNode node);

        internal delegate void AddNodeToTreeView(TreeView p_objTreeView, TreeNode p_objTreeNode);

        internal delegate void AllEntriesAddedToEvidenceListDelegate(int DupCount);

        internal delegate void BindDataTable(SysDataGridView p_DataGridView, DataTable p_dtToBind);

        internal delegate void CheckLoadingEnabled();

        /// <summary>
        /// Private, so only code within BusinessLogic can use it; it takes the progress form by
        /// ref, which lets the target also clear or replace the caller's reference.
        /// </summary>
        private delegate void CloseProgressFormDelegate(ref SendForReviewProgress p_progress);

        internal delegate void EnableDisableAddKeyword(bool p_bVal);

        internal delegate void EnableOrDisableKeywordTreeviewDelegate(bool Enable);

        internal delegate void EntryAddedToEvidenceListDelegate(int Count);

        internal delegate void ExpandAllTreView(TreeView p_objTreeView);

        internal delegate void ExportCheckedItems();

        internal delegate void ExportComplete(WriterExportInfo p_objWriterExpPrgInfo);

        internal delegate void ExportDriveFullInfo();

        internal delegate void ExportSingleItem(exportType p_objExportType);

        internal delegate void ExportStatus(WriterExportInfo p_objWriterExpPrgInfo);

        internal delegate void FileFoundDelegate(SysFile p_SysFile);

        internal delegate void FolderItemsCompletedDelegate(ClsFolderCompletion p_clsFoldCompletion);

        internal delegate void FoundFolder(FolderFoundEventParams p_objFolderParam);

        internal delegate void FoundMailBoxAfterDeserialize(MailBoxEventParams p_objParams);

        /// <summary>
        /// Returns an Image chosen by a ContextMenuClass.RequiredImage value.
        /// </summary>
        internal delegate Image GetImageDelegate(ContextMenuClass.RequiredImage objImageRequired);

        internal delegate object GetSearchCellValue(object ItemId, string ColumnName);

        /// <summary>
        /// Public, unlike most delegates here; it maps a path string to a TreeNode.
        /// </summary>
        public delegate TreeNode GetTreeNodeDelegate(string Path);

        internal delegate void InitialiseSearchUserControlAfterDeserialization(string SearchResultsArchivePath);

        internal delegate void OnAddEvidence(string addOption);

        internal delegate void OnEvidenceDelete(string delOption, MessageClass.EvidenceType evidenceType);

        internal delegate void OnGettingContact(object p_objContact);

        internal delegate void OnGettingJournal(object p_objJournal);

        internal delegate void OnKeywordSearchComplete(KeywordSearchReturnParams p_objParam);

        internal delegate void OnLanguageChangeForOtherItem(object p_objContact);

        internal delegate void OnPrivilege_UpdateEvidence_Search(List<string> p_objMailIds, bool IsPrivilege);

        internal delegate void OnSendForReview(string ReviewOption);

        internal delegate void ProcessKeyWordSearchResultsDelegate(string KeyWord, string Path);

        internal delegate void RefreshEvidenceCount(string p_ReaderMd5);

        internal delegate void RefreshTreeVieww(TreeView p_objTreeView);

        internal delegate void SearchFolderFound(object p_obj);

        private delegate void ShowProgressDialogDelegate(SendForReviewProgress p_Progress);

        internal delegate void ShowProgressWhileInsertingKeywordsDelegate();

        internal delegate void SingleE01FileScannedCompleted(string E01FilePath, bool Success);

        /// <summary>
        /// The argument is typed as object, so a target method must cast it to whatever it expects;
        /// the result bundles keyword, path and total count.
        /// </summary>
        public delegate BusinessLogic.KeywordSearchReturnParams Searchdel(object param);

        /// <summary>
        /// Returns a bool and takes a dictionary from string keys to string lists, an evidence type
        /// and an IsAdd flag.
        /// </summary>
        private delegate bool UpdateBookmarksDelegate(Dictionary<string, List<string>> p_objBookmarkDic, MessageClass.EvidenceType p_EvedType, bool IsAdd);

        internal delegate void UpdateEvidenceNodeCountDelegate(EvidenceCountDetails objEvidenceCountDetails);

        internal delegate void UpdatePercentage_IStorageReader(int Percentage);

        internal delegate void UpdateTreeNode(TreeNode p_treeNode, string NewText, BusinessLogic.TagValue objTagValue);

        internal delegate void UpdateTreeNodeCount(SysTreeView p_treeView, string p_treeNodeName, int p_iCount);

        internal delegate void dDisableLoadingToolStrip();

        internal delegate void dEnableLoadingToolStrip();

        private delegate void delCloseReviewPrg();

        internal delegate void oneSourceFileDeserialized(string p_ReaderMd5, string SelectedFileType, string ScanType, bool IsSerialize);

        /// <summary>
        /// Holds two ways of supplying keywords, a comma-separated string and a CSV file path;
        /// neither field is given a default, so both are null until assigned.
        /// </summary>
        internal class InsertKeywordsParams
        {
            internal string CommaSeperatedKeywordsList;

            internal string CSVFilePath;

            public InsertKeywordsParams()
            {
            }
        }

        /// <summary>
        /// Pairs a success flag with a count of bookmarked items; the defaults are false and 0.
        /// </summary>
        internal class BookMarksReturnType
        {
            internal bool Succeed;

            internal int BookMarkedCount;
        }

        internal class KeywordDetails
        {
            private string Keyword;

            private string Path;
        }

        /// <summary>
        /// Public so it can be the return type of the public Searchdel delegate, while its fields
        /// stay internal.
        /// </summary>
        public class KeywordSearchReturnParams
        {
            internal string Keyword;

            internal string Path;

            internal int TotalCount;

            /// <summary>
            /// Keyword and Path start empty rather than null, so string operations on an unfilled
            /// result do not throw; TotalCount starts at 0.
            /// </summary>
            public KeywordSearchReturnParams()
            {
                this.Keyword = string.Empty;
                this.Path = string.Empty;
            }
        }

        internal class ScanFileParams
        {
            internal string SelectedFilePath;

            internal string FileType;

            internal string CaseID;

            internal string StartDate;

            /// <summary>
            /// Only CaseID gets a default; SelectedFilePath, FileType and StartDate stay null until
            /// set.
            /// </summary>
            public ScanFileParams()
            {
                this.CaseID = string.Empty;
            }
        }

        internal class E01FileDetails
        {
            internal string E01FilePath;

            internal string FileName;

            internal long offset;

            /// <summary>
            /// Offset starts at -1 instead of the numeric default 0.
            /// </summary>
            public E01FileDetails()
            {
                this.offset = -1L;
            }
        }

        /// <summary>
        /// Couples an arbitrary Tag object with a folder-type string; the UpdateTreeNode delegate
        /// takes one of these alongside the node's new text.
        /// </summary>
        internal class TagValue
        {
            public object Tag;

            public string FolderType;
        }

        [Serializable]
        internal class NodeDetails : IXmlSerializable
        {
            internal object Tag;

            internal string FileMD5;

            internal string m_strCnt;

            internal bool isCountShown;

            internal bool isFolderScanned;

            public void WriteXml(XmlWriter writer)
            {
            }

            public void ReadXml(XmlReader reader)
            {
            }

            /// <summary>
            /// Returning null from GetSchema is what IXmlSerializable implementations
            /// conventionally do.
            /// </summary>
            public XmlSchema GetSchema()
            {
                return null;
            }

            /// <summary>
            /// The two string fields start empty rather than null; Tag stays null and both flags
            /// start false.
            /// </summary>
            public NodeDetails()
            {
                this.FileMD5 = string.Empty;
                this.m_strCnt = string.Empty;
            }
        }

        [Serializable]
        internal class CategoryDetails
        {
            internal string UniqueName;

            internal string Name;

            internal string ParentCategoryName;

            /// <summary>
            /// Extension is an untyped ArrayList, so its elements must be cast when read, and it is
            /// null until assigned.
            /// </summary>
            internal ArrayList Extension;
        }

        internal class GridTag
        {
            internal object Tag;

            internal string SelectedFilePath;
        }
    }
}

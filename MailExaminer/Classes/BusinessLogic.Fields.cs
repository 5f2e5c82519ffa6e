/*
 * Declares the state that the other BusinessLogic parts share: the engine, the logger, the export
 * selections and counters, the case lookup tables, and the locks, counters and wait handles used
 * between the window's thread and worker threads. Nothing here runs. The fields are set and read
 * by the other parts, several of them from background threads.
 */
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
namespace MailExaminer.Classes
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using CpuUsageCs;
    using Logger;
    using MailExaminer.Forms;
    using MailExaminerManager;
    using MailXaminerCommonUtility;
    using SYSLocalLibrary;
    using TORTEZA.SysMessagingItems;

    /// <summary>
    /// The fields of BusinessLogic that its other parts use: the engine, the logger, the export bookkeeping,
    /// the lookup tables, the locks and wait handles, and the backing delegates of its events.
    /// </summary>
    public partial class BusinessLogic
    {
        /// <summary>
        /// Passed as the class name to every LogError call in the parts, so errors from all of them
        /// are logged under one name.
        /// </summary>
        internal string CLASS_NAME = "BusinessLogic";
        internal ExceptionLogger m_objLogFile = new ExceptionLogger("BusinessLogic");

        /// <summary>The engine (case storage, readers, writers, search).</summary>
        internal global::MailExaminerManager.MailExaminerManager m_objManager;

        internal SysFramework.Tools.SysUtil m_objUtil;
        internal ClassResourceManager m_objSYSLocal;
        internal Font m_font;

        // Backing delegates of the events declared with synchronized accessors (BusinessLogic.cs).
        private OnGettingContact cp;
        private OnGettingJournal cq;
        private OnEvidenceDelete cr;
        private OnAddEvidence cs;
        private ExportCheckedItems ct;
        private ExportSingleItem cu;
        private OnSendForReview cv;
        private OnPrivilege_UpdateEvidence_Search cw;

        // Progress dialogs and review forms.
        internal ExportProgress m_objExpPrg;
        internal SendForReviewProgress m_objUploadPrg;
        internal SmartReviewSendFrm frmSmartReview;

        // Export bookkeeping: the items chosen for export by where they were chosen.
        internal Dictionary<string, ExportValue> m_dicExpMails;
        /// <summary>
        /// Filled from a list's context menu and read by both single-item export methods.
        /// </summary>
        internal Dictionary<string, ExportValue> m_dicExpSingleMail;
        internal Dictionary<string, ExportValue> m_dicExpEvidenceMails;
        internal Dictionary<string, ExportValue> m_dicExpSearchMails;
        internal Dictionary<string, ExportValue> m_dicExpContacts;
        internal Dictionary<string, ExportValue> m_dicExpEvidenceContacts;
        internal Dictionary<string, ExportValue> m_dicExpSearchContacts;
        internal Dictionary<string, ExportValue> m_ObjDicSelectedEvid_AttachId;
        /// <summary>
        /// Saved to the checked-nodes file together with m_dicExpMails, and used by Export as the
        /// attachment set for the main tree.
        /// </summary>
        internal Dictionary<string, ExportValue> m_arrLstSelectedAttachmentItems;
        internal Dictionary<string, ExportValue> m_arrLstSearchAttachmentList;
        internal Dictionary<string, ExportValue> m_arrLstSingleEvidenceAttachmentList;
        internal List<string> m_ExportLogDescription;
        internal List<Table_Column.EventLabel> m_ExportEventLabel;
        internal int m_LogcommitCount = 100;
        internal DataTable m_objExportReportDt;
        internal DataTable m_ExportReport_LongPathDT;
        /// <summary>
        /// Cleared by RunExport before each export starts.
        /// </summary>
        internal bool m_bStopExport;
        /// <summary>
        /// Set by Export to the number of empty selections, from 0 to 2, for evidence and search
        /// exports.
        /// </summary>
        internal int m_intExpCompleteEventCnt;
        internal string m_strExportExcelPreviewPath;
        internal string Send_for_Review_Mail_Exported_pdfName;
        internal bool ErrorWhileUploadingReviewFile;
        internal bool ErrorWhileSendingMail;
        internal FolderItemsCompletedDelegate m_delegateFolderItemsCompleted;
        internal dEnableLoadingToolStrip m_DelegatetoolStripProgressOnStatucStrip_Show;
        internal dDisableLoadingToolStrip m_DelegatetoolStripProgressOnStatucStrip_Hide;

        // Lookup tables.
        internal DataTable m_dTblContactEvidences;
        internal DataTable m_dtE01SingleFileDetails;
        internal DataTable m_dtCategoryAndIcon;
        internal DataTable m_dtReadersAndIcon;
        internal DataTable m_dtReviewedMail;
        internal DataTable m_dtReviewedAttach;
        internal Dictionary<string, string> m_ExtensionAndReaderName;
        internal Dictionary<string, Folder> m_dictFolderIDAndFolderPath;
        /// <summary>
        /// Maps each category name to its details. Each entry becomes one child of the attachments
        /// tree, labelled with its count.
        /// </summary>
        internal Dictionary<string, CategoryDetails> m_dictCategoryAndTheirExtensions;
        internal Dictionary<string, CategoryDetails> m_dictTempCategoryAndTheirExtensions;
        internal Dictionary<string, string> m_dictReaderToTabMap;
        /// <summary>
        /// Maps reader ID to scan type. It is read by GetScanTypeFromReaderID and is saved and
        /// restored with m_dictReaderToTabMap through UIData.dat.
        /// </summary>
        internal Dictionary<string, string> m_dictReaderIDAndScanType;
        internal Dictionary<string, List<string>> m_ParentCategoryAndItsSubCategories;
        internal Dictionary<string, DataTable> m_FilePathAndAttachmentsList;
        internal Dictionary<string, Thread> m_hshEnqueueThreadsRunning;
        internal ArrayList m_SupportedSourceTypes;
        internal Queue m_queueMailBoxIDs;
        internal Queue m_AttachmentQueue;
        internal Hashtable hshFolderCounter;
        internal ImageList m_ImageList;
        /// <summary>
        /// Source files shown in the tree. Saved to OpenFiles.dat, and replaced on load only when
        /// that file reads back as a string list.
        /// </summary>
        internal List<string> OpenFilesInTreeView;
        internal uint m_uiCurrentReaderMailBoxCount;
        internal CpuUsage m_objCpuUsage;

        /// <summary>Today's date as a folder name (the day's working folder under the case).</summary>
        internal string m_TodaysDateFolderName;
        internal int m_CaseNodeImageIndex;
        internal string CaseNode = "CaseNode";
        internal string FileNameNode = "FileNameNode";
        internal string Attachments = "Attachments";
        internal static bool ViewSwitched;

        // Locks, counters and wait handles.
        internal static object lockDictionaryContainingDataTable = new object();
        internal object objLock = new object();
        internal object objHashLock = new object();
        internal object oLock = new object();
        internal object m_objPathAttachListLock = new object();
        /// <summary>
        /// Each new-keyword search decrements this with Interlocked, and the run that brings it to
        /// zero or below sets m_KeywordResetEvent.
        /// </summary>
        internal int ThreadCounter;
        /// <summary>
        /// Reset when InsertKeywordsToDB starts.
        /// </summary>
        internal ManualResetEvent m_InsertKeywordsResetEvent;
        /// <summary>
        /// Set by keywordSearchThread once ThreadCounter falls to zero or below, marking the end of
        /// a batch of new-keyword searches.
        /// </summary>
        internal ManualResetEvent m_KeywordResetEvent;
        internal ManualResetEvent m_EvidenceCountUpdation;
        internal AutoResetEvent m_EnqueueDequeueEvent;
    }
}

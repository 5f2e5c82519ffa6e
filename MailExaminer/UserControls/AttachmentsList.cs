using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using MailExaminer.Classes;
using static MailExaminer.Classes.Column_Display;
using static MailExaminer.Classes.Mail_DataStore;
using MailExaminer.Forms;
using MailExaminer.Properties;
using Logger;
using MailXaminerCommonUtility;
using SysFramework.Tools;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;

namespace MailExaminer.UserControls
{
    public partial class AttachmentsList : UserControl
    {
        /// <summary>
        /// Used as the logger's source name in every catch block, and also assigned to the
        /// control's Name when it is initialized.
        /// </summary>
        private const string CLASS_NAME = "AttachmentsList";
        /// <summary>
        /// One static logger serves all instances; every caught exception here is logged through it
        /// with CLASS_NAME and the method name instead of being rethrown.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        /// <summary>
        /// Width in pixels for the check-box column; it is applied when binding completes and again
        /// on every resize, next to the fixed 18-pixel width of the icon column.
        /// </summary>
        private int SelectAllColumnWidth = 28;

        //Global Variables
        private string SelectedMailComments;
        /// <summary>
        /// Passed to BusinessLogic.DeleteFile at the start of every handled cell click, before a
        /// new preview is loaded.
        /// </summary>
        private string m_PreviouslySelectedMailsEmlFilePath;
        /// <summary>
        /// True while ckBox_CheckedChanged is writing SELECT_ALL into cache rows; the
        /// DataBindingComplete handler skips rebuilding headers and the header box while it is set.
        /// </summary>
        private bool m_bChecked = false;
        /// <summary>
        /// Both flags start true when a shared-location review begins and are cleared only as each
        /// step succeeds, so an exception inside the worker leaves them true and the completion
        /// handler reports an error.
        /// </summary>
        private bool ErrorWhileSendingMail;
        private bool ErrorWhileUploadingReviewFile;
        /// <summary>
        /// Set false for the duration of a programmatic check in CheckOnlyCkBox and true
        /// afterwards; the next field follows the same pattern in UncheckOnlyCkBox.
        /// </summary>
        private bool m_blChkFlg;
        private bool m_blUnchkFlg = true;
        /// <summary>
        /// Guard read by ckBox_CheckedChanged: while true, the handler records the header state and
        /// returns before touching any row, so CheckTopCkBox and UnCheckTopCkBox can sync the
        /// header alone.
        /// </summary>
        private bool m_blChkTopCkBox = false;
        /// <summary>
        /// Sender and arguments of the last cell click handled by the CellClick method, kept
        /// internal so other code can read them.
        /// </summary>
        internal Object m_objCellClick = null;
        BusinessLogic m_objBusinessLogic;
        /// <summary>
        /// Header check box created in the constructors and placed over the first column's header
        /// by addCheckBox once data binding has completed.
        /// </summary>
        private System.Windows.Forms.CheckBox ckBox;
        /// <summary>
        /// Modal progress form for send-for-review; it is created on demand and closed, disposed
        /// and set to null by the completion handlers, so the next send builds a fresh one.
        /// </summary>
        private SendForReviewProgress m_objUploadPrg;
        private Font f_objCommonFont;
        /// <summary>
        /// Created in the signaled state; m_objBusinessLogic_eForwardExportComplete sets it again.
        /// </summary>
        private System.Threading.ManualResetEvent m_objManresetEvt;
        /// <summary>
        /// Rebuilt on every right-click and set to null before each build and after an export
        /// drop-down choice, so handlers from the previous menu are not reused.
        /// </summary>
        private ContextMenuClass contextMenu;
        internal DataGridViewCellEventArgs m_objCellEvent = null;

        //Context Main Grid
        internal event IsEvidenceView IsEvidenceViewEvent;

        internal event RemoveEvidence RemoveEvidenceEvent;

        internal delegate void RemoveEvidence(string completeMailID, MessageClass.EvidenceType EvedType);

        /// <summary>
        /// Raised with false before a delete starts and with true in the delete handler's finally
        /// block.
        /// </summary>
        internal event EnableDisableAddFileNExportButton eDisableToolStripButtons;

        /// <summary>
        /// Raised in the delete handler's finally block after the tree and toolbar have been
        /// re-enabled.
        /// </summary>
        internal event EnableAddToEvidenceListDelegate EnableAddToEvidenceListEvent;

        internal delegate void EnableDisableAddFileNExportButton(bool p_bIsEnable);

        internal delegate bool IsEvidenceView();

        internal delegate void NoParamDelegate();

        //Context Childs
        internal event ExportCheckedItems e_ExportCheckedItems;

        /// <summary>
        /// Raised when Add to Evidence is picked from the context menu; the host performs the work.
        /// </summary>
        internal event AddSelectedItemsToEvidenceListDelegate AddSelectedItemsToEvidenceListEvent;

        internal event AddCurrentItemToEvidenceListDelegate AddCurrentItemToEvidenceListEvent;

        /// <summary>
        /// Context menus ask for their icons through this event, which is forwarded to the host by
        /// contextMenu_GetImageEvent.
        /// </summary>
        internal event GetImageDelegate GetImageEvent;

        /// <summary>
        /// Called with a null tree and false before deleting, then with a null tree and true
        /// afterwards.
        /// </summary>
        internal event EnableDisableEvidenceTreeView eDisableEvidenceTreeView;

        /// <summary>
        /// The header check handler asks the host for the selected attachment tree node through
        /// this event.
        /// </summary>
        internal event GetSelectedAttachmentTreeNodeDelegate GetSelectedAttachmentTreeNodeEvent;

        /// <summary>
        /// Raised once for each deleted row, with that row's READER_MD5 value and the Attachment
        /// evidence type.
        /// </summary>
        internal event DecrementEvidenceTreeNodeCountDelegate DecrementEvidenceTreeNodeCountEvent;

        internal delegate void EnableAddToEvidenceListDelegate();

        internal delegate void ExportCheckedItems(object SubMenuSelected);

        internal delegate void AddSelectedItemsToEvidenceListDelegate();

        internal delegate void AddCurrentItemToEvidenceListDelegate();

        internal delegate Image GetImageDelegate(ContextMenuClass.RequiredImage objImageRequired);

        internal delegate void EnableDisableEvidenceTreeView(TreeView p_objTreeVIew, bool p_bIsEnable);

        internal delegate TreeNode GetSelectedAttachmentTreeNodeDelegate();

        /// <summary>
        /// The first argument receives READER_MD5 values from the deletion code.
        /// </summary>
        internal delegate void DecrementEvidenceTreeNodeCountDelegate(string ReaderID, MessageClass.EvidenceType p_EvidenceType);

        /// <summary>
        /// Returns the field's dictionary instance itself, so callers see additions and removals
        /// made by later check and uncheck actions.
        /// </summary>
        public Dictionary<string, ExportValue> ExportDic_AttachmentAsMailMedia
        {
            get { return m_dicExpAttachmentAsMailMedia; }
        }

        
        /// <summary>
        /// Passed to AddAttachmentIdToSelectedList and RemoveAttachmentIdFromSelectedList outside
        /// the evidence-list context; ckBox_CheckedChanged recreates it if it has become null.
        /// </summary>
        internal Dictionary<string, ExportValue> m_dicExpAttachmentAsMailMedia = new Dictionary<string, ExportValue>();
        /// <summary>
        /// The private delegate types below let methods re-invoke themselves on the UI thread
        /// through Control.Invoke; each matches the signature of the method it wraps.
        /// </summary>
        private delegate void SelectedTabChanged(Object sender, EventArgs e);
        private delegate bool RemoveRowFromDataGridViewDelegate(DataGridViewRow row);
        private delegate bool RemoveRowFromDataGridDelegate(int Index);
        private delegate void UpdateDataGridView();
        private delegate void ClearData();
        private SYSLocalLibrary.ClassResourceManager m_objLocalLibrary;
        private delegate void EnableOrDisableControl();
        private delegate void CloseProgressFormDelegate(ref MailExaminer.Forms.Progress p_progress);
        private delegate void ClearRowsOfDataGrid();
        /// <summary>
        /// Created once in the constructor and reused. deleteSelectedItems shows it modally, the
        /// worker updates it through AssignValues, and CloseProgressForm closes it. A form shown
        /// with ShowDialog is hidden rather than disposed when closed, so the same instance can be
        /// shown again.
        /// </summary>
        Progress m_objDeleteProgress;
        private delegate void SetFocusToControlDelegate(Control p_Control);
        private delegate void EnableOrDisableGridDelegate(bool Enable);
        private delegate void ExportStatus(WriterExportInfo p_objWriterExpInfo);
        private delegate void ExportComplete(WriterExportInfo p_objWriterExpInfo);
        private delegate void AddColumnsToGrid(DataTable p_dt);
        private delegate void delChkOnlyCkBox();
        private delegate void delUnChkOnlyCkBox();
        private delegate void delCheckTopCkBox();
        private delegate void delUnCheckTopCkBox();
        /// <summary>
        /// Reset to false at the start of DeleteCheckedItems, set by the stop confirmation, and
        /// checked before each row is deleted.
        /// </summary>
        bool m_DeleteStopped;
        private delegate void DataGridViewRowAdded(object sender, DataGridViewRowsAddedEventArgs e);
        private delegate void DataGridViewRowRemoved(object sender, DataGridViewRowsRemovedEventArgs e);
        private delegate int GetTotalRowsCountDelegate();

        #region Constructor while creating new Evidence List

        /// <summary>
        /// m_objLocalLibrary has to be assigned before GetProgressDetailsObjectForDeletion runs,
        /// because that method reads localized titles from it. Any exception is logged and the
        /// control is still returned partly built.
        /// </summary>
        public AttachmentsList(BusinessLogic p_objBusinessLogic, Font f_objFont, SYSLocalLibrary.ClassResourceManager p_objLocalLib, bool CalledFromEvidenceList)
        {
            try {
                this.InitializeComponent();
                // The preview control calls back here to fetch items by id and to read and submit
                // comments for the selected row.
                this.m_sysAttachmentPreviewTabControl.OnRequestItem += m_AttachmentPreviewTabControl_OnRequestItem;
                m_sysAttachmentPreviewTabControl.OnGetComments += m_objSysPreviewTab_OnGetComments;
                this.m_sysAttachmentPreviewTabControl.OnSubmitComments += m_objSysPreviewTab_OnSubmitComments;
                this.dataGridView_AttachmentsItems.CellMouseClick += dataGridView_AttachmentsItems_CellMouseClick;
                // The header box exists from here on but is placed on the grid only by addCheckBox
                // after binding completes.
                this.ckBox = new System.Windows.Forms.CheckBox();
                m_objManresetEvt = new System.Threading.ManualResetEvent(true);

                m_objBusinessLogic = p_objBusinessLogic;
                f_objCommonFont = f_objFont;
                m_objLocalLibrary = p_objLocalLib;

                // Tab visibility depends on whether the list is shown as part of the evidence
                // list; AttachmentsList_Load later replaces this setting.
                m_sysAttachmentPreviewTabControl.TabsVisibility = GetTabsVisibility(CalledFromEvidenceList);
                // The progress form is built once with a count of 0. Removing the stop handler
                // before adding it keeps it attached exactly once.
                MailExaminer.Forms.Progress.ProgressDetails objProgDetails = GetProgressDetailsObjectForDeletion(0);
                m_objDeleteProgress = new MailExaminer.Forms.Progress(objProgDetails);
                m_objDeleteProgress.StopClickedEvent -= m_objDeleteProgress_StopClickedEvent;
                m_objDeleteProgress.StopClickedEvent += m_objDeleteProgress_StopClickedEvent;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
            // Runs outside the try block, so the grid colour is set even if setup threw; it
            // replaces the colour assigned during initialization.
            dataGridView_AttachmentsItems.GridColor = Color.FromArgb(190, 218, 255);
        }

        /// <summary>
        /// Follows the same sequence as the constructor above, but takes no resource manager and
        /// hooks none of the preview control's request or comment events.
        /// </summary>
        public AttachmentsList(BusinessLogic p_objBusinessLogic, Font f_objFont, bool CalledFromEvidenceList)
        {
            try {
                this.InitializeComponent();
                this.dataGridView_AttachmentsItems.CellMouseClick += dataGridView_AttachmentsItems_CellMouseClick;
                this.ckBox = new System.Windows.Forms.CheckBox();
                m_objManresetEvt = new System.Threading.ManualResetEvent(true);
                
                m_objBusinessLogic = p_objBusinessLogic;
                f_objCommonFont = f_objFont;

                m_sysAttachmentPreviewTabControl.TabsVisibility = GetTabsVisibility(CalledFromEvidenceList);
                MailExaminer.Forms.Progress.ProgressDetails objProgDetails = GetProgressDetailsObjectForDeletion(0);
                m_objDeleteProgress = new MailExaminer.Forms.Progress(objProgDetails);
                m_objDeleteProgress.StopClickedEvent -= m_objDeleteProgress_StopClickedEvent;
                m_objDeleteProgress.StopClickedEvent += m_objDeleteProgress_StopClickedEvent;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
            dataGridView_AttachmentsItems.GridColor = Color.FromArgb(190, 218, 255);
        }
        #region "Delete Layout And Functionality"
        /// <summary>
        /// Only a Yes answer sets the stop flag. The delete loop checks it before each row, so rows
        /// already removed stay removed, and the log and database update after the loop still run
        /// for them.
        /// </summary>
        private void m_objDeleteProgress_StopClickedEvent()
        {
            DialogResult dlgResult = SysUtil.ShowAlert(MessageClass.str_ProductName, MessageClass.constants.UTI_MSG_STOP_DELETE_CONFIRMATION, Choice.YES_NO, IconType.Info);
            if (dlgResult == DialogResult.Yes) {
                m_DeleteStopped = true;
            }
        }
        #endregion
        #endregion

        #region Get Item Count In Grid
        /// <summary>
        /// Marshals to the UI thread when called from a worker and returns the grid's row count; if
        /// the read throws, the error is logged and 0 is returned.
        /// </summary>
        internal int GetTotalRowsCount()
        {
            int TotalRowCount = 0;
            try {
                if (this.InvokeRequired) {
                    // Invoke returns the recursive call's result as an object, which is unboxed to
                    // int here.
                    TotalRowCount = (int)this.Invoke(new GetTotalRowsCountDelegate(GetTotalRowsCount));
                }
                else {
                    TotalRowCount = dataGridView_AttachmentsItems.Rows.Count;
                }

            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "GetTotalRowsCount", ex);
            }
            return TotalRowCount;
        }
        #endregion
        #region "Delete Layout And Functionality"
        /// <summary>
        /// Packs the localized title, label and stop text with the common font and image; Count is
        /// turned into text, so after the third row is deleted the dialog shows "3".
        /// </summary>
        MailExaminer.Forms.Progress.ProgressDetails GetProgressDetailsObjectForDeletion(int Count)
        {
            MailExaminer.Forms.Progress.ProgressDetails objProgDetails = new MailExaminer.Forms.Progress.ProgressDetails() {
                FormTitle = m_objLocalLibrary.GetString("DELETE_TITLE", MessageClass.str_SelectedLanguage),
                objFont = f_objCommonFont,
                ProgressCount = Count.ToString(),
                ProgressImage = Resources.ProgressBar2,
                ProgressLabel = m_objLocalLibrary.GetString("DELETE_PROGRESS_LABEL", MessageClass.str_SelectedLanguage),
                StopButtonTitle = m_objLocalLibrary.GetString("DELETE_STOP_LABEL", MessageClass.str_SelectedLanguage)
            };
            return objProgDetails;

        }
        #endregion


        /// <summary>
        /// Both branches turn on the attachment-properties, attachment, hex and normal-mail views
        /// and turn off the rest. They differ only in CommentsView, which is on only for evidence
        /// lists outside mail conversion mode. Null is returned only if building the object throws.
        /// </summary>
        private SysPreviewTabControl.TabsVisibilityDetails GetTabsVisibility(bool IsCalledFromEvidence)
        {
            SysPreviewTabControl.TabsVisibilityDetails objTabsVisibilityDetails = null;
            try {
                if (IsCalledFromEvidence == false) {
                    objTabsVisibilityDetails = new SysPreviewTabControl.TabsVisibilityDetails();
                    objTabsVisibilityDetails.CommentsView = false;
                    objTabsVisibilityDetails.AttachmentPropertiesView = true;
                    objTabsVisibilityDetails.AttachmentView = true;
                    objTabsVisibilityDetails.ContactPropertyView = false;
                    objTabsVisibilityDetails.ContactView = false;
                    objTabsVisibilityDetails.EmailHopView = false;
                    objTabsVisibilityDetails.HexView = true;
                    objTabsVisibilityDetails.HTMLView = false;
                    objTabsVisibilityDetails.MailPropertiesView = false;
                    objTabsVisibilityDetails.MessageHeaderView = false;
                    objTabsVisibilityDetails.MIMEView = false;
                    objTabsVisibilityDetails.NormalMailView = true;
                    objTabsVisibilityDetails.RTFView = false;
                }
                else {
                    objTabsVisibilityDetails = new SysPreviewTabControl.TabsVisibilityDetails();
                    objTabsVisibilityDetails.AttachmentPropertiesView = true;
                    objTabsVisibilityDetails.AttachmentView = true;
                    if (Features.IsMailConversionMode == false) {
                        objTabsVisibilityDetails.CommentsView = true;
                    }
                    else {
                        objTabsVisibilityDetails.CommentsView = false;
                    }
                    objTabsVisibilityDetails.ContactPropertyView = false;
                    objTabsVisibilityDetails.ContactView = false;
                    objTabsVisibilityDetails.EmailHopView = false;
                    objTabsVisibilityDetails.HexView = true;
                    objTabsVisibilityDetails.HTMLView = false;
                    objTabsVisibilityDetails.MailPropertiesView = false;
                    objTabsVisibilityDetails.MessageHeaderView = false;
                    objTabsVisibilityDetails.MIMEView = false;
                    objTabsVisibilityDetails.NormalMailView = true;
                    objTabsVisibilityDetails.RTFView = false;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "GetTabsVisibility", ex);
            }
            return objTabsVisibilityDetails;
        }

        /// <summary>
        /// Forwards the comment to the method that writes it into the grid and the database.
        /// </summary>
        private void m_objSysPreviewTab_OnSubmitComments(string p_strComment)
        {
            AttchmentsPreviewTabControl_OnSubmitComments(p_strComment);
        }

        /// <summary>
        /// Looks up the selected row's COMPLETE_ATTACHMENT_ID in ReviewAttachDT when that table has
        /// rows, and otherwise in the grid's cache. It returns the first match's COMMENTS. A review
        /// table with rows but without the id gives null without the cache being consulted.
        /// </summary>
        private string m_objSysPreviewTab_OnGetComments()
        {
            try {
                DataGridViewSelectedRowCollection selectedrows = dataGridView_AttachmentsItems.SelectedRows;
                if (selectedrows != null && selectedrows.Count > 0) {
                    DataRow[] drows;
                    if (m_objBusinessLogic.ReviewAttachDT != null && m_objBusinessLogic.ReviewAttachDT.Rows.Count > 0) {
                        // The filter puts the id in single quotes, giving an expression of the
                        // form column='id'.
                        drows = m_objBusinessLogic.ReviewAttachDT.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value) + "'");
                        if (drows != null && drows.Length > 0) {
                            return Convert.ToString(drows[0][AttachmentsDTCols.COMMENTS]);
                        }
                    }
                    else if (dataGridView_AttachmentsItems.m_dtCacheSource != null && dataGridView_AttachmentsItems.m_dtCacheSource.Rows.Count > 0) {
                        drows = dataGridView_AttachmentsItems.m_dtCacheSource.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value) + "'");
                        if (drows != null && drows.Length > 0) {
                            return Convert.ToString(drows[0][AttachmentsDTCols.COMMENTS]);
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_objSysPreviewTab_OnGetComments", ex);
            }
            return null;
        }

        /// <summary>
        /// Trailing backslashes are trimmed before the business logic's m_TodaysDateFolderName is
        /// appended, so "D:\Out\\" with folder "F1" becomes "D:\Out\F1" without a doubled
        /// separator.
        /// </summary>
        internal void SetAppStoragePathOfSysMessagingPreviewList()
        {
            SysPreviewTabControl.AppDestinationPath = MessageClass.str_AppDestinationPath.TrimEnd(new char[] { '\\' }) + @"\" + this.m_objBusinessLogic.m_TodaysDateFolderName;
        }

        /// <summary>
        /// Passes the currently selected language to the preview control.
        /// </summary>
        public void initLocalizationStrings()
        {
            this.m_sysAttachmentPreviewTabControl.OnLanguageChanged(MessageClass.str_SelectedLanguage);
        }

        /// <summary>
        /// Callback for the preview control: the item is fetched from the database by id, and null
        /// is returned if the fetch throws.
        /// </summary>
        private object m_AttachmentPreviewTabControl_OnRequestItem(object p_itemID)
        {
            object objSearchItem = null;

            try {
                objSearchItem = this.m_objBusinessLogic.GetSearchItem_DB(p_itemID);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_AttachmentPreviewTabControl_OnRequestItem", ex);
            }
            finally {
                p_itemID = null;
            }
            return objSearchItem;
        }

        //Form load
        private void AttachmentsList_Load(object sender, EventArgs e)
        {
            // Replaces the tab visibility set in the constructor with a new TabsVisibilityDetails
            // that sets only CommentsView, so every other view takes that type's own defaults. It
            // then applies localization, the common font and header sizing.
            try {
                // The comparison is exact and case-sensitive, so only this precise context string
                // selects the evidence-list behaviour.
                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                    SysPreviewTabControl.TabsVisibilityDetails objTabsVisibilityDetails = new SysPreviewTabControl.TabsVisibilityDetails();
                    if (Features.IsMailConversionMode) {
                        objTabsVisibilityDetails.CommentsView = false;
                    }
                    else {
                        objTabsVisibilityDetails.CommentsView = true;
                    }
                    this.m_sysAttachmentPreviewTabControl.TabsVisibility = objTabsVisibilityDetails;
                }
                else {
                    SysPreviewTabControl.TabsVisibilityDetails objTabsVisibilityDetails = new SysPreviewTabControl.TabsVisibilityDetails();
                    objTabsVisibilityDetails.CommentsView = false;
                    this.m_sysAttachmentPreviewTabControl.TabsVisibility = objTabsVisibilityDetails;
                }
                this.initLocalizationStrings();
                // Applies the font passed to the constructor to every child control.
                this.m_objBusinessLogic.SetFont(this.f_objCommonFont, this.Controls);
                this.SetPropertiesOfSysGridView();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "AttachmentsList_Load", ex);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then locks the header height.
        /// </summary>
        private void SetPropertiesOfSysGridView()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new NoParamDelegate(this.SetPropertiesOfSysGridView));
                }
                else {
                    this.dataGridView_AttachmentsItems.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "SetPropertiesOfSysGridView", ex);
            }
        }

        /// <summary>
        /// Sets the out flag when any child control of the grid has the CheckBox type name,
        /// compared without regard to case. The binding-complete handler uses it to avoid adding
        /// the header box twice and subscribing its CheckedChanged handler a second time.
        /// </summary>
        internal void CheckGridColumnForPBoxNChkBox(out bool p_bChkBox)
        {
            p_bChkBox = false;
            try {
                System.Windows.Forms.Control.ControlCollection ctrlcollection = this.dataGridView_AttachmentsItems.Controls;
                if (ctrlcollection != null && ctrlcollection.Count > 0) {
                    foreach (System.Windows.Forms.Control ctrl in ctrlcollection) {
                        try {
                            if (ctrl.GetType().ToString().ToLower() == "System.Windows.Forms.CheckBox".ToLower()) {
                                p_bChkBox = true;
                            }
                        }
                        catch (Exception ex) {
                            m_objLogFile.LogError(CLASS_NAME, "CheckGridColumnForPBoxNChkBox()", ex);
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CheckGridColumnForPBoxNChkBox()", ex);
            }
        }

        /// <summary>
        /// Handles right-clicks only. A click on column 2 of the row is simulated first, so the
        /// preview shows the clicked row; then the selection is fixed and a context menu is built
        /// for the current context and review status.
        /// </summary>
        private void dataGridView_AttachmentsItems_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try {
                if (dataGridView_AttachmentsItems.Rows.Count > 0) {
                    if (e.Button == MouseButtons.Right) {
                        MessageClass.m_bIsExportViaSendForReview = false;
                        // When the columns come from AddColumnsToAttachmentListDataGrid, index 0
                        // is SELECT_ALL, so column 2 sends the simulated click to the preview
                        // branch instead of toggling the check.
                        DataGridViewCellEventArgs newArgs = new DataGridViewCellEventArgs(2, e.RowIndex);
                        dataGridView_AttachmentsItems_CellClick(sender, newArgs);
                        DataGridViewRow objCurrentRow = dataGridView_AttachmentsItems.Rows[e.RowIndex];
                        //Deselect all selected rows, otherwise ContextMenu events(delete,show preview) 
                        //associated with ctrl+clicked rows also get invoked...
                        if (dataGridView_AttachmentsItems.SelectedRows.Count <= 1 || dataGridView_AttachmentsItems.SelectedRows.Contains(dataGridView_AttachmentsItems.Rows[e.RowIndex]) == false) {
                            // Selection is cleared unless several rows are selected and the
                            // clicked row is one of them; either way the clicked row ends up
                            // selected.
                            dataGridView_AttachmentsItems.ClearSelection();
                        }
                        dataGridView_AttachmentsItems.Rows[e.RowIndex].Selected = true;
                        this.contextMenu = null;
                        if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                            // In the evidence list no menu is offered while add-to-evidence is
                            // running.
                            if (MessageClass.IsAddToEvidenceisGoingOn) {
                                return;
                            }
                            // The IMPORTANCE cell is read into bEmbeded. Both branches below set
                            // ExportMenuItem to that value, so on a closed review the export entry
                            // appears only for rows marked important.
                            bool bEmbeded = Convert.ToBoolean(objCurrentRow.Cells[AttachmentsDTCols.IMPORTANCE].Value);
                            string ReviewStatus = Convert.ToString(objCurrentRow.Cells[AttachmentsDTCols.REVIEW_STATUS].Value);
                            // A closed review gets a menu with send-for-review and, depending on
                            // importance, export. Any other status gets delete, export,
                            // send-for-review, comments and the selected-items options.
                            if (ReviewStatus == MessageClass.ReviewStatus.ReviewClose) {
                                ContextMenuOptions objCntxtOptions = new ContextMenuOptions();
                                if (bEmbeded == false) {
                                    objCntxtOptions.ExportMenuItem = bEmbeded;
                                }
                                else {
                                    objCntxtOptions.ExportMenuItem = true;
                                }
                                objCntxtOptions.SendForReview = true;
                                objCntxtOptions.ShowSingleItem = true;

                                this.contextMenu = new ContextMenuClass(objCntxtOptions);
                                this.contextMenu.m_deleteMenuItem.DropDownItemClicked += f_deleteMenuItem_DropDownItemClicked;
                                this.contextMenu.m_exportMenuItem.Click += m_exportMenuItem_Click;
                                this.contextMenu.m_addComments.Click += f_addComments_Click;
                                this.contextMenu.m_sendForReview.DropDownItemClicked += f_sendForReview_DropDownItemClicked;
                                this.contextMenu.GetImageEvent += contextMenu_GetImageEvent;
                                this.contextMenu.SetContextMenuImage(objCntxtOptions);
                            }
                            else {
                                ContextMenuOptions objCntxtOptions = new ContextMenuOptions();
                                objCntxtOptions.DeleteMenuItem = true;
                                objCntxtOptions.ExportMenuItem = true;
                                objCntxtOptions.SendForReview = true;
                                objCntxtOptions.AddComments = true;
                                objCntxtOptions.ShowSingleItem = true;
                                objCntxtOptions.ShowSelectedItem = true;

                                this.contextMenu = new ContextMenuClass(objCntxtOptions);
                                this.contextMenu.m_deleteMenuItem.DropDownItemClicked += f_deleteMenuItem_DropDownItemClicked;
                                this.contextMenu.m_exportMenuItem.Click += m_exportMenuItem_Click;
                                this.contextMenu.m_addComments.Click += f_addComments_Click;
                                this.contextMenu.m_sendForReview.DropDownItemClicked += f_sendForReview_DropDownItemClicked;
                                this.contextMenu.GetImageEvent += contextMenu_GetImageEvent;
                                this.contextMenu.SetContextMenuImage(objCntxtOptions);
                            }
                        }
                        else {
                            // Outside the evidence list the menu offers export as mail or as
                            // attachment, plus add to evidence, unless add-to-evidence is already
                            // running.
                            if (!MessageClass.IsAddToEvidenceisGoingOn) {
                                ContextMenuOptions objCntxtOptions = new ContextMenuOptions();
                                objCntxtOptions.ExportMenuItem = true;
                                objCntxtOptions.ExportAsMail = true;
                                objCntxtOptions.ExportAsAttachment = true;
                                //addToEvidence
                                objCntxtOptions.AddToEvidenceMenuItem = true;
                                objCntxtOptions.ShowSingleItem = true;

                                this.contextMenu = new ContextMenuClass(objCntxtOptions);
                                this.contextMenu.m_exportMenuItem.DropDownItemClicked += m_exportMenuItem_DropDownItemClicked;
                                //addToEvidence
                                this.contextMenu.m_addToEvidenceMenuItem.Click += m_addToEvidenceMenuItem_Click;
                                this.contextMenu.GetImageEvent += contextMenu_GetImageEvent;
                                this.contextMenu.SetContextMenuImage(objCntxtOptions);
                            }
                            else {
                                //while add to evidence is going on then we wont allow the user to right click.
                                return;
                            }
                        }
                        // The menu is shown at the current cursor position and focused so that
                        // keyboard input goes to it.
                        if (this.contextMenu != null) {
                            this.contextMenu.m_objContextMenu.Show(Control.MousePosition);
                            this.contextMenu.m_objContextMenu.Focus();
                        }
                    }
                }
            }
            catch (Exception ex) {
                // CellClick disables the grid while it works, so the grid is re-enabled here in
                // case the failure came from inside that call.
                dataGridView_AttachmentsItems.Enabled = true;
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_AttachmentsItems_CellMouseClick", ex);
            }
        }

        /// <summary>
        /// Only raises the host event; nothing is added to the evidence list here.
        /// </summary>
        private void m_addToEvidenceMenuItem_Click(object sender, EventArgs e)
        {
            string S_FUNC = "m_addToEvidenceMenuItem_Click";
            try {
                try {
                    if (this.AddSelectedItemsToEvidenceListEvent != null) {
                        this.AddSelectedItemsToEvidenceListEvent();
                    }
                }
                catch (Exception ex) {
                    m_objLogFile.LogError(CLASS_NAME, S_FUNC, ex);
                }
            }
            finally {
                S_FUNC = null;
            }
        }

        /// <summary>
        /// Closes and drops the menu first. Text that matches the export-as-mail constant exactly
        /// exports as mail, and any other item text exports as attachment.
        /// </summary>
        private void m_exportMenuItem_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            try {
                this.contextMenu.m_objContextMenu.Close();
                this.contextMenu = null;
                if (this.e_ExportCheckedItems != null) {
                    if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.exportAsMail) {
                        this.e_ExportCheckedItems(MessageClass.constants.ContextMenuClassConstants.exportAsMail);
                    }
                    else {
                        this.e_ExportCheckedItems(MessageClass.constants.ContextMenuClassConstants.exportAsAttachment);
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_exportMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// The plain export item in the evidence-list menu always asks the host to export as mail.
        /// </summary>
        private void m_exportMenuItem_Click(object sender, EventArgs e)
        {
            try {
                if (this.e_ExportCheckedItems != null) {
                    this.e_ExportCheckedItems(MessageClass.constants.ContextMenuClassConstants.exportAsMail);
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_exportMenuItem_Click", ex);
            }
        }

        /// <summary>
        /// Forwards the image request to the host and returns null when no host handler is attached
        /// or the handler throws.
        /// </summary>
        private Image contextMenu_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
        {
            Image objImage = null;
            try {
                if (this.GetImageEvent != null) {
                    objImage = GetImageEvent.Invoke(objImageRequired);
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "contextMenu_GetImageEvent", ex);
            }
            return objImage;
        }

        /// <summary>
        /// Sets the global IsAddToEvidenceisGoingOn flag, which the right-click handler checks
        /// before offering menus, and disables the tree and toolbar before choosing an action by
        /// item text. Deleting the selected items blocks in a modal progress dialog until the
        /// worker finishes. Single delete queues its work and returns at once, so the finally block
        /// can run while that deletion is still in progress.
        /// </summary>
        private void f_deleteMenuItem_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            try {
                // The flag is set here and is not cleared in this method.
                MessageClass.IsAddToEvidenceisGoingOn = true;
                if (this.eDisableEvidenceTreeView != null) {
                    eDisableEvidenceTreeView(null, false);
                }
                if (this.eDisableToolStripButtons != null) {
                    this.eDisableToolStripButtons(false);
                }
                if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteCurrentItem) {
                    f_deleteMenuItem_Click(null, null);
                }
                else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteSelectedItems) {
                    this.deleteSelectedItems();
                }

            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_deleteMenuItem_DropDownItemClicked", ex);
            }
            finally {
                if (this.eDisableEvidenceTreeView != null) {
                    this.eDisableEvidenceTreeView(null, true);
                }
                if (this.EnableAddToEvidenceListEvent != null) {
                    this.EnableAddToEvidenceListEvent();
                }
                if (this.eDisableToolStripButtons != null) {
                    this.eDisableToolStripButtons(true);
                }
            }
        }

        #region Delete Selected Functionality
        /// <summary>
        /// Stops with an alert when nothing is selected, and with no action when the user answers
        /// No. The worker is queued before ShowDialog because ShowDialog does not return until the
        /// worker closes the form through CloseProgressForm.
        /// </summary>
        private void deleteSelectedItems()
        {
            string S_FUNC = "deleteSelectedItems";
            try {
                if (this.m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.Count == 0) {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_DELETE, Choice.OK, IconType.Info);
                    return;
                }
                if (DialogResult.No == SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_DELETE_SELECTED_ITEMS, Choice.YES_NO, IconType.Question)) {
                    return;
                }
                System.Threading.ThreadPool.QueueUserWorkItem(this.DeleteCheckedItems);
                this.m_objDeleteProgress.ShowDialog();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, S_FUNC, ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. Each checked cache row has its id removed from the
        /// selected dictionary, and the row itself is removed on the UI thread. The grid is
        /// refreshed, the row is grouped under its MD5, a log line is queued, the tree count is
        /// decremented and the progress count is raised. After the loop, one log call and one
        /// bookmark update cover every deleted row.
        /// </summary>
        private void DeleteCheckedItems(object State)
        {
            string CompleteAttachID = string.Empty;
            string MailSubject = string.Empty;
            string MD5 = string.Empty;
            string AttachName = string.Empty;
            string SourceFilePath = string.Empty;
            int ProgCount = 0;
            List<string> Lst_LogString = null;
            List<EventLabel> Lst_LogEventType = null;
            Dictionary<string, List<string>> ReaderCompIds_MD5 = null;
            DataTable dtAttachment = null;
            DataRow[] drArr = null;
            try {
                Lst_LogString = new List<string>();
                Lst_LogEventType = new List<EventLabel>();
                ReaderCompIds_MD5 = new Dictionary<string, List<string>>();
                m_DeleteStopped = false;
                dtAttachment = this.dataGridView_AttachmentsItems.m_dtCacheSource;
                // Concatenating the bool gives "True", so the filter reads SELECT_ALL=True and
                // returns only checked rows.
                drArr = dtAttachment.Select(AttachmentsDTCols.SELECT_ALL + "=" + true + "");
                for (int i = 0; i <= drArr.Length - 1; i++) {
                    try {
                        if (m_DeleteStopped) {
                            break;
                        }
                        DataRow dr = drArr[i];
                        if (Convert.ToBoolean(dr[AttachmentsDTCols.SELECT_ALL])) {
                            CompleteAttachID = Convert.ToString(dr[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                            MailSubject = Convert.ToString(dr[AttachmentsDTCols.MAIL_SUBJECT]);
                            MD5 = Convert.ToString(dr[AttachmentsDTCols.READER_MD5]);
                            AttachName = Convert.ToString(dr[AttachmentsDTCols.ATTACHMENT_NAME]);
                            if (m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.ContainsKey(CompleteAttachID)) {
                                m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.Remove(CompleteAttachID);
                            }
                            // The table backs the grid, so the row is removed on the UI thread
                            // through Invoke; the worker waits until the removal is done.
                            this.Invoke((MethodInvoker)delegate { dtAttachment.Rows.Remove(dr); });
                            UpdateSysDataGridView();
                            ProgCount += 1;
                            // Groups attachment ids by reader MD5 for the bookmark update; rows
                            // (A1, M), (A2, M) and (B1, N) give {M: [A1, A2], N: [B1]}.
                            if (ReaderCompIds_MD5.ContainsKey(MD5)) {
                                ReaderCompIds_MD5[MD5].Add(CompleteAttachID);
                            }
                            else {
                                ReaderCompIds_MD5.Add(MD5, new List<string>());
                                ReaderCompIds_MD5[MD5].Add(CompleteAttachID);
                            }
                            SourceFilePath = m_objBusinessLogic.GetSourceFilePathFromMd5(MD5);
                            Lst_LogString.Add("Delete bookmarked attachment :" + SourceFilePath + " Subject :" + MailSubject + " Attachment file name :" + AttachName);
                            Lst_LogEventType.Add(EventLabel.Delete);

                            if (this.DecrementEvidenceTreeNodeCountEvent != null) {
                                this.DecrementEvidenceTreeNodeCountEvent(MD5, MessageClass.EvidenceType.Attachment);
                            }
                            // Counts only rows actually deleted; after the second deletion the
                            // dialog shows 2 whatever the total is.
                            MailExaminer.Forms.Progress.ProgressDetails objProgDetails = GetProgressDetailsObjectForDeletion(ProgCount);
                            this.m_objDeleteProgress.AssignValues(objProgDetails);
                        }
                    }
                    catch (Exception ex) {
                        m_objLogFile.LogError(CLASS_NAME, "DeleteCheckedItems:: for ", ex);
                    }
                }
                // The two log lists are filled in step, so entry i of each describes the same
                // deleted row.
                m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, Lst_LogString, Lst_LogEventType);
                m_objBusinessLogic.UpdateBookmarks_DB(ReaderCompIds_MD5, MessageClass.EvidenceType.Attachment, false);
                // Closing the form ends the ShowDialog call in deleteSelectedItems and gives
                // control back to the UI.
                CloseProgressForm(ref m_objDeleteProgress);
                // On the UI thread, the first remaining row is selected and clicked to refresh the
                // preview; if no row is left, the grid cache and the preview are cleared.
                this.Invoke((MethodInvoker)delegate {
                    if (dataGridView_AttachmentsItems.Rows.Count > 0) {
                        dataGridView_AttachmentsItems.Rows[0].Selected = true;
                        CallDataGridViewCellClickFor1stRow();
                    }
                    else {
                        ClearAllControlsData();
                    }
                });
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "DeleteCheckedItems", ex);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then has the grid re-read its cache.
        /// </summary>
        internal void UpdateSysDataGridView()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new NoParamDelegate(UpdateSysDataGridView));
                }
                else {
                    dataGridView_AttachmentsItems.UpdateSysGridView();
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "UpdateSysDataGridView", ex);
            }
        }

        /// <summary>
        /// Closes the form on the thread that owns it; when called from another thread the form is
        /// passed to the re-invoked call inside the argument array.
        /// </summary>
        private void CloseProgressForm(ref MailExaminer.Forms.Progress p_progress)
        {
            try {
                if (p_progress != null) {
                    if (p_progress.InvokeRequired) {
                        p_progress.Invoke(new CloseProgressFormDelegate(CloseProgressForm), new object[] {
						p_progress
					});
                    }
                    else {
                        p_progress.Close();
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgressForm", ex);
            }
        }
        #endregion

        /// <summary>
        /// Switches the preview control to its comments tab so the user can type a comment for the
        /// selected row.
        /// </summary>
        private void f_addComments_Click(object sender, EventArgs e)
        {
            try {
                m_sysAttachmentPreviewTabControl.SelectCommentsView();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_addComments_Click", ex);
            }
        }

        #region Send For Review
        /// <summary>
        /// Stops with an alert if mail settings are missing. Otherwise it sets the global
        /// send-for-review flag, which both completion handlers reset to false, and dispatches on
        /// the clicked item's text.
        /// </summary>
        private void f_sendForReview_DropDownItemClicked(object sender, System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
            try {
                if (!m_objBusinessLogic.MailSettingsEntered()) {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_ENTER_SETTING, Choice.OK, IconType.Info);
                    return;
                }
                MessageClass.m_bIsExportViaSendForReview = true;
                string ClickedItemText = e.ClickedItem.Text;
                if (ClickedItemText == MessageClass.constants.ContextMenuClassConstants.sendForReviewViaMail) {
                    SendForReviewViaMail();
                }
                else if (ClickedItemText == MessageClass.constants.ContextMenuClassConstants.sendForReview_SharedLoc) {
                    SendForReviewViaSharedLocation();
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_forwardMenuItem_DropDownItemClicked", ex);
            }
        }

        /// <summary>
        /// The dialog is prefilled from the values saved last time, and on confirmation its values
        /// are written back to the MessageClass globals. The worker is started before the modal
        /// progress form is shown; its completion handler, raised on the UI thread, closes that
        /// form.
        /// </summary>
        private void SendForReviewViaSharedLocation()
        {
            try {
                SendReviewForm objSendReviewForm = new SendReviewForm(MessageClass.str_SendForReviewReviewerEmail, MessageClass.str_SendForReviewSharedLocation, m_objLocalLibrary, m_objBusinessLogic, f_objCommonFont);
                objSendReviewForm.ShowDialog();
                if (objSendReviewForm.m_blCancel) {
                    return;
                }
                MessageClass.str_SendForReviewReviewerEmail = objSendReviewForm.textBox_To.Text;
                MessageClass.str_SendForReviewSharedLocation = objSendReviewForm.textBox_Location.Text;
                MessageClass.str_SendForReviewSubject = objSendReviewForm.textBox_Subject.Text;
                MessageClass.str_SendForReviewMessage = objSendReviewForm.richTextBox_Message.Text;
                BackgroundWorker objBackGrndWorker = new BackgroundWorker();
                objBackGrndWorker.DoWork += f_objBackGrndWorker_DoWork_SendForReview;
                objBackGrndWorker.RunWorkerCompleted += f_objBackGrndWorker_RunWorkerCompleted_SendForReview;
                if (m_objUploadPrg == null) {
                    SendForReviewProgress.ProgressDetails objProgDetails = m_objBusinessLogic.GetProgressDetailsObject();
                    m_objUploadPrg = new SendForReviewProgress(objProgDetails);
                }
                objBackGrndWorker.RunWorkerAsync();
                m_objUploadPrg.ShowDialog();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "SendForReviewViaSharedLocation", ex);
            }
        }

        /// <summary>
        /// Both error flags start true. The bookmarked mails and attachments of the open files are
        /// serialized, the result is uploaded, and then the review mail is sent.
        /// </summary>
        private void f_objBackGrndWorker_DoWork_SendForReview(object sender, DoWorkEventArgs e)
        {
            DataTable dtMails = null;
            DataTable dtAttachments = null;
            try {
                ErrorWhileUploadingReviewFile = true;
                ErrorWhileSendingMail = true;
                dtMails = m_objBusinessLogic.GetBookmarkMailsOfGivenFile(m_objBusinessLogic.OpenFilesInTreeView, "", false);
                dtAttachments = m_objBusinessLogic.GetBookmarkAttachOfGivenFile("", m_objBusinessLogic.OpenFilesInTreeView, false);
                m_objBusinessLogic.SerializeEvidenceDataTable(dtMails, dtAttachments, true);
                // A failed upload sets the upload flag and returns before the mail step.
                // ErrorWhileSendingMail keeps the value set at the start of this run.
                if (!m_objBusinessLogic.UploadFilesForReview()) {
                    ErrorWhileUploadingReviewFile = true;
                    return;
                }
                ErrorWhileUploadingReviewFile = false;
                if (!m_objBusinessLogic.SendMailReviewViaSharedLocation()) {
                    ErrorWhileSendingMail = true;
                }
                else {
                    ErrorWhileSendingMail = false;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrndWorker_DoWork_SendForReview", ex);
            }
        }

        /// <summary>
        /// The progress form is closed, disposed and set to null first. Only one alert is shown: an
        /// upload error takes precedence over a mail error, and success is reported only when both
        /// flags are false.
        /// </summary>
        private void f_objBackGrndWorker_RunWorkerCompleted_SendForReview(object sender, RunWorkerCompletedEventArgs e)
        {
            try {
                if (m_objUploadPrg != null) {
                    m_objUploadPrg.Close();
                    m_objUploadPrg.Dispose();
                    m_objUploadPrg = null;
                }
                if (ErrorWhileUploadingReviewFile) {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_UPLOAD_FILE, Choice.OK, IconType.Info);
                    return;
                }
                if (ErrorWhileSendingMail) {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_SENDING_MAIL, Choice.OK, IconType.Info);
                    return;
                }
                SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_SENT_SUCCESSFULLY, Choice.OK, IconType.Info);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrndWorker_RunWorkerCompleted_SendForReview", ex);
            }
            finally {
                MessageClass.m_bIsExportViaSendForReview = false;
            }
        }

        /// <summary>
        /// Builds the file-name list and the business logic's single-evidence export list from the
        /// selected rows, keyed by attachment id so duplicates are skipped. A SendMail dialog is
        /// then shown; on confirmation a worker exports the items and the completion handler mails
        /// the first file.
        /// </summary>
        private void SendForReviewViaMail()
        {
            BackgroundWorker objBackGrnWrk = null;
            MessageClass.SendForReviewViaMailInfo objMailInfo = null;
            try {
                ArrayList arrLstFileNames = new ArrayList();
                this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.Clear();
                string CompleteAttachmentID;
                ExportValue objExportValue;
                foreach (System.Windows.Forms.DataGridViewRow selectedrow in this.dataGridView_AttachmentsItems.SelectedRows) {
                    try {
                        CompleteAttachmentID = System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                        // Embedded attachments get ".eml" appended to their name, so that name
                        // matches the file the export is expected to produce.
                        if (System.Convert.ToBoolean(selectedrow.Cells[AttachmentsDTCols.EMBEDED_ATTACHMENT].Value)) {
                            arrLstFileNames.Add(System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.ATTACHMENT_NAME].Value) + ".eml");
                        }
                        else {
                            arrLstFileNames.Add(System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.ATTACHMENT_NAME].Value));
                        }
                        objExportValue = new ExportValue();
                        objExportValue.Subject = System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.MAIL_SUBJECT].Value);
                        objExportValue.MailIdList = new ArrayList();
                        objExportValue.MailIdList.Add(AttachmentID.GetAttachmentIDObject(CompleteAttachmentID));
                        if (this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.ContainsKey(CompleteAttachmentID) == false) {
                            this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.Add(CompleteAttachmentID, objExportValue);
                        }
                    }
                    catch (Exception ex) {
                        m_objLogFile.LogError(CLASS_NAME, "SendForReviewViaMail", ex);
                    }
                }
                SendMail objSendMail = new SendMail(m_objLocalLibrary, m_objBusinessLogic, f_objCommonFont);
                for (int i = 0; i < arrLstFileNames.Count; i++) {
                    if (i == 0) {
                        // The first name is appended to whatever text the label already has and
                        // later names follow after ";", so "a.pdf" and an embedded "Note" give
                        // "a.pdf;Note.eml".
                        objSendMail.label_Attachment.Text += (string)arrLstFileNames[i];
                    }
                    else {
                        objSendMail.label_Attachment.Text = objSendMail.label_Attachment.Text + ";" + (string)arrLstFileNames[i];
                    }
                }
                // The body is prefilled with the COMMENTS of the first selected row only.
                objSendMail.richTextBox_Body.Text = "Comments : " + System.Convert.ToString(this.dataGridView_AttachmentsItems.SelectedRows[0].Cells[AttachmentsDTCols.COMMENTS].Value);
                objSendMail.ShowDialog();
                if (objSendMail.m_blCancel) {
                    return;
                }
                objBackGrnWrk = new BackgroundWorker();
                objBackGrnWrk.DoWork += f_objBackGrnWrkSndReviewViaMail_DoWork;
                objBackGrnWrk.RunWorkerCompleted += f_objBackGrnWrkSndReviewViaMail_RunWorkerCompleted;
                objMailInfo = new MessageClass.SendForReviewViaMailInfo();
                // Only the first file name goes to the worker, and the completion handler mails
                // only that file.
                objMailInfo.FileName = System.Convert.ToString(arrLstFileNames[0]);
                objMailInfo.To = objSendMail.To;
                objMailInfo.Subject = objSendMail.Subject;
                objMailInfo.Mail_Message = objSendMail.Message;
                objBackGrnWrk.RunWorkerAsync(objMailInfo);
                if (m_objUploadPrg == null) {
                    SendForReviewProgress.ProgressDetails objProgDetails = m_objBusinessLogic.GetProgressDetailsObject();
                    m_objUploadPrg = new SendForReviewProgress(objProgDetails);
                }
                m_objUploadPrg.ShowDialog();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "SendForReviewViaMail", ex);
            }
        }

        /// <summary>
        /// Each character that Path.GetInvalidFileNameChars reports is replaced with '_', and the
        /// result is cut to 250 characters, so "a:b?.pdf" becomes "a_b_.pdf".
        /// </summary>
        private string RemoveInvalidCharsFromFileName(string filename)
        {
            string ValidFileName = filename;
            foreach (char InvalidChar in Path.GetInvalidFileNameChars()) {
                ValidFileName = ValidFileName.Replace(InvalidChar, '_');
            }
            if (ValidFileName.Length > 250) {
                ValidFileName = ValidFileName.Substring(0, 250);
            }
            return ValidFileName;
        }

        /// <summary>
        /// Receives the mail info passed through as the worker's result and checks the exported
        /// file under str_AppDestPathWithoutCase. A missing file gives an export error; a file
        /// longer than 20971520 bytes is refused; otherwise the mail is sent. Each path closes and
        /// disposes the progress form before alerting.
        /// </summary>
        private void f_objBackGrnWrkSndReviewViaMail_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try {
                MessageClass.SendForReviewViaMailInfo objMailInfo = (MessageClass.SendForReviewViaMailInfo)e.Result;
                long FileSize = 0;
                string ValidFileName = RemoveInvalidCharsFromFileName(objMailInfo.FileName);
                if (File.Exists(MessageClass.str_AppDestPathWithoutCase + "\\" + ValidFileName)) {
                    FileSize = new FileInfo(MessageClass.str_AppDestPathWithoutCase + "\\" + ValidFileName).Length;
                    // FileInfo.Length is in bytes, so a 21,000,000-byte file exceeds this limit
                    // and is not sent.
                    if (FileSize > 20971520) {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ATTACHMENT_SIZE_EXCEEDS, Choice.OK, IconType.Info);
                        return;
                    }
                    if (m_objBusinessLogic.SendMailReviewViaMail(MessageClass.str_AppDestPathWithoutCase + "\\" + ValidFileName, objMailInfo.To, objMailInfo.Subject, objMailInfo.Mail_Message)) {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_MAIL_SENT_SUCCESSFULLY, Choice.OK, IconType.Info);
                    }
                    else {
                        m_objUploadPrg.Close();
                        m_objUploadPrg.Dispose();
                        m_objUploadPrg = null;
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_SENDING_MAIL, Choice.OK, IconType.Info);
                    }
                }
                else {
                    m_objUploadPrg.Close();
                    m_objUploadPrg.Dispose();
                    m_objUploadPrg = null;
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ERROR_EXPOTING_FILE_WHILE_SENDFORREVIEW_VIAMAIL, Choice.OK, IconType.Info);
                }
                // After a send attempt or the missing-file alert, the exported copy is removed
                // from the destination folder.
                File.Delete(MessageClass.str_AppDestPathWithoutCase + "\\" + ValidFileName);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrnWrkSndReviewViaMail_RunWorkerCompleted", ex);
            }
            finally {
                MessageClass.m_bIsExportViaSendForReview = false;
            }
        }

        /// <summary>
        /// Exports every entry in the single-evidence export list to str_AppDestPathWithoutCase.
        /// The result is assigned before the export so that the completion handler still receives
        /// the mail info if the export throws and the exception is caught.
        /// </summary>
        private void f_objBackGrnWrkSndReviewViaMail_DoWork(object sender, DoWorkEventArgs e)
        {
            try {
                ExportArguments E_ExportArgs = null;
                string S_DestinationPath = MessageClass.str_AppDestPathWithoutCase;
                E_ExportArgs = new ExportArguments();
                E_ExportArgs.ExportType = "";
                E_ExportArgs.Destination = S_DestinationPath;
                E_ExportArgs.Extension = "";
                E_ExportArgs.ExportItem = MessageClass.ExportItem.Attachments;
                e.Result = e.Argument;
                this.m_objBusinessLogic.ExportSingleEvidenceItem(E_ExportArgs);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_objBackGrnWrkSndReviewViaMail_DoWork", ex);
            }
        }
        #endregion

        /// <summary>
        /// Existing rows are cleared and columns are added in a fixed order. SELECT_ALL is index 0,
        /// the icon is 1 and the attachment name is 2; the simulated clicks on column 2 depend on
        /// this order to reach the preview.
        /// </summary>
        internal void AddColumnsToAttachmentListDataGrid()
        {
            try {
                cleardataGridView_AttachmentsItems();
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.SELECT_ALL, "", true, Mail_DataStore.ColumnType.Checkbox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.ATTACHMENT_ICON, "", true, Mail_DataStore.ColumnType.Image, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.ATTACHMENT_NAME, AttachmentsGridColDispNames.ATTACHMENT_NAME, true, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.MAIL_SUBJECT, AttachmentsGridColDispNames.MAIL_SUBJECT, true, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.DATE_TIME, AttachmentsGridColDispNames.DATE_TIME, true, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.SOURCE_FILE_NAME, AttachmentsGridColDispNames.SOURCE_FILE_NAME, true, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.ATTACHMENT_SIZE, AttachmentsGridColDispNames.ATTACHMENT_SIZE, true, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.REVIEW_STATUS, AttachmentsGridColDispNames.REVIEW_STATUS, false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.COMMENTS, AttachmentsGridColDispNames.COMMENTS, false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.IMPORTANCE, AttachmentsGridColDispNames.IMPORTANCE, false, Mail_DataStore.ColumnType.Checkbox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.COMPLETE_MAIl_ID, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.EXTENSION, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(MailsDTCols.READER_ID, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.EMBEDED_ATTACHMENT, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.READER_MD5, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
                Mail_DataStore.AddColumnsToDataGridView(AttachmentsDTCols.CATEGORY, "", false, Mail_DataStore.ColumnType.TextBox, ref dataGridView_AttachmentsItems);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "AddColumnsToAttachmentListDataGrid", ex);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then hands the preview a null object to
        /// empty it.
        /// </summary>
        internal void ClearCurrentPreviewTabControl()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new ClearData(ClearCurrentPreviewTabControl));
                }
                else {
                    this.m_sysAttachmentPreviewTabControl.SetObjectToView(null);
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "ClearCurrentPreviewTabControl", ex);
            }
        }

        /// <summary>
        /// Each grid row's id is looked up in ReviewAttachDT, and rows whose first match has
        /// IMPORTANCE false are drawn red with strikeout. Rows missing from the table, and rows
        /// already styled, are left as they are.
        /// </summary>
        internal void StrikeOutUnImportantRows()
        {
            string CompleteAttachID = string.Empty;
            DataRow[] drArr = null;
            try {
                if (this.m_objBusinessLogic.ReviewAttachDT != null && this.m_objBusinessLogic.ReviewAttachDT.Rows.Count > 0) {
                    foreach (DataGridViewRow dr in dataGridView_AttachmentsItems.Rows) {
                        CompleteAttachID = Convert.ToString(dr.Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                        drArr = this.m_objBusinessLogic.ReviewAttachDT.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + CompleteAttachID + "'");
                        if (drArr != null && drArr.Length > 0 && Convert.ToBoolean(drArr[0][AttachmentsDTCols.IMPORTANCE]) == false) {
                            dr.DefaultCellStyle.ForeColor = Color.Red;
                            dr.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "StrikeOutUnImportantRows", ex);
            }
        }

        /// <summary>
        /// Comments, importance and review status are copied from the review table into every cache
        /// row with a matching id. Then every grid row whose importance cell reads "False" is drawn
        /// red with strikeout; a cache row A matched by a review row with importance false ends up
        /// struck out.
        /// </summary>
        internal void UpdateGridWithReviewedFile()
        {
            try {
                string CompleteAttachID = string.Empty;
                DataRow[] drArr = null;
                foreach (DataRow dr in dataGridView_AttachmentsItems.m_dtCacheSource.Rows) {
                    CompleteAttachID = Convert.ToString(dr[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                    drArr = this.m_objBusinessLogic.ReviewAttachDT.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + CompleteAttachID + "'");
                    if (drArr != null && drArr.Length > 0) {
                        dr[AttachmentsDTCols.COMMENTS] = Convert.ToString(drArr[0][AttachmentsDTCols.COMMENTS]);
                        dr[AttachmentsDTCols.IMPORTANCE] = Convert.ToBoolean(drArr[0][AttachmentsDTCols.IMPORTANCE]);
                        dr[AttachmentsDTCols.REVIEW_STATUS] = Convert.ToString(drArr[0][AttachmentsDTCols.REVIEW_STATUS]);
                    }
                }
                int UnImportantCount = dataGridView_AttachmentsItems.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[MailsDTCols.IMPORTANCE].Value.ToString().Equals(bool.FalseString)).Count();
                if (UnImportantCount > 0) {
                    IEnumerable<DataGridViewRow> UnImportantRows = dataGridView_AttachmentsItems.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[MailsDTCols.IMPORTANCE].Value.ToString().Equals(bool.FalseString));
                    foreach (DataGridViewRow row in UnImportantRows) {
                        row.DefaultCellStyle.ForeColor = Color.Red;
                        row.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "UpdateGridWithReviewedFile", ex);
            }
        }

        /// <summary>
        /// The global ExportFlag blocks a second export from starting; in this method it is cleared
        /// only when the folder dialog is cancelled. Selected grid rows, not checked ones, are
        /// exported into a top folder created under the chosen path. The worker is started before
        /// the progress form is shown modally.
        /// </summary>
        internal void f_exportMenuItem_Click(object sender, System.EventArgs e)
        {
            try {
                if (MessageClass.ExportFlag)
                    return;

                MessageClass.ExportFlag = true;
                string S_DestinationPath = string.Empty;
                ExportArguments E_ExportArgs = null;
                this.m_objBusinessLogic.ClearRowsOfExportReportDT();
                S_DestinationPath = this.m_objBusinessLogic.ShowFolderBrowseDialog();

                if (string.IsNullOrEmpty(S_DestinationPath)) {
                    MessageClass.ExportFlag = false;
                    return;
                }
                S_DestinationPath = this.m_objBusinessLogic.CreatePrinovexTopFolder(S_DestinationPath);
                this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.Clear();
                string CompleteAttachmentID;
                ExportValue objExportValue;
                foreach (System.Windows.Forms.DataGridViewRow selectedrow in this.dataGridView_AttachmentsItems.SelectedRows) {
                    try {
                        CompleteAttachmentID = System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                        objExportValue = new ExportValue();
                        objExportValue.Subject = System.Convert.ToString(selectedrow.Cells[AttachmentsDTCols.MAIL_SUBJECT].Value);
                        // Keyed by attachment id, so an id already present is skipped rather than
                        // added twice.
                        if (this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.ContainsKey(CompleteAttachmentID) == false) {
                            this.m_objBusinessLogic.m_arrLstSingleEvidenceAttachmentList.Add(CompleteAttachmentID, objExportValue);
                        }
                    }
                    catch (Exception ex) {
                        m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_Click", ex);
                    }
                }
                E_ExportArgs = new ExportArguments();
                E_ExportArgs.ExportType = "";
                E_ExportArgs.Destination = S_DestinationPath;
                E_ExportArgs.Extension = "";
                E_ExportArgs.ExportItem = "attachment";
                this.m_objBusinessLogic.m_objExpPrg = new ExportProgress(MessageClass.LocaleManager, this.f_objCommonFont, this.m_objBusinessLogic, MessageClass.LocaleManager.GetString("EXPORTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MessageClass.LocaleManager.GetString("EXPORTPROGRESS_LABEL_EXPORT_COUNT", MessageClass.str_SelectedLanguage));
                this.m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.EXPORT_STOP_EXPORT_MESSAGE;
                this.backgroundWorker_EportAttachments.RunWorkerAsync(E_ExportArgs);
                string S_Destination = E_ExportArgs.Destination;
                this.m_objBusinessLogic.m_objExpPrg.label_Destination.Text = "to " + S_Destination;
                // Removing the stop handler before adding it keeps exactly one subscription on the
                // shared progress form.
                this.m_objBusinessLogic.m_objExpPrg.eStopExport -= this.m_objExpPrg_eStopExport;
                this.m_objBusinessLogic.m_objExpPrg.eStopExport += this.m_objExpPrg_eStopExport;
                this.m_objBusinessLogic.m_objExpPrg.ShowDialog();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_Click", ex);
            }
        }
        /// <summary>
        /// Forwards status from the exporting thread to the progress form on the UI thread, waiting
        /// until the UI thread has applied it.
        /// </summary>
        private void m_objBusinessLogic_eExportStatus(WriterExportInfo p_objWriterExpInfo)
        {
            try {
                this.Invoke(new ExportStatus(SetExportStatus), new object[] {
				p_objWriterExpInfo
			});
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eExportStatus", ex);
            }
        }

        private void SetExportStatus(WriterExportInfo p_objWriterExpInfo)
        {
            try {
                if (this.m_objBusinessLogic.m_objExpPrg != null) {
                    this.m_objBusinessLogic.m_objExpPrg.SetExpStatus(p_objWriterExpInfo);
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "SetExportStatus", ex);
            }
        }

        /// <summary>
        /// Signals the reset event when the business logic reports that a forward export has
        /// completed.
        /// </summary>
        private void m_objBusinessLogic_eForwardExportComplete(WriterExportInfo p_objWriterExpInfo)
        {
            try {
                m_objManresetEvt.Set();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_objBusinessLogic_eForwardExportComplete", ex);
            }
        }

        /// <summary>
        /// Asks the business logic to stop, then marks the progress form as manually stopped before
        /// closing and disposing it, which ends its ShowDialog call.
        /// </summary>
        private void m_objExpPrg_eStopExport()
        {
            try {
                this.m_objBusinessLogic.StopExport();
                if (this.m_objBusinessLogic.m_objExpPrg != null) {
                    this.m_objBusinessLogic.m_objExpPrg.ManuallyStopped = true;
                    this.m_objBusinessLogic.m_objExpPrg.Close();
                    this.m_objBusinessLogic.m_objExpPrg.Dispose();
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "m_objExpPrg_eStopExport", ex);
            }
        }

        #region Single Item Delete
        /// <summary>
        /// After confirmation, deletion runs on a thread-pool thread with no progress dialog shown,
        /// so this method returns at once.
        /// </summary>
        private void f_deleteMenuItem_Click(object sender, EventArgs e)
        {
            string S_FUNC = "f_deleteMenuItem_Click";
            try {
                if (SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_DELETE_CURRENT_ITEM, Choice.YES_NO, IconType.Question) == DialogResult.No) {
                    return;
                }
                System.Threading.ThreadPool.QueueUserWorkItem(this.DeleteSingleItem);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, S_FUNC, ex);
            }
        }

        /// <summary>
        /// Reading the selected row, removing its id and cache row, refreshing the grid and
        /// re-selecting happen in a single Invoke on the UI thread. The log entry, bookmark update
        /// and tree-count decrement then run on the pool thread, and only when a selected row was
        /// found.
        /// </summary>
        private void DeleteSingleItem(object State)
        {
            string S_FUNC = string.Empty;
            string CompleteAttachID = string.Empty;
            string MailSubject = string.Empty;
            string MD5 = string.Empty;
            string AttachName = string.Empty;
            string SourceFilePath = string.Empty;
            string Comment = string.Empty;
            DataRow[] drArr = null;
            Dictionary<string, List<string>> ReaderCompIds_MD5 = null;
            try {
                bool blRowFound = false;
                this.Invoke((MethodInvoker)delegate {
                    DataGridViewSelectedRowCollection selectedrows = dataGridView_AttachmentsItems.SelectedRows;
                    if (selectedrows != null && selectedrows.Count > 0) {
                        blRowFound = true;
                        DataGridViewRow row = selectedrows[0];
                        CompleteAttachID = System.Convert.ToString(row.Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                        MailSubject = System.Convert.ToString(row.Cells[AttachmentsDTCols.MAIL_SUBJECT].Value);
                        MD5 = System.Convert.ToString(row.Cells[AttachmentsDTCols.READER_MD5].Value);
                        AttachName = System.Convert.ToString(row.Cells[AttachmentsDTCols.ATTACHMENT_NAME].Value);
                        m_objBusinessLogic.m_ObjDicSelectedEvid_AttachId.Remove(CompleteAttachID);
                        drArr = dataGridView_AttachmentsItems.m_dtCacheSource.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + CompleteAttachID + "'");
                        if (drArr != null && drArr.Length > 0) {
                            dataGridView_AttachmentsItems.m_dtCacheSource.Rows.Remove(drArr[0]);
                            // This call comes from inside the Invoke delegate, so
                            // UpdateSysDataGridView takes its direct UI-thread branch.
                            UpdateSysDataGridView();
                            ReaderCompIds_MD5 = new Dictionary<string, List<string>>();
                            ReaderCompIds_MD5.Add(MD5, new List<string>());
                            ReaderCompIds_MD5[MD5].Add(CompleteAttachID);
                        }
                        // Selecting row 0 and simulating a click refreshes the preview; if the
                        // grid is empty, the cache and the preview are cleared instead.
                        if (dataGridView_AttachmentsItems.Rows.Count > 0) {
                            dataGridView_AttachmentsItems.Rows[0].Selected = true;
                            CallDataGridViewCellClickFor1stRow();
                        }
                        else {
                            ClearAllControlsData();
                        }
                    }
                });
                if (blRowFound) {
                    SourceFilePath = m_objBusinessLogic.GetSourceFilePathFromMd5(MD5);
                    Comment = "Delete bookmarked attachment :" + SourceFilePath + " Subject :" + MailSubject + " Attachment file name :" + AttachName;
                    m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, Comment, EventLabel.Delete);
                    m_objBusinessLogic.UpdateBookmarks_DB(ReaderCompIds_MD5, MessageClass.EvidenceType.Attachment, false);
                    MailExaminer.Forms.Progress.ProgressDetails objProgDetails = null;
                    objProgDetails = GetProgressDetailsObjectForDeletion(1);
                    this.m_objDeleteProgress.AssignValues(objProgDetails);
                    if (this.DecrementEvidenceTreeNodeCountEvent != null) {
                        DecrementEvidenceTreeNodeCountEvent(MD5,MessageClass.EvidenceType.Attachment);
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "DeleteSingleItem", ex);
            }
            CompleteAttachID = string.Empty;
            AttachName = string.Empty;
            MailSubject = string.Empty;
            Comment = string.Empty;
        }

        /// <summary>
        /// Removes a grid row on the UI thread, then selects and previews the first remaining row
        /// or clears everything; it returns true only when the removal did not throw.
        /// </summary>
        private bool RemoveRowFromDataGrid(DataGridViewRow row)
        {
            bool blRemove = false;
            try {
                if (this.InvokeRequired) {
                    blRemove = (bool)this.Invoke(new RemoveRowFromDataGridViewDelegate(RemoveRowFromDataGrid), new object[] {
					row
				});
                }
                else {
                    dataGridView_AttachmentsItems.Rows.Remove(row);
                    blRemove = true;
                    if (dataGridView_AttachmentsItems.Rows.Count > 0) {
                        dataGridView_AttachmentsItems.Rows[0].Selected = true;
                        CallDataGridViewCellClickFor1stRow();
                    }
                    else {
                        ClearAllControlsData();
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "RemoveRowFromDataGrid", ex);
            }
            return blRemove;
        }
        #endregion

        #region "Check Uncheck All links at Gridview"
        /// <summary>
        /// Places the header box over the first column's header cell, offset by 8 and 2 pixels, so
        /// a header at (0, 0) puts the box at (8, 2). Each call subscribes CheckedChanged again,
        /// which is why the caller first checks whether a check box is already present.
        /// </summary>
        private void addCheckBox()
        {
            try {
                if (dataGridView_AttachmentsItems.Columns.Count <= 0)
                    return;
                Rectangle rect = dataGridView_AttachmentsItems.GetCellDisplayRectangle(0, -1, true);
                ckBox.Size = new Size(18, 18);
                ckBox.BackColor = Color.Transparent;
                ckBox.Location = rect.Location;
                ckBox.Location = new Point(rect.Location.X + 8, rect.Location.Y + 2);
                ckBox.CheckedChanged += ckBox_CheckedChanged;
                dataGridView_AttachmentsItems.Controls.Add(ckBox);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "addCheckBox", ex);
            }
        }

        /// <summary>
        /// Records the header state in the global flag for the current context and disables the box
        /// while working. With the m_blChkTopCkBox guard set, only the header is synced. Otherwise,
        /// in virtual mode, every cache row's SELECT_ALL is set to the header state, and ids are
        /// added to or removed from the business logic's selected lists. m_bChecked is kept true
        /// meanwhile so that binding-complete does not rebuild the header.
        /// </summary>
        private void ckBox_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            DataTable dtCache = null;
            string AttachId = string.Empty;
            string Subject = string.Empty;
            try {
                if (m_dicExpAttachmentAsMailMedia == null) {
                    m_dicExpAttachmentAsMailMedia = new Dictionary<string, ExportValue>();
                }
                if (MessageClass.m_strCurrentContext != null) {
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower()) {
                        MessageClass.MailNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_Attachments".ToLower()) {
                        MessageClass.AttachNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower()) {
                        MessageClass.EvidenceNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                }
                // Disabled so that clicks during the row loop do not re-enter this handler; every
                // exit path enables the box again.
                ckBox.Enabled = false;
                if (m_blChkTopCkBox) {
                    ckBox.Enabled = true;
                    return;
                }
                if (dataGridView_AttachmentsItems.VirtualMode && dataGridView_AttachmentsItems.m_dtCacheSource != null) {
                    dtCache = dataGridView_AttachmentsItems.m_dtCacheSource;
                    if (MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList") {
                        TreeNode objSelectedNode = null;
                        if (this.GetSelectedAttachmentTreeNodeEvent != null) {
                            objSelectedNode = this.GetSelectedAttachmentTreeNodeEvent();
                        }
                        if (objSelectedNode != null) {
                            BusinessLogic.NodeDetails objNodeDetails = (BusinessLogic.NodeDetails)objSelectedNode.Tag;
                            if (!(objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag.ToString() == "global")) {
                                if (objNodeDetails.Tag.GetType() == typeof(string) && objNodeDetails.Tag == (object)this.m_objBusinessLogic.FileNameNode) {
                                    List<string> lst_OpenFileName = new List<string>();
                                    lst_OpenFileName.Add(objNodeDetails.FileMD5);
                                }
                                else {
                                    BusinessLogic.CategoryDetails category = (BusinessLogic.CategoryDetails)objNodeDetails.Tag;
                                }
                            }
                        }
                    }
                    for (int i = 0; i < dtCache.Rows.Count; i++) {
                        try {
                            m_bChecked = true;
                            AttachId = string.Empty;
                            Subject = string.Empty;
                            AttachId = Convert.ToString(dtCache.Rows[i][AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                            Subject = Convert.ToString(dtCache.Rows[i][AttachmentsDTCols.MAIL_SUBJECT]);
                            if (ckBox.Checked) {
                                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                                    // In the evidence list, checking all skips rows whose
                                    // IMPORTANCE is false, so those rows stay unchecked; a DBNull
                                    // importance counts as important.
                                    if (dtCache.Rows[i][AttachmentsDTCols.IMPORTANCE] != DBNull.Value && Convert.ToBoolean(dtCache.Rows[i][AttachmentsDTCols.IMPORTANCE]) == false) {
                                        continue;
                                    }
                                }
                                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                                    m_objBusinessLogic.AddAttachmentIdToSelectedList(AttachId, Subject);
                                }
                                else {
                                    m_objBusinessLogic.AddAttachmentIdToSelectedList(AttachId, Subject, m_dicExpAttachmentAsMailMedia);
                                }
                            }
                            else {
                                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                                    m_objBusinessLogic.RemoveAttachmentIdFromSelectedList(AttachId);
                                }
                                else {
                                    m_objBusinessLogic.RemoveAttachmentIdFromSelectedList(AttachId, m_dicExpAttachmentAsMailMedia);
                                }
                            }
                            // The cache row's flag is written after the selected-list update, so
                            // the grid shows the same state the selected lists hold.
                            dtCache.Rows[i][AttachmentsDTCols.SELECT_ALL] = ckBox.Checked;
                        }
                        catch (Exception ex) {
                            m_objLogFile.LogError(CLASS_NAME, "ckBox_CheckedChanged [For Loop]", ex);
                        }
                    }
                }
                // Refresh makes the virtual grid re-read the changed cache values.
                dataGridView_AttachmentsItems.Refresh();
                m_bChecked = false;
                ckBox.Enabled = true;
            }
            catch (Exception ex) {
                ckBox.Enabled = true;
                m_objLogFile.LogError(CLASS_NAME, "ckBox_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// CheckBox raises CheckedChanged only when the value actually changes, so this updates
        /// every row only if the header was unchecked before.
        /// </summary>
        internal void CheckAllDataGridViewRows()
        {
            try {
                ckBox.Checked = true;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CheckAllDataGridViewRows", ex);
            }
        }

        /// <summary>
        /// The guard is set around the change so ckBox_CheckedChanged syncs the header only and
        /// leaves every row's check as it is.
        /// </summary>
        internal void CheckTopCkBox()
        {
            try {
                if (ckBox.InvokeRequired) {
                    this.Invoke(new delCheckTopCkBox(CheckTopCkBox));
                }
                m_blChkTopCkBox = true;
                ckBox.Checked = true;
                m_blChkTopCkBox = false;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CheckTopCkBox", ex);
            }
        }

        /// <summary>
        /// The guard read by ckBox_CheckedChanged is not set here, so a change from unchecked to
        /// checked still updates every row; m_blChkFlg is only flipped around the change.
        /// </summary>
        internal void CheckOnlyCkBox()
        {
            try {
                if (ckBox.InvokeRequired) {
                    this.Invoke(new delChkOnlyCkBox(CheckOnlyCkBox));
                }
                m_blChkFlg = false;
                ckBox.Checked = true;
                m_blChkFlg = true;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CheckOnlyCkBox", ex);
            }
        }

        /// <summary>
        /// As with CheckOnlyCkBox, a change from checked to unchecked still runs the full row loop,
        /// because only m_blUnchkFlg is flipped around it.
        /// </summary>
        internal void UncheckOnlyCkBox()
        {
            try {
                if (ckBox.InvokeRequired) {
                    this.Invoke(new delUnChkOnlyCkBox(UncheckOnlyCkBox));
                }
                m_blUnchkFlg = false;
                ckBox.Checked = false;
                m_blUnchkFlg = true;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "UnCheckAllDataGridViewRows", ex);
            }
        }

        /// <summary>
        /// Unchecking the header clears SELECT_ALL on every cache row and removes their ids from
        /// the selected lists, when the header was checked before.
        /// </summary>
        internal void UnCheckAllDataGridViewRows()
        {
            try {
                ckBox.Checked = false;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "UnCheckAllDataGridViewRows", ex);
            }
        }
        #endregion

        #region "Selection Changed - Preview Tab"

        /// <summary>
        /// In non-virtual mode the values come from the first selected grid row. In virtual mode
        /// they come from the cache row at the clicked row index, so grid index and cache index
        /// must line up. The attachment is loaded by reader MD5, case id and attachment id, its
        /// view is logged, contact items switch the tabs, and the object is handed to the preview.
        /// </summary>
        private void ShowPreviewInNewControl(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            Attachment objAttachmt = null;
            object objResult = null;
            string strAttachID = string.Empty;
            string strReaderID = string.Empty;
            string S_Log = string.Empty;
            string Subject = string.Empty;
            try {
                if (!this.dataGridView_AttachmentsItems.VirtualMode) {
                    DataGridViewSelectedRowCollection selectedrows = this.dataGridView_AttachmentsItems.SelectedRows;
                    if (selectedrows == null || selectedrows.Count == 0)
                        return;
                    SelectedMailComments = Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.COMMENTS].Value);
                    strAttachID = System.Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                    Subject = Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.MAIL_SUBJECT].Value);
                    strReaderID = System.Convert.ToString(selectedrows[0].Cells[AttachmentsDTCols.READER_MD5].Value);
                }
                else {
                    DataGridViewCellEventArgs eventArgs = e;
                    DataRow dmSelectedRow = this.dataGridView_AttachmentsItems.m_dtCacheSource.Rows[eventArgs.RowIndex];
                    if (dmSelectedRow == null)
                        return;
                    SelectedMailComments = Convert.ToString(dmSelectedRow[AttachmentsDTCols.COMMENTS]);
                    strAttachID = System.Convert.ToString(dmSelectedRow[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                    Subject = Convert.ToString(dmSelectedRow[AttachmentsDTCols.MAIL_SUBJECT]);
                    strReaderID = System.Convert.ToString(dmSelectedRow[AttachmentsDTCols.READER_MD5]);
                }

                AttachmentID.GetAttachmentIDObject(strAttachID);

                objResult = this.m_objBusinessLogic.GetAttachment_DB(strReaderID, MessageClass.i_CurrentCaseID, strAttachID);
                if (objResult != null) {
                    objAttachmt = (Attachment)objResult;
                    //To remove last \0 character from attachmentname
                    if (objAttachmt.FileName.EndsWith("\0")) {
                        // TrimEnd removes every trailing NUL, so "a.txt\0\0" becomes "a.txt".
                        objAttachmt.FileName = objAttachmt.FileName.TrimEnd(new char[] { '\0' });
                    }
                    string SourceFilePath = string.Empty;
                    SourceFilePath = m_objBusinessLogic.GetSourceFilePathFromMd5(strReaderID);
                    S_Log = "View attachment :" + SourceFilePath + " Subject :" + Subject + "Attachment file name : " + objAttachmt.FileName;
                    m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, S_Log, EventLabel.View);
                }

                // Only contact items change the tab layout, with the comments tab shown only in
                // the evidence list; the other listed types leave the tabs as they are.
                switch(objAttachmt.Attachment_ID.m_objItemType) {
                    case IPMClassType.CONTACT:
                        if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                            this.m_sysAttachmentPreviewTabControl.ShowAllContactTabsWithComments();
                        }
                        else {
                            this.m_sysAttachmentPreviewTabControl.ShowAllContactTabsWithoutComments();
                        }
                        break;
                    case IPMClassType.ATTACHMENT:
                        break;
                    case IPMClassType.MEETINGASSISTANT:
                        break;
                    case IPMClassType.MESSAGE:
                        break;
                    case IPMClassType.MEETING:
                        break;
                    case IPMClassType.MEETINGREQUEST:
                        break;
                }
                this.m_sysAttachmentPreviewTabControl.SetObjectToView(objAttachmt);
                this.SetFocusToControl(this.dataGridView_AttachmentsItems);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "ShowPreviewInNewControl", ex);
            }
            finally {
                objResult = null;
                objAttachmt = null;
                Subject = null;
            }
        }

        /// <summary>
        /// The p_Control argument is only passed along when re-invoking. The UI-thread branch
        /// focuses the ancestor five levels up and then the grid's panel, and any exception there,
        /// such as a missing ancestor, is swallowed without logging.
        /// </summary>
        private void SetFocusToControl(Control p_Control)
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new SetFocusToControlDelegate(SetFocusToControl), new object[] {
					p_Control
				});
                }
                else {
                    this.Parent.Parent.Parent.Parent.Parent.Focus();
                    this.splitContainer1.Panel1.Focus();
                }
            }
            catch (Exception ex) {
            }
        }

        #region box
        /// <summary>
        /// The two methods below re-invoke themselves on the UI thread when needed and only change
        /// whether the header box is enabled.
        /// </summary>
        internal void DisableHeaderCheckBox()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new EnableOrDisableControl(DisableHeaderCheckBox));
                }
                else {
                    ckBox.Enabled = false;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "DisableHeaderCheckBox", ex);
            }
        }

        internal void EnableHeaderCheckBox()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new EnableOrDisableControl(EnableHeaderCheckBox));
                }
                else {
                    ckBox.Enabled = true;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "EnableHeaderCheckBox", ex);
            }
        }
        #endregion

        /// <summary>
        /// Returns the attachment's bytes only for non-embedded attachments; embedded ones give
        /// null. A null tag, or one that is not an Attachment, throws inside the try, is logged and
        /// also gives null.
        /// </summary>
        private Byte[] objMailControl_EventGetSelectedAttachmentData(object SelectedAttachmentTag)
        {
            Byte[] mData = null;
            try {
                if (SelectedAttachmentTag == null) {
                    throw new Exception("Attachment tag is null.");
                }

                Attachment objSelectedattachment = (Attachment)SelectedAttachmentTag;
                if (objSelectedattachment == null) {
                    throw new Exception("Attahcment object is null.");
                }

                if (objSelectedattachment != null) {
                    if (objSelectedattachment.IsEmbeded == false) {
                        mData = objSelectedattachment.AsArray;
                    }
                    else {
                        return null;
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "objMailControl_EventGetSelectedAttachmentData", ex);
            }
            return mData;
        }
        #endregion

        #region "Clear Controls"

        /// <summary>
        /// Empties the cache table in place, keeping its columns, and then has the grid re-read it,
        /// leaving zero rows.
        /// </summary>
        internal void ClearDataGridViewRows()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new NoParamDelegate(ClearDataGridViewRows));
                }
                else {
                    if (dataGridView_AttachmentsItems.m_dtCacheSource != null) {
                        dataGridView_AttachmentsItems.m_dtCacheSource.Clear();
                    }
                    dataGridView_AttachmentsItems.UpdateSysGridView();
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "ClearDataGridViewRows", ex);
            }
        }
        #endregion

        #region Re Bind DataSource
        /// <summary>
        /// Unlike ClearDataGridViewRows, this replaces an existing cache with a new DataTable that
        /// has no columns and does not refresh the grid; a null cache stays null.
        /// </summary>
        internal void ClearGridViewRows()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new ClearRowsOfDataGrid(ClearGridViewRows));
                }
                else {
                    if (dataGridView_AttachmentsItems.m_dtCacheSource != null) {
                        dataGridView_AttachmentsItems.m_dtCacheSource = new DataTable();
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "ClearGridViewRows", ex);
            }
        }
        #endregion

        /// <summary>
        /// Central dispatcher for real and simulated clicks; header clicks are ignored. The grid is
        /// disabled while the click is handled, and the previous preview file is deleted. In
        /// virtual mode a click on the SELECT_ALL column updates the selected lists and the header
        /// box, and any other column loads the preview. In non-virtual mode only the grid is
        /// re-enabled.
        /// </summary>
        public void dataGridView_AttachmentsItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            string S_FUNC = "dataGridView_AttachmentsItems_CellClick";
            string strAttachmentsReaderID = string.Empty;
            string Subject = string.Empty;
            try {
                if (e.RowIndex < 0) {
                    return;
                }
                m_objCellClick = null;
                m_objCellEvent = null;
                m_objCellClick = sender;
                m_objCellEvent = e;

                EnableOrDisableGrid(false);
                //Before displaying new preview, delete the orphan eml file from preview/target folder(if exists any),
                m_objBusinessLogic.DeleteFile(m_PreviouslySelectedMailsEmlFilePath);
                if (dataGridView_AttachmentsItems.VirtualMode) {
                    bool isChecked = false;
                    DataRow dr = dataGridView_AttachmentsItems.m_dtCacheSource.Rows[e.RowIndex];
                    string ColName = dataGridView_AttachmentsItems.Columns[e.ColumnIndex].Name;
                    if (ColName == AttachmentsDTCols.SELECT_ALL) {
                        // In the evidence list, rows marked not important cannot be checked; the
                        // grid is re-enabled before returning because the normal re-enable is
                        // skipped.
                        if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList" && Convert.ToBoolean(dr[AttachmentsDTCols.IMPORTANCE]) == false) {
                            dataGridView_AttachmentsItems.Enabled = true;
                            return;
                        }
                        // Convert.ToString of DBNull gives an empty string, which TryParse
                        // rejects, so a row with no value counts as unchecked and its id is
                        // removed.
                        bool.TryParse(Convert.ToString(dr[AttachmentsDTCols.SELECT_ALL]), out isChecked);
                        strAttachmentsReaderID = Convert.ToString(dr[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
                        Subject = Convert.ToString(dr[AttachmentsDTCols.MAIL_SUBJECT]);
                        if (isChecked) {
                            if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                                m_objBusinessLogic.AddAttachmentIdToSelectedList(strAttachmentsReaderID, Subject);
                            }
                            else {
                                m_objBusinessLogic.AddAttachmentIdToSelectedList(strAttachmentsReaderID, Subject, m_dicExpAttachmentAsMailMedia);
                            }
                        }
                        else {
                            if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList") {
                                m_objBusinessLogic.RemoveAttachmentIdFromSelectedList(strAttachmentsReaderID);
                            }
                            else {
                                m_objBusinessLogic.RemoveAttachmentIdFromSelectedList(strAttachmentsReaderID, m_dicExpAttachmentAsMailMedia);
                            }
                        }
                        // After each single-row toggle the header box is checked when every row is
                        // checked and unchecked otherwise, without touching the rows.
                        CheckUncheckOnlyTopCkBox();
                        dataGridView_AttachmentsItems.UpdateSysGridView();
                    }
                    else {
                        ShowPreviewInNewControl(sender, e);
                    }
                }
                EnableOrDisableGrid(true);
            }
            catch (Exception ex) {
                dataGridView_AttachmentsItems.Enabled = true;
                m_objLogFile.LogError(CLASS_NAME, S_FUNC, ex);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed; failures are ignored without logging.
        /// </summary>
        private void EnableOrDisableGrid(bool Enabled)
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new EnableOrDisableGridDelegate(EnableOrDisableGrid), new object[] {
					Enabled
				});
                }
                else {
                    dataGridView_AttachmentsItems.Enabled = Enabled;
                }
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Sets the guard around the change, so only the header box is unchecked and the rows keep
        /// their values.
        /// </summary>
        internal void UnCheckTopCkBox()
        {
            try {
                if (ckBox.InvokeRequired) {
                    this.Invoke(new delUnCheckTopCkBox(UnCheckTopCkBox));
                }
                m_blChkTopCkBox = true;
                ckBox.Checked = false;
                m_blChkTopCkBox = false;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CheckTopCkBox", ex);
            }
        }

        #region "Get Selected Rows"

        /// <summary>
        /// Returns the cache rows whose SELECT_ALL equals 'True', as DataRow objects in an
        /// ArrayList; a missing or empty cache gives an empty list.
        /// </summary>
        internal ArrayList GetSelectedRows()
        {
            string strFunctionName = "GetSelectedRows";
            DataRow[] drArry = null;
            ArrayList dr2Return = new ArrayList();
            try {
                if (this.dataGridView_AttachmentsItems.m_dtCacheSource != null && this.dataGridView_AttachmentsItems.m_dtCacheSource.Rows.Count > 0) {
                    drArry = this.dataGridView_AttachmentsItems.m_dtCacheSource.Select(MailsDTCols.SELECT_ALL + " = \'" + System.Convert.ToString(true) + "\'");
                    if (drArry != null && drArry.Length > 0) {
                        foreach (DataRow dr in drArry) {
                            dr2Return.Add(dr);
                        }
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            return dr2Return;
        }

        /// <summary>
        /// Returns at most one cache row, the one matching the first selected grid row's id; with
        /// no selection, indexing SelectedRows throws, the error is logged and an empty list is
        /// returned.
        /// </summary>
        internal ArrayList GetCurrentlySelectedRow()
        {
            string strFunctionName = "GetCurrentlySelectedRow";
            string strReaderID = null;
            ArrayList dr2Return = null;
            DataRow[] drArry = null;
            try {
                dr2Return = new ArrayList();
                strReaderID = System.Convert.ToString(this.dataGridView_AttachmentsItems.SelectedRows[0].Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                if (!String.IsNullOrEmpty(strReaderID)) {
                    drArry = this.dataGridView_AttachmentsItems.m_dtCacheSource.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + " = \'" + strReaderID + "\'");
                    if (drArry != null && drArry.Length > 0) {
                        dr2Return.Add(drArry[0]); ;
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally {
                strFunctionName = null;
                strReaderID = null;
            }
            return dr2Return;
        }
        #endregion

        /// <summary>
        /// Binding is delegated to the business logic, which fills the grid's cache; the grid's
        /// DataBindingComplete event then sets headers and the header box.
        /// </summary>
        internal void BindDataTableToDataGridView(DataTable dataTableToBind)
        {
            try {
                this.m_objBusinessLogic.BindDataTableToDataGridView(this.dataGridView_AttachmentsItems, dataTableToBind);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "BindDataTableToDataGridView", ex);
            }
        }
        #region "Context Menu Option for MIMEetc"

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, sets display header texts for columns
        /// that exist, fixes the check and icon columns' widths with resizing turned off, adds the
        /// header box only if the grid has no check box yet, and removes header borders.
        /// </summary>
        internal void dataGridView_Attachments_OnDataBindingComplete()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new UpdateDataGridView(this.dataGridView_Attachments_OnDataBindingComplete));
                }
                else {
                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_NAME] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_NAME].HeaderText = AttachmentsGridColDispNames.ATTACHMENT_NAME;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SELECT_ALL] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SELECT_ALL].HeaderText = "";
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SELECT_ALL].Resizable = DataGridViewTriState.False;
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SELECT_ALL].Width = SelectAllColumnWidth;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.MAIL_SUBJECT] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.MAIL_SUBJECT].HeaderText = AttachmentsGridColDispNames.MAIL_SUBJECT;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_ICON] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_ICON].HeaderText = "";
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_ICON].Resizable = DataGridViewTriState.False;
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_ICON].Width = 18;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SOURCE_FILE_NAME] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SOURCE_FILE_NAME].HeaderText = AttachmentsGridColDispNames.SOURCE_FILE_NAME;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_SIZE] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_SIZE].HeaderText = AttachmentsGridColDispNames.ATTACHMENT_SIZE;
                    }

                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_DATETIME] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_DATETIME].HeaderText = AttachmentsGridColDispNames.DATE_TIME;
                    }
                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.DATE_TIME] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.DATE_TIME].HeaderText = AttachmentsGridColDispNames.DATE_TIME;
                    }
                    if (dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.REVIEW_STATUS] != null) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.REVIEW_STATUS].HeaderText = AttachmentsGridColDispNames.REVIEW_STATUS;
                    }
                    bool bChkBox = false;

                    CheckGridColumnForPBoxNChkBox(out bChkBox);
                    if (bChkBox == false) {
                        addCheckBox();
                    }
                    dataGridView_AttachmentsItems.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_Attachments_OnDataBindingComplete", ex);
            }
        }

        /// <summary>
        /// Simulates a click on column 2 of row 0, which in virtual mode loads that row's preview
        /// rather than toggling its check.
        /// </summary>
        internal void CallDataGridViewCellClickFor1stRow()
        {
            try {
                DataGridViewCellEventArgs e = new DataGridViewCellEventArgs(2, 0);
                this.dataGridView_AttachmentsItems_CellClick(dataGridView_AttachmentsItems, e);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "CallDataGridViewCellClickFor1stRow", ex);
            }
        }

        /// <summary>
        /// DoEvents processes pending window messages so the refreshed grid paints at once, which
        /// can also run other queued handlers during this call.
        /// </summary>
        internal void UpdateGridView()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new UpdateDataGridView(UpdateGridView));
                }
                else {
                    dataGridView_AttachmentsItems.Refresh();
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "UpdateGridView", ex);
            }
        }

        /// <summary>
        /// Clears the grid's rows directly and returns false only if the clear threw.
        /// </summary>
        internal bool cleardataGridView_AttachmentsItems()
        {
            bool bClear = false;
            try {
                dataGridView_AttachmentsItems.Rows.Clear();
                bClear = true;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "cleardataGridView_AttachmentsItems", ex);
            }
            return bClear;
        }

        /// <summary>
        /// Reapplies the fixed widths of the check and icon columns after every resize, when those
        /// columns exist.
        /// </summary>
        private void AttachmentsList_Resize(object sender, EventArgs e)
        {
            try {
                if (dataGridView_AttachmentsItems != null) {
                    if (dataGridView_AttachmentsItems.Columns.Contains(AttachmentsDTCols.SELECT_ALL)) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.SELECT_ALL].Width = SelectAllColumnWidth;
                    }

                    if (dataGridView_AttachmentsItems.Columns.Contains(AttachmentsDTCols.ATTACHMENT_ICON)) {
                        dataGridView_AttachmentsItems.Columns[AttachmentsDTCols.ATTACHMENT_ICON].Width = 18;
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "AttachmentsList_Resize", ex);
            }
        }
        /// <summary>
        /// Returns the grid's column count, or 0 if reading it throws.
        /// </summary>
        internal int GetDataGridViewColumnsCount()
        {
            int iColumnsCount = 0;
            try {
                iColumnsCount = this.dataGridView_AttachmentsItems.Columns.Count;
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "GetDataGridViewColumnsCount", ex);
            }
            return iColumnsCount;
        }
        #endregion

        /// <summary>
        /// Runs on the worker thread and exports every entry in the single-evidence export list to
        /// the destination given in the arguments.
        /// </summary>
        private void backgroundWorker_EportAttachments_DoWork(object sender, DoWorkEventArgs e)
        {
            try {
                ExportArguments ExportArgs = (ExportArguments)e.Argument;
                this.m_objBusinessLogic.ExportSingleEvidenceItem(ExportArgs);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "backgroundWorker_EportAttachments_DoWork", ex);
            }
        }

        /// <summary>
        /// The comment is written into the first selected grid row and then saved through the
        /// business logic with the cache table and the row's id; a success alert follows. With no
        /// selected row, indexing throws and the error is only logged.
        /// </summary>
        private void AttchmentsPreviewTabControl_OnSubmitComments(string p_strComment)
        {
            try {
                this.dataGridView_AttachmentsItems.SelectedRows[0].Cells[AttachmentsDTCols.COMMENTS].Value = p_strComment;
                string ID = Convert.ToString(this.dataGridView_AttachmentsItems.SelectedRows[0].Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                this.m_objBusinessLogic.AddcommentsToEvidence_DB(MessageClass.EvidenceType.Attachment, this.dataGridView_AttachmentsItems.m_dtCacheSource, ID, p_strComment);
                SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_COMMENTS_ADDED_SUCCESSFULLY, Choice.OK, IconType.Info);
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "AttchmentsPreviewTabControl_OnSubmitComments", ex);
            }
        }

        /// <summary>
        /// Skipped while ckBox_CheckedChanged is writing rows, so the header box is not rebuilt in
        /// the middle of that loop.
        /// </summary>
        private void dataGridView_AttachmentsItems_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (!m_bChecked) {
                this.dataGridView_Attachments_OnDataBindingComplete();
            }
        }

        /// <summary>
        /// In non-virtual mode, once the last row is gone the header box is unchecked and then
        /// disabled. The order matters: the uncheck runs ckBox_CheckedChanged, which re-enables the
        /// box when it finishes.
        /// </summary>
        private void dataGridView_AttachmentsItems_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new DataGridViewRowRemoved(this.dataGridView_AttachmentsItems_RowsRemoved), new object[] { sender, e });
                }
                else {
                    if (dataGridView_AttachmentsItems.VirtualMode == false && dataGridView_AttachmentsItems.Rows.Count == 0) {
                        this.ckBox.Checked = false;
                        this.DisableHeaderCheckBox();
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_AttachmentsItems_RowsRemoved", ex);
            }
        }

        /// <summary>
        /// Re-invokes itself on the UI thread when needed, then empties the grid cache and the
        /// preview together.
        /// </summary>
        internal void ClearAllControlsData()
        {
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new ClearData(ClearAllControlsData));
                }
                else {
                    ClearDataGridViewRows();
                    this.m_sysAttachmentPreviewTabControl.SetObjectToView(null);
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "ClearAllControlsData", ex);
            }
        }

        /// <summary>
        /// The header box is checked when the cache has rows and every one has SELECT_ALL true, and
        /// unchecked otherwise. With 3 of 3 rows checked the header is checked; with 2 of 3, or an
        /// empty cache, it is unchecked. It returns true only in the all-checked case and leaves
        /// every row as it is.
        /// </summary>
        public bool CheckUncheckOnlyTopCkBox()
        {
            string S_FUNC = "CheckUncheckOnlyTopCkBox";
            bool blCheck = false;
            try {
                if (dataGridView_AttachmentsItems.m_dtCacheSource.Rows.Count > 0 && dataGridView_AttachmentsItems.m_dtCacheSource.Select(MailsDTCols.SELECT_ALL + "= true").Length == dataGridView_AttachmentsItems.m_dtCacheSource.Rows.Count) {
                    if (ckBox.Checked) {
                        return true;
                    }
                    else {
                        CheckTopCkBox();
                        blCheck = true;
                    }
                }
                else {
                    if (ckBox.Checked == false) {
                        return false;
                    }
                    else {
                        UnCheckTopCkBox();
                        blCheck = false;
                    }
                }
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, S_FUNC, ex);
            }
            return blCheck;
        }
        /// <summary>
        /// Moves focus to the grid when the mouse enters it, so wheel and key input go to the grid.
        /// </summary>
        private void dataGridView_AttachmentsItems_MouseEnter(object sender, EventArgs e)
        {
            try {
                this.dataGridView_AttachmentsItems.Focus();
            }
            catch (Exception ex) {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_AttachmentsItems_MouseEnter", ex);
            }
        }

        /// <summary>
        /// In the evidence list with a non-empty review table, the row at the reported index is
        /// drawn red with strikeout when its review entry marks it not important. Failures are
        /// ignored without logging.
        /// </summary>
        private void dataGridView_AttachmentsItems_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            string CompleteMailID = string.Empty;
            DataGridViewRow dr = null;
            DataRow[] drArr = null;
            try {
                if (this.InvokeRequired) {
                    this.Invoke(new DataGridViewRowAdded(this.dataGridView_AttachmentsItems_RowsAdded), new object[] { sender, e });
                }
                else {
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList" && this.m_objBusinessLogic.ReviewAttachDT != null && this.m_objBusinessLogic.ReviewAttachDT.Rows.Count > 0) {
                        dr = dataGridView_AttachmentsItems.Rows[e.RowIndex];
                        CompleteMailID = Convert.ToString(dr.Cells[AttachmentsDTCols.COMPLETE_ATTACHMENT_ID].Value);
                        drArr = this.m_objBusinessLogic.ReviewAttachDT.Select(AttachmentsDTCols.COMPLETE_ATTACHMENT_ID + "='" + CompleteMailID + "'");
                        if (drArr != null && drArr.Length > 0) {
                            if (Convert.ToBoolean(drArr[0][AttachmentsDTCols.IMPORTANCE]) == false) {
                                dr.DefaultCellStyle.ForeColor = Color.Red;
                                dr.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) {

            }
        }
        /// <summary>
        /// Subscribed to the grid's KeyUp event but does nothing.
        /// </summary>
        private void dataGridView_AttachmentsItems_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// An attached DataError handler, even an empty one, stops the grid from showing its
        /// default error dialog, so data errors are dropped silently.
        /// </summary>
        private void dataGridView_AttachmentsItems_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Simulates a click on column 2 of the first selected row, so the preview follows keyboard
        /// navigation and any code that changes the selection.
        /// </summary>
        private void dataGridView_AttachmentsItems_SelectionChanged(object sender, EventArgs e)
        {
            if (dataGridView_AttachmentsItems.SelectedRows != null && dataGridView_AttachmentsItems.SelectedRows.Count > 0) {
                int Index = dataGridView_AttachmentsItems.SelectedRows[0].Index;
                int index = 2;
                DataGridViewCellEventArgs args = new DataGridViewCellEventArgs(index, Index);
                this.dataGridView_AttachmentsItems_CellClick(dataGridView_AttachmentsItems, args);
            }
        }

    }
}

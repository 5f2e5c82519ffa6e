/*
 * Hosts one of two evidence grids, a mail list or an attachment list, and shows a "no preview"
 * background image when neither is shown. The constructor builds both grids and wires their events
 * to local handlers. Most handlers pass the request straight on to this control's own events, so
 * the hosting form answers the grids' questions (columns, selected tree node, images) and reacts
 * to their state changes. Loading goes through LoadTabsWithEvidenceList, which fetches bookmarked
 * rows from the business logic and binds them, disabling the tree view and showing a loading
 * indicator until it finishes. Context-menu export is guarded by the static
 * MessageClass.ExportFlag, so only one export runs at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Logger;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using SysFramework.Tools;

namespace MailExaminer.UserControls
{
    public class EvidenceList : UserControl
    {
        /// <summary>
        /// Lets selectPreviewControl call itself again through Invoke when it is reached from a
        /// non-UI thread.
        /// </summary>
        delegate void selectPreviewControlDelegate(Control p_previewControl);
        internal delegate void ShowLoadingDelegate();
        internal delegate void HideLoadingDelegate();
        internal delegate void DisableNavigationBarAndShowLoadingDelegate();
        internal delegate void EnableNavigationBarAndHideLoadingDelegate();
        /// <summary>
        /// Carries the reader ID and evidence type from either grid up to the host, unchanged.
        /// </summary>
        internal delegate void DecrementEvidenceNodeCountDelegate(string ReaderID, MailExaminer.Classes.MessageClass.EvidenceType p_EvidenceType);

    #region "delegates"

    /// <summary>
    /// Answered by the host. Only the attachment list asks it, through
    /// m_objMailsList_IsEvidenceViewEvent.
    /// </summary>
    internal delegate bool IsEvidenceView();
    internal delegate void ExportCheckedItems();
    internal delegate void ExportAttachmentCheckedItems(object SubMenuSelected);
    /// <summary>
    /// Both grids ask for context-menu images through RaiseEventFor_GetImageEvent, which forwards
    /// to an event of this type.
    /// </summary>
    internal delegate Image GetImageDelegate(MailExaminer.Classes.ContextMenuClass.RequiredImage objImageRequired);
    internal delegate void EnableAddToEvidenceDel();
    /// <summary>
    /// The grids pass their own tree view and flag. This control's loaders pass null and false
    /// before loading, and null and true after.
    /// </summary>
    internal delegate void EnableDisableEvidenceTreeView(TreeView p_objTreeVIew, bool p_bIsEnable);
    internal delegate void EnableDisableAddFileNExportButton(bool p_bIsEnable);
    /// <summary>
    /// These public query delegates let the host supply grid layout data. Every relay that calls
    /// them returns null, or -1 for the record count, when nothing is subscribed, so the grids must
    /// accept those values.
    /// </summary>
    public delegate List<string> GetColumnsToHideDelegate();
    public delegate List<string> GetGroupByColumnsDelegate();
    public delegate List<string> GetSortByColumnDelegate();
    public delegate Dictionary<string, Image> GetHeaderColumImagesDelegate();
    public delegate string GetTagColumnNameDelegate();
    public delegate string GetSelectColumnNameDelegate();
    public delegate TreeNode GetSelectedTreeNodeDelegate();
    public delegate void RefreshEvidencesDelegate();
    public delegate TreeNode GetSelectedEvidenceTreeNodeDelegate();
    public delegate int GetTotalNumberOfRecordsToShowInConversationViewDelegate();
    public delegate Dictionary<string, string> GetColNamesAndDisNamesDelegate();
    #endregion
    #region Events

    #region "IsEvidenceView"

    /// <summary>
    /// When nothing is subscribed, or the handler throws, the relay reports false.
    /// </summary>
    internal event IsEvidenceView IsEvidenceViewEvent;

    #endregion
    #region "ExportCheckedItems"

    /// <summary>
    /// The mail-list relay invokes this with no null check, so a missing subscriber ends in an
    /// exception that the relay logs.
    /// </summary>
    internal event ExportCheckedItems e_ExportCheckedItems;

    #endregion
    #region "ExportAttachmentCheckedItems"

    internal event ExportAttachmentCheckedItems e_ExportAttachmentCheckedItems;

    #endregion
    #region "GetImageEvent"

    /// <summary>
    /// An unsubscribed or throwing handler yields a null image for the grid.
    /// </summary>
    internal event GetImageDelegate GetImageEvent;

    #endregion
    #region "EnableAddToEvidence"

    internal event EnableAddToEvidenceDel eEnableAddToEvidence;

    #endregion
    #region "EnableDisableEvidenceTreeView"

    /// <summary>
    /// Raised in pairs around every load: false before the work and true afterwards, including from
    /// finally blocks and the worker's completion handler.
    /// </summary>
    internal event EnableDisableEvidenceTreeView eDisableEvidenceTreeView;

    #endregion
    #region "EnableDisableAddFileNExportButton"

    /// <summary>
    /// The host receives the grids' flag for its add-file and export tool strip buttons unchanged.
    /// </summary>
    internal event EnableDisableAddFileNExportButton eDisableToolStripButtons;

    #endregion
    #region "GetColumnsToHideEvent"

    public event GetColumnsToHideDelegate GetColumnsToHideEvent;

    #endregion
    #region "GetGroupByColumnsEvent"

    public event GetGroupByColumnsDelegate GetGroupByColumnsEvent;

    #endregion
    #region "GetSortByColumnEvent"

    public event GetSortByColumnDelegate GetSortByColumnEvent;

    #endregion
    #region "GetHeaderColumnImagesEvent"

    public event GetHeaderColumImagesDelegate GetHeaderColumnImagesEvent;

    #endregion
    #region "GetTagColumnNameEvent"

    public event GetTagColumnNameDelegate GetTagColumnNameEvent;

    #endregion
    #region "GetSelectColumnNameEvent"

    public event GetSelectColumnNameDelegate GetSelectColumnNameEvent;

    #endregion
    #region "GetSelectedTreeNodeEvebt"

    /// <summary>
    /// Only checked for presence: together with RefreshEvidencesEvent it must be subscribed before
    /// a switch back to the normal view reloads the grid.
    /// </summary>
    public event GetSelectedTreeNodeDelegate GetSelectedTreeNodeEvent;

    #endregion
    #region "RefreshEvidencesEvent"

    /// <summary>
    /// Called when the mail list returns to the normal view, so the host can reload the evidence
    /// rows.
    /// </summary>
    public event RefreshEvidencesDelegate RefreshEvidencesEvent;

    #endregion
    #region "GetSelectedEvidenceTreeNodeEvent"

    /// <summary>
    /// The node's Tag must be a BusinessLogic.TagValue whose own Tag is a
    /// BusinessLogic.NodeDetails. m_objMailsList_GetSelectedNodesDT_Event casts it that way and
    /// logs any cast failure.
    /// </summary>
    public event GetSelectedEvidenceTreeNodeDelegate GetSelectedEvidenceTreeNodeEvent;

    #endregion
    #region "GetTotalNumberOfRecordsToShowInConversationViewEvent"

    /// <summary>
    /// Relayed to the mail list as its record count. When nothing is subscribed the relay returns
    /// -1.
    /// </summary>
    public event GetTotalNumberOfRecordsToShowInConversationViewDelegate GetTotalNumberOfRecordsToShowInConversationViewEvent;
    public event GetColNamesAndDisNamesDelegate GetColNamesAndDisNamesEvent;

    #endregion
    #region "DisableNavigationBarAndShowLoadingDelegateEvent" New
    /// <summary>
    /// v55-Loading indicator while Show in Conversation View/Clearing
    /// 
    /// </summary>

    internal event DisableNavigationBarAndShowLoadingDelegate DisableNavigationBarAndShowLoadingEvent;
    /// <summary>
    /// Raised in the finally block of AddMailEvidence_DataGridVIew, so the host's navigation bar
    /// comes back even when loading fails.
    /// </summary>
    internal event EnableNavigationBarAndHideLoadingDelegate EnableNavigationBarAndHideLoadingDelegateEvent;

    /// <summary>
    /// The attachment loader wraps its work in ShowLoadingEvent and HideLoadingEvent. The mail
    /// loader uses the navigation-bar pair instead.
    /// </summary>
    internal event ShowLoadingDelegate ShowLoadingEvent;
    internal event HideLoadingDelegate HideLoadingEvent;
    /// <summary>
    /// Either grid's decrement request reaches the host through this one event.
    /// </summary>
    internal event DecrementEvidenceNodeCountDelegate DecrementEvidenceNodeCountEvent;

    #endregion
    #endregion
    
    #region "data members"                                                                                  
    /// <summary>
    /// Used as the class name in every log entry, and also as the method name for constructor
    /// failures.
    /// </summary>
    private const string CLASS_NAME = "EvidenceList";
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Mirrors the tab name that selectPreviewControl writes into
    /// MessageClass.str_SelEvidenceTabPgName, and is empty when no grid is shown. The export menu
    /// compares it with the contacts tab name.
    /// </summary>
    private string m_selectedPreviewListText;
    /// <summary>
    /// Static, so every instance writes through the same logger.
    /// </summary>
    private static ExceptionLogger m_objLogFile = new ExceptionLogger("");
    /// <summary>
    /// Created once in the constructor and kept for the control's life. selectPreviewControl only
    /// adds it to Controls or removes it, so its state survives tab switches.
    /// </summary>
    private MailsList m_objMailsList;
    private AttachmentsList m_objAttachmentList;
    private BusinessLogic m_objBusinessLogic;
    /// <summary>
    /// Lock object that serialises addEvidenceTableToListView when it runs on background-worker
    /// threads.
    /// </summary>
    private object m_LockDt;
    /// <summary>
    /// Replaced with a new BackgroundWorker on every LoadReaderContactEvidences call.
    /// </summary>
    private BackgroundWorker WorkerAddContactEvidence;
    /// <summary>
    /// Passed to both grids, the export dialogs and SetFont, so every child uses the same font.
    /// </summary>
    private Font m_objCommonFont;
    
    #endregion

    #region "properties"

    /// <summary>
    /// Exposes the mail grid so GetTotalRowsCount and outside callers can reach its rows.
    /// </summary>
    internal MailsList ObjMailList
    {
        get { return m_objMailsList; }
    }

    internal AttachmentsList ObjAttachList
    {
        get { return m_objAttachmentList; }
    }

    #endregion

    #region "constructors"                                                                                                                                   
    /// <summary>
    /// Any exception is logged and swallowed, so a failure part way leaves the later fields null.
    /// initLocalizationStrings checks for null grids, but most other members use them directly.
    /// </summary>
    public EvidenceList(BusinessLogic p_objBusinessLogic, Font f_objFont)
    {
        m_selectedPreviewListText = string.Empty;
        m_LockDt = new object();
        try
        {
            // The DLL path is built by trimming trailing backslashes from the folder and then
            // adding exactly one, so "dlls\" or "dlls" with "x.dll" both give "dlls\x.dll". This
            // registration runs before any child control exists.
            p_objBusinessLogic.Registar_Dlls(MailExaminer.Classes.MessageClass.str_DynamicDllsPath.TrimEnd('\\') + "\\" + MailExaminer.Classes.MessageClass.str_DSOFramerDllName);
            InitializeComponent();
            m_objBusinessLogic = p_objBusinessLogic;
            m_objCommonFont = f_objFont;
            m_objMailsList = new MailsList(m_objBusinessLogic, m_objCommonFont, MailExaminer.Classes.MessageClass.LocaleManager, true);
            // Columns must exist before OnDataBindingComplete applies its formatting. VirtualMode
            // then makes the grid request cell values on demand instead of storing them.
            m_objMailsList.AddColumnsToMailListDataGridView(false, false, true);
            m_objMailsList.OnDataBindingComplete();
            m_objMailsList.dataGridView_MailItems.VirtualMode = true;

         
            #region events from messagelist registered
            // Mail-list handlers must be attached only once. Calling RegisterMailListEvents again
            // would subscribe each handler twice.
            RegisterMailListEvents();

            #endregion

            // Built the same way as the mail grid, and also docked to fill, because it replaces
            // the mail grid in this control's Controls.
            m_objAttachmentList = new AttachmentsList(m_objBusinessLogic, m_objCommonFont, MailExaminer.Classes.MessageClass.LocaleManager, true);
            m_objAttachmentList.AddColumnsToAttachmentListDataGrid();
            m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
            m_objAttachmentList.dataGridView_AttachmentsItems.VirtualMode = true;
            m_objAttachmentList.Dock = DockStyle.Fill;
            #region Attachmentlist Events
            m_objAttachmentList.e_ExportCheckedItems += new AttachmentsList.ExportCheckedItems(m_objAttachmentList_e_ExportCheckedItems);
            // The attachment grid reuses the mail-list handlers for IsEvidenceView and
            // RemoveEvidence, so both grids get the same answers.
            m_objAttachmentList.IsEvidenceViewEvent += new AttachmentsList.IsEvidenceView(m_objMailsList_IsEvidenceViewEvent);
            m_objAttachmentList.RemoveEvidenceEvent += new AttachmentsList.RemoveEvidence(m_objMailsList_RemoveEvidenceEvent);
            m_objAttachmentList.GetImageEvent += new AttachmentsList.GetImageDelegate(RaiseEventFor_GetImageEvent);
            m_objAttachmentList.EnableAddToEvidenceListEvent += new AttachmentsList.EnableAddToEvidenceListDelegate(m_objAttachmentList_EnableAddToEvidenceListEvent);
            m_objAttachmentList.eDisableEvidenceTreeView += new AttachmentsList.EnableDisableEvidenceTreeView(m_objAttachmentList_eDisableEvidenceTreeView);
            m_objAttachmentList.eDisableToolStripButtons += new AttachmentsList.EnableDisableAddFileNExportButton(m_objAttachmentList_eDisableToolStripButtons);
            m_objAttachmentList.DecrementEvidenceTreeNodeCountEvent += new AttachmentsList.DecrementEvidenceTreeNodeCountDelegate(m_objAttachmentList_DecrementEvidenceTreeNodeCountEvent);
        #endregion

            // Runs here and again on Load, so the grids carry localized text even before the
            // control is first shown.
            initLocalizationStrings();
            // Starts with no grid hosted, which clears Controls and shows the "no preview"
            // background image.
            selectTabPage(MessageClass.EvidenceTab.Default);
        }

        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, e);
        }
    }
    #endregion constructors

    #region "designer"

    /// <summary>
    /// components is disposed only when it was assigned. The grids held in fields are not disposed
    /// here.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer setup: fills the background with a stretched "no preview" image, turns on double
    /// buffering and wires the Load handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.SuspendLayout();
        // 
        // EvidenceList
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
        this.BackgroundImage = global::MailExaminer.Properties.Resources.no_preview_available;
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.DoubleBuffered = true;
        this.Margin = new System.Windows.Forms.Padding(0);
        this.Name = "EvidenceList";
        this.Size = new System.Drawing.Size(661, 284);
        this.Load += new System.EventHandler(this.EvidenceList_Load);
        this.ResumeLayout(false);
    }

    #endregion

    #region events registered for messagelist
    /// <summary>
    /// Passes the attachment grid's decrement request to the host, or drops it when nothing is
    /// subscribed.
    /// </summary>
    void m_objAttachmentList_DecrementEvidenceTreeNodeCountEvent(string ReaderID, MessageClass.EvidenceType p_EvidenceType)
    {
        if (DecrementEvidenceNodeCountEvent != null)
        {
            DecrementEvidenceNodeCountEvent(ReaderID, p_EvidenceType);
        }
    }
    /// <summary>
    /// This relay and the four below it return the host's answer, or null when the host has not
    /// subscribed.
    /// </summary>
    string m_objMailsList_GetTagColumnNameEvent()
    {
        if (GetTagColumnNameEvent != null)
            return GetTagColumnNameEvent();
        return null;
    }
    Dictionary<string, Image> m_objMailsList_GetHeaderColumnImagesEvent()
    {
        if (GetHeaderColumnImagesEvent != null)
            return GetHeaderColumnImagesEvent();
        return null;
    }
    List<string> m_objMailsList_GetSortByColumnEvent()
    {
        if (GetSortByColumnEvent != null)
            return GetSortByColumnEvent();
        return null;
    }
    List<string> m_objMailsList_GetGroupByColumnsEvent()
    {
        if (GetGroupByColumnsEvent != null)
            return GetGroupByColumnsEvent();
        return null;
    }
    List<string> m_objMailsList_GetColumnsToHideEvent()
    {
        if (GetColumnsToHideEvent != null)
            return GetColumnsToHideEvent();
        return null;
    }
    //Event registered to get selectedNodesDT from business logic
    DataTable m_objMailsList_GetSelectedNodesDT_Event(string CurrentContext)
    {
        // CurrentContext is not used. The mail list gets its data table for the node that is
        // selected in the host's evidence tree. The result is null when nothing is subscribed,
        // when no node is selected, or when casting or fetching throws.
        string methodName = "m_objMailsList_GetSelectedNodesDT_Event";
        DataTable p_dtbl = null;

        try
        {
            if (GetSelectedEvidenceTreeNodeEvent != null)
            {
                TreeNode curNode = GetSelectedEvidenceTreeNodeEvent();
                if (curNode != null)
                {
                    BusinessLogic.TagValue tagValue = (BusinessLogic.TagValue)curNode.Tag;
                    BusinessLogic.NodeDetails nodeDetails = (BusinessLogic.NodeDetails)tagValue.Tag;
                    // The special all-node marker in FileMD5 fetches bookmarked mails across every
                    // file open in the tree view, passing (OpenFilesInTreeView, "", false). Any
                    // other node fetches only its own file, passing (null, FileMD5, true).
                    if (nodeDetails.FileMD5.Equals(MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath))
                    {
                        p_dtbl = m_objBusinessLogic.GetBookmarkMailsOfGivenFile(m_objBusinessLogic.OpenFilesInTreeView, string.Empty, false);
                    }
                    else
                    {
                        p_dtbl = m_objBusinessLogic.GetBookmarkMailsOfGivenFile(null, nodeDetails.FileMD5, true);
                    }
                }
            }

        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }

        return p_dtbl;
    }
    private void RegisterMailListEvents()
    {
        #region
        // Every handler is attached once, from the constructor. Each one either forwards to an
        // event of this control or acts on the mail list itself.
        m_objMailsList.e_ExportCheckedItems += new MailsList.ExportCheckedItems(m_objMailsList_e_ExportCheckedItems);
        m_objMailsList.RemoveEvidenceEvent += new MailsList.RemoveEvidence(m_objMailsList_RemoveEvidenceEvent);
        m_objMailsList.GetImageEvent += new MailsList.GetImageDelegate(RaiseEventFor_GetImageEvent);
        m_objMailsList.EnableAddToEvidenceListEvent += new MailsList.EnableAddToEvidenceListDelegate(m_objMailsList_EnableAddToEvidenceListEvent);
        m_objMailsList.eDisableEvidenceTreeView += new MailsList.EnableDisableEvidenceTreeView(m_objMailsList_eDisableEvidenceTreeView);
        m_objMailsList.eDisableToolStripButtons += new MailsList.EnableDisableAddFileNExportButton(m_objMailsList_eDisableToolStripButtons);
        m_objMailsList.GetSelectedNodesDT_Event += new MailsList.GetSelectedNodesDT(m_objMailsList_GetSelectedNodesDT_Event);
        m_objMailsList.GetColumnsToHideEvent += new MailsList.GetColumnsToHideDelegate(m_objMailsList_GetColumnsToHideEvent);
        m_objMailsList.GetGroupByColumnsEvent += new MailsList.GetGroupByColumnsDelegate(m_objMailsList_GetGroupByColumnsEvent);
        m_objMailsList.GetSortByColumnEvent += new MailsList.GetSortByColumnDelegate(m_objMailsList_GetSortByColumnEvent);
        m_objMailsList.GetHeaderColumnImagesEvent += new MailsList.GetHeaderColumImagesDelegate(m_objMailsList_GetHeaderColumnImagesEvent);
        m_objMailsList.GetTagColumnNameEvent += new MailsList.GetTagColumnNameDelegate(m_objMailsList_GetTagColumnNameEvent);
        m_objMailsList.GetSelectColumnNameEvent += new MailsList.GetSelectColumnNameDelegate(m_objMailsList_GetSelectColumnNameEvent);
        m_objMailsList.ViewSwitchedEvent += new MailsList.ViewSwitchedDelegate(m_objMailsList_ViewSwitchedEvent);
        m_objMailsList.GetHeaderCheckBoxDetails += new MailsList.GetHeaderCheckBoxDetailsDelegate(m_objMailsList_GetHeaderCheckBoxDetails);
        m_objMailsList.GetSelectedTreeNodeEvent += new MailsList.GetSelectedTreeNodeDelegate(m_objMailsList_GetSelectedTreeNodeEvent);
        m_objMailsList.GetNumberOfRecordsToShowEvent += new MailsList.GetNumberOfRecordsToShowDeleagte(m_objMailsList_GetNumberOfRecordsToShowEvent);
        m_objMailsList.GetColumnNamesAndDisplayNamesEvent += new MailsList.GetColumnNamesAndDisplayNamesDelegate(m_objMailsList_GetColumnNamesAndDisplayNamesEvent);
        // The mail list raises its own header-checkbox events, and the handlers call straight back
        // into the mail list's CheckCKBox and UnCheckCKBox.
        m_objMailsList.HeaderCheckBoxCheckedEvent += new MailsList.HeaderCheckBoxCheckedDelegate(m_objMailsList_HeaderCheckBoxCheckedEvent);
        m_objMailsList.HeaderCheckBoxUncheckedEvent += new MailsList.HeaderCheckBoxUncheckedDelegate(m_objMailsList_HeaderCheckBoxUncheckedEvent);
        m_objMailsList.DecrementEvidenceTreeNodeCountEvent += new MailsList.DecrementEvidenceTreeNodeCountDelegate(m_objMailsList_DecrementEvidenceTreeNodeCountEvent);
        #endregion
    }

    /// <summary>
    /// Same relay as the attachment version, so the host cannot tell which grid sent the decrement.
    /// </summary>
    void m_objMailsList_DecrementEvidenceTreeNodeCountEvent(string ReaderID, MessageClass.EvidenceType p_EvidenceType)
    {
        if (DecrementEvidenceNodeCountEvent != null)
        {
            DecrementEvidenceNodeCountEvent(ReaderID, p_EvidenceType);
        }
    }

    /// <summary>
    /// Errors from the grid's uncheck call are logged and not rethrown to the grid that raised the
    /// event.
    /// </summary>
    void m_objMailsList_HeaderCheckBoxUncheckedEvent()
    {
        string methodName = "m_objMailsList_HeaderCheckBoxUncheckedEvent";
        try
        {
            m_objMailsList.UnCheckCKBox();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
        finally
        {
            methodName = null;
        }
    }

    void m_objMailsList_HeaderCheckBoxCheckedEvent()
    {
        string methodName = "m_objMailsList_HeaderCheckBoxCheckedEvent";
        try
        {
            m_objMailsList.CheckCKBox();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
        finally
        {
            methodName = null;
        }
    }

    /// <summary>
    /// Returns the host's map of column names to display names, or null when nothing is subscribed.
    /// </summary>
    Dictionary<string, string> m_objMailsList_GetColumnNamesAndDisplayNamesEvent()
    {
        if (GetColNamesAndDisNamesEvent != null)
        {
            return GetColNamesAndDisNamesEvent();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// -1 signals to the mail list that no host value is available.
    /// </summary>
    int m_objMailsList_GetNumberOfRecordsToShowEvent()
    {
        if (GetTotalNumberOfRecordsToShowInConversationViewEvent != null)
        {
            return GetTotalNumberOfRecordsToShowInConversationViewEvent();
        }
        return -1;
    }

    /// <summary>
    /// Answers with the host's evidence tree selection, from GetSelectedEvidenceTreeNodeEvent, not
    /// from GetSelectedTreeNodeEvent.
    /// </summary>
    TreeNode m_objMailsList_GetSelectedTreeNodeEvent()
    {
        if (GetSelectedEvidenceTreeNodeEvent != null)
            return GetSelectedEvidenceTreeNodeEvent();
        else
            return null;
    }

    /// <summary>
    /// Fixed settings for the conversation view: a two-state header checkbox bound to the
    /// SELECT_ALL column.
    /// </summary>
    ConversationView.HeaderCheckBoxDetails m_objMailsList_GetHeaderCheckBoxDetails()
    {
        return new ConversationView.HeaderCheckBoxDetails
        {
            AddHeaderCheckBox = true,
            AllowTriState = false,
            CheckBoxColName = Mail_DataStore.MailsDTCols.SELECT_ALL
        };
    }

    /// <summary>
    /// Switching to any view other than NormalView does nothing here. Switching back reloads
    /// through the host and then reapplies the grid's post-binding setup.
    /// </summary>
    void m_objMailsList_ViewSwitchedEvent(MailsList.View p_View)
    {
        if (p_View == MailsList.View.NormalView)
        {
            //Reload the grid if the new view is a default view.
            if (GetSelectedTreeNodeEvent != null && RefreshEvidencesEvent != null)
            {
                RefreshEvidencesEvent();
                m_objMailsList.OnDataBindingComplete();
            }
        }

    }
    /// <summary>
    /// Returns the host's select-column name, or null when nothing is subscribed.
    /// </summary>
    string m_objMailsList_GetSelectColumnNameEvent()
    {
        if (GetSelectColumnNameEvent != null)
            return GetSelectColumnNameEvent();
        else
            return null;
    }
    /// <summary>
    /// This function gets you images for class objects, it is used by preview classes such as message, gmail, attachment lists, calender etc.. 
    /// </summary>
    /// <param name="objImageRequired">An enum which identifies the required image e.g. for a message we can reply, reply to all, forward etc..</param>
    /// <returns></returns>
    private Image f_objMenuClass_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
    {
        // Gets the image from the business logic directly instead of raising GetImageEvent.
        // Returns null when the business logic is absent.
        Image objImage = null;
        if (m_objBusinessLogic != null)
        {
            objImage = m_objBusinessLogic.f_objMenuClass_GetImageEvent(objImageRequired);
        }
        return objImage;
    }
    private void f_deleteMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        string methodName = "f_deleteMenuItem_DropDownItemClicked";
        int delCount = 0;
        try
        {
            // The clicked item is identified by comparing its text with the menu constants, so
            // renamed or localized menu text would match neither branch.
            if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteCurrentItem)
            {

                // Answering No cancels without touching any evidence.
                if (System.Windows.Forms.DialogResult.No == SysUtil.ShowAlert(
                    MessageClass.str_CompanyName, MessageClass.str_ProductName,
                    MessageClass.constants.UTIL_MSG_DELETE_CURRENT_ITEM,
                    Choice.YesNo, IconType.QuestionMark))
                {
                    return;
                }
                delCount = delCurrContactEvidence();
            }
            else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteSelectedItems)
            {
                if (delCount == 0)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_EMPTY_EVIDENCE_LIST, Choice.OK, IconType.Error);
                }
            }
        }
        catch (Exception objEx)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, objEx);
        }
    }
    private void f_exportMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {

        string strSelExportType = string.Empty;
        string exportFileExtension = string.Empty;
        ExportArguments objExportArg = null;
        ExportOptions objExportOptions = null;
        DataRow drow = null;
        ContactID colContactIDs = null;

        try
        {       
            // The static flag blocks a second export anywhere in the application. It is reset on
            // cancel, on a missing writer DLL, on an exception, or in m_objExpPrg_eStopExport.
            if (MessageClass.ExportFlag) return;//If already somewhere else the export flag is set to true, do not go forward with this export process, simply return.

             // "Export selected" on the contacts tab skips the options dialog and goes through the
             // host's checked-items export event.
             if (MailExaminer.Classes.MessageClass.constants.ContextMenuClassConstants.exportSelectedItems == e.ClickedItem.Text
            && this.m_selectedPreviewListText == MailExaminer.Classes.MessageClass.constants.EvidenceListConstants.ContactsTabName)
            {
                this.m_objMailsList_e_ExportCheckedItems();
            }
            else
            {

                MessageClass.ExportFlag = true;//No other export can be carried out untill this export fails, finishes or terminates.
                // The export report table is cleared and its columns are ensured before the
                // dialog, so this export's report starts empty.
                m_objBusinessLogic.ClearRowsOfExportReportDT();
                m_objBusinessLogic.AddColumnsToExportReportDataTable();
                objExportOptions = new ExportOptions(m_objBusinessLogic, this.m_objCommonFont,false);
                // Modal. Canceled reports whether the user dismissed the dialog, in which case the
                // flag is released and nothing else runs.
                objExportOptions.ShowDialog();
                if (objExportOptions.Canceled == true)
                {
                    MessageClass.ExportFlag = false;
                    return;//User has selected Cancel, do not continue and return.
                }

                strSelExportType = objExportOptions.m_strSelectedExportType;
                // The chosen type is also stored globally in str_SelectedDestFileType. The writer
                // lookup below reads it from there.
                MessageClass.str_SelectedDestFileType = strSelExportType;
                exportFileExtension = m_objBusinessLogic.GetSelectedExportTypeExtension(strSelExportType);
                string strDllName;
                bool bIsCategory;
                string strCategoryName = null;
                // Reads the writer DLL name and category for the chosen type from the writer XML
                // file.
                string destDllName = m_objBusinessLogic.GetDllNameAndCategoryForWriterFromXmlFile(MessageClass.str_SelectedDestFileType, out strDllName, out strCategoryName, out bIsCategory);//Get the writer DLL name from XML file.
                string strDLLFilePath = null;
                // The error branch runs only when all three hold: the option is Message, the type
                // contains "CSV", and the DLL name is empty. For example, Message with "CSV" and a
                // DLL name found still creates the writer path.
                if (objExportOptions.m_ExportOptionSelected != ExportOptions.ExportOption.Message || !objExportOptions.m_strSelectedExportType.ToUpper().Contains("CSV") || !string.IsNullOrEmpty(destDllName))
                {
                    // Appends the extension when it is missing, so "Writer" becomes "Writer.dll",
                    // while "Writer.DLL" is left alone because the check is case-insensitive.
                    if (!destDllName.ToLower().EndsWith(".dll"))
                        destDllName += ".dll";
                    strDLLFilePath = MessageClass.str_DynamicDllsPath + "\\" + destDllName;//Get the complete dll path for the writer.
                    CreateWriterParams objWriterParam = new CreateWriterParams();
                    // When the options ask for a new top folder, it is created under the chosen
                    // destination and replaces m_strDestPath. The later ExportArguments therefore
                    // point into it too.
                    if (objExportOptions.CreatePrinoVexFolder)
                    {
                        objWriterParam.p_strPath = this.m_objBusinessLogic.CreatePrinovexTopFolder(objExportOptions.m_strDestPath);
                        objExportOptions.m_strDestPath = objWriterParam.p_strPath;
                    }
                    else
                        objWriterParam.p_strPath = objExportOptions.m_strDestPath;
                    // && binds tighter than ||, so this reads (Message and not CSV) or type is not
                    // "EML". "EML" with the Message option creates a writer, and "EML" with any
                    // other option skips it.
                    if (objExportOptions.m_ExportOptionSelected == ExportOptions.ExportOption.Message && !objExportOptions.m_strSelectedExportType.ToUpper().Contains("CSV") || strSelExportType != "EML")
                    {
                        object[] objParam = new object[1];
                        // For PST the path gains the PST file name, the writer subtype is Outlook,
                        // and a license file beside the executing assembly is passed. Trailing
                        // backslashes are trimmed last.
                        if (objExportOptions.m_strSelectedExportType == "PST")
                        {
                            objWriterParam.p_strPath = System.IO.Path.Combine(objWriterParam.p_strPath, MessageClass.FileName_PST);
                            objWriterParam.objWriterSubTypes = WriterSubTypes.Outlook;
                            objWriterParam.Lic_FilePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + MessageClass.LicenseFile_Aspose;
                            objWriterParam.p_strPath = objWriterParam.p_strPath.TrimEnd('\\');
                        }
                        objParam[0] = objWriterParam;
                        // The writer is created by the business logic from the DLL path, the
                        // writer XML, the category and the current case ID. The single parameter
                        // object carries the path settings.
                        m_objBusinessLogic.CreateInstance(objExportOptions.m_strSelectedExportType, strDLLFilePath, MessageClass.str_WriterXmlFilePath, strCategoryName, MessageClass.i_CurrentCaseID, objParam, string.Empty);//Create desired writer instance.
                    }
                  
                }
                else
                {
                    // No writer DLL can be found for a Message export to CSV, so the user sees an
                    // error and the flag is released before returning.
                    m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_DropDownItemClicked", "Unable to retrieve dllName");
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_ERROR_OPENING_FILE,
                        Choice.OK, IconType.Error);
                    MessageClass.ExportFlag = false;
                    return;
                }

                exportType exportItemType = exportType.contact;
                // m_dicExpSingleMail is keyed by folder ID string and is emptied first, so no
                // items from an earlier export remain in it.
                m_objBusinessLogic.m_dicExpSingleMail.Clear();
                ExportValue value = null;

                objExportArg = new ExportArguments();
                objExportArg.ExportType = objExportOptions.m_strSelectedExportType;
                objExportArg.Destination = objExportOptions.m_strDestPath;
                objExportArg.Extension = exportFileExtension;
                objExportArg.MergeExportedFiles = objExportOptions.MergeExportedFiles;
                objExportArg.NamingConvention = objExportOptions.m_strNamingConvention;
                objExportArg.MaintainFolderHierarchy = objExportOptions.MaintainFolderHirarchy;
                objExportArg.CreatePrinoVexFolder = objExportOptions.CreatePrinoVexFolder;
                objExportArg.TempStoragePath = MessageClass.str_AppDestinationPath;
                objExportArg.exportItemType = exportItemType;
                objExportArg.PdfPageDetails = objExportOptions.PDFPageInfo;
                objExportArg.ExportType = (string)objExportOptions.m_strSelectedExportType;
                // A CSV type, or an option other than Message, writes to a single new file named
                // by GetNewFileName from the destination plus CsvFileName. For CSV, ExportType is
                // nulled. Otherwise the type and destination stay as chosen.
                if (objExportArg.ExportOption != null && objExportArg.ExportOption != "Message" || objExportArg.ExportType.ToUpper().Contains("CSV"))
                {
                    objExportArg.Destination = objExportOptions.m_strDestPath + "\\" + this.m_objBusinessLogic.GetNewFileName(objExportOptions.m_strDestPath + "\\" + MessageClass.CsvFileName);
                    if (objExportArg.ExportType.ToUpper().Contains("CSV"))
                    {
                        objExportArg.ExportType = null;
                    }
                }
                else
                {
                    objExportArg.ExportType = objExportOptions.m_strSelectedExportType;
                    objExportArg.Destination = objExportOptions.m_strDestPath;
                }

                // When the CSV branch above has set ExportType to null, the export is treated as a
                // non-print export.
                if (objExportArg.ExportType != null && objExportArg.ExportType.ToUpper().Contains("Print".ToUpper()))
                {
                    this.m_objBusinessLogic.m_objExpPrg = new ExportProgress(MailExaminer.Classes.MessageClass.LocaleManager, this.m_objCommonFont, m_objBusinessLogic, MailExaminer.Classes.MessageClass.LocaleManager.GetString("PRINTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MailExaminer.Classes.MessageClass.LocaleManager.GetString("PRINTPROGRESS_LABEL_EXPORTLABEL", MessageClass.str_SelectedLanguage));
                    this.m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.PRINT_STOP_EXPORT_MESSAGE;
                }
                else
                {
                    this.m_objBusinessLogic.m_objExpPrg = new ExportProgress(MailExaminer.Classes.MessageClass.LocaleManager, this.m_objCommonFont, m_objBusinessLogic, MailExaminer.Classes.MessageClass.LocaleManager.GetString("EXPORTPROGRESS_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage), MailExaminer.Classes.MessageClass.LocaleManager.GetString("EXPORTPROGRESS_LABEL_EXPORT_COUNT", MessageClass.str_SelectedLanguage));
                    this.m_objBusinessLogic.m_objExpPrg.StopMessage = MessageClass.constants.EXPORT_STOP_EXPORT_MESSAGE;
                }
                if (exportItemType == exportType.contact)
                {
                    objExportArg.ExportItem = "contact";
                    colContactIDs = (ContactID)drow["ContactID"];
                    // Groups IDs by folder. The first ID from a folder creates an ExportValue with
                    // the folder, case ID and a new list, and later IDs from the same folder are
                    // appended to that list.
                    if (m_objBusinessLogic.m_dicExpSingleMail.ContainsKey(colContactIDs.m_objFolderID.m_strFolderID))
                    {
                        value = (ExportValue)m_objBusinessLogic.m_dicExpSingleMail[colContactIDs.m_objFolderID.m_strFolderID];
                        value.MailIdList.Add(colContactIDs);
                    }
                    else
                    {
                        value = new ExportValue();
                        value.FolderID = colContactIDs.m_objFolderID;
                        value.CaseId = MessageClass.i_CurrentCaseID;
                        value.MailIdList = new System.Collections.ArrayList();
                        value.ExportType = exportType.contact;
                        value.MailIdList.Add(colContactIDs);
                        m_objBusinessLogic.m_dicExpSingleMail.Add(colContactIDs.m_objFolderID.m_strFolderID, value);
                    }
                }
                // The export starts before the progress dialog opens. ShowDialog then blocks this
                // handler until the dialog closes.
                m_objBusinessLogic.ExportSinglegenericItem(objExportArg);
                m_objBusinessLogic.m_objExpPrg.label_Destination.Text = "Destination : " + objExportArg.Destination;
                // Removing before adding keeps exactly one stop handler attached, even if the same
                // progress object gets here twice.
                m_objBusinessLogic.m_objExpPrg.eStopExport -= new ExportProgress.StopExport(m_objExpPrg_eStopExport);
                m_objBusinessLogic.m_objExpPrg.eStopExport += new ExportProgress.StopExport(m_objExpPrg_eStopExport);
                m_objBusinessLogic.m_objExpPrg.ShowDialog();
            }
        }
        catch (Exception Ex)
        {
            // Releases the global guard so a later export can start after a failure.
            MessageClass.ExportFlag = false;
            m_objLogFile.LogError(CLASS_NAME, "f_exportMenuItem_DropDownItemClicked", Ex);
        }
        finally
        {
            strSelExportType = null;
            exportFileExtension = null;
            objExportArg = null;
            objExportOptions = null;
            drow = null;
            colContactIDs = null;
        }
    }
    /// <summary>
    /// Order matters: the business logic stops first, then the dialog is marked as manually
    /// stopped, closed and disposed. Only after that is the global export flag released.
    /// </summary>
    private void m_objExpPrg_eStopExport()
    {
        try
        {
            m_objBusinessLogic.StopExport();
            if (m_objBusinessLogic.m_objExpPrg != null)
            {
                m_objBusinessLogic.m_objExpPrg.ManuallyStopped = true;
                m_objBusinessLogic.m_objExpPrg.Close();
                m_objBusinessLogic.m_objExpPrg.Dispose();
            }
            MessageClass.ExportFlag = false;
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, "m_objExpPrg_eStopExport", Ex);
        }
    }

    /// <summary>
    /// Host handler failures are logged here and not passed back into the attachment grid.
    /// </summary>
    void m_objAttachmentList_eDisableToolStripButtons(bool p_bIsEnable)
    {
        string methodName = "m_objAttachmentList_eDisableToolStripButtons";
        try
        {
            if (eDisableToolStripButtons != null)
            {
                eDisableToolStripButtons(p_bIsEnable);
            }

        }

        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
    }

    void m_objMailsList_eDisableToolStripButtons(bool p_bIsEnable)
    {
        string methodName = "m_objMailsList_eDisableToolStripButtons";
        try
        {
            if (eDisableToolStripButtons != null)
            {
                eDisableToolStripButtons(p_bIsEnable);
            }

        }

        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
    }

    void m_objAttachmentList_eDisableEvidenceTreeView(TreeView p_objTreeVIew, bool p_bIsEnable)
    {
        string methodName = "m_objAttachmentList_eDisableEvidenceTreeView";
        try
        {
            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(p_objTreeVIew, p_bIsEnable);
            }

        }

        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
    }


    /// <summary>
    /// Forwards the grid's tree view argument unchanged. This control's own loaders pass null
    /// instead.
    /// </summary>
    void m_objMailsList_eDisableEvidenceTreeView(TreeView p_objTreeVIew,bool p_bIsEnable)
    {
        string methodName = "m_objMailsList_eDisableEvidenceTreeView";
        try
        {
            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(p_objTreeVIew,p_bIsEnable);
            }

        }

        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
    }
    /// <summary>
    /// Tells the host that add-to-evidence may be enabled, if it has subscribed.
    /// </summary>
    void m_objAttachmentList_EnableAddToEvidenceListEvent()
    {
        if (eEnableAddToEvidence != null)
        {
            eEnableAddToEvidence();
        }
    }

    void m_objMailsList_EnableAddToEvidenceListEvent()
    {
        if (eEnableAddToEvidence != null)
        {
            eEnableAddToEvidence();
        }
    }
    /// <summary>
    /// Both grids use this one relay, so failures from either are logged under the
    /// "m_objMailsList_GetImageEvent" label.
    /// </summary>
    Image RaiseEventFor_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
    {
        Image objImage = null;
        try
        {
            if (GetImageEvent != null)
            {
                objImage = GetImageEvent(objImageRequired);
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_GetImageEvent", e);
        }
        return objImage;
    }
    #endregion
    #region "methods"

    #region Functions for MessageList

    /// <summary>
    /// Empties both grids' rows and data and forgets the selected tab text. The grid currently
    /// shown stays in place, and the static tab name is unchanged.
    /// </summary>
    internal void ClearData()
    {
        try
        {
            m_objMailsList.ClearGridViewRows();
            m_objMailsList.ClearAllControlsData();
            m_objAttachmentList.ClearGridViewRows();
            m_objAttachmentList.ClearAllControlsData();
            m_selectedPreviewListText = string.Empty;
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "ClearData", e);
        }
    }
    /// <summary>
    /// Invoked without a null check, so the exception that follows when no host handler exists is
    /// only logged.
    /// </summary>
    void m_objMailsList_e_ExportCheckedItems()
    {
        string methodName = "m_objMailsList_e_ExportCheckedItems";
        try
        {
            e_ExportCheckedItems();
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, Ex);
        }
    }

    /// <summary>
    /// Hands the attachment grid's chosen sub-menu item to the host unchanged.
    /// </summary>
    void m_objAttachmentList_e_ExportCheckedItems(object SubMenuSelected)
    {
        string methodName = "m_objMailsList_e_ExportCheckedItems";
        try
        {
            e_ExportAttachmentCheckedItems(SubMenuSelected);
            
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, Ex);
        }
    }

    /// <summary>
    /// Lets outside callers check the mail grid's checkboxes, with errors logged rather than
    /// thrown.
    /// </summary>
    internal void CheckCkBox()
    {
        try
        {
            m_objMailsList.CheckCKBox();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "CheckCkBox", e);
        }
    }

    /// <summary>
    /// Lets outside callers uncheck the mail grid's checkboxes, with errors logged rather than
    /// thrown.
    /// </summary>
    internal void UncheckCkBox()
    {
        try
        {
            m_objMailsList.UnCheckCKBox();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "UncheckCkBox", e);
        }
    }

    void m_objMailsList_RemoveEvidenceEvent(string completeMailID, MailExaminer.Classes.MessageClass.EvidenceType EvedType)
    {
        DataRow[] drs = null;
        try
        {
            string readeridMd5 = string.Empty;
            if (drs != null && drs.Length > 0)
            {
                readeridMd5 = Convert.ToString(drs[0][Mail_DataStore.MailsDTCols.READER_MD5]);
                drs[0].Delete();
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_RemoveEvidenceEvent", e);
        }
    }

    /// <summary>
    /// False when no host handler exists or when it throws, so a missing host makes the grid act as
    /// if it is not in the evidence view.
    /// </summary>
    bool m_objMailsList_IsEvidenceViewEvent()
    {
        bool val = false;
        try
        {
            if (IsEvidenceViewEvent != null)
                val = IsEvidenceViewEvent();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "m_objMailsList_IsEvidenceViewEvent", e);
        }
        return val;
    }


    /// <summary>
    /// Runs when the control first loads. It repeats localization, applies the shared font to the
    /// currently hosted controls, and docks both grids to fill whichever one is added later.
    /// </summary>
    void EvidenceList_Load(object sender, EventArgs e)
    {
        try
        {
            this.initLocalizationStrings();
            m_objBusinessLogic.SetFont(m_objCommonFont,Controls);
            m_objMailsList.Dock = System.Windows.Forms.DockStyle.Fill;
            m_objMailsList.initLocalizationStrings();
            m_objAttachmentList.Dock = System.Windows.Forms.DockStyle.Fill;
            m_objAttachmentList.initLocalizationStrings();
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, "EvidenceList_Load", Ex);
        }
    }

    /// <summary>
    /// The null checks cover a constructor that failed before the grids were created, because the
    /// constructor itself calls this method.
    /// </summary>
    public void initLocalizationStrings()
    {
        try
        {
            if (m_objAttachmentList != null)
            {
                m_objAttachmentList.initLocalizationStrings();
            }
            if (m_objMailsList != null)
            {
                m_objMailsList.initLocalizationStrings();
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "initLocalizationStrings", e);
        }
    }

    /// <summary>
    /// Both grids refresh for the reviewed file, mails first. An exception from the mail grid skips
    /// the attachment grid.
    /// </summary>
    internal void UpdateGridsWithReviewedFile()
    {
        try
        {
            m_objMailsList.UpdateGridWithReviewedFile();
            m_objAttachmentList.UpdateGridWithReviewedFile();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "UpdateGridsWithReviewedFile", e);
        }
    }

    #endregion functions for MessageList
    /// <summary>
    /// Values other than Mails, Attachment and Default match no case and leave the display as it
    /// is.
    /// </summary>
    internal void selectTabPage(MailExaminer.Classes.MessageClass.EvidenceTab p_tab)
    {
        try
        {
            switch (p_tab)
            {
                case MessageClass.EvidenceTab.Mails:
                    selectPreviewControl(m_objMailsList);
                    break;
                case MessageClass.EvidenceTab.Attachment:
                    selectPreviewControl(m_objAttachmentList);
                    break;
                case MessageClass.EvidenceTab.Default:
                    selectPreviewControl(null);
                    break;
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "selectTabPage", e);
        }
    }

    internal void ClearControls()
    {
        try
        {
            selectPreviewControl(null);
        }
        catch (Exception wex)
        {
            m_objLogFile.LogError(CLASS_NAME, "ClearControls", wex);
        }
    }

    /// <summary>
    /// Callable from any thread: off the UI thread it re-enters itself through a blocking Invoke.
    /// Controls.Clear detaches the current grid without disposing it, so the grid can be shown
    /// again later.
    /// </summary>
    private void selectPreviewControl(Control p_previewControl)
    {
        try
        {
            if (this.InvokeRequired == true)
            {
                this.Invoke(new selectPreviewControlDelegate(selectPreviewControl), p_previewControl);
            }
            else
            {
                this.Controls.Clear();
                if (p_previewControl != null)
                {
                    this.BackgroundImage = null;
                    this.Controls.Add(p_previewControl);
                    // The exact type is compared, so a subclass of these grids matches no branch.
                    // It would be shown while the tab name keeps its previous value.
                    if (p_previewControl.GetType() == typeof(MailsList))
                    {
                        MessageClass.str_SelEvidenceTabPgName = MessageClass.constants.EvidenceListConstants.MailTabName;
                    }
                    else if (p_previewControl.GetType() == typeof(AttachmentsList))
                    {
                        MessageClass.str_SelEvidenceTabPgName = MessageClass.constants.EvidenceListConstants.AttachmentTabName;
                    }
                    else if (p_previewControl.GetType() == typeof(ContactList))
                    {
                        MessageClass.str_SelEvidenceTabPgName = MessageClass.constants.EvidenceListConstants.ContactsTabName;
                    }
                    // The static tab name and this field hold the same value, so the export menu
                    // and other readers agree on which tab is shown.
                    this.m_selectedPreviewListText = MessageClass.str_SelEvidenceTabPgName;
                }
                else
                {
                    // With no grid shown, the stretched "no preview" image returns and both tab
                    // names become empty.
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                    this.BackgroundImage = MailExaminer.Properties.Resources.no_preview_available;
                    this.m_selectedPreviewListText = string.Empty;
                    MessageClass.str_SelEvidenceTabPgName = string.Empty;
                }
            }
        }
        catch (Exception wex)
        {
            m_objLogFile.LogError(CLASS_NAME, "selectPreviewControl", wex);
        }
    }

    /// <summary>
    /// Disables the host's evidence tree with a null tree view.
    /// WorkerAddContactEvidence_RunWorkerCompleted re-enables it.
    /// </summary>
    private void disableEvidenceTreeView()
    {
        if (eDisableEvidenceTreeView != null)
        {
            eDisableEvidenceTreeView(null, false);
        }
    }

    /// <summary>
    /// Runs on a background-worker thread. Exceptions are caught here, so the completion handler
    /// always sees a normal finish.
    /// </summary>
    void WorkerAddSpecificReaderEvidence_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            MessageClass.ReaderContactEvidenceArgument p_arg = null;
            p_arg = (MessageClass.ReaderContactEvidenceArgument)e.Argument;
            DataTable dtblTempEvidence = p_arg.DataTableEvidence;
            string colName = "UniqueContactID";
            DataView defaultView = dtblTempEvidence.DefaultView;
            // Keeps rows whose UniqueContactID starts with the reader ID. Quotes are doubled, so
            // "ab'c" gives "like 'ab''c%'". A null ID gives "like '%'", which matches every
            // non-null ID. The filter is set on the table's shared DefaultView and stays set.
            defaultView.RowFilter = colName + " like '" + (p_arg.ReaderID ?? string.Empty).Replace("'", "''") + @"%'";
            // ToTable copies only the filtered rows into a new table, so the later processing
            // works on that copy.
            DataTable newEvidences = defaultView.ToTable();
            addEvidenceTableToListView(newEvidences);
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, "WorkerAddSpecificReaderEvidence_DoWork", Ex);
        }
    }

    /// <summary>
    /// Re-enables the host's evidence tree once the worker ends, success or failure.
    /// </summary>
    void WorkerAddContactEvidence_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        try
        {
            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(null, true);
            }
        }
        catch (Exception Ex)
        {
            m_objLogFile.LogError(CLASS_NAME, "WorkerAddContactEvidence_RunWorkerCompleted", Ex);
        }
    }

    private void addEvidenceTableToListView(DataTable p_dtblContacts)
    {
        try
        {
            lock (m_LockDt)
            {
                DataRow dRow;
                string colName;
                DataRow[] tmpr;
                for (int i = 0; i < p_dtblContacts.Rows.Count; i++)
                {
                    dRow = p_dtblContacts.Rows[i];
                    colName = "UniqueContactID";
                    string uniqueConID = (string)dRow[colName];
                    tmpr = null;
                    int count = tmpr.Length;
                }
            }

        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "addEvidenceTableToListView", e);
        }
    }

    /// <summary>
    /// Loads the contact evidences for the specified readerID
    /// </summary>
    /// <param name="p_dtblContacts"></param>
    /// <param name="ReaderID"></param>
    internal void LoadReaderContactEvidences(DataTable p_dtblContacts, string ReaderID)
    {
        // Each call creates and wires a new worker. The tree view is disabled before the work
        // starts and re-enabled in the completion handler. The table and reader ID travel together
        // as one ReaderContactEvidenceArgument.
        MessageClass.ReaderContactEvidenceArgument p_param = null;
        try
        {
            WorkerAddContactEvidence = new BackgroundWorker();
            WorkerAddContactEvidence.DoWork += new DoWorkEventHandler(WorkerAddSpecificReaderEvidence_DoWork);
            WorkerAddContactEvidence.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerAddContactEvidence_RunWorkerCompleted);
            disableEvidenceTreeView();
            p_param = new MessageClass.ReaderContactEvidenceArgument(p_dtblContacts, ReaderID);
            WorkerAddContactEvidence.RunWorkerAsync(p_param);

        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "LoadReaderContactEvidences", e);
        }
    }

    internal int delCurrContactEvidence()
    {
        int delCount = 0;
        try
        {
            DataRow p_objSelectedRow = null;
            if (p_objSelectedRow != null && p_objSelectedRow.ItemArray.Length > 0)
            {
                string colName = "UniqueContactID";
                String uniqueID = (string)p_objSelectedRow[colName];
                if (delCount > 0)
                {
                    string readerMD5 = getRIDFrmUID(uniqueID);
                }
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "delCurrContactEvidence", e);
        }
        return delCount;
    }

    /// <summary>
    /// Returns the text before the first underscore, so "abc_12_3" gives "abc". An empty ID, or one
    /// without an underscore, gives an empty string.
    /// </summary>
    private string getRIDFrmUID(string UniqueID)
    {
        string ret = string.Empty;
        try
        {
            char delimiter = '_';
            if (!string.IsNullOrEmpty(UniqueID) && -1 != UniqueID.IndexOf(delimiter))
                ret = UniqueID.Split(delimiter)[0];
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "getRIDFrmUID", e);
        }
        return ret;
    }

    /// <summary>
    /// V16-OpenSaved Evidences
    /// Loads the evidences of the given ReaderMd5 into the selected tab.
    /// </summary>
    /// <param name="p_ReaderMd5"></param>
    /// <param name="SelectedEvidenceType"></param>
    internal void LoadTabsWithEvidenceList(string p_ReaderMd5,MessageClass.EvidenceTab SelectedEvidenceType)
    {
        // Evidence types are distinct, so at most one loader runs. Default, or any other tab,
        // loads nothing.
        try
        {
            if (SelectedEvidenceType == MessageClass.EvidenceTab.Mails)
            {

                this.AddMailEvidence_DataGridVIew(p_ReaderMd5);
            }
            if (SelectedEvidenceType == MessageClass.EvidenceTab.Attachment)
            {
                this.AddAttachEvidence_DataGridVIew(p_ReaderMd5);
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "LoadTabsWithEvidenceList", e);

        }

    }

    /// <summary>
    /// v16-OpenSaved Evidences
    /// </summary>
    /// <param name="p_EvidenceType"></param>
    /// <returns></returns>
    internal int GetTotalRowsCount(MessageClass.EvidenceType p_EvidenceType)
    {
        // Returns 0 for any other evidence type, for a missing grid, or after an exception.
        try
        {
            if (p_EvidenceType == MessageClass.EvidenceType.Mails)
            {
                if (ObjMailList != null)
                {
                    return ObjMailList.GetTotalRowsCount();
                }
            }
            else if (p_EvidenceType == MessageClass.EvidenceType.Attachment)
            {
                if (ObjAttachList != null)
                {
                    return ObjAttachList.GetTotalRowsCount();
                }
            }
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "GetTotalRowsCount", e);
        }
        return 0;
    }

    /// <summary>
    /// Add attachmentevidences in datagrid view.
    /// </summary>
    /// <param name="p_ReaderMd5"></param>
    private void AddAttachEvidence_DataGridVIew(string p_ReaderMd5)
    {
        // Order: disable the tree and show loading, lock the header checkbox, clear rows, fetch,
        // bind, click the first row, then apply binding, checkbox and strike-out setup. The
        // finally block always undoes the three locks, even after a failure.
        string methodName = "AddAttachEvidence_DataGridVIew";
        try
        {
            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(null, false);
            }
            if (ShowLoadingEvent != null)
            {
                ShowLoadingEvent();
            }
            //For disabling the checkbox column in datagrid view
            m_objAttachmentList.DisableHeaderCheckBox();
            m_objAttachmentList.ClearDataGridViewRows();
            DataTable p_dtbl = null;
            // The marker is compared case-insensitively. A null p_ReaderMd5 throws here, which is
            // logged before the finally block restores the UI.
            if (p_ReaderMd5.ToUpper() == MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath.ToUpper())
            {
                // The attachment fetch takes its arguments in the order (md5, open files, bool):
                // all files as ("", OpenFilesInTreeView, false), one file as (md5, null, true).
                // This is the reverse of the mail fetch.
                p_dtbl = m_objBusinessLogic.GetBookmarkAttachOfGivenFile(string.Empty, m_objBusinessLogic.OpenFilesInTreeView, false);
            }
            else
            {
                p_dtbl = m_objBusinessLogic.GetBookmarkAttachOfGivenFile(p_ReaderMd5, null, true);
            }
            m_objAttachmentList.BindDataTableToDataGridView(p_dtbl);
            m_objAttachmentList.CallDataGridViewCellClickFor1stRow();
            m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
            m_objAttachmentList.CheckUncheckOnlyTopCkBox();
            m_objAttachmentList.StrikeOutUnImportantRows();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);
        }
        finally
        {
            m_objAttachmentList.EnableHeaderCheckBox();

            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(null, true);
            }
            if (HideLoadingEvent != null)
            {
                HideLoadingEvent();
            }
        }
    }

    /// <summary>
    /// Update row in datagrid view as privilege flag
    /// </summary>
    /// <param name="p_strCompMailId"></param>
    /// <param name="IsPrivilege"></param>
    internal bool UpdateEvidenceGridView_Privilege(string p_strCompMailId, bool IsPrivilege)
    {

        string methodName = "UpdateEvidenceGridView_Privilege";
        bool isPrivilegeUpdated = false;
        DataRow[] datarowCollection = null;
        try
        {
            // The conversation view is updated by cell through the mail ID. The plain grid is
            // updated in its cached source table instead.
            if (this.m_objMailsList.IsConversationViewAdded())
            {
                //v49-Privilege Update for Conversation View
                if (IsPrivilege)
                {
                    this.m_objMailsList.SetConversationCellValue(p_strCompMailId, Mail_DataStore.MailsDTCols.PRIVILEGE, MessageClass.PrilivegeImageBytes);                                    
                }
                else
                {                    
                    this.m_objMailsList.SetConversationCellValue(p_strCompMailId, Mail_DataStore.MailsDTCols.PRIVILEGE, null);
                }
            }
            else
            {
                // Single quotes in the ID are doubled, so "a'b" gives the filter
                // COMPLETE_MAIL_ID='a''b'. A null ID searches for an empty ID. Only the first
                // matching row is changed.
                datarowCollection = this.m_objMailsList.dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + (p_strCompMailId ?? string.Empty).Replace("'", "''") + "'");
                if (datarowCollection != null && datarowCollection.Length > 0)
                {
                    if (IsPrivilege)
                    {
                        datarowCollection[0][Mail_DataStore.MailsDTCols.PRIVILEGE] = MessageClass.PrilivegeImageBytes;
                    }
                    else
                    {
                        datarowCollection[0][Mail_DataStore.MailsDTCols.PRIVILEGE] = null;
                    }
                }
                // The grid is refreshed from its cache even when no row matched.
                this.m_objMailsList.dataGridView_MailItems.UpdateSysGridView();
            }


        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, e);

        }
        finally
        {
            methodName = null;
        }
        return isPrivilegeUpdated;
    }
    /// <summary>
    /// Add mail evidences in datagrid view.
    /// </summary>
    /// <param name="p_ReaderMd5"></param>
    private void AddMailEvidence_DataGridVIew(string p_ReaderMd5)
    {
        // Follows the same pattern as the attachment loader, but wraps the work in the
        // navigation-bar events and clears all mail-list data rather than just the rows. Its
        // finally block also unchecks the top checkbox.
        string methodName = "AddMailEvidence_DataGridVIew";
        try
        {
            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(null, false);
            }
            if (DisableNavigationBarAndShowLoadingEvent != null)
            {
                DisableNavigationBarAndShowLoadingEvent();
            }
            //For disabling the checkbox column in datagrid view
            this.m_objMailsList.DisableHeaderCheckBox();

            m_objMailsList.ClearAllControlsData();

            DataTable p_dtbl = null;
            // The all-files marker is compared case-insensitively. The mail fetch takes (open
            // files, "", false) for all files and (null, md5, true) for one file.
            if (p_ReaderMd5.ToUpper() == MessageClass.constants.EvidenceListConstants.AllNodeTagFilePath.ToUpper())
            {
                p_dtbl = m_objBusinessLogic.GetBookmarkMailsOfGivenFile(m_objBusinessLogic.OpenFilesInTreeView, string.Empty, false);
            }
            else
            {
                p_dtbl = m_objBusinessLogic.GetBookmarkMailsOfGivenFile(null, p_ReaderMd5, true);
            }
            // if the conversation view is not added then add the usual data gridview
            //  otherwise bind data into Conversation View

            if (!this.m_objMailsList.IsConversationViewAdded())
            {
                this.m_objMailsList.BindDataTableToDataGridView(p_dtbl);
                this.m_objMailsList.CallDataGridViewCellClickFor1stRow();
                this.m_objMailsList.OnDataBindingComplete();
            }
            else
            {
                this.AddMailEvidence_ConvView(p_dtbl);
            }
            this.m_objMailsList.CheckUncheckOnlyTopCkBox();
            this.m_objMailsList.StrikeOutUnImportantRows();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, methodName, "mails", e);
        }
        finally
        {
            this.m_objMailsList.EnableHeaderCheckBox();
            this.m_objMailsList.UnCheckTopCkBox();

            if (eDisableEvidenceTreeView != null)
            {
                eDisableEvidenceTreeView(null, true);
            }
            if (EnableNavigationBarAndHideLoadingDelegateEvent != null)
            {
                EnableNavigationBarAndHideLoadingDelegateEvent();
            }
        }
    }

    /// <summary>
    /// V16-OpenSavedEvidences
    /// </summary>
    /// <param name="p_EvidenceDT"></param>
    private void AddMailEvidence_ConvView(System.Data.DataTable p_EvidenceDT)
    {
        // The conversation header checkbox stays disabled while the rows load and is re-enabled in
        // finally. It is unchecked both before and after the load and the first-row click.
        try
        {
            //For disabling the checkbox column in conversation view
            m_objMailsList.EnableOrDisableHeaderCheckBoxOfConversationView(false);

            m_objMailsList.UnCheckHeaderCheckBoxOnlyOfConversationView();
            m_objMailsList.LoadDatatable_ConvView(p_EvidenceDT);
            m_objMailsList.CallTreeListViewRowClickOfrConversationView();
            m_objMailsList.UnCheckHeaderCheckBoxOnlyOfConversationView();
            this.m_objMailsList.CheckUncheckOnlyTopCkBox();
            this.m_objMailsList.StrikeOutUnImportantRows();
        }
        catch (Exception e)
        {
            m_objLogFile.LogError(CLASS_NAME, "AddMailEvidence_ConvView", "mails", e);
        }
        finally
        {
            m_objMailsList.EnableOrDisableHeaderCheckBoxOfConversationView(true);
        }
    }

    #endregion methods
 
    
}
}

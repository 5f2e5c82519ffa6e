/*
 * Runs the review-preparation screen in one of two modes, chosen by which constructor runs. In
 * send mode the user enters a title, a date range and a note, picks mails and adds reviewers. In
 * open mode, built from a SubjectVO, those inputs are locked and the screen shows reviewer
 * statuses, mail previews and per-reviewer conversations. Data comes from the host: the control
 * raises internal events such as GetReviewerDetailsEvent, GetReviewersStatusEvent and
 * eGetAllReviewCommentsForSubjIDAndRevierwerID, and the host pushes results back through
 * AddReviewer, AddReviewerStatus, AddMail and AddComment. Several of these events are raised on
 * BackgroundWorker threads, so the grid and control setters marshal to the UI thread with Invoke.
 * tabReviewers backs the reviewer grid and also resolves reviewer IDs to names, so it has to be
 * filled before statuses, importance rows or comments need those names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using Logger;
using SysFramework.Tools;
using PrinoVexReviewUtil;
using DevComponents.DotNetBar;
using SysFramework.Tools.SysPanel;
using SysFramework.Tools.SysDataGridView;
using DevComponents.DotNetBar.Controls;

namespace MailExaminer.UserControls
{
    public partial class PrepareSmartReview : UserControl
    {
        #region EventHandlers

        /// <summary>
        /// Raised by GetReviewerList whenever the reused reviewer-list dialog raises its own
        /// eGetReviewers. The host can answer by calling AddReviewerToList for each user, which
        /// forwards them into that dialog.
        /// </summary>
        internal delegate void GetReviewersHandler();
        internal event GetReviewersHandler eGetReviewers;

        /// <summary>
        /// Raised by conversationForm_AddCommentEvent with the current subject's ID added in front
        /// of the reviewer ID and text. Its bool result goes straight back to the conversation
        /// form, and that form gets false when no handler is attached.
        /// </summary>
        internal delegate bool AddTechnicianCommentForReviewerIDDeleagte(UInt64 SubjectID, UInt64 ReviewerID, string Comment);
        internal event AddTechnicianCommentForReviewerIDDeleagte eAddTechnicianCommentForReviewerID;

        internal delegate TORTEZA.SysMessagingItems.Mail GetMailHandler(string MailId);
        internal event GetMailHandler eGetMail;

        internal delegate void GetAllReviewCommentsHandler(UInt64 SubjectID);
        internal event GetAllReviewCommentsHandler eGetAllReviewComments;

        /// <summary>
        /// Raised from RaiseGetAllCommentForSubjectIDAndReviewerIDEvent inside a BackgroundWorker's
        /// DoWork, so handlers run on a pool thread. Refresh is false when a conversation is first
        /// opened and true when the open conversation form asks for a reload.
        /// </summary>
        internal delegate void GetAllReviewCommentsForSubjIDAndReviewerIDHandler(UInt64 SubjectID, UInt64 ReviewerID, bool Refresh);
        internal event GetAllReviewCommentsForSubjIDAndReviewerIDHandler eGetAllReviewCommentsForSubjIDAndRevierwerID;

        /// <summary>
        /// Turns an item ID into an item object. The preview path passes a MailID object and casts
        /// the result to a mail. The same handler also answers the preview form's own GetItemEvent
        /// through preview_GetItemEvent.
        /// </summary>
        internal delegate object GetItemHandler(object itemID);
        internal event GetItemHandler eGetItem;

        /// <summary>
        /// Only forwarded to the preview form's GetCommentsEvent by preview_GetCommentsEvent, which
        /// returns null when nothing is attached here.
        /// </summary>
        internal delegate string GetCommentsHandler();
        internal event GetCommentsHandler eGetComments;

        /// <summary>
        /// Raised on the subject-details worker thread by SetSubjectDetails, after tabReviewers is
        /// bound to the reviewer grid. A handler can fill the grid with AddReviewer, which
        /// refreshes the grid through Invoke.
        /// </summary>
        internal delegate void GetReviewerDetailsDelegate(UInt64 SubjectID);
        internal event GetReviewerDetailsDelegate GetReviewerDetailsEvent;

        /// <summary>
        /// Raised right after GetReviewerDetailsEvent on the same worker thread, once
        /// dtReviewersStatus is bound to the status grid. A handler can report each reviewer
        /// through AddReviewerStatus.
        /// </summary>
        internal delegate void GetReviewersStatusDelegate(UInt64 SubjectID);
        internal event GetReviewersStatusDelegate GetReviewersStatusEvent;

        /// <summary>
        /// Asked only by the preview form, through preview_GetMailImportanceDTEvent. The current
        /// subject's ID is paired with the previewed mail's ID, so this is never raised while
        /// mSubject is null.
        /// </summary>
        internal delegate DataTable GetMailImportanceDetailsDelegate(UInt64 SubjectID, Object p_MailID);
        internal event GetMailImportanceDetailsDelegate GetMailImportanceDetailsEvent;

        internal delegate void getAllMailsHandler(SubjectVO subject);
        internal event getAllMailsHandler eGetAllMails;

        /// <summary>
        /// AddComment uses this to get the author name for comments that were not written by a
        /// reviewer. A null result or a missing handler leaves the conversation's User unset.
        /// </summary>
        internal delegate UserVO GetTechnicianDetailsDeleagte();
        internal event GetTechnicianDetailsDeleagte eGetTechnicianDetailsEvent;

        /// <summary>
        /// These delegate types exist so methods can re-invoke themselves on the UI thread through
        /// Control.Invoke when they are called from a worker thread.
        /// </summary>
        private delegate void NoParamDelegate();
        private delegate void SubjectDetailsDelegate(SubjectVO p_SubjectVO);
        private delegate void UpdateSysGridViewDelegate(SysDataGridView sysDataGridViewReviewer);
        #endregion EventHandlers

        #region Constants & Structs
        /// <summary>
        /// Serves as the logger's source name and as the control's Name, which InitializeComponent
        /// assigns.
        /// </summary>
        private const string CLASS_NAME = "PrepareSmartReview";
        #endregion Constants & Structs

        #region Variables

        /* Constant Variables */
        private readonly string ViewConversations;

        #region ArrayLists & Collections
        #endregion ArrayLists & Collections

        #region Other Variables
        /// <summary>
        /// Every catch block in this class logs here and does not rethrow, so a failure shows only
        /// in this log and the UI just stays as it was.
        /// </summary>
        private ExceptionLogger m_objLogFile;
        /// <summary>
        /// Stays null until GetEmptyOpenReviewDT builds it. Each call to that method replaces it,
        /// and AddRowToOpenReviewDT always writes into the latest instance.
        /// </summary>
        private DataTable m_dtOpenReview;
        /// <summary>
        /// Created once per control instance and started by LoadSubjectDetails. BackgroundWorker
        /// throws InvalidOperationException if RunWorkerAsync is called again while a previous run
        /// is still busy.
        /// </summary>
        private BackgroundWorker m_bgSetSubjectDetailsWorker;
        /// <summary>
        /// Every comment passed to AddComment is appended here, whichever reviewer it belongs to.
        /// Nothing in this class removes entries.
        /// </summary>
        private List<SubjectReviewCommentVO> Comments;
        /// <summary>
        /// Created on the first View Conversations click and reused for every later click and
        /// reviewer. The worker completion handlers check it for null before touching it.
        /// </summary>
        private SmartReviewConversationForm conversationForm;
        #endregion Other Variables

        #region Other Variables (Holds value)
        /// <summary>
        /// Stays true until the comment box first gets focus. SetRichTextFont then clears it, so
        /// the placeholder text is wiped only once and typed text survives later focus changes.
        /// </summary>
        private bool IsClickedForFirstTime;
        /// <summary>
        /// One dialog instance per control. Each Add click reuses it, and worker_DoWork fills it.
        /// </summary>
        private SmartReviewReviewerListFrm reviewerList;
        /// <summary>
        /// Set only by the open-review constructor; it is null in send mode.
        /// preview_GetMailImportanceDTEvent checks for that null, while the conversation handlers
        /// read SubjectID directly.
        /// </summary>
        private SubjectVO mSubject;
        #endregion Other Variables (Holds value)

        #region Internal Variables
        /// <summary>
        /// Backs the reviewer grid. Its ReviewerID column is typed UInt64, and AddReviewers matches
        /// on the display-name column while GetReviewerDisplayNameFromReviewerID matches on the ID
        /// column.
        /// </summary>
        private DataTable tabReviewers;

        /// <summary>
        /// Holds one row per reviewer, and ReviewerID is stored as a string here. Only the
        /// open-review constructor creates it.
        /// </summary>
        private DataTable dtReviewersStatus;

        /// <summary>
        /// Holds reviewer name and vote image pairs. Only the open-review constructor creates it,
        /// so in send mode AddMailImportance logs an exception and GetMailImportanceDT returns
        /// null.
        /// </summary>
        private DataTable dtMailImportance;

        /// <summary>
        /// Fixed by the constructor and never changed later.
        /// expandablePanelReviewSummary_ExpandedChanged reads it to pick which control layout to
        /// re-apply.
        /// </summary>
        private SmartReviewMode SmartReviewMode;

        #endregion Internal Variables
        #endregion Variables

        #region Properties
        /// <summary>
        /// Read-only view of the mode set by the constructor.
        /// </summary>
        internal SmartReviewMode Mode
        {
            get
            {
                return SmartReviewMode;
            }
        }

        /// <summary>
        /// Null for a control built with the parameterless constructor.
        /// </summary>
        public SubjectVO Subject
        {
            get
            {
                return mSubject;
            }
        }
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Send-mode constructor. The logger, strings and collections are set up before
        /// InitializeComponent, and every later step touches designer controls, so those steps must
        /// stay after it. The status and importance tables are not created in this mode.
        /// </summary>
        public PrepareSmartReview()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);

            ViewConversations = "View Conversations";

            Comments = new List<SubjectReviewCommentVO>();
            IsClickedForFirstTime = true;

            reviewerList = new SmartReviewReviewerListFrm();

            SmartReviewMode = SmartReviewMode.SEND_REVIEW; // initially.

            // The controls must exist before InitializeReviewerDataTable adds grid columns and
            // before the string and visibility setters run.
            InitializeComponent();
            InitializeLocalStrings();
            InitializeReviewerDataTable();
            initBackgroundWorkerAndRegisterEvents();
            initializeControlsForSendReview();
        }

        /// <summary>
        /// Open-review constructor. It also builds the status and mail-importance tables, but it
        /// loads nothing: the host has to call LoadSubjectDetails to fetch the title, reviewers and
        /// statuses for the given subject.
        /// </summary>
        public PrepareSmartReview(SubjectVO Subject)
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);

            ViewConversations = "View Conversations";

            Comments = new List<SubjectReviewCommentVO>();
            IsClickedForFirstTime = true;

            reviewerList = new SmartReviewReviewerListFrm();

            SmartReviewMode = SmartReviewMode.OPEN_REVIEW;
            // Stored before the controls are built. LoadSubjectDetails later hands this value to
            // the worker as its argument.
            mSubject = Subject;

            InitializeComponent();
            InitializeLocalStrings();
            InitializeReviewerDataTable();
            InitializeReviewStatusDataTable();
            InitializeMailImportanceDT();
            initBackgroundWorkerAndRegisterEvents();
            InitialiseControlsForOpenReview();
        }
        #endregion Constructor

        #region InitialiseComponents
        /// <summary>
        /// Replaces the designer's fixed English texts with the strings from MessageClass. Each
        /// expandable panel gets both its Text and its TitleText, and the title bar shows
        /// TitleText.
        /// </summary>
        private void InitializeLocalStrings()
        {
            expandablePanelReviewSummary.Text = MessageClass.PrepareSmartReview_Form.EXPANDABLE_REVIEW_SUMMARY;
            sysLabelTitle.Text = MessageClass.PrepareSmartReview_Form.REVIEW_SUMMARY_TITLE_LABEL;
            sysLabelStart.Text = MessageClass.PrepareSmartReview_Form.REVIEW_SUMMARY_START_DATE_LABEL;
            sysLabelEnd.Text = MessageClass.PrepareSmartReview_Form.REVIEW_SUMMARY_END_DATE_LABEL;
            sysLabelReviewStatus.Text = MessageClass.PrepareSmartReview_Form.REVIEW_SUMMARY_STATUS_LABEL;
            expandablePanelMaiLists.Text = MessageClass.PrepareSmartReview_Form.EXPANDABLE_MAILS;
            expandablePanelReviewers.Text = MessageClass.PrepareSmartReview_Form.EXPANDABLE_REVIEWERS;
            button_AddReviewer.Text = MessageClass.PrepareSmartReview_Form.REVIEWERS_ADD_BUTTON;
            label_MaxCommentSize.Text = MessageClass.PrepareSmartReview_Form.MAX_COMMENT_SIZE;
            expandablePanelReviewSummary.TitleText = MessageClass.PrepareSmartReview_Form.EXPANDABLE_PANEL_REVIEW_SUMMARY_TITLE;
            expandablePanelMaiLists.TitleText = MessageClass.PrepareSmartReview_Form.EXPANDABLE_PANEL_MAILS_TITLE;
            expandablePanelReviewers.TitleText = MessageClass.PrepareSmartReview_Form.EXPANDABLE_PANEL_REVIEWERS_TITLE;
        }
        #endregion InitialiseComponents

        #region ButtonClicks
        /// <summary>
        /// This function gets called whenever u click the add button present under the reviewers grid.
        /// This functions gets the reviewer list and adds the selected reviewer into the grid
        /// </summary>
        private void button_Add_Click(object sender, EventArgs e)
        {
            // The dialog is reused across clicks, so removing the handler before adding it keeps
            // exactly one subscription. Without this, each click would add another handler and
            // raise eGetReviewers once more per click.
            reviewerList.eGetReviewers -= new SmartReviewReviewerListFrm.GetReviewersHandler(GetReviewerList);
            reviewerList.eGetReviewers += new SmartReviewReviewerListFrm.GetReviewersHandler(GetReviewerList);

            // A fresh worker fills the dialog's list on a pool thread while ShowDialog below runs
            // the modal loop, so the dialog opens at once and fills as the data arrives. This
            // worker has no completion handler.
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerAsync();

            DialogResult r = reviewerList.ShowDialog();
            if (r == DialogResult.OK)
            {
                // Takes the rows ticked in the dialog's "Select" column. AddReviewers skips any
                // name that is already listed, so re-adding the same reviewer changes nothing.
                DataRow[] dr_Reviewers = reviewerList.tabReviewers.Select("Select = true");
                AddReviewers(dr_Reviewers);
                // This runs in the click handler on the UI thread, so the grid is refreshed
                // directly and not through UpdateSysGridView.
                sysDataGridViewReviewer.UpdateSysGridView();
            }
        }
        #endregion ButtonClicks

        #region FormHandlings
        /// <summary>
        /// Builds the five-column reviewer table and adds grid columns keyed by the same constant
        /// names, so grid cells map onto table columns by name. The grid is then bound to the table
        /// and the visible columns are set.
        /// </summary>
        private void InitializeReviewerDataTable()
        {
            tabReviewers = new DataTable();
            tabReviewers.Columns.Add(MessageClass.constants.ReviewerDTColNames.ReviewerDispName, typeof(string));
            tabReviewers.Columns.Add(MessageClass.constants.ReviewerDTColNames.ReviewerEmailID, typeof(String));
            tabReviewers.Columns.Add(MessageClass.constants.ReviewerDTColNames.ReviewerPhone, typeof(string));
            tabReviewers.Columns.Add(MessageClass.constants.ReviewerDTColNames.ReviewerID, typeof(UInt64));
            tabReviewers.Columns.Add(MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj, typeof(object));

            Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewerDTColNames.ReviewerDispName, MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_NAME, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewerDTColNames.ReviewerEmailID, MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_EMAILID, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewerDTColNames.ReviewerPhone, MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_PHONE, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewerDTColNames.ReviewerID, MessageClass.constants.ReviewerDTColNames.ReviewerID, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj, MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_OBJECT, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);

            // Bound only after the grid columns exist. SetReviewerGridColumnVisibility then looks
            // columns up by name, so it needs them present. The ID and list-object columns are
            // added with false and are not switched on afterwards.
            sysDataGridViewReviewer.SetVirtualDataSource(tabReviewers);
            SetReviewerGridColumnVisibility();
        }
        /// <summary>
        /// This function initializes the dataTable that holds the reviewer name and the vote image for a mail.
        /// </summary>
        private void InitializeMailImportanceDT()
        {
            // Votes stores raw image bytes, either the like or the dislike bytes, chosen by
            // GetImportanceImage.
            dtMailImportance = new DataTable();
            dtMailImportance.Columns.Add("ReviewerDisplayName", typeof(string));
            dtMailImportance.Columns.Add("Votes", typeof(byte[]));
        }

        /// <summary>
        /// This function initializes the dataTable that holds the reviewer status columns that are displayed for open review.
        /// </summary>
        internal void InitializeReviewStatusDataTable()
        {
            // Builds the four status columns and the matching grid columns. The View Conversations
            // column is a Link column, which is what
            // sysDataGridViewReviewersStatus_CellContentClick reacts to. The ReviewerID column is
            // added with false and is read back on click to find the reviewer.
            try
            {
                dtReviewersStatus = new DataTable();
                dtReviewersStatus.Columns.Add(MessageClass.constants.ReviewStatusColNames.ReviewerName, typeof(string));
                dtReviewersStatus.Columns.Add(MessageClass.constants.ReviewStatusColNames.ReviewStatus, typeof(string));
                dtReviewersStatus.Columns.Add(MessageClass.constants.ReviewStatusColNames.ViewConversations, typeof(string));
                dtReviewersStatus.Columns.Add(MessageClass.constants.ReviewStatusColNames.ReviewerID, typeof(string));

                // Add columns to the reviewer status grid.
                Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewStatusColNames.ReviewerName, MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_REVIEWERNAME, true, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewersStatus);
                Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewStatusColNames.ReviewStatus, MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_STATUS, true, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewersStatus);
                Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewStatusColNames.ViewConversations, MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_VIEW_CONVERSATION, true, Mail_DataStore.ColumnType.Link, ref sysDataGridViewReviewersStatus);
                Mail_DataStore.AddColumnsToDataGridView(MessageClass.constants.ReviewStatusColNames.ReviewerID, MessageClass.constants.ReviewStatusColNames.ReviewerID, false, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewersStatus);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InitializeReviewStatusDataTable", ex);
            }
        }
        /// <summary>
        /// Makes the name, email and phone columns visible. A missing column name makes the indexer
        /// throw; the exception is logged, and the lines before the failing one stay applied.
        /// </summary>
        private void SetReviewerGridColumnVisibility()
        {
            try
            {
                sysDataGridViewReviewer.Columns[MessageClass.constants.ReviewerDTColNames.ReviewerDispName].Visible = true;
                sysDataGridViewReviewer.Columns[MessageClass.constants.ReviewerDTColNames.ReviewerEmailID].Visible = true;
                sysDataGridViewReviewer.Columns[MessageClass.constants.ReviewerDTColNames.ReviewerPhone].Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetReviewerGridColumnVisibility", ex);
            }
        }
        private void SetReviewerStatusGridColumnVisibility()
        {
            try
            {
                sysDataGridViewReviewersStatus.Columns[MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_REVIEWERNAME].Visible = true;
                sysDataGridViewReviewersStatus.Columns[MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_STATUS].Visible = true;
                sysDataGridViewReviewersStatus.Columns[MessageClass.REVIEWERSTATUS_COL_DISPLAYNAMES.REVIEWER_STATUS_DATATABLE_VIEW_CONVERSATION].Visible = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetReviewerStatusGridColumnVisibility", ex);
            }
        }
        /// <summary>
        /// Copies each incoming row into tabReviewers unless a row with the same display name is
        /// already there. Duplicates are detected by display name, not by ID. Each row has its own
        /// try, so one bad row is logged and the others are still added.
        /// </summary>
        internal void AddReviewers(DataRow[] rows)
        {
            if (tabReviewers != null)
            {
                foreach (DataRow dr in rows)
                {
                    try
                    {
                        // Single quotes are doubled for the filter expression. For example, the
                        // name O'Neil becomes the filter <name column>='O''Neil', so a quote in a
                        // name neither breaks the expression nor ends the literal early.
                        DataRow[] available_dr = tabReviewers.Select(MessageClass.constants.ReviewerDTColNames.ReviewerDispName + "='" + Convert.ToString(dr[MessageClass.constants.ReviewerDTColNames.ReviewerDispName]).Replace("'", "''") + "'");
                        if ((available_dr == null) ||
                            (available_dr.Length == 0))
                        {

                            // All five columns are copied, including the dialog's list object,
                            // which AddReviewer leaves empty.
                            DataRow newRow = tabReviewers.NewRow();
                            newRow[MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj] = dr[MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj];
                            newRow[MessageClass.constants.ReviewerDTColNames.ReviewerID] = dr[MessageClass.constants.ReviewerDTColNames.ReviewerID];
                            newRow[MessageClass.constants.ReviewerDTColNames.ReviewerDispName] = dr[MessageClass.constants.ReviewerDTColNames.ReviewerDispName];
                            newRow[MessageClass.constants.ReviewerDTColNames.ReviewerEmailID] = dr[MessageClass.constants.ReviewerDTColNames.ReviewerEmailID];
                            newRow[MessageClass.constants.ReviewerDTColNames.ReviewerPhone] = dr[MessageClass.constants.ReviewerDTColNames.ReviewerPhone];
                            tabReviewers.Rows.Add(newRow);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "AddReviewers", ex);
                    }
                }
            }
        }
        /// <summary>
        /// Adds one reviewer from a UserVO with no duplicate check, and leaves the list-object
        /// column empty. The grid refresh goes through UpdateSysGridView, so it still works when
        /// the host calls this from the GetReviewerDetailsEvent worker thread.
        /// </summary>
        internal void AddReviewer(UserVO p_UserVO)
        {
            try
            {
                DataRow newRow = tabReviewers.NewRow();
                newRow[MessageClass.constants.ReviewerDTColNames.ReviewerDispName] = p_UserVO.DisplayName;
                newRow[MessageClass.constants.ReviewerDTColNames.ReviewerEmailID] = p_UserVO.EmailID;
                newRow[MessageClass.constants.ReviewerDTColNames.ReviewerPhone] = p_UserVO.ContactNo;
                newRow[MessageClass.constants.ReviewerDTColNames.ReviewerID] = p_UserVO.UserID;
                tabReviewers.Rows.Add(newRow);

                UpdateSysGridView(sysDataGridViewReviewer);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewer", ex);
            }
        }
        /// <summary>
        /// The reviewer's name is resolved through tabReviewers, so the reviewer must already be
        /// listed there. Otherwise the lookup yields null, and only the vote image is meaningful.
        /// </summary>
        internal void AddMailImportance(SubjectDetailsReviewVO p_SubjectDetailsReviewVO)
        {
            try
            {
                DataRow newRow = dtMailImportance.NewRow();
                newRow["ReviewerDisplayName"] = GetReviewerDisplayNameFromReviewerID(p_SubjectDetailsReviewVO.ReviewerID);
                newRow["Votes"] = GetImportanceImage(p_SubjectDetailsReviewVO.Importance);
                dtMailImportance.Rows.Add(newRow);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddMailImportance", ex);
            }
        }
        /// <summary>
        /// This function returns the byte[] of the image corresponding to either like or dislike.
        /// </summary>
        /// <param name="Important"></param>
        /// <returns></returns>
        private byte[] GetImportanceImage(bool Important)
        {
            // true gives the like bytes and false gives the dislike bytes. No other image exists,
            // so every reviewer shows one of the two.
            if (Important)
            {
                return MessageClass.LikeImageBytes;
            }
            else
            {
                return MessageClass.DisLikeBytes;
            }
        }
        /// <summary>
        /// This function adds the Reviewer Status Info corresponding to the different reviewers.
        /// This function adds entry only if the it doesnt exists in the datastore.
        /// </summary>
        /// <param name="p_ReviewerStatusInfo"></param>
        internal void AddReviewerStatus(PrepareSmartReview.ReviewerStatusInfo p_ReviewerStatusInfo)
        {
            try
            {
                // Upsert keyed by the reviewer ID as a string. The first report for ID 42 adds a
                // row with name, status and the View Conversations link text. A later report for
                // 42 only overwrites the status, and the name stays as first reported.
                DataRow[] dr = dtReviewersStatus.Select(MessageClass.constants.ReviewStatusColNames.ReviewerID + "='" + Convert.ToString(p_ReviewerStatusInfo.ReviewerID) + "'");
                if ((dr == null)
                    || (dr.Length == 0))
                {
                    DataRow newRow = dtReviewersStatus.NewRow();
                    newRow[MessageClass.constants.ReviewStatusColNames.ReviewerName] = p_ReviewerStatusInfo.ReviewerName;
                    newRow[MessageClass.constants.ReviewStatusColNames.ReviewStatus] = p_ReviewerStatusInfo.ReviewStatus;
                    newRow[MessageClass.constants.ReviewStatusColNames.ViewConversations] = ViewConversations;
                    newRow[MessageClass.constants.ReviewStatusColNames.ReviewerID] = Convert.ToString(p_ReviewerStatusInfo.ReviewerID);
                    dtReviewersStatus.Rows.Add(newRow);
                }
                else
                {
                    dr[0][MessageClass.constants.ReviewStatusColNames.ReviewStatus] = p_ReviewerStatusInfo.ReviewStatus;
                }

                // Marshalled refresh, so a GetReviewersStatusEvent handler can call this from the
                // worker thread.
                UpdateSysGridView(sysDataGridViewReviewersStatus);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewerStatus", ex);
            }
        }
        /// <summary>
        /// Returns null in three cases: the table is null or empty, no row has the ID, or an
        /// exception occurs. Only the no-match case with a non-empty table writes the log message
        /// below.
        /// </summary>
        internal string GetReviewerDisplayNameFromReviewerID(UInt64 p_ReviewerID)
        {
            string strReviewerDisplayName = null;
            try
            {
                if ((tabReviewers != null)
                    && (tabReviewers.Rows.Count > 0))
                {
                    // The ID column is UInt64. The quoted literal is converted to the column type
                    // for the comparison, so ID 42 gives the filter ReviewerID='42' and matches
                    // the row holding 42.
                    DataRow[] dr = tabReviewers.Select(MessageClass.constants.ReviewerDTColNames.ReviewerID + "='" + p_ReviewerID.ToString() + "'");
                    if ((dr != null)
                        && (dr.Length > 0))
                    {
                        strReviewerDisplayName = Convert.ToString(dr[0][MessageClass.constants.ReviewerDTColNames.ReviewerDispName]);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetReviewerDisplayNameFromReviewerID", "tabReviewers dataTable is null or there are no entries. Please make sure that u have called GetReviewers event first before calling GetReviewersStatus.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetReviewerDisplayNameFromReviewerID", ex);
            }
            return strReviewerDisplayName;
        }

        // Funtion to refresh the sysGridview when ever a row is added and is visible.
        internal void UpdateSysGridView(SysDataGridView sysDataGridViewReviewer)
        {
            // The parameter shadows the sysDataGridViewReviewer field, so this refreshes whichever
            // grid is passed in. Off the UI thread it re-invokes itself through Invoke, which
            // waits until the refresh has finished.
            try
            {
                if (sysDataGridViewReviewer.InvokeRequired)
                {
                    sysDataGridViewReviewer.Invoke(new UpdateSysGridViewDelegate(UpdateSysGridView), new object[] { sysDataGridViewReviewer });
                }
                else
                {
                    sysDataGridViewReviewer.UpdateSysGridView();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateSysGridView", ex);
            }
        }
        // The worker loads the reviwerList form an returns the list of reviewers' name
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread while the dialog is modal. Filling the list can raise the
            // dialog's eGetReviewers, which reaches the host through GetReviewerList.
            reviewerList.InitializeReviewerList();
        }

        /// <summary>
        /// The way for the host to feed users into the reviewer-list dialog in answer to
        /// eGetReviewers.
        /// </summary>
        internal void AddReviewerToList(UserVO reviewer)
        {
            if (reviewerList != null)
            {
                reviewerList.AddReviewer(reviewer);
            }
        }


        /// <summary>
        /// Bridges the dialog's event to this control's eGetReviewers. With no host handler nothing
        /// happens, and the dialog stays as it is.
        /// </summary>
        private void GetReviewerList()
        {
            if (eGetReviewers != null)
            {
                eGetReviewers();
            }
        }

        private void sysDataGridViewMailList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// Removes every selected mail row from both the grid's cache table and the grid.
        /// InitialiseControlsForOpenReview disables this item in open mode, and
        /// contextMenuStripDatagrid_ItemClicked warns when nothing is selected.
        /// </summary>
        private void toolStripMenuItemRemove_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (DataGridViewRow row in sysDataGridViewMailList.SelectedRows)
                {
                    // Rows are removed while the SelectedRows collection is being walked. The cache
                    // row at the grid row's index goes first, so grid and cache stay in step.
                    sysDataGridViewMailList.m_dtCacheSource.Rows.RemoveAt(row.Index);
                    sysDataGridViewMailList.Rows.Remove(row);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItemRemove_Click", ex);
            }
        }

        // Whenever the preview is clicked, the preview form is shown for the respective mail
        private void toolStripMenuItemPreview_Click(object sender, EventArgs e)
        {
            // Flow: read the first selected row's COMPLETE_MAIL_ID, parse it into a MailID object,
            // ask the host through eGetItem, and cast the result to a mail. If any step yields
            // nothing, the step is logged and no preview opens; with no selection at all the user
            // gets a warning.
            TORTEZA.SysMessagingItems.MailID objMailID = null;
            try
            {
                if ((sysDataGridViewMailList.SelectedRows != null)
                    && (sysDataGridViewMailList.SelectedRows.Count > 0))
                {
                    // Only the first selected row is previewed, even when several rows are
                    // selected.
                    string strMailID = Convert.ToString(sysDataGridViewMailList.SelectedRows[0].Cells[MailExaminer.Classes.Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                    TORTEZA.SysMessagingItems.Mail objMail = null;
                    if (!string.IsNullOrEmpty(strMailID))
                    {
                        if (eGetItem != null)
                        {
                            objMailID = TORTEZA.SysMessagingItems.MailID.GetMailIDObject(strMailID);

                            Object tmpObj = null;
                            tmpObj = eGetItem(objMailID);
                            if (tmpObj != null)
                            {
                                // A direct cast, so a handler that returns some other type throws
                                // InvalidCastException, which the outer catch logs.
                                objMail = (TORTEZA.SysMessagingItems.Mail)tmpObj;
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItemPreview_Click", "eGetItem is not registered.");
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItemPreview_Click", "MailId is null.");
                    }
                    if (objMail != null)
                    {
                        // Each preview builds a new form and wires its three callbacks to this
                        // control's forwarders. ShowDialog blocks until that form closes.
                        SmartReviewMailPreviewFrm.MailPreviewParams previewParams = new SmartReviewMailPreviewFrm.MailPreviewParams();
                        previewParams.objMail = objMail;

                        SmartReviewMailPreviewFrm frmPreview = null;
                        frmPreview = new MailExaminer.Forms.SmartReviewMailPreviewFrm(previewParams);
                        frmPreview.GetCommentsEvent += new SmartReviewMailPreviewFrm.GetCommentsDelegate(preview_GetCommentsEvent);
                        frmPreview.GetItemEvent += new SmartReviewMailPreviewFrm.GetItemDelegate(preview_GetItemEvent);

                        frmPreview.GetMailImportanceDTEvent += new SmartReviewMailPreviewFrm.GetMailImportanceDetailsDelegate(preview_GetMailImportanceDTEvent);
                        frmPreview.ShowDialog();
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItemPreview_Click", "mail object is null.");
                    }
                }
                else
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_PLEASE_SELECT_MAIL_FOR_PREVIEW, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "toolStripMenuItemPreview_Click", ex);
            }
        }

        /// <summary>
        /// Function to return the importance datatable for the smart review reviewers.
        /// </summary>
        /// <param name="p_MailID"></param>
        /// <returns></returns>
        private DataTable preview_GetMailImportanceDTEvent(object p_MailID)
        {
            // Pairs the previewed mail with the open subject's ID. It returns null when no handler
            // is attached or when mSubject is null, as in send mode.
            if (this.GetMailImportanceDetailsEvent != null)
            {
                if (mSubject != null)
                {
                    return this.GetMailImportanceDetailsEvent(mSubject.SubjectID, p_MailID);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "preview_GetMailImportanceDTEvent", "mSubject is null.");
                }
            }
            return null;
        }

        // The get Item event is triggerd whenever the mail reader form needs mail object
        private Object preview_GetItemEvent(object p_itemID) // Returns a mail object 
        {
            // Forwards the preview form's item request to the host unchanged. It returns null when
            // no handler is attached.
            if (eGetItem != null)
            {
                return eGetItem(p_itemID);
            }
            return null;
        }

        // Tha get comment event is called whenever the called onject needs comment
        private string preview_GetCommentsEvent() // Returns a comment
        {
            // Forwards the preview form's comment request to the host. It returns null when no
            // handler is attached.
            if (eGetComments != null)
            {
                return eGetComments();
            }
            return null;
        }
        #endregion FormHandlings

        #region MouseEvents
        /// <summary>
        /// A right-click selects the row under the cursor, so Preview and Remove act on it; clicks
        /// on the header row, with RowIndex -1, are ignored. Setting Selected does not clear rows
        /// that were already selected, so Remove still acts on all of them.
        /// </summary>
        private void sysDataGridViewMailList_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    if (e.RowIndex < 0)
                    {
                        return;
                    }
                    sysDataGridViewMailList.Rows[e.RowIndex].Selected = true;
                    contextMenuStripDatagrid.Show(e.Location);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysDataGridViewMailList_CellMouseClick", ex);
            }
        }
        #endregion MouseEvents

        #region KeyBoardEvents
        #endregion KeyBoardEvents

        #region ProcedureCalls
        /// <summary>
        /// Change the font and char color to black during the first time user starts typing
        /// </summary>
        private void SetRichTextFont()
        {
            // Swaps the designer's grey italic placeholder style for regular black text and clears
            // the placeholder. It also clears IsClickedForFirstTime, so the box is wiped only on
            // its first focus.
            richTextBoxExComments.Font = new Font("Tahoma", 8, FontStyle.Regular);
            richTextBoxExComments.ForeColor = Color.Black;
            IsClickedForFirstTime = false;
            richTextBoxExComments.Clear();
        }
        #endregion ProcedureCalls

        #region ControlEvents
        private void richTextBoxExComments_Enter(object sender, EventArgs e)
        {
            // Only the first entry clears the box. Later entries keep what the user has typed.
            if (IsClickedForFirstTime == true)
            {
                SetRichTextFont();
            }
        }
        private void expandablePanelReviewers_Click(object sender, EventArgs e)
        {

        }

        #endregion ControlEvents

        #region Validations
        /// <summary>
        /// Checks run in a fixed order and stop at the first failure with a warning: title, at
        /// least one mail row, at least one reviewer row, then the date range. A title of only
        /// spaces passes IsNullOrEmpty, and an exception returns false.
        /// </summary>
        internal bool ValidateData()
        {
            bool result = false;
            try
            {
                if (string.IsNullOrEmpty(textBoxTitleValue.Text))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_ENTER_TITLE_FOR_REVIEW, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                    result = false;
                    return result;
                }

                // The grids run in virtual mode, and this row count is what decides whether mails
                // or reviewers were chosen.
                if (this.sysDataGridViewMailList.Rows.Count == 0)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_NO_MAILS_FOR_REVIEW, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                    result = false;
                    return result;
                }

                if (this.sysDataGridViewReviewer.Rows.Count == 0)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_NO_REVIEWER, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                    result = false;
                    return result;
                }

                // Only the date check's result can make this method return true.
                result = ValidateDateTimeRange();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ValidateData", ex);
            }
            return result;
        }
        /// <summary>
        /// Compares only the date parts, so the same day is valid whatever the times are. For
        /// example, a start of 10 May 18:00 and an end of 10 May 09:00 both reduce to 10 May and
        /// pass; an end on 9 May fails.
        /// </summary>
        private bool ValidateDateTimeRange()
        {
            string MethodName = "ValidateDateTimeRange";
            bool Retval = false;
            try
            {
                if (!(dateTimePickerStart.Value.Date <= dateTimePickerEndDates.Value.Date))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_INVALID_REVIEW_DATE_RANGE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                    Retval = false;
                }
                else
                {
                    Retval = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, MethodName, ex);
            }
            return Retval;
        }
        #endregion Validations

        #region Events

        /// <summary>
        /// Wires the subject-details worker once, at construction. The completion handler is empty,
        /// so nothing runs on the UI thread after loading ends.
        /// </summary>
        private void initBackgroundWorkerAndRegisterEvents()
        {
            m_bgSetSubjectDetailsWorker = new System.ComponentModel.BackgroundWorker();
            m_bgSetSubjectDetailsWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_bgSetSubjectDetailsWorker_DoWork);
            m_bgSetSubjectDetailsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_bgSetSubjectDetailsWorker_RunWorkerCompleted);
        }
        void m_bgSetSubjectDetailsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// The argument is mSubject, passed by LoadSubjectDetails. In send mode it is null, so the
        /// run only writes a log entry.
        /// </summary>
        void m_bgSetSubjectDetailsWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                object tmpObject = e.Argument;
                SubjectVO p_SubjectVO = null;
                if (tmpObject != null)
                {
                    p_SubjectVO = (SubjectVO)tmpObject;
                    SetSubjectDetails(p_SubjectVO);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "m_bgSetSubjectDetailsWorker_DoWork", "SubjectVO object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_bgSetSubjectDetailsWorker_DoWork", ex);
            }
        }

        /// <summary>
        /// Locks the summary inputs and the Add button, hides the note box and its length label,
        /// and shows the status grid, which sits in the same spot as the note box. It also disables
        /// Remove. Called from another thread, it re-invokes itself on the UI thread.
        /// </summary>
        private void InitialiseControlsForOpenReview()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(InitialiseControlsForOpenReview));
                }
                else
                {
                    textBoxTitleValue.Enabled = false;
                    dateTimePickerStart.Enabled = false;
                    dateTimePickerEndDates.Enabled = false;
                    button_AddReviewer.Enabled = false;
                    richTextBoxExComments.Visible = false;
                    toolStripMenuItemRemove.Enabled = false;
                    sysDataGridViewReviewersStatus.Dock = DockStyle.None;
                    sysDataGridViewReviewersStatus.Visible = true;
                    label_MaxCommentSize.Visible = false;
                    sysLabelReviewStatus.Visible = false;
                    sysLabelReviewStatusValue.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "InitialiseControlsForOpenReview", ex);
            }
        }
        /// <summary>
        /// Hides the status grid and the status labels, so the note box, which shares that spot, is
        /// what the user sees.
        /// </summary>
        private void initializeControlsForSendReview()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(initializeControlsForSendReview));
                }
                else
                {
                    sysDataGridViewReviewersStatus.Visible = false;
                    sysLabelReviewStatus.Visible = false;
                    sysLabelReviewStatusValue.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "initializeControlsForSendReview", ex);
            }
        }

        /// <summary>
        /// Starts loading asynchronously and returns at once. A second call while the worker is
        /// still busy makes BackgroundWorker throw, and nothing here catches it.
        /// </summary>
        internal void LoadSubjectDetails()
        {
            m_bgSetSubjectDetailsWorker.RunWorkerAsync(mSubject);
        }
        /// <summary>
        /// Runs on the worker thread. Order: set the title, bind the reviewer table, ask for
        /// reviewers, bind the status table, ask for statuses. Because reviewers are requested
        /// first, later name lookups can resolve IDs, provided the host filled the table during
        /// that call.
        /// </summary>
        private void SetSubjectDetails(SubjectVO p_SubjectVO)
        {
            try
            {
                SetControlValue(textBoxTitleValue, p_SubjectVO.Subject);
                SetGridDataSource(sysDataGridViewReviewer, tabReviewers);
                if (this.GetReviewerDetailsEvent != null)
                {
                    this.GetReviewerDetailsEvent(p_SubjectVO.SubjectID);
                }
                SetGridDataSource(sysDataGridViewReviewersStatus, dtReviewersStatus);

                if (this.GetReviewersStatusEvent != null)
                {
                    this.GetReviewersStatusEvent(p_SubjectVO.SubjectID);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetSubjectDetails", ex);
            }
        }
        /// <summary>
        /// Re-invokes itself through an anonymous MethodInvoker when it is off the UI thread,
        /// because SetVirtualDataSource touches the grid.
        /// </summary>
        private void SetGridDataSource(SysDataGridView p_Grid, DataTable p_Table)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { SetGridDataSource(p_Grid, p_Table); }));
            }
            else
            {
                p_Grid.SetVirtualDataSource(p_Table);
            }
        }
        private delegate void LoadReviewersInGridDelegate(DataTable dtReviewers);
        /// <summary>
        /// Does nothing for a null or empty table. Otherwise, on the UI thread, it clears the grid
        /// rows, rebinds tabReviewers and adds one row per input row from DISPLAY_NAME, EMAIL_ID
        /// and CONTACT_NO, refreshing after each. A failing row is logged by its message and the
        /// loop moves on.
        /// </summary>
        private void LoadReviewersInGrid(DataTable dtReviewers)
        {
            try
            {
                if ((dtReviewers != null)
                    && (dtReviewers.Rows.Count > 0))
                {
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new LoadReviewersInGridDelegate(LoadReviewersInGrid), new object[] { dtReviewers });
                    }
                    else
                    {
                        if (sysDataGridViewReviewer.Rows.Count > 0)
                        {
                            sysDataGridViewReviewer.Rows.Clear();
                        }
                        if ((dtReviewers != null)
                            && (dtReviewers.Rows.Count > 0))
                        {
                            sysDataGridViewReviewer.SetVirtualDataSource(tabReviewers);

                            foreach (DataRow row in dtReviewers.Rows)
                            {
                                try
                                {
                                    DataRow dr = tabReviewers.NewRow();
                                    dr[MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_NAME] = Convert.ToString(row["DISPLAY_NAME"]);
                                    dr[MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_EMAILID] = Convert.ToString(row["EMAIL_ID"]);
                                    dr[MessageClass.REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_PHONE] = Convert.ToString(row["CONTACT_NO"]);
                                    tabReviewers.Rows.Add(dr);
                                    sysDataGridViewReviewer.UpdateSysGridView();
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "LoadReviewersInGrid", ":: foreach-> Message:'" + ex.Message + "' ::");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadReviewersInGrid", ex);
            }
        }

        private delegate void SetControlValueDelegate(Control p_Control, object p_Value);
        /// <summary>
        /// Marshals to the UI thread, then switches on the control's full type name. Only TextBoxX
        /// is handled, so a control of any other type is left unchanged with no log entry; the
        /// title box receives the subject's title this way.
        /// </summary>
        private void SetControlValue(Control p_Control, object p_Value)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetControlValueDelegate(SetControlValue), new object[] { p_Control, p_Value });
                }
                else
                {
                    switch (p_Control.GetType().FullName)
                    {
                        case "DevComponents.DotNetBar.Controls.TextBoxX":
                            TextBoxX txt;
                            txt = (TextBoxX)p_Control;
                            txt.Text = Convert.ToString(p_Value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetControlValue", ex);
            }
        }

        #endregion Events

        /// <summary>
        /// This function returns an empty open review datatable.
        /// </summary>
        /// <returns></returns>
        internal DataTable GetEmptyOpenReviewDT()
        {
            // Builds a new table on each call and replaces m_dtOpenReview, and AddMail writes into
            // that same instance. Columns added without a type hold strings. If the caller binds
            // the table with AddMailList, later AddMail rows show up in the mail grid. On an
            // exception it returns whatever columns were built.
            try
            {
                m_dtOpenReview = new DataTable();
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.SELECT_ALL, System.Type.GetType("System.Boolean"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.TYPE);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.FILEPATH);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.FOLDERPATH);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.ATTACHMENT, System.Type.GetType("System.Byte[]"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.DUPLICATE, System.Type.GetType("System.Byte[]"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.PRIVILEGE, System.Type.GetType("System.Byte[]"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.SUBJECT, System.Type.GetType("System.String"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.FROM);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.TO);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.SENT);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.RECEIVED);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.SIZE);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.REVIEW_STATUS);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.IMPORTANCE, System.Type.GetType("System.Boolean"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.COMMENTS);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT);
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME, System.Type.GetType("System.DateTime"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.ISUNREAD, System.Type.GetType("System.Boolean"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.ISDELETED, System.Type.GetType("System.Boolean"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.MD5, System.Type.GetType("System.String"));
                m_dtOpenReview.Columns.Add(Mail_DataStore.MailsDTCols.READER_MD5, System.Type.GetType("System.String"));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetEmptyOpenReviewDT", ex);
            }
            return m_dtOpenReview;
        }

        private void btnAddComment_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Reacts only to the View Conversations link. It reads the reviewer ID from the clicked
        /// row's ID cell, creates and wires the conversation form on first use, starts loading the
        /// comments on a worker, then shows the form modally.
        /// </summary>
        private void sysDataGridViewReviewersStatus_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (sysDataGridViewReviewersStatus.Columns[e.ColumnIndex].Name == MessageClass.constants.ReviewStatusColNames.ViewConversations)
                {
                    GetAllCommentForSubjectIDAndReviewerIDEventParams eventArgs = new GetAllCommentForSubjectIDAndReviewerIDEventParams();
                    eventArgs.Refresh = false;
                    eventArgs.ReviewerID = Convert.ToUInt64(sysDataGridViewReviewersStatus.Rows[e.RowIndex].Cells[MessageClass.constants.ReviewStatusColNames.ReviewerID].Value);
                    eventArgs.SubjectID = this.mSubject.SubjectID;
                    if (conversationForm == null)
                    {
                        conversationForm = new SmartReviewConversationForm();
                        conversationForm.SetCaseDetails(Convert.ToString(mSubject.CaseID));
                        // Removing the handler before adding it keeps a single subscription for
                        // the form's add-comment requests.
                        conversationForm.AddTechnicianCommentForReviewerIDEvent -= new SmartReviewConversationForm.AddTechnicianCommentForReviewerIDDelegate(conversationForm_AddCommentEvent);
                        conversationForm.AddTechnicianCommentForReviewerIDEvent += new SmartReviewConversationForm.AddTechnicianCommentForReviewerIDDelegate(conversationForm_AddCommentEvent);
                        conversationForm.RefreshConversationsEvent += new SmartReviewConversationForm.RefreshConversationsDelegate(conversationForm_RefreshConversationsEvent);
                    }

                    // Started before ShowDialog, so loading runs while the modal loop is active.
                    // The worker is created on the UI thread, so RunWorkerCompleted runs back on
                    // the UI thread and can hide the loading state.
                    BackgroundWorker worker = new BackgroundWorker();
                    worker.DoWork += new DoWorkEventHandler(RaiseGetAllCommentForSubjectIDAndReviewerIDEvent);
                    worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                    worker.RunWorkerAsync(eventArgs);

                    // The reused form keeps the current reviewer's ID in Tag. ResetComment runs
                    // next, so text typed for the previous reviewer does not carry over.
                    conversationForm.Tag = eventArgs.ReviewerID;
                    conversationForm.ResetComment();
                    conversationForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysDataGridViewReviewersStatus_CellContentClick", ex);
            }
        }

        /// <summary>
        /// Ends a first-open load: it hides the loading indicator and re-enables the form's
        /// controls, even when no handler loaded anything.
        /// </summary>
        void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (conversationForm != null)
                {
                    conversationForm.HideLoading();
                    conversationForm.EnableControlsAfterRefreshing();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "worker_RunWorkerCompleted", ex);
            }
        }

        /// <summary>
        /// The same path as the first open, but with Refresh set to true and no dialog shown,
        /// because the form is already open. The reviewer ID comes from the form.
        /// </summary>
        private void conversationForm_RefreshConversationsEvent(ulong ReviewerID)
        {
            try
            {
                GetAllCommentForSubjectIDAndReviewerIDEventParams eventArgs = new GetAllCommentForSubjectIDAndReviewerIDEventParams();
                eventArgs.Refresh = true;
                eventArgs.ReviewerID = Convert.ToUInt64(ReviewerID);
                eventArgs.SubjectID = this.mSubject.SubjectID;

                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(RaiseGetAllCommentForSubjectIDAndReviewerIDEvent);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgRefreshConversationsWorker_RunWorkerCompleted);
                worker.RunWorkerAsync(eventArgs);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "conversationForm_RefreshConversationsEvent", ex);
            }
        }
        /// <summary>
        /// Ends a refresh in the same way as worker_RunWorkerCompleted ends a first open.
        /// </summary>
        void bgRefreshConversationsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (conversationForm != null)
                {
                    conversationForm.HideLoading();
                    conversationForm.EnableControlsAfterRefreshing();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "bgRefreshConversationsWorker_RunWorkerCompleted", ex);
            }
        }

        /// <summary>
        /// Adds the open subject's ID and forwards the comment to the host. It returns false when
        /// no handler is attached, so the form sees the comment as not saved.
        /// </summary>
        private bool conversationForm_AddCommentEvent(ulong ReviewerID, string Comment)
        {
            if (eAddTechnicianCommentForReviewerID != null)
            {
                return eAddTechnicianCommentForReviewerID(this.mSubject.SubjectID, ReviewerID, Comment);
            }
            else
            {
                m_objLogFile.LogError(CLASS_NAME, "conversationForm_AddCommentEvent", "Event eAddTechnicianCommentForReviewerID is not registered.");
            }
            return false;
        }

        /// <summary>
        /// Returns the live table, not a copy; it is null in send mode.
        /// </summary>
        internal DataTable GetMailImportanceDT()
        {
            return dtMailImportance;
        }

        /// <summary>
        /// Re-applies the mode's control states each time the summary panel expands or collapses.
        /// </summary>
        private void expandablePanelReviewSummary_ExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            if (this.Mode == SmartReviewMode.OPEN_REVIEW)
            {
                InitialiseControlsForOpenReview();
            }
            else if (this.Mode == SmartReviewMode.SEND_REVIEW)
            {
                initializeControlsForSendReview();
            }
        }

        private void contextMenuStripDatagrid_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only warns when Remove is chosen with no selected row; the removal itself is done in
        /// toolStripMenuItemRemove_Click. Preview does its own empty-selection check.
        /// </summary>
        private void contextMenuStripDatagrid_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == toolStripMenuItemRemove)
            {
                if ((sysDataGridViewMailList.SelectedRows == null)
                    || (sysDataGridViewMailList.SelectedRows.Count == 0))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_MAIL_TO_REMOVE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                }
            }
        }

        #region Open Review
        /// <summary>
        /// Adds one hidden grid column per table column, binds the table, then shows five columns
        /// and renames their headers. The columns must exist before SetColumnVisibity and
        /// SetColumnHeaderText look them up by name.
        /// </summary>
        internal void AddMailList(DataTable dtMails)
        {
            AddDataGridColumns(dtMails, ref sysDataGridViewMailList);
            sysDataGridViewMailList.SetVirtualDataSource(dtMails);
            SetColumnVisibity();
            SetColumnHeaderText();
        }

        private void AddDataGridColumns(DataTable dtMails, ref SysDataGridView grid)
        {
            if (dtMails != null)
            {
                foreach (DataColumn column in dtMails.Columns)
                {
                    DataGridViewColumn gridColumn = null;
                    // Picks the cell type from the data type. With GetEmptyOpenReviewDT's table,
                    // SELECT_ALL, IMPORTANCE, ISUNREAD and ISDELETED become check boxes,
                    // ATTACHMENT, DUPLICATE and PRIVILEGE become image columns, and all the others
                    // become text columns.
                    if (Type.GetTypeCode(column.DataType) == TypeCode.Boolean)
                    {
                        gridColumn = new DataGridViewCheckBoxColumn();
                    }
                    else if (column.DataType == typeof(byte[]))
                    {
                        gridColumn = new DataGridViewImageColumn();
                    }
                    else
                    {
                        gridColumn = new DataGridViewTextBoxColumn();
                    }
                    // The name and header both equal the table column's name, so the MailsDTCols
                    // constants find the column. SetColumnHeaderText later replaces the header for
                    // the five shown columns.
                    gridColumn.Name = column.ColumnName;
                    gridColumn.Visible = false;
                    gridColumn.HeaderText = column.ColumnName;
                    grid.Columns.Add(gridColumn);
                }
            }
        }

        internal void SetColumnVisibity()
        {
            try
            {
                // The empty catch below drops a missing-column error without logging. Columns made
                // visible before the failing line stay visible.
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SUBJECT].Visible = true;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.FROM].Visible = true;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.TO].Visible = true;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SENT].Visible = true;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SIZE].Visible = true;
            }
            catch (Exception)
            {
            }
        }

        internal void SetColumnHeaderText()
        {
            try
            {
                // Display names come from Column_Display, while the columns are still looked up by
                // their data names.
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SUBJECT].HeaderText = Column_Display.MailsGridColDispNames.SUBJECT;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.FROM].HeaderText = Column_Display.MailsGridColDispNames.FROM;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.TO].HeaderText = Column_Display.MailsGridColDispNames.TO;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SENT].HeaderText = Column_Display.MailsGridColDispNames.SENT;
                sysDataGridViewMailList.Columns[Mail_DataStore.MailsDTCols.SIZE].HeaderText = Column_Display.MailsGridColDispNames.SIZE;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetColumnHeaderText", ex);
            }
        }

        private void RaiseGetAllCommentEvent(object sender, DoWorkEventArgs e)
        {
            if ((eGetAllReviewComments != null)
                && (mSubject != null))
            {
                eGetAllReviewComments(mSubject.SubjectID);
            }
        }

        /// <summary>
        /// Runs on a worker. A first open clears the previous reviewer's conversation and shows
        /// loading with false; a refresh shows loading with true and disables the form's controls.
        /// The host event is then raised synchronously, and the worker's completion handler undoes
        /// the loading state.
        /// </summary>
        private void RaiseGetAllCommentForSubjectIDAndReviewerIDEvent(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (e.Argument != null)
                {
                    GetAllCommentForSubjectIDAndReviewerIDEventParams objParams = (GetAllCommentForSubjectIDAndReviewerIDEventParams)e.Argument;
                    if (!objParams.Refresh)
                    {
                        if (conversationForm != null)
                        {
                            conversationForm.ClearConversations();
                            conversationForm.ShowLoading(false);
                        }
                    }
                    else if (conversationForm != null)
                    {
                        conversationForm.ShowLoading(true);
                        conversationForm.DisableControlsWhileRefreshing();
                    }

                    // With no handler attached nothing loads, but RunWorkerCompleted still runs
                    // and hides the loading indicator.
                    if ((eGetAllReviewCommentsForSubjIDAndRevierwerID != null)
                        && (objParams != null))
                    {
                        eGetAllReviewCommentsForSubjIDAndRevierwerID(objParams.SubjectID, objParams.ReviewerID, objParams.Refresh);
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "RaiseGetAllCommentForSubjectIDAndReviewerIDEvent", "objParams is null.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "RaiseGetAllCommentForSubjectIDAndReviewerIDEvent", "e.Argument is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RaiseGetAllCommentForSubjectIDAndReviewerIDEvent", ex);
            }
        }

        /// <summary>
        /// Records the comment and appends it to the open conversation form. A reviewer's comment
        /// gets the name from tabReviewers; any other comment gets the technician's display name.
        /// If neither resolves, User stays unset and the entry is still shown.
        /// </summary>
        internal void AddComment(SubjectReviewCommentVO comment)
        {
            try
            {
                Comments.Add(comment);
                Conversation conversation = new Conversation();
                conversation.comment = comment.Comment;
                conversation.date = comment.PostedOn;
                if (comment.CommentedByReviewer)
                {
                    conversation.User = GetReviewerDisplayNameFromReviewerID(comment.ReviewerID);
                }
                else if (eGetTechnicianDetailsEvent != null)
                {
                    UserVO technician = eGetTechnicianDetailsEvent();
                    if (technician != null)
                    {
                        conversation.User = technician.DisplayName;
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "AddComment", "technician details is null.");
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "AddComment", "event eGetTechnicianDetailsEvent is not registered.");
                }
                conversationForm.AddConversation(conversation);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddComment", ex);
            }
        }

        /// <summary>
        /// Needs GetEmptyOpenReviewDT to have run first. Otherwise m_dtOpenReview is null and the
        /// row is lost to a logged exception.
        /// </summary>
        internal void AddMail(SubjectDetailVO mail)
        {
            try
            {
                AddRowToOpenReviewDT(mail);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddMail", ex);
            }
        }

        /// <summary>
        /// Fills only the columns the mail list uses. The other columns, such as FILEPATH or MD5,
        /// stay DBNull. Callers go through AddMail, which ignores the return value.
        /// </summary>
        private bool AddRowToOpenReviewDT(SubjectDetailVO p_subjectDetailVO)
        {
            bool result = false;
            try
            {
                DataRow newRow = m_dtOpenReview.NewRow();
                // The Boolean column converts the string "False" to false.
                newRow[Mail_DataStore.MailsDTCols.SELECT_ALL] = bool.FalseString;
                newRow[Mail_DataStore.MailsDTCols.TYPE] = "mails";
                if (p_subjectDetailVO.HasAttach)
                {
                    // The attachment column holds image bytes, so mails with attachments show the
                    // icon and the rest show an empty image cell.
                    newRow[Mail_DataStore.MailsDTCols.ATTACHMENT] = MessageClass.AttachmentImageBytes;
                }
                else
                {
                    newRow[Mail_DataStore.MailsDTCols.ATTACHMENT] = null;
                }
                newRow[Mail_DataStore.MailsDTCols.SUBJECT] = p_subjectDetailVO.MailSubject;
                newRow[Mail_DataStore.MailsDTCols.FROM] = p_subjectDetailVO.FromAddr;
                newRow[Mail_DataStore.MailsDTCols.TO] = p_subjectDetailVO.ToAddr;
                newRow[Mail_DataStore.MailsDTCols.SENT] = p_subjectDetailVO.SentOn;
                newRow[Mail_DataStore.MailsDTCols.RECEIVED] = p_subjectDetailVO.ReceivedOn;
                newRow[Mail_DataStore.MailsDTCols.SIZE] = Convert.ToInt64(p_subjectDetailVO.MailSize);
                newRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID] = p_subjectDetailVO.UniqueID;
                m_dtOpenReview.Rows.Add(newRow);
                // Refreshes the grid directly, with no Invoke, unlike UpdateSysGridView. This path
                // does not move itself onto the UI thread.
                sysDataGridViewMailList.UpdateSysGridView();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddRowToOpenReviewDT", ex);
            }
            return result;
        }
        #endregion Open Review

        #region Nested Types
        /// <summary>
        /// Carried as the BackgroundWorker argument from the click and refresh handlers to
        /// RaiseGetAllCommentForSubjectIDAndReviewerIDEvent. Refresh picks between the first-open
        /// and reload handling.
        /// </summary>
        internal class GetAllCommentForSubjectIDAndReviewerIDEventParams
        {
            internal UInt64 SubjectID;
            internal UInt64 ReviewerID;
            internal bool Refresh;
        }

        /// <summary>
        /// Passed to AddReviewerStatus, which keys rows on ReviewerID converted to a string. A
        /// second report for the same ID updates only the status.
        /// </summary>
        internal class ReviewerStatusInfo
        {
            internal string ReviewerName;
            internal string ReviewStatus;
            internal UInt64 ReviewerID;
        }
        #endregion Nested Types
    }
}

/*
 * Shows a borderless dialog that lists the conversation entries for one reviewer and lets the user
 * post a new note. Owner code fills and drives it through AddConversation, ClearConversations,
 * ShowLoading, HideLoading, SetCaseDetails and the enable/disable methods, each of which re-enters
 * itself on the UI thread through Invoke when called from another thread. The form does no storage
 * itself: the Add and Refresh buttons raise AddTechnicianCommentForReviewerIDEvent and
 * RefreshConversationsEvent, both passing the form's Tag converted to UInt64 as the reviewer ID,
 * so Tag must hold a value Convert.ToUInt64 accepts before either button is used. The note box
 * starts with italic grey placeholder text, and the italic font is how the form tells placeholder
 * text from a real note. Exceptions in each method are logged and not rethrown.
 */
using MailExaminer.Classes;
using SysFramework.Tools;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using MailExaminer.UserControls;

namespace MailExaminer.Forms
{
    public class SmartReviewConversationForm : Form
    {
        #region Constants

        /// <summary>
        /// Used both as the logger's source name and as the form's Name.
        /// </summary>
        private const string CLASS_NAME = "SmartReviewConversationForm";

        #endregion

        #region Controls

        private IContainer components;
        private TableLayoutPanel tableLayoutPanelMain;
        private SysFramework.Tools.SysPanel.SysPanel panel_Header;
        internal SysFramework.Tools.SysLabel.SysLabel label_Title;
        private Panel panel_Bottom;
        private SysFramework.Tools.SysPanel.SysPanel sysPanelMain;
        private Button btnClose;
        private Panel pnlMain;
        private Button btnAddComment;
        internal DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxExComments;
        private TableLayoutPanel tableLayout_ChatControls;
        private Panel pnlComment;
        private Panel pnlSeperator;
        private Label label_MaxCommentSize;
        private Button btnRefresh;
        private Label lblLoading;
        private MRG.Controls.UI.LoadingCircle mgr_loadingCircle;
        private Label lblRefresh;
        private Panel pnlStatus;
        private SysFramework.Tools.SysLabel.SysLabel sysLabelCase;
        private SysFramework.Tools.SysLabel.SysLabel syslblCaseNameValue;

        #endregion

        #region Declarations

        private Logger.ExceptionLogger m_objLogFile;
        /// <summary>
        /// These delegates let each public method pass itself to Invoke; each signature must match
        /// the method it wraps.
        /// </summary>
        private delegate void NoParamDelegate();
        private delegate void EnableOrDisableControlDelegate(Control p_objControl, bool Enabled);
        private delegate void ShowLoadingDelegate(bool ShowRefreshing);
        private delegate void SetCaseDetailsDelegate(string CaseName);
        private delegate void AddConversationDelegate(Conversation p_conversation);
        /// <summary>
        /// True while the placeholder is showing in the note box, so the next Enter clears it; set
        /// false by SetRichTextFont and back to true by ResetComment.
        /// </summary>
        private bool IsClickedForFirstTime;

        #endregion

        #region Delegates

        /// <summary>
        /// The handler returns true when the note was stored; false makes the form show an error
        /// alert and keep the typed text.
        /// </summary>
        internal delegate bool AddTechnicianCommentForReviewerIDDelegate(UInt64 ReviewerID, string Comment);

        #endregion

        #region Events

        internal event AddTechnicianCommentForReviewerIDDelegate AddTechnicianCommentForReviewerIDEvent;
        internal delegate void RefreshConversationsDelegate(UInt64 ReviewerID);
        /// <summary>
        /// Raised after the list has been cleared, so entries appear again only if they are pushed
        /// back in through AddConversation.
        /// </summary>
        internal event RefreshConversationsDelegate RefreshConversationsEvent;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SmartReviewConversationForm()
        {
            m_objLogFile = new Logger.ExceptionLogger(CLASS_NAME);
            IsClickedForFirstTime = true;
            // InitializeLocalStrings and InitializeControls must run after this call, because they
            // write to controls created here.
            InitializeComponent();
            InitializeLocalStrings();
            // Refresh starts disabled and becomes usable only after EnableControlsAfterRefreshing
            // is called.
            InitializeControls();
        }

        #endregion

        #region Designer

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The outer table has a fixed 31px bottom bar, and its two percent rows split the
        /// remaining height between header and chat area. Inside the chat area, a 25px status row
        /// sits above the list, which takes about 75% of the rest, and the note panel takes the
        /// remaining 25%. The note box's MaxLength of 255 matches the red hint label.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SmartReviewConversationForm));
            this.tableLayoutPanelMain = new TableLayoutPanel();
            this.panel_Bottom = new Panel();
            this.btnRefresh = new Button();
            this.btnClose = new Button();
            this.tableLayout_ChatControls = new TableLayoutPanel();
            this.pnlComment = new Panel();
            this.label_MaxCommentSize = new Label();
            this.pnlSeperator = new Panel();
            this.btnAddComment = new Button();
            this.richTextBoxExComments = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.pnlStatus = new Panel();
            this.lblLoading = new Label();
            this.lblRefresh = new Label();
            this.mgr_loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.pnlMain = new Panel();
            this.panel_Header = new SysFramework.Tools.SysPanel.SysPanel();
            this.label_Title = new SysFramework.Tools.SysLabel.SysLabel();
            this.sysPanelMain = new SysFramework.Tools.SysPanel.SysPanel();
            this.sysLabelCase = new SysFramework.Tools.SysLabel.SysLabel();
            this.syslblCaseNameValue = new SysFramework.Tools.SysLabel.SysLabel();
            this.tableLayoutPanelMain.SuspendLayout();
            this.panel_Bottom.SuspendLayout();
            this.tableLayout_ChatControls.SuspendLayout();
            this.pnlComment.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.panel_Header.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = Color.White;
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.panel_Bottom, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.panel_Header, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayout_ChatControls, 0, 1);
            this.tableLayoutPanelMain.Dock = DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new Point(0, 0);
            this.tableLayoutPanelMain.Margin = new Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 6.481482F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Percent, 93.51852F));
            this.tableLayoutPanelMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanelMain.Size = new Size(527, 533);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.panel_Bottom.Controls.Add(this.btnRefresh);
            this.panel_Bottom.Controls.Add(this.btnClose);
            this.panel_Bottom.Dock = DockStyle.Fill;
            this.panel_Bottom.Location = new Point(0, 501);
            this.panel_Bottom.Margin = new Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(527, 32);
            this.panel_Bottom.TabIndex = 4;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRefresh.BackColor = SystemColors.Control;
            this.btnRefresh.FlatStyle = FlatStyle.Flat;
            this.btnRefresh.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = Color.MidnightBlue;
            this.btnRefresh.Location = new Point(361, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(75, 23);
            this.btnRefresh.TabIndex = 4;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnClose.BackColor = SystemColors.Control;
            this.btnClose.FlatStyle = FlatStyle.Flat;
            this.btnClose.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.ForeColor = Color.MidnightBlue;
            this.btnClose.Location = new Point(442, 5);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // tableLayout_ChatControls
            // 
            this.tableLayout_ChatControls.ColumnCount = 1;
            this.tableLayout_ChatControls.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayout_ChatControls.Controls.Add(this.pnlComment, 0, 2);
            this.tableLayout_ChatControls.Controls.Add(this.sysPanelMain, 0, 1);
            this.tableLayout_ChatControls.Controls.Add(this.pnlStatus, 0, 0);
            this.tableLayout_ChatControls.Dock = DockStyle.Fill;
            this.tableLayout_ChatControls.Location = new Point(0, 32);
            this.tableLayout_ChatControls.Margin = new Padding(0);
            this.tableLayout_ChatControls.Name = "tableLayout_ChatControls";
            this.tableLayout_ChatControls.RowCount = 3;
            this.tableLayout_ChatControls.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            this.tableLayout_ChatControls.RowStyles.Add(new RowStyle(SizeType.Percent, 74.68661F));
            this.tableLayout_ChatControls.RowStyles.Add(new RowStyle(SizeType.Percent, 25.31339F));
            this.tableLayout_ChatControls.Size = new Size(527, 469);
            this.tableLayout_ChatControls.TabIndex = 5;
            // 
            // pnlComment
            // 
            this.pnlComment.BackColor = Color.White;
            this.pnlComment.Controls.Add(this.label_MaxCommentSize);
            this.pnlComment.Controls.Add(this.pnlSeperator);
            this.pnlComment.Controls.Add(this.btnAddComment);
            this.pnlComment.Controls.Add(this.richTextBoxExComments);
            this.pnlComment.Dock = DockStyle.Fill;
            this.pnlComment.Location = new Point(0, 356);
            this.pnlComment.Margin = new Padding(0);
            this.pnlComment.Name = "pnlComment";
            this.pnlComment.Size = new Size(527, 113);
            this.pnlComment.TabIndex = 7;
            // 
            // label_MaxCommentSize
            // 
            this.label_MaxCommentSize.AutoSize = true;
            this.label_MaxCommentSize.BackColor = Color.Transparent;
            this.label_MaxCommentSize.ForeColor = Color.Red;
            this.label_MaxCommentSize.Location = new Point(360, 91);
            this.label_MaxCommentSize.Name = "label_MaxCommentSize";
            this.label_MaxCommentSize.Size = new Size(82, 13);
            this.label_MaxCommentSize.TabIndex = 17;
            this.label_MaxCommentSize.Text = "max (255 chars)";
            // 
            // pnlSeperator
            // 
            this.pnlSeperator.BackColor = Color.Black;
            this.pnlSeperator.Location = new Point(0, 3);
            this.pnlSeperator.Name = "pnlSeperator";
            this.pnlSeperator.Size = new Size(527, 1);
            this.pnlSeperator.TabIndex = 9;
            // 
            // btnAddComment
            // 
            this.btnAddComment.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddComment.BackColor = SystemColors.Control;
            this.btnAddComment.FlatStyle = FlatStyle.Flat;
            this.btnAddComment.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnAddComment.ForeColor = Color.MidnightBlue;
            this.btnAddComment.Location = new Point(449, 39);
            this.btnAddComment.Margin = new Padding(0);
            this.btnAddComment.Name = "btnAddComment";
            this.btnAddComment.Size = new Size(68, 23);
            this.btnAddComment.TabIndex = 8;
            this.btnAddComment.Text = "Add";
            this.btnAddComment.UseVisualStyleBackColor = false;
            this.btnAddComment.Click += new EventHandler(this.btnAddComment_Click);
            // 
            // richTextBoxExComments
            // 
            this.richTextBoxExComments.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBoxExComments.BackgroundStyle.Class = "RichTextBoxBorder";
            this.richTextBoxExComments.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.richTextBoxExComments.Font = new Font("Tahoma", 8.25F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxExComments.ForeColor = SystemColors.ControlDark;
            this.richTextBoxExComments.Location = new Point(6, 17);
            this.richTextBoxExComments.MaxLength = 255;
            this.richTextBoxExComments.Name = "richTextBoxExComments";
            this.richTextBoxExComments.Size = new Size(431, 71);
            this.richTextBoxExComments.TabIndex = 7;
            this.richTextBoxExComments.Text = "Type your note here";
            this.richTextBoxExComments.Enter += new EventHandler(this.richTextBoxExComments_Enter);
            // 
            // pnlStatus
            // 
            this.pnlStatus.BorderStyle = BorderStyle.FixedSingle;
            this.pnlStatus.Controls.Add(this.sysLabelCase);
            this.pnlStatus.Controls.Add(this.syslblCaseNameValue);
            this.pnlStatus.Controls.Add(this.lblLoading);
            this.pnlStatus.Controls.Add(this.lblRefresh);
            this.pnlStatus.Controls.Add(this.mgr_loadingCircle);
            this.pnlStatus.Dock = DockStyle.Fill;
            this.pnlStatus.Location = new Point(0, 0);
            this.pnlStatus.Margin = new Padding(0);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new Size(527, 25);
            this.pnlStatus.TabIndex = 8;
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.ForeColor = Color.MidnightBlue;
            this.lblLoading.Location = new Point(442, 6);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new Size(52, 13);
            this.lblLoading.TabIndex = 8;
            this.lblLoading.Text = "Loading";
            this.lblLoading.Visible = false;
            // 
            // lblRefresh
            // 
            this.lblRefresh.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblRefresh.AutoSize = true;
            this.lblRefresh.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblRefresh.ForeColor = Color.MidnightBlue;
            this.lblRefresh.Location = new Point(426, 6);
            this.lblRefresh.Name = "lblRefresh";
            this.lblRefresh.Size = new Size(68, 13);
            this.lblRefresh.TabIndex = 9;
            this.lblRefresh.Text = "Refreshing";
            this.lblRefresh.Visible = false;
            // 
            // mgr_loadingCircle
            // 
            this.mgr_loadingCircle.Active = false;
            this.mgr_loadingCircle.BackColor = Color.Transparent;
            this.mgr_loadingCircle.Color = Color.CornflowerBlue;
            this.mgr_loadingCircle.InnerCircleRadius = 6;
            this.mgr_loadingCircle.Location = new Point(499, -1);
            this.mgr_loadingCircle.Margin = new Padding(0);
            this.mgr_loadingCircle.Name = "mgr_loadingCircle";
            this.mgr_loadingCircle.NumberSpoke = 9;
            this.mgr_loadingCircle.OuterCircleRadius = 7;
            this.mgr_loadingCircle.RotationSpeed = 100;
            this.mgr_loadingCircle.Size = new Size(24, 26);
            this.mgr_loadingCircle.SpokeThickness = 4;
            this.mgr_loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.Firefox;
            this.mgr_loadingCircle.TabIndex = 7;
            this.mgr_loadingCircle.Text = "loadingCircle1";
            this.mgr_loadingCircle.Visible = false;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.tableLayoutPanelMain);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(529, 535);
            this.pnlMain.TabIndex = 1;
            // 
            // panel_Header
            // 
            this.panel_Header.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.panel_Header.Controls.Add(this.label_Title);
            this.panel_Header.Dock = DockStyle.Fill;
            this.panel_Header.DoubleBuffer = false;
            this.panel_Header.IsCurledEdge = false;
            this.panel_Header.Location = new Point(0, 0);
            this.panel_Header.Margin = new Padding(0);
            this.panel_Header.Movable = true;
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.panel_Header.Size = new Size(527, 32);
            this.panel_Header.TabIndex = 3;
            // 
            // label_Title
            // 
            this.label_Title.AutoSize = true;
            this.label_Title.BackColor = Color.Transparent;
            this.label_Title.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label_Title.ForeColor = Color.White;
            this.label_Title.Location = new Point(3, 6);
            this.label_Title.Movable = true;
            this.label_Title.Name = "label_Title";
            this.label_Title.Size = new Size(113, 14);
            this.label_Title.TabIndex = 0;
            this.label_Title.Text = "All Conversations";
            // 
            // sysPanelMain
            // 
            this.sysPanelMain.AutoScroll = true;
            this.sysPanelMain.BackColor = Color.White;
            this.sysPanelMain.Dock = DockStyle.Fill;
            this.sysPanelMain.DoubleBuffer = false;
            this.sysPanelMain.IsCurledEdge = false;
            this.sysPanelMain.Location = new Point(0, 25);
            this.sysPanelMain.Margin = new Padding(0);
            this.sysPanelMain.Movable = false;
            this.sysPanelMain.Name = "sysPanelMain";
            this.sysPanelMain.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanelMain.Size = new Size(527, 331);
            this.sysPanelMain.TabIndex = 5;
            this.sysPanelMain.ControlAdded += new ControlEventHandler(this.sysPanelMain_ControlAdded);
            // 
            // sysLabelCase
            // 
            this.sysLabelCase.BackColor = Color.Transparent;
            this.sysLabelCase.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelCase.ForeColor = Color.MidnightBlue;
            this.sysLabelCase.Location = new Point(3, 6);
            this.sysLabelCase.Movable = false;
            this.sysLabelCase.Name = "sysLabelCase";
            this.sysLabelCase.Size = new Size(51, 13);
            this.sysLabelCase.TabIndex = 10;
            this.sysLabelCase.Text = "Case : ";
            // 
            // syslblCaseNameValue
            // 
            this.syslblCaseNameValue.AutoSize = true;
            this.syslblCaseNameValue.BackColor = Color.Transparent;
            this.syslblCaseNameValue.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.syslblCaseNameValue.ForeColor = Color.MidnightBlue;
            this.syslblCaseNameValue.Location = new Point(55, 6);
            this.syslblCaseNameValue.Movable = false;
            this.syslblCaseNameValue.Name = "syslblCaseNameValue";
            this.syslblCaseNameValue.Size = new Size(62, 13);
            this.syslblCaseNameValue.TabIndex = 11;
            this.syslblCaseNameValue.Text = "Test Case";
            // 
            // SmartReviewConversationForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(529, 535);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "All Conversations";
            this.Resize += new EventHandler(this.SmartReviewConversationForm_Resize);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.panel_Bottom.ResumeLayout(false);
            this.tableLayout_ChatControls.ResumeLayout(false);
            this.pnlComment.ResumeLayout(false);
            this.pnlComment.PerformLayout();
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.panel_Header.ResumeLayout(false);
            this.panel_Header.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Initializing 

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void InitializeControls()
        {
            // Kept separate from the designer code so the owner can call it again to reset the
            // starting state.
            btnRefresh.Enabled = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLocalStrings()
        {
            // Only these five texts are localized; the title, the Add button and the placeholder
            // keep their designer text.
            btnClose.Text = MessageClass.Conversation_Form.REVIEWER_CONVERSATION_BUTTON_CLOSE;
            sysLabelCase.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_CASE;
            btnRefresh.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_BUTTON_REFRESH;
            lblLoading.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_LABEL_LOADING;
            lblRefresh.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_LABEL_REFRESHING;
        } 

        #endregion

        #region Private Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion

        #region Internal Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AddConversation(Conversation conversation)
        {
            try
            {
                // Invoke is synchronous, so a worker thread calling this waits until the entry has
                // been added on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new AddConversationDelegate
                                             (this.AddConversation), conversation);
                }
                else
                {
                    // Each conversation becomes its own SingleChatUserControl docked to the top of
                    // the scrolling list panel.
                    SingleChatUserControl p_Ctrl = new SingleChatUserControl();
                    p_Ctrl.BackColor = Color.Transparent;
                    SingleChatUserControl.ChatDetails p_ChatDetails = new SingleChatUserControl.ChatDetails();
                    p_ChatDetails.Title = conversation.User;
                    p_ChatDetails.Comment = conversation.comment;
                    // The date is shown as whatever Convert.ToString produces for it.
                    p_ChatDetails.DateTime = Convert.ToString(conversation.date);
                    p_Ctrl.AssignData(p_ChatDetails);
                    p_Ctrl.Dock = DockStyle.Top;
                    // Adding raises sysPanelMain_ControlAdded, which scrolls the new entry into
                    // view.
                    sysPanelMain.Controls.Add(p_Ctrl);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddConversation", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DisableControlsWhileRefreshing()
        {
            try
            {
                // Disabling pnlComment also disables the note box and Add button it contains, so
                // nothing can be posted while a refresh runs.
                EnableOrDisableControl(btnRefresh, false);
                EnableOrDisableControl(sysPanelMain, false);
                EnableOrDisableControl(pnlComment, false);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME,
                                      "DisableControlsWhileRefreshing", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]  
        internal void EnableControlsAfterRefreshing()
        {
            try
            {
                // Re-enables the same three controls in the same order as
                // DisableControlsWhileRefreshing, which also unlocks Refresh after its initial
                // disabled state.
                EnableOrDisableControl(btnRefresh, true);
                EnableOrDisableControl(sysPanelMain, true);
                EnableOrDisableControl(pnlComment, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME,
                                      "EnableControlsAfterRefreshing", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableControl(Control p_objControl, bool Enabled)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-calls this method on the UI thread with the same control and flag.
                    this.Invoke(new EnableOrDisableControlDelegate
                                    (this.EnableOrDisableControl), p_objControl, Enabled);
                }
                else
                {
                    p_objControl.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME,
                                      "EnableOrDisableControl", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ShowLoading(bool ShowRefreshing)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowLoadingDelegate
                                (this.ShowLoading), ShowRefreshing);
                }
                else
                {
                    // The spinner is switched on for both modes; only the label next to it
                    // differs.
                    mgr_loadingCircle.Visible = true;
                    mgr_loadingCircle.Enabled = true;
                    mgr_loadingCircle.Active = true;

                    // The two labels share the space left of the spinner, so exactly one is made
                    // visible: false shows "Loading", true shows "Refreshing".
                    if (!ShowRefreshing)
                    {
                        lblRefresh.Visible = false;
                        lblLoading.Visible = true;
                    }
                    else
                    {
                        lblLoading.Visible = false;
                        lblRefresh.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowLoading", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void HideLoading()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate
                        (this.HideLoading));
                }
                else
                {
                    // Turns off the spinner and both labels, whichever mode ShowLoading used.
                    mgr_loadingCircle.Visible = false;
                    mgr_loadingCircle.Enabled = false;
                    mgr_loadingCircle.Active = false;
                    lblLoading.Visible = false;
                    lblRefresh.Visible = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "HideLoading", ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void sysPanelMain_ControlAdded(object sender, ControlEventArgs e)
        {
            // Keeps the newest entry visible in the auto-scrolling list.
            sysPanelMain.ScrollControlIntoView(e.Control);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearConversations()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate
                        (this.ClearConversations));
                }
                else
                {
                    sysPanelMain.Controls.Clear();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearConversations", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SmartReviewConversationForm_Resize(object sender, EventArgs e)
        {
            try
            {
                // The separator is neither docked nor anchored, so its width is set here to follow
                // the form.
                pnlSeperator.Width = this.Width;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SmartReviewConversationForm_Resize", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void richTextBoxExComments_Enter(object sender, EventArgs e)
        {
             // Only the first Enter after the placeholder is shown clears the box; later focus
             // changes keep what the user typed.
             if (IsClickedForFirstTime)
             {
                 SetRichTextFont();
             }
        }

        /// <summary>
        /// Sets the Rich text font for comments box
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRichTextFont()
        {
            // Switching to a regular font is what btnAddComment later reads as "real text
            // present".
            richTextBoxExComments.Font = new Font("Tahoma", 8, FontStyle.Regular);
            richTextBoxExComments.ForeColor = Color.Black;
            IsClickedForFirstTime = false;
            // Clearing removes the placeholder so the user types into an empty box.
            richTextBoxExComments.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnAddComment_Click(object sender, EventArgs e)
        {
            try
            {

                // An empty box gets the same "specify a comment" alert as an untouched
                // placeholder.
                if (!String.IsNullOrEmpty(richTextBoxExComments.Text))
                {
                    // Italic means the placeholder is still showing. For example, clicking Add
                    // right after opening finds "Type your note here" in italic, so the alert is
                    // shown and nothing is sent.
                    if (richTextBoxExComments.Font.Italic)
                    {
                        SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                   MessageClass.constants.UTIL_MSG_SPECIFY_COMMENT, Choice.Ok, IconType.Information);
                        return;
                    }

                    // With no subscriber, clicking Add does nothing and shows no alert.
                    if (AddTechnicianCommentForReviewerIDEvent != null)
                    {
                        // Convert.ToUInt64 turns a null Tag into 0; a Tag it cannot convert
                        // throws, and the exception is logged below.
                        bool Result = AddTechnicianCommentForReviewerIDEvent(
                            Convert.ToUInt64(this.Tag), richTextBoxExComments.Text);

                        if (Result)
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                                                    MessageClass.constants.UTIL_MSG_ADD_COMMENT_SUCCESSFUL, Choice.Ok, IconType.Information);
                            // Only a successful post restores the placeholder; on failure the
                            // typed note stays in the box for another try.
                            ResetComment();
                        }
                        else
                        {
                            SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                                                    MessageClass.constants.UTIL_MSG_ADD_COMMENT_ERROR, Choice.Ok, IconType.Information);
                        }
                    }
                }
                else
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                      MessageClass.constants.UTIL_MSG_SPECIFY_COMMENT, Choice.Ok, IconType.Information);
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, "btnAddComment_Click", ex);

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ResetComment()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate
                        (this.ResetComment));
                }
                else
                {
                    // Restores the same italic grey placeholder style the designer sets, so the
                    // Italic check in btnAddComment treats the box as empty again.
                    richTextBoxExComments.Font = new Font("Tahoma", 8, FontStyle.Italic);
                    richTextBoxExComments.ForeColor = System.Drawing.SystemColors.ControlDark;
                    richTextBoxExComments.Text = "Type your note here";
                    IsClickedForFirstTime = false;
                    // The flag ends true, so the next Enter clears the placeholder again.
                    IsClickedForFirstTime = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ResetComment", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetCaseDetails(string CaseID)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetCaseDetailsDelegate
                        (this.SetCaseDetails), CaseID);
                }
                else
                {
                    // The given string is shown next to the "Case :" label as is.
                    syslblCaseNameValue.Text = CaseID;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCaseDetails", ex);
            }
        }

        #endregion

        #region Events
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // The list is emptied before the event is raised; with no subscriber it stays
                // empty.
                ClearConversations();

                if (RefreshConversationsEvent != null)
                {
                    // Uses the same Tag-to-UInt64 conversion as btnAddComment, so a Tag it cannot
                    // convert throws and is logged.
                    RefreshConversationsEvent(Convert.ToUInt64(this.Tag));
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnRefresh_Click", ex);
            }
        }

        #endregion
    }
}

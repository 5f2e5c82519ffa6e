/*
 * Hosts a borderless dialog that either sends a set of selected mails out for review or opens the
 * review subjects already stored for a case, talking to a MailXaminerAmazonReviewer client in both
 * cases. The constructors lay out the form, localise its text, create the refresh worker and
 * subscribe to the client's callbacks. Callers then call Init, which shows a login control until a
 * sign-in succeeds and afterwards hosts either a PrepareSmartReview control or a subject list on
 * sysPanelCanvas, depending on mode. Results from the client arrive through its events and are
 * written into whichever control is current, so prepareReview, openReview, mode and cred are
 * shared state read by nearly every handler. In send mode the mail table must be set before Init.
 * Sending validates the entered data, builds a ReviewData on a background worker, and shows a
 * modal progress dialog until a result alert replaces it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysFramework.Tools.SysForm;
using PrinoVexReviewUtil;
using MailXaminerAmazonReviewerClient;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysPanel;
using DevComponents.DotNetBar.Controls;
using MailExaminer.Classes;
using MailExaminer.UserControls;

namespace MailExaminer.Forms
{
    internal class SmartReviewSendFrm : SysForm
    {   
        #region Member Variables
        /// <summary>
        /// Passed as the class tag with every error this form logs, together with the name of the
        /// method that caught it.
        /// </summary>
        private const string CLASS_NAME = "SmartReviewSendFrm";
        /// <summary>
        /// Owns the components created with it, such as the reviewer context menu. Dispose releases
        /// them before the base form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private SysPanel sysPanelHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private SysPanel sysPanelBottom;
        private SysLabel sysLabeTitle;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripReviewer;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemove;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSend;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelUserControl;
        private System.Windows.Forms.Panel panelTitle;
        private SysLabel sysLabelCase;
        private SysLabel syslblCaseNameValue;
        internal SysPanel sysPanelCanvas;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.Label lblLoading;
        private MRG.Controls.UI.LoadingCircle mgr_loadingCircle;
        private System.Windows.Forms.Button btnRefresh;
        private System.Windows.Forms.Label lblRefresh;

        /// <summary>
        /// Stays null until login_OnSignIn validates a user name and password, and is set back to
        /// null when validation fails. Init checks it to decide between the login control and the
        /// review controls.
        /// </summary>
        Credentials cred;
        /// <summary>
        /// Created once per form in RegisterEvents. Its events are the only route by which
        /// subjects, mails, reviewers, comments, statuses and importance rows reach the hosted
        /// controls.
        /// </summary>
        MailXaminerAmazonReviewer AamzonReviewer;
        /// <summary>
        /// Decides which buttons show, which control Init and login_OnSignIn load, how
        /// eReviewerFound files a reviewer, and whether IsEnteredDataValid can ever return true.
        /// </summary>
        SmartReviewMode mode = SmartReviewMode.SEND_REVIEW;
        /// <summary>
        /// The modal progress dialog is created on the first send and the same instance is reused
        /// for later sends.
        /// </summary>
        SendForReviewProgress frmLoading = null;
        /// <summary>
        /// Holds the mails chosen for a send. It must be set before a SEND_REVIEW load, which
        /// throws when it is null.
        /// </summary>
        DataTable dtReviewMails;
        /// <summary>
        /// The subject list shown in OPEN_REVIEW mode. It is created on the first load and kept for
        /// the life of the form.
        /// </summary>
        SmartReviewSubjectListUserControl openReview;
        /// <summary>
        /// The review control currently on the canvas. It is replaced for a send and again for each
        /// opened subject, and every client callback writes into whichever instance it holds at
        /// that moment.
        /// </summary>
        PrepareSmartReview prepareReview;
        /// <summary>
        /// One worker, created in the constructor and reused for every Refresh click, so only one
        /// refresh can run at a time.
        /// </summary>
        System.ComponentModel.BackgroundWorker m_bgRefreshWorker;
        #endregion 

        #region Events
        /// <summary>
        /// Lets the owner turn an item ID into the item object. PrepareSmartReview requests reach
        /// it through prepareReview_eGetItem, which returns null when nothing is subscribed.
        /// </summary>
        internal delegate object GetItemHandler(object itemID);
        internal event GetItemHandler eGetItem;

        /// <summary>
        /// Raised when the review client needs a mail. The owner fills objMail in place through the
        /// ref parameter, from the mail ID and MD5 value given.
        /// </summary>
        internal delegate void GetMailForAmazonClientDelegate(ref TORTEZA.SysMessagingItems.Mail objMail, TORTEZA.SysMessagingItems.MailID ID, string pMD5, bool param);
        internal event GetMailForAmazonClientDelegate eGetMailForAmazonClient;
        #endregion 

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the designer container only on an explicit dispose, then lets the base form
        /// release its own resources.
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
        /// Builds a three-row layout with a header, a body and a 28-pixel footer, and a body split
        /// into a title row and the canvas. Send and Close share the footer position 704,3, and
        /// Cancel and Refresh share 622,3, so each pair relies on mode-based visibility to avoid
        /// overlapping.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartReviewSendFrm));
            this.sysPanelHeader = new SysPanel();
            this.sysLabeTitle = new SysLabel();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.sysPanelBottom = new SysPanel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.tableLayoutPanelUserControl = new System.Windows.Forms.TableLayoutPanel();
            this.sysPanelCanvas = new SysPanel();
            this.panelTitle = new System.Windows.Forms.Panel();
            this.lblLoading = new System.Windows.Forms.Label();
            this.mgr_loadingCircle = new MRG.Controls.UI.LoadingCircle();
            this.sysLabelCase = new SysLabel();
            this.syslblCaseNameValue = new SysLabel();
            this.lblRefresh = new System.Windows.Forms.Label();
            this.contextMenuStripReviewer = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.sysPanelHeader.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.sysPanelBottom.SuspendLayout();
            this.tableLayoutPanelUserControl.SuspendLayout();
            this.panelTitle.SuspendLayout();
            this.contextMenuStripReviewer.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // sysPanelHeader
            // 
            this.sysPanelHeader.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.sysPanelHeader.Controls.Add(this.sysLabeTitle);
            this.sysPanelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelHeader.DoubleBuffer = false;
            this.sysPanelHeader.IsCurledEdge = false;
            this.sysPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.sysPanelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelHeader.Movable = true;
            this.sysPanelHeader.Name = "sysPanelHeader";
            this.sysPanelHeader.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanelHeader.Size = new System.Drawing.Size(789, 28);
            this.sysPanelHeader.TabIndex = 0;
            // 
            // sysLabeTitle
            // 
            this.sysLabeTitle.AutoSize = true;
            this.sysLabeTitle.BackColor = System.Drawing.Color.Transparent;
            this.sysLabeTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabeTitle.ForeColor = System.Drawing.Color.White;
            this.sysLabeTitle.Location = new System.Drawing.Point(3, 6);
            this.sysLabeTitle.Movable = false;
            this.sysLabeTitle.Name = "sysLabeTitle";
            this.sysLabeTitle.Size = new System.Drawing.Size(98, 16);
            this.sysLabeTitle.TabIndex = 0;
            this.sysLabeTitle.Text = "Smart Review";
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.BackColor = System.Drawing.Color.White;
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.sysPanelHeader, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.sysPanelBottom, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.tableLayoutPanelUserControl, 0, 1);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.444445F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 93.55556F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(789, 469);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // sysPanelBottom
            // 
            this.sysPanelBottom.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.sysPanelBottom.Controls.Add(this.buttonCancel);
            this.sysPanelBottom.Controls.Add(this.btnRefresh);
            this.sysPanelBottom.Controls.Add(this.buttonClose);
            this.sysPanelBottom.Controls.Add(this.buttonSend);
            this.sysPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelBottom.DoubleBuffer = false;
            this.sysPanelBottom.IsCurledEdge = false;
            this.sysPanelBottom.Location = new System.Drawing.Point(0, 440);
            this.sysPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottom.Movable = false;
            this.sysPanelBottom.Name = "sysPanelBottom";
            this.sysPanelBottom.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanelBottom.Size = new System.Drawing.Size(789, 29);
            this.sysPanelBottom.TabIndex = 2;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonCancel.Location = new System.Drawing.Point(622, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(76, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnRefresh.Location = new System.Drawing.Point(622, 3);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(75, 23);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonClose.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonClose.Location = new System.Drawing.Point(704, 3);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 7;
            this.buttonClose.Text = "Close";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonSend
            // 
            this.buttonSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonSend.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonSend.Location = new System.Drawing.Point(704, 3);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 5;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            this.buttonSend.Click += new System.EventHandler(this.buttonSend_Click);
            // 
            // tableLayoutPanelUserControl
            // 
            this.tableLayoutPanelUserControl.ColumnCount = 1;
            this.tableLayoutPanelUserControl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelUserControl.Controls.Add(this.sysPanelCanvas, 0, 1);
            this.tableLayoutPanelUserControl.Controls.Add(this.panelTitle, 0, 0);
            this.tableLayoutPanelUserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelUserControl.Location = new System.Drawing.Point(0, 28);
            this.tableLayoutPanelUserControl.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelUserControl.Name = "tableLayoutPanelUserControl";
            this.tableLayoutPanelUserControl.RowCount = 2;
            this.tableLayoutPanelUserControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.068627F));
            this.tableLayoutPanelUserControl.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 90.93137F));
            this.tableLayoutPanelUserControl.Size = new System.Drawing.Size(789, 412);
            this.tableLayoutPanelUserControl.TabIndex = 3;
            // 
            // sysPanelCanvas
            // 
            this.sysPanelCanvas.BackColor = System.Drawing.Color.White;
            this.sysPanelCanvas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelCanvas.DoubleBuffer = false;
            this.sysPanelCanvas.IsCurledEdge = false;
            this.sysPanelCanvas.Location = new System.Drawing.Point(0, 37);
            this.sysPanelCanvas.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelCanvas.Movable = false;
            this.sysPanelCanvas.Name = "sysPanelCanvas";
            this.sysPanelCanvas.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanelCanvas.Size = new System.Drawing.Size(789, 375);
            this.sysPanelCanvas.TabIndex = 1;
            // 
            // panelTitle
            // 
            this.panelTitle.BackColor = System.Drawing.Color.White;
            this.panelTitle.Controls.Add(this.lblLoading);
            this.panelTitle.Controls.Add(this.mgr_loadingCircle);
            this.panelTitle.Controls.Add(this.sysLabelCase);
            this.panelTitle.Controls.Add(this.syslblCaseNameValue);
            this.panelTitle.Controls.Add(this.lblRefresh);
            this.panelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTitle.Location = new System.Drawing.Point(0, 0);
            this.panelTitle.Margin = new System.Windows.Forms.Padding(0);
            this.panelTitle.Name = "panelTitle";
            this.panelTitle.Size = new System.Drawing.Size(789, 37);
            this.panelTitle.TabIndex = 0;
            // 
            // lblLoading
            // 
            this.lblLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblLoading.Location = new System.Drawing.Point(702, 12);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(52, 13);
            this.lblLoading.TabIndex = 5;
            this.lblLoading.Text = "Loading";
            this.lblLoading.Visible = false;
            // 
            // mgr_loadingCircle
            // 
            this.mgr_loadingCircle.Active = false;
            this.mgr_loadingCircle.BackColor = System.Drawing.Color.Transparent;
            this.mgr_loadingCircle.Color = System.Drawing.Color.CornflowerBlue;
            this.mgr_loadingCircle.InnerCircleRadius = 6;
            this.mgr_loadingCircle.Location = new System.Drawing.Point(757, 5);
            this.mgr_loadingCircle.Margin = new System.Windows.Forms.Padding(0);
            this.mgr_loadingCircle.Name = "mgr_loadingCircle";
            this.mgr_loadingCircle.NumberSpoke = 9;
            this.mgr_loadingCircle.OuterCircleRadius = 7;
            this.mgr_loadingCircle.RotationSpeed = 100;
            this.mgr_loadingCircle.Size = new System.Drawing.Size(24, 26);
            this.mgr_loadingCircle.SpokeThickness = 4;
            this.mgr_loadingCircle.StylePreset = MRG.Controls.UI.LoadingCircle.StylePresets.Firefox;
            this.mgr_loadingCircle.TabIndex = 1;
            this.mgr_loadingCircle.Text = "loadingCircle1";
            this.mgr_loadingCircle.Visible = false;
            // 
            // sysLabelCase
            // 
            this.sysLabelCase.BackColor = System.Drawing.Color.Transparent;
            this.sysLabelCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sysLabelCase.ForeColor = System.Drawing.Color.MidnightBlue;
            this.sysLabelCase.Location = new System.Drawing.Point(3, 12);
            this.sysLabelCase.Movable = false;
            this.sysLabelCase.Name = "sysLabelCase";
            this.sysLabelCase.Size = new System.Drawing.Size(51, 13);
            this.sysLabelCase.TabIndex = 3;
            this.sysLabelCase.Text = "Case : ";
            // 
            // syslblCaseNameValue
            // 
            this.syslblCaseNameValue.AutoSize = true;
            this.syslblCaseNameValue.BackColor = System.Drawing.Color.Transparent;
            this.syslblCaseNameValue.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.syslblCaseNameValue.ForeColor = System.Drawing.Color.MidnightBlue;
            this.syslblCaseNameValue.Location = new System.Drawing.Point(55, 12);
            this.syslblCaseNameValue.Movable = false;
            this.syslblCaseNameValue.Name = "syslblCaseNameValue";
            this.syslblCaseNameValue.Size = new System.Drawing.Size(62, 13);
            this.syslblCaseNameValue.TabIndex = 4;
            this.syslblCaseNameValue.Text = "Test Case";
            // 
            // lblRefresh
            // 
            this.lblRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRefresh.AutoSize = true;
            this.lblRefresh.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRefresh.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblRefresh.Location = new System.Drawing.Point(686, 12);
            this.lblRefresh.Name = "lblRefresh";
            this.lblRefresh.Size = new System.Drawing.Size(68, 13);
            this.lblRefresh.TabIndex = 6;
            this.lblRefresh.Text = "Refreshing";
            this.lblRefresh.Visible = false;
            // 
            // contextMenuStripReviewer
            // 
            this.contextMenuStripReviewer.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRemove});
            this.contextMenuStripReviewer.Name = "contextMenuStripReviewer";
            this.contextMenuStripReviewer.Size = new System.Drawing.Size(118, 26);
            // 
            // toolStripMenuItemRemove
            // 
            this.toolStripMenuItemRemove.Name = "toolStripMenuItemRemove";
            this.toolStripMenuItemRemove.Size = new System.Drawing.Size(117, 22);
            this.toolStripMenuItemRemove.Text = "Remove";
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.tableLayoutPanelMain);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(791, 471);
            this.pnlMain.TabIndex = 1;
            // 
            // SmartReviewSendFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 471);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SmartReviewSendFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Smart Review";
            this.Load += new System.EventHandler(this.SmartReviewSendFrm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SendForSmartReview_FormClosing);
            this.sysPanelHeader.ResumeLayout(false);
            this.sysPanelHeader.PerformLayout();
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.sysPanelBottom.ResumeLayout(false);
            this.tableLayoutPanelUserControl.ResumeLayout(false);
            this.panelTitle.ResumeLayout(false);
            this.panelTitle.PerformLayout();
            this.contextMenuStripReviewer.ResumeLayout(false);
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// With this constructor the case label keeps its designer text and no mail table is set.
        /// The caller is expected to supply both, through SetCaseName and SetMailListValues or
        /// AddReviewMails, before calling Init.
        /// </summary>
        internal SmartReviewSendFrm()
        {
            // mode is set before and after InitializeComponent; only SEND_REVIEW is ever assigned
            // in this constructor.
            mode = SmartReviewMode.SEND_REVIEW;

            InitializeComponent();

            mode = SmartReviewMode.SEND_REVIEW;

            // Must follow InitializeComponent, because it writes localised text into controls that
            // only exist afterwards.
            InitializeLocalStrings();

            // Despite its name, this only creates and wires the refresh worker used by the Refresh
            // button.
            InitializeControlsForSendForSmartReview();

            // Creates the review client and hooks its callbacks. Init and the login path call the
            // client, so this has to run before them.
            RegisterEvents();
        }

        /// <summary>
        /// SetMode runs after InitializeComponent, but Load reads mode later, so OPEN_REVIEW still
        /// hides the send buttons.
        /// </summary>
        internal SmartReviewSendFrm(SmartReviewMode Reviewmode, string CaseName)
        {
            mode = SmartReviewMode.SEND_REVIEW;
            InitializeComponent();
            InitializeLocalStrings();
            // The label text is the case name later sent with a review and used to query subjects,
            // so it is set straight from the argument.
            syslblCaseNameValue.Text = CaseName;
            SetMode(Reviewmode);
            InitializeControlsForSendForSmartReview();
            RegisterEvents();
        }

        /// <summary>
        /// Intended for callers that already hold the selected mails. The mail table and mode are
        /// both in place before Init runs, so a SEND_REVIEW Init can load the review control
        /// without any further setup.
        /// </summary>
        internal SmartReviewSendFrm(SmartReviewMode Reviewmode, string CaseName, DataTable dtSelectedMails)
        {
            mode = SmartReviewMode.SEND_REVIEW;
            InitializeComponent();
            InitializeLocalStrings();
            syslblCaseNameValue.Text = CaseName;
            dtReviewMails = dtSelectedMails;
            mode = Reviewmode;
            InitializeControlsForSendForSmartReview();
            RegisterEvents();
        }

        /// <summary>
        /// Only stores the mode. Button visibility changes the next time SetControlVisibility, Init
        /// or the Load handler reads it.
        /// </summary>
        internal void SetMode(SmartReviewMode reviewMode)
        {
            mode = reviewMode;
        }

        #endregion 

        /// <summary>
        /// The DoWork and RunWorkerCompleted handlers are attached once here, so repeated Refresh
        /// clicks never add duplicate handlers.
        /// </summary>
        private void InitializeControlsForSendForSmartReview()
        {
            m_bgRefreshWorker = new System.ComponentModel.BackgroundWorker();
            m_bgRefreshWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(m_bgRefreshWorker_DoWork);
            m_bgRefreshWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(m_bgRefreshWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Completion undoes what DoWork set up: the review control is enabled again and both
        /// loading labels and the spinner are hidden.
        /// </summary>
        private void m_bgRefreshWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                // prepareReview is switched back on even when the status query failed, because
                // DoWork catches its own exceptions and the worker always completes normally.
                EnableOrDisableControl(prepareReview, true);
                HideLoading();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_bgRefreshWorker_RunWorkerCompleted", ex);
            }
        }

        /// <summary>
        /// Reads prepareReview.Subject, so a refresh only makes sense after a subject has been
        /// opened, which is also the only point where Refresh is made visible. If prepareReview is
        /// null the exception is caught and logged here.
        /// </summary>
        private void m_bgRefreshWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                // This runs on a worker thread, so ShowLoading and EnableOrDisableControl marshal
                // to the UI thread themselves. The true argument shows the "Refreshing" label in
                // place of "Loading".
                ShowLoading(true);
                EnableOrDisableControl(prepareReview, false);
                // The trailing true requests a refresh of the status list; each status comes back
                // through eReviewerStatusFound, which adds it to prepareReview.
                AamzonReviewer.GetAllReviewersStatusForSubjectID(prepareReview.Subject.SubjectID, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_bgRefreshWorker_DoWork", ex);
            }
        }

        /// <summary>
        /// Signature used to re-enter EnableOrDisableControl on the UI thread.
        /// </summary>
        private delegate void EnableOrDisableControlDeleagte(Control p_Control, bool p_Enabled);

        /// <summary>
        /// A null control raises an exception on the Enabled assignment, which is caught and logged
        /// instead of reaching the worker.
        /// </summary>
        private void EnableOrDisableControl(Control p_Control, bool Enabled)
        {
            try
            {
                // These helpers are called from BackgroundWorker threads, so each one re-enters
                // itself through Invoke on the UI thread before touching any control.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableControlDeleagte(EnableOrDisableControl), p_Control, Enabled);
                }
                else
                {
                    p_Control.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableControl", ex);
            }
        }
        #region Initialize Members And Strings

        /// <summary>
        /// Overwrites every designer caption, including the Loading and Refreshing labels, with the
        /// localised strings from MessageClass.
        /// </summary>
        private void InitializeLocalStrings()
        {
            buttonSend.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_BUTTON_SEND;
            buttonCancel.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_BUTTON_CANCEL;
            buttonClose.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_BUTTON_CLOSE;
            sysLabeTitle.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_TITLE;
            sysLabelCase.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_CASE;
            btnRefresh.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_BUTTON_REFRESH;
            lblLoading.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_LABEL_LOADING;
            lblRefresh.Text = MessageClass.SmartReview_Form.SMARTREVIEW_FORM_LABEL_REFRESHING;
        }

        #endregion 

        #region Register & Unregister Events

        /// <summary>
        /// Subscribes seven client callbacks. Subjects go to openReview; mails, comments,
        /// reviewers, statuses and importance rows go to prepareReview; and mail requests go out to
        /// the owner.
        /// </summary>
        private void RegisterEvents()
        {
            AamzonReviewer = new MailXaminerAmazonReviewer();
            AamzonReviewer.eSubjectFound += new MailXaminerAmazonReviewer.SubjectFound(AamzonReviewer_eSubjectFound);
            AamzonReviewer.eReviewerFound += new MailXaminerAmazonReviewer.ReviewerFound(AamzonReviewer_eReviewerFound);
            AamzonReviewer.eSubjectCommentsFound += new MailXaminerAmazonReviewer.SubjectCommentsFound(AamzonReviewer_eSubjectCommentsFound);
            AamzonReviewer.eMailFound += new MailXaminerAmazonReviewer.MailFoundHandler(AamzonReviewer_eMailFound);
            AamzonReviewer.eGetMailForAmazonClient += new MailXaminerAmazonReviewer.GetMailForAmazonClient(AamzonReviewer_eGetMailForAmazonClient);
            AamzonReviewer.eReviewerStatusFound += new MailXaminerAmazonReviewer.ReviewerStatusFound(AamzonReviewer_eReviewerStatusFound);
            AamzonReviewer.eMailImportanceFound += new MailXaminerAmazonReviewer.MailImportanceFound(AamzonReviewer_eMailImportanceFound);
        }

        #endregion

        /// <summary>
        /// The importance rows collected here are what prepareReview_GetMailImportanceDetailsEvent
        /// hands back as its table.
        /// </summary>
        private void AamzonReviewer_eMailImportanceFound(SubjectDetailsReviewVO p_SubjectDetailsReviewVO)
        {
            try
            {
                // Unlike the status handler, this does not check prepareReview for null; the
                // resulting exception is caught and logged.
                prepareReview.AddMailImportance(p_SubjectDetailsReviewVO);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AamzonReviewer_eMailImportanceFound", ex);
            }
        }

        /// <summary>
        /// Turns each status from the client into a ReviewerStatusInfo holding the reviewer's ID,
        /// display name and status. A missing review control is logged and the status is not
        /// recorded.
        /// </summary>
        private void AamzonReviewer_eReviewerStatusFound(SubjectReviewVO reviewerStatus)
        {
            try
            {
                if (prepareReview != null)
                {
                    PrepareSmartReview.ReviewerStatusInfo rst = new PrepareSmartReview.ReviewerStatusInfo();
                    rst.ReviewerID = reviewerStatus.ReviewerID;
                    // The display name is taken from reviewers prepareReview already holds, so
                    // reviewer details should arrive before statuses for names to resolve.
                    rst.ReviewerName = prepareReview.GetReviewerDisplayNameFromReviewerID(reviewerStatus.ReviewerID);
                    rst.ReviewStatus = reviewerStatus.Status;
                    prepareReview.AddReviewerStatus(rst);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "AamzonReviewer_eReviewerStatusFound", "prepareReview object is null.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AamzonReviewer_eReviewerStatusFound", ex);
            }
        }

        /// <summary>
        /// Passes the client's mail request straight to the owner. If nothing is subscribed,
        /// objMail keeps whatever value the client passed in.
        /// </summary>
        private void AamzonReviewer_eGetMailForAmazonClient(ref TORTEZA.SysMessagingItems.Mail objMail, TORTEZA.SysMessagingItems.MailID ID, string pMD5, bool param)
        {
            if (eGetMailForAmazonClient != null)
                eGetMailForAmazonClient(ref objMail, ID, pMD5, param);
        }

        internal void Init()
        {
            // With no credentials the login control is shown first, and the review controls load
            // only after a sign-in succeeds. Once signed in, Init loads the review controls
            // directly.
            if (cred == null)
            {
                LoginUserControl login = new LoginUserControl();
                login.OnSignIn += new LoginUserControl.OnSignInHandler(login_OnSignIn);
                login.Dock = DockStyle.Fill;
                sysPanelCanvas.Controls.Add(login);
                sysPanelCanvas.BorderStyle = BorderStyle.FixedSingle;
                // Mode-specific buttons are set while the login control is still showing, so the
                // footer already matches the mode before sign-in.
                SetControlVisibility();
                btnRefresh.Visible = false;
            }
            else
            {
                SetControlVisibility();
                btnRefresh.Visible = false;
                if (mode == SmartReviewMode.SEND_REVIEW)
                {
                    LoadPrepareSmartReviewUserCtrl();
                }
                else
                {
                    LoadOpenReviewUserControl();
                }
            }
        }

        /// <summary>
        /// In OPEN_REVIEW mode, Close replaces Send and Cancel. Because they occupy the same
        /// positions, only one button of each pair is visible at a time.
        /// </summary>
        private void SetControlVisibility()
        {
            if (mode == SmartReviewMode.SEND_REVIEW)
            {
                buttonCancel.Visible = true;
                buttonSend.Visible = true;
                buttonClose.Visible = false;
                // Refresh stays hidden while sending. In the other mode it is left as it is and
                // made visible only after a subject has been opened.
                btnRefresh.Visible = false;
            }
            else
            {
                buttonCancel.Visible = false;
                buttonSend.Visible = false;
                buttonClose.Visible = true;
            }
        }

        /// <summary>
        /// Sets the value that worker_DoWork sends as the case to search and that
        /// bgSendForReviewWorker_DoWork places in ReviewData.CaseName.
        /// </summary>
        internal void SetCaseName(string CaseName)
        {
            syslblCaseNameValue.Text = CaseName;
        }

        /// <summary>
        /// Writes each found mail row into the current review control with no null check or try
        /// block, so a review control must already be hosted.
        /// </summary>
        private void AamzonReviewer_eMailFound(SubjectDetailVO subject)
        {
            prepareReview.AddMail(subject);
        }

        /// <summary>
        /// Each comment returned by the client is appended to the current review control in the
        /// same unguarded way as the mails above.
        /// </summary>
        private void AamzonReviewer_eSubjectCommentsFound(SubjectReviewCommentVO subject)
        {
            prepareReview.AddComment(subject);
        }

        private void AamzonReviewer_eReviewerFound(UserVO reviewer)
        {
            // In SEND_REVIEW mode reviewers go into the pick list; in OPEN_REVIEW mode they are
            // added as reviewers of the opened subject.
            if (mode == SmartReviewMode.SEND_REVIEW)
                prepareReview.AddReviewerToList(reviewer);
            else
                prepareReview.AddReviewer(reviewer);
        }

        /// <summary>
        /// Subjects that arrive while no subject list exists are dropped without being logged.
        /// </summary>
        private void AamzonReviewer_eSubjectFound(SubjectVO subject)
        {
            if (openReview != null)
            {
                openReview.AddSubject(subject);
            }
        }

        /// <summary>
        /// Stores the table without loading anything; it does the same job as SetMailListValues.
        /// </summary>
        internal void AddReviewMails(DataTable tab)
        {
            dtReviewMails = tab;
        }

        private void login_OnSignIn(string username, string password, out bool result)
        {
            cred = new Credentials();
            cred.Username = username;
            cred.Password = password;
            // Credentials are stored before validation because ValidateLoginDetails needs them. On
            // failure they are cleared so the next Init shows the login control again.
            result = AamzonReviewer.ValidateLoginDetails(cred);
            if (result)
            {
                SetControlVisibility();
                if (mode == SmartReviewMode.SEND_REVIEW)
                {
                    LoadPrepareSmartReviewUserCtrl();
                }
                else
                {
                    LoadOpenReviewUserControl();
                }
            }
            else
                cred = null;
        }

        private void LoadPrepareSmartReviewUserCtrl()
        {
            // SEND_REVIEW needs the selected mails set first, through the three-argument
            // constructor, AddReviewMails or SetMailListValues. Without them this throws, and
            // neither Init nor login_OnSignIn catches it.
            if (dtReviewMails != null)
            {
                // Clearing the canvas removes the login control or any earlier content before the
                // new review control is added.
                sysPanelCanvas.Controls.Clear();
                prepareReview = new PrepareSmartReview();
                // The selected mails fill the grid before the control is shown. Only the reviewer,
                // comment and item events are wired for sending, not the detail, status or
                // importance events used when a subject is opened.
                prepareReview.AddMailList(dtReviewMails);
                prepareReview.eGetReviewers += new PrepareSmartReview.GetReviewersHandler(prepareReview_eGetReviewers);
                prepareReview.eGetAllReviewComments += new PrepareSmartReview.GetAllReviewCommentsHandler(prepareReview_eGetAllReviewComments);
                prepareReview.eGetItem += new PrepareSmartReview.GetItemHandler(prepareReview_eGetItem);
                sysPanelCanvas.Controls.Add(prepareReview);
            }
            else
            {
                throw new Exception("Mail List not initialized");
            }
        }

        /// <summary>
        /// Forwards an item request from the review control to the owner's eGetItem and returns its
        /// result, or null when nothing is subscribed.
        /// </summary>
        private object prepareReview_eGetItem(object itemID)
        {
            if (eGetItem != null)
            {
                return eGetItem(itemID);
            }

            return null;
        }

        /// <summary>
        /// Shows the subject list and starts filling it. Errors while building the list are logged
        /// rather than passed back to Init or the login handler.
        /// </summary>
        private void LoadOpenReviewUserControl()
        {
            try
            {
                // Removes the login control, or a review control left from an earlier opened
                // subject, before the list goes back on the canvas.
                sysPanelCanvas.Controls.Clear();
                // The subject list control is created once and reused, so eGetAllMails is attached
                // only once even when this method runs again.
                if (openReview == null)
                {
                    openReview = new SmartReviewSubjectListUserControl();
                    openReview.eGetAllMails += new SmartReviewSubjectListUserControl.GetAllMailsHandler(openReview_eGetAllMails);
                }
                openReview.Dock = DockStyle.Fill;
                sysPanelCanvas.Controls.Add(openReview);
                btnRefresh.Visible = false;
                System.ComponentModel.BackgroundWorker bgWorker = new System.ComponentModel.BackgroundWorker();
                bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(worker_DoWork);
                bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // A fresh worker is used for each load. worker_DoWork asks for every subject of
                // the case named in the label, and the subjects are added to openReview through
                // eSubjectFound.
                bgWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadOpenReviewUserControl", ex);
            }
        }

        private delegate void ShowLoadingDelegate(bool ShowRefreshing);

        /// <summary>
        /// The spinner is shared, and the flag only chooses the caption beside it: "Loading" for
        /// subject and mail loads, "Refreshing" for the refresh worker.
        /// </summary>
        private void ShowLoading(bool ShowRefreshing)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowLoadingDelegate(ShowLoading), ShowRefreshing);
                }
                else
                {

                    mgr_loadingCircle.Visible = true;
                    mgr_loadingCircle.Enabled = true;
                    mgr_loadingCircle.Active = true;
                    if (ShowRefreshing == false)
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

        private delegate void NoParamDelegate();

        /// <summary>
        /// Resets the spinner and both captions no matter which caption ShowLoading chose, so a
        /// single call serves both paths.
        /// </summary>
        private void HideLoading()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(HideLoading));
                }
                else
                {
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

        /// <summary>
        /// The reviewers returned for the subject come back through eReviewerFound. Outside
        /// SEND_REVIEW mode that handler adds them to the opened subject's reviewer list, which the
        /// status handler later uses to look up display names.
        /// </summary>
        private void prepareReview_GetReviewerDetailsEvent(UInt64 SubjectID)
        {
            AamzonReviewer.GetReviewersDetailsForSubjectID(SubjectID);
        }



        /// <summary>
        /// ShowDialog blocks until CloseProgress closes the dialog. Because the instance is kept in
        /// frmLoading, later sends show the same dialog again.
        /// </summary>
        private void ShowProgress()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(ShowProgress));
                }
                else
                {
                    if (frmLoading == null)
                    {
                        frmLoading = new SendForReviewProgress();
                    }
                    frmLoading.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgress", ex);
            }
        }

        /// <summary>
        /// Closing a form shown with ShowDialog hides it without disposing it, which is why
        /// ShowProgress can show the same instance again. If no dialog exists, nothing happens.
        /// </summary>
        private void CloseProgress()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(CloseProgress));
                }
                else
                {
                    if (frmLoading != null)
                        frmLoading.Close();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgress", ex);
            }
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ShowLoading(false);
            // The case name comes from the label text, so SetCaseName or the constructor must set
            // it before loading; otherwise the designer text "Test Case" is sent.
            AamzonReviewer.GetAllSubjectsForGivenCase(syslblCaseNameValue.Text);
        }

        /// <summary>
        /// Hides the loading indicator whether or not the subject query succeeded, since
        /// worker_DoWork has no try block and any exception ends up on the completion arguments.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            HideLoading();
        }

        private void openReview_eGetAllMails(SubjectVO subject)
        {
            ShowLoading(false);
            // The control must exist before OpenSubject and GetAllMailsForGivenSubject run,
            // because their callbacks write into prepareReview. These calls run on the calling
            // thread; the loading indicator is shown only until they return.
            AddPrepareSmartReviewControlAndSetSubjectDetails(subject);
            AamzonReviewer.OpenSubject(subject);
            AamzonReviewer.GetAllMailsForGivenSubject(subject.SubjectID);
            HideLoading();
        }

        /// <summary>
        /// Replaces the subject list with a review control for the chosen subject and wires the
        /// nine events that load its reviewers, comments, statuses, importance details and
        /// technician data.
        /// </summary>
        private void AddPrepareSmartReviewControlAndSetSubjectDetails(SubjectVO p_SubjectVO)
        {
            try
            {
                // When the canvas is empty nothing is replaced and prepareReview keeps its earlier
                // value, so the mail and comment callbacks that follow reach the earlier control,
                // or none.
                if (sysPanelCanvas.Controls.Count > 0)
                {
                    if (sysPanelCanvas.Controls.Contains(openReview))
                    {
                        sysPanelCanvas.Controls.Remove(openReview);
                    }

                    // A new PrepareSmartReview is built for every opened subject. The event
                    // handlers below are removed before being added so that each one is attached
                    // only once per instance.
                    prepareReview = new PrepareSmartReview(p_SubjectVO);
                    prepareReview.eGetReviewers -= new PrepareSmartReview.GetReviewersHandler(prepareReview_eGetReviewers);
                    prepareReview.eGetReviewers += new PrepareSmartReview.GetReviewersHandler(prepareReview_eGetReviewers);

                    prepareReview.eGetAllReviewComments -= new PrepareSmartReview.GetAllReviewCommentsHandler(prepareReview_eGetAllReviewComments);
                    prepareReview.eGetAllReviewComments += new PrepareSmartReview.GetAllReviewCommentsHandler(prepareReview_eGetAllReviewComments);

                    prepareReview.eGetAllReviewCommentsForSubjIDAndRevierwerID -= new PrepareSmartReview.GetAllReviewCommentsForSubjIDAndReviewerIDHandler(prepareReview_eGetAllReviewCommentsForSubjIDAndRevierwerID);
                    prepareReview.eGetAllReviewCommentsForSubjIDAndRevierwerID += new PrepareSmartReview.GetAllReviewCommentsForSubjIDAndReviewerIDHandler(prepareReview_eGetAllReviewCommentsForSubjIDAndRevierwerID);

                    prepareReview.eGetItem -= new PrepareSmartReview.GetItemHandler(prepareReview_eGetItem);
                    prepareReview.eGetItem += new PrepareSmartReview.GetItemHandler(prepareReview_eGetItem);

                    prepareReview.GetReviewerDetailsEvent -= new PrepareSmartReview.GetReviewerDetailsDelegate(prepareReview_GetReviewerDetailsEvent);
                    prepareReview.GetReviewerDetailsEvent += new PrepareSmartReview.GetReviewerDetailsDelegate(prepareReview_GetReviewerDetailsEvent);

                    prepareReview.GetReviewersStatusEvent -= new PrepareSmartReview.GetReviewersStatusDelegate(prepareReview_GetReviewersStatusEvent);
                    prepareReview.GetReviewersStatusEvent += new PrepareSmartReview.GetReviewersStatusDelegate(prepareReview_GetReviewersStatusEvent);

                    prepareReview.eGetTechnicianDetailsEvent -= new PrepareSmartReview.GetTechnicianDetailsDeleagte(prepareReview_eGetTechnicianDetailsEvent);
                    prepareReview.eGetTechnicianDetailsEvent += new PrepareSmartReview.GetTechnicianDetailsDeleagte(prepareReview_eGetTechnicianDetailsEvent);

                    prepareReview.eAddTechnicianCommentForReviewerID -= new PrepareSmartReview.AddTechnicianCommentForReviewerIDDeleagte(prepareReview_eAddTechnicianCommentForReviewerID);
                    prepareReview.eAddTechnicianCommentForReviewerID += new PrepareSmartReview.AddTechnicianCommentForReviewerIDDeleagte(prepareReview_eAddTechnicianCommentForReviewerID);

                    prepareReview.GetMailImportanceDetailsEvent -= new PrepareSmartReview.GetMailImportanceDetailsDelegate(prepareReview_GetMailImportanceDetailsEvent);
                    prepareReview.GetMailImportanceDetailsEvent += new PrepareSmartReview.GetMailImportanceDetailsDelegate(prepareReview_GetMailImportanceDetailsEvent);

                    // The grid is given an empty open-review table before the control is shown;
                    // the mails then arrive row by row through eMailFound after
                    // GetAllMailsForGivenSubject.
                    prepareReview.AddMailList(prepareReview.GetEmptyOpenReviewDT());

                    sysPanelCanvas.Controls.Add(prepareReview);
                    // This runs after the control is added to the canvas, so whatever the subject
                    // details request is already displayed.
                    prepareReview.LoadSubjectDetails();
                    SetControlVisibility();
                    btnRefresh.Visible = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddPrepareSmartReviewControlForOpenReview", ex);
            }
        }

        private DataTable prepareReview_GetMailImportanceDetailsEvent(UInt64 SubjectID, object p_MailID)
        {
            // The request fills the importance table through eMailImportanceFound callbacks before
            // the table is returned, assuming the client raises them before returning. The mail ID
            // is sent as a string; a null ID gives an empty string.
            AamzonReviewer.GetMailImportanceStatusDetails(SubjectID, Convert.ToString(p_MailID));
            return prepareReview.GetMailImportanceDT();
        }

        /// <summary>
        /// Returns the client's answer on whether the technician comment was stored, and false when
        /// the call throws.
        /// </summary>
        private bool prepareReview_eAddTechnicianCommentForReviewerID(UInt64 SubjectID, UInt64 ReviewerID, string Comment)
        {
            try
            {
                return AamzonReviewer.AddTechnicianComment(SubjectID, ReviewerID, Comment);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "prepareReview_eAddTechnicianCommentForReviewerID", ex);
            }

            return false;
        }

        /// <summary>
        /// Returns the signed-in user's details, or null when the client call fails.
        /// </summary>
        private UserVO prepareReview_eGetTechnicianDetailsEvent()
        {
            UserVO technicianVO = null;
            try
            {
                technicianVO = AamzonReviewer.GetLoggedInUserDetails();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "prepareReview_eGetTechnicianDetailsEvent", ex);
            }

            return technicianVO;
        }


        private void prepareReview_eGetAllReviewCommentsForSubjIDAndRevierwerID(UInt64 SubjectID, UInt64 ReviewerID, bool Refresh)
        {
            try
            {
                // Without a refresh the two-argument overload is used, so the client's default
                // applies.
                if (Refresh == false)
                {
                    AamzonReviewer.GetReviewComments(SubjectID, ReviewerID);
                }
                else
                {
                    AamzonReviewer.GetReviewComments(SubjectID, ReviewerID, Refresh);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "prepareReview_eGetAllReviewCommentsForSubjIDAndRevierwerID", ex);
            }
        }

        /// <summary>
        /// Uses the overload without the refresh flag, unlike the refresh worker, which passes
        /// true.
        /// </summary>
        private void prepareReview_GetReviewersStatusEvent(UInt64 SubjectID)
        {
            try
            {
                AamzonReviewer.GetAllReviewersStatusForSubjectID(SubjectID);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "prepareReview_GetReviewersStatusEvent", ex);
            }
        }

        /// <summary>
        /// Comments for the subject come back through eSubjectCommentsFound into prepareReview.
        /// </summary>
        private void prepareReview_eGetAllReviewComments(UInt64 SubjectID)
        {
            AamzonReviewer.GetAllCommentsForGivenSubject(SubjectID);
        }

        /// <summary>
        /// Reviewers come back through eReviewerFound. In SEND_REVIEW mode they fill the pick list.
        /// </summary>
        private void prepareReview_eGetReviewers()
        {
            AamzonReviewer.GetAllReviewers();
        }

        /// <summary>
        /// Does the same job as AddReviewMails. It must be called before Init in SEND_REVIEW mode
        /// when the form was not built with the three-argument constructor.
        /// </summary>
        public void SetMailListValues(DataTable tab)
        {
            this.dtReviewMails = tab;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // The Cancel result is what a caller of ShowDialog receives. FormClosing still asks
            // for confirmation first.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void SendForSmartReview_FormClosing(object sender, FormClosingEventArgs e)
        {
            System.Windows.Forms.DialogResult result = SysFramework.Tools.SysUtil.ShowAlert(
                                                            MessageClass.str_CompanyName,
                                                            MessageClass.str_ProductName,
                                                            MessageClass.constants.UTIL_MSG_CONFIRM_CLOSE_SMART_REVIEW,
                                                            SysFramework.Tools.Choice.YesNo                 ,
                                                            SysFramework.Tools.IconType.Question);
            // Every close, including Cancel, Close and send paths, asks for confirmation;
            // answering No keeps the form open.
            if (result == System.Windows.Forms.DialogResult.No)
            {
                e.Cancel = true;
            }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            try
            {
                // A false result skips the send with no further message here; IsEnteredDataValid
                // returns false in every mode other than SEND_REVIEW, and also on any exception.
                bool result = IsEnteredDataValid();
                if (result == false)
                    return;

                System.ComponentModel.BackgroundWorker bgSendForReviewWorker = new System.ComponentModel.BackgroundWorker();
                bgSendForReviewWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(bgSendForReviewWorker_DoWork);
                bgSendForReviewWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgSendForReviewWorker_RunWorkerCompleted);
                bgSendForReviewWorker.RunWorkerAsync();

                // ShowDialog blocks this click handler while the send runs. The worker was started
                // first so its completion can close the dialog; CloseProgress runs on the UI
                // thread through the dialog's message loop.
                ShowProgress();

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "buttonSend_Click", ex);
            }
        }

        private void bgSendForReviewWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            bool result = false;
            try
            {
                // The progress dialog is closed before the result alert appears, so the alert does
                // not open behind a modal window.
                CloseProgress();
                // If DoWork returned early without setting e.Result, this cast throws and the
                // failure is only logged.
                result = (bool)e.Result;
                if (result)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                    MessageClass.str_ProductName,
                    MessageClass.constants.UTIL_MSG_SEND_FOR_SMART_REVIEW_SUCCEED, 
                    SysFramework.Tools.Choice.Ok, 
                    SysFramework.Tools.IconType.Information);                    
                }
                else
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                    MessageClass.str_ProductName,
                    MessageClass.constants.UTIL_MSG_SEND_FOR_SMART_REVIEW_ERROR,                    
                    SysFramework.Tools.Choice.Ok,
                    SysFramework.Tools.IconType.Information);                    
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "bgWorker_RunWorkerCompleted", ex);
            }           
        }

        /// <summary>
        /// Collects the case name, the comment, the title, the cached mail table and a comma-joined
        /// list of reviewer user IDs into one ReviewData, then hands it to the client.
        /// </summary>
        private void bgSendForReviewWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            bool result = false;
            try
            {
                ReviewData review = new ReviewData();
                review.CaseName = syslblCaseNameValue.Text;
                // This runs on a worker thread; GetControlValue reads the control through Invoke.
                // An italic comment box yields null, which Convert.ToString turns into an empty
                // string, so italic text is treated as no comment.
                review.Comment = Convert.ToString(GetControlValue(prepareReview.richTextBoxExComments));
                // The title goes through the same UI-thread read; any control type other than
                // TextBoxX or RichTextBoxEx also yields null and so an empty subject.
                review.Subject = Convert.ToString(GetControlValue(prepareReview.textBoxTitleValue));
                review.mails = prepareReview.sysDataGridViewMailList.m_dtCacheSource;
                bool IsValueAdded = false;
                // The reviewer grid must have at least one row. Otherwise the method returns with
                // e.Result unset, so the completion handler's (bool) cast of null throws and is
                // only logged; the error alert shown just below is the one the user sees.
                if (prepareReview.sysDataGridViewReviewer.m_dtCacheSource != null && prepareReview.sysDataGridViewReviewer.m_dtCacheSource.Rows.Count > 0)
                {
                    foreach (DataRow dr in prepareReview.sysDataGridViewReviewer.m_dtCacheSource.Rows)
                    {
                        try
                        {
                            // The comma goes in only after a reviewer has been added, so rows with
                            // a null user object are skipped without leaving a leading or doubled
                            // comma. For example, user IDs 12 and 40 with a null row between them
                            // give "12,40".
                            if (IsValueAdded)
                            {
                                review.ReviewerIds += ",";
                            }
                            UserVO objUserVO = null;
                            if (dr[MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj] != DBNull.Value)
                            {
                                objUserVO = (UserVO)dr[MessageClass.constants.ReviewerDTColNames.ReviewerListDTObj];
                                review.ReviewerIds += objUserVO.UserID.ToString();
                                IsValueAdded = true;
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, "bgSendForReviewWorker_DoWork", ":: foreach->REVIEWER_LIST_DATATABLE_OBJECT is null :: ");
                            }
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "bgSendForReviewWorker_DoWork", ":: foreach-> Message:'" + Ex.Message + "' ::");
                        }
                    }
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "bgSendForReviewWorker_DoWork", "prepareReview.sysDataGridViewMailList.m_dtCacheSource is either null or there are no rows.");
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName,
                                        MessageClass.str_ProductName,
                                        MessageClass.constants.UTIL_MSG_SEND_FOR_SMART_REVIEW_ERROR,
                                        SysFramework.Tools.Choice.Ok,
                                        SysFramework.Tools.IconType.Information);
                    return;
                }
                // The flag is set just before SendForReview, on every send.
                AamzonReviewer.InsertInTransaction = true;
                result = AamzonReviewer.SendForReview(review);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "bgSendForReviewWorker_DoWork", ex);
            }

            // e.Result is always a bool on this path; any exception inside the try leaves it
            // false, so the completion handler shows the error alert.
            e.Result = result;
        }

        /// <summary>
        /// Result stays false unless the form is in SEND_REVIEW mode and the review control's own
        /// validation passes.
        /// </summary>
        private bool IsEnteredDataValid()
        {
            bool result = false;
            try
            {
                if (mode == SmartReviewMode.SEND_REVIEW)
                {
                    // This throws a NullReferenceException when prepareReview was never loaded;
                    // the exception is caught below and counts as invalid data.
                    result = prepareReview.ValidateData();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsEnteredDataValid", ex);
            }
            return result;
        }

        private void worker_SendForReview(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
        }

        /// <summary>
        /// Signature used to re-enter GetControlValue on the control's UI thread and carry its
        /// value back.
        /// </summary>
        private delegate object GetControlValueDelegate(Control p_objControl);

        /// <summary>
        /// Returns null for a null control, for a control of any other type, for an italic
        /// RichTextBoxEx, and when reading the control throws.
        /// </summary>
        private object GetControlValue(Control p_objControl)
        {
            object objValue = null;
            try
            {
                if (p_objControl != null)
                {
                    if (p_objControl.InvokeRequired)
                    {
                        // Invoke returns the value produced on the UI thread, so the recursive
                        // call's result comes back to the worker.
                        objValue = p_objControl.Invoke(new GetControlValueDelegate(GetControlValue), p_objControl);
                    }
                    else
                    {
                        // Controls are matched by exact type name, so subclasses of TextBoxX or
                        // RichTextBoxEx do not match and give null.
                        switch (p_objControl.GetType().FullName)
                        {
                            case "DevComponents.DotNetBar.Controls.TextBoxX":
                                {
                                    objValue = ((DevComponents.DotNetBar.Controls.TextBoxX)p_objControl).Text;
                                    break;
                                }
                            case "DevComponents.DotNetBar.Controls.RichTextBoxEx":
                                {
                                    RichTextBoxEx objRTB = (RichTextBoxEx)p_objControl;
                                    if (objRTB.Font.Italic == false)
                                    {
                                        objValue = objRTB.Text;
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetControlValue", ex);
            }
            return objValue;
        }

        /// <summary>
        /// Close still goes through the FormClosing confirmation, so answering No keeps the dialog
        /// open.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only OPEN_REVIEW needs a change at load time. In send mode the designer's defaults
        /// already show Send and Cancel.
        /// </summary>
        private void SmartReviewSendFrm_Load(object sender, EventArgs e)
        {
            if (mode == SmartReviewMode.OPEN_REVIEW)
            {
                HideAndOrUnhideControlsForOpenReview();    
            }
        }

        /// <summary>
        /// Applies the same button layout that SetControlVisibility gives OPEN_REVIEW, marshalling
        /// to the UI thread when called from another thread.
        /// </summary>
        private void HideAndOrUnhideControlsForOpenReview()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(HideAndOrUnhideControlsForOpenReview));
                }
                else
                {
                    this.buttonCancel.Visible = false;
                    this.buttonSend.Visible = false;
                    this.buttonClose.Visible = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "HideAndOrUnhideControlsForOpenReview", ex);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                // RunWorkerAsync throws InvalidOperationException if the previous refresh is still
                // running; that is caught and logged here, so a second click during a refresh is
                // ignored and no second status query starts.
                m_bgRefreshWorker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnRefresh_Click", ex);
            }
        }

      }
}

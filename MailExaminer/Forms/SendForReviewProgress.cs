/*
 * Shows a small borderless window with a title, a status line and an image while work runs
 * elsewhere. The constructor that takes ProgressDetails fills all three plus the font, while
 * AssignValues can later change only the text and the font. SetValue and SetForeColor move their
 * work onto the form's UI thread with Invoke when called from another thread. On Load the size and
 * the header and footer rows are reset to their designed values, and they are collapsed only if
 * ShowHeaderAndFooters is false by then. Errors are logged and never rethrown.
 */
using Logger;
using SysFramework.Tools.SysLabel;
using SysFramework.Tools.SysPanel;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    public class SendForReviewProgress : Form
    {
        #region Variables
        private const string CLASS_NAME = "SendForReviewProgress";
        private ExceptionLogger m_objLogFile;

        private IContainer components = null;
        internal SysLabel lblTitle;
        private Panel panel_Body;
        private PictureBox pictureBox_Progress;
        private TableLayoutPanel tableLayoutPanel_Main;
        private SysPanel panel_Header;
        private Panel panel_Bottom;
        private Label lblProgressLabel;
        private Panel pnlMain;
        #endregion

        #region Properties

        /// <summary>
        /// Backing field for ProgressLabelForeColor. It reaches the label only through
        /// SetForeColor, which runs once in the Load handler, so changing the property after Load
        /// does not recolor the label.
        /// </summary>
        Color m_ProgressLabelForeColor = Color.DarkGreen;
        /// <summary>
        /// Both constructors set this to true. It must be set to false before the form loads,
        /// because HideHeadersAndFooters checks it only from the Load handler.
        /// </summary>
        public bool ShowHeaderAndFooters { get; set; }

        public Color ProgressLabelForeColor
        {
            get { return m_ProgressLabelForeColor; }
            set { m_ProgressLabelForeColor = value; }
        }
        #endregion

        #region Constructor
        public SendForReviewProgress()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
            this.ShowHeaderAndFooters = true;
        }

        /// <summary>
        /// Any exception here, including one from InitializeComponent, is logged and swallowed, so
        /// the caller may get a form that was only partly built.
        /// </summary>
        public SendForReviewProgress(ProgressDetails p_ProgressDetails)
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            string strMethodName = "Progress";
            try
            {
                InitializeComponent();
                this.ShowHeaderAndFooters = true;

                SetValue(p_ProgressDetails, true);

            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
        }
        #endregion

        private void HideHeadersAndFooters ()
        {
            try
            {
                if (!this.ShowHeaderAndFooters)
                {
                    // The sum is read before the rows are zeroed, while the panels still have
                    // their shown heights. With the designed heights of 21 and 33 it is 54, so the
                    // next step reduces the form height by 54 - 40 = 14, from 132 to 118.
                    int intTempHeight = (panel_Header.Height + panel_Bottom.Height);
                    tableLayoutPanel_Main.RowStyles[0].Height = 0;
                    tableLayoutPanel_Main.RowStyles[0].SizeType = SizeType.Absolute;
                    tableLayoutPanel_Main.RowStyles[2].Height = 0;
                    tableLayoutPanel_Main.RowStyles[2].SizeType = SizeType.Absolute;
                    this.Height -= (intTempHeight - 40);
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "HideHeadersAndFooters", objException);
            }
        }

        #region Methods
        /// <summary>
        /// Passes false, so the image set at construction is never replaced. Only the title, the
        /// status text and the font change.
        /// </summary>
        public void AssignValues(ProgressDetails p_ProgressDetails)
        {
            SetValue(p_ProgressDetails, false);
            p_ProgressDetails = null;
        }

        private void SetValue(ProgressDetails p_ProgressDetails, bool SetProgressImage)
        {
            string strMethodName = "SetValue";

            try
            {
                // Invoke calls SetValue again on the UI thread with the same two arguments and
                // waits until that call finishes.
                if (this.InvokeRequired)
                {
                    this.Invoke(new AssignValuesDelegate(this.SetValue), new object[] { p_ProgressDetails, SetProgressImage });
                }
                else
                {
                    // With null details the form is left unchanged.
                    if (p_ProgressDetails != null)
                    {
                        lblTitle.Text = p_ProgressDetails.FormTitle;
                        lblProgressLabel.Text = p_ProgressDetails.ProgressLabel;

                        if (SetProgressImage && p_ProgressDetails.ProgressImage != null)
                        {
                            // Clears the designer's background image so it does not show behind
                            // the supplied image.
                            pictureBox_Progress.BackgroundImage = null;
                            pictureBox_Progress.Image = p_ProgressDetails.ProgressImage;
                        }

                        //Set font if the font is available
                        if (p_ProgressDetails.objFont != null)
                        {
                            // Replaces the font of the form and of both labels, which overrides
                            // the title's bold Tahoma set in InitializeComponent.
                            SetFont(p_ProgressDetails.objFont);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
            finally
            {
                p_ProgressDetails = null;
                strMethodName = null;
            }
        }

        private void SetFont(Font p_Font)
        {
            string strMethodName = "SetFont";

            try
            {
                if (p_Font != null)
                {
                    this.Font = p_Font;
                    lblProgressLabel.Font = p_Font;
                    lblTitle.Font = p_Font;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, objException);
            }
            finally
            {
                p_Font = null;
                strMethodName = null;
            }
        }

        private delegate void NoParamDelegate ();
        private void SetForeColor ()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Same thread handoff as in SetValue, with no arguments to pass.
                    this.Invoke(new NoParamDelegate (this.SetForeColor));
                }
                else 
                {
                    lblProgressLabel.ForeColor = m_ProgressLabelForeColor;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetForeColor", objException);
            }
        }

        #endregion
        private void SendForReviewProgress_Load(object sender, EventArgs e)
        {
            try
            {
                // Restores the designed size, and the next steps restore the header row to 21 and
                // the bottom row to 33. HideHeadersAndFooters therefore always computes its shrink
                // from the full layout.
                this.Size = new System.Drawing.Size(217, 132);
                SetForeColor();
                //Modified Size for Hiding Header & Footer in Send For Review Window
                tableLayoutPanel_Main.RowStyles[0].Height = 21;
                tableLayoutPanel_Main.RowStyles[0].SizeType = SizeType.Absolute;
                tableLayoutPanel_Main.RowStyles[2].Height = 33;
                tableLayoutPanel_Main.RowStyles[2].SizeType = SizeType.Absolute;
                HideHeadersAndFooters();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, "SendForReviewProgress_Load", objException);
            }

        }

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a one-column table with three rows: a 21 px header, a body that fills the rest,
        /// and a 33 px bottom panel. It also wires the Load handler, so every constructor must call
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SendForReviewProgress));
            this.panel_Body = new Panel();
            this.lblProgressLabel = new Label();
            this.pictureBox_Progress = new PictureBox();
            this.tableLayoutPanel_Main = new TableLayoutPanel();
            this.panel_Header = new SysPanel();
            this.lblTitle = new SysLabel();
            this.panel_Bottom = new Panel();
            this.pnlMain = new Panel();
            this.panel_Body.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_Progress)).BeginInit();
            this.tableLayoutPanel_Main.SuspendLayout();
            this.panel_Header.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_Body
            // 
            this.panel_Body.BackColor = Color.White;
            this.panel_Body.BorderStyle = BorderStyle.FixedSingle;
            this.panel_Body.Controls.Add(this.lblProgressLabel);
            this.panel_Body.Controls.Add(this.pictureBox_Progress);
            this.panel_Body.Dock = DockStyle.Fill;
            this.panel_Body.Location = new Point(0, 21);
            this.panel_Body.Margin = new Padding(0);
            this.panel_Body.Name = "panel_Body";
            this.panel_Body.Size = new Size(215, 76);
            this.panel_Body.TabIndex = 1;
            // 
            // lblProgressLabel
            // 
            this.lblProgressLabel.Anchor = AnchorStyles.Left;
            this.lblProgressLabel.BackColor = Color.Transparent;
            this.lblProgressLabel.ForeColor = Color.DarkGreen;
            this.lblProgressLabel.Location = new Point(77, 31);
            this.lblProgressLabel.Name = "lblProgressLabel";
            this.lblProgressLabel.Size = new Size(127, 13);
            this.lblProgressLabel.TabIndex = 2;
            this.lblProgressLabel.Text = "Please wait...";
            // 
            // pictureBox_Progress
            // 
            this.pictureBox_Progress.Anchor = AnchorStyles.Left;
            this.pictureBox_Progress.BackColor = Color.Transparent;
            this.pictureBox_Progress.BackgroundImage = MailExaminer.Properties.Resources.sending_mail;
            this.pictureBox_Progress.BackgroundImageLayout = ImageLayout.Zoom;
            this.pictureBox_Progress.InitialImage = null;
            this.pictureBox_Progress.Location = new Point(4, 3);
            this.pictureBox_Progress.Margin = new Padding(0);
            this.pictureBox_Progress.Name = "pictureBox_Progress";
            this.pictureBox_Progress.Size = new Size(68, 68);
            this.pictureBox_Progress.TabIndex = 1;
            this.pictureBox_Progress.TabStop = false;
            // 
            // tableLayoutPanel_Main
            // 
            this.tableLayoutPanel_Main.AutoSize = true;
            this.tableLayoutPanel_Main.ColumnCount = 1;
            this.tableLayoutPanel_Main.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Body, 0, 1);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Header, 0, 0);
            this.tableLayoutPanel_Main.Controls.Add(this.panel_Bottom, 0, 2);
            this.tableLayoutPanel_Main.Dock = DockStyle.Fill;
            this.tableLayoutPanel_Main.Location = new Point(0, 0);
            this.tableLayoutPanel_Main.Margin = new Padding(0);
            this.tableLayoutPanel_Main.Name = "tableLayoutPanel_Main";
            this.tableLayoutPanel_Main.RowCount = 3;
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 21F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            this.tableLayoutPanel_Main.Size = new Size(215, 130);
            this.tableLayoutPanel_Main.TabIndex = 2;
            // 
            // panel_Header
            // 
            this.panel_Header.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.panel_Header.Controls.Add(this.lblTitle);
            this.panel_Header.Dock = DockStyle.Fill;
            this.panel_Header.DoubleBuffer = false;
            this.panel_Header.IsCurledEdge = false;
            this.panel_Header.Location = new Point(0, 0);
            this.panel_Header.Margin = new Padding(0);
            this.panel_Header.Movable = true;
            this.panel_Header.Name = "panel_Header";
            this.panel_Header.PanelBorderColor = SysPanel.MyEnum.Default;
            this.panel_Header.Size = new Size(215, 21);
            this.panel_Header.TabIndex = 2;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(3, 3);
            this.lblTitle.Movable = true;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(57, 14);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Sending";
            // 
            // panel_Bottom
            // 
            this.panel_Bottom.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.panel_Bottom.Dock = DockStyle.Fill;
            this.panel_Bottom.Location = new Point(0, 97);
            this.panel_Bottom.Margin = new Padding(0);
            this.panel_Bottom.Name = "panel_Bottom";
            this.panel_Bottom.Size = new Size(215, 33);
            this.panel_Bottom.TabIndex = 3;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = BorderStyle.FixedSingle;
            this.pnlMain.Controls.Add(this.tableLayoutPanel_Main);
            this.pnlMain.Dock = DockStyle.Fill;
            this.pnlMain.Location = new Point(0, 0);
            this.pnlMain.Margin = new Padding(0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new Size(217, 132);
            this.pnlMain.TabIndex = 3;
            // 
            // SendForReviewProgress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(217, 132);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = CLASS_NAME;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "UploadProgress";
            this.Load += new EventHandler(this.SendForReviewProgress_Load);
            this.panel_Body.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox_Progress)).EndInit();
            this.tableLayoutPanel_Main.ResumeLayout(false);
            this.panel_Header.ResumeLayout(false);
            this.panel_Header.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        #region InnerClass
        /// <summary>
        /// Matches SetValue's signature so that SetValue can pass itself to Invoke.
        /// </summary>
        private delegate void AssignValuesDelegate(ProgressDetails p_ProgressDetails, bool SetProgressImage);

        //Class to send details to be shown in SendForReviewProgress Form
        public class ProgressDetails
        {
            #region Variable Declaration
            /// <summary>
            /// Any of these fields may be left null. A null ProgressImage or objFont keeps the
            /// current image or font, while a null text is assigned to its label as is.
            /// </summary>
            public string FormTitle;
            public string ProgressLabel;
            public Image ProgressImage;
            public Font objFont;
            #endregion
        }
        #endregion

    }


}

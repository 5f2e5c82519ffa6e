/*
 * A borderless, screen-centred progress dialog whose title, caption, count, Stop button text, bar
 * image and font come from a ProgressDetails bundle. The constructor that takes details fills all
 * of these, including the image. AssignValues later refreshes the text and font but leaves the
 * image, so a worker can push new counts repeatedly. SetValue moves itself onto the UI thread
 * through Invoke when called from another thread. Exceptions are logged, not thrown. Clicking Stop
 * raises StopClickedEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logger;

namespace MailExaminer.Forms
{
    public class Progress : Form
    {
        public const string CLASS_NAME = "Progress";
        /// <summary>
        /// One logger shared by every instance; each catch block in the class reports to it under
        /// CLASS_NAME.
        /// </summary>
        public static ExceptionLogger m_objLogFile = new ExceptionLogger("");
        public event StopClickedDelegate StopClickedEvent;
        /// <summary>
        /// Applied to the Stop button only inside SetFont, so a change here shows only after
        /// details with a font are assigned.
        /// </summary>
        private Color m_ButtonForeColor;
        public delegate void StopClickedDelegate();

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayout_Main;
        private SysFramework.Tools.SysPanel.SysPanel pnlHeader;
        private Panel pnlFooter;
        private SysFramework.Tools.SysLabel.SysLabel lblTitle;
        private Label lblProgressCount;
        private Label lblProgressLabel;
        private Panel pnlProgress;
        private PictureBox pictureBox_Progress;
        private Button btnStop;
        private Panel pnlBack;

        public Color ButtonForeColor
        {
            get
            {
                return m_ButtonForeColor;
            }
            set
            {
                m_ButtonForeColor = value;
            }
        }

        public Progress()
        {
            m_ButtonForeColor = Color.MidnightBlue;
            InitializeComponent();
        }

        /// <summary>
        /// Failures in InitializeComponent or SetValue are logged and swallowed, so the form can be
        /// returned partly initialised.
        /// </summary>
        public Progress(ProgressDetails p_ProgressDetails)
        {
            m_ButtonForeColor = Color.MidnightBlue;
            String strFunctionName = CLASS_NAME;
            try
            {
                InitializeComponent();
                SetValue(p_ProgressDetails, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
            }
        }

        /// <summary>
        /// Passes false, so the picture box keeps whatever image it already shows. Callers may be
        /// on a non-UI thread, because SetValue marshals the call.
        /// </summary>
        public void AssignValues(ProgressDetails p_ProgressDetails)
        {
            SetValue(p_ProgressDetails, false);
            p_ProgressDetails = null;
        }

        private delegate void AssignValuesDelegate(ProgressDetails p_ProgressDetails, bool SetProgressImage);

        private void SetValue(ProgressDetails p_ProgressDetails, bool SetProgressImage)
        {
            String strFunctionName = "SetValue";
            try
            {
                // From a thread other than the one owning the handle, Invoke blocks the caller
                // while the UI thread reruns SetValue with the same arguments; that rerun takes
                // the else branch.
                if (this.InvokeRequired)
                {
                    this.Invoke((Delegate)new AssignValuesDelegate(SetValue), new object[] { p_ProgressDetails, SetProgressImage });
                }
                else
                {
                    // Null details leave every control unchanged. Otherwise each string field is
                    // copied as is, so a null field sets that control's text to null.
                    if (p_ProgressDetails != null)
                    {
                        lblTitle.Text = p_ProgressDetails.FormTitle;
                        btnStop.Text = p_ProgressDetails.StopButtonTitle;
                        lblProgressLabel.Text = p_ProgressDetails.ProgressLabel;
                        lblProgressCount.Text = p_ProgressDetails.ProgressCount;
                        // The designer's bar image stays unless this is the constructor path and
                        // an image was supplied.
                        if (SetProgressImage && p_ProgressDetails.ProgressImage != null)
                        {
                            pictureBox_Progress.Image = p_ProgressDetails.ProgressImage;
                        }
                        if (p_ProgressDetails.objFont != null)
                            SetFont(p_ProgressDetails.objFont);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                p_ProgressDetails = null;
                strFunctionName = null;
            }
        }

        private void SetFont(Font p_Font)
        {
            string strFunctionName = "SetFont";
            try
            {
                if (p_Font != null)
                {
                    this.Font = p_Font;
                    lblProgressLabel.Font = p_Font;
                    lblProgressCount.Font = p_Font;
                    lblTitle.Font = p_Font;
                    // The button gets a bold variant of the given font. Its colour is reapplied
                    // from ButtonForeColor, so that property must be set before details arrive.
                    Font objFont = new Font(p_Font, FontStyle.Bold);
                    btnStop.Font = objFont;
                    btnStop.ForeColor = ButtonForeColor;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, objException);
            }
            finally
            {
                p_Font = null;
                strFunctionName = null;
            }
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // Without a subscriber, the click does nothing.
            if (StopClickedEvent != null)
            {
                //Invoke stop event...
                StopClickedEvent();
            }
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Progress));
            this.tableLayout_Main = new TableLayoutPanel();
            this.lblProgressCount = new Label();
            this.pnlProgress = new Panel();
            this.pictureBox_Progress = new PictureBox();
            this.pnlHeader = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblTitle = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnlFooter = new Panel();
            this.btnStop = new Button();
            this.lblProgressLabel = new Label();
            this.pnlBack = new Panel();
            this.tableLayout_Main.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Progress)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout_Main
            // 
            this.tableLayout_Main.ColumnCount = 2;
            this.tableLayout_Main.ColumnStyles.Add(new ColumnStyle());
            this.tableLayout_Main.ColumnStyles.Add(new ColumnStyle());
            this.tableLayout_Main.Controls.Add(this.lblProgressCount, 1, 1);
            this.tableLayout_Main.Controls.Add(this.pnlProgress, 0, 2);
            this.tableLayout_Main.Controls.Add(this.pnlHeader, 0, 0);
            this.tableLayout_Main.Controls.Add(this.pnlFooter, 0, 3);
            this.tableLayout_Main.Controls.Add(this.lblProgressLabel, 0, 1);
            this.tableLayout_Main.Dock = DockStyle.Fill;
            this.tableLayout_Main.Location = new Point(0, 0);
            this.tableLayout_Main.Margin = new Padding(0);
            this.tableLayout_Main.Name = "tableLayout_Main";
            this.tableLayout_Main.RowCount = 4;
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 22F));
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.tableLayout_Main.RowStyles.Add(new RowStyle(SizeType.Absolute, 34F));
            this.tableLayout_Main.Size = new Size(282, 107);
            this.tableLayout_Main.TabIndex = 0;
            // 
            // lblProgressCount
            // 
            this.lblProgressCount.AutoSize = true;
            this.lblProgressCount.Dock = DockStyle.Fill;
            this.lblProgressCount.Location = new Point(83, 22);
            this.lblProgressCount.Name = "lblProgressCount";
            this.lblProgressCount.Size = new Size(198, 25);
            this.lblProgressCount.TabIndex = 3;
            this.lblProgressCount.Text = "0";
            this.lblProgressCount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlProgress
            // 
            this.tableLayout_Main.SetColumnSpan(this.pnlProgress, 2);
            this.pnlProgress.Controls.Add(this.pictureBox_Progress);
            this.pnlProgress.Dock = DockStyle.Fill;
            this.pnlProgress.Location = new Point(0, 47);
            this.pnlProgress.Margin = new Padding(0);
            this.pnlProgress.Name = "pnlProgress";
            this.pnlProgress.Size = new Size(284, 25);
            this.pnlProgress.TabIndex = 0;
            // 
            // pictureBox_Progress
            // 
            this.pictureBox_Progress.Image = MailExaminer.Properties.Resources.ProgressBar2;
            this.pictureBox_Progress.Location = new Point(8, 7);
            this.pictureBox_Progress.Margin = new Padding(0);
            this.pictureBox_Progress.Name = "pictureBox_Progress";
            this.pictureBox_Progress.Size = new Size(266, 12);
            this.pictureBox_Progress.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_Progress.TabIndex = 4;
            this.pictureBox_Progress.TabStop = false;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.tableLayout_Main.SetColumnSpan(this.pnlHeader, 2);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = DockStyle.Fill;
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new Point(0, 0);
            this.pnlHeader.Margin = new Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new Size(284, 22);
            this.pnlHeader.TabIndex = 0;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Tahoma", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.ForeColor = Color.White;
            this.lblTitle.Location = new Point(2, 4);
            this.lblTitle.Margin = new Padding(0);
            this.lblTitle.Movable = true;
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(67, 14);
            this.lblTitle.TabIndex = 5;
            this.lblTitle.Text = "Exporting";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.tableLayout_Main.SetColumnSpan(this.pnlFooter, 2);
            this.pnlFooter.Controls.Add(this.btnStop);
            this.pnlFooter.Dock = DockStyle.Fill;
            this.pnlFooter.Location = new Point(0, 72);
            this.pnlFooter.Margin = new Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new Size(284, 35);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnStop.FlatStyle = FlatStyle.Flat;
            this.btnStop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.btnStop.ForeColor = Color.MidnightBlue;
            this.btnStop.Location = new Point(200, 6);
            this.btnStop.Margin = new Padding(0);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new Size(75, 23);
            this.btnStop.TabIndex = 0;
            this.btnStop.Text = "Stop";
            this.btnStop.UseCompatibleTextRendering = true;
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new EventHandler(this.btnStop_Click);
            // 
            // lblProgressLabel
            // 
            this.lblProgressLabel.AutoSize = true;
            this.lblProgressLabel.Dock = DockStyle.Fill;
            this.lblProgressLabel.Location = new Point(3, 22);
            this.lblProgressLabel.Name = "lblProgressLabel";
            this.lblProgressLabel.Size = new Size(74, 25);
            this.lblProgressLabel.TabIndex = 2;
            this.lblProgressLabel.Text = "Export Count :";
            this.lblProgressLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // pnlBack
            // 
            this.pnlBack.BorderStyle = BorderStyle.FixedSingle;
            this.pnlBack.Controls.Add(this.tableLayout_Main);
            this.pnlBack.Dock = DockStyle.Fill;
            this.pnlBack.Location = new Point(0, 0);
            this.pnlBack.Margin = new Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new Size(284, 109);
            this.pnlBack.TabIndex = 1;
            // 
            // Progress
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(284, 109);
            this.ControlBox = false;
            this.Controls.Add(this.pnlBack);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Progress";
            this.tableLayout_Main.ResumeLayout(false);
            this.tableLayout_Main.PerformLayout();
            this.pnlProgress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Progress)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlBack.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Plain data carrier passed to the constructor or to AssignValues. A null objFont keeps
        /// the current fonts, and a null ProgressImage keeps the current bar.
        /// </summary>
        public class ProgressDetails
        {
            public String FormTitle;
            public String ProgressLabel;
            public String ProgressCount;
            public Image ProgressImage;
            public String StopButtonTitle;
            public Font objFont;
        }
    }
}

using System;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;
using SYSLocalLibrary;
using TORTEZA.MailExaminerCommon;

namespace MailExaminer.Forms
{
    /// <summary>
    /// The export (or print) progress dialog: the item being exported, the counts so far and a Stop button.
    /// </summary>
    internal class ExportProgress : Form
    {
        internal delegate void StopExport();
        internal event StopExport eStopExport;

        private BusinessLogic m_objBusinessLogic;
        private Label label_Caption;
        private Label label_Status;
        private Label label_Count;
        internal Label label_Destination;
        private Button btnStop;

        /// <summary>Asked before a stop is passed on.</summary>
        internal string StopMessage;

        /// <summary>Set when the export was stopped by the user, so the closing is not asked about again.</summary>
        internal bool ManuallyStopped;

        public ExportProgress(ClassResourceManager p_objLocal, Font p_font, BusinessLogic p_objBusinessLogic, string p_strCaption, string p_strCountLabel)
        {
            m_objBusinessLogic = p_objBusinessLogic;
            Text = string.IsNullOrEmpty(p_strCaption) ? "Export" : p_strCaption;
            if (p_font != null) Font = p_font;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(460, 150);

            label_Caption = new Label { Text = p_strCountLabel, AutoSize = false, Location = new Point(12, 10), Size = new Size(436, 20) };
            label_Status = new Label { AutoSize = false, Location = new Point(12, 34), Size = new Size(436, 20), AutoEllipsis = true };
            label_Count = new Label { AutoSize = false, Location = new Point(12, 58), Size = new Size(436, 20) };
            label_Destination = new Label { AutoSize = false, Location = new Point(12, 82), Size = new Size(436, 20), AutoEllipsis = true };
            btnStop = new Button { Text = "Stop", Location = new Point(373, 110), Size = new Size(75, 28) };
            btnStop.Click += btnStop_Click;
            Controls.AddRange(new Control[] { label_Caption, label_Status, label_Count, label_Destination, btnStop });
        }

        /// <summary>Set while the dialog's own ShowDialog runs.</summary>
        private bool m_blInModalLoop;

        /// <summary>Set when the dialog was disposed from inside its own ShowDialog.</summary>
        private bool m_blDisposeAsked;

        /// <summary>
        /// Shows the dialog modally. The export's end (or Stop) closes and disposes it from inside this loop; under Mono a
        /// dialog disposed there never returns from ShowDialog, so the disposal waits until ShowDialog has returned.
        /// </summary>
        internal new DialogResult ShowDialog()
        {
            m_blInModalLoop = true;
            try
            {
                return base.ShowDialog();
            }
            finally
            {
                m_blInModalLoop = false;
                if (m_blDisposeAsked)
                {
                    Dispose();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_blInModalLoop)
            {
                m_blDisposeAsked = true;
                return;
            }
            base.Dispose(disposing);
        }

        /// <summary>Shows the progress an export reports (ExportStatus is the outcome of one item); the main window closes the dialog when the export completes.</summary>
        internal void SetExpStatus(WriterExportInfo p_objWriterExpInfo)
        {
            if (p_objWriterExpInfo == null) return;
            if (InvokeRequired)
            {
                BeginInvoke(new Action<WriterExportInfo>(SetExpStatus), p_objWriterExpInfo);
                return;
            }
            label_Status.Text = string.IsNullOrEmpty(p_objWriterExpInfo.Subject) ? p_objWriterExpInfo.Status : p_objWriterExpInfo.Subject;
            label_Count.Text = p_objWriterExpInfo.SuccessExpCnt + " / " + p_objWriterExpInfo.TotalExportCnt +
                (p_objWriterExpInfo.FailedExpCnt > 0 ? "  (" + p_objWriterExpInfo.FailedExpCnt + " failed)" : string.Empty);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(StopMessage) &&
                MessageBox.Show(this, StopMessage, Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            if (eStopExport != null)
            {
                eStopExport();
            }
        }
    }
}

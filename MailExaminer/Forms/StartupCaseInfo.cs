using System;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;

namespace MailExaminer.Forms
{
    /// <summary>
    /// The dialog shown once the main window is up: create a new case, open an existing one, or go on without a case.
    /// Closing it with the window's close box ends the program.
    /// </summary>
    internal class StartupCaseInfo : Form
    {
        private BusinessLogic m_objBusinessLogic;

        internal bool CreateCaseClick;
        internal bool OpenCaseClick;
        internal bool CancelClick;
        internal bool CloseClick;

        public StartupCaseInfo(BusinessLogic p_objBusinessLogic)
        {
            m_objBusinessLogic = p_objBusinessLogic;
            Text = MessageClass.str_ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 150);

            Label lblInfo = new Label { Text = "Create a new case or open an existing case to start.", AutoSize = false, Location = new Point(12, 12), Size = new Size(336, 40) };
            Button btnCreate = new Button { Name = "btnCreateCase", Text = "New Case", Location = new Point(12, 100), Size = new Size(105, 30) };
            Button btnOpen = new Button { Name = "btnOpenCase", Text = "Open Case", Location = new Point(127, 100), Size = new Size(105, 30) };
            Button btnCancel = new Button { Name = "btnCancel", Text = "Cancel", Location = new Point(242, 100), Size = new Size(105, 30) };
            btnCreate.Click += (s, e) => { CreateCaseClick = true; Close(); };
            btnOpen.Click += (s, e) => { OpenCaseClick = true; Close(); };
            btnCancel.Click += (s, e) => { CancelClick = true; Close(); };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblInfo, btnCreate, btnOpen, btnCancel });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The close box (no button chosen) ends the program.
            if (!CreateCaseClick && !OpenCaseClick && !CancelClick)
            {
                CloseClick = true;
            }
            base.OnFormClosing(e);
        }
    }
}

/*
 * Shows one chat entry in a bordered white panel, with labels for the title, the conversation text
 * and the date. AssignData copies the three strings of a ChatDetails object into those labels.
 * When AssignData is called from a thread other than the control's own, it re-invokes itself on
 * the control's thread first. Any exception, including one from a null argument, is logged through
 * the class's ExceptionLogger rather than thrown.
 */
namespace MailExaminer.UserControls
{
    using Logger;
    using SysFramework.Tools.SysLabel;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class SingleChatUserControl : UserControl
    {
        private const string CLASS_NAME = "SingleChatUserControl";
        /// <summary>
        /// Created with the class name, and each logged error passes the class and method names.
        /// </summary>
        private ExceptionLogger m_objLogFile;
        private IContainer components;
        private Panel panel1;
        private SysLabel sysLabelCompleteConversation;
        private SysLabel sysLabelDate;
        private SysLabel sysLabelTitle;

        internal event GetAllCommentsHandler eGetAllComments;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SingleChatUserControl()
        {
            this.m_objLogFile = new ExceptionLogger("SingleChatUserControl");
            this.InitializeComponent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void AssignData(ChatDetails p_ChatDetails)
        {
            try
            {
                // Controls may only be touched on the thread that created them. Invoke runs
                // AssignData again on that thread and blocks until it returns, and on that second
                // call InvokeRequired is false.
                if (base.InvokeRequired)
                {
                    base.Invoke(new AssignDataDelegate(this.AssignData), new object[] { p_ChatDetails });
                }
                else
                {
                    this.sysLabelTitle.Text = p_ChatDetails.Title;
                    this.sysLabelCompleteConversation.Text = p_ChatDetails.Comment;
                    this.sysLabelDate.Text = p_ChatDetails.DateTime;
                }
            }
            catch (Exception exception)
            {
                // A null p_ChatDetails makes the label assignments throw, so it ends here as a
                // logged error and the labels keep their old text.
                this.m_objLogFile.LogError("SingleChatUserControl", "AssignData", exception);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // Only when disposing is true are the designer-created components released; on a
            // finalizer call with false, only the base class runs.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.panel1 = new Panel();
            this.sysLabelCompleteConversation = new SysLabel();
            this.sysLabelDate = new SysLabel();
            this.sysLabelTitle = new SysLabel();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel1.BackColor = Color.White;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.sysLabelCompleteConversation);
            this.panel1.Controls.Add(this.sysLabelDate);
            this.panel1.Controls.Add(this.sysLabelTitle);
            this.panel1.Location = new Point(10, 10);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x200, 0x5f);
            this.panel1.TabIndex = 0x12;
            this.sysLabelCompleteConversation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.sysLabelCompleteConversation.BackColor = Color.Transparent;
            this.sysLabelCompleteConversation.BorderStyle = BorderStyle.FixedSingle;
            this.sysLabelCompleteConversation.Font = new Font("Tahoma", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.sysLabelCompleteConversation.ForeColor = Color.MidnightBlue;
            this.sysLabelCompleteConversation.Location = new Point(6, 0x19);
            this.sysLabelCompleteConversation.Movable = false;
            this.sysLabelCompleteConversation.Name = "sysLabelCompleteConversation";
            this.sysLabelCompleteConversation.Size = new Size(0x1f2, 0x2e);
            this.sysLabelCompleteConversation.TabIndex = 14;
            this.sysLabelDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.sysLabelDate.AutoSize = true;
            this.sysLabelDate.BackColor = Color.Transparent;
            this.sysLabelDate.Font = new Font("Tahoma", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.sysLabelDate.ForeColor = Color.MidnightBlue;
            this.sysLabelDate.Location = new Point(0x14b, 0x4b);
            this.sysLabelDate.Movable = false;
            this.sysLabelDate.Name = "sysLabelDate";
            this.sysLabelDate.Size = new Size(0x31, 0x11);
            this.sysLabelDate.TabIndex = 17;
            this.sysLabelDate.Text = "Date :";
            this.sysLabelTitle.AutoSize = true;
            this.sysLabelTitle.BackColor = Color.Transparent;
            this.sysLabelTitle.Font = new Font("Tahoma", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.sysLabelTitle.ForeColor = Color.MidnightBlue;
            this.sysLabelTitle.Location = new Point(4, 2);
            this.sysLabelTitle.Movable = false;
            this.sysLabelTitle.Name = "sysLabelTitle";
            this.sysLabelTitle.Size = new Size(0x2e, 0x11);
            this.sysLabelTitle.TabIndex = 4;
            this.sysLabelTitle.Text = "Title :";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            base.Controls.Add(this.panel1);
            base.Name = "SingleChatUserControl";
            base.Size = new Size(0x214, 0x73);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Matches AssignData's signature so the method can be wrapped and marshalled through
        /// Invoke.
        /// </summary>
        private delegate void AssignDataDelegate(SingleChatUserControl.ChatDetails p_ChatDetails);

        internal delegate void GetAllCommentsHandler();

        /// <summary>
        /// DateTime is a plain string shown exactly as given, not a System.DateTime value.
        /// </summary>
        internal class ChatDetails
        {
            internal string Title;

            internal string Comment;

            internal string DateTime;
        }
    }
}

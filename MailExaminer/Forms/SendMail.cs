/*
 * A dialog that collects a recipient, a subject and a body text and returns them through read-only
 * properties. The attachment label and the body box are internal, so the caller can fill them
 * before showing the dialog. Send closes the dialog only when the recipient box holds more than
 * blanks; it then clears m_blCancel and sets DialogResult.OK. Cancel, Escape or closing the window
 * leave m_blCancel true, so callers can test either the flag or the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;
using SYSLocalLibrary;

namespace MailExaminer.Forms
{
    /// <summary>Asks for the recipient, subject and message of a review mail; the attachment line names the files sent.</summary>
    internal class SendMail : Form
    {
        internal Label label_Attachment;
        internal RichTextBox richTextBox_Body;
        private TextBox textBox_To;
        private TextBox textBox_Subject;

        /// <summary>Set when the dialog was closed without sending.</summary>
        internal bool m_blCancel = true;

        internal string To { get { return textBox_To.Text; } }
        internal string Subject { get { return textBox_Subject.Text; } }
        internal string Message { get { return richTextBox_Body.Text; } }

        public SendMail(ClassResourceManager p_objLocal, BusinessLogic p_objBusinessLogic, Font p_font)
        {
            Text = "Send Mail";
            // A null font leaves the form's inherited font in place.
            if (p_font != null) Font = p_font;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 320);
            Controls.Add(new Label { Text = "To :", Location = new Point(12, 15), AutoSize = true });
            textBox_To = new TextBox { Location = new Point(80, 12), Width = 368 };
            Controls.Add(new Label { Text = "Subject :", Location = new Point(12, 45), AutoSize = true });
            textBox_Subject = new TextBox { Location = new Point(80, 42), Width = 368 };
            label_Attachment = new Label { Text = "Attachment : ", Location = new Point(12, 75), Size = new Size(436, 20), AutoEllipsis = true };
            richTextBox_Body = new RichTextBox { Location = new Point(12, 100), Size = new Size(436, 170) };
            Button btnSend = new Button { Text = "Send", Location = new Point(292, 280), Size = new Size(75, 28) };
            Button btnCancel = new Button { Text = "Cancel", Location = new Point(373, 280), Size = new Size(75, 28), DialogResult = DialogResult.Cancel };
            btnSend.Click += (s, e) =>
            {
                // Trim makes a recipient made only of spaces count as empty. The dialog then stays
                // open with everything typed so far kept.
                if (string.IsNullOrEmpty(textBox_To.Text.Trim()))
                {
                    MessageBox.Show(this, "Enter the recipient's address.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The flag is cleared before Close, so a caller that reads it after ShowDialog
                // returns sees that the mail is to be sent.
                m_blCancel = false;
                DialogResult = DialogResult.OK;
                Close();
            };
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { textBox_To, textBox_Subject, label_Attachment, richTextBox_Body, btnSend, btnCancel });
        }
    }
}

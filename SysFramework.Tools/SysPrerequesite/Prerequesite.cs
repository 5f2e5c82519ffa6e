/*
 * Shows a fixed dialog that lists the items of a Requisite, with a "Do not show this again" box
 * and an OK button. The box's state is copied into m_isCreateFile only when the form closes. The
 * caller therefore reads the field after ShowDialog returns, whichever way the dialog was closed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysPrerequesite
{
    /// <summary>
    /// The software the program needs installed beforehand, listed by the prerequisite dialog.
    /// </summary>
    public class Requisite
    {
        /// <summary>
        /// Each string becomes one row of the list, in list order.
        /// </summary>
        public List<string> Items = new List<string>();
    }

    /// <summary>
    /// Lists the prerequisites; "Do not show this again" sets m_isCreateFile, after which
    /// SysUtil.CheckPrerequisite writes its marker file and shows the list no more.
    /// </summary>
    public class Prerequesite : Form
    {
        /// <summary>
        /// Stays false until the form closes, so reading it earlier gives false.
        /// </summary>
        public bool m_isCreateFile;
        private CheckBox m_chkDontShow;

        public Prerequesite(Requisite p_objRequisite)
        {
            Text = "Prerequisites";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(400, 240);

            Label lblHeader = new Label();
            lblHeader.Text = "The following must be installed on this computer:";
            lblHeader.AutoSize = true;
            lblHeader.Location = new Point(12, 12);
            Controls.Add(lblHeader);

            ListBox lstItems = new ListBox();
            lstItems.Location = new Point(12, 34);
            lstItems.Size = new Size(376, 130);
            // A null Requisite shows an empty list.
            if (p_objRequisite != null)
            {
                lstItems.Items.AddRange(p_objRequisite.Items.ToArray());
            }
            Controls.Add(lstItems);

            m_chkDontShow = new CheckBox();
            m_chkDontShow.Text = "Do not show this again";
            m_chkDontShow.AutoSize = true;
            m_chkDontShow.Location = new Point(12, 176);
            Controls.Add(m_chkDontShow);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Size = new Size(80, 24);
            btnOK.Location = new Point(308, 204);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            // Runs on every close, whether by OK or by the title-bar close button, so the box's
            // state is recorded either way.
            FormClosed += delegate { m_isCreateFile = m_chkDontShow.Checked; };
        }
    }
}

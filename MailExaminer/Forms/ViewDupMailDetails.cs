/*
 * A resizable window that shows a subject line above a read-only grid of duplicate locations. The
 * caller fills both with AssignValues, which binds the given DataTable directly as the grid's data
 * source.
 */
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;

namespace MailExaminer.Forms
{
    /// <summary>Lists where the duplicates of one mail were found.</summary>
    internal class ViewDupMailDetails : Form
    {
        private BusinessLogic m_objBusinessLogic;
        private Label label_Subject;
        private DataGridView dataGridView_Duplicates;

        public ViewDupMailDetails(BusinessLogic p_objBusinessLogic)
        {
            m_objBusinessLogic = p_objBusinessLogic;
            Text = "Duplicate Mails";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(600, 320);
            label_Subject = new Label { Dock = DockStyle.Top, Height = 24, AutoEllipsis = true };
            dataGridView_Duplicates = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            // The grid is added before the label because docking lays out the last added control
            // first. The Top label therefore takes its strip, and the Fill grid takes what
            // remains.
            Controls.Add(dataGridView_Duplicates);
            Controls.Add(label_Subject);
        }

        internal void AssignValues(string p_strSubject, DataTable p_dtDuplicates)
        {
            label_Subject.Text = p_strSubject;
            dataGridView_Duplicates.DataSource = p_dtDuplicates;
        }
    }
}

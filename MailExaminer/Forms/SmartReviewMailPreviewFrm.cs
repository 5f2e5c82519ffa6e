/*
 * A preview window for one mail. On first show it hands the mail object from its parameters to the
 * preview tab control. It then fills a read-only grid below the preview with the table returned by
 * the importance-details event. The preview control's requests for comments and for items are
 * forwarded to this form's own events, which the owner answers. The importance handler must be
 * attached before the form is shown, because OnShown reads it only once.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;

namespace MailExaminer.Forms
{
    /// <summary>Previews one mail of a smart review with its comments and the reviewers' votes.</summary>
    internal class SmartReviewMailPreviewFrm : Form
    {
        internal class MailPreviewParams
        {
            internal object objMail;
        }

        internal delegate string GetCommentsDelegate();
        internal delegate object GetItemDelegate(object p_itemID);
        internal delegate DataTable GetMailImportanceDetailsDelegate(object p_MailID);

        internal event GetCommentsDelegate GetCommentsEvent;
        internal event GetItemDelegate GetItemEvent;
        internal event GetMailImportanceDetailsDelegate GetMailImportanceDTEvent;

        private readonly MailPreviewParams m_objParams;
        private readonly SysMailPreviewTabControl m_objPreview;
        private readonly DataGridView m_dgvVotes;

        public SmartReviewMailPreviewFrm(MailPreviewParams p_objParams)
        {
            m_objParams = p_objParams;
            Text = "Mail Preview";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(700, 520);
            m_objPreview = new SysMailPreviewTabControl { Dock = DockStyle.Fill };
            m_dgvVotes = new DataGridView { Dock = DockStyle.Bottom, Height = 120, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false };
            Controls.Add(m_objPreview);
            Controls.Add(m_dgvVotes);
            // Without a subscriber the preview gets an empty comment string or a null item instead
            // of an exception. The check runs at request time, so handlers attached later are
            // still used.
            m_objPreview.OnGetComments += () => GetCommentsEvent != null ? GetCommentsEvent() : string.Empty;
            m_objPreview.OnRequestItem += id => GetItemEvent != null ? GetItemEvent(id) : null;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Null parameters are treated like a null mail: the preview is cleared to nothing.
            object objMail = m_objParams == null ? null : m_objParams.objMail;
            m_objPreview.SetObjectToView(objMail);
            // With no mail or no handler the votes grid stays empty.
            if (objMail != null && GetMailImportanceDTEvent != null)
            {
                m_dgvVotes.DataSource = GetMailImportanceDTEvent(objMail);
            }
        }
    }
}

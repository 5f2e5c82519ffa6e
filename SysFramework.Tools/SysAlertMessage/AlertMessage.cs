/*
 * Builds a modal message dialog in the constructor and fills it in SetFeilds, which must run
 * before the dialog is shown. SetFeilds sets the title if none is set, then the message, icon and
 * optional link. It resizes the window to fit a label message and adds the buttons.
 * CreateMessageControl is virtual and called from the constructor, so a derived class's override
 * runs before that class's own constructor body. Each button carries a DialogResult, so a click
 * closes the modal dialog with that value.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysAlertMessage
{
    /// <summary>
    /// The program's message box: icon, message, an optional link and the buttons of the
    /// chosen Choice; the button pressed becomes the DialogResult.
    /// </summary>
    public class AlertMessage : Form
    {
        protected PictureBox m_picIcon;
        protected Control m_ctlMessage;
        protected LinkLabel m_lnkLink;
        protected FlowLayoutPanel m_pnlButtons;
        /// <summary>
        /// The target that a link click starts, kept apart from the link's visible text.
        /// </summary>
        private string m_strLinkValue;

        public AlertMessage()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(420, 150);

            m_picIcon = new PictureBox();
            m_picIcon.Location = new Point(14, 16);
            m_picIcon.Size = new Size(32, 32);
            m_picIcon.SizeMode = PictureBoxSizeMode.StretchImage;

            m_ctlMessage = CreateMessageControl();
            m_ctlMessage.Location = new Point(60, 16);

            m_lnkLink = new LinkLabel();
            m_lnkLink.AutoSize = true;
            m_lnkLink.Visible = false;
            m_lnkLink.LinkClicked += new LinkLabelLinkClickedEventHandler(m_lnkLink_LinkClicked);

            m_pnlButtons = new FlowLayoutPanel();
            // The panel lays out right to left, so the first button added sits at the far right.
            m_pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            m_pnlButtons.Dock = DockStyle.Bottom;
            m_pnlButtons.Height = 40;
            m_pnlButtons.Padding = new Padding(8);

            Controls.Add(m_picIcon);
            Controls.Add(m_ctlMessage);
            Controls.Add(m_lnkLink);
            Controls.Add(m_pnlButtons);
        }

        /// <summary>
        /// The control that shows the message: a label that SetFeilds sizes to its text.
        /// </summary>
        protected virtual Control CreateMessageControl()
        {
            return new Label();
        }

        public void SetFeilds(AlertParams p_objParams)
        {
            // A title the caller already set is kept. Otherwise the company and product names are
            // joined, and Trim removes the stray space when either one is missing.
            if (string.IsNullOrEmpty(Text))
            {
                Text = ((p_objParams.CompanyName ?? "") + " " + (p_objParams.ProductName ?? "")).Trim();
            }
            m_ctlMessage.Text = p_objParams.Message ?? "";
            m_picIcon.Image = GetIcon(p_objParams.ObjIconType);
            if (m_ctlMessage is Label)
            {
                // Wrapped at 340 pixels over as many lines as the text needs.
                m_ctlMessage.Size = m_ctlMessage.GetPreferredSize(new Size(340, 0));
            }

            // The lower edge of the icon or the message, whichever is lower. The icon alone
            // reaches 48, so a one-line message still leaves the link and buttons below the icon.
            int intBottom = Math.Max(m_picIcon.Bottom, m_ctlMessage.Bottom);
            if (!string.IsNullOrEmpty(p_objParams.LinkText))
            {
                m_lnkLink.Text = p_objParams.LinkText;
                m_strLinkValue = p_objParams.LinkValue;
                m_lnkLink.Location = new Point(m_ctlMessage.Left, intBottom + 8);
                m_lnkLink.Visible = true;
                intBottom = m_lnkLink.Top + m_lnkLink.PreferredHeight;
            }
            if (m_ctlMessage is Label)
            {
                // Only a label message resizes the window. For example, a 39-pixel-tall label with
                // no link gives intBottom 55 and a client height of 55 + 16 + 40 = 111. Other
                // message controls keep the window size their class set.
                ClientSize = new Size(ClientSize.Width, intBottom + 16 + m_pnlButtons.Height);
            }
            AddButtons(p_objParams.ChoiceButton);
        }

        private void AddButtons(Choice p_objChoice)
        {
            // Clearing first stops a second SetFeilds call from stacking another set of buttons.
            m_pnlButtons.Controls.Clear();
            switch (p_objChoice)
            {
                case Choice.YesNo:
                    // No is added before Yes, so No is rightmost. Esc answers No and Enter answers
                    // Yes.
                    CancelButton = AddButton("&No", DialogResult.No);
                    AcceptButton = AddButton("&Yes", DialogResult.Yes);
                    break;
                case Choice.OkCancel:
                    // Callers of OkCancel go ahead on Yes, so OK answers Yes.
                    CancelButton = AddButton("Cancel", DialogResult.Cancel);
                    AcceptButton = AddButton("OK", DialogResult.Yes);
                    break;
                default:
                    AcceptButton = AddButton("OK", DialogResult.OK);
                    // The one OK button also answers Esc, so the dialog closes with OK either way.
                    CancelButton = AcceptButton;
                    break;
            }
        }

        private Button AddButton(string p_strText, DialogResult p_objResult)
        {
            Button btn = new Button();
            btn.Text = p_strText;
            btn.DialogResult = p_objResult;
            btn.Size = new Size(80, 24);
            m_pnlButtons.Controls.Add(btn);
            return btn;
        }

        private static Image GetIcon(IconType p_objIconType)
        {
            switch (p_objIconType)
            {
                case IconType.Warning:
                    return Properties.Resources.AlertMessageAlert;
                case IconType.Error:
                    return Properties.Resources.AlertMessageClose;
                case IconType.Question:
                    return Properties.Resources.AlertMessageQuestion;
                // Information and any other IconType value show the information image.
                default:
                    return Properties.Resources.AlertMessageInformation;
            }
        }

        private void m_lnkLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (!string.IsNullOrEmpty(m_strLinkValue))
            {
                Process.Start(m_strLinkValue);
            }
        }
    }
}

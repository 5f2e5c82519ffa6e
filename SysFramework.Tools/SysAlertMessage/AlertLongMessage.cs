/*
 * Replaces the base alert's label with a scrolling, read-only monospaced text box and gives it a
 * larger fixed window. The base constructor has already called the override, so m_ctlMessage
 * exists here.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysAlertMessage
{
    /// <summary>
    /// The alert for long messages: the text sits in a read-only box that scrolls.
    /// </summary>
    public class AlertLongMessage : AlertMessage
    {
        public AlertLongMessage()
        {
            ClientSize = new Size(640, 300);
            // Fills the client area beside the 60-pixel left offset and above the 40-pixel button
            // panel: 640 - 60 - 14 = 566 wide and 300 - 40 - 24 = 236 tall. The box ends 8 pixels
            // above the panel. SetFeilds leaves this size as it is.
            m_ctlMessage.Size = new Size(ClientSize.Width - m_ctlMessage.Left - 14, ClientSize.Height - m_pnlButtons.Height - 24);
            m_ctlMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        }

        protected override Control CreateMessageControl()
        {
            TextBox txtMessage = new TextBox();
            txtMessage.Multiline = true;
            txtMessage.ReadOnly = true;
            txtMessage.ScrollBars = ScrollBars.Both;
            txtMessage.WordWrap = false;
            txtMessage.Font = new Font(FontFamily.GenericMonospace, 9F);
            return txtMessage;
        }
    }
}

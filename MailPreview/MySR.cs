/*
 * Draws tool strips in the system style but draws no border, because the border override is empty.
 */
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview
{

    public class MySR : ToolStripSystemRenderer
    {
        #region ---------- PROTECTED METHODS ----------

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        { 
         
        }

        #endregion

    }
}

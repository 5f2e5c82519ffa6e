/*
 * Supplies a system-style tool strip renderer that paints everything as the base renderer does
 * except the tool strip border.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace ValvoLio.UserControls.Journal
{
    public class MySystemRenderer : ToolStripSystemRenderer
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MySystemRenderer()
        {
        }

        /// <summary>
        /// The empty body replaces the base border painting, so no border line is drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}

/*
 * A label that, when Movable is true, lets the user drag its top-level ancestor with the left
 * mouse button. A press finds and caches that root and records the pointer position; each move
 * shifts the root by the pointer's offset from that point.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SysFramework.Tools.SysLabel
{
    public class SysLabel : Label
    {
        Control m_parent = null;
        Point PanelMouseDownLocation;
        internal bool m_movable = false;

        [DefaultValue(false),
        Category("SysLabel")]
        public bool Movable { get { return m_movable; } set { m_movable = value; } }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
            {
                if (m_parent != null)
                {
                    if (m_movable)
                    {
                        // The label moves with its root, so the pointer's label-relative position
                        // returns to the press point after each shift and each delta is
                        // incremental: pressed at (10,5), moved to (14,8), the root moves 4 right
                        // and 3 down.
                        m_parent.Left += e.X - PanelMouseDownLocation.X;
                        m_parent.Top += e.Y - PanelMouseDownLocation.Y;
                    }
                }
            }
        }

        /// <summary>
        /// Climbs Parent links recursively and stores the first control with no parent; a null
        /// start leaves m_parent unchanged.
        /// </summary>
        private void getParentForm(Control p_control)
        {
            if (p_control != null)
            {
                if (p_control.Parent == null)
                {
                    m_parent = p_control; return;
                }
                else
                    getParentForm(p_control.Parent);
            }
            return;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (m_movable)
            {
                if (m_parent == null)
                    getParentForm(this.Parent);

                if (e.Button == MouseButtons.Left)
                {
                    PanelMouseDownLocation = e.Location;
                }
            }
        }
    }
}

using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SysFramework.Tools.SysPanel
{
    public class SysPanel : Panel
    {
        Control m_parent = null;
        private Point PanelMouseDownLocation;
        private bool isDoubleBuffer;
        internal bool m_movable;
        public bool f_blnCurvedge;
        public enum MyEnum
        {
        	Default,
        	Black,
        	Red,
        	Blue,
        	Green
        }
        public bool DoubleBuffer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDoubleBuffer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Both styles are switched together so painting happens in one buffered pass.
                this.SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, value);
                isDoubleBuffer = value;
            }
        }
        public bool Movable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_movable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_movable = value; }
        }

        ///<summary>
        /// Constructor override Default Panel of .Net
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SysPanel() : base()
        {}
        
        private MyEnum l;
       
        public MyEnum PanelBorderColor
        {
        
        	[MethodImpl(MethodImplOptions.NoInlining)]
        	get {return l;}
        	[MethodImpl(MethodImplOptions.NoInlining)]
        	set {l = value;}
        	
        }
        
        [Browsable(true)]
        public bool IsCurledEdge
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return f_blnCurvedge; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { f_blnCurvedge = value; ;}
        }

        ///<summary>
        /// Handle an Event Mouse Down for Panel to be movable on the Screen
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // The drag start point is kept only for a left press, and the top-level control is
            // found once and then reused.
            if(m_movable)
            {
            	if (m_parent == null)
	            {
	                getParentForm(this.Parent);
	            }
            	if (e.Button == MouseButtons.Left)
                {
                    PanelMouseDownLocation = e.Location;
                }
            }
        }

        ///<summary>
        /// Get Parent Form for Panel, which need to deal with Panel must be moved on he Screen
        ///</summary>
        /// <param name="p_control">Current Control of Panel, After deal with form, drag the parent form instead of Panel</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getParentForm(Control p_control)
        {
            if (p_control != null)
            {
                if (p_control.Parent == null)
                {
                    m_parent = p_control;
                    return;
                }
                else
                {
                    getParentForm(p_control.Parent);
                }
            }
        }
        
        ///<summary>
        /// Handle Event Mouse Move to drag the panel moved on the screen
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left && m_parent != null && m_movable)
            {
                // The mouse position is relative to the panel, which moves with the window, so the
                // offset from the press point gives the step to move by each time.
                m_parent.Left += e.X - PanelMouseDownLocation.X;
                m_parent.Top += e.Y - PanelMouseDownLocation.Y;
            }
        }
    }
}

/*
 * A TreeView that paints itself double-buffered by having the native control render its client
 * area into the buffer's device context. It also reports background erasing as done and keeps left
 * double-clicks from reaching the native control.
 */
using System.Windows.Forms;

namespace SysFramework.Tools.SysTreeView
{
    public class SysTreeView : TreeView
    {
        #region Constructor
        public SysTreeView()
        {
            //initialize the styles of the control
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // OnPaint only does its native drawing while UserPaint is set, so clearing this style
            // disables that path.
            SetStyle(ControlStyles.UserPaint, true);
        }
        #endregion

        #region Constants
        const int WM_ERASEBKGND = 0x14;
        const int WM_PRINTCLIENT = 0x318;
        const int PRF_CLIENT = 0x00000004;
        const int WM_PAINT = 0xF;
        const int WM_LBUTTONDBLCLK = 0x0203;
        #endregion

        #region Paint Events
        protected override void OnPaint(PaintEventArgs e)
        {

            if (GetStyle(ControlStyles.UserPaint))
            {
                Message m;
                m = new Message();
                m.HWnd = Handle;
                m.Msg = WM_PRINTCLIENT;
                // The native tree draws into the buffered Graphics through WM_PRINTCLIENT, and the
                // handle is released before base.OnPaint uses that Graphics again.
                m.WParam = e.Graphics.GetHdc();
                m.LParam = (System.IntPtr)PRF_CLIENT;
                DefWndProc(ref m);
                e.Graphics.ReleaseHdc(m.WParam);
            }
            base.OnPaint(e);
        }
        #endregion

        #region Overriden WndProc
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_ERASEBKGND:
                    // A nonzero result reports the background as erased, which avoids a separate
                    // erase pass and its flicker.
                    m.Result = (System.IntPtr)1;
                    break;
                case WM_LBUTTONDBLCLK:
                    //Double click is needed to prevent from colapse
                    //or expand the branch. Messages must be handled in our application.
                    m.Result = System.IntPtr.Zero;
                    // The message is not passed to base.WndProc, so the native control never
                    // receives it.
                    break;
                case WM_PAINT: //for collapsing and expanding tree branches
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        #endregion
    }
}

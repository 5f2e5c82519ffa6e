using System.Reflection;
using System.Windows.Forms;

namespace SysFramework.Tools
{
    /// <summary>
    /// A SplitContainer whose two panels paint double-buffered, so resizing the lists in them
    /// does not flicker.
    /// </summary>
    public class NonFlickerSplitContainer : SplitContainer
    {
        public NonFlickerSplitContainer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            MethodInfo objSetStyle = typeof(Control).GetMethod("SetStyle", BindingFlags.NonPublic | BindingFlags.Instance);
            object[] objArgs = new object[] { ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true };
            objSetStyle.Invoke(Panel1, objArgs);
            objSetStyle.Invoke(Panel2, objArgs);
        }
    }
}

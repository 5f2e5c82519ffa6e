using System.Windows.Forms;

namespace SysFramework.Tools.SysMVPCommon
{
    /// <summary>
    /// Base of the preview-pane views (the view side of the views' presenters): a UserControl.
    /// </summary>
    public class MVPUserControlView : UserControl
    {
        public MVPUserControlView()
        {
        }
    }
}

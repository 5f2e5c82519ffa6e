using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysSplashScreen
{
    /// <summary>
    /// Start-up splash: a borderless window in the middle of the screen showing its
    /// background image.
    /// </summary>
    public class SysSplashScreen : Form
    {
        public SysSplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(480, 280);
        }
    }
}

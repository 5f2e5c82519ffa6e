using System.Drawing;
using System.Windows.Forms;

namespace MailExaminer.Forms
{
    /// <summary>
    /// The splash screen shown while the main window starts: the product's splash image, no border, centred.
    /// </summary>
    internal class Splash : Form
    {
        public Splash()
        {
            Image objImage = Properties.Resources.MailPro_Splash;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImage = objImage;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = (objImage != null && objImage.Width > 16) ? objImage.Size : new Size(480, 280);
            Text = Classes.MessageClass.str_ProductName;
        }
    }
}

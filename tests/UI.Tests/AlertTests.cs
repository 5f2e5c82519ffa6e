using System.Linq;
using System.Windows.Forms;
using SysFramework.Tools;
using Xunit;

namespace UI.Tests
{
    public class AlertTests
    {
        /// <summary>
        /// Presses the button with the given text on the first alert that opens.
        /// </summary>
        private static void PressWhenShown(string p_strButton)
        {
            Timer objTimer = new Timer { Interval = 50 };
            objTimer.Tick += delegate
            {
                Form objAlert = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (objAlert == null) return;
                objTimer.Stop();
                Button objButton = objAlert.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == p_strButton);
                if (objButton != null) objButton.PerformClick();
                else objAlert.DialogResult = DialogResult.Abort;
            };
            objTimer.Start();
        }

        [Fact]
        public void YesNoAlertReturnsTheButtonPressed()
        {
            PressWhenShown("No");
            DialogResult objResult = SysUtil.ShowAlert("PrinoVex", "Mail Examiner", "Delete the selected items?", Choice.YES_NO, IconType.QuestionMark);
            Assert.Equal(DialogResult.No, objResult);
        }

    }
}

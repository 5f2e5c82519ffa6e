using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SysFramework.Tools;
using SysFramework.Tools.SysAlertMessage;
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

        [Fact]
        public void AlertWrapsALongMessageWholeAboveItsButtonsAndKeepsAShortOneOnOneLine()
        {
            const string strLong = "The demo edition allows one case only. Buy the full edition to create more cases.";
            using (AlertMessage frmShort = new AlertMessage())
            using (AlertMessage frmLong = new AlertMessage())
            {
                frmShort.SetFeilds(new AlertParams { Message = "Select a file." });
                frmLong.SetFeilds(new AlertParams { Message = strLong });
                Label lblLong = frmLong.Controls.OfType<Label>().First(l => l.Text == strLong);
                Label lblShort = frmShort.Controls.OfType<Label>().First(l => l.Text == "Select a file.");

                Assert.True(lblLong.Height >= 2 * lblLong.Font.Height, "label " + lblLong.Size + " holds one line only");
                Assert.True(lblLong.Height >= TextRenderer.MeasureText(strLong, lblLong.Font, new Size(lblLong.Width, 0), TextFormatFlags.WordBreak).Height);
                Assert.True(lblLong.Bottom <= frmLong.ClientSize.Height - frmLong.Controls.OfType<FlowLayoutPanel>().Single().Height, "label " + lblLong.Bounds + " under the buttons");
                Assert.True(lblShort.Height < 2 * lblShort.Font.Height && lblShort.Width < 340, "short " + lblShort.Size);
            }
        }

        [Fact]
        public void LongAlertShowsTheDemoNoticeLinesWithoutSideScrolling()
        {
            // Built as the start of the demo edition builds it (OutlookView.5), from the string table's texts.
            string strNotice = "The demo edition works within these 3 limits:" + " - 10 source files in all" + "\r\n"
                + " - 2 files of each type".PadLeft(68) + "\r\n" + " - 2 GB for every file".PadLeft(67);
            using (AlertLongMessage frmAlert = new AlertLongMessage())
            {
                frmAlert.SetFeilds(new AlertParams { Message = strNotice });
                TextBox txtMessage = frmAlert.Controls.OfType<TextBox>().Single();
                int intWidest = strNotice.Split(new[] { "\r\n" }, StringSplitOptions.None).Max(l => TextRenderer.MeasureText(l, txtMessage.Font).Width);
                Assert.True(intWidest <= txtMessage.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, "widest line " + intWidest + " px, box " + txtMessage.ClientSize);
            }
        }

    }
}

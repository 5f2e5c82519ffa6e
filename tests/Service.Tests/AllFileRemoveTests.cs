using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminer.UserControls;
using Xunit;

namespace Service.Tests
{
    public partial class BatchScanServiceTests
    {
        /// <summary>
        /// A scanned file's row on the Home view, right-clicked > Remove > OK on the confirmation:
        /// the row leaves the list and its source record leaves the case.
        /// </summary>
        [Fact]
        public void RemoveAnsweredOkTakesTheFileOffTheHomeListAndOutOfTheCase()
        {
            string strMbox = Path.Combine(m_strDir, "box.mbox");
            File.WriteAllText(strMbox, Mail("alice@example.com", "Budget", "Figures attached."), Encoding.ASCII);
            StartService();
            Assert.Equal("Completed", WaitForSource(DropBatch(strMbox, "MBOX"), strMbox)["ScanStatus"]);
            MessageClass.i_CurrentCaseID = m_strCaseId;

            // The string table and the logic as the main window sets them up when the program starts; the Home view shown.
            using (new OutlookView(MailExaminer.Program.GetLicenceType(), null)) { }
            BusinessLogic objLogic = new BusinessLogic();
            objLogic.InitialiseMasterDB();
            using (Form objWindow = new Form())
            {
                AllFileData objHome = new AllFileData(objLogic, objWindow.Font);
                objWindow.Controls.Add(objHome);
                objWindow.Show();
                objHome.LoadFileToGridView(null);
                DataGridView dgvFiles = (DataGridView)typeof(AllFileData).GetField("dgv_AllFileInfo", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objHome);
                Assert.Equal(1, dgvFiles.Rows.Count);

                // The right click on the row opens its menu; OK is pressed on the confirmation Remove shows.
                typeof(AllFileData).GetMethod("dgv_AllFileInfo_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objHome, new object[] { dgvFiles, new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) });
                ContextMenuStrip objMenu = (ContextMenuStrip)typeof(AllFileData).GetField("m_objContextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objHome);
                Timer objTimer = new Timer { Interval = 50 };
                objTimer.Tick += delegate
                {
                    Form objAlert = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (objAlert == null) return;
                    objTimer.Stop();
                    objAlert.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                objTimer.Start();
                objMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == MessageClass.constants.ContextMenuClassConstants.Remove).PerformClick();
                objMenu.Close();

                Assert.Equal(0, dgvFiles.Rows.Count);
            }
            Assert.Empty(m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId).Tables[0].Rows.Cast<DataRow>());
        }
    }
}

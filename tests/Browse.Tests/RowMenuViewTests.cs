using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminer.UserControls;
using Xunit;

namespace Browse.Tests
{
    /// <summary>The main window over the scanned case, as the program starts it.</summary>
    [Collection("Scanned case")]
    public class RowMenuViewTests
    {
        private readonly ScannedCase m_objCase;

        public RowMenuViewTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        /// <summary>
        /// The Home view's row of the scanned file, right-clicked > View in the main window as the program starts it: the
        /// Mails view comes up and its tree gets the file.
        /// </summary>
        [Fact]
        public void TheRowMenusViewOpensTheScannedFileInTheMailsView()
        {
            bool bStarted = false;
            using (OutlookView objView = new OutlookView(MailExaminer.Program.GetLicenceType(), null))
            using (Timer objTimer = new Timer { Interval = 100 })
            {
                // The start's dialogs answered as a user would: the demo edition's alert closed, the startup dialog cancelled.
                objTimer.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (objForm is StartupCaseInfo)
                        {
                            objForm.CancelButton.PerformClick();
                            bStarted = true;
                        }
                        else
                            objForm.Close();
                    }
                };
                objTimer.Start();
                objView.Show();
                for (int i = 0; i < 100 && !bStarted; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                objTimer.Stop();
                // The fixture's case opened: the Home view shows its files.
                MessageClass.i_CurrentCaseID = m_objCase.m_strCaseId;
                MessageClass.str_AppDestinationPath = System.IO.Path.Combine(m_objCase.m_strDir, "case");
                BrowseTests.Field<BusinessLogic>(objView, "m_objBusinessLogic").InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                typeof(OutlookView).GetMethod("LoadAllFileData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objView, null);
                AllFileData objHome = BrowseTests.Field<AllFileData>(objView, "m_objAllFileData");
                objHome.LoadFileToGridView(null);
                Application.DoEvents();
                DataGridView dgvFiles = BrowseTests.Field<DataGridView>(objHome, "dgv_AllFileInfo");
                Assert.Equal(1, dgvFiles.Rows.Count);

                typeof(AllFileData).GetMethod("dgv_AllFileInfo_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objHome, new object[] { dgvFiles, new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) });
                ContextMenuStrip objMenu = BrowseTests.Field<ContextMenuStrip>(objHome, "m_objContextMenu");
                objMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == MessageClass.constants.ContextMenuClassConstants.viewMenuItem).PerformClick();
                objMenu.Close();

                // The file loads on a pool thread, which hands its nodes to the window's thread and enables Home last.
                TreeView objTree = BrowseTests.Field<TreeView>(objView, "trvFolder");
                ToolStripButton objHomeButton = BrowseTests.Field<ToolStripButton>(objView, "toolStripButton_Home");
                for (int i = 0; i < 200 && (objTree.Nodes.Find(m_objCase.m_strMD5, true).Length == 0 || MessageClass.IsDeserializationInProgress || !objHomeButton.Enabled); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.False(objHome.Visible);
                Assert.Same(BrowseTests.Field<object>(objView, "exNavigationPanel_Mails"), BrowseTests.Field<CG.Controls.NavigationBar.ExNavigationBar>(objView, "exNavigationBar").SelectedPanel);
                Assert.Equal("Inbox", Assert.Single(Assert.Single(objTree.Nodes.Find(m_objCase.m_strMD5, true)).Nodes.Cast<TreeNode>()).Text.Split(' ')[0]);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using SYSLocalLibrary;
using Xunit;

namespace Program.Tests
{
    public class BulkAddTests
    {
        /// <summary>
        /// Add File > Bulk Mode > Add Folder, a folder with an MBOX, a PST and an NSF file picked in the folder browser: the
        /// dialog lists each with its type, its Add queues all three, and the demo edition's check (OutlookView's
        /// CheckDemoLimitation, a new case) lets all three through.
        /// </summary>
        [Fact]
        public void BulkFolderOfThreeFormatsIsQueuedWithEachType()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "bulkadd_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                foreach (string strName in new[] { "box.mbox", "store.pst", "mail.nsf" })
                    File.WriteAllText(Path.Combine(strDir, strName), "mail");
                MessageClass.i_CurrentCaseID = "bulkcase";
                MessageClass.str_CurrentCaseName = "Bulk";
                BusinessLogic objLogic = new BusinessLogic();
                // The string table the main window hands its dialogs (OutlookView's m_objSYSLocal).
                MessageClass.LocaleManager = Column_Display.LocaleManager = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
                using (AddFile objForm = new AddFile(objLogic, SystemFonts.DefaultFont, MessageClass.LocaleManager))
                {
                    objForm.Show();
                    TabPage objBulk = (TabPage)objForm.Controls.Find("tbPageBulk", true).Single();
                    ((TabControl)objBulk.Parent).SelectedTab = objBulk;
                    Button objAddFolder = (Button)objBulk.Controls.Find("btnAddFolder", true).Single();
                    DataGridView objGrid = (DataGridView)objForm.Controls.Find("dgvTempFiles", true).Single();
                    bool blnOwnThread = false;
                    using (Timer objUser = new Timer { Interval = 200 })
                    {
                        // The user, once the folder browser is up, on the browser's thread. Under Mono a dialog on a
                        // second UI thread hangs once its tree scrolls, so there it is only cancelled.
                        objUser.Tick += (s, e) =>
                        {
                            Form objBrowser = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Controls.OfType<TreeView>().Any());
                            if (objBrowser == null)
                                return;
                            objUser.Stop();
                            blnOwnThread = objBrowser.InvokeRequired;
                            objBrowser.BeginInvoke(new MethodInvoker(() =>
                            {
                                if (blnOwnThread)
                                    objBrowser.CancelButton.PerformClick();
                                else
                                    PickFolder(objBrowser, strDir);
                            }));
                        };
                        objUser.Start();
                        objAddFolder.PerformClick();
                        for (int i = 0; i < 300 && objGrid.Rows.Count < 3 && !blnOwnThread; i++)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(50);
                        }
                    }
                    Assert.False(blnOwnThread, "the folder browser runs on a thread of its own");
                    Assert.Equal(3, objGrid.Rows.Count);
                    object[] arrArgs = { null, null };
                    typeof(AddFile).GetMethod("ValidateAndAddBulkFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objForm, arrArgs);
                    Assert.True((bool)arrArgs[1]);

                    bool blnCrossed = false;
                    Dictionary<string, MessageClass.XMLFileValues> dictAccepted = objLogic.ChekDemoVersionLimitation(new Dictionary<string, string>(), objForm.FilesToScan, ref blnCrossed);
                    Assert.False(blnCrossed);
                    Assert.Equal(new[] { "box.mbox:MBOX", "mail.nsf:Lotus Notes", "store.pst:Microsoft Outlook" },
                        dictAccepted.Values.Select(v => Path.GetFileName(v.FilePath) + ":" + v.FileType).OrderBy(s => s));
                }
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }

        /// <summary>
        /// Add File > Find: the drives searched are the drives shown ticked, when the page opens and after the user
        /// unticks the first drive.
        /// </summary>
        [Fact]
        public void FindSearchesOnlyTheTickedDrives()
        {
            MessageClass.LocaleManager = Column_Display.LocaleManager = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
            using (AddFile objForm = new AddFile(new BusinessLogic(), SystemFonts.DefaultFont, MessageClass.LocaleManager))
            {
                objForm.Show();
                TabPage objFind = (TabPage)objForm.Controls.Find("tbPageFind", true).Single();
                ((TabControl)objFind.Parent).SelectedTab = objFind;
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objFind, new object[] { EventArgs.Empty });
                PresentationControls.CheckBoxComboBox objDrives = (PresentationControls.CheckBoxComboBox)objForm.Controls.Find("cbAllDrives", true).Single();
                List<string> lstSearched = (List<string>)typeof(AddFile).GetField("m_SelectedDrives", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objForm);
                Assert.Equal(new[] { objDrives.CheckBoxItems[1].Text }, lstSearched);
                objDrives.CheckBoxItems[1].Checked = false;
                Assert.Empty(lstSearched);
            }
        }

        /// <summary>In the folder browser: opens My Computer, then each folder down to the path, selects it and clicks OK.</summary>
        private static void PickFolder(Form p_objBrowser, string p_strPath)
        {
            TreeNode objNode = p_objBrowser.Controls.OfType<TreeView>().Single().Nodes[0];
            while ((string)objNode.Tag != p_strPath)
            {
                objNode.Expand();
                objNode = objNode.Nodes.Cast<TreeNode>().First(n => (string)n.Tag == "MyComputer://" || (string)n.Tag == p_strPath
                    || n.Tag is string && !((string)n.Tag).Contains("://") && p_strPath.StartsWith(((string)n.Tag).TrimEnd('/') + "/"));
            }
            objNode.TreeView.SelectedNode = objNode;
            p_objBrowser.AcceptButton.PerformClick();
        }
    }
}

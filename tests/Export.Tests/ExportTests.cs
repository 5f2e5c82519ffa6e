using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Export.Tests
{
    public class ExportTests : IClassFixture<ScannedCase>
    {
        private readonly ScannedCase m_objCase;
        private readonly List<string> m_lstAlerts = new List<string>();
        private string m_strReport;

        public ExportTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        private static object Get(object p_objOwner, string p_strName)
        {
            return p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }

        private static object Call(object p_objTarget, string p_strMethod, params object[] p_arrArgs)
        {
            return p_objTarget.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(m => m.Name == p_strMethod && m.GetParameters().Length == p_arrArgs.Length).Invoke(p_objTarget, p_arrArgs);
        }

        /// <summary>The one folder of a scanned file, as the folder tree gets it from the case.</summary>
        private Folder FolderOf(string p_strMD5)
        {
            MessageClass.i_CurrentCaseID = m_objCase.m_strCaseId;
            BusinessLogic objLogic = new BusinessLogic();
            objLogic.InitialiseMasterDB();
            objLogic.InitialiseCaseDB(Path.Combine(m_objCase.m_strDir, "case"));
            List<Mailbox> lstMailboxes = new List<Mailbox>();
            List<Folder> lstFolders = new List<Folder>();
            objLogic.MailboxFoundAfterDeserialize += p => lstMailboxes.Add(p.MailBoxObj);
            Assert.True(objLogic.DeSerailizeReader(p_strMD5));
            objLogic.FolderFound += p => lstFolders.Add(p.FolderObj);
            Assert.True(objLogic.GetAllFolders_DB(Assert.Single(lstMailboxes).m_objMailboxID.GetUniqueID(), p_strMD5, false));
            return Assert.Single(lstFolders);
        }

        private static IEnumerable<Control> All(Control p_objParent)
        {
            foreach (Control objChild in p_objParent.Controls)
            {
                yield return objChild;
                foreach (Control objGrandChild in All(objChild)) yield return objGrandChild;
            }
        }

        /// <summary>
        /// Presses the toolbar Export of the main window (a demo edition, as the program starts without a licence) and
        /// answers its dialogs as a user would: the folder of the given file ticked, the export type chosen, the destination
        /// typed; the alerts are read and closed and the export report's totals kept. Returns the files written.
        /// </summary>
        private string[] ExportFolder(string p_strMD5, string p_strType)
        {
            Folder objFolder = FolderOf(p_strMD5);
            string strDest = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "out_" + p_strType + "_" + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            m_lstAlerts.Clear();
            m_strReport = null;
            using (OutlookView objView = new OutlookView(strLicence, null))
            using (Timer objTimer = new Timer { Interval = 100 })
            {
                IntPtr hWnd = objView.Handle;
                MessageClass.i_CurrentCaseID = m_objCase.m_strCaseId;
                MessageClass.str_AppDestinationPath = MessageClass.str_AppDestPathWithoutCase = Path.Combine(m_objCase.m_strDir, "case");
                ((BusinessLogic)Get(objView, "m_objBusinessLogic")).InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                objTimer.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        Console.Error.WriteLine("DBG form " + objForm.GetType().Name + " " + objForm.Text);
                        if (objForm is ExportOptions)
                        {
                            TreeView objTree = (TreeView)Get(objForm, "systreeFolders");
                            if (objTree.Nodes.Count > 0) continue;
                            objTree.Nodes.Add((TreeNode)Call(objForm, "GetTreeNode", objFolder, 0, p_strMD5));
                            objTree.Nodes[0].Checked = true;
                            ListView objTypes = (ListView)Get(objForm, "listView_ExportOptions");
                            foreach (ListViewItem objItem in objTypes.Items) objItem.Selected = objItem.Name == p_strType;
                            ((TextBox)Get(objForm, "textBox_Dest")).Text = strDest;
                            ((Button)Get(objForm, "button_OK")).PerformClick();
                        }
                        else if (objForm is ExportReport)
                        {
                            m_strReport = string.Join("|", All(objForm).OfType<Label>().Select(l => l.Text));
                            objForm.Close();
                        }
                        else if (!(objForm is ExportProgress))
                        {
                            m_lstAlerts.Add(string.Join("|", All(objForm).Where(c => !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                            objForm.DialogResult = DialogResult.OK;
                        }
                    }
                };
                objTimer.Start();
                ToolStripButton objExport = (ToolStripButton)Get(objView, "toolStripBtn_Export");
                m_lstAlerts.Add("panel=" + ((CG.Controls.NavigationBar.ExNavigationBar)Get(objView, "exNavigationBar")).SelectedPanel?.Name + " flag=" + MessageClass.ExportFlag);
                Console.Error.WriteLine("DBG click");
                Call(objView, "toolStripBtn_Export_Click", objExport, EventArgs.Empty);
                Console.Error.WriteLine("DBG click done");
                objTimer.Stop();
            }
            return Directory.GetFiles(strDest, "*", SearchOption.AllDirectories);
        }

        [Fact]
        public void Probe()
        {
            string[] arrFiles = ExportFolder(m_objCase.m_strInboxMD5, "EML");
            Assert.Equal("", string.Join("\n", arrFiles) + "\nALERTS:\n" + string.Join("\n", m_lstAlerts) + "\nREPORT:" + m_strReport);
        }
    }
}

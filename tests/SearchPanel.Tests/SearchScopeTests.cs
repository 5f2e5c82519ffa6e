using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using SelriVel.Tools.SearchUI;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace SearchPanel.Tests
{
    public partial class SearchPanelTests
    {
        /// <summary>
        /// A second mbox holding "lunch" is scanned beside the case's first; the window opens both (AddSelectedFiles, as
        /// View All does), which fills the Search panel's tree of sources. Only the first file is ticked there, its folders
        /// not loaded (the source still holds its placeholder): the search lists that file's hit alone.
        /// </summary>
        [Fact]
        public void A_source_ticked_in_the_tree_without_expanding_it_limits_the_search_to_it()
        {
            string strFirst = m_objCase.m_objLogic.OpenFilesInTreeView[0];
            string strSecond = Scan("Second.mbox", "From carol@example.com Tue Mar  3 11:00:00 2020\nFrom: Carol <carol@example.com>\n" +
                "To: dave@example.com\nSubject: Lunch again\nDate: Tue, 3 Mar 2020 11:00:00 +0000\nMessage-ID: <second@example.com>\n" +
                "Content-Type: text/plain\n\nLunch at one.\n\n");
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // The window starts with no case open; the fixture's case is put back, as Open Case leaves it.
            string strCasePath = MessageClass.str_AppDestinationPath, strCaseId = MessageClass.i_CurrentCaseID;
            using (OutlookView objView = new OutlookView(strLicence, null))
            using (Form objForm = new Form())
            {
                MessageClass.str_AppDestinationPath = strCasePath;
                MessageClass.i_CurrentCaseID = strCaseId;
                TreeView objTree = Field<TreeView>(objView, "trv_Search");
                // The tree's window exists, as it does in the shown window.
                IntPtr hWnd = objTree.Handle;
                Field<BusinessLogic>(objView, "m_objBusinessLogic").InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                typeof(OutlookView).GetMethod("AddSelectedFiles", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objView, new object[] { new Dictionary<string, string> { { strFirst, "MBOX" }, { strSecond, "MBOX" } } });

                // Every tick cleared (the case node's tick and untick reach its sources through AfterCheck), then the first file ticked.
                TreeNode objCaseNode = objTree.Nodes[0];
                objCaseNode.Checked = true;
                objCaseNode.Checked = false;
                TreeNode objFirst = objTree.Nodes.Find(strFirst, true).Single();
                objFirst.Checked = true;
                // Its source is shown folded, on its placeholder, until it is expanded.
                Assert.False(objFirst.Nodes[0].IsExpanded);
                Assert.Contains("Dummy", objFirst.Nodes[0].Nodes[0].Name);

                SearchUserControl objPanel = (SearchUserControl)typeof(OutlookView).GetMethod("CreateSearchUserControlObject", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objView, new object[] { null, true, "exNavigationPanel_Search", new SearchUserControlDisplayOptions() });
                objPanel.Dock = DockStyle.Fill;
                objForm.Controls.Add(objPanel);
                objForm.Show();
                Assert.Equal(new[] { "Lunch" }, Column(Search(objPanel, "lunch"), "Subject"));
            }
            MessageClass.str_AppDestinationPath = strCasePath;
            MessageClass.i_CurrentCaseID = strCaseId;
        }

        /// <summary>Writes an mbox into the case folder and has the fixture's batch scan service scan it; returns its MD5.</summary>
        private string Scan(string p_strName, string p_strMbox)
        {
            string strMbox = Path.Combine(m_objCase.m_strDir, p_strName);
            File.WriteAllText(strMbox, p_strMbox);
            File.WriteAllText(Path.Combine(m_objCase.m_strBin, "Hot_Folder", "Collection_" + MessageClass.i_CurrentCaseID, "BRASATRO_Batch.xml"),
                "<BRASATRO Contoso=\"http://www.contoso.example/\"><CaseFiles><File_Details FileName=\"" + strMbox + "\" ScanType=\"Advance\" Status=\"Pending\" CaseName=\"" +
                m_objCase.m_strCaseName + "\" CaseId=\"" + MessageClass.i_CurrentCaseID + "\" ReaderName=\"MBOX\" ReaderType=\"GeneralReaders\" /></CaseFiles></BRASATRO>");
            DataRow objRow = null;
            for (int i = 0; i < 600 && (objRow == null || Convert.ToString(objRow["ScanStatus"]) != "Completed"); i++)
            {
                Thread.Sleep(100);
                objRow = m_objCase.m_objLogic.getAllSourceFilesForCurrentCase(MessageClass.i_CurrentCaseID).Tables[0].Rows.Cast<DataRow>()
                    .FirstOrDefault(r => Convert.ToString(r["SrcFileName"]) == strMbox);
            }
            Assert.Equal("Completed", objRow["ScanStatus"]);
            return Convert.ToString(objRow["MD5Value"]);
        }

        private static T Field<T>(object p_objOwner, string p_strName)
        {
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_objOwner);
        }
    }
}

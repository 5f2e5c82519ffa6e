using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailXaminerCommonUtility;
using SelriVel.Tools.SearchUI;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace SearchPanel.Tests
{
    public partial class SearchPanelTests
    {
        /// <summary>
        /// Two hits ticked with the mouse and handed on as the toolbar Export does on the Search panel
        /// (OutlookView.toolStrip_Export_Click, then StartExport with the dialog's folder selection, which the Search panel
        /// leaves null): both are written and the export reports its end, which closes the export-count box.
        /// </summary>
        [Fact]
        public void The_ticked_hits_are_exported_and_the_export_ends()
        {
            BusinessLogic objLogic = m_objCase.m_objLogic;
            string strDest = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "hits")).FullName;
            using (Form objForm = new Form { Size = new Size(1000, 800) })
            {
                SearchUserControl objPanel = m_objCase.CreatePanel();
                objPanel.Dock = DockStyle.Fill;
                objForm.Controls.Add(objPanel);
                objForm.Show();
                DataGridView objGrid = Search(objPanel, "alice");
                Assert.Equal(new[] { "Lunch", "Quarterly figures" }, Column(objGrid, "Subject").OrderBy(s => s));
                // Each hit ticked with the mouse, as a user ticks it.
                foreach (DataGridViewRow objRow in objGrid.Rows)
                {
                    Rectangle objBox = objGrid.GetCellDisplayRectangle(objGrid.Columns["Select"].Index, objRow.Index, false);
                    MouseEventArgs objClick = new MouseEventArgs(MouseButtons.Left, 1, objBox.X + objBox.Width / 2, objBox.Y + objBox.Height / 2, 0);
                    foreach (string strHandler in new[] { "OnMouseDown", "OnMouseUp", "OnMouseClick" })
                        typeof(Control).GetMethod(strHandler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objGrid, new object[] { objClick });
                }

                objLogic.m_dicExpSearchMails.Clear();
                objLogic.m_arrLstSearchAttachmentList.Clear();
                objLogic.AddMailAndAttachmentInSearchExportDic(objPanel.GetSelectedItems(), true);
            }
            ExportArguments objArgs = new ExportArguments { ExportItem = "search", ExportOption = "Message", ExportType = "EML", NamingConvention = "Subject",
                Extension = objLogic.GetSelectedExportTypeExtension("EML"), Destination = strDest,
                TempStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + objLogic.m_TodaysDateFolderName };
            // As the main window leaves it: the engine's temporary folder set, the progress of each item listened for.
            objLogic.SetTempStoragePathPropertyOfManager(objArgs.TempStoragePath);
            objLogic.eExportStatus += p => { };
            WriterExportInfo objDone = null;
            using (ManualResetEvent objCompleted = new ManualResetEvent(false))
            {
                BusinessLogic.ExportComplete objHandler = p => { objDone = p; objCompleted.Set(); };
                objLogic.eExportComplete += objHandler;
                objLogic.Export(objArgs, null);
                Assert.True(objCompleted.WaitOne(60000), "the export did not end");
                objLogic.eExportComplete -= objHandler;
            }
            Assert.Equal(2u, objDone.SuccessExpCnt);
            Assert.Contains("the figures are attached", File.ReadAllText(Path.Combine(strDest, "Quarterly figures.eml")));
            Assert.Contains("See you at noon.", File.ReadAllText(Path.Combine(strDest, "Lunch.eml")));
        }
    }
}

/*
 * Drives the program's export path against a case that the ScannedCase fixture scans once. Each
 * test instance points the shared MessageClass statics at the fixture's case folder and builds its
 * own BusinessLogic. ExportFolder ticks a folder through the dialog's own tree code, prepares the
 * writer, then waits on the completion event. The toolbar tests open the main window and answer
 * its modal dialogs from a timer. The CSV export runs in a separate process through ExportHost,
 * which calls ExportCsv and returns its count as the exit code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Export.Tests
{
    public partial class ExportTests : IClassFixture<ScannedCase>
    {
        private readonly ScannedCase m_objCase;
        private readonly string m_strDir;
        private readonly BusinessLogic m_objLogic;

        /// <summary>
        /// Chains to the private constructor with the fixture's case id and folder, then keeps the
        /// fixture for its MD5 values and bin path.
        /// </summary>
        public ExportTests(ScannedCase p_objCase) : this(p_objCase.m_strCaseId, p_objCase.m_strDir)
        {
            m_objCase = p_objCase;
        }

        /// <summary>
        /// ExportCsv also calls this constructor in the host process, where there is no fixture and
        /// m_objCase stays null. The statics must be set before InitialiseCaseDB, which is given
        /// str_AppDestinationPath.
        /// </summary>
        private ExportTests(string p_strCaseId, string p_strDir)
        {
            m_strDir = p_strDir;
            // The case as Open Case leaves it: its folder, databases and the engine's temporary folder.
            MessageClass.i_CurrentCaseID = p_strCaseId;
            // Both paths name <dir>/case, the folder the fixture passed to InitialiseCase.
            MessageClass.str_AppDestinationPath = MessageClass.str_AppDestPathWithoutCase = Path.Combine(p_strDir, "case");
            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            m_objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);
            // The main window listens for the progress of each item.
            m_objLogic.eExportStatus += p => { };
            // TrimEnd avoids a doubled separator: "X\case\" and "X\case" both become "X\case\"
            // followed by the folder name the logic supplies.
            m_objLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objLogic.m_TodaysDateFolderName);
        }

        /// <summary>The one folder of a scanned file, as the folder tree gets it from the case.</summary>
        private Folder FolderOf(string p_strMD5)
        {
            // The events fill these lists while the calls below run, so the mailbox handler has to
            // be attached before DeSerailizeReader.
            List<Mailbox> lstMailboxes = new List<Mailbox>();
            List<Folder> lstFolders = new List<Folder>();
            m_objLogic.MailboxFoundAfterDeserialize += p => lstMailboxes.Add(p.MailBoxObj);
            Assert.True(m_objLogic.DeSerailizeReader(p_strMD5));
            m_objLogic.FolderFound += p => lstFolders.Add(p.FolderObj);
            // Assert.Single fails unless exactly one mailbox was found; its unique id then selects
            // the folders read from the case database.
            Assert.True(m_objLogic.GetAllFolders_DB(Assert.Single(lstMailboxes).m_objMailboxID.GetUniqueID(), p_strMD5, false));
            return Assert.Single(lstFolders);
        }

        /// <summary>
        /// Exports the folder of a scanned file as the export dialog's OK leads to it (OutlookView.ExportOption): the folder
        /// ticked in the dialog's tree, the writer of the chosen type made from XML\Writer.xml, then BusinessLogic.Export.
        /// Returns the completion report and the files written.
        /// </summary>
        private string[] ExportFolder(string p_strMD5, string p_strType, bool p_blDemo, out WriterExportInfo p_objDone)
        {
            // A six-hex-digit suffix from a new GUID, such as out_HTML_3f9a1c, keeps repeated
            // exports of one type in the same case folder apart.
            string strDest = Directory.CreateDirectory(Path.Combine(m_strDir, "out_" + p_strType + "_" + Guid.NewGuid().ToString("N").Substring(0, 6))).FullName;
            Dictionary<string, ExportValue> dicFolders = new Dictionary<string, ExportValue>();
            // The dialog is built only to run its private GetTreeNode, so the node carries what
            // the dialog's tree would. AddFolderInDictionary then fills dicFolders through ref
            // with that folder ticked.
            using (ExportOptions objDialog = new ExportOptions(m_objLogic, System.Drawing.SystemFonts.DefaultFont, true))
            {
                TreeNode objNode = (TreeNode)typeof(ExportOptions).GetMethod("GetTreeNode", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objDialog, new object[] { FolderOf(p_strMD5), 0, p_strMD5 });
                m_objLogic.AddFolderInDictionary(objNode, true, ref dicFolders);
            }
            ExportArguments objArgs = new ExportArguments { ExportItem = "mails", ExportOption = "Message", NamingConvention = "Subject", IsFolderExport = true, IsDemoVersion = p_blDemo,
                TempStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objLogic.m_TodaysDateFolderName, ExportType = p_strType };
            // For CSV the destination is a single file path: the name GetNewFileName returns for
            // the CSV file name inside strDest.
            if (p_strType == "CSV")
            {
                objArgs.Destination = strDest + "\\" + m_objLogic.GetNewFileName(strDest + "\\" + MessageClass.CsvFileName);
                m_objLogic.ResetCSVFilePath();
            }
            else
            {
                objArgs.Extension = m_objLogic.GetSelectedExportTypeExtension(p_strType);
                objArgs.Destination = strDest;
                string strCategory, strFactory;
                bool blStatus;
                // The writer DLL and factory come from the writer XML; an empty name stops the
                // test here.
                string strDll = m_objLogic.GetDllNameAndCategoryForWriterFromXmlFile(p_strType, out strCategory, out strFactory, out blStatus);
                Assert.False(string.IsNullOrEmpty(strDll));
                // Only non-EML types get a writer instance; EML reaches Export without a
                // CreateInstance call.
                if (p_strType != "EML")
                {
                    m_objLogic.CreateInstance(p_strType, MessageClass.str_DynamicDllsPath + "\\" + strDll, MessageClass.str_WriterXmlFilePath, strFactory, MessageClass.i_CurrentCaseID,
                        new object[] { new CreateWriterParams { p_strPath = strDest } }, "");
                }
            }
            WriterExportInfo objDone = null;
            using (ManualResetEvent objCompleted = new ManualResetEvent(false))
            {
                // objDone is written before Set, so the value read after WaitOne is the completion
                // report even when Export finishes on another thread.
                BusinessLogic.ExportComplete objHandler = p => { objDone = p; objCompleted.Set(); };
                m_objLogic.eExportComplete += objHandler;
                m_objLogic.Export(objArgs, dicFolders);
                // Waits at most 120 s. The handler is then removed, so a later export on the same
                // logic cannot reach the disposed event.
                Assert.True(objCompleted.WaitOne(120000), "the export did not complete");
                m_objLogic.eExportComplete -= objHandler;
            }
            p_objDone = objDone;
            return Directory.GetFiles(strDest, "*", SearchOption.AllDirectories);
        }

        private static string Text(string p_strFile, Encoding p_objEncoding)
        {
            return p_objEncoding.GetString(File.ReadAllBytes(p_strFile));
        }

        [Theory]
        [InlineData("HTML")]
        [InlineData("MSG")]
        [InlineData("TIFF")]
        public void TheMailsOfAScannedFolderLandAsFilesOfTheChosenType(string p_strType)
        {
            WriterExportInfo objDone;
            string[] arrFiles = ExportFolder(m_objCase.m_strInboxMD5, p_strType, false, out objDone);
            // SuccessExpCnt is unsigned, hence 2u: both Inbox mails must be reported.
            Assert.Equal(2u, objDone.SuccessExpCnt);
            string strExt = "." + p_strType.ToLower();
            // TIFF output may end in .tif; ".tiff" already passes the first test. The ordering
            // keeps the array stable between runs.
            string[] arrItems = arrFiles.Where(f => f.EndsWith(strExt, StringComparison.OrdinalIgnoreCase) || (p_strType == "TIFF" && f.EndsWith(".tif"))).OrderBy(f => f).ToArray();
            Assert.Equal(2, arrItems.Length);
            // Files are named by subject, so exactly one name begins with the first mail's
            // subject.
            string strFigures = arrItems.Single(f => Path.GetFileName(f).StartsWith("Quarterly figures"));
            switch (p_strType)
            {
                case "EML":
                case "HTML":
                    Assert.Contains("the figures are attached", File.ReadAllText(strFigures));
                    break;
                case "MSG":
                    // The subject is searched in both a UTF-16 and an 8-bit reading of the file,
                    // so either storage passes.
                    Assert.Contains("Quarterly figures", Text(strFigures, Encoding.Unicode) + Text(strFigures, Encoding.ASCII));
                    break;
                case "TIFF":
                    // "II*" is the start of a little-endian TIFF header: byte order "II", then 42,
                    // which is '*' in ASCII.
                    Assert.Equal("II*", Text(strFigures, Encoding.ASCII).Substring(0, 3));
                    break;
            }
        }

        /// <summary>The CSV export of a folder, run by ExportHost.exe; returns the count of mails exported.</summary>
        public static int ExportCsv(string p_strCaseId, string p_strDir, string p_strMD5)
        {
            WriterExportInfo objDone;
            // The count is returned as int so that ExportHost can make it the process exit code.
            new ExportTests(p_strCaseId, p_strDir).ExportFolder(p_strMD5, "CSV", false, out objDone);
            return (int)objDone.SuccessExpCnt;
        }

        /// <summary>
        /// The CSV report takes its columns from XML\HeaderProperties.xml in the program's folder (Application.StartupPath,
        /// the entry assembly's folder), so the export runs in a process started from bin/ as the program is.
        /// </summary>
        [Fact]
        public void TheMailsOfAScannedFolderLandAsRowsOfACsvReport()
        {
            // Each argument is quoted so that paths with spaces reach ExportHost whole. ExportHost
            // loads this assembly and passes the last three arguments to ExportCsv as strings.
            System.Diagnostics.ProcessStartInfo objStart = new System.Diagnostics.ProcessStartInfo("mono", string.Join(" ", new[] {
                Path.Combine(m_objCase.m_strBin, "ExportHost.exe"), typeof(ExportTests).Assembly.Location, typeof(ExportTests).FullName, "ExportCsv",
                m_objCase.m_strCaseId, m_objCase.m_strDir, m_objCase.m_strInboxMD5 }.Select(a => "\"" + a + "\"")))
                { UseShellExecute = false };
            using (System.Diagnostics.Process objHost = System.Diagnostics.Process.Start(objStart))
            {
                Assert.True(objHost.WaitForExit(180000), "the export did not end");
                // Exit code 2 is ExportCsv's count: both Inbox mails exported.
                Assert.Equal(2, objHost.ExitCode);
            }
            // Only one CSV may exist anywhere under the case folder.
            string strCsv = Assert.Single(Directory.GetFiles(m_objCase.m_strDir, "*.csv", SearchOption.AllDirectories));
            string[] arrLines = File.ReadAllLines(strCsv);
            Assert.Equal(3, arrLines.Length);
            Assert.Contains("Subject", arrLines[0]);
            Assert.Contains(arrLines, l => l.Contains("Quarterly figures"));
            Assert.Contains(arrLines, l => l.Contains("Lunch"));
            // Each row holds its mail's MD5 (computed at the scan: the MBOX reader leaves it empty).
            int iMD5 = Array.IndexOf(arrLines[0].Split(','), "MD5");
            // Fields are found by splitting on ',', which lines up with the header only while no
            // field holds a comma.
            Assert.All(arrLines.Skip(1), l => Assert.Matches("^[0-9A-Fa-f]{32}$", l.Split(',')[iMD5]));
        }

        [Fact]
        public void TheDemoEditionRefusesTheFiftyFirstItemOfAnExport()
        {
            // The program starts as the demo edition when the licence utility refuses (it always does here).
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            // Constructing the window with that licence type sets MessageClass.IsDemoVersion; the
            // window is disposed at once.
            using (new OutlookView(strLicence, null)) { }
            Assert.True(MessageClass.IsDemoVersion);

            WriterExportInfo objDone;
            string[] arrFiles = ExportFolder(m_objCase.m_strBulkMD5, "EML", MessageClass.IsDemoVersion, out objDone);
            // Bulk holds 51 mails, so 51 - 1 = 50 files are written and the fifty-first is
            // refused.
            Assert.Equal(ScannedCase.BULK_COUNT - 1, arrFiles.Length);
            Assert.Equal(50u, objDone.SuccessExpCnt);
        }
    
        /// <summary>
        /// Yields every control below the parent depth-first, each control before its own children.
        /// </summary>
        private static IEnumerable<Control> All(Control p_objParent)
        {
            foreach (Control objChild in p_objParent.Controls)
            {
                yield return objChild;
                foreach (Control objGrandChild in All(objChild)) yield return objGrandChild;
            }
        }

        /// <summary>
        /// The toolbar Export of the main window (the demo edition, as the program starts without a licence), with its dialogs
        /// answered as a user would: the demo alert, the options dialog (the folder ticked in its tree, EML, its default naming,
        /// the destination typed), the progress dialog until the export ends, the completion alert and the export report.
        /// </summary>
        [Fact]
        public void TheToolbarExportWritesTheTickedFolderAndReportsTheOutcome()
        {
            // Read through the test's own logic before the window exists, so the tree node can
            // later be built inside the dialog.
            Folder objFolder = FolderOf(m_objCase.m_strInboxMD5);
            string strDest = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "toolbar")).FullName;
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            List<string> lstDialogs = new List<string>();
            using (OutlookView objView = new OutlookView(strLicence, null))
            using (System.Windows.Forms.Timer objTimer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                IntPtr hWnd = objView.Handle;
                // The window's own BusinessLogic is pointed at the case database and temporary
                // folder, as the constructor does for m_objLogic.
                BusinessLogic objLogic = Field<BusinessLogic>(objView, "m_objBusinessLogic");
                objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                objLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + objLogic.m_TodaysDateFolderName);
                // A WinForms timer ticks on this thread's message loop, including inside each
                // modal dialog's loop. So the handler can answer dialogs while the click below
                // blocks until they close.
                objTimer.Tick += delegate
                {
                    // ExportProgress is left to close itself. ToList takes a copy because closing
                    // forms changes Application.OpenForms.
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is ExportProgress)).ToList())
                    {
                        if (objForm is ExportOptions)
                        {
                            TreeView objTree = Field<TreeView>(objForm, "systreeFolders");
                            // A filled tree means an earlier tick already answered this dialog, so
                            // it is not filled and clicked twice.
                            if (objTree.Nodes.Count > 0) continue;
                            objTree.Nodes.Add((TreeNode)typeof(ExportOptions).GetMethod("GetTreeNode", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(objForm, new object[] { objFolder, 0, m_objCase.m_strInboxMD5 }));
                            objTree.Nodes[0].Checked = true;
                            foreach (ListViewItem objItem in Field<ListView>(objForm, "listView_ExportOptions").Items) objItem.Selected = objItem.Name == "EML";
                            Field<TextBox>(objForm, "textBox_Dest").Text = strDest;
                            Field<Button>(objForm, "button_OK").PerformClick();
                            continue;
                        }
                        // Records the dialog's type and its non-empty, non-button texts joined
                        // with '|', then dismisses it.
                        lstDialogs.Add(objForm.GetType().Name + ":" + string.Join("|", All(objForm).Where(c => !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                        objForm.Close();
                    }
                };
                objTimer.Start();
                typeof(OutlookView).GetMethod("toolStripBtn_Export_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objView, new object[] { null, EventArgs.Empty });
                objTimer.Stop();
            }
            // The expected order is the demo alert, then the completion alert ("exported:2" once
            // spaces are removed), then the export report.
            Assert.Equal(3, lstDialogs.Count);
            Assert.Contains("demo edition", lstDialogs[0]);
            Assert.Contains("exported:2", lstDialogs[1].Replace(" ", ""));
            Assert.StartsWith("ExportReport:", lstDialogs[2]);
            Assert.Contains("the figures are attached", File.ReadAllText(Path.Combine(strDest, "Quarterly figures.eml")));
            Assert.Contains("See you at noon.", File.ReadAllText(Path.Combine(strDest, "Lunch.eml")));
        }

        /// <summary>
        /// Reads an instance field of the owner's runtime type by name, public or not. A wrong name
        /// gives a null FieldInfo and a NullReferenceException.
        /// </summary>
        private static T Field<T>(object p_objOwner, string p_strName)
        {
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }
    }
}

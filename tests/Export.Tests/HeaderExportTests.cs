/*
 * Drives a header-only export end to end. The xUnit test launches ExportHost.exe under mono,
 * naming this assembly, this class and the static ExportHeaders method together with the case and
 * destination, then checks the exit code and the single CSV written. ExportHeaders runs inside the
 * host: it opens the main window, readies the case database and temp folder, and clicks the
 * toolbar Export while a 100 ms timer answers each modal dialog. The timer fills in and confirms
 * the export options, and records and closes any other dialog. The recorded texts are searched for
 * the exported count, which is the method's result, and the saved export options file is restored
 * in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Export.Tests
{
    public partial class ExportTests
    {
        /// <summary>
        /// The toolbar Export of the main window with the dialog's Header option and a message type (EML) picked, run by
        /// ExportHost.exe (the report takes its columns from XML\HeaderProperties.xml in the program's folder): the export
        /// runs to its end and the two mails of the ticked folder land as rows of the CSV report.
        /// </summary>
        [Fact]
        public void TheToolbarHeaderExportOfAMessageTypeWritesTheCsvReport()
        {
            // Outside the case's folder, where the class's CSV export looks for its one report.
            string strDest = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "headerexport_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // Each argument is wrapped in double quotes so paths with spaces reach the host as
                // single arguments; the host gets the assembly, class and method name, then the
                // method's four parameters in order.
                System.Diagnostics.ProcessStartInfo objStart = new System.Diagnostics.ProcessStartInfo("mono", string.Join(" ", new[] {
                    Path.Combine(m_objCase.m_strBin, "ExportHost.exe"), typeof(ExportTests).Assembly.Location, typeof(ExportTests).FullName, "ExportHeaders",
                    m_objCase.m_strCaseId, m_objCase.m_strDir, m_objCase.m_strInboxMD5, strDest }.Select(a => "\"" + a + "\"")))
                    { UseShellExecute = false };
                using (System.Diagnostics.Process objHost = System.Diagnostics.Process.Start(objStart))
                {
                    // 180000 ms gives the export three minutes; the exit code is expected to be 2,
                    // the two mails of the ticked folder.
                    Assert.True(objHost.WaitForExit(180000), "the export did not end");
                    Assert.Equal(2, objHost.ExitCode);
                }
                // Assert.Single fails unless exactly one CSV landed in the destination; the three
                // lines are the header plus one row per mail.
                string[] arrLines = File.ReadAllLines(Assert.Single(Directory.GetFiles(strDest, "*.csv")));
                Assert.Equal(3, arrLines.Length);
                Assert.Contains(arrLines, l => l.Contains("Quarterly figures"));
                Assert.Contains(arrLines, l => l.Contains("Lunch"));
            }
            finally
            {
                Directory.Delete(strDest, true);
            }
        }

        /// <summary>
        /// The header export of the test above, in ExportHost.exe, its dialogs answered as a user would; returns the count of
        /// the completion alert (-1 without one). The dialog's saved options are put back afterwards.
        /// </summary>
        public static int ExportHeaders(string p_strCaseId, string p_strDir, string p_strMD5, string p_strDest)
        {
            ExportTests objTests = new ExportTests(p_strCaseId, p_strDir);
            Folder objFolder = objTests.FolderOf(p_strMD5);
            string strLicence = (string)typeof(OutlookView).Assembly.GetType("MailExaminer.Program").GetMethod("GetLicenceType", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            List<string> lstDialogs = new List<string>();
            using (OutlookView objView = new OutlookView(strLicence, null))
            using (Timer objTimer = new Timer { Interval = 100 })
            {
                // Reading Handle creates the window's handle before any export work touches the
                // form.
                IntPtr hWnd = objView.Handle;
                string strOptions = Path.Combine(MessageClass.str_AppDestPathWithoutCase, MessageClass.Export_option_File_name);
                // The options file is kept as raw bytes, or null when absent, so the finally block
                // can write it back or delete the one the dialog writes.
                byte[] arrOptions = File.Exists(strOptions) ? File.ReadAllBytes(strOptions) : null;
                BusinessLogic objLogic = Field<BusinessLogic>(objView, "m_objBusinessLogic");
                objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                // Trailing backslashes are trimmed so exactly one separator precedes the day
                // folder name, e.g. C:\Case\ becomes C:\Case\ followed by that name.
                objLogic.SetTempStoragePathPropertyOfManager(MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + objLogic.m_TodaysDateFolderName);
                objTimer.Tick += delegate
                {
                    // ToList snapshots the open forms because closing one inside the loop changes
                    // Application.OpenForms; the progress window is skipped so the export can run
                    // on.
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !(f is ExportProgress)).ToList())
                    {
                        if (objForm is ExportOptions)
                        {
                            TreeView objTree = Field<TreeView>(objForm, "systreeFolders");
                            // A filled tree means this dialog was already answered on an earlier
                            // tick, so it is not filled a second time.
                            if (objTree.Nodes.Count > 0) continue;
                            // GetTreeNode builds the node for the test folder at level 0 from its
                            // MD5; ticking it, choosing Header and EML and typing the destination
                            // give the export its input before OK is clicked.
                            objTree.Nodes.Add((TreeNode)typeof(ExportOptions).GetMethod("GetTreeNode", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(objForm, new object[] { objFolder, 0, p_strMD5 }));
                            objTree.Nodes[0].Checked = true;
                            Field<RadioButton>(objForm, "radioButton_Header").Checked = true;
                            foreach (ListViewItem objItem in Field<ListView>(objForm, "listView_ExportOptions").Items) objItem.Selected = objItem.Name == "EML";
                            Field<TextBox>(objForm, "textBox_Dest").Text = p_strDest;
                            Field<Button>(objForm, "button_OK").PerformClick();
                            continue;
                        }
                        // Any other dialog's non-empty texts from non-button controls are joined
                        // with | and kept, then the dialog is closed so the export can go on.
                        lstDialogs.Add(string.Join("|", All(objForm).Where(c => !(c is Button)).Select(c => c.Text).Where(t => !string.IsNullOrEmpty(t))));
                        objForm.Close();
                    }
                };
                objTimer.Start();
                try
                {
                    // The handler runs until the export ends; its modal dialogs are answered by
                    // the timer, whose ticks still arrive inside their message loops.
                    typeof(OutlookView).GetMethod("toolStripBtn_Export_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objView, new object[] { null, EventArgs.Empty });
                }
                finally
                {
                    objTimer.Stop();
                    if (arrOptions != null) File.WriteAllBytes(strOptions, arrOptions); else File.Delete(strOptions);
                }
            }
            // Spaces are removed before matching, so a text holding "exported : 2" becomes
            // "exported:2" and yields 2; the first dialog that matches wins.
            Match objDone = lstDialogs.Select(d => Regex.Match(d.Replace(" ", ""), "exported:(\\d+)")).FirstOrDefault(m => m.Success);
            return objDone == null ? -1 : int.Parse(objDone.Groups[1].Value);
        }
    }
}

using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using MailExaminer.Forms;
using SYSLocalLibrary;
using SysFramework.Tools.SysDataGridView;
using System.Windows.Forms;
using Xunit;

namespace Export.Tests
{
    public partial class ExportTests
    {
        /// <summary>
        /// The export report's CSV of its long path tab (items whose path a writer shortened), as Export CSV writes it:
        /// the header names the five columns of the tab's rows, the original location among them.
        /// </summary>
        [Fact]
        public void TheExportReportCsvOfTheLongPathTabNamesItsFiveColumns()
        {
            DataTable dtLongPath = new DataTable();
            foreach (string strColumn in new[] { "Source File", "Subject", "Exported File", "Original Location", "Export Status" }) dtLongPath.Columns.Add(strColumn);
            dtLongPath.Rows.Add("Inbox.mbox", "Lunch", "/out/Lunch~1.eml", "/out/Lunch.eml", "Success");
            // Outside the case's folder, where the class's CSV export looks for its one report.
            string strCsv = Path.GetTempFileName();
            using (ExportReport objReport = new ExportReport(new DataTable(), dtLongPath, "EML", "1", "1", "0",
                new ClassResourceManager("MailExaminer.MailExaminer", typeof(ExportReport).Assembly), SystemFonts.DefaultFont, m_objLogic))
            {
                typeof(ExportReport).GetMethod("GenerateCSVReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objReport, new object[] { dtLongPath, strCsv });
            }
            string[] arrLines = File.ReadAllLines(strCsv);
            File.Delete(strCsv);
            Assert.Equal("Source File,Subject,Exported File,Original Location,Export Status", arrLines[0]);
            Assert.Equal("Inbox.mbox,Lunch,/out/Lunch~1.eml,/out/Lunch.eml,Success,", arrLines[1]);
        }

        /// <summary>
        /// Export CSV to a file that cannot be opened (its folder is gone) reports the failure, so no success is shown.
        /// </summary>
        [Fact]
        public void TheExportReportCsvToAFileThatCannotBeOpenedReportsAFailure()
        {
            DataTable dtExported = new DataTable();
            string strCsv = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"), "report.csv");
            using (ExportReport objReport = new ExportReport(dtExported, new DataTable(), "EML", "1", "1", "0",
                new ClassResourceManager("MailExaminer.MailExaminer", typeof(ExportReport).Assembly), SystemFonts.DefaultFont, m_objLogic))
            {
                Assert.Equal(false, typeof(ExportReport).GetMethod("GenerateCSVReport", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objReport, new object[] { dtExported, strCsv }));
            }
            Assert.False(File.Exists(strCsv));
        }

        /// <summary>
        /// A click on an exported spreadsheet (.csv) in the report leaves a spreadsheet process that the report did not
        /// start running: here a process named EXCEL that stands for a workbook the user has open elsewhere.
        /// </summary>
        [Fact]
        public void AClickOnAnExportedSpreadsheetLeavesAnUnrelatedSpreadsheetProcessRunning()
        {
            string strDir = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            string strExcel = Path.Combine(strDir, "EXCEL");
            File.Copy("/bin/sleep", strExcel);
            Process.Start("chmod", "+x " + strExcel).WaitForExit();
            DataTable dtExported = new DataTable();
            foreach (string strColumn in new[] { "Source File", "Subject", "Exported File", "Export Status" }) dtExported.Columns.Add(strColumn);
            // The exported file is gone by the time of the click, so nothing is opened.
            dtExported.Rows.Add("Inbox.mbox", "Lunch", Path.Combine(strDir, "Lunch.csv"), "Success");
            using (Process objExcel = Process.Start(strExcel, "60"))
            {
                try
                {
                    using (ExportReport objReport = new ExportReport(dtExported, new DataTable(), "CSV", "1", "1", "0",
                        new ClassResourceManager("MailExaminer.MailExaminer", typeof(ExportReport).Assembly), SystemFonts.DefaultFont, m_objLogic))
                    {
                        SysDataGridView objGrid = (SysDataGridView)typeof(ExportReport).GetField("dataGridView_Report", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objReport);
                        typeof(ExportReport).GetMethod("LaunchFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objReport,
                            new object[] { objGrid, new DataGridViewCellEventArgs(objGrid.Columns["Exported File"].Index, 0) });
                    }
                    Assert.False(objExcel.WaitForExit(500));
                }
                finally
                {
                    if (!objExcel.HasExited) objExcel.Kill();
                    Directory.Delete(strDir, true);
                }
            }
        }
    }
}

using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using MailExaminer.Forms;
using SYSLocalLibrary;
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
    }
}

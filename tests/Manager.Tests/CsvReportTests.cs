/*
 * Checks CSVReport in three ways. Column captions become the header row, and a value containing a
 * comma is quoted. Once the file exceeds the size limit, the next write rolls over to a numbered
 * file and returns its name through the ref path.
 */
using System;
using System.Data;
using System.IO;
using SysFramework.Library;
using Xunit;

namespace Manager.Tests
{
    public class CsvReportTests
    {
        [Fact]
        public void ReportIsWrittenWithHeaderAndRolledOverAtSizeLimit()
        {
            string strDir = Path.Combine(Path.GetTempPath(), "csvtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            try
            {
                DataTable dtRows = new DataTable();
                dtRows.Columns.Add(new DataColumn("SenderEmailAddress") { Caption = "From" });
                dtRows.Columns.Add(new DataColumn("Subject") { Caption = "Subject" });
                dtRows.Rows.Add("alice@x.org", "Budget, final");
                CSVReport objReport = new CSVReport();
                string strFirst = strDir + "\\report.csv";
                string strPath = strFirst;

                // With a limit of 30, the first call writes the header and the row, which are
                // already longer than 30 characters. The second call therefore moves strPath to
                // report(1).csv and writes there with its own header.
                Assert.True(objReport.CreateCSVfile(dtRows, ref strPath, true, true, 30));
                Assert.True(objReport.CreateCSVfile(dtRows, ref strPath, true, true, 30));

                Assert.Equal(new[] { "From,Subject", "alice@x.org,\"Budget, final\"" }, File.ReadAllLines(strFirst));
                Assert.Equal(strDir + "\\report(1).csv", strPath);
                Assert.Equal(new[] { "From,Subject", "alice@x.org,\"Budget, final\"" }, File.ReadAllLines(strPath));
            }
            finally
            {
                Directory.Delete(strDir, true);
            }
        }
    }
}

/*
 * Checks that the manager's DeSerialize_DupMailDT reads back a BinaryFormatter file holding a
 * DataTable, and that for a file holding any other type it returns null without building that
 * object. Each test writes its file to its own temporary path, which Dispose deletes.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Manager.Tests
{
    /// <summary>A duplicate report file (a DataTable of duplicate mails) opened through the manager.</summary>
    public class DuplicateReportTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own GUID-named file.
        /// </summary>
        private readonly string m_strPath = Path.Combine(Path.GetTempPath(), "dupreport_" + Guid.NewGuid().ToString("N") + ".dat");

        public void Dispose()
        {
            File.Delete(m_strPath);
        }

        private void Write(object p_obj)
        {
            using (FileStream objStream = File.Create(m_strPath))
                new BinaryFormatter().Serialize(objStream, p_obj);
        }

        [Fact]
        public void A_report_of_duplicate_mails_is_read_back()
        {
            DataTable dtDup = new DataTable("DupMails");
            dtDup.Columns.Add("Subject");
            dtDup.Columns.Add("MD5");
            dtDup.Rows.Add("Budget 2026", "AAA");
            Write(dtDup);

            // The result comes back as object and is cast; the column values must survive the
            // round trip unchanged.
            DataTable dtRead = (DataTable)new ExaminerManager().DeSerialize_DupMailDT(m_strPath);

            Assert.Equal("Budget 2026", dtRead.Rows[0]["Subject"]);
            Assert.Equal("AAA", dtRead.Rows[0]["MD5"]);
        }

        [Serializable]
        public class Probe
        {
            public static bool Built;

            [OnDeserialized]
            private void Done(StreamingContext p_objContext)
            {
                Built = true;
            }
        }

        [Fact]
        public void A_report_holding_any_other_type_builds_nothing()
        {
            // Probe's OnDeserialized would set Built, so a flag still false shows that no Probe
            // object was rebuilt.
            Write(new Probe());

            Assert.Null(new ExaminerManager().DeSerialize_DupMailDT(m_strPath));
            Assert.False(Probe.Built);
        }
    }
}

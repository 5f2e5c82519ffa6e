using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MailExaminer.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;

namespace Hidden.Tests
{
    public class EvidenceTests : IClassFixture<HiddenCase>
    {
        private readonly HiddenCase m_objCase;

        public EvidenceTests(HiddenCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        [Fact]
        public void A_bookmarked_mail_is_listed_among_the_bookmarks()
        {
            AddDataToEvidenceListParams objParams = new AddDataToEvidenceListParams();
            objParams.EvidenceType = MessageClass.EvidenceType.Mails;
            objParams.EvidenceList = new ArrayList { m_objCase.GridRow("M1") };

            Assert.True(m_objCase.m_objLogic.AddDataToEvidenceList(objParams).Succeed);

            DataTable dtBookmarks = m_objCase.m_objLogic.GetBookmarkMailsOfGivenFile(new List<string> { HiddenCase.SRC_MD5 }, "", false);
            Assert.Equal(new[] { "Budget 2026" }, dtBookmarks.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Subject"])).ToArray());
        }

        [Fact]
        public void A_mail_marked_privileged_is_shown_so_until_unmarked()
        {
            List<string> lstIds = new List<string> { HiddenCase.MailId("M2") };

            Assert.True(m_objCase.m_objLogic.MarkGivenMailAsPrivilege(lstIds, HiddenCase.SRC_MD5, true));
            Assert.Equal("1", Convert.ToString(m_objCase.GridRow("M2")["IsPrivilege"]));
            Assert.Equal("0", Convert.ToString(m_objCase.GridRow("M1")["IsPrivilege"]));

            Assert.True(m_objCase.m_objLogic.MarkGivenMailAsPrivilege(lstIds, HiddenCase.SRC_MD5, false));
            Assert.Equal("0", Convert.ToString(m_objCase.GridRow("M2")["IsPrivilege"]));
        }

        [Fact]
        public void The_privilege_log_is_read_and_exported_to_csv()
        {
            m_objCase.m_objLogic.AddLog(MessageClass.i_CurrentCaseID, "Privilege marked : Lunch", EventLabel.Privilege);

            DataTable dtLog = m_objCase.m_objLogic.GetLogDT_Label(EventLabel.Privilege);
            string strCsv = Path.Combine(m_objCase.m_strDir, "log.csv");
            Assert.True(new CSVReport().CreateCSVfile(dtLog, ref strCsv, true, true, 10));

            string[] arrLines = File.ReadAllLines(strCsv);
            Assert.Equal(2, arrLines.Length);
            Assert.StartsWith("\"Privilege\",\"Privilege marked : Lunch\"", arrLines[1]);
        }
    }
}

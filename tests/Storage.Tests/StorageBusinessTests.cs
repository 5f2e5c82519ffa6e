using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;

namespace Storage.Tests
{
    public class StorageBusinessTests : IDisposable
    {
        private readonly string m_Dir = Path.Combine(Path.GetTempPath(), "st_" + Guid.NewGuid().ToString("N"));
        private readonly StorageBusiness m_Storage = new StorageBusiness();
        private readonly string m_Source;

        public StorageBusinessTests()
        {
            // Joined with '\' as the program joins its paths.
            m_Source = m_Dir + "\\Source\\S1.db";
            m_Storage.Create_DataBase_Tables(m_Source, DatabaseType.md5path);
        }

        public void Dispose()
        {
            Directory.Delete(m_Dir, true);
        }

        private void SaveMail(string p_Id, string p_MD5, string p_Subject, string p_Sent)
        {
            m_Storage.InsertRecords(m_Source, TableType.MD5_Table, new MD5Values { CompMailId = p_Id, MD5Text = p_MD5, Subject = p_Subject, Sent = p_Sent, IsDeleted = "0" });
        }

        [Fact]
        public void SpellingsOfOneTableAndColumnReachTheSameTable()
        {
            m_Storage.InsertRecords(m_Source, TableType.Attachment_Info, new AttachmentValue { CompAttachId = "A1", CompMailId = "M1", AttachmentName = "a.pdf", EmbeddedAttach = "1" });

            DataTable objTable = m_Storage.ReadRecords(m_Source, TableType.AttachmentDetails, new[] { "FileName", "EmbeddedAttach" },
                new[] { new Filter("CompMailId_Attach", Operator.Equals, "M1") }, Logical_Operator.OR).Tables[0];

            Assert.Single(objTable.Rows);
            Assert.Equal("a.pdf", objTable.Rows[0]["FileName"]);
            Assert.True(Convert.ToBoolean(objTable.Rows[0]["EmbeddedAttach"]));
            Assert.True(File.Exists(Path.Combine(m_Dir, "Source", "S1.db")));
        }

        [Fact]
        public void CaseRowIsSavedAndItsPathsSetThroughTheGivenWhereText()
        {
            string strMaster = m_Dir + "\\GLB.db";
            m_Storage.Create_DataBase_Tables(strMaster, DatabaseType.MasterDatabase);
            m_Storage.InsertRecords(strMaster, TableType.CaseTable, new CaseTabValue { CaseID = "O'Neil", CaseName = "C1", CaseCreationDate = "d" });

            Assert.True(m_Storage.UpdateRecord(strMaster, TableType.CaseTable, new[] { "CaseDatabasePath", "CaseDirectoryPath" }, new[] { "CM.db", "X" }, "CaseID = 'O''Neil'"));

            DataRow objRow = m_Storage.GetFilteredTable(strMaster, TableType.CaseDetail, new[] { new Filter("CaseID", Operator.Equals, "O'Neil") }).Tables[0].Rows[0];
            Assert.Equal("CM.db", objRow["CaseDatabasePath"]);
            Assert.Equal("d", objRow["CreationDate"]);
        }

        [Fact]
        public void FiltersJoinWithAndOrAndMatchLikePatterns()
        {
            SaveMail("1", "H1", "Budget 2020", "2020-01-01 10:00:00");
            SaveMail("2", "H2", "Re: Budget", "2020-02-01 10:00:00");
            SaveMail("3", "H3", "Lunch", "2020-03-01 10:00:00");
            Filter[] objFilters = { new Filter("Subject", Operator.Like, "Budget"), new Filter("MD5Text", Operator.Equal, "H3") };

            Assert.Equal(0, m_Storage.ReadCount(m_Source, TableType.MAILS, objFilters, Logical_Operator.AND));
            Assert.Equal(3, m_Storage.ReadCount(m_Source, TableType.MAILS, objFilters, Logical_Operator.OR));
            DataTable objAfter = m_Storage.ReadRecords(m_Source, TableType.MAILS, new[] { "CompMailId" },
                new[] { new Filter("Subject", Operator.Like, "Budget") }, Logical_Operator.AND, Like_Placeholder.After).Tables[0];
            Assert.Equal(new[] { "1" }, objAfter.Rows.Cast<DataRow>().Select(r => (string)r[0]));
            Assert.Equal(2, m_Storage.ReadCount(m_Source, TableType.MAILS, new[] { new Filter("Sent", Operator.GreaterThanEqual, "2020-02-01") }, Logical_Operator.None));
        }

        [Fact]
        public void InClauseUpdateSetsOnlyListedRowsAndLastNComeLatestFirst()
        {
            SaveMail("1", "H1", "a", "2020-01-01 10:00:00");
            SaveMail("2", "H2", "b", "2020-02-01 10:00:00");
            SaveMail("3", "H3", "c", "2020-03-01 10:00:00");

            m_Storage.UpdateRecordINClause(m_Source, TableType.MD5Table, new[] { "IsDeleted" }, new[] { "1" }, new List<string> { "1", "3" }, "CompMailId");

            Assert.Equal(2, m_Storage.ReadCount(m_Source, TableType.MD5Table, new[] { new Filter("IsDeleted", Operator.EqualTo, "1") }, Logical_Operator.AND));
            Assert.Equal(2, m_Storage.ReadCount(m_Source, TableType.MD5Table, new List<string> { "2", "3", "9" }, "CompMailId"));
            DataTable objLast = m_Storage.GetLastNRecords(m_Source, TableType.MD5Table, "Sent", new[] { "CompMailId" }, 2);
            Assert.Equal(new[] { "3", "2" }, objLast.Rows.Cast<DataRow>().Select(r => (string)r[0]));
        }

        [Fact]
        public void QueuedRowsAreWrittenOnlyByRunTransaction()
        {
            m_Storage.AddMailToTransaction(m_Source, new MailValue { Mail_UniqueId = "M1", Mail_Object = new byte[] { 1, 2, 3 } });
            m_Storage.AddMD5ToTransaction(m_Source, new MD5Values { CompMailId = "M1", MD5Text = "H" });
            Assert.Equal(0, m_Storage.ReadCount(m_Source, TableType.Mail_Table, null, Logical_Operator.AND));

            Assert.True(m_Storage.RunTransaction(m_Source, TableType.MailObjectTable));

            object objBlob;
            m_Storage.ReadRecord(m_Source, TableType.Mail, new[] { "Mail_Object" }, new[] { new Filter("Mail_ID", Operator.Equals, "M1") }, Logical_Operator.OR, out objBlob);
            Assert.Equal(new byte[] { 1, 2, 3 }, objBlob);
            Assert.Equal(0, m_Storage.ReadCount(m_Source, TableType.MD5, null, Logical_Operator.AND));
        }

        [Fact]
        public void DuplicatesAreFoundAndAllButTheFirstFlagged()
        {
            SaveMail("1", "H1", "a", "");
            SaveMail("2", "H1", "a", "");
            SaveMail("3", "H2", "b", "");
            Assert.Equal(new[] { "1", "2" }, m_Storage.GetDuplicateMD5FromDB(m_Source).Rows.Cast<DataRow>().Select(r => (string)r["CompMailId"]).OrderBy(s => s));

            string strDup = m_Dir + "\\DM.db";
            m_Storage.Create_DataBase_Tables(strDup, DatabaseType.Casewise_Duplicates);
            foreach (string strId in new[] { "1", "2", "3" })
            {
                m_Storage.AddDupMailToTransaction(strDup, new Duplicate_MD5Values { CompmailId = strId, MD5Text = strId == "3" ? "H2" : "H1" });
            }
            m_Storage.RunTransaction(strDup, TableType.Duplicate_MD5_Table);
            m_Storage.UpdateDeDupEntries(strDup);

            DataTable objFlagged = m_Storage.GetFilteredTable(strDup, TableType.Duplicate_Mapping, new[] { new Filter("IsDup", Operator.Equals, "1") }).Tables[0];
            Assert.Equal(new[] { "2" }, objFlagged.Rows.Cast<DataRow>().Select(r => (string)r["CompMailId"]));
        }
    }
}

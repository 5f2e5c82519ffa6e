using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MailExaminer.Classes;
using Mono.Data.Sqlite;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.SysMessagingItems;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Program.Tests
{
    /// <summary>
    /// A case made through BusinessLogic (as New Case does) with one scanned source file, its mails saved as the scan
    /// service saves them; the case list (GLB.db) is set aside as in ProgramTests.
    /// </summary>
    public class CaseDataTests : IDisposable
    {
        private const string SRC_MD5 = "00112233445566778899AABBCCDDEEFF";
        private readonly string m_strMasterDB;
        private readonly string m_strSavedMasterDB;
        private readonly string m_strCaseRoot;
        private readonly BusinessLogic m_objLogic;
        private readonly ExaminerManager m_objManager;

        public CaseDataTests()
        {
            m_strMasterDB = Path.Combine(Path.GetDirectoryName(typeof(ExaminerManager).Assembly.Location), "GLB.db");
            m_strSavedMasterDB = m_strMasterDB + ".casedatatests";
            if (File.Exists(m_strMasterDB))
            {
                File.Move(m_strMasterDB, m_strSavedMasterDB);
            }
            m_strCaseRoot = Path.Combine(Path.GetTempPath(), "casedatatests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strCaseRoot);

            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            Assert.True(m_objLogic.CreateCase(new CaseTabValue
            {
                CaseName = "Case Data", CaseID = m_objLogic.GetCaseNameMd5("Case Data"), CaseDirPath = m_strCaseRoot, CaseStatus = "Open"
            }, m_strCaseRoot));
            m_objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);

            m_objManager = new ExaminerManager();
            m_objManager.InitialiseApp_Startup();
            m_objManager.Save("", MessageClass.i_CurrentCaseID, TableType.SOURCE_FILES_DETAILS, new SourceFilesValue
            {
                CaseID = MessageClass.i_CurrentCaseID, MD5Value = SRC_MD5, SrcFileName = "/mail/box.mbox", SourceFileDBPath = "Readers\\src.db"
            }, false);
            m_objManager.InitialiseCase(MessageClass.str_AppDestinationPath);
            Assert.True(m_objManager.InitialiseReader("Readers\\src.db"));
            m_objManager.SaveMD5ToDB(SRC_MD5, NewMail("M1", "Budget", "AAA"), MessageClass.i_CurrentCaseID, "/mail/box.mbox", true);
            m_objManager.SaveMD5ToDB(SRC_MD5, NewMail("M2", "Lunch", "BBB"), MessageClass.i_CurrentCaseID, "/mail/box.mbox", true);
            m_objManager.SaveMD5ToDB(SRC_MD5, NewMail("M3", "Budget", "AAA"), MessageClass.i_CurrentCaseID, "/mail/box.mbox", true);
            Assert.True(m_objManager.SaveAllMD5Values(SRC_MD5, MessageClass.i_CurrentCaseID, true));
        }

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(m_strMasterDB);
            if (File.Exists(m_strSavedMasterDB))
            {
                File.Move(m_strSavedMasterDB, m_strMasterDB);
            }
            try { Directory.Delete(m_strCaseRoot, true); } catch (IOException) { }
        }

        private static Mail NewMail(string p_strId, string p_strSubject, string p_strMD5)
        {
            Mail objMail = new Mail();
            objMail.m_objMail_ID = new MailID("R1", "MB1", "F1", p_strId);
            objMail.Subject = p_strSubject;
            objMail.SenderEmailAddress = "alice@x.org";
            objMail.MD5 = p_strMD5;
            objMail.SentOn = new DateTime(2026, 1, 2, 3, 4, 5);
            return objMail;
        }

        /// <summary>
        /// Duplicate calculation on, the scan's duplicate flagging done: the mail count chart, and its per-file count, count
        /// the one duplicate of the file and leave the other two mails as normal ones.
        /// </summary>
        [Fact]
        public void MailCountChartCountsTheDuplicatesOfTheFile()
        {
            Assert.True(m_objManager.UpdateMD5Status(SRC_MD5, MessageClass.i_CurrentCaseID));
            bool blnCalculateDuplicate = MessageClass.CalculateDuplicate;
            MessageClass.CalculateDuplicate = true;
            try
            {
                MailsCountInfo objCounts = m_objLogic.GetFilteredDupMailsAndDeletedMailsInfo_Chart(new List<string> { SRC_MD5 });
                Assert.Equal(1, objCounts.DupMailCount);
                Assert.Equal(2, objCounts.NormalMailCount);
                Assert.Equal(1, m_objLogic.GetFilteredMailsCount_Chart(new List<string> { SRC_MD5 })[SRC_MD5].DupMailCount);
            }
            finally
            {
                MessageClass.CalculateDuplicate = blnCalculateDuplicate;
            }
        }

        /// <summary>
        /// A pending log entry is pushed while another entry is logged (the case file logs it as the pushed copy goes
        /// in): the pushed entry is pending no more, the one logged during the push still is.
        /// </summary>
        [Fact]
        public void PushingTheLogsLeavesAnEntryLoggedDuringThePushPending()
        {
            m_objManager.LogInfoInDB(MessageClass.i_CurrentCaseID, EventLabel.SEARCH, "Searched budget", false, true);
            string strCaseFile = Directory.GetFiles(m_strCaseRoot, "CM.db", SearchOption.AllDirectories).Single();
            using (SqliteConnection objConnection = new SqliteConnection("Data Source=" + strCaseFile + ";Version=3;"))
            using (SqliteCommand objCommand = new SqliteCommand("CREATE TRIGGER LoggedDuringPush AFTER INSERT ON Log WHEN NEW.IsCommit = '0' BEGIN "
                + "INSERT INTO Log (CaseID, EventTime, LogLabel, LogDescription, UserName, IsCommit) "
                + "VALUES (NEW.CaseID, NEW.EventTime, NEW.LogLabel, 'Exported mails', NEW.UserName, '1'); END", objConnection))
            {
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }

            m_objLogic.UpdateLogsEntriesServer_Connect();

            DataTable dtPending = m_objManager.GetFilteredDS("", MessageClass.i_CurrentCaseID, TableType.Log, new[] { new Filter("IsCommit", Operator.Equals, "1") }).Tables[0];
            Assert.Equal(new[] { "Exported mails" }, dtPending.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["LogDescription"])));
        }
    }
}

/*
 * Exercises the manager's storage layer on a fresh case built for each test. Setup runs in this
 * order: app startup, the case record, InitialiseCase, the source record, InitialiseReader, then
 * the mailbox, the folder and three mails of that source. Each test then reads the data back
 * through filtered queries, counts, a record update, duplicate flagging, mail blob retrieval or an
 * attachment round trip. Dispose deletes the case record by ID and removes the folder.
 */
using System;
using System.Data;
using System.IO;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.SysMessagingItems;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Manager.Tests
{
    /// <summary>
    /// A case, one evidence source and its mailbox, folder, mails and attachment saved through the
    /// manager as the scan service saves them, then read back.
    /// </summary>
    public class CaseStorageTests : IDisposable
    {
        /// <summary>
        /// Key of the single source; every per-source query below passes it along with the case ID.
        /// </summary>
        private const string SRC_MD5 = "0123456789ABCDEF";
        /// <summary>
        /// Relative reader database path, stored in the source record and opened by
        /// InitialiseReader.
        /// </summary>
        private const string SRC_DB = "Readers\\src.db";
        private readonly string m_CaseDir;
        private readonly string m_CaseId;
        private readonly ExaminerManager m_Manager;

        public CaseStorageTests()
        {
            m_CaseDir = Path.Combine(Path.GetTempPath(), "mgrtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_CaseDir);
            // A random case ID keeps each test's records apart, and Dispose deletes by it.
            m_CaseId = Guid.NewGuid().ToString("N");
            m_Manager = new ExaminerManager();

            Assert.True(m_Manager.InitialiseApp_Startup());
            m_Manager.Save("", "", TableType.CaseTable, new CaseTabValue
            {
                CaseID = m_CaseId, CaseName = "Case", CaseDirPath = m_CaseDir, CaseDatabasePath = "CM.db", CaseDupMD5Path = "DM.db"
            }, false);
            Assert.True(m_Manager.InitialiseCase(m_CaseDir));
            m_Manager.Save("", m_CaseId, TableType.SOURCE_FILES_DETAILS, new SourceFilesValue
            {
                CaseID = m_CaseId, MD5Value = SRC_MD5, SrcFileName = "box.mbox", SourceFileDBPath = SRC_DB
            }, false);
            Assert.True(m_Manager.InitialiseReader(SRC_DB));

            Assert.True(m_Manager.AddMailBoxToDB(new Mailbox(new MailboxID("R1", "MB1"), "Box"), SRC_MD5, m_CaseId));
            Assert.True(m_Manager.AddFolderToDB(new Folder(new FolderID("R1", "MB1", "F1"), "Box", "", "Inbox"), SRC_MD5, m_CaseId));
            // M1 and M3 share hash AAA, which makes one duplicate pair. Two mails share a sender
            // and two subjects contain Budget; the filter test counts these.
            m_Manager.SaveMD5ToDB(SRC_MD5, NewMail("M1", "Budget 2026", "alice@x.org", "AAA"), m_CaseId, "box.mbox", true);
            m_Manager.SaveMD5ToDB(SRC_MD5, NewMail("M2", "Budget again", "bob@x.org", "BBB"), m_CaseId, "box.mbox", true);
            m_Manager.SaveMD5ToDB(SRC_MD5, NewMail("M3", "Lunch", "alice@x.org", "AAA"), m_CaseId, "box.mbox", true);
            Assert.True(m_Manager.SaveAllMD5Values(SRC_MD5, m_CaseId, true));
        }

        public void Dispose()
        {
            m_Manager.DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseID", Operator.Equals, m_CaseId) });
            try { Directory.Delete(m_CaseDir, true); } catch (IOException) { }
        }

        private static Mail NewMail(string p_Id, string p_Subject, string p_From, string p_MD5)
        {
            Mail objMail = new Mail();
            objMail.m_objMail_ID = new MailID("R1", "MB1", "F1", p_Id);
            objMail.Subject = p_Subject;
            objMail.SenderEmailAddress = p_From;
            objMail.To = "carol@x.org";
            objMail.MD5 = p_MD5;
            objMail.SentOn = new DateTime(2026, 1, 2, 3, 4, 5);
            objMail.m_strFolderPath = "Box\\Inbox";
            return objMail;
        }

        /// <summary>
        /// Queries the source's mail table for the CompMailId and Subject columns, combining the
        /// filters with the given AND or OR.
        /// </summary>
        private DataTable Mails(Logical_Operator p_Operator, params Filter[] p_Filters)
        {
            return m_Manager.GetFilteredDS(SRC_MD5, m_CaseId, TableType.MD5_Table, new[] { "CompMailId", "Subject" }, p_Filters, p_Operator).Tables[0];
        }

        [Fact]
        public void SavedSourceIsReadBackWithFiltersAndCounted()
        {
            // Sender equals the shared address: M1 and M3, so 2. Subject like Budget: M1 and M2,
            // so 2. Both under AND: only M1, so 1. Either under OR: all three, so 3. Hash AAA: M1
            // and M3, so 2.
            Assert.Equal(2, Mails(Logical_Operator.AND, new Filter("From", Operator.Equals, "alice@x.org")).Rows.Count);
            Assert.Equal(2, Mails(Logical_Operator.AND, new Filter("Subject", Operator.Like, "Budget")).Rows.Count);
            Assert.Equal(1, Mails(Logical_Operator.AND, new Filter("Subject", Operator.Like, "Budget"), new Filter("From", Operator.Equals, "alice@x.org")).Rows.Count);
            Assert.Equal(3, Mails(Logical_Operator.OR, new Filter("Subject", Operator.Like, "Budget"), new Filter("From", Operator.Equals, "alice@x.org")).Rows.Count);
            Assert.Equal(2, m_Manager.ReadCount(SRC_MD5, m_CaseId, TableType.MD5_Table, new[] { new Filter("MD5Text", Operator.Equals, "AAA") }, Logical_Operator.AND));

            // Folders are looked up by the composite folder ID, built from the same reader,
            // mailbox and folder IDs used in setup.
            DataTable dtFolders = m_Manager.GetFilteredDS(SRC_MD5, m_CaseId, TableType.Folder_Table, new[] { new Filter("UniqueFolderId", Operator.Equals, new FolderID("R1", "MB1", "F1").GetUniqueFolderID()) }).Tables[0];
            Assert.Equal("Inbox", dtFolders.Rows[0]["FolderName"]);
            Assert.Equal(1, m_Manager.ReadCount(SRC_MD5, m_CaseId, TableType.Mailbox_Table, new[] { new Filter("MailboxName", Operator.Equals, "Box") }, Logical_Operator.AND));
        }

        [Fact]
        public void SourceRecordIsUpdated()
        {
            // Sets ScanStatus on the source row whose MD5Value equals the source key, then reads
            // it back through the case's list of sources.
            Assert.True(m_Manager.UpdateRecord("", m_CaseId, TableType.SOURCE_FILES_DETAILS, new[] { "ScanStatus" }, new[] { "Completed" }, "MD5Value", SRC_MD5));

            DataTable dtSources = m_Manager.getAllSourceFilesForCurrentCase(m_CaseId).Tables[0];
            Assert.Equal("Completed", dtSources.Rows[0]["ScanStatus"]);
        }

        [Fact]
        public void DuplicateMailIsFlagged()
        {
            Assert.True(m_Manager.UpdateMD5Status(SRC_MD5, m_CaseId));

            // After UpdateMD5Status, the case-wide duplicate table holds exactly one row flagged
            // IsDup, for hash AAA, which M1 and M3 share.
            DataTable dtDup = m_Manager.GetFilteredDS("", m_CaseId, TableType.Duplicate_MD5_Table, new[] { new Filter("IsDup", Operator.Equals, "1") }).Tables[0];
            Assert.Equal(1, dtDup.Rows.Count);
            Assert.Equal("AAA", dtDup.Rows[0]["MD5Text"]);
        }

        [Fact]
        public void MailBlobIsReadBackAsTheSameMail()
        {
            string strId = new MailID("R1", "MB1", "F1", "M2").GetUniqueID();

            // The stored mail is rebuilt from its blob by unique ID. Its ID, subject, sender and
            // sent time must equal what NewMail set.
            Mail objMail = (Mail)m_Manager.GetMail(SRC_MD5, m_CaseId, strId, false);

            Assert.Equal(strId, objMail.m_objMail_ID.GetUniqueID());
            Assert.Equal("Budget again", objMail.Subject);
            Assert.Equal("bob@x.org", objMail.SenderEmailAddress);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), objMail.SentOn);
        }

        [Fact]
        public void AttachmentIsSavedWithItsCategoryAndReadBack()
        {
            Attachment objAttach = new Attachment();
            objAttach.Attachment_ID = new AttachmentID("R1", "MB1", "F1", "M1", "A1");
            objAttach.FileName = "report.PDF";
            objAttach.Extension = ".PDF";
            m_Manager.SaveAttachToDB(SRC_MD5, objAttach, m_CaseId, "box.mbox", "Budget 2026", "R1_MB1_F1_M1");
            Assert.True(m_Manager.SaveAllAttachValues(SRC_MD5, m_CaseId));

            DataTable dtAttach = m_Manager.GetFilteredDS(SRC_MD5, m_CaseId, TableType.Attachment_Info, new[] { new Filter("CompAttachId", Operator.Equals, objAttach.Attachment_ID.GetUniqueID()) }).Tables[0];
            // Category comes from the extension without its dot. The attachment read back reports
            // its extension in lower case, while the file name keeps its case.
            Assert.Equal("PDF", dtAttach.Rows[0]["Category"]);
            Assert.Equal("report.PDF", dtAttach.Rows[0]["FileName"]);

            Attachment objRead = (Attachment)m_Manager.GetAttachment(SRC_MD5, m_CaseId, objAttach.Attachment_ID.GetUniqueID());
            Assert.Equal("report.PDF", objRead.FileName);
            Assert.Equal(".pdf", objRead.Extension);
        }
    }
}

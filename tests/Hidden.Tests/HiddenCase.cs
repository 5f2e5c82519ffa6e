/*
 * Builds one throwaway case that the hidden-job tests share. It makes a fresh temp folder and a
 * unique case name, creates the case through BusinessLogic, and writes one source with a mailbox,
 * a folder and two mails through the manager. xUnit creates one instance for each test class that
 * uses it as a class fixture, and calls Dispose afterwards to delete the case record and the
 * folder. Parallel test runs are disabled for the assembly because setup reads and writes the
 * static case path and case ID on MessageClass.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using MailExaminer.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using TORTEZA.SysMessagingItems;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Hidden.Tests
{
    /// <summary>
    /// A case made through the program's BusinessLogic (as New Case does), with one source file whose
    /// mailbox, folder and mails are saved as the scan service saves them.
    /// </summary>
    public class HiddenCase : IDisposable
    {
        /// <summary>
        /// Fixed key of the case's single source. Every source table is written under it, and the
        /// tests look up mails by it.
        /// </summary>
        internal const string SRC_MD5 = "00112233445566778899AABBCCDDEEFF";
        internal readonly string m_strDir;
        internal readonly string m_strCaseName;
        internal readonly BusinessLogic m_objLogic;

        public HiddenCase()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "hiddentest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);
            // The random eight-character suffix keeps the name unique, which matters because
            // Dispose deletes case records by name.
            m_strCaseName = "Hidden " + Guid.NewGuid().ToString("N").Substring(0, 8);
            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            CaseTabValue objCase = new CaseTabValue
            {
                CaseName = m_strCaseName, CaseID = m_objLogic.GetCaseNameMd5(m_strCaseName), CaseDirPath = m_strDir, CaseStatus = "Open",
                CaseDescription = "hidden jobs", CaseInvestigator = "Ann"
            };
            Assert.True(m_objLogic.CreateCase(objCase, m_strDir));
            // The case database is opened at whatever MessageClass.str_AppDestinationPath holds
            // once CreateCase returns. Later steps take the case ID from
            // MessageClass.i_CurrentCaseID.
            m_objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);

            ExaminerManager objManager = new ExaminerManager();
            objManager.InitialiseApp_Startup();
            // The source record is saved first, with the same relative reader database path that
            // InitialiseReader opens a few steps later.
            objManager.Save("", MessageClass.i_CurrentCaseID, TableType.SOURCE_FILES_DETAILS, new SourceFilesValue
            {
                CaseID = MessageClass.i_CurrentCaseID, MD5Value = SRC_MD5, SrcFileName = "box.mbox", SourceFileDBPath = "Readers\\src.db"
            }, false);
            objManager.InitialiseCase(MessageClass.str_AppDestinationPath);
            Assert.True(objManager.InitialiseReader("Readers\\src.db"));
            Assert.True(objManager.AddMailBoxToDB(new Mailbox(new MailboxID("R1", "MB1"), "Box"), SRC_MD5, MessageClass.i_CurrentCaseID));
            Assert.True(objManager.AddFolderToDB(new Folder(new FolderID("R1", "MB1", "F1"), "Box", "", "Inbox"), SRC_MD5, MessageClass.i_CurrentCaseID));
            // Each mail is passed to SaveMD5ToDB in turn, then SaveAllMD5Values is called once for
            // the source. The hashes differ, so neither mail duplicates the other.
            objManager.SaveMD5ToDB(SRC_MD5, NewMail("M1", "Budget 2026", "AAA"), MessageClass.i_CurrentCaseID, "box.mbox", true);
            objManager.SaveMD5ToDB(SRC_MD5, NewMail("M2", "Lunch", "BBB"), MessageClass.i_CurrentCaseID, "box.mbox", true);
            Assert.True(objManager.SaveAllMD5Values(SRC_MD5, MessageClass.i_CurrentCaseID, true));
        }

        private static Mail NewMail(string p_strId, string p_strSubject, string p_strMD5)
        {
            Mail objMail = new Mail();
            objMail.m_objMail_ID = new MailID("R1", "MB1", "F1", p_strId);
            objMail.Subject = p_strSubject;
            objMail.SenderEmailAddress = "alice@x.org";
            objMail.To = "bob@x.org";
            objMail.MD5 = p_strMD5;
            objMail.SentOn = new DateTime(2026, 1, 2, 3, 4, 5);
            objMail.m_strFolderPath = "Box\\Inbox";
            return objMail;
        }

        /// <summary>
        /// Builds the composite ID that a mail's row carries in the CompMailId column, from the
        /// fixed reader, mailbox and folder IDs plus the given mail ID.
        /// </summary>
        internal static string MailId(string p_strId)
        {
            return new MailID("R1", "MB1", "F1", p_strId).GetUniqueID();
        }

        /// <summary>The source's mails as the mail grid lists them (recursive listing over the open files).</summary>
        internal DataRow GridRow(string p_strId)
        {
            DataTable dtMails = m_objLogic.GetMailsOfGivenFolder(new List<string> { SRC_MD5 }, "", true);
            // Single throws unless exactly one row matches, so a missing or repeated mail fails
            // the calling test.
            return dtMails.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["CompMailId"]) == MailId(p_strId));
        }

        public void Dispose()
        {
            new ExaminerManager().DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseName", Operator.Equals, m_strCaseName) });
            // An IOException, which also covers a missing folder, is swallowed so that cleanup
            // cannot fail the run. The case record has already been deleted by this point.
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }
}

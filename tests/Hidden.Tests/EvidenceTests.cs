/*
 * Exercises the case's evidence features against a HiddenCase fixture. The tests bookmark a mail,
 * mark and unmark a mail as privileged, write a review file and read it back, and reject a review
 * file whose second object is of another type. They also read the privilege log into the log
 * viewer and export it as CSV. The fixture is built once and shared by every test in the class, so
 * mails are reached through its GridRow and MailId helpers and its business logic, and state one
 * test leaves stays visible to the others. Private form fields and methods are reached through
 * reflection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using MailExaminer.Forms;
using SYSLocalLibrary;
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
            // The grid row of mail M1 is handed over as Mails evidence; the assertion reads
            // bookmarks back by source MD5 and expects exactly one subject.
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

            // The same id list is used to mark and then to unmark; M1 shows False throughout, so
            // only the listed mail changes.
            Assert.True(m_objCase.m_objLogic.MarkGivenMailAsPrivilege(lstIds, HiddenCase.SRC_MD5, true));
            Assert.Equal("True", Convert.ToString(m_objCase.GridRow("M2")["IsPrivilege"]));
            Assert.Equal("False", Convert.ToString(m_objCase.GridRow("M1")["IsPrivilege"]));

            Assert.True(m_objCase.m_objLogic.MarkGivenMailAsPrivilege(lstIds, HiddenCase.SRC_MD5, false));
            Assert.Equal("False", Convert.ToString(m_objCase.GridRow("M2")["IsPrivilege"]));
        }

        [Fact]
        public void A_review_file_sent_for_review_is_loaded_back()
        {
            AddDataToEvidenceListParams objParams = new AddDataToEvidenceListParams();
            objParams.EvidenceType = MessageClass.EvidenceType.Mails;
            objParams.EvidenceList = new ArrayList { m_objCase.GridRow("M1") };
            Assert.True(m_objCase.m_objLogic.AddDataToEvidenceList(objParams).Succeed);
            DataTable dtMails = m_objCase.m_objLogic.GetBookmarkMailsOfGivenFile(new List<string> { HiddenCase.SRC_MD5 }, "", false);
            // Send for Review, with the mail settings' sender, writes the file into the case folder.
            MessageClass.MailSetting.SenderEmailAddress = "ann@x.org";
            // One chained assignment points both the app destination and the shared review
            // location at the case folder.
            MessageClass.str_AppDestPathWithoutCase = MessageClass.str_SendForReviewSharedLocation = m_objCase.m_strDir;
            // The bookmarked mails and the bookmarked attachments of the same source are written
            // together; the mail count is taken after this call to compare with the count the file
            // reports.
            m_objCase.m_objLogic.SerializeEvidenceDataTable(dtMails, m_objCase.m_objLogic.GetBookmarkAttachOfGivenFile("", new List<string> { HiddenCase.SRC_MD5 }, false), true);
            int iBookmarks = dtMails.Rows.Count;
            string strError;

            // DeserializeReviewFile reads from str_SourceReviewFilePath, which the test expects
            // the send step to have set to the file it wrote.
            Assert.True(m_objCase.m_objLogic.DeserializeReviewFile(MessageClass.str_SourceReviewFilePath, out strError));
            Assert.Equal(iBookmarks, MessageClass.DeserializedReviewFileValues.MailCount);
            Assert.Equal("ann@x.org", MessageClass.DeserializedReviewFileValues.SendersEmailAddress);
        }

        [Serializable]
        public class Probe
        {
            /// <summary>
            /// Static so the test can see whether any Probe was rebuilt; OnDeserialized sets it
            /// only when an instance comes out of a stream.
            /// </summary>
            public static bool Built;

            [OnDeserialized]
            private void Done(StreamingContext p_objContext)
            {
                Built = true;
            }
        }

        [Fact]
        public void A_review_file_holding_any_other_type_builds_nothing()
        {
            // The case id first, as the program writes it, then an object of a type no review file holds.
            string strPath = Path.Combine(m_objCase.m_strDir, "other.rew");
            using (FileStream objStream = File.Create(strPath))
            {
                // The case id and then the Probe are written one after the other into the same
                // stream.
                new BinaryFormatter().Serialize(objStream, MessageClass.i_CurrentCaseID);
                new BinaryFormatter().Serialize(objStream, new Probe());
            }
            string strError;

            // The read must fail and Built must stay false, showing that no Probe was constructed
            // from the file.
            Assert.False(m_objCase.m_objLogic.DeserializeReviewFile(strPath, out strError));
            Assert.False(Probe.Built);
        }

        private static T Field<T>(object p_objOwner, string p_strName)
        {
            // GetField returns null for an unknown name, and GetValue then throws, so a renamed
            // field makes the test fail at once.
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(p_objOwner);
        }

        [Fact]
        public void The_privilege_log_is_read_and_exported_to_csv()
        {
            // Marking a mail privileged from the mail list writes this entry.
            m_objCase.m_objLogic.AddLog(MessageClass.i_CurrentCaseID, "Privilege marked : Lunch", EventLabel.Privilege);

            ClassResourceManager objStrings = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
            using (ViewLogs objLogs = new ViewLogs(objStrings, m_objCase.m_objLogic))
            {
                objLogs.Show();
                // The privilege tab is selected before LogDT is read, and the assertion expects
                // that table to hold just the one privilege entry.
                Field<TabControl>(objLogs, "tabPageLogInfo").SelectedTab = Field<TabPage>(objLogs, "tbPagePrivilege");
                DataTable dtShown = Field<DataTable>(objLogs, "LogDT");
                Assert.Equal(new[] { "Privilege marked : Lunch" }, dtShown.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["LogDescription"])).ToArray());

                // Export to CSV writes the shown table on the form's worker step, then reports completion in an alert.
                ViewLogs.CSVDetails objDetails = new ViewLogs.CSVDetails();
                objDetails.dtCSV = dtShown;
                objDetails.DestinationFilePath = Path.Combine(m_objCase.m_strDir, "log.csv");
                objDetails.AppendData = true;
                objDetails.CreateNewFileIfMaxFileSizeExceeds = true;
                objDetails.MaxCSVSize = 10;
                // A fresh CSVReport is placed in the form's private field before CreateCSV runs.
                typeof(ViewLogs).GetField("objCsvReport", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(objLogs, new CSVReport());
                // The completion alert is modal and would block CreateCSV; this timer ticks inside
                // its message loop, stops itself and closes the alert by setting DialogResult.
                Timer objCloser = new Timer { Interval = 50 };
                objCloser.Tick += delegate
                {
                    Form objAlert = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (objAlert != null) { objCloser.Stop(); objAlert.DialogResult = DialogResult.OK; }
                };
                objCloser.Start();
                typeof(ViewLogs).GetMethod("CreateCSV", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objLogs, new object[] { objDetails });

                string[] arrLines = File.ReadAllLines(objDetails.DestinationFilePath);
                // Two lines are expected, a header and the one privilege entry, with each field
                // written in double quotes.
                Assert.Equal(2, arrLines.Length);
                Assert.StartsWith("\"Privilege\",\"Privilege marked : Lunch\"", arrLines[1]);
            }
        }
    }
}

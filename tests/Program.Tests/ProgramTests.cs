/*
 * Tests the program's start-up licence check and its case commands against a real case list and a
 * real case folder. The constructor moves any existing GLB.db beside the manager assembly out of
 * the way and makes a fresh temporary case root. Dispose deletes whatever list the test made,
 * restores the saved one and removes the case root. Each case test first builds a BusinessLogic
 * and initialises the master database, then creates cases through the same fields the New Case
 * dialog fills. Demo state lives in the static MessageClass, which tests read and set directly.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using MailExaminer;
using MailExaminer.Classes;
using MailExaminer.Forms;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The program's start and its case commands. The case list (GLB.db) lives in the program folder, so each test
    /// sets any existing one aside and puts it back afterwards; cases are made under a temporary folder.
    /// </summary>
    public class ProgramTests : IDisposable
    {
        private readonly string m_strMasterDB;
        private readonly string m_strSavedMasterDB;
        private readonly string m_strCaseRoot;

        public ProgramTests()
        {
            // The case list is looked for in the folder of the manager's assembly, the same folder
            // the program runs from.
            m_strMasterDB = Path.Combine(Path.GetDirectoryName(typeof(MailExaminerManager.MailExaminerManager).Assembly.Location), "GLB.db");
            // The saved copy keeps the original name with a suffix, so Dispose can find it and
            // move it back.
            m_strSavedMasterDB = m_strMasterDB + ".programtests";
            if (File.Exists(m_strMasterDB))
            {
                File.Move(m_strMasterDB, m_strSavedMasterDB);
            }
            // Each test instance gets its own case root under the temp folder, named with a new
            // GUID, so no case folders are shared between tests.
            m_strCaseRoot = Path.Combine(Path.GetTempPath(), "programtests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strCaseRoot);
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is absent, so this works whether or not the
            // test created a list. It must run before the move back, or that move would fail on an
            // existing target.
            File.Delete(m_strMasterDB);
            if (File.Exists(m_strSavedMasterDB))
            {
                File.Move(m_strSavedMasterDB, m_strMasterDB);
            }
            // Recursive delete removes the case folders the test created beneath the root.
            Directory.Delete(m_strCaseRoot, true);
        }

        /// <summary>The case fields as the New Case dialog fills them.</summary>
        private CaseTabValue NewCaseFields(BusinessLogic p_objBusinessLogic, string p_strName)
        {
            CaseTabValue objFields = new CaseTabValue();
            objFields.CaseName = p_strName;
            // Both dates are set to the current time in its default string form.
            objFields.CaseCreationDate = DateTime.Now.ToString();
            objFields.LastModifiedDate = DateTime.Now.ToString();
            objFields.CaseStatus = "Open";
            objFields.CaseDatabasePath = string.Empty;
            // The case folder is the temporary root, so everything the case creates lands where
            // Dispose deletes it.
            objFields.CaseDirPath = m_strCaseRoot;
            // The case ID comes from the business logic's own name-based method rather than being
            // set by hand.
            objFields.CaseID = p_objBusinessLogic.GetCaseNameMd5(p_strName);
            return objFields;
        }

        private static BusinessLogic StartedBusinessLogic()
        {
            BusinessLogic objBusinessLogic = new BusinessLogic();
            // This runs after the constructor has set any earlier GLB.db aside.
            objBusinessLogic.InitialiseMasterDB();
            return objBusinessLogic;
        }

        [Fact]
        public void Start_WithoutLicence_OpensTheMainWindowAsTheDemoEdition()
        {
            // The view gets the licence type the program reads at start-up; with no licence
            // present it is expected to open as the demo edition.
            using (OutlookView objView = new OutlookView(MailExaminer.Program.GetLicenceType(), null))
            {
                // The demo flag is static, so the view's construction is checked through shared
                // state rather than through the view.
                Assert.True(MessageClass.IsDemoVersion);
                Assert.EndsWith("Demo Version", objView.Text);
            }
        }

        [Fact]
        public void NewCase_IsListedByOpenCase_AndOpensInItsFolder()
        {
            BusinessLogic objBusinessLogic = StartedBusinessLogic();
            Assert.True(objBusinessLogic.CreateCase(NewCaseFields(objBusinessLogic, "Case One"), m_strCaseRoot));

            DataSet dsCases = objBusinessLogic.GetRecordsFromDB(string.Empty, string.Empty, TableType.CaseTab, null);
            // Single fails if the new case is missing or listed twice.
            DataRow rowCase = dsCases.Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToString(r["CaseName"]) == "Case One");

            string strCaseID = Convert.ToString(rowCase["CaseID"]);
            // The current case ID and destination path are set on the shared MessageClass before
            // the storage call, in the order the program uses when it opens a case.
            MessageClass.i_CurrentCaseID = strCaseID;
            string strCasePath = objBusinessLogic.GetCurrentCaseAppDeatPath(strCaseID);
            // The case's application path is expected two folder levels under the root given at
            // creation.
            Assert.Equal(Path.Combine(Path.Combine(m_strCaseRoot, "BRASATRO"), "MailPro+"), strCasePath);
            MessageClass.str_AppDestinationPath = strCasePath;
            objBusinessLogic.CreateAppStoragePathAccordingToCase(true);
            Assert.True(Directory.Exists(Path.Combine(strCasePath, "Preview")));
        }

        [Fact]
        public void DemoEdition_RefusesASecondCase()
        {
            BusinessLogic objBusinessLogic = StartedBusinessLogic();
            // The flag is set explicitly so the limit check does not depend on how the licence was
            // read.
            MessageClass.IsDemoVersion = true;
            Assert.False(objBusinessLogic.ChkDemoCaseLimitationReached());

            Assert.True(objBusinessLogic.CreateCase(NewCaseFields(objBusinessLogic, "First Case"), m_strCaseRoot));
            // One case is already enough to reach the demo limit.
            Assert.True(objBusinessLogic.ChkDemoCaseLimitationReached());
        }
    }
}

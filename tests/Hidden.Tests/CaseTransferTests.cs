using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonUtility;
using MailExaminer.Classes;
using MailExaminer.Forms;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;

namespace Hidden.Tests
{
    public class CaseTransferTests : IClassFixture<HiddenCase>
    {
        private readonly HiddenCase m_objCase;

        public CaseTransferTests(HiddenCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        /// <summary>Runs a step of a window's job that its buttons start (the windows hold these steps privately).</summary>
        private static object Call(object p_objTarget, string p_strMethod, params object[] p_arrArgs)
        {
            return p_objTarget.GetType().GetMethod(p_strMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(p_objTarget, p_arrArgs);
        }

        [Fact]
        public void A_case_exported_to_a_collection_file_is_imported_back()
        {
            string strCaseDir = MessageClass.str_AppDestinationPath;
            string strCaseId = MessageClass.i_CurrentCaseID;
            BusinessLogic objLogic = m_objCase.m_objLogic;
            Font objFont = SystemFonts.DefaultFont;
            using (OutlookView objView = new OutlookView("DEMO", null))
            {
                // The main window hands its string table to the logic it passes to Recent Cases.
                SYSLocalLibrary.ClassResourceManager objStrings = MessageClass.LocaleManager;
                objLogic.initSysLocalLibObj(ref objStrings);
                RecentCases objRecent = new RecentCases(objLogic, objFont, objStrings);

                // New Case leaves the case details beside the case's databases.
                MessageClass.str_AppDestinationPath = strCaseDir;
                Call(new NewCase(objLogic, objFont, objStrings), "SaveCaseDetails",
                    new CaseTabValue { CaseName = m_objCase.m_strCaseName, CaseDescription = "hidden jobs", CaseInvestigator = "Ann" });

                // Recent Cases > Export packs the case folder into "<folder>.Collection".
                string strCollection = Path.Combine(Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "export")).FullName,
                    Path.GetFileName(strCaseDir) + ".Collection");
                Assert.True((bool)Call(objRecent, "CompressCase", new CompressParam { Path = strCaseDir, SaveAsFileName = strCollection }));

                // File > Import Case refuses a case that is still there.
                OutlookView.ImportCaseParams objImport = new OutlookView.ImportCaseParams
                {
                    CaseFilePath = strCollection, ImportToDirectoryPath = Path.Combine(m_objCase.m_strDir, "imported")
                };
                Assert.True(((OutlookView.ImportCaseReturnParams)Call(objView, "ImportCaseThread", objImport)).CaseExists);

                // Recent Cases > Delete removes the case; importing the file then brings it back.
                MessageClass.str_AppDestinationPath = m_objCase.m_strDir;
                Assert.True((bool)Call(objRecent, "DeleteCase", strCaseId, strCaseDir));
                objImport.ImportToDirectoryPath = Path.Combine(m_objCase.m_strDir, "imported2");
                Assert.True(((OutlookView.ImportCaseReturnParams)Call(objView, "ImportCaseThread", objImport)).Imported);
                objRecent.Dispose();
            }

            MessageClass.i_CurrentCaseID = strCaseId;
            // The case opened afresh, as after a restart.
            BusinessLogic objReopened = new BusinessLogic();
            objReopened.InitialiseMasterDB();
            DataTable dtMails = objReopened.GetMailsOfGivenFolder(new List<string> { HiddenCase.SRC_MD5 }, "", true);
            Assert.Equal(new[] { "Budget 2026", "Lunch" }, dtMails.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Subject"])).OrderBy(s => s).ToArray());
            DataTable dtCase = objReopened.GetRecordsFromDB("", "", TableType.CaseTable,
                new[] { new Filter("CaseID", Operator.Equals, strCaseId) }).Tables[0];
            Assert.Equal(Path.Combine(m_objCase.m_strDir, "imported2", Path.GetFileName(strCaseDir)), Convert.ToString(dtCase.Rows[0]["CaseDirectoryPath"]));
        }
    }
}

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
            SYSLocalLibrary.ClassResourceManager objStrings = MessageClass.LocaleManager;
            objLogic.initSysLocalLibObj(ref objStrings);
            using (RecentCases objRecent = new RecentCases(objLogic, objFont, MessageClass.LocaleManager))
            {
                // New Case leaves the case details beside the case's databases.
                MessageClass.str_AppDestinationPath = strCaseDir;
                Call(new NewCase(objLogic, objFont, MessageClass.LocaleManager), "SaveCaseDetails",
                    new CaseTabValue { CaseName = m_objCase.m_strCaseName, CaseDescription = "hidden jobs", CaseInvestigator = "Ann" });

                // Recent Cases > Export packs the case folder into "<folder>.Collection".
                string strExportDir = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "export")).FullName;
                string strCollection = Path.Combine(strExportDir, Path.GetFileName(strCaseDir) + ".Collection");
                Assert.True((bool)Call(objRecent, "CompressCase", new CompressParam { Path = strCaseDir, SaveAsFileName = strCollection }), "export");

                OutlookView.ImportCaseParams objImport = new OutlookView.ImportCaseParams
                {
                    CaseFilePath = strCollection, ImportToDirectoryPath = Path.Combine(m_objCase.m_strDir, "imported")
                };
                Assert.True(((OutlookView.ImportCaseReturnParams)Call(objView, "ImportCaseThread", objImport)).CaseExists, "exists");

                // Recent Cases > Delete removes the case, then File > Import Case brings it back from the file.
                MessageClass.str_AppDestinationPath = m_objCase.m_strDir;
                Assert.True((bool)Call(objRecent, "DeleteCase", strCaseId, strCaseDir), "delete");
                OutlookView.ImportCaseReturnParams objResult = (OutlookView.ImportCaseReturnParams)Call(objView, "ImportCaseThread", objImport);
                foreach (string f in Directory.GetFileSystemEntries(Path.Combine(m_objCase.m_strDir, "imported"), "*", SearchOption.AllDirectories)) Console.WriteLine(f);
                Console.WriteLine(objLogic.CheckIfCaseAlreadyExists(m_objCase.m_strCaseName));
                Assert.True(objResult.Imported);
            }
            }

            MessageClass.i_CurrentCaseID = strCaseId;
            DataTable dtMails = new BusinessLogic().GetMailsOfGivenFolder(new List<string> { HiddenCase.SRC_MD5 }, "", true);
            Assert.Equal(new[] { "Budget 2026", "Lunch" }, dtMails.Rows.Cast<DataRow>().Select(r => Convert.ToString(r["Subject"])).OrderBy(s => s).ToArray());
            DataTable dtCase = new BusinessLogic().GetRecordsFromDB("", "", TableType.CaseTable,
                new[] { new Filter("CaseID", Operator.Equals, strCaseId) }).Tables[0];
            Assert.Equal(Path.Combine(Path.Combine(m_objCase.m_strDir, "imported"), Path.GetFileName(strCaseDir)), Convert.ToString(dtCase.Rows[0]["CaseDirectoryPath"]));
        }
    }
}

/*
 * Tests keywords end to end on the shared case. Two mbox messages are scanned into a search index
 * with the MBOX reader plug-in. Keywords are then stored, searched again and searched on demand,
 * and the stored hit counts are read back from the case's keyword table. ScanIntoIndex returns the
 * reader ID, which the keyword searches take as their list of sources. The keyword search instance
 * is created before any search runs.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml;
using MailExaminer.Classes;
using MailXaminerCommonUtility;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Hidden.Tests
{
    public class KeywordTests : IClassFixture<HiddenCase>
    {
        private readonly HiddenCase m_objCase;

        public KeywordTests(HiddenCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        /// <summary>
        /// Builds one mbox entry: the "From " separator line, then headers with a fresh Message-ID
        /// so that no two entries share one, a blank line, the body and a trailing blank line.
        /// Joining several entries gives a multi-message mbox.
        /// </summary>
        private static string Message(string p_strSubject, string p_strBody)
        {
            return "From a@example.com Tue Mar  3 10:00:00 2020\nFrom: a@example.com\nTo: b@example.com\nSubject: " + p_strSubject +
                "\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\n\n" + p_strBody + "\n\n";
        }

        /// <summary>Scans an mbox into the case's index with the MBOX reader plug-in, as the scan service does.</summary>
        private string ScanIntoIndex(string p_strText)
        {
            string strBin = Path.GetDirectoryName(typeof(KeywordTests).Assembly.Location);
            string strSource = Path.Combine(m_objCase.m_strDir, "box.mbox");
            File.WriteAllText(strSource, p_strText);
            ExaminerManager objManager = new ExaminerManager();
            objManager.m_IndexingFieldsXmlFilePath = Path.Combine(strBin, "XML", "IndexAttribute.xml");
            objManager.CreateSearchInstance(SearchInstanceType.IndexThread, Path.Combine(strBin, "PrinoVex.ISearch.EMLSearch.dll"), MessageClass.str_AppDestinationPath);
            objManager.SetXmlFilePath(SearchInstanceType.Search);
            objManager.eGetMail += o => { };
            string strXml = Path.Combine(strBin, "XML", "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // The MBOX entry in Reader.xml supplies the plug-in's DLL and class name, which
            // CreateInstance loads.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='MBOX']");
            CreateParam objCreate = new CreateParam();
            objCreate.m_strSourcePath = strSource;
            objCreate.m_strDestinationPath = Directory.CreateDirectory(Path.Combine(m_objCase.m_strDir, "out")).FullName;
            IReader2 objReader = (IReader2)objManager.CreateInstance(strSource, Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml,
                objEntry.GetAttribute("ClassName"), "box.mbox", MessageClass.i_CurrentCaseID, new object[] { objCreate, "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}" });
            string strReaderId = objReader.GetReaderGuid().ToString();
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            objParams.m_objGetParams = new GetParams();
            objParams.m_objGetParams.m_caseID = MessageClass.i_CurrentCaseID;
            using (ManualResetEvent objIndexed = new ManualResetEvent(false))
            {
                // Indexing runs on another thread. The handler signals only when the event names
                // this reader's ID, and the wait below allows up to 60 seconds before the test
                // fails.
                objManager.eIndexingThreadRunning += (running, folder, path) => { if (folder == strReaderId) objIndexed.Set(); };
                Assert.True(objManager.Scan("box.mbox", strSource, strReaderId, objParams));
                Assert.True(objIndexed.WaitOne(60000), "indexing did not complete");
            }
            return strReaderId;
        }

        private string HitCount(string p_strKeyword)
        {
            DataTable dtKeywords = m_objCase.m_objLogic.GetKeywordAndHitCntFromDB().Tables[0];
            // Single fails the test if the keyword is missing or stored twice. The hit count is
            // compared as text.
            return Convert.ToString(dtKeywords.Rows.Cast<DataRow>().Single(r => Convert.ToString(r["Keyword"]) == p_strKeyword)["Client_HitCount"]);
        }

        [Fact]
        public void Keywords_of_the_case_are_stored_and_searched_on_demand()
        {
            ArrayList lstReaders = new ArrayList { ScanIntoIndex(Message("Meeting", "The meeting is on Friday.") + Message("Lunch", "See you at the meeting.")) };
            BusinessLogic objLogic = m_objCase.m_objLogic;
            objLogic.EnableOrDisableKeywordTreeviewEvent += b => { };
            objLogic.CreateSearchInstance(Path.Combine(MessageClass.str_DynamicDllsPath, "PrinoVex.ISearch.EMLSearch.dll"), MessageClass.str_AppDestinationPath, SearchInstanceType.KeywordSearch);

            // New Case stores the typed keywords with no hits yet.
            objLogic.InsertKeywordsToDB(new BusinessLogic.InsertKeywordsParams { CommaSeperatedKeywordsList = "meeting,\"elephant\"" });
            // A newly inserted keyword starts with zero hits. The second keyword is typed in
            // quotes, yet it is later found as elephant without them.
            Assert.Equal("0", HitCount("meeting"));

            // Opening a keyword searches it again over the scanned sources and stores the hits.
            string strResults;
            // Both messages contain "meeting": the first in its subject and body, the second in
            // its body. The search therefore returns 2, stores 2, and its serialized result
            // reports 2 total mail hits.
            Assert.Equal(2, objLogic.CheckNUpdateKeyword("meeting", lstReaders, out strResults));
            Assert.Equal("2", HitCount("meeting"));
            Assert.Equal(2, objLogic.DeSerializeKeyword(strResults).TotalMailHits);

            // A keyword searched on demand is added with its hits; one already stored is not searched again.
            objLogic.StartOnDemandKeywordSearch(new[] { "friday", "elephant" }, lstReaders, true);
            // "friday" appears only in the first body, which gives 1. "elephant" was already
            // stored with 0 and keeps that count because stored keywords are not searched again.
            Assert.Equal("1", HitCount("friday"));
            Assert.Equal("0", HitCount("elephant"));
        }
    }
}

/*
 * Builds a throwaway case folder, writes small mbox files into it and scans them through the
 * manager so that every mail is indexed, then checks mail, attachment and highlight searches
 * against that index. ScannedCase owns the temp folder and the manager. Its constructor creates
 * the IndexThread search instance and subscribes eGetMail before any Scan runs. Scan blocks until
 * the manager raises eIndexingThreadRunning for that file's reader ID. SearchTests shares one
 * ScannedCase, with both small files scanned, across all its tests through the xUnit class
 * fixture, while CloseAndOpenCaseTests and BulkSearchTests each build their own case without the
 * small files and scan their own mbox.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using MailXaminerCommonUtility;
using PrinoVex.ISearch;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using Xunit;
using Manager = MailExaminerManager.MailExaminerManager;

namespace Search.Tests
{
    /// <summary>
    /// A case folder with two small mbox files scanned through the manager, which indexes every mail
    /// in the case folder through the engine DLL as it goes.
    /// </summary>
    public class ScannedCase : IDisposable
    {
        /// <summary>
        /// Passed unchanged as the second construction argument of every reader, after its
        /// CreateParam.
        /// </summary>
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// The same case ID is given to the reader when it is created and to the scan's GetParams,
        /// so both name the one case.
        /// </summary>
        private const string CASE_ID = "case1";

        /// <summary>
        /// A new GUID-named temp folder per instance, so cases built by different test classes
        /// never share sources or an index; it is given to CreateSearchInstance as the engine's
        /// folder and removed by Dispose.
        /// </summary>
        internal readonly string m_strDir;
        /// <summary>
        /// Folder of the test assembly, where the engine DLL and the XML folder holding
        /// IndexAttribute.xml and Reader.xml are looked up.
        /// </summary>
        internal readonly string m_strBin = Path.GetDirectoryName(typeof(ScannedCase).Assembly.Location);
        internal readonly Manager m_objManager = new Manager();
        /// <summary>
        /// Reader GUIDs returned by Scan for A.mbox and B.mbox; both stay null when the small files
        /// are not scanned. The tests expect each hit's ItemID to begin with its file's reader ID.
        /// </summary>
        internal readonly string m_strReaderA;
        internal readonly string m_strReaderB;

        public ScannedCase() : this(true)
        {
        }

        /// <summary>The case folder and its engine; the two small mbox files only when asked.</summary>
        internal ScannedCase(bool p_bScanSmallFiles)
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "searchtest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);

            // The indexing fields file is set first, then the IndexThread instance is created on
            // the engine DLL with the case folder, then the Search XML path is set.
            m_objManager.m_IndexingFieldsXmlFilePath = Path.Combine(m_strBin, "XML", "IndexAttribute.xml");
            m_objManager.CreateSearchInstance(SearchInstanceType.IndexThread, Path.Combine(m_strBin, "PrinoVex.ISearch.EMLSearch.dll"), m_strDir);
            m_objManager.SetXmlFilePath(SearchInstanceType.Search);
            // Mails are queued for indexing only while someone listens for them.
            m_objManager.eGetMail += o => { };
            // Cases built with false scan only their own mbox, so their hit counts are not mixed
            // with the four small mails.
            if (!p_bScanSmallFiles)
                return;

            // Words are placed for the tests: "meeting" is in the first mail of each file;
            // "zucchini" appears only in the attachment text; the Lunch mail is built twice, with
            // the same subject and body but a fresh Message-ID each time, once in each file.
            m_strReaderA = Scan("A.mbox",
                Message("Quarterly figures", "Hello Bob, the figures for the meeting are attached.",
                    "notes.txt", "Bring zucchini to the meeting.") +
                Message("Lunch", "See you at noon.", null, null));
            m_strReaderB = Scan("B.mbox", Message("Meeting moved", "The meeting is on Friday.", null, null) +
                Message("Lunch", "See you at noon.", null, null));
        }

        /// <summary>
        /// Builds one mbox entry: a "From " separator line, headers with a new GUID Message-ID,
        /// then either a plain text body or, when an attachment name is given, a multipart/mixed
        /// body whose second part holds the attachment text base64-encoded from UTF-8. Each entry
        /// ends with a blank line, so entries can be concatenated into one mbox. p_strAttachText is
        /// read only when p_strAttachName is not null.
        /// </summary>
        internal static string Message(string p_strSubject, string p_strBody, string p_strAttachName, string p_strAttachText)
        {
            string strText = "From a@example.com Tue Mar  3 10:00:00 2020\nFrom: Alice <a@example.com>\nTo: b@example.com\nSubject: " + p_strSubject +
                "\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\nMIME-Version: 1.0\n";
            if (p_strAttachName == null)
                return strText + "Content-Type: text/plain\n\n" + p_strBody + "\n\n";
            return strText + "Content-Type: multipart/mixed; boundary=\"XX\"\n\n--XX\nContent-Type: text/plain\n\n" + p_strBody +
                "\n--XX\nContent-Type: text/plain; name=\"" + p_strAttachName + "\"\nContent-Disposition: attachment; filename=\"" + p_strAttachName +
                "\"\nContent-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strAttachText)) + "\n--XX--\n\n";
        }

        /// <summary>Loads the MBOX reader as the program does, scans the file and waits for its index to close.</summary>
        internal string Scan(string p_strName, string p_strText)
        {
            // The source file goes into the case folder, so Dispose removes it with the case.
            string strSource = Path.Combine(m_strDir, p_strName);
            File.WriteAllText(strSource, p_strText);
            string strXml = Path.Combine(m_strBin, "XML", "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // The reader DLL and class come from the MBOX entry of Reader.xml; without that entry
            // the cast yields null and GetAttribute throws NullReferenceException.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='MBOX']");
            CreateParam objCreate = new CreateParam();
            objCreate.m_strSourcePath = strSource;
            // Every scan of one case shares the out folder; CreateDirectory returns the existing
            // folder on later calls.
            objCreate.m_strDestinationPath = Directory.CreateDirectory(Path.Combine(m_strDir, "out")).FullName;
            // The returned reader's GUID identifies this source file to Scan, to the indexing
            // event filter below and to reader filters in later searches.
            IReader2 objReader = (IReader2)m_objManager.CreateInstance(strSource, Path.Combine(m_strBin, objEntry.GetAttribute("Dll")), strXml,
                objEntry.GetAttribute("ClassName"), p_strName, CASE_ID, new object[] { objCreate, KEY });
            string strReaderId = objReader.GetReaderGuid().ToString();

            // One pool thread in NORMAL mode, under the case ID the reader was created with.
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            objParams.m_objGetParams = new GetParams();
            objParams.m_objGetParams.m_caseID = CASE_ID;
            // The handler is attached before Scan is called, so the signal for this reader cannot
            // be raised before anyone listens. It checks folder against the reader ID because the
            // event carries which reader's indexing it reports.
            using (ManualResetEvent objIndexed = new ManualResetEvent(false))
            {
                Manager.IndexingThreadRunning objDone = (running, folder, path) => { if (folder == strReaderId) objIndexed.Set(); };
                m_objManager.eIndexingThreadRunning += objDone;
                Assert.True(m_objManager.Scan(p_strName, strSource, strReaderId, objParams));
                // Waits at most 60000 ms; a timeout fails the test instead of hanging it.
                Assert.True(objIndexed.WaitOne(60000), "indexing did not complete");
                // Detached before the using block disposes the event, so a later scan on the same
                // manager never calls Set on a disposed handle.
                m_objManager.eIndexingThreadRunning -= objDone;
            }
            return strReaderId;
        }

        /// <summary>
        /// Searches mails with the given reader IDs as filter; passing none gives an empty
        /// ArrayList, which the tests use to search every source. The first boolean is passed false
        /// here; Removing_duplicates shows that passing true cuts the duplicate Lunch mail to one
        /// hit.
        /// </summary>
        internal SearchReturnTypeParams Mails(string p_strWord, params string[] p_arrReaderIds)
        {
            return m_objManager.SearchMails(p_strWord, new ArrayList(p_arrReaderIds), false, true, SearchInstanceType.IndexThread);
        }

        /// <summary>
        /// An IOException leaves the folder behind instead of failing the run; other exceptions
        /// still propagate.
        /// </summary>
        public void Dispose()
        {
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// All tests read one shared case with A.mbox and B.mbox scanned once, so each expected count
    /// covers the four mails of both files.
    /// </summary>
    public class SearchTests : IClassFixture<ScannedCase>
    {
        private readonly ScannedCase m_objCase;

        public SearchTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        [Fact]
        public void Mails_indexed_during_a_scan_are_found_by_subject_body_and_attachment_name()
        {
            // "quarterly" is only in A's first subject and "friday" only in B's first body, so
            // each gives one hit.
            Assert.Equal(1, m_objCase.Mails("quarterly").TotalHits);
            Assert.Equal(1, m_objCase.Mails("friday").TotalHits);
            // The attachment's file name is found by the mail search, and the single hit belongs
            // to A's reader.
            SearchReturnTypeParams objByName = m_objCase.Mails("notes.txt");
            Assert.StartsWith(m_objCase.m_strReaderA, Assert.Single(objByName.Results).ItemID);
        }

        [Fact]
        public void A_reader_filter_limits_hits_to_one_source_file()
        {
            // "meeting" is in one mail of each file: two hits unfiltered, one when only B is
            // allowed, and the underscore after the reader ID confirms the hit is B's.
            Assert.Equal(2, m_objCase.Mails("meeting").TotalHits);
            SearchReturnTypeParams objOnlyB = m_objCase.Mails("meeting", m_objCase.m_strReaderB);
            Assert.StartsWith(m_objCase.m_strReaderB + "_", Assert.Single(objOnlyB.Results).ItemID);
        }

        [Fact]
        public void Removing_duplicates_keeps_one_of_the_same_mail_in_two_sources()
        {
            // The Lunch mail sits in both files: two hits normally, one when the duplicate flag is
            // true and no reader filter is given.
            Assert.Equal(2, m_objCase.Mails("noon").TotalHits);
            Assert.Equal(1, m_objCase.m_objManager.SearchMails("noon", new ArrayList(), true, true, SearchInstanceType.IndexThread).TotalHits);
        }

        [Fact]
        public void A_word_in_no_mail_gives_no_hit()
        {
            SearchReturnTypeParams objNone = m_objCase.Mails("elephant");
            Assert.Equal(0, objNone.TotalHits);
            Assert.Empty(objNone.Results);
        }

        [Fact]
        public void The_highlighted_tokens_of_a_hit_name_the_searched_word()
        {
            // GetHighlightedToken is given only the body text and item type, not a word; the
            // search just before supplies "figures". The lazy regex then collects each <B>-wrapped
            // token, and only "figures" is expected, not "meeting" or other words.
            Assert.Equal(1, m_objCase.Mails("figures").TotalHits);
            string strMarked = m_objCase.m_objManager.GetHighlightedToken(SearchInstanceType.IndexThread,
                "Hello Bob, the figures for the meeting are attached.", ISearch.MessagingItemType.MAIL);
            string[] arrTokens = Regex.Matches(strMarked, "<B>(.*?)</B>").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "figures" }, arrTokens);
        }

        [Fact]
        public void An_attachment_search_finds_the_text_inside_an_attachment()
        {
            // "zucchini" exists only inside the attachment text: the attachment search finds it in
            // A's mail and the mail search finds nothing.
            SearchReturnTypeParams objHits = m_objCase.m_objManager.SearchAttachments("zucchini", new ArrayList(), false, true, SearchInstanceType.IndexThread);
            Assert.StartsWith(m_objCase.m_strReaderA, Assert.Single(objHits.Results).ItemID);
            Assert.Equal(0, m_objCase.Mails("zucchini").TotalHits);
        }
    }

    /// <summary>
    /// Builds its own case, so resetting the manager does not disturb the shared fixture.
    /// </summary>
    public class CloseAndOpenCaseTests
    {
        [Fact]
        public void A_case_closed_and_opened_again_finds_the_word_it_found_before()
        {
            using (ScannedCase objCase = new ScannedCase(false))
            {
                // A single mail in a fresh case, so "quarterly" has exactly one hit before and
                // after reopening.
                objCase.Scan("A.mbox", ScannedCase.Message("Quarterly figures", "See you at noon.", null, null));
                // The ?. turns a null search result into a failed comparison instead of a
                // NullReferenceException.
                Assert.Equal(1, objCase.Mails("quarterly")?.TotalHits);

                // File > Close Case resets the manager; File > Open Case then creates the search
                // instance for the case where none is loaded, as the window's guard does.
                objCase.m_objManager.ResetVariables();
                // The instance is created again on the same DLL and case folder as the constructor
                // used, so the reopened case must give the same count.
                if (!objCase.m_objManager.IsSearchObjectInstantiated(SearchInstanceType.SearchInstance))
                    objCase.m_objManager.CreateSearchInstance(SearchInstanceType.SearchInstance, Path.Combine(objCase.m_strBin, "PrinoVex.ISearch.EMLSearch.dll"), objCase.m_strDir);
                Assert.Equal(1, objCase.Mails("quarterly")?.TotalHits);
            }
        }
    }

    /// <summary>
    /// Builds its own case without the small files, so the count of "bulk" is exactly the number of
    /// mails scanned here.
    /// </summary>
    public class BulkSearchTests
    {
        /// <summary>
        /// Past about 515 such mails the terms index that Lucene.Net's net462 build writes under Mono can't be
        /// read back (IndexOutOfRangeException, at a few thousand already when written): the search then fails.
        /// </summary>
        private const int BULK_MAILS = 600;

        [Fact]
        public void A_scan_of_hundreds_of_mails_is_indexed_and_each_mail_is_found()
        {
            using (ScannedCase objCase = new ScannedCase(false))
            {
                StringBuilder sbMbox = new StringBuilder();
                // Each mail carries its number in subject and body, so "bulk" matches all 600
                // subjects, while 599 appears only in the last mail and gives one hit.
                for (int i = 0; i < BULK_MAILS; i++)
                    sbMbox.Append(ScannedCase.Message("Bulk mail " + i, "Body " + i + ".", null, null));
                objCase.Scan("Bulk.mbox", sbMbox.ToString());
                Assert.Equal(BULK_MAILS, objCase.Mails("bulk")?.TotalHits);
                Assert.Equal(1, objCase.Mails((BULK_MAILS - 1).ToString())?.TotalHits);
            }
        }
    }
}

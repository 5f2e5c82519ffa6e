/*
 * Runs the batch scan service inside a separate application domain that uses an edited copy of the
 * service's config. It drops batch XML files into a hot folder made for each test and reads the
 * case database to see how the service handled each source. The constructor creates a case row
 * through the manager. StartService points MonitorFolder at the test folder and starts
 * ServiceRunner across the domain boundary. WaitForSource polls until the service removes the
 * batch file, then reads the source's row. Dispose unloads the domain before deleting the case row
 * and the folder; the last test runs the service executable as its own process instead.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Xml;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Service.Tests
{
    /// <summary>
    /// Runs the batch scan service in its own application domain with the service's exe.config,
    /// as mono-service does: constructs it and calls OnStart.
    /// </summary>
    public class ServiceRunner : MarshalByRefObject
    {
        /// <summary>
        /// Kept in a field so the service object stays referenced inside its domain for as long as
        /// the runner lives.
        /// </summary>
        private ServiceBase m_objService;

        public void Start()
        {
            m_objService = new VelmeNia.MailXaminerBatchScanService();
            // OnStart is protected, so it is reached by reflection with an empty argument array.
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_objService, new object[] { new string[0] });

            // OnStart hands over to a thread that sets the watched folder, reads what is already
            // there and then waits; a batch dropped after that comes through the watcher.
            FieldInfo objWatcherField = m_objService.GetType().GetField("fileSystemWatcher", BindingFlags.NonPublic | BindingFlags.Instance);
            // Polls up to 100 times at 100 ms, about ten seconds, until the private watcher has a
            // path; if it never gets one, the loop just ends.
            for (int i = 0; i < 100 && string.IsNullOrEmpty(((FileSystemWatcher)objWatcherField.GetValue(m_objService)).Path); i++)
                Thread.Sleep(100);
            // A further half second lets the startup thread finish reading what is already in the
            // folder, so the test's batch arrives through the watcher.
            Thread.Sleep(500);
        }
    }

    public partial class BatchScanServiceTests : IDisposable
    {
        /// <summary>
        /// The test output folder, which holds the service's exe.config and serves as the service
        /// domain's application base.
        /// </summary>
        private readonly string m_strBin = Path.GetDirectoryName(typeof(BatchScanServiceTests).Assembly.Location);
        private readonly string m_strDir;
        private readonly string m_strCaseId;
        private readonly ExaminerManager m_objManager;
        private readonly string m_strHotFolder;
        /// <summary>
        /// Set only by StartService; it stays null in tests that never start the service, and
        /// Dispose then has nothing to unload.
        /// </summary>
        private AppDomain m_objServiceDomain;

        public BatchScanServiceTests()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "svctest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);
            // A fresh case ID per test; Dispose deletes the case row by this ID.
            m_strCaseId = Guid.NewGuid().ToString("N");
            m_objManager = new ExaminerManager();
            // Startup must succeed before Save can write the case row.
            Assert.True(m_objManager.InitialiseApp_Startup());
            m_objManager.Save("", "", TableType.CaseTable, new CaseTabValue
            {
                CaseID = m_strCaseId, CaseName = "Batch", CaseDirPath = Path.Combine(m_strDir, "case"), CaseDatabasePath = "CM.db", CaseDupMD5Path = "DM.db"
            }, false);
            // The window makes the case's hot folder when files are added, before it writes the batch.
            // The service here watches a folder of its own, so that no other running copy of it takes the batch.
            m_strHotFolder = Path.Combine(Path.Combine(m_strDir, "Hot_Folder"), "Collection_" + m_strCaseId);
            // The config's MonitorFolder gets the Hot_Folder part of this path, and batches are
            // written into the case subfolder below it.
            Directory.CreateDirectory(m_strHotFolder);
        }

        public void Dispose()
        {
            // Unloads the service's domain, ending the service there before the folders it watches
            // are deleted.
            if (m_objServiceDomain != null)
                AppDomain.Unload(m_objServiceDomain);
            m_objManager.DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseID", Operator.Equals, m_strCaseId) });
            if (Directory.Exists(m_strDir))
                Directory.Delete(m_strDir, true);
        }

        private void StartService()
        {
            // The service's own exe.config, its MonitorFolder pointed at this test's folder.
            XmlDocument objConfig = new XmlDocument();
            objConfig.Load(Path.Combine(m_strBin, "PrinoVexBatchIndexerEmail.exe.config"));
            ((XmlElement)objConfig.SelectSingleNode("/configuration/appSettings/add[@key='MonitorFolder']")).SetAttribute("value", Path.Combine(m_strDir, "Hot_Folder"));
            objConfig.Save(Path.Combine(m_strDir, "service.config"));

            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = m_strBin;
            // The domain reads the edited copy, so the config file in the bin folder is left
            // unchanged.
            objSetup.ConfigurationFile = Path.Combine(m_strDir, "service.config");
            m_objServiceDomain = AppDomain.CreateDomain("BatchScanService", null, objSetup);
            ((ServiceRunner)m_objServiceDomain.CreateInstanceAndUnwrap(typeof(ServiceRunner).Assembly.FullName, typeof(ServiceRunner).FullName)).Start();
        }

        private static string Mail(string p_strFrom, string p_strSubject, string p_strBody)
        {
            // Builds one mbox entry: a "From " separator line, headers with a fresh Message-ID, a
            // blank line and the body. The two trailing newlines keep concatenated entries apart.
            return "From " + p_strFrom + " Tue Mar  3 10:00:00 2020\nFrom: " + p_strFrom + "\nTo: bob@example.com\nSubject: " + p_strSubject +
                   "\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\n\n" + p_strBody + "\n\n";
        }

        /// <summary>The batch file the main window writes (AllFilePresenter.CreateXML) into the case's hot folder.</summary>
        private string DropBatch(string p_strSource, string p_strReaderName, string p_strReaderType = "GeneralReaders")
        {
            // The batch always has the same name, so each drop overwrites the previous file. It
            // holds one File_Details element naming the source, case and reader.
            string strBatch = Path.Combine(m_strHotFolder, "BRASATRO_Batch.xml");
            File.WriteAllText(strBatch,
                "<BRASATRO Contoso=\"http://www.contoso.example/\"><CaseFiles><File_Details FileName=\"" + p_strSource +
                "\" ScanType=\"Advance\" Status=\"Pending\" CaseName=\"Batch\" CaseId=\"" + m_strCaseId + "\" ReaderName=\"" + p_strReaderName +
                "\" ReaderType=\"" + p_strReaderType + "\" /></CaseFiles></BRASATRO>");
            return strBatch;
        }

        /// <summary>
        /// The source file's row once the service has done with the batch: its last step removes the
        /// batch file (waits a minute at most).
        /// </summary>
        private DataRow WaitForSource(string p_strBatch, string p_strSource)
        {
            // If the file is still there after the last poll, the row is read anyway and may be
            // unfinished.
            for (int i = 0; i < 600 && File.Exists(p_strBatch); i++)
                Thread.Sleep(100);
            DataSet dsSources = m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId);
            // Matches on the full source path; the result is null if the service never recorded
            // the source.
            return dsSources.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r["SrcFileName"]) == p_strSource);
        }

        [Fact]
        public void DroppedBatchIsScannedIntoTheCase()
        {
            string strMbox = Path.Combine(m_strDir, "box.mbox");
            // Only the first mail's body holds the keyword, and in capitalised form, so the
            // expected hit count of 1 relies on matching that ignores case.
            File.WriteAllText(strMbox, Mail("alice@example.com", "Budget", "Figures attached.") + Mail("carol@example.com", "Lunch", "At noon?"), Encoding.ASCII);
            // The case database must exist before the keyword row can be saved into it.
            Assert.True(m_objManager.InitialiseCase(Path.Combine(m_strDir, "case")));
            m_objManager.Save("", m_strCaseId, TableType.KEYWORD_INFO, new KeywordValue { KeywordId = "K1", Keyword = "figures", CaseID = m_strCaseId }, false);
            StartService();

            string strBatch = DropBatch(strMbox, "MBOX");
            DataRow objRow = WaitForSource(strBatch, strMbox);

            Assert.NotNull(objRow);
            Assert.Equal("Completed", objRow["ScanStatus"]);
            // The service writes "100 %" with a space; the restart test below resets the value to
            // "0%" without one.
            Assert.Equal("100 %", objRow["PercentCompleted"]);
            Assert.Equal("2", Convert.ToString(objRow["MailCount"]));
            // The service also leaves an upload batch in Hot_Uploader under the bin folder. The
            // one naming this source's MD5 is found and deleted, so such files do not build up
            // across runs.
            string strUpload = Directory.GetFiles(Path.Combine(m_strBin, "Hot_Uploader"), "CDTPL_Batch*.xml")
                .FirstOrDefault(f => File.ReadAllText(f).Contains(Convert.ToString(objRow["MD5Value"])));
            Assert.NotNull(strUpload);
            File.Delete(strUpload);
            DataTable dtKeyword = m_objManager.GetFilteredDS("", m_strCaseId, TableType.KEYWORD_INFO, new[] { new Filter("KeywordId", Operator.Equals, "K1") }).Tables[0];
            // The keyword row's client hit count counts the one mail that contains the keyword.
            Assert.Equal("1", Convert.ToString(dtKeyword.Rows[0]["Client_HitCount"]));
        }

        [Fact]
        public void RestartedSourceIsScannedAgain()
        {
            string strMbox = Path.Combine(m_strDir, "box.mbox");
            File.WriteAllText(strMbox, Mail("alice@example.com", "Budget", "Figures attached."), Encoding.ASCII);
            StartService();
            Assert.Equal("Completed", WaitForSource(DropBatch(strMbox, "MBOX"), strMbox)["ScanStatus"]);
            // A second mail is appended after the first scan, so only a real rescan can report
            // two.
            File.AppendAllText(strMbox, Mail("carol@example.com", "Lunch", "At noon?"), Encoding.ASCII);

            // The window's Restart (AllFileData.m_Restart_Click): the row back to Scanning, then a new batch.
            m_objManager.UpdateRecord("", m_strCaseId, TableType.SOURCE_FILES_DETAILS, new[] { "SrcIsInUse", "ScanStatus", "PercentCompleted", "MailCount" },
                new[] { "0", "Scanning", "0%", "0" }, new[] { new Filter("SrcFileName", Operator.Equals, strMbox) }, Logical_Operator.AND);
            DataRow objRow = WaitForSource(DropBatch(strMbox, "MBOX", "EmailReader"), strMbox);

            Assert.Equal("Completed", objRow["ScanStatus"]);
            Assert.Equal("2", Convert.ToString(objRow["MailCount"]));
            // The rescan updates the existing row instead of adding a second one for the same
            // source.
            Assert.Single(m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId).Tables[0].Rows.Cast<DataRow>());
        }

        [Fact]
        public void SourceItsReaderCannotReadEndsFailed()
        {
            string strNotPst = Path.Combine(m_strDir, "box.pst");
            // Plain mbox text under a .pst name, so the reader picked by name cannot open it.
            File.WriteAllText(strNotPst, Mail("alice@example.com", "Budget", "Not a PST store."), Encoding.ASCII);
            StartService();

            DataRow objRow = WaitForSource(DropBatch(strNotPst, "Microsoft Outlook"), strNotPst);

            Assert.NotNull(objRow);
            Assert.Equal("Failed", objRow["ScanStatus"]);
            // A failed scan leaves the percentage at "0 %".
            Assert.Equal("0 %", objRow["PercentCompleted"]);
        }

        /// <summary>
        /// The service started by mono-service as the README says, watching the hot folder beside it, ends on kill -TERM
        /// even while it still waits for a dropped file to become readable.
        /// </summary>
        [Fact]
        public void TermEndsTheServiceWhileADroppedFileStaysUnreadable()
        {
            // This test's case folder is made under Hot_Folder in the bin folder, not under the
            // test folder, and finally removes it whether or not the process ended.
            string strHotFolder = Directory.CreateDirectory(Path.Combine(Path.Combine(m_strBin, "Hot_Folder"), "Collection_" + m_strCaseId)).FullName;
            try
            {
                // Passes the bin folder, the executable name, the path of the file to drop and a
                // lock file path under the test folder.
                Assert.True(NsfService.Tests.MonoServiceProcess.EndsOnTerm(m_strBin, "PrinoVexBatchIndexerEmail.exe", Path.Combine(strHotFolder, "Unreadable.xml"),
                    Path.Combine(m_strDir, "service.lock")), "the service did not end");
            }
            finally
            {
                Directory.Delete(strHotFolder, true);
            }
        }
    }
}

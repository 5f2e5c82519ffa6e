using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace NsfService.Tests
{
    /// <summary>
    /// Runs the NSF scan service in its own application domain with the service's exe.config,
    /// as mono-service does: constructs it and calls OnStart.
    /// </summary>
    public class ServiceRunner : MarshalByRefObject
    {
        private ServiceBase m_objService;

        public void Start()
        {
            m_objService = new BridaRix.MailXaminerNSFScanService();
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_objService, new object[] { new string[0] });

            // OnStart hands over to a thread that sets the watched folder, reads what is already
            // there and then waits; a batch dropped after that comes through the watcher.
            FieldInfo objWatcherField = m_objService.GetType().GetField("fileSystemWatcherEmail", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 100 && string.IsNullOrEmpty(((FileSystemWatcher)objWatcherField.GetValue(m_objService)).Path); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }
    }

    public class NsfScanServiceTests : IDisposable
    {
        private readonly string m_strBin = Path.GetDirectoryName(typeof(NsfScanServiceTests).Assembly.Location);
        private readonly string m_strDir;
        private readonly string m_strCaseId;
        private readonly ExaminerManager m_objManager;
        private readonly string m_strHotFolder;
        private AppDomain m_objServiceDomain;

        public NsfScanServiceTests()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "nsfsvctest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);
            m_strCaseId = Guid.NewGuid().ToString("N");
            m_objManager = new ExaminerManager();
            Assert.True(m_objManager.InitialiseApp_Startup());
            m_objManager.Save("", "", TableType.CaseTable, new CaseTabValue
            {
                CaseID = m_strCaseId, CaseName = "Notes", CaseDirPath = Path.Combine(m_strDir, "case"), CaseDatabasePath = "CM.db", CaseDupMD5Path = "DM.db"
            }, false);
            Assert.True(m_objManager.InitialiseCase(Path.Combine(m_strDir, "case")));
            m_strHotFolder = Path.Combine(Path.Combine(m_strBin, "Hot_Folder"), "Collection_" + m_strCaseId);
            Directory.CreateDirectory(m_strHotFolder);
        }

        public void Dispose()
        {
            if (m_objServiceDomain != null)
                AppDomain.Unload(m_objServiceDomain);
            m_objManager.DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseID", Operator.Equals, m_strCaseId) });
            foreach (string strDir in new[] { m_strDir, m_strHotFolder })
                if (Directory.Exists(strDir))
                    Directory.Delete(strDir, true);
        }

        private void StartService()
        {
            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = m_strBin;
            objSetup.ConfigurationFile = Path.Combine(m_strBin, "PrinoVexNSFIndexerEmail.exe.config");
            m_objServiceDomain = AppDomain.CreateDomain("NsfScanService", null, objSetup);
            ((ServiceRunner)m_objServiceDomain.CreateInstanceAndUnwrap(typeof(ServiceRunner).Assembly.FullName, typeof(ServiceRunner).FullName)).Start();
        }

        private static string Mail(string p_strNoteId, string p_strFrom, string p_strSubject, string p_strBody)
        {
            return "<document form='Memo'><noteinfo noteid='" + p_strNoteId + "'/><item name='$FolderRefs'><text>F1</text></item>"
                + "<item name='Subject'><text>" + p_strSubject + "</text></item><item name='INetFrom'><text>" + p_strFrom + "</text></item>"
                + "<item name='PostedDate'><datetime>20200303T100000,00+00</datetime></item>"
                + "<item name='Body'><richtext><par>" + p_strBody + "</par></richtext></item></document>";
        }

        /// <summary>
        /// A batch file as the main window writes it (AllFilePresenter.CreateXML) into the case's hot folder. This
        /// service takes every XML file there; the name keeps a running batch service (VelmeNia) off it.
        /// </summary>
        private string DropBatch(string p_strSource)
        {
            string strBatch = Path.Combine(m_strHotFolder, "NSF_Batch.xml");
            File.WriteAllText(strBatch,
                "<BRASATRO><CaseFiles><File_Details FileName=\"" + p_strSource + "\" ScanType=\"Advance\" Status=\"Pending\" CaseName=\"Notes\" CaseId=\"" +
                m_strCaseId + "\" ReaderName=\"NSF\" ReaderType=\"NSFReader\" /></CaseFiles></BRASATRO>");
            return strBatch;
        }

        /// <summary>The source file's row once the service has removed the batch entry (waits a minute at most).</summary>
        private DataRow WaitForSource(string p_strBatch, string p_strSource)
        {
            for (int i = 0; i < 600 && BatchPending(p_strBatch); i++)
                Thread.Sleep(100);
            DataSet dsSources = m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId);
            return dsSources.Tables[0].Rows.Cast<DataRow>().FirstOrDefault(r => Convert.ToString(r["SrcFileName"]) == p_strSource);
        }

        // The service deletes the batch once it is done, possibly between a check and the read.
        private static bool BatchPending(string p_strBatch)
        {
            try { return File.ReadAllText(p_strBatch).Contains("File_Details"); }
            catch (FileNotFoundException) { return false; }
            catch (DirectoryNotFoundException) { return false; }
        }

        [Fact]
        public void DroppedBatchNamingAnNsfIsScannedIntoTheCase()
        {
            string strNsf = Path.Combine(m_strDir, "mail.nsf");
            File.WriteAllText(strNsf, "<?xml version='1.0' encoding='utf-8'?><database xmlns='http://www.lotus.com/dxl'>"
                + "<folder name='($Inbox)'><noteinfo noteid='1f2' unid='F1'/></folder>"
                + Mail("8f6", "alice@example.com", "Budget", "Figures attached.") + Mail("8fa", "carol@example.com", "Lunch", "At noon?")
                + "</database>", Encoding.UTF8);
            StartService();

            string strBatch = DropBatch(strNsf);
            DataRow objRow = WaitForSource(strBatch, strNsf);

            Assert.NotNull(objRow);
            Assert.Equal("Completed", objRow["ScanStatus"]);
            Assert.Equal("100 %", objRow["PercentCompleted"]);
            Assert.Equal("2", Convert.ToString(objRow["MailCount"]));
            // The window (BusinessLogic.DeSerailizeReader) loads only a file whose SrcIsInUse does not read false.
            Assert.NotEqual("false", Convert.ToString(objRow["SrcIsInUse"]).ToLower());
            string strUpload = Directory.GetFiles(Path.Combine(m_strBin, "Hot_Uploader"), "BRASATRO_Batch*.xml")
                .FirstOrDefault(f => File.ReadAllText(f).Contains(Convert.ToString(objRow["MD5Value"])));
            Assert.NotNull(strUpload);
            File.Delete(strUpload);
        }
    
        [Fact]
        public void DatabaseTheClientCannotOpenEndsFailed()
        {
            string strNsf = Path.Combine(m_strDir, "broken.nsf");
            File.WriteAllText(strNsf, "<?xml version='1.0' encoding='utf-8'?><database xmlns='http://www.lotus.com/dxl'><folder name='($Inbox)'>", Encoding.UTF8);
            StartService();

            DataRow objRow = WaitForSource(DropBatch(strNsf), strNsf);

            Assert.NotNull(objRow);
            Assert.Equal("Failed", objRow["ScanStatus"]);
            Assert.Equal("0 %", objRow["PercentCompleted"]);
        }

        /// <summary>
        /// The service started by mono-service as the README says ends on kill -TERM, even while it still waits for a
        /// dropped file to become readable: here a Unix socket named like a batch, which exists but never opens.
        /// </summary>
        [Fact]
        public void TermEndsTheServiceWhileADroppedFileStaysUnreadable()
        {
            Assert.True(MonoServiceProcess.EndsOnTerm(m_strBin, "PrinoVexNSFIndexerEmail.exe", Path.Combine(m_strHotFolder, "Unreadable.xml"), Path.Combine(m_strDir, "service.lock")),
                "the service did not end");
        }
}
}

/*
 * Builds one scanned case shared by the window tests. It registers a case through the manager and
 * writes a two-mail mbox. It then starts the batch scan service in a separate application domain,
 * drops a batch XML file into the per-case hot folder, and waits until the file is gone. The
 * source file's row must then read Completed, and its MD5 is kept as the key the tests use for the
 * file's reader. ServiceRunner is created across the domain boundary, so Start runs inside the
 * service domain under that domain's config file. Dispose deletes the case record and both
 * folders.
 */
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

namespace Browse.Tests
{
    /// <summary>Runs the batch scan service in its own application domain with its exe.config, as mono-service does.</summary>
    public class ServiceRunner : MarshalByRefObject
    {
        public void Start()
        {
            ServiceBase objService = new VelmeNia.MailXaminerBatchScanService();
            // OnStart is protected, so it is invoked by reflection with an empty argument array.
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objService, new object[] { new string[0] });
            FieldInfo objWatcher = objService.GetType().GetField("fileSystemWatcher", BindingFlags.NonPublic | BindingFlags.Instance);
            // Polls up to 100 times at 100 ms until the watcher's Path is set by OnStart. The
            // extra 500 ms gives the watcher time to begin before the batch file is written.
            for (int i = 0; i < 100 && string.IsNullOrEmpty(((FileSystemWatcher)objWatcher.GetValue(objService)).Path); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// One scanned case for every test class: the scan service's application domain loads the search engine once, before
    /// the window's tests load it in the tests' domain (a service domain made after that can abort Mono while it loads
    /// the engine's codecs; the program and its services run in separate processes).
    /// </summary>
    [CollectionDefinition("Scanned case")]
    public class ScannedCaseCollection : ICollectionFixture<ScannedCase>
    {
    }

    /// <summary>
    /// A case with one small mbox file (an Inbox of two mails, one with a text attachment) scanned by the batch scan
    /// service from the batch file the window writes.
    /// </summary>
    public class ScannedCase : IDisposable
    {
        /// <summary>
        /// The test output folder: it is also the service domain's application base and the parent
        /// of the hot folder.
        /// </summary>
        internal readonly string m_strBin = Path.GetDirectoryName(typeof(ScannedCase).Assembly.Location);
        /// <summary>
        /// A fresh temp folder and case ID are made for each fixture, so repeated runs do not share
        /// state.
        /// </summary>
        internal readonly string m_strDir = Path.Combine(Path.GetTempPath(), "browsetest_" + Guid.NewGuid().ToString("N"));
        internal readonly string m_strCaseId = Guid.NewGuid().ToString("N");
        internal readonly string m_strMbox;
        /// <summary>
        /// Filled from the scan's source-file row; tests use it as the file key and to look up its
        /// reader.
        /// </summary>
        internal readonly string m_strMD5;
        private readonly ExaminerManager m_objManager = new ExaminerManager();
        private readonly string m_strHotFolder;

        public ScannedCase()
        {
            Directory.CreateDirectory(m_strDir);
            // Startup initialisation must succeed before the case row is saved and the case folder
            // is initialised.
            Assert.True(m_objManager.InitialiseApp_Startup());
            m_objManager.Save("", "", TableType.CaseTable, new CaseTabValue
            {
                CaseID = m_strCaseId, CaseName = "Browse", CaseDirPath = Path.Combine(m_strDir, "case"), CaseDatabasePath = "CM.db", CaseDupMD5Path = "DM.db"
            }, false);
            Assert.True(m_objManager.InitialiseCase(Path.Combine(m_strDir, "case")));
            // The batch file for this case is written here, under the binaries folder, named by
            // case ID.
            m_strHotFolder = Path.Combine(m_strBin, "Hot_Folder", "Collection_" + m_strCaseId);
            Directory.CreateDirectory(m_strHotFolder);

            m_strMbox = Path.Combine(m_strDir, "Inbox.mbox");
            // ASCII is enough because every header, body and base64 attachment written here is
            // ASCII.
            File.WriteAllText(m_strMbox, Mail("Quarterly figures", "Hello Bob, the figures are attached.", "notes.txt", "Bring zucchini.") +
                Mail("Lunch", "See you at noon.", null, null), Encoding.ASCII);

            AppDomainSetup objSetup = new AppDomainSetup { ApplicationBase = m_strBin, ConfigurationFile = Path.Combine(m_strBin, "PrinoVexBatchIndexerEmail.exe.config") };
            // The service gets its own domain whose configuration file is the service's
            // exe.config, and whose base is the test output folder.
            AppDomain objServiceDomain = AppDomain.CreateDomain("BatchScanService", null, objSetup);
            ((ServiceRunner)objServiceDomain.CreateInstanceAndUnwrap(typeof(ServiceRunner).Assembly.FullName, typeof(ServiceRunner).FullName)).Start();

            string strBatch = Path.Combine(m_strHotFolder, "BRASATRO_Batch.xml");
            File.WriteAllText(strBatch, "<BRASATRO Contoso=\"http://www.contoso.example/\"><CaseFiles><File_Details FileName=\"" + m_strMbox +
                "\" ScanType=\"Advance\" Status=\"Pending\" CaseName=\"Browse\" CaseId=\"" + m_strCaseId + "\" ReaderName=\"MBOX\" ReaderType=\"GeneralReaders\" /></CaseFiles></BRASATRO>");
            // Waits up to 600 rounds of 100 ms, about one minute, for the batch file to disappear.
            // After that, the status check below decides the outcome.
            for (int i = 0; i < 600 && File.Exists(strBatch); i++)
                Thread.Sleep(100);
            // First throws if no source-file row has the mbox path, so a scan that never
            // registered the file fails here.
            DataRow objRow = m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId).Tables[0].Rows.Cast<DataRow>()
                .First(r => Convert.ToString(r["SrcFileName"]) == m_strMbox);
            Assert.Equal("Completed", objRow["ScanStatus"]);
            m_strMD5 = Convert.ToString(objRow["MD5Value"]);
            // Unloaded only after the scan is confirmed Completed and the MD5 is read.
            AppDomain.Unload(objServiceDomain);
        }

        private static string Mail(string p_strSubject, string p_strBody, string p_strAttachName, string p_strAttachText)
        {
            // Builds one mbox entry: a separator line, headers with a fresh Message-ID, and then
            // either a plain body or a multipart/mixed body. The multipart body holds one base64
            // text attachment under boundary XX. The trailing blank lines keep entries apart when
            // they are concatenated.
            string strText = "From alice@example.com Tue Mar  3 10:00:00 2020\nFrom: Alice <alice@example.com>\nTo: bob@example.com\nSubject: " + p_strSubject +
                "\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\nMIME-Version: 1.0\n";
            if (p_strAttachName == null)
                return strText + "Content-Type: text/plain\n\n" + p_strBody + "\n\n";
            return strText + "Content-Type: multipart/mixed; boundary=\"XX\"\n\n--XX\nContent-Type: text/plain\n\n" + p_strBody +
                "\n--XX\nContent-Type: text/plain; name=\"" + p_strAttachName + "\"\nContent-Disposition: attachment; filename=\"" + p_strAttachName +
                "\"\nContent-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strAttachText)) + "\n--XX--\n\n";
        }

        public void Dispose()
        {
            // Deletes only this case's row, by ID. The folder deletes swallow IOException so that
            // a locked file does not fail the run, while other exceptions still propagate.
            m_objManager.DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseID", Operator.Equals, m_strCaseId) });
            foreach (string strDir in new[] { m_strDir, m_strHotFolder })
                try { Directory.Delete(strDir, true); } catch (IOException) { }
        }
    }
}

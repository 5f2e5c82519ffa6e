/*
 * Builds a real case for the search panel tests. BusinessLogic creates and opens a case, an mbox
 * with two mails is written, and the batch scan service is started in its own application domain
 * and handed a batch XML in the case's hot folder. The constructor then polls the case database
 * until that file's scan is Completed, deserializes the file's reader, marks it open and creates
 * the search engine, leaving static MessageClass values pointing at this case. CreatePanel builds
 * the window's search panel on that state through reflection without running the window's
 * constructor. Test parallelization is off for the whole assembly, so only one class at a time
 * uses that static state.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using MailExaminer.Classes;
using MailExaminer.Forms;
using SelriVel.Tools.SearchUI;
using TORTEZA.MailExaminerCommon;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SearchPanel.Tests
{
    /// <summary>Runs the batch scan service in its own application domain with its exe.config, as mono-service does.</summary>
    public class ServiceRunner : MarshalByRefObject
    {
        /// <summary>
        /// Invokes the service's protected OnStart with an empty argument array, then polls up to
        /// 100 times at 100 ms (about 10 s) until its private fileSystemWatcher has a Path, and
        /// waits 500 ms more. Start returns even if no path is ever set.
        /// </summary>
        public void Start()
        {
            ServiceBase objService = new VelmeNia.MailXaminerBatchScanService();
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objService, new object[] { new string[0] });
            FieldInfo objWatcher = objService.GetType().GetField("fileSystemWatcher", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 100 && string.IsNullOrEmpty(((FileSystemWatcher)objWatcher.GetValue(objService)).Path); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }
    }

    /// <summary>
    /// A case made through BusinessLogic (as New Case does) with one small mbox (two mails, one with a text
    /// attachment) scanned by the batch scan service; the file is open in the window as the toolbar Search
    /// leaves it, and the search engine is loaded as the window loads it.
    /// </summary>
    public class SearchCase : IDisposable
    {
        internal readonly string m_strBin = Path.GetDirectoryName(typeof(SearchCase).Assembly.Location);
        internal readonly string m_strDir = Path.Combine(Path.GetTempPath(), "searchpanel_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Eight GUID hex characters keep repeated runs from reusing a case name; Dispose deletes
        /// the case row by this name.
        /// </summary>
        internal readonly string m_strCaseName = "Search " + Guid.NewGuid().ToString("N").Substring(0, 8);
        internal readonly BusinessLogic m_objLogic = new BusinessLogic();
        /// <summary>
        /// The hot folder sits under the bin folder and is named after the current case ID.
        /// </summary>
        private readonly string m_strHotFolder;
        /// <summary>
        /// The domain hosting the service; Dispose unloads it, ending the service with it.
        /// </summary>
        private readonly AppDomain m_objServiceDomain;

        public SearchCase()
        {
            Directory.CreateDirectory(m_strDir);
            // The master database is initialised before CreateCase, and the case ID is computed
            // from the case name by GetCaseNameMd5.
            m_objLogic.InitialiseMasterDB();
            Assert.True(m_objLogic.CreateCase(new CaseTabValue
            {
                CaseName = m_strCaseName, CaseID = m_objLogic.GetCaseNameMd5(m_strCaseName), CaseDirPath = m_strDir, CaseStatus = "Open"
            }, m_strDir));
            // MessageClass.str_AppDestinationPath and MessageClass.i_CurrentCaseID are static
            // values read after CreateCase, for the case database and the hot folder.
            m_objLogic.InitialiseCaseDB(MessageClass.str_AppDestinationPath);
            m_strHotFolder = Path.Combine(m_strBin, "Hot_Folder", "Collection_" + MessageClass.i_CurrentCaseID);
            Directory.CreateDirectory(m_strHotFolder);

            string strMbox = Path.Combine(m_strDir, "Inbox.mbox");
            // ASCII is enough because every character written is ASCII.
            File.WriteAllText(strMbox, Mail("Quarterly figures", "Hello Bob, the figures are attached.", "notes.txt", "Bring zucchini.") +
                Mail("Lunch", "See you at noon.", null, null), Encoding.ASCII);

            // The service domain runs from the bin folder with the indexer exe's config, so
            // settings it reads from configuration come from that file rather than the test
            // host's.
            AppDomainSetup objSetup = new AppDomainSetup { ApplicationBase = m_strBin, ConfigurationFile = Path.Combine(m_strBin, "PrinoVexBatchIndexerEmail.exe.config") };
            // ServiceRunner derives from MarshalByRefObject, so the call returns a proxy and Start
            // runs inside the service domain while this constructor waits for it.
            m_objServiceDomain = AppDomain.CreateDomain("BatchScanService", null, objSetup);
            ((ServiceRunner)m_objServiceDomain.CreateInstanceAndUnwrap(typeof(ServiceRunner).Assembly.FullName, typeof(ServiceRunner).FullName)).Start();
            // The batch file is written only after Start has returned, so the watcher is already
            // running when the file appears.
            string strBatch = Path.Combine(m_strHotFolder, "BRASATRO_Batch.xml");
            // One Pending entry for the mbox, naming the MBOX reader and this case's name and ID.
            File.WriteAllText(strBatch, "<BRASATRO Contoso=\"http://www.contoso.example/\"><CaseFiles><File_Details FileName=\"" + strMbox +
                "\" ScanType=\"Advance\" Status=\"Pending\" CaseName=\"" + m_strCaseName + "\" CaseId=\"" + MessageClass.i_CurrentCaseID +
                "\" ReaderName=\"MBOX\" ReaderType=\"GeneralReaders\" /></CaseFiles></BRASATRO>");
            // The batch file goes when the scan starts; the file is searchable once its scan is Completed.
            DataRow objRow = null;
            // Up to 600 polls at 100 ms (about 60 s). objRow stays null until the file is
            // registered, and the loop ends once its ScanStatus reads Completed; if the file never
            // appears, the Assert below throws NullReferenceException.
            for (int i = 0; i < 600 && (objRow == null || Convert.ToString(objRow["ScanStatus"]) != "Completed"); i++)
            {
                Thread.Sleep(100);
                objRow = m_objLogic.getAllSourceFilesForCurrentCase(MessageClass.i_CurrentCaseID).Tables[0].Rows.Cast<DataRow>()
                    .FirstOrDefault(r => Convert.ToString(r["SrcFileName"]) == strMbox);
            }
            Assert.Equal("Completed", objRow["ScanStatus"]);

            // As AddSelectedFiles and CreatefirstNode_Deserialize leave it after the toolbar Search.
            string strMD5 = Convert.ToString(objRow["MD5Value"]);
            // The source row's MD5Value identifies the scanned file; its reader is deserialized
            // and the same value is put in OpenFilesInTreeView.
            Assert.True(m_objLogic.DeSerailizeReader(strMD5));
            m_objLogic.OpenFilesInTreeView = new System.Collections.Generic.List<string> { strMD5 };
            // The engine is loaded from the DLL named in MessageClass.str_SearchDllName, with the
            // EMLAndMBOX instance type and the case's destination path.
            m_objLogic.CreateSearchInstance(Path.Combine(m_strBin, MessageClass.str_SearchDllName), MessageClass.str_AppDestinationPath, MailXaminerCommonUtility.SearchInstanceType.EMLAndMBOX);
            // CreatePanel passes the same context string to CreateSearchUserControlObject.
            MessageClass.m_strCurrentContext = "exNavigationPanel_Search";
        }

        /// <summary>
        /// Builds one mbox entry with the same layout as ScannedCase.Message: separator line,
        /// headers with a fresh Message-ID, and either a plain body or a multipart body with a
        /// base64 text attachment. Each entry ends with a blank line so entries can be
        /// concatenated.
        /// </summary>
        private static string Mail(string p_strSubject, string p_strBody, string p_strAttachName, string p_strAttachText)
        {
            string strText = "From alice@example.com Tue Mar  3 10:00:00 2020\nFrom: Alice <alice@example.com>\nTo: bob@example.com\nSubject: " + p_strSubject +
                "\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + Guid.NewGuid().ToString("N") + "@example.com>\nMIME-Version: 1.0\n";
            if (p_strAttachName == null)
                return strText + "Content-Type: text/plain\n\n" + p_strBody + "\n\n";
            return strText + "Content-Type: multipart/mixed; boundary=\"XX\"\n\n--XX\nContent-Type: text/plain\n\n" + p_strBody +
                "\n--XX\nContent-Type: text/plain; name=\"" + p_strAttachName + "\"\nContent-Disposition: attachment; filename=\"" + p_strAttachName +
                "\"\nContent-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes(p_strAttachText)) + "\n--XX--\n\n";
        }

        /// <summary>
        /// The window's search panel: made and wired by the window's own CreateSearchUserControlObject. The window
        /// itself is not started (its constructor starts the whole program); it only holds the BusinessLogic.
        /// </summary>
        internal SearchUserControl CreatePanel()
        {
            // GetUninitializedObject gives an OutlookView whose constructor never ran, so all its
            // fields start at their defaults. Only InitialiseSYSLocalLibrary is called, and the
            // business logic and an empty reader ID list are set by reflection.
            OutlookView objView = (OutlookView)FormatterServices.GetUninitializedObject(typeof(OutlookView));
            // Keeps the garbage collector from finalizing this form, whose constructor never ran.
            GC.SuppressFinalize(objView);
            objView.InitialiseSYSLocalLibrary();
            typeof(OutlookView).GetField("m_objBusinessLogic", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(objView, m_objLogic);
            typeof(OutlookView).GetField("m_ReaderIDs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(objView, new System.Collections.Generic.List<string>());
            // The private factory is called with null, true, the Search panel context and default
            // display options, and its result is cast to SearchUserControl.
            return (SearchUserControl)typeof(OutlookView).GetMethod("CreateSearchUserControlObject", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(objView, new object[] { null, true, "exNavigationPanel_Search", new SearchUserControlDisplayOptions() });
        }

        public void Dispose()
        {
            // The service domain is unloaded first, so the service is gone before its case row and
            // folders are deleted.
            AppDomain.Unload(m_objServiceDomain);
            new ExaminerManager().DeleteRecords("", "", TableType.CaseTable, new[] { new Filter("CaseName", Operator.Equals, m_strCaseName) });
            // Each folder is deleted on its own, so an IOException on one still lets the other be
            // removed.
            foreach (string strDir in new[] { m_strDir, m_strHotFolder })
                try { Directory.Delete(strDir, true); } catch (IOException) { }
        }
    }
}

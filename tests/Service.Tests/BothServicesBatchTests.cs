using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Threading;
using System.Xml;
using MailExaminer.Classes;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using Xunit;

namespace Service.Tests
{
    /// <summary>Runs the NSF scan service (BridaRix) in its own application domain, as ServiceRunner runs the batch service.</summary>
    public class NsfServiceRunner : MarshalByRefObject
    {
        public void Start()
        {
            ServiceBase objService = new BridaRix.MailXaminerNSFScanService();
            typeof(ServiceBase).GetMethod("OnStart", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(objService, new object[] { new string[0] });
            FieldInfo objWatcherField = objService.GetType().GetField("fileSystemWatcherEmail", BindingFlags.NonPublic | BindingFlags.Instance);
            for (int i = 0; i < 100 && string.IsNullOrEmpty(((FileSystemWatcher)objWatcherField.GetValue(objService)).Path); i++)
                Thread.Sleep(100);
            Thread.Sleep(500);
        }
    }

    public partial class BatchScanServiceTests
    {
        private AppDomain m_objNsfServiceDomain;

        private void StartNsfService()
        {
            XmlDocument objConfig = new XmlDocument();
            objConfig.Load(Path.Combine(m_strBin, "PrinoVexNSFIndexerEmail.exe.config"));
            ((XmlElement)objConfig.SelectSingleNode("/configuration/appSettings/add[@key='MonitorFolder']")).SetAttribute("value", Path.Combine(m_strDir, "Hot_Folder"));
            objConfig.Save(Path.Combine(m_strDir, "nsfservice.config"));
            AppDomainSetup objSetup = new AppDomainSetup { ApplicationBase = m_strBin, ConfigurationFile = Path.Combine(m_strDir, "nsfservice.config") };
            m_objNsfServiceDomain = AppDomain.CreateDomain("NsfScanService", null, objSetup);
            ((NsfServiceRunner)m_objNsfServiceDomain.CreateInstanceAndUnwrap(typeof(NsfServiceRunner).Assembly.FullName, typeof(NsfServiceRunner).FullName)).Start();
        }

        /// <summary>The files of this test that a service's log says it started scanning.</summary>
        private string[] StartedScans(string p_strLog)
        {
            using (StreamReader objReader = new StreamReader(new FileStream(Path.Combine(Path.Combine(m_strBin, "Logs"), p_strLog), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return objReader.ReadToEnd().Split('\n').Where(l => l.Contains("Started scanning file =." + m_strDir))
                    .Select(l => l.Substring(l.IndexOf("=.") + 2).Split(':')[0]).ToArray();
        }

        private static string NotesMail(string p_strNoteId, string p_strSubject)
        {
            return "<document form='Memo'><noteinfo noteid='" + p_strNoteId + "'/><item name='$FolderRefs'><text>F1</text></item><item name='Subject'><text>" + p_strSubject +
                   "</text></item><item name='INetFrom'><text>alice@example.com</text></item><item name='PostedDate'><datetime>20200303T100000,00+00</datetime></item>" +
                   "<item name='Body'><richtext><par>Hello.</par></richtext></item></document>";
        }

        /// <summary>
        /// One batch from Add File with an MBOX and an NSF file, both services running (as README starts them):
        /// the batch service scans the MBOX, the NSF service the NSF, each once, and both rows end Completed with their mail counts.
        /// </summary>
        [Fact]
        public void EachServiceScansOnlyItsOwnEntriesOfOneBatch()
        {
            string strMbox = Path.Combine(m_strDir, "box.mbox");
            File.WriteAllText(strMbox, Mail("alice@example.com", "Budget", "Figures attached.") + Mail("carol@example.com", "Lunch", "At noon?"), Encoding.ASCII);
            string strNsf = Path.Combine(m_strDir, "mail.nsf");
            File.WriteAllText(strNsf, "<?xml version='1.0' encoding='utf-8'?><database xmlns='http://www.lotus.com/dxl'><folder name='($Inbox)'><noteinfo noteid='1f2' unid='F1'/></folder>" +
                NotesMail("8f6", "Budget") + NotesMail("8fa", "Lunch") + NotesMail("8fe", "Report") + "</database>", Encoding.UTF8);
            Assert.True(m_objManager.InitialiseCase(Path.Combine(m_strDir, "case")));
            MessageClass.i_CurrentCaseID = m_strCaseId;
            MessageClass.str_CurrentCaseName = "Batch";
            AllFilePresenter objPresenter = new AllFilePresenter(new BusinessLogic());
            Dictionary<string, MessageClass.XMLFileValues> dictFiles = new Dictionary<string, MessageClass.XMLFileValues>();
            objPresenter.AddXmlFieldValues(ref dictFiles, strMbox, "MBOX", "Pending", MessageClass.ScanType.Advance.ToString());
            objPresenter.AddXmlFieldValues(ref dictFiles, strNsf, "NSF", "Pending", MessageClass.ScanType.Advance.ToString());
            Assert.True(objPresenter.CreateXML(MessageClass.str_HotFolderPath, dictFiles));
            string strWritten = Path.Combine(MessageClass.str_HotFolderPath.Replace('\\', '/'), MessageClass.XMLElementNames.XMLFileName + ".xml");
            StartService();
            StartNsfService();

            File.Move(strWritten, Path.Combine(m_strHotFolder, Path.GetFileName(strWritten)));
            Directory.Delete(Path.GetDirectoryName(strWritten));
            Func<DataRow[]> fnRows = () => m_objManager.getAllSourceFilesForCurrentCase(m_strCaseId).Tables[0].Rows.Cast<DataRow>().ToArray();
            for (int i = 0; i < 900 && !(fnRows().Length == 2 && fnRows().All(r => Convert.ToString(r["ScanStatus"]) == "Completed" || Convert.ToString(r["ScanStatus"]) == "Failed")); i++)
                Thread.Sleep(100);
            // Time for a service that takes the other's entries too to get to them.
            Thread.Sleep(5000);
            AppDomain.Unload(m_objNsfServiceDomain);

            DataRow[] arrRows = fnRows();
            Assert.Equal(new[] { "Completed", "Completed" }, arrRows.Select(r => Convert.ToString(r["ScanStatus"])));
            Assert.Equal("2", Convert.ToString(arrRows.Single(r => Convert.ToString(r["SrcFileName"]) == strMbox)["MailCount"]));
            Assert.Equal("3", Convert.ToString(arrRows.Single(r => Convert.ToString(r["SrcFileName"]) == strNsf)["MailCount"]));
            Assert.Equal(new[] { strMbox }, StartedScans("PrinoVexBatchIndexerEmail.log"));
            Assert.Equal(new[] { strNsf }, StartedScans("PrinoVexNSFIndexerEmail.log"));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Readers.Pst.Tests;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Manager.Tests
{
    public class PluginLoaderTests
    {
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        [Fact]
        public void ReaderNamedInReaderXmlIsLoadedThroughItsFactory()
        {
            string strDir = Path.GetDirectoryName(typeof(ExaminerManager).Assembly.Location);
            string strXml = strDir + "\\XML\\Reader.xml";
            string strSource = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mbox");
            File.WriteAllText(strSource, "From alice@x.org Fri Jan  2 03:04:05 2026\nFrom: alice@x.org\nSubject: Hi\n\nHello\n");
            try
            {
                ExaminerManager objManager = new ExaminerManager(true);
                string strCategory, strClassName;
                bool bStatus;
                string strDll = objManager.GetDllNameAndCategoryAndClassNameFromXmlFile("MBOX", strXml, out strCategory, out strClassName, out bStatus);
                Assert.True(bStatus);

                CreateParam objParam = new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = Path.GetTempPath() };
                object objReader = objManager.CreateInstance(strSource, strDir + "\\" + strDll, strXml, strClassName, "MD5", "Case", new object[] { objParam, KEY });

                Assert.IsAssignableFrom<IReader2>(objReader);
                Assert.Equal(strSource, objManager.GetSourceFilePathFromReaderGUID(((IReader2)objReader).GetReaderGuid().ToString()));
            }
            finally
            {
                File.Delete(strSource);
            }
        }

        /// <summary>
        /// A scan through the manager, as the scan services run it, hands each attachment the reader reports to the
        /// manager's attachment listener.
        /// </summary>
        [Fact]
        public void ScannedAttachmentReachesTheAttachmentListener()
        {
            string strDir = Path.GetDirectoryName(typeof(ExaminerManager).Assembly.Location);
            string strXml = strDir + "\\XML\\Reader.xml";
            PstTestWriter objWriter = new PstTestWriter(true);
            PstTestMail objMail = new PstTestMail { Subject = "Welcome", SenderName = "Alice", SenderAddress = "alice@example.com", To = "Bob", Body = "Notes attached.", Date = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc) };
            objMail.Attachments.Add(new KeyValuePair<string, byte[]>("notes.txt", Encoding.ASCII.GetBytes("attachment-bytes-123")));
            objWriter.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Inbox", new List<PstTestMail> { objMail }));
            string strSource = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pst");
            File.WriteAllBytes(strSource, objWriter.Build());
            try
            {
                ExaminerManager objManager = new ExaminerManager();
                List<string> lstAttachments = new List<string>();
                objManager.eGetAttachment += o => lstAttachments.Add(((TORTEZA.SysMessagingItems.Attachment)o).FileName);
                string strCategory, strClassName;
                bool bStatus;
                string strDll = objManager.GetDllNameAndCategoryAndClassNameFromXmlFile("Microsoft Outlook", strXml, out strCategory, out strClassName, out bStatus);
                CreateParam objParam = new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = Path.GetTempPath() };
                IReader2 objReader = (IReader2)objManager.CreateInstance(strSource, strDir + "\\" + strDll, strXml, strClassName, "MD5", "Case", new object[] { objParam, KEY });
                GetParams objGetParams = new GetParams { m_caseID = "Case", AttachFilter = new AttachFilterOptions { ExcludeAll = true } };

                Assert.True(objManager.Scan(strDir + "\\" + strDll, strSource, objReader.GetReaderGuid().ToString(),
                    new ScanParams(ScanType.QUICKSCAN, 1, Mode.FullStop, new CheckItemType { bCkhMail = true }, objGetParams)));

                Assert.Equal(new[] { "notes.txt" }, lstAttachments);
            }
            finally
            {
                File.Delete(strSource);
            }
        }
    }
}

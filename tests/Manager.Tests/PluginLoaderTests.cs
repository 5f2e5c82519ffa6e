/*
 * Tests the manager's reader plumbing. It finds a reader's DLL and class in XML\Reader.xml by
 * source type, creates the reader through CreateInstance and maps the reader's GUID back to its
 * source path. It scans a generated PST so that attachments reach the eGetAttachment listener. It
 * also checks that reader lookups keep working while the ReaderManager's mapping table changes
 * under other threads. Source files are written to the temp folder and deleted in finally blocks.
 */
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
        /// <summary>
        /// Passed as the second element of the argument array CreateInstance receives, after the
        /// CreateParam.
        /// </summary>
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        [Fact]
        public void ReaderNamedInReaderXmlIsLoadedThroughItsFactory()
        {
            string strDir = Path.GetDirectoryName(typeof(ExaminerManager).Assembly.Location);
            string strXml = strDir + "\\XML\\Reader.xml";
            string strSource = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mbox");
            // A minimal one-message mbox: the From separator line, two headers, a blank line and
            // the body.
            File.WriteAllText(strSource, "From alice@x.org Fri Jan  2 03:04:05 2026\nFrom: alice@x.org\nSubject: Hi\n\nHello\n");
            try
            {
                ExaminerManager objManager = new ExaminerManager(true);
                string strCategory, strClassName;
                bool bStatus;
                // The source type name selects the entry; the DLL name is returned, and the
                // category, class name and status come back as out values.
                string strDll = objManager.GetDllNameAndCategoryAndClassNameFromXmlFile("MBOX", strXml, out strCategory, out strClassName, out bStatus);
                Assert.True(bStatus);

                CreateParam objParam = new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = Path.GetTempPath() };
                object objReader = objManager.CreateInstance(strSource, strDir + "\\" + strDll, strXml, strClassName, "MD5", "Case", new object[] { objParam, KEY });

                Assert.IsAssignableFrom<IReader2>(objReader);
                // The GUID the reader reports must lead the manager back to the source path given
                // at creation.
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
            // PstTestWriter builds a one-folder PST in memory whose single mail carries a 20-byte
            // text attachment.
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
                // Each attachment the scan reports is cast to Attachment and its file name
                // recorded.
                objManager.eGetAttachment += o => lstAttachments.Add(((TORTEZA.SysMessagingItems.Attachment)o).FileName);
                string strCategory, strClassName;
                bool bStatus;
                string strDll = objManager.GetDllNameAndCategoryAndClassNameFromXmlFile("Microsoft Outlook", strXml, out strCategory, out strClassName, out bStatus);
                CreateParam objParam = new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = Path.GetTempPath() };
                IReader2 objReader = (IReader2)objManager.CreateInstance(strSource, strDir + "\\" + strDll, strXml, strClassName, "MD5", "Case", new object[] { objParam, KEY });
                // ExcludeAll is set on the attachment filter, yet the assertion below still
                // expects notes.txt to reach the listener.
                GetParams objGetParams = new GetParams { m_caseID = "Case", AttachFilter = new AttachFilterOptions { ExcludeAll = true } };

                // A quick scan in FullStop mode with mail items checked; the reader is named by
                // its GUID string.
                Assert.True(objManager.Scan(strDir + "\\" + strDll, strSource, objReader.GetReaderGuid().ToString(),
                    new ScanParams(ScanType.QUICKSCAN, 1, Mode.FullStop, new CheckItemType { bCkhMail = true }, objGetParams)));

                Assert.Equal(new[] { "notes.txt" }, lstAttachments);
            }
            finally
            {
                File.Delete(strSource);
            }
        }

        /// <summary>
        /// A reader stays found by the threads that look readers up, as reader threads do during a scan, while other
        /// readers are registered and removed.
        /// </summary>
        [Fact]
        public void ReaderIsFoundWhileOtherReadersAreAddedAndRemoved()
        {
            MailExaminerManager.Classes.ReaderManager objReaders = new MailExaminerManager.Classes.ReaderManager();
            // The lookup filter is the READER_MD5 column name followed by ='kept'.
            string strMd5 = MailExaminerManager.Classes.MessageClass.ReaderMappingDTCols.READER_MD5;
            Assert.True(objReaders.DeserializeReader("C:\\case\\kept.pst", Guid.NewGuid().ToString(), "Case", "kept"));
            bool blDone = false;
            int iMissed = 0;
            List<System.Threading.Thread> lstLookups = new List<System.Threading.Thread>();
            for (int t = 0; t < 4; t++)
            {
                System.Threading.Thread objLookup = new System.Threading.Thread(() =>
                {
                    // Volatile reads let each lookup thread see the stop flag set at the end;
                    // every null result is counted with Interlocked so no increment is lost.
                    while (!System.Threading.Volatile.Read(ref blDone))
                    {
                        if (objReaders.GetReaderMapping(strMd5 + "='kept'", true) == null)
                        {
                            System.Threading.Interlocked.Increment(ref iMissed);
                        }
                    }
                });
                objLookup.Start();
                lstLookups.Add(objLookup);
            }
            try
            {
                // 3000 readers are added, and from the eleventh on the one added ten steps earlier
                // is removed, so the table keeps changing while the kept entry stays.
                for (int i = 0; i < 3000; i++)
                {
                    objReaders.DeserializeReader("C:\\case\\file" + i + ".pst", Guid.NewGuid().ToString(), "Case", "md5-" + i);
                    if (i >= 10)
                    {
                        objReaders.RemoveEntryFromReaderMappingDataTable("C:\\case\\file" + (i - 10) + ".pst");
                    }
                }
            }
            finally
            {
                System.Threading.Volatile.Write(ref blDone, true);
                // Every lookup thread is joined before the asserts, so iMissed holds all misses.
                lstLookups.ForEach(objLookup => objLookup.Join());
            }
            Assert.Equal(0, iMissed);
            Assert.NotNull(objReaders.GetReaderMapping(strMd5 + "='kept'", true));
        }
    }
}

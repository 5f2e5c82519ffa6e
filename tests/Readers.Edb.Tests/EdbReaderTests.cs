using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using W = Readers.Edb.Tests.EdbTestWriter;

namespace Readers.Edb.Tests
{
    /// <summary>Builds small databases and records what a reader raises.</summary>
    internal class EdbFixture : IDisposable
    {
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        internal const string MAILBOX_NUMBER = "0100000000000007";

        internal readonly string m_strDir;
        internal readonly string m_strDest;
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();

        internal EdbFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "edbtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        /// <summary>
        /// One mailbox and its folder table "Folders-1-7" (a top folder under the mailbox, a
        /// sub-folder under it). The catalog is a branch root on page 4 over the leaf pages 5 and
        /// 8; the Mailbox table's root is page 6, the folder table's page 7.
        /// </summary>
        internal static W Database(int p_iRevision, string p_strMailboxName, string p_strTop, string p_strSub)
        {
            W objWriter = new W(p_iRevision);
            objWriter.Page(4, W.ROOT | W.BRANCH, new[] { W.Branch(new byte[0], 5), W.Branch(new byte[] { 4 }, 8) });
            objWriter.Page(5, W.LEAF, new[]
            {
                W.CatalogRow(1, 10, 1, 10, 6, 0, "Mailbox"),
                W.CatalogRow(2, 10, 2, 1, W.COL_BINARY, 8, "MailboxNumber"),
                W.CatalogRow(3, 10, 2, 128, W.COL_TEXT, 0, "DisplayName"),
            }, 0, 8);
            objWriter.Page(8, W.LEAF, new[]
            {
                W.CatalogRow(4, 11, 1, 11, 7, 0, "Folders-1-7"),
                W.CatalogRow(5, 11, 2, 1, W.COL_BINARY, 8, "FolderId"),
                W.CatalogRow(6, 11, 2, 2, W.COL_BINARY, 8, "ParentFolderId"),
                W.CatalogRow(7, 11, 2, 3, W.COL_BINARY, 8, "Q6764"),
                W.CatalogRow(8, 11, 2, 128, W.COL_TEXT, 0, "DisplayName"),
            }, 5, 0);
            objWriter.Page(6, W.ROOT | W.LEAF, new[]
            {
                W.Leaf(new byte[] { 1 }, W.Data(1, Hex(MAILBOX_NUMBER), new[] { Encoding.Unicode.GetBytes(p_strMailboxName) })),
            });
            objWriter.Page(7, W.ROOT | W.LEAF, new[]
            {
                FolderRow(1, TOP_FOLDER, MAILBOX_NUMBER, p_strTop),
                FolderRow(2, SUB_FOLDER, TOP_FOLDER, p_strSub),
            });
            return objWriter;
        }

        internal const string TOP_FOLDER = "0100000000000011", SUB_FOLDER = "0100000000000012";

        private static byte[] FolderRow(byte p_bKey, string p_strId, string p_strParent, string p_strName)
        {
            return W.Leaf(new[] { p_bKey }, W.Data(3, W.Concat(Hex(p_strId), Hex(p_strParent), Hex(MAILBOX_NUMBER)),
                new[] { Encoding.Unicode.GetBytes(p_strName) }));
        }

        internal static byte[] Hex(string p_strHex)
        {
            byte[] arr = new byte[p_strHex.Length / 2];
            for (int i = 0; i < arr.Length; i++)
                arr[i] = Convert.ToByte(p_strHex.Substring(2 * i, 2), 16);
            return arr;
        }

        internal string Write(string p_strName, byte[] p_arrBytes)
        {
            string strPath = Path.Combine(m_strDir, p_strName);
            File.WriteAllBytes(strPath, p_arrBytes);
            return strPath;
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml,
        /// created through the manager's CreateInstance with the create parameters and the access key.
        /// </summary>
        internal IReader2 CreateThroughManager(string p_strSource)
        {
            string strBin = Path.GetDirectoryName(typeof(EdbFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='EDB']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return (IReader2)objReader;
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            return p_objReader;
        }

        internal static ScanParams Quick()
        {
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            return objParams;
        }

        public void Dispose()
        {
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class EdbReaderTests
    {
        [Fact]
        public void Scan_through_the_manager_raises_mailbox_and_folders_then_serves_and_resumes()
        {
            using (EdbFixture f = new EdbFixture())
            {
                string strSource = f.Write("Mailbox Database.edb", EdbFixture.Database(17, "Alice Smith", "Top of Information Store", "Grüße").Bytes());
                IReader2 objReader = f.Listen(f.CreateThroughManager(strSource));
                Assert.Equal("2010", objReader.GetReaderSubType());

                Assert.True(objReader.Scan(EdbFixture.Quick()));
                Mailbox objMailbox = Assert.Single(f.Mailboxes);
                Assert.Equal("Alice Smith", objMailbox.m_strMailboxName);
                Assert.Equal(EdbFixture.MAILBOX_NUMBER, objMailbox.m_objMailboxID.m_strMailboxID);
                Assert.Equal(new[] { "Top of Information Store", "Grüße" }, f.Folders.Select(x => x.m_strFolderName));
                Assert.Equal(@"\\Alice Smith\Top of Information Store\Grüße", f.Folders[1].m_folderPath);
                Assert.Equal(EdbFixture.TOP_FOLDER, f.Folders[1].m_parentFolderID);

                // The saved state names its reader type; the factory resumes that reader from it.
                string strState = Path.Combine(f.m_strDir, "state.dat");
                Assert.True(objReader.Serialize(strState));
                CreateParam objResume = new CreateParam();
                objResume.m_strDeSerialiseFilePath = strState;
                objResume.m_strSourcePath = strSource;
                objResume.m_strDestinationPath = f.m_strDest;
                EdbFixture g = new EdbFixture();
                IReader2 objResumed = g.Listen(new EdbEngine.EDBFactory().CreateInstance(objResume, EdbFixture.KEY));
                Assert.Equal("2010", objResumed.GetReaderSubType());
                Assert.Equal(1u, objResumed.GetAllMailBoxes());
                Assert.Equal("Alice Smith", Assert.Single(g.Mailboxes).m_strMailboxName);
                objResumed.GetAllFolders(g.Mailboxes[0].m_objMailboxID);
                Assert.Equal(new[] { "Top of Information Store", "Grüße" }, g.Folders.Select(x => x.m_strFolderName));
                g.Dispose();
            }
        }
    }
}

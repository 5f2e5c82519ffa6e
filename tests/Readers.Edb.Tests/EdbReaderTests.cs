/*
 * Tests an Exchange database reader against small databases built page by page in memory, each
 * written to a temporary folder owned by one fixture. EdbFixture lays out a catalog, a mailbox
 * table, a folder table and two message tables through the test writer, writes the bytes to disk,
 * and creates the reader either through the manager and Reader.xml or directly through the
 * factory. After Listen, every mailbox, folder, mail and attachment the reader raises is added to
 * the fixture's lists. Each test scans first, then checks those lists or asks the reader for
 * folder items, mails and attachments on demand. Disposing the fixture deletes its temporary
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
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
        /// <summary>
        /// Access key passed with every reader creation here, both through the manager and through
        /// the factory.
        /// </summary>
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// Hex turns these 16 digits into 8 bytes. Those bytes fill the MailboxNumber fixed column,
        /// the top folder's parent id and each folder's Q6764 value, so all folders tie back to
        /// this mailbox.
        /// </summary>
        internal const string MAILBOX_NUMBER = "0100000000000007";

        /// <summary>
        /// Folder unique to this fixture, named from a fresh Guid in N form. It holds the written
        /// databases and state files, and Dispose deletes it with everything inside.
        /// </summary>
        internal readonly string m_strDir;
        /// <summary>
        /// Destination handed to each reader; the constructor creates it, so it exists before any
        /// scan.
        /// </summary>
        internal readonly string m_strDest;
        /// <summary>
        /// Raised items are added in raise order, so tests can compare folder names as ordered
        /// sequences.
        /// </summary>
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<Attachment> Attachments = new List<Attachment>();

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
        internal static W Database(int p_iRevision, string p_strMailboxName, string p_strTop, string p_strSub, byte p_bContactPhoto = 0)
        {
            // The revision sets the header version the factory reads. The tests below show 12
            // giving sub type 2007, and 13 or 17 giving 2010.
            W objWriter = new W(p_iRevision);
            // The catalog's root splits it over two leaves. The empty separator key sends the
            // lowest keys to page 5, and key 4 onward goes to page 8, so catalog rows 1 to 3 sit
            // on page 5 and rows 4 to 26 on page 8.
            objWriter.Page(4, W.ROOT | W.BRANCH, new[] { W.Branch(new byte[0], 5), W.Branch(new byte[] { 4 }, 8) });
            // Type 1 rows name a table with its object id and root page (Mailbox: object 10, root
            // page 6). Type 2 rows name that table's columns with id, type and fixed size; ids
            // below 128 are fixed columns and 128 to 255 variable ones. The last two arguments tie
            // the catalog leaves together: page 5 names 8, page 8 names 5, and 0 stands at the
            // open ends.
            objWriter.Page(5, W.LEAF, new[]
            {
                W.CatalogRow(1, 10, 1, 10, 6, 0, "Mailbox"),
                W.CatalogRow(2, 10, 2, 1, W.COL_BINARY, 8, "MailboxNumber"),
                W.CatalogRow(3, 10, 2, 128, W.COL_TEXT, 0, "DisplayName"),
            }, 0, 8);
            // Folders-1-7 is object 11 with root page 7, MsgHeader-1-7 is object 12 with root page
            // 10, and Body-1-7 is object 13 with root page 11. Body's fixed columns 1 to 7 and
            // variable columns 128 to 133 are listed in the order page 11 lays out their values.
            objWriter.Page(8, W.LEAF, new[]
            {
                W.CatalogRow(4, 11, 1, 11, 7, 0, "Folders-1-7"),
                W.CatalogRow(5, 11, 2, 1, W.COL_BINARY, 8, "FolderId"),
                W.CatalogRow(6, 11, 2, 2, W.COL_BINARY, 8, "ParentFolderId"),
                W.CatalogRow(7, 11, 2, 3, W.COL_BINARY, 8, "Q6764"),
                W.CatalogRow(8, 11, 2, 128, W.COL_TEXT, 0, "DisplayName"),
                W.CatalogRow(9, 12, 1, 12, 10, 0, "MsgHeader-1-7"),
                W.CatalogRow(10, 12, 2, 1, W.COL_BINARY, 8, "Q6748"),
                W.CatalogRow(11, 12, 2, 2, W.COL_BINARY, 8, "N67b0"),
                W.CatalogRow(12, 12, 2, 128, W.COL_TEXT, 0, "S1a"),
                W.CatalogRow(13, 13, 1, 13, 11, 0, "Body-1-7"),
                W.CatalogRow(14, 13, 2, 1, W.COL_BINARY, 8, "N67b0"),
                W.CatalogRow(15, 13, 2, 2, W.COL_LONG, 4, "L3fde"),
                W.CatalogRow(16, 13, 2, 3, W.COL_LONGLONG, 8, "T836e"),
                W.CatalogRow(17, 13, 2, 128, W.COL_TEXT, 0, "S70"),
                W.CatalogRow(18, 13, 2, 129, W.COL_BINARY, 0, "N827b"),
                W.CatalogRow(19, 13, 2, 130, W.COL_BINARY, 0, "N67b6"),
                W.CatalogRow(20, 13, 2, 4, W.COL_LONG, 4, "L3705"),
                W.CatalogRow(21, 13, 2, 5, W.COL_BINARY, 8, "Q674a"),
                W.CatalogRow(22, 13, 2, 131, W.COL_BINARY, 0, "N67b3"),
                W.CatalogRow(23, 13, 2, 132, W.COL_TEXT, 0, "S3001"),
                W.CatalogRow(24, 13, 2, 133, W.COL_BINARY, 0, "N3701"),
                W.CatalogRow(25, 13, 2, 6, W.COL_DOUBLE, 8, "D8121"),
                W.CatalogRow(26, 13, 2, 7, W.COL_BIT, 1, "B7fff"),
            }, 5, 0);
            // One record with a single fixed column, the 8-byte mailbox number, and one variable
            // column, the UTF-16 display name. The object id 10 matches the Mailbox table's
            // catalog entry.
            objWriter.Page(6, W.ROOT | W.LEAF, new[]
            {
                W.Leaf(new byte[] { 1 }, W.Data(1, Hex(MAILBOX_NUMBER), new[] { Encoding.Unicode.GetBytes(p_strMailboxName) })),
            }, p_iObjId: 10);
            // The top folder's row comes first, parented by the mailbox number, then the
            // sub-folder under it. The first test expects folders to be raised in this row order.
            objWriter.Page(7, W.ROOT | W.LEAF, new[]
            {
                FolderRow(1, TOP_FOLDER, MAILBOX_NUMBER, p_strTop),
                FolderRow(2, SUB_FOLDER, TOP_FOLDER, p_strSub),
            }, p_iObjId: 11);
            // The sub-folder's one mail: its row in the folder's view table, and the message
            // record keyed 7F + message index.
            objWriter.Page(10, W.ROOT | W.LEAF, new[]
            {
                W.Leaf(new byte[] { 1 }, W.Data(2, W.Concat(Hex(SUB_FOLDER), Hex(MAIL_INDEX)), new[] { Encoding.Unicode.GetBytes("IPM.Note") })),
            }, p_iObjId: 12);
            // Sender value: 4 zero bytes, then a length byte counting the name plus its
            // terminating zero (9 + 1 = 10), the ASCII name and that zero, then a length byte of
            // 15 and the ASCII address with no terminator.
            byte[] arrFrom = W.Concat(new byte[4], new byte[] { (byte)(SENDER_NAME.Length + 1) }, Encoding.ASCII.GetBytes(SENDER_NAME), new byte[1],
                new byte[] { (byte)SENDER.Length }, Encoding.ASCII.GetBytes(SENDER));
            // The mail fills fixed columns 1 to 3: an 8-byte index, a 4-byte long and the sent
            // time as a FILETIME. Its variable columns are subject, body, sender, and the
            // attachment id plus 4 zero bytes, which is the key of the second record. The
            // attachment fills all seven fixed columns (8+4+8+4+8+8+1 = 41 bytes) and leaves
            // columns 128 to 131 empty, so its name and data land in columns 132 and 133.
            objWriter.Page(11, W.ROOT | W.LEAF, new[]
            {
                W.Leaf(W.Concat(new byte[] { 0x7F }, Hex(MAIL_INDEX)), W.Data(3,
                    W.Concat(Hex(MAIL_INDEX), BitConverter.GetBytes(65001), BitConverter.GetBytes(SENT.ToFileTime())),
                    new[] { Encoding.Unicode.GetBytes(SUBJECT), Encoding.ASCII.GetBytes(BODY), arrFrom, W.Concat(Hex(ATTACH_ID), new byte[4]) })),
                // The attachment: a record of the same table with attach method 1 (L3705), keyed by its
                // id; its contact-photo flag (B7fff) is a fixed bit column.
                W.Leaf(W.Concat(new byte[] { 0x7F }, Hex(ATTACH_ID)), W.Data(7,
                    W.Concat(new byte[8], BitConverter.GetBytes(65001), new byte[8], BitConverter.GetBytes(1), Hex(ATTACH_ID), new byte[8], new[] { p_bContactPhoto }),
                    new[] { new byte[0], new byte[0], new byte[0], new byte[0], Encoding.Unicode.GetBytes(ATTACH_NAME), ATTACH_DATA })),
            }, p_iObjId: 13);
            // Callers may still replace pages before calling Bytes, as later tests do with pages
            // 7, 10 and 11.
            return objWriter;
        }

        internal const string TOP_FOLDER = "0100000000000011", SUB_FOLDER = "0100000000000012";
        /// <summary>
        /// The subject holds non-ASCII letters, which come back intact only if the UTF-16 column is
        /// decoded as UTF-16.
        /// </summary>
        internal const string MAIL_INDEX = "0100000000000101", SUBJECT = "Quartalszahlen für März", BODY = "Hello Alice, figures attached.";
        internal const string SENDER_NAME = "Bob Jones", SENDER = "bob@example.com";
        internal const string ATTACH_ID = "0100000000000201", ATTACH_NAME = "data.bin";
        /// <summary>
        /// The data includes 0 and 0xFF, so any text conversion of the attachment bytes would
        /// change them.
        /// </summary>
        internal static readonly byte[] ATTACH_DATA = { 0, 1, 2, 3, 4, 0xFF };
        /// <summary>
        /// Fixed in UTC and stored as a FILETIME; AssertTheMail compares it after ToLocalTime, so
        /// the check holds in any local time zone.
        /// </summary>
        internal static readonly DateTime SENT = new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Builds one folder-table record keyed by a single byte. Its fixed columns are folder id,
        /// parent id and mailbox number (3 × 8 = 24 bytes), and the UTF-16 name is its one variable
        /// column.
        /// </summary>
        internal static byte[] FolderRow(byte p_bKey, string p_strId, string p_strParent, string p_strName)
        {
            return W.Leaf(new[] { p_bKey }, W.Data(3, W.Concat(Hex(p_strId), Hex(p_strParent), Hex(MAILBOX_NUMBER)),
                new[] { Encoding.Unicode.GetBytes(p_strName) }));
        }

        /// <summary>
        /// Converts two digits at a time, most significant first, so "0100000000000007" gives 01 00
        /// 00 00 00 00 00 07. An odd trailing digit is dropped by the integer division, and a
        /// non-hex digit makes Convert.ToByte throw FormatException.
        /// </summary>
        internal static byte[] Hex(string p_strHex)
        {
            byte[] arr = new byte[p_strHex.Length / 2];
            for (int i = 0; i < arr.Length; i++)
                arr[i] = Convert.ToByte(p_strHex.Substring(2 * i, 2), 16);
            return arr;
        }

        /// <summary>
        /// Writes the bytes into the fixture's folder, replacing any file of that name, and returns
        /// the full path to use as the reader's source.
        /// </summary>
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
            // Reader.xml is looked up in an XML folder beside the test assembly, so that folder
            // must be copied to the test output.
            string strBin = Path.GetDirectoryName(typeof(EdbFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // If Reader.xml lacks this entry, objEntry is null and the GetAttribute calls below
            // throw NullReferenceException.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='Microsoft Exchange Server']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            // The Dll attribute is joined to the output folder; Path.Combine would return a rooted
            // attribute value unchanged.
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return (IReader2)objReader;
        }

        /// <summary>
        /// Returns the same reader, so creation and subscription chain in one expression. It must
        /// run before Scan, or raised items go unrecorded.
        /// </summary>
        internal IReader2 Listen(IReader2 p_objReader)
        {
            // Each handler locks the fixture, because List<T> does not support concurrent adds if
            // the reader raises from several threads.
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => { lock (this) Attachments.Add((Attachment)o); };
            return p_objReader;
        }

        /// <summary>
        /// Returns a new object on each call, so a test that changes the scan type or system-folder
        /// skipping affects only its own scan.
        /// </summary>
        internal static ScanParams Quick()
        {
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            return objParams;
        }

        public void Dispose()
        {
            // Only an IOException, such as a file still held open, is swallowed, so a failed
            // delete does not replace the test's result; other exception types still propagate.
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
                // The sub type comes from the header when the reader is created, before any scan.
                Assert.Equal("2010", objReader.GetReaderSubType());

                Assert.True(objReader.Scan(EdbFixture.Quick()));
                Mailbox objMailbox = Assert.Single(f.Mailboxes);
                Assert.Equal("Alice Smith", objMailbox.m_strMailboxName);
                Assert.Equal(EdbFixture.MAILBOX_NUMBER, objMailbox.m_objMailboxID.m_strMailboxID);
                // Folders arrive in table-row order, top folder first. The path is a leading
                // double backslash, the mailbox name, then each ancestor's name.
                Assert.Equal(new[] { "Top of Information Store", "Grüße" }, f.Folders.Select(x => x.m_strFolderName));
                Assert.Equal(@"\\Alice Smith\Top of Information Store\Grüße", f.Folders[1].m_folderPath);
                Assert.Equal(EdbFixture.TOP_FOLDER, f.Folders[1].m_parentFolderID);

                // Scan raises only mailboxes and folders; mails stay unread until a folder's items
                // are requested.
                Assert.Empty(f.Mails);

                // Items come on demand: none in the empty top folder; the sub-folder's mail with its
                // attachment, then each again by id.
                Assert.Equal(0u, objReader.GetFolderItems(f.Folders[0].m_objFolderID));
                // GetFolderItems returns how many items it raised. For the sub-folder that is its
                // one mail, with the attachment raised along with it.
                Assert.Equal(1u, objReader.GetFolderItems(f.Folders[1].m_objFolderID));
                AssertTheMail(Assert.Single(f.Mails));
                Attachment objAttachment = Assert.Single(f.Attachments);
                Assert.Equal(EdbFixture.ATTACH_DATA, objAttachment.AsArray);
                // GetMail and GetAttachment look items up again by the ids given to them when they
                // were first raised, and return the same content.
                AssertTheMail(objReader.GetMail(f.Mails[0].m_objMailID));
                Assert.Equal(EdbFixture.ATTACH_DATA, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

                // The saved state names its reader type; the factory resumes that reader from it.
                string strState = Path.Combine(f.m_strDir, "state.dat");
                // The resume below goes straight through the factory with the state file path set,
                // and is also given the source and destination paths.
                Assert.True(objReader.Serialize(strState));
                CreateParam objResume = new CreateParam();
                objResume.m_strDeSerialiseFilePath = strState;
                objResume.m_strSourcePath = strSource;
                objResume.m_strDestinationPath = f.m_strDest;
                // A second fixture collects the resumed reader's events separately from the first
                // fixture's lists.
                EdbFixture g = new EdbFixture();
                IReader2 objResumed = g.Listen(new EdbEngine.EDBFactory().CreateInstance(objResume, EdbFixture.KEY));
                Assert.Equal("2010", objResumed.GetReaderSubType());
                // After a resume, mailboxes and folders are requested through GetAllMailBoxes and
                // GetAllFolders rather than a new scan.
                Assert.Equal(1u, objResumed.GetAllMailBoxes());
                Assert.Equal("Alice Smith", Assert.Single(g.Mailboxes).m_strMailboxName);
                objResumed.GetAllFolders(g.Mailboxes[0].m_objMailboxID);
                Assert.Equal(new[] { "Top of Information Store", "Grüße" }, g.Folders.Select(x => x.m_strFolderName));
                objResumed.GetFolderItems(g.Folders[1].m_objFolderID);
                AssertTheMail(Assert.Single(g.Mails));
                g.Dispose();
            }
        }

        /// <summary>
        /// Sets a static flag once BinaryFormatter has deserialized an instance, so a test can tell
        /// whether any Probe was built from a stream.
        /// </summary>
        [Serializable]
        public class Probe
        {
            /// <summary>
            /// Static, so the flag outlives the factory call; only the test below reads it, and
            /// nothing resets it.
            /// </summary>
            public static bool Built;

            [OnDeserialized]
            private void Done(StreamingContext p_objContext)
            {
                Built = true;
            }
        }

        [Fact]
        public void A_state_file_holding_any_other_type_builds_nothing()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // The sub type and reader Guid first, as Serialize writes them, then an object of a type no
                // state file holds.
                string strState = Path.Combine(f.m_strDir, "state.dat");
                // Written like Serialize's layout: the sub type string, then a Guid, then the
                // state object, each as a separate BinaryFormatter graph in one stream.
                using (FileStream objStream = File.Create(strState))
                {
                    BinaryFormatter objFormatter = new BinaryFormatter();
                    objFormatter.Serialize(objStream, "2010");
                    objFormatter.Serialize(objStream, Guid.NewGuid());
                    objFormatter.Serialize(objStream, new Probe());
                }

                // The factory returns null, and Built staying false shows the Probe's
                // deserialization hook never ran.
                Assert.Null(new EdbEngine.EDBFactory().CreateInstance(new CreateParam { m_strDeSerialiseFilePath = strState, m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));
                Assert.False(Probe.Built);
            }
        }

        /// <summary>
        /// Checks every mail field the built database sets, so a mail raised by a scan, one fetched
        /// by id and one from a resumed reader all meet the same expectations.
        /// </summary>
        private static void AssertTheMail(Mail p_objMail)
        {
            Assert.Equal(EdbFixture.SUBJECT, p_objMail.Subject);
            Assert.Equal(EdbFixture.SENDER, p_objMail.SenderEmailAddress);
            Assert.Equal(EdbFixture.SENDER_NAME, p_objMail.SenderName);
            Assert.Equal(EdbFixture.BODY, p_objMail.Body);
            Assert.Equal(EdbFixture.SENT.ToLocalTime(), p_objMail.SentOn);
            // Exactly one attachment, checked by file name and by bytes.
            Attachment objAttachment = (Attachment)Assert.Single(p_objMail.Attachments);
            Assert.Equal(EdbFixture.ATTACH_NAME, objAttachment.FileName);
            Assert.Equal(EdbFixture.ATTACH_DATA, objAttachment.AsArray);
        }

        [Fact]
        public void Advance_scan_indexes_the_leaf_pages_and_raises_mailbox_folders_and_mail()
        {
            using (EdbFixture f = new EdbFixture())
            {
                string strSource = f.Write("adv.edb", EdbFixture.Database(17, "Alice Smith", "Top of Information Store", "Grüße").Bytes());
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(
                    new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));
                ScanParams objParams = EdbFixture.Quick();
                // An advance scan raises the mail during Scan itself, with no GetFolderItems call
                // before the check.
                objParams.m_objScanType = ScanType.Advance;

                Assert.True(objReader.Scan(objParams));
                Assert.Equal("Alice Smith", Assert.Single(f.Mailboxes).m_strMailboxName);
                Assert.Equal(new[] { "Top of Information Store", "Grüße" }, f.Folders.Select(x => x.m_strFolderName));
                AssertTheMail(Assert.Single(f.Mails));
            }
        }

        [Fact]
        public void Skipping_system_folders_keeps_a_sub_folder_read_before_its_parent_under_it()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // The sub-folder's row comes before that of its parent, a folder under the top folder.
                const string MID_FOLDER = "0100000000000013";
                W objWriter = EdbFixture.Database(17, "Alice Smith", "Top of Information Store", "Grüße");
                // Page 7 is replaced: the sub-folder's row (key 2) names the middle folder as
                // parent, but the middle folder only appears in row 3.
                objWriter.Page(7, W.ROOT | W.LEAF, new[]
                {
                    EdbFixture.FolderRow(1, EdbFixture.TOP_FOLDER, EdbFixture.MAILBOX_NUMBER, "Top of Information Store"),
                    EdbFixture.FolderRow(2, EdbFixture.SUB_FOLDER, MID_FOLDER, "Grüße"),
                    EdbFixture.FolderRow(3, MID_FOLDER, EdbFixture.TOP_FOLDER, "Inbox"),
                }, p_iObjId: 11);
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(
                    new CreateParam { m_strSourcePath = f.Write("skip.edb", objWriter.Bytes()), m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));
                ScanParams objParams = EdbFixture.Quick();
                objParams.m_bSkipSystemFolders = true;

                Assert.True(objReader.Scan(objParams));
                // With system folders skipped, the top folder is not raised and drops out of the
                // path. The middle folder is still raised before its child, although its row comes
                // later.
                Assert.Equal(new[] { "Inbox", "Grüße" }, f.Folders.Select(x => x.m_strFolderName));
                Assert.Equal(@"\\Alice Smith\Inbox\Grüße", f.Folders[1].m_folderPath);
            }
        }

        [Fact]
        public void A_fixed_double_column_is_read_as_its_value()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // The sub-folder holds a task instead of the mail; its percent complete (D8121) is a
                // fixed double column holding 0.5.
                W objWriter = EdbFixture.Database(17, "Alice Smith", "Top of Information Store", "Grüße");
                // The message class IPM.Task makes the item a task instead of a mail.
                objWriter.Page(10, W.ROOT | W.LEAF, new[]
                {
                    W.Leaf(new byte[] { 1 }, W.Data(2, W.Concat(EdbFixture.Hex(EdbFixture.SUB_FOLDER), EdbFixture.Hex(EdbFixture.MAIL_INDEX)), new[] { Encoding.Unicode.GetBytes("IPM.Task") })),
                }, p_iObjId: 12);
                // Six fixed columns of 8 + 4 + 8 + 4 + 8 + 8 = 40 bytes put D8121's 0.5 at byte
                // 32. The one variable value is the subject.
                objWriter.Page(11, W.ROOT | W.LEAF, new[]
                {
                    W.Leaf(W.Concat(new byte[] { 0x7F }, EdbFixture.Hex(EdbFixture.MAIL_INDEX)), W.Data(6,
                        W.Concat(EdbFixture.Hex(EdbFixture.MAIL_INDEX), BitConverter.GetBytes(65001), new byte[8], new byte[4], new byte[8], BitConverter.GetBytes(0.5)),
                        new[] { Encoding.Unicode.GetBytes("Plan the move") })),
                }, p_iObjId: 13);
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(
                    new CreateParam { m_strSourcePath = f.Write("task.edb", objWriter.Bytes()), m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));
                List<TaskItem> lstTasks = new List<TaskItem>();
                objReader.eventTaskFound += o => lstTasks.Add(o);

                Assert.True(objReader.Scan(EdbFixture.Quick()));
                Assert.Equal(1u, objReader.GetFolderItems(f.Folders[1].m_objFolderID));
                // The stored double 0.5 is reported as 50 percent.
                Assert.Equal(50, Assert.Single(lstTasks).PercentComplete);
            }
        }

        [Fact]
        public void An_attachment_whose_fixed_contact_photo_flag_holds_1_is_raised_as_a_contact_photo()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // The trailing 1 becomes the attachment record's last fixed byte, the B7fff flag.
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(new CreateParam
                {
                    m_strSourcePath = f.Write("photo.edb", EdbFixture.Database(17, "Alice Smith", "Top of Information Store", "Grüße", 1).Bytes()),
                    m_strDestinationPath = f.m_strDest
                }, EdbFixture.KEY));

                Assert.True(objReader.Scan(EdbFixture.Quick()));
                Assert.Equal(1u, objReader.GetFolderItems(f.Folders[1].m_objFolderID));
                Assert.True(Assert.Single(f.Attachments).AttachmentContactPhoto);
            }
        }

        [Fact]
        public void A_tagged_column_held_in_the_long_value_tree_is_read_back()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // The mailbox name is a tagged long-text column (flag 4: the value is a long-value
                // id); its bytes are the records keyed (id, offset) in the table's long-value tree,
                // a chunk at offset 0 and the next at the byte offset where the first one ends.
                W objWriter = new W(17);
                // A single-page catalog. DisplayName is column 256, a tagged column, and the type
                // 4 row names the table's long-value tree, rooted on page 9.
                objWriter.Page(4, W.ROOT | W.LEAF, new[]
                {
                    W.CatalogRow(1, 10, 1, 10, 6, 0, "Mailbox"),
                    W.CatalogRow(2, 10, 2, 1, W.COL_BINARY, 8, "MailboxNumber"),
                    W.CatalogRow(3, 10, 2, 256, W.COL_LONGTEXT, 0, "DisplayName"),
                    W.CatalogRow(4, 10, 4, 10, 9, 0, "LV"),
                });
                // No variable columns. Tagged column 256 holds flag 4 and the long-value id 0x1A
                // as four little-endian bytes.
                objWriter.Page(6, W.ROOT | W.LEAF, new[]
                {
                    W.Leaf(new byte[] { 1 }, W.Data(1, EdbFixture.Hex(EdbFixture.MAILBOX_NUMBER), new byte[0][],
                        new[] { new KeyValuePair<int, byte[]>(256, W.Tagged(4, BitConverter.GetBytes(0x1A))) })),
                });
                // Keys are the id as 4 big-endian bytes, then the byte offset. The first chunk is
                // 4 UTF-16 characters, 8 bytes long, so the second chunk starts at offset 8, and
                // the two join into the asserted name.
                objWriter.Page(9, W.ROOT | W.LEAF, new[]
                {
                    W.Leaf(new byte[] { 0, 0, 0, 0x1A, 0, 0, 0, 0 }, Encoding.Unicode.GetBytes("Zoë ")),
                    W.Leaf(new byte[] { 0, 0, 0, 0x1A, 0, 0, 0, 8 }, Encoding.Unicode.GetBytes("Müller")),
                });
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(
                    new CreateParam { m_strSourcePath = f.Write("priv1.edb", objWriter.Bytes()), m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));

                Assert.True(objReader.Scan(EdbFixture.Quick()));
                Assert.Equal("Zoë Müller", Assert.Single(f.Mailboxes).m_strMailboxName);
            }
        }

        [Fact]
        public void The_header_version_picks_the_reader_and_an_unknown_one_gives_none()
        {
            using (EdbFixture f = new EdbFixture())
            {
                // Each call writes a file holding only the header for one revision, then creates
                // the reader through the factory.
                Func<int, IReader2> create = iRevision => new EdbEngine.EDBFactory().CreateInstance(new CreateParam
                {
                    m_strSourcePath = f.Write("v" + iRevision + ".edb", new W(iRevision).Bytes()),
                    m_strDestinationPath = f.m_strDest
                }, EdbFixture.KEY);

                Assert.Equal("2007", create(12).GetReaderSubType());
                Assert.Equal("2010", create(13).GetReaderSubType());
                // An unknown revision gives null instead of a reader, with no exception.
                Assert.Null(create(99));
                // The overload without a file type reads the header the same way.
                Assert.Equal("2010", ((IReader2)new EdbEngine.EDBFactory().CreateInstance(f.Write("plain.edb", new W(13).Bytes()), f.m_strDest, EdbFixture.KEY)).GetReaderSubType());
            }
        }

        [Fact]
        public void Scan_fails_on_a_truncated_database_without_its_catalog_pages()
        {
            using (EdbFixture f = new EdbFixture())
            {
                byte[] arrFile = EdbFixture.Database(17, "Alice Smith", "Inbox", "Sub").Bytes();
                // Cuts the file to three pages' worth of bytes, leaving out the catalog pages. The
                // header survives, so the reader is still created and reports its sub type.
                Array.Resize(ref arrFile, 3 * W.PAGE);
                IReader2 objReader = f.Listen(new EdbEngine.EDBFactory().CreateInstance(
                    new CreateParam { m_strSourcePath = f.Write("truncated.edb", arrFile), m_strDestinationPath = f.m_strDest }, EdbFixture.KEY));

                Assert.Equal("2010", objReader.GetReaderSubType());
                // When the catalog cannot be read, Scan reports failure and raises nothing.
                Assert.False(objReader.Scan(EdbFixture.Quick()));
                Assert.Empty(f.Mailboxes);
            }
        }
    }
}

/*
 * Builds small mail stores in memory with PstTestWriter, writes them to a temporary folder of the
 * test's own, and runs the reader plug-in over them. It then checks what the reader's events raise
 * and what its Get methods return. Each test makes a store, calls Create (or loads the plug-in
 * through the manager) and attaches a Seen collector before Scan. Every mailbox, folder, mail,
 * attachment and folder completion the reader raises then lands in a list in the order it was
 * raised. Later assertions index those lists by position, so they depend on the reader raising
 * items in the order the writer stored them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using PrinoVex.Recovery.Email;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Folder = TORTEZA.SysMessagingItems.Folder;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using ContactItem = TORTEZA.SysMessagingItems.ContactItem;

namespace Readers.Pst.Tests
{
    public class PstReaderTests : IDisposable
    {
        /// <summary>
        /// Passed unchanged as the last argument to every factory call in this class; the tests
        /// never inspect it.
        /// </summary>
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// Only Unicode stores use this as the second mail's subject, so the scan and the resume
        /// paths must both carry characters outside ASCII; ANSI stores get "Plain" instead.
        /// </summary>
        private const string NON_ASCII = "Grüße aus Köln ✓";
        private readonly string m_strDir;

        public PstReaderTests()
        {
            // A GUID-named folder under the temp path keeps runs from sharing files; it is also
            // passed to the reader as its destination path.
            m_strDir = Path.Combine(Path.GetTempPath(), "psttest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            // Deletes recursively and swallows any failure, such as a file still held open, so
            // cleanup never fails a test.
            try { Directory.Delete(m_strDir, true); } catch { }
        }

        /// <summary>One store, Inbox with three mails (the first with an attachment), an empty Archive.</summary>
        private string WriteStore(bool unicode, string name = "test.pst")
        {
            // Passing false makes an ANSI store, as AnsiStoreIsDetectedAndRead asserts; true makes
            // the format whose subtype the resume test hands back to the factory.
            PstTestWriter w = new PstTestWriter(unicode);
            // The first mail carries the only attachment, which tests later reach as seen.Mails[0]
            // and seen.Attachments.Single().
            PstTestMail m1 = new PstTestMail { Subject = "Welcome", SenderName = "Alice Example", SenderAddress = "alice@example.com", To = "Bob", Body = "Hello Bob", Date = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc) };
            m1.Attachments.Add(new KeyValuePair<string, byte[]>("notes.txt", Encoding.ASCII.GetBytes("attachment-bytes-123")));
            PstTestMail m2 = new PstTestMail { Subject = unicode ? NON_ASCII : "Plain", SenderName = "Carol", SenderAddress = "carol@example.com", To = "Bob", Body = "Second", Date = new DateTime(2024, 2, 3, 4, 5, 6, DateTimeKind.Utc) };
            // Only the third mail has HTML and RTF bodies; the RTF text is compressed here, so the
            // reader must decompress it to give the same literal back.
            PstTestMail m3 = new PstTestMail { Subject = "Report", SenderName = "Dave", SenderAddress = "dave@example.com", To = "Bob", Body = "Third", Date = new DateTime(2024, 3, 4, 5, 6, 7, DateTimeKind.Utc), Html = Encoding.UTF8.GetBytes("<b>hi</b>"), Rtf = PstTestWriter.CompressRtfLiterals("{\\rtf1 hello}") };
            // Folders are written in list order, which is why Scan raises Inbox before Archive,
            // both after the top folder.
            w.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Inbox", new List<PstTestMail> { m1, m2, m3 }));
            w.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Archive", new List<PstTestMail>()));
            string path = Path.Combine(m_strDir, name);
            File.WriteAllBytes(path, w.Build());
            return path;
        }

        private IReader2 Create(string path)
        {
            // Goes straight to the factory, without the manager; for a file it does not recognise
            // the factory returns null instead of a reader.
            return new OSTReaderFactory().CreateInstance(new CreateParam { m_strSourcePath = path, m_strDestinationPath = m_strDir }, KEY);
        }

        /// <summary>
        /// Subscribes in its constructor, so it must be created before Scan or GetFolderItems to
        /// see anything. Each handler casts the raised object to its item type and appends it,
        /// keeping raise order.
        /// </summary>
        private class Seen
        {
            public List<Mailbox> Mailboxes = new List<Mailbox>();
            public List<Folder> Folders = new List<Folder>();
            public List<Mail> Mails = new List<Mail>();
            public List<Attachment> Attachments = new List<Attachment>();
            public List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();
            public Seen(IReader2 r)
            {
                r.eGetMailbox += o => Mailboxes.Add((Mailbox)o);
                r.eGetFolder += o => Folders.Add((Folder)o);
                r.eGetMail += o => Mails.Add((Mail)o);
                r.eGetAttachment += o => Attachments.Add((Attachment)o);
                r.eFolderItemsCompletion += c => Completions.Add(c);
            }
        }

        /// <summary>
        /// Loads the plug-in the way the scan service does, scans, fetches items again by ID, then
        /// serialises the reader. Both ways of resuming must give back the same reader GUID and
        /// still find a mail.
        /// </summary>
        [Fact]
        public void ScanGetAndResumeThroughReaderManager()
        {
            string path = WriteStore(true);
            // The plug-in DLL must sit beside the assembly that defines OSTReaderFactory, in the
            // test output folder.
            string dll = Path.Combine(Path.GetDirectoryName(typeof(OSTReaderFactory).Assembly.Location), "PSTReader.dll");
            // MailExaminerManager's ReaderManager (internal) loads the plug-in by DLL path and factory class, as the scan service does.
            Type managerType = typeof(global::MailExaminerManager.MailExaminerManager).Assembly.GetType("MailExaminerManager.Classes.ReaderManager");
            // The true argument allows the manager's non-public constructor.
            object manager = Activator.CreateInstance(managerType, true);
            // The last array is what the manager passes on to the factory: the create parameters
            // and the key, just as Create passes them.
            IReader2 reader = (IReader2)managerType.GetMethod("CreateInstance", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager,
                new object[] { path, dll, "PrinoVex.Recovery.Email.OSTReaderFactory", string.Empty, "case1", new object[] { new CreateParam { m_strSourcePath = path, m_strDestinationPath = m_strDir }, KEY } });
            Seen seen = new Seen(reader);

            Assert.True(reader.Scan(new ScanParams()));

            Assert.Equal("Test Store", seen.Mailboxes.Single().m_strMailboxName);
            Assert.Equal(new[] { "Top of Personal Folders", "Inbox", "Archive" }, seen.Folders.Select(f => f.m_strFolderName));
            Assert.Equal(new[] { "Welcome", NON_ASCII, "Report" }, seen.Mails.Select(m => m.Subject));
            Mail first = seen.Mails[0];
            Assert.Equal("Alice Example <alice@example.com>", first.SenderEmailAddress);
            // DateTime equality ignores Kind, so this checks only that the clock values match the
            // UTC time written.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), first.SentOn);
            Assert.Equal("Hello Bob", first.Body);
            // The path joins the store name and each folder name from the top down with
            // backslashes.
            Assert.Equal("Test Store\\Top of Personal Folders\\Inbox", first.m_strFolderPath);
            Attachment attach = seen.Attachments.Single();
            Assert.Equal("notes.txt", attach.FileName);
            Assert.Equal("attachment-bytes-123", Encoding.ASCII.GetString(attach.AsArray));

            // Index 1 is Inbox, by the folder order asserted above.
            Folder inbox = seen.Folders[1];
            // Cleared so the count below covers only the mails raised by GetFolderItems, not those
            // left over from Scan.
            seen.Mails.Clear();
            // GetFolderItems returns the item count and raises eGetMail again for each item.
            Assert.Equal(3u, reader.GetFolderItems(inbox.m_objFolderID));
            Assert.Equal(3, seen.Mails.Count);
            Assert.Equal("Report", reader.GetMail(seen.Mails[2].m_objMailID).Subject);
            Assert.Equal("attachment-bytes-123", Encoding.ASCII.GetString(reader.GetAttachment(attach.Attachment_ID).AsArray));

            string state = Path.Combine(m_strDir, "state.bin");
            // Serialize writes the reader's state to a file. It is read back twice: through
            // DeSerialiseParams, and through CreateParam with m_strDeSerialiseFilePath set
            // alongside the source paths.
            Assert.True(reader.Serialize(state));
            // The live reader's subtype is passed back as the type, so the factory can rebuild the
            // same kind of reader.
            TORTEZA.Reader.IReader resumed = new OSTReaderFactory().CreateInstance(new DeSerialiseParams { m_strDeserialiseFilePath = state, m_strType = reader.GetReaderSubType() }, KEY);
            Assert.Equal(reader.GetReaderGuid(), resumed.GetReaderGuid());
            // Fetching the non-ASCII mail after resume shows the saved state is enough to find an
            // item by its scan-time ID and decode its subject.
            Assert.Equal(NON_ASCII, ((IReader2)resumed).GetMail(seen.Mails[1].m_objMailID).Subject);
            IReader2 resumedWithPaths = new OSTReaderFactory().CreateInstance(new CreateParam { m_strDeSerialiseFilePath = state, m_strSourcePath = path, m_strDestinationPath = m_strDir, m_strFileType = reader.GetReaderSubType() }, KEY);
            Assert.Equal(reader.GetReaderGuid(), resumedWithPaths.GetReaderGuid());
            Assert.Equal(NON_ASCII, resumedWithPaths.GetMail(seen.Mails[1].m_objMailID).Subject);
        }

        [Fact]
        public void AnsiStoreIsDetectedAndRead()
        {
            IReader2 reader = Create(WriteStore(false));
            Seen seen = new Seen(reader);
            // The subtype is known right after creation, before any Scan.
            Assert.Equal("ANSI", reader.GetReaderSubType());
            Assert.True(reader.Scan(new ScanParams()));
            Assert.Equal(new[] { "Welcome", "Plain", "Report" }, seen.Mails.Select(m => m.Subject));
            Assert.Equal("attachment-bytes-123", Encoding.ASCII.GetString(seen.Attachments.Single().AsArray));
        }

        [Fact]
        public void FileWithoutStoreMagicGetsNoReader()
        {
            string path = WriteStore(true);
            byte[] data = File.ReadAllBytes(path);
            // Changing only the first byte is enough for the factory to refuse the file and return
            // null.
            data[0] = (byte)'X';
            File.WriteAllBytes(path, data);
            Assert.Null(Create(path));
        }

        [Fact]
        public void TruncatedFileFailsScan()
        {
            string path = WriteStore(true);
            byte[] data = File.ReadAllBytes(path);
            // Dropping the last 1024 bytes still lets a reader be created, but Scan must fail and
            // raise no mail.
            File.WriteAllBytes(path, data.Take(data.Length - 1024).ToArray());
            IReader2 reader = Create(path);
            Seen seen = new Seen(reader);
            Assert.False(reader.Scan(new ScanParams()));
            Assert.Empty(seen.Mails);
        }

        [Fact]
        public void DamagedNodeBTreePageFailsScan()
        {
            string path = WriteStore(true);
            byte[] data = File.ReadAllBytes(path);
            // The 64-bit value at 0xE0 is used as a file offset, and the byte 496 past it is
            // overwritten.
            long nbtRoot = BitConverter.ToInt64(data, 0xE0);
            data[nbtRoot + 496] = 0x80; // page type of a block B-tree page where a node B-tree page belongs
            File.WriteAllBytes(path, data);
            // Create still succeeds; only Scan notices the damaged page and returns false.
            Assert.False(Create(path).Scan(new ScanParams()));
        }

        [Fact]
        public void EmptyFolderRaisesNoItems()
        {
            IReader2 reader = Create(WriteStore(true));
            Seen seen = new Seen(reader);
            Assert.True(reader.Scan(new ScanParams()));
            Folder archive = seen.Folders.Single(f => f.m_strFolderName == "Archive");
            // The Archive still gets a completion event although it is empty. It is matched by
            // folder ID string and must report zero items.
            Assert.Equal(0u, seen.Completions.Single(c => c.m_objFolderID.m_strFolderID == archive.m_objFolderID.m_strFolderID).m_uiFolderItemsCnt);
            seen.Mails.Clear();
            // For an empty folder, GetFolderItems returns 0 and raises no mail.
            Assert.Equal(0u, reader.GetFolderItems(archive.m_objFolderID));
            Assert.Empty(seen.Mails);
        }

        [Fact]
        public void MailWithoutAttachmentsHasNone()
        {
            IReader2 reader = Create(WriteStore(true));
            Seen seen = new Seen(reader);
            reader.Scan(new ScanParams());
            Mail second = seen.Mails[1];
            // Both the count and the collection must be empty for the second mail, while the first
            // still reports its one attachment.
            Assert.Equal(0, second.AttachmentCount);
            Assert.Empty(second.Attachments);
            Assert.Equal(1, seen.Mails[0].AttachmentCount);
        }

        [Fact]
        public void ScannedMailBecomesAnEmlFromItsSender()
        {
            // The mapper hands the sender as "Name <address>"; the program writes the mail's EML through TORTEZA.MessagingHelper's MailManipulator.
            IReader2 reader = Create(WriteStore(true));
            Seen seen = new Seen(reader);
            reader.Scan(new ScanParams());
            Mail first = seen.Mails[0];
            string eml = Path.Combine(m_strDir, "first.eml");
            // The mail is passed by ref. MimeKit then parses the written file, and its single From
            // mailbox must split back into the name and address the store held.
            Assert.True(new TORTEZA.MessagingHelper.MailManipulator().convertEmailItemToEml(ref first, eml, m_strDir));
            MimeKit.MailboxAddress from = (MimeKit.MailboxAddress)MimeKit.MimeMessage.Load(eml).From.Single();
            Assert.Equal("Alice Example", from.Name);
            Assert.Equal("alice@example.com", from.Address);
        }

        [Fact]
        public void HtmlAndCompressedRtfBodiesAreDecoded()
        {
            IReader2 reader = Create(WriteStore(true));
            Seen seen = new Seen(reader);
            reader.Scan(new ScanParams());
            // Index 2 is the only mail written with HTML and RTF bodies.
            Mail report = seen.Mails[2];
            Assert.Equal("<b>hi</b>", report.HTMLBody);
            // The expected value is the literal from before compression, so a match proves the RTF
            // was decompressed.
            Assert.Equal("{\\rtf1 hello}", report.RTFBody);
        }

        [Fact]
        public void ExcludeAllAttachmentsFilterListsThemWithoutTheirBytes()
        {
            IReader2 reader = Create(WriteStore(true));
            Seen seen = new Seen(reader);
            // With ExcludeAll the scan still raises the attachment and its name, but leaves
            // AsArray null. GetAttachment by ID afterwards reads the bytes from the store.
            reader.Scan(new ScanParams { m_objGetParams = new GetParams { AttachFilter = new AttachFilterOptions { ExcludeAll = true } } });
            Attachment attach = seen.Attachments.Single();
            Assert.Equal("notes.txt", attach.FileName);
            Assert.Null(attach.AsArray);
            Assert.Equal(1, seen.Mails[0].AttachmentCount);
            Assert.Equal("attachment-bytes-123", Encoding.ASCII.GetString(reader.GetAttachment(attach.Attachment_ID).AsArray));
        }

        [Fact]
        public void ManyMailsNeedTwoLevelBTrees()
        {
            PstTestWriter w = new PstTestWriter(true);
            // Thirty mails in one folder; the raised subjects must match the written order
            // exactly, from Mail 1 to Mail 30.
            List<PstTestMail> mails = Enumerable.Range(1, 30).Select(i => new PstTestMail { Subject = "Mail " + i, SenderName = "S", SenderAddress = "s@example.com", To = "Bob", Body = "b", Date = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc) }).ToList();
            w.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Inbox", mails));
            string path = Path.Combine(m_strDir, "many.pst");
            File.WriteAllBytes(path, w.Build());
            IReader2 reader = Create(path);
            Seen seen = new Seen(reader);
            Assert.True(reader.Scan(new ScanParams()));
            Assert.Equal(mails.Select(m => m.Subject), seen.Mails.Select(m => m.Subject));
        }

        [Fact]
        public void MessageClassPicksTheItemKind()
        {
            PstTestWriter w = new PstTestWriter(true);
            w.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Contacts", new List<PstTestMail> {
                new PstTestMail { MessageClass = "IPM.Contact", Subject = "Erin Example", SenderName = "Erin", SenderAddress = "erin@example.com", To = "Bob", Body = "", Date = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc) } }));
            string path = Path.Combine(m_strDir, "contacts.pst");
            File.WriteAllBytes(path, w.Build());
            IReader2 reader = Create(path);
            Seen seen = new Seen(reader);
            List<ContactItem> contacts = new List<ContactItem>();
            reader.eventContactFound += c => contacts.Add(c);
            Assert.True(reader.Scan(new ScanParams()));
            Assert.Empty(seen.Mails);
            Assert.Equal("Erin Example", contacts.Single().Subject);
            // GetContact takes null as its first argument and the ID carried by the raised
            // contact.
            Assert.Equal("Erin Example", reader.GetContact(null, contacts[0].Contact_ID).Subject);
        }

        [Fact]
        public void LargeBodyIsReadFromItsSubnodeAcrossBlocks()
        {
            // The body totals 18,890 characters: 10 lines of 7 characters, 90 of 8, 900 of 9 and
            // 1000 of 10. The whole string must come back unchanged.
            string body = string.Concat(Enumerable.Range(0, 2000).Select(i => "line " + i + "\n"));
            PstTestWriter w = new PstTestWriter(true);
            w.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Inbox", new List<PstTestMail> {
                new PstTestMail { Subject = "Long", SenderName = "S", SenderAddress = "s@example.com", To = "Bob", Body = body, Date = new DateTime(2024, 1, 1, 0, 0, 0, DateTimeKind.Utc) } }));
            string path = Path.Combine(m_strDir, "long.pst");
            File.WriteAllBytes(path, w.Build());
            IReader2 reader = Create(path);
            Seen seen = new Seen(reader);
            Assert.True(reader.Scan(new ScanParams()));
            Assert.Equal(body, seen.Mails.Single().Body);
        }
    }
}

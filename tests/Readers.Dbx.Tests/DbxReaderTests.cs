/*
 * Tests the Outlook Express folder-file reader end to end on .dbx files that DbxTestWriter builds
 * in a temporary folder. Each reader is created either directly through DbxFactory or the way the
 * program loads it, through Reader.xml and the manager. Listen wires the reader's events into
 * per-test lists, so a test checks what a Scan raised and then what on-demand calls raise again.
 * The files vary the layout that matters: interleaved block chains, a truncated chain, a block on
 * a read boundary, an empty folder, a non-message file and a whole store directory. One test saves
 * the reader's state and resumes it in a new reader.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TORTEZA.DBXReader;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace Readers.Dbx.Tests
{
    public class DbxReaderTests : IDisposable
    {
        /// <summary>
        /// This key is passed as the access key on both creation paths.
        /// </summary>
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// The bytes include 0 and 255, so the attachment checks show a binary base64 round trip
        /// and not just text.
        /// </summary>
        private static readonly byte[] ATTACHED = { 0, 1, 2, 3, 4, 255 };
        private readonly string m_strDir;
        /// <summary>
        /// The destination folder sits inside the test folder, so Dispose removes the reader's
        /// output along with the sources.
        /// </summary>
        private readonly string m_strDest;
        /// <summary>
        /// These lists are filled only by the event handlers in Listen; each add locks the test
        /// object, so raises from reader threads do not interleave.
        /// </summary>
        private readonly List<Mailbox> m_lstMailboxes = new List<Mailbox>();
        private readonly List<Folder> m_lstFolders = new List<Folder>();
        private readonly List<Mail> m_lstMails = new List<Mail>();
        private readonly List<byte[]> m_lstAttachments = new List<byte[]>();
        private readonly List<ClsFolderCompletion> m_lstCompletions = new List<ClsFolderCompletion>();

        public DbxReaderTests()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "dbxtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        public void Dispose()
        {
            // A leftover file handle would make the delete throw an IOException; it is ignored so
            // cleanup does not fail a passing test.
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }

        /// <summary>A mail whose text spans five data blocks, with a plain body and a binary attachment.</summary>
        private static string Figures()
        {
            // The 60 repeated report lines, each becoming 31 bytes once the writer turns \n into
            // \r\n, push the text past four 0x200-byte blocks.
            return "From: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>\nSubject: Quarterly figures\n" +
                   "Date: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <m1@example.com>\nMIME-Version: 1.0\n" +
                   "Content-Type: multipart/mixed; boundary=\"XX\"\n\n" +
                   "--XX\nContent-Type: text/plain; charset=utf-8\n\nHello Bob, figures attached.\n" + string.Concat(Enumerable.Repeat("Line of the quarterly report.\n", 60)) +
                   "--XX\nContent-Type: application/octet-stream; name=\"data.bin\"\nContent-Disposition: attachment; filename=\"data.bin\"\n" +
                   "Content-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(ATTACHED) + "\n--XX--\n";
        }

        /// <summary>A one-block mail with a non-ASCII subject and no attachment.</summary>
        private static string Greeting()
        {
            // The subject header is RFC 2047 encoded; the tests expect the reader to return it
            // decoded, as the value they assert.
            return "From: Bob <bob@example.com>\nTo: Alice Smith <alice@example.com>\nSubject: =?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=\n" +
                   "Date: Wed, 4 Mar 2020 11:30:00 +0000\nMessage-ID: <m2@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain; charset=utf-8\n\n" +
                   "No attachment here.\n";
        }

        /// <summary>
        /// The writer names the folder after the file name without its extension, so "Inbox.dbx"
        /// gives a folder called Inbox. The returned path is the file just written.
        /// </summary>
        private string Write(string p_strName, bool p_bInterleave, params string[] p_arrMessages)
        {
            DbxTestWriter objWriter = new DbxTestWriter { Interleave = p_bInterleave };
            objWriter.Messages.AddRange(p_arrMessages);
            return objWriter.Write(Path.Combine(m_strDir, p_strName));
        }

        /// <summary>
        /// Returns the same reader so creation and subscription read as one call.
        /// </summary>
        private IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) m_lstMailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) m_lstFolders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) m_lstMails.Add((Mail)o); };
            // The reader disposes an attachment once raised: keep its bytes.
            p_objReader.eGetAttachment += o => { lock (this) m_lstAttachments.Add(((Attachment)o).AsArray); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) m_lstCompletions.Add(o); };
            return p_objReader;
        }

        private IReader2 Create(string p_strSource)
        {
            // The factory is used directly here, without the manager or Reader.xml.
            return Listen(new DbxFactory().CreateInstance(new CreateParam { m_strSourcePath = p_strSource, m_strDestinationPath = m_strDest }, KEY));
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml,
        /// created through the manager's CreateInstance with the create parameters and the access key.
        /// </summary>
        private IReader2 CreateThroughManager(string p_strSource)
        {
            string strBin = Path.GetDirectoryName(typeof(DbxReaderTests).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // The entry is picked by its Name attribute; its Dll and ClassName attributes give the
            // assembly file and the factory class.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='Outlook Express']");
            CreateParam objParam = new CreateParam { m_strSourcePath = p_strSource, m_strDestinationPath = m_strDest };
            // The last array carries the same create parameters and key that Create passes to the
            // factory directly.
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return Listen((IReader2)objReader);
        }

        /// <summary>The scan the case scan (VelmeNia) starts: one thread, Mode.FullStop (the reader keeps the exported EML files).</summary>
        private static ScanParams Quick()
        {
            return new ScanParams { m_objMode = Mode.FullStop, m_iNumOfThreadsInPool = 1 };
        }

        [Fact]
        public void Scan_raises_mailbox_folder_and_mails_then_serves_and_resumes()
        {
            // Interleaving lays the first mail's five blocks out alternately with the second
            // mail's one block, so reading the first mail means following its chain across the
            // other's block.
            string strSource = Write("Inbox.dbx", true, Figures(), Greeting());
            IReader2 objReader = CreateThroughManager(strSource);
            Assert.True(objReader.Scan(Quick()));

            // The mailbox and folder names both come from the file name.
            Assert.Equal("Inbox", Assert.Single(m_lstMailboxes).m_strMailboxName);
            Folder objFolder = Assert.Single(m_lstFolders);
            Assert.Equal("Inbox", objFolder.m_strFolderName);
            Assert.Equal(2, m_lstMails.Count);
            Mail objFirst = m_lstMails.Find(m => m.Subject == "Quarterly figures");
            Mail objSecond = m_lstMails.Find(m => m.Subject == "Grüße aus Köln");
            Assert.NotNull(objFirst);
            Assert.NotNull(objSecond);
            Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
            Assert.Equal("Alice Smith", objFirst.SenderName);
            // The Date header is +0000, so SentOn is compared as UTC and not in the machine's
            // local time zone.
            Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
            Assert.StartsWith("Hello Bob, figures attached.", objFirst.Body.Trim());
            // All 60 lines must survive, which shows that no text is lost or doubled at block
            // boundaries.
            Assert.Equal(60, objFirst.Body.Split('\n').Count(l => l.Trim() == "Line of the quarterly report."));
            Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
            Assert.Equal("data.bin", objAttachment.FileName);
            Assert.Equal(ATTACHED, objAttachment.AsArray);
            Assert.Empty(objSecond.Attachments);
            Assert.Equal("No attachment here.", objSecond.Body.Trim());
            // The folder's completion reports two items, matching the two mails raised.
            Assert.Equal(2u, Assert.Single(m_lstCompletions).m_uiFolderItemsCnt);

            // On demand: one mail, the folder's items again, one attachment.
            Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            // The list is cleared so the count below comes only from mails raised again by
            // GetFolderItems.
            m_lstMails.Clear();
            Assert.Equal(2u, objReader.GetFolderItems(objFolder.m_objFolderID));
            Assert.Equal(2, m_lstMails.Count);
            Assert.Equal(ATTACHED, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

            // Saved state resumes in a new reader.
            string strState = Path.Combine(m_strDir, "state.bin");
            // The state file written here is given to the new reader as its deserialise path.
            Assert.True(objReader.Serialize(strState));
            IReader2 objResumed = new DbxFactory().CreateInstance(new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = m_strDest, m_strDeSerialiseFilePath = strState }, KEY);
            // The resumed reader keeps the first reader's GUID and serves the second mail without
            // scanning again.
            Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
        }

        [Fact]
        public void A_mail_whose_block_chain_runs_past_the_end_of_the_file_is_left_out()
        {
            DbxTestWriter objWriter = new DbxTestWriter { Interleave = true };
            objWriter.Messages.AddRange(new[] { Figures(), Greeting() });
            // With interleaving the first mail's blocks sit at 0x10000, 0x10420, 0x10630, 0x10840
            // and 0x10A50, and the second mail's one block at 0x10210.
            byte[] arrFile = objWriter.Build("Inbox");
            // The file ends before the last block of the five-block mail, so its fourth block points past the end.
            string strSource = Path.Combine(m_strDir, "Inbox.dbx");
            // Cutting at 0x10A50 removes only the first mail's fifth block; the second mail's
            // block and all the message records before the data stay whole.
            File.WriteAllBytes(strSource, arrFile.Take(objWriter.BlockOffsets[0][4]).ToArray());
            IReader2 objReader = Create(strSource);
            Assert.True(objReader.Scan(Quick()));

            Assert.Equal("Grüße aus Köln", Assert.Single(m_lstMails).Subject);
            // The completion counts only the mail that could be read.
            Assert.Equal(1u, Assert.Single(m_lstCompletions).m_uiFolderItemsCnt);
        }

        [Fact]
        public void A_mail_with_a_block_where_the_second_read_of_the_file_starts_is_read_whole()
        {
            // The scan reads 100000 bytes at a time, each read 16 bytes back from the end of the last, so the second
            // starts at 99984: the third block of the five-block mail starts there.
            DbxTestWriter objWriter = new DbxTestWriter { DataStart = 99984 - 2 * 0x210 };
            objWriter.Messages.Add(Figures());
            IReader2 objReader = Create(objWriter.Write(Path.Combine(m_strDir, "Inbox.dbx")));
            Assert.True(objReader.Scan(Quick()));

            Mail objMail = Assert.Single(m_lstMails);
            Assert.Equal("Quarterly figures", objMail.Subject);
            Assert.Equal(ATTACHED, ((Attachment)Assert.Single(objMail.Attachments)).AsArray);
        }

        [Fact]
        public void An_empty_folder_file_raises_its_folder_with_no_items()
        {
            // No messages are passed, so the file holds only the header and the folder info.
            IReader2 objReader = Create(Write("Deleted Items.dbx", false));
            Assert.True(objReader.Scan(Quick()));

            Assert.Equal("Deleted Items", Assert.Single(m_lstFolders).m_strFolderName);
            Assert.Empty(m_lstMails);
            // A completion is still raised for an empty folder, with a count of zero.
            Assert.Equal(0u, Assert.Single(m_lstCompletions).m_uiFolderItemsCnt);
        }

        [Fact]
        public void A_file_that_is_no_message_folder_fails_the_scan()
        {
            // FOLDERS puts a different kind value in the header, so the file is not a message
            // folder.
            IReader2 objReader = Create(new DbxTestWriter { Kind = DbxTestWriter.FOLDERS }.Write(Path.Combine(m_strDir, "Folders.dbx")));
            Assert.False(objReader.Scan(Quick()));
            // No completion is raised when the scan fails.
            Assert.Empty(m_lstCompletions);
        }

        [Fact]
        public void A_store_directory_gives_each_folder_file_its_own_mails()
        {
            Write("Inbox.dbx", true, Figures(), Greeting());
            // The second file's subject is replaced so its mail can be told apart from the Inbox
            // copy of the same text.
            Write("Sent Items.dbx", false, Greeting().Replace("Subject: =?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=", "Subject: Sent greeting"));
            // The store's folder list file is written too, so the directory scan has to skip it.
            new DbxTestWriter { Kind = DbxTestWriter.FOLDERS }.Write(Path.Combine(m_strDir, "Folders.dbx"));
            // The reader is given the directory, not a single file.
            IReader2 objReader = Create(m_strDir);
            Assert.True(objReader.Scan(Quick()));

            // Each mail's folder is found by matching its folder ID string with a raised folder,
            // and that folder's name is used. Subjects are sorted ordinally so the check does not
            // depend on the order the scan raised them.
            Func<string, string[]> Subjects = name => m_lstMails
                .Where(m => m_lstFolders.Single(f => f.m_objFolderID.m_strFolderID == m.m_objMailID.m_objFolderID.m_strFolderID).m_strFolderName == name)
                .Select(m => m.Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray();
            Assert.Equal(new[] { "Grüße aus Köln", "Quarterly figures" }, Subjects("Inbox"));
            Assert.Equal(new[] { "Sent greeting" }, Subjects("Sent Items"));
            Assert.Equal(3, m_lstMails.Count);
            // Folders.dbx holds no messages: it is passed over.
            Assert.Equal(new uint[] { 1, 2 }, m_lstCompletions.Select(c => c.m_uiFolderItemsCnt).OrderBy(x => x).ToArray());
        }

        [Fact]
        public void GetMailList_and_GetAttachmentsFromAttachmentIds_raise_what_is_asked_for()
        {
            // Without interleaving, each mail's blocks lie one after the other.
            IReader2 objReader = Create(Write("Inbox.dbx", false, Figures(), Greeting()));
            Assert.True(objReader.Scan(Quick()));
            Mail objFirst = m_lstMails.Find(m => m.Subject == "Quarterly figures");
            Mail objSecond = m_lstMails.Find(m => m.Subject == "Grüße aus Köln");
            // Clearing the mails here means the checks below see only what the requests raise.
            m_lstMails.Clear();

            // The count returned equals the number of mails raised for the IDs given.
            Assert.Equal(1u, objReader.GetMailList(new[] { objSecond.m_objMailID }));
            Assert.Equal("Grüße aus Köln", Assert.Single(m_lstMails).Subject);
            // The overload with GetParams is expected to give the same count for the same ID.
            Assert.Equal(1u, objReader.GetMailList(new GetParams(), new[] { objSecond.m_objMailID }));
            // Only the eGetAttachment handler receives the bytes; the return value is the number
            // of attachments raised.
            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { ((Attachment)objFirst.Attachments[0]).Attachment_ID }));
            Assert.Equal(ATTACHED, Assert.Single(m_lstAttachments));
        }

        [Fact]
        public void GetFolderItems_in_normal_mode_with_a_mail_date_filter_raises_only_the_mails_in_range()
        {
            IReader2 objReader = Create(Write("Inbox.dbx", false, Figures(), Greeting()));
            Assert.True(objReader.Scan(Quick()));
            FolderID objFolderId = Assert.Single(m_lstFolders).m_objFolderID;
            m_lstMails.Clear();

            // From half a day after the first mail (3 March, 10:00 UTC): only the second (4 March) is in range.
            GetParams objParams = new GetParams { EnumMode = Mode.NORMAL_MODE, ObjectFilter = new FilterOption
                { bIsEmailFilter = true, ObjDateMailFrom = new DateTime(2020, 3, 3, 22, 0, 0, DateTimeKind.Utc).ToLocalTime() } };
            Assert.Equal(1u, objReader.GetFolderItems(objParams, objFolderId));
            Assert.Equal("Grüße aus Köln", Assert.Single(m_lstMails).Subject);
        }

        [Fact]
        public void GetAttachmentsFromAttachmentIds_after_a_normal_mode_scan_raises_the_attachment()
        {
            IReader2 objReader = Create(Write("Inbox.dbx", false, Figures()));
            // Normal mode: the reader drops each EML file once the mail is raised.
            Assert.True(objReader.Scan(new ScanParams { m_objMode = Mode.NORMAL_MODE, m_iNumOfThreadsInPool = 1 }));
            // The attachment ID is taken from the mail raised during the scan.
            AttachmentID objAttachmentId = ((Attachment)Assert.Single(m_lstMails).Attachments[0]).Attachment_ID;

            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { objAttachmentId }));
            Assert.Equal(ATTACHED, Assert.Single(m_lstAttachments));
            // The attachment is still served even though no EML file remains in the destination.
            Assert.Empty(Directory.GetFiles(m_strDest, "*.eml"));
        }

        [Fact]
        public void Attachment_handlers_still_hear_after_GetMail_and_GetAttachment()
        {
            IReader2 objReader = Create(Write("Inbox.dbx", false, Figures()));
            Assert.True(objReader.Scan(Quick()));
            Mail objMail = Assert.Single(m_lstMails);
            AttachmentID objAttachmentId = ((Attachment)objMail.Attachments[0]).Attachment_ID;

            // These two on-demand calls come first, to show that they leave the reader's
            // eGetAttachment subscription in place.
            objReader.GetMail(objMail.m_objMailID);
            objReader.GetAttachment(objAttachmentId);
            // The handler from Listen still receives the attachment, so exactly one byte array is
            // collected.
            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { objAttachmentId }));
            Assert.Equal(ATTACHED, Assert.Single(m_lstAttachments));
        }
    }
}

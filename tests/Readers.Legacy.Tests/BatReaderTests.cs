/*
 * Tests the reader for .tbb message files end to end. Each test writes an input file built by Tbb,
 * creates a reader either through the manager by format name or through the factory, scans it, and
 * checks the mailbox, folder, mails and attachments the scan raises. Later calls on the same
 * reader ask for single mails, a folder's items, attachments or lists of them, and check what is
 * served again. State written by Serialize is read back by a second reader built from create
 * parameters and by one built with the key alone. Further cases cover a state file that does not
 * load, or that holds a foreign type, and truncated, empty and recordless files, a two-thread
 * scan, and record markers that straddle a 1 MB read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using TORTEZA.BATMailEngine;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace Readers.Legacy.Tests
{
    /// <summary>
    /// xUnit builds a new instance of this class for every test and disposes it afterwards, so no
    /// test sees another test's fixture.
    /// </summary>
    public class BatReaderTests : IDisposable
    {
        private readonly LegacyFixture f = new LegacyFixture();

        public void Dispose()
        {
            f.Dispose();
        }

        /// <summary>
        /// A .tbb file: a file header, then per message a 48-byte record header opening with the
        /// record marker 21 09 70 19 30 00 00 00, and the message text.
        /// </summary>
        private static byte[] Tbb(params string[] p_arrMessages)
        {
            // The result is a 16-byte file header, then for each message a 48-byte record whose
            // first 8 bytes are the marker and whose other 40 bytes stay zero, then the text.
            // There is no length field, so a message ends only at the next marker or at the end of
            // the file. Called with no messages, it returns just the 16 header bytes.
            using (MemoryStream objOut = new MemoryStream())
            {
                objOut.Write(Encoding.ASCII.GetBytes("TBB-TEST-HEADER\0"), 0, 16);
                foreach (string strMessage in p_arrMessages)
                {
                    byte[] bytRecord = new byte[48];
                    new byte[] { 0x21, 0x09, 0x70, 0x19, 0x30, 0, 0, 0 }.CopyTo(bytRecord, 0);
                    // The text is UTF-8, so non-ASCII characters take more bytes than characters.
                    // The offsets worked out in the 1 MB test hold because its long text is plain
                    // ASCII.
                    byte[] bytText = Encoding.UTF8.GetBytes(strMessage);
                    objOut.Write(bytRecord, 0, bytRecord.Length);
                    objOut.Write(bytText, 0, bytText.Length);
                }
                return objOut.ToArray();
            }
        }

        private IReader2 Create(string p_strSource)
        {
            // Builds the reader through the factory from the source's create parameters and the
            // key, not through the manager by format name as the first test does.
            return f.Listen(new BATFactoryClass().CreateInstance(f.Params(p_strSource), LegacyFixture.KEY));
        }

        [Fact]
        public void Scan_raises_mailbox_folder_and_mails_then_serves_and_resumes()
        {
            string strSource = f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures(), LegacyFixture.Greeting()));
            // Passes the format name to the manager, which picks the matching reader, so this test
            // also covers the lookup by name.
            IReader2 objReader = f.Listen((IReader2)f.CreateThroughManager("The BAT! Database", strSource));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            // The mailbox and the single folder are both named after the file without its
            // extension.
            Assert.Equal("Inbox", Assert.Single(f.Mailboxes).m_strMailboxName);
            Folder objFolder = Assert.Single(f.Folders);
            Assert.Equal("Inbox", objFolder.m_strFolderName);
            Assert.Equal(2, f.Mails.Count);
            Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
            Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
            Assert.NotNull(objFirst);
            Assert.NotNull(objSecond);
            Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
            Assert.Equal("Alice Smith", objFirst.SenderName);
            Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
            Assert.Contains("Hello Bob, figures attached.", objFirst.Body);
            Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
            Assert.Equal("data.bin", objAttachment.FileName);
            // The attachment's bytes are expected to be filled in by the scan itself, before any
            // GetAttachment call.
            Assert.Equal(LegacyFixture.ATTACHED, objAttachment.AsArray);
            Assert.Empty(objSecond.Attachments);
            Assert.Equal("No attachment here.", objSecond.Body.Trim());

            // On demand: one mail, the folder's items again, one attachment.
            Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            // Clearing the list first means that only mails raised by the following GetFolderItems
            // call are counted.
            f.Mails.Clear();
            // GetFolderItems returns the number of mails it raised, and the test expects both
            // mails raised again.
            Assert.Equal(2u, objReader.GetFolderItems(objFolder.m_objFolderID));
            Assert.Equal(2, f.Mails.Count);
            // Exactly one completion is expected, and it carries the same item count as the return
            // value.
            Assert.Equal(2u, Assert.Single(f.Completions).m_uiFolderItemsCnt);
            Assert.Equal(LegacyFixture.ATTACHED, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

            // Saved state resumes in a new reader.
            string strState = Path.Combine(f.m_strDir, "state.bin");
            // Serialize must return true. The file it writes is the one handed to the next
            // reader's create parameters.
            Assert.True(objReader.Serialize(strState));
            CreateParam objResume = f.Params(strSource);
            objResume.m_strDeSerialiseFilePath = strState;
            IReader2 objResumed = new BATFactoryClass().CreateInstance(objResume, LegacyFixture.KEY);
            // A resumed reader keeps the saved reader GUID. Mail IDs from the first reader
            // therefore still resolve, which the GetMail call after this line relies on.
            Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
            // And in a reader built with the key alone, loading it afterwards.
            IReader2 objLoaded = new BATMailAnalyser(LegacyFixture.KEY);
            Assert.True(objLoaded.DeSerialize(strState));
            Assert.Equal(objReader.GetReaderGuid(), objLoaded.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objLoaded.GetMail(objSecond.m_objMailID).Subject);
        }

        /// <summary>
        /// A serializable type that no state file holds. Its OnDeserialized callback sets the
        /// static Built flag, so any deserialization of a Probe in the process turns the flag true.
        /// </summary>
        [Serializable]
        public class Probe
        {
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
            // The saved mail table, as Serialize writes it first, but holding an object of a type no state
            // file holds.
            string strState = Path.Combine(f.m_strDir, "state.bin");
            using (FileStream objStream = File.Create(strState))
                new BinaryFormatter().Serialize(objStream, new Hashtable { { "mail", new Probe() } });
            CreateParam objResume = f.Params(f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures())));
            objResume.m_strDeSerialiseFilePath = strState;

            // Creating the reader is the step that reads the state file. The returned reader is
            // not used, and the test expects no exception from the factory.
            new BATFactoryClass().CreateInstance(objResume, LegacyFixture.KEY);
            // A false flag shows that no Probe was constructed from the file.
            Assert.False(Probe.Built);
        }

        [Fact]
        public void A_reader_whose_state_file_does_not_load_still_scans_and_serves()
        {
            CreateParam objResume = f.Params(f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures(), LegacyFixture.Greeting())));
            // The state file holds plain text rather than serialized state, so loading it fails.
            objResume.m_strDeSerialiseFilePath = f.Write("state.bin", "not a saved state");
            // Even though its state did not load, the factory is still expected to return a reader
            // that can scan.
            IReader2 objReader = f.Listen(new BATFactoryClass().CreateInstance(objResume, LegacyFixture.KEY));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal(2, f.Mails.Count);
            Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
            Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            // With its exported mail gone, an attachment is read again from the source into the destination folder.
            File.Delete(objFirst.m_strEMLFilePath);
            Assert.Equal(LegacyFixture.ATTACHED, objReader.GetAttachment(((Attachment)objFirst.Attachments[0]).Attachment_ID).AsArray);
            // After the call, the exported mail file exists again at the same path.
            Assert.True(File.Exists(objFirst.m_strEMLFilePath));
        }

        [Fact]
        public void A_truncated_last_mail_is_raised_with_what_the_file_holds_and_the_file_header_is_no_mail()
        {
            // The cut mail has a text part and a base64 PDF part, with no closing boundary even
            // before the file is shortened.
            string strCut = LegacyFixture.Crlf("From: c@x.org\nSubject: cut off\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"QQ\"\n\n" +
                "--QQ\nContent-Type: text/plain\n\npart one\n--QQ\nContent-Type: application/pdf; name=\"a.pdf\"\nContent-Transfer-Encoding: base64\n\nJVBERi0xLjQK");
            byte[] bytFile = Tbb(LegacyFixture.Figures(), LegacyFixture.Greeting(), strCut);
            // The file ends inside the last attachment: no closing boundary.
            Array.Resize(ref bytFile, bytFile.Length - 5);
            IReader2 objReader = Create(f.Write("Cut.tbb", bytFile));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            // Three mails are expected: the two complete ones plus the cut one. The 16 header
            // bytes before the first record are not raised as a mail.
            Assert.Equal(3, f.Mails.Count);
            Mail objCut = f.Mails.Find(m => m.Subject == "cut off");
            Assert.Equal("part one", objCut.Body.Trim());
            // The cut attachment is still listed by its file name.
            Assert.Equal("a.pdf", ((Attachment)Assert.Single(objCut.Attachments)).FileName);
            Assert.Contains("No attachment here.", f.Mails.Find(m => m.Subject == "Grüße aus Köln").Body);
        }

        [Fact]
        public void A_scan_split_over_two_threads_raises_each_mail_once_with_its_own_text()
        {
            // The long mail starts in the first thread's half and runs past the second half's start and past
            // one read of 1 MB: its end is the next record, not the end of the file.
            string strLong = LegacyFixture.Crlf("From: Carol <carol@example.com>\nSubject: long\nContent-Type: text/plain\n\n")
                + new StringBuilder().Insert(0, "a line of the long mail\r\n", 45000).ToString();
            string strLast = LegacyFixture.Crlf("From: Dan <dan@example.com>\nSubject: last\nContent-Type: text/plain\n\nThe last one.\n");
            IReader2 objReader = Create(f.Write("Big.tbb", Tbb(LegacyFixture.Greeting(), strLong, strLast)));
            // FullStop mode with a pool of two threads splits the file between the threads.
            Assert.True(objReader.Scan(new ScanParams { m_objMode = Mode.FullStop, m_iNumOfThreadsInPool = 2 }));

            // The subjects are sorted ordinally, so the check does not depend on the order the
            // threads raise the mails in.
            Assert.Equal(new[] { "Grüße aus Köln", "last", "long" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray());
            Mail objLong = f.Mails.Find(m => m.Subject == "long");
            Assert.EndsWith("a line of the long mail", objLong.Body.TrimEnd());
            // The long mail must stop at the next record's marker and must not take in the last
            // mail's text.
            Assert.DoesNotContain("The last one.", objLong.Body);
        }

        [Theory]
        [InlineData(7)]
        [InlineData(6)]
        public void A_record_starting_just_before_the_end_of_a_1_MB_read_is_found(int p_iBeforeEnd)
        {
            // The second record's marker starts p_iBeforeEnd bytes before the end of the first 1 MB read.
            string strHead = LegacyFixture.Crlf("From: Carol <carol@example.com>\nSubject: long\nContent-Type: text/plain\n\n");
            // The long text is 1048576 - p - 64 bytes, so the second marker starts at 16 + 48 +
            // that = 1048576 - p. With p = 7 the 8-byte marker ends 1 byte past the first 1 MB
            // read; with p = 6 it ends 2 bytes past.
            string strLong = strHead + new string('x', 1048576 - p_iBeforeEnd - 16 - 48 - strHead.Length);
            IReader2 objReader = Create(f.Write("Edge.tbb", Tbb(strLong, LegacyFixture.Greeting(), LegacyFixture.Figures())));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal(new[] { "Grüße aus Köln", "Quarterly figures", "long" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x, StringComparer.Ordinal).ToArray());
            // If the straddling marker were missed, the long mail would run on into the second
            // mail's body.
            Assert.DoesNotContain("No attachment here.", f.Mails.Find(m => m.Subject == "long").Body);
        }

        [Fact]
        public void A_file_without_message_records_raises_its_folder_but_no_mail()
        {
            // The file is raw mail text with no file header and no record marker.
            IReader2 objReader = Create(f.Write("Damaged.tbb", Encoding.UTF8.GetBytes(LegacyFixture.Figures())));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            // The folder is still raised and named after the file.
            Assert.Equal("Damaged", Assert.Single(f.Folders).m_strFolderName);
            Assert.Empty(f.Mails);
        }

        [Fact]
        public void An_empty_file_does_not_scan()
        {
            IReader2 objReader = Create(f.Write("Empty.tbb", new byte[0]));
            // A zero-byte file makes Scan return false, and no mail is raised.
            Assert.False(objReader.Scan(LegacyFixture.Quick()));
            Assert.Empty(f.Mails);
        }

        [Fact]
        public void GetMailList_and_GetAttachmentsFromAttachmentIds_raise_what_is_asked_for()
        {
            IReader2 objReader = Create(f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures(), LegacyFixture.Greeting())));
            objReader.Scan(LegacyFixture.Quick());
            Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
            Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
            f.Mails.Clear();

            // The overload without GetParams and the one with default GetParams are each expected
            // to raise and count just the one requested mail.
            Assert.Equal(1u, objReader.GetMailList(new[] { objSecond.m_objMailID }));
            Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
            f.Mails.Clear();
            Assert.Equal(1u, objReader.GetMailList(new GetParams(), new[] { objSecond.m_objMailID }));
            Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
            // A single attachment requested by ID is raised with its full bytes.
            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { ((Attachment)objFirst.Attachments[0]).Attachment_ID }));
            Assert.Equal(LegacyFixture.ATTACHED, Assert.Single(f.Attachments).AsArray);
        }

        [Fact]
        public void GetMail_and_GetAttachment_keep_the_attachment_subscribers()
        {
            IReader2 objReader = Create(f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures())));
            objReader.Scan(LegacyFixture.Quick());
            f.AssertFetchesKeepTheAttachmentSubscribers(objReader, "Quarterly figures");
        }

        [Fact]
        public void GetFolderItems_with_a_mail_date_filter_raises_only_the_mails_in_range()
        {
            IReader2 objReader = Create(f.Write("Inbox.tbb", Tbb(LegacyFixture.Figures(), LegacyFixture.Greeting())));
            objReader.Scan(LegacyFixture.Quick());
            // The folder ID is taken from the scan's single folder, and the mail list is then
            // cleared so only mails raised by the filtered call are counted.
            FolderID objFolderId = Assert.Single(f.Folders).m_objFolderID;
            f.Mails.Clear();

            // From half a day after the first mail (3 March, 10:00 UTC): only the second (4 March) is in range.
            GetParams objParams = new GetParams { EnumMode = Mode.CONTRAST, ObjectFilter = new FilterOption
                { bIsEmailFilter = true, ObjDateMailFrom = new DateTime(2020, 3, 3, 22, 0, 0, DateTimeKind.Utc).ToLocalTime() } };
            // With the email filter on and only a lower date bound, the call raises and counts
            // just one mail.
            Assert.Equal(1u, objReader.GetFolderItems(objParams, objFolderId));
            Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
        }

        [Fact]
        public void CreateNewEmlFile_turns_an_attached_mail_into_a_file_attachment()
        {
            // The file passed in is a forwarding mail whose second part is a whole message/rfc822
            // mail carrying an attachment file name.
            string strEml = f.Write("out/forward.eml", LegacyFixture.Crlf("From: Carol <carol@example.com>\nTo: Dan <dan@example.com>, Eve <eve@example.com>\n" +
                "Subject: Fwd: figures\nDate: Thu, 5 Mar 2020 08:00:00 +0000\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"FF\"\n\n" +
                "--FF\nContent-Type: text/plain\n\nSee below.\n--FF\nContent-Type: message/rfc822\nContent-Disposition: attachment; filename=\"inner.eml\"\n\n" +
                LegacyFixture.Greeting() + "\n--FF--\n"));
            // An input file with only its header is enough here, because CreateNewEmlFile works on
            // the given .eml path and the destination folder.
            BATMailAnalyser objReader = new BATMailAnalyser(f.Write("Inbox.tbb", Tbb()), f.m_strDest, LegacyFixture.KEY);
            // The method rewrites the file in place, which the MimeKit load of the same path then
            // checks.
            Assert.True(objReader.CreateNewEmlFile(strEml));

            MimeKit.MimeMessage objSaved = MimeKit.MimeMessage.Load(strEml);
            Assert.Equal("Fwd: figures", objSaved.Subject);
            Assert.Equal("See below.", objSaved.TextBody.Trim());
            // The inner mail must now be an ordinary MimePart attachment that keeps the inner.eml
            // file name.
            MimeKit.MimePart objPart = Assert.IsAssignableFrom<MimeKit.MimePart>(Assert.Single(objSaved.Attachments));
            Assert.Equal("inner.eml", objPart.FileName);
            MemoryStream objInner = new MemoryStream();
            objPart.Content.DecodeTo(objInner);
            objInner.Position = 0;
            // Decoding the part's content gives back the whole inner mail, with its subject
            // intact.
            Assert.Equal("Grüße aus Köln", MimeKit.MimeMessage.Load(objInner).Subject);
            // The copy written beside it on the way is left empty.
            Assert.Equal(0, new FileInfo(Path.Combine(f.m_strDest, "inner.eml")).Length);
        }
    }
}

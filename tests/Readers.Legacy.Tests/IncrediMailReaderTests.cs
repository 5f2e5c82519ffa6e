/*
 * Tests the reader for mail container files end to end. Each test writes a container of stored
 * mails, sometimes with attachment files beside it, creates a reader through the manager by format
 * name or through the factory, scans it, and checks the raised mailbox, folder, mails and
 * attachments. Stored writes mails in the container's layout, where an attachment part holds a
 * placeholder line naming a file kept under the Attachments folder instead of the attachment's
 * content. Later calls on the same reader serve mails, folder items and attachments again, and
 * saved state is reloaded by new readers. Further cases cover where a file is split into mails: at
 * Return-Path headers, at "From ???@???" lines, at From headers, across two threads past a 1 MB
 * read, and at a truncated end.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using TORTEZA.IncrediMailEngine;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace Readers.Legacy.Tests
{
    /// <summary>
    /// xUnit builds a new instance of this class for every test and disposes it afterwards, so each
    /// test works in its own fixture.
    /// </summary>
    public class IncrediMailReaderTests : IDisposable
    {
        /// <summary>
        /// The GUID appears in every attachment placeholder line and, in one test, as the name of
        /// the subfolder under Attachments.
        /// </summary>
        private const string GUID = "F9A504C5-92D3-11D5-86C3-0000C05D892D";
        private readonly LegacyFixture f = new LegacyFixture();

        public void Dispose()
        {
            f.Dispose();
        }

        /// <summary>
        /// A mail as a message container holds it: Return-Path first, and in place of its attachment part the
        /// line "----------[%ImFilePath%]----------{GUID}\name" naming the file kept in the Attachments folder.
        /// </summary>
        private static string Stored(string p_strFrom, string p_strMessageId, string p_strSubject, string p_strBody, string p_strAttachment)
        {
            // Return-Path is written first, which is one of the header layouts the reader splits
            // at. The Date header is the value the first test compares as SentOn.
            string strText = "Return-Path: <" + p_strFrom + ">\nFrom: " + p_strFrom + "\nTo: Bob <bob@example.com>\nSubject: " + p_strSubject + "\n" +
                "Date: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + p_strMessageId + ">\nMIME-Version: 1.0\n" +
                "Content-Type: multipart/mixed; boundary=\"XX\"\n\n--XX\nContent-Type: text/plain; charset=utf-8\n\n" + p_strBody + "\n";
            // With a null attachment name, the mail has a single text part.
            if (p_strAttachment != null)
            {
                // The part declares base64 encoding, but its body is the placeholder line
                // "----------[%ImFilePath%]----------{GUID}\name" rather than encoded data.
                strText += "--XX\nContent-Type: application/octet-stream; name=\"" + p_strAttachment + "\"\nContent-Transfer-Encoding: base64\n" +
                    "Content-Disposition: attachment; filename=\"" + p_strAttachment + "\"\n\n----------[%ImFilePath%]----------{" + GUID + "}\\" + p_strAttachment + "\n";
            }
            // Closes the multipart boundary. Several Stored results concatenated back to back make
            // one container file.
            return LegacyFixture.Crlf(strText + "--XX--\n");
        }

        private IReader2 Create(string p_strSource)
        {
            // Builds the reader through the factory from the source's create parameters and the
            // key, not through the manager by format name.
            return f.Listen(new IcredimailFactoryClass().CreateInstance(f.Params(p_strSource), LegacyFixture.KEY));
        }

        [Fact]
        public void Scan_raises_mailbox_folder_and_mails_then_serves_and_resumes()
        {
            // The attachment file is written directly under Attachments, not under a GUID
            // subfolder, and the scan is still expected to read its bytes by name.
            f.Write("Attachments/data.bin", LegacyFixture.ATTACHED);
            string strSource = f.Write("Inbox.imm", Stored("alice@example.com", "m1@example.com", "Quarterly figures", "Hello Bob, figures attached.", "data.bin")
                + Stored("carol@example.com", "m2@example.com", "=?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=", "No attachment here.", null));
            // Passes the format name to the manager, so this test also covers the lookup of this
            // reader by name.
            IReader2 objReader = f.Listen((IReader2)f.CreateThroughManager("IncrediMail 2.0", strSource));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal("Inbox", Assert.Single(f.Mailboxes).m_strMailboxName);
            Folder objFolder = Assert.Single(f.Folders);
            Assert.Equal("Inbox", objFolder.m_strFolderName);
            Assert.Equal(2, f.Mails.Count);
            Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
            Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
            Assert.NotNull(objFirst);
            Assert.NotNull(objSecond);
            Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
            // SentOn comes from the Date header and is compared in UTC, so the check does not
            // depend on the local time zone.
            Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
            Assert.Contains("Hello Bob, figures attached.", objFirst.Body);
            Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
            Assert.Equal("data.bin", objAttachment.FileName);
            // The bytes come from the file named in the placeholder, not from the placeholder text
            // itself.
            Assert.Equal(LegacyFixture.ATTACHED, objAttachment.AsArray);
            Assert.Empty(objSecond.Attachments);
            Assert.Equal("No attachment here.", objSecond.Body.Trim());

            // On demand: one mail, the folder's items again, one attachment.
            Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            f.Mails.Clear();
            // GetFolderItems raises both mails again and returns their count. A single completion
            // carries the same count.
            Assert.Equal(2u, objReader.GetFolderItems(objFolder.m_objFolderID));
            Assert.Equal(2, f.Mails.Count);
            Assert.Equal(2u, Assert.Single(f.Completions).m_uiFolderItemsCnt);
            Assert.Equal(LegacyFixture.ATTACHED, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

            // Saved state resumes in a new reader.
            string strState = Path.Combine(f.m_strDir, "state.bin");
            Assert.True(objReader.Serialize(strState));
            CreateParam objResume = f.Params(strSource);
            objResume.m_strDeSerialiseFilePath = strState;
            // The resumed reader keeps the saved GUID, so mail IDs from the first reader still
            // resolve.
            IReader2 objResumed = new IcredimailFactoryClass().CreateInstance(objResume, LegacyFixture.KEY);
            Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
            // And in a reader built with the key alone, loading it afterwards.
            IReader2 objLoaded = new IncrediMailAnalyser(LegacyFixture.KEY);
            Assert.True(objLoaded.DeSerialize(strState));
            Assert.Equal(objReader.GetReaderGuid(), objLoaded.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objLoaded.GetMail(objSecond.m_objMailID).Subject);
        }

        [Fact]
        public void A_reader_whose_state_file_does_not_load_still_scans_and_serves()
        {
            CreateParam objResume = f.Params(f.Write("Inbox.imm", Stored("alice@example.com", "m1@example.com", "one", "First.", null)
                + Stored("bob@example.com", "m2@example.com", "two", "Second.", null)));
            // Plain text that is not serialized state, so loading it fails while creation is still
            // expected to succeed.
            objResume.m_strDeSerialiseFilePath = f.Write("state.bin", "not a saved state");
            IReader2 objReader = f.Listen(new IcredimailFactoryClass().CreateInstance(objResume, LegacyFixture.KEY));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal(new[] { "one", "two" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x).ToArray());
            Assert.Equal("one", objReader.GetMail(f.Mails.Find(m => m.Subject == "one").m_objMailID).Subject);
        }

        [Fact]
        public void An_attachment_is_taken_from_its_GUID_folder_and_a_missing_one_is_left_out()
        {
            f.Write("Attachments/" + GUID + "/notes.txt", "kept apart");
            // Replace drops the closing boundary so that a second attachment part can be appended.
            // That part's placeholder names gone.bin, which is never written.
            string strMail = Stored("alice@example.com", "m1@example.com", "Two files", "See both.", "notes.txt").Replace("--XX--\r\n", "")
                + LegacyFixture.Crlf("--XX\nContent-Type: application/octet-stream\n\n----------[%ImFilePath%]----------{" + GUID + "}\\gone.bin\n--XX--\n");
            // A second mail follows, so the first mail ends where the next Return-Path begins.
            IReader2 objReader = Create(f.Write("Inbox.imm", strMail + Stored("bob@example.com", "m2@example.com", "Next", "Second.", null)));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Mail objMail = f.Mails.Find(m => m.Subject == "Two files");
            // Only notes.txt is attached. The missing gone.bin is left out, and the mail is still
            // raised.
            Attachment objAttachment = (Attachment)Assert.Single(objMail.Attachments);
            Assert.Equal("notes.txt", objAttachment.FileName);
            Assert.Equal(Encoding.UTF8.GetBytes("kept apart"), objAttachment.AsArray);
            // The placeholder lines do not leak into the text body.
            Assert.Equal("See both.", objMail.Body.Trim());
        }

        [Fact]
        public void A_truncated_last_mail_is_raised_with_what_the_file_holds()
        {
            string strText = Stored("alice@example.com", "m1@example.com", "one", "First.", null)
                + Stored("bob@example.com", "m2@example.com", "two", "Second.", null)
                + LegacyFixture.Crlf("Return-Path: <c@x.org>\nFrom: c@x.org\nSubject: cut off\nMessage-ID: <m3@x.org>\nMIME-Version: 1.0\n" +
                    "Content-Type: multipart/mixed; boundary=\"QQ\"\n\n--QQ\nContent-Type: text/plain\n\npart one\n--QQ\nContent-Type: application/pdf; name=\"a.pdf\"\n" +
                    "Content-Transfer-Encoding: base64\n\nJVBERi0xLjQK");
            // Dropping the last 5 characters cuts into the base64 line, and the closing boundary
            // is missing as well.
            IReader2 objReader = Create(f.Write("Cut.imm", strText.Substring(0, strText.Length - 5)));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            // The cut mail is raised along with the two complete ones.
            Assert.Equal(new[] { "cut off", "one", "two" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x).ToArray());
            Mail objCut = f.Mails.Find(m => m.Subject == "cut off");
            Assert.Equal("part one", objCut.Body.Trim());
            // The cut PDF part is still listed by its name.
            Assert.Equal("a.pdf", ((Attachment)Assert.Single(objCut.Attachments)).FileName);
        }

        /// <summary>
        /// In each template, {0} is the sender and {1} is the subject, which is reused in the
        /// Message-ID, so every mail's headers are distinct.
        /// </summary>
        [Theory]
        [InlineData("Return-Path: <{0}>\nFrom: {0}\nSubject: {1}\nMessage-ID: <{1}@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain\n\n")]
        [InlineData("From ???@??? Tue Mar 03 10:00:00 2020\nFrom: {0}\nSubject: {1}\nMessage-Id: <{1}@example.com>\n\n")]
        [InlineData("From: {0}\nSubject: {1}\nMessage-ID: <{1}@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain\n\n")]
        [InlineData("From: {0}\nReturn-Path: <{0}>\nSubject: {1}\nMessage-ID: <{1}@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain\n\n")]
        public void A_scan_split_over_two_threads_raises_each_mail_once_with_its_own_text(string p_strHeader)
        {
            // Each layout the reader splits (Return-Path, Eudora "From ???@???" lines, From headers, with or without
            // a Return-Path after them: a mail starts at its From header). The long mail
            // starts in the first thread's half and runs past the second half's start and past one read of 1 MB:
            // its end is the next mail, not the end of the file.
            string strText = LegacyFixture.Crlf(string.Format(p_strHeader, "alice@example.com", "one") + "First " + new string('x', 300) + "\n\n"
                + string.Format(p_strHeader, "carol@example.com", "long") + new StringBuilder().Insert(0, "a line of the long mail\n", 46000) + "end of the long mail\n\n"
                + string.Format(p_strHeader, "dan@example.com", "last") + "The last one. " + new string('x', 300) + "\n");
            // Each "a line of the long mail\n" is 24 characters, so 46000 lines are 1,104,000
            // characters, more than one read of 1,048,576 bytes.
            IReader2 objReader = Create(f.Write("Big.imm", strText));
            // FullStop mode with a pool of two threads splits the file between the threads.
            Assert.True(objReader.Scan(new ScanParams { m_objMode = Mode.FullStop, m_iNumOfThreadsInPool = 2 }));

            Assert.Equal(new[] { "last", "long", "one" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x).ToArray());
            Mail objLong = f.Mails.Find(m => m.Subject == "long");
            // Some layouts leave the text in HTMLBody instead of Body, so the check uses whichever
            // is not empty.
            string strBody = string.IsNullOrEmpty(objLong.Body) ? objLong.HTMLBody : objLong.Body;
            Assert.Contains("end of the long mail", strBody);
            Assert.DoesNotContain("The last one.", strBody);
            // The next mail's sender address must not end up in the long mail's text either.
            Assert.DoesNotContain("dan@example.com", strBody);
            Mail objFirst = f.Mails.Find(m => m.Subject == "one");
            // The first mail must end before the long mail's headers begin.
            Assert.DoesNotContain("carol@example.com", string.IsNullOrEmpty(objFirst.Body) ? objFirst.HTMLBody : objFirst.Body);
        }

        [Fact]
        public void An_empty_file_does_not_scan()
        {
            IReader2 objReader = Create(f.Write("Empty.imm", new byte[0]));
            // A zero-byte file makes Scan return false, and no mail is raised.
            Assert.False(objReader.Scan(LegacyFixture.Quick()));
            Assert.Empty(f.Mails);
        }

        [Fact]
        public void GetMailList_and_GetAttachmentsFromAttachmentIds_raise_what_is_asked_for()
        {
            f.Write("Attachments/data.bin", LegacyFixture.ATTACHED);
            IReader2 objReader = Create(f.Write("Inbox.imm", Stored("alice@example.com", "m1@example.com", "one", "First.", "data.bin")
                + Stored("bob@example.com", "m2@example.com", "two", "Second.", null)));
            objReader.Scan(LegacyFixture.Quick());
            Mail objFirst = f.Mails.Find(m => m.Subject == "one");
            Mail objSecond = f.Mails.Find(m => m.Subject == "two");
            f.Mails.Clear();

            // Only the requested mail is raised, and the return value counts it.
            Assert.Equal(1u, objReader.GetMailList(new[] { objSecond.m_objMailID }));
            Assert.Equal("two", Assert.Single(f.Mails).Subject);
            // An attachment requested by ID comes with the bytes of its file under Attachments.
            Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { ((Attachment)objFirst.Attachments[0]).Attachment_ID }));
            Assert.Equal(LegacyFixture.ATTACHED, Assert.Single(f.Attachments).AsArray);
        }

        [Fact]
        public void GetMail_and_GetAttachment_keep_the_attachment_subscribers()
        {
            f.Write("Attachments/data.bin", LegacyFixture.ATTACHED);
            IReader2 objReader = Create(f.Write("Inbox.imm", Stored("alice@example.com", "m1@example.com", "one", "First.", "data.bin")));
            objReader.Scan(LegacyFixture.Quick());
            f.AssertFetchesKeepTheAttachmentSubscribers(objReader, "one");
        }

        [Fact]
        public void A_file_of_Eudora_mails_is_split_at_its_From_lines_and_takes_the_converted_attachments()
        {
            // The same mailbox file layout the Eudora reader reads (.mbx): each mail after a "From ???@??? date"
            // line, its attachments saved apart and named on "Attachment Converted:" lines.
            string strAttached = f.Write("Attach/data.bin", LegacyFixture.ATTACHED);
            // The "Attachment Converted:" line carries the path of the file written above, so the
            // attachment is read from that path rather than from the Attachments folder.
            string strText = LegacyFixture.Crlf("From ???@??? Tue Mar 03 10:00:00 2020\nFrom: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>\n" +
                "Subject: Quarterly figures\nDate: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-Id: <m1@example.com>\n\nHello Bob, figures attached.\n" +
                "Attachment Converted: \"" + strAttached + "\"\n\n" +
                "From ???@??? Wed Mar 04 11:30:00 2020\nFrom: Bob <bob@example.com>\nTo: Alice Smith <alice@example.com>\n" +
                "Subject: =?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=\nDate: Wed, 4 Mar 2020 11:30:00 +0000\nMessage-Id: <m2@example.com>\n\nNo attachment here.\n");
            IReader2 objReader = Create(f.Write("In.mbx", strText));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal(2, f.Mails.Count);
            Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
            Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
            // For this layout, the mail text is checked in HTMLBody.
            Assert.Contains("Hello Bob, figures attached.", objFirst.HTMLBody);
            Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
            Assert.Equal("data.bin", objAttachment.FileName);
            Assert.Equal(LegacyFixture.ATTACHED, objAttachment.AsArray);
            // The second mail has no converted-attachment line, so it has no attachments.
            Assert.Empty(f.Mails.Find(m => m.Subject == "Grüße aus Köln").Attachments);
        }

        [Fact]
        public void A_file_of_mails_opening_with_From_headers_is_split_at_them()
        {
            string strPad = new string('x', 300);
            // Neither mail has a Return-Path or a "From ???@???" line, so the From header is the
            // only place to split. The 300-character padding lengthens each body.
            string strText = LegacyFixture.Crlf("From: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>\nSubject: one\n" +
                "Message-ID: <m1@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain\n\nFirst " + strPad + "\n" +
                "From: Bob <bob@example.com>\nTo: Alice Smith <alice@example.com>\nSubject: two\n" +
                "Message-ID: <m2@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain\n\nSecond " + strPad + "\n");
            IReader2 objReader = Create(f.Write("Outbox.imm", strText));
            Assert.True(objReader.Scan(LegacyFixture.Quick()));

            Assert.Equal(new[] { "one", "two" }, f.Mails.ConvertAll(m => m.Subject).OrderBy(x => x).ToArray());
            Assert.StartsWith("Second", f.Mails.Find(m => m.Subject == "two").Body);
            // The first mail must end at the second mail's From header, so it holds none of the
            // second mail's text.
            Assert.DoesNotContain("Second", f.Mails.Find(m => m.Subject == "one").Body);
        }
    }
}

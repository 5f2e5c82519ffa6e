/*
 * Tests an mbox reader end to end, using MboxFixture to write small mbox texts into a temporary
 * folder. The fixture creates the reader either directly through MboxFactoryClass or through the
 * manager, using the entry in XML\Reader.xml. It records mailbox, folder, mail and completion
 * events into lists under a lock. Each test writes a file, scans it with Quick (one thread unless
 * raised) and checks the recorded events and the on-demand calls GetMail, GetFolderItems,
 * GetAttachment and GetMailList. The cases cover saving and resuming state, an unreadable state
 * file, "From " lines inside bodies, a scan split over two threads, a truncated file, an empty
 * file, and the date and attachment filters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MboxEngine;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Readers.Mbox.Tests
{
    /// <summary>Builds small mbox files and records what a reader raises.</summary>
    internal class MboxFixture : IDisposable
    {
        /// <summary>
        /// Used by both create paths and by the MailAnalyser built in the resume test.
        /// </summary>
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        internal readonly string m_strDir;
        internal readonly string m_strDest;
        /// <summary>
        /// Written only by Listen's handlers. Tests clear Mails before an on-demand call so that
        /// the list then holds only what that call raised.
        /// </summary>
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        /// <summary>
        /// One entry per eFolderItemsCompletion event; its m_uiFolderItemsCnt holds the item count
        /// the reader reports for the folder.
        /// </summary>
        internal readonly List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();

        internal MboxFixture()
        {
            // A GUID in "N" form gives each fixture its own folder, so tests running in parallel
            // do not collide.
            m_strDir = Path.Combine(Path.GetTempPath(), "mboxtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        /// <summary>One mbox message: the "From " separator line, headers, a blank line, the body.</summary>
        internal static string Message(string p_strFrom, string p_strDate, string p_strHeaders, string p_strBody)
        {
            // Header CRLFs become LF so the whole message uses LF. The trailing "\n\n" leaves a
            // blank line before the next separator. For example, Message("a", "D", "H", "B") gives
            // "From a D\nH\n\nB\n\n".
            return "From " + p_strFrom + " " + p_strDate + "\n" + p_strHeaders.Replace("\r\n", "\n") + "\n\n" + p_strBody + "\n\n";
        }

        /// <summary>Two mails: one with a plain body and a binary attachment, one with a non-ASCII subject and no attachment.</summary>
        internal static string TwoMails()
        {
            return Message("alice@example.com", "Tue Mar  3 10:00:00 2020",
                       "From: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>\nSubject: Quarterly figures\n" +
                       "Date: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <m1@example.com>\nMIME-Version: 1.0\n" +
                       "Content-Type: multipart/mixed; boundary=\"XX\"",
                       "--XX\nContent-Type: text/plain; charset=utf-8\n\nHello Bob, figures attached.\n" +
                       "--XX\nContent-Type: application/octet-stream; name=\"data.bin\"\nContent-Disposition: attachment; filename=\"data.bin\"\n" +
                       "Content-Transfer-Encoding: base64\n\nAAECAwT/\n--XX--")
                 + Message("bob@example.com", "Wed Mar  4 11:30:00 2020",
                       "From: Bob <bob@example.com>\nTo: Alice Smith <alice@example.com>\nSubject: =?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=\n" +
                       "Date: Wed, 4 Mar 2020 11:30:00 +0000\nMessage-ID: <m2@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain; charset=utf-8",
                       "No attachment here.");
        }

        internal string Write(string p_strName, string p_strText)
        {
            string strPath = Path.Combine(m_strDir, p_strName);
            // Unlike the legacy fixture's Write, this creates no subfolder, so p_strName must be a
            // bare file name inside m_strDir. The bytes are UTF-8 with no byte order mark.
            File.WriteAllBytes(strPath, Encoding.UTF8.GetBytes(p_strText));
            return strPath;
        }

        internal IReader2 Create(string p_strSource)
        {
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            // Bypasses the manager and subscribes before returning, so the lists catch every event
            // the later Scan raises.
            return Listen(new MboxFactoryClass().CreateInstance(objParam, KEY));
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml,
        /// created through the manager's CreateInstance with the create parameters and the access key.
        /// </summary>
        internal static IReader2 CreateThroughManager(string p_strSource, string p_strDest)
        {
            string strBin = Path.GetDirectoryName(typeof(MboxFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // The MBOX entry is looked up by a fixed name; if it is missing, objEntry is null and
            // the GetAttribute calls below throw.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='MBOX']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = p_strDest;
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            // The cast throws InvalidCastException if the manager returns anything other than an
            // IReader2. No events are subscribed here, so callers wrap the result in Listen.
            return (IReader2)objReader;
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            // Locking the fixture serialises the handlers, because the two-thread test raises
            // events from more than one pool thread.
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) Completions.Add(o); };
            return p_objReader;
        }

        internal static ScanParams Quick()
        {
            ScanParams objParams = new ScanParams();
            // Single thread by default; the split-scan test raises m_iNumOfThreadsInPool to 2 on
            // the returned object.
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            return objParams;
        }

        public void Dispose()
        {
            // Swallowing IOException keeps a file the reader still holds open from failing the
            // test; the folder is then left in the temp path.
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class MboxReaderTests
    {
        [Fact]
        public void Scan_raises_mailbox_folder_and_mails_then_serves_and_resumes()
        {
            using (MboxFixture f = new MboxFixture())
            {
                string strSource = f.Write("Inbox.mbox", MboxFixture.TwoMails());
                // Goes through the manager and Reader.xml, as the program does, and only then
                // subscribes.
                IReader2 objReader = f.Listen(MboxFixture.CreateThroughManager(strSource, f.m_strDest));
                Assert.True(objReader.Scan(MboxFixture.Quick()));

                // The mailbox takes the file name without its extension, while the single folder
                // keeps the full name "Inbox.mbox".
                Assert.Equal("Inbox", Assert.Single(f.Mailboxes).m_strMailboxName);
                Folder objFolder = Assert.Single(f.Folders);
                Assert.Equal("Inbox.mbox", objFolder.m_strFolderName);
                Assert.Equal(2, f.Mails.Count);
                // Mails are looked up by subject because the test does not depend on the order the
                // events arrive in. The second lookup needs the reader to have decoded the
                // encoded-word subject.
                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
                Assert.NotNull(objFirst);
                Assert.NotNull(objSecond);
                Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
                Assert.Equal("Alice Smith", objFirst.SenderName);
                Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
                Assert.Contains("Hello Bob, figures attached.", objFirst.Body);
                // Bytes come from the base64 part of the first mail, so AsArray is filled during
                // the scan and not only on demand.
                TORTEZA.SysMessagingItems.Attachment objAttachment = (TORTEZA.SysMessagingItems.Attachment)Assert.Single(objFirst.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objAttachment.AsArray);
                Assert.Empty(objSecond.Attachments);
                Assert.Equal("No attachment here.", objSecond.Body.Trim());
                // Exactly one completion event for the one folder, and its count covers both
                // mails.
                Assert.Equal(2u, Assert.Single(f.Completions).m_uiFolderItemsCnt);

                // On demand: one mail, the folder's items again, one attachment.
                Mail objAgain = objReader.GetMail(objFirst.m_objMailID);
                Assert.Equal("Quarterly figures", objAgain.Subject);
                // Cleared so that the count below comes only from GetFolderItems, which raises
                // each mail of the folder again through eGetMail.
                f.Mails.Clear();
                Assert.Equal(2u, objReader.GetFolderItems(objFolder.m_objFolderID));
                Assert.Equal(2, f.Mails.Count);
                TORTEZA.SysMessagingItems.Attachment objOnDemand = objReader.GetAttachment(objAttachment.Attachment_ID);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objOnDemand.AsArray);

                // Saved state resumes in a new reader.
                string strState = Path.Combine(f.m_strDir, "state.bin");
                // Serialising after the scan and fetches, so the saved state includes the mail IDs
                // the reader already handed out.
                Assert.True(objReader.Serialize(strState));
                CreateParam objResume = new CreateParam();
                objResume.m_strSourcePath = strSource;
                objResume.m_strDestinationPath = f.m_strDest;
                objResume.m_strDeSerialiseFilePath = strState;
                // objResumed is not passed to Listen, so anything it raises does not reach the
                // fixture lists.
                IReader2 objResumed = new MboxFactoryClass().CreateInstance(objResume, MboxFixture.KEY);
                // The same GUID, together with a second-mail ID from the first reader still being
                // served, shows that the state carries the reader's identity and its mail index.
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
                Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
                // And in a reader built with the key alone, loading it afterwards.
                IReader2 objLoaded = new MailAnalyser(MboxFixture.KEY);
                Assert.True(objLoaded.DeSerialize(strState));
                Assert.Equal(objReader.GetReaderGuid(), objLoaded.GetReaderGuid());
                Assert.Equal("Grüße aus Köln", objLoaded.GetMail(objSecond.m_objMailID).Subject);
            }
        }

        [Fact]
        public void A_reader_whose_state_file_does_not_load_still_scans_and_serves()
        {
            using (MboxFixture f = new MboxFixture())
            {
                CreateParam objResume = new CreateParam();
                objResume.m_strSourcePath = f.Write("Inbox.mbox", MboxFixture.TwoMails());
                objResume.m_strDestinationPath = f.m_strDest;
                objResume.m_strDeSerialiseFilePath = f.Write("state.bin", "not a saved state");
                IReader2 objReader = f.Listen(new MboxFactoryClass().CreateInstance(objResume, MboxFixture.KEY));
                Assert.True(objReader.Scan(MboxFixture.Quick()));

                Assert.Equal(2, f.Mails.Count);
                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            }
        }

        [Fact]
        public void A_From_line_inside_a_body_does_not_start_a_new_mail()
        {
            using (MboxFixture f = new MboxFixture())
            {
                // A "From " line counts as a separator only when a Message-ID or MIME-Version header follows it.
                string strText = MboxFixture.Message("a@x.org", "Mon Jan  6 09:00:00 2020", "From: a@x.org\nSubject: one\nMessage-ID: <1@x>", "Hi,\n\nFrom here on it is quoted.\nBye")
                    + MboxFixture.Message("b@x.org", "Mon Jan  6 10:00:00 2020", "From: b@x.org\nSubject: two\nMessage-ID: <2@x>", "Second");
                IReader2 objReader = f.Create(f.Write("Quoted.mbox", strText));
                Assert.True(objReader.Scan(MboxFixture.Quick()));

                // Sorting makes the comparison independent of the order the events arrive in.
                // Exactly two subjects means the quoted line started no third mail.
                Assert.Equal(new[] { "one", "two" }, f.Mails.ConvertAll(m => m.Subject).ToArray().OrderBy(x => x));
                Assert.Contains("From here on it is quoted.", f.Mails.Find(m => m.Subject == "one").Body);
            }
        }

        [Fact]
        public void A_scan_split_over_two_threads_raises_each_mail_once_with_its_own_text()
        {
            using (MboxFixture f = new MboxFixture())
            {
                // The long mail starts in the first thread's half and runs past the second half's start and past
                // one read of 1 MB: its end is the next mail, not the end of the file.
                string strText = MboxFixture.Message("a@x.org", "Mon Jan  6 09:00:00 2020", "From: a@x.org\nSubject: one\nMessage-ID: <1@x>", "First")
                    + MboxFixture.Message("b@x.org", "Mon Jan  6 10:00:00 2020", "From: b@x.org\nSubject: long\nMessage-ID: <2@x>",
                        new StringBuilder().Insert(0, "a line of the long mail\n", 46000).ToString() + "end of the long mail")
                    + MboxFixture.Message("c@x.org", "Mon Jan  6 11:00:00 2020", "From: c@x.org\nSubject: last\nMessage-ID: <3@x>", "The last one.");
                IReader2 objReader = f.Create(f.Write("Big.mbox", strText));
                ScanParams objParams = MboxFixture.Quick();
                // With two threads the file is split in half, and each half must still raise only
                // the mails that start in it.
                objParams.m_iNumOfThreadsInPool = 2;
                Assert.True(objReader.Scan(objParams));

                Assert.Equal(new[] { "last", "long", "one" }, f.Mails.ConvertAll(m => m.Subject).ToArray().OrderBy(x => x));
                Mail objLong = f.Mails.Find(m => m.Subject == "long");
                Assert.EndsWith("end of the long mail", objLong.Body.TrimEnd());
                // The long mail's body stops at the next "From " separator. Neither thread cuts it
                // short at its half or at the read boundary, and neither lets it run on into the
                // last mail.
                Assert.DoesNotContain("The last one.", objLong.Body);
            }
        }

        [Fact]
        public void A_truncated_last_mail_is_raised_with_what_the_file_holds()
        {
            using (MboxFixture f = new MboxFixture())
            {
                string strText = MboxFixture.TwoMails()
                    + MboxFixture.Message("c@x.org", "Thu Mar  5 08:00:00 2020",
                        "From: c@x.org\nSubject: cut off\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"QQ\"",
                        "--QQ\nContent-Type: text/plain\n\npart one\n--QQ\nContent-Type: application/pdf; name=\"a.pdf\"\nContent-Transfer-Encoding: base64\n\nJVBERi0xLjQK");
                // The file ends inside the last attachment: no closing boundary.
                IReader2 objReader = f.Create(f.Write("Cut.mbox", strText.Substring(0, strText.Length - 5)));
                Assert.True(objReader.Scan(MboxFixture.Quick()));

                // All three mails are raised, so truncation of the last mail does not drop it or
                // corrupt the earlier two.
                Assert.Equal(3, f.Mails.Count);
                Mail objCut = f.Mails.Find(m => m.Subject == "cut off");
                Assert.Equal("part one", objCut.Body.Trim());
                // The unfinished part is still listed as an attachment under the name from its
                // Content-Type.
                Assert.Equal("a.pdf", ((TORTEZA.SysMessagingItems.Attachment)Assert.Single(objCut.Attachments)).FileName);
                Assert.Contains("No attachment here.", f.Mails.Find(m => m.Subject == "Grüße aus Köln").Body);
            }
        }

        [Fact]
        public void An_empty_mailbox_file_is_refused()
        {
            using (MboxFixture f = new MboxFixture())
            {
                // An mbox file must begin with a "From " line; an empty one has none.
                TORTEZA.Exceptions.ExceptionHolder objError = Assert.Throws<TORTEZA.Exceptions.ExceptionHolder>(() => f.Create(f.Write("Empty.mbox", string.Empty)));
                Assert.Equal("Please select the valid file.", objError.Message);
            }
        }

        [Fact]
        public void GetMail_and_GetAttachment_keep_the_attachment_subscribers()
        {
            using (MboxFixture f = new MboxFixture())
            {
                IReader2 objReader = f.Create(f.Write("Inbox.mbox", MboxFixture.TwoMails()));
                List<object> lstAttachments = new List<object>();
                // Subscribed before the scan, so the empty check below shows that neither the scan
                // nor GetMail raised an attachment event.
                objReader.eGetAttachment += o => lstAttachments.Add(o);
                objReader.Scan(MboxFixture.Quick());
                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                AttachmentID objId = ((TORTEZA.SysMessagingItems.Attachment)objFirst.Attachments[0]).Attachment_ID;

                // A single fetch raises no attachment event, but the subscribers still hear later ones.
                Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
                Assert.Empty(lstAttachments);
                objReader.GetAttachmentsFromAttachmentIds(new[] { objId });
                Assert.Single(lstAttachments);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objReader.GetAttachment(objId).AsArray);
                // A second request after GetAttachment brings the count to 2, which shows that
                // GetAttachment raised nothing and left this subscriber attached.
                objReader.GetAttachmentsFromAttachmentIds(new[] { objId });
                Assert.Equal(2, lstAttachments.Count);
            }
        }

        [Fact]
        public void GetFolderItems_with_a_mail_date_filter_raises_only_the_mails_in_range()
        {
            using (MboxFixture f = new MboxFixture())
            {
                IReader2 objReader = f.Create(f.Write("Inbox.mbox", MboxFixture.TwoMails()));
                objReader.Scan(MboxFixture.Quick());
                FolderID objFolderId = Assert.Single(f.Folders).m_objFolderID;
                // Cleared so that the filtered call's events are the only mails left in the list.
                f.Mails.Clear();

                // From half a day after the first mail (3 March, 10:00 UTC): only the second (4 March) is in range.
                GetParams objParams = new GetParams { EnumMode = Mode.MODIFY, ObjectFilter = new FilterOption
                    { bIsEmailFilter = true, ObjDateMailFrom = new DateTime(2020, 3, 3, 22, 0, 0, DateTimeKind.Utc).ToLocalTime() } };
                // The return value counts only the mails inside the range, not every item in the
                // folder.
                Assert.Equal(1u, objReader.GetFolderItems(objParams, objFolderId));
                Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
            }
        }

        [Fact]
        public void GetFolderItems_with_an_attachment_filter_leaves_out_the_attachment_content_of_every_mail()
        {
            using (MboxFixture f = new MboxFixture())
            {
                string strText = MboxFixture.TwoMails() + MboxFixture.Message("c@x.org", "Thu Mar  5 08:00:00 2020",
                    "From: c@x.org\nSubject: notes\nMessage-ID: <m3@example.com>\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"YY\"",
                    "--YY\nContent-Type: text/plain\n\nNotes attached.\n--YY\nContent-Type: text/plain; name=\"notes.txt\"\n" +
                    "Content-Disposition: attachment; filename=\"notes.txt\"\n\nsome notes\n--YY--");
                IReader2 objReader = f.Create(f.Write("Inbox.mbox", strText));
                objReader.Scan(MboxFixture.Quick());
                // Both the first mail and the added third mail carry one attachment each during a
                // normal scan.
                Assert.Equal(2, f.Mails.Count(m => m.Attachments.Count == 1));
                FolderID objFolderId = Assert.Single(f.Folders).m_objFolderID;
                f.Mails.Clear();

                GetParams objParams = new GetParams { AttachFilter = new AttachFilterOptions { ExcludeAll = true } };
                // ExcludeAll still raises all three mails, and the two attachment entries stay
                // listed with their content left out.
                Assert.Equal(3u, objReader.GetFolderItems(objParams, objFolderId));
                List<TORTEZA.SysMessagingItems.Attachment> lstAttachments = f.Mails.SelectMany(m => m.Attachments.Cast<TORTEZA.SysMessagingItems.Attachment>()).ToList();
                Assert.Equal(2, lstAttachments.Count);
                // AsArray is null on each listed attachment, which shows the content was skipped
                // for every mail, not only the first.
                Assert.All(lstAttachments, a => Assert.Null(a.AsArray));
            }
        }

        [Fact]
        public void GetMailList_raises_the_mails_asked_for()
        {
            using (MboxFixture f = new MboxFixture())
            {
                IReader2 objReader = f.Create(f.Write("Inbox.mbox", MboxFixture.TwoMails()));
                objReader.Scan(MboxFixture.Quick());
                Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
                f.Mails.Clear();

                // Each overload of GetMailList returns how many mails it raised and raises only
                // the requested ID, here one.
                Assert.Equal(1u, objReader.GetMailList(new[] { objSecond.m_objMailID }));
                Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
                f.Mails.Clear();
                // The second overload takes a default GetParams with the same ID list and is
                // expected to behave the same way.
                Assert.Equal(1u, objReader.GetMailList(new GetParams(), new[] { objSecond.m_objMailID }));
                Assert.Equal("Grüße aus Köln", Assert.Single(f.Mails).Subject);
            }
        }
    }
}

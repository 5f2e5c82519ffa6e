using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MsgEngine;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using Folder = TORTEZA.SysMessagingItems.Folder;

namespace Readers.Msg.Tests
{
    /// <summary>Builds small folder trees of .eml and .msg files and records what a reader raises.</summary>
    internal class MsgFixture : IDisposable
    {
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        internal const string NON_ASCII = "Grüße aus Köln";

        internal readonly string m_strDir;
        internal readonly string m_strDest;
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<Attachment> Attachments = new List<Attachment>();
        internal readonly ManualResetEvent Completed = new ManualResetEvent(false);
        internal uint m_uiCompletedCount;

        internal MsgFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "msgtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        internal string Dir(string p_strRelative)
        {
            string strPath = Path.Combine(m_strDir, p_strRelative);
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        /// <summary>Writes an Outlook .msg file with MsgKit.</summary>
        internal static void WriteMsg(string p_strPath, string p_strSubject, string p_strFromName, string p_strFrom, DateTime p_dtSent,
            string p_strText, string p_strHtml, params KeyValuePair<string, byte[]>[] p_arrAttachments)
        {
            using (MsgKit.Email objEmail = new MsgKit.Email(new MsgKit.Sender(p_strFrom, p_strFromName), p_strSubject))
            {
                objEmail.Recipients.AddTo("bob@example.com", "Bob");
                objEmail.BodyText = p_strText;
                if (p_strHtml != null)
                    objEmail.BodyHtml = p_strHtml;
                objEmail.SentOn = p_dtSent;
                foreach (KeyValuePair<string, byte[]> objAttachment in p_arrAttachments)
                {
                    bool bInline = objAttachment.Key.StartsWith("cid:");
                    string strName = bInline ? objAttachment.Key.Substring(4) : objAttachment.Key;
                    objEmail.Attachments.Add(new MemoryStream(objAttachment.Value), strName, -1, bInline, bInline ? strName : string.Empty);
                }
                objEmail.Save(p_strPath);
            }
        }

        internal static string Eml(string p_strFrom, string p_strSubject, string p_strDate, string p_strBody, string p_strAttachName = null, string p_strAttachBase64 = null)
        {
            StringBuilder objText = new StringBuilder();
            objText.Append("From: " + p_strFrom + "\r\nTo: Bob <bob@example.com>\r\nSubject: " + p_strSubject + "\r\nDate: " + p_strDate + "\r\nMIME-Version: 1.0\r\n");
            if (p_strAttachName == null)
                return objText.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n" + p_strBody + "\r\n").ToString();
            return objText.Append("Content-Type: multipart/mixed; boundary=\"XX\"\r\n\r\n--XX\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + p_strBody +
                "\r\n--XX\r\nContent-Type: application/octet-stream; name=\"" + p_strAttachName + "\"\r\nContent-Disposition: attachment; filename=\"" + p_strAttachName +
                "\"\r\nContent-Transfer-Encoding: base64\r\n\r\n" + p_strAttachBase64 + "\r\n--XX--\r\n").ToString();
        }

        /// <summary>Loads a reader the way the program does: DLL and factory class from XML\Reader.xml, through the manager.</summary>
        internal IReader2 CreateThroughManager(string p_strReaderName, string p_strSource)
        {
            string strBin = Path.GetDirectoryName(typeof(MsgFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='" + p_strReaderName + "']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return Listen((IReader2)objReader);
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => { lock (this) Attachments.Add((Attachment)o); };
            p_objReader.eFolderItemsCompletion += o => { m_uiCompletedCount = o.m_uiFolderItemsCnt; Completed.Set(); };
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

    public class MsgEngineTests
    {
        private static readonly DateTime SENT_1 = new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc);
        private static readonly DateTime SENT_2 = new DateTime(2020, 3, 4, 11, 30, 0, DateTimeKind.Utc);
        private static readonly byte[] DATA = new byte[] { 0, 1, 2, 3, 4, 255 };

        /// <summary>Box\one.msg (plain text, one attachment), Box\Sent\two.msg (HTML, non-ASCII subject, an inline picture), Box\Empty.</summary>
        private static string WriteMsgTree(MsgFixture f)
        {
            string strRoot = f.Dir("Box");
            MsgFixture.WriteMsg(Path.Combine(strRoot, "one.msg"), "Quarterly figures", "Alice Smith", "alice@example.com", SENT_1,
                "Hello Bob, figures attached.", null, new KeyValuePair<string, byte[]>("data.bin", DATA));
            MsgFixture.WriteMsg(Path.Combine(f.Dir("Box/Sent"), "two.msg"), MsgFixture.NON_ASCII, "Bob", "bob@example.com", SENT_2,
                "See the picture.", "<html><body><p>See the picture.</p><img src=\"cid:pic.png\"></body></html>", new KeyValuePair<string, byte[]>("cid:pic.png", new byte[] { 9, 9 }));
            f.Dir("Box/Empty");
            return strRoot;
        }

        [Fact]
        public void Msg_folder_scan_raises_its_mails_serves_them_on_demand_and_resumes()
        {
            using (MsgFixture f = new MsgFixture())
            {
                string strRoot = WriteMsgTree(f);
                IReader2 objReader = f.CreateThroughManager("MSG", strRoot);
                Assert.True(objReader.Scan(MsgFixture.Quick()));

                Assert.Equal("Box", Assert.Single(f.Mailboxes).m_strMailboxName);
                Assert.Equal(new[] { "Box", "Empty", "Sent" }, f.Folders.Select(o => o.m_strFolderName).OrderBy(o => o));
                Assert.Equal(2, f.Mails.Count);
                Mail objFirst = f.Mails.Single(m => m.Subject == "Quarterly figures");
                Assert.Equal("Alice Smith", objFirst.SenderName);
                Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
                Assert.Equal("Bob", objFirst.To);
                Assert.Equal(SENT_1, objFirst.SentOn.ToUniversalTime());
                Assert.Equal("Hello Bob, figures attached.", objFirst.Body.Trim());
                Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(DATA, objAttachment.AsArray);
                Assert.Contains(f.Mails, m => m.Subject == MsgFixture.NON_ASCII);

                // On demand: one mail, the folder's mails again, one attachment.
                Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
                Folder objBox = f.Folders.Single(o => o.m_strFolderName == "Box");
                f.Mails.Clear();
                f.Completed.Reset();
                objReader.GetFolderItems(objBox.m_objFolderID);
                Assert.True(f.Completed.WaitOne(20000));
                Assert.Equal("Quarterly figures", Assert.Single(f.Mails).Subject);
                Assert.Equal(1u, f.m_uiCompletedCount);
                Assert.Equal(1u, objReader.GetFolderItems(new GetParams(), objBox.m_objFolderID));
                Assert.Equal(DATA, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

                // Saved state resumes in a new reader.
                string strState = Path.Combine(f.m_strDir, "state.bin");
                Assert.True(objReader.Serialize(strState));
                IReader2 objResumed = new MSGFactoryClass().CreateInstance(new CreateParam { m_strDeSerialiseFilePath = strState }, MsgFixture.KEY);
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
                Assert.Equal("Quarterly figures", objResumed.GetMail(objFirst.m_objMailID).Subject);
                Assert.Equal(DATA, objResumed.GetAttachment(objAttachment.Attachment_ID).AsArray);
            }
        }

        [Fact]
        public void Eml_folder_scan_raises_its_mails_serves_them_on_demand_and_resumes()
        {
            using (MsgFixture f = new MsgFixture())
            {
                string strRoot = f.Dir("Mails");
                File.WriteAllText(Path.Combine(strRoot, "a.eml"), MsgFixture.Eml("Alice Smith <alice@example.com>", "Quarterly figures",
                    "Tue, 3 Mar 2020 10:00:00 +0000", "Hello Bob, figures attached.", "data.bin", "AAECAwT/"));
                File.WriteAllText(Path.Combine(f.Dir("Mails/Sub"), "b.eml"), MsgFixture.Eml("Bob <bob@example.com>", "=?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=",
                    "Wed, 4 Mar 2020 11:30:00 +0000", "No attachment here."));
                f.Dir("Mails/Empty");
                IReader2 objReader = f.CreateThroughManager("EML", strRoot);
                Assert.True(objReader.Scan(MsgFixture.Quick()));

                Assert.Equal("Mails", Assert.Single(f.Mailboxes).m_strMailboxName);
                Assert.Equal(new[] { "Empty", "Mails", "Sub" }, f.Folders.Select(o => o.m_strFolderName).OrderBy(o => o));
                Assert.Equal(2, f.Mails.Count);
                Mail objFirst = f.Mails.Single(m => m.Subject == "Quarterly figures");
                Assert.Equal("Alice Smith", objFirst.SenderName);
                Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
                Assert.Equal(SENT_1, objFirst.SentOn.ToUniversalTime());
                Assert.Equal("Hello Bob, figures attached.", objFirst.Body.Trim());
                Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(DATA, objAttachment.AsArray);
                Mail objSecond = f.Mails.Single(m => m.Subject == MsgFixture.NON_ASCII);
                Assert.Empty(objSecond.Attachments);
                Assert.Equal(SENT_2, objSecond.SentOn.ToUniversalTime());

                Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
                Assert.Equal(1u, objReader.GetMailList(new GetParams(), new[] { objFirst.m_objMailID }));
                Folder objSub = f.Folders.Single(o => o.m_strFolderName == "Sub");
                f.Mails.Clear();
                f.Completed.Reset();
                objReader.GetFolderItems(objSub.m_objFolderID);
                Assert.True(f.Completed.WaitOne(20000));
                Assert.Equal(MsgFixture.NON_ASCII, Assert.Single(f.Mails).Subject);
                Assert.Equal(1u, f.m_uiCompletedCount);
                Assert.Equal(1u, objReader.GetFolderItems(new GetParams(), objSub.m_objFolderID));
                Assert.Equal(DATA, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

                string strState = Path.Combine(f.m_strDir, "state.bin");
                Assert.True(objReader.Serialize(strState));
                IReader2 objResumed = new EMLFactoryClass().CreateInstance(new CreateParam { m_strDeSerialiseFilePath = strState, m_strSourcePath = strRoot }, MsgFixture.KEY);
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
                Assert.Equal(MsgFixture.NON_ASCII, objResumed.GetMail(objSecond.m_objMailID).Subject);
            }
        }

        [Fact]
        public void An_html_msg_keeps_its_html_body_and_hides_its_inline_picture()
        {
            using (MsgFixture f = new MsgFixture())
            {
                IReader2 objReader = f.Listen(new MSGFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = WriteMsgTree(f), m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));
                objReader.Scan(MsgFixture.Quick());

                Mail objMail = f.Mails.Single(m => m.Subject == MsgFixture.NON_ASCII);
                Assert.Equal((int)Aspose.Email.Outlook.BodyContentType.Html, objMail.BodyFormat);
                Assert.Contains("<img src=\"cid:pic.png\">", objMail.HTMLBody);
                Attachment objPicture = (Attachment)Assert.Single(objMail.Attachments);
                Assert.True(objPicture.Hidden);
                Assert.Equal("pic.png", objPicture.ContentID);
                Assert.Equal(new byte[] { 9, 9 }, objPicture.AsArray);
                Assert.False(((Attachment)f.Mails.Single(m => m.Subject == "Quarterly figures").Attachments[0]).Hidden);
            }
        }

        [Fact]
        public void A_msg_file_that_is_no_outlook_file_is_read_as_mime_and_a_damaged_one_does_not_stop_the_scan()
        {
            using (MsgFixture f = new MsgFixture())
            {
                string strRoot = f.Dir("Box");
                string strGood = Path.Combine(strRoot, "good.msg");
                MsgFixture.WriteMsg(strGood, "Intact", "Alice Smith", "alice@example.com", SENT_1, "Body", null);
                byte[] arrFile = File.ReadAllBytes(strGood);
                File.WriteAllBytes(Path.Combine(strRoot, "cut.msg"), arrFile.Take(arrFile.Length / 2).ToArray());
                File.WriteAllText(Path.Combine(strRoot, "mime.msg"), MsgFixture.Eml("Carol <carol@example.com>", "Saved as MIME", "Tue, 3 Mar 2020 10:00:00 +0000", "Mime body"));
                IReader2 objReader = f.Listen(new MSGFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = strRoot, m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));

                Assert.True(objReader.Scan(MsgFixture.Quick()));

                Assert.Equal(3, f.Mails.Count);
                Assert.Equal("Body", f.Mails.Single(m => m.Subject == "Intact").Body.Trim());
                Mail objMime = f.Mails.Single(m => m.Subject == "Saved as MIME");
                Assert.Equal("Carol", objMime.SenderName);
                Assert.Equal("Mime body", objMime.Body.Trim());
                // The truncated file is neither an Outlook file nor MIME text: it comes out as a mail with nothing read.
                Assert.Single(f.Mails, m => string.IsNullOrEmpty(m.Subject));
            }
        }

        [Fact]
        public void An_attached_msg_file_is_read_as_the_embedded_message()
        {
            using (MsgFixture f = new MsgFixture())
            {
                string strRoot = f.Dir("Box");
                string strInner = Path.Combine(f.m_strDir, "inner.msg");
                MsgFixture.WriteMsg(strInner, "Forwarded report", "Carol", "carol@example.com", SENT_1, "Inner body", null);
                MsgFixture.WriteMsg(Path.Combine(strRoot, "outer.msg"), "Fwd", "Alice Smith", "alice@example.com", SENT_2, "See attached.", null,
                    new KeyValuePair<string, byte[]>("report.msg", File.ReadAllBytes(strInner)));
                IReader2 objReader = f.Listen(new MSGFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = strRoot, m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));
                objReader.Scan(MsgFixture.Quick());

                Attachment objAttachment = (Attachment)Assert.Single(Assert.Single(f.Mails).Attachments);
                Assert.True(objAttachment.IsEmbeded);
                Mail objEmbedded = Assert.IsType<Mail>(objAttachment.EmbeddedMessage);
                Assert.Equal("Forwarded report", objEmbedded.Subject);
                Assert.Equal("Inner body", objEmbedded.Body.Trim());
            }
        }

        [Fact]
        public void GetMailList_and_GetAttachmentsFromAttachmentIds_raise_what_is_asked_for()
        {
            using (MsgFixture f = new MsgFixture())
            {
                IReader2 objReader = f.Listen(new MSGFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = WriteMsgTree(f), m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));
                objReader.Scan(MsgFixture.Quick());
                Mail objSecond = f.Mails.Single(m => m.Subject == MsgFixture.NON_ASCII);
                Attachment objAttachment = (Attachment)f.Mails.Single(m => m.Subject == "Quarterly figures").Attachments[0];
                f.Mails.Clear();

                Assert.Equal(1u, objReader.GetMailList(new[] { objSecond.m_objMailID }));
                Assert.Equal(MsgFixture.NON_ASCII, Assert.Single(f.Mails).Subject);
                Assert.Equal(1u, objReader.GetMailList(new GetParams(), new[] { objSecond.m_objMailID }));
                Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { objAttachment.Attachment_ID }));
                Assert.Equal(DATA, Assert.Single(f.Attachments).AsArray);
            }
        }

        [Fact]
        public void A_mail_asked_for_by_its_file_name_in_a_scanned_folder_is_read_with_its_attachment()
        {
            using (MsgFixture f = new MsgFixture())
            {
                IReader2 objReader = f.Listen(new MSGFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = WriteMsgTree(f), m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));
                objReader.Scan(MsgFixture.Quick());
                FolderID objBox = f.Folders.Single(o => o.m_strFolderName == "Box").m_objFolderID;
                MailboxID objMailbox = objBox.m_objMailboxId;

                Assert.Equal("Quarterly figures", objReader.GetMail(new MailID(objMailbox.m_strReaderID, objMailbox.m_strMailboxID, objBox.m_strFolderID, "one.msg")).Subject);
                Assert.Equal(DATA, objReader.GetAttachment(new AttachmentID(objMailbox.m_strReaderID, objMailbox.m_strMailboxID, objBox.m_strFolderID, "one.msg", "0")).AsArray);

                string strRoot = f.Dir("Mails");
                File.WriteAllText(Path.Combine(strRoot, "a.eml"), MsgFixture.Eml("Alice Smith <alice@example.com>", "Quarterly figures",
                    "Tue, 3 Mar 2020 10:00:00 +0000", "Hello Bob, figures attached.", "data.bin", "AAECAwT/"));
                objReader = f.Listen(new EMLFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = strRoot, m_strDestinationPath = f.m_strDest }, MsgFixture.KEY));
                objReader.Scan(MsgFixture.Quick());
                objBox = f.Folders.Single(o => o.m_strFolderName == "Mails").m_objFolderID;
                objMailbox = objBox.m_objMailboxId;

                Assert.Equal("Quarterly figures", objReader.GetMail(new MailID(objMailbox.m_strReaderID, objMailbox.m_strMailboxID, objBox.m_strFolderID, "a.eml")).Subject);
                Assert.Equal(DATA, objReader.GetAttachment(new AttachmentID(objMailbox.m_strReaderID, objMailbox.m_strMailboxID, objBox.m_strFolderID, "a.eml", "0")).AsArray);
            }
        }

        [Fact]
        public void A_missing_source_folder_fails_the_scan_before_any_mailbox()
        {
            using (MsgFixture f = new MsgFixture())
            {
                CreateParam objParam = new CreateParam { m_strSourcePath = Path.Combine(f.m_strDir, "none"), m_strDestinationPath = f.m_strDest };
                Assert.False(f.Listen(new MSGFactoryClass().CreateInstance(objParam, MsgFixture.KEY)).Scan(MsgFixture.Quick()));
                Assert.False(f.Listen(new EMLFactoryClass().CreateInstance(objParam, MsgFixture.KEY)).Scan(MsgFixture.Quick()));
                Assert.Empty(f.Mailboxes);
            }
        }

        [Fact]
        public void A_reader_state_that_cannot_be_written_is_not_reported_saved()
        {
            using (MsgFixture f = new MsgFixture())
            {
                CreateParam objParam = new CreateParam { m_strSourcePath = f.Dir("Box"), m_strDestinationPath = f.m_strDest };
                string strState = Path.Combine(Path.Combine(f.m_strDir, "none"), "state.bin");
                Assert.False(new MSGFactoryClass().CreateInstance(objParam, MsgFixture.KEY).Serialize(strState));
                Assert.False(new EMLFactoryClass().CreateInstance(objParam, MsgFixture.KEY).Serialize(strState));
            }
        }

        [Fact]
        public void A_wrong_access_key_is_refused()
        {
            CreateParam objParam = new CreateParam { m_strSourcePath = Path.GetTempPath(), m_strDestinationPath = Path.GetTempPath() };
            Assert.ThrowsAny<Exception>(() => new MSGFactoryClass().CreateInstance(objParam, "{00000000-0000-0000-0000-000000000000}"));
            Assert.ThrowsAny<Exception>(() => new EMLFactoryClass().CreateInstance(objParam, "{00000000-0000-0000-0000-000000000000}"));
        }
    }
}

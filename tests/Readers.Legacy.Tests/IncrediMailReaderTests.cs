using System;
using System.IO;
using System.Text;
using TORTEZA.IncrediMailEngine;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace Readers.Legacy.Tests
{
    public class IncrediMailReaderTests : IDisposable
    {
        private const string GUID = "F9A504C5-92D3-11D5-86C3-0000C05D892D";
        private readonly LegacyFixture f = new LegacyFixture();

        public void Dispose()
        {
            f.Dispose();
        }

        /// <summary>
        /// A mail as a message container holds it: Return-Path first, and in place of its attachment part the
        /// line "----------[%ImFilePath%]----------{GUID}name" naming the file kept in the Attachments folder.
        /// </summary>
        private static string Stored(string p_strFrom, string p_strMessageId, string p_strSubject, string p_strBody, string p_strAttachment)
        {
            string strText = "Return-Path: <" + p_strFrom + ">\nFrom: " + p_strFrom + "\nTo: Bob <bob@example.com>\nSubject: " + p_strSubject + "\n" +
                "Date: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <" + p_strMessageId + ">\nMIME-Version: 1.0\n" +
                "Content-Type: multipart/mixed; boundary=\"XX\"\n\n--XX\nContent-Type: text/plain; charset=utf-8\n\n" + p_strBody + "\n";
            if (p_strAttachment != null)
            {
                strText += "--XX\n----------[%ImFilePath%]----------{" + GUID + "}" + p_strAttachment + "\n";
            }
            return LegacyFixture.Crlf(strText + "--XX--\n");
        }

        private IReader2 Create(string p_strSource)
        {
            return f.Listen(new IcredimailFactoryClass().CreateInstance(f.Params(p_strSource), LegacyFixture.KEY));
        }

        [Fact]
        public void Scan_raises_mailbox_folder_and_mails_then_serves_and_resumes()
        {
            f.Write("Attachments/data.bin", LegacyFixture.ATTACHED);
            string strSource = f.Write("Inbox.imm", Stored("alice@example.com", "m1@example.com", "Quarterly figures", "Hello Bob, figures attached.", "data.bin")
                + Stored("carol@example.com", "m2@example.com", "=?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=", "No attachment here.", null));
            IReader2 objReader = f.Listen((IReader2)f.CreateThroughManager("IncrediMail", strSource));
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
            Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
            Assert.Contains("Hello Bob, figures attached.", objFirst.Body);
            Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
            Assert.Equal("data.bin", objAttachment.FileName);
            Assert.Equal(LegacyFixture.ATTACHED, objAttachment.AsArray);
            Assert.Empty(objSecond.Attachments);
            Assert.Equal("No attachment here.", objSecond.Body.Trim());

            // On demand: one mail, the folder's items again, one attachment.
            Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMailID).Subject);
            f.Mails.Clear();
            Assert.Equal(2u, objReader.GetFolderItems(objFolder.m_objFolderID));
            Assert.Equal(2, f.Mails.Count);
            Assert.Equal(2u, Assert.Single(f.Completions).m_uiFolderItemsCnt);
            Assert.Equal(LegacyFixture.ATTACHED, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

            // Saved state resumes in a new reader.
            string strState = Path.Combine(f.m_strDir, "state.bin");
            Assert.True(objReader.Serialize(strState));
            CreateParam objResume = f.Params(strSource);
            objResume.m_strDeSerialiseFilePath = strState;
            IReader2 objResumed = new IcredimailFactoryClass().CreateInstance(objResume, LegacyFixture.KEY);
            Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
            Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
        }
    }
}

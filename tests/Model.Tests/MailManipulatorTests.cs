using System;
using System.Collections;
using System.IO;
using System.Linq;
using MimeKit;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Model.Tests
{
    public class MailManipulatorTests : IDisposable
    {
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "ModelTests_" + Guid.NewGuid().ToString("N"));

        public MailManipulatorTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        /// <summary>A mail with plain and HTML bodies, an inline image and two attachments.</summary>
        private string WriteSampleEml(string p_strSubject = "Quarterly report")
        {
            MimeMessage objMessage = new MimeMessage();
            objMessage.From.Add(new MailboxAddress("Ann Lee", "ann@example.com"));
            objMessage.To.Add(new MailboxAddress("Bob", "bob@example.com"));
            objMessage.Cc.Add(new MailboxAddress("", "cc@example.com"));
            objMessage.Subject = p_strSubject;
            objMessage.Date = new DateTimeOffset(2020, 5, 4, 10, 30, 0, TimeSpan.Zero);
            objMessage.MessageId = "abc123@example.com";
            objMessage.Headers.Add("X-Case-Tag", "tag-7");
            BodyBuilder objBuilder = new BodyBuilder();
            objBuilder.TextBody = "Plain body";
            objBuilder.HtmlBody = "<p>Html body</p><img src=\"cid:logo1\">";
            objBuilder.LinkedResources.Add("logo.png", new byte[] { 137, 80, 78, 71 }).ContentId = "logo1";
            objBuilder.Attachments.Add("report.pdf", new byte[] { 1, 2, 3 });
            objBuilder.Attachments.Add("data.csv", new byte[] { 4, 5 });
            objMessage.Body = objBuilder.ToMessageBody();
            string strPath = Path.Combine(m_strDir, Guid.NewGuid().ToString("N") + ".eml");
            objMessage.WriteTo(strPath);
            return strPath;
        }

        private Mail ReadMail(string p_strEmlPath, AttachFilterOptions p_objFilter = null)
        {
            MailManipulator objManipulator = new MailManipulator();
            objManipulator.m_objMail = new Mail();
            objManipulator.m_objMail.m_objMailID = new MailID("R", "B", "F", "M1");
            Assert.True(objManipulator.MailHeaderPropertiesMapping(p_strEmlPath, "Inbox", m_strDir, p_objFilter));
            return objManipulator.m_objMail;
        }

        [Fact]
        public void EmlReadIntoMailAndWrittenBackKeepsHeadersBodiesAndAttachments()
        {
            Mail objMail = ReadMail(WriteSampleEml());

            Assert.Equal("Quarterly report", objMail.Subject);
            Assert.Equal("ann@example.com", objMail.SenderEmailAddress);
            Assert.Equal(3, objMail.Attachments.Count);
            Assert.True(objMail.Attachments.Cast<Attachment>().Single(a => a.FileName == "logo.png").Hidden);

            string strOut = Path.Combine(m_strDir, "out", "copy.eml");
            Assert.True(new MailManipulator().convertEmailItemToEml(ref objMail, strOut, m_strDir));
            Assert.Equal(strOut, objMail.m_strEMLFilePath);

            MimeMessage objCopy = MimeMessage.Load(strOut);
            Assert.Equal("Quarterly report", objCopy.Subject);
            Assert.Equal("ann@example.com", objCopy.From.Mailboxes.Single().Address);
            Assert.Equal("Ann Lee", objCopy.From.Mailboxes.Single().Name);
            Assert.Equal("bob@example.com", objCopy.To.Mailboxes.Single().Address);
            Assert.Equal("cc@example.com", objCopy.Cc.Mailboxes.Single().Address);
            Assert.Equal(new DateTimeOffset(2020, 5, 4, 10, 30, 0, TimeSpan.Zero), objCopy.Date);
            Assert.Equal("abc123@example.com", objCopy.MessageId);
            Assert.Equal("tag-7", objCopy.Headers["X-Case-Tag"]);
            Assert.Equal("Plain body", objCopy.TextBody.Trim());
            Assert.Contains("<p>Html body</p>", objCopy.HtmlBody);
            Assert.Equal(new[] { "data.csv", "report.pdf" }, objCopy.Attachments.Select(a => ((MimePart)a).FileName).OrderBy(n => n).ToArray());
            MimePart objInline = objCopy.BodyParts.OfType<MimePart>().Single(p => p.ContentId == "logo1");
            using (MemoryStream objData = new MemoryStream())
            {
                objInline.Content.DecodeTo(objData);
                Assert.Equal(new byte[] { 137, 80, 78, 71 }, objData.ToArray());
            }
        }

        [Fact]
        public void GetAttachmentGivesTheAttachmentItsIDNames()
        {
            string strEml = WriteSampleEml();
            Attachment objListed = ReadMail(strEml).Attachments.Cast<Attachment>().Single(a => a.FileName == "data.csv");

            Attachment objAttachment = new MailManipulator().GetAttachment(strEml,
                AttachmentID.GetAttachmentIDObject(objListed.Attachment_ID.GetUniqueID()), "Inbox", m_strDir);

            Assert.Equal("R_B_F_M1_" + objListed.Attachment_ID.m_strAttachmentID, objListed.Attachment_ID.GetUniqueID());
            Assert.Equal("data.csv", objAttachment.FileName);
            Assert.Equal(new byte[] { 4, 5 }, objAttachment.AsArray);
        }

        [Fact]
        public void GetAttachmentOfAnAttachedMailRaisesTheMailsOwnAttachments()
        {
            MimeMessage objOuter = new MimeMessage();
            objOuter.Subject = "outer";
            BodyBuilder objBuilder = new BodyBuilder { TextBody = "see attached" };
            objBuilder.Attachments.Add(new MessagePart { Message = MimeMessage.Load(WriteSampleEml("inner")) });
            objOuter.Body = objBuilder.ToMessageBody();
            string strEml = Path.Combine(m_strDir, "outer.eml");
            objOuter.WriteTo(strEml);
            ArrayList lstRaised = new ArrayList();
            MailManipulator objManipulator = new MailManipulator();
            objManipulator.eGetAttachment += delegate (object p_obj) { lstRaised.Add(p_obj); };

            Attachment objAttachment = objManipulator.GetAttachment(strEml, new AttachmentID("R", "B", "F", "M1", "0"), "Inbox", m_strDir);

            Assert.True(objAttachment.IsEmbeded);
            Assert.Equal("inner", ((Mail)objAttachment.EmbeddedMessage).Subject);
            Assert.Equal(3, lstRaised.Count);
        }

        [Fact]
        public void AttachmentFilterDropsTheDataOfExcludedExtensionsOnly()
        {
            Mail objMail = ReadMail(WriteSampleEml(), new AttachFilterOptions { ExcludeSpecific = true, ExtToExclude = ".pdf;.exe" });

            Attachment[] arrAttachments = objMail.Attachments.Cast<Attachment>().ToArray();
            Assert.Null(arrAttachments.Single(a => a.FileName == "report.pdf").AsArray);
            Assert.Equal(new byte[] { 4, 5 }, arrAttachments.Single(a => a.FileName == "data.csv").AsArray);
        }

        [Fact]
        public void ImgTagsAreMatchedToContentIDsByTheirOrder()
        {
            string strHtml = "<img src=\"a.png\"><IMG SRC='b.png' alt=x><img alt=y>";
            Hashtable htCIDMap = new Hashtable { { 1, "cid-b" }, { 2, "cid-c" } };

            new MailManipulator().parseImgTagForInlineImages(ref strHtml, ref htCIDMap);

            Assert.Equal("<img src=\"a.png\"><IMG src=\"cid:cid-b\" alt=x><img src=\"cid:cid-c\" alt=y>", strHtml);
        }

        [Fact]
        public void EqualMailsShareOneMD5AndAChangedSubjectGivesAnother()
        {
            MailManipulator objManipulator = new MailManipulator();
            string strFirst = objManipulator.GetMD5Value(ReadMail(WriteSampleEml()));
            string strSecond = objManipulator.GetMD5Value(ReadMail(WriteSampleEml()));
            string strChanged = objManipulator.GetMD5Value(ReadMail(WriteSampleEml("Quarterly report v2")));

            Assert.False(string.IsNullOrEmpty(strFirst));
            Assert.Equal(strFirst, strSecond);
            Assert.NotEqual(strFirst, strChanged);
        }
    }
}

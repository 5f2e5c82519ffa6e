using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Model.Tests
{
    public class MailItemTests
    {
        [Fact]
        public void CloneKeepsAttachmentsOfItsOwn()
        {
            // 007 queues a clone and then drops the attachment data of both mails.
            Mail objMail = new Mail { Subject = "s" };
            objMail.Attachments.Add(new Attachment { FileName = "a.txt", AsArray = new byte[] { 1 } });
            Mail objClone = new Mail();

            objClone.Clone(objMail);
            ((Attachment)objClone.Attachments[0]).AsArray = null;

            Assert.Equal("s", objClone.Subject);
            Assert.Equal("a.txt", ((Attachment)objClone.Attachments[0]).FileName);
            Assert.NotNull(((Attachment)objMail.Attachments[0]).AsArray);
        }
    

        [Fact]
        public void MailWithAttachmentsSurvivesTheBinaryFormatterBlob()
        {
            Mail objMail = new Mail { Subject = "s", m_objMailID = new MailID("R", "B", "F", "M1") };
            objMail.Attachments.Add(new Attachment { FileName = "a.eml", IsEmbeded = true, EmbeddedMessage = new Mail { Subject = "inner" } });
            BinaryFormatter objFormatter = new BinaryFormatter();
            MemoryStream objBlob = new MemoryStream();

            objFormatter.Serialize(objBlob, objMail);
            objBlob.Position = 0;
            Mail objRead = (Mail)objFormatter.Deserialize(objBlob);

            Assert.Equal("R_B_F_M1", objRead.m_objMail_ID.GetUniqueID());
            Assert.Equal("inner", ((Mail)((Attachment)objRead.Attachments[0]).EmbeddedMessage).Subject);
        }
    }
}

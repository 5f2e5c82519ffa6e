/*
 * Checks that Mail.Clone copies fields and gives the clone its own attachment objects. Clearing
 * the clone's attachment data must leave the source mail's bytes in place.
 */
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
            // MailExaminerManager queues a clone and then drops the attachment data of both mails.
            Mail objMail = new Mail { Subject = "s" };
            objMail.Attachments.Add(new Attachment { FileName = "a.txt", AsArray = new byte[] { 1 } });
            Mail objClone = new Mail();

            objClone.Clone(objMail);
            ((Attachment)objClone.Attachments[0]).AsArray = null;

            Assert.Equal("s", objClone.Subject);
            Assert.Equal("a.txt", ((Attachment)objClone.Attachments[0]).FileName);
            // Only the clone's bytes were set to null above, so the source's array must still be
            // present here.
            Assert.NotNull(((Attachment)objMail.Attachments[0]).AsArray);
        }

    }
}

/*
 * Checks that a resource manager, built from a base name and the assembly holding MailControl,
 * returns "Attachments" for the attachment header key when asked for Japanese.
 */
using SelriVel.UI.MailPreview;
using SYSLocalLibrary;
using Xunit;

namespace UI.Tests
{
    public class ClassResourceManagerTests
    {
        private readonly ClassResourceManager m_objManager =
            new ClassResourceManager("SelriVel.UI.MailPreview.SelriVel.UI.MailPreview", typeof(MailControl).Assembly);

        [Fact]
        public void ReturnsTheEnglishTextForACultureWithoutItsOwnTable()
        {
            Assert.Equal("Attachments", m_objManager.GetString("MAILCONTROL_LBLHEADER_ATTACHMENT", "ja-JP"));
        }

    }
}

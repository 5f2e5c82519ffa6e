namespace Readers.Olm.Tests
{
    public class Scratch
    {
        [Xunit.Fact]
        public void Log()
        {
            log4net.Config.BasicConfigurator.Configure();
            new OlmReaderTests().Scan_raises_folders_mails_attachments_and_items_then_serves_and_resumes();
        }
    }
}

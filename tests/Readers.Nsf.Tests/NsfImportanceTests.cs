using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using Xunit;

namespace Readers.Nsf.Tests
{
    public class NsfImportanceTests
    {
        [Fact]
        public void A_mail_without_importance_or_follow_up_is_read_as_normal()
        {
            using (NsfFixture f = new NsfFixture())
            {
                FilterOption objFilter = new FilterOption();
                objFilter.bIsHTML = true;
                IReader2 objReader = f.Create(f.Write("mail.nsf", NsfFixture.TwoMails()));
                Assert.True(objReader.Scan(NsfFixture.Advance(objFilter)));

                Assert.Equal(1, f.Mails.Find(m => m.Subject == "Quarterly figures").Importance);
            }
        }
    }
}

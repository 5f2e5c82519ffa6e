using System;
using System.IO;
using TORTEZA.EudoraEngine;
using TORTEZA.MailExaminerCommon;
using Xunit;

namespace Readers.Legacy.Tests
{
    /// <summary>
    /// The Eudora analyser's constructors compare the access key with a value no caller passes, so no
    /// reader is built from the program's key and its scan cannot be reached; what runs before that is tested.
    /// </summary>
    public class EudoraReaderTests : IDisposable
    {
        private readonly LegacyFixture f = new LegacyFixture();

        public void Dispose()
        {
            f.Dispose();
        }

        [Fact]
        public void The_manager_gets_no_reader_for_the_key_the_program_passes()
        {
            string strSource = f.Write("In.mbx", LegacyFixture.Crlf("From ???@??? Tue Mar 03 10:00:00 2020\nSubject: one\n\nBody\n"));
            Assert.Null(f.CreateThroughManager("Eudora Database", strSource));
            Assert.Throws<Exception>(() => new EudoraFactoryClass().CreateInstance(f.Params(strSource), LegacyFixture.KEY));
        }

        [Fact]
        public void A_fresh_start_without_source_or_destination_gives_null_before_any_reader_is_built()
        {
            Assert.Null(new EudoraFactoryClass().CreateInstance(new CreateParam { m_strDestinationPath = f.m_strDest }, LegacyFixture.KEY));
            Assert.Null(new EudoraFactoryClass().CreateInstance(new CreateParam { m_strSourcePath = Path.Combine(f.m_strDir, "In.mbx") }, LegacyFixture.KEY));
        }
    }
}

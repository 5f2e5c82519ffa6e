/*
 * Checks that a second reader created for the same OLM file can resume from saved state. The first
 * reader scans the file and saves its state to state.bin; the second loads that file and must
 * report the same reader GUID.
 */
using System.IO;
using TORTEZA.Reader.Reader2;
using Xunit;

namespace Readers.Olm.Tests
{
    public class OlmResumeTests
    {
        [Fact]
        public void A_reader_made_for_a_source_resumes_from_the_state_file_it_is_given()
        {
            using (OlmFixture f = new OlmFixture())
            {
                string strSource = f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive()));
                IReader2 objReader = f.Create(strSource);
                Assert.True(objReader.Scan(OlmFixture.Quick()));
                string strState = Path.Combine(f.m_strDir, "state.bin");
                Assert.True(objReader.Serialize(strState));

                IReader2 objResumed = f.Create(strSource);
                Assert.True(objResumed.DeSerialize(strState));
                // The reader GUID is the only value compared after loading.
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
            }
        }
    }
}

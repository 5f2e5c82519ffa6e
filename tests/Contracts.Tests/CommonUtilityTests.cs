/*
 * Checks that a case folder packed by Compressor into a .Collection archive unpacks under an
 * import folder with its nested files and their contents unchanged. Each test instance works in
 * its own GUID-named temp folder, which the constructor creates and Dispose removes with
 * everything in it.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using CommonUtility;
using TORTEZA.MailExaminerCommon;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Contracts.Tests
{
    public class CommonUtilityTests : IDisposable
    {
        private readonly string m_strRoot = Path.Combine(Path.GetTempPath(), "ContractsTests_" + Guid.NewGuid().ToString("N"));

        public CommonUtilityTests()
        {
            Directory.CreateDirectory(m_strRoot);
        }

        public void Dispose()
        {
            Directory.Delete(m_strRoot, true);
        }

        [Fact]
        public void ExportedCaseFolderIsRestoredWhenImported()
        {
            // MailExaminer packs a case folder into a .Collection archive and unpacks it under the import folder.
            string strCase = Path.Combine(m_strRoot, "Alpha");
            // One file sits at the root and one in a subfolder, so the round trip must keep
            // relative paths, not just file names.
            Directory.CreateDirectory(Path.Combine(strCase, "Reader"));
            File.WriteAllText(Path.Combine(strCase, "CaseDetails.mini"), "case");
            File.WriteAllText(Path.Combine(strCase, "Reader", "a.db"), "db");
            string strArchive = Path.Combine(m_strRoot, "Alpha.Collection");
            string strImport = Path.Combine(m_strRoot, "Import", "Alpha");

            Compressor objCompressor = new Compressor();
            Assert.True(objCompressor.CompressDirectory(new CompressParam { Path = strCase, SaveAsFileName = strArchive }));
            // Import/Alpha does not exist beforehand; the reads below need it created with the
            // subfolder restored.
            Assert.True(objCompressor.DecompressZipFile(strArchive, strImport));

            // Contents are compared as well as names, so an archive that keeps the paths but loses
            // data still fails.
            Assert.Equal("case", File.ReadAllText(Path.Combine(strImport, "CaseDetails.mini")));
            Assert.Equal("db", File.ReadAllText(Path.Combine(strImport, "Reader", "a.db")));
        }
    }
}

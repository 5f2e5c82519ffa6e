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
            // 008 packs a case folder into a .Collection archive and unpacks it under the import folder.
            string strCase = Path.Combine(m_strRoot, "Alpha");
            Directory.CreateDirectory(Path.Combine(strCase, "Reader"));
            File.WriteAllText(Path.Combine(strCase, "CaseDetails.mini"), "case");
            File.WriteAllText(Path.Combine(strCase, "Reader", "a.db"), "db");
            string strArchive = Path.Combine(m_strRoot, "Alpha.Collection");
            string strImport = Path.Combine(m_strRoot, "Import", "Alpha");

            Compressor objCompressor = new Compressor();
            Assert.True(objCompressor.CompressDirectory(new CompressParam { Path = strCase, SaveAsFileName = strArchive }));
            Assert.True(objCompressor.DecompressZipFile(strArchive, strImport));

            Assert.Equal("case", File.ReadAllText(Path.Combine(strImport, "CaseDetails.mini")));
            Assert.Equal("db", File.ReadAllText(Path.Combine(strImport, "Reader", "a.db")));
        }

        [Fact]
        public void MailBlobReadsBackWithBinaryFormatter()
        {
            // 008 stores the blob; 007 reads it back with a plain BinaryFormatter.
            byte[] arrBlob = new Compressor().GetByteFromObject(new Mail { Subject = "invoice" });

            Mail objMail = (Mail)new BinaryFormatter().Deserialize(new MemoryStream(arrBlob));

            Assert.Equal("invoice", objMail.Subject);
        }

        [Fact]
        public void MD5OfStringIsUpperCaseHex()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", new MD5HashCalculator().ComputeMD5HashForString("abc"));
        }

        [Fact]
        public void XmlDataFileIsReadAsItStands()
        {
            string strPath = Path.Combine(m_strRoot, "Reader.xml");
            File.WriteAllText(strPath, "<Readers><Reader Name=\"Mbox\"/></Readers>");

            Assert.Equal("<Readers><Reader Name=\"Mbox\"/></Readers>", new FileProtection().DecryptXMLFile(strPath));
        }

        private enum Status
        {
            [Description("In Progress")]
            Scanning,
            Queued,
        }

        [Fact]
        public void EnumDescriptionFallsBackToTheName()
        {
            Assert.Equal("In Progress", Common_Message.GetEnumDescription(Status.Scanning));
            Assert.Equal("Queued", Common_Message.GetEnumDescription(Status.Queued));
        }
    }
}

using System;
using System.IO;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Manager.Tests
{
    public class PluginLoaderTests
    {
        private const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";

        [Fact]
        public void ReaderNamedInReaderXmlIsLoadedThroughItsFactory()
        {
            string strDir = Path.GetDirectoryName(typeof(ExaminerManager).Assembly.Location);
            string strXml = strDir + "\\XML\\Reader.xml";
            string strSource = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mbox");
            File.WriteAllText(strSource, "From alice@x.org Fri Jan  2 03:04:05 2026\nFrom: alice@x.org\nSubject: Hi\n\nHello\n");
            try
            {
                ExaminerManager objManager = new ExaminerManager(true);
                string strCategory, strClassName;
                bool bStatus;
                string strDll = objManager.GetDllNameAndCategoryAndClassNameFromXmlFile("MBOX", strXml, out strCategory, out strClassName, out bStatus);
                Assert.True(bStatus);

                CreateParam objParam = new CreateParam { m_strSourcePath = strSource, m_strDestinationPath = Path.GetTempPath() };
                object objReader = objManager.CreateInstance(strSource, strDir + "\\" + strDll, strXml, strClassName, "MD5", "Case", new object[] { objParam, KEY });

                Assert.IsAssignableFrom<IReader2>(objReader);
                Assert.Equal(strSource, objManager.GetSourceFilePathFromReaderGUID(((IReader2)objReader).GetReaderGuid().ToString()));
            }
            finally
            {
                File.Delete(strSource);
            }
        }
    }
}

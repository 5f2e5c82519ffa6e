/*
 * Checks how the manager zips an export folder in two modes. With CreatePrinoVexFolder true, the
 * destination folder is zipped into a sibling archive named after it. With it false, a new zip is
 * written inside the destination and leaves out zip files already there. Entry names are compared
 * with backslashes turned into slashes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using MailXaminerCommonUtility;
using Xunit;
using ExaminerManager = MailExaminerManager.MailExaminerManager;

namespace Manager.Tests
{
    public class ExportZipTests
    {
        [Fact]
        public void ExportedFolderIsZippedBesideIt()
        {
            string strParent = Path.Combine(Path.GetTempPath(), "ziptest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(strParent, "Export", "Inbox"));
            File.WriteAllText(Path.Combine(strParent, "Export", "Inbox", "a.eml"), "Subject: A");
            try
            {
                // Destination names the Export folder itself, so the archive is expected as
                // Export.zip in the parent, holding only the Inbox file under its relative path.
                new ExaminerManager(true).CompressGivenFolder(new ExportArguments { Destination = strParent + "\\Export", CreatePrinoVexFolder = true });

                using (ZipArchive objZip = ZipFile.OpenRead(Path.Combine(strParent, "Export.zip")))
                {
                    ZipArchiveEntry objEntry = objZip.Entries.Single();
                    Assert.Equal("Inbox/a.eml", objEntry.FullName.Replace('\\', '/'));
                    Assert.Equal("Subject: A", new StreamReader(objEntry.Open()).ReadToEnd());
                }
            }
            finally
            {
                Directory.Delete(strParent, true);
            }
        }

        [Fact]
        public void MergedZipInsideTheDestinationLeavesOutEarlierZips()
        {
            string strDest = Path.Combine(Path.GetTempPath(), "ziptest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(strDest, "Inbox"));
            File.WriteAllText(Path.Combine(strDest, "Inbox", "a.eml"), "Subject: A");
            File.WriteAllText(Path.Combine(strDest, "PrinoVex_earlier.zip"), "not this");
            try
            {
                new ExaminerManager().CompressGivenFolder(new ExportArguments { Destination = strDest, CreatePrinoVexFolder = false });

                // The new archive is the only PrinoVex_*.zip besides the planted earlier one. Its
                // entries must list only the mail file, not that earlier zip.
                string strZip = Directory.GetFiles(strDest, "PrinoVex_*.zip").Single(f => !f.EndsWith("_earlier.zip"));
                using (ZipArchive objZip = ZipFile.OpenRead(strZip))
                {
                    Assert.Equal(new[] { "Inbox/a.eml" }, objZip.Entries.Select(e => e.FullName.Replace('\\', '/')).ToArray());
                }
            }
            finally
            {
                Directory.Delete(strDest, true);
            }
        }
    }
}
